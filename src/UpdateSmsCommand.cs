using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;

using Ol = Microsoft.Office.Interop.Outlook;

using CrmWS = Microsoft.Crm.Sms.CrmWebService;


namespace Microsoft.Crm.Sms
{
    /// <summary>
    /// Represents a update command.
    /// </summary>
    public class UpdateSmsCommand : SmsCommand, IDisposable
    {
        #region Declarations

        /// <summary>
        /// the service manager
        /// </summary>
        private CrmServiceManager _ServiceManager;

        /// <summary>
        /// the crm web service proxy
        /// </summary>
        private CrmWS.CrmService _CrmService;

        /// <summary>
        /// the array of business entities that contains the entities to be updated
        /// </summary>
        private CrmWS.BusinessEntity[] _EntityCollection;

        /// <summary>
        /// the configuration item with the operation command
        /// </summary>
        private UpdateConfigItem _ConfigItem;

        /// <summary>
        /// the config collection
        /// </summary>
        private Collection<UpdateConfigItem> _Collection;

        /// <summary>
        /// contains the attributes to be updated
        /// </summary>
        private Dictionary<ParamItem, string> _UpdateParams;

        /// <summary>
        /// the query command port used to search the records to be updated
        /// </summary>
        private QuerySmsCommand _QuerySmsCommand;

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
        /// Gets the collection.
        /// </summary>
        /// <value>the collection</value>
        public Collection<UpdateConfigItem> Collection
        {
            get { return _Collection; }
        }

        #endregion



        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateSmsCommand"/> class.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <param name="serviceManager">The service manager.</param>
        /// <param name="operationConfig">The operation config.</param>
        [CLSCompliant(false)]
        public UpdateSmsCommand(Ol._Application application, CrmServiceManager serviceManager,
            Collection<UpdateConfigItem> operationConfig)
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
            _Collection = operationConfig;

            // async
            asyncDic = new AsyncDictionary();
            // Created once, so every completion posts through the same callback.
            updateCompletedCallbackDelegate = new SendOrPostCallback(UpdateCompletedCallbackMethod);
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


            // TryParse leaves 0 for non-numeric text, so both words and "0" are treated as command
            // names. A number N selects the Nth record of the last list, at index N-1.
            int operationNumber = 0;
            int.TryParse(OperationCommand, out operationNumber);
            if(operationNumber == 0)
            {
                // The last list belongs to the last named command, so a new one drops it.
                _EntityCollection = null;
                // Find operation item according to command, and exexute it.
                _ConfigItem = GetConfigItem(OperationCommand, _Collection);
                if (_ConfigItem == null) throw new InvalidOperationException(strings.Sms_OperationCommandError);

                /*Query to get list of records to update*/                
                 InvokeQuery(); 
            }
            else
            {
                //if the command begins with numbers, then try to update a specified record.
                UpdateSpecifiedRecord(operationNumber - 1);
            }


        }

