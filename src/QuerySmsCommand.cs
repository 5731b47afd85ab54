/*
 * Answers an SMS command by querying CRM entities asynchronously. Execute checks that the service
 * is enabled. InvokeQuery then matches the command against the configured queries, maps the
 * comma-separated values onto the configured parameters and starts QueryAsnycWorker on a pool
 * thread through a delegate. The worker runs a RetrieveMultiple request built by BuildQuery, and
 * FilterResult then applies picklist and customer parameters locally. The result is posted back
 * through an AsyncOperation to ExecuteCompleted. The CRM service is taken from the manager on
 * first use and disposed with the command.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Microsoft.Crm.Sms.CrmWebService;
using Microsoft.Crm.Sms.MetadataWebService;
using Microsoft.Office.Interop.Outlook;
using System.Collections.ObjectModel;

#endregion

namespace Microsoft.Crm.Sms
{
    public class QuerySmsCommand : SmsCommand, IDisposable 
    {
        #region Private Fields

        CrmServiceManager _ServiceManager = null;
        /// <summary>
        /// Filled by EnsureInitialized on the first query and reused after that.
        /// </summary>
        CrmService _CrmService = null;

        /// <summary>
        /// Overwritten by each InvokeQuery with the entry that matches the current command.
        /// </summary>
        private QueryConfigItem _ConfigItem = null;
        private Collection<QueryConfigItem> _ConfigCollection = null;

        #endregion

        #region Public Properties

        public CrmServiceManager ServiceManager
        {
            get { return _ServiceManager; }
            set { _ServiceManager = value; }
        }

        public Collection<QueryConfigItem> ConfigCollection
        {
            get { return _ConfigCollection; }
        }
        #endregion

        #region Constructors

        [CLSCompliant(false)]
        public QuerySmsCommand(Microsoft.Office.Interop.Outlook._Application application, CrmServiceManager serviceManager, Collection<QueryConfigItem> operationConfig)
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
            // Both must exist before any Execute: QueryAsnyc registers tasks in asyncDic, and the
            // completion is posted through this delegate.
            queryCompletedCallbackDelegate = new SendOrPostCallback(QueryCompletedCallbackMethod);
            asyncDic = new AsyncDictionary();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// One value per command instance, so every parameterless Execute passes the same user
        /// state.
        /// </summary>
        object _ObectId = Guid.NewGuid();

        public override void Execute()
        {
            if (!this.IsServiceEnabled()) return;

            InvokeQuery(_ObectId);
        }

        public void Execute(object userState)
        {
            if (userState == null) throw new ArgumentNullException("userState");

            if (!this.IsServiceEnabled()) return;

            InvokeQuery(userState);
        }

        #endregion

        #region Private Methods

        private void InvokeQuery(object userState)
        {
            _ConfigItem = GetConfigItem(this.OperationCommand, _ConfigCollection);
            // An unknown command throws rather than replying by SMS.
            if (_ConfigItem == null) throw new InvalidOperationException(strings.Sms_OperationCommandError);
            string[] values = GetValues(this.OperationParatmeters);
            // Extra values are refused with a reply that shows the sample command. Fewer values
            // are allowed, because the loop below treats the missing ones as "*".
            if (values.Length > _ConfigItem.Parameters.Count)
            {
                SendMessageBack(strings.Sms_ParamsError + _ConfigItem.SampleCommand);
                return;
            }
            // Handed to the worker with the query, so FilterResult uses this call's values even when
            // another query starts before this one finishes.
            Dictionary<String, String> specialParams = GetSpecialParameters(_ConfigItem);
            Dictionary<String, String> queryParams = new Dictionary<string, string>();
            Collection<String> queryReturns = new Collection<string>();
            // Example with parameters name and city and the text "Jo": name becomes a condition on
            // Jo, while city gets "*" and is left out. A picklist or customer parameter never
            // becomes a condition. Its name is requested as a return column so FilterResult can
            // read it, and its value, wildcard or not, is kept for that filter.
            for (int i = 0, l = _ConfigItem.Parameters.Count; i < l; i++)
            {
                EntityAttributeItem paramItem = _ConfigItem.Parameters[i];
                string paramValue;
                if (i >= values.Length) 
                    paramValue = "*";
                else
                    paramValue = values[i];
                if (specialParams.ContainsKey(paramItem.Name))
                {
                    queryReturns.Add(paramItem.Name);
                    specialParams[paramItem.Name] = paramValue;
                    continue;
                }
                if (IsWildCard(paramValue))
                {
                    continue;
                }
                queryParams.Add(paramItem.Name, paramValue);
            }
           
            // Configured return columns follow the special parameter names.
            foreach (string attribute in _ConfigItem.Returns)
            {
                queryReturns.Add(attribute);
            }
            string[] paramReturnsArray = new String[queryReturns.Count];
            queryReturns.CopyTo(paramReturnsArray, 0);
            // Only errors raised while starting the query are replied as text here. Errors from
            // the query itself reach handlers through the event's Error.
            try
            {
                QueryAsnyc(_ConfigItem.EntityName, queryParams, paramReturnsArray, specialParams, userState);
            }
            catch (Exception ex)
            {
                SendMessageBack(ex.Message);
                return;
            }
           

        }

        /// <summary>
        /// Collects the parameters whose data type name is Picklist or Customer, each with no value
        /// yet. A repeated name makes Dictionary.Add throw.
        /// </summary>
        private static Dictionary<string, string> GetSpecialParameters(QueryConfigItem configItem)
        {
            Dictionary<string, string> dir = new Dictionary<string, string>();
            foreach (EntityAttributeItem item in configItem.Parameters)
            {
                if (item.DataTypeName == AttributeType.Picklist.ToString()
                    || item.DataTypeName == AttributeType.Customer.ToString())
                {
                    dir.Add(item.Name,null);
                }
            }
            return dir;
        }

        /// <summary>
        /// Returns the first entry whose command equals the text exactly, case included, or null
        /// when none does.
        /// </summary>
        private static QueryConfigItem GetConfigItem(string operationCommand, Collection<QueryConfigItem> configCollection)
        {
            QueryConfigItem configItem = null;
            foreach (QueryConfigItem item in configCollection)
            {
                if (item.Command == operationCommand)
                {
                    configItem = item;
                    break;
                }
            }
            return configItem;
        }

        /// <summary>
        /// Drops everything up to the first space, taken as the command word, and splits the rest
        /// on commas without trimming. For example, "find Jo,London" gives "Jo" and "London", while
        /// "find Jo, London" keeps the leading space on " London". Text without a space is used
        /// whole as one value.
        /// </summary>
        private static string[] GetValues(string operationParameters)
        {
            operationParameters = operationParameters.Trim();
            int firstSpace = operationParameters.IndexOf(" ") + 1;
            if (firstSpace > operationParameters.Length)
                throw new InvalidOperationException();
            string paramString = operationParameters.Substring(firstSpace);
            if (paramString.Contains(","))
                return paramString.Split(new char[] { ',' });
            else
                return new String[] { paramString };
        }


        /// <summary>
        /// Runs on the worker thread and blocks until CRM answers. Any exception from the request
        /// goes to QueryAsnycWorker.
        /// </summary>
        private BusinessEntity[] Query(string entityName, Dictionary<string, string> queryParams, string[] queryReturns)
        {
            EnsureInitialized();
            QueryExpression qe = BuildQuery(entityName, queryParams, queryReturns);
            RetrieveMultipleRequest request = new RetrieveMultipleRequest();
            request.Query = qe;
            request.ReturnDynamicEntities = true;
            RetrieveMultipleResponse response = (RetrieveMultipleResponse)_CrmService.Execute(request);
            return response.BusinessEntityCollection.BusinessEntities;
        }

        private void EnsureInitialized()
        {
            if (_CrmService == null)
            {
                _CrmService = _ServiceManager.Service;
            }
        }

        /// <summary>
        /// Null or empty text is not a wildcard, so an empty value, such as the middle one in
        /// "Jo,,x", becomes the condition %%. Text made only of asterisks, such as "*" or "***", is
        /// a wildcard.
        /// </summary>
        private bool IsWildCard(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            if (value == "*")
            {
                return true;
            }
            if (String.IsNullOrEmpty(value.Trim('*')))
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Each pair becomes a LIKE condition with % around the value, and all conditions are
        /// joined with AND, so name "Jo" becomes name LIKE %Jo%. With no pairs the condition array
        /// is empty, and with no return columns all columns are asked for.
        /// </summary>
        private static QueryExpression BuildQuery(string entityName, Dictionary<string, string> queryParams, string[] queryReturns)
        {
            ConditionExpression[] conditions = new ConditionExpression[queryParams.Count];
            int c = 0;
            // Build Query Condition.
            foreach (var keyValuePair in queryParams)
            {
                ConditionExpression condition = new ConditionExpression();
                condition.AttributeName = keyValuePair.Key;
                string value = "%" + keyValuePair.Value + "%";
                condition.Operator = ConditionOperator.Like;
                condition.Values = new String[] { value };
                conditions[c] = condition;
                c++;
            }
            // Build Query
            FilterExpression filter = new FilterExpression();
            filter.FilterOperator = LogicalOperator.And;
            filter.Conditions = conditions; 
            QueryExpression query = new QueryExpression();
            query.EntityName = entityName;
            if (queryReturns == null || queryReturns.Length == 0)
            {
                query.ColumnSet = new AllColumns();
            }
            else
            {
                ColumnSet columns = new ColumnSet();
                columns.Attributes = queryReturns;
                query.ColumnSet = columns;
            }

            query.Criteria = filter;
            return query;
        }

        #endregion

        #region Query asynchronously

        /// <summary>
        /// Matches QueryAsnycWorker so that it can be started with BeginInvoke.
        /// </summary>
        private delegate void QueryAsyncEventHandler(string entityName, Dictionary<string, string> queryParams, 
            string[] queryReturns, Dictionary<string, string> specialParams, AsyncOperation asyncOp);

        private void QueryAsnyc(string entityName, Dictionary<string, string> queryParams, 
            string[] queryReturns, Dictionary<string, string> specialParams, Object userState)
        {
            // Build AsyncOperation for tracking duration and lifetime of asynchronous operation 
            AsyncOperation asyncOp = asyncDic.CreateAsyncTask(userState);
            QueryAsyncEventHandler queryAsync = new QueryAsyncEventHandler(QueryAsnycWorker);
            // Returns at once, with no callback; the outcome comes back only through asyncOp.
            queryAsync.BeginInvoke(entityName, queryParams, queryReturns, specialParams, asyncOp, null, null);
        }

        /// <summary>
        /// Every exception is caught so that a completion is always posted. In that case the result
        /// is null and the exception becomes Error.
        /// </summary>
        private void QueryAsnycWorker(string entityName, Dictionary<string, string> queryParams,
            string[] queryReturns, Dictionary<string, string> specialParams, AsyncOperation asyncOp)
        {
            Exception ex = null;
            BusinessEntity[] queryResult = null;
            try
            {
                
                queryResult = Query(entityName, queryParams, queryReturns);
            }
            catch (Exception exp)
            {
                ex = exp;
            }

            QueryState state = new QueryState(queryResult, ex, asyncOp);
            // End the task. The asyncOp object is responsible 
            // for marshaling the call.
            QueryCompletedOperation(state, specialParams);
        }

        /// <summary>
        /// Cancelled is always false here. The task leaves asyncDic before the completion is
        /// posted.
        /// </summary>
        private void QueryCompletedOperation(object operationState, Dictionary<string, string> specialParams)
        {
            QueryState state = operationState as QueryState;
            AsyncOperation asyncOp = state.AsyncOp;

            // Filter the result by the special parameters.
            BusinessEntity[] filteredEntities = FilterResult(state.Result, specialParams);
            Exception exception = state.Error;
            bool cancelled = false;
            
            QueryCompletedEventArgs e = new QueryCompletedEventArgs(filteredEntities, exception, cancelled, asyncOp.UserSuppliedState);

            // Remove the task from the dictionary
            asyncDic.RemoveAsyncTask(asyncOp);
            // End the task. The asyncOp object is responsible 
            // for marshaling the call.
            asyncOp.PostOperationCompleted(queryCompletedCallbackDelegate, e);
        }

        /// <summary>
        /// Keeps an entity once when, for every special parameter, the attribute's value contains the
        /// typed text or that text is a wildcard, as the conditions sent to the server must all
        /// hold. A null result (after an error) and commands without special parameters pass
        /// through unchanged.
        /// </summary>
        private BusinessEntity[] FilterResult(BusinessEntity[] result, Dictionary<string, string> specialParams)
        {
            if (specialParams.Count > 0 && result != null)
            {
                Collection<BusinessEntity> filterResult = new Collection<BusinessEntity>();
                foreach (BusinessEntity entity in result)
                {
                    bool matches = true;
                    foreach (KeyValuePair<string, string> keyValuePair in specialParams)
                    {
                        // The Contains check is case-sensitive. An entity that fails any one
                        // parameter is dropped, although the loop still checks the rest.
                        string value = CrmAdapter.GetPropertyValue(entity, keyValuePair.Key);
                        if (!IsWildCard(keyValuePair.Value) && !value.Contains(keyValuePair.Value))
                        {
                            matches = false;
                        }
                    }
                    if (matches) filterResult.Add(entity);
                }
                BusinessEntity[] amendResult = new BusinessEntity[filterResult.Count];
                filterResult.CopyTo(amendResult, 0);
                return amendResult;
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// Runs on the synchronization context that the AsyncOperation carries, not on the worker
        /// thread.
        /// </summary>
        private void QueryCompletedCallbackMethod(Object completedEventArgs)
        {
            QueryCompletedEventArgs args = completedEventArgs as QueryCompletedEventArgs;
            OnQueryCompleted(args);
        }

        public event EventHandler<QueryCompletedEventArgs> ExecuteCompleted;

        private SendOrPostCallback queryCompletedCallbackDelegate;
        private AsyncDictionary asyncDic;

        /// <summary>
        /// With no subscribers the result is dropped.
        /// </summary>
        private void OnQueryCompleted(QueryCompletedEventArgs e)
        {
            if (ExecuteCompleted != null)
            {
                ExecuteCompleted(this, e);
            }
        }

        #endregion

        #region IDispose

        /// <summary>
        /// Only the CRM service is released, and only when disposing after a query has fetched it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && _CrmService != null)
            {
                _CrmService.Dispose();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #endregion

    }
}
