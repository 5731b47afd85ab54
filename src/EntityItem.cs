/*
 * Holds a name, a display name and a customizable flag behind plain read-write properties with no
 * checks; Name is backed by the field _EntityName.
 */
namespace Microsoft.Crm.Sms {
    public class EntityItem {
        private string _EntityName;
        private string _DisplayName;
        private bool _IsCustomizable;
        public string Name {
            get {
                return this._EntityName;
            }
            set {
                this._EntityName = value;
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
        public bool IsCustomizable {
            get {
                return this._IsCustomizable;
            }
            set {
                this._IsCustomizable = value;
            }
        }
        /// <summary>
        /// Leaves both strings null and the flag false.
        /// </summary>
        public EntityItem() {
        }
        public EntityItem(string name, string displayName) : 
                this() {
            this._EntityName = name;
            this._DisplayName = displayName;
        }
        /// <summary>
        /// Chains through the two-argument constructor, so both strings are set before the flag;
        /// the shorter constructors leave IsCustomizable false.
        /// </summary>
        public EntityItem(string name, string displayName, bool isCustomizable) : 
                this(name, displayName) {
            this._IsCustomizable = isCustomizable;
        }
    }
}
