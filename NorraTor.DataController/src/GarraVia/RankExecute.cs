/*
 * RankExecuteBase flattens the engine-keyed lists into one list and calls the subclass's run on a
 * background thread. Each subclass turns crawl results into PageRecords and passes them to show,
 * which stores each page on its record and notifies the show listeners. The finished listeners are
 * called after run returns or throws. LocalRankExecute crawls keywords one by one through
 * Parser.GetPositions. RemoteRankExecute submits all keywords at once to AsyncCrawlTaskService and
 * then polls for their pages.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GarraVia.Common;
using GarraVia.Entity;
using NorraTor.DDL;
using NorraTor.Entity.Parser;

namespace GarraVia
{
    /// <summary>
    /// A monitoring run on its own thread: page 1 of every keyword is crawled, kept in the
    /// record's PageRecordInfoDic and shown; the finished events are told at the end or after
    /// Stop.
    /// </summary>
    public abstract class RankExecuteBase : IExecuteable
    {
        protected MonitorType monitorType;
        /// <summary>
        /// Both listener lists are read on the run's thread, so their handlers are called on that
        /// thread and not on the caller's.
        /// </summary>
        private List<I_Event_Show> showEvents = new List<I_Event_Show>();
        private List<I_Event_Finished> finishedEvents = new List<I_Event_Finished>();
        /// <summary>
        /// volatile lets the run thread see a Stop made from another thread.
        /// </summary>
        private volatile bool stopped = false;
        private Thread thread = null;

        protected RankExecuteBase(MonitorType monitorType)
        {
            this.monitorType = monitorType;
        }

        protected bool Stopped
        {
            get { return stopped; }
        }

        public void AddShowEvent(I_Event_Show showEvent)
        {
            showEvents.Add(showEvent);
        }

        public void AddFinishedEvent(I_Event_Finished finishedEvent)
        {
            finishedEvents.Add(finishedEvent);
        }

        public void Execute(Dictionary<SearchEngine, List<KeywordRecord>> keywordRecordDic)
        {
            // Execute clears the stop flag, so a Stop made before Execute has no effect. Each call
            // starts a new thread and overwrites the stored one.
            stopped = false;
            thread = new Thread(delegate()
            {
                try
                {
                    List<KeywordRecord> records = new List<KeywordRecord>();
                    if (keywordRecordDic != null)
                        foreach (List<KeywordRecord> list in keywordRecordDic.Values)
                            if (list != null) records.AddRange(list);
                    run(records);
                }
                catch (Exception e)
                {
                    // After an exception the run ends, but the finished listeners below are still
                    // called.
                    Logger.Error(e.Message, e);
                }
                foreach (I_Event_Finished finished in finishedEvents)
                    finished.Finished();
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            stopped = true;
        }

        protected void show(KeywordRecord record, PageRecord page)
        {
            record.Date = DateTime.Now;
            // The indexer replaces any earlier page with the same number. Date is stamped when the
            // page is shown, not when it was crawled.
            record.PageRecordInfoDic[page.PageNo] = page;
            foreach (I_Event_Show showEvent in showEvents)
                showEvent.Show(record, page.PageNo);
        }

        protected abstract void run(List<KeywordRecord> records);
    }

    /// <summary>
    /// Crawls the result pages on this machine, through the SEM tools' Parser (and so through its
    /// agent proxy when one is set).
    /// </summary>
    public class LocalRankExecute : RankExecuteBase
    {
        public LocalRankExecute(MonitorType monitorType) : base(monitorType)
        {
        }

        protected override void run(List<KeywordRecord> records)
        {
            foreach (KeywordRecord record in records)
            {
                // Stop is checked only between keywords, so a crawl in progress finishes first,
                // and the finished listeners still fire after the return.
                if (Stopped) return;
                string localFile;
                // Maps SearchEngine to Parser's numbers: Google is 2, Sougou is 3 and anything
                // else is 1.
                int se = record.Se == SearchEngine.GOOGLE ? 2 : (record.Se == SearchEngine.SOUGOU ? 3 : 1);
                ParserResult result = Parser.GetPositions(record.Keyword, se, 1, Settings.GetInstance().IsSave, Parser.LocalAgent, out localFile);
                PageRecord page = new PageRecord();
                page.Keyword = record.Keyword;
                page.Se = record.Se;
                page.PageNo = 1;
                // A failed crawl still produces a page with its Code, its description and no
                // items, and that page is shown.
                page.Code = result.Code;
                page.Description = result.Description;
                page.LocalFilePath = localFile;
                List<RecordItem> items = new List<RecordItem>();
                if (result.allPositions != null)
                {
                    foreach (SEPosition pos in result.allPositions)
                    {
                        RecordItem item = new RecordItem();
                        item.Website = pos.website;
                        item.Url = pos.url;
                        item.Title = pos.title;
                        item.Idea = pos.idea;
                        item.Position = pos.position;
                        item.Seopos = pos.seopos;
                        item.SemPos = pos.semPos;
                        item.SemNum = pos.semNum;
                        item.IsLeft = pos.isLeft;
                        item.RedWords = pos.redWords;
                        item.LocalFilePath = localFile;
                        items.Add(item);
                    }
                }
                page.RecordItems = items.ToArray();
                show(record, page);
            }
        }
    }

    /// <summary>
    /// Has the crawl-task service crawl the pages from a remote agent, then polls for the results
    /// (AsynchRetryCnt times, AsynchTimeout seconds apart).
    /// </summary>
    public class RemoteRankExecute : RankExecuteBase
    {
        private DateTime monitorTime;
        private Agent agent;
        private RemoteRegion region;
        private Dictionary<string, string> brandDic;
        private bool isSave;
        private string ourDomain;

        public RemoteRankExecute(MonitorType monitorType, DateTime monitorTime, Agent agent, Dictionary<string, string> brandDic, bool isSave, string ourDomain, string cmptArrStr)
            : base(monitorType)
        {
            this.monitorTime = monitorTime;
            this.agent = agent;
            this.brandDic = brandDic;
            this.isSave = isSave;
            this.ourDomain = ourDomain;
        }

        /// <summary>
        /// The public constructor leaves region null. This one passes Agent.Other and then sets
        /// region, and region then overrides each record's own region in run.
        /// </summary>
        protected RemoteRankExecute(MonitorType monitorType, DateTime monitorTime, RemoteRegion region, Dictionary<string, string> brandDic, bool isSave, string ourDomain, string cmptArrStr)
            : this(monitorType, monitorTime, Agent.Other, brandDic, isSave, ourDomain, cmptArrStr)
        {
            this.region = region;
        }

        protected override void run(List<KeywordRecord> records)
        {
            List<LocalKeywordRequest> requests = new List<LocalKeywordRequest>();
            foreach (KeywordRecord record in records)
            {
                LocalKeywordRequest request = new LocalKeywordRequest();
                request.Keyword = record.Keyword;
                request.SeType = record.Se;
                request.Agent = agent;
                // The run's region is used if it is set; otherwise each record's own region is
                // used.
                request.Region = region ?? record.Region;
                request.PageNo = 1;
                request.SaveLocalYn = isSave;
                requests.Add(request);
                // The record is changed here, before any request is sent, so shown records already
                // carry the brand word and domain. A value the record already has is never
                // overwritten.
                if (string.IsNullOrEmpty(record.Brandword) && brandDic != null && brandDic.ContainsKey(record.Keyword))
                    record.Brandword = brandDic[record.Keyword];
                if (string.IsNullOrEmpty(record.OurDomain))
                    record.OurDomain = ourDomain;
            }
            // With no records, the service is never called and the finished listeners fire right
            // away.
            if (requests.Count == 0) return;
            AsyncCrawlTaskService service = new AsyncCrawlTaskService();
            List<string> ids = service.getNewAsynchCrawlResultIdList(requests, monitorType);
            if (ids == null) return;
            Dictionary<string, KeywordRecord> pending = new Dictionary<string, KeywordRecord>();
            // Ids are paired with records by position, which relies on the service returning ids
            // in request order. Records without a matching id are never shown, and a repeated id
            // keeps only the later record.
            for (int i = 0; i < ids.Count && i < records.Count; i++)
                pending[ids[i]] = records[i];
            Settings settings = Settings.GetInstance();
            // For example, with AsynchRetryCnt 5 and AsynchTimeout 10, there are at most five
            // polls. A sleep follows each poll that leaves pages pending, including the last, so
            // the wait is up to 50 seconds. Stop is checked only before each poll, and a sleep is
            // not cut short.
            for (int tries = 0; pending.Count > 0 && tries < settings.AsynchRetryCnt && !Stopped; tries++)
            {
                Dictionary<string, PageRecord> pages = service.getAsnychPageRecordDicByIdList(new List<string>(pending.Keys));
                foreach (KeyValuePair<string, PageRecord> page in pages)
                {
                    // Pages for ids no longer pending are ignored, so each record is shown at most
                    // once.
                    if (!pending.ContainsKey(page.Key)) continue;
                    KeywordRecord record = pending[page.Key];
                    pending.Remove(page.Key);
                    // A PageNo of zero or less becomes 1, so show stores the page under page 1.
                    if (page.Value.PageNo <= 0) page.Value.PageNo = 1;
                    show(record, page.Value);
                }
                // Records still pending after the last try are never shown.
                if (pending.Count > 0)
                    Thread.Sleep(settings.AsynchTimeout * 1000);
            }
        }
    }

    /// <summary>
    /// The remote run by region rather than by agent.
    /// </summary>
    public class RemoteRankExecuteV2 : RemoteRankExecute
    {
        /// <summary>
        /// It only passes its arguments to the protected region constructor, so the agent is always
        /// Other and the run's region is used.
        /// </summary>
        public RemoteRankExecuteV2(MonitorType monitorType, DateTime monitorTime, RemoteRegion region, Dictionary<string, string> brandDic, bool isSave, string ourDomain, string cmptArrStr)
            : base(monitorType, monitorTime, region, brandDic, isSave, ourDomain, cmptArrStr)
        {
        }
    }
}
