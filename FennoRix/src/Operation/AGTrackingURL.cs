/*
 * Builds a keyword's tracking URL from its landing URL and an EncodeOption. The tracking id is
 * taken from the keyword, or generated from its Cid, Accid, Des1 to Des3 and match type. Optional
 * Baidu, Google Analytics and ag_kwid query parts are appended. In monitoring mode the whole URL
 * is escaped and wrapped behind the tracking entry.
 */
using System;
using System.Collections.Generic;
using FennoRix.Entity;
using FennoRix.Util;

namespace FennoRix.Operation
{
    /// <summary>
    /// 生成关键词的访问URL（跟踪URL），NorraTor.Common.Function.DecodeTrackingURL 可还原出目标URL
    /// </summary>
    public class AGTrackingURL
    {
        /// <summary>
        /// 百度监控参数，占位符由百度在点击时替换
        /// </summary>
        private const string baiduPPCParams = "src=Baidu&medium=PPC&Network={mediatype}&kw={keywordid}&ad={creative}&site={placement}";

        /// <summary>
        /// 编码用 Uri.EscapeDataString：Mono 的非默认 AppDomain（如测试宿主）里调用 HttpUtility.UrlEncode 后读不到 app.config。
        /// 目标URL后加上百度监控、GA 和 ag_kwid 参数；监视器模式再包进跟踪入口：入口?tid=..&d=编码后的URL
        /// </summary>
        public static string EncodeTrackingURL(Keyword keyword, EncodeOption option)
        {
            string tid = string.IsNullOrEmpty(keyword.Tid)
                ? Utility.GenTid(keyword.Cid, keyword.Accid, Utility.GenUKey(keyword.Cid, keyword.Accid, keyword.Des1, keyword.Des2, keyword.Des3, (int)keyword.MatchType))
                : keyword.Tid;

            List<string> parms = new List<string>();
            if (option.UseBaiduPPC)
                parms.Add(baiduPPCParams);
            if (option.UseGA)
            {
                GAParams ga = option.GAParams;
                // Each GA value is escaped, and a null value becomes empty, so a missing term
                // yields "utm_term=" instead of an exception.
                parms.Add("utm_source=" + Escape(ga.UTM_Source) + "&utm_medium=" + Escape(ga.UTM_Medium)
                    + "&utm_term=" + Escape(ga.UTM_Term) + "&utm_content=" + Escape(ga.UTM_Content)
                    + "&utm_campaign=" + Escape(ga.UTM_Campaign));
            }
            if (option.UseAGKWID)
                parms.Add("ag_kwid=" + tid);

            // A null URL becomes empty, so the result is just the query parts starting with "?".
            string url = (keyword.Url ?? string.Empty).Trim();
            if (parms.Count > 0)
                url += (url.Contains("?") ? "&" : "?") + string.Join("&", parms.ToArray());

            if (option.AGTrackingMode == (int)AGAGLinkDomain.Monitoring)
                url = option.AGTrackingEntry + "?tid=" + tid + "&d=" + Escape(url);
            return url;
        }

        private static string Escape(string s)
        {
            return s == null ? string.Empty : Uri.EscapeDataString(s);
        }
    }

    /// <summary>
    /// 客户的点击模式（CustomerSetting.UseClickMode）
    /// </summary>
    public enum UseClickModes
    {
        EnterpriseSite = 0,     //企业网站
        AGMonitoring = 1        //监视器
    }

    /// <summary>
    /// 访问URL的落点（EncodeOption.AGTrackingMode）
    /// </summary>
    public enum AGAGLinkDomain
    {
        EnterpriseSite = 0,     //直达企业网站
        Monitoring = 1          //经跟踪入口
    }
}
