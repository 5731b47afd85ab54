/*
 * Holds contact-sync and activity-tracking settings in a serializable bag: a folder name, three
 * flags and two hour/minute pairs. Every property stores what it is given, except
 * TrackActivityHour and TrackActivityMinute, which reset values outside a clock range to 0.
 */
namespace Microsoft.Crm.Sms {
    [System.Serializable()]
    public class TrackConfigItem {
        public string CrmSmsContactFolderName {
            get {
                return this._CrmSmsContactFolderName;
            }
            set {
                this._CrmSmsContactFolderName = value;
            }
        }
        private string _CrmSmsContactFolderName;
        public bool IsAutoGetCrmContacts {
            get {
                return this._IsAutoGetCrmContacts;
            }
            set {
                this._IsAutoGetCrmContacts = value;
            }
        }
        private bool _IsAutoGetCrmContacts;
        /// <summary>
        /// SyncCrmContactsHour and SyncCrmContactMinute take any int with no range check, unlike
        /// the tracking pair below.
        /// </summary>
        public int SyncCrmContactsHour {
            get {
                return this._SyncCrmContactsHour;
            }
            set {
                this._SyncCrmContactsHour = value;
            }
        }
        private int _SyncCrmContactsHour;
        public int SyncCrmContactMinute {
            get {
                return this._SyncCrmContactMinute;
            }
            set {
                this._SyncCrmContactMinute = value;
            }
        }
        private int _SyncCrmContactMinute;
        public bool IsAutoTrack {
            get {
                return this._IsAutoTrack;
            }
            set {
                this._IsAutoTrack = value;
            }
        }
        private bool _IsAutoTrack;
        public bool IsTrackInstantly {
            get {
                return this._IsTrackInstantly;
            }
            set {
                this._IsTrackInstantly = value;
            }
        }
        private bool _IsTrackInstantly;
        public int TrackActivityHour {
            get {
                return this._TrackActivityHour;
            }
            set {
                // An hour outside 0 to 23 becomes 0 rather than being clamped, so 24 and -1 both
                // store 0, while 23 stays 23.
                int tempValue = value;
                if (((tempValue < 0) 
                            || (tempValue > 23))) tempValue = 0;
                this._TrackActivityHour = tempValue;
            }
        }
        private int _TrackActivityHour;
        public int TrackActivityMinute {
            get {
                return this._TrackActivityMinute;
            }
            set {
                // Minutes follow the same rule for 0 to 59, so 60 stores 0, not 59.
                int tempValue = value;
                if (((tempValue < 0) 
                            || (tempValue > 59))) tempValue = 0;
                this._TrackActivityMinute = tempValue;
            }
        }
        private int _TrackActivityMinute;
        /// <summary>
        /// Every field starts at its default: a null name, false flags and zero times.
        /// </summary>
        public TrackConfigItem() {
        }
    }
}
