/*
 * Operation configuration that adds a list of entity attributes as parameters and a list of
 * returned field names.
 */
using System;
using System.Collections.ObjectModel;

namespace Microsoft.Crm.Sms
{
    [Serializable]
    public class QueryConfigItem : OperationConfigItem
    {
        /// <summary>
        /// Both lists exist from construction and have getters only, so they are never null, though
        /// their contents can change.
        /// </summary>
        private Collection<EntityAttributeItem> _Parameters = new Collection<EntityAttributeItem>();

        public Collection<EntityAttributeItem> Parameters
        {
            get { return _Parameters; }
        }

        private Collection<string> _Returns = new Collection<string>();
 
       public Collection<string> Returns
        {
            get { return _Returns; }
        }

        public QueryConfigItem()
        { }
    }
}
