/*
 * Converts between plain string values and CRM web service property objects. CreateProperty turns
 * an attribute type name, a property name and a string value into a typed Property. The two
 * GetPropertyValue overloads read a value back out of an entity as a string. The BusinessEntity
 * overload reads typed entities by reflection and hands any DynamicEntity to the second overload,
 * which searches the entity's Properties array by name. All members are static and share no state.
 */
using System;
using System.Reflection;
using Microsoft.Crm.Sms.CrmWebService;

namespace Microsoft.Crm.Sms
{
    public static class CrmAdapter
    {
        /// <summary>
        /// Picks a branch by comparing propertyType with the ToString names of
        /// MetadataWebService.AttributeType members, then parses propertyValue into the matching
        /// wrapper. A type name with no branch, such as Picklist or Lookup, returns null. A value
        /// that does not parse throws from the Parse call instead.
        /// </summary>
        public static Property CreateProperty(string propertyType, string propertyName, string propertyValue)
        {
            // Stays null when no branch below matches, and null is what the caller gets back.
            Property newProperty = null;
            StringProperty sp;
            CrmBooleanProperty cbp;
            bool convertedBoolValue;
            CrmDateTimeProperty cdtp;
            CrmDecimalProperty cdcp;
            decimal convertedDeciamlValue;
            CrmFloatProperty cfp;
            float convertedFloatValue;
            CrmNumberProperty cnp;
            int convertedIntegerValue;
            CrmMoneyProperty cmp;
            // The comparison is exact and case-sensitive, so "string" does not match the String
            // branch.
            if (propertyType == MetadataWebService.AttributeType.String.ToString())
            {
                sp = new StringProperty();
                sp.Name = propertyName;
                sp.Value = propertyValue;
                newProperty = sp;
            }
            else if (propertyType == MetadataWebService.AttributeType.Boolean.ToString())
            {
                cbp = new CrmBooleanProperty();
                cbp.Name = propertyName;
                convertedBoolValue = bool.Parse(propertyValue);
                cbp.Value = new CrmBoolean();
                cbp.Value.Value = convertedBoolValue;
                newProperty = cbp;
            }
            else if (propertyType == MetadataWebService.AttributeType.DateTime.ToString())
            {
                cdtp = new CrmDateTimeProperty();
                cdtp.Name = propertyName;
                cdtp.Value = new CrmDateTime();
                // The DateTime value is stored as the raw string without parsing, so its format is
                // not checked here.
                cdtp.Value.Value = propertyValue;
                newProperty = cdtp;
            }
            else if (propertyType == MetadataWebService.AttributeType.Decimal.ToString())
            {
                cdcp = new CrmDecimalProperty();
                cdcp.Name = propertyName;
                // decimal.Parse uses the current culture, so whether "1,5" or "1.5" is accepted
                // depends on the thread's culture settings.
                convertedDeciamlValue = decimal.Parse(propertyValue);
                cdcp.Value = new CrmDecimal();
                cdcp.Value.Value = convertedDeciamlValue;
                newProperty = cdcp;
            }
            else if (propertyType == MetadataWebService.AttributeType.Float.ToString())
            {
                cfp = new CrmFloatProperty();
                cfp.Name = propertyName;
                convertedFloatValue = float.Parse(propertyValue);
                cfp.Value = new CrmFloat();
                cfp.Value.Value = convertedFloatValue;
                newProperty = cfp;
            }
            else if (propertyType == MetadataWebService.AttributeType.Integer.ToString())
            {
                cnp = new CrmNumberProperty();
                cnp.Name = propertyName;
                // Int32.Parse throws OverflowException for values outside the int range, for
                // example "3000000000".
                convertedIntegerValue = Int32.Parse(propertyValue);
                cnp.Value = new CrmNumber();
                cnp.Value.Value = convertedIntegerValue;
                newProperty = cnp;
            }
            else if (propertyType == MetadataWebService.AttributeType.Memo.ToString())
            {
                // Memo attributes become a StringProperty, built the same way as the String
                // branch.
                sp = new StringProperty();
                sp.Name = propertyName;
                sp.Value = propertyValue;
                newProperty = sp;
            }
            else if (propertyType == MetadataWebService.AttributeType.Money.ToString())
            {
                cmp = new CrmMoneyProperty();
                cmp.Name = propertyName;
                // Money reuses the decimal variable and the same culture-dependent parse as the
                // Decimal branch.
                convertedDeciamlValue = decimal.Parse(propertyValue);
                cmp.Value = new CrmMoney();
                cmp.Value.Value = convertedDeciamlValue;
                newProperty = cmp;
            }

            return newProperty;
        }

