/*
 * Mirrors CRM contacts that have a mobile number into an Outlook contacts subfolder, storing each
 * CRM contact id as text in the item's User1 field so items can be found and read back. The
 * constructor resolves the folder name from configuration and finds or creates the subfolder under
 * the default Contacts folder. SyncContacts starts a CRM query on a thread-pool thread. The worker
 * captures its result or exception and posts completion through an AsyncOperation, and the
 * completion handler then replaces every contact item in the folder before raising
 * SyncContactsCompleted. The lookup methods find items by User1 or by phone number and return
 * detached CrmSmsContact copies.
 */
using System;
using Microsoft.Office.Interop.Outlook;
using System.ComponentModel;
using System.Globalization;
using System.Collections.ObjectModel;
using System.Threading;
using Exception = System.Exception;

namespace Microsoft.Crm.Sms
{
    public class CrmSmsContactFolder : IDisposable
    {
        private string _FolderName;
        private _Application _Application;
        private CrmServiceManager _ServiceManager;
        private CrmWebService.CrmService _CrmService;
        private MAPIFolder _Folder;
        /// <summary>
        /// Signature of GetRemoteContactsWorker, so that BeginInvoke can run the worker on a
        /// thread-pool thread.
        /// </summary>
        private delegate void GetRemoteContactsEventHandler(AsyncOperation asyncOp);
        private AsyncDictionary asyncDic;
        /// <summary>
        /// Created once in the constructor and handed to PostOperationCompleted, which runs it when
        /// each sync finishes.
        /// </summary>
        private SendOrPostCallback _GetRemoteContactsCompletedCallbackDelegate;

        /// <summary>
        /// Passed as the user state of every sync. The completion handler compares it with != on
        /// object, so the comparison is by reference. It matches only when the very same boxed Guid
        /// comes back, which ties each result to this instance.
        /// </summary>
        private object _ObjectId = Guid.NewGuid();

        [System.CLSCompliant(false)]
        public _Application Application 
        {
            get { return _Application; }
            set { _Application = value; }
        }

        public CrmServiceManager ServiceManager 
        {
            get { return _ServiceManager; }
            set { _ServiceManager = value; }
        }

        public string FolderName
        {
            get { return _FolderName; }
        }

        /// <summary>
        /// Raised only after a successful sync has rewritten the folder. The completed event args
        /// are passed as e.
        /// </summary>
        public event EventHandler<EventArgs> SyncContactsCompleted;

        [System.CLSCompliant(false)]
        public CrmSmsContactFolder(_Application application, CrmServiceManager serviceManager)
        {
            if (application == null) throw new ArgumentNullException("application");
            if (serviceManager == null) throw new ArgumentNullException("serviceManager");

            _Application = application;
            _ServiceManager = serviceManager;

            // The name must be known before Create runs. It is kept so that each sync can find or
            // create the folder again.
            _FolderName = GetFolderName();
            _Folder = Create(_FolderName);

            asyncDic = new AsyncDictionary();
            this._GetRemoteContactsCompletedCallbackDelegate = new SendOrPostCallback(GetRemoteContactsCompletedCallbackMethod);
        }

        /// <summary>
        /// Creates a missing TrackConfig and writes the default resource name into it when the
        /// configured name is null or empty. After this call, the shared configuration always holds
        /// the name it returns.
        /// </summary>
        private string GetFolderName()
        {
            ConfigManager manager = ConfigManager.GetInstance();
            if (manager.TrackConfig == null)
            {
                manager.TrackConfig = new TrackConfigItem();
            }
            if (string.IsNullOrEmpty(manager.TrackConfig.CrmSmsContactFolderName))
            {
                manager.TrackConfig.CrmSmsContactFolderName = strings.CrmContactFolderName;
            }
            return manager.TrackConfig.CrmSmsContactFolderName;

        }

        /// <summary>
        /// Needs an active Outlook explorer to reach the session. An exception from the name
        /// lookup, such as when no subfolder has that name, is treated as not found. A new contacts
        /// subfolder is then added and shown in the Outlook address book.
        /// </summary>
        private MAPIFolder Create(string folderName)
        {
            MAPIFolder parentFolder = _Application.ActiveExplorer().Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts);

            MAPIFolder folder = null;
            try
            {
                folder = parentFolder.Folders[folderName];
            }
            catch
            { }

            if (folder != null) return folder;

