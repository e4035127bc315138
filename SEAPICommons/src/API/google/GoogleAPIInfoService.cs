using SEAPICommons.common;
using System.Collections.Generic;
using SEAPICommons.API.sogou;

namespace SEAPICommons.API.google
{
    /// <summary>
    /// Google 的错误、状态与匹配方式转换。状态用与搜狗、360 相同的 31–35 编码
    /// （31 审核未通过、32 暂停、33 审核中、34 无效、35 正常）；匹配方式为 KeywordMatchType 的序号
    /// （0 EXACT、1 PHRASE、2 BROAD）。
    /// </summary>
    public class GoogleAPIInfoService : BaseService, IAPIInfoService
    {
        private Dictionary<string, string> _keywordStatusMap = null;
        private Dictionary<string, string> _creativeStatusMap = null;
        private readonly SogouAPIInfoService sogouInfo = new SogouAPIInfoService();

        public GoogleAPIInfoService()
        {
            _keywordStatusMap = new Dictionary<string, string>();
            _keywordStatusMap.Add("ENABLED", "正常");
            _keywordStatusMap.Add("PAUSED", "暂停");
            _keywordStatusMap.Add("REMOVED", "已删除");
            _creativeStatusMap = new Dictionary<string, string>();
            _creativeStatusMap.Add("ENABLED", "正常");
            _creativeStatusMap.Add("PAUSED", "暂停");
            _creativeStatusMap.Add("DISABLED", "已删除");
        }

        public Dictionary<string, string> KeywordStatusMap
        {
            get { return _keywordStatusMap; }
        }

        public Dictionary<string, string> CreativeStatusMap
        {
            get { return _creativeStatusMap; }
        }

        /// <summary>
        /// Google 的错误为 "类型.原因" 形式的文字，原样带回
        /// </summary>
        public string GetErrorMessge(string failureCode)
        {
            if (string.IsNullOrEmpty(failureCode))
                return string.Empty;
            return "Google接口错误(" + failureCode + ")";
        }

        /// <summary>
        /// 从 fieldPath 取操作序号，如 "operations[3].operand.id" 得 3；没有方括号时为 -1
        /// </summary>
        public int GetFailurePosition(string position)
        {
            int index = -1;
            if (string.IsNullOrEmpty(position)) return index;
            int left = position.IndexOf('[');
            if (left == -1) return index;
            int right = position.IndexOf(']', left);
            if (right == -1) return index;
            if (!int.TryParse(position.Substring(left + 1, right - left - 1), out index)) index = -1;
            return index;
        }

        public string GetKeywordStatus(string seStatus)
        {
            if (_keywordStatusMap.ContainsKey(seStatus))
                return _keywordStatusMap[seStatus];
            return "未知(" + seStatus + ")";
        }

        public string GetCreativeStatus(string seStatus)
        {
            if (_creativeStatusMap.ContainsKey(seStatus))
                return _creativeStatusMap[seStatus];
            return "未知(" + seStatus + ")";
        }

        /// <summary>
        /// 状态编码与搜狗相同，换算交给搜狗的规则
        /// </summary>
        public int GetAGStatus(int seStatus)
        {
            return sogouInfo.GetAGStatus(seStatus);
        }

        public int GetSEStatus(int agStatus)
        {
            return sogouInfo.GetSEStatus(agStatus);
        }

        public string GetAGMatchType(int seMatchType)
        {
            switch (seMatchType)
            {
                case 0:
                    return "EXACT";
                case 1:
                    return "PHRASE";
                case 2:
                    return "BROAD";
                default:
                    return "BROAD";
            }
        }

        public int GetSEMatchType(string agMatchType)
        {
            agMatchType = agMatchType.Trim().ToUpper();
            if (agMatchType == "EXACT" || agMatchType == "EXACTMATCH" || agMatchType.Contains("精确"))
                return 0;
            if (agMatchType == "PHRASE" || agMatchType == "PHRASEMATCH" || agMatchType.Contains("词组") || agMatchType.Contains("短语"))
                return 1;
            return 2;
        }

        public bool CheckMatchType(string matchType)
        {
            matchType = matchType.Trim().ToUpper();
            return matchType == "EXACT" || matchType == "EXACTMATCH" || matchType.Contains("精确") ||
                matchType == "PHRASE" || matchType == "PHRASEMATCH" || matchType.Contains("词组") || matchType.Contains("短语") ||
                matchType == "BROAD" || matchType == "BROADMATCH" || matchType.Contains("广泛");
        }

        public string TransMatchType_CN(string agMatchType)
        {
            switch (agMatchType.Trim().ToUpper())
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
    }
}
