/*
 * Converts tracking events into ordered lists of path items and back, expands a DNode graph into
 * every start-to-end chain, fetches tracking events for a date range using the user's configured
 * eid columns, and filters events by a chosen path item. In a path list, index 0 holds the event
 * id and index 1 the account-level item when the event has one. The later indexes hold the click
 * items sorted by Level, and PathToAGTrackingEvt reads a list with that same layout.
 * getSpecifiedAGTrackingEvts ties these together: it converts each event to a path, matches it
 * from its end and converts it back cut at the matched level.
 */
using System;
using System.Collections.Generic;
using NorraTor.Entity;
using Crainiate.ERM4;
using NorraTor.Common;
using NorraTor.DataController.Report;
using System.Linq;

namespace NorraTor.DataController.TrackPath
{
    public class TrackTool
    {
        /// <summary>
        /// A Circle shape stands for an event id. Any other shape must carry a Tag with at least
        /// one '|', whose second segment, trimmed, names the level. An unknown name gives an empty
        /// string, and a Tag without '|' throws when index 1 is read.
        /// </summary>
        public static string getPathTypeByShape(Shape shape)
        {
            string pathtype = "";

            if (shape.StencilItem.Key.Equals("Circle"))
            {
                pathtype = "eid";
            }
            else
            {
                string tag = shape.Tag.ToString();
                string pathtype2 = tag.Split("|".ToCharArray())[1].Trim();

                if ("计划".Equals(pathtype2))
                    pathtype = "plan";
                else if ("单元".Equals(pathtype2))
                    pathtype = "unit";
                else if ("关键词".Equals(pathtype2))
                    pathtype = "keyword";
                else if ("账户".Equals(pathtype2))
                    pathtype = "acc";
            }
            return pathtype;
        }

        public static List<TrackItem> AGTrackingEvtToPath(AGTrackingEvt evt)
        {
            // A null event yields null, not an empty list.
            if (evt == null) return null;
            List<TrackItem> lstTrackItem = new List<TrackItem>();
            TrackItem start = new TrackItem();
            start.Level = 0;
            start.Eid = evt.EvenTid.ToString();
            lstTrackItem.Add(start);



            //账户层
            if (!string.IsNullOrEmpty(evt.AccName) ||
                !string.IsNullOrEmpty(evt.Des3) ||
                !string.IsNullOrEmpty(evt.Des4) ||
                !string.IsNullOrEmpty(evt.Des5))
            {
                // The account-level item is added only when at least one of AccName, Des3, Des4 or
                // Des5 is set, so index 1 may instead hold the first click item.
                TrackItem level1 = new TrackItem();
                level1.Plan = evt.Des3;
                level1.Unit = evt.Des4;
                level1.Keyword = evt.Des5;
                level1.Level = 1;
                level1.AccName = evt.AccName;
                lstTrackItem.Add(level1);
            }
           


            //搜索
            List<ClickLevel> lstClickLevel = evt.ClickLevelList;
            if (lstClickLevel != null && lstClickLevel.Count>0)
            {
                    // Only the first ClickLevel entry is read; any further entries are ignored.
                    List<LevelClick> lstClick = lstClickLevel[0].LevelClickList;
                    for (int j = 0; j < lstClick.Count; j++)
                    {
                        int level = lstClick[j].Level;
                        TrackItem item = new TrackItem();
                        item.Level = level;
                        item.Plan = lstClick[j].Des3;
                        item.Unit = lstClick[j].Des4;
                        item.Keyword = lstClick[j].Des5;
                        item.AccName = lstClick[j].AccName;
                        //插入的时候保证按照level的大小顺序一致，防止有部分数据没有了层级的顺序，搞得路径时好时坏
                        bool isLast = true;
                        // Each click is inserted before the first item with a higher level, so the
                        // path stays ordered by level. The loop starts at k = 2 and never moves a
                        // click ahead of indexes 0 and 1.
                        for(int k = 2; k < lstTrackItem.Count; k++)
                        {
                            // The comparison is strict, so a click with the same Level as an
                            // existing item goes after it; levels 0, 1, 3 plus a click of level 2
                            // give 0, 1, 2, 3.
                            if (item.Level < lstTrackItem[k].Level)
                            {
                                lstTrackItem.Insert(k, item);
                                isLast = false;
                                break;
                            }
                        }
                        if (isLast)
                            lstTrackItem.Add(item);
                    }
            }

            return lstTrackItem;
            
        }




