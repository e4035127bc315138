/*
 * Holds one dated row of delivery figures (impressions, clicks, cost, cpc and position) for an
 * item identified by cid, accid, src1 to src3, des3, ukey and url. Every field starts at 0, an
 * empty string or the current local time, and the full constructor overwrites all of them except
 * id. The static GenUKey joins cid, accid and three names into one lowercase underscore-separated
 * string through makeKey and returns Utility.MD5 of that string.
 */
using System;
using FennoRix.Util;

namespace FennoRix.Operation
{
    public class IdeaCost
    {
        #region Properties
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
        public string Des3
        {
            get { return des3; }
            set { des3 = value; }
        }
        public string Ukey
        {
            get { return ukey; }
            set { ukey = value; }
        }
        public string URL
        {
            get { return url; }
            set { url = value; }
        }
        public DateTime DateLine
        {
            get { return dateLine; }
            set { dateLine = value; }
        }
        public float Impression
        {
            get { return impression; }
            set { impression = value; }
        }
        public float Click
        {
            get { return click; }
            set { click = value; }
        }
        public float Cost
        {
            get { return cost; }
            set { cost = value; }
        }
        public float Cpc
        {
            get { return cpc; }
            set { cpc = value; }
        }
        public float Position
        {
            get { return position; }
            set { position = value; }
        }
        public DateTime CreateTime
        {
            get { return createTime; }
            set { createTime = value; }
        }
        public DateTime UpdateTime
        {
            get { return updateTime; }
            set { updateTime = value; }
        }
        #endregion
        #region Declarations
        private int id = 0;
        private int cid = 0;
        private int accid = 0;
        private string src1 = "";
        private string src2 = "";
        private string src3 = "";
        private string des3 = "";
        private string ukey = "";
        private string url = "";
        private DateTime dateLine = DateTime.Now;//使用统计日期
        private float impression = 0;
        private float click = 0;
        private float cost = 0;
        private float cpc = 0;
        private float position = 0;
        private DateTime createTime = DateTime.Now;
        private DateTime updateTime = DateTime.Now;
        #endregion

        public IdeaCost()
        {

        }
        /// <summary>
        /// id is not a parameter, so it keeps its initial 0.
        /// </summary>
        public IdeaCost(int cid, int accid, string src1, string src2, string src3, string des3, string ukey,
            DateTime dateLine, float impression, float click, float cost, float cpc, float position,
            String url, DateTime createTime, DateTime updateTime)
        {
            this.cid = cid;
            this.accid = accid;
            this.src1 = src1;
            this.src2 = src2;
            this.src3 = src3;
            this.des3 = des3;
            this.ukey = ukey;
            this.dateLine = dateLine;
            this.impression = impression;
            this.click = click;
            this.cost = cost;
            this.cpc = cpc;
            this.position = position;
            this.url = url;
            this.createTime = createTime;
            this.updateTime = updateTime;
        }

        /// <summary>
        /// The key is built in this argument order. For cid 12, accid 3 and names "A", "B", "C",
        /// makeKey gives "12_3_a_b_c", which is then hashed; swapping two names changes the key.
        /// </summary>
        public static String GenUKey(int cid, int accid, string campname, string gpname, string seid)
        {
            String keyw;
            String[] args = { Convert.ToString(cid), Convert.ToString(accid), campname,gpname,seid};
            keyw = makeKey(args);
            return Utility.MD5(keyw);

        }
        /// <summary>
        /// //用于生成MD5字符串加密的字符串,单元分割
        /// </summary>
        /// <param name="parts"></param>
        /// <returns></returns>
        private static String makeKey(String[] parts)
        {
            // Each part except the last gets a trailing "_". A null part concatenates as an empty
            // string, so the separators stay in place.
            String ret = "";
            for (int i = 0; i < parts.Length - 1; i++)
            {
                ret = ret + parts[i] + "_";
            }
            // This guard stops the last part from being added when nothing was joined. A
            // one-element array therefore returns "", and an empty array never reaches the
            // parts[-1] index.
            if (ret.Length > 1)
            {
                ret = ret + parts[parts.Length - 1];
            }
            // The whole key is lower-cased, so names that differ only in letter case produce the
            // same string and the same MD5.
            return ret.ToLower();
        }
    }
}
