/*
 * Plain holder for a contact's first name, last name, mobile number and id, with no checks or
 * defaults beyond those of the field types.
 */
using System;

namespace Microsoft.Crm.Sms
{
    /// <summary>
    /// A server contact as the contacts folder mirrors it.
    /// </summary>
    public class CrmSmsContact
    {
        private string _FirstName;
        public string FirstName
        {
            get { return _FirstName; }
            set { _FirstName = value; }
        }

        private string _LastName;
        public string LastName
        {
            get { return _LastName; }
            set { _LastName = value; }
        }

        private string _MobileTelephoneNumber;
        public string MobileTelephoneNumber
        {
            get { return _MobileTelephoneNumber; }
            set { _MobileTelephoneNumber = value; }
        }

        /// <summary>
        /// Guid.Empty until assigned; nothing in this class requires it to be set.
        /// </summary>
        private Guid _ContactId;
        public Guid ContactId
        {
            get { return _ContactId; }
            set { _ContactId = value; }
        }
    }
}
