using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Office.Interop.Outlook;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Microsoft.Crm.Sms.Tests
{
    /// <summary>
    /// One Outlook stand-in a test, the shared settings filled in memory as a user would set them,
    /// and the messages it texts back read from Sent Items.
    /// </summary>
    public abstract class AddinTest : IDisposable
    {
        public const string UserNumber = "+1 555 0100";
        protected static readonly string ConfigHome = Path.Combine(Path.GetTempPath(), "crm-sms-tests-" + Guid.NewGuid().ToString("N"));

        protected readonly ApplicationClass Outlook = new ApplicationClass();
        protected readonly ConfigManager Config;
        protected readonly CrmServiceManager Manager = new CrmServiceManager();
        protected readonly EmailHandler Handler;
        private CrmServer.Server _Server;

        static AddinTest()
        {
            // The settings file goes to the application-data folder, which Mono takes from here.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigHome);
        }

        protected AddinTest()
        {
            // Completions run on the thread pool, as in a process without a window.
            SynchronizationContext.SetSynchronizationContext(null);
            Config = ConfigManager.GetInstance();
            Config.RuntimeConfig = new RuntimeConfigItem();
            Config.RuntimeConfig.AddinEnalbed = true;
            Config.SecurityConfig = new SecurityConfigItem();
            Config.SecurityConfig.ServiceState = RemoteServiceState.RemoteOn;
            Config.SecurityConfig.StartCommand = "start";
            Config.SecurityConfig.StopCommand = "stop";
            Config.SecurityConfig.HelpCommand = "help";
            Config.SecurityConfig.IsRemoteHelpOn = true;
            Config.SecurityConfig.UserPhoneNumbers.Add(UserNumber);
            Config.TrackConfig = new TrackConfigItem();
            Config.ToolbarConfig = new ToolbarConfigItem();
            Config.QueryConfig.Clear();
            Config.UpdateConfig.Clear();
            Config.NewConfig.Clear();

            QueryConfigItem find = new QueryConfigItem();
            find.Command = "find";
            find.EntityName = "contact";
            find.SampleCommand = "find Lee";
            find.Parameters.Add(new EntityAttributeItem("lastname", "Last Name", "String"));
            find.Returns.Add("firstname");
            find.Returns.Add("lastname");
            find.Returns.Add("mobilephone");
            Config.QueryConfig.Add(find);

            UpdateConfigItem phone = new UpdateConfigItem();
            phone.Command = "phone";
            phone.EntityName = "contact";
            phone.SampleCommand = "phone Lee m:5550199";
            phone.Conditions.Add("lastname");
            phone.Parameters.Add(Param("m", "mobilephone"));
            Config.UpdateConfig.Add(phone);

            NewConfigItem add = new NewConfigItem();
            add.Command = "add";
            add.EntityName = "contact";
            add.SampleCommand = "add f:Ann,l:Lee,m:5550111";
            add.Parameters.Add(Param("f", "firstname"));
            add.Parameters.Add(Param("l", "lastname"));
            add.Parameters.Add(Param("m", "mobilephone"));
            Config.NewConfig.Add(add);

            Manager.RuntimeConfig = Config.RuntimeConfig;
            Handler = new EmailHandler(Outlook, Manager);
        }

        private static ParamItem Param(string code, string name)
        {
            ParamItem item = new ParamItem(code, name);
            item.DateTypeName = "String";
            return item;
        }

        /// <summary>
        /// Starts the CRM server stand-in on a free port and points the settings at it.
        /// </summary>
        protected CrmServer.Server StartServer()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _Server = new CrmServer.Server(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "entities.txt"));
            _Server.Start(port);
            Config.RuntimeConfig.CrmServerAddress = "http://127.0.0.1:" + port + "/";
            return _Server;
        }

        /// <summary>
        /// Puts a text message from the number into the Inbox, as the phone network delivers it.
        /// </summary>
        protected MailItem Receive(string number, string text)
        {
            MailItem mail = (MailItem)Folder(OlDefaultFolders.olFolderInbox).Items.Add(OlItemType.olMailItem);
            mail.MessageClass = "IPM.Note.Mobile.SMS";
            mail.Body = text;
            mail.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x007D001E", "Content-class: MS-OMS-SMS\r\nX-MS-Reply-to-mobile: " + number + "\r\n");
            return mail;
        }

        /// <summary>
        /// Sends the text from the user's number through the handler and waits for the next reply.
        /// </summary>
        protected string Ask(string text)
        {
            int before = Folder(OlDefaultFolders.olFolderSentMail).Items.Count;
            Handler.Handle(Receive(UserNumber, text).EntryID);
            return Replies(before + 1).Last();
        }

        /// <summary>
        /// The bodies of the texts sent so far, once there are at least count of them (ten seconds at
        /// most).
        /// </summary>
        protected string[] Replies(int count)
        {
            Items sent = Folder(OlDefaultFolders.olFolderSentMail).Items;
            WaitFor(() => sent.Count >= count);
            return sent.Cast<MailItem>().Select(m => m.Body).ToArray();
        }

        /// <summary>
        /// Whether the condition holds within ten seconds.
        /// </summary>
        protected static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++) Thread.Sleep(100);
            return condition();
        }

        protected MAPIFolder Folder(OlDefaultFolders folder)
        {
            return Outlook.Session.GetDefaultFolder(folder);
        }

        public virtual void Dispose()
        {
            if (_Server != null) _Server.Dispose();
        }
    }
}
