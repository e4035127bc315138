// Stand-in for the Baidu SEM API (api.baidu.com/sem/sms/v3): the account it answers from.
// The account, its campaigns, ad groups, keywords, creatives and keyword qualities are loaded
// from an account data file (XML, one element per object, children named as the v3 types'
// fields). Adds, updates and deletes sent to the stand-in change these objects in memory, and
// every later answer and bulk file is made from them.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using com.baidu.api.sem.pro.v3.accountV3;
using com.baidu.api.sem.pro.v3.adgroupV3;
using com.baidu.api.sem.pro.v3.campaignV3;
using com.baidu.api.sem.pro.v3.creativeV3;
using com.baidu.api.sem.pro.v3.keywordV3;

namespace BaiduApi
{
    /// <summary>One level of the account tree (campaigns, ad groups, keywords or creatives).</summary>
    public class Table
    {
        public readonly List<object> Rows = new List<object>();
        public readonly Type Type;
        public readonly string IdName;
        public readonly int NotFoundCode;
        public readonly int EnabledStatus;
        public readonly Table Parent;
        private readonly FieldInfo id, parentId, pause, status;

        public Table(Type type, string idName, Table parent, int notFoundCode, int enabledStatus)
        {
            Type = type;
            IdName = idName;
            Parent = parent;
            NotFoundCode = notFoundCode;
            EnabledStatus = enabledStatus;
            id = type.GetField(idName);
            parentId = parent == null ? null : type.GetField(parent.IdName);
            pause = type.GetField("pause");
            status = type.GetField("status");
        }

        public long Id(object row) { return (long)id.GetValue(row); }

        public long ParentId(object row) { return parentId == null ? 0 : (long)parentId.GetValue(row); }

        public object Find(long key) { return Rows.FirstOrDefault(r => Id(r) == key); }

        public IEnumerable<object> Children(long parentKey) { return Rows.Where(r => ParentId(r) == parentKey); }

        /// <summary>Stores a new object under a new id; it starts enabled, or paused if sent so.</summary>
        public void Add(object row, long newId)
        {
            id.SetValue(row, newId);
            Type.GetField(IdName + "Specified").SetValue(row, true);
            SetStatus(row);
            Rows.Add(row);
        }

        /// <summary>
        /// Copies what an update sends onto a stored object (its id and parent stay), and sets
        /// its status from pause.
        /// </summary>
        public void Merge(object row, object sent)
        {
            Copy(row, sent, id, parentId);
            SetStatus(row);
        }

        /// <summary>
        /// Copies value fields only when their xxxSpecified flag is set, other fields when they
        /// are not null. A word list of the one value "$" empties the list.
        /// </summary>
        public static void Copy(object row, object sent, params FieldInfo[] keep)
        {
            foreach (FieldInfo f in row.GetType().GetFields())
            {
                if (f.Name.EndsWith("Specified") || keep.Contains(f)) continue;
                FieldInfo specified = row.GetType().GetField(f.Name + "Specified");
                object value = f.GetValue(sent);
                if (specified != null)
                {
                    if (!(bool)specified.GetValue(sent)) continue;
                    specified.SetValue(row, true);
                }
                else if (value == null || f.FieldType.IsValueType)
                {
                    continue;
                }
                string[] words = value as string[];
                if (words != null && words.Length == 1 && words[0] == "$") value = new string[0];
                f.SetValue(row, value);
            }
        }

        private void SetStatus(object row)
        {
            bool paused = (bool)pause.GetValue(row);
            status.SetValue(row, paused ? EnabledStatus + 1 : EnabledStatus);
        }

        /// <summary>Removes the rows and everything under them; returns how many rows of this level went.</summary>
        public int Delete(IEnumerable<long> keys, IEnumerable<Table> levels)
        {
            HashSet<long> gone = new HashSet<long>(keys);
            int count = Rows.RemoveAll(r => gone.Contains(Id(r)));
            foreach (Table child in levels.Where(t => t.Parent == this))
                child.Delete(child.Rows.Where(r => gone.Contains(child.ParentId(r))).Select(child.Id).ToList(), levels);
            return count;
        }
    }

