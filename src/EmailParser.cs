namespace Microsoft.Crm.Sms
{
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Email body parsing class to retieve the query parameters in the message.
    /// </summary>
    public class EmailParser
    {
        #region Const

        /// <summary>
        /// The HeaderSchemaName Constant for Mail Header. 
        /// </summary>
        private const string _HeaderSchemaName = @"http://schemas.microsoft.com/mapi/proptag/0x007D001E";

        /// <summary>
        /// The MessageClass Constant for Sms Message 
        /// </summary>
        private const string _SmsMessageClass = @"IPM.Note.Mobile.SMS";

        /// <summary>
        /// The ContentClass Constant for Sms Content of Mail Header.
        /// </summary>
        private const string _SmsContentClass = @"MS-OMS-SMS";

        #endregion

        #region Vaialbes

        /// <summary>
        /// A Standard Mail Item.
        /// </summary>
        private Microsoft.Office.Interop.Outlook._MailItem _MailItem;

        /// <summary>
        /// The flag of media is Sms.
        /// </summary>
        private bool _IsSms;

        /// <summary>
        /// The string that is fetched as symbol of next content.
        /// </summary>
        private string _MatchingString;

        /// <summary>
        /// The string that is received after "Start" command.
        /// </summary>
        private string _SmsText;

        /// <summary>
        /// The operation command.
        /// </summary>
        private string _SmsOperationCommand;

        /// <summary>
        /// The query parameters.
        /// </summary>
        private string _SmsOperationParameters;

        /// <summary>
        /// A Configuration Manager, which can manage the config information.
        /// </summary>
        private ConfigManager _ConfigManager;

        /// <summary>
        /// The currect SmsOperationType.
        /// </summary>
        private SmsOperationType _SmsOperationType;
        #endregion

        #region Properties

        /// <summary>
        /// Sets and gets MailItem of Email.
        /// </summary>
        [System.CLSCompliant(false)]
        public Microsoft.Office.Interop.Outlook._MailItem MailItem
        {
            get { return _MailItem; }
            set
            {
                // Parsing runs only when a different mail object is assigned. Reassigning the same
                // instance keeps the previous results.
                if (value != _MailItem)
                {
                    _MailItem = value;
                    this.Parse();
                }
            }
        }

        /// <summary>
        /// Gets the SmsOperationType.
        /// </summary>
        public SmsOperationType SmsOperationType
        {
            get { return _SmsOperationType; }
        }

        /// <summary>
        /// Gets the SmsText.
        /// </summary>
        public string SmsText
        {
            get { return _SmsText; }
        }

        /// <summary>
        /// Gets the OperationCommand.
        /// </summary>
        public string SmsOperationCommand
        {
            get { return _SmsOperationCommand; }
        }

        /// <summary>
        /// Gets the Command Para.
        /// </summary>
        public string SmsOperationParameters
        {
            get { return _SmsOperationParameters; }
        }

        /// <summary>
        /// Gets the IsSms Flag.
        /// </summary>
        [System.CLSCompliant(false)]
        public bool IsSms
        {
            get { return _IsSms; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// constructor of EmailParser.
        /// </summary>
        public EmailParser()
        {
            _ConfigManager = ConfigManager.GetInstance();
        }

        /// <summary>
        /// constructor of EmailParser.
        /// </summary>
        /// <param name="mailItem">standard MailItem</param>
        [System.CLSCompliant(false)]
        public EmailParser(Microsoft.Office.Interop.Outlook._MailItem mailItem)
            : this()
        {
            // A null mail item is rejected before Parse, which reads the item's Body and
            // properties.
            if (mailItem == null)
            {
                throw new System.ArgumentNullException("mailItem");
            }

            _MailItem = mailItem;
            Parse();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Parse the mail to set the SmsOperationType and SmsOperationCommand and Parameters.
        /// </summary>
        private void Parse()
        {
            int tempResult;

            _IsSms = EmailParser.IsMailSms(_MailItem);
            if (!_IsSms)
            {
                _SmsOperationCommand = null;
                _SmsOperationParameters = null;
                return;
            }

            this.GetSmsOperationTypeAndCommand();

            if (!string.IsNullOrEmpty(_SmsOperationCommand))
            {
                _MatchingString = GetMatchingString(_MailItem.Body, _SmsOperationCommand);
                _SmsText = GetSmsText(_MailItem.Body, _MatchingString);
                _SmsOperationParameters = GetOperationParameters(_SmsText);

                // This relies on the declaration order of SmsOperationType: only types ordered
                // before New are cleared when the SMS line holds the bare command and nothing
                // after it.
                if (_SmsOperationType < SmsOperationType.New)
                {
                    if (_SmsOperationCommand.ToLower(CultureInfo.CurrentCulture) == _SmsText.ToLower(CultureInfo.CurrentCulture))
                    {
                        _SmsOperationCommand = null;
                        _SmsOperationParameters = null;
                    }
                }
            }
            else
            {
                // No command was found, so the line is read as a numeric reply. _MatchingString is
                // not recomputed here; while it is null or not found in the body, the text is
                // taken from the start of the body.
                _SmsText = GetSmsText(_MailItem.Body, _MatchingString).Trim();

                // TryParse leaves 0 on failure, so the literal "0" is the only way to tell a real
                // zero from non-numeric text. "3" becomes command "3", "-2" or "0" gives no
                // command, and "abc" resets everything to None.
                Int32.TryParse(_SmsText, out tempResult);
                if ((tempResult == 0) && (_SmsText != "0"))
                {
                    _SmsOperationCommand = null;
                    _SmsOperationType = SmsOperationType.None;
                    _SmsOperationParameters = null;
                    return;
                }

                if (tempResult > 0)
                {
                    _SmsOperationCommand = _SmsText;
                }
                else
                {
                    _SmsOperationCommand = null;
                }
                
                _SmsOperationParameters = null;
            }
        }

        /// <summary>
        /// Check if the mail contain Content-class: inside the header items
        /// </summary>
        /// <param name="mailItem">The standard MailItem.</param>
        /// <returns>Whether the mail is SMS.</returns>
        private static bool IsMailSms(Microsoft.Office.Interop.Outlook._MailItem mailItem)
        {
            if (mailItem.MessageClass == _SmsMessageClass)
            {
                return true;
            }

            string mailContentClass = @"";

            // The header text holds CRLF line endings. With Multiline, "$" matches before "\n", so
            // the captured value can end in "\r"; the Trim removes it.
            object headerItems = mailItem.PropertyAccessor.GetProperty(_HeaderSchemaName);
            if (headerItems != null)
            {
                string regPattern = @"Content-class:\s*(?<class>.*)$";
                Match match = Regex.Match(
                    headerItems.ToString(),
                    regPattern,
                    RegexOptions.ExplicitCapture | RegexOptions.IgnoreCase | RegexOptions.Multiline);

                if (match.Success)
                {
                    mailContentClass = match.Groups["class"].Value.Trim();
                }
            }

            // The header name is matched case-insensitively, but the value must equal the SMS
            // content class exactly, including case.
            return mailContentClass == _SmsContentClass;
        }

        /// <summary>
        /// Seek the ContentBeforeCommand From the whole email body text.
        /// </summary>
        /// <param name="mailBody">The mail body text.</param>
        /// <param name="operationCommand">The seeking key word.</param>
        /// <returns>
        /// The string whose index is before the operation command.  
        /// The length range is -20 character before operation command index.
        /// </returns>
        private static string GetMatchingString(string mailBody, string operationCommand)
        {
            // This returns up to 20 characters just before the command, which later anchor the
            // start of the SMS line. For example, index 35 gives characters 15 to 34; index 15
            // gives characters 5 to 14; index 8 gives characters 0 to 7; index 0 or a missing
            // command gives an empty string.
            int index = mailBody.IndexOf(operationCommand, StringComparison.OrdinalIgnoreCase);
            if (index > 20)
            {
                return mailBody.Substring(index - 20, 20);
            }
            else if (index > 10)
            {
                return mailBody.Substring(index - 10, 10);
            }
            else if (index > 0)
            {
                return mailBody.Substring(0, index);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the SmsOperationType and SmsOperationCommand.
        /// </summary>
        private void GetSmsOperationTypeAndCommand()
        {
            // The checks run in fixed priority: start, stop, help, then query, update and new
            // commands. The first match wins.
            string lowerCaseMessageBody = _MailItem.Body.ToLower(System.Globalization.CultureInfo.CurrentCulture);
            // Start, stop and help match anywhere in the body as substrings, with no word
            // boundary.
            if (_ConfigManager.SecurityConfig != null && !string.IsNullOrEmpty(_ConfigManager.SecurityConfig.StartCommand))
            {
                if (lowerCaseMessageBody.Contains(_ConfigManager.SecurityConfig.StartCommand.ToLower(CultureInfo.CurrentCulture)))
                {
                    _SmsOperationType = SmsOperationType.Start;
                    _SmsOperationCommand = _ConfigManager.SecurityConfig.StartCommand;
                    return;
                }
            }

            if (_ConfigManager.SecurityConfig != null && !string.IsNullOrEmpty(_ConfigManager.SecurityConfig.StopCommand))
            {
                if (lowerCaseMessageBody.Contains(_ConfigManager.SecurityConfig.StopCommand.ToLower(CultureInfo.CurrentCulture)))
                {
                    _SmsOperationType = SmsOperationType.UrgentStop;
                    _SmsOperationCommand = _ConfigManager.SecurityConfig.StopCommand;
                    return;
                }
            }

            if (_ConfigManager.SecurityConfig != null && !string.IsNullOrEmpty(_ConfigManager.SecurityConfig.HelpCommand))
            {
                if (lowerCaseMessageBody.Contains(_ConfigManager.SecurityConfig.HelpCommand.ToLower(CultureInfo.CurrentCulture)))
                {
                    _SmsOperationType = SmsOperationType.Help;
                    _SmsOperationCommand = _ConfigManager.SecurityConfig.HelpCommand;
                    return;
                }
            }

            foreach (QueryConfigItem queryConfigItem in _ConfigManager.QueryConfig)
            {
                // Configured commands must be followed by a space, so a command that ends the
                // body, or is followed only by a line break, does not match.
                if (!string.IsNullOrEmpty(queryConfigItem.Command) &&
                    lowerCaseMessageBody.Contains(queryConfigItem.Command.ToLower(CultureInfo.CurrentCulture) + " "))
                {
                    _SmsOperationType = SmsOperationType.Query;
                    _SmsOperationCommand = queryConfigItem.Command;
                    return;
                }
            }
            foreach (UpdateConfigItem updateConfigItem in _ConfigManager.UpdateConfig)
            {
                if (!string.IsNullOrEmpty(updateConfigItem.Command) &&
                    lowerCaseMessageBody.Contains(updateConfigItem.Command.ToLower(CultureInfo.CurrentCulture) + " "))
                {
                    _SmsOperationType = SmsOperationType.Update;
                    _SmsOperationCommand = updateConfigItem.Command;
                    return;
                }
            }

            foreach (NewConfigItem newConfigItem in _ConfigManager.NewConfig)
            {
                if (!string.IsNullOrEmpty(newConfigItem.Command) &&
                    lowerCaseMessageBody.Contains(newConfigItem.Command.ToLower(CultureInfo.CurrentCulture) + " "))
                {
                    _SmsOperationType = SmsOperationType.New;
                    _SmsOperationCommand = newConfigItem.Command;
                    return;
                }
            }

            _SmsOperationCommand = null;
            _SmsOperationType = SmsOperationType.None;
        }

        /// <summary>
        /// Seek the Sms content from the whole email body text.
        /// </summary>
        /// <param name="mailBody">The mail body text.</param>
        /// <param name="matchingString">The seeking key word</param>
        /// <returns>
        /// The string whose index is before the matchingString until the end of that line.  
        /// The length in range is from matchingString end to first carriage return.
        /// </returns>
        private static string GetSmsText(string mailBody, string matchingString)
        {
            int startIndex = 0;
            // The text begins right after the first occurrence of the anchor, which is the command
            // itself. For example, with body "hi query acme\r\nsig" and anchor "hi ", the result
            // is "query acme".
            if (!string.IsNullOrEmpty(matchingString) && mailBody.Contains(matchingString))
            {
                startIndex = mailBody.IndexOf(matchingString) + matchingString.Length;
            }

            string result = mailBody.Substring(startIndex);

            int endIndex = result.IndexOf("\n");
            // A line break at position 0 is not cut, so the rest of the body is kept and only
            // trimmed.
            if (endIndex > 0)
            {
                result = result.Substring(0, endIndex);
            }

            if (!string.IsNullOrEmpty(result))
            {
                result = result.Trim();
            }

            return result;
        }

        /// <summary>
        /// Seek the parameters From the whole email body text.
        /// </summary>
        /// <param name="smsText">The sms body text.</param>
        /// <returns>Get Params from the OperationString.</returns>
        private static string GetOperationParameters(string smsText)
        {
            if (string.IsNullOrEmpty(smsText))
                return string.Empty;

            // Everything after the first space forms the parameters; "query acme corp" gives "acme
            // corp". No space, or a space as the last character, gives an empty string.
            int index = smsText.IndexOf(" ");
            if (index < 0 || index + 1 >= smsText.Length)
            {
                return string.Empty;
            }
            return smsText.Substring(index + 1);
        }

        /// <summary>
        /// To check whether the mailbox sender is the out mobilephone number or not.
        /// </summary>
        /// <param name="mobilephoneNumber">The sender's mobilephone number.</param>
        /// <param name="securityConfig">The security configuration holding the user's numbers.</param>
        /// <returns>Whether the number is one of the user's numbers.</returns>
        private static bool IsUsersMobilephoneNumber(string mobilephoneNumber, SecurityConfigItem securityConfig)
        {
            // A missing configuration or an empty number never counts as the user's number.
            if (securityConfig == null)
                return false;

            System.Collections.ObjectModel.Collection<string> numbers = securityConfig.UserPhoneNumbers;

            if (string.IsNullOrEmpty(mobilephoneNumber))
                return false;

            bool result = false;
            foreach (string number in numbers)
            {
                if (PhoneNumberUtility.IsEquel(number, mobilephoneNumber))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// get sender mobilephone number, if can not find, return empty string
        /// </summary>
        /// <returns>sender mobilephone number</returns>
        [System.CLSCompliant(false)]
        public string GetSenderMobilephoneNumber()
        {
            // This returns an empty string when the header property or the reply-to-mobile line is
            // absent.
            string retVal = @"";

            object headerItems = _MailItem.PropertyAccessor.GetProperty(_HeaderSchemaName);
            if (headerItems != null)
            {
                string regPattern = @"X-MS-Reply-to-mobile:\s*(?<mobile>.*)$";
                System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(
                    headerItems.ToString(),
                    regPattern,
                    System.Text.RegularExpressions.RegexOptions.ExplicitCapture | System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline);

                if (match.Success)
                {
                    retVal = match.Groups["mobile"].Value.Trim();
                }
            }

            return retVal;
        }

        /// <summary>
        /// To check whether message is a control command or not.
        /// </summary>
        /// <returns>is a control command or not.</returns>
        public bool IsSmsOperation()
        {
            if (!this.IsSms)
                return false;

            string mobilephoneNumber = GetSenderMobilephoneNumber();

            // Without the reply-to-mobile header, the mail's To field is checked against the
            // user's numbers instead.
            if (string.IsNullOrEmpty(mobilephoneNumber))
            {
                mobilephoneNumber = _MailItem.To;
            }

            if (IsUsersMobilephoneNumber(mobilephoneNumber, _ConfigManager.SecurityConfig))
            {
                return true;
            }
            else
            {
                // An urgent stop is accepted from any sender, even one that is not among the
                // user's numbers.
                if (this.SmsOperationType == Microsoft.Crm.Sms.SmsOperationType.UrgentStop)
                {
                    return true;
                }

                return false;
            }
        }
        #endregion
    }
}
