using System;
using System.Collections.Generic;

namespace NorraTor.Entity
{
    /// <summary>
    /// One step of a tracking path: the event (level 0), the converting account, plan, unit and
    /// keyword (level 1), then each click level. NextItem links the step that follows.
    /// </summary>
    public class TrackItem
    {
        public int Level { get; set; }
        public string Eid { get; set; }
        public string AccName { get; set; }
        public string Plan { get; set; }
        public string Unit { get; set; }
        public string Keyword { get; set; }
        public string Value { get; set; }
        public string Type { get; set; }
        public string ShapeKey { get; set; }
        public TrackItem NextItem { get; set; }
    }

    /// <summary>
    /// A node of the path graph drawn from tracking items: its value, type, shape and the nodes
    /// it leads to.
    /// </summary>
    public class DNode
    {
        private List<DNode> nextNodes = new List<DNode>();

        public string Value { get; set; }
        public string Type { get; set; }
        public string ShapeKey { get; set; }
        public string AccName { get; set; }
        public List<DNode> NextNodes
        {
            get { return nextNodes; }
            set { nextNodes = value; }
        }
    }

    /// <summary>
    /// Where one watched web site stood on one crawled result page of a keyword: its left and
    /// right ad positions and its natural positions.
    /// </summary>
    public class CatchWebSiteInfoOnePage
    {
        private List<int> catchSemPositionLeft = new List<int>();
        private List<int> catchSemPositionRight = new List<int>();
        private List<int> catchSemRealPositionRight = new List<int>();
        private List<int> catchSeoPosition = new List<int>();

        public int CatchPageNo { get; set; }
        public string KeyWord { get; set; }
        public string WebSite { get; set; }
        public List<int> CatchSemPositionLeft
        {
            get { return catchSemPositionLeft; }
            set { catchSemPositionLeft = value; }
        }
        public List<int> CatchSemPositionRight
        {
            get { return catchSemPositionRight; }
            set { catchSemPositionRight = value; }
        }
        public List<int> CatchSemRealPositionRight
        {
            get { return catchSemRealPositionRight; }
            set { catchSemRealPositionRight = value; }
        }
        public List<int> CatchSeoPosition
        {
            get { return catchSeoPosition; }
            set { catchSeoPosition = value; }
        }
    }

    /// <summary>
    /// One row of a SEM tool run (rank check, bid by rank, search-invalid repair, brand theft):
    /// the keyword it works on, what was found on the result pages and the outcome.
    /// </summary>
    public class AGSEMTool
    {
        public int RunNo { get; set; }
        public int LineNo { get; set; }
        public int SeType { get; set; }
        public int PageNO { get; set; }
        public string Status { get; set; }
        public string Msg { get; set; }
        public string OutputMsg { get; set; }
        public string Details { get; set; }
        public string Plan { get; set; }
        public string Unit { get; set; }
        public string KeyWord { get; set; }
        public string LinkDetail { get; set; }
        public string Agent { get; set; }
        public string AccountName { get; set; }
        public string Localpath { get; set; }
        public string MySemPosition { get; set; }
        public string MySeoPosition { get; set; }
        // empty until the bid tools keep the first rank they find
        public string OldPosition { get; set; } = string.Empty;
        public string OldSeoPosition { get; set; } = string.Empty;
        public string KwStatus { get; set; }
        // double.MinValue until the bid tools read the first bid
        public double Oldbid { get; set; } = double.MinValue;
        public double Curbid { get; set; }
        public DateTime Date { get; set; }
        // filled for each site by BaseSEMTool.InitAllWebSiteInfo as the rows are read
        public Dictionary<string, List<CatchWebSiteInfoOnePage>> AllWebSiteInfo { get; set; } = new Dictionary<string, List<CatchWebSiteInfoOnePage>>();
        public Dictionary<int, string> SeoNo1WebSite { get; set; }
        public Dictionary<int, string> SemLeftNo1WebSite { get; set; }
        public Dictionary<int, string> SemRightNo1WebSite { get; set; }
        public Dictionary<int, int> SemLeftNum { get; set; }
        public Dictionary<int, int> SemRightNum { get; set; }
        // the rank tools add each page's positions to it
        public Dictionary<int, NorraTor.Entity.Parser.SEPosition[]> PResult { get; set; } = new Dictionary<int, NorraTor.Entity.Parser.SEPosition[]>();
    }
}