    public class AccountStore
    {
        public string UserName, Password, Token;
        public int RemainingQuota;
        public AccountInfoType Account;
        public readonly Table Campaigns, Adgroups, Keywords, Creatives;
        public readonly List<QualityType> Qualities = new List<QualityType>();
        private long nextId;

        public AccountStore()
        {
            Campaigns = new Table(typeof(CampaignType), "campaignId", null, 90111, 21);
            Adgroups = new Table(typeof(AdgroupType), "adgroupId", Campaigns, 90112, 31);
            Keywords = new Table(typeof(KeywordType), "keywordId", Adgroups, 90113, 41);
            Creatives = new Table(typeof(CreativeType), "creativeId", Adgroups, 90114, 51);
        }

        public IEnumerable<Table> Levels { get { return new[] { Campaigns, Adgroups, Keywords, Creatives }; } }

        public static AccountStore Load(string path)
        {
            XElement root = XDocument.Load(path).Root;
            AccountStore s = new AccountStore();
            s.UserName = (string)root.Attribute("username");
            s.Password = (string)root.Attribute("password");
            s.Token = (string)root.Attribute("token");
            s.RemainingQuota = (int)root.Attribute("rquota");
            s.Account = Read<AccountInfoType>(root, "account").Single();
            string[] names = { "campaign", "adgroup", "keyword", "creative" };
            Table[] levels = s.Levels.ToArray();
            for (int i = 0; i < levels.Length; i++)
            {
                foreach (XElement e in root.Elements(names[i]))
                    levels[i].Rows.Add(Soap.Serializer(levels[i].Type, names[i], "").Deserialize(e.CreateReader()));
            }
            s.Qualities.AddRange(Read<QualityType>(root, "quality"));
            s.nextId = s.Levels.SelectMany(t => t.Rows.Select(t.Id)).DefaultIfEmpty(0).Max() + 1;
            return s;
        }

        private static IEnumerable<T> Read<T>(XElement root, string name)
        {
            return root.Elements(name).Select(e => (T)Soap.Serializer(typeof(T), name, "").Deserialize(e.CreateReader()));
        }

        public long NextId() { return nextId++; }

