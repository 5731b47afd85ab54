/*
 * Handles an SMS command that creates a CRM record. Execute finds the NewConfigItem whose Command
 * matches the incoming command, parses the parameter text into code:value pairs keyed by that
 * item's ParamItems, and starts the create on a background delegate. The worker builds a
 * DynamicEntity from the pairs and sends a CreateRequest through the CrmService, which is taken
 * lazily from the CrmServiceManager. It then packs the new id or the error into a CreateState. The
 * completion is posted through an AsyncOperation, and OnNewCompleted replies through
 * SendMessageBack and raises ExecuteCompleted.
 */
namespace Microsoft.Crm.Sms
{
    using Microsoft.Crm.Sms.CrmWebService;
    using Microsoft.Office.Interop.Outlook;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Threading;

    public class NewSmsCommand : SmsCommand, IDisposable
    {
        private CrmServiceManager _ServiceManager;
        private CrmService _CrmService;
        private Collection<NewConfigItem> _Collection;
        private NewConfigItem _ConfigItem;
        /// <summary>
        /// Boxed once per instance and passed as the async user state; OnNewCompleted matches it by
        /// reference, so only completions started by this instance are answered.
        /// </summary>
        private object _ObectId = Guid.NewGuid();
        private AsyncDictionary asyncDic;
        /// <summary>
        /// Built once in the constructor and reused for every posted completion.
        /// </summary>
        private SendOrPostCallback newCompletedCallbackDelegate;

        public CrmServiceManager ServiceManager
        {
            get
            {
                return this._ServiceManager;
            }
            set
            {
                this._ServiceManager = value;
            }
        }

        public Collection<NewConfigItem> Collection { get { return _Collection; } }

        [CLSCompliant(false)]
        public NewSmsCommand(_Application application, CrmServiceManager serviceManager, Collection<NewConfigItem> operationConfig)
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

            this._ServiceManager = serviceManager;
            this._Collection = operationConfig;

            this.newCompletedCallbackDelegate = new SendOrPostCallback(this.NewCompletedCallbackMethod);
            this.asyncDic = new AsyncDictionary();
        }

        public override void Execute()
        {
            // When the service is disabled, nothing is parsed and no reply is sent.
            if (!base.IsServiceEnabled()) return;

            this._ConfigItem = GetNewConfig(base.OperationCommand, this._Collection);
            // An unknown command throws to the caller instead of replying by message.
            if (this._ConfigItem == null) throw new InvalidOperationException(strings.Sms_OperationCommandError);

            Dictionary<ParamItem, string> keyValues;
            try
            {
                keyValues = GetValues(base.OperationParatmeters);
            }
            catch (Exception)
            {
                // A malformed pair, an unknown code or a repeated code gets the same reply as no
                // pairs: the parameter error with the sample command.
                keyValues = new Dictionary<ParamItem, string>();
            }

            // A successful parse always yields at least one pair, because Split returns at least
            // one piece and each piece must be valid, so an empty dictionary only comes from the
            // catch above.
            if (keyValues.Count == 0)
                base.SendMessageBack(strings.Sms_ParamsError + this._ConfigItem.SampleCommand);
            else
            {
                try
                {
                    // Argument checks in NewAsync throw here and get a reply straight away; errors
                    // from the CRM call arrive later in OnNewCompleted.
                    this.NewAsync(this._ConfigItem.EntityName, keyValues, this._ObectId);
                }
                catch (Exception ex)
                {
                    base.SendMessageBack(ex.Message);
                }
            }
        }

        public event EventHandler<NewCompletedEventArgs> ExecuteCompleted;

        private delegate void NewAsyncEventHandler(string entityName, Dictionary<ParamItem, string> properties, AsyncOperation asyncOp);

        private void OnNewCompleted(NewCompletedEventArgs e)
        {
            // Both sides are typed object, so == compares references; a separately boxed Guid with
            // the same value would not match.
            if (e.UserState == this._ObectId)
            {
                // A reply is sent in both cases before ExecuteCompleted is raised; on failure the
                // reply is the exception's message.
                if (e.Error != null) base.SendMessageBack(e.Error.Message);
                else
                    base.SendMessageBack(strings.Sms_NewSucceed);

                // Raise the event
                if (this.ExecuteCompleted != null) this.ExecuteCompleted(this, e);
            }
        }

