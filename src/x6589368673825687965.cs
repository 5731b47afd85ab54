using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
namespace Microsoft.Crm.Sms {
    public class OutlookToolbar {
        [CLSCompliant(false)]
        public Microsoft.Office.Interop.Outlook._Application Application {
            get {
                return this._Application;
            }
            set {
                this._Application = value;
            }
        }
        private Microsoft.Office.Interop.Outlook._Application _Application;
        public string ToolbarName {
            get {
                return this._ToolbarName;
            }
            set {
                this._ToolbarName = value;
            }
        }
        private string _ToolbarName;
        public string ButtonCaption {
            get {
                return this._ButtonCaption;
            }
            set {
                this._ButtonCaption = value;
            }
        }
        private string _ButtonCaption;
        public string ButtonTag {
            get {
                return this._ButtonTag;
            }
            set {
                this._ButtonTag = value;
            }
        }
        private string _ButtonTag;
        public bool CommandBarVisible {
            get {
                return this._CommandBar.Visible;
            }
            set {
                this._CommandBar.Visible = value;
            }
        }
        [CLSCompliant(false)]
        public event Microsoft.Office.Core._CommandBarButtonEvents_ClickEventHandler ButtonClick;
        private Microsoft.Office.Core.CommandBar _CommandBar;
        private Microsoft.Office.Core.CommandBarButton _Button;
        [CLSCompliant(false)]
        public OutlookToolbar(Microsoft.Office.Interop.Outlook._Application application) {
            if ((application == null)) {
                throw new System.ArgumentNullException("application");
            }
            this.Application = application;
        }
        public void CreateCommandBar() {
            Microsoft.Office.Core.CommandBars commandBars = this.Application.ActiveExplorer().CommandBars;
            this._CommandBar = commandBars.Add(this.ToolbarName, Microsoft.Office.Core.MsoBarPosition.msoBarTop, false, true);
            this._Button = ((Microsoft.Office.Core.CommandBarButton)(this._CommandBar.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, true)));
            this._Button.Caption = this.ButtonCaption;
            this._Button.Tag = this.ButtonTag;
            this._Button.Click += new Microsoft.Office.Core._CommandBarButtonEvents_ClickEventHandler(this.OnButtonClick);
        }
        private void OnButtonClick(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault) {
            if ((this.ButtonClick != null)) {
                this.ButtonClick(Ctrl, ref CancelDefault);
            }
        }
        public void LoadCommandBarSettings(ToolbarConfigItem toolbarConfig) {
            if ((toolbarConfig == null)) {
                throw new System.ArgumentNullException("toolbarConfig");
            }
            Microsoft.Office.Core.MsoBarPosition barPosition = ((Microsoft.Office.Core.MsoBarPosition)(toolbarConfig.CommandBarPosition));
            this._CommandBar.Position = barPosition;
            int rowIndex = System.Convert.ToInt32(toolbarConfig.CommandBarRowIndex);
            this._CommandBar.RowIndex = ((rowIndex != 0) ? rowIndex : 1);
            int top = System.Convert.ToInt32(toolbarConfig.CommandBarTop);
            this._CommandBar.Top = ((top != 0) ? top : 100);
            int left = System.Convert.ToInt32(toolbarConfig.CommandBarLeft);
            this._CommandBar.Left = ((left != 0) ? left : 100);
            bool visible = System.Convert.ToBoolean(toolbarConfig.CommandBarVisible);
            this._CommandBar.Visible = visible;
        }
        public void SaveCommandBarSettings(ToolbarConfigItem toolbarConfig) {
            if ((toolbarConfig == null)) {
                throw new System.ArgumentNullException("toolbarConfig");
            }
            toolbarConfig.CommandBarTop = this._CommandBar.Top;
            toolbarConfig.CommandBarLeft = this._CommandBar.Left;
            toolbarConfig.CommandBarVisible = this._CommandBar.Visible;
            toolbarConfig.CommandBarPosition = ((int)(this._CommandBar.Position));
            toolbarConfig.CommandBarRowIndex = this._CommandBar.RowIndex;
        }
    }
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class strings {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal strings() {
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Microsoft.Crm.Sms.strings", typeof(strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        internal static string CrmContactFolderName {
            get {
                return ResourceManager.GetString("CrmContactFolderName", resourceCulture);
            }
        }
        internal static string Exception_CommandHasIllegalChars {
            get {
                return ResourceManager.GetString("Exception_CommandHasIllegalChars", resourceCulture);
            }
        }
        internal static string Exception_ConfigManagerError {
            get {
                return ResourceManager.GetString("Exception_ConfigManagerError", resourceCulture);
            }
        }
        internal static string Exception_CrmAddrNull {
            get {
                return ResourceManager.GetString("Exception_CrmAddrNull", resourceCulture);
            }
        }
        internal static string Exception_TaskIDUnique {
            get {
                return ResourceManager.GetString("Exception_TaskIDUnique", resourceCulture);
            }
        }
        internal static string Form_UnsupportedType {
            get {
                return ResourceManager.GetString("Form_UnsupportedType", resourceCulture);
            }
        }
        internal static string Sms_FoundNReords {
            get {
                return ResourceManager.GetString("Sms_FoundNReords", resourceCulture);
            }
        }
        internal static string Sms_ListCommands {
            get {
                return ResourceManager.GetString("Sms_ListCommands", resourceCulture);
            }
        }
        internal static string Sms_New {
            get {
                return ResourceManager.GetString("Sms_New", resourceCulture);
            }
        }
        internal static string Sms_NewSucceed {
            get {
                return ResourceManager.GetString("Sms_NewSucceed", resourceCulture);
            }
        }
        internal static string Sms_NoCommand {
            get {
                return ResourceManager.GetString("Sms_NoCommand", resourceCulture);
            }
        }
        internal static string Sms_NoRecordFount {
            get {
                return ResourceManager.GetString("Sms_NoRecordFount", resourceCulture);
            }
        }
        internal static string Sms_OperationCommandError {
            get {
                return ResourceManager.GetString("Sms_OperationCommandError", resourceCulture);
            }
        }
        internal static string Sms_ParamsError {
            get {
                return ResourceManager.GetString("Sms_ParamsError", resourceCulture);
            }
        }
        internal static string Sms_Query {
            get {
                return ResourceManager.GetString("Sms_Query", resourceCulture);
            }
        }
        internal static string Sms_RecordNumberError {
            get {
                return ResourceManager.GetString("Sms_RecordNumberError", resourceCulture);
            }
        }
        internal static string Sms_RemoteHelpOff {
            get {
                return ResourceManager.GetString("Sms_RemoteHelpOff", resourceCulture);
            }
        }
        internal static string Sms_RemoteStartOff {
            get {
                return ResourceManager.GetString("Sms_RemoteStartOff", resourceCulture);
            }
        }
        internal static string Sms_RemoteStopOff {
            get {
                return ResourceManager.GetString("Sms_RemoteStopOff", resourceCulture);
            }
        }
        internal static string Sms_ServiceIsOff {
            get {
                return ResourceManager.GetString("Sms_ServiceIsOff", resourceCulture);
            }
        }
        internal static string Sms_ServiceStart {
            get {
                return ResourceManager.GetString("Sms_ServiceStart", resourceCulture);
            }
        }
        internal static string Sms_ServiceStop {
            get {
                return ResourceManager.GetString("Sms_ServiceStop", resourceCulture);
            }
        }
        internal static string Sms_ServiceUrgentStopped {
            get {
                return ResourceManager.GetString("Sms_ServiceUrgentStopped", resourceCulture);
            }
        }
        internal static string Sms_Update {
            get {
                return ResourceManager.GetString("Sms_Update", resourceCulture);
            }
        }
        internal static string Sms_UpdateSucceed {
            get {
                return ResourceManager.GetString("Sms_UpdateSucceed", resourceCulture);
            }
        }
        internal static string Sms_WhichToUpdate {
            get {
                return ResourceManager.GetString("Sms_WhichToUpdate", resourceCulture);
            }
        }
        internal static string SmsActivity_InboundSubject {
            get {
                return ResourceManager.GetString("SmsActivity_InboundSubject", resourceCulture);
            }
        }
        internal static string SmsActivity_OutboundSubject {
            get {
                return ResourceManager.GetString("SmsActivity_OutboundSubject", resourceCulture);
            }
        }
    }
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
                int tempValue = value;
                if (((tempValue < 0) 
                            || (tempValue > 59))) tempValue = 0;
                this._TrackActivityMinute = tempValue;
            }
        }
        private int _TrackActivityMinute;
        public TrackConfigItem() {
        }
    }
    public class AttributeTypeSupportValidator {
        private string[] _QueryParameterSupportTypes;
        private string[] _QueryReturnSupportTypes;
        private string[] _UpdateSupportTypes;
        private string[] _NewSupportTypes;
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
                default:
                    values = this._QueryParameterSupportTypes;
                    break;
            }
            string value;
            foreach (string tempLoopVar_value in values) {
                value = tempLoopVar_value;
                if ((value == attributeTypeName)) return true;
            }
            return false;
        }
        public enum ValidationType {
            
            QueryParameter,
            
            QueryReturn,
            
            Update,
            
            New,
        }
    }
    public static class PhoneNumberUtility {
        private static string _MobilePhoneNumberRegularExpression = @"(\+?\s*[0-9]{1,3}\s*[-\.]?\s*)?(\(\s*[0-9]{1,3}\s*[-\.]?\s*[0-9]{1,14}\s*\)\s*[-\.]?\s*)?([0-9]{1,15}\s*[-\.]?\s*[0-9]{1,15}\s*[-\.]?\s*[0-9]{1,15})";
        public static string Extract(string value) {
            return Extract(value, 0);
        }
        public static string Extract(string value, int index) {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(PhoneNumberUtility._MobilePhoneNumberRegularExpression);
            System.Text.RegularExpressions.Match match = regex.Match(value);
            string phoneNumber = match.Value;
            int i = 0;
            while (match.Success) {
                if ((i > index)) {
                    break;
                }
                phoneNumber = match.Value;
                match = match.NextMatch();
                i = (i + 1);
            }
            return phoneNumber;
        }
        public static System.Collections.ObjectModel.Collection<string> ExtractAll(string value) {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(PhoneNumberUtility._MobilePhoneNumberRegularExpression);
            System.Text.RegularExpressions.MatchCollection matchs = regex.Matches(value);
            System.Collections.ObjectModel.Collection<string> phoneNumbers = new System.Collections.ObjectModel.Collection<string>();
            System.Text.RegularExpressions.Match match;
            foreach (System.Text.RegularExpressions.Match tempLoopVar_match in matchs) {
                match = tempLoopVar_match;
                phoneNumbers.Add(match.Value);
            }
            return phoneNumbers;
        }
        public static bool IsEquel(string number1, string number2) {
            if (string.IsNullOrEmpty(number1)) throw new System.ArgumentNullException("number1");
            if (string.IsNullOrEmpty(number2)) throw new System.ArgumentNullException("number2");
            string n1 = PhoneNumberUtility.TrimNonnumberic(number1);
            string n2 = PhoneNumberUtility.TrimNonnumberic(number2);
            if (string.IsNullOrEmpty(n1) 
                        || string.IsNullOrEmpty(n2)) return false;
            bool Equeled = true;
            if ((n1.Length < n2.Length)) {
                string tempstring = n2;
                n2 = n1;
                n1 = tempstring;
            }
            int len = n2.Length;
            int gap = (n1.Length - n2.Length);
            for (int i = (len - 1); (i >= 0); i = (i - 1)) {
                char ch1 = n1[(i + gap)];
                char ch2 = n2[i];
                if ((ch1 != ch2)) {
                    Equeled = false;
                    break;
                }
            }
            return Equeled;
        }
        private static string TrimNonnumberic(string value) {
            if (string.IsNullOrEmpty(value)) throw new System.ArgumentNullException("value");
            int len = value.Length;
            for (int i = (len - 1); (i >= 0); i = (i - 1)) {
                bool valid = true;
                int temp;
                int.TryParse(value[i].ToString(System.Globalization.CultureInfo.CurrentCulture), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.CurrentCulture, out temp);
                if (((temp == 0) 
                            && (value[i] != '0'))) {
                    valid = false;
                }
                if ((valid == false)) {
                    value = value.Remove(i, 1);
                }
            }
            return value;
        }
    }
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
        public EntityItem() {
        }
        public EntityItem(string name, string displayName) : 
                this() {
            this._EntityName = name;
            this._DisplayName = displayName;
        }
        public EntityItem(string name, string displayName, bool isCustomizable) : 
                this(name, displayName) {
            this._IsCustomizable = isCustomizable;
        }
    }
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
        public EntityAttributeItem() {
        }
        public EntityAttributeItem(string name, string displayName) : 
                this() {
            this._Name = name;
            this._DisplayName = displayName;
        }
        public EntityAttributeItem(string name, string displayName, string dataTypeName) : 
                this(name, displayName) {
            this._DataTypeName = dataTypeName;
        }
    }
}