        ///<summary>
        ///Query for record(s) to be updated
        ///</summary>
        private void InvokeQuery()
        { /*  This method does the following:
               1. Gets the attribute and value pairs from the operation parameters.
               2. Builds the parameter list for the query.
               3. Creates an instance of the Query class for querying the record(s) to be updated.
               4. Calls the async method to run the query
           */
            
            _UpdateParams = GetUpdateParams(OperationParatmeters);
            // The part before the first space holds the condition values. Example: "Smith,Leeds
            // p:555" gives the conditions "Smith,Leeds" and the update pair p with value 555.
            // GetUpdateParams has already thrown if there is no space.
            string queryParams = GetQueryParameters(OperationParatmeters);
            // One comma-separated value is required per configured condition. Trim(',') drops
            // leading and trailing commas, so "Smith,Leeds," still counts as two.
            if (string.IsNullOrEmpty(queryParams)
                || queryParams.Trim(new char[] { ',' }).Split(new char[] { ',' }).Length != _ConfigItem.Conditions.Count
                || _UpdateParams.Count == 0)
            {
                // Throw exception to tell the user that the format is wrong.
                throw new InvalidOperationException(strings.Sms_ParamsError + _ConfigItem.SampleCommand);
            }


            //Create the config for the query
            QueryConfigItem queryConfigItem = new QueryConfigItem();
            queryConfigItem.Command = "QueryForUpdate";
            queryConfigItem.EntityName = _ConfigItem.EntityName;
            foreach (string param in _ConfigItem.Conditions)
            {
                queryConfigItem.Parameters.Add(new EntityAttributeItem(param, null));
            }
            // Only the first configured parameter's attribute is returned. It is the column shown
            // when several records match.
            queryConfigItem.Returns.Add(_ConfigItem.Parameters[0].Name);

            //Add to collection of query configs
            Collection<QueryConfigItem> queryconfig = new Collection<QueryConfigItem>();
            queryconfig.Add(queryConfigItem);

            //Instantiate the query class for querying for the record(s) to be updated
            _QuerySmsCommand = new QuerySmsCommand(Application, _ServiceManager, queryconfig);
            _QuerySmsCommand.SecurityConfig = SecurityConfig;
            _QuerySmsCommand.OperationCommand = queryConfigItem.Command;
            _QuerySmsCommand.OperationParatmeters = queryParams;
            // Subscribe before Execute so that a completion raised during the call is not missed.
            _QuerySmsCommand.ExecuteCompleted += new EventHandler<QueryCompletedEventArgs>(querySmsCommand_QueryCompleted);
            

            //using async call for querying the record(s) to be updated
            try
            {
                // _ObectId is the user state that the completed handler checks, so it can ignore
                // other operations.
                _QuerySmsCommand.Execute(_ObectId);


            }
            catch
            {
                //if exception encontered while firing the async call, unregister the completed handler
                //so that you can just re-run your command
                _QuerySmsCommand.ExecuteCompleted -= new EventHandler<QueryCompletedEventArgs>(querySmsCommand_QueryCompleted);
                throw;
            }
        }

        /// <summary>
        /// Update the number given record in the result collection,
        /// this method is called when the command is the number,
        /// used to update a specified record.
        /// </summary>
        /// <param name="recordNumber">The record number.</param>
        private void UpdateSpecifiedRecord(int recordNumber)
        {
            // Ensure the result list is not empty, and record number exists.
            if (_EntityCollection == null || recordNumber < 0 || _EntityCollection.Length <= recordNumber)
            {
                // Covers three cases: no earlier query, negative numbers such as "-1" (index -2),
                // and numbers past the end of the list.
                SendMessageBack(strings.Sms_RecordNumberError);
                return;
            }

            // Invoke update.
            InvokeUpdate(_EntityCollection[recordNumber]);
        }

        /// <summary>
        /// Handle the completed event for query sms command
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void querySmsCommand_QueryCompleted(object sender, QueryCompletedEventArgs e)
        {
            // This compares the boxed Guid by reference, so only the exact object passed as user
            // state matches.
            if(e.UserState != _ObectId) return; // Only response the specified asynchron event.
            if (e.Error != null)
            {
                SendMessageBack(e.Error.Message);
                return;
            }

            // Unregister the event handler.
            _QuerySmsCommand.ExecuteCompleted -= new EventHandler<QueryCompletedEventArgs>(querySmsCommand_QueryCompleted);


            #region and invokeupdate
            // Kept so that a later numeric command can select one of these records.
            _EntityCollection = e.Result;

            // Return only the name column.
            string[] returns = new string[] { _ConfigItem.Parameters[0].Name };

            // Ensure the result list is not empty.
            int resultCount = _EntityCollection.Length;
            if (resultCount == 0)
            {
                SendMessageBack(strings.Sms_NoRecordFount);
                return;
            }

            // Get the record to update.
            if (resultCount > 1)
            {
                // Multi-results.
                SendMessageBack(string.Format(strings.Sms_WhichToUpdate, resultCount) + BuildResultsPreview(_EntityCollection, returns));
                // With several matches nothing is updated. The user replies with a record number,
                // which goes through UpdateSpecifiedRecord.
                return;
            }

            // Only one result, update it.
            else
            {
                InvokeUpdate(_EntityCollection[0]);
            }
            #endregion

        }

