// Stand-in for the Baidu SEM API (api.baidu.com/sem/sms/v3, and the v2 KRService): SOAP 1.1 over HTTP on 127.0.0.1.
// Requests are routed by their SOAPAction (".../<Service>/<operation>"), checked against the
// account's user name, password and token, and answered from the AccountStore, which keeps what
// the adds, updates and deletes send. The bulk job writes the account files and this server
// hands them out over GET /bulk/<fileId>/<file>. Keyword research answers a seed word with the
// account's keywords that contain it.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using com.baidu.api.sem.pro.v3.accountV3;
using com.baidu.api.sem.pro.v3.adgroupV3;
using com.baidu.api.sem.pro.v3.campaignV3;
using com.baidu.api.sem.pro.v3.creativeV3;
using com.baidu.api.sem.pro.v3.keywordV3;
using com.baidu.api.sem.pro.v2.krV2;
using Failure = com.baidu.api.sem.pro.v3.campaignV3.Failure;
using ResHeader = com.baidu.api.sem.pro.v3.campaignV3.ResHeader;
using StandIns;

namespace BaiduApi
{
    public class ApiServer : LocalHttpServer
    {
        private readonly AccountStore store;
        private readonly string bulkFolder;
        private readonly Dictionary<string, Dictionary<string, string>> bulkJobs = new Dictionary<string, Dictionary<string, string>>();

        public ApiServer(int port, AccountStore store)
            : base(port)
        {
            this.store = store;
            bulkFolder = Path.Combine(Path.GetTempPath(), "BaiduApi-" + port);
        }

