namespace Microsoft.Crm.Sms {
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
}
