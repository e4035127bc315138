/*
 * Records one click of a tracking route as plain get/set properties over private fields, and
 * ClickLevel gathers these in LevelClickList under one Rkey. No setter checks its value, so unset
 * strings read null, ints read 0 and IndateTime reads DateTime.MinValue.
 */
using System;

namespace NorraTor.Entity
{
    /// <summary>
    /// One click of a tracking route: its level, time, account, creative texts and visitor.
    /// </summary>
    public class LevelClick
    {
        /// <summary>
        /// Level is an int with no range check. Nothing here keeps the clicks of a list in level
        /// order.
        /// </summary>
        private int level;
        /// <summary>
        /// Date and time are held together, and the DateTime Kind is whatever the caller set, since
        /// no conversion happens here.
        /// </summary>
        private DateTime indateTime;
        private int accid;
        private string accName;
        /// <summary>
        /// Des1 to Des5 are five independent text slots, with no rule on which of them are filled.
        /// </summary>
        private string des1;
        private string des2;
        private string des3;
        private string des4;
        private string des5;
        /// <summary>
        /// IdeaId and MatchType are ints, while CreativeInfo keeps its creative ID as a string, so
        /// matching the two needs a conversion.
        /// </summary>
        private int ideaId;
        private int matchType;
        private string refURL;
        private string searchWord;
        private int uid;
        /// <summary>
        /// Uid is numeric while Uname and Ukey are text, and no link between the three is checked.
        /// </summary>
        private string uname;
        private string ukey;
        /// <summary>
        /// Src3, Channel and Media are free text, stored exactly as given.
        /// </summary>
        private string src3;
        private string channel;
        private string media;

        public int Level
        {
            get { return level; }
            set { level = value; }
        }

        public DateTime IndateTime
        {
            get { return indateTime; }
            set { indateTime = value; }
        }

        public int Accid
        {
            get { return accid; }
            set { accid = value; }
        }

        public string AccName
        {
            get { return accName; }
            set { accName = value; }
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

        public int IdeaId
        {
            get { return ideaId; }
            set { ideaId = value; }
        }

        public int MatchType
        {
            get { return matchType; }
            set { matchType = value; }
        }

        public string RefURL
        {
            get { return refURL; }
            set { refURL = value; }
        }

        public string SearchWord
        {
            get { return searchWord; }
            set { searchWord = value; }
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

        public string Ukey
        {
            get { return ukey; }
            set { ukey = value; }
        }

        public string Src3
        {
            get { return src3; }
            set { src3 = value; }
        }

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
    }
}
