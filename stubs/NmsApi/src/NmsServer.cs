// Stand-in for the Baidu NMS (display network, 网盟) API v2 (api.baidu.com/nms/v2): SOAP 1.1 over HTTP
// on 127.0.0.1. A request is routed by its SOAPAction (".../nms/v2/<Service>/<operation>") to the
// operation of 015's NMS client proxies (NMSAPIV2.*) that sends it; its body and the reply are read
// and written with that proxy method's own XML mapping. Calls are checked against the account's
// user name, password and token and answered from the NmsStore, which keeps what adds, updates,
// deletes and group settings send. Operations no proxy sends get a SOAP fault.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using NMSAPIV2.AccountService;
using NMSAPIV2.AdService;
using NMSAPIV2.CampaignService;
using NMSAPIV2.GroupService;
using NMSAPIV2.PlanService;
using Failure = NMSAPIV2.AccountService.Failure;
using ResHeader = NMSAPIV2.AccountService.ResHeader;
using StandIns;

namespace NmsApi
{
    /// <summary>
    /// Each request resolves to a cached operation whose serializers are built by reflection from
    /// the in and by-ref parameters of the proxy method carrying its SOAPAction. Dispatch runs
    /// under a lock on the store, so calls are handled one at a time. The AuthHeader is checked
    /// before the operation is routed to table helpers, which record a failure, with its position,
    /// for each missing id or parent. Status is 0 without failures, 1 when failures are fewer than
    /// the call's items, and 2 otherwise: two ad ids with one unknown give 1, and a wrong password
    /// gives 2. Every call lowers the remaining quota by one.
    /// </summary>
    public class NmsServer : LocalHttpServer
    {
        private const string EnvelopeNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XmlSerializer resHeader = new XmlSerializer(typeof(ResHeader), new XmlRootAttribute("ResHeader") { Namespace = NmsStore.Ns });
        private static readonly Dictionary<string, Operation> operations = new Dictionary<string, Operation>();
        private readonly NmsStore store;

        /// <summary>One proxy operation: its name ("Service/operation") and the XML mappings of its request and reply.</summary>
        private class Operation
        {
            public string Name;
            public XmlSerializer Request, Response;
            public Type[] Outputs;
        }

        public NmsServer(int port, NmsStore store)
            : base(port)
        {
            this.store = store;
        }

