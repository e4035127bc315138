/*
 * Translates between the advertising API's numeric and string codes and the program's own status,
 * match-type and message values. Failure codes become readable messages from a table that is built
 * on first use. Keyword and creative status codes become labels from two tables that the
 * constructor fills. Status and match-type values convert in both directions through switch
 * statements and string tests. Unrecognised input does not throw but falls back to -1, an
 * "unknown" text holding the input, or a default match type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SEAPICommons.common;

namespace SEAPICommons.API.qihoo
{
    public class QihooAPIInfoService : BaseService, IAPIInfoService
    {
        /// <summary>
        /// Built lazily by initMessageMap on the first GetErrorMessge call, so it stays null until
        /// a message is actually looked up.
        /// </summary>
        Dictionary<String, String> _messageMap = null;
        /// <summary>
        /// Filled once in the constructor and then shared with callers through KeywordStatusMap,
        /// which hands out this same instance rather than a copy.
        /// </summary>
        Dictionary<String, String> _keywordStatusMap = null;
        Dictionary<String, String> _creativeStatusMap = null;

        /// <summary>
        /// Both status tables are built here, so KeywordStatusMap, CreativeStatusMap and the status
        /// lookups never see null. The message table waits until it is first needed.
        /// </summary>
        public QihooAPIInfoService()
            : base()
        {
            initKeywordStatusMap();
            initCreativeStatusMap();
        }

        /// <summary>
        /// Returns the live dictionary, so a caller that adds or removes entries changes what
        /// GetKeywordStatus reports afterwards.
        /// </summary>
        public Dictionary<String, String> KeywordStatusMap
        {
            get { return _keywordStatusMap; }
        }

        public Dictionary<String, String> CreativeStatusMap
        {
            get { return _creativeStatusMap; }
        }

        /// <summary>
        /// A null or empty code gives an empty string, not the unknown-code text. A known code such
        /// as "30101" returns its table entry. Any other code, such as "12345", returns the
        /// unknown-error text with the code appended inside the parentheses.
        /// </summary>
        public String GetErrorMessge(String failureCode)
        {
            if (String.IsNullOrEmpty(failureCode)) return String.Empty;
            // Must run before the lookup, because the table is still null until the first call
            // builds it. Later calls find it already built and skip the additions.
            initMessageMap();
            if (_messageMap.ContainsKey(failureCode))
            {
                String message = String.Empty;
                _messageMap.TryGetValue(failureCode, out message);
                return message;
            }
            else
            {
                return "未知错误(错误代码：" + failureCode.ToString() + ")";
            }
        }

        /// <summary>
        /// Pulls the number between the first '[' and the first ']'. For "keywords[3].price", i is
        /// 8 and j is 10, so Substring(9, 1) gives "3" and the result is 3. A missing bracket gives
        /// -1. Non-numeric text between the brackets, such as "[a]", makes TryParse set result to
        /// 0, so the method returns 0 rather than -1.
        /// </summary>
        public int GetFailurePosition(String position)
        {
            int result = -1;
            int i = position.IndexOf('[');
            if (i == -1) return -1;
            int j = position.IndexOf(']');
            if (j == -1) return -1;
            int.TryParse(position.Substring(i + 1, j - i - 1), out result);
            return result;

        }

        /// <summary>
        /// The status string must not be null, because Dictionary.ContainsKey rejects a null key. A
        /// code not in the table, such as "40", comes back as the unknown text with the code in
        /// parentheses.
        /// </summary>
        public String GetKeywordStatus(String seStatus)
        {
            // Keys are the status codes as strings, so a caller holding an int must convert it
            // first. The int 35 only matches as "35".
            if (_keywordStatusMap.ContainsKey(seStatus))
            {
                return _keywordStatusMap[seStatus];
            }
            return "未知(" + seStatus + ")";
        }

        /// <summary>
        /// Uses the same four codes and labels as the keyword table, and the same unknown fallback
        /// for any other code.
        /// </summary>
        public String GetCreativeStatus(String seStatus)
        {
            if (_creativeStatusMap.ContainsKey(seStatus))
            {
                return _creativeStatusMap[seStatus];
            }
            return "未知(" + seStatus + ")";
        }

        /// <summary>
        /// Maps each of the five QihooStatus values to the TaskStatus value of the same meaning.
        /// GetSEStatus is its exact inverse for these five, so a round trip returns the starting
        /// value. Any other number returns -1, which the caller must check before treating it as a
        /// TaskStatus.
        /// </summary>
        public int GetAGStatus(int seStatus)
        {
            switch (seStatus)
            {
                case (int)QihooStatus.OK:
                    return (int)TaskStatus.Ok;
                case (int)QihooStatus.Audit:
                    return (int)TaskStatus.Audit;
                case (int)QihooStatus.AuditFailed:
                    return (int)TaskStatus.AuditFailed;
                case (int)QihooStatus.Pause:
                    return (int)TaskStatus.Pause;
                case (int)QihooStatus.UnknownStatus:
                    return (int)TaskStatus.UnknownStatus;
            }
            return -1;
        }

        /// <summary>
        /// Reverse of GetAGStatus. Input outside the five TaskStatus cases returns -1 instead of a
        /// QihooStatus value.
        /// </summary>
        public int GetSEStatus(int agStatus)
        {
            switch (agStatus)
            {
                case (int)TaskStatus.Ok:
                    return (int)QihooStatus.OK;
                case (int)TaskStatus.Audit:
                    return (int)QihooStatus.Audit;
                case (int)TaskStatus.AuditFailed:
                    return (int)QihooStatus.AuditFailed;
                case (int)TaskStatus.Pause:
                    return (int)QihooStatus.Pause;
                case (int)TaskStatus.UnknownStatus:
                    return (int)QihooStatus.UnknownStatus;

            }
            return -1;
        }

        /// <summary>
        /// Only PROPERTY and PHRASE are named. BROAD and every unknown value fall through to
        /// "BROAD", so an invalid code is reported as broad matching.
        /// </summary>
        public String GetAGMatchType(int seMatchType)
        {
            switch (seMatchType)
            {
                case (int)QihooMatchType.PROPERTY:
                    return "EXACT";
                case (int)QihooMatchType.PHRASE:
                    return "PHRASE";
            }
            return "BROAD";
        }

        /// <summary>
        /// Trims and upper-cases the input, so " exactMatch " matches "EXACTMATCH". The Chinese
        /// substring tests do not depend on case. A null argument fails at Trim. Tests run in the
        /// order exact, phrase, broad, so the first group that matches wins.
        /// </summary>
        public int GetSEMatchType(String agMatchType)
        {
            agMatchType = agMatchType.Trim().ToUpper();
            if (agMatchType == "EXACT" ||
                agMatchType == "EXACTMATCH" ||
                agMatchType.Contains("精确"))
            {
                return (int)QihooMatchType.PROPERTY;
            }

            if (agMatchType == "PHRASE" ||
               agMatchType == "PHRASEMATCH" ||
               agMatchType.Contains("短语"))
            {
                return (int)QihooMatchType.PHRASE;
            }

            if (agMatchType == "BROAD" ||
               agMatchType == "BROADMATCH" ||
               agMatchType == "ABROAD" ||
               agMatchType == "ABROADMATCH" ||
               agMatchType.Contains("广泛"))
            {
                return (int)QihooMatchType.BROAD;
            }

            // Unrecognised text defaults to PHRASE, not BROAD, unlike the fallback in
            // GetAGMatchType. Calling CheckMatchType first tells a real phrase match apart from
            // this default.
            return (int)QihooMatchType.PHRASE;
        }

        /// <summary>
        /// Accepts exactly the inputs that GetSEMatchType recognises, after the same trimming and
        /// upper-casing, and returns false for anything that would hit its PHRASE fallback.
        /// </summary>
        public Boolean CheckMatchType(String matchType)
        {
            matchType = matchType.Trim().ToUpper();
            if (matchType == "EXACT" ||
               matchType == "EXACTMATCH" ||
               matchType.Contains("精确"))
            {
                return true;
            }

            if (matchType == "PHRASE" ||
               matchType == "PHRASEMATCH" ||
               matchType.Contains("短语"))
            {
                return true;
            }

            if (matchType == "BROAD" ||
               matchType == "BROADMATCH" ||
               matchType == "ABROAD" ||
               matchType == "ABROADMATCH" ||
               matchType.Contains("广泛"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only the bare names EXACT, PHRASE and BROAD are matched. Forms such as "EXACTMATCH", or
        /// text that is already Chinese, fall to the broad label at the end, so the result is broad
        /// for anything else.
        /// </summary>
        public String TransMatchType_CN(String agMatchType)
        {
            agMatchType = agMatchType.Trim().ToUpper();
            switch (agMatchType)
            {
                case "EXACT":
                    return "精确";
                case "PHRASE":
                    return "短语";
                case "BROAD":
                    return "广泛";
            }
            return "广泛";
        }

        /// <summary>
        /// The null check makes this idempotent. Calling it again does not re-add keys, which would
        /// otherwise throw because Dictionary.Add rejects duplicates. Each code string may appear
        /// only once in the list below.
        /// </summary>
        private void initMessageMap()
        {
            if (_messageMap == null)
            {
                _messageMap = new Dictionary<string, string>();
                _messageMap.Add("10000", "操作全部成功");
                _messageMap.Add("10001", "操作部分成功");
                _messageMap.Add("10002", "操作全部失败");
                _messageMap.Add("20201", "缺少必要的参数-账户预算");
                _messageMap.Add("20501", "账户预算值小于系统的最小限制（10）");
                _messageMap.Add("20101", "缺少必要的参数-排除ip");
                _messageMap.Add("20102", "排除ip数量太多");
                _messageMap.Add("20301", "更新频率过高");
                _messageMap.Add("20302", "账户预算格式不对");
                _messageMap.Add("30101", "计划ID不存在");
                _messageMap.Add("30201", "缺少必要参数-计划名称");
                _messageMap.Add("30202", "缺少必要参数-计划id");
                _messageMap.Add("30301", "推广计划名称已存在，不允许重复");
                _messageMap.Add("30401", "推广计划名称太长");
                _messageMap.Add("30402", "推广账户的计划数量太多");
                _messageMap.Add("30501", "计划预算小于系统的最小限制（10）");
                _messageMap.Add("30502", "计划预算大于系统的最大值");
                _messageMap.Add("30503", "计划预算参数无效");
                _messageMap.Add("30601", "计划状态值错误，pause为暂停，enable为启用");
                _messageMap.Add("30602", "输入推广地域无效，请对照推广地域表");
                _messageMap.Add("30603", "计划推广时段格式错误");
                _messageMap.Add("30604", "计划推广开始日期大于结束日期");
                _messageMap.Add("30605", "计划推广开始/结束日期格式错误");
                _messageMap.Add("40101", "组ID不存在");
                _messageMap.Add("40201", "缺少必要参数-广告组名称");
                _messageMap.Add("40202", "缺少必要参数-广告组默认出价");
                _messageMap.Add("40203", "缺少必要参数-广告组id");
                _messageMap.Add("40301", "推广组名称已存在，不允许重复");
                _messageMap.Add("40302", "否定关键词与关键词冲突");
                _messageMap.Add("40401", "推广组默认价格太大，大于系统最大限制（999.99）");
                _messageMap.Add("40402", "推广组名称太长");
                _messageMap.Add("40403", "否定关键词太长，每个关键词不能超过40个字符，即20个汉字");
                _messageMap.Add("40404", "推广计划的推广组数量太多");
                _messageMap.Add("40405", "否定关键词数过多，一种匹配模式不能超过100个");
                _messageMap.Add("40406", "否定关键词参数含非法字符");
                _messageMap.Add("40501", "推广组默认价格小于系统最小限制（0.3）");
                _messageMap.Add("40601", "推广组状态值错误，pause为暂停，enable为启用");
                _messageMap.Add("50101", "创意ID不存在");
                _messageMap.Add("50201", "缺少必要参数-广告组id");
                _messageMap.Add("50202", "缺少必要参数-创意标题");
                _messageMap.Add("50203", "缺少必要参数-创意描述");
                _messageMap.Add("50204", "缺少必要参数-创意链接url");
                _messageMap.Add("50205", "缺少必要参数-创意id");
                _messageMap.Add("50206", "缺少必要参数-创意id列表");
                _messageMap.Add("50401", "一次请求操作的创意太多（1000）");
                _messageMap.Add("50402", "创意描述过长");
                _messageMap.Add("50403", "创意标题长度过长");
                _messageMap.Add("50404", "创意链接url过长");
                _messageMap.Add("50405", "创意显示url过长");
                _messageMap.Add("50406", "推广组的创意数量太多");
                _messageMap.Add("50601", "创意显示url与注册登记的url主域不符");
                _messageMap.Add("50602", "创意链接url与注册登记的url主域不符");
                _messageMap.Add("50603", "创意链接url中的文件后缀不合法");
                _messageMap.Add("50604", "创意显示URL不符合格式要求");
                _messageMap.Add("50605", "创意链接URL不符合格式要求");
                _messageMap.Add("50606", "创意中包含非法字符");
                _messageMap.Add("50607", "创意中包含商标");
                _messageMap.Add("50608", "创意中包含竞品词");
                _messageMap.Add("50609", "创意中包含黑名单词");
                _messageMap.Add("50610", "创意状态值错误，pause为暂停，enable为启用");
                _messageMap.Add("60101", "关键词ID不存在");
                _messageMap.Add("60201", "缺少必要参数-关键词");
                _messageMap.Add("60202", "缺少必要参数-关键词id");
                _messageMap.Add("60203", "缺少必要参数-关键词id列表");
                _messageMap.Add("60304", "关键词已存在，推广组内不能重复添加关键词");
                _messageMap.Add("60401", "一次请求操作的关键词太多（1000）");
                _messageMap.Add("60402", "一次请求的结果数太多");
                _messageMap.Add("60403", "关键词出价太大，大于系统最大限制（999.99）");
                _messageMap.Add("60404", "关键词价格太大，大于推广计划的预算或者账户的每日预算");
                _messageMap.Add("60405", "添加关键词数超过上限（5000）");
                _messageMap.Add("60406", "关键词太长，每个关键词不能超过40个字符，即20个汉字");
                _messageMap.Add("60407", "关键词链接url过长");
                _messageMap.Add("60501", "关键词出价小于系统最小限制（0.3）");
                _messageMap.Add("60502", "关键词出价低于要求的最低起价");
                _messageMap.Add("60601", "关键词状态值错误，pause为暂停，enable为启用");
                _messageMap.Add("60602", "关键词链接url与注册登记的url主域不符");
                _messageMap.Add("60603", "关键词链接URL中的文件后缀不合法");
                _messageMap.Add("60604", "关键词链接URL不符合格式要求");
                _messageMap.Add("60605", "匹配模式错误，phrase为短语，exact为精确，broad为广泛");
                _messageMap.Add("60606", "关键词中包含非法字符");
                _messageMap.Add("60607", "关键词中包含商标");
                _messageMap.Add("60608", "关键词中包含竞品词");
                _messageMap.Add("60609", "关键词中包含黑名单词");
                _messageMap.Add("70001", "登录次数太多");
                _messageMap.Add("70002", "登录失败");
                _messageMap.Add("80101", "广告账户不存在");
                _messageMap.Add("80102", "access Token不合法");
                _messageMap.Add("80103", "api key不合法");
                _messageMap.Add("80401", "操作次数超出api授权每月配额");
                _messageMap.Add("80402", "请求太过频繁，等待30s后重试");
                _messageMap.Add("90001", "未知服务器错误");
                _messageMap.Add("90002", "系统繁忙");
                _messageMap.Add("90003", "No permission to access user data");
                _messageMap.Add("90004", "No permission to access data for this referer");
                _messageMap.Add("90005", "数据库错误");
                _messageMap.Add("90006", "Invalid/Used call_id parameter");
                _messageMap.Add("90007", "Incorrect signature");
                _messageMap.Add("90008", "Too many parameters");
                _messageMap.Add("90009", "Unsupported signature method");
                _messageMap.Add("90010", "Invalid user info field");
                _messageMap.Add("90011", "Invalid user id");
                _messageMap.Add("90012", "请求时间戳错误");
                _messageMap.Add("90101", "未知请求，请查看是否调用了错误的方法");
                _messageMap.Add("90301", "请求来源IP非法（IP被封禁）");
                _messageMap.Add("90401", "配额不足");
                _messageMap.Add("90601", "HTTP GET/POST方法选择错误");
            }
        }

        /// <summary>
        /// Called from the constructor only. The null guard keeps a second call from throwing on
        /// duplicate keys. The four codes map to labels for normal, paused, pending review and
        /// rejected.
        /// </summary>
        private void initKeywordStatusMap()
        {
            if (_keywordStatusMap == null)
            {
                _keywordStatusMap = new Dictionary<string, string>();
                _keywordStatusMap.Add("35", "正常");
                _keywordStatusMap.Add("32", "暂停");
                _keywordStatusMap.Add("33", "待审核");
                _keywordStatusMap.Add("31", "审核不通过");
            }
        }

        /// <summary>
        /// Holds the same four codes and labels as the keyword table, but in its own dictionary, so
        /// a caller changing one table through its property leaves the other unchanged.
        /// </summary>
        private void initCreativeStatusMap()
        {
            if (_creativeStatusMap == null)
            {
                _creativeStatusMap = new Dictionary<string, string>();
                _creativeStatusMap.Add("35", "正常");
                _creativeStatusMap.Add("32", "暂停");
                _creativeStatusMap.Add("33", "待审核");
                _creativeStatusMap.Add("31", "审核不通过");
            }
        }
    }
}
