/*
 * Translates between the remote API's codes and the values and text the rest of the program uses.
 * It covers failure codes to message text, keyword and creative status codes to labels, SE-side
 * status and match-type codes to AG-side ones and back, and free-form match-type strings to their
 * numeric form. Lookups rest on three dictionaries. The two status tables are filled in the
 * constructor, while the large failure-message table is built only on the first GetErrorMessge
 * call and then reused for the life of the instance. Unknown non-null codes get a fallback rather
 * than an exception: a placeholder text with the code embedded, -1, or the broad match type.
 */
using SEAPICommons.common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SEAPICommons.API.sogou
{
    public class SogouAPIInfoService : BaseService, IAPIInfoService
    {
        /// <summary>
        /// Maps failure code text to message text. It stays null until the first GetErrorMessge
        /// call, which fills it through initMessageMap.
        /// </summary>
        private Dictionary<string, string> _messageMap = null;

        #region 当前账户状态描述信息

        /// <summary>
        /// Keys "31" to "35" are the same codes that GetAGStatus accepts in integer form.
        /// </summary>
        private Dictionary<string, string> _keywordStatusMap = null;
        /// <summary>
        /// Creative status codes use their own key range, "41" to "44", so a keyword code such as
        /// "31" is not found here and yields the unknown label.
        /// </summary>
        private Dictionary<string, string> _creativeStatusMap = null;

        /// <summary>
        /// Both status tables are built here, before any property or status lookup can run, so
        /// those getters and lookups never see a null table.
        /// </summary>
        public SogouAPIInfoService()
        {
            initKeywordStatusMap();
            initCreativeStatusMap();
        }

        /// <summary>
        /// Returns the same dictionary instance that GetKeywordStatus reads, so an entry added or
        /// changed through it also changes what GetKeywordStatus returns.
        /// </summary>
        public Dictionary<string, string> KeywordStatusMap
        {
            get { return _keywordStatusMap; }
        }

        /// <summary>
        /// Like KeywordStatusMap, this hands out the live table that GetCreativeStatus reads, not a
        /// copy.
        /// </summary>
        public Dictionary<string, string> CreativeStatusMap
        {
            get { return _creativeStatusMap; }
        }
        #endregion

        /// <summary>
        /// A null or empty code returns an empty string before the message table is even built. A
        /// listed code returns its text. An unlisted one, e.g. "999", returns the unknown-error
        /// text with "999" inserted before the closing parenthesis. A few entries, such as
        /// "1005001", map to the code string itself, so the caller gets the bare code back.
        /// </summary>
        public string GetErrorMessge(string failureCode)
        {
            if (string.IsNullOrEmpty(failureCode))
                return string.Empty;

            // Builds the table on the first call only; later calls find it non-null and return at
            // once.
            initMessageMap();

            if (_messageMap.ContainsKey(failureCode))
            {
                string msg=string.Empty;

                _messageMap.TryGetValue(failureCode, out msg);

                return msg;
            }
            else
            {
                // failureCode is already a string, so the ToString call yields it unchanged.
                return "未知错误(错误代码：" + failureCode.ToString() + ")";
            }
        }

        /// <summary>
        /// Extracts the integer between the first '[' and the first ']' of a failure position text,
        /// e.g. "keywords[3].price" gives 3. If either bracket is missing, the method returns -1
        /// without parsing.
        /// </summary>
        public int GetFailurePosition(string position)
        {
            int index = -1;
            int left = position.IndexOf('[');
            if (left == -1) return index;
            // Both searches start from the beginning of the text, so with several brackets, as in
            // "a[2].b[5]", only the first index, 2, is returned.
            int right = position.IndexOf(']');
            if (right == -1) return index;

            // TryParse sets index to 0 when the bracketed text is not a number, so "items[x]"
            // returns 0 rather than -1.
            int.TryParse(position.Substring(left + 1, right - left - 1), out index);
            return index;
        }

        /// <summary>
        /// Looks up the code exactly as given, without trimming: "35" matches, but " 35" falls
        /// through to the unknown label with the raw code in parentheses.
        /// </summary>
        public string GetKeywordStatus(string seStatus)
        {
            if (_keywordStatusMap.ContainsKey(seStatus))
            {
                return _keywordStatusMap[seStatus];
            }
            else
                return "未知(" + seStatus + ")";
        }

        /// <summary>
        /// Same lookup as GetKeywordStatus against the creative table. For example, "44" returns
        /// its label while "45" returns the unknown label with 45 in parentheses.
        /// </summary>
        public string GetCreativeStatus(string seStatus)
        {
            if (_creativeStatusMap.ContainsKey(seStatus))
            {
                return _creativeStatusMap[seStatus];
            }
            else
                return "未知(" + seStatus + ")";
        }

        /// <summary>
        /// Converts an SE status code to the AG status number. GetSEStatus is its exact inverse,
        /// e.g. 33 gives 1 here and 1 gives 33 there. Codes outside 31 to 35, including the
        /// creative codes 41 to 44, give -1.
        /// </summary>
        public int GetAGStatus(int seStatus)
        {
            switch (seStatus)
            {
                case 31:
                    return 3;
                case 32:
                    return 4;
                case 33:
                    return 1;
                case 34:
                    return 2;
                case 35:
                    return 0;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Any value outside 0 to 4 gives -1, which marks a status with no SE counterpart. The five
        /// pairs match GetAGStatus one for one, so a round trip returns the starting value.
        /// </summary>
        public int GetSEStatus(int agStatus)
        {
            switch (agStatus)
            {
                case 0:
                    return 35;
                case 1:
                    return 33;
                case 2:
                    return 34;
                case 3:
                    return 31;
                case 4:
                    return 32;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Turns SE match type 0, 1 and 2 into EXACT, BROAD and PHRASE. Any other number also gives
        /// BROAD, so the result alone cannot tell an unknown code from a real broad match.
        /// GetSEMatchType maps these three names back to 0, 1 and 2.
        /// </summary>
        public string GetAGMatchType(int seMatchType)
        {
            switch (seMatchType)
            {
                case 0:
                    return "EXACT";
                case 1:
                    return "BROAD";
                case 2:
                    return "PHRASE";
                default:
                    return "BROAD";
            }
        }

        /// <summary>
        /// The input is trimmed and upper-cased first, so " exactmatch " counts as EXACT. The
        /// Chinese labels are matched as substrings, so any text containing one of them matches.
        /// Unrecognised text falls back to 1, the same value as broad; CheckMatchType tells the two
        /// cases apart.
        /// </summary>
        public int GetSEMatchType(string agMatchType)
        {
            //精确 -> 0,
            //广泛 -> 1
            //词组 -> 2

            agMatchType = agMatchType.Trim().ToUpper();
            // The tests run in the order exact, broad, phrase. A string that contains both the
            // exact and the phrase Chinese label therefore resolves to 0.
            if (agMatchType == "EXACT" || agMatchType == "EXACTMATCH" || agMatchType.Contains("精确"))
            {
                return 0;
            }
            else if (agMatchType == "BROAD" || agMatchType == "BROADMATCH" || agMatchType == "ABROAD" || agMatchType == "ABROADMATCH" || agMatchType.Contains("广泛"))
            {
                return 1;
            }
            else if (agMatchType == "PHRASE" || agMatchType == "PHRASEMATCH" || agMatchType.Contains("词组"))
            {
                return 2;
            }
            else
                return 1;
        }

        /// <summary>
        /// Accepts exactly the spellings that GetSEMatchType recognises, English forms and Chinese
        /// substrings alike. A true result therefore means GetSEMatchType's answer came from a real
        /// match and not from its broad fallback. The same trimming and upper-casing is applied
        /// first, so the two methods agree on spacing and letter case.
        /// </summary>
        public bool CheckMatchType(string matchType)
        {
            matchType = matchType.Trim().ToUpper();
            if (matchType == "EXACT" || matchType == "EXACTMATCH" || matchType.Contains("精确") ||
                matchType == "PHRASE" || matchType == "PHRASEMATCH" || matchType.Contains("词组") ||
                matchType == "BROAD" || matchType == "BROADMATCH" || matchType == "ABROAD" || matchType == "ABROADMATCH" || matchType.Contains("广泛"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only the three bare names EXACT, PHRASE and BROAD are matched after trimming and
        /// upper-casing. Suffixed forms such as "EXACTMATCH", which GetSEMatchType accepts, and any
        /// unknown text all get the broad label.
        /// </summary>
        public string TransMatchType_CN(string agMatchType)
        {
            agMatchType = agMatchType.Trim().ToUpper();
            switch (agMatchType)
            {
                case "EXACT":
                    return "精确";
                case "PHRASE":
                    return "词组";
                case "BROAD":
                    return "广泛";
            }

            return "广泛";
        }

        /// <summary>
        /// Each code may appear only once, because Dictionary.Add throws ArgumentException on a
        /// duplicate key, and that would surface on the first GetErrorMessge call. Keys are plain
        /// strings, so entries may be listed in any order. Lookups need the exact text, e.g.
        /// "1020006", with no leading zeros or spaces.
        /// </summary>
        private void initMessageMap()
        {
            if (_messageMap == null)
            {
                _messageMap = new Dictionary<string, string>();
                #region
                _messageMap.Add(@"1","用户Id不存在");
                _messageMap.Add(@"2","用户操作没权限");
                _messageMap.Add(@"3","系统错误");
                _messageMap.Add(@"4","参数为空");
                _messageMap.Add(@"5","请求头里缺少用户名");
                _messageMap.Add(@"6","无效的用户名");
                _messageMap.Add(@"7","请求头里缺少密码");
                _messageMap.Add(@"8","密码错误");
                _messageMap.Add(@"9","请求头里缺少token");
                _messageMap.Add(@"10","无效的token");
                _messageMap.Add(@"18","配额不足");
                _messageMap.Add(@"22","请求头里缺少代理商密码");
                _messageMap.Add(@"23","无效的代理商用户名");
                _messageMap.Add(@"24","代理商密码错误");
                _messageMap.Add(@"25","您不是API用户");
                _messageMap.Add(@"26","该IP已经被封禁");
                _messageMap.Add(@"53","整账户下载fileId无效");
                _messageMap.Add(@"54","整账户下载过程出现异常");
                _messageMap.Add(@"55","整账户下载文件未生成");
                _messageMap.Add(@"1000002","账户预算不是数字");
                _messageMap.Add(@"1000003","账户预算超出范围");
                _messageMap.Add(@"1000004","账户预算次数超过限制");
                _messageMap.Add(@"1000005","账户投放地区无效");
                _messageMap.Add(@"1000006","IP排除数超过最大限制");
                _messageMap.Add(@"1000007","IP排除输入值有误");
                _messageMap.Add(@"1000008","startTime为空");
                _messageMap.Add(@"1000009","startTime不能晚于当前时间");
                _messageMap.Add(@"1000010","startTime时间不能早于3个月");
                _messageMap.Add(@"1000011","计划ID不存在");
                _messageMap.Add(@"1000012","推广组Id不存在");
                _messageMap.Add(@"1000013","关键词ID不存在");
                _messageMap.Add(@"1000014","创意Id不存在");
                _messageMap.Add(@"1000015","计划不存在");
                _messageMap.Add(@"1000016","推广组不存在");
                _messageMap.Add(@"1000017","关键词不存在");
                _messageMap.Add(@"1000018","创意不存在");
                _messageMap.Add(@"1000019","没有权限操作计划");
                _messageMap.Add(@"1000020","没有权限操作推广组");
                _messageMap.Add(@"1000021","没有权限操作关键词");
                _messageMap.Add(@"1000022","没有权限操作创意");
                _messageMap.Add(@"1000023","推广组ID与计划ID不匹配");
                _messageMap.Add(@"1000024","创意为空");
                _messageMap.Add(@"1000037","帐户预算超出范围");
                _messageMap.Add(@"1000038","账户ID不存在");
                _messageMap.Add(@"1003001","Type输入参数非法");
                _messageMap.Add(@"1005001","1005001");
                _messageMap.Add(@"1005002","计划名称为空");
                _messageMap.Add(@"1005003","计划名称超出长度范围");
                _messageMap.Add(@"1005004","计划预算不是整数");
                _messageMap.Add(@"1005005","计划预算超出范围");
                _messageMap.Add(@"1005006","计划投放地区值非法");
                _messageMap.Add(@"1005007","计划是否关联值非法");
                _messageMap.Add(@"1005008","同一个账号下计划数超过100个");
                _messageMap.Add(@"1005009","与账户内计划名称重复");
                _messageMap.Add(@"1005010","与本次新增的计划名称重复");
                _messageMap.Add(@"1005011","计划投放时段格式出错");
                _messageMap.Add(@"1005012","计划预算调整次数超出范围");
                _messageMap.Add(@"1005013","计划预算超出范围");
                _messageMap.Add(@"1005014","否定关键词为空");
                _messageMap.Add(@"1005015","否定关键词含有特殊字符");
                _messageMap.Add(@"1005016","否定关键词超长");
                _messageMap.Add(@"1005017","否定关键词格式错误");
                _messageMap.Add(@"1005018","否定/精确否定关键词与系统中的否定/精确否定关键词重复");
                _messageMap.Add(@"1005019","否定关键词直接字面重复");
                _messageMap.Add(@"1005020","否定关键词数目超过最大值");
                _messageMap.Add(@"1005021","精确否定关键词为空");
                _messageMap.Add(@"1005022","精确否定关键词含有特殊字符");
                _messageMap.Add(@"1005023","精确否定关键词超长");
                _messageMap.Add(@"1005024","精确否定关键词格式错误");
                _messageMap.Add(@"1005025","精确否定关键词与当前系统中的关键词重复");
                _messageMap.Add(@"1005026","精确否定关键词直接字面重复");
                _messageMap.Add(@"1005027","精确否定关键词数目超过最大值");
                _messageMap.Add(@"1005028","精确否定关键词与否定关键词重复");
                _messageMap.Add(@"1005029","精确否定关键词与否定关键词加起来数目超过最大值");
                _messageMap.Add(@"1005030","计划推广时段不合法");
                _messageMap.Add(@"1005031","计划保存失败");
                _messageMap.Add(@"1005032","计划内存在待审核的关键词");
                _messageMap.Add(@"1005033","计划内存在待审核的创意");
                _messageMap.Add(@"1005034","计划内存在修改未生效创意");
                _messageMap.Add(@"1005035","计划内存在待审核的关键词访问URL");
                _messageMap.Add(@"1005036","创建计划发生未知错误");
                _messageMap.Add(@"1005037","计划否定/精确否定关键词与关键词重复");
                _messageMap.Add(@"1005038","计划的投放地区无效");
                _messageMap.Add(@"1005039","创建计划时候账户推广地区未设置");
                _messageMap.Add(@"1005040","计划名称存在特殊字符");
                _messageMap.Add(@"1010001","1010001");
                _messageMap.Add(@"1010002","未填写推广组名");
                _messageMap.Add(@"1010003","推广组名超长");
                _messageMap.Add(@"1010004","推广组价格不是数字");
                _messageMap.Add(@"1010005","推广组出价超出范围");
                _messageMap.Add(@"1010006","同一个计划下推广组数超过上限");
                _messageMap.Add(@"1010007","与计划内的组名称重复");
                _messageMap.Add(@"1010008","与本次新增的组名称重复");
                _messageMap.Add(@"1010009","推广组不存在");
                _messageMap.Add(@"1010010","推广组存储失败");
                _messageMap.Add(@"1010011","推广组内存在待审核的关键词");
                _messageMap.Add(@"1010012","推广组内存在待审核的创意");
                _messageMap.Add(@"1010013","推广组内存在修改未生效创意");
                _messageMap.Add(@"1010014","推广组内存在待审核的关键词访问URL");
                _messageMap.Add(@"1010015","推广组属性非法");
                _messageMap.Add(@"1010016","推广组出价未设置");
                _messageMap.Add(@"1010017","推广组名存在非法字符");
                _messageMap.Add(@"1020002","未填写关键词");
                _messageMap.Add(@"1020003","关键词有特殊字符");
                _messageMap.Add(@"1020004","关键词超长");
                _messageMap.Add(@"1020005","关键词格式错误");
                _messageMap.Add(@"1020006","关键词与该组已有的关键词重复");
                _messageMap.Add(@"1020007","同组同一次添加的关键词重复");
                _messageMap.Add(@"1020008","关键词匹配方式为空");
                _messageMap.Add(@"1020009","关键词匹配方式无效");
                _messageMap.Add(@"1020010","出价不是数字");
                _messageMap.Add(@"1020011","出价超出范围");
                _messageMap.Add(@"1020012","存在非法字符");
                _messageMap.Add(@"1020013","关键词访问URL超长");
                _messageMap.Add(@"1020014","关键词访问URL无效");
                _messageMap.Add(@"1020015","关键词访问URL主域名与注册推广主域不一致");
                _messageMap.Add(@"1020018","同组关键词超过5000");
                _messageMap.Add(@"1020019","关键词触犯黑名单");
                _messageMap.Add(@"1020020","关键词触犯注册商标");
                _messageMap.Add(@"1020021","关键词触犯品牌词");
                _messageMap.Add(@"1020022","请求获得是否未生效关键词参数取值非法");
                _messageMap.Add(@"1020023","关键词待审核");
                _messageMap.Add(@"1020024","关键词访问URL待审核");
                _messageMap.Add(@"1020025","创建关键词时参数错误");
                _messageMap.Add(@"1020026","创建关键词时未设置组出价");
                _messageMap.Add(@"1020027","按ID未找到关键词");
                _messageMap.Add(@"1020028","未设置关键词出价");
                _messageMap.Add(@"1020029","无效的关键词访问URL");
                _messageMap.Add(@"1020030","关键词访问URL和推广主域名不一致");
                _messageMap.Add(@"1020031","关键词访问URL超长");
                _messageMap.Add(@"1020033","关键词转以后目标组词数将超过上限");
                _messageMap.Add(@"1020034","审核中的关键词不能转移");
                _messageMap.Add(@"1020035","以下关键词相同，不可转移到同一个推广组下：");
                _messageMap.Add(@"1020036","以下关键词与目标组的关键词重复:");
                _messageMap.Add(@"1020037","以下关键词在目标计划已设置为否定/精确否定关键词：");
                _messageMap.Add(@"1020038","键词命中否定关键词");
                _messageMap.Add(@"1023001","关键词状态没有生成");
                _messageMap.Add(@"1015001","创意处于待审核状态");
                _messageMap.Add(@"1015002","创意存在修改未生效创意");
                _messageMap.Add(@"1015003","一个推广组下最多添加50套创意，不能再继续");
                _messageMap.Add(@"1015004","创建创意时参数错误");
                _messageMap.Add(@"1015005","创意标题为空");
                _messageMap.Add(@"1015006","创意描述为空");
                _messageMap.Add(@"1015007","创意显示URL为空");
                _messageMap.Add(@"1015008","创意访问URL为空");
                _messageMap.Add(@"1015009","创意显示URL超长");
                _messageMap.Add(@"1015010","创意显示URL不合规范");
                _messageMap.Add(@"1015011","创意显示URL与主域名不一致");
                _messageMap.Add(@"1015012","创意访问URL超长");
                _messageMap.Add(@"1015013","创意访问URL不合规范");
                _messageMap.Add(@"1015014","创意访问URL与主域名不一致");
                _messageMap.Add(@"1015015","创意同组内已有创意重复");
                _messageMap.Add(@"1015016","创意没有进行任何修改");
                _messageMap.Add(@"1015017","创意修改参数错误");
                _messageMap.Add(@"1015018","创意与组内修改待审核的创意重复");
                _messageMap.Add(@"1015019","查询的创意超过5万条，请分批查询");
                _messageMap.Add(@"1015021","标题含有非法字符");
                _messageMap.Add(@"1015022","标题长度非法");
                _messageMap.Add(@"1015023","存在嵌套的{}");
                _messageMap.Add(@"1015024","存在非法的{或}");
                _messageMap.Add(@"1015025","标题触犯黑名单");
                _messageMap.Add(@"1015026","标题触犯注册商标");
                _messageMap.Add(@"1015027","标题触犯品牌词");
                _messageMap.Add(@"1015028","没有填写描述1");
                _messageMap.Add(@"1015029","描述1包含非法字符");
                _messageMap.Add(@"1015030","描述1长度非法");
                _messageMap.Add(@"1015031","描述1存在嵌套的{}");
                _messageMap.Add(@"1015032","描述1存在非法的{或}");
                _messageMap.Add(@"1015033","描述1触犯黑名单");
                _messageMap.Add(@"1015034","描述1触犯注册商标");
                _messageMap.Add(@"1015035","描述1触犯品牌词");
                _messageMap.Add(@"1015036","描述2包含非法字符");
                _messageMap.Add(@"1015037","描述2超过字数限制");
                _messageMap.Add(@"1015038","描述2存在嵌套的{}");
                _messageMap.Add(@"1015039","描述2存在非法的{或}");
                _messageMap.Add(@"1015040","描述2触犯黑名单");
                _messageMap.Add(@"1015041","描述2触犯注册商标");
                _messageMap.Add(@"1015042","描述2触犯品牌词");
                _messageMap.Add(@"1015043","未填写默认关键词");
                _messageMap.Add(@"1015044","默认关键词有特殊字符");
                _messageMap.Add(@"1015045","默认关键词超");
                _messageMap.Add(@"1015046","默认关键词格式错");
                _messageMap.Add(@"1015047","默认关键词触犯黑名单");
                _messageMap.Add(@"1015048","默认关键词触犯注册商标");
                _messageMap.Add(@"1015049","默认关键词触犯品牌词");
                _messageMap.Add(@"1015050","显示URL为空");
                _messageMap.Add(@"1015051","显示URL存在非法字符");
                _messageMap.Add(@"1015052","显示URL不在限制范围之内");
                _messageMap.Add(@"1015053","显示URL不是有效的URL");
                _messageMap.Add(@"1015054","显示URL主域名与注册推广主域名不一致");
                _messageMap.Add(@"1015055","访问URL为空");
                _messageMap.Add(@"1015056","访问URL包含非法字符");
                _messageMap.Add(@"1015057","访问URL超长");
                _messageMap.Add(@"1015058","访问URL无效");
                _messageMap.Add(@"1015059","访问URL主域名与注册推广主域名不一致");
                _messageMap.Add(@"1015060","同组下创意数超过50个");
                _messageMap.Add(@"1015061","与已经存在的创意重复");
                _messageMap.Add(@"1015062","本次新增创意重复");
                _messageMap.Add(@"1015063","标题和默认关键词触犯黑名单");
                _messageMap.Add(@"1015064","标题和默认关键词触犯商标");
                _messageMap.Add(@"1015065","标题和默认关键词触犯品牌词");
                _messageMap.Add(@"1015066","描述1和默认关键词触犯黑名单");
                _messageMap.Add(@"1015067","描述1和默认关键词触犯商标");
                _messageMap.Add(@"1015068","描述1和默认关键词触犯品牌词");
                _messageMap.Add(@"1015069","描述2和默认关键词触犯黑名单");
                _messageMap.Add(@"1015070","描述2和默认关键词触犯商标");
                _messageMap.Add(@"1015071","描述2和默认关键词触犯品牌词");
                _messageMap.Add(@"1015072","是否获取未生效值出错");
                _messageMap.Add(@"1015073","未填写标题");
                _messageMap.Add(@"1018001","创意没有更新的属性");
                _messageMap.Add(@"1025001","报告类型错误");
                _messageMap.Add(@"1025002","报告统计范围有错");
                _messageMap.Add(@"1025003","报告统计时间单位有错");
                _messageMap.Add(@"1025004","报告绩效数据为空");
                _messageMap.Add(@"1025005","报告绩效数据有错");
                _messageMap.Add(@"1025006","报告运行时异常");
                _messageMap.Add(@"1025007","报告类型跟报告统计范围不匹配");
                _messageMap.Add(@"1025008","查询报告的ReportID无效");
                _messageMap.Add(@"1025009","查询报告没有数据");
                _messageMap.Add(@"1025010","报告还未生成");
                _messageMap.Add(@"1025011","报告的统计范围Id有错");
                _messageMap.Add(@"1025012","报告统计开始时间超过一年前");
                _messageMap.Add(@"1025013","报告统计开始时间晚于结束时间");
                _messageMap.Add(@"1025014","报告统计结束时间晚于昨天");
                _messageMap.Add(@"1025015","报告统计开始时间为空");
                _messageMap.Add(@"1025016","报告统计结束时间为空");
                _messageMap.Add(@"1028001","报表系统忙，请稍后再试");
                _messageMap.Add(@"2080001","输入的IP与历史成功提交的IP重复");
                _messageMap.Add(@"2080002","您输入**的IP地址格式不符合要求，请修改");
                _messageMap.Add(@"2080003","您输入的IP地址重复");
                _messageMap.Add(@"2080004","您最多可输入20个");
                _messageMap.Add(@"2080005","对不起，您操作的对象已经不存在。");
                #endregion
            }
        }

        /// <summary>
        /// Guarded by a null check like initMessageMap, so a second call leaves the existing table
        /// unchanged. The constructor is its only caller here.
        /// </summary>
        private void initKeywordStatusMap()
        {
            if (_keywordStatusMap == null)
            {
                _keywordStatusMap = new Dictionary<string, string>();
                // Keys are strings because GetKeywordStatus is passed the code as text; the
                // integer form of these same codes goes through GetAGStatus.
                _keywordStatusMap.Add("31", "审核未通过");
                _keywordStatusMap.Add("32", "暂停");
                _keywordStatusMap.Add("33", "审核中");
                _keywordStatusMap.Add("34", "搜索无效");
                _keywordStatusMap.Add("35", "正常");
            }
        }

        /// <summary>
        /// Same pattern as initKeywordStatusMap, for creative codes. GetCreativeStatus relies on
        /// this having run in the constructor, since it does not build the table itself.
        /// </summary>
        private void initCreativeStatusMap()
        {
            if (_creativeStatusMap == null)
            {
                _creativeStatusMap = new Dictionary<string, string>();
                _creativeStatusMap.Add("41", "审核未通过");
                _creativeStatusMap.Add("42", "暂停");
                _creativeStatusMap.Add("43", "审核中");
                _creativeStatusMap.Add("44", "正常");
            }
        }
    }
}
