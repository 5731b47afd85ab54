/*
 * Operation configuration that adds a list of parameter items and a list of condition strings.
 */
using System;
using System.Collections.ObjectModel;

namespace Microsoft.Crm.Sms
{
    [Serializable]
    public class UpdateConfigItem : OperationConfigItem
    {
        private Collection<ParamItem> _Parameters = new Collection<ParamItem>();
        public Collection<ParamItem> Parameters
        {
            get { return _Parameters; }
        }

        /// <summary>
        /// Both lists exist from construction and have getters only, so they are never null, though
        /// callers may change their contents.
        /// </summary>
        private Collection<string> _Conditions = new Collection<string>();
        public Collection<String> Conditions
        {
            get { return _Conditions; }
        }

        public UpdateConfigItem()
        { }
    }
}
