/*
 * Holds one advertising plan as a serialisable set of plain properties: account and search
 * identifiers, a display probability, pause and status codes, a budget, a region, excluded IPs and
 * negative words. The parameterless constructor fills each field with a placeholder value. The
 * full constructor copies every argument and also derives the source string from cid and des1
 * through Utility.GenSrc. The properties do no checking or conversion, so any value, placeholders
 * included, can be read or written.
 */
using FennoRix.Util;
using System;

namespace FennoRix.Entity
{
    /// <summary>
    /// 计划信息
    /// </summary>
    [Serializable()]
    public class Plan
    {
        /// <summary>
        /// 中控内部Id
        /// </summary>
        private int id;
        /// <summary>
        /// cid
        /// </summary>
        private int cid;
        /// <summary>
        /// 账户Id
        /// </summary>
        private int accid;
        /// <summary>
        /// 来源1
        /// </summary>
        private string src1;
        /// <summary>
        /// 搜索Id
        /// </summary>
        private string seid;
        /// <summary>
        /// 计划描述
        /// </summary>
        private string des1;
        /// <summary>
        /// 正常显示概率
        /// </summary>
        private int showprob;
        /// <summary>
        /// 暂停
        /// </summary>
        private int pause;
        /// <summary>
        /// 计划状态
        /// </summary>
        private int status;
        /// <summary>
        /// 地域
        /// </summary>
        private string region;
        /// <summary>
        /// 广泛型否定词
        /// </summary>
        private string negativeWords;
        /// <summary>
        /// 精确型否定词
        /// </summary>
        private string exactNegativeWords;
        /// <summary>
        /// 排除IP地址
        /// </summary>
        private string excludeIp;
        /// <summary>
        /// 预算额度
        /// </summary>
        private float budget;

        /// <summary>
        /// 创建时间
        /// </summary>
        private DateTime createtime;
        /// <summary>
        /// 更新时间
        /// </summary>
        private DateTime updatetime;

        /// <summary>
        /// Neither constructor takes an internal id and both leave it at -1, so it is only ever set
        /// through this property.
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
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
        /// <summary>
        /// Src1 is computed only in the full constructor. Setting Cid or Des1 afterwards does not
        /// recompute it, so Src1 no longer matches them unless it is set here as well.
        /// </summary>
        public string Src1
        {
            get { return src1; }
            set { src1 = value; }
        }
        public string SeId
        {
            get { return seid; }
            set { seid = value; }
        }
        public string Des1
        {
            get { return des1; }
            set { des1 = value; }
        }
        public int ShowProb
        {
            get { return showprob; }
            set { showprob = value; }
        }
        /// <summary>
        /// Pause is an int code, not a bool. The parameterless constructor starts it at -1001
        /// rather than the -1 given to the other integer fields.
        /// </summary>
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
        /// <summary>
        /// Budget is a float that defaults to 0 in the parameterless constructor. Unlike the -1
        /// integer placeholders, that default looks the same as a real zero budget.
        /// </summary>
        public float Budget
        {
            get { return budget; }
            set { budget = value; }
        }
        public string Region
        {
            get { return region; }
            set { region = value; }
        }
        public string ExcludeIp
        {
            get { return excludeIp; }
            set { excludeIp = value; }
        }
        public string NegativeWords
        {
            get { return negativeWords; }
            set { negativeWords = value; }
        }
        public string ExactNegativeWords
        {
            get { return exactNegativeWords; }
            set { exactNegativeWords = value; }
        }
        public DateTime CreateTime
        {
            get { return createtime; }
            set { createtime = value; }
        }
        public DateTime UpdateTime
        {
            get { return updatetime; }
            set { updatetime = value; }
        }

        //对于不更新的数值设定为初始值
        public Plan()
        {
            id = -1;
            cid = -1;
            accid = -1;
            src1 = null;
            seid = null;
            des1 = null;
            region = null;
            excludeIp = null;
            negativeWords = null;           
            exactNegativeWords = null;
            
            showprob = -1;
            pause = -1001;
            status = -1;
            budget = 0;
            
            // DateTime.MinValue is the same marker that Media uses, and MediaOperator.UpdateMedia
            // treats it there as "not set".
            createtime = DateTime.MinValue;
            updatetime = DateTime.MinValue;
        }
        /// <summary>
        /// 广告平台的汇总计划
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="seid"></param>
        /// <param name="des1"></param>
        /// <param name="showprob"></param>
        /// <param name="pause"></param>
        /// <param name="status"></param>
        /// <param name="budget"></param>
        /// <param name="createtime"></param>
        /// <param name="updatetime"></param>
        public Plan(int cid, int accid, string seid, string des1, int showprob, int pause, int status, float budget, string region,string excludeIp,string negativeWords, string exactNegativeWords, DateTime createtime, DateTime updatetime)
        {
            // The arguments are stored without checks, so nulls and negative numbers pass through
            // unchanged.
            id = -1;
            this.cid = cid;

            this.accid = accid;
            this.seid = seid;
            this.des1 = des1;
            // GenSrc is given the cid and des1 arguments rather than the fields, so the order of
            // the assignments above does not affect the result.
            this.src1 = Utility.GenSrc(cid, des1);

            this.showprob = showprob;
            this.pause = pause;
            this.status = status;
            this.budget = budget;

            this.region = region;
            this.excludeIp = excludeIp;
            this.negativeWords = negativeWords;
            this.exactNegativeWords = exactNegativeWords;

            // The timestamps are taken as given. The constructor does not default them to the
            // current time.
            this.createtime = createtime;
            this.updatetime = updatetime;
        }
    }
}
