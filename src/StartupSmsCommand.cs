using System;

namespace Microsoft.Crm.Sms
{
    /// <summary>
    /// The sms start command class used to handle "start" command from third-part mobile service.
    /// </summary>
    public class StartupSmsCommand : SmsCommand
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="application">Outlook application.</param>
        /// <param name="configItem">SecurityConfigItem of service.</param>
        [System.CLSCompliant(false)]
        public StartupSmsCommand(Microsoft.Office.Interop.Outlook._Application application, SecurityConfigItem configItem)
            : base(application)
        {
            // A config is required because Execute reads the commands, switches and state from it
            // without null checks.
            if (configItem == null)
                throw new System.ArgumentNullException("configItem");
            this.SecurityConfig = configItem;
        }

        /// <summary>
        /// Execute the "start" or "urgent stop" command.
        /// </summary>
        public override void Execute()
        {
            SecurityConfigItem config = this.SecurityConfig;
            
            // This is checked first. While the service is urgent-stopped, neither start nor stop
            // changes the state here; the sender only gets the stopped notice.
            if (config.ServiceState == RemoteServiceState.RemoteUrgentStopped)
            {
                SendMessageBack(strings.Sms_ServiceUrgentStopped);
            }
            else if (OperationCommand == (config.StartCommand))
            {
                if (config.IsRemoteStartOn)
                {
                    RemoteStart(config, strings.Sms_ServiceStart);
                }
                else
                {
                    SendMessageBack(strings.Sms_RemoteStartOff);
                }
            }
            else if (OperationCommand == (config.StopCommand))
            {
                if (config.IsRemoteStopOn)
                {
                    RemoteUrgentStop(config, strings.Sms_ServiceStop);
                }
                else
                {
                    SendMessageBack(strings.Sms_RemoteStopOff);
                }
            }
            else
            {
                // Any other command, such as help or a query, is not valid for this class and
                // throws.
                throw new InvalidOperationException(strings.Sms_OperationCommandError);
            }
        }

        /// <summary>
        /// Remote start this service so that it will handle sms from your mobilephone.
        /// </summary>
        /// <param name="config">SecurityConfigItem of service.</param>
        /// <param name="message">Message that will be send back to sender.</param>
        private void RemoteStart(SecurityConfigItem config, string message)
        {
            // The state is changed before the reply is sent, so it stays changed even if sending
            // the reply fails.
            config.ServiceState = RemoteServiceState.RemoteOn;
            SendMessageBack(message);
        }

        /// <summary>
        /// Remote stop this service for this time so that it won't handle sms from your mobilephone.
        /// </summary>
        /// <param name="config">SecurityConfigItem of service.</param>
        /// <param name="message">Message that will be send back to sender.</param>
        private void RemoteUrgentStop(SecurityConfigItem config, string message)
        {
            config.ServiceState = RemoteServiceState.RemoteUrgentStopped;
            SendMessageBack(message);
        }
    }
}
