/*
 * Answers whether an attribute type, given by name, may be used in one of four operations. The
 * constructor fills one fixed list of names per operation from the ToString text of AttributeType
 * values, and IsSupported picks the list for the operation and searches it. Query returns allow
 * the widest set, 14 names, adding PrimaryKey and PartyList to the 12 query parameter names.
 * Updates and new records share the same 8 names and leave out Customer, Lookup, Picklist and
 * Owner.
 */
namespace Microsoft.Crm.Sms {
    public class AttributeTypeSupportValidator {
        /// <summary>
        /// Each list is built once per instance in the constructor and only read afterwards. A
        /// caller's type name must match an entry exactly, since IsSupported compares with ==.
        /// </summary>
        private string[] _QueryParameterSupportTypes;
        private string[] _QueryReturnSupportTypes;
        private string[] _UpdateSupportTypes;
        private string[] _NewSupportTypes;
        /// <summary>
        /// Building the entries from ToString ties each one to an AttributeType member name rather
        /// than a hand-typed string.
        /// </summary>
        public AttributeTypeSupportValidator() {
            this._QueryParameterSupportTypes = new string[] {
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Boolean.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Customer.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.DateTime.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Decimal.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Float.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Integer.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Lookup.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Picklist.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Memo.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Money.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.String.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Owner.ToString()};
            this._QueryReturnSupportTypes = new string[] {
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Boolean.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Customer.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.DateTime.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Decimal.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Float.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Integer.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Lookup.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Memo.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Money.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.String.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.PrimaryKey.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Picklist.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.PartyList.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Owner.ToString()};
            this._UpdateSupportTypes = new string[] {
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Boolean.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.DateTime.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Decimal.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Float.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Integer.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Memo.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.String.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Money.ToString()};
            this._NewSupportTypes = new string[] {
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Boolean.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.DateTime.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Decimal.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Float.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Integer.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Memo.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.String.ToString(),
                    Microsoft.Crm.Sms.MetadataWebService.AttributeType.Money.ToString()};
        }
        /// <summary>
        /// Selects the list for operationType, scans it in order, and returns true on the first
        /// equal name or false when none matches. String == is ordinal and case-sensitive, so
        /// IsSupported(QueryParameter, "Lookup") is true while IsSupported(QueryParameter,
        /// "lookup") is false. IsSupported(Update, "Lookup") is false because the update list has
        /// no Lookup entry.
        /// </summary>
        public bool IsSupported(AttributeTypeSupportValidator.ValidationType operationType, string attributeTypeName) {
            string[] values;
            switch (operationType) {
                case Microsoft.Crm.Sms.AttributeTypeSupportValidator.ValidationType.New:
                    values = this._NewSupportTypes;
                    break;
                case Microsoft.Crm.Sms.AttributeTypeSupportValidator.ValidationType.QueryParameter:
                    values = this._QueryParameterSupportTypes;
                    break;
                case Microsoft.Crm.Sms.AttributeTypeSupportValidator.ValidationType.QueryReturn:
                    values = this._QueryReturnSupportTypes;
                    break;
                case Microsoft.Crm.Sms.AttributeTypeSupportValidator.ValidationType.Update:
                    values = this._UpdateSupportTypes;
                    break;
                // A value outside the four named members, such as an integer cast to
                // ValidationType, is checked against the query parameter list rather than
                // rejected.
                default:
                    values = this._QueryParameterSupportTypes;
                    break;
            }
            foreach (string value in values) {
                if ((value == attributeTypeName)) return true;
            }
            return false;
        }
        /// <summary>
        /// Members take the values 0 to 3 in order, so QueryParameter is also the default value of
        /// a ValidationType that was never assigned.
        /// </summary>
        public enum ValidationType {
            
            QueryParameter,
            
            QueryReturn,
            
            Update,
            
            New,
        }
    }
}
