// Stand-in for the product's own backend web services: the reports operations, answered from the report
// data the backend holds (ReportsData) for the signed-in user's customer:
// - GetUpdateTime (customerReportService), GetRevMinUpdateTimeByDate (revService): when each asked
//   account's day last changed.
// - AddAsyncReportJob, AddAsyncNetWorkReportJob, AddAsyncWebNetWorkReportJob, GetAsyncJobStatus,
//   GetAsyncJobResultUrl (asyncJobWebService): a job per request;
//   it fails ("account not found") when an account is not the customer's, is unknown (notExist) when
//   no such job was added, else succeeds. Its result is served over HTTP GET under /reportfiles/:
//   type 1 (revenue) lists one zipped file per account and day (cid, accid, dateline, updatetime,
//   url); the other jobs give one zipped file of the whole job, by account, plan, unit or keyword,
//   daily or for the period from start to end.
// - GetZipCostAndRev, GetZipSearchWord (customerReportService): report rows by account, plan, unit,
//   keyword or search word, per day or for the whole period, gzip BinaryFormatter lists.
// - GetRevDef, GetRevDetailDef (revService): the customer's revenue columns and tracking events.
// - GetZipTrackingEvent, GetZipTrackingEventRoute (revService): the tracking events of the period
//   (of the asked event ids), and each visitor's clicks in visit order as levels 1, 2, ...
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using CustomerReportWebServiceV2.entity;
using FennoRix.Entity;
using FennoRix.Operation;
using NorraTor.DDL;

namespace Backend
{
    public partial class BackendServer
    {
        private class ReportJob
        {
            public int Cid, Type;
            public bool Daily;
            public string Level;
            public int[] Accids;
            public DateTime Start, End;
        }

        private static readonly Dictionary<int, ReportJob> jobs = new Dictionary<int, ReportJob>();

