using System;
using System.Collections.ObjectModel;

namespace Microsoft.Crm.Sms
{
    /// <summary>
    /// Struct to indicate New command config entity.
    /// </summary>
    [Serializable]
    public class NewConfigItem : OperationConfigItem
    {
        /// <summary>
        /// Read-only; the list exists from construction, is never null and is filled in place.
        /// </summary>
        public Collection<ParamItem> Parameters
        {
            get { return _Parameters; }
        }
        private Collection<ParamItem> _Parameters = new Collection<ParamItem>();
    }
}
