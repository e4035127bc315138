// Stand-in for the Baidu NMS (display network, 网盟) API v2: the account it answers from.
// The sign-in, account, campaigns (plans), groups and ads are loaded from an account data file
// (XML in the NMS namespace, one element per object, children named as the fields of 015's
// NMSAPIV2 proxy types); the categories and regions from a code file of the same kind. Adds,
// updates, deletes and group settings sent to the stand-in change these objects in memory, and
// every later answer is made from them. A campaign is one object seen through two services: the
// campaign service's CampaignType and the plan service's Plan share id, name, budget and status.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;
using NMSAPIV2.AccountService;
using NMSAPIV2.AdService;
using NMSAPIV2.CampaignService;
using NMSAPIV2.CodeService;
using NMSAPIV2.GroupService;
using NMSAPIV2.PlanService;

namespace NmsApi
{
    /// <summary>One kind of object of the account (campaigns, plans, groups or ads), by id.</summary>
    public class Table
    {
        public readonly List<object> Rows = new List<object>();
        public readonly Type Type;
        public readonly int NotFoundCode;
        public readonly Table Parent;
        private readonly FieldInfo id, parentId;

        public Table(Type type, string idName, int notFoundCode, Table parent, string parentIdName)
        {
            Type = type;
            NotFoundCode = notFoundCode;
            Parent = parent;
            id = type.GetField(idName);
            parentId = parent == null ? null : type.GetField(parentIdName);
        }

        public long Id(object row) { return (long)id.GetValue(row); }

        public long ParentId(object row) { return (long)parentId.GetValue(row); }

        public object Find(long key) { return Rows.FirstOrDefault(r => Id(r) == key); }

        public object[] Children(long parentKey) { return Rows.Where(r => ParentId(r) == parentKey).ToArray(); }

        /// <summary>Stores a new object under a new id (its idSpecified flag, if any, set).</summary>
        public void Add(object row, long newId)
        {
            id.SetValue(row, newId);
            FieldInfo specified = Type.GetField(id.Name + "Specified");
            if (specified != null) specified.SetValue(row, true);
            Rows.Add(row);
        }

        /// <summary>
        /// Copies what an update sends onto a stored object; its id and parent stay. A field with
        /// an xxxSpecified flag is taken when flagged; an enum always; any other field when it is
        /// not null, 0 or the empty date (the wire can't tell those from fields not sent).
        /// </summary>
        public void Merge(object row, object sent)
        {
            foreach (FieldInfo f in Type.GetFields())
            {
                if (f == id || f == parentId || f.Name.EndsWith("Specified")) continue;
                FieldInfo specified = Type.GetField(f.Name + "Specified");
                object value = f.GetValue(sent);
                if (specified != null ? (bool)specified.GetValue(sent)
                    : f.FieldType.IsEnum || value != null && !(f.FieldType.IsValueType && value.Equals(Activator.CreateInstance(f.FieldType))))
                {
                    f.SetValue(row, value);
                    if (specified != null) specified.SetValue(row, true);
                }
            }
        }
    }

    public class NmsStore
    {
        public const string Ns = "https://api.baidu.com/nms/v2";
        public string UserName, Password, Token;
        public int RemainingQuota;
        public AccountInfoType Account;
        public readonly Table Campaigns, Plans, Groups, Ads;
        public CategoryType[] Categories;
        public RegionType[] Regions;
        /// <summary>The group settings sent (setExcludeIp, setRegionConfig, ...): by setting name, then group id.</summary>
        public readonly Dictionary<string, Dictionary<long, object>> GroupSettings = new Dictionary<string, Dictionary<long, object>>();
        private long nextId;

        public NmsStore()
        {
            Campaigns = new Table(typeof(CampaignType), "campaignId", 90111, null, null);
            Plans = new Table(typeof(Plan), "planId", 90111, null, null);
            Groups = new Table(typeof(GroupType), "groupId", 90112, Campaigns, "campaignId");
            Ads = new Table(typeof(AdType), "adId", 90114, Groups, "groupId");
        }

        public static NmsStore Load(string accountFile, string codeFile)
        {
            XElement root = XDocument.Load(accountFile).Root;
            NmsStore s = new NmsStore();
            s.UserName = (string)root.Attribute("username");
            s.Password = (string)root.Attribute("password");
            s.Token = (string)root.Attribute("token");
            s.RemainingQuota = (int)root.Attribute("rquota");
            s.Account = Read<AccountInfoType>(root, "account").Single();
            foreach (Plan plan in Read<Plan>(root, "plan"))
            {
                s.Plans.Rows.Add(plan);
                s.Pair(plan);
            }
            s.Groups.Rows.AddRange(Read<GroupType>(root, "group"));
            s.Ads.Rows.AddRange(Read<AdType>(root, "ad"));
            XElement codes = XDocument.Load(codeFile).Root;
            s.Categories = Read<CategoryType>(codes, "category").ToArray();
            s.Regions = Read<RegionType>(codes, "region").ToArray();
            s.nextId = new[] { s.Plans, s.Groups, s.Ads }.SelectMany(t => t.Rows.Select(t.Id)).DefaultIfEmpty(0).Max() + 1;
            return s;
        }

        private static IEnumerable<T> Read<T>(XElement root, string name)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(name) { Namespace = Ns });
            return root.Elements(XName.Get(name, Ns)).Select(e => (T)serializer.Deserialize(e.CreateReader())).ToList();
        }

        public long NextId() { return nextId++; }

        /// <summary>Gives the campaign the plan's shared fields (making the campaign if it has none yet).</summary>
        public void Pair(Plan plan)
        {
            CampaignType campaign = (CampaignType)Campaigns.Find(plan.planId);
            if (campaign == null) Campaigns.Rows.Add(campaign = new CampaignType { campaignId = plan.planId, campaignIdSpecified = true });
            campaign.campaignName = plan.planName;
            campaign.budget = (int)plan.budget;
            campaign.budgetSpecified = true;
            campaign.status = (int)plan.status;
            campaign.statusSpecified = true;
        }

        /// <summary>Gives the plan the campaign's shared fields (making the plan if it has none yet).</summary>
        public void Pair(CampaignType campaign)
        {
            Plan plan = (Plan)Plans.Find(campaign.campaignId);
            if (plan == null) Plans.Rows.Add(plan = new Plan { planId = campaign.campaignId });
            plan.planName = campaign.campaignName;
            plan.budget = campaign.budget;
            plan.status = (NMSAPIV2.PlanService.Status)campaign.status;
        }
    }
}