        protected override void Handle(HttpListenerContext context)
        {
            int code = 200;
            string reply;
            try
            {
                Operation op = Find((context.Request.Headers["SOAPAction"] ?? "").Trim('"'));
                XElement envelope = XDocument.Load(context.Request.InputStream).Root;
                XElement auth = Child(Child(envelope, "Header"), "AuthHeader");
                object[] args = (object[])op.Request.Deserialize(Child(envelope, "Body").Elements().First().CreateReader());
                lock (store)
                {
                    reply = Dispatch(op, auth, args);
                }
            }
            catch (Exception ex)
            {
                code = 500;
                reply = new XElement(XName.Get("Envelope", EnvelopeNs), new XAttribute(XNamespace.Xmlns + "soap", EnvelopeNs),
                    new XElement(XName.Get("Body", EnvelopeNs), new XElement(XName.Get("Fault", EnvelopeNs),
                        new XElement("faultcode", "soap:Server"), new XElement("faultstring", ex.Message)))).ToString();
            }
            byte[] body = Encoding.UTF8.GetBytes(reply);
            context.Response.StatusCode = code;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private static XElement Child(XElement parent, string name)
        {
            return parent == null ? null : parent.Elements().FirstOrDefault(e => e.Name.LocalName == name);
        }

        /// <summary>The proxy operation whose SoapDocumentMethod action is action (mappings made once, on first use).</summary>
        private static Operation Find(string action)
        {
            lock (operations)
            {
                Operation op;
                if (operations.TryGetValue(action, out op)) return op;
                foreach (MethodInfo m in typeof(AccountServiceClient).Assembly.GetTypes()
                    .Where(t => t.Namespace != null && t.Namespace.StartsWith("NMSAPIV2.") && typeof(SoapHttpClientProtocol).IsAssignableFrom(t))
                    .SelectMany(t => t.GetMethods()))
                {
                    SoapDocumentMethodAttribute a = (SoapDocumentMethodAttribute)Attribute.GetCustomAttribute(m, typeof(SoapDocumentMethodAttribute));
                    if (a == null || a.Action != action) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    string[] parts = action.Split('/');
                    op = new Operation
                    {
                        Name = parts[parts.Length - 2] + "/" + parts[parts.Length - 1],
                        Request = Mapping(a.RequestElementName, a.RequestNamespace, ps.Where(p => !p.IsOut)),
                        Response = Mapping(a.ResponseElementName, a.ResponseNamespace, ps.Where(p => p.ParameterType.IsByRef)),
                        Outputs = ps.Where(p => p.ParameterType.IsByRef).Select(p => p.ParameterType.GetElementType()).ToArray()
                    };
                    return operations[action] = op;
                }
                throw new NotSupportedException("No NMS operation has the SOAPAction " + action);
            }
        }

        private static XmlSerializer Mapping(string element, string ns, IEnumerable<ParameterInfo> parameters)
        {
            XmlReflectionMember[] members = parameters.Select(p => new XmlReflectionMember
            {
                MemberName = p.Name,
                MemberType = p.ParameterType.IsByRef ? p.ParameterType.GetElementType() : p.ParameterType,
                XmlAttributes = new XmlAttributes(p)
            }).ToArray();
            return XmlSerializer.FromMappings(new XmlMapping[] { new XmlReflectionImporter().ImportMembersMapping(element, ns, members, true) })[0];
        }

        /// <summary>What one call gathers: its failures and how many items it was about.</summary>
        private class Call
        {
            public readonly List<Failure> Failures = new List<Failure>();
            public int Items = 1;

            public void Fail(int code, string position, object content)
            {
                Failures.Add(new Failure { code = code, position = position, message = "failure " + code, content = Convert.ToString(content) });
            }
        }

        private string Dispatch(Operation op, XElement auth, object[] args)
        {
            Call call = new Call();
            object[] outputs = new object[op.Outputs.Length];
            if (Authenticate(auth, call))
                outputs = Run(op.Name, args, call);
            // object lists become arrays of the proxy's types
            for (int i = 0; i < outputs.Length; i++)
            {
                object[] items = outputs[i] as object[];
                if (items == null || op.Outputs[i] == typeof(object[])) continue;
                Array typed = Array.CreateInstance(op.Outputs[i].GetElementType(), items.Length);
                Array.Copy(items, typed, items.Length);
                outputs[i] = typed;
            }

            store.RemainingQuota--;
            int status = call.Failures.Count == 0 ? 0 : call.Failures.Count < call.Items ? 1 : 2;
            ResHeader header = new ResHeader
            {
                status = status,
                desc = status == 0 ? "success" : "failure",
                failures = call.Failures.ToArray(),
                oprs = call.Items,
                quota = 1,
                rquota = store.RemainingQuota
            };
            StringBuilder text = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("soap", "Envelope", EnvelopeNs);
                w.WriteStartElement("Header", EnvelopeNs);
                resHeader.Serialize(w, header);
                w.WriteEndElement();
                w.WriteStartElement("Body", EnvelopeNs);
                op.Response.Serialize(w, outputs);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            return text.ToString();
        }

        private bool Authenticate(XElement auth, Call call)
        {
            Func<string, string> read = name => (string)Child(auth, name);
            if (read("username") != store.UserName) call.Fail(8102, "username", read("username"));
            else if (read("password") != store.Password) call.Fail(8202, "password", null);
            else if (read("token") != store.Token) call.Fail(8408, "token", read("token"));
            return call.Failures.Count == 0;
        }

        /// <summary>Runs one operation on its request values; gives its reply values (an object list where the proxy has an array).</summary>
        private object[] Run(string operation, object[] a, Call call)
        {
            string service = operation.Substring(0, operation.IndexOf('/'));
            string name = operation.Substring(service.Length + 1);
            if (service == "GroupConfigService")
                return new object[] { name.StartsWith("get") ? (object)GetSetting(name.Substring(3), (long[])a[0], call) : SetSetting(name.Substring(3), a[0], call) };
            switch (operation)
            {
                case "AccountService/getAccountInfo":
                    return new object[] { store.Account };

                case "CampaignService/getCampaign":
                    return new object[] { store.Campaigns.Rows.ToArray() };
                case "CampaignService/getCampaignByCampaignId":
                    return new object[] { ById(store.Campaigns, (long[])a[0], "campaignIds", call) };
                case "CampaignService/getCampaignId":
                    return new object[] { store.Campaigns.Rows.Select(store.Campaigns.Id).ToArray() };
                case "CampaignService/addCampaign":
                case "PlanService/addPlan":
                case "GroupService/addGroup":
                case "AdService/addAd":
                    return new object[] { Add(TableOf(service), (Array)a[0], call) };
                case "CampaignService/updateCampaign":
                case "PlanService/updatePlan":
                case "GroupService/updateGroup":
                case "AdService/updateAd":
                    return new object[] { Update(TableOf(service), (Array)a[0], call) };

                case "PlanService/getPlan":
                    return new object[] { Plans((string[])a[0], (long[])a[1], (long[])a[2], (long[])a[3], (NMSAPIV2.PlanService.Status[])a[4], (string[])a[5]) };

                case "GroupService/getGroupByGroupId":
                    return new object[] { ById(store.Groups, (long[])a[0], "groupIds", call) };
                case "GroupService/getGroupByCampaignId":
                    return new object[] { Children(store.Groups, (long)a[0], "campaignId", call) };
                case "GroupService/getGroupIdByCampaignId":
                    return new object[] { Children(store.Groups, (long)a[0], "campaignId", call).Select(store.Groups.Id).ToArray() };

                case "AdService/getAdByAdId":
                    return new object[] { ById(store.Ads, (long[])a[0], "adIds", call) };
                case "AdService/getAdByGroupId":
                    return new object[] { Children(store.Ads, (long)a[0], "groupId", call) };
                case "AdService/getAdIdByGroupId":
                    return new object[] { Children(store.Ads, (long)a[0], "groupId", call).Select(store.Ads.Id).ToArray() };
                case "AdService/deleteAd":
                    object[] gone = ById(store.Ads, (long[])a[0], "adIds", call);
                    return new object[] { store.Ads.Rows.RemoveAll(gone.Contains).ToString() };
                case "AdService/copyAd":
                    return new object[] { CopyAds((long[])a[0], (long[])a[1], call) };
                case "AdService/replaceAd":
                    return new object[] { ReplaceAds((long[])a[0], (long)a[1], call) };
                case "AdService/setAdStatus":
                    StatusType[] statuses = (StatusType[])a[0] ?? new StatusType[0];
                    object[] ads = ById(store.Ads, statuses.Select(s => s.adId).ToArray(), "statusTypes", call);
                    foreach (AdType ad in ads) ad.status = statuses.First(s => s.adId == ad.adId).status;
                    return new object[] { ads.Length.ToString() };

                case "CodeService/getAllCategory":
                    return new object[] { store.Categories };
                case "CodeService/getAllRegion":
                    return new object[] { store.Regions };

                default:
                    throw new NotSupportedException("The stand-in does not answer " + operation);
            }
        }

        private Table TableOf(string service)
        {
            return service == "CampaignService" ? store.Campaigns : service == "PlanService" ? store.Plans : service == "GroupService" ? store.Groups : store.Ads;
        }

        private static bool Empty(Array filter)
        {
            return filter == null || filter.Length == 0;
        }

        // The plans that pass every filter given (names, ids, plans of the groups, plans of the ads,
        // statuses); with a field list only those fields (and the id) are filled.
        private object[] Plans(string[] names, long[] planIds, long[] groupIds, long[] adIds, NMSAPIV2.PlanService.Status[] status, string[] fields)
        {
            Func<long, long> planOfGroup = id => { object g = store.Groups.Find(id); return g == null ? 0 : store.Groups.ParentId(g); };
            Func<long, long> planOfAd = id => { object ad = store.Ads.Find(id); return ad == null ? 0 : planOfGroup(store.Ads.ParentId(ad)); };
            return store.Plans.Rows.Cast<Plan>().Where(p =>
                    (Empty(names) || names.Contains(p.planName))
                    && (Empty(planIds) || planIds.Contains(p.planId))
                    && (Empty(groupIds) || groupIds.Select(planOfGroup).Contains(p.planId))
                    && (Empty(adIds) || adIds.Select(planOfAd).Contains(p.planId))
                    && (Empty(status) || status.Contains(p.status)))
                .Select(p =>
                {
                    if (Empty(fields)) return p;
                    Plan some = new Plan { planId = p.planId };
                    foreach (string field in fields) typeof(Plan).GetField(field).SetValue(some, typeof(Plan).GetField(field).GetValue(p));
                    return (object)some;
                }).ToArray();
        }

        private object[] ById(Table table, long[] ids, string name, Call call)
        {
            ids = ids ?? new long[0];
            call.Items = ids.Length;
            List<object> rows = new List<object>();
            for (int i = 0; i < ids.Length; i++)
            {
                object row = table.Find(ids[i]);
                if (row == null) call.Fail(table.NotFoundCode, name + "[" + i + "]", ids[i]);
                else rows.Add(row);
            }
            return rows.ToArray();
        }

        private object[] Children(Table table, long parentId, string name, Call call)
        {
            if (table.Parent.Find(parentId) == null) call.Fail(table.Parent.NotFoundCode, name, parentId);
            return table.Children(parentId);
        }

        // Answers stay aligned with what was sent: a refused item comes back as sent, without an id.
        private object[] Add(Table table, Array sent, Call call)
        {
            object[] rows = sent == null ? new object[0] : sent.Cast<object>().ToArray();
            call.Items = rows.Length;
            for (int i = 0; i < rows.Length; i++)
            {
                if (table.Parent != null && table.Parent.Find(table.ParentId(rows[i])) == null)
                {
                    call.Fail(table.Parent.NotFoundCode, table.Type.Name + "[" + i + "]", table.ParentId(rows[i]));
                    continue;
                }
                table.Add(rows[i], store.NextId());
                Pair(rows[i]);
            }
            return rows;
        }

        private object[] Update(Table table, Array sent, Call call)
        {
            object[] rows = sent == null ? new object[0] : sent.Cast<object>().ToArray();
            call.Items = rows.Length;
            for (int i = 0; i < rows.Length; i++)
            {
                object row = table.Find(table.Id(rows[i]));
                if (row == null)
                {
                    call.Fail(table.NotFoundCode, table.Type.Name + "[" + i + "]", table.Id(rows[i]));
                    continue;
                }
                table.Merge(row, rows[i]);
                Pair(row);
                rows[i] = row;
            }
            return rows;
        }

        private void Pair(object row)
        {
            if (row is Plan) store.Pair((Plan)row);
            if (row is CampaignType) store.Pair((CampaignType)row);
        }

        // Each ad is copied into each group as a new ad; the answer lists the new ads' ids.
        private string CopyAds(long[] groupIds, long[] adIds, Call call)
        {
            object[] groups = ById(store.Groups, groupIds, "groupIds", call);
            object[] ads = ById(store.Ads, adIds, "adIds", call);
            call.Items = groupIds.Length + adIds.Length;
            List<long> copies = new List<long>();
            foreach (GroupType g in groups)
                foreach (AdType ad in ads)
                {
                    AdType copy = Clone(ad);
                    copy.groupId = g.groupId;
                    store.Ads.Add(copy, store.NextId());
                    copies.Add(copy.adId);
                }
            return string.Join(",", copies);
        }

        private static AdType Clone(AdType ad)
        {
            return (AdType)typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ad, null);
        }

