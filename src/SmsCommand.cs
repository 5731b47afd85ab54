namespace Microsoft.Crm.Sms
{
    using System;
    using System.Text;
    using System.Globalization;

    using Microsoft.Office.Interop.Outlook;
    using Microsoft.Crm.Sms.CrmWebService;

    /// <summary>
    /// Command object, command pattern.
    /// </summary>
    public abstract class SmsCommand
    {
        /// <summary>
        /// Gets or sets the application.
        /// </summary>
        /// <value>The app.</value>
        [CLSCompliant(false)]
        public _Application Application
        {
            get { return _Application; }
            set { _Application = value; }
        }
        /// <summary>
        /// Gets or sets the mobile phone number.
        /// </summary>
        /// <value>The mobile phone number.</value>
        public string MobilePhoneNumber
        {
            get { return _MobilePhoneNumber; }
            set { _MobilePhoneNumber = value; }
        }
        /// <summary>
        /// Gets or sets the operation command.
        /// </summary>
        /// <value>The operation command.</value>
        public string OperationCommand
        {
            get { return _OperationCommand; }
            set { _OperationCommand = value; }
        }
        /// <summary>
        /// Gets or sets the operation paratmeters.
        /// </summary>
        /// <value>The operation paratmeters.</value>
        public string OperationParatmeters
        {
            get { return _OperationParameters; }
            set { _OperationParameters = value; }
        }                
        /// <summary>
        /// Gets or sets the security config.
        /// </summary>
        /// <value>The security config.</value>
        public SecurityConfigItem SecurityConfig
        {
            get { return _SecurityConfig; }
            set { _SecurityConfig = value; }
        }
        
        [CLSCompliant(false)]
        protected SmsCommand(_Application application)
        {
            _Application = application;
        }

        #region Main Method

        /// <summary>
        /// Subclasses do the work here. The properties above are set before each call.
        /// </summary>
        public abstract void Execute();

        #endregion

        #region Helper Method
        
        /// <summary>
        /// Determines whether [is service starting on].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is service starting on]; otherwise, <c>false</c>.
        /// </returns>
        protected bool IsServiceEnabled()
        {
            if (SecurityConfig.ServiceState == RemoteServiceState.RemoteOff)
            {
                if (SecurityConfig == null || SecurityConfig.IsRemoteStartOn)
                {
                    SendMessageBack(strings.Sms_ServiceIsOff);
                    return false;
                }
            }            

            // Urgent stop refuses every command whatever the remote-start setting, and tells the
            // sender why.
            if (SecurityConfig.ServiceState == RemoteServiceState.RemoteUrgentStopped)
            {
                SendMessageBack(strings.Sms_ServiceUrgentStopped);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends the message back.
        /// </summary>
        /// <param name="message">The message.</param>
        protected void SendMessageBack(string message)
        {
            OmsAdapter oms = new OmsAdapter(_Application);
            // Nothing is sent when the sender number is null or empty.
            if (!string.IsNullOrEmpty(_MobilePhoneNumber))
                oms.SendShortMessage(null, _MobilePhoneNumber, message);
        }

        /// <summary>
        /// Build result by a BusinessEntity and business attribute name list
        /// </summary>
        /// <param name="entity">The BusinessEntity</param>
        /// <param name="returns">The business attribute name list</param>
        /// <returns>The result</returns>
        protected static string BuildResult(BusinessEntity entity, string[] returns)
        {
            if (entity == null) throw new ArgumentNullException("entity");
            if (returns == null) throw new ArgumentNullException("returns");

            // Values are joined by commas in the order of returns. An empty value becomes a single
            // space so positions stay aligned: values "x", "" and "y" give "x, ,y". An empty
            // returns array gives "".
            StringBuilder returnSb = new StringBuilder();
            foreach (string r in returns)
            {
                string value = CrmAdapter.GetPropertyValue(entity, r);
                if (!string.IsNullOrEmpty(value))
                {
                    returnSb.Append(value);
                }
                else
                {
                    returnSb.Append(" ");
                }

                returnSb.Append(",");
            }

            string rs = returnSb.ToString();
            // TrimEnd removes every trailing comma, including any that the last value itself ends
            // with.
            rs = rs.TrimEnd(',');

            return rs;
        }

        /// <summary>
        /// Build results perview by an array of BusinessEntity and business attribute name list
        /// </summary>
        /// <param name="entityCollection">An array of BusinessEntity</param>
        /// <param name="returns">The business attribute name list</param>
        /// <returns>The results perview</returns>
        protected static string BuildResultsPreview(BusinessEntity[] entityCollection, string[] returns)
        {
            if (entityCollection == null) throw new ArgumentNullException("entityCollection");
            if (returns == null) throw new ArgumentNullException("returns");

            RuntimeConfigItem config = ConfigManager.GetInstance().RuntimeConfig;
            int limitedPageCount = config.LimitedPageCountPreviewSms;
            int limitedCharCountPerSms = config.LimitedCharCountPerSms;
            // The budget is pages times characters per message. For example, 3 pages of 160
            // characters allow 480 characters.
            int limitedChars = limitedPageCount * limitedCharCountPerSms;

            int totalLen = entityCollection.Length;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < totalLen; i++)
            {
                BusinessEntity entity = entityCollection[i];

                sb.Append("[");
                sb.Append((i + 1).ToString(CultureInfo.CurrentCulture));
                sb.Append("/");
                sb.Append(totalLen.ToString(CultureInfo.CurrentCulture));
                sb.Append("]");
                sb.Append(BuildResult(entity, returns));
                sb.Append(";");
            }

            // The full "[i/n]values;" list is returned only when it fits within the budget. An
            // empty collection gives "".
            if (sb.Length <= limitedChars)
                return sb.ToString();
            else
            {
                // Otherwise a compact form is used: the found-count header, then
                // "1)value;2)value;" with only the first attribute. This form needs at least one
                // entry in returns.
                sb.Remove(0, sb.Length);
                int i = 0;
                sb.Append(string.Format(strings.Sms_FoundNReords, totalLen.ToString(CultureInfo.CurrentCulture)));

                while (sb.Length < limitedChars && i < totalLen)
                {
                    StringBuilder citem = new StringBuilder();
                    citem.Append((i + 1).ToString(CultureInfo.CurrentCulture));
                    citem.Append(")");

                    BusinessEntity entity = entityCollection[i];
                    citem.Append(CrmAdapter.GetPropertyValue(entity, returns[0]));
                    citem.Append(";");

                    i += 1;

                    // The first item that would reach the budget ends the list, so the result
                    // stays below it.
                    if (sb.Length + citem.Length >= limitedChars)
                    {
                        break;
                    }
                    else
                    {
                        sb.Append(citem.ToString());
                    }
                }

                return sb.ToString();
            }
        }

        #endregion

        private _Application _Application;
        private string _MobilePhoneNumber;
        private string _OperationCommand;
        private string _OperationParameters;
        private SecurityConfigItem _SecurityConfig;
    }
}
