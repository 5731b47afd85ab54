/*
 * Carries the entities from an asynchronous CRM query to ExecuteCompleted handlers, together with
 * any error and the caller's state.
 */
using System;
using Microsoft.Crm.Sms.CrmWebService;
using System.ComponentModel;

namespace Microsoft.Crm.Sms
{
    public class QueryCompletedEventArgs : AsyncCompletedEventArgs
    {
        #region Private Field

        private BusinessEntity[] _Result;

        #endregion

        #region Constructors

        public QueryCompletedEventArgs(BusinessEntity[] results, Exception error,
            bool canceled, object userState) : base(error, canceled, userState) 
        { 
            _Result = results;
        }

        #endregion


        public BusinessEntity[] Result
        {
            get 
            {
                // Reading Result throws when Error is set or Cancelled is true.
                RaiseExceptionIfNecessary();
                return _Result;
            }
        }
    }
}