        // Each of the ads takes the content (texts, links, image, size, type) of the ad adId; it keeps its id, group and status.
        private string ReplaceAds(long[] adIds, long adId, Call call)
        {
            object[] ads = ById(store.Ads, adIds, "adIds", call);
            AdType source = (AdType)store.Ads.Find(adId);
            if (source == null)
            {
                call.Fail(store.Ads.NotFoundCode, "adId", adId);
                return "0";
            }
            foreach (AdType ad in ads)
            {
                AdType content = Clone(source);
                content.adId = ad.adId;
                content.groupId = ad.groupId;
                content.status = ad.status;
                store.Ads.Rows[store.Ads.Rows.IndexOf(ad)] = content;
            }
            return ads.Length.ToString();
        }

        // A group setting (ExcludeIp, RegionConfig, ...) is kept as sent, one per group.
        private string SetSetting(string setting, object sent, Call call)
        {
            if (sent == null)
            {
                call.Fail(9014, setting, null);
                return "0";
            }
            long groupId = (long)sent.GetType().GetField("groupId").GetValue(sent);
            if (store.Groups.Find(groupId) == null)
            {
                call.Fail(store.Groups.NotFoundCode, "groupId", groupId);
                return "0";
            }
            if (!store.GroupSettings.ContainsKey(setting)) store.GroupSettings[setting] = new Dictionary<long, object>();
            store.GroupSettings[setting][groupId] = sent;
            return "1";
        }

        // The settings kept for the asked groups; a group with none set is left out.
        private object[] GetSetting(string setting, long[] groupIds, Call call)
        {
            ById(store.Groups, groupIds, "groupIds", call);
            Dictionary<long, object> kept;
            if (!store.GroupSettings.TryGetValue(setting, out kept)) return new object[0];
            return (groupIds ?? new long[0]).Where(kept.ContainsKey).Select(id => Filled(kept[id])).ToArray();
        }

        // Parts of a setting never sent are answered empty (lists and parts, not texts), as the services read them unchecked.
        private static object Filled(object setting)
        {
            foreach (FieldInfo f in setting.GetType().GetFields())
                if (f.GetValue(setting) == null && f.FieldType != typeof(string))
                    f.SetValue(setting, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Filled(Activator.CreateInstance(f.FieldType)));
            return setting;
        }
    }
}