        private bool TryReports(string operation, string userName, string password, XElement wrapper, out object result)
        {
            result = null;
            string[] served = { "GetUpdateTime", "GetRevMinUpdateTimeByDate", "AddAsyncReportJob", "AddAsyncNetWorkReportJob", "AddAsyncWebNetWorkReportJob",
                "GetAsyncJobStatus", "GetAsyncJobResultUrl",
                "GetZipCostAndRev", "GetZipSearchWord", "GetRevDef", "GetRevDetailDef", "GetZipTrackingEvent", "GetZipTrackingEventRoute" };
            if (!served.Contains(operation))
                return false;
            UserStore.User user = SignedIn(userName, password);
            int cid = user.Cid;
            XElement option = Child(wrapper, "option") ?? Child(wrapper, "agTask");
            switch (operation)
            {
                case "GetUpdateTime":
                    result = UpdateTimes(cid, Child(wrapper, "tempList")).Select(t => new NorraTor.DDL.customerReportService.UpdateTimeInfo
                    {
                        cid = cid, accid = t.Item1, rptDate = t.Item2, updateTime = t.Item3
                    }).ToArray();
                    break;
                case "GetRevMinUpdateTimeByDate":
                    result = UpdateTimes(cid, Child(wrapper, "timeInfoList")).Select(t => new NorraTor.DDL.revService.UpdateTimeInfo
                    {
                        cid = cid, accid = t.Item1, rptDate = t.Item2, updateTime = t.Item3
                    }).ToArray();
                    break;
                case "AddAsyncReportJob":
                case "AddAsyncNetWorkReportJob":
                case "AddAsyncWebNetWorkReportJob":
                    // cost jobs give the report's grain and period codes (grain 2 account, 10 plan, 11 unit;
                    // period 5 daily), network jobs the levels 0 account, 1 plan, 2 unit and 0 daily
                    bool cost = operation == "AddAsyncReportJob";
                    string stat = Value(option, "reportStatLevel"), time = Value(option, "reportTimeLevel");
                    lock (jobs)
                    {
                        int id = jobs.Count + 1;
                        jobs[id] = new ReportJob
                        {
                            Cid = cid, Type = int.Parse(Value(option, "type")), Daily = time == (cost ? "5" : "0"),
                            Level = stat == (cost ? "2" : "0") ? "account" : stat == (cost ? "10" : "1") ? "plan" : stat == (cost ? "11" : "2") ? "unit" : "keyword",
                            Accids = Ints(Child(option, "accidList")), Start = ReportsData.Date(Value(option, "startDate")).Date,
                            End = ReportsData.Date(Value(option, "endDate")).Date
                        };
                        result = id;
                    }
                    break;
                case "GetAsyncJobStatus":
                    ReportJob job = Job(cid, int.Parse(Value(wrapper, "jobId")));
                    bool known = job != null && job.Accids.All(a => ReportsData.AccountOf(cid, a) != null);
                    result = new NorraTor.DDL.asyncJobWebService.AsyncJobStatus
                    {
                        status = job == null ? 2 : known ? 0 : 1, error = job == null ? "job not found" : known ? null : "account not found"
                    };
                    break;
                case "GetAsyncJobResultUrl":
                    int jobId = int.Parse(Value(wrapper, "jobId"));
                    ReportJob found = Job(cid, jobId);
                    result = found == null ? "" : listener.Prefixes.First() + "reportfiles/" + jobId + (found.Type == 1 ? ".csv" : ".zip");
                    break;
                case "GetZipCostAndRev":
                case "GetZipSearchWord":
                    result = new ZipOperator().getZipData(ReportRows(cid, option, operation == "GetZipSearchWord"));
                    break;
                case "GetRevDef":
                    result = new NorraTor.DDL.revService.AGWebSerivceResponseOfRevDef
                    {
                        ResultList = ReportsData.Of("revdef", cid).Select(f => new NorraTor.DDL.revService.RevDef
                        {
                            eid = int.Parse(f.F[2]), name = f.F[3], revIndex = int.Parse(f.F[4]), valtype = int.Parse(f.F[5]), cal = f.F[6]
                        }).ToArray()
                    };
                    break;
                case "GetRevDetailDef":
                    result = new NorraTor.DDL.revService.AGWebSerivceResponseOfNewRevDetailDef
                    {
                        ResultList = ReportsData.Of("eiddef", cid).Select(f => new NorraTor.DDL.revService.NewRevDetailDef
                        {
                            eid = int.Parse(f.F[2]), ename = f.F[3], evtp1 = f.F[4], evtp2 = f.F[5], evtp3 = f.F[6], evtp4 = f.F[7]
                        }).ToArray()
                    };
                    break;
                case "GetZipTrackingEvent":
                case "GetZipTrackingEventRoute":
                    result = new NorraTor.DDL.revService.AGWebSerivceResponseOfByte
                    {
                        ResultByte = new ZipOperator().getZipData(TrackingEvents(cid, ReportsData.Date(Value(wrapper, "startDate")),
                            ReportsData.Date(Value(wrapper, "endDate")), Ints(Child(wrapper, "eids")), operation == "GetZipTrackingEventRoute"))
                    };
                    break;
            }
            return true;
        }

        private static int[] Ints(XElement list)
        {
            return list == null ? new int[0] : list.Elements().Select(e => int.Parse(e.Value)).ToArray();
        }

        private static ReportJob Job(int cid, int id)
        {
            lock (jobs)
            {
                ReportJob job;
                return jobs.TryGetValue(id, out job) && job.Cid == cid ? job : null;
            }
        }

        private static IEnumerable<Tuple<int, DateTime, DateTime>> UpdateTimes(int cid, XElement list)
        {
            foreach (XElement info in list.Elements())
            {
                int accid = int.Parse(Value(info, "accid"));
                DateTime day = ReportsData.Date(Value(info, "rptDate")).Date;
                yield return Tuple.Create(accid, day, ReportsData.UpdateTime(cid, accid, day));
            }
        }

