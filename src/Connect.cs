namespace Microsoft.Crm.Sms
{
    using System;

    using Extensibility;
    using Microsoft.Office.Interop.Outlook;

    /// <summary>
    /// The add-in's start, through which Outlook loads it. When Outlook has started, the settings
    /// are read, new mail goes to the email handler, the synchronizer runs and the toolbar shows
    /// with its saved settings. On shutdown the toolbar's settings and the config are saved and
    /// what was built is disposed.
    /// </summary>
    public class Connect : IDTExtensibility2
    {
        private const string ToolbarName = "CRM SMS";
        private const string ButtonCaption = "CRM SMS";
        private const string ButtonTag = "Microsoft.Crm.Sms";

        private Application _Application;
        private EmailHandler _EmailHandler;
        private ContactAndSmsActivitySynchronizer _Synchronizer;
        private OutlookToolbar _Toolbar;

        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            _Application = (Application)application;
        }

        public void OnStartupComplete(ref Array custom)
        {
            ConfigManager config = ConfigManager.GetInstance();

            _EmailHandler = new EmailHandler(_Application, CreateServiceManager(config));
            _Application.NewMailEx += new ApplicationEvents_11_NewMailExEventHandler(_EmailHandler.Handle);

            _Synchronizer = new ContactAndSmsActivitySynchronizer(_Application, CreateServiceManager(config));
            _Synchronizer.Start();

            _Toolbar = new OutlookToolbar(_Application);
            _Toolbar.ToolbarName = ToolbarName;
            _Toolbar.ButtonCaption = ButtonCaption;
            _Toolbar.ButtonTag = ButtonTag;
            _Toolbar.CreateCommandBar();
            _Toolbar.LoadCommandBarSettings(config.ToolbarConfig);
        }

        public void OnBeginShutdown(ref Array custom)
        {
            ConfigManager config = ConfigManager.GetInstance();
            _Toolbar.SaveCommandBarSettings(config.ToolbarConfig);
            config.Save();

            _Application.NewMailEx -= new ApplicationEvents_11_NewMailExEventHandler(_EmailHandler.Handle);
            _Synchronizer.Stop();
            _Synchronizer.Dispose();
            _EmailHandler.Dispose();
        }

        public void OnDisconnection(ext_DisconnectMode removeMode, ref Array custom)
        {
        }

        public void OnAddInsUpdate(ref Array custom)
        {
        }

        private static CrmServiceManager CreateServiceManager(ConfigManager config)
        {
            CrmServiceManager manager = new CrmServiceManager();
            manager.RuntimeConfig = config.RuntimeConfig;
            return manager;
        }
    }
}
