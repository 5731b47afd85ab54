// The example plays Outlook's part and no more: it makes the Outlook stand-in, starts the add-in as
// Outlook would, runs the Windows Forms message loop, and turns each line typed as NUMBER TEXT into
// a text message in the Inbox, announced through NewMailEx. At the end of input it shuts the add-in
// down as Outlook would.
namespace Example
{
    using System;
    using System.Threading;
    using System.Windows.Forms;

    using Extensibility;
    using Microsoft.Crm.Sms;
    using Microsoft.Office.Interop.Outlook;

    public static class Program
    {
        private const string HeaderSchemaName = "http://schemas.microsoft.com/mapi/proptag/0x007D001E";

        [STAThread]
        public static void Main()
        {
            ApplicationClass outlook = new ApplicationClass();
            Connect addin = new Connect();
            Array custom = new object[0];

            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            SynchronizationContext outlookThread = SynchronizationContext.Current;
            addin.OnConnection(outlook, ext_ConnectMode.ext_cm_Startup, null, ref custom);
            addin.OnStartupComplete(ref custom);

            Thread input = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    string text = line;
                    outlookThread.Post(state => Deliver(outlook, text), null);
                }
                // Replies still on their way when the input ends get a moment to arrive.
                Thread.Sleep(3000);
                outlookThread.Post(state => System.Windows.Forms.Application.ExitThread(), null);
            });
            input.IsBackground = true;
            input.Start();
            System.Windows.Forms.Application.Run();

            addin.OnBeginShutdown(ref custom);
            addin.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
        }

        private static void Deliver(ApplicationClass outlook, string line)
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, 2);
            if (parts.Length < 2)
            {
                Console.WriteLine("Type NUMBER TEXT, such as: 5550100 help");
                return;
            }
            MailItem mail = (MailItem)outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items.Add(OlItemType.olMailItem);
            mail.MessageClass = "IPM.Note.Mobile.SMS";
            mail.Body = parts[1];
            mail.PropertyAccessor.SetProperty(HeaderSchemaName, "Content-class: MS-OMS-SMS\r\nX-MS-Reply-to-mobile: " + parts[0] + "\r\n");
            outlook.RaiseNewMailEx(mail.EntryID);
        }
    }
}
