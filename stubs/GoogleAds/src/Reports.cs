// Stand-in for the AdWords report download utilities (Google.Api.Ads.AdWords.Util.Reports,
// Google.Api.Ads.Common.Util.Reports): reports are written from the objects the account store
// keeps, as gzipped CSV: a title line (the report's name), a line of the requested columns, then
// one line per object; the store holds no traffic, so metrics are 0.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Google.Api.Ads.AdWords.Lib;
using Google.Api.Ads.AdWords.v201306;
using Google.Api.Ads.Common.Util.Reports;

namespace Google.Api.Ads.Common.Util.Reports
{
    public class ReportDownloadError
    {
        public string ErrorType { get; set; }
        public string FieldPath { get; set; }
        public string Trigger { get; set; }
    }
}

namespace Google.Api.Ads.AdWords.Util.Reports
{
    public class ReportsException : Exception
    {
        public ReportsException(string message, ReportDownloadError[] errors) : base(message)
        {
            Errors = errors;
        }

        public ReportDownloadError[] Errors { get; private set; }
    }

    public class ReportUtilities
    {
        private readonly AdWordsUser user;

        public ReportUtilities(AdWordsUser user)
        {
            this.user = user;
        }

        public string ReportVersion { get; set; }

        /// <summary>Runs an AWQL query: SELECT fields FROM report [WHERE ...] [DURING ...].</summary>
        public void DownloadClientReport(string query, string format, string path)
        {
            // The DURING clause is matched and then dropped, so no date range limits the rows,
            // whereas AdWords restricts the report to that range.
            Match m = Regex.Match(query, @"^\s*SELECT\s+(.+?)\s+FROM\s+(\w+)(?:\s+WHERE\s+(.+?))?(?:\s+DURING\s+.+)?\s*$",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!m.Success) throw Error("QueryError.PARSING_FAILED", query);
            string[] fields = m.Groups[1].Value.Split(',').Select(f => f.Trim()).ToArray();
            ReportDefinitionReportType type;
            if (!Enum.TryParse(m.Groups[2].Value, out type)) throw Error("ReportDefinitionError.INVALID_REPORT_TYPE", m.Groups[2].Value);
            List<Predicate> predicates = new List<Predicate>();
            if (m.Groups[3].Success)
            {
                foreach (string cond in Regex.Split(m.Groups[3].Value, @"\s+AND\s+", RegexOptions.IgnoreCase))
                {
                    // Only =, !=, IN and NOT_IN are parsed in this stub; AWQL also allows
                    // operators such as > or CONTAINS, which here fail as PARSING_FAILED.
                    Match c = Regex.Match(cond.Trim(), @"^(\w+)\s*(!=|=|NOT_IN|IN)\s*\[?([^\]]*)\]?$", RegexOptions.IgnoreCase);
                    if (!c.Success) throw Error("QueryError.PARSING_FAILED", cond);
                    string op = c.Groups[2].Value.ToUpperInvariant();
                    predicates.Add(new Predicate
                    {
                        field = c.Groups[1].Value,
                        @operator = op == "!=" ? PredicateOperator.NOT_EQUALS : op == "NOT_IN" ? PredicateOperator.NOT_IN : PredicateOperator.IN,
                        values = c.Groups[3].Value.Split(',').Select(v => v.Trim().Trim('\'', '"')).ToArray()
                    });
                }
            }
            Write(type.ToString(), type, fields, predicates.ToArray(), format, path);
        }

        public void DownloadClientReport<T>(T definition, string path)
        {
            ReportDefinition def = definition as ReportDefinition;
            if (def == null || def.selector == null || def.selector.fields == null)
                throw Error("ReportDefinitionError.INVALID_FIELD_NAME_FOR_REPORT", "selector.fields");
            Write(def.reportName, def.reportType, def.selector.fields, def.selector.predicates, def.downloadFormat.ToString(), path);
        }

        private static ReportsException Error(string type, string trigger)
        {
            return new ReportsException(type + ": " + trigger, new[] { new ReportDownloadError { ErrorType = type, Trigger = trigger } });
        }

