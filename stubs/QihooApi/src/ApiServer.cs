// Stand-in for the Qihoo 360 search ad API (api.e.360.cn/1.0 and its account/clientLogin), over
// HTTP on 127.0.0.1; a call is named by the last two segments of its path (resource/method).
// System parameters (accessToken, ...) come in request headers, business parameters in the query
// (GET) or a form body (POST); the result code and the quota go back in the resultCode, quotaCost
// and quotaRemain headers (10000 = success), the body is XML named <resource>_<method>_response,
// or JSON for the keyword and creative info lists.
// clientLogin checks the user name and password against the account file: passwd is the MD5 hex of
// the password (the client's AES step falls back to it, its secret being a placeholder) and hands out
// an access token that every other call must bring. Everything else is answered from the
// AccountStore, which keeps what is sent. The all-objects job writes the account's CSV at once and
// this server hands it out over GET /file/<fileId>.csv.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using StandIns;

namespace QihooApi
{
    public class ApiServer : LocalHttpServer
    {
        private readonly AccountStore store;
        private readonly HashSet<string> accessTokens = new HashSet<string>();
        private readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

        public ApiServer(int port, AccountStore store)
            : base(port)
        {
            this.store = store;
        }

        /// <summary>What one call answers: its result code, the quota it cost and its body.</summary>
        private class Reply
        {
            public int Code = 10000;
            public int Cost = 1;
            public string Body;
            public string Type = "text/xml; charset=utf-8";
        }

        protected override void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath.Trim('/');
            byte[] file = null;
            if (path.StartsWith("file/"))
            {
                lock (store) files.TryGetValue(Path.GetFileNameWithoutExtension(path), out file);
                Send(context, file == null ? 404 : 200, "text/csv; charset=gb2312", file ?? new byte[0], null);
                return;
            }
            NameValueCollection p = HttpUtility.ParseQueryString(request.Url.Query, Encoding.UTF8);
            if (request.HttpMethod == "POST")
                using (StreamReader body = new StreamReader(request.InputStream, Encoding.UTF8))
                    p.Add(HttpUtility.ParseQueryString(body.ReadToEnd(), Encoding.UTF8));
            string[] segments = path.Split('/');
            string method = segments.Length < 2 ? path : segments[segments.Length - 2] + "/" + segments[segments.Length - 1];
            Reply reply;
            try
            {
                lock (store) reply = Dispatch(method, p, request.Headers["accessToken"], request.Url.Authority);
            }
            catch (Exception ex)
            {
                reply = Fail(method, 90001, ex.Message);
            }
            Send(context, 200, reply.Type, Encoding.UTF8.GetBytes(reply.Body), reply);
        }