        /// <summary>
        /// Writes the bulk account files (gzip, tab-separated, GB2312, one header row) of the
        /// given campaigns (all when none are given) into folder, and returns their names by kind.
        /// The columns are in the order the program's account-data loader reads them.
        /// </summary>
        public Dictionary<string, string> WriteBulkFiles(string folder, long[] campaignIds, bool includeQuality)
        {
            Directory.CreateDirectory(folder);
            HashSet<long> plans = new HashSet<long>(campaignIds != null && campaignIds.Length > 0
                ? campaignIds : Campaigns.Rows.Select(Campaigns.Id));
            List<CampaignType> campaigns = Campaigns.Rows.Cast<CampaignType>().Where(c => plans.Contains(c.campaignId)).ToList();
            List<AdgroupType> adgroups = Adgroups.Rows.Cast<AdgroupType>().Where(a => plans.Contains(a.campaignId)).ToList();
            Dictionary<long, long> planOf = adgroups.ToDictionary(a => a.adgroupId, a => a.campaignId);
            List<KeywordType> keywords = Keywords.Rows.Cast<KeywordType>().Where(k => planOf.ContainsKey(k.adgroupId)).ToList();
            List<CreativeType> creatives = Creatives.Rows.Cast<CreativeType>().Where(c => planOf.ContainsKey(c.adgroupId)).ToList();

            Dictionary<string, string> files = new Dictionary<string, string>();
            files["account"] = Write(folder, "account", new[] { "userid", "balance", "cost", "payment", "budget", "budgetType", "regionTarget", "regDomain" },
                new[] { new object[] { Account.userid, Account.balance, Account.cost, Account.payment, Account.budget, Account.budgetType, Account.regionTarget, Account.regDomain } });
            files["campaign"] = Write(folder, "campaign", new[] { "campaignId", "campaignName", "budget", "regionTarget", "negativeWords", "exactNegativeWords",
                "schedule", "budgetOfflineTime", "showProb", "excludeIp", "device", "priceRatio", "pause", "status" },
                campaigns.Select(c => new object[] { c.campaignId, c.campaignName, c.budget, c.regionTarget, Words(c.negativeWords), Words(c.exactNegativeWords),
                    c.schedule == null ? null : c.schedule.Select(x => x.weekDay + "-" + x.startHour + "-" + x.endHour).ToArray(),
                    c.budgetOfflineTime == null ? null : c.budgetOfflineTime.Select(x => x.flag + "-" + x.time.ToString("yyyy-MM-dd HH:mm:ss")).ToArray(),
                    c.showProb, c.excludeIp, c.device, c.priceRatio, c.pause, c.status }));
            files["adgroup"] = Write(folder, "adgroup", new[] { "campaignId", "adgroupId", "adgroupName", "maxPrice", "negativeWords", "exactNegativeWords", "pause", "status" },
                adgroups.Select(a => new object[] { a.campaignId, a.adgroupId, a.adgroupName, a.maxPrice, Words(a.negativeWords), Words(a.exactNegativeWords), a.pause, a.status }));
            files["keyword"] = Write(folder, "keyword", new[] { "campaignId", "adgroupId", "keywordId", "keyword", "price", "pcDestinationUrl", "mobileDestinationUrl",
                "matchType", "pause", "status", "quality", "temp", "mobileQuality" },
                keywords.Select(k =>
                {
                    QualityType q = includeQuality ? Qualities.FirstOrDefault(x => x.id == k.keywordId) : null;
                    return new object[] { planOf[k.adgroupId], k.adgroupId, k.keywordId, k.keyword, k.price, k.pcDestinationUrl, k.mobileDestinationUrl,
                        k.matchType, k.pause, k.status, q == null ? (object)null : q.quality, 0, q == null ? (object)null : q.mobileQuality };
                }));
            files["creative"] = Write(folder, "creative", new[] { "campaignId", "adgroupId", "creativeId", "title", "description1", "description2",
                "pcDestinationUrl", "pcDisplayUrl", "mobileDestinationUrl", "mobileDisplayUrl", "pause", "status", "temp" },
                creatives.Select(c => new object[] { planOf[c.adgroupId], c.adgroupId, c.creativeId, c.title, c.description1, c.description2,
                    c.pcDestinationUrl, c.pcDisplayUrl, c.mobileDestinationUrl, c.mobileDisplayUrl, c.pause, c.status, 0 }));
            return files;
        }

        private static string Write(string folder, string kind, string[] header, IEnumerable<object[]> rows)
        {
            string name = kind + ".gz";
            using (FileStream file = File.Create(Path.Combine(folder, name)))
            using (GZipStream gzip = new GZipStream(file, CompressionMode.Compress))
            using (StreamWriter writer = new StreamWriter(gzip, Encoding.GetEncoding("GB2312")))
            {
                writer.WriteLine(string.Join("\t", header));
                foreach (object[] row in rows)
                    writer.WriteLine(string.Join("\t", row.Select(Cell)));
            }
            return name;
        }

        // A plan or unit with no negative words has "-" in their columns, which the loader reads as none.
        private static object Words(string[] words)
        {
            return words == null || words.Length == 0 ? "-" : (object)words;
        }

        // Lists are joined with "||" (words) or "," (numbers); tabs and line breaks would split the row.
        // A cell holding a double quote or "-" is written in double quotes, inner quotes doubled: the
        // loader takes the first and last characters off such cells, but keeps a lone "-" as it is.
        private static string Cell(object value)
        {
            string text;
            if (value == null) text = "";
            else if (value is string[]) text = string.Join("||", (string[])value);
            else if (value is int[]) text = string.Join(",", (int[])value);
            else if (value is bool) text = (bool)value ? "true" : "false";
            else text = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            text = text.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
            return text != "-" && (text.Contains("\"") || text.Contains("-")) ? "\"" + text.Replace("\"", "\"\"") + "\"" : text;
        }
    }
}
