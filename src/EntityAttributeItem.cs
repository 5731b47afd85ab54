/*
 * Holds three strings (name, display name, data type name) and four flags (valid for query, for
 * update, for new, custom field), each behind a read-write property that stores whatever it is
 * given, null included, with no checks. Nothing here ties the flags to the strings, so a caller
 * fills each one in.
 */
namespace Microsoft.Crm.Sms {
    public class EntityAttributeItem {
        private string _Name;
        private string _DisplayName;
        private string _DataTypeName;
        private bool _ValidForQuery;
        private bool _ValidForUpdate;
        private bool _ValidForNew;
        private bool _IsCustomField;
        public string Name {
            get {
                return this._Name;
            }
            set {
                this._Name = value;
            }
        }
        public string DisplayName {
            get {
                return this._DisplayName;
            }
            set {
                this._DisplayName = value;
            }
        }
        public string DataTypeName {
            get {
                return this._DataTypeName;
            }
            set {
                this._DataTypeName = value;
            }
        }
        public bool ValidForQuery {
            get {
                return this._ValidForQuery;
            }
            set {
                this._ValidForQuery = value;
            }
        }
        public bool ValidForUpdate {
            get {
                return this._ValidForUpdate;
            }
            set {
                this._ValidForUpdate = value;
            }
        }
        public bool ValidForNew {
            get {
                return this._ValidForNew;
            }
            set {
                this._ValidForNew = value;
            }
        }
        public bool IsCustomField {
            get {
                return this._IsCustomField;
            }
            set {
                this._IsCustomField = value;
            }
        }
        /// <summary>
        /// Leaves every string null and every flag false.
        /// </summary>
        public EntityAttributeItem() {
        }
        public EntityAttributeItem(string name, string displayName) : 
                this() {
            this._Name = name;
            this._DisplayName = displayName;
        }
        /// <summary>
        /// Chains to the two-argument constructor, whose body runs first, so Name and DisplayName
        /// are set before DataTypeName. All four flags keep the bool default of false until they
        /// are set.
        /// </summary>
        public EntityAttributeItem(string name, string displayName, string dataTypeName) : 
                this(name, displayName) {
            this._DataTypeName = dataTypeName;
        }
    }
}