        /// <summary>
        /// Get proerty value of entity
        /// </summary>
        /// <param name="entity">business entity instance</param>
        /// <param name="propertyName">property name in the entity class</param>
        /// <returns>property value of entity with string format</returns>
        public static string GetPropertyValue(BusinessEntity entity, string propertyName)
        {
            if (entity == null)
                throw new System.ArgumentNullException("entity");

            // An empty name is rejected with ArgumentNullException as well, not only a null one.
            if (string.IsNullOrEmpty(propertyName))
                throw new System.ArgumentNullException("propertyName");

            if (entity is DynamicEntity)
            {
                // The cast gives the DynamicEntity static type, so overload resolution calls the
                // DynamicEntity version rather than recursing into this method.
                return GetPropertyValue(entity as DynamicEntity, propertyName);
            }

            string result = "";

            // The property lookup is case-sensitive. An unknown name yields an empty string rather
            // than an exception.
            PropertyInfo pinfo = entity.GetType().GetProperty(propertyName);
            if (pinfo == null)
                return string.Empty;

            // A null property value skips every branch and falls through to the empty result.
            object obj = pinfo.GetValue(entity, null);

            if (obj != null)
            {
                Type objType = obj.GetType();
                string objTypeName = objType.ToString();

                // Catches any runtime type whose full name begins with "System", such as
                // System.String, System.Int32 or System.Guid, and uses its ToString.
                if (objTypeName.StartsWith("System")) // string, int, datetime
                {
                    result = obj.ToString();
                    return result;
                }
                else if (objTypeName == typeof(Picklist).FullName)
                {
                    result = ((Picklist)obj).name;
                    return result;
                }
                else if (objTypeName == typeof(CrmBoolean).FullName)
                {
                    result = ((CrmBoolean)obj).Value.ToString(System.Globalization.CultureInfo.CurrentCulture);
                    return result;
                }
                else if (objTypeName == typeof(CrmDateTime).FullName)
                {
                    result = ((CrmDateTime)obj).Value.ToString(System.Globalization.CultureInfo.CurrentCulture);
                    return result;
                }
                else if (objTypeName == typeof(CrmDecimal).FullName)
                {
                    result = ((CrmDecimal)obj).Value.ToString(System.Globalization.CultureInfo.CurrentCulture);
                    return result;
                }
                else if (objTypeName == typeof(CrmFloat).FullName)
                {
                    result = ((CrmFloat)obj).Value.ToString(System.Globalization.CultureInfo.CurrentCulture);
                    return result;
                }
                else if (objTypeName == typeof(CrmMoney).FullName)
                {
                    result = ((CrmMoney)obj).Value.ToString(System.Globalization.CultureInfo.CurrentCulture);
                    return result;
                }
                else if (objTypeName == typeof(CrmNumber).FullName)
                {
                    result = ((CrmNumber)obj).Value.ToString(System.Globalization.CultureInfo.CurrentCulture);
                    return result;
                }
                else if (objType.BaseType.FullName == typeof(CrmReference).FullName) // such as  CrmLookup customerId
                {
                    result = ((CrmReference)obj).name;
                    return result;
                }
                else if (objTypeName == typeof(activityparty[]).FullName)
                {
                    activityparty[] activityparties = (activityparty[])obj;
                    if (activityparties.Length > 0)
                        result = activityparties[0].partyid.name;
                    return result;
                }
            }

            // Reached for null values and for types none of the branches recognise.
            return result;
        }

