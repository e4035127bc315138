/*
 * Translates between numeric SE codes and the values the rest of the program uses, and turns
 * failure codes into Chinese messages for users. Three string dictionaries hold the lookup text.
 * The keyword and creative status maps are built in the constructor, while the failure-message map
 * is built on the first GetErrorMessge call with a non-empty code. Status codes are converted in
 * both directions by two switch tables, and match types by switches and string tests. Unknown
 * input falls back to a default value or an "unknown" label rather than throwing, except where a
 * null string reaches Trim or a dictionary lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SEAPICommons.common;
namespace SEAPICommons.API.baiduV3
{
    /// <summary>
    /// Holds no state besides the three lookup maps, so one instance can serve many calls. Each
    /// method returns a fresh value and never modifies its input.
    /// </summary>
    public class BaiduV3APIInfoService : BaseService, IAPIInfoService
    {
        /// <summary>
        /// Maps failure-code strings to user messages. It stays null until GetErrorMessge first
        /// needs it, and after that it is filled once and only read.
        /// </summary>
        private Dictionary<string, string> _messageMap = null;
        /// <summary>
        /// Maps keyword status codes "41" to "50", as strings, to Chinese labels. It is built by
        /// the constructor, so it is never null on a constructed instance.
        /// </summary>
        private Dictionary<string, string> _keywordStatusMap = null;
        /// <summary>
        /// Maps creative status codes "51" to "56", as strings, to Chinese labels. Like the keyword
        /// map, it is filled once in the constructor.
        /// </summary>
        private Dictionary<string, string> _creativeStatusMap = null;

        /// <summary>
        /// Builds the two status maps eagerly and leaves the much larger message map for later.
        /// Both init methods check for null, so calling them again would change nothing.
        /// </summary>
        public BaiduV3APIInfoService()
        {
            initKeywordStatusMap();
            initCreativeStatusMap();
        }

        /// <summary>
        /// Returns the live dictionary, not a copy. Anything a caller adds or removes here also
        /// changes what GetKeywordStatus returns.
        /// </summary>
        public Dictionary<string, string> KeywordStatusMap
        {
            get { return _keywordStatusMap;}
        }

        /// <summary>
        /// Returns the same instance that GetCreativeStatus reads, so changes made by callers are
        /// shared with it.
        /// </summary>
        public Dictionary<string, string> CreativeStatusMap
        {
            get { return _creativeStatusMap;}
        }

        /// <summary>
        /// Looks up a user message for a failure code. For example, "8202" gives the wrong-password
        /// text, and "12345" gives the unknown-error text with 12345 embedded in it. Codes are
        /// compared as exact strings, so "08202" or " 8202" does not match "8202".
        /// </summary>
        public String GetErrorMessge(string failureCode)
        {
            // Null or empty input returns before the map is built, so such calls never pay the
            // cost of filling the large table.
            if (string.IsNullOrEmpty(failureCode))
                return string.Empty;


            // Builds the message map on the first call that gets this far. Later calls see a
            // non-null map and skip the build.
            initMessageMap();
            if (_messageMap.ContainsKey(failureCode))
            {
                string value=string.Empty;
                _messageMap.TryGetValue(failureCode,out value);
                return value;
            }
            else
            {
                // Unknown codes are not an error: the code is echoed back inside an "unknown error
                // (error code: …)" message, so the caller always gets displayable text.
                return "未知错误(错误代码："+failureCode.ToString()+")";
            }
        }
        /// <summary>
        /// Pulls the integer between the first '[' and the first ']' of a position string. For
        /// "keywords[3].price", '[' is at 8 and ']' at 10, so Substring(9, 1) gives "3" and the
        /// result is 3. "a[1][2]" gives 1, and a string with no bracket gives -1.
        /// </summary>
        public int GetFailurePosition(String position)
        {
            
            int failurePosition = -1;
            int leftBracketIndex =position.IndexOf('[');
            if (leftBracketIndex == -1)
                return -1;
            int rightBracketIndex=position.IndexOf(']');
            if (rightBracketIndex == -1)
                return -1;

            // The length is the gap between the brackets, which is 10 - 8 - 1 = 1 in the example.
            // If the text is not an integer, for example "[]" or "[ab]", int.TryParse sets
            // failurePosition to 0, so the method returns 0 rather than -1. The TryParse result is
            // ignored.
            int.TryParse(position.Substring(leftBracketIndex+1, rightBracketIndex-leftBracketIndex-1), out failurePosition);

            return failurePosition;


        }
        /// <summary>
        /// Turns a keyword status code string into its label, for example "42" gives "暂停推广". A code
        /// outside the map, such as "99", gives "未知(99)". The key must be the string form, so an
        /// int status needs ToString first.
        /// </summary>
        public String GetKeywordStatus(String seStatus)
        {
            if (_keywordStatusMap.ContainsKey(seStatus))
            {
                return _keywordStatusMap[seStatus].ToString();
            }
            else
                return "未知("+seStatus+")";
        }
        /// <summary>
        /// Works the same way as GetKeywordStatus but uses the creative map, which has keys "51" to
        /// "56". Keyword codes such as "41" therefore come back as unknown here.
        /// </summary>
        public String GetCreativeStatus(String seStatus)
        {
            if (_creativeStatusMap.ContainsKey(seStatus))
            {
                return _creativeStatusMap[seStatus].ToString();
            }
            else
                return "未知("+seStatus+")";
        }

        /// <summary>
        /// Maps an int SE status to one of the Constants.STATUS values. It is many-to-one: several
        /// codes share a constant, and any code not listed, including 56, becomes OTHERS.
        /// </summary>
        public int GetAGStatus(int status)
        {

            switch (status)
            {
                case 21://关键词有效
                case 31://待激活
                case 41://有效
                case 51://有效
                    return SEAPICommons.common.Constants.STATUS.ENABLED;
                case 44://搜索无效
                    return SEAPICommons.common.Constants.STATUS.DISABLED;
                case 46://审核
                case 55://审核
                    return SEAPICommons.common.Constants.STATUS.APPROVE;
                case 22://暂停
                case 23://计划暂停
                case 32://出价待激活
                case 33://标题描述待激活
                case 42://暂停
                case 52://暂停
                    return SEAPICommons.common.Constants.STATUS.PAUSED;

                // These codes return ENABLED just like 21, 31, 41 and 51. After translation, a
                // caller cannot tell them apart from the plain valid codes.
                case 24://账户暂停
                case 25://账户不宜推广
                case 43://广告组暂停
                case 45://不宜推广
                case 47://质过低
                case 53://不宜推广
                case 54://不宜推广
                    return SEAPICommons.common.Constants.STATUS.ENABLED;

                // Codes 48, 49 and 50 each have their own constant, so the partial-invalid,
                // computer-invalid and mobile-invalid states survive the conversion.
                case 48://单元部分无效
                    return SEAPICommons.common.Constants.STATUS.ADGROUP_PART_DISABLE;


                case 49://Computer搜索无效
                    return SEAPICommons.common.Constants.STATUS.COMPUTER_DISABLE;

                case 50://Wirless 搜索无效
                    return SEAPICommons.common.Constants.STATUS.MOBILE_DISABLED;

                default:
                    return SEAPICommons.common.Constants.STATUS.OTHERS;


            }

        }
        /// <summary>
        /// Goes the other way and picks one representative SE code for each constant. A round trip
        /// is not the identity: 22 becomes PAUSED and then comes back as 42, not 22.
        /// </summary>
        public int GetSEStatus(int agStatus)
        {

            switch (agStatus)
            {
                case SEAPICommons.common.Constants.STATUS.ENABLED:
                    return 41;
                case SEAPICommons.common.Constants.STATUS.DISABLED:
                    return 44;
                case SEAPICommons.common.Constants.STATUS.APPROVE:
                    return 55;
                case SEAPICommons.common.Constants.STATUS.PAUSED:
                    return 42;
                case SEAPICommons.common.Constants.STATUS.ADGROUP_PART_DISABLE:
                    return 48;
                case SEAPICommons.common.Constants.STATUS.COMPUTER_DISABLE:
                    return 49;
                case SEAPICommons.common.Constants.STATUS.MOBILE_DISABLED:
                    return 50;
                // APPROVE and OTHERS both produce 55. Passing 55 back through GetAGStatus gives
                // APPROVE, so OTHERS cannot be recovered.
                case SEAPICommons.common.Constants.STATUS.OTHERS:
                    return 55;
                // Any int that is not one of the listed constants falls back to 41, the same code
                // that ENABLED produces.
                default:
                    return 41;

            }

        }


        /// <summary>
        /// Converts a numeric match type to its English name: 1 is EXACT, 2 is PHRASE and 3 is
        /// BROAD.
        /// </summary>
        public string GetAGMatchType(int seMatchType)
        {
            switch (seMatchType)
            {
                case 1:
                    return "EXACT";
                case 2:
                    return "PHRASE";
                case 3:
                    return "BROAD";
                // Values such as 0 or 4 are reported as EXACT, so a caller cannot tell a real
                // exact match from an out-of-range value.
                default:
                    return "EXACT";

            }
        }

        /// <summary>
        /// Parses a match-type string back to 1, 2 or 3, accepting the short English name, the
        /// …MATCH form, the ABROAD spellings and Chinese text. The string must not be null, because
        /// Trim would throw a NullReferenceException.
        /// </summary>
        public int GetSEMatchType(string agMatchType)
        {
            // Normalising first lets " broadmatch " become "BROADMATCH", which then returns 3. The
            // Chinese checks use Contains, so any text that includes the characters for exact,
            // broad or phrase matches.
            agMatchType = agMatchType.Trim().ToUpper();
            // The exact test runs first, so a string that contains both the exact and broad
            // Chinese terms returns 1. Order matters if the tests are rearranged.
            if (agMatchType == "EXACT" || agMatchType == "EXACTMATCH" || agMatchType.Contains("精确"))
            {
                return 1;
            }
            else if (agMatchType == "BROAD" || agMatchType == "BROADMATCH" || agMatchType == "ABROAD" || agMatchType == "ABROADMATCH" || agMatchType.Contains("广泛"))
            {
                
                return 3;
            }
            else if (agMatchType == "PHRASE" || agMatchType == "PHRASEMATCH" || agMatchType.Contains("短语"))
            {
                return 2;
            }
            // Anything not recognised returns 1, the same as a real exact match. Use
            // CheckMatchType to tell the two cases apart.
            return 1;
        }
        /// <summary>
        /// Accepts exactly the strings that GetSEMatchType recognises before it reaches its
        /// default. Callers can therefore reject input that would otherwise quietly become exact. A
        /// null string throws at Trim.
        /// </summary>
        public bool CheckMatchType(string matchType)
        {
            matchType = matchType.Trim().ToUpper();
            // This condition must stay in step with the three branches in GetSEMatchType. A
            // spelling added there but not here would be parsed correctly but rejected by this
            // check.
            if (matchType == "EXACT" || matchType == "EXACTMATCH" || matchType.Contains("精确") || matchType == "PHRASE" || matchType == "PHRASEMATCH" || matchType.Contains("短语") || matchType == "BROAD" || matchType == "BROADMATCH" || matchType == "ABROAD" || matchType == "ABROADMATCH" || matchType.Contains("广泛"))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Gives the Chinese label for an English match-type name after trimming and upper-casing
        /// it. For example, "phrase" gives "短语".
        /// </summary>
        public string TransMatchType_CN(string agMatchType)
        {
            agMatchType = agMatchType.Trim().ToUpper();
            // Only the three short names are matched. Forms such as BROADMATCH, ABROAD or Chinese
            // input fall through to the exact label below.
            switch (agMatchType)
            {
                case "EXACT":
                    return"精确";
                case "PHRASE":
                    return "短语";
                case "BROAD":
                    return "广泛";
            }

            return "精确";
        }

        /// <summary>
        /// Fills the failure-code table the first time it is needed. The codes are grouped by topic
        /// but are not in strict numeric order, which does not matter for dictionary lookup.
        /// </summary>
        private void initMessageMap()
        {

            // The null guard makes this a one-time build. Later calls from GetErrorMessge return
            // right away.
            if (_messageMap == null)
            {
                // Dictionary.Add throws ArgumentException on a repeated key. Each code below must
                // appear only once, or the first GetErrorMessge call with a non-empty code will
                // throw while building the table.
                _messageMap = new Dictionary<string, string>();
                // The 8xx and 8xxx codes cover server errors, user name, password and token
                // problems. Many of them share the same server-error text, so a message cannot be
                // traced back to a single code.
                _messageMap.Add("800", "服务器错误，请稍候再试！");
                _messageMap.Add("801", "服务器错误，请稍候再试！");
                _messageMap.Add("802", "服务器错误，请稍候再试！");
                _messageMap.Add("8001", "服务器错误，请稍候再试！");
                _messageMap.Add("8002", "服务器错误，请稍候再试！");
                _messageMap.Add("8101", "请输入用户名!");
                _messageMap.Add("8102", "请输入有效的用户名!");
                _messageMap.Add("8103", "请输入有效的用户名!");
                _messageMap.Add("8104", "您没有权限操作该用户!");
                _messageMap.Add("8201", "请输入密码!");
                _messageMap.Add("8202", "密码错误，请重新输入！");
                _messageMap.Add("8301", "被操作的用户不合法！");
                _messageMap.Add("8302", "没有权限登录被操作的用户");
                _messageMap.Add("8303", "您没有权限操作该用户!");
                _messageMap.Add("8401", "服务器错误，请稍候再试！");
                _messageMap.Add("8402", "您的token（权限代码）无效，请登录百度API主页找回");
                _messageMap.Add("8403", "没有找到您的token(权限代码)，请登录百度API主页找回！");
                _messageMap.Add("8404", "服务器错误，请稍候再试！");
                _messageMap.Add("8405", "服务器错误，请稍候再试！");
                _messageMap.Add("8406", "服务器错误，请稍候再试！");
                _messageMap.Add("8407", "服务器错误，请稍候再试！");
                _messageMap.Add("8408", "您的账号与token（权限代码）不匹配，请重新输入！");
                _messageMap.Add("8409", "您没有权限操作该用户!");
                _messageMap.Add("8410", "您的账号与token（权限代码）不匹配，请重新输入！");
                _messageMap.Add("8411", "您没有权限操作其他用户!");
                _messageMap.Add("8412", "您的账号与token（权限代码）不匹配，请重新输入！");
                _messageMap.Add("8501", "服务器错误，请稍候再试！");
                _messageMap.Add("8601", "服务器错误，请稍候再试！");
                _messageMap.Add("8602", "服务器错误，请稍候再试！");
                _messageMap.Add("8603", "服务器错误，请稍候再试！");
                _messageMap.Add("8604", "服务器错误，请稍候再试！");
                _messageMap.Add("8605", "服务器错误，请稍候再试！");
                _messageMap.Add("8606", "服务器错误，请稍候再试！");
                _messageMap.Add("8607", "服务器错误，请稍候再试！");
                // The 90xx and 901xx codes are general request errors, such as missing permission,
                // empty or oversized requests, and unknown campaign, unit, keyword or creative
                // IDs.
                _messageMap.Add("9012", "没有操作该用户的权限");
                _messageMap.Add("9013", "系统错误");
                _messageMap.Add("9014", "请求的对象为空");
                _messageMap.Add("9015", "请求的对象中包含空元素");
                _messageMap.Add("9016", "该用户为未签约用户");
                _messageMap.Add("9019", "请求的数据容量超过系统上限");
                _messageMap.Add("90111", "计划ID不存在");
                _messageMap.Add("90112", "单元ID不存在");
                _messageMap.Add("90113", "关键词ID不存在");
                _messageMap.Add("90114", "创意ID不存在");
                _messageMap.Add("90115", "计划不存在");
                _messageMap.Add("90116", "单元不存在");
                _messageMap.Add("90117", "关键词不存在");
                _messageMap.Add("90118", "创意不存在");
                _messageMap.Add("90121", "没有操作计划的权限");
                _messageMap.Add("90122", "没有操作单元的权限");
                _messageMap.Add("90123", "没有操作关键词的权限");
                _messageMap.Add("90124", "没有操作创意的权限");
                _messageMap.Add("90125", "因数据量过大，操作未完全成功，请重试");
                _messageMap.Add("90126", "该请求中有重复的物料ID，系统会以多个重复ID中的最后一个ID操作为准。");
                _messageMap.Add("90127", "操作部分失败");
                _messageMap.Add("90128", "SublinkId不存在");
                _messageMap.Add("90129", "新创意ID不存在");
                // The 9011xx codes concern account-level settings and file downloads: finance
                // type, changed-item queries, IP exclusion, regions, budget and download column
                // selections.
                _messageMap.Add("901111", "获取账户财务信息时输入type值有误,1为凤巢，2为网盟");
                _messageMap.Add("901121", "获取有变化的物料时输入Type值非法");
                _messageMap.Add("901122", "开始时间为空");
                _messageMap.Add("901123", "开始时间晚于结束时间");
                _messageMap.Add("901124", "开始时间不能为三个月之前的时间");
                _messageMap.Add("901125", "获取的变化关键词数量超过最大限制20000");
                _messageMap.Add("901126", "获取的变化创意数量超过最大限制20000");
                _messageMap.Add("901127", "获取的变化单元数量超过最大限制20000");
                _messageMap.Add("901128", "startTime早于上个月1号");
                _messageMap.Add("901131", "没有权限设置账户IP排除");
                _messageMap.Add("901132", "账户IP排除数组中包含空值");
                _messageMap.Add("901133", "账户IP排除数量超过最大限制30个");
                _messageMap.Add("901134", "账户IP排除的输入值有误");
                _messageMap.Add("901135", "账户IP排除的系统返回值超过33，请重试");
                _messageMap.Add("901136", "账户高级IP的排除数量超过最大限制3个");
                _messageMap.Add("901141", "没有权限设置账户的投放地域");
                _messageMap.Add("901142", "账户投放地域输入值有误");
                _messageMap.Add("901151", "没有权限设置账户预算");
                _messageMap.Add("901152", "账户预算不能低于50元");
                _messageMap.Add("901153", "账户预算不能高于300,000");
                _messageMap.Add("901154", "设置账户预算次数超过限制");
                _messageMap.Add("901161", "错误的压缩格式");
                _messageMap.Add("901162", "该用户的上一个请求仍在处理中");
                _messageMap.Add("901163", "文件ID不存在");
                _messageMap.Add("901164", "文件生成错误，请稍后再试");
                _messageMap.Add("901165", "文件仍在处理中");
                _messageMap.Add("901166", "campaignSelectedColumn的输入参数不完整");
                _messageMap.Add("901167", "adgroupSelectedColumn的输入参数不完整");
                _messageMap.Add("901168", "keywordSelectedColumn的输入参数不完整");
                _messageMap.Add("901169", "creativeSelectedColumn的输入参数不完整");
                _messageMap.Add("901170", "selectedRow输入值有误");
                _messageMap.Add("901171", "campaignSelectedColumn输入值有误");
                _messageMap.Add("901172", "adgroupSelectedColumn输入值有误");
                _messageMap.Add("901173", "keywordSelectedColumn输入值有误");
                _messageMap.Add("901174", "creativeSelectedColumn输入值有误");
                _messageMap.Add("901175", "请输入temp值");
                _messageMap.Add("901176", "NewCreativeType输入值不合法");
                _messageMap.Add("901177", "Type输入值不合法");
                _messageMap.Add("901178", "changedNewCreativeScales输入值不合法");
                _messageMap.Add("901179", "operator 输入值不合法");
                _messageMap.Add("901180", "NewCreativeLevel输入值不合法");
                // The 9012xx and 9013xx codes are campaign-level errors: name, network
                // participation, pausing, budget, region, negative keywords, IP exclusion,
                // schedule and deletion.
                _messageMap.Add("901201", "计划名称不能为空");
                _messageMap.Add("901202", "推广计划名称最长为15个汉字或30个英文");
                _messageMap.Add("901203", "计划名称已存在");
                _messageMap.Add("901204", "推广计划数量不能超过100个");
                _messageMap.Add("901205", "无权限设置计划名称");
                _messageMap.Add("901211", "未输入\"是否参加网盟\"");
                _messageMap.Add("901212", "已参加网盟，但未输入\"网盟出价\"");
                _messageMap.Add("901213", "网盟价格不在合法范围(0,999.99]");
                _messageMap.Add("901221", "无权限暂停计划");
                _messageMap.Add("901231", "无权限设置计划预算");
                _messageMap.Add("901232", "计划预算不能低于50元");
                _messageMap.Add("901233", "计划预算不能高于300000.0元");
                _messageMap.Add("901234", "计划预算超过账户预算");
                _messageMap.Add("901235", "设置计划预算次数超过限制");
                _messageMap.Add("901241", "无权限设置计划投放地域");
                _messageMap.Add("901242", "该地域设置只能由管理员操作");
                _messageMap.Add("901243", "计划的投放地域输入值有误");
                _messageMap.Add("901250", "无权限设置计划的否定/精确否定关键词");
                _messageMap.Add("901251", "计划的否定关键词数量最多200个");
                _messageMap.Add("901252", "计划的精确否定关键词数量最多200个");
                _messageMap.Add("901253", "计划的否定关键词字面最长为20个汉字或40个英文");
                _messageMap.Add("901254", "计划的精确否定关键词字面最长为20个汉字或40个英文");
                _messageMap.Add("901255", "计划的否定关键词之间存在相同字面冲突");
                _messageMap.Add("901256", "计划的精确否定关键词之间存在相同字面冲突");
                _messageMap.Add("901257", "计划否定关键词与现有广泛或短语关键词冲突");
                _messageMap.Add("901258", "计划精确否定关键词与现有广泛或短语关键词冲突");
                _messageMap.Add("901259", "计划否定关键词与精确否定关键词冲突");
                _messageMap.Add("901260", "计划否定关键词包含空字符");
                _messageMap.Add("901261", "计划精确否定关键词包含空字符");
                _messageMap.Add("901262", "计划否定关键词含有特殊字符");
                _messageMap.Add("901263", "计划否定关键词触犯黑名单规则");
                _messageMap.Add("901264", "计划否定关键词触犯注册商标规则");
                _messageMap.Add("901265", "计划精确否定关键词含有特殊字符");
                _messageMap.Add("901266", "计划精确否定关键词触犯黑名单规则");
                _messageMap.Add("901267", "计划精确否定关键词关键词触犯注册商标规则");
                _messageMap.Add("901271", "无权限设置计划IP排除");
                _messageMap.Add("901272", "计划的IP排除数组中包含空值");
                _messageMap.Add("901273", "计划的IP排除输入值有误");
                _messageMap.Add("901274", "计划IP排除数量最多20个");
                _messageMap.Add("901275", "系统返回的计划IP排除数量超过20个，请重试");
                _messageMap.Add("901281", "设置创意展现方式时，输入参数有误");
                _messageMap.Add("901291", "无权限设置计划推广时段");
                _messageMap.Add("901292", "设置计划推广时段时，输入时段不合法或结束时间早于起始时间");
                _messageMap.Add("901293", "设置计划推广时段暂停数目超过最大限制，1天最多4个，1周最多28个");
                _messageMap.Add("901294", "设置计划推广时段的输入格式必须为数字");
                _messageMap.Add("901295", "计划推广时段的起始时间必须早于结束时间");
                _messageMap.Add("901301", "无权限删除推广计划");
                _messageMap.Add("901303", "device输入值有误");
                _messageMap.Add("901305", "priceRatio输入值有误");
                // The 9014xx codes are unit-level errors: name, bid, pause or enable, negative
                // keywords, renaming and deletion.
                _messageMap.Add("901401", "获取单元信息时输入type值有误");
                _messageMap.Add("901411", "推广单元名已存在");
                _messageMap.Add("901412", "推广单元名为空");
                _messageMap.Add("901413", "推广单元名称最长为15个汉字或30个英文");
                _messageMap.Add("901414", "1个推广计划下的推广单元不能超过1000个");
                _messageMap.Add("901421", "推广单元出价必须大于0");
                _messageMap.Add("901422", "推广单元出价不能大于999.99");
                _messageMap.Add("901423", "推广单元出价超过计划预算");
                _messageMap.Add("901424", "推广单元出价超过用户预算");
                _messageMap.Add("901425", "单元出价不能为空");
                _messageMap.Add("901431", "没有权限暂停/启用推广单元");
                _messageMap.Add("901440", "无权限设置单元否定/精确否定关键词");
                _messageMap.Add("901441", "推广单元否定关键词数量不超过200个");
                _messageMap.Add("901442", "推广单元精确否定关键词数量不超过200个");
                _messageMap.Add("901443", "推广单元否定关键词字面最长为20个汉字或40个英文");
                _messageMap.Add("901444", "推广单元精确否定关键词字面最长为20个汉字或40个英文");
                _messageMap.Add("901445", "单元的否定关键词之间存在相同字面冲突");
                _messageMap.Add("901446", "单元的精确否定关键词之间存在相同字面冲突");
                _messageMap.Add("901447", "单元的否定关键词与现有的广泛或短语模式的关键词冲突");
                _messageMap.Add("901448", "单元精确否定关键词与现有的广泛或短语模式的关键词冲突");
                _messageMap.Add("901449", "单元否定关键词与精确否定关键词冲突");
                _messageMap.Add("901450", "单元否定关键词包含空字符");
                _messageMap.Add("901451", "单元精确否定关键词包含空字符");
                _messageMap.Add("901452", "单元否定关键词含有特殊字符");
                _messageMap.Add("901453", "单元否定关键词触犯黑名单规则");
                _messageMap.Add("901454", "单元否定关键词关键词触犯注册商标规则");
                _messageMap.Add("901455", "单元精确否定关键词含有特殊字符");
                _messageMap.Add("901456", "单元精确否定关键词触犯黑名单规则");
                _messageMap.Add("901457", "单元精确否定关键词触犯注册商标规则");
                _messageMap.Add("901461", "无权限修改单元名称");
                _messageMap.Add("901471", "无权限删除单元");
                // The 9016xx codes are keyword errors: retrieval type values, duplicate or invalid
                // text, match type, bid limits, URLs, the per-unit count limit, pausing and
                // deletion.
                _messageMap.Add("901601", "获取关键词ID时输入getTemp值错误");
                _messageMap.Add("901611", "获取关键词信息type值错误");
                _messageMap.Add("901612", "获取关键词信息时输入getTemp值错误");
                _messageMap.Add("901614", "获取关键词质量度type值错误");
                _messageMap.Add("901631", "关键词重复");
                _messageMap.Add("901632", "关键词不能包含换行符");
                _messageMap.Add("901633", "关键词不能为空字符");
                _messageMap.Add("901634", "关键词最长为20个汉字或40个英文字符");
                _messageMap.Add("901635", "关键词与已有的关键词冲突");
                _messageMap.Add("901636", "关键词与已有的否定/精确否定关键词冲突");
                _messageMap.Add("901637", "关键词中含有特殊字符");
                _messageMap.Add("901638", "关键词触犯黑名单规则");
                _messageMap.Add("901639", "关键词触犯注册商标规则");
                _messageMap.Add("901640", "关键词含侵犯他人合法权益词汇");
                _messageMap.Add("901641", "关键词匹配模式错误");
                _messageMap.Add("901651", "关键词出价必须大于0");
                _messageMap.Add("901652", "关键词的出价不能超过999.99");
                _messageMap.Add("901653", "关键词出价不能超过计划或账户预算");
                _messageMap.Add("901662", "关键词的计算机访问URL 最长为1024个英文字符 ");
                _messageMap.Add("901663", "关键词URL主域名和注册网站不一致");
                _messageMap.Add("901664", "关键词URL主域名和其他用户相冲突");
                _messageMap.Add("901665", "关键词URL中含有特殊字符");
                _messageMap.Add("901666", "关键词URL中含有非法后缀");
                _messageMap.Add("901667", "关键词URL中含有非法前缀");
                _messageMap.Add("901668", "关键词访问url非法");
                _messageMap.Add("901669", "关键词的移动访问URLl 最长为1017个英文字符");
                _messageMap.Add("901671", "1个单元下的关键词数量不能超过5000个");
                _messageMap.Add("901681", "没有暂停/启用关键词的权限");
                _messageMap.Add("901691", "无权限删除关键词");
                // The 9018xx codes are creative errors, covering retrieval values, title,
                // description 1 and 2, visit and display URLs, pausing and deletion.
                _messageMap.Add("901801", "获取创意IDgetTemp值错误");
                _messageMap.Add("901811", "获取创意信息type取值有误");
                _messageMap.Add("901812", "获取创意信息getTemp值错误");
                _messageMap.Add("901813", "1个单元下的创意数量不能超过50个");
                _messageMap.Add("901814", "获取创意状态type取值有误");
                _messageMap.Add("901821", "标题包含空字段");
                _messageMap.Add("901822", "描述1包含空字段");
                _messageMap.Add("901823", "访问URL包含空字段");
                _messageMap.Add("901824", "默认关键词不能为空");
                _messageMap.Add("901831", "标题断句符不能多于1个");
                _messageMap.Add("901832", "标题断句符不能在起始和末尾");
                _messageMap.Add("901833", "标题不能多于50个字节或少于等于8个字节");
                _messageMap.Add("901834", "标题中含有特殊字符");
                _messageMap.Add("901835", "标题触犯黑名单");
                _messageMap.Add("901836", "标题触犯注册商标");
                _messageMap.Add("901837", "标题默认关键字词含有特殊字符");
                _messageMap.Add("901838", "标题默认关键字触犯黑名单规则");
                _messageMap.Add("901839", "标题默认关键字触犯注册商标规则");
                _messageMap.Add("901841", "描述1断句符不能多于1个");
                _messageMap.Add("901842", "描述1断句符不能在起始和末尾");
                _messageMap.Add("901843", "描述1不能多于80个字节或少于等于8个字节");
                _messageMap.Add("901844", "描述1中含有特殊字符");
                _messageMap.Add("901845", "描述1触犯黑名单规则");
                _messageMap.Add("901846", "描述1触犯注册商标规则");
                _messageMap.Add("901847", "描述1默认关键字中含有特殊字符");
                _messageMap.Add("901848", "描述1默认关键字触犯黑名单规则");
                _messageMap.Add("901849", "描述1默认关键字触犯注册商标规则");
                _messageMap.Add("901851", "描述2最长为40个汉字或80个英文");
                _messageMap.Add("901852", "描述2中含有特殊字符");
                _messageMap.Add("901853", "描述2触犯黑名单规则");
                _messageMap.Add("901854", "描述2触犯注册商标规则");
                _messageMap.Add("901855", "描述2默认关键字中含有特殊字符");
                _messageMap.Add("901856", "描述2默认关键字触犯黑名单规则");
                _messageMap.Add("901857", "描述2默认关键字触犯注册商标规则");
                _messageMap.Add("901861", "创意计算机访问URL 不能超过1024个英文字符");
                _messageMap.Add("901862", "创意移动访问URL 不能超过1017个英文字符");
                _messageMap.Add("901863", "创意访问URL主域名和注册网站不一致");
                _messageMap.Add("901864", "创意访问URL主域名和其他用户相冲突");
                _messageMap.Add("901865", "创意访问URL中含有特殊字符");
                _messageMap.Add("901866", "创意访问URL中含有非法后缀");
                _messageMap.Add("901867", "创意访问URL中含有非法前缀");
                _messageMap.Add("901868", "创意访问url非法");
                _messageMap.Add("901871", "创意显示URL不能超过36个字符");
                _messageMap.Add("901872", "创意显示URL主域名和注册网站不一致");
                _messageMap.Add("901873", "创意显示URL主域名和其他用户相冲突");
                _messageMap.Add("901874", "创意显示URL中含有特殊字符");
                _messageMap.Add("901875", "创意显示URL中含有非法后缀");
                _messageMap.Add("901876", "创意显示URL中含有非法前缀");
                _messageMap.Add("901881", "没有权限暂停创意");
                _messageMap.Add("901882", "标题含侵犯他人合法权益词汇");
                _messageMap.Add("901883", "标题默认关键词含侵犯他人合法权益词汇");
                _messageMap.Add("901884", "描述1含侵犯他人合法权益词汇");
                _messageMap.Add("901886", "描述1默认关键词含侵犯他人合法权益词汇");
                _messageMap.Add("901887", "描述2含侵犯他人合法权益词汇");
                _messageMap.Add("901888", "描述2默认关键词含侵犯他人合法权益词汇");
                _messageMap.Add("901891", "无权限删除创意");
                _messageMap.Add("901892", "标题+描述触犯黑名单规则");
                _messageMap.Add("901893", "标题+描述触犯注册商标规则");
                _messageMap.Add("901894", "标题+描述含侵犯他人合法权益词汇");
                _messageMap.Add("901895", "创意包含某些可选资质行业的内容,无法正常推广,参见资质信息参考页面(url在content字段中)");
                // The 9019xx codes, plus the seven-digit 9011000, are report-request errors: size,
                // timeout, permissions, report ID, enum values, date ranges, granularity, scope,
                // promotion type and ranking data.
                _messageMap.Add("901910", "系统内部错误");
                _messageMap.Add("901911", "请求的数据过多，请调整数据后，重新发送报告请求");
                _messageMap.Add("901912", "请求处理超时，建议重发请求或者调整参数后重发请求");
                _messageMap.Add("901913", "用户没有权限查看报告");
                _messageMap.Add("901914", "用户没有权限查看展现数据");
                _messageMap.Add("901915", "报告ID不合法");
                _messageMap.Add("901916", "报告ID不能为空");
                _messageMap.Add("901917", "报告ID格式非法");
                _messageMap.Add("901920", "请求的platform值不在系统定义的合法范围内");
                _messageMap.Add("901921", "请求的报告类型reportType值不在系统定义的合法范围内");
                _messageMap.Add("901922", "请求的时间粒度unitOfTime值不在系统定义的合法范围内");
                _messageMap.Add("901923", "请求的报告格式format值不在系统定义的合法范围内");
                _messageMap.Add("901924", "请求的统计数据项performanceData取值不在系统定义的合法范围内");
                _messageMap.Add("901925", "地域报告的某个省份id不是有效省份");
                _messageMap.Add("901930", "报告的起始时间不能为空或早于20010917");
                _messageMap.Add("901931", "报告的终止时间不能为空");
                _messageMap.Add("901932", "报告的终止时间早于起始时间");
                _messageMap.Add("901933", "关键词(keywordid)报告的起始日期不能早于20091201");
                _messageMap.Add("901934", "地域报告的起始日期不能早于20090420");
                _messageMap.Add("901935", "搜索词报告结束时间非法：当天11:51分以后，startDate可取[昨天，昨天往前31天]；当天11:51分以前，startDate可取[前天，前天往前31天]；且endDate-startDate跨度不超过31天");
                _messageMap.Add("901936", "搜索词报告结束时间非法：当天11:51分以后，endDate可取[昨天，昨天往前31天]；当天11:51分以前，endDate可取[前天，前天往前31天]；且endDate-startDate跨度不超过31天");
                _messageMap.Add("901937", "配对报告的时间跨度不能大于31天");
                _messageMap.Add("901940", "搜索词报告的时间粒度只能是每天");
                _messageMap.Add("901950", "账户报告的统计粒度只能是账户粒度");
                _messageMap.Add("901951", "计划报告的统计粒度只能是计划粒度");
                _messageMap.Add("901952", "单元报告统计粒度只能是单元粒度");
                _messageMap.Add("901953", "关键词(wordid)报告的统计粒度只能是关键词(wordid)粒度");
                _messageMap.Add("901954", "关键词(keywordid)报告的统计粒度只能是关键词(keyoworidid)粒度");
                _messageMap.Add("901955", "创意报告统计粒度只能是创意粒度");
                _messageMap.Add("901956", "地域报告统计粒度只能是计划粒度、单元粒度、关键词(keywordid)粒度");
                _messageMap.Add("901957", "搜索词报告统计粒度只能是创意粒度");
                _messageMap.Add("901958", "配对报告统计粒度只能是关键词创意粒度");
                _messageMap.Add("901960", "账户报告统计范围只能是账户层级");
                _messageMap.Add("901961", "计划报告统计范围只能是账户或计划");
                _messageMap.Add("901962", "单元报告统计范围只能是账户、计划、单元");
                _messageMap.Add("901963", "关键词(wordid)报告统计范围只能是账户、计划、单元、关键词(wordid)");
                _messageMap.Add("901964", "关键词(keywordid)报告范围粒度只能是账户、计划、单元、关键词(keywordid)");
                _messageMap.Add("901965", "创意报告统计范围只能是账户、计划、单元、创意");
                _messageMap.Add("901966", "配对报告统计范围只能是账户、计划、单元、创意、关键词(keywordid)");
                _messageMap.Add("901967", "搜索词报告统计范围只能是账户、计划");
                _messageMap.Add("901968", "地域报告的统计范围不能细于当前的统计粒度，例如统计粒度为计划，则统计范围不能细化到单元");
                _messageMap.Add("901970", "配对报告的推广方式只能是搜索推广");
                _messageMap.Add("901971", "搜索词报告的推广方式只能是搜索推广");
                _messageMap.Add("901972", "关键词报告(keywordid)的推广方式不能是网盟推广");
                _messageMap.Add("901973", "关键词报告(wordid)的推广方式不能是网盟推广");
                _messageMap.Add("901974", "地域报告的统计粒度为关键词(keywordid)时，推广方式只能是搜索推广");
                _messageMap.Add("901980", "展现数据提供的起始日期不能早于20081031");
                _messageMap.Add("901981", "账户报告不能提供平均排名数据");
                _messageMap.Add("901982", "地域报告的起始日期早于20081031不能提供平均排名数据");
                _messageMap.Add("901983", "地域报告仅在推广方式为搜索推广时能够提供平均排名数据");
                _messageMap.Add("901984", "创意报告的起始日期早于20081031不能提供平均排名数据");
                _messageMap.Add("901985", "创意报告仅在推广方式为搜索推广时能够提供平均排名数据");
                _messageMap.Add("901986", "关键词(keywordid)报告的起始日期早于20081031不能提供平均排名数据");
                _messageMap.Add("901987", "关键词(keywordid)仅在推广方式为搜索推广时能够提供平均排名数据");
                _messageMap.Add("901988", "关键词(wordid)报告的起始日期早于20081031不能提供平均排名数据");
                _messageMap.Add("901989", "关键词(wordid)仅在推广方式为搜索推广时能够提供平均排名数据");
                _messageMap.Add("901990", "配对报告不能提供平均排名数据");
                _messageMap.Add("901991", "计划报告不能提供平均排名数据");
                _messageMap.Add("901992", "搜索词报告不能提供平均排名数据");
                _messageMap.Add("901993", "单元报告不能提供平均排名数据");
                _messageMap.Add("901994", "搜索词报告仅能提供展现数据");
                _messageMap.Add("901995", "配对报告的起始日期不能早于20091201");
                _messageMap.Add("901996", "地域报告在统计粒度为关键词时，起始日期不能早于20091201");
                _messageMap.Add("901997", "请求条数不能大于5000");
                _messageMap.Add("901998", "The timespan is over 367");
                _messageMap.Add("901999", "Dataitem size is litte than 3  ");
                _messageMap.Add("9011000", "缺少必填指标");
                // The 9015xx codes cover monitoring folders and the objects being monitored,
                // including name rules, count limits and duplicate or missing IDs.
                _messageMap.Add("901501", "请求中包含重名的监控文件夹");
                _messageMap.Add("901502", "监控文件夹名称已存在");
                _messageMap.Add("901503", "监控文件夹名称不能超过30字节");
                _messageMap.Add("901504", "监控文件夹名称不能为空");
                _messageMap.Add("901505", "监控文件夹数量超过最大限制10个");
                _messageMap.Add("901506", "监控文件夹ID不存在");
                _messageMap.Add("901507", "请求中包含重复的监控文件夹ID");
                _messageMap.Add("901508", "监控关键词数量超过最大限制1000");
                _messageMap.Add("901509", "监控对象id不存在");
                _messageMap.Add("901510", "请求中包含重复的监控对象");
                _messageMap.Add("901511", "监控对象已存在");
                // The 9017xx codes cover keyword recommendation requests: seed words and URLs,
                // negative words, pv and competition ranges, region, result files and
                // deduplication.
                _messageMap.Add("901701", "种子词为空");
                _messageMap.Add("901702", "种子词不能超过64Bytes");
                _messageMap.Add("901703", "种子词数组为空");
                _messageMap.Add("901704", "种子词数组中包含空值");
                _messageMap.Add("901705", "请求种子词不能多于100个");
                _messageMap.Add("901710", "匹配模式不合法");
                _messageMap.Add("901711", "否定词数量不能超过10个");
                _messageMap.Add("901712", "否定词长度不能超过64Bytes");
                _messageMap.Add("901713", "pv下限值不合法");
                _messageMap.Add("901714", "pv上限值不合法");
                _messageMap.Add("901715", "Pv下限值大于上限值");
                _messageMap.Add("901716", "竞争激烈程度下限值不合法");
                _messageMap.Add("901717", "竞争激烈程度上限值不合法");
                _messageMap.Add("901718", "竞争激烈程度下限值大于上限值");
                _messageMap.Add("901719", "指定地域不合法");
                _messageMap.Add("901720", "返回结果最大数量不合法");
                _messageMap.Add("901721", "过滤月份数值不合法");
                _messageMap.Add("901722", "关键词推荐处理任务ID为空");
                _messageMap.Add("901723", "KRFileID不存在");
                _messageMap.Add("901724", "文件未生成完毕");
                _messageMap.Add("901725", "没有权限对指定的userId进行去重");
                _messageMap.Add("901726", "指定去重的userId不存在");
                _messageMap.Add("901727", "访问超时");
                _messageMap.Add("901728", "KR端内部异常");
                _messageMap.Add("901729", "否定词数组包含空值");
                _messageMap.Add("901730", "指定地域包含空值");
                _messageMap.Add("901741", "种子url为空");
                _messageMap.Add("901742", "种子url长度超过1023字节");
                _messageMap.Add("901743", "获取关键词推荐type值错误");
                // 8502 is placed among the 9017xx codes rather than with the other 8xxx entries,
                // but where it is added does not affect lookup.
                _messageMap.Add("8502", "KR配额不足");
                _messageMap.Add("901744", "getAdgroupBySeedWord 最多传500个种子词");
                _messageMap.Add("901745", "getAdgroupBySeedWord 最多传5000个单元ID");
                // 901182 and 901181 are added after the 9017xx block, out of numeric order, which
                // lookups do not depend on.
                _messageMap.Add("901182", "newCreativeSelectedColumn 的输入参数不完整");
                _messageMap.Add("901181", "newCreativeSelectedColumn 输入值有误");


            }

            
            
           


        }
        /// <summary>
        /// Fills the keyword status labels for codes 41 to 50 as strings. Code 45 is labelled as
        /// awaiting activation here, while the case 45 comment in GetAGStatus describes it
        /// differently; the code goes by this map for labels and by the switch for constants.
        /// </summary>
        private void initKeywordStatusMap()
        {
            if (_keywordStatusMap == null)
            {
                // The null check means only the first call creates the map. Because Add rejects
                // repeated keys, each code appears once.
                _keywordStatusMap=new Dictionary<string, string>();
                _keywordStatusMap.Add("41","有效");
                _keywordStatusMap.Add("42" , "暂停推广");
                _keywordStatusMap.Add("43" , "不宜推广");
                _keywordStatusMap.Add("44" , "搜索无效");
                _keywordStatusMap.Add("45" , "待激活");
                _keywordStatusMap.Add("46" , "审核中");
                _keywordStatusMap.Add("47" , "搜索量过低");
                _keywordStatusMap.Add("48" , "部分无效");
                _keywordStatusMap.Add("49" , "计算机搜索无效");
                _keywordStatusMap.Add("50" , "移动搜索无效");
            }
        }

        /// <summary>
        /// Fills the creative status labels for codes 51 to 56. Code 56 has a label here but no
        /// case in GetAGStatus, so it turns into OTHERS there.
        /// </summary>
        private void initCreativeStatusMap()
        {
            if (_creativeStatusMap == null)
            {
                // It is created once, under the null check, and later read by GetCreativeStatus
                // and exposed through CreativeStatusMap.
                _creativeStatusMap=new Dictionary<string, string>();
                _creativeStatusMap.Add("51","有效");
                _creativeStatusMap.Add("52" , "暂停推广");
                _creativeStatusMap.Add("53" , "不宜推广");
                _creativeStatusMap.Add("54" , "待激活");
                _creativeStatusMap.Add("55" , "审核中");
                _creativeStatusMap.Add("56" , "部分无效");

            }
        }
        
    }
}
