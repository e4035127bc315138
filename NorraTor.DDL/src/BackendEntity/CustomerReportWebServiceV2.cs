/*
 * Report row types for the customer report service, with no behavior of their own. AnalysisDataRes
 * is one row of per-account counts and amounts. ClickLevelDataRes groups LevelClick items under an
 * rkey. RevLevelDataRes groups LevelRev items with user, source and date-range fields.
 * NewReportDataRes is a wide row mixing account, keyword, ad text, metric and date columns, and
 * TrackEvtDataRes is one tracked event. Binary serialization matches on these exact lowercase
 * names, so renaming a class or property breaks loading of received data.
 */
using System;
using System.Collections.Generic;

namespace CustomerReportWebServiceV2.entity
{
    // Data types of the backend that travel zipped in BinaryFormatter form (see CLFunction.UnzipResult).

    [Serializable]
    public class AnalysisDataRes
    {
        public int accid { get; set; }
        public int cid { get; set; }
        public int click { get; set; }
        public int clickkw { get; set; }
        /// <summary>
        /// Money-like amounts are doubles, so sums can carry binary rounding.
        /// </summary>
        public double cost { get; set; }
        public double costkw { get; set; }
        public DateTime dateline { get; set; }
        public int imp { get; set; }
        public int impkw { get; set; }
        /// <summary>
        /// A plain int count with no range check.
        /// </summary>
        public int intvalid { get; set; }
        public int matchtype { get; set; }
        public int matchtype1 { get; set; }
        public int matchtype2 { get; set; }
        public int matchtype3 { get; set; }
        /// <summary>
        /// A double, like the cost fields.
        /// </summary>
        public double orev { get; set; }
        public double orevkw { get; set; }
        public int qs { get; set; }
        public int quality1 { get; set; }
        public int quality2 { get; set; }
        public int quality3 { get; set; }
        public int valid { get; set; }
    }

    [Serializable]
    public class ClickLevelDataRes
    {
        /// <summary>
        /// Null unless the sender filled it.
        /// </summary>
        public List<LevelClick> LevelClicklist { get; set; }
        public string rkey { get; set; }
    }

    [Serializable]
    public class LevelClick
    {
        public string accname { get; set; }
        public string des1 { get; set; }
        public string des2 { get; set; }
        public string des3 { get; set; }
        /// <summary>
        /// DateTime.MinValue if the sender left it unset.
        /// </summary>
        public DateTime indatetime { get; set; }
        public int level { get; set; }
        public string media { get; set; }
        public string uname { get; set; }
    }

    [Serializable]
    public class NewReportDataRes
    {
        public int accid { get; set; }
        public string accname { get; set; }
        public int arrive { get; set; }
        public double bid { get; set; }
        public string channelname { get; set; }
        public int cid { get; set; }
        public int click { get; set; }
        public double cost { get; set; }
        /// <summary>
        /// Stored as received; nothing here recomputes it from cost and clicks.
        /// </summary>
        public double cpc { get; set; }
        public DateTime createTime { get; set; }
        /// <summary>
        /// Stored as received, not derived from click and imp.
        /// </summary>
        public double ctr { get; set; }
        public string des1 { get; set; }
        public string des2 { get; set; }
        public string des3 { get; set; }
        public string des4 { get; set; }
        public string des5 { get; set; }
        public DateTime endDate { get; set; }
        /// <summary>
        /// The difference fields are DateTime values, not TimeSpan.
        /// </summary>
        public DateTime endDiff { get; set; }
        public string ideaurl { get; set; }
        public int imp { get; set; }
        public string kwtrackingurl { get; set; }
        public string kwurl { get; set; }
        public int matchType { get; set; }
        public string medianame { get; set; }
        public double orev { get; set; }
        public int pause { get; set; }
        public double position { get; set; }
        public int qs { get; set; }
        public int reportTimeLevel { get; set; }
        /// <summary>
        /// An array of doubles whose length is not fixed here; it may be null.
        /// </summary>
        public double[] rev { get; set; }
        public int revSrcId { get; set; }
        /// <summary>
        /// Stored as received; no calculation in this class.
        /// </summary>
        public double roi { get; set; }
        public string searchword { get; set; }
        public string seid { get; set; }
        public string src3 { get; set; }
        public DateTime startDate { get; set; }
        public DateTime startDiff { get; set; }
        /// <summary>
        /// A plain int; this class gives no meaning to its values.
        /// </summary>
        public int statLevel { get; set; }
        public int status { get; set; }
        public int tag { get; set; }
        public int uid { get; set; }
        public string uname { get; set; }
        public int uv { get; set; }
    }

    [Serializable]
    public class RevLevelDataRes
    {
        /// <summary>
        /// Null unless filled; each LevelRev carries its own level.
        /// </summary>
        public List<LevelRev> LevelRevList { get; set; }
        public int cid { get; set; }
        /// <summary>
        /// Like the other dates, it defaults to DateTime.MinValue when unset.
        /// </summary>
        public DateTime enddiff { get; set; }
        public string src3 { get; set; }
        public DateTime startdiff { get; set; }
        public int uid { get; set; }
        public string uname { get; set; }
    }

    [Serializable]
    public class TrackEvtDataRes
    {
        public string accname { get; set; }
        public string des1 { get; set; }
        public string des2 { get; set; }
        public string des3 { get; set; }
        public int eventid { get; set; }
        /// <summary>
        /// The event's own time, kept separate from indatetime.
        /// </summary>
        public DateTime evtdatetime { get; set; }
        public string evtp1 { get; set; }
        public string evtp2 { get; set; }
        public string evtp3 { get; set; }
        /// <summary>
        /// The four evtp values are free strings that this class never parses.
        /// </summary>
        public string evtp4 { get; set; }
        public DateTime indatetime { get; set; }
        public string media { get; set; }
        public string rkey { get; set; }
        public string ukey { get; set; }
        public string uname { get; set; }
    }

    [Serializable]
    public class LevelRev
    {
        /// <summary>
        /// An int level with no range check.
        /// </summary>
        public int level { get; set; }
        public double orev { get; set; }
        /// <summary>
        /// May be null or of any length; nothing here ties its length to level.
        /// </summary>
        public double[] rev { get; set; }
    }
}
