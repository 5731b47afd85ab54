namespace Microsoft.Crm.Sms
{
    using System;

    using Microsoft.Crm.Sms.CrmWebService;
    using Microsoft.Office.Interop.Outlook;

    /// <summary>
    /// Records one text message as a phone call activity on the server, between the contact the
    /// contacts folder knows by the other party's number and the current user. Messages from or to
    /// numbers with no such contact are not recorded.
    /// </summary>
    public class SmsActivityCommand : SmsCommand
    {
        private CrmServiceManager _ServiceManager;
        private CrmSmsContactFolder _ContactFolder;
        private Guid _UserId;

        [CLSCompliant(false)]
        public _MailItem MailItem
        {
            get { return _MailItem; }
            set { _MailItem = value; }
        }
        private _MailItem _MailItem;

        public bool IsOutbound
        {
            get { return _IsOutbound; }
            set { _IsOutbound = value; }
        }
        private bool _IsOutbound;

        [CLSCompliant(false)]
        public SmsActivityCommand(_Application application, CrmServiceManager serviceManager)
            : base(application)
        {
            if (serviceManager == null) throw new ArgumentNullException("serviceManager");

            _ServiceManager = serviceManager;
        }

        public override void Execute()
        {
            EmailParser parser = new EmailParser(_MailItem);
            if (!parser.IsSms) return;

            // Inbound messages come from the sender's number, outbound ones go to the number in To.
            string number = _IsOutbound ? PhoneNumberUtility.Extract(_MailItem.To) : parser.GetSenderMobilephoneNumber();
            if (string.IsNullOrEmpty(number)) return;

            if (_ContactFolder == null)
                _ContactFolder = new CrmSmsContactFolder(Application, _ServiceManager);
            CrmSmsContact contact = _ContactFolder.GetContact(number);
            if (contact == null) return;

            DynamicEntity contactParty = BuildParty(EntityName.contact, contact.ContactId, number);
            // The monitor reuses one command for a whole scan, so the user is asked for once.
            if (_UserId == Guid.Empty)
                _UserId = _ServiceManager.GetUserID();
            DynamicEntity userParty = BuildParty(EntityName.systemuser, _UserId, null);

            DynamicEntity phoneCall = new DynamicEntity();
            phoneCall.Name = EntityName.phonecall.ToString();
            phoneCall.Properties = new Property[] {
                CrmAdapter.CreateProperty("String", "subject", _IsOutbound ? strings.SmsActivity_OutboundSubject : strings.SmsActivity_InboundSubject),
                CrmAdapter.CreateProperty("Memo", "description", _MailItem.Body),
                CrmAdapter.CreateProperty("String", "phonenumber", number),
                CrmAdapter.CreateProperty("Boolean", "directioncode", _IsOutbound.ToString()),
                BuildPartyList("from", _IsOutbound ? userParty : contactParty),
                BuildPartyList("to", _IsOutbound ? contactParty : userParty) };

            TargetCreateDynamic target = new TargetCreateDynamic();
            target.Entity = phoneCall;
            CreateRequest request = new CreateRequest();
            request.Target = target;
            using (CrmService service = _ServiceManager.Service)
            {
                service.Execute(request);
            }
        }

        /// <summary>
        /// An activity party pointing at the record; the contact's party also keeps the number used.
        /// </summary>
        private static DynamicEntity BuildParty(EntityName type, Guid id, string address)
        {
            Lookup lookup = new Lookup();
            lookup.type = type.ToString();
            lookup.Value = id;
            LookupProperty partyId = new LookupProperty();
            partyId.Name = "partyid";
            partyId.Value = lookup;

            DynamicEntity party = new DynamicEntity();
            party.Name = "activityparty";
            party.Properties = address == null
                ? new Property[] { partyId }
                : new Property[] { partyId, CrmAdapter.CreateProperty("String", "addressused", address) };
            return party;
        }

        private static DynamicEntityArrayProperty BuildPartyList(string name, DynamicEntity party)
        {
            DynamicEntityArrayProperty list = new DynamicEntityArrayProperty();
            list.Name = name;
            list.Value = new DynamicEntity[] { party };
            return list;
        }
    }
}