        /// <summary>
        /// Builds a new event from a path. It keeps the event id, takes the account-level fields
        /// from path[1] when level is above 0, and adds the clicks at indexes 2 through level when
        /// level is above 1. Each rebuilt click takes its index as Level: a five-item path with
        /// level 3 keeps the clicks at indexes 2 and 3, with Levels 2 and 3.
        /// </summary>
        public static AGTrackingEvt PathToAGTrackingEvt(List<TrackItem> path, int level)
        {
            AGTrackingEvt evt = new AGTrackingEvt();
            // path[0].Eid must be an integer string; Convert.ToInt32 throws FormatException
            // otherwise.
            evt.EvenTid = Convert.ToInt32(path[0].Eid);

            //账户层
            if (level > 0)
            {
                evt.Des3 = path[1].Plan;
                evt.Des4 = path[1].Unit;
                evt.Des5 = path[1].Keyword;
                evt.AccName = path[1].AccName;
            }

            if (path.Count > 2 && level > 1)
            {
                evt.ClickLevelList = new List<ClickLevel>();
                evt.ClickLevelList.Add(new ClickLevel());
                evt.ClickLevelList[0].LevelClickList = new List<LevelClick>();
                for (int i = 2; i < path.Count; i++)
                {
                    LevelClick click = new LevelClick();
                    click.Level = i;
                    click.Des3 = path[i].Plan;
                    click.Des4 = path[i].Unit;
                    click.Des5 = path[i].Keyword;
                    click.AccName = path[i].AccName;
                    if(i <= level)
                        evt.ClickLevelList[0].LevelClickList.Add(click);
                }
            }
            return evt;
        }

       

        /// <summary>
        /// Returns the name of the first configured eid column whose Eid matches, or an empty
        /// string when none does.
        /// </summary>
        public static string getEnameFromEid(int eid)
        {
            string ename = "";
            List<AGNewRevDetailDef> eidCols = UserInfoHelper.GetInstance().Custom.EidCols;
            for (int i = eidCols.Count, j = 0; j < i; j++)
            {
                if (eidCols[j].Eid == eid)
                {
                    ename = eidCols[j].Ename;
                    break;
                }
            }
            return ename;
        }



        public static NorraTor.Entity.TrackItem transDNodeToPathItem(DNode node)
        {
            TrackItem item = new TrackItem();
            item.Value = node.Value;
            item.Type = node.Type;
            item.ShapeKey = node.ShapeKey;
            item.AccName = node.AccName;
            return item;
        }

        /// <summary>
        /// Walks the graph depth first and returns one linked chain of new TrackItems per path from
        /// node to a node without NextNodes. A with children B and C, where C has children D and E,
        /// gives three chains A-B, A-C-D and A-C-E, and each chain gets its own copy of A.
        /// NextNodes must not form a cycle, or the recursion does not end.
        /// </summary>
        public static List<TrackItem> generateAllPathsByStart(DNode node)
        {
            List<TrackItem> trackItems = new List<TrackItem>();
            if (node.NextNodes.Count == 0)
            {
                trackItems.Add(transDNodeToPathItem(node));
            }
            else
            {
                for (int i = 0; i < node.NextNodes.Count; i++)
                {
                    List<TrackItem> Items = generateAllPathsByStart(node.NextNodes[i]);
                    for (int j = Items.Count, k = 0; k < j; k++)
                    {
                        TrackItem item1 = transDNodeToPathItem(node);
                        item1.NextItem = Items[k];
                        trackItems.Add(item1);
                    }
                }
            }
            return trackItems;
        }

     


