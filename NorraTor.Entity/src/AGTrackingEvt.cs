/*
 * Holds one tracking event: account and user fields, an event id and time, four Evtp strings,
 * several URL and referrer strings, a search word, three region codes, a match type, revenue
 * values and an optional list of ClickLevel items. Every property simply reads or writes its field
 * with no checks. AGREVReport creates its lists up front, but this class leaves both REV and
 * ClickLevelList null until a caller assigns them. Readers must therefore check for null before
 * they index or iterate.
 */
using System;
using System.Collections.Generic;

namespace NorraTor.Entity
{
    /// <summary>
    /// 客户转换API
    /// </summary>
    public class AGTrackingEvt
    {
        private int accid;
        private string accname;
        private string channel;
        private int cid;
        private string des1;
        private string des2;
        private string des3;
        private string des4;
        private string des5;
        private int eventid;
        /// <summary>
        /// EvtDateTime and IndateTime both start as DateTime.MinValue, and no order between them is
        /// enforced.
        /// </summary>
        private DateTime evtdatetime;
        private string evtp1;
        private string evtp2;
        private string evtp3;
        private string evtp4;
        private DateTime indatetime;
        private string inurl;
        private int matchtype;
        private string media;
        /// <summary>
        /// Orev is one double held apart from the REV array; setting either leaves the other
        /// unchanged.
        /// </summary>
        private double orev;
        private string param;
        private string refurl;
        private string refwebsite;
        /// <summary>
        /// Region1 to Region3 default to 0, which the class cannot tell apart from an explicitly
        /// assigned 0.
        /// </summary>
        private int region1;
        private int region2;
        private int region3;
        /// <summary>
        /// REV is null until assigned, and its length is whatever the caller creates. The class
        /// fixes no size, so bounds checks belong to the reader.
        /// </summary>
        private double[] rev;
        private string rkey;
        private string searchword;
        private string tid;
        private int uid;
        private string ukey;
        private string uname;
        private string userid;
        private string userip;
        private string src3;
        /// <summary>
        /// Starts null rather than empty, so the getter can hand back null.
        /// </summary>
        private List<ClickLevel> clickLevelList = null;

        /// <summary>
        /// Sets nothing beyond the field defaults: strings, REV and ClickLevelList are null,
        /// numbers are 0 and both dates are DateTime.MinValue.
        /// </summary>
        public AGTrackingEvt() { }

        public string Channel
        {
            get { return channel; }
            set { channel = value; }
        }

        public string Media
        {
            get { return media; }
            set { media = value; }
        }

        public string Src3
        {
            get { return src3; }
            set { src3 = value; }
        }

        public int Accid
        {
            get { return accid; }
            set { accid = value; }
        }

        public string AccName
        {
            get { return accname; }
            set { accname = value; }
        }

        public int Cid
        {
            get { return cid; }
            set { cid = value; }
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

        /// <summary>
        /// EvenTid reads and writes the eventid field.
        /// </summary>
        public int EvenTid
        {
            get { return eventid; }
            set { eventid = value; }
        }

        public DateTime EvtDateTime
        {
            get { return evtdatetime; }
            set { evtdatetime = value; }
        }

        public string Evtp1
        {
            get { return evtp1; }
            set { evtp1 = value; }
        }

        public string Evtp2
        {
            get { return evtp2; }
            set { evtp2 = value; }
        }

        public string Evtp3
        {
            get { return evtp3; }
            set { evtp3 = value; }
        }

        public string Evtp4
        {
            get { return evtp4; }
            set { evtp4 = value; }
        }

        public DateTime IndateTime
        {
            get { return indatetime; }
            set { indatetime = value; }
        }

        public string InURL
        {
            get { return inurl; }
            set { inurl = value; }
        }

        public int MatchType
        {
            get { return matchtype; }
            set { matchtype = value; }
        }

        public double Orev
        {
            get { return orev; }
            set { orev = value; }
        }

        public string Param
        {
            get { return param; }
            set { param = value; }
        }

        public string RefURL
        {
            get { return refurl; }
            set { refurl = value; }
        }

        public string RefWebsite
        {
            get { return refwebsite; }
            set { refwebsite = value; }
        }

        public int Region1
        {
            get { return region1; }
            set { region1 = value; }
        }

        public int Region2
        {
            get { return region2; }
            set { region2 = value; }
        }

        public int Region3
        {
            get { return region3; }
            set { region3 = value; }
        }

        /// <summary>
        /// The getter returns the stored array itself, so writing an element through it changes
        /// this event's values.
        /// </summary>
        public double[] REV
        {
            get { return rev; }
            set { rev = value; }
        }

        public string Rkey
        {
            get { return rkey; }
            set { rkey = value; }
        }

        public string SearchWord
        {
            get { return searchword; }
            set { searchword = value; }
        }

        public string Tid
        {
            get { return tid; }
            set { tid = value; }
        }

        public int Uid
        {
            get { return uid; }
            set { uid = value; }
        }

        public string Ukey
        {
            get { return ukey; }
            set { ukey = value; }
        }

        public string Uname
        {
            get { return uname; }
            set { uname = value; }
        }

        public string UserId
        {
            get { return userid; }
            set { userid = value; }
        }

        public string UserIp
        {
            get { return userip; }
            set { userip = value; }
        }

        /// <summary>
        /// Returns the stored list reference, so items added through it are seen by every holder of
        /// this event.
        /// </summary>
        public List<ClickLevel> ClickLevelList
        {
            get { return clickLevelList; }
            set { clickLevelList = value; }
        }
    }
}