        /// <summary>One row per kept object of the report's level, with the selected columns.</summary>
        private void Write(string title, ReportDefinitionReportType type, string[] fields, Predicate[] predicates, string format, string path)
        {
            AccountStore store = user.Store;
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            Func<long, Campaign> campaign = id => store.Campaigns.FirstOrDefault(c => c.id == id);
            Func<long, AdGroup> adGroup = id => store.AdGroups.FirstOrDefault(g => g.id == id);
            switch (type)
            {
                case ReportDefinitionReportType.CAMPAIGN_PERFORMANCE_REPORT:
                    foreach (Campaign c in store.Campaigns.ToList())
                        rows.Add(new Dictionary<string, object> { { "CampaignId", c.id }, { "CampaignName", c.name }, { "Status", c.status },
                            { "Amount", c.budget == null || c.budget.amount == null ? 0 : c.budget.amount.microAmount }, { "AccountId", store.CustomerId.Replace("-", "") } });
                    break;
                case ReportDefinitionReportType.ADGROUP_PERFORMANCE_REPORT:
                    foreach (AdGroup g in store.AdGroups.ToList())
                    {
                        CpcBid bid = g.biddingStrategyConfiguration == null || g.biddingStrategyConfiguration.bids == null
                            ? null : g.biddingStrategyConfiguration.bids.OfType<CpcBid>().FirstOrDefault();
                        rows.Add(new Dictionary<string, object> { { "CampaignId", g.campaignId }, { "CampaignName", g.campaignName },
                            { "AdGroupId", g.id }, { "AdGroupName", g.name }, { "Status", g.status },
                            { "KeywordMaxCpc", bid == null || bid.bid == null ? 0 : bid.bid.microAmount } });
                    }
                    break;
                case ReportDefinitionReportType.AD_PERFORMANCE_REPORT:
                    foreach (AdGroupAd a in store.Ads.ToList())
                    {
                        AdGroup g = adGroup(a.adGroupId);
                        TextAd t = a.ad as TextAd;
                        rows.Add(new Dictionary<string, object> { { "CampaignId", g == null ? 0 : g.campaignId }, { "CampaignName", g == null ? null : g.campaignName },
                            { "AdGroupId", a.adGroupId }, { "AdGroupName", g == null ? null : g.name }, { "Id", a.ad == null ? 0 : a.ad.id },
                            { "AdType", t != null ? "TEXT_AD" : "UNKNOWN" }, { "Headline", t == null ? null : t.headline },
                            { "Description1", t == null ? null : t.description1 }, { "Description2", t == null ? null : t.description2 },
                            { "DisplayUrl", a.ad == null ? null : a.ad.displayUrl }, { "CreativeDestinationUrl", a.ad == null ? null : a.ad.url },
                            { "Status", a.status }, { "AdNetworkType1", "Search Network" } });
                    }
                    break;
                default:
                    foreach (AdGroupCriterion k in store.Criteria.ToList())
                    {
                        AdGroup g = adGroup(k.adGroupId);
                        Campaign c = g == null ? null : campaign(g.campaignId);
                        Keyword kw = k.criterion as Keyword;
                        BiddableAdGroupCriterion b = k as BiddableAdGroupCriterion;
                        CpcBid bid = b == null || b.biddingStrategyConfiguration == null || b.biddingStrategyConfiguration.bids == null
                            ? null : b.biddingStrategyConfiguration.bids.OfType<CpcBid>().FirstOrDefault();
                        rows.Add(new Dictionary<string, object> { { "CampaignId", g == null ? 0 : g.campaignId }, { "CampaignName", g == null ? null : g.campaignName },
                            { "AdGroupId", k.adGroupId }, { "AdGroupName", g == null ? null : g.name }, { "Id", k.criterion == null ? 0 : k.criterion.id },
                            { "KeywordText", kw == null ? null : kw.text }, { "KeywordMatchType", kw == null ? (object)null : kw.matchType },
                            { "DestinationUrl", b == null ? null : b.destinationUrl }, { "Status", b == null ? null : ReportStatus(b.userStatus) },
                            { "MaxCpc", bid == null || bid.bid == null ? 0 : bid.bid.microAmount }, { "IsNegative", (k is NegativeAdGroupCriterion).ToString().ToUpperInvariant() },
                            { "CampaignStatus", c == null ? (object)null : c.status }, { "AdGroupStatus", g == null ? (object)null : g.status },
                            { "AdNetworkType1", "SEARCH" } });
                    }
                    break;
            }
            StringBuilder csv = new StringBuilder();
            csv.AppendLine(title);
            // Headings here are the field names as requested, and no totals row follows the data;
            // AdWords CSV reports head columns with display names and end with a Total line.
            csv.AppendLine(string.Join(",", fields));
            foreach (Dictionary<string, object> row in rows)
            {
                if (predicates != null && !predicates.All(p => p == null || Passes(row, p))) continue;
                csv.AppendLine(string.Join(",", fields.Select(f =>
                {
                    object v;
                    // A field this stub does not fill reads as 0 rather than failing, whereas the
                    // service rejects a field that the report type does not have.
                    string s = row.TryGetValue(f, out v) ? Convert.ToString(v) : "0";
                    return s.Contains(",") || s.Contains("\"") ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;
                })));
            }
            byte[] data = Encoding.UTF8.GetBytes(csv.ToString());
            using (FileStream file = File.Create(path))
            {
                // Any other format still gets this comma-separated text, while the service returns
                // the format asked for, such as TSV or XML.
                if (format != null && format.StartsWith("GZIPPED", StringComparison.OrdinalIgnoreCase))
                {
                    using (GZipStream gz = new GZipStream(file, CompressionMode.Compress)) gz.Write(data, 0, data.Length);
                }
                else file.Write(data, 0, data.Length);
            }
        }

        /// <summary>Keyword status as reports name it: ACTIVE, PAUSED or DELETED.</summary>
        private static string ReportStatus(UserStatus status)
        {
            return status == UserStatus.ENABLED ? "ACTIVE" : status == UserStatus.REMOVED ? "DELETED" : "PAUSED";
        }

        private static bool Passes(Dictionary<string, object> row, Predicate p)
        {
            object v;
            return ServiceLogic.Passes(row.TryGetValue(p.field, out v) ? Convert.ToString(v) : "0", p);
        }
    }
}