        private static NewConfigItem GetNewConfig(string operationCommand, Collection<NewConfigItem> Collection)
        {
            NewConfigItem item = null;
            // Returns the first item whose Command equals the text exactly, case-sensitive, or
            // null when none does.
            foreach (NewConfigItem configItem in Collection)
            {
                if (configItem.Command == operationCommand)
                {
                    item = configItem;
                    break;
                }
            }
            return item;
        }

        private Dictionary<ParamItem, string> GetValues(string operationParameters)
        {
            // Example: "n:Smith,p:12:30" splits into "n:Smith" and "p:12:30", and since the key is
            // cut at the first colon, the second value is "12:30". Keys are not trimmed, so a " p"
            // that follows ", " does not match the code "p".
            operationParameters = operationParameters.Trim();
            string[] keyPair = operationParameters.Split(',');
            Dictionary<ParamItem, string> colMaping = new Dictionary<ParamItem, string>();

            for (int i = 0; i < keyPair.Length; i++)
            {
                string k = keyPair[i];
                int index = k.IndexOf(':');
                // Index 0 means an empty key and -1 means no colon, and either one rejects the
                // whole text; an empty parameter text becomes one empty piece and fails here.
                if (index <= 0)
                    throw new InvalidOperationException(strings.Sms_ParamsError);
                string key = k.Substring(0, index);
                string value = k.Substring(index + 1);

                ParamItem paramItem = this.GetParamItem(key);
                if (paramItem == null)
                    throw new InvalidOperationException(strings.Sms_ParamsError);

                // Dictionary.Add throws on a repeated key, and GetParamItem returns the same
                // ParamItem for the same code, so a repeated code fails.
                colMaping.Add(paramItem, value);
            }

            return colMaping;
        }

