/*
 * Checks the Outlook side of tracking: server contacts mirrored into a contact folder, texts in
 * the inbox and sent mail recorded as server phone calls, and the synchronizer's timed runs. Each
 * test starts the server, keeps a handle to stop it mid-test, and first adds Ann with a mobile
 * number. Mirror, PhoneCalls, Party and Newest read results back. RunUntil pumps the Windows Forms
 * message loop so timer-driven work runs on the test thread, and CatchingContext runs a posted
 * completion at once and keeps what it threw.
 */
using System;
using System.Linq;
using System.Threading;
using Microsoft.Crm.Sms.CrmWebService;
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace Microsoft.Crm.Sms.Tests
{
    /// <summary>
    /// The server's contacts mirrored into Outlook, and text messages recorded as phone calls.
    /// </summary>
    public class TrackingTests : AddinTest
    {
        /// <summary>
        /// Kept so a test can dispose the server and see how a sync behaves once it is gone.
        /// </summary>
        private readonly CrmServer.Server _CrmServer;

        public TrackingTests()
        {
            _CrmServer = StartServer();
            Ask("add f:Ann,l:Lee,m:5550111");
        }

        [Fact]
        public void ContactFolderMirrorsTheServersContactsWithAMobileNumber()
        {
            // Bob has no mobile number and is not mirrored; syncing twice still leaves only Ann,
            // with no duplicate.
            Ask("add f:Bob,l:Moss");
            CrmSmsContactFolder folder = new CrmSmsContactFolder(Outlook, Manager);
            Assert.Equal(strings.CrmContactFolderName, Config.TrackConfig.CrmSmsContactFolderName);
            Mirror(folder);
            Mirror(folder);

            CrmSmsContact ann = folder.GetContacts().Single();
            Assert.Equal("Lee", ann.LastName);
            MAPIFolder mirror = Folder(OlDefaultFolders.olFolderContacts).Folders[strings.CrmContactFolderName];
            Assert.Equal(1, mirror.Items.Count);

            // A contact the user adds by hand has no server id and is passed over.
            ContactItem own = (ContactItem)Outlook.CreateItem(OlItemType.olContactItem);
            own.FirstName = "Dee";
            own.MobileTelephoneNumber = "5550144";
            own.Save();
            own.Move(mirror);
            Assert.Single(folder.GetContacts());
            Assert.Null(folder.GetContact("5550144"));
            // Lookup by number matches "+1 555-0111" to the stored 5550111, and a contact can also
            // be found by its server id.
            Assert.Equal("Ann", folder.GetContact("+1 555-0111").FirstName);
            Assert.Equal("5550111", folder.GetContact(ann.ContactId).MobileTelephoneNumber);
            Assert.Null(folder.GetContact("5550999"));

            // A sync that fails keeps the mirrored contacts and throws nothing where it completes.
            _CrmServer.Dispose();
            // The sync reports completion through the current SynchronizationContext, so
            // installing CatchingContext first records whether that completion throws.
            CatchingContext context = new CatchingContext();
            SynchronizationContext.SetSynchronizationContext(context);
            new CrmSmsContactFolder(Outlook, Manager).SyncContacts();
            SynchronizationContext.SetSynchronizationContext(null);
            Assert.True(context.Posted.WaitOne(10000));
            Assert.Null(context.Thrown);
            // Posted shows the completion ran, and the folder still holds Ann and Dee.
            Assert.Equal(2, mirror.Items.Count);

            CrmSmsContact cy = new CrmSmsContact();
            cy.ContactId = Guid.NewGuid();
            cy.FirstName = "Cy";
            cy.MobileTelephoneNumber = "5550113";
            // Adding the same contact twice keeps one copy, so Ann plus Cy makes two.
            folder.AddContact(cy);
            folder.AddContact(cy);
            Assert.Equal(2, folder.GetContacts().Count);
            folder.RemoveContact(cy);
            Assert.Null(folder.GetContact(cy.ContactId));
            // After ClearContacts nothing remains among the default contacts folder's own items
            // either, although Dee was first saved there and then moved.
            folder.ClearContacts();
            Assert.Empty(folder.GetContacts());
            Assert.Equal(0, Folder(OlDefaultFolders.olFolderContacts).Items.Count);
        }

        [Fact]
        public void TextsWithContactsAreRecordedOnceAsPhoneCalls()
        {
            Mirror(new CrmSmsContactFolder(Outlook, Manager));
            Receive("5550111", "Hello from Ann");
            Receive("5550999", "Hello from nobody");
            // The inbox text from 5550999 has no mirrored contact and is not recorded, so only
            // Ann's received text and the sent text make two calls.
            new OmsAdapter(Outlook).SendShortMessage(null, "5550111", "Hi Ann");

            // Two scans at once, and one after them, record each text once.
            SmsActivityMonitor monitor = new SmsActivityMonitor(Outlook, Manager);
            int done = 0;
            monitor.MonitorSmsCompleted += (s, e) => Interlocked.Increment(ref done);
            monitor.MonitorSmsAsync();
            monitor.MonitorSmsAsync();
            Assert.True(WaitFor(() => done == 2));
            monitor.MonitorSms();

            DynamicEntity[] calls = PhoneCalls();
            Assert.Equal(2, calls.Length);
            Guid ann = new CrmSmsContactFolder(Outlook, Manager).GetContact("5550111").ContactId;
            Guid user = Manager.GetUserID();
            // directioncode false marks the received text: its from party is Ann's contact and its
            // to party the user, reversed for the sent text.
            DynamicEntity received = calls.Single(c => CrmAdapter.GetPropertyValue(c, "directioncode") == false.ToString());
            Assert.Equal(strings.SmsActivity_InboundSubject, CrmAdapter.GetPropertyValue(received, "subject"));
            Assert.Equal("Hello from Ann", CrmAdapter.GetPropertyValue(received, "description"));
            Assert.Equal("5550111", CrmAdapter.GetPropertyValue(received, "phonenumber"));
            Assert.Equal(new[] { ann, user }, new[] { Party(received, "from"), Party(received, "to") });
            DynamicEntity sent = calls.Single(c => c != received);
            Assert.Equal(strings.SmsActivity_OutboundSubject, CrmAdapter.GetPropertyValue(sent, "subject"));
            Assert.Equal("Hi Ann", CrmAdapter.GetPropertyValue(sent, "description"));
            Assert.Equal(new[] { user, ann }, new[] { Party(sent, "from"), Party(sent, "to") });

            // After a scan, each mark is the creation time of the newest mail in its folder.
            Assert.Equal(Newest(OlDefaultFolders.olFolderInbox), Config.RuntimeConfig.LastInboundSmsActivityTime);
            Assert.Equal(Newest(OlDefaultFolders.olFolderSentMail), Config.RuntimeConfig.LastOutboundSmsActivityTime);

            // A scan that finds nothing keeps the mark, even when the texts it saw are gone.
            DateTime mark = Config.RuntimeConfig.LastOutboundSmsActivityTime;
            foreach (MailItem mail in Folder(OlDefaultFolders.olFolderSentMail).Items) mail.Delete();
            monitor.MonitorSms();
            Assert.Equal(mark, Config.RuntimeConfig.LastOutboundSmsActivityTime);
        }

        [Fact]
        public void SynchronizerMirrorsAtTheSetMinuteAndTracksEveryTenSeconds()
        {
            CrmSmsContactFolder folder = new CrmSmsContactFolder(Outlook, Manager);
            Mirror(folder);
            Ask("add f:Cy,l:Moss,m:5550113");
            Receive("5550111", "Hello from Ann");
            Config.TrackConfig.IsAutoGetCrmContacts = true;
            Config.TrackConfig.IsTrackInstantly = true;
            // Disabled at first, so the first tracking ticks must record nothing.
            Config.RuntimeConfig.AddinEnalbed = false;

            using (ContactAndSmsActivitySynchronizer synchronizer = new ContactAndSmsActivitySynchronizer(Outlook, new CrmServiceManager()))
            {
                synchronizer.ServiceManager.RuntimeConfig = Config.RuntimeConfig;
                synchronizer.Start();
                // Switched off, nothing runs on a tracking tick.
                RunUntil(() => false, TimeSpan.FromSeconds(11));
                Assert.Empty(PhoneCalls());

                // The timer ticks about once a second and may step over a second, so a tick that
                // should track can come ten seconds late.
                Config.RuntimeConfig.AddinEnalbed = true;
                Assert.True(RunUntil(() => PhoneCalls().Length == 1, TimeSpan.FromSeconds(21)));

                // Ticks held up past second 0 of the set minute still start the sync in it.
                DateTime minute = SyncAtNextMinute();
                // This timer blocks the UI thread from about a second before the set minute until
                // two seconds into it, so no synchronizer tick can run at second 0.
                System.Windows.Forms.Timer hold = new System.Windows.Forms.Timer();
                hold.Interval = 100;
                hold.Tick += (s, e) =>
                {
                    if (DateTime.Now < minute.AddSeconds(-1)) return;
                    hold.Stop();
                    Thread.Sleep(minute.AddSeconds(2) - DateTime.Now);
                };
                hold.Start();
                // Two contacts means Cy, added after the first mirror, was picked up by the
                // scheduled sync.
                Assert.True(RunUntil(() => folder.GetContacts().Count == 2, TimeSpan.FromSeconds(70)));
                hold.Dispose();
                Assert.True(DateTime.Now >= minute && DateTime.Now < minute.AddMinutes(1));
            }
        }

        /// <summary>
        /// Sets the daily contact sync to the next minute, and returns its start.
        /// </summary>
        private DateTime SyncAtNextMinute()
        {
            // Adding the minute first rolls hour and day together: at 23:59:30 the sync is set to
            // hour 0, minute 0, and the returned start is midnight of the next day with seconds
            // zeroed.
            DateTime next = DateTime.Now.AddMinutes(1);
            Config.TrackConfig.SyncCrmContactsHour = next.Hour;
            Config.TrackConfig.SyncCrmContactMinute = next.Minute;
            return new DateTime(next.Year, next.Month, next.Day, next.Hour, next.Minute, 0);
        }

        /// <summary>
        /// Runs the Windows Forms message loop until the condition holds or the time is up.
        /// </summary>
        private static bool RunUntil(Func<bool> condition, TimeSpan most)
        {
            // The timer fires only while Application.Run pumps messages, which also lets the
            // synchronizer's and the hold's forms timers tick; ExitThread ends the loop once the
            // condition holds or the time is up.
            DateTime end = DateTime.Now + most;
            System.Windows.Forms.Timer check = new System.Windows.Forms.Timer();
            check.Interval = 500;
            check.Tick += (s, e) => { if (DateTime.Now > end || condition()) System.Windows.Forms.Application.ExitThread(); };
            check.Start();
            System.Windows.Forms.Application.Run();
            check.Dispose();
            // The condition is checked once more, so a timeout gives false and a success gives
            // true.
            return condition();
        }

        private void Mirror(CrmSmsContactFolder folder)
        {
            bool done = false;
            // The handler is attached before SyncContacts so a fast completion is not missed; each
            // call adds another handler to the same folder, each setting its own flag.
            folder.SyncContactsCompleted += (s, e) => done = true;
            folder.SyncContacts();
            Assert.True(WaitFor(() => done));
        }

        private DynamicEntity[] PhoneCalls()
        {
            QueryExpression query = new QueryExpression();
            // Every phone call on the server with all columns, as dynamic entities so properties
            // can be read by name.
            query.EntityName = EntityName.phonecall.ToString();
            query.ColumnSet = new AllColumns();
            RetrieveMultipleRequest request = new RetrieveMultipleRequest();
            request.Query = query;
            request.ReturnDynamicEntities = true;
            using (CrmService service = Manager.Service)
            {
                return ((RetrieveMultipleResponse)service.Execute(request)).BusinessEntityCollection.BusinessEntities.Cast<DynamicEntity>().ToArray();
            }
        }

        private static Guid Party(DynamicEntity call, string name)
        {
            // A party property holds one entity, whose single LookupProperty gives the id of the
            // contact or user.
            DynamicEntity party = ((DynamicEntityArrayProperty)call.Properties.Single(p => p.Name == name)).Value.Single();
            return party.Properties.OfType<LookupProperty>().Single().Value.Value;
        }

        private DateTime Newest(OlDefaultFolders folder)
        {
            // The latest CreationTime among the folder's mail items.
            return Folder(folder).Items.Cast<MailItem>().Max(m => m.CreationTime);
        }

        /// <summary>
        /// Runs each posted completion at once, and keeps what it throws.
        /// </summary>
        private class CatchingContext : SynchronizationContext
        {
            public readonly ManualResetEvent Posted = new ManualResetEvent(false);
            public Exception Thrown;

            /// <summary>
            /// The callback runs on the calling thread instead of being queued, so Posted is set
            /// only after it has finished or thrown.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state)
            {
                try { d(state); }
                catch (Exception ex) { Thrown = ex; }
                Posted.Set();
            }
        }
    }
}
