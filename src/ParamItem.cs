/*
 * Holds one parameter description as a code, a name, a sample and a data type name, each settable
 * through its property.
 */
using System;

namespace Microsoft.Crm.Sms
{
    public class ParamItem
    {
        private string _Code;
        public string Code 
        {
            get { return _Code; }
            set { _Code = value; }
        }

        private string _Name;
        public string Name 
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _Sample;
        public string Sample 
        {
            get { return _Sample; }
            set { _Sample = value; }
        
        }

        private string _DateTypeName;
        public string DateTypeName
        {
            get { return _DateTypeName; }
            set { _DateTypeName = value; }
        }

        public ParamItem() { }
        /// <summary>
        /// Code and name must be non-empty, or ArgumentNullException is thrown. The parameterless
        /// constructor leaves all four values null.
        /// </summary>
        public ParamItem(string code, string name)
        {
            if (string.IsNullOrEmpty(code)) throw new ArgumentNullException("code");
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");
            
            _Code = code;
            _Name = name;
        }

    }
}
