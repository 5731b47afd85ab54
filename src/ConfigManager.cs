/*
 * Keeps one process-wide settings object, built lazily under a lock and filled by XmlSerializer
 * from the settings file when that file exists. Save writes the current object back over the file,
 * so changes made through the properties persist only if Save runs after them.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml.Serialization;

namespace Microsoft.Crm.Sms
{
    /// <summary>
    /// Holds every setting of the add-in. The one shared instance is read from an XML file in the
    /// user's application-data folder on the first GetInstance, and Save writes it back. A missing
    /// file gives the defaults of each item class.
    /// </summary>
    public class ConfigManager
    {
        /// <summary>
        /// Null until the first GetInstance call; after that, every call returns this same object.
        /// </summary>
        private static ConfigManager _Instance;
        private static readonly object _SyncRoot = new object();

        /// <summary>
        /// The settings file: Microsoft.Crm.Sms/config.xml in the user's application-data folder.
        /// </summary>
        private static string FilePath
        {
            // Recomputed on each access from the current user's application-data folder.
            get
            {
                return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft.Crm.Sms"), "config.xml");
            }
        }

        public static ConfigManager GetInstance()
        {
            lock (_SyncRoot)
            {
                if (_Instance == null)
                {
                    // The default object is assigned before the file is read. If Deserialize
                    // throws, the exception reaches the caller, but later calls find _Instance set
                    // and return the defaults without reading the file again.
                    _Instance = new ConfigManager();
                    if (File.Exists(FilePath))
                    {
                        using (FileStream stream = File.OpenRead(FilePath))
                        {
                            _Instance = (ConfigManager)new XmlSerializer(typeof(ConfigManager)).Deserialize(stream);
                        }
                    }
                }
                return _Instance;
            }
        }

        /// <summary>
        /// CreateDirectory does nothing when the folder already exists, and File.Create truncates
        /// an existing file, so the whole file is replaced by this object's serialized form. Save
        /// does not take _SyncRoot.
        /// </summary>
        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            using (FileStream stream = File.Create(FilePath))
            {
                new XmlSerializer(typeof(ConfigManager)).Serialize(stream, this);
            }
        }

        private RuntimeConfigItem _RuntimeConfig = new RuntimeConfigItem();
        public RuntimeConfigItem RuntimeConfig
        {
            get { return _RuntimeConfig; }
            set { _RuntimeConfig = value; }
        }

        private SecurityConfigItem _SecurityConfig = new SecurityConfigItem();
        public SecurityConfigItem SecurityConfig
        {
            get { return _SecurityConfig; }
            set { _SecurityConfig = value; }
        }

        private TrackConfigItem _TrackConfig = new TrackConfigItem();
        public TrackConfigItem TrackConfig
        {
            get { return _TrackConfig; }
            set { _TrackConfig = value; }
        }

        private ToolbarConfigItem _ToolbarConfig = new ToolbarConfigItem();
        public ToolbarConfigItem ToolbarConfig
        {
            get { return _ToolbarConfig; }
            set { _ToolbarConfig = value; }
        }

        /// <summary>
        /// The collection properties have no setter; XmlSerializer fills them by adding items to
        /// the list the getter returns.
        /// </summary>
        private Collection<QueryConfigItem> _QueryConfig = new Collection<QueryConfigItem>();
        public Collection<QueryConfigItem> QueryConfig
        {
            get { return _QueryConfig; }
        }

        private Collection<UpdateConfigItem> _UpdateConfig = new Collection<UpdateConfigItem>();
        public Collection<UpdateConfigItem> UpdateConfig
        {
            get { return _UpdateConfig; }
        }

        private Collection<NewConfigItem> _NewConfig = new Collection<NewConfigItem>();
        public Collection<NewConfigItem> NewConfig
        {
            get { return _NewConfig; }
        }
    }
}