        /// <summary>Report rows of the option's accounts and period, at its level (account, plan, unit, keyword or search word).</summary>
        private static List<NewReportDataRes> ReportRows(int cid, XElement option, bool searchWords)
        {
            string level = searchWords ? "SEARCHWORD" : Value(option, "reportStatLevel");
            bool daily = Value(option, "reportTimeLevel") == "DAY";
            DateTime start = ReportsData.Date(Value(option, "startDate")).Date, end = ReportsData.Date(Value(option, "endDate")).Date;
            List<NewReportDataRes> rows = new List<NewReportDataRes>();
            foreach (var g in ReportsData.Costs(cid, Ints(Child(option, "accidList")), start, end).GroupBy(f =>
            {
                Keyword k = ReportsData.KeywordOf(cid, f.F[4]);
                string key = level == "ACCID" ? "" : level == "AD1" ? k.Src1 : level == "AD2" ? k.Src1 + "\t" + k.Src2 : level == "SEARCHWORD" ? f.F[4] + "\t" + f.F[5] : f.F[4];
                return f.Accid + "\t" + key + "\t" + (daily ? ReportsData.Date(f.F[3]).ToString("yyyy-MM-dd") : "");
            }))
            {
                ReportsData.Fact first = g.First();
                Account acc = ReportsData.AccountOf(cid, first.Accid);
                Keyword k = level == "ACCID" ? new Keyword() : ReportsData.KeywordOf(cid, first.F[4]);
                int imp = (int)g.Sum(f => ReportsData.Num(f.F[6])), click = (int)g.Sum(f => ReportsData.Num(f.F[7]));
                double cost = g.Sum(f => ReportsData.Num(f.F[8])), rev = g.Sum(f => ReportsData.Num(f.F[10]));
                DateTime from = daily ? ReportsData.Date(first.F[3]).Date : start, to = daily ? from : end;
                rows.Add(new NewReportDataRes
                {
                    cid = cid, accid = first.Accid, accname = acc == null ? "" : acc.AccName, medianame = ReportsData.MediaName(acc), channelname = ReportsData.ChannelName(acc),
                    imp = imp, click = click, cost = cost, cpc = click > 0 ? cost / click : 0, ctr = imp > 0 ? (double)click / imp : 0,
                    position = imp > 0 ? g.Sum(f => ReportsData.Num(f.F[9]) * ReportsData.Num(f.F[6])) / imp : 0, orev = rev, roi = cost > 0 ? rev / cost : 0,
                    rev = ReportsData.Rev(cid, g, from, to), des1 = level == "ACCID" ? null : k.Des1, des2 = level == "ACCID" || level == "AD1" ? null : k.Des2,
                    uname = level == "ACCID" || level == "AD1" ? null : k.Des2,
                    des3 = level == "AD3" || level == "SEARCHWORD" ? k.Des3 : null, src3 = level == "AD3" || level == "SEARCHWORD" ? k.Src3 : null,
                    searchword = level == "SEARCHWORD" ? first.F[5] : null, matchType = (int)k.MatchType, bid = k.Price, qs = k.Qs, pause = k.Pause, status = k.Status,
                    uid = k.Uid, seid = k.SeId, kwurl = k.Url, kwtrackingurl = k.TrackingUrl, createTime = k.CreateTime,
                    startDate = from, startDiff = from, endDate = to, endDiff = to, reportTimeLevel = daily ? 0 : 2
                });
            }
            return rows;
        }