        /// <summary>
        /// Handle the Sub-Query worked well.
        /// Proceed the actual update
        /// </summary>
        /// <param name="entity">The entity.</param>
        private void InvokeUpdate(CrmWS.BusinessEntity entity)
        {
            try
            {
                // Only errors raised while starting the update surface here. Errors from the
                // update itself arrive later through OnUpdateCompleted.
                UpdateAsync(entity, _UpdateParams, _ObectId);
            }
            catch (Exception ex)
            {
                SendMessageBack(ex.Message); return;
            }
        }

        /// <summary>
        /// Called when [update completed].
        /// </summary>
        /// <param name="e">The <see cref="System.ComponentModel.AsyncCompletedEventArgs"/> instance containing the event data.</param>
        private void OnUpdateCompleted(AsyncCompletedEventArgs e)
        {
            // Runs on the context the AsyncOperation posts to. Completions carrying another user
            // state are ignored.
            if (e.UserState == _ObectId)
            {
                if (e.Error != null)
                {
                    SendMessageBack(e.Error.Message);
                }
                else
                {
                    SendMessageBack(strings.Sms_UpdateSucceed);
                }

                //Trigger UdpateCompletedEvent
                if (ExecuteCompleted != null) ExecuteCompleted(this, e);
            }
        }

        /// <summary>
        /// Gets the query parameters.
        /// </summary>
        /// <param name="operationParameters">The operation parameters.</param>
        /// <returns></returns>
        private string GetQueryParameters(string operationParameters)
        {
            operationParameters = operationParameters.Trim();
            int separateIndex = operationParameters.IndexOf(' ');

            // It's wrong that no spaces in update command.
            if (separateIndex == 0)
            {
                throw new InvalidOperationException(strings.Sms_ParamsError + _ConfigItem.SampleCommand);
            }

            // Returns the text before the first space.
            operationParameters = operationParameters.Substring(0, separateIndex);
            return operationParameters;
        }

        /// <summary>
        /// Gets the update params.
        /// </summary>
        /// <param name="operationParameters">The operation parameters.</param>
        /// <returns></returns>
        private Dictionary<ParamItem, string> GetUpdateParams(string operationParameters)
        {
            operationParameters = operationParameters.Trim();
            int separateIndex = operationParameters.IndexOf(' ');
            if (separateIndex < 0) throw new InvalidOperationException(strings.Sms_ParamsError + _ConfigItem.SampleCommand); 

            // Everything after the first space is the update part. It is split on commas only, so
            // a space after a comma ("p:1, q:2") yields the code " q", which matches no parameter.
            operationParameters = operationParameters.Substring(separateIndex).Trim();
            string[] parameters = operationParameters.Split(new char[] { ',' });
            Dictionary<ParamItem, string> returns = new Dictionary<ParamItem, string>();
            for (int i = 0; i < parameters.Length; i++)
            {
                string param = parameters[i];
                // Splits at the first colon, so the value may itself contain colons: "t:10:30"
                // gives code "t" and value "10:30". An empty code such as ":5" is rejected because
                // the index is then 0.
                int paramSeparateIndex = param.IndexOf(':');
                if (paramSeparateIndex <= 0)
                {
                    throw new InvalidOperationException(strings.Sms_ParamsError + _ConfigItem.SampleCommand);
                }

                string code = param.Substring(0, paramSeparateIndex);
                string paraValue = param.Substring(paramSeparateIndex + 1);
                ParamItem paraItem = GetParamItem(code);
                if (paraItem == null)
                {
                    throw new InvalidOperationException(strings.Sms_ParamsError + _ConfigItem.SampleCommand);
                }

                // Repeating a code yields the same ParamItem, which gets the format message too.
                if (returns.ContainsKey(paraItem))
                {
                    throw new InvalidOperationException(strings.Sms_ParamsError + _ConfigItem.SampleCommand);
                }
                returns.Add(paraItem, paraValue);
            }
            return returns;

        }

