/*
 * Answers an SMS help request using the security configuration and the list of configured
 * operations. When the service is enabled and not urgently stopped, and the command equals the
 * configured help command, it replies with the command list or with one command's sample, as long
 * as remote help is on.
 */
using System;
using System.Text;
using Microsoft.Office.Interop.Outlook;
using System.Collections.ObjectModel;

namespace Microsoft.Crm.Sms
{
    public class HelpSmsCommand:SmsCommand
    {
        private Collection<OperationConfigItem> _Collection;

        public Collection<OperationConfigItem> Collection
        {
            get { return _Collection; }
        }

        [System.CLSCompliant(false)]
        public HelpSmsCommand(_Application application, SecurityConfigItem configItem, Collection<OperationConfigItem> Collection)
            : base(application)
        {
            // The configuration item and the operation list must both be non-null. The list is
            // kept by reference, so later changes to it show up in replies.
            if (configItem == null) throw new ArgumentNullException("configItem");
            if (Collection == null) throw new ArgumentNullException("Collection");

            SecurityConfig = configItem;
            _Collection = Collection;
        }

        public override void Execute()
        {
            if (!IsServiceEnabled())
            { return; }
            SecurityConfigItem item = SecurityConfig;
            if (item == null) throw new InvalidOperationException(strings.Exception_ConfigManagerError);
            // An urgent stop answers every request with the stopped message, whatever the command.
            if(item.ServiceState == RemoteServiceState.RemoteUrgentStopped)
            {
                SendMessageBack(strings.Sms_ServiceUrgentStopped);
            }
            else
            {
                // String == is ordinal and case-sensitive. A command that differs from HelpCommand
                // gets no reply at all.
                if (OperationCommand == item.HelpCommand)
                {
                    if (item.IsRemoteHelpOn)
                    {
                        // Empty parameters ask for the whole list. Any other text is taken as one
                        // command name.
                        if (string.IsNullOrEmpty(OperationParatmeters))
                        {
                            SendMessageBack(GetCommandList());
                        }
                        else
                        {
                            SendMessageBack(GetCommandDetail(OperationParatmeters));
                        }
                    }
                    else
                    {
                        SendMessageBack(strings.Sms_RemoteHelpOff);
                    }
                }
            }
        }

        /// <summary>
        /// For commands "Q" and "U", the reply is the Sms_ListCommands text followed by "Q;U;". An
        /// empty list gives the Sms_NoCommand text instead.
        /// </summary>
        private string GetCommandList()
        {
            StringBuilder text = new StringBuilder();
            if (_Collection.Count == 0)
            {
                text.Append(strings.Sms_NoCommand);
            }
            else
            {
                text.Append(strings.Sms_ListCommands);
                foreach (OperationConfigItem item in _Collection)
                {
                    text.Append(item.Command);
                    text.Append(";");
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// Returns the sample of the first item whose Command matches exactly. An unknown name
        /// returns the command-error text.
        /// </summary>
        private string GetCommandDetail(string command)
        {
            foreach (OperationConfigItem item in Collection)
            {
                if (item.Command == command)
                {
                    return item.SampleCommand;
                }
            }
            return strings.Sms_OperationCommandError;
        }
    }
}