        public static List<AGTrackingEvt> getAGTrackingEvts(DateTime start, DateTime end)
        {
            // Queries events for every configured eid column at support level "2"; end is widened
            // to 23:59:59 of its own date so the whole last day is included. A duplicated Eid in
            // the configuration makes Dictionary.Add throw ArgumentException.
            BaseTrackingEvent reporter = new BaseTrackingEvent();
            reporter.SelectedEidCols = new Dictionary<int, string>();
            reporter.TrackingEvtTimeLevel = "2"; //支持级别
            for (int i = 0; i < UserInfoHelper.GetInstance().Custom.EidCols.Count; i++)
            {
                reporter.SelectedEidCols.Add(UserInfoHelper.GetInstance().Custom.EidCols[i].Eid, UserInfoHelper.GetInstance().Custom.EidCols[i].Ename);
            }
            return reporter.GetTrackingEventData(start, end.Date.AddDays(1).AddSeconds(-1), reporter.SelectedEidCols.Keys.ToArray());
        }

        public static List<AGTrackingEvt> getAGTrackingEvts(DateTime start, DateTime end, HashSet<string> enames)
        {
            BaseTrackingEvent reporter = new BaseTrackingEvent();
            reporter.SelectedEidCols = new Dictionary<int, string>();
            reporter.TrackingEvtTimeLevel = "2"; //支持级别
            for (int i = 0; i < UserInfoHelper.GetInstance().Custom.EidCols.Count; i++)
            {
                reporter.SelectedEidCols.Add(UserInfoHelper.GetInstance().Custom.EidCols[i].Eid, UserInfoHelper.GetInstance().Custom.EidCols[i].Ename);
            }
            return reporter.GetTrackingEventData(start, end.Date.AddDays(1).AddSeconds(-1), reporter.SelectedEidCols.Keys.ToArray());
        }

        /// <summary>
        /// The end is the current time and the start is midnight a set span before today: 1 year,
        /// or 14, 31, 61 or 178 days for the other codes; any unknown code falls back to 7 days.
        /// </summary>
        public static List<AGTrackingEvt> getAGTrackingEvts(string type)
        {
            DateTime end = DateTime.Now;
            DateTime start = end.Date.AddDays(-7);
            if ("1y".Equals(type))
            {
                start = end.Date.AddYears(-1);
            }
            else if ("14d".Equals(type))
            {
                start = end.Date.AddDays(-14);
            }
            else if ("1m".Equals(type))
            {
                start = end.Date.AddDays(-31);
            }
            else if ("2m".Equals(type))
            {
                start = end.Date.AddDays(-61);
            }
            else if ("6m".Equals(type))
            {
                start = end.Date.AddDays(-178);
            }
            return getAGTrackingEvts(start, end);
        }

        /// <summary>
        /// Unlike the single-argument overload, the window ends yesterday and counts whole days
        /// inclusively. The default start is 6 days before end, 7 days in all; "14d" gives 14 days,
        /// and the month codes step back whole calendar months and then add one day.
        /// </summary>
        public static List<AGTrackingEvt> getAGTrackingEvts(string type, HashSet<string> enames)
        {
            DateTime end = DateTime.Now.AddDays(-1);
            DateTime start = end.Date.AddDays(-6);
            if ("1y".Equals(type))
            {
                start = end.Date.AddYears(-1);
            }
            else if ("14d".Equals(type))
            {
                start = end.Date.AddDays(-13);
            }
            else if ("1m".Equals(type))
            {
                start = end.Date.AddMonths(-1).AddDays(1);
            }
            else if ("2m".Equals(type))
            {
                start = end.Date.AddMonths(-2).AddDays(1);
            }
            else if ("6m".Equals(type))
            {
                start = end.Date.AddMonths(-6).AddDays(1);
            }
            return getAGTrackingEvts(start, end, enames);
        }

        /// <summary>
        /// Trims and lowercases, but passes null or empty through unchanged so comparisons against
        /// a normalized value do not throw.
        /// </summary>
        private static string normalizeName(string s)
        {
            return string.IsNullOrEmpty(s) ? s : s.Trim().ToLower();
        }

