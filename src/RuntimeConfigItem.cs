/*
 * Holds settings in a serializable bag: a server address, two relative service paths, an enabled
 * flag, two activity timestamps and two count limits, each a read-write property with no checks. A
 * new instance starts with both paths and the limits 3 and 65 set, a null address, a false flag
 * and both timestamps at DateTime.MinValue.
 */
namespace Microsoft.Crm.Sms {
    [System.Serializable()]
    public class RuntimeConfigItem {
        public string CrmServerAddress {
            get {
                return this._CrmServerAddress;
            }
            set {
                this._CrmServerAddress = value;
            }
        }
        private string _CrmServerAddress;
        public string CrmServiceUrlRelative {
            get {
                return this._CrmServiceUrl;
            }
            set {
                this._CrmServiceUrl = value;
            }
        }
        /// <summary>
        /// Both paths have no leading slash and are stored as set, so any value can replace them.
        /// </summary>
        private string _CrmServiceUrl = "mscrmservices/2006/crmservice.asmx";
        public string MetadataServiceUrlRelative {
            get {
                return this._MetadataServiceUrl;
            }
            set {
                this._MetadataServiceUrl = value;
            }
        }
        private string _MetadataServiceUrl = "mscrmservices/2006/metadataservice.asmx";
        public bool AddinEnalbed {
            get {
                return this._AddinEnalbed;
            }
            set {
                this._AddinEnalbed = value;
            }
        }
        private bool _AddinEnalbed;
        public System.DateTime LastInboundSmsActivityTime {
            get {
                return this._LastInboundSmsActivityTime;
            }
            set {
                this._LastInboundSmsActivityTime = value;
            }
        }
        private System.DateTime _LastInboundSmsActivityTime;
        public System.DateTime LastOutboundSmsActivityTime {
            get {
                return this._LastOutboundSmsActivityTime;
            }
            set {
                this._LastOutboundSmsActivityTime = value;
            }
        }
        private System.DateTime _LastOutboundSmsActivityTime;
        public int LimitedPageCountPreviewSms {
            get {
                return this._LimitedPageCountPreviewSms;
            }
            set {
                this._LimitedPageCountPreviewSms = value;
            }
        }
        /// <summary>
        /// Both limits take any int, zero or negative included; only their starting values, 3 and
        /// 65, are set here.
        /// </summary>
        private int _LimitedPageCountPreviewSms = 3;
        public int LimitedCharCountPerSms {
            get {
                return this._LimitedCharCountPerSms;
            }
            set {
                this._LimitedCharCountPerSms = value;
            }
        }
        private int _LimitedCharCountPerSms = 65;
        public RuntimeConfigItem() {
        }
    }
}
