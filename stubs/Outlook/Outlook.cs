// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook): Outlook can't be had here.
// Only the members the add-in and its example call, kept in memory. MailItem.Send files the item in
// Sent Items and prints one line in place of the phone network.
namespace Microsoft.Office.Interop.Outlook
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Three default folders, Inbox, Sent Items and Contacts, exist in memory in one namespace, and
    /// items sit in per-folder lists, each guarded by its own lock. An item is found by EntryID by
    /// walking those folders and their subfolders. Send, Save, Move and Delete work by moving an
    /// item from one list to another or out of all of them.
    /// </summary>
    public enum OlItemType { olMailItem = 0, olContactItem = 2 }

    public enum OlDefaultFolders { olFolderSentMail = 5, olFolderInbox = 6, olFolderContacts = 10 }

    public delegate void ApplicationEvents_11_NewMailExEventHandler(string EntryIDCollection);

    public interface _Application
    {
        NameSpace Session { get; }
        object CreateItem(OlItemType ItemType);
        Explorer ActiveExplorer();
    }

    public interface Application : _Application
    {
        event ApplicationEvents_11_NewMailExEventHandler NewMailEx;
    }

    public interface Explorer
    {
        NameSpace Session { get; }
        Microsoft.Office.Core.CommandBars CommandBars { get; }
    }

    public interface NameSpace
    {
        MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType);
        object GetItemFromID(string EntryIDItem, object EntryIDStore);
    }

    public interface MAPIFolder
    {
        Folders Folders { get; }
        Items Items { get; }
        bool ShowAsOutlookAB { get; set; }
    }

    public interface Folders
    {
        MAPIFolder this[object Index] { get; }
        MAPIFolder Add(string Name, object Type);
    }

    public interface Items : IEnumerable
    {
        int Count { get; }
        object this[object Index] { get; }
        object Add(object Type);
        object Find(string Filter);
        Items Restrict(string Filter);
    }

    public interface PropertyAccessor
    {
        object GetProperty(string SchemaName);
        void SetProperty(string SchemaName, object Value);
    }

    public interface _MailItem
    {
        string EntryID { get; }
        string MessageClass { get; set; }
        string To { get; set; }
        string Subject { get; set; }
        string Body { get; set; }
        bool UnRead { get; set; }
        DateTime CreationTime { get; }
        PropertyAccessor PropertyAccessor { get; }
        void Send();
        void Delete();
    }

    public interface MailItem : _MailItem
    {
    }

    public interface ContactItem
    {
        string User1 { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string MobileTelephoneNumber { get; set; }
        void Save();
        object Move(MAPIFolder DestFldr);
        void Delete();
    }

    /// <summary>
    /// The running Outlook: one session with its explorer. RaiseNewMailEx plays the arrival of new
    /// Inbox items.
    /// </summary>
    public class ApplicationClass : Application
    {
        private readonly NameSpaceClass _Session = new NameSpaceClass();
        private readonly ExplorerClass _Explorer;

        public ApplicationClass()
        {
            _Explorer = new ExplorerClass(_Session);
        }

        public event ApplicationEvents_11_NewMailExEventHandler NewMailEx;

        public NameSpace Session { get { return _Session; } }

        public Explorer ActiveExplorer() { return _Explorer; }

        public object CreateItem(OlItemType ItemType)
        {
            if (ItemType == OlItemType.olContactItem) return new ContactItemClass(_Session);
            return new MailItemClass(_Session);
        }

        public void RaiseNewMailEx(string EntryIDCollection)
        {
            ApplicationEvents_11_NewMailExEventHandler handler = NewMailEx;
            if (handler != null) handler(EntryIDCollection);
        }
    }

    public class ExplorerClass : Explorer
    {
        private readonly NameSpace _Session;
        private readonly Microsoft.Office.Core.CommandBarsClass _CommandBars = new Microsoft.Office.Core.CommandBarsClass();

        public ExplorerClass(NameSpace session) { _Session = session; }

        public NameSpace Session { get { return _Session; } }

        public Microsoft.Office.Core.CommandBars CommandBars { get { return _CommandBars; } }
    }

    public class NameSpaceClass : NameSpace
    {
        private readonly Dictionary<OlDefaultFolders, MAPIFolderClass> _Defaults = new Dictionary<OlDefaultFolders, MAPIFolderClass>();

        public NameSpaceClass()
        {
            _Defaults[OlDefaultFolders.olFolderInbox] = new MAPIFolderClass("Inbox", this);
            _Defaults[OlDefaultFolders.olFolderSentMail] = new MAPIFolderClass("Sent Items", this);
            _Defaults[OlDefaultFolders.olFolderContacts] = new MAPIFolderClass("Contacts", this);
        }

        /// <summary>
        /// Only the three folders above exist; any other value throws KeyNotFoundException, where
        /// Outlook has many more default folders.
        /// </summary>
        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType) { return _Defaults[FolderType]; }

        public object GetItemFromID(string EntryIDItem, object EntryIDStore)
        {
            foreach (MAPIFolderClass folder in _Defaults.Values)
            {
                object item = folder.FindByEntryID(EntryIDItem);
                if (item != null) return item;
            }
            // EntryIDStore is ignored, and a miss throws ArgumentException where Outlook raises a
            // COM error.
            throw new ArgumentException("No item has the entry id " + EntryIDItem);
        }
    }

    public class MAPIFolderClass : MAPIFolder, Folders
    {
        private readonly List<OutlookItem> _Items = new List<OutlookItem>();
        private readonly List<MAPIFolderClass> _Folders = new List<MAPIFolderClass>();
        private readonly NameSpaceClass _Session;

        public MAPIFolderClass(string name, NameSpaceClass session)
        {
            Name = name;
            _Session = session;
        }

        public string Name { get; private set; }

        public bool ShowAsOutlookAB { get; set; }

        public Folders Folders { get { return this; } }

        public Items Items { get { return new ItemsClass(this, null); } }

        MAPIFolder Folders.this[object Index]
        {
            get
            {
                lock (_Folders)
                {
                    // Only a folder name works as Index; Outlook also takes a one-based number.
                    foreach (MAPIFolderClass folder in _Folders)
                        if (folder.Name == (string)Index) return folder;
                }
                throw new ArgumentException("No folder is named " + Index);
            }
        }

        MAPIFolder Folders.Add(string Name, object Type)
        {
            // Type is ignored; every new folder is a plain folder.
            MAPIFolderClass folder = new MAPIFolderClass(Name, _Session);
            lock (_Folders) _Folders.Add(folder);
            return folder;
        }

        internal OutlookItem[] Snapshot()
        {
            lock (_Items) return _Items.ToArray();
        }

        internal void Add(OutlookItem item)
        {
            lock (_Items) _Items.Add(item);
        }

        internal void Remove(OutlookItem item)
        {
            lock (_Items) _Items.Remove(item);
        }

        internal object FindByEntryID(string entryId)
        {
            foreach (OutlookItem item in Snapshot())
                if (item.EntryID == entryId) return item;
            MAPIFolderClass[] folders;
            lock (_Folders) folders = _Folders.ToArray();
            foreach (MAPIFolderClass folder in folders)
            {
                object item = folder.FindByEntryID(entryId);
                if (item != null) return item;
            }
            return null;
        }

        internal NameSpaceClass Session { get { return _Session; } }
    }

    /// <summary>
    /// A folder's items: live for the folder itself, a fixed selection after Restrict.
    /// </summary>
    public class ItemsClass : Items
    {
        private readonly MAPIFolderClass _Folder;
        private readonly OutlookItem[] _Selection;

        internal ItemsClass(MAPIFolderClass folder, OutlookItem[] selection)
        {
            _Folder = folder;
            _Selection = selection;
        }

        private OutlookItem[] Current { get { return _Selection ?? _Folder.Snapshot(); } }

        public int Count { get { return Current.Length; } }

        public object this[object Index] { get { return Current[Convert.ToInt32(Index, CultureInfo.InvariantCulture) - 1]; } }

        public IEnumerator GetEnumerator() { return Current.GetEnumerator(); }

        /// <summary>A new mail item, filed in this folder.</summary>
        public object Add(object Type)
        {
            // Type is ignored: this always files a mail item, unlike Outlook, which creates the
            // requested kind.
            MailItemClass item = new MailItemClass(_Folder.Session);
            item.File(_Folder);
            return item;
        }

        /// <summary>Only the shape [User1]='value'; null when nothing matches.</summary>
        public object Find(string Filter)
        {
            Match match = Regex.Match(Filter, @"^\[User1\]\s*=\s*'(?<value>.*)'$");
            if (!match.Success) throw new ArgumentException("Unsupported filter " + Filter);
            foreach (OutlookItem item in Current)
            {
                ContactItem contact = item as ContactItem;
                if (contact != null && contact.User1 == match.Groups["value"].Value) return contact;
            }
            return null;
        }

        /// <summary>Only the shape [CreationTime] &gt; 'en-US "g" date'.</summary>
        public Items Restrict(string Filter)
        {
            Match match = Regex.Match(Filter, @"^\[CreationTime\]\s*>\s*'(?<value>.*)'$");
            if (!match.Success) throw new ArgumentException("Unsupported filter " + Filter);
            DateTime after = DateTime.Parse(match.Groups["value"].Value, new CultureInfo("en-US"));
            List<OutlookItem> selection = new List<OutlookItem>();
            foreach (OutlookItem item in Current)
                if (item.CreationTime > after) selection.Add(item);
            return new ItemsClass(_Folder, selection.ToArray());
        }
    }

    /// <summary>What mail and contact items share: identity, time of creation and their folder.</summary>
    public abstract class OutlookItem
    {
        /// <summary>
        /// An id exists from construction, so an unsent, unsaved item already has one; Outlook
        /// leaves it empty until the item is saved.
        /// </summary>
        private readonly string _EntryID = Guid.NewGuid().ToString("N").ToUpperInvariant();
        private MAPIFolderClass _Parent;

        protected OutlookItem(NameSpaceClass session)
        {
            Session = session;
            CreationTime = DateTime.Now;
        }

        internal NameSpaceClass Session { get; private set; }

        public string EntryID { get { return _EntryID; } }

        public DateTime CreationTime { get; internal set; }

        internal bool IsFiled { get { return _Parent != null; } }

        internal void File(MAPIFolderClass folder)
        {
            if (_Parent != null) _Parent.Remove(this);
            _Parent = folder;
            if (folder != null) folder.Add(this);
        }

        public object Move(MAPIFolder DestFldr)
        {
            File((MAPIFolderClass)DestFldr);
            return this;
        }

        /// <summary>
        /// Deleting only unfiles the item, where Outlook moves it to Deleted Items; no such folder
        /// exists here.
        /// </summary>
        public void Delete() { File(null); }
    }

    public class MailItemClass : OutlookItem, MailItem, PropertyAccessor
    {
        private readonly Dictionary<string, object> _Properties = new Dictionary<string, object>();

        public MailItemClass(NameSpaceClass session) : base(session)
        {
            UnRead = true;
        }

        public string MessageClass { get; set; }
        public string To { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public bool UnRead { get; set; }

        public PropertyAccessor PropertyAccessor { get { return this; } }

        public object GetProperty(string SchemaName)
        {
            object value;
            // An unset property gives null here, while Outlook's PropertyAccessor raises an error.
            return _Properties.TryGetValue(SchemaName, out value) ? value : null;
        }

        public void SetProperty(string SchemaName, object Value) { _Properties[SchemaName] = Value; }

        /// <summary>Files the item in Sent Items and prints it: the stand-in's phone network.</summary>
        public void Send()
        {
            CreationTime = DateTime.Now;
            UnRead = false;
            File((MAPIFolderClass)Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail));
            Console.WriteLine("SMS to {0}: {1}", To, Body);
        }
    }

    public class ContactItemClass : OutlookItem, ContactItem
    {
        public ContactItemClass(NameSpaceClass session) : base(session) { }

        public string User1 { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MobileTelephoneNumber { get; set; }

        /// <summary>A new contact is saved into the default Contacts folder.</summary>
        public void Save()
        {
            if (!IsFiled) File((MAPIFolderClass)Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts));
        }
    }
}
