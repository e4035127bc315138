/*
 * Holds one report row: account identifiers and name, seven Des and five Src strings, summed
 * impressions, cost and clicks, bid and position data, and several lists of revenue items. Every
 * property is a plain getter and setter with no checks, so any value, including null, is stored as
 * given. No member computes a value from another. Totals such as TotalCPC and ROI are kept exactly
 * as the caller assigns them.
 */
using System;
using System.Collections.Generic;

namespace NorraTor.Entity
{
    /// <summary>
    /// Each instance creates its seven lists empty. Their setters still accept null, so code that
    /// swaps a list for null must check it before the next read.
    /// </summary>
    public class AGREVReport
    {
        private int cid;
        private int accid;
        private string accname;
        private string ideaurl; //新增
        private int uv;//新增：访客数
        private int arrive;
        /// <summary>
        /// Startdiff and Enddiff start as DateTime.MinValue, and no order between them is enforced
        /// here.
        /// </summary>
        private DateTime startdiff;
        private DateTime enddiff;

        /// <summary>
        /// Sumimp and Sumcost are doubles while Sumclick is an int, so clicks hold whole counts
        /// only, up to int.MaxValue (2,147,483,647).
        /// </summary>
        private double sumimp;
        private double sumcost;
        private int sumclick;
        /// <summary>
        /// TotalCPC is stored, not derived. Setting Sumcost or Sumclick leaves it unchanged, so a
        /// caller that updates either total must reassign TotalCPC itself.
        /// </summary>
        private double totalCPC;
        /// <summary>
        /// Des1 to Des7 and Src1 to Src5 are independent strings that start null, unlike the list
        /// fields, which start empty.
        /// </summary>
        private string des1;
        private string des2;
        private string des3;
        private string des4;
        private string des5;
        private string des6;
        private string des7;
        private string src1;
        private string src2;
        private string src3;
        private string src4;
        private string src5;
        /// <summary>
        /// Bid is a double, while Matchtype, Pause and Status are plain ints that start at 0 and
        /// are stored without any range check.
        /// </summary>
        private double bid;
        private int matchtype;
        private int pause;
        private int status;
        /// <summary>
        /// Rev holds AGREV items, and Rev1 to Rev5 and OrevTracking hold AGLevelREV items. Each
        /// getter returns the live list, so adding to it changes this report, not a copy.
        /// </summary>
        private List<AGREV> rev = new List<AGREV>();
        private List<AGLevelREV> rev1 = new List<AGLevelREV>();
        private List<AGLevelREV> rev2 = new List<AGLevelREV>();
        private List<AGLevelREV> rev3 = new List<AGLevelREV>();
        private List<AGLevelREV> rev4 = new List<AGLevelREV>();
        private List<AGLevelREV> rev5 = new List<AGLevelREV>();
        /// <summary>
        /// Orev is a single double kept apart from OrevTracking; neither is recomputed from the
        /// other.
        /// </summary>
        private double orev;
        private List<AGLevelREV> orevTracking = new List<AGLevelREV>();
        /// <summary>
        /// Position is a double and Qs an int; both start at 0 and are stored as assigned.
        /// </summary>
        private double position;
        private int qs;
        private int revsrcid;
        private int uid;
        private string uname;
        private string seid;
        /// <summary>
        /// ROI is stored as assigned. Nothing in the class relates it to Orev, Sumcost or the Rev
        /// lists, so changing those leaves ROI as it was.
        /// </summary>
        private double roi;

        private int tag;

        private string kwurl;
        private string kwtrackingurl;

        /// <summary>
        /// Createtime and Updatetime start as DateTime.MinValue, and no member of the class sets
        /// them on its own.
        /// </summary>
        private DateTime createtime;
        private DateTime updatetime;

        
        public int Cid
        {
            get { return cid; }
            set { cid = value; }
        }

        public int Accid
        {
            get { return accid; }
            set { accid = value; }
        }

        public string Accname
        {
            get { return accname; }
            set { accname = value; }
        }
        
        public string Ideaurl
        {
            get { return ideaurl; }
            set { ideaurl = value; }
        }

