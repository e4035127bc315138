// Stand-in for the Sogou SEM API (api.sogou.com/sem/sms/v1): SOAP 1.1 over HTTP on 127.0.0.1.
// The clients send an empty SOAPAction, so a request is routed by the last segment of its path
// (the service: SogouAccountService, SogouAccountDownloadService, SogouCpcPlanService,
// SogouCpcGrpService, SogouCpcService, SogouCpcIdeaService) and the element in its body (the
// operation). Requests and replies are read and written with the XML mappings of 015's proxy
// methods, checked against the account's user name, password and token, and answered from the
// AccountStore, which keeps what the adds, updates and deletes send. An account-file job writes
// the zip at once; this server hands it out over GET /accountfile/<fileId>.zip.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using SogouAccountDownloadServiceClient;
using SogouAccountServiceClient;
using SogouCpcGrpServiceClient;
using SogouCpcIdeaServiceClient;
using SogouCpcPlanServiceClient;
using SogouCpcServiceClient;
using StandIns;

namespace SogouApi
{
    public class ApiServer : LocalHttpServer
    {
        private const string EnvelopeNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly Dictionary<string, Type> services = new Dictionary<string, Type>
        {
            { "SogouAccountService", typeof(AccountService) },
            { "SogouAccountDownloadService", typeof(AccountDownloadService) },
            { "SogouCpcPlanService", typeof(CpcPlanService) },
            { "SogouCpcGrpService", typeof(CpcGrpService) },
            { "SogouCpcService", typeof(CpcService) },
            { "SogouCpcIdeaService", typeof(CpcIdeaService) },
        };
        private static readonly Dictionary<string, XmlSerializer> serializers = new Dictionary<string, XmlSerializer>();
        private readonly AccountStore store;
        private readonly Dictionary<string, byte[]> accountFiles = new Dictionary<string, byte[]>();

        public ApiServer(int port, AccountStore store)
            : base(port)
        {
            this.store = store;
        }