            lock (new object())
            {
                folder = parentFolder.Folders.Add(folderName, OlDefaultFolders.olFolderContacts);
                folder.ShowAsOutlookAB = true;
            }
            
            return folder;
        }

        public void AddContact(CrmSmsContact contact)
        {
            if (contact == null) throw new ArgumentNullException("contact");

            // Deletes any item already carrying this id, so adding the same contact twice replaces
            // it instead of duplicating it.
            RemoveContact(contact);

            ContactItem olContact = (ContactItem)this._Application.CreateItem(OlItemType.olContactItem);

            // The readers parse User1 back with new Guid. Items whose User1 is empty, such as
            // contacts the user adds by hand, are passed over.
            olContact.User1 = contact.ContactId.ToString();
            olContact.FirstName = contact.FirstName;
            olContact.LastName = contact.LastName;
            olContact.MobileTelephoneNumber = contact.MobileTelephoneNumber;

            // The new item is saved in the default contacts folder first, then moved into the
            // subfolder.
            olContact.Save();

            if (olContact != null)
            {
                olContact.Move(_Folder);
            }
        }

        public void RemoveContact(CrmSmsContact contact)
        {
            if (contact == null) throw new ArgumentNullException("contact");

            RemoveContact(contact.ContactId);
        }

        /// <summary>
        /// Guid.ToString(null, …) uses the "D" format, the same text that AddContact writes. So the
        /// filter becomes [User1]='xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx'. Only the first matching
        /// item is deleted. A missing item is ignored.
        /// </summary>
        public void RemoveContact(Guid contactId)
        {
            string filter = string.Format(CultureInfo.CurrentCulture,"[User1]='{0}'", contactId.ToString(null, CultureInfo.CurrentCulture));
            ContactItem contact = GetContactItem(filter);
            if (contact != null) contact.Delete();
        }

        /// <summary>
        /// Returns copies: changing them does not change the Outlook items. Items that are not
        /// contacts, such as distribution lists, and contacts with no server id are skipped.
        /// </summary>
        public Collection<CrmSmsContact> GetContacts()
        {
            Collection<CrmSmsContact> retContacts = new Collection<CrmSmsContact>();
            foreach (object item in _Folder.Items)
            {
                ContactItem itemContact = item as ContactItem;
                if (itemContact != null && !string.IsNullOrEmpty(itemContact.User1))
                {
                    CrmSmsContact contact = new CrmSmsContact();
                    contact.FirstName = itemContact.FirstName;
                    contact.LastName = itemContact.LastName;
                    contact.MobileTelephoneNumber = itemContact.MobileTelephoneNumber;
                    // User1 must hold GUID text here; any other non-empty text makes new Guid
                    // throw.
                    contact.ContactId = new Guid(itemContact.User1);
                    retContacts.Add(contact);
                }
            }
            return retContacts;
        }

        /// <summary>
        /// Returns null when no item carries the id.
        /// </summary>
        public CrmSmsContact GetContact(Guid contactId)
        {
            string filter = string.Format(CultureInfo.CurrentCulture, "[User1]='{0}'", contactId.ToString(null, CultureInfo.CurrentCulture));
            ContactItem contact = GetContactItem(filter);
            if (contact != null)
            {
                CrmSmsContact retContact = new CrmSmsContact();
                retContact.FirstName = contact.FirstName;
                retContact.LastName = contact.LastName;
                retContact.MobileTelephoneNumber = contact.MobileTelephoneNumber;
                retContact.ContactId = new Guid(contact.User1);
                return retContact;
            }
            return null;
        }

        /// <summary>
        /// Throws ArgumentNullException for null or empty input. Items are scanned in folder order,
        /// and the first one with a server id whose number PhoneNumberUtility.IsEquel accepts wins.
        /// </summary>
        public CrmSmsContact GetContact(string mobileTelephoneNumber)
        {
            if (string.IsNullOrEmpty(mobileTelephoneNumber))
                throw new ArgumentNullException("mobileTelephoneNumber");
            
                ContactItem CurrentContact = null;
                Items serachItems = _Folder.Items;
                foreach (object item in serachItems)
                {
                    ContactItem contactItem = item as ContactItem;
                    if (contactItem != null && !string.IsNullOrEmpty(contactItem.User1)
                        && PhoneNumberUtility.IsEquel(mobileTelephoneNumber, contactItem.MobileTelephoneNumber))
                    {
                        CurrentContact = contactItem;
                        break;
                    }
                }
                if (CurrentContact != null)
                {
                    CrmSmsContact smsContact = new CrmSmsContact();
                    smsContact.FirstName = CurrentContact.FirstName;
                    smsContact.LastName = CurrentContact.LastName;
                    smsContact.MobileTelephoneNumber = CurrentContact.MobileTelephoneNumber;
                    smsContact.ContactId = new Guid(CurrentContact.User1);
                    return smsContact;
                }
                return null;
        }

