/*
 * Carries one finished query from QueryAsnycWorker to QueryCompletedOperation: the returned
 * entities, any exception, and the AsyncOperation used to post the completion.
 */
using System;
using System.ComponentModel;
using Microsoft.Crm.Sms.CrmWebService;

namespace Microsoft.Crm.Sms
{
    internal class QueryState
    {
        #region Private Field

        private BusinessEntity[] _Result;
        private AsyncOperation _AsyncOp = null;

        public BusinessEntity[] Result
        {
            get { return _Result; }
        }

        public AsyncOperation AsyncOp
        {
            get { return _AsyncOp; }
        }

        public Exception Error
        {
            get { return _Error; }
        }
        private Exception _Error = null;


        #endregion

        #region Constructors

        /// <summary>
        /// After a failed query the result is null and the error is set; after a successful one the
        /// error is null.
        /// </summary>
        public QueryState(BusinessEntity[] result, Exception ex,
            AsyncOperation asyncOp) 
        {
            _Result = result;
            _Error = ex;
            _AsyncOp = asyncOp;
        }

        #endregion

    }
}
