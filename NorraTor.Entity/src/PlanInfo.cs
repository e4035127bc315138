/*
 * Holds one campaign row as plain fields, read and written through matching properties with no
 * checks or conversion. Because it derives from OperateInfo, the same object also carries the
 * row's line number, result text and message. A bulk operation can therefore report its outcome
 * per campaign.
 */
using System;

namespace NorraTor.Entity
{
    /// <summary>
    /// A campaign (plan) row of a bulk operation or an account download.
    /// </summary>
    public class PlanInfo : OperateInfo
    {
        private string accName;
        private string id;
        private string name;
        /// <summary>
        /// Budget is kept as text, so an empty or non-numeric value passes through unchanged, and
        /// any parsing is left to the caller.
        /// </summary>
        private string budget;
        /// <summary>
        /// Pause is text as well, not a bool, so it is stored in whatever form the source gives.
        /// </summary>
        private string pause;
        /// <summary>
        /// Device is an int with no range check here and reads as 0 until set.
        /// </summary>
        private int device;
        /// <summary>
        /// PriceRatio is a double that defaults to 0.0, and nothing here limits its range.
        /// </summary>
        private double priceRatio;
        private string regionTarget;
        private string schedule;
        /// <summary>
        /// DateTime fields that are never set keep DateTime.MinValue, the type's default, so a
        /// campaign with no begin or end time given reads back as that value.
        /// </summary>
        private DateTime beginTime;
        private DateTime endTime;
        private int mediaID;
        /// <summary>
        /// The word list and its count are separate fields. Setting NegativeWords leaves
        /// NegativeWordsCount as it was, so whoever fills the row sets both.
        /// </summary>
        private string negativeWords;
        private int negativeWordsCount;
        /// <summary>
        /// The same holds for ExactNegativeWords and ExactNegativeWordsCount, which are likewise
        /// set independently.
        /// </summary>
        private string exactNegativeWords;
        private int exactNegativeWordsCount;

        /// <summary>
        /// 账户名
        /// </summary>
        public string AccName
        {
            get { return accName; }
            set { accName = value; }
        }

        /// <summary>
        /// 计划ID
        /// </summary>
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 计划名
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 预算
        /// </summary>
        public string Budget
        {
            get { return budget; }
            set { budget = value; }
        }

        /// <summary>
        /// 暂停
        /// </summary>
        public string Pause
        {
            get { return pause; }
            set { pause = value; }
        }

        /// <summary>
        /// 设备
        /// </summary>
        public int Device
        {
            get { return device; }
            set { device = value; }
        }

        /// <summary>
        /// 出价比例
        /// </summary>
        public double PriceRatio
        {
            get { return priceRatio; }
            set { priceRatio = value; }
        }

        /// <summary>
        /// 推广地域
        /// </summary>
        public string RegionTarget
        {
            get { return regionTarget; }
            set { regionTarget = value; }
        }

        /// <summary>
        /// 推广时段
        /// </summary>
        public string Schedule
        {
            get { return schedule; }
            set { schedule = value; }
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime BeginTime
        {
            get { return beginTime; }
            set { beginTime = value; }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }

        /// <summary>
        /// 媒体ID
        /// </summary>
        public int MediaID
        {
            get { return mediaID; }
            set { mediaID = value; }
        }

        /// <summary>
        /// 否定关键词
        /// </summary>
        public string NegativeWords
        {
            get { return negativeWords; }
            set { negativeWords = value; }
        }

        /// <summary>
        /// 否定关键词数
        /// </summary>
        public int NegativeWordsCount
        {
            get { return negativeWordsCount; }
            set { negativeWordsCount = value; }
        }

        /// <summary>
        /// 精确否定关键词
        /// </summary>
        public string ExactNegativeWords
        {
            get { return exactNegativeWords; }
            set { exactNegativeWords = value; }
        }

        /// <summary>
        /// 精确否定关键词数
        /// </summary>
        public int ExactNegativeWordsCount
        {
            get { return exactNegativeWordsCount; }
            set { exactNegativeWordsCount = value; }
        }
    }
}
