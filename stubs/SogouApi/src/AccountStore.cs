// Stand-in for the Sogou SEM API (api.sogou.com/sem/sms/v1): the account it answers from.
// The account, its plans, groups, keywords and creatives (ideas) are loaded from an account data
// file (XML, one element per object, children named as the fields of 015's Sogou proxy types).
// Adds, updates and deletes sent to the stand-in change these objects in memory, and every later
// answer and account file is made from them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Zip;
using SogouAccountServiceClient;
using SogouCpcGrpServiceClient;
using SogouCpcIdeaServiceClient;
using SogouCpcPlanServiceClient;
using SogouCpcServiceClient;

namespace SogouApi
{
    /// <summary>One level of the account tree (plans, groups, keywords or ideas).</summary>
    public class Table
    {
        public readonly List<object> Rows = new List<object>();
        public readonly Type Type;
        public readonly string IdName;
        public readonly Table Parent;
        public readonly int NotFoundCode;
        private readonly int enabledStatus, pausedStatus;
        private readonly FieldInfo id, parentId;

        public Table(Type type, string idName, Table parent, int notFoundCode, int enabledStatus, int pausedStatus)
        {
            Type = type;
            IdName = idName;
            Parent = parent;
            NotFoundCode = notFoundCode;
            this.enabledStatus = enabledStatus;
            this.pausedStatus = pausedStatus;
            id = type.GetField(idName);
            parentId = parent == null ? null : type.GetField(parent.IdName);
        }

        public long Id(object row) { return (long)id.GetValue(row); }

        public long ParentId(object row) { return parentId == null ? 0 : (long)parentId.GetValue(row); }

        public object Find(long key) { return Rows.FirstOrDefault(r => Id(r) == key); }

        public IEnumerable<object> Children(long parentKey) { return Rows.Where(r => ParentId(r) == parentKey); }

        /// <summary>Stores a new object under a new id; it starts enabled, or paused if sent so.</summary>
        public void Add(object row, long newId)
        {
            id.SetValue(row, newId);
            SetStatus(row);
            Rows.Add(row);
        }

        /// <summary>
        /// Copies what an update sends onto a stored object (its id and parent stay): value fields
        /// only when their xxxSpecified flag is set, other fields when they are not null. A word
        /// list of the one value "$" empties the list. The status follows pause.
        /// </summary>
        public void Merge(object row, object sent)
        {
            foreach (FieldInfo f in Type.GetFields())
            {
                if (f.Name.EndsWith("Specified") || f == id || f == parentId) continue;
                FieldInfo specified = Type.GetField(f.Name + "Specified");
                object value = f.GetValue(sent);
                if (specified != null ? !(bool)specified.GetValue(sent) : value == null || f.FieldType.IsValueType) continue;
                string[] words = value as string[];
                f.SetValue(row, words != null && words.Length == 1 && words[0] == "$" ? new string[0] : value);
            }
            SetStatus(row);
        }

        private void SetStatus(object row)
        {
            Type.GetField("status").SetValue(row, (bool)Type.GetField("pause").GetValue(row) ? pausedStatus : enabledStatus);
        }

        /// <summary>Removes the rows and everything under them; returns the ids removed at this level.</summary>
        public List<long> Delete(IEnumerable<long> keys, IEnumerable<Table> levels)
        {
            HashSet<long> gone = new HashSet<long>(keys);
            List<long> removed = Rows.Select(Id).Where(gone.Contains).ToList();
            Rows.RemoveAll(r => gone.Contains(Id(r)));
            foreach (Table child in levels.Where(t => t.Parent == this))
                child.Delete(child.Rows.Where(r => gone.Contains(child.ParentId(r))).Select(child.Id).ToList(), levels);
            return removed;
        }
    }