        protected override void Handle(HttpListenerContext context)
        {
            try
            {
                if (context.Request.HttpMethod == "GET")
                {
                    ServeFile(context);
                    return;
                }
                string[] action = (context.Request.Headers["SOAPAction"] ?? "").Trim('"').Split('/');
                XElement envelope = XDocument.Load(context.Request.InputStream).Root;
                XElement auth = envelope.Elements().Where(e => e.Name.LocalName == "Header").Elements()
                    .FirstOrDefault(e => e.Name.LocalName == "AuthHeader");
                XElement wrapper = envelope.Elements().First(e => e.Name.LocalName == "Body").Elements().First();
                string reply;
                lock (store)
                {
                    reply = Dispatch(action[action.Length - 2], action[action.Length - 1], auth, wrapper, context.Request.Url.Authority);
                }
                Send(context, 200, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(reply));
            }
            catch (Exception ex)
            {
                Send(context, 500, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(Soap.Fault(ex.Message)));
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

        private void ServeFile(HttpListenerContext context)
        {
            string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
            Dictionary<string, string> files;
            lock (store)
            {
                if (path.Length != 3 || path[0] != "bulk" || !bulkJobs.TryGetValue(path[1], out files) || !files.ContainsValue(path[2]))
                {
                    Send(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
                    return;
                }
            }
            Send(context, 200, "application/x-gzip", File.ReadAllBytes(Path.Combine(bulkFolder, path[1], path[2])));
        }

        /// <summary>What one call gathers: its failures and its outputs.</summary>
        private class Call
        {
            public readonly List<Failure> Failures = new List<Failure>();
            public readonly List<KeyValuePair<string, object>> Outputs = new List<KeyValuePair<string, object>>();
            public int Items = 1;

            public void Fail(int code, string position, object content)
            {
                Failures.Add(new Failure { code = code, position = position, message = "failure " + code, content = Convert.ToString(content) });
            }

            public void Out(string name, object value)
            {
                Outputs.Add(new KeyValuePair<string, object>(name, value));
            }
        }

        private string Dispatch(string service, string operation, XElement auth, XElement w, string authority)
        {
            Call call = new Call();
            if (Authenticate(auth, call))
                Run(service + "/" + operation, w, authority, call);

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
            return Soap.Reply(operation, header, call.Outputs, w.Name.NamespaceName);
        }

        private bool Authenticate(XElement auth, Call call)
        {
            Func<string, string> read = name => auth == null ? null
                : auth.Elements().Where(e => e.Name.LocalName == name).Select(e => e.Value).FirstOrDefault();
            if (read("username") != store.UserName) call.Fail(8102, "username", read("username"));
            else if (read("password") != store.Password) call.Fail(8202, "password", null);
            else if (read("token") != store.Token) call.Fail(8408, "token", read("token"));
            return call.Failures.Count == 0;
        }

        private void Run(string operation, XElement w, string authority, Call call)
        {
            switch (operation)
            {
                case "AccountService/getAccountInfo":
                    call.Out("accountInfoType", store.Account);
                    break;
                case "AccountService/updateAccountInfo":
                    Table.Copy(store.Account, Soap.One<AccountInfoType>(w, "accountInfoType"));
                    call.Out("accountInfoType", store.Account);
                    break;

                case "CampaignService/getAllCampaign":
                    call.Out("campaignTypes", store.Campaigns.Rows.ToArray());
                    break;
                case "CampaignService/getCampaignByCampaignId":
                    call.Out("campaignTypes", ById(store.Campaigns, w, "campaignIds", call));
                    break;
                case "CampaignService/addCampaign":
                    call.Out("campaignTypes", Add(store.Campaigns, Soap.Many<CampaignType>(w, "campaignTypes"), "campaignTypes", call));
                    break;
                case "CampaignService/updateCampaign":
                    call.Out("campaignTypes", Update(store.Campaigns, Soap.Many<CampaignType>(w, "campaignTypes"), "campaignTypes", call));
                    break;
                case "CampaignService/deleteCampaign":
                    call.Out("result", Delete(store.Campaigns, w, "campaignIds", call));
                    break;

                case "AdgroupService/getAdgroupByAdgroupId":
                    call.Out("adgroupTypes", ById(store.Adgroups, w, "adgroupIds", call));
                    break;
                case "AdgroupService/getAdgroupByCampaignId":
                    call.Out("campaignAdgroups", ByParent(store.Adgroups, w, "campaignIds", call,
                        (id, rows) => new CampaignAdgroup { campaignId = id, adgroupTypes = rows.Cast<AdgroupType>().ToArray() }));
                    break;
                case "AdgroupService/getAdgroupIdByCampaignId":
                    call.Out("campaignAdgroupIds", ByParent(store.Adgroups, w, "campaignIds", call,
                        (id, rows) => new CampaignAdgroupId { campaignId = id, adgroupIds = rows.Select(store.Adgroups.Id).ToArray() }));
                    break;
                case "AdgroupService/addAdgroup":
                    call.Out("adgroupTypes", Add(store.Adgroups, Soap.Many<AdgroupType>(w, "adgroupTypes"), "adgroupTypes", call));
                    break;
                case "AdgroupService/updateAdgroup":
                    call.Out("adgroupTypes", Update(store.Adgroups, Soap.Many<AdgroupType>(w, "adgroupTypes"), "adgroupTypes", call));
                    break;
                case "AdgroupService/deleteAdgroup":
                    call.Out("response", Delete(store.Adgroups, w, "adgroupIds", call).ToString());
                    break;

                case "KeywordService/getKeywordByKeywordId":
                    call.Out("keywordTypes", ById(store.Keywords, w, "keywordIds", call));
                    break;
                case "KeywordService/getKeywordByAdgroupId":
                    call.Out("groupKeywords", ByParent(store.Keywords, w, "adgroupIds", call,
                        (id, rows) => new GroupKeyword { adgroupId = id, keywordTypes = rows.Cast<KeywordType>().ToArray() }));
                    break;
                case "KeywordService/getKeywordIdByAdgroupId":
                    call.Out("groupKeywordIds", ByParent(store.Keywords, w, "adgroupIds", call,
                        (id, rows) => new GroupKeywordId { adgroupId = id, keywordIds = rows.Select(store.Keywords.Id).ToArray() }));
                    break;
                case "KeywordService/getKeywordQuality":
                    HashSet<long> qualityOf = new HashSet<long>(KeywordsOf(w).Select(k => k.keywordId));
                    call.Out("qualities", store.Qualities.Where(q => qualityOf.Contains(q.id)).ToArray());
                    break;
                case "KeywordService/getKeywordStatusZip":
                    call.Out("statusZip", StatusZip(KeywordsOf(w)));
                    break;
                case "KeywordService/addKeyword":
                    call.Out("keywordTypes", Add(store.Keywords, Soap.Many<KeywordType>(w, "keywordTypes"), "keywordTypes", call));
                    break;
                case "KeywordService/updateKeyword":
                    call.Out("keywordTypes", Update(store.Keywords, Soap.Many<KeywordType>(w, "keywordTypes"), "keywordTypes", call));
                    break;
                case "KeywordService/deleteKeyword":
                    call.Out("result", Delete(store.Keywords, w, "keywordIds", call));
                    break;

                case "CreativeService/getCreativeByCreativeId":
                    call.Out("creativeTypes", ById(store.Creatives, w, "creativeIds", call));
                    break;
                case "CreativeService/getCreativeByAdgroupId":
                    call.Out("groupCreatives", ByParent(store.Creatives, w, "adgroupIds", call,
                        (id, rows) => new GroupCreative { adgroupId = id, creativeTypes = rows.Cast<CreativeType>().ToArray() }));
                    break;
                case "CreativeService/addCreative":
                    call.Out("creativeTypes", Add(store.Creatives, Soap.Many<CreativeType>(w, "creativeTypes"), "creativeTypes", call));
                    break;
                case "CreativeService/updateCreative":
                    call.Out("creativeTypes", Update(store.Creatives, Soap.Many<CreativeType>(w, "creativeTypes"), "creativeTypes", call));
                    break;
                case "CreativeService/deleteCreative":
                    call.Out("result", Delete(store.Creatives, w, "creativeIds", call));
                    break;

                case "BulkJobService/getAllObjects":
                    string fileId = Guid.NewGuid().ToString("N");
                    bulkJobs[fileId] = store.WriteBulkFiles(Path.Combine(bulkFolder, fileId),
                        Soap.Many<long>(w, "campaignIds"), Soap.One<bool>(w, "includeQuality"));
                    call.Out("fileId", fileId);
                    break;
                case "BulkJobService/getFileState":
                    // The bulk files are already written when getAllObjects returns, so this stub
                    // reports any known job as generated (3) on the first poll. The Baidu service
                    // builds these files in the background and can report earlier states while a
                    // job is still being prepared.
                    if (BulkJob(w, call) != null) call.Out("isGenerated", 3);
                    break;
                case "BulkJobService/getFilePath":
                    Dictionary<string, string> files = BulkJob(w, call);
                    if (files == null) break;
                    foreach (string kind in new[] { "account", "campaign", "adgroup", "keyword", "creative" })
                        call.Out(kind + "FilePath", "http://" + authority + "/bulk/" + Soap.One<string>(w, "fileId") + "/" + files[kind]);
                    break;

                case "KRService/getKRbySeedWord":
                    call.Out("krResult", RelatedWords(Soap.One<string>(w, "seedWord"), Soap.One<SeedFilter>(w, "seedFilter")));
                    break;

                default:
                    throw new NotSupportedException("The stand-in does not answer " + operation);
            }
        }

        // The account's keywords that contain the seed, once each, grouped by their ad group, at most
        // maxNum of them. The stand-in keeps no search volumes or competition: those stay 0.
        private KRResult[] RelatedWords(string seed, SeedFilter filter)
        {
            IEnumerable<KRResult> words = store.Keywords.Rows.Cast<KeywordType>()
                .Where(k => !string.IsNullOrEmpty(seed) && k.keyword != null && k.keyword.IndexOf(seed, StringComparison.OrdinalIgnoreCase) >= 0)
                .GroupBy(k => k.keyword)
                .Select(g => new KRResult { word = g.Key, group = ((AdgroupType)store.Adgroups.Find(g.First().adgroupId)).adgroupName });
            return (filter != null && filter.maxNum > 0 ? words.Take(filter.maxNum) : words).ToArray();
        }

        private Dictionary<string, string> BulkJob(XElement w, Call call)
        {
            Dictionary<string, string> files;
            string fileId = Soap.One<string>(w, "fileId");
            if (fileId == null || !bulkJobs.TryGetValue(fileId, out files))
            {
                call.Fail(901163, "fileId", fileId);
                return null;
            }
            return files;
        }

        private object[] ById(Table table, XElement w, string name, Call call)
        {
            long[] ids = Soap.Many<long>(w, name);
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

        // One group per asked parent id, in the order asked; an unknown parent gives an empty group and a failure.
        private object[] ByParent(Table table, XElement w, string name, Call call, Func<long, List<object>, object> group)
        {
            long[] ids = Soap.Many<long>(w, name);
            call.Items = ids.Length;
            for (int i = 0; i < ids.Length; i++)
                if (table.Parent.Find(ids[i]) == null) call.Fail(table.Parent.NotFoundCode, name + "[" + i + "]", ids[i]);
            return ids.Select(id => group(id, table.Children(id).ToList())).ToArray();
        }

        // Answers stay aligned with what was sent: a refused item comes back as an empty object.
        private object[] Add(Table table, object[] sent, string name, Call call)
        {
            call.Items = sent.Length;
            for (int i = 0; i < sent.Length; i++)
            {
                if (table.Parent != null && table.Parent.Find(table.ParentId(sent[i])) == null)
                {
                    call.Fail(table.Parent.NotFoundCode, name + "[" + i + "]", table.ParentId(sent[i]));
                    sent[i] = Activator.CreateInstance(table.Type);
                    continue;
                }
                table.Add(sent[i], store.NextId());
            }
            return sent;
        }

        private object[] Update(Table table, object[] sent, string name, Call call)
        {
            call.Items = sent.Length;
            object[] rows = new object[sent.Length];
            for (int i = 0; i < sent.Length; i++)
            {
                rows[i] = table.Find(table.Id(sent[i]));
                if (rows[i] == null)
                {
                    call.Fail(table.NotFoundCode, name + "[" + i + "]", table.Id(sent[i]));
                    rows[i] = Activator.CreateInstance(table.Type);
                    continue;
                }
                table.Merge(rows[i], sent[i]);
            }
            return rows;
        }

        private int Delete(Table table, XElement w, string name, Call call)
        {
            long[] ids = Soap.Many<long>(w, name);
            call.Items = ids.Length;
            for (int i = 0; i < ids.Length; i++)
                if (table.Find(ids[i]) == null) call.Fail(table.NotFoundCode, name + "[" + i + "]", ids[i]);
            return table.Delete(ids, store.Levels);
        }

        // type 0: keyword ids, 1: campaign ids, 2: ad group ids.
        private List<KeywordType> KeywordsOf(XElement w)
        {
            HashSet<long> ids = new HashSet<long>(Soap.Many<long>(w, "ids"));
            int type = Soap.One<int>(w, "type");
            return store.Keywords.Rows.Cast<KeywordType>().Where(k =>
                type == 0 ? ids.Contains(k.keywordId)
                : type == 2 ? ids.Contains(k.adgroupId)
                : ids.Contains(store.Adgroups.ParentId(store.Adgroups.Find(k.adgroupId)))).ToList();
        }

        // The status list as the client unpacks it: a gzip of a BinaryFormatter StatusType[].
        private byte[] StatusZip(List<KeywordType> keywords)
        {
            StatusType[] statuses = keywords.Select(k => new StatusType
            {
                id = k.keywordId,
                adgroupId = k.adgroupId,
                campaignId = store.Adgroups.ParentId(store.Adgroups.Find(k.adgroupId)),
                status = k.status
            }).ToArray();
            using (MemoryStream zipped = new MemoryStream())
            {
                using (GZipStream gzip = new GZipStream(zipped, CompressionMode.Compress))
                    new BinaryFormatter().Serialize(gzip, statuses);
                return zipped.ToArray();
            }
        }
    }
}