        /// <summary>
        /// Get proerty value of entity
        /// </summary>
        /// <param name="entity">business entity instance</param>
        /// <param name="propertyName">property name in the entity class</param>
        /// <returns>property value of entity with string format</returns>
        public static string GetPropertyValue(DynamicEntity entity, string propertyName)
        {
            // Null checks repeat those of the other overload because this one can be called
            // directly.
            if (entity == null)
                throw new System.ArgumentNullException("entity");

            if (string.IsNullOrEmpty(propertyName))
                throw new System.ArgumentNullException("propertyName");

            string result = "";

            Property[] properties = entity.Properties;

            foreach (Property p in properties)
            {
                // Names are compared case-insensitively, so "FullName" matches a property named
                // "fullname".
                if (p.Name.ToLower() == propertyName.ToLower())
                {
                    // Each branch unwraps the typed property to its inner value. The CrmDateTime,
                    // EntityNameReference, State and String values are already strings and are
                    // returned unchanged.
                    if (p is CrmBooleanProperty)
                        result = ((CrmBooleanProperty)p).Value.Value.ToString(System.Globalization.CultureInfo.CurrentCulture);
                    else if (p is CrmDateTimeProperty)
                        result = ((CrmDateTimeProperty)p).Value.Value;
                    else if (p is CrmDecimalProperty)
                        result = ((CrmDecimalProperty)p).Value.Value.ToString(System.Globalization.CultureInfo.CurrentCulture);
                    else if (p is CrmFloatProperty)
                        result = ((CrmFloatProperty)p).Value.Value.ToString(System.Globalization.CultureInfo.CurrentCulture);
                    else if (p is CrmMoneyProperty)
                        result = ((CrmMoneyProperty)p).Value.Value.ToString(System.Globalization.CultureInfo.CurrentCulture);
                    else if (p is CrmNumberProperty)
                        result = ((CrmNumberProperty)p).Value.Value.ToString(System.Globalization.CultureInfo.CurrentCulture);
                    else if (p is CustomerProperty)
                        result = ((CustomerProperty)p).Value.name;
                    else if (p is EntityNameReferenceProperty)
                        result = ((EntityNameReferenceProperty)p).Value.Value;
                    else if (p is KeyProperty)
                        result = ((KeyProperty)p).Value.Value.ToString();
                    else if (p is LookupProperty)
                        result = ((LookupProperty)p).Value.name;
                    else if (p is OwnerProperty)
                        result = ((OwnerProperty)p).Value.name;
                    else if (p is PicklistProperty)
                        result = ((PicklistProperty)p).Value.name;
                    else if (p is StateProperty)
                        result = ((StateProperty)p).Value;
                    else if (p is StatusProperty)
                        result = ((StatusProperty)p).Value.name;
                    else if (p is StringProperty)
                        result = ((StringProperty)p).Value;
                    else if (p is UniqueIdentifierProperty)
                        result = ((UniqueIdentifierProperty)p).Value.Value.ToString();
                    else if (p is DynamicEntityArrayProperty) // activity party
                    {
                        // For an array property, only the first nested entity is examined. The
                        // value returned is that of a StringProperty named exactly "addressused"
                        // (case-sensitive). If several match, the last one wins; if none matches,
                        // the result stays empty.
                        DynamicEntityArrayProperty dynamicEntityArrayProperty = (DynamicEntityArrayProperty)p;
                        if (dynamicEntityArrayProperty.Value.Length > 0)
                        {
                            DynamicEntity dynamicEntity = dynamicEntityArrayProperty.Value[0];
                            foreach (Property p1 in dynamicEntity.Properties)
                            {
                                if (p1 is StringProperty && p1.Name == "addressused")
                                {
                                    result = ((StringProperty)p1).Value;
                                }
                            }
                        }
                    }

                    // Stops at the first property whose name matches, even if its type had no
                    // branch and the result is still empty.
                    break;
                }
            }

            // Returns an empty string when no property has the requested name.
            return result;
        }
    }
}