    public class AccountStore
    {
        public const string Ns = "http://api.sogou.com/sem/sms/v1";
        public string UserName, Password, Token;
        public int RemainingQuota;
        public AccountInfoType Account;
        public readonly Table Plans, Groups, Keywords, Ideas;
        /// <summary>Keyword quality by keyword id (the quality attribute of a keyword element).</summary>
        public readonly Dictionary<long, int> Qualities = new Dictionary<long, int>();
        private long nextId;

        // Status codes as the Sogou services read them (SogouAPIInfoService): keywords, and through
        // the same map groups, 35 normal / 32 paused; ideas 44 normal / 42 paused. Plans keep the
        // keyword codes too. Not-found codes are the API's "... ID不存在" errors.
        public AccountStore()
        {
            Plans = new Table(typeof(CpcPlanType), "cpcPlanId", null, 1000011, 35, 32);
            Groups = new Table(typeof(CpcGrpType), "cpcGrpId", Plans, 1000012, 35, 32);
            Keywords = new Table(typeof(CpcType), "cpcId", Groups, 1000013, 35, 32);
            Ideas = new Table(typeof(CpcIdeaType), "cpcIdeaId", Groups, 1000014, 44, 42);
        }

        public IEnumerable<Table> Levels { get { return new[] { Plans, Groups, Keywords, Ideas }; } }

        public static AccountStore Load(string path)
        {
            XElement root = XDocument.Load(path).Root;
            AccountStore s = new AccountStore();
            s.UserName = (string)root.Attribute("username");
            s.Password = (string)root.Attribute("password");
            s.Token = (string)root.Attribute("token");
            s.RemainingQuota = (int)root.Attribute("rquota");
            s.Account = (AccountInfoType)Read(typeof(AccountInfoType), root.Elements(XName.Get("account", Ns)).Single());
            string[] names = { "plan", "group", "keyword", "idea" };
            Table[] levels = s.Levels.ToArray();
            for (int i = 0; i < levels.Length; i++)
            {
                foreach (XElement e in root.Elements(XName.Get(names[i], Ns)))
                {
                    object row = Read(levels[i].Type, e);
                    levels[i].Rows.Add(row);
                    if (e.Attribute("quality") != null) s.Qualities[levels[i].Id(row)] = (int)e.Attribute("quality");
                }
            }
            s.nextId = s.Levels.SelectMany(t => t.Rows.Select(t.Id)).DefaultIfEmpty(0).Max() + 1;
            return s;
        }

        private static object Read(Type type, XElement e)
        {
            return new XmlSerializer(type, new XmlRootAttribute(e.Name.LocalName) { Namespace = Ns }).Deserialize(e.CreateReader());
        }

        public long NextId() { return nextId++; }

