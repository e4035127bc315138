// Stand-in for the product's own backend web services: the report data the backend holds. It is read
// from a UTF-8 tab-separated file (the third argument of Backend.exe, or the ReportFile setting), one
// record a line, the first field naming its kind:
//   cost    cid accid date src3 searchword impressions clicks cost position revenue updatetime
//   event   cid accid src3 visitor visittime eventtime eid evtp1 evtp2 evtp3 evtp4
//   revdef  cid eid name revindex valtype formula            (a customer's revenue columns)
//   eiddef  cid eid ename evtp1 evtp2 evtp3 evtp4            (a customer's tracking events)
// Keywords (plan, unit, keyword text, match type, bid, urls) and account names are read through
// FennoRix from MariaDB; report rows and files are built from both.
// A report row's revenue column revindex (rev1..rev12) is worked out from the events of its eid on the
// row's keywords whose event time falls in the row's period: valtype 1 sums the numbers in the event
// parameter that formula names (evtp1..evtp4), any other valtype counts the events. Events name no
// search word, so each search-word row of a keyword carries the keyword's events.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using FennoRix.Entity;
using FennoRix.Operation;

namespace Backend
{
    public static class ReportsData
    {
        public class Fact
        {
            public string Kind;
            public string[] F;
            public int Cid { get { return int.Parse(F[1]); } }
            public int Accid { get { return int.Parse(F[2]); } }
        }

        public static string File;
        private static List<Fact> facts;

        public static List<Fact> Of(string kind, int cid)
        {
            if (facts == null)
                facts = (File != null && System.IO.File.Exists(File) ? System.IO.File.ReadAllLines(File, Encoding.UTF8) : new string[0])
                    .Where(l => l.Trim().Length > 0 && !l.StartsWith("#"))
                    .Select(l => l.Split('\t')).Select(f => new Fact { Kind = f[0], F = f }).ToList();
            return facts.Where(f => f.Kind == kind && f.Cid == cid).ToList();
        }

        public static DateTime Date(string s)
        {
            return DateTime.Parse(s, CultureInfo.InvariantCulture);
        }

