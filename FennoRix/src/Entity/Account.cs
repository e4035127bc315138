/*
 * Holds one advertising account row: owner and account ids, login strings, tokens, media and
 * channel ids, budget and balance, the last error, a check time, pause and delete flags, a quota
 * and timestamps. Every field starts at a sentinel value rather than a real one.
 * AccountOperator.AddAccount writes these values as they are, turning null strings into empty
 * strings. UpdateAccount reads the same sentinels as "not set" and leaves those columns out of its
 * SET list.
 */
using System;

namespace FennoRix.Entity
{
    [Serializable]
    public class Account
    {
        //成员变量
        private int id;
        private int cid;
        /// <summary>
        /// Per-cid account number: AddAccount assigns the largest accid already in the cid's table
        /// plus one, and updates and lookups match on cid and accid together.
        /// </summary>
        private int accid;
        private string accname;
        private string accpass;
        private string token;
        private string devtoken;
        private int mediaid;

        private int channelid;
        private string clientid;
        private string mccname;
        private string mccpass;
        private string mccclientid;

        /// <summary>
        /// Budget and Balance are single-precision, so amounts are held to about seven significant
        /// digits on their way into and out of the database.
        /// </summary>
        private float budget;
        private float balance;
        private int errcode;
        private string errmsg;
        /// <summary>
        /// DateTime.MinValue means no check time: BuildAccount leaves it there when the column text
        /// is empty, and UpdateAccount skips the column.
        /// </summary>
        private DateTime checktime;

        private int quota;

        private int pause;

        /// <summary>
        /// GetAccountByAccid only finds rows whose deleteflag is 0; the other lookups in
        /// AccountOperator return rows whatever this flag holds.
        /// </summary>
        private int deleteflag;        
        private DateTime createtime;
        private DateTime updatetime;        

        //属性方法
        /// <summary>
        /// 账户ID，数据库唯一主键(数据库自增长)
        /// </summary>
        public int Id
        {
            set { id = value; }
            get { return id; }
        }

        /// <summary>客户账户ID
        /// <para>Cid</para>
        /// </summary>
        public int Cid
        {
            get { return cid; }
            set { cid = value; }
        }

        /// <summary>广告账户ID
        /// <para>Accid</para>
        /// </summary>
        public int Accid
        {
            get { return accid; }
            set { accid = value; }
        }

        /// <summary>账户名
        /// <para>AccName</para>
        /// </summary>
        public string AccName
        {
            set { accname = value; }
            get { return accname; }
        }

        /// <summary>密码
        /// <para>AccPass</para>
        /// </summary>
        public string AccPass
        {
            set { accpass = value; }
            get { return accpass; }
        }

        /// <summary>令牌
        /// <para>Token</para>
        /// </summary>
        public string Token
        {
            set { token = value; }
            get { return token; }
        }

        /// <summary>发布环境token
        /// <para>DevToken</para>
        /// </summary>
        public string DevToken
        {
            set { devtoken = value; }
            get { return devtoken; }
        }

        /// <summary>媒体ID
        /// <para>MediaId</para>
        /// </summary>
        public int MediaId
        {
            set { mediaid = value; }
            get { return mediaid; }
        }

        /// <summary>渠道类型ID
        /// <para>ChannelId</para>
        /// </summary>
        public int ChannelId
        {
            set { channelid = value; }
            get { return channelid; }
        }

        /// <summary>应用编号
        /// <para>ClientId</para>
        /// </summary>
        public string ClientId
        {
            set { clientid = value; }
            get { return clientid; }
        }

        /// <summary>MccName
        /// <para>MccName</para>
        /// </summary>
        public string MccName
        {
            set { mccname = value; }
            get { return mccname; }
        }

        /// <summary>MccPass
        /// <para>MccPass</para>
        /// </summary>
        public string MccPass
        {
            set { mccpass = value; }
            get { return mccpass; }
        }

        /// <summary>MccClientid
        /// <para>MccClientId</para>
        /// </summary>
        public string MccClientId
        {
            set { mccclientid = value; }
            get { return mccclientid; }
        }

        /// <summary>预算金额
        /// <para>Budget</para>
        /// </summary>
        public float Budget
        {
            set { budget = value; }
            get { return budget; }
        }

        /// <summary>余额
        /// <para>Balance</para>
        /// </summary>
        public float Balance
        {
            set { balance = value; }
            get { return balance; }
        }

        /// <summary>错误码
        /// <para>ErrCode</para>
        /// </summary>
        public int ErrCode
        {
            set { errcode = value; }
            get { return errcode; }
        }

        /// <summary>错误消息
        /// <para>ErrMsg</para>
        /// </summary>
        public string ErrMsg
        {
            set { errmsg = value; }
            get { return errmsg; }
        }

        /// <summary>账户挂起标志
        /// <para>Pause</para>
        /// </summary>
        public int Pause
        {
            set { pause = value; }
            get { return pause; }
        }

        /// <summary>账户删除标志
        /// <para>DeleteFlag</para>
        /// </summary>
        public int DeleteFlag
        {
            set { deleteflag = value; }
            get { return deleteflag; }
        }

        /// <summary>检查时间
        /// <para>CheckTime</para>
        /// </summary>
        public DateTime CheckTime
        {
            set { checktime = value; }
            get { return checktime; }
        }

        /// <summary>广告份额
        /// <para>Quota</para>
        /// </summary>
        public int Quota
        {
            set { quota = value; }
            get { return quota; }
        }
        
        /// <summary>创建日期
        /// <para>CreateTime</para>
        /// </summary>
        public DateTime CreateTime
        {
            set { createtime = value; }
            get { return createtime; }
        }

        /// <summary>修改日期
        /// <para>UpdateTime</para>
        /// </summary> 
        public DateTime UpdateTime
        {
            set { updatetime = value; }
            get { return updatetime; }
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        public Account()
        {
            // These defaults double as "unset" markers: UpdateAccount writes a column only when
            // its field differs from the value set here. A partial update therefore starts from a
            // fresh Account, for example new Account { Accid = 7, Pause = 1 }, which yields SET
            // id=id,pause=1.
            id = -1;
            cid = -1;
            accid = -1;
            accname = null;
            accpass = null;
            token = null;
            devtoken = null;
            mediaid = -1;
            channelid = -1;
            clientid = null;
            mccname = null;
            mccpass = null;
            mccclientid = null;
            // Budget, Balance and Quota default to 0 rather than -1, so for these three fields 0
            // is the skip value in UpdateAccount, and an update cannot store a zero in them.
            budget = 0.0f;
            balance = 0.0f;
            errcode = -1;
            errmsg = null;
            checktime = DateTime.MinValue;
            pause = -1;
            deleteflag = -1;
            quota = 0;
            createtime = DateTime.MinValue;
            updatetime = DateTime.MinValue;
        }
    }
}
