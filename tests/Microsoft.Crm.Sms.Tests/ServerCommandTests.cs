/*
 * Runs add, find and phone commands against a server started before each test. It also drives
 * query and update command objects and the metadata manager directly, checking parsing, reply
 * formats, record-number follow-ups, picklist filtering, concurrent completions and server faults.
 * Replies are compared with literal text built from the records each test creates, so the "[i/n]"
 * preview and "1)" list formats are fixed by these assertions. The Contact helper sends a create
 * request straight to the service, for records that text commands cannot make.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Crm.Sms.CrmWebService;
using Xunit;

namespace Microsoft.Crm.Sms.Tests
{
    /// <summary>
    /// New, query and update commands through EmailHandler against the CRM server stand-in.
    /// </summary>
    public class ServerCommandTests : AddinTest
    {
        public ServerCommandTests()
        {
            // xUnit builds a new instance for every test, so the server is started before any
            // command in each test.
            StartServer();
        }

        [Fact]
        public void NewCommandCreatesTheRecord()
        {
            Assert.Equal(strings.Sms_NewSucceed, Ask("add f:Ann,l:Lee,m:5550111"));
            // The find reply joins the returned columns with commas: first name, last name, mobile
            // number.
            Assert.Equal("Ann,Lee,5550111", Ask("find Lee"));
        }

        [Fact]
        public void QueryAnswersOneRecordAPreviewOrNone()
        {
            Ask("add f:Ann,l:Lee,m:5550111");
            Ask("add f:Bob,l:Leeds,m:5550112");
            Ask("add f:Cy,l:Moss,m:5550113");

            // Matching ignores case, since "moss" finds Moss, and "Lee" also matches Leeds but not
            // Moss.
            Assert.Equal("Cy,Moss,5550113", Ask("find moss"));
            // Two matches give a preview with an [i/n] index per record; a bare number then picks
            // that record from the last list, and a number past its end gets the record-number
            // error.
            Assert.Equal("[1/2]Ann,Lee,5550111;[2/2]Bob,Leeds,5550112;", Ask("find Lee"));
            Assert.Equal("Bob,Leeds,5550112", Ask("2"));
            Assert.Equal(strings.Sms_RecordNumberError, Ask("3"));
            Assert.Equal(strings.Sms_NoRecordFount, Ask("find Nobody"));
            // A second search value after a comma gets the parameter error with the command's
            // sample.
            Assert.Equal(strings.Sms_ParamsError + "find Lee", Ask("find Lee,Ann"));
        }

        [Fact]
        public void PicklistValuesMustAllHoldForTheirOwnQuery()
        {
            Contact("Ann", "Male", "Single");
            Contact("Bob", "Male", "Married");
            Contact("Cy", "Female", "Single");
            // A query on two picklist attributes is added at run time; a record is returned only
            // when both its gender and marital status names match, so Bob (Married) and Cy
            // (Female) are left out of "Male,Single".
            QueryConfigItem kind = new QueryConfigItem();
            kind.Command = "kind";
            kind.EntityName = "contact";
            kind.Parameters.Add(new EntityAttributeItem("gendercode", "Gender", "Picklist"));
            kind.Parameters.Add(new EntityAttributeItem("familystatuscode", "Marital Status", "Picklist"));
            kind.Returns.Add("firstname");
            Config.QueryConfig.Add(kind);
            Assert.Equal("Ann", Ask("kind Male,Single"));

            // Two queries of one command at once each filter by their own values.
            QuerySmsCommand query = new QuerySmsCommand(Outlook, Manager, Config.QueryConfig);
            query.SecurityConfig = Config.SecurityConfig;
            query.OperationCommand = "kind";
            ConcurrentDictionary<object, string> found = new ConcurrentDictionary<object, string>();
            // Results are keyed by the user state passed to Execute, which tells the two
            // completions apart whichever finishes first.
            query.ExecuteCompleted += (s, e) => found[e.UserState] = string.Join(";", e.Result.Select(c => CrmAdapter.GetPropertyValue(c, "firstname")));
            query.OperationParatmeters = "Male";
            query.Execute("male");
            query.OperationParatmeters = "Female";
            query.Execute("female");
            Assert.True(WaitFor(() => found.Count == 2));
            // Male alone keeps both Ann and Bob, so the second Execute's parameters did not reach
            // the first query's filter.
            Assert.Equal("Ann;Bob", found["male"]);
            Assert.Equal("Cy", found["female"]);
        }

        [Fact]
        public void StatusValuesReadAsTheirName()
        {
            DynamicEntity call = new DynamicEntity();
            call.Properties = new Property[] { new StatusProperty { Name = "statuscode", Value = new Status { name = "Made" } } };
            Assert.Equal("Made", CrmAdapter.GetPropertyValue(call, "statuscode"));
        }

        [Fact]
        public void CommandWordsWithNoConfiguredItemAreRefused()
        {
            // Commands made by hand and reused, as the handler names only configured words. A word
            // a command doesn't know drops the records of its last list.
            Ask("add f:Ann,l:Lee,m:5550111");
            Ask("add f:Bob,l:Leeds,m:5550112");
            UpdateSmsCommand update = new UpdateSmsCommand(Outlook, Manager, Config.UpdateConfig);
            update.SecurityConfig = Config.SecurityConfig;
            update.MobilePhoneNumber = UserNumber;
            update.OperationCommand = "phone";
            update.OperationParatmeters = "Lee m:5550199";
            update.Execute();
            // Two records match Lee, so the update asks which one to change and starts its reply
            // with the count.
            Assert.StartsWith(string.Format(strings.Sms_WhichToUpdate, 2), Replies(3).Last());
            update.OperationCommand = "nothing";
            // An unconfigured word throws InvalidOperationException carrying the command error
            // text instead of sending a reply.
            Assert.Equal(strings.Sms_OperationCommandError, Assert.Throws<InvalidOperationException>(() => update.Execute()).Message);
            update.OperationCommand = "2";
            // A moment ago 2 would have picked Leeds; the record-number error now shows the
            // earlier list is gone.
            update.Execute();
            Assert.Equal(strings.Sms_RecordNumberError, Replies(4).Last());

            QuerySmsCommandProxy query = new QuerySmsCommandProxy(Outlook, Manager, Config.QueryConfig);
            query.SecurityConfig = Config.SecurityConfig;
            query.MobilePhoneNumber = UserNumber;
            query.OperationCommand = "find";
            query.OperationParatmeters = "Leeds";
            // Leeds matches one record, so the reply is that record itself.
            query.Execute();
            Assert.Equal("Bob,Leeds,5550112", Replies(5).Last());
            query.OperationCommand = "nothing";
            Assert.Equal(strings.Sms_OperationCommandError, Assert.Throws<InvalidOperationException>(() => query.Execute()).Message);
            query.OperationCommand = "1";
            query.Execute();
            // As with update, a record number after the refused word gets the record-number error.
            Assert.Equal(strings.Sms_RecordNumberError, Replies(6).Last());
        }

        [Fact]
        public void LongPreviewsShowOnlyTheFirstColumn()
        {
            Config.RuntimeConfig.LimitedPageCountPreviewSms = 1;
            Ask("add f:Ann,l:Lee,m:5550111");
            Ask("add f:Bob,l:Leeds,m:5550112");
            Ask("add f:Cy,l:Leeman,m:5550113");
            // With a one-page preview limit the reply becomes the found-count text plus a numbered
            // list of first names only.
            Assert.Equal(string.Format(strings.Sms_FoundNReords, 3) + "1)Ann;2)Bob;3)Cy;", Ask("find Lee"));
        }

        [Fact]
        public void UpdateChangesTheOneMatchOrAsksWhich()
        {
            Ask("add f:Ann,l:Lee,m:5550111");
            Assert.Equal(strings.Sms_UpdateSucceed, Ask("phone Lee m:5550199"));
            Assert.Equal("Ann,Lee,5550199", Ask("find Lee"));

            Ask("add f:Bob,l:Leeds,m:5550112");
            // With two matches the question lists only the column being updated, the mobile
            // number; answering 2 applies m:5550177 to Bob and leaves Ann's number as set before.
            Assert.Equal(string.Format(strings.Sms_WhichToUpdate, 2) + "[1/2]5550199;[2/2]5550112;", Ask("phone Lee m:5550177"));
            Assert.Equal(strings.Sms_UpdateSucceed, Ask("2"));
            Assert.Equal("[1/2]Ann,Lee,5550199;[2/2]Bob,Leeds,5550177;", Ask("find Lee"));
            // An unknown code and a repeated code both get the parameter error with the update
            // sample.
            Assert.Equal(strings.Sms_ParamsError + "phone Lee m:5550199", Ask("phone Lee x:1"));
            Assert.Equal(strings.Sms_ParamsError + "phone Lee m:5550199", Ask("phone Lee m:1,m:2"));
        }

        [Fact]
        public void ServerFaultsComeBackAsTheText()
        {
            // A return column the server lacks, or a new command pointed at an entity it lacks,
            // makes the server fault's message the reply text.
            Config.QueryConfig[0].Returns.Add("birthday");
            Assert.Equal("The entity contact has no attribute birthday.", Ask("find Lee"));
            Config.NewConfig[0].EntityName = "lead";
            Assert.Equal("The server has no entity lead.", Ask("add f:Ann"));
        }

        [Fact]
        public void MetadataComesFromTheServersDataFile()
        {
            MetadataServiceManager metadata = new MetadataServiceManager();
            metadata.RuntimeConfig = Config.RuntimeConfig;
            // The three entities come back in this order, and "Contact" with a capital still finds
            // the contact attributes.
            Assert.Equal(new[] { "contact", "phonecall", "systemuser" }, metadata.RetrieveEntities().Select(e => e.Name));
            EntityAttributeItem mobile = metadata.RetrieveAttributes("Contact").Single(a => a.Name == "mobilephone");
            Assert.Equal("String", mobile.DataTypeName);
            Assert.True(mobile.ValidForNew && mobile.ValidForQuery && mobile.ValidForUpdate);
            // An empty entity name throws ArgumentNullException at once instead of reporting
            // through the completion event.
            Assert.Throws<ArgumentNullException>(() => metadata.RetrieveAttributesAsync(""));

            Collection<EntityItem> entities = null;
            Collection<EntityAttributeItem> attributes = null;
            Exception error = null;
            metadata.RetrieveEntitiesCompleted += (s, e) => entities = e.Result;
            // One handler serves both attribute calls; the lead call ends with an error and the
            // phonecall call with a result, and each sets its own variable.
            metadata.RetrieveAttributesCompleted += (s, e) => { if (e.Error != null) error = e.Error; else attributes = e.Result; };
            metadata.RetrieveEntitiesAsync();
            metadata.RetrieveAttributesAsync("phonecall", "phonecall");
            metadata.RetrieveAttributesAsync("lead", "lead");
            // WaitFor's result is not asserted here, but the checks below fail if a completion
            // never arrived.
            WaitFor(() => entities != null && attributes != null && error != null);
            Assert.Equal(3, entities.Count);
            Assert.Equal("PartyList", attributes.Single(a => a.Name == "from").DataTypeName);
            Assert.Equal("The server has no entity lead.", error.Message);
        }

        /// <summary>
        /// Creates a contact with picklist values on the server, which text commands can't.
        /// </summary>
        private void Contact(string firstName, string gender, string familyStatus)
        {
            DynamicEntity contact = new DynamicEntity();
            contact.Name = "contact";
            contact.Properties = new Property[]
            {
                new StringProperty { Name = "firstname", Value = firstName },
                new PicklistProperty { Name = "gendercode", Value = new Picklist { name = gender } },
                new PicklistProperty { Name = "familystatuscode", Value = new Picklist { name = familyStatus } },
            };
            CreateRequest request = new CreateRequest();
            request.Target = new TargetCreateDynamic { Entity = contact };
            // The service object is disposed after its single create request.
            using (CrmService service = Manager.Service) service.Execute(request);
        }
    }
}