        private void Send(HttpListenerContext context, int status, string type, byte[] body, Reply reply)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = type;
            if (reply != null)
            {
                context.Response.Headers["resultCode"] = reply.Code.ToString();
                context.Response.Headers["quotaCost"] = reply.Cost.ToString();
                context.Response.Headers["quotaRemain"] = store.QuotaRemain.ToString();
            }
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private Reply Dispatch(string method, NameValueCollection p, string accessToken, string authority)
        {
            if (method == "account/clientLogin") return Login(method, p);
            if (accessToken == null || !accessTokens.Contains(accessToken)) return Fail(method, 80102, "accessToken");
            if (store.QuotaRemain <= 0) return Fail(method, 90401, "quota");
            store.QuotaRemain--;
            string[] part = method.Split('/');
            string kind = part[0] == "group" || part[0] == "keyword" || part[0] == "creative" ? part[0] : "campaign";
            string parentKind = kind == "group" ? "campaign" : "group";
            Item item;
            switch (method)
            {
                case "account/getInfo":
                    return Ok(method, store.Account.Fields.Select(f => new XElement(f.Key, f.Value)));
                case "account/updateBudget":
                    if (string.IsNullOrEmpty(p["budget"])) return Fail(method, 20201, "budget");
                    store.Account["budget"] = p["budget"];
                    return Ok(method, new XElement("affectedRecords", 1));
                case "account/getCampaignIdList":
                    return Ok(method, IdList("campaignIdList", store.Tables["campaign"]));
                case "account/getAllObjects":
                    string fileId = Guid.NewGuid().ToString("N");
                    files[fileId] = store.AllObjectsFile();
                    return Ok(method, new XElement("fileId", fileId));
                case "account/getFileState":
                    if (!files.ContainsKey(p["fileId"] ?? string.Empty)) return Ok(method, new XElement("isGenerated", "fail"));
                    byte[] file = files[p["fileId"]];
                    return Ok(method, new XElement("isGenerated", "success"),
                        new XElement("filePath", "http://" + authority + "/file/" + p["fileId"] + ".csv"),
                        new XElement("fileMd5", Hex(MD5.Create().ComputeHash(file))));
                case "group/getIdListByCampaignId":
                case "keyword/getIdListByGroupId":
                case "creative/getIdListByGroupId":
                    long parentId = Id(p[kind == "group" ? "campaignId" : "groupId"]);
                    if (store.Find(parentKind, parentId) == null) return Fail(method, NotFound(parentKind), parentKind);
                    return Ok(method, IdList(kind + "IdList", store.Children(kind, parentId)));
                case "campaign/getInfoById":
                case "group/getInfoById":
                    item = store.Find(kind, Id(p["id"]));
                    if (item == null) return Fail(method, NotFound(kind), "id");
                    return Ok(method, new XElement("id", item.Id), kind == "group" ? new XElement("campaignId", item.ParentId) : null,
                        item.Fields.Select(f => new XElement(f.Key, f.Value)));
                case "keyword/getInfoByIdList":
                case "creative/getInfoByIdList":
                    JArray list = new JArray();
                    foreach (long id in JArray.Parse(p["idList"] ?? "[]").Select(t => (long)t))
                    {
                        item = store.Find(kind, id);
                        if (item == null) continue;
                        JObject o = new JObject { { "id", item.Id }, { "groupId", item.ParentId } };
                        foreach (KeyValuePair<string, string> f in item.Fields) o[f.Key == "url" ? "destinationUrl" : f.Key] = f.Value;
                        list.Add(o);
                    }
                    return new Reply { Type = "application/json; charset=utf-8", Body = new JObject { { kind + "List", list } }.ToString() };
                case "campaign/add":
                    if (string.IsNullOrEmpty(p["name"])) return Fail(method, 30201, "name");
                    if (store.Tables["campaign"].Any(c => c["name"] == p["name"])) return Fail(method, 30301, "name");
                    item = store.Add(kind, 0);
                    item["region"] = "[0]";
                    Set(item, p, "name", "budget", "status", "region", "schedule", "startDate", "endDate");
                    return Ok(method, new XElement("id", item.Id));
                case "group/add":
                    if (store.Find("campaign", Id(p["campaignId"])) == null) return Fail(method, 30101, "campaignId");
                    if (string.IsNullOrEmpty(p["name"])) return Fail(method, 40201, "name");
                    if (string.IsNullOrEmpty(p["price"])) return Fail(method, 40202, "price");
                    if (store.Children("group", Id(p["campaignId"])).Any(g => g["name"] == p["name"])) return Fail(method, 40301, "name");
                    item = store.Add(kind, Id(p["campaignId"]));
                    Set(item, p, "name", "price");
                    SetNegativeWords(item, p["negativeWords"]);
                    return Ok(method, new XElement("id", item.Id));
                case "creative/add":
                    if (store.Find("group", Id(p["groupId"])) == null) return Fail(method, 40101, "groupId");
                    foreach (KeyValuePair<string, int> need in new Dictionary<string, int> { { "title", 50202 }, { "description1", 50203 }, { "destinationUrl", 50204 } })
                        if (string.IsNullOrEmpty(p[need.Key])) return Fail(method, need.Value, need.Key);
                    item = store.Add(kind, Id(p["groupId"]));
                    Set(item, p, "title", "description1", "description2", "destinationUrl", "displayUrl");
                    return Ok(method, new XElement("id", item.Id));
                case "keyword/add":
                    return AddKeywords(method, p);
                case "campaign/update":
                case "group/update":
                case "keyword/update":
                case "creative/update":
                    item = store.Find(kind, Id(p["id"]));
                    if (item == null) return Fail(method, NotFound(kind), "id");
                    Set(item, p, "name", "budget", "status", "region", "schedule", "startDate", "endDate", "price", "url", "matchType",
                        "title", "description1", "description2", "destinationUrl", "displayUrl");
                    if (kind == "group") SetNegativeWords(item, p["negativeWords"]);
                    return Ok(method, new XElement("id", item.Id));
                case "campaign/deleteById":
                case "group/deleteById":
                    item = store.Find(kind, Id(p["id"]));
                    if (item == null) return Fail(method, NotFound(kind), "id");
                    store.Delete(kind, item);
                    return Ok(method, new XElement("affectedRecords", 1));
                case "keyword/deleteByIdList":
                case "creative/deleteByIdList":
                    int deleted = 0;
                    foreach (long id in JArray.Parse(p["idList"] ?? "[]").Select(t => (long)t))
                    {
                        item = store.Find(kind, id);
                        if (item == null) continue;
                        store.Delete(kind, item);
                        deleted++;
                    }
                    return Ok(method, new XElement("affectedRecords", deleted));
            }
            store.QuotaRemain++;
            return Fail(method, 90101, "method");
        }