        /// <summary>
        /// Gets the operation param item.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns></returns>
        private ParamItem GetParamItem(string code)
        {
            // Codes match by exact, case-sensitive comparison, and the first matching parameter
            // wins.
            foreach (ParamItem paramItem in _ConfigItem.Parameters)
            {
                if (paramItem.Code == code)
                    return paramItem;
            }
            return null;
        }

        /// <summary>
        /// Gets the config item.
        /// </summary>
        /// <param name="operationCommand">The operation command.</param>
        /// <param name="Collection">The config collection.</param>
        /// <returns></returns>
        private static UpdateConfigItem GetConfigItem(string operationCommand, Collection<UpdateConfigItem> Collection)
        {
            // Returns the first item whose Command equals the text exactly (case-sensitive), or
            // null when none matches.
            UpdateConfigItem foundResult = null;
            foreach (UpdateConfigItem ConfigItem in Collection)
            {
                if (ConfigItem.Command == operationCommand)
                {
                    foundResult = ConfigItem;
                    break;
                }
            }
            return foundResult;
        }

        /// <summary>
        /// Updates the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="updateProperties">The update properties.</param>
        private void Update(CrmWS.BusinessEntity entity, Dictionary<ParamItem, string> updateProperties)
        {
            // The service proxy is taken from the manager on first use and reused for later
            // updates.
            EnsureInitialized();

            #region Set properties to update.
            // The entity must be a DynamicEntity. Any other BusinessEntity type throws
            // InvalidCastException, which UpdateWorker hands back as the completion error.
            CrmWS.DynamicEntity dynEntity = (CrmWS.DynamicEntity)entity;
            int length = dynEntity.Properties.Length;
            Collection<CrmWS.Property> properties = new Collection<CrmWS.Property>();
            foreach (KeyValuePair<ParamItem, string> updateProperty in updateProperties)
            {
                try
                {
                    // Converts the text value using the parameter's configured type name. Any
                    // conversion failure becomes the generic parameter-format message, without the
                    // sample command.
                    properties.Add(CrmAdapter.CreateProperty(
                        updateProperty.Key.DateTypeName, updateProperty.Key.Name, updateProperty.Value));
                }
                catch
                {
                    throw new InvalidOperationException(strings.Sms_ParamsError);
                }
            }

            // Copy each original property unless an update targets the same attribute name, so
            // every attribute is sent once and the new value wins. Example: original name and
            // phone, updating phone gives phone (new value) followed by name.
            for (int i = 0; i < length; i++)
            {
                // Avoid told to update the same attribue twice, and will ignore the original.
                bool found = false;
                foreach (KeyValuePair<ParamItem, string> updateProperty in updateProperties)
                {
                    if (dynEntity.Properties[i].Name == updateProperty.Key.Name)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    properties.Add(dynEntity.Properties[i]);
                }
            }

            // This replaces the properties on the same entity object held in _EntityCollection, so
            // that stored record now carries the new values.
            dynEntity.Properties = new CrmWS.Property[properties.Count];
            properties.CopyTo(dynEntity.Properties, 0);
            #endregion

            // Call the web service to update it.
            CrmWS.TargetUpdateDynamic target = new Microsoft.Crm.Sms.CrmWebService.TargetUpdateDynamic();
            target.Entity = dynEntity;
            CrmWS.UpdateRequest request = new Microsoft.Crm.Sms.CrmWebService.UpdateRequest();
            request.Target = target;
            // Blocking web-service call. It runs on the worker thread started by UpdateAsync, not
            // on the caller's thread.
            _CrmService.Execute(request);

        }

        /// <summary>
        /// Ensures the initialized.
        /// </summary>
        private void EnsureInitialized()
        {
            // Get service.
            if (_CrmService == null)
            {
                _CrmService = _ServiceManager.Service;
            }
        }


        #endregion

        #region Update
        /// <summary>
        /// Updates the entity asnyc.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="updateProperties">The update properties.</param>
        /// <param name="userState">State of the user.</param>
        private void UpdateAsync(CrmWS.BusinessEntity entity, Dictionary<ParamItem, string> updateProperties, object userState)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");
            if (updateProperties == null)
                throw new ArgumentNullException("updateProperties");