        /// <summary>
        /// Items.Find returns the first match or null. A match that is not a ContactItem makes the
        /// cast throw.
        /// </summary>
        private ContactItem GetContactItem(string filter)
        {
            Items items = _Folder.Items;
            ContactItem contactItem = (ContactItem)items.Find(filter);
            return contactItem;
        }

        /// <summary>
        /// Outlook Items are indexed from 1, and deleting an item shifts the later ones down. So
        /// the loop runs from Count down to 1. With 3 items, going forward would delete item 1,
        /// then delete the old item 3 at index 2, and skip the old item 2. Items that are not
        /// contacts stay.
        /// </summary>
        public void ClearContacts()
        {
            lock (new object())
            {
                Items items = _Folder.Items;
                for (int i = items.Count; i >= 1; i--)
                {
                    ContactItem contactItem = items[i] as ContactItem;
                    if (contactItem != null)
                    {
                        contactItem.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Returns at once. The folder changes later, in the completion callback.
        /// </summary>
        public void SyncContacts()
        {
            GetRemoteContactsAsync(_ObjectId);
        }

        private void OnGetRemoteContactsCompleted(GetContactsCompletedEventArgs e)
        {
            // A failed sync leaves the folder as it was and does not raise SyncContactsCompleted.
            if (e.UserState != _ObjectId || e.Error != null) return;

            // The folder is found again, or recreated, in case it changed since construction.
            _Folder = Create(_FolderName);

            // A sync is a full replace: the folder is emptied, then refilled from the server
            // result.
            ClearContacts();

            Collection<CrmWebService.contact> contacts = e.Result;
            foreach (CrmWebService.contact crmContact in contacts)
            {
                // Contacts with no mobile number are left out of the folder.
                if (string.IsNullOrEmpty(crmContact.mobilephone)) continue;
                CrmSmsContact contact = new CrmSmsContact();
                contact.FirstName = crmContact.firstname;
                contact.LastName = crmContact.lastname;
                contact.MobileTelephoneNumber = crmContact.mobilephone;
                contact.ContactId = crmContact.contactid.Value;
                AddContact(contact);
            }

            if (SyncContactsCompleted != null)
            {
                SyncContactsCompleted(this, e);
            }
        }


        /// <summary>
        /// Fetches the service from the manager on first use only. That instance is the one Dispose
        /// releases.
        /// </summary>
        private void EnsureInitialized()
        {
            if (_CrmService == null)
            {
                _CrmService = _ServiceManager.Service;
            }
        }

        /// <summary>
        /// Runs on the worker thread. Its exceptions are caught by GetRemoteContactsWorker.
        /// </summary>
        private Collection<CrmWebService.contact> GetRemoteContacts()
        {
            EnsureInitialized();

            CrmWebService.QueryExpression query = BuildContactsQueryExpression();

            CrmWebService.BusinessEntityCollection retrieved = _CrmService.RetrieveMultiple(query);

            return BuildGetContactsResult(retrieved);
        }

        /// <summary>
        /// Asks for contact entities with every column. No conditions are added to the query.
        /// </summary>
        private CrmWebService.QueryExpression BuildContactsQueryExpression()
        {
            CrmWebService.Lookup lookup = new CrmWebService.Lookup();
            lookup.Value = _ServiceManager.GetUserID();
            lookup.type = CrmWebService.EntityName.systemuser.ToString();

            CrmWebService.QueryExpression query = new CrmWebService.QueryExpression();
            query.EntityName = CrmWebService.EntityName.contact.ToString();

            query.ColumnSet = new CrmWebService.AllColumns();
            return query;
        }

        /// <summary>
        /// Casts each returned entity to contact. An entity of another type throws here, and the
        /// worker reports it as the sync error.
        /// </summary>
        private static Collection<CrmWebService.contact> BuildGetContactsResult(CrmWebService.BusinessEntityCollection retrieved)
        {
            Collection<CrmWebService.contact> contacts = new Collection<CrmWebService.contact>();
            foreach (CrmWebService.BusinessEntity de in retrieved.BusinessEntities)
            {
                CrmWebService.contact contact = (CrmWebService.contact)de;
                contacts.Add(contact);
            }
            return contacts;
        }

        private void GetRemoteContactsAsync(object userState)
        {
            // Create an AsyncOperation for the user state.
            AsyncOperation asyncOp = asyncDic.CreateAsyncTask(userState);

            // Start the asynchronous operation.
            GetRemoteContactsEventHandler workerDelegate = new GetRemoteContactsEventHandler(GetRemoteContactsWorker);
            workerDelegate.BeginInvoke(asyncOp, null, null);
        }

        /// <summary>
        /// Exceptions are captured rather than thrown, so that they reach the completion handler as
        /// Error and are not lost on the thread-pool thread.
        /// </summary>
        private void GetRemoteContactsWorker(AsyncOperation asyncOp)
        {
            // Initialize the variables that will be passed to
            // the CompletionMethod.
            Exception exception = null;
            Collection<CrmWebService.contact> result = null;

            try
            {
                result = GetRemoteContacts();
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            // End the task. The asyncOp object is responsible
            // for marshaling the call.
            GetRemoteContactsCompletedOperation(new GetContactsState(result, exception, asyncOp));
        }

        /// <summary>
        /// Canceled is always false. The task is removed from asyncDic before
        /// PostOperationCompleted, which marshals the callback through the AsyncOperation and ends
        /// it, so asyncOp must not be used after that call.
        /// </summary>
        private void GetRemoteContactsCompletedOperation(object operationState)
        {
            // Extract the result from the operationState.
            GetContactsState state = operationState as GetContactsState;

            // Finish the asynchronous operation.
            AsyncOperation asyncOp = state.AsyncOp;
            GetContactsCompletedEventArgs eventArgs = new GetContactsCompletedEventArgs(
                state.Result, state.Error, false, asyncOp.UserSuppliedState);
            asyncDic.RemoveAsyncTask(asyncOp);
            asyncOp.PostOperationCompleted(this._GetRemoteContactsCompletedCallbackDelegate, eventArgs);
        }

        /// <summary>
        /// Runs wherever the AsyncOperation posts the callback, not on the worker thread.
        /// </summary>
        private void GetRemoteContactsCompletedCallbackMethod(object e)
        {
            OnGetRemoteContactsCompleted(e as GetContactsCompletedEventArgs);
        }

        /// <summary>
        /// Only the CRM service is released, and only when it was ever created.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Free other state (managed objects).
                if (_CrmService != null)
                {
                    _CrmService.Dispose();
                }
            }
        }

        public void Dispose()
        {
            // Do not make changes to this method.
            Dispose(true);

            // Take yourself off of the finalization queue to prevent finalization code for this object from executing a second time.
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Reading Result calls RaiseExceptionIfNecessary, which throws when Error is set or the
    /// operation was canceled. That is why OnGetRemoteContactsCompleted checks Error before reading
    /// Result.
    /// </summary>
    class GetContactsCompletedEventArgs : AsyncCompletedEventArgs
    {
        private Collection<CrmWebService.contact> _Result;
        public Collection<CrmWebService.contact> Result
        {
            get
            {
                // Raise an exception if the operation failed or 
                // was canceled.
                RaiseExceptionIfNecessary();

                // If the operation was successful, return the 
                // property value.
                return _Result;
            }
        }

        public GetContactsCompletedEventArgs(Collection<CrmWebService.contact> result, Exception error, bool canceled, object userState)
            : base(error, canceled, userState)
        {
            _Result = result;
        }
    }

    /// <summary>
    /// Read-only carrier that takes the worker's result, error and operation to
    /// GetRemoteContactsCompletedOperation.
    /// </summary>
    class GetContactsState
    {
        private Collection<CrmWebService.contact> _Result;
        public Collection<CrmWebService.contact> Result 
        { 
            get { return _Result; }
        }

        private AsyncOperation _AsyncOp = null;
        public AsyncOperation AsyncOp
        {
            get { return _AsyncOp; }
        }
        private Exception _Error = null;
        public Exception Error
        {
            get { return _Error; }
        }

        public GetContactsState(Collection<CrmWebService.contact> result, Exception ex, AsyncOperation asyncOp)
        {
            _Result = result;
            _Error = ex;
            _AsyncOp = asyncOp;
        }
    }
}
