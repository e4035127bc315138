// Stand-in for the Qihoo 360 search ad API: the account it answers from.
// The sign-in, the quota, the account and its campaigns, groups, keywords and creatives are loaded
// from an account data file (XML: attributes and leaf elements are the fields, nested elements the
// children). Adds, updates and deletes change them in memory; every later answer and the
// all-objects file are made from them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace QihooApi
{
    /// <summary>One campaign, group, keyword or creative: its id, its parent's id and its fields.</summary>
    public class Item
    {
        public long Id;
        public long ParentId;
        public readonly Dictionary<string, string> Fields = new Dictionary<string, string>();

        public string this[string name]
        {
            get { string v; return Fields.TryGetValue(name, out v) ? v : string.Empty; }
            set { Fields[name] = value; }
        }
    }

    public class AccountStore
    {
        public static readonly string[] Kinds = { "campaign", "group", "keyword", "creative" };

        public string UserName;
        public string Password;
        public int QuotaRemain;
        public Item Account = new Item();
        public readonly Dictionary<string, List<Item>> Tables = Kinds.ToDictionary(k => k, k => new List<Item>());
        /// <summary>Region id to name, from the region table beside the account file.</summary>
        public readonly Dictionary<string, string> Regions = new Dictionary<string, string>();
        private long lastId;

        public static AccountStore Load(string file)
        {
            XElement root = XDocument.Load(file).Root;
            AccountStore store = new AccountStore
            {
                UserName = (string)root.Attribute("username"),
                Password = (string)root.Attribute("password"),
                QuotaRemain = (int)root.Attribute("quota"),
            };
            Fill(store.Account, root.Element("account"));
            foreach (XElement e in root.Elements("campaign")) store.Read(e, 0, 0);
            string regions = Path.Combine(Path.GetDirectoryName(file), "region360.txt");
            if (File.Exists(regions))
                foreach (string line in File.ReadAllLines(regions, Encoding.UTF8).Where(l => l.Contains('\t')))
                    store.Regions[line.Split('\t')[0]] = line.Split('\t')[1];
            return store;
        }

        private static void Fill(Item item, XElement e)
        {
            foreach (XAttribute a in e.Attributes()) item[a.Name.LocalName] = a.Value;
            foreach (XElement f in e.Elements().Where(x => !Kinds.Contains(x.Name.LocalName))) item[f.Name.LocalName] = f.Value;
        }

        private void Read(XElement e, int level, long parentId)
        {
            Item item = new Item { Id = (long)e.Attribute("id"), ParentId = parentId };
            Fill(item, e);
            item.Fields.Remove("id");
            Tables[Kinds[level]].Add(item);
            lastId = Math.Max(lastId, item.Id);
            if (level + 1 < Kinds.Length)
                foreach (XElement child in e.Elements().Where(x => Kinds.Skip(level + 1).Contains(x.Name.LocalName)))
                    Read(child, Array.IndexOf(Kinds, child.Name.LocalName), item.Id);
        }

        public Item Find(string kind, long id)
        {
            return Tables[kind].FirstOrDefault(i => i.Id == id);
        }

        public IEnumerable<Item> Children(string kind, long parentId)
        {
            return Tables[kind].Where(i => i.ParentId == parentId);
        }

        public Item Add(string kind, long parentId)
        {
            Item item = new Item { Id = ++lastId, ParentId = parentId };
            item["status"] = "enable";
            Tables[kind].Add(item);
            return item;
        }

        /// <summary>Removes the object and everything under it.</summary>
        public void Delete(string kind, Item item)
        {
            string[] childKinds = kind == "campaign" ? new[] { "group" } : kind == "group" ? new[] { "keyword", "creative" } : new string[0];
            foreach (string childKind in childKinds)
                foreach (Item child in Children(childKind, item.Id).ToList()) Delete(childKind, child);
            Tables[kind].Remove(item);
        }

        #region all-objects file
        private static readonly string[] Header = { "ID", "账户", "类型", "推广计划", "计划预算", "计划状态", "推广组", "组出价", "组状态",
            "关键词", "匹配方式", "关键词出价", "关键词状态", "否定关键词", "创意标题", "创意描述1", "创意状态", "显示URL", "访问URL",
            "推广地域", "推广时段", "开始日期", "结束日期" };

        /// <summary>
        /// The whole account as the CSV (GB2312) of the all-objects job: a header, then per campaign its
        /// row, and per group its row, one row per negative word, its keywords and its creatives. Every
        /// row has all 23 columns; an empty cell is written as one space.
        /// </summary>
        public byte[] AllObjectsFile()
        {
            StringBuilder csv = new StringBuilder();
            Line(csv, Header);
            foreach (Item c in Tables["campaign"])
            {
                string[] plan = Row(c.Id, "计划", c);
                plan[4] = c["budget"] == string.Empty ? "0" : c["budget"];
                plan[5] = Status(c);
                plan[19] = RegionNames(c["region"]);
                plan[20] = c["schedule"];
                plan[21] = c["startDate"];
                plan[22] = c["endDate"];
                Line(csv, plan);
                foreach (Item g in Children("group", c.Id))
                {
                    string[] unit = Row(g.Id, "推广组", c, g);
                    unit[8] = Status(g);
                    Line(csv, unit);
                    foreach (string kind in new[] { "negativeWords", "exactNegativeWords" })
                        foreach (string word in g[kind].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            string[] neg = Row(g.Id, "否定关键词", c, g);
                            neg[10] = kind == "exactNegativeWords" ? "精确" : "短语";
                            neg[13] = word;
                            Line(csv, neg);
                        }
                    foreach (Item k in Children("keyword", g.Id))
                    {
                        string[] kw = Row(k.Id, "关键词", c, g);
                        kw[9] = k["word"];
                        kw[10] = k["matchType"] == "exact" ? "精确" : k["matchType"] == "broad" ? "广泛" : "短语";
                        kw[11] = k["price"];
                        kw[12] = Status(k);
                        kw[18] = k["url"];
                        Line(csv, kw);
                    }
                    foreach (Item cr in Children("creative", g.Id))
                    {
                        string[] idea = Row(cr.Id, "创意", c, g);
                        idea[14] = cr["title"];
                        idea[15] = cr["description1"];
                        idea[16] = Status(cr);
                        idea[17] = cr["displayUrl"];
                        idea[18] = cr["destinationUrl"];
                        Line(csv, idea);
                    }
                }
            }
            return Encoding.GetEncoding("GB2312").GetBytes(csv.ToString());
        }

        private string[] Row(long id, string type, Item campaign, Item group = null)
        {
            string[] row = Enumerable.Repeat(string.Empty, Header.Length).ToArray();
            row[0] = id.ToString();
            row[1] = UserName;
            row[2] = type;
            row[3] = campaign["name"];
            if (group != null)
            {
                row[6] = group["name"];
                row[7] = group["price"];
            }
            return row;
        }

        private static string Status(Item item)
        {
            return item["status"] == "pause" ? "暂停" : "启用";
        }

        /// <summary>"[0]" or no region is nationwide; otherwise the names of the ids, separated by ";".</summary>
        private string RegionNames(string region)
        {
            string[] ids = region.Trim('[', ']').Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (ids.Length == 0 || ids.Contains("0")) return "全国";
            return string.Join(";", ids.Where(id => Regions.ContainsKey(id.Trim())).Select(id => Regions[id.Trim()]));
        }

        private static void Line(StringBuilder csv, string[] cells)
        {
            csv.Append(string.Join(",", cells.Select(c => c == string.Empty ? " "
                : c.Contains(",") || c.Contains("\"") ? "\"" + c.Replace("\"", "\"\"") + "\"" : c))).Append("\r\n");
        }
        #endregion
    }
}