        /// <summary>
        /// The tracking events from start to end of the asked event ids (all when none are asked), or,
        /// for routes, each visitor's visits from start to end as levels 1, 2, ... in time order.
        /// </summary>
        private static object TrackingEvents(int cid, DateTime start, DateTime end, int[] eids, bool routes)
        {
            List<ReportsData.Fact> events = ReportsData.Of("event", cid);
            if (routes)
                return events.Where(f => ReportsData.Date(f.F[5]) >= start && ReportsData.Date(f.F[5]) <= end)
                    .GroupBy(f => f.F[4]).Select(g => new ClickLevelDataRes
                    {
                        rkey = g.Key,
                        LevelClicklist = g.GroupBy(f => f.F[5]).Select(v => v.First()).OrderBy(f => ReportsData.Date(f.F[5]))
                            .Select((f, i) => Click(cid, f, i + 1)).ToList()
                    }).ToList();
            return events.Where(f => ReportsData.Date(f.F[6]) >= start && ReportsData.Date(f.F[6]) <= end && (eids.Length == 0 || eids.Contains(int.Parse(f.F[7]))))
                .Select(f =>
                {
                    LevelClick click = Click(cid, f, 1);
                    return new TrackEvtDataRes
                    {
                        rkey = f.F[4], ukey = f.F[3], uname = click.uname, accname = click.accname, media = click.media, des1 = click.des1, des2 = click.des2, des3 = click.des3,
                        indatetime = click.indatetime, evtdatetime = ReportsData.Date(f.F[6]), eventid = int.Parse(f.F[7]),
                        evtp1 = f.F[8], evtp2 = f.F[9], evtp3 = f.F[10], evtp4 = f.F[11]
                    };
                }).ToList();
        }

        private static LevelClick Click(int cid, ReportsData.Fact f, int level)
        {
            Account acc = ReportsData.AccountOf(cid, f.Accid);
            Keyword k = ReportsData.KeywordOf(cid, f.F[3]);
            return new LevelClick
            {
                level = level, accname = acc == null ? "" : acc.AccName, media = ReportsData.MediaName(acc), des1 = k.Des1, des2 = k.Des2, des3 = k.Des3,
                indatetime = ReportsData.Date(f.F[5]), uname = k.Des2
            };
        }

        /// <summary>GET /reportfiles/...: the result files of the report jobs.</summary>
        private void ServeReportFile(HttpListenerContext context)
        {
            string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
            byte[] body = null;
            ReportJob job = null;
            int id;
            if (path.Length >= 2 && path[0] == "reportfiles" && int.TryParse(path[1].Split('.')[0], out id))
                lock (jobs)
                    jobs.TryGetValue(id, out job);
            if (job != null && path.Length == 2 && path[1].EndsWith(".csv") && job.Type == 1)
            {
                StringBuilder list = new StringBuilder("cid\taccid\tdateline\tupdatetime\turl\r\n");
                foreach (int accid in job.Accids)
                    for (DateTime day = job.Start; day <= job.End; day = day.AddDays(1))
                        list.Append(job.Cid + "\t" + accid + "\t" + day.ToString("yyyy-MM-dd") + "\t" + ReportsData.UpdateTime(job.Cid, accid, day).ToString("yyyy-MM-dd HH:mm:ss")
                            + "\t" + listener.Prefixes.First() + "reportfiles/" + path[1].Split('.')[0] + "/" + accid + "_" + day.ToString("yyyyMMdd") + ".zip\r\n");
                body = Encoding.GetEncoding("GB2312").GetBytes(list.ToString());
            }
            else if (job != null && path.Length == 2 && path[1].EndsWith(".zip") && job.Type != 1)
                body = ReportsData.Zip("report.csv", ReportsData.Rows(job.Cid, job.Accids, job.Start, job.End, job.Daily, job.Level));
            else if (job != null && path.Length == 3 && job.Type == 1)
            {
                string[] day = Path.GetFileNameWithoutExtension(path[2]).Split('_');
                DateTime date = DateTime.ParseExact(day[1], "yyyyMMdd", CultureInfo.InvariantCulture);
                body = ReportsData.Zip("report.csv", ReportsData.Rows(job.Cid, new[] { int.Parse(day[0]) }, date, date, true, "keyword"));
            }
            context.Response.StatusCode = body == null ? 404 : 200;
            if (body != null)
                context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