        /// <summary>
        /// The account file as a zip of GB2312 comma-separated files, one header row each, named
        /// &lt;accountid&gt;_account_/_cpcplan_/_cpcgrp_/_cpc_/_cpcidea_&lt;date&gt;.csv, of the given plans (all
        /// when none are given). The columns are in the order the program's account-data loader reads
        /// them; lists are joined with "||". Columns of things the stand-in keeps none of (temp
        /// copies, schedules, mobile URLs) are left empty.
        /// </summary>
        public byte[] AccountFile(long[] planIds, bool includeQuality)
        {
            HashSet<long> plans = new HashSet<long>(planIds != null && planIds.Length > 0 ? planIds : Plans.Rows.Select(Plans.Id));
            List<CpcPlanType> planRows = Plans.Rows.Cast<CpcPlanType>().Where(p => plans.Contains(p.cpcPlanId)).ToList();
            List<CpcGrpType> groups = Groups.Rows.Cast<CpcGrpType>().Where(g => plans.Contains(g.cpcPlanId)).ToList();
            Dictionary<long, long> planOf = groups.ToDictionary(g => g.cpcGrpId, g => g.cpcPlanId);
            string prefix = Account.accountid + "_";
            string date = "_" + DateTime.Now.ToString("yyyyMMdd") + ".csv";
            Dictionary<string, string[][]> files = new Dictionary<string, string[][]>();
            files["account"] = Rows(new[] { "账户ID", "余额", "预算", "推广地域", "推广域名" },
                new[] { new object[] { Account.accountid, Account.balance, Account.budget, Account.regions, Account.domains } });
            files["cpcplan"] = Rows(new[] { "推广计划ID", "推广计划名称", "每日预算", "推广地域", "否定关键词列表", "精确否定关键词列表", "加入联盟",
                "推广时段", "IP排除", "开始时间", "结束时间", "暂停", "状态" },
                planRows.Select(p => new object[] { p.cpcPlanId, p.cpcPlanName, p.budget, p.regions, p.negativeWords, p.exactNegativeWords, p.joinUnion,
                    null, null, null, null, p.pause, p.status }));
            files["cpcgrp"] = Rows(new[] { "推广计划ID", "推广组ID", "推广组名称", "最高出价", "推广组否定关键词", "推广组精确否定关键词", "暂停", "状态" },
                groups.Select(g => new object[] { g.cpcPlanId, g.cpcGrpId, g.cpcGrpName, g.maxPrice, g.negativeWords, g.exactNegativeWords, g.pause, g.status }));
            files["cpc"] = Rows(new[] { "推广计划ID", "推广组ID", "关键词ID", "关键词", "出价", "访问URL", "未生效", "匹配方式", "暂停", "状态", "质量度" },
                Keywords.Rows.Cast<CpcType>().Where(k => planOf.ContainsKey(k.cpcGrpId)).Select(k => new object[] { planOf[k.cpcGrpId], k.cpcGrpId, k.cpcId,
                    k.cpc, k.price, k.visitUrl, 0, k.matchType, k.pause, k.status, includeQuality && Qualities.ContainsKey(k.cpcId) ? (object)Qualities[k.cpcId] : null }));
            files["cpcidea"] = Rows(new[] { "推广计划ID", "推广组ID", "创意ID", "未生效", "标题", "描述1", "描述2", "访问URL", "显示URL", "移动访问URL", "移动显示URL", "暂停", "状态" },
                Ideas.Rows.Cast<CpcIdeaType>().Where(c => planOf.ContainsKey(c.cpcGrpId)).Select(c => new object[] { planOf[c.cpcGrpId], c.cpcGrpId, c.cpcIdeaId,
                    0, c.title, c.description1, c.description2, c.visitUrl, c.showUrl, null, null, c.pause, c.status }));

            Encoding gb2312 = Encoding.GetEncoding("GB2312");
            using (MemoryStream zipped = new MemoryStream())
            {
                using (ZipOutputStream zip = new ZipOutputStream(zipped))
                {
                    foreach (KeyValuePair<string, string[][]> file in files)
                    {
                        zip.PutNextEntry(new ZipEntry(prefix + file.Key + date));
                        byte[] text = gb2312.GetBytes(string.Concat(file.Value.Select(r => string.Join(",", r) + "\r\n")));
                        zip.Write(text, 0, text.Length);
                    }
                }
                return zipped.ToArray();
            }
        }

        private static string[][] Rows(string[] header, IEnumerable<object[]> rows)
        {
            return new[] { header }.Concat(rows.Select(r => r.Select(Cell).ToArray())).ToArray();
        }

        // A cell holding a comma or a double quote is written in double quotes, inner quotes doubled.
        private static string Cell(object value)
        {
            string text;
            if (value == null) text = "";
            else if (value is string[]) text = string.Join("||", (string[])value);
            else if (value is int[]) text = string.Join("||", (int[])value);
            else if (value is bool) text = (bool)value ? "true" : "false";
            else text = Convert.ToString(value, CultureInfo.InvariantCulture);
            text = text.Replace('\r', ' ').Replace('\n', ' ');
            return text.Contains(",") || text.Contains("\"") ? "\"" + text.Replace("\"", "\"\"") + "\"" : text;
        }
    }
}
