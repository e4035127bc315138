using System.Collections.Generic;
using SEAPICommons.common;
using SEAPICommons.common.Entity;

namespace SEAPICommons.common
{
    /// <summary>
    /// Keyword operations plus the id caches that callers read after a fetch or an add.
    /// </summary>
    public interface IKeywordService
    {
        #region 属性
        /// <summary>
        /// 单元回写映射
        /// </summary>
        Dictionary<long, long> UnitMap { get; set; }
        /// <summary>
        /// 关键词回写映射
        /// </summary>
        Dictionary<string, long> KeywordMap { get; set; }
        #endregion

        #region 接口
        /// <summary>
        /// 清除缓存
        /// </summary>
        void ClearCache();
        /// <summary>
        /// 按计划id取关键词
        /// </summary>
        /// <param name="id">计划ID</param>
        /// <returns></returns>
        SEKeyword[] GetKeywordById(long[] id);
        /// <summary>
        /// 按计划id取关键词
        /// </summary>
        /// <param name="id">计划ID</param>
        /// <returns></returns>
        SEKeyword[] GetKeywordByUnit(long unitId);
        /// <summary>
        /// 按计划id取关键词id
        /// </summary>
        /// <param name="id">计划ID</param>
        /// <returns></returns>
        long[] GetKeywordIdByUnit(long unitId);
        /// <summary>
        /// 增加关键词
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        OperResult AddKeyword(SEKeyword keyword);
        /// <summary>
        /// 增加关键词
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        OperResult AddKeyword(SEKeyword[] keyword);
        /// <summary>
        /// 修改关键词
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        OperResult UpdateKeyword(SEKeyword keyword);
        /// <summary>
        /// 修改关键词
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        OperResult UpdateKeyword(SEKeyword[] keyword);
        /// <summary>
        /// 删除关键词
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        OperResult DeleteKeyword(SEKeyword[] keyword);
        /// <summary>
        /// 通过关键词名称及计划id获取关键词id
        /// </summary>
        /// <param name="unitId"></param>
        /// <param name="keywordName"></param>
        /// <returns></returns>
        long GetKeywordIdByName(long unitId, string keywordName);
        #endregion
    }
}
