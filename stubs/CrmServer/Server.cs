// Stand-in for the CRM server: it can't be had here. Serves the crm and metadata web services over
// SOAP 1.1 on 127.0.0.1, in the wire form of the add-in's own proxies, with records kept in memory
// and entities and attributes read from a plain data file.
namespace CrmServer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Serialization;

    using Microsoft.Crm.Sms;
    using Microsoft.Crm.Sms.CrmWebService;
    using Microsoft.Crm.Sms.MetadataWebService;

    public class Server : IDisposable
    {
        private const string WebServicesNamespace = "http://schemas.microsoft.com/crm/2006/WebServices";
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

        private static readonly Dictionary<string, XmlSerializer> _Serializers = new Dictionary<string, XmlSerializer>();

        private readonly Dictionary<string, EntityMetadata> _Entities = new Dictionary<string, EntityMetadata>();
        private readonly Dictionary<string, List<Dictionary<string, Property>>> _Records = new Dictionary<string, List<Dictionary<string, Property>>>();
        private readonly Guid _UserId;
        private HttpListener _Listener;

        /// <summary>
        /// Reads the entities from the data file and makes the one system user.
        /// </summary>
        public Server(string dataFile)
        {
            foreach (string line in File.ReadAllLines(dataFile))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
                string[] fields = line.Split('|');
                string[] names = fields[0].Split('.');
                if (names.Length == 1)
                {
                    EntityMetadata entity = new EntityMetadata();
                    entity.Name = names[0];
                    entity.DisplayName = fields[1];
                    entity.PrimaryKey = fields[2];
                    entity.OwnershipType = OwnershipTypes.UserOwned;
                    entity.Attributes = new AttributeMetadata[0];
                    _Entities.Add(entity.Name, entity);
                    _Records.Add(entity.Name, new List<Dictionary<string, Property>>());
                }
                else
                {
                    AttributeMetadata attribute = new AttributeMetadata();
                    attribute.Name = names[1];
                    attribute.DisplayName = fields[1];
                    attribute.Type = (AttributeType)Enum.Parse(typeof(AttributeType), fields[2]);
                    attribute.ValidForCreate = fields[3] == "1";
                    attribute.ValidForRead = fields[4] == "1";
                    attribute.ValidForUpdate = fields[5] == "1";
                    EntityMetadata entity = _Entities[names[0]];
                    entity.Attributes = entity.Attributes.Concat(new[] { attribute }).ToArray();
                }
            }

            StringProperty fullName = new StringProperty();
            fullName.Name = "fullname";
            fullName.Value = "Administrator";
            _UserId = Create(Entity("systemuser"), new Property[] { fullName });
        }

        public void Start(int port)
        {
            _Listener = new HttpListener();
            _Listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            _Listener.Start();
            Thread thread = new Thread(Listen);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Dispose()
        {
            if (_Listener != null) _Listener.Close();
        }

        private void Listen()
        {
            while (_Listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _Listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                Answer(context);
            }
        }

        /// <summary>
        /// Answers one SOAP call: its result, or a fault with the error's message.
        /// </summary>
        private void Answer(HttpListenerContext context)
        {
            StringBuilder text = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("soap", "Envelope", SoapNamespace);
                writer.WriteStartElement("soap", "Body", SoapNamespace);
                try
                {
                    XElement call = XDocument.Load(context.Request.InputStream).Root.Elements().First(e => e.Name.LocalName == "Body").Elements().First();
                    string method = call.Name.LocalName;
                    object result;
                    lock (_Records) result = Call(method, call);
                    writer.WriteStartElement(method + "Response", WebServicesNamespace);
                    Serializer(result is Response ? typeof(Response) : result.GetType(), method + "Result", WebServicesNamespace).Serialize(writer, result);
                    writer.WriteEndElement();
                }
                catch (Exception ex)
                {
                    while (ex is InvalidOperationException && ex.InnerException != null) ex = ex.InnerException;
                    context.Response.StatusCode = 500;
                    writer.WriteStartElement("soap", "Fault", SoapNamespace);
                    writer.WriteElementString("faultcode", "soap:Server");
                    writer.WriteElementString("faultstring", ex.Message);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            byte[] body = Encoding.UTF8.GetBytes(text.ToString());
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private object Call(string method, XElement call)
        {
            switch (method)
            {
                case "Execute":
                    return Execute(Read<Request>(call.Elements().First()));
                case "RetrieveMultiple":
                    return Retrieve(Read<QueryBase>(call.Elements().First()), false);
                case "RetrieveMetadata":
                    Metadata metadata = new Metadata();
                    // Ignores the call's arguments and always lists every entity without
                    // attributes, while the real metadata service returns what the request's flags
                    // ask for.
                    metadata.Entities = _Entities.Values.Select(e => Describe(e, false)).ToArray();
                    return metadata;
                case "RetrieveEntityMetadata":
                    return Describe(Entity(call.Elements().First(e => e.Name.LocalName == "entityName").Value), true);
                default:
                    throw new NotSupportedException("The server has no method " + method + ".");
            }
        }

        private Response Execute(Request request)
        {
            CreateRequest create = request as CreateRequest;
            if (create != null)
            {
                DynamicEntity entity = ((TargetCreateDynamic)create.Target).Entity;
                CreateResponse response = new CreateResponse();
                response.id = Create(Entity(entity.Name), entity.Properties);
                return response;
            }

            UpdateRequest update = request as UpdateRequest;
            if (update != null)
            {
                DynamicEntity entity = ((TargetUpdateDynamic)update.Target).Entity;
                EntityMetadata metadata = Entity(entity.Name);
                KeyProperty key = entity.Properties.OfType<KeyProperty>().FirstOrDefault(p => p.Name == metadata.PrimaryKey);
                if (key == null) throw new ArgumentException("The update of " + entity.Name + " names no " + metadata.PrimaryKey + ".");
                Dictionary<string, Property> record = _Records[metadata.Name].FirstOrDefault(r => ((KeyProperty)r[metadata.PrimaryKey]).Value.Value == key.Value.Value);
                if (record == null) throw new ArgumentException("No " + entity.Name + " has the id " + key.Value.Value + ".");
                foreach (Property property in entity.Properties)
                {
                    Attribute(metadata, property.Name);
                    if (property.Name != metadata.PrimaryKey) record[property.Name] = property;
                }
                return new UpdateResponse();
            }

            RetrieveMultipleRequest retrieve = request as RetrieveMultipleRequest;
            if (retrieve != null)
            {
                RetrieveMultipleResponse response = new RetrieveMultipleResponse();
                response.BusinessEntityCollection = Retrieve(retrieve.Query, retrieve.ReturnDynamicEntities);
                return response;
            }

            if (request is WhoAmIRequest)
            {
                // Always answers with the one user made in the constructor and sets only UserId,
                // while the real server answers with the calling user and also fills
                // BusinessUnitId and OrganizationId.
                WhoAmIResponse response = new WhoAmIResponse();
                response.UserId = _UserId;
                return response;
            }

            // Any other request, such as Retrieve, Delete or Assign, is refused here with a fault,
            // while the real server carries it out.
            throw new NotSupportedException("The server does not take " + request.GetType().Name + ".");
        }

        private Guid Create(EntityMetadata metadata, Property[] properties)
        {
            Dictionary<string, Property> record = new Dictionary<string, Property>();
            foreach (Property property in properties)
            {
                Attribute(metadata, property.Name);
                record[property.Name] = property;
            }
            KeyProperty key = new KeyProperty();
            key.Name = metadata.PrimaryKey;
            key.Value = new Key();
            key.Value.Value = Guid.NewGuid();
            record[key.Name] = key;
            // Only the given properties and the new key are kept, while the real server also fills
            // system fields such as ownerid, createdon and modifiedon.
            _Records[metadata.Name].Add(record);
            return key.Value.Value;
        }

        /// <summary>
        /// The records that match the query's conditions, each with the requested columns (all with
        /// AllColumns) and always its key.
        /// </summary>
        private BusinessEntityCollection Retrieve(QueryBase query, bool dynamic)
        {
            QueryExpression expression = (QueryExpression)query;
            EntityMetadata metadata = Entity(expression.EntityName);
            ColumnSet columnSet = expression.ColumnSet as ColumnSet;
            string[] columns = columnSet == null ? null : columnSet.Attributes ?? new string[0];
            if (columns != null)
            {
                foreach (string column in columns) Attribute(metadata, column);
            }
            // Only this filter's own conditions are read; nested filters, link entities, ordering
            // and paging in the query are ignored here, while the real server applies them.
            FilterExpression filter = expression.Criteria;
            ConditionExpression[] conditions = filter == null || filter.Conditions == null ? new ConditionExpression[0] : filter.Conditions;
            foreach (ConditionExpression condition in conditions) Attribute(metadata, condition.AttributeName);

            List<BusinessEntity> found = new List<BusinessEntity>();
            foreach (Dictionary<string, Property> record in _Records[metadata.Name])
            {
                DynamicEntity entity = new DynamicEntity();
                entity.Name = metadata.Name;
                entity.Properties = record.Values.ToArray();
                // Each condition is matched as a case-insensitive % pattern against its first
                // value only, whatever its operator, while the real server applies the condition's
                // operator, such as Equal or In, and uses all of its values.
                Func<ConditionExpression, bool> holds = c => Like(CrmAdapter.GetPropertyValue(entity, c.AttributeName), Convert.ToString(c.Values[0]));
                bool match = filter != null && filter.FilterOperator == LogicalOperator.Or && conditions.Length > 0
                    ? conditions.Any(holds)
                    : conditions.All(holds);
                if (!match) continue;

                entity.Properties = record.Values.Where(p => columns == null || columns.Contains(p.Name) || p.Name == metadata.PrimaryKey).ToArray();
                found.Add(dynamic ? entity : Typed(entity));
            }

            BusinessEntityCollection collection = new BusinessEntityCollection();
            collection.EntityName = metadata.Name;
            collection.BusinessEntities = found.ToArray();
            return collection;
        }

        /// <summary>
        /// The record as the proxy's own class of its entity, such as contact.
        /// </summary>
        private static BusinessEntity Typed(DynamicEntity entity)
        {
            Type type = typeof(BusinessEntity).Assembly.GetType(typeof(BusinessEntity).Namespace + "." + entity.Name);
            if (type == null) throw new NotSupportedException("The server has no typed class for " + entity.Name + ".");
            BusinessEntity typed = (BusinessEntity)Activator.CreateInstance(type);
            foreach (Property property in entity.Properties)
            {
                System.Reflection.PropertyInfo target = type.GetProperty(property.Name);
                object value = property.GetType().GetProperty("Value").GetValue(property, null);
                if (target != null && target.PropertyType.IsInstanceOfType(value)) target.SetValue(typed, value, null);
            }
            return typed;
        }

        /// <summary>
        /// SQL-like match: % stands for any text, and case is ignored.
        /// </summary>
        private static bool Like(string value, string pattern)
        {
            string expression = "^" + Regex.Escape(pattern).Replace("%", ".*") + "$";
            return Regex.IsMatch(value ?? string.Empty, expression, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        private EntityMetadata Entity(string name)
        {
            EntityMetadata entity;
            if (name == null || !_Entities.TryGetValue(name, out entity)) throw new ArgumentException("The server has no entity " + name + ".");
            return entity;
        }

        private static AttributeMetadata Attribute(EntityMetadata entity, string name)
        {
            AttributeMetadata attribute = entity.Attributes.FirstOrDefault(a => a.Name == name);
            if (attribute == null) throw new ArgumentException("The entity " + entity.Name + " has no attribute " + name + ".");
            return attribute;
        }

        private static EntityMetadata Describe(EntityMetadata entity, bool withAttributes)
        {
            EntityMetadata copy = new EntityMetadata();
            copy.Name = entity.Name;
            copy.DisplayName = entity.DisplayName;
            copy.PrimaryKey = entity.PrimaryKey;
            copy.OwnershipType = entity.OwnershipType;
            if (withAttributes) copy.Attributes = entity.Attributes;
            return copy;
        }

        private static T Read<T>(XElement element)
        {
            return (T)Serializer(typeof(T), element.Name.LocalName, element.Name.NamespaceName).Deserialize(element.CreateReader());
        }

        private static XmlSerializer Serializer(Type type, string name, string ns)
        {
            string key = type.FullName + "|" + name + "|" + ns;
            lock (_Serializers)
            {
                XmlSerializer serializer;
                if (!_Serializers.TryGetValue(key, out serializer))
                {
                    XmlRootAttribute root = new XmlRootAttribute(name);
                    root.Namespace = ns;
                    serializer = new XmlSerializer(type, root);
                    _Serializers.Add(key, serializer);
                }
                return serializer;
            }
        }
    }
}
