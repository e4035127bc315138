using System.Collections.Generic;
using SEAPICommons.API.baiduV3;

namespace SEAPICommons.common
{
    /// <summary>
    /// Converts codes, statuses and match types between the service values and the shared model.
    /// </summary>
    public interface IAPIInfoService
    {
        /// <summary>
        /// 关键词状态对应表
        /// </summary>
        Dictionary<string, string> KeywordStatusMap { get; }
        /// <summary>
        /// 创意状态映射表
        /// </summary>
        Dictionary<string, string> CreativeStatusMap { get; }
        /// <summary>
        /// 得到错误冒泡ID的Index
        /// </summary>
        /// <param name="failureMessage"></param>
        /// <returns></returns>
        int GetFailurePosition(string failureMessage);
        /// <summary>
        /// 获取错误信息
        /// </summary>
        /// <param name="errCode"></param>
        /// <returns></returns>
        string GetErrorMessge(string errCode);
        /// <summary>
        /// 得到AG状态类型
        /// </summary>
        /// <param name="seStatus"></param>
        /// <returns></returns>
        int GetAGStatus(int seStatus);
        /// <summary>
        /// 得到SE状态类型
        /// </summary>
        /// <param name="agStatus"></param>
        /// <returns></returns>
        int GetSEStatus(int agStatus);
        /// <summary>
        /// 得到AG匹配类型
        /// </summary>
        /// <param name="seMatchType"></param>
        /// <returns></returns>
        string GetAGMatchType(int seMatchType);
        /// <summary>
        /// 得到SE匹配类型
        /// </summary>
        /// <param name="agMatchType"></param>
        /// <returns></returns>
        int GetSEMatchType(string agMatchType);
        /// <summary>
        /// 检查匹配方式是否正确
        /// </summary>
        /// <param name="matchType"></param>
        /// <returns></returns>
        bool CheckMatchType(string matchType);
        /// <summary>
        /// 如果是变体匹配状态返回空
        /// </summary>
        /// <param name="agMatchType"></param>
        /// <returns></returns>
        string TransMatchType_CN(string agMatchType);
        /// <summary>
        /// 关键词状态
        /// </summary>
        /// <param name="seStatus"></param>
        /// <returns></returns>
        string GetKeywordStatus(string seStatus);
        /// <summary>
        /// 创意状态
        /// </summary>
        /// <param name="seStatus"></param>
        /// <returns></returns>
        string GetCreativeStatus(string seStatus);
    }
}
