using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Ol = Microsoft.Office.Interop.Outlook;

using CrmWS = Microsoft.Crm.Sms.CrmWebService;

namespace Microsoft.Crm.Sms
{
    /// <summary>
    /// Represents a query command with enhancing ability.
    /// </summary>
    public class QuerySmsCommandProxy : SmsCommand
    {
        #region Declarations

        /// <summary>
        /// the service manager
        /// </summary>
        private CrmServiceManager _ServiceManager;

        /// <summary>
        /// the array of business entities that round by the query
        /// </summary>
        private CrmWS.BusinessEntity[] _EntityCollection;

        /// <summary>
        /// the configurated item with operation command
        /// </summary>
        private QueryConfigItem _ConfigItem;

        /// <summary>
        /// the config collection
        /// </summary>
        private Collection<QueryConfigItem> _ConfigCollection;

        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the service manager.
        /// </summary>
        /// <value>the service manager</value>
        public CrmServiceManager ServiceManager
        {
            get { return _ServiceManager; }
            set { _ServiceManager = value; }
        }

        /// <summary>
        /// Gets the config collection.
        /// </summary>
        /// <value>the config collection</value>
        public Collection<QueryConfigItem> ConfigCollection
        {
            get { return _ConfigCollection; }
        }

        #endregion
        #region Contructor

        /// <summary>
        /// Initializes a new instance of the <see cref="QuerySmsCommandProxy"/> class.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <param name="serviceManager">The service manager.</param>
        /// <param name="operationConfig">The operation config.</param>
        [CLSCompliant(false)]
        public QuerySmsCommandProxy(Ol._Application application, CrmServiceManager serviceManager,
            Collection<QueryConfigItem> operationConfig)
            : base(application)
        {
            if (serviceManager == null)
            {
                throw new ArgumentNullException("serviceManager");
            }
            if (operationConfig == null)
            {
                throw new ArgumentNullException("operationConfig");
            }
            _ServiceManager = serviceManager;
            _ConfigCollection = operationConfig;
        }

        #endregion


        #region Methods

        #region override base
        /// <summary>
        /// Executes this instance.
        /// </summary>
        public override void Execute()
        {
            bool isServiceEanbled = IsServiceEnabled();
            if (!isServiceEanbled) { return; } // Don't response if service disabled.

            // Non-numeric text and "0" both leave 0 and are treated as command names. A number N
            // asks for the Nth record of the last result list.
            int operationNumber = 0;
            Int32.TryParse(OperationCommand, out operationNumber);
            if (operationNumber == 0)
            {
                // The last results belong to the last named query, whose return columns go with
                // them, so a new named query drops them.
                _EntityCollection = null;
                // Find operation item according to command, and exexute it.
                _ConfigItem = GetConfigItem(OperationCommand, _ConfigCollection);

                //Query
                InvokeNewQuery(); 
            }
            else
            {
                //if the operation command is numeric, then get record that corresponds to the command
                //for example, command 2, returns the second record in the earlier query result
                GetSpecifiedRecord(operationNumber - 1);
            }



        }

        /// <summary>
        /// A boxed Guid. The completed handler compares it by reference, so only the object passed
        /// to this proxy's own queries matches.
        /// </summary>
        private object _ObectId = Guid.NewGuid(); // Object id for the command.
        private void InvokeNewQuery()
        {
            // A fresh query is built for each command. It gets the whole config collection and the
            // same command text, so it resolves the item itself.
            QuerySmsCommand query = new QuerySmsCommand(Application, _ServiceManager, _ConfigCollection);
            query.SecurityConfig = SecurityConfig;
            // The query texts its own errors, such as too many values, to the same sender.
            query.MobilePhoneNumber = this.MobilePhoneNumber;
            query.OperationCommand = this.OperationCommand;
            query.OperationParatmeters = this.OperationParatmeters;
            // Subscribed before Execute so that a completion raised during the call is not missed.
            query.ExecuteCompleted += new EventHandler<QueryCompletedEventArgs>(queryCommand_ExecuteCompleted);            
            query.Execute(_ObectId); // Passing object id value                 
        }

        private void queryCommand_ExecuteCompleted(object sender, QueryCompletedEventArgs e)
        {
            if (e.UserState != _ObectId) return;

            if (e.Error != null)
            {
                SendMessageBack(e.Error.Message);
                return;
            }

            //Extract result
            _EntityCollection = e.Result;

            //get array of field/entity attribute names to display when returning the query results
            string[] returns = new string[_ConfigItem.Returns.Count];
            // The stored results stay until the next named query, and numeric commands read from
            // them.
            _ConfigItem.Returns.CopyTo(returns, 0);
            if (_EntityCollection.Length == 0)
            {
                SendMessageBack(strings.Sms_NoRecordFount);
            }
            else
            {
                // Several matches get a numbered preview only. The number can be sent back as a
                // command to see one full record.
                if (e.Result.Length > 1)
                {
                    //format multiple results - uses numbers 1 - n as first params so that, 
                    //you can refer to one of the records in the list during updates - for example
                    //update 3 phone:555-5555 - updates third record in the list
                    SendMessageBack(SmsCommand.BuildResultsPreview(_EntityCollection, returns));
                }
                else
                {
                    // Only one result, return full information.
                    string result = BuildResult(_EntityCollection[0], returns);
                    SendMessageBack(result);
                }
            }
        }

        /// <summary>
        /// Returns the one specified record in the result previously return. 
        /// The specified item is the number (result).
        /// </summary>
        /// <param name="recordNumber">The record number.</param>
        private void GetSpecifiedRecord(int recordNumber)
        {
            // Ensure the result list is not empty, and record number exists.
            if (_EntityCollection == null || recordNumber < 0 || _EntityCollection.Length <= recordNumber)
            {
                // Covers no earlier query, input of zero or below (which becomes a negative
                // index), and numbers past the end of the list.
                SendMessageBack(strings.Sms_RecordNumberError);
                return;
            }

            // Return information.
            string[] returns = new string[_ConfigItem.Returns.Count];
            // Uses the return columns of the item from the last named command, which also produced
            // the list.
            _ConfigItem.Returns.CopyTo(returns, 0);
            SendMessageBack(BuildResult(_EntityCollection[recordNumber], returns));
        }

        #endregion

        /// <summary>
        /// Gets the config item.
        /// </summary>
        /// <param name="operationCommand">The operation command.</param>
        /// <param name="configCollection">The config collection.</param>
        /// <returns></returns>
        private static QueryConfigItem GetConfigItem(string operationCommand, Collection<QueryConfigItem> configCollection)
        {
            // Returns the first exact, case-sensitive match on Command, or null when none matches.
            QueryConfigItem foundResult = null;
            foreach (QueryConfigItem ConfigItem in configCollection)
            {
                if (ConfigItem.Command == operationCommand)
                {
                    foundResult = ConfigItem;
                    break;
                }
            }
            return foundResult;
        }
        #endregion
    }
}