        private Reply Login(string method, NameValueCollection p)
        {
            string passwd = Hex(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(store.Password)));
            if (p["username"] != store.UserName || p["passwd"] != passwd) return Fail(method, 70002, "passwd");
            string accessToken = Guid.NewGuid().ToString("N");
            accessTokens.Add(accessToken);
            Reply reply = Ok(method, new XElement("accessToken", accessToken), new XElement("sessionToken", Guid.NewGuid().ToString("N")));
            reply.Cost = 0;
            return reply;
        }

        /// <summary>
        /// keywords is {"exact":[{"word":..,"price":..,"url":..}],"phrase":[..],"broad":[..]}. The ids come back
        /// in that order, 0 for a keyword not added, whose failure names its match type and its index in
        /// that type's list; a word already in the group is not added again.
        /// </summary>
        private Reply AddKeywords(string method, NameValueCollection p)
        {
            long groupId = Id(p["groupId"]);
            if (store.Find("group", groupId) == null) return Fail(method, 40101, "groupId");
            XElement ids = new XElement("keywordIdList");
            XElement failures = new XElement("failures");
            foreach (JProperty matchType in JObject.Parse(p["keywords"] ?? "{}").Properties())
            {
                int index = 0;
                foreach (JObject kw in matchType.Value)
                {
                    string word = (string)kw["word"];
                    int code = string.IsNullOrEmpty(word) ? 60201
                        : store.Children("keyword", groupId).Any(k => k["word"] == word) ? 60304 : 0;
                    if (code == 0)
                    {
                        Item item = store.Add("keyword", groupId);
                        item["word"] = word;
                        item["price"] = (string)kw["price"] ?? store.Find("group", groupId)["price"];
                        item["matchType"] = matchType.Name;
                        item["url"] = (string)kw["url"] ?? string.Empty;
                        ids.Add(new XElement("item", item.Id));
                    }
                    else
                    {
                        ids.Add(new XElement("item", 0));
                        failures.Add(new XElement("item", new XElement("code", code), new XElement("description", "keyword.add." + matchType.Name + "." + index)));
                    }
                    index++;
                }
            }
            Reply reply = Ok(method, ids, failures);
            int failed = failures.Elements().Count();
            reply.Code = failed == 0 ? 10000 : failed < ids.Elements().Count() ? 10001 : 10002;
            return reply;
        }

        private static void Set(Item item, NameValueCollection p, params string[] names)
        {
            foreach (string name in names)
                if (p[name] != null) item[name] = p[name];
        }

        /// <summary>negativeWords is {"phrase":[..],"exact":[..]}; each list is kept comma-separated.</summary>
        private static void SetNegativeWords(Item group, string json)
        {
            if (string.IsNullOrEmpty(json)) return;
            JObject words = JObject.Parse(json);
            group["negativeWords"] = string.Join(",", (words["phrase"] ?? new JArray()).Select(t => (string)t));
            group["exactNegativeWords"] = string.Join(",", (words["exact"] ?? new JArray()).Select(t => (string)t));
        }

        private static int NotFound(string kind)
        {
            return kind == "campaign" ? 30101 : kind == "group" ? 40101 : kind == "creative" ? 50101 : 60101;
        }

        private static long Id(string value)
        {
            long id;
            return long.TryParse(value, out id) ? id : 0;
        }

        private static XElement IdList(string name, IEnumerable<Item> items)
        {
            return new XElement(name, items.Select(i => new XElement("item", i.Id)));
        }

        private static Reply Ok(string method, params object[] content)
        {
            string root = new string(method.Select(c => char.IsLetterOrDigit(c) ? c : '_').ToArray()) + "_response";
            return new Reply { Body = new XElement(root, content).ToString() };
        }

        /// <summary>The method's response holding one failure: its code and "resource.method.field.-".</summary>
        private static Reply Fail(string method, int code, string field)
        {
            Reply reply = Ok(method, new XElement("failures", new XElement("item", new XElement("code", code),
                new XElement("description", method.Replace('/', '.') + "." + field + ".-"))));
            reply.Code = code;
            reply.Cost = 0;
            return reply;
        }

        private static string Hex(byte[] bytes)
        {
            return string.Concat(bytes.Select(b => b.ToString("x2")));
        }
    }
}