            // The AsyncOperation carries the user state and is the channel the completion is
            // posted back through.
            AsyncOperation asyncOp = asyncDic.CreateAsyncTask(userState);
            UpdateEventHandler workerDelegate = new UpdateEventHandler(UpdateWorker);
            // BeginInvoke runs UpdateWorker on a thread-pool thread, so the caller returns before
            // the update finishes.
            workerDelegate.BeginInvoke(entity, updateProperties, asyncOp, null, null);
        }

        /// <summary>
        /// Updates the worker.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="updateProperties">The update properties.</param>
        /// <param name="asyncOp">The async op.</param>
        private void UpdateWorker(CrmWS.BusinessEntity entity, Dictionary<ParamItem, string> updateProperties, AsyncOperation asyncOp)
        {
            // Every exception is caught and passed on as the completion error, so a failure on the
            // pool thread still produces a reply.
            Exception error = null;
            try
            {
                Update(entity, updateProperties);
            }
            catch (Exception ex)
            {
                error = ex;
            }
            UpdateState state = new UpdateState(error, asyncOp);
            UpdateCompletedOperation(state);
        }

        /// <summary>
        /// Updates the completed operation.
        /// </summary>
        /// <param name="operationState">State of the operation.</param>
        private void UpdateCompletedOperation(object operationState)
        {
            UpdateState state = operationState as UpdateState;
            AsyncOperation asyncOp = state.AsyncOp;
            AsyncCompletedEventArgs e = new AsyncCompletedEventArgs(state.Error, false, asyncOp.UserSuppliedState);
            // Removed from the dictionary before posting. After PostOperationCompleted the
            // AsyncOperation cannot be used again.
            asyncDic.RemoveAsyncTask(asyncOp);
            asyncOp.PostOperationCompleted(updateCompletedCallbackDelegate, e);
        }

        /// <summary>
        /// Updates the completed callback method.
        /// </summary>
        /// <param name="e">The arg.</param>
        private void UpdateCompletedCallbackMethod(object e)
        {
            AsyncCompletedEventArgs args = e as AsyncCompletedEventArgs;
            OnUpdateCompleted(args);
        }
        #endregion

        #region IDispose

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_CrmService != null) _CrmService.Dispose();
                if (_QuerySmsCommand != null) _QuerySmsCommand.Dispose();
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion


        #region Declarations For Update

        /// <summary>
        /// Occurs when [update completed].
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> ExecuteCompleted;

        /// <summary>
        /// Represents the method that executes update asynchronously.
        /// </summary>
        private delegate void UpdateEventHandler(CrmWS.BusinessEntity entity,
            Dictionary<ParamItem, string> updateProperties, AsyncOperation asyncOp);

        /// <summary>
        /// Object id for the command.
        /// </summary>
        private object _ObectId = Guid.NewGuid();

        /// <summary>
        /// The async dictionary.
        /// </summary>
        private AsyncDictionary asyncDic;

        /// <summary>
        /// function handler for update command completed event.
        /// </summary>
        private SendOrPostCallback updateCompletedCallbackDelegate;

        #endregion


        #endregion
    }

    /// <summary>
    /// the webservice update delegate parameter
    /// </summary>
    internal class UpdateState
    {
        /// <summary>
        /// Gets the async op.
        /// </summary>
        /// <value>The async op.</value>
        public AsyncOperation AsyncOp
        {
            get { return _AsyncOp; }
        }
        /// <summary>
        /// Gets the error.
        /// </summary>
        /// <value>The error.</value>
        public Exception Error
        {
            get { return _Error; }
        }


        /// <summary>
        /// The field denotes an asynchronous operation.
        /// </summary>
        private AsyncOperation _AsyncOp = null;

        /// <summary>
        /// The field denotes an error thrown during the operation.
        /// </summary>
        private Exception _Error = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateState"/> class.
        /// </summary>
        /// <param name="error">The error.</param>
        /// <param name="asyncOp">The async op.</param>
        public UpdateState(Exception error, AsyncOperation asyncOp)
        {
            this._Error = error;
            this._AsyncOp = asyncOp;
        }
    }
}