        /// <summary>
        /// Returns at most one event per source event. Each path is searched from its last item
        /// backward, and the first item matching the requested type, value and account wins. Names
        /// and value are compared trimmed and lowercased, while the account is compared exactly.
        /// </summary>
        public static List<AGTrackingEvt> getSpecifiedAGTrackingEvts(List<AGTrackingEvt> sourceList, TrackItem trackItem, out int indirectTransCnt)
        {
            List<AGTrackingEvt> ts = new List<AGTrackingEvt>();
            
            string acc = trackItem.AccName;
            // trackItem.Type must not be null, since it is trimmed without a check.
            string type = trackItem.Type.Trim().ToLower();
            string value = trackItem.Value;

            int size = sourceList.Count;
            indirectTransCnt = 0; //间接转化条数
            if (!string.IsNullOrEmpty(value))
                value = value.Trim().ToLower();
            for (int k = 0; k < size; k++)
            {
                AGTrackingEvt evt = sourceList[k];
                List<TrackItem> trackPath = AGTrackingEvtToPath(evt);
                for (int j = trackPath.Count - 1; j >= 0; j--)
                {
                    TrackItem trackItem1 = trackPath[j];
                    //保证字符的安全性和非空
                    string keyword = trackItem1.Keyword;
                    string unit = trackItem1.Unit;
                    string plan = trackItem1.Plan;
                    if (!string.IsNullOrEmpty(keyword))
                        keyword = keyword.Trim().ToLower();
                    if (!string.IsNullOrEmpty(unit))
                        unit = unit.Trim().ToLower();
                    if (!string.IsNullOrEmpty(plan))
                        plan = plan.Trim().ToLower();

                    AGTrackingEvt e;
                    // For keyword, unit and plan matches the result is a new event cut at the
                    // matched item's Level minus 1, so clicks after the match are dropped.
                    if ("keyword" == type && value == keyword && acc == trackItem1.AccName)
                    {
                        //结果值也要值传递
                        e = PathToAGTrackingEvt(trackPath, trackItem1.Level - 1);
                        ts.Add(e);
                        // A match counts as indirect when it was found at a click level but the
                        // converting item, path[1], is different. trackPath[1] is trimmed and
                        // lowercased before it is compared with value.
                        if (trackItem1.Level > 1 && normalizeName(trackPath[1].Keyword) != value)
                            indirectTransCnt = indirectTransCnt + 1;
                        break;
                    }
                    else if ("unit" == type && value == unit && acc == trackItem1.AccName)
                    {
                        e = PathToAGTrackingEvt(trackPath, trackItem1.Level - 1);
                        ts.Add(e);
                        if (trackItem1.Level > 1 && normalizeName(trackPath[1].Unit) != value)
                            indirectTransCnt = indirectTransCnt + 1;
                        break;
                    }
                    else if ("plan" == type && value == plan && acc == trackItem1.AccName)
                    {
                        e = PathToAGTrackingEvt(trackPath, trackItem1.Level - 1);
                        ts.Add(e);
                        if (trackItem1.Level > 1 && normalizeName(trackPath[1].Plan) != value)
                            indirectTransCnt = indirectTransCnt + 1;
                        break;
                    }
                    else if ("acc" == type && acc == trackItem1.AccName)
                    {
                        // An account match keeps the original event whole, and its indirect test
                        // compares account names exactly, without normalizing.
                        ts.Add(evt);
                        if (trackItem1.Level > 1 && trackPath[1].AccName != acc)
                            indirectTransCnt = indirectTransCnt + 1;
                        break;
                    }
                }
            }
            return ts;
        }

        /// <summary>
        /// Follows NextItem to the last item of the chain. Only when that item's type is exactly
        /// "eid" are events kept: those whose eid maps to a name equal to its Value. Any other type
        /// returns an empty list.
        /// </summary>
        public static List<AGTrackingEvt> getAGTrackingEvtsByEname(List<AGTrackingEvt> sourceList, TrackItem pHeader)
        {
            TrackItem curTrackItem = pHeader;
            List<AGTrackingEvt> ts = new List<AGTrackingEvt>(); ;
            while (curTrackItem.NextItem != null)
            {
                curTrackItem = curTrackItem.NextItem;
            }
            string value = curTrackItem.Value;
            string type = curTrackItem.Type;
            int size = sourceList.Count;
            if ("eid".Equals(type))
            {
                for (int k = 0; k < size; k++)
                {
                    AGTrackingEvt evt = sourceList[k];
                    // Each event triggers a linear scan of the configured eid columns.
                    if (value.Equals(getEnameFromEid(evt.EvenTid)))
                    {
                        ts.Add(sourceList[k]);
                    }
                }
            }
            return ts;
        }
    }

    
}