        public int Uv
        {
            get { return uv; }
            set { uv = value; }
        }

        public int Arrive
        {
            get { return arrive; }
            set { arrive = value; }
        }

        public DateTime Enddiff
        {
            get { return enddiff; }
            set { enddiff = value; }
        }

        public DateTime Startdiff
        {
            get { return startdiff; }
            set { startdiff = value; }
        }

        public double Sumimp
        {
            get { return sumimp; }
            set { sumimp = value; }
        }

        public double Sumcost
        {
            get { return sumcost; }
            set { sumcost = value; }
        }

        public int Sumclick
        {
            get { return sumclick; }
            set { sumclick = value; }
        }

        public double TotalCPC
        {
            get { return totalCPC; }
            set { totalCPC = value; }
        }

        public string Des1
        {
            get { return des1; }
            set { des1 = value; }
        }

        public string Des2
        {
            get { return des2; }
            set { des2 = value; }
        }

        public string Des3
        {
            get { return des3; }
            set { des3 = value; }
        }

        public string Des4
        {
            get { return des4; }
            set { des4 = value; }
        }

        public string Des5
        {
            get { return des5; }
            set { des5 = value; }
        }

        public string Des6
        {
            get { return des6; }
            set { des6 = value; }
        }

        public string Des7
        {
            get { return des7; }
            set { des7 = value; }
        }

        public string Src1
        {
            get { return src1; }
            set { src1 = value; }
        }

        public string Src2
        {
            get { return src2; }
            set { src2 = value; }
        }

        public string Src3
        {
            get { return src3; }
            set { src3 = value; }
        }

        public string Src4
        {
            get { return src4; }
            set { src4 = value; }
        }

        public string Src5
        {
            get { return src5; }
            set { src5 = value; }
        }

        public double Bid
        {
            get { return bid; }
            set { bid = value; }
        }

        public int Matchtype
        {
            get { return matchtype; }
            set { matchtype = value; }
        }

        public int Pause
        {
            get { return pause; }
            set { pause = value; }
        }

        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        public List<AGREV> Rev
        {
            get { return rev; }
            set { rev = value; }
        }

        /// <summary>
        /// Assigning a list replaces the reference. The previous list stays with whoever still
        /// holds it and is no longer part of this report.
        /// </summary>
        public List<AGLevelREV> Rev1
        {
            get { return rev1; }
            set { rev1 = value; }
        }

        public List<AGLevelREV> Rev2
        {
            get { return rev2; }
            set { rev2 = value; }
        }

        public List<AGLevelREV> Rev3
        {
            get { return rev3; }
            set { rev3 = value; }
        }

        public List<AGLevelREV> Rev4
        {
            get { return rev4; }
            set { rev4 = value; }
        }

        public List<AGLevelREV> Rev5
        {
            get { return rev5; }
            set { rev5 = value; }
        }

        public double Orev
        {
            get { return orev; }
            set { orev = value; }
        }

        public List<AGLevelREV> OrevTracking
        {
            get { return orevTracking; }
            set { orevTracking = value; }
        }

        public double Position
        {
            get { return position; }
            set { position = value; }
        }

        public int Qs
        {
            get { return qs; }
            set { qs = value; }
        }

        public int Revsrcid
        {
            get { return revsrcid; }
            set { revsrcid = value; }
        }

        public int Uid
        {
            get { return uid; }
            set { uid = value; }
        }

        public string Uname
        {
            get { return uname; }
            set { uname = value; }
        }

        public string Seid
        {
            get { return seid; }
            set { seid = value; }
        }

        public double ROI
        {
            get { return roi; }
            set { roi = value; }
        }

        public int Tag
        {
            get { return tag; }
            set { tag = value; }
        }
        
        public string Kwurl
        {
            get { return kwurl; }
            set { kwurl = value; }
        }

        public string Kwtrackingurl
        {
            get { return kwtrackingurl; }
            set { kwtrackingurl = value; }
        }
        

        public DateTime Createtime
        {
            get { return createtime; }
            set { createtime = value; }
        }

        public DateTime Updatetime
        {
            get { return updatetime; }
            set { updatetime = value; }
        }
    }
}
