// Stand-in for the product's own backend web services (the SOAP 1.1 services NorraTor.DDL calls),
// on http://127.0.0.1:<port>/<folder>/<Service>.asmx. Requests are routed by their SOAPAction
// ("http://tempuri.org/<operation>"). It answers:
// - ValidateUserWithProduct (agUserWebService): from the users of its UserStore; a licence it gives is
//   never effective.
// - GetAGDefaultAccount (zallaBexService): the accounts of the signed-in user's customer with the asked
//   media and channel, read through FennoRix's AccountOperator from MariaDB.
// - GetAllAccount (zallaBexService): all the accounts of the signed-in user's customer, read the same way.
// - GetAllMedia, GetAllChannel (zallaBexService): the media and channels FennoRix's MediaOperator and
//   ChannelOperator read from MariaDB.
// Any other operation, or a sign-in header that names no user, gets a SOAP fault.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using FennoRix.Operation;
using NorraTor.DDL.zallaBexService;
using StandIns;

namespace Backend
{
    public partial class BackendServer : LocalHttpServer
    {
        public const string EnvelopeNs = "http://schemas.xmlsoap.org/soap/envelope/";
        public const string ServiceNs = "http://tempuri.org/";
        private readonly UserStore users;
        private static readonly System.Collections.Generic.Dictionary<string, XmlSerializer> serializers = new System.Collections.Generic.Dictionary<string, XmlSerializer>();

        public BackendServer(int port, UserStore users)
            : base(port)
        {
            this.users = users;
        }

        protected override void Handle(HttpListenerContext context)
        {
            if (ServeTaskFile(context))
                return;
            string reply;
            if (context.Request.Url.AbsolutePath.StartsWith("/reportfiles/")) { ServeReportFile(context); return; }
            try
            {
                string action = (context.Request.Headers["SOAPAction"] ?? "").Trim('"');
                XElement envelope = XDocument.Load(context.Request.InputStream).Root;
                XElement header = envelope.Elements().Where(e => e.Name.LocalName == "Header").Elements()
                    .FirstOrDefault(e => e.Name.LocalName.EndsWith("SoapHeader"));
                XElement wrapper = envelope.Elements().First(e => e.Name.LocalName == "Body").Elements().First();
                string operation = action.Substring(action.LastIndexOf('/') + 1);
                reply = Reply(operation, Dispatch(operation, Value(header, "Username"), Value(header, "Password"), wrapper));
                context.Response.StatusCode = 200;
            }
            catch (Exception ex)
            {
                reply = Fault(ex.Message);
                context.Response.StatusCode = 500;
            }
            byte[] body = Encoding.UTF8.GetBytes(reply);
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private object Dispatch(string operation, string userName, string password, XElement wrapper)
        {
            switch (operation)
            {
                case "ValidateUserWithProduct":
                    return users.Validate(userName, password);
                case "GetAllAccount":
                case "GetAGDefaultAccount":
                    UserStore.User user = SignedIn(userName, password);
                    bool all = operation == "GetAllAccount";
                    int mediaId = all ? 0 : int.Parse(Value(wrapper, "mediaId"));
                    int channelId = all ? 0 : int.Parse(Value(wrapper, "channelId"));
                    return new AccountOperator().GetAllAccount(user.Cid)
                        .Where(a => all || a.MediaId == mediaId && a.ChannelId == channelId)
                        .Select(a => new Account
                        {
                            Cid = a.Cid, Accid = a.Accid, AccName = a.AccName, AccPass = a.AccPass, Token = a.Token, DevToken = a.DevToken,
                            MediaId = a.MediaId, ChannelId = a.ChannelId, ClientId = a.ClientId, MccName = a.MccName, MccPass = a.MccPass,
                            MccClientId = a.MccClientId, Pause = a.Pause, DeleteFlag = a.DeleteFlag
                        }).ToArray();
                case "GetAllMedia":
                    return new MediaOperator().GetAllMedia().Select(m => new Media
                    {
                        Id = m.Id, MediaId = m.MediaId, MediaName = m.MediaName, CreateTime = m.CreateTime, UpdateTime = m.UpdateTime
                    }).ToArray();
                case "GetAllChannel":
                    return new ChannelOperator().GetAllChannel().Select(c => new Channel
                    {
                        Id = c.Id, ChannelId = c.ChannelId, MediaId = c.MediaId, ChannelName = c.ChannelName, ChannelTypeId = c.ChannelTypeId,
                        CreateTime = c.CreateTime, UpdateTime = c.UpdateTime
                    }).ToArray();
                default:
                    object result;
                    if (TryReports(operation, userName, password, wrapper, out result)
                        || TryTasks(operation, userName, password, wrapper, out result)
                        || TryAdministration(operation, userName, password, wrapper, out result))
                        return result;
                    throw new NotSupportedException("operation not served here: " + operation);
            }
        }

        /// <summary>The user the header signs in as; an unknown user or a wrong password is faulted.</summary>
        private UserStore.User SignedIn(string userName, string password)
        {
            UserStore.User user = users.Find(userName, password);
            if (user == null)
                throw new InvalidOperationException("authentication failed");
            return user;
        }

        private static XElement Child(XElement parent, string name)
        {
            return parent == null ? null : parent.Elements().FirstOrDefault(x => x.Name.LocalName == name);
        }

        private static string Value(XElement parent, string name)
        {
            XElement e = Child(parent, name);
            return e == null ? null : e.Value;
        }

        /// <summary>The reply envelope: the operation's response wrapper holding its result element.</summary>
        private static string Reply(string operation, object result)
        {
            StringBuilder text = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("soap", "Envelope", EnvelopeNs);
                w.WriteStartElement("Body", EnvelopeNs);
                w.WriteStartElement(operation + "Response", ServiceNs);
                XmlSerializer serializer = null;
                lock (serializers)
                {
                    // each serializer builds an assembly: one per operation
                    if (result != null && !serializers.TryGetValue(operation, out serializer))
                        serializers[operation] = serializer = new XmlSerializer(result.GetType(), new XmlRootAttribute(operation + "Result") { Namespace = ServiceNs });
                }
                if (result != null)
                    serializer.Serialize(w, result);
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
            }
            return text.ToString();
        }

        private static string Fault(string message)
        {
            return new XElement(XName.Get("Envelope", EnvelopeNs), new XAttribute(XNamespace.Xmlns + "soap", EnvelopeNs),
                new XElement(XName.Get("Body", EnvelopeNs), new XElement(XName.Get("Fault", EnvelopeNs),
                    new XElement("faultcode", "soap:Server"), new XElement("faultstring", message)))).ToString();
        }
    }
}
