/*
 * Carries one date's keyword figures for one account of one customer as plain get/set properties
 * with no logic. Each setter stores its value as given, so any totals, ratios or consistency
 * checks between the figures belong where the object is filled or read. Fields never set keep
 * their defaults: 0, 0.0 or DateTime.MinValue.
 */
using System;

namespace NorraTor.Entity
{
    /// <summary>
    /// Keyword analysis figures of an account for one date.
    /// </summary>
    public class AnalysisDataRes
    {
        private int cid;
        private int accID;
        /// <summary>
        /// This is a full DateTime and nothing here strips the time part. A caller that groups rows
        /// by day depends on how the value was set.
        /// </summary>
        private DateTime dateLine;
        /// <summary>
        /// Most measures come in pairs: a total and a keyword count for it, as with IMP and IMPKW
        /// or Click and ClickKW. The class never checks that a count stays at or below its total.
        /// </summary>
        private int imp;
        private int impkw;
        private int click;
        private int clickKW;
        /// <summary>
        /// Cost and OREV are doubles, so sums built from them can show floating-point rounding; for
        /// example, 0.1 + 0.2 gives 0.30000000000000004.
        /// </summary>
        private double cost;
        private double costKW;
        private double orev;
        private double orevkw;
        /// <summary>
        /// Valid and Intvalid are separate counters, and the class does not require them to add up
        /// to any other field.
        /// </summary>
        private int valid;
        private int intvalid;
        /// <summary>
        /// MatchType sits beside three counters, MatchType1 to MatchType3. No code here keeps
        /// MatchType equal to their sum, so each value is read as it was stored.
        /// </summary>
        private int matchType;
        private int matchType1;
        private int matchType2;
        private int matchType3;
        /// <summary>
        /// QS and Quality1 to Quality3 follow the same pattern as the match fields: a main value
        /// plus three separate ints, with no link enforced between them.
        /// </summary>
        private int qs;
        private int quality1;
        private int quality2;
        private int quality3;

        /// <summary>
        /// 客户ID
        /// </summary>
        public int CID
        {
            get { return cid; }
            set { cid = value; }
        }

        /// <summary>
        /// 账户ID
        /// </summary>
        public int AccID
        {
            get { return accID; }
            set { accID = value; }
        }

        /// <summary>
        /// 日期
        /// </summary>
        public DateTime DateLine
        {
            get { return dateLine; }
            set { dateLine = value; }
        }

        /// <summary>
        /// 展现
        /// </summary>
        public int IMP
        {
            get { return imp; }
            set { imp = value; }
        }

        /// <summary>
        /// 有展现关键词数
        /// </summary>
        public int IMPKW
        {
            get { return impkw; }
            set { impkw = value; }
        }

        /// <summary>
        /// 点击
        /// </summary>
        public int Click
        {
            get { return click; }
            set { click = value; }
        }

        /// <summary>
        /// 有点击关键词数
        /// </summary>
        public int ClickKW
        {
            get { return clickKW; }
            set { clickKW = value; }
        }

        /// <summary>
        /// 消费
        /// </summary>
        public double Cost
        {
            get { return cost; }
            set { cost = value; }
        }

        /// <summary>
        /// 有消费关键词数
        /// </summary>
        public double CostKW
        {
            get { return costKW; }
            set { costKW = value; }
        }

        /// <summary>
        /// 收益
        /// </summary>
        public double OREV
        {
            get { return orev; }
            set { orev = value; }
        }

        /// <summary>
        /// 有收益关键词数
        /// </summary>
        public double OREVKW
        {
            get { return orevkw; }
            set { orevkw = value; }
        }

        /// <summary>
        /// 有效
        /// </summary>
        public int Valid
        {
            get { return valid; }
            set { valid = value; }
        }

        /// <summary>
        /// 无效
        /// </summary>
        public int Intvalid
        {
            get { return intvalid; }
            set { intvalid = value; }
        }

        /// <summary>
        /// 匹配方式
        /// </summary>
        public int MatchType
        {
            get { return matchType; }
            set { matchType = value; }
        }

        /// <summary>
        /// 精确
        /// </summary>
        public int MatchType1
        {
            get { return matchType1; }
            set { matchType1 = value; }
        }

        /// <summary>
        /// 短语
        /// </summary>
        public int MatchType2
        {
            get { return matchType2; }
            set { matchType2 = value; }
        }

        /// <summary>
        /// 广泛
        /// </summary>
        public int MatchType3
        {
            get { return matchType3; }
            set { matchType3 = value; }
        }

        /// <summary>
        /// 质量度
        /// </summary>
        public int QS
        {
            get { return qs; }
            set { qs = value; }
        }

        /// <summary>
        /// 质量度1
        /// </summary>
        public int Quality1
        {
            get { return quality1; }
            set { quality1 = value; }
        }

        /// <summary>
        /// 质量度2
        /// </summary>
        public int Quality2
        {
            get { return quality2; }
            set { quality2 = value; }
        }

        /// <summary>
        /// 质量度3
        /// </summary>
        public int Quality3
        {
            get { return quality3; }
            set { quality3 = value; }
        }
    }
}