        public static double Num(string s)
        {
            return double.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>Cost lines of the accounts in the date range (both ends included).</summary>
        public static List<Fact> Costs(int cid, int[] accids, DateTime start, DateTime end)
        {
            return Of("cost", cid).Where(f => (accids == null || accids.Contains(f.Accid))
                && Date(f.F[3]) >= start.Date && Date(f.F[3]) <= end.Date).ToList();
        }

        /// <summary>When the data of an account's day last changed: its newest cost line, else the day itself.</summary>
        public static DateTime UpdateTime(int cid, int accid, DateTime day)
        {
            return Costs(cid, new[] { accid }, day, day).Select(f => Date(f.F[11])).DefaultIfEmpty(day.Date).Max();
        }

        public static Account AccountOf(int cid, int accid)
        {
            return new AccountOperator().GetAllAccount(cid).FirstOrDefault(a => a.Accid == accid);
        }

        public static string MediaName(Account acc)
        {
            Media m = acc == null ? null : new MediaOperator().GetAllMedia().FirstOrDefault(x => x.MediaId == acc.MediaId);
            return m == null ? "" : m.MediaName;
        }

        public static string ChannelName(Account acc)
        {
            Channel c = acc == null ? null : new ChannelOperator().GetAllChannel().FirstOrDefault(x => x.MediaId == acc.MediaId && x.ChannelId == acc.ChannelId);
            return c == null ? "" : c.ChannelName;
        }

        public static Keyword KeywordOf(int cid, string src3)
        {
            return new KeywordOperator().GetKeywordInfoBySrc3(cid, src3) ?? new Keyword { Src3 = src3 };
        }

        public static readonly string Header = "cid\taccid\taccname\tmedianame\tchannelname\tstartdiff\tenddiff\tsumimp\tsumclick\tsumcost\ttotalCPC\tposition\tbid\t"
            + "des1\tdes2\tdes3\tsrc1\tsrc2\tsrc3\tseid\tmatchtype\tqs\tuid\tuname\tpause\tstatus\tcreatetime\tkwurl\tkwtrackingurl\torev\troi"
            + string.Concat(Enumerable.Range(1, 12).Select(i => "\trev" + i));

        /// <summary>The customer's revenue columns (rev1..rev12) over the events of the cost lines' keywords from one day to another.</summary>
        public static double[] Rev(int cid, IEnumerable<Fact> costs, DateTime from, DateTime to)
        {
            double[] rev = new double[12];
            List<Fact> events = Of("event", cid).Where(e => costs.Any(f => f.Accid == e.Accid && f.F[4] == e.F[3])
                && Date(e.F[6]).Date >= from.Date && Date(e.F[6]).Date <= to.Date).ToList();
            foreach (Fact def in Of("revdef", cid))
            {
                int p = Array.IndexOf(new[] { "evtp1", "evtp2", "evtp3", "evtp4" }, def.F[6]);
                IEnumerable<Fact> of = events.Where(e => e.F[7] == def.F[2]);
                double n;
                rev[int.Parse(def.F[4]) - 1] = def.F[5] == "1" && p >= 0
                    ? of.Sum(e => double.TryParse(e.F[8 + p], NumberStyles.Float, CultureInfo.InvariantCulture, out n) ? n : 0) : of.Count();
            }
            return rev;
        }

        /// <summary>
        /// Report rows, one per account, plan, unit or keyword (level) and period: days when daily, else one
        /// period from start to end. Impressions, clicks, cost and revenue are summed; the position is
        /// weighted by impressions; the texts of a level above the keyword are those of its first keyword.
        /// </summary>
        public static List<string> Rows(int cid, int[] accids, DateTime start, DateTime end, bool daily, string level)
        {
            List<string> rows = new List<string>();
            foreach (var g in Costs(cid, accids, start, end).GroupBy(f =>
            {
                Keyword key = KeywordOf(cid, f.F[4]);
                return f.Accid + "\t" + (level == "account" ? "" : level == "plan" ? key.Src1 : level == "unit" ? key.Src1 + "\t" + key.Src2 : f.F[4])
                    + "\t" + (daily ? Date(f.F[3]) : start.Date).ToString("yyyy-MM-dd");
            }).Select(x => new { Key = new { x.First().Accid, Src3 = x.First().F[4], Day = daily ? Date(x.First().F[3]) : start.Date }, Facts = x }))
            {
                Account acc = AccountOf(cid, g.Key.Accid);
                Keyword k = level == "account" ? new Keyword() : KeywordOf(cid, g.Key.Src3);
                if (level == "plan" || level == "unit")
                    k = new Keyword { Des1 = k.Des1, Src1 = k.Src1, Des2 = level == "unit" ? k.Des2 : null, Src2 = level == "unit" ? k.Src2 : null };
                double imp = g.Facts.Sum(f => Num(f.F[6])), click = g.Facts.Sum(f => Num(f.F[7])), cost = g.Facts.Sum(f => Num(f.F[8])), rev = g.Facts.Sum(f => Num(f.F[10]));
                double position = imp > 0 ? g.Facts.Sum(f => Num(f.F[9]) * Num(f.F[6])) / imp : 0;
                DateTime to = daily ? g.Key.Day : end.Date;
                rows.Add(string.Join("\t", new object[] { cid, g.Key.Accid, acc == null ? "" : acc.AccName, MediaName(acc), ChannelName(acc),
                    g.Key.Day.ToString("yyyy-MM-dd"), to.ToString("yyyy-MM-dd"), imp, click, cost, click > 0 ? cost / click : 0, position, k.Price,
                    k.Des1, k.Des2, k.Des3, k.Src1, k.Src2, k.Src3, k.SeId, (int)k.MatchType, k.Qs, k.Uid, k.Des2, k.Pause, k.Status,
                    k.CreateTime.ToString("yyyy-MM-dd HH:mm:ss"), k.Url, k.TrackingUrl, rev, cost > 0 ? rev / cost : 0 }
                    .Concat(Rev(cid, g.Facts, g.Key.Day, to).Cast<object>()).Select(v => Convert.ToString(v, CultureInfo.InvariantCulture))));
            }
            return rows;
        }

        /// <summary>The rows as a GB2312 tab-separated file (header first), zipped as one entry.</summary>
        public static byte[] Zip(string entryName, List<string> rows)
        {
            MemoryStream zip = new MemoryStream();
            using (var archive = new System.IO.Compression.ZipArchive(zip, System.IO.Compression.ZipArchiveMode.Create, true))
            using (var writer = new StreamWriter(archive.CreateEntry(entryName).Open(), Encoding.GetEncoding("GB2312")))
            {
                writer.WriteLine(Header);
                rows.ForEach(writer.WriteLine);
            }
            return zip.ToArray();
        }
    }
}