        private ParamItem GetParamItem(string code)
        {
            foreach (ParamItem item in this._ConfigItem.Parameters)
            {
                // Exact, case-sensitive match on Code; the first match wins.
                if (item.Code == code)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// create a new object in the running organization
        /// </summary>
        /// <param name="entityName">COULD NOT BE NULL，entity name of crm object</param>
        /// <param name="properties">COULD NOT BE NULL and COULD NOT BE EMPTY, properties of the object</param>
        /// <returns>the id of new object</returns>
        private Guid New(string entityName, Dictionary<ParamItem, string> properties)
        {
            if (string.IsNullOrEmpty(entityName))
            {
                throw new ArgumentNullException("entityName");
            }
            if (properties.Count == 0)
            {
                throw new ArgumentException("properties");
            }

            // Runs on the worker thread; the service is fetched from the manager on first use and
            // kept for later calls and for Dispose.
            this.EnsureInitialized();

            TargetCreateDynamic targetCreateDynamic = new TargetCreateDynamic();
            targetCreateDynamic.Entity = this.BuildDynamicEntity(entityName, properties);

            CreateRequest request = new CreateRequest();
            request.Target = targetCreateDynamic;

            // The response is cast to CreateResponse, and its id is returned as the new record's
            // id.
            CreateResponse response = (CreateResponse)this._CrmService.Execute(request);
            return response.id;
        }

        #region Private Area

        private void EnsureInitialized()
        {
            if (this._CrmService == null)
            {
                this._CrmService = this._ServiceManager.Service;
            }
        }

        private DynamicEntity BuildDynamicEntity(string entityName, Dictionary<ParamItem, string> properties)
        {
            DynamicEntity entity = new DynamicEntity();
            entity.Name = entityName;
            // Sized to the pair count; properties are filled in the dictionary's enumeration
            // order.
            entity.Properties = new Property[properties.Count];

            int index = 0;
            foreach (KeyValuePair<ParamItem, string> value in properties)
            {
                try
                {
                    entity.Properties[index++] = CrmAdapter.CreateProperty(value.Key.DateTypeName, value.Key.Name, value.Value);
                }
                catch
                {
                    // Any conversion failure becomes the generic parameter error, so the reply
                    // does not say which value was wrong.
                    throw new InvalidOperationException(strings.Sms_ParamsError);
                }
            }

            return entity;
        }

        #endregion Private Area

        #region New Async

        // ref: http://msdn.microsoft.com/library/default.asp?url=/library/en-us/cpguide/html/cpconasynchronouspatternoverview.asp#cpconListingAsynchronousPi_Csharp

        private void NewAsync(string entityName, Dictionary<ParamItem, string> properties, object userState)
        {
            if (String.IsNullOrEmpty(entityName))
            {
                throw new ArgumentNullException("entityName");
            }
            if (properties.Count == 0)
            {
                throw new ArgumentException("properties");
            }

            // The AsyncOperation carries userState back to OnNewCompleted and is removed from
            // asyncDic when the work completes.
            AsyncOperation asyncOp = this.asyncDic.CreateAsyncTask(userState);

            NewAsyncEventHandler workerDelegate = new NewAsyncEventHandler(this.NewWorker);
            // BeginInvoke runs NewWorker on a thread pool thread, so the CRM call does not block
            // Execute.
            workerDelegate.BeginInvoke(entityName, properties, asyncOp, null, null);
        }

        private void NewWorker(string entityName, Dictionary<ParamItem, string> properties, AsyncOperation asyncOp)
        {
            Exception error = null;
            Guid newId = Guid.Empty;

            // Every exception, including argument errors from New, is captured and reported
            // through the completion instead of escaping the worker.
            try
            {
                newId = this.New(entityName, properties);
            }
            catch (Exception e)
            {
                error = e;
            }

            CreateState state = new CreateState(newId, error, asyncOp);
            this.NewCompletedOperation(state);
        }

        private void NewCompletedOperation(object operationState)
        {
            CreateState state = operationState as CreateState;

            AsyncOperation asyncOp = state.AsyncOp;
            Guid result = state.Result;
            Exception error = state.Error;

            // Cancellation is not supported, so canceled is always false.
            bool canceled = false;
            NewCompletedEventArgs nce = new NewCompletedEventArgs(result, error, canceled, asyncOp.UserSuppliedState);

            // Removed before posting, so the task is no longer tracked when the callback runs.
            this.asyncDic.RemoveAsyncTask(asyncOp);

            // PostOperationCompleted ends the AsyncOperation and runs the callback through its
            // synchronization context; asyncOp must not be used after this call.
            asyncOp.PostOperationCompleted(this.newCompletedCallbackDelegate, nce);
        }

        private void NewCompletedCallbackMethod(object completedEventArgs)
        {
            NewCompletedEventArgs nce = completedEventArgs as NewCompletedEventArgs;
            this.OnNewCompleted(nce);
        }

        #endregion New Async

        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only a service that New actually fetched is disposed; the manager itself is not
                // disposed here.
                if (this._CrmService != null)
                    this._CrmService.Dispose();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }

    /// <summary>
    /// Result is the new record's id, or Guid.Empty when creation failed.
    /// </summary>
    public class NewCompletedEventArgs : AsyncCompletedEventArgs
    {
        private Guid _Result;

        public NewCompletedEventArgs(Guid results, Exception error, bool canceled, Object userState)
            : base(error, canceled, userState)
        {
            this._Result = results;
        }

        public Guid Result
        {
            get
            {
                // Throws if the operation failed or was canceled, so Error should be checked
                // before reading Result.
                this.RaiseExceptionIfNecessary();

                return this._Result;
            }
        }
    }

    #region CreateState

    /// <summary>
    /// Immutable carrier that moves the worker's id, error and AsyncOp into NewCompletedOperation.
    /// </summary>
    class CreateState
    {
        private Guid _Result = Guid.Empty;
        private AsyncOperation _AsyncOp = null;
        private Exception _Error = null;

        public Guid Result { get { return _Result; } }
        public AsyncOperation AsyncOp { get { return _AsyncOp; } }
        public Exception Error { get { return _Error; } }

        public CreateState(Guid result, Exception error, AsyncOperation asyncOp)
        {
            this._Result = result;
            this._Error = error;
            this._AsyncOp = asyncOp;
        }
    }

    #endregion CreateState
}
