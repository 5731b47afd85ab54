namespace Microsoft.Crm.Sms
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using System.Configuration;
    using System.Threading;

    using Microsoft.Office.Interop.Outlook;

    /// <summary>
    /// SmsCommand creator class
    /// </summary>
    public class SmsCommandCreator
    {
        /// <summary>
        /// Create a new instance of SMS command by SmsOperationType
        /// </summary>
        /// <param name="smsOperationType">SMS operation type</param>
        /// <param name="application">Outlook application instance</param>
        /// <param name="serviceManager">CRM service manager instance</param>
        /// <param name="configManager">Configuration manager instance</param>
        /// <returns>The new instance of SMS command</returns>
        [CLSCompliant(false)]
        public SmsCommand CreateSmsCommand(
            SmsOperationType smsOperationType, 
            _Application application,
            CrmServiceManager serviceManager, 
            ConfigManager configManager)
        {
            // Start and UrgentStop build the same command type, which gets only the security
            // settings. A type with no case here yields null, so callers must check for it.
            switch (smsOperationType)
            {
                case SmsOperationType.Start:
                case SmsOperationType.UrgentStop:
                    return new StartupSmsCommand(application, configManager.SecurityConfig);
                case SmsOperationType.Query:
                    return new QuerySmsCommandProxy(application, serviceManager, configManager.QueryConfig);
                case SmsOperationType.Update:
                    return new UpdateSmsCommand(application, serviceManager, configManager.UpdateConfig);
                case SmsOperationType.New:
                    return new NewSmsCommand(application, serviceManager ,configManager.NewConfig);
                case SmsOperationType.Help:
                    // Help lists every configured query command first, then every update command,
                    // then every new-entity command. This only compiles because each item type
                    // derives from OperationConfigItem.
                    Collection<OperationConfigItem> commandCol = new Collection<OperationConfigItem>();
                    foreach (QueryConfigItem item in configManager.QueryConfig)
                    {
                        commandCol.Add(item);
                    }

                    foreach (UpdateConfigItem item in configManager.UpdateConfig)
                    {
                        commandCol.Add(item);
                    }

                    foreach (NewConfigItem item in configManager.NewConfig)
                    {
                        commandCol.Add(item);
                    }

                    return new HelpSmsCommand(application, configManager.SecurityConfig, commandCol);                    
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Tracks one AsyncOperation per user state and rejects a second operation for a state that is
    /// still registered.
    /// </summary>
    public class AsyncDictionary
    {
        private HybridDictionary _UserStateToLifetime = new HybridDictionary();

        /// <summary>
        /// Create a new instance of AsyncOperation by userState
        /// </summary>
        /// <param name="userState">The object user state</param>
        /// <returns>The AsyncOperation object by userState</returns>
        public AsyncOperation CreateAsyncTask(object userState)
        {
            // A null state is stored as Guid.Empty, so only one operation with a null state can be
            // outstanding at a time. Another one throws until the first is removed.
            if (userState == null)
                userState = Guid.Empty;

            AsyncOperation asyncOp = AsyncOperationManager.CreateOperation(userState);
            // The duplicate check and the insert share one lock, so two threads can't both
            // register the same state.
            lock (_UserStateToLifetime.SyncRoot)
            {
                if (_UserStateToLifetime.Contains(userState))
                {
                    throw new ArgumentException(strings.Exception_TaskIDUnique, "userState");
                }

                _UserStateToLifetime[userState] = asyncOp;
            }

            return asyncOp;
        }

        /// <summary>
        /// Remove a instance of AsyncOperation by async operation data
        /// </summary>
        /// <param name="asyncOp">The AsyncOperation object</param>
        public void RemoveAsyncTask(AsyncOperation asyncOp)
        {
            if (asyncOp == null)
            {
                throw new ArgumentNullException("asyncOp");
            }

            lock (_UserStateToLifetime.SyncRoot)
            {
                // The key is UserSuppliedState, which is the object stored at creation (Guid.Empty
                // for a null state). Removing a key that isn't present does nothing.
                _UserStateToLifetime.Remove(asyncOp.UserSuppliedState);
            }
        }
    }

    /// <summary>
    /// Scans the inbox and the sent mail folder for items created after the last recorded time.
    /// Each item is recorded as an activity, and then that folder's time mark is moved forward.
    /// </summary>
    public class SmsActivityMonitor
    {
        [CLSCompliant(false)]
        public _Application Application
        {
            get { return _Application; }
            set { _Application = value; }
        }

        public CrmServiceManager ServiceManager
        {
            get { return _ServiceManager; }
            set { _ServiceManager = value; }
        }

        /// <summary>
        /// Execute a async task that monitor sms
        /// </summary>
        /// <param name="application">The instance of Outlook application</param>
        /// <param name="serviceManager">The instance of CRM service manager</param>
        [CLSCompliant(false)]
        public SmsActivityMonitor(_Application application, CrmServiceManager serviceManager)
        {
            if (application == null) throw new ArgumentNullException("application");
            if (serviceManager == null) throw new ArgumentNullException("serviceManager");

            _Application = application;
            _ServiceManager = serviceManager;
        }

        /// <summary>
        /// Monitor the incoming sms
        /// </summary>
        public void MonitorSms()
        {
            // Scans run one at a time: they read and move the same shared time marks.
            lock (_MonitorLock)
            {
                // Inbound runs before outbound. Each direction keeps its own time mark, so neither
                // scan affects the other.
                this.MonitorInbountSms();
                this.MonitorOutboundSms();
            }
        }

        private delegate void MonitorSmsHandler();

        /// <summary>
        /// MonitorSms runs on a thread-pool thread through BeginInvoke. MonitorSmsCompleted is
        /// raised on that worker thread, so Windows Forms handlers must marshal to the UI thread.
        /// </summary>
        public void MonitorSmsAsync()
        {
            MonitorSmsHandler handler = new MonitorSmsHandler(this.MonitorSms);
            handler.BeginInvoke(new AsyncCallback(this.OnMonitorSmsCompleted), null);
        }

        public event EventHandler MonitorSmsCompleted;

        private void OnMonitorSmsCompleted(IAsyncResult ar)
        {
            // The event args are null, so handlers must not read e.
            if (MonitorSmsCompleted != null)
                MonitorSmsCompleted(this, null);
        }

        /// <summary>
        /// Monitor all inbound sms activities.
        /// </summary>
        private void MonitorInbountSms()
        {
            MAPIFolder mailFolder = Application.ActiveExplorer().Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox);
            Monitor(mailFolder, false);
        }

        /// <summary>
        /// Monitor all outbound sms activities.
        /// </summary>
        private void MonitorOutboundSms()
        {
            MAPIFolder mailFolder = Application.ActiveExplorer().Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail);
            Monitor(mailFolder, true);
        }

        /// <summary>
        /// Monitor all sms activities.
        /// </summary>
        /// <param name="mailFolder">The email folder</param>
        /// <param name="isOutbound">Is outbound the email</param>
        private void Monitor(MAPIFolder mailFolder, bool isOutbound)
        {
            // One command instance serves every item in the folder. MailItem and IsOutbound are
            // reassigned before each Execute.
            SmsActivityCommand command = new SmsActivityCommand(_Application, _ServiceManager);
            ConfigManager instance = ConfigManager.GetInstance();
            RuntimeConfigItem runtimeConfig = instance.RuntimeConfig;
            DateTime last;
            if (isOutbound)
                last = runtimeConfig.LastOutboundSmsActivityTime;
            else
                last = runtimeConfig.LastInboundSmsActivityTime;

            // Starts at the last mark and rises to the newest CreationTime handled in this scan, so
            // a scan that finds nothing new keeps the mark where it was.
            DateTime latest = last;

            // The en-US "g" format keeps the Restrict filter independent of the user's culture. It
            // drops seconds, though: a mark at 14:07:45 becomes "2:07 PM", so items from 14:07:00
            // onward come back. The exact comparison below removes them.
            string filter = "[CreationTime] > '" + string.Format(new CultureInfo("en-US"), "{0:g}", last) + "'";
            Items items = mailFolder.Items.Restrict(filter);
            // Each item has its own try block, so a failure on one item is swallowed and the scan
            // goes on with the next.
            foreach (object obj in items)
            {
                try
                {
                    MailItem mailItem = obj as MailItem;
                    // Items that are not mail, such as reports or meeting requests, are not
                    // executed. The time check repeats the filter at full precision.
                    if (mailItem != null && mailItem.CreationTime > last)
                    {
                        command.MailItem = mailItem;
                        command.IsOutbound = isOutbound;
                        command.Execute();
                    }

                    // An item whose Execute throws does not raise latest.
                    if (mailItem.CreationTime > latest)
                        latest = mailItem.CreationTime;
                }
                catch
                {
                }
            }

            // The next scan of this folder filters from this value.
            SaveLatestSmsActivityTime(latest, isOutbound);
        }

        /// <summary>
        /// Save the latest sms activity
        /// </summary>
        /// <param name="dt">The latest activity time</param>
        private static void SaveLatestSmsActivityTime(DateTime dt, bool isOutbound)
        {
            if (isOutbound)
            {
                ConfigManager.GetInstance().RuntimeConfig.LastOutboundSmsActivityTime = dt;
            }
            else
            {
                ConfigManager.GetInstance().RuntimeConfig.LastInboundSmsActivityTime = dt;
            }
        }

        private static readonly object _MonitorLock = new object();
        private _Application _Application;
        private CrmServiceManager _ServiceManager;
    }

    /// <summary>
    /// Turns incoming SMS mail items into commands, runs them and texts failures back to the
    /// sender.
    /// </summary>
    public class EmailHandler : IDisposable
    {
        [CLSCompliant(false)]
        public _Application Application
        {
            get { return _Application; }
            set { _Application = value; }
        }

        public CrmServiceManager ServiceManager
        {
            get { return _ServiceManager; }
            set { _ServiceManager = value; }
        }

        /// <summary>
        /// Create a email handler instance
        /// </summary>
        /// <param name="application">The instance of Outlook application</param>
        /// <param name="serviceManager">The instance of CRM service manager</param>
        [CLSCompliant(false)]
        public EmailHandler(_Application application, CrmServiceManager serviceManager)
        {
            if (application == null) throw new ArgumentNullException("application");
            if (serviceManager == null) throw new ArgumentNullException("serviceManager");

            _Application = application;
            _ServiceManager = serviceManager;

            _ConfigManager = ConfigManager.GetInstance();
        }

        /// <summary>
        /// Handle email by speified entry ids
        /// </summary>
        /// <param name="entryIdCollection">The entry ids of items to handle</param>
        public void Handle(string entryIdCollection)
        {
            // Null and empty input both throw ArgumentNullException.
            if (string.IsNullOrEmpty(entryIdCollection)) throw new ArgumentNullException("entryIdCollection");

            // The argument is a comma-separated list of entry ids. Ids that don't resolve to a
            // MailItem are skipped.
            string[] entryIds = entryIdCollection.Split(',');

            foreach (string entryId in entryIds)
            {
                object o = Application.Session.GetItemFromID(entryId, null);

                MailItem mailItem = o as MailItem;
                if (mailItem != null)
                {
                    Handle(mailItem);
                }
            }
        }

        /// <summary>
        /// Hanlde a mail item
        /// </summary>
        /// <param name="mailItem">The mail item to be handled</param>
        [CLSCompliant(false)]
        public void Handle(_MailItem mailItem)
        {
            if (mailItem == null)
            {
                throw new ArgumentNullException("mailItem");
            }

            // Returns without touching the item when there is no runtime configuration or the
            // add-in is disabled.
            if (_ConfigManager.RuntimeConfig == null)
            {
                return;
            }
            else if (!_ConfigManager.RuntimeConfig.AddinEnalbed)
            {
                return;
            }

            // Created once and reused. Assigning MailItem points it at the current message.
            if (_EmailParser == null)
                _EmailParser = new EmailParser();

            _EmailParser.MailItem = mailItem;
            // Non-SMS mail and messages with no sender number are left as they are, including
            // their unread state.
            if (!_EmailParser.IsSms)
                return;

            string number = _EmailParser.GetSenderMobilephoneNumber();
            if (string.IsNullOrEmpty(number))
            {
                return;
            }

            // Only parsed operations are executed. Any exception's message is texted to the
            // sender, and the item is marked read whether or not it succeeded.
            if (_EmailParser.IsSmsOperation())
            {
                try
                {
                    SmsCommand command = CreateSmsCommand(number);
                    command.Execute();
                }
                catch (Exception ex)
                {
                    this.SendMessageBack(number, ex.Message);
                }
                finally
                {
                    mailItem.UnRead = false;
                }
            }
        }

        /// <summary>
        /// Build a command instance by specified mobile phone number.
        /// </summary>
        /// <param name="mobilePhoneNumber">The mobile phone number of sms sender</param>
        /// <returns>The instance of sms command.</returns>
        private SmsCommand CreateSmsCommand(string mobilePhoneNumber)
        {
            SmsOperationType operationType = _EmailParser.SmsOperationType;
            string operationCommand = _EmailParser.SmsOperationCommand;
            string parameters = _EmailParser.SmsOperationParameters;

            if (string.IsNullOrEmpty(operationCommand)) throw new InvalidOperationException(strings.Sms_OperationCommandError);

            int cmdId;
            Int32.TryParse(operationCommand, out cmdId);

            // A record number needs the command kept from the last query or update.
            if (cmdId > 0 && _SmsCommand == null)
            {
                throw new InvalidOperationException(strings.Sms_OperationCommandError);
            }
            else if (cmdId == 0 && operationCommand != "0")
            {
                SmsCommandCreator creator = new SmsCommandCreator();
                _SmsCommand = creator.CreateSmsCommand(operationType, this.Application, _ServiceManager, _ConfigManager);
            }

            // The kept command is refreshed with this message's sender, command text, parameters
            // and security settings, so a reused command acts on the latest message.
            if (_SmsCommand != null)
            {
                _SmsCommand.SecurityConfig = _ConfigManager.SecurityConfig;
                _SmsCommand.MobilePhoneNumber = mobilePhoneNumber;
                _SmsCommand.OperationCommand = operationCommand;
                _SmsCommand.OperationParatmeters = parameters;
            }

            return _SmsCommand;
        }

        /// <summary>
        /// Send a message to the mobile phone of the owner
        /// </summary>
        /// <param name="message">The message to be sent</param>
        private void SendMessageBack(string recipent, string message)
        {
            OmsAdapter oms = new OmsAdapter(_Application);
            // No message is sent when there is no recipient number.
            if (!string.IsNullOrEmpty(recipent))
            {
                oms.SendShortMessage(null, recipent, message);
            }
        }

        /// <summary>
        /// Disposing also disposes the service manager passed to the constructor. The caller must
        /// not use that manager afterwards.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _ServiceManager.Dispose();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Dispose of the managed and unmanaged resources for this instance.
            Dispose(true);

            // Keep the runtime from making the Finalize call for this instance,
            // because Dispose already did all necessary cleanup.
            GC.SuppressFinalize(this);
        }

        #endregion

        private _Application _Application;
        private CrmServiceManager _ServiceManager;
        private ConfigManager _ConfigManager;
        private SmsCommand _SmsCommand;
        private EmailParser _EmailParser;
    }

    /// <summary>
    /// Shared settings for configured query, update and new commands.
    /// </summary>
    public class OperationConfigItem
    {
        public string Command
        {
            get { return _Command; }
            // Validation runs before assignment, so a rejected value leaves the previous command
            // in place.
            set { ValidateCommand(value); _Command = value; }
        }
        public string EntityName
        {
            get { return _EntityName; }
            set { _EntityName = value; }
        }
        public string EntityDisplayName
        {
            get { return _EntityDisplayName; }
            set { _EntityDisplayName = value; }
        }
        public string SampleCommand
        {
            get { return _SampleCommand; }
            set { _SampleCommand = value; }
        }
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        private static void ValidateCommand(string command)
        {
            if (string.IsNullOrEmpty(command)) throw new ArgumentNullException("command");

            foreach (char c in command)
            {
                // Allowed characters are ASCII letters, '\0' and everything from '\x7f' up,
                // including non-ASCII letters. Digits, spaces and ASCII punctuation are rejected:
                // "Query" passes, but "q1" and "q-x" throw. A configured command therefore never
                // parses as a number.
                if (((c > '\0') && (c < 'A')) || ((c > 'Z') && (c < 'a')) || ((c > 'z') && (c < '\x7f')))
                    throw new InvalidOperationException(strings.Exception_CommandHasIllegalChars);
            }
        }

        private string _Command;
        private string _EntityName;
        private string _EntityDisplayName;
        private string _SampleCommand;
        private string _Description;
    }
}