        protected override void Handle(HttpListenerContext context)
        {
            try
            {
                string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
                if (context.Request.HttpMethod == "GET")
                {
                    byte[] zip = null;
                    lock (store)
                    {
                        if (path.Length == 2 && path[0] == "accountfile") accountFiles.TryGetValue(Path.GetFileNameWithoutExtension(path[1]), out zip);
                    }
                    if (zip == null) Send(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
                    else Send(context, 200, "application/zip", zip);
                    return;
                }
                Type service = services[path[path.Length - 1]];
                XElement envelope = XDocument.Load(context.Request.InputStream).Root;
                XElement auth = envelope.Elements().Where(e => e.Name.LocalName == "Header").Elements()
                    .FirstOrDefault(e => e.Name.LocalName == "AuthHeader");
                XElement body = envelope.Elements().First(e => e.Name.LocalName == "Body").Elements().First();
                MethodInfo method = service.GetMethod(body.Name.LocalName);
                object[] args = (object[])Serializer(method, false).Deserialize(body.CreateReader());
                string reply;
                lock (store)
                {
                    reply = Dispatch(service, method, auth, args, context.Request.Url.Authority);
                }
                Send(context, 200, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(reply));
            }
            catch (Exception ex)
            {
                string fault = new XElement(XName.Get("Envelope", EnvelopeNs), new XAttribute(XNamespace.Xmlns + "soap", EnvelopeNs),
                    new XElement(XName.Get("Body", EnvelopeNs), new XElement(XName.Get("Fault", EnvelopeNs),
                        new XElement("faultcode", "soap:Server"), new XElement("faultstring", ex.Message)))).ToString();
                Send(context, 500, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(fault));
            }
        }

        private static void Send(HttpListenerContext context, int status, string type, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = type;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        /// <summary>
        /// The serializer of a proxy method's request wrapper (its parameters sent) or response
        /// wrapper (its result, then its ref and out parameters), as the SOAP client maps them.
        /// </summary>
        private static XmlSerializer Serializer(MethodInfo method, bool response)
        {
            string key = method.DeclaringType.FullName + "." + method.Name + response;
            lock (serializers)
            {
                XmlSerializer s;
                if (serializers.TryGetValue(key, out s)) return s;
                List<XmlReflectionMember> members = new List<XmlReflectionMember>();
                if (response && method.ReturnType != typeof(void))
                    members.Add(new XmlReflectionMember { MemberName = method.Name + "Result", MemberType = method.ReturnType, XmlAttributes = new XmlAttributes(method.ReturnTypeCustomAttributes) });
                foreach (ParameterInfo p in method.GetParameters().Where(p => response ? p.ParameterType.IsByRef : !p.IsOut))
                    members.Add(new XmlReflectionMember { MemberName = p.Name, MemberType = p.ParameterType.IsByRef ? p.ParameterType.GetElementType() : p.ParameterType, XmlAttributes = new XmlAttributes(p) });
                XmlMembersMapping mapping = new XmlReflectionImporter().ImportMembersMapping(method.Name + (response ? "Response" : ""), AccountStore.Ns, members.ToArray(), true);
                s = XmlSerializer.FromMappings(new XmlMapping[] { mapping })[0];
                serializers[key] = s;
                return s;
            }
        }

        /// <summary>What one call gathers: its failures, as (code, position, content).</summary>
        private class Call
        {
            public readonly List<Tuple<int, string, object>> Failures = new List<Tuple<int, string, object>>();
            public int Items = 1;

            public void Fail(int code, string position, object content)
            {
                Failures.Add(Tuple.Create(code, position, content));
            }
        }

        private string Dispatch(Type service, MethodInfo method, XElement auth, object[] args, string authority)
        {
            Call call = new Call();
            object[] outputs = null;
            if (Authenticate(auth, call))
                outputs = Run(service, method, args, authority, call);
            // a refused call answers with no outputs
            if (outputs == null) outputs = new object[0];

            store.RemainingQuota--;
            int status = call.Failures.Count == 0 ? 0 : call.Failures.Count < call.Items ? 1 : 2;
            Type failureType = service.Assembly.GetType(service.Namespace + ".Failure");
            Array failures = Array.CreateInstance(failureType, call.Failures.Count);
            for (int i = 0; i < failures.Length; i++)
            {
                Tuple<int, string, object> f = call.Failures[i];
                failures.SetValue(Fill(Activator.CreateInstance(failureType), "code", f.Item1, "position", f.Item2,
                    "message", "failure " + f.Item1, "content", Convert.ToString(f.Item3)), i);
            }
            object header = Fill(Activator.CreateInstance(service.Assembly.GetType(service.Namespace + ".ResHeader")), "status", status,
                "desc", status == 0 ? "success" : "failure", "failures", failures, "oprs", call.Items, "quota", 1, "rquota", store.RemainingQuota);

            StringBuilder text = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("soap", "Envelope", EnvelopeNs);
                w.WriteStartElement("Header", EnvelopeNs);
                new XmlSerializer(header.GetType(), new XmlRootAttribute("ResHeader") { Namespace = AccountStore.Ns }).Serialize(w, header);
                w.WriteEndElement();
                w.WriteStartElement("Body", EnvelopeNs);
                Serializer(method, true).Serialize(w, outputs);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            return text.ToString();
        }

        private static object Fill(object target, params object[] namesAndValues)
        {
            for (int i = 0; i < namesAndValues.Length; i += 2)
                target.GetType().GetField((string)namesAndValues[i]).SetValue(target, namesAndValues[i + 1]);
            return target;
        }

        // Sogou's sign-in errors: 6 invalid user name, 8 wrong password, 10 invalid token. The agent
        // (agentusername/agentpassword) fields are not checked: the stand-in keeps no agents.
        private bool Authenticate(XElement auth, Call call)
        {
            Func<string, string> read = name => auth == null ? null
                : auth.Elements().Where(e => e.Name.LocalName == name).Select(e => e.Value).FirstOrDefault();
            if (read("username") != store.UserName) call.Fail(6, "username", read("username"));
            else if (read("password") != store.Password) call.Fail(8, "password", null);
            else if (read("token") != store.Token) call.Fail(10, "token", read("token"));
            return call.Failures.Count == 0;
        }

        private object[] Run(Type service, MethodInfo method, object[] args, string authority, Call call)
        {
            switch (method.Name)
            {
                case "getAccountInfo":
                    return new object[] { store.Account };
                case "updateAccountInfo":
                    AccountInfoType sent = (AccountInfoType)args[0];
                    store.Account.budget = sent.budget;
                    if (sent.regions != null) store.Account.regions = sent.regions;
                    return new object[] { store.Account };
                case "getAccountFile":
                    AccountFileType request = (AccountFileType)args[0];
                    string fileId = Guid.NewGuid().ToString("N");
                    accountFiles[fileId] = store.AccountFile(request == null ? null : request.cpcPlanIds, request != null && request.includeQuality);
                    return new object[] { fileId };
                // the file is made at once: 1 (ready) on the first ask; an unknown id is error 53
                case "getAccountFileStatus":
                    if (!accountFiles.ContainsKey((string)args[0])) { call.Fail(53, "accountFileId", args[0]); return null; }
                    return new object[] { 1, true };
                case "getAccountFilePath":
                    if (!accountFiles.ContainsKey((string)args[0])) { call.Fail(53, "accountFileId", args[0]); return null; }
                    return new object[] { "http://" + authority + "/accountfile/" + args[0] + ".zip" };
            }

            Table table = service == typeof(CpcPlanService) ? store.Plans : service == typeof(CpcGrpService) ? store.Groups
                : service == typeof(CpcService) ? store.Keywords : store.Ideas;
            if (method.Name.StartsWith("getAll")) return new object[] { Typed(table.Type, table.Rows) };
            string name = method.GetParameters()[0].Name;
            Array sentRows = args[0] as Array;
            if (method.Name.StartsWith("add")) return new object[] { Add(table, sentRows, name, call) };
            if (method.Name.StartsWith("update")) return new object[] { Update(table, sentRows, name, call) };
            if (method.Name.StartsWith("delete")) return new object[] { Delete(table, (long[])args[0], name, call) };
            // getTemp 1 asks for changes not yet in effect: the stand-in applies every change at once and keeps none
            bool temp = args.Length > 1 && (int)args[1] == 1;
            long[] ids = (long[])args[0] ?? new long[0];
            call.Items = ids.Length;
            if (name == table.IdName + "s")
            {
                List<object> rows = new List<object>();
                for (int i = 0; i < ids.Length; i++)
                {
                    object row = table.Find(ids[i]);
                    if (row == null) call.Fail(table.NotFoundCode, name + "[" + i + "]", ids[i]);
                    else if (!temp) rows.Add(row);
                }
                return new object[] { Typed(table.Type, rows) };
            }
            // by parent: one group per asked parent id, in the order asked; an unknown parent gives an empty group and a failure
            Type groupType = method.ReturnType.GetElementType();
            FieldInfo[] fields = groupType.GetFields();
            Array groups = Array.CreateInstance(groupType, ids.Length);
            for (int i = 0; i < ids.Length; i++)
            {
                if (table.Parent.Find(ids[i]) == null) call.Fail(table.Parent.NotFoundCode, name + "[" + i + "]", ids[i]);
                List<object> children = temp ? new List<object>() : table.Children(ids[i]).ToList();
                object group = Activator.CreateInstance(groupType);
                fields[0].SetValue(group, ids[i]);
                fields[1].SetValue(group, fields[1].FieldType == typeof(long[]) ? children.Select(table.Id).ToArray() : (object)Typed(table.Type, children));
                groups.SetValue(group, i);
            }
            return new object[] { groups };
        }

        private static Array Typed(Type type, IEnumerable<object> rows)
        {
            List<object> list = rows.ToList();
            Array typed = Array.CreateInstance(type, list.Count);
            for (int i = 0; i < list.Count; i++) typed.SetValue(list[i], i);
            return typed;
        }

        // Answers stay aligned with what was sent: a refused item comes back as it was sent.
        private Array Add(Table table, Array sent, string name, Call call)
        {
            call.Items = sent.Length;
            for (int i = 0; i < sent.Length; i++)
            {
                object row = sent.GetValue(i);
                if (table.Parent != null && table.Parent.Find(table.ParentId(row)) == null)
                    call.Fail(table.Parent.NotFoundCode, name + "[" + i + "]", table.ParentId(row));
                else
                    table.Add(row, store.NextId());
            }
            return sent;
        }

        private Array Update(Table table, Array sent, string name, Call call)
        {
            call.Items = sent.Length;
            Array rows = Array.CreateInstance(table.Type, sent.Length);
            for (int i = 0; i < sent.Length; i++)
            {
                object row = table.Find(table.Id(sent.GetValue(i)));
                if (row == null)
                {
                    call.Fail(table.NotFoundCode, name + "[" + i + "]", table.Id(sent.GetValue(i)));
                    row = sent.GetValue(i);
                }
                else
                    table.Merge(row, sent.GetValue(i));
                rows.SetValue(row, i);
            }
            return rows;
        }

        // The ids removed, joined with ","; everything under a removed plan or group goes with it.
        private string Delete(Table table, long[] ids, string name, Call call)
        {
            ids = ids ?? new long[0];
            call.Items = ids.Length;
            for (int i = 0; i < ids.Length; i++)
                if (table.Find(ids[i]) == null) call.Fail(table.NotFoundCode, name + "[" + i + "]", ids[i]);
            return string.Join(",", table.Delete(ids, store.Levels));
        }
    }
}
