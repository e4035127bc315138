/*
 * Holds account data for the search-engine layer: budget, regions, quota, balance, cost, payment,
 * excluded IPs and an error text. Most members are properties over private fields, while
 * CompanyName, CanManageClients, CustomerId and Login are public fields. Numeric fields start at
 * -1, arrays and the username at null, and strings that may be appended to start empty, so an
 * object that was never filled in is recognisable by its defaults.
 */
namespace SEAPICommons.common
{
    public class SEAccountInfoBaiduV2
    {
        /// <summary>
        /// 账户预算
        /// 描述：账户的预算，每天消费金额上限。
        /// 是否必填：必填。设置为-1，表示有效值范围内的最大值。
        /// 数据格式：大于50。
        /// 数据类型：Float型。
        /// </summary>
        public double Budget
        {
            get { return budget; }
            set { budget = value; }
        }

        /// <summary>
        /// 账户推广地域
        /// 描述：设置推广地域。
        /// 备注：账户默认为全部区域推广。但地域为“全国”总频代表全部推广不包括港澳台三地，此时获取账户信息接口返回值的推广地域中不包括地域全国。单地域对应的值是该地域的对应ID，省会或直辖市代表全省份或直辖市，如北京、河南；推广地域有单个或多个地域组成，不能为空。全部区域推广则不区分中文和英文全部区域，调用addRegion接口时传入全部区域对应的Id；不能填入地域为“全国”所对应的ID。
        /// 是否必填：必填。
        /// 数据格式：数组。
        /// 数据类型：数组类型。单地域推广传入该地域的对应Id，全部区域推广调用addRegion接口时传入全部区域对应的Id；不能填入地域为“全国”所对应的ID。
        /// 设置recommend=true时，且modify中没有设置时，sd=false，不允许设置。
        /// </summary>
        public string[] Regions
        {
            get { return regions; }
            set { regions = value; }
        }

        /// <summary>
        /// 账户用户ID
        /// 描述：账户用户ID，全网唯一。
        /// 是否必填：空。
        /// 数据类型：Long型。
        /// 数据格式：大于0。
        /// </summary>
        public long Userid
        {
            get { return userid; }
            set { userid = value; }
        }

        /// <summary>
        /// Remaining quota as returned with a response; -1 until a response has filled it in.
        /// </summary>
        public int Rquota
        {
            get { return rquota; }
            set { rquota = value; }
        }

        public string[] OpenDomains
        {
            get { return openDomains; }
            set { openDomains = value; }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so appending to it or calling TrimEnd on it
        /// works on a new object.
        /// </summary>
        public string Error
        {
            get { return error; }
            set { error = value; }
        }

        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        /// <summary>
        /// 账户余额
        /// 描述：账户余额，不可修改
        /// 是否必填：空。
        /// 数据类型：Float型。
        /// 数据格式：无。
        /// </summary>
        public double Balance
        {
            get { return balance; }
            set { balance = value; }
        }

        /// <summary>
        /// 账户当日扣费
        /// 描述：账户扣费，不可修改
        /// 是否必填：空。
        /// 数据类型：Float型。
        /// 数据格式：无。
        /// </summary>
        public double Cost
        {
            get { return cost; }
            set { cost = value; }
        }

        /// <summary>
        /// 账户充值返点金额
        /// 描述：账户充值返点金额，不可修改，代理商账户才有
        /// 是否必填：空。
        /// 数据类型：Float型。
        /// 数据格式：无。
        /// </summary>
        public double Payment
        {
            get { return payment; }
            set { payment = value; }
        }

        /// <summary>
        /// Integer region targets, kept in a field separate from the string Regions; setting one
        /// does not change the other.
        /// </summary>
        public int[] RegionTarget
        {
            get { return regionTarget; }
            set { regionTarget = value; }
        }

        /// <summary>
        /// 账户屏蔽IP
        /// 描述：账户设置的IP黑名单，每行一个IP地址，允许设置多个。格式为：xxx.xxx.xxx.xxx。
        /// 是否必填：空。
        /// 数据类型：数组类型。
        /// 数据类型：设置recommend=true时，且modify中没有设置时，sd=false，不允许设置。
        /// </summary>
        public string[] ExcludeIp
        {
            get { return excludeIp; }
            set { excludeIp = value; }
        }

        /// <summary>
        /// -1 marks an unset id, since valid ids are documented as greater than 0.
        /// </summary>
        private long userid = -1;
        /// <summary>
        /// The default -1 coincides with the value the doc above assigns a meaning to when sent, so
        /// an unset budget passed on unchanged carries that meaning.
        /// </summary>
        private double budget = -1;
        private string[] regions = null;
        private int rquota = -1;
        private string[] openDomains = null;

        /// <summary>
        /// Unlike the -1 defaults, these start empty, false or 0; CustomerId therefore reads 0 when
        /// unset, not -1.
        /// </summary>
        private string error = string.Empty;
        public string CompanyName = string.Empty;
        public bool CanManageClients = false;
        public long CustomerId = 0;
        public string Login = string.Empty;
        private string username = null;
        /// <summary>
        /// Balance, cost and payment start at -1, so a -1 shows the value was never filled from a
        /// response.
        /// </summary>
        private double balance = -1;
        private double cost = -1;
        private double payment = -1;
        private int[] regionTarget = null;
        private string[] excludeIp = null;
    }
}
