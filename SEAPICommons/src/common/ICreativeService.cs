using SEAPICommons.common.Entity;
using System.Collections.Generic;

namespace SEAPICommons.common
{
    /// <summary>
    /// Creative service with the same cache design as the keyword service: an ad group set and a
    /// creative-id map.
    /// </summary>
    public interface ICreativeService
    {
        #region 属性
        /// <summary>
        /// 单元回写映射
        /// </summary>
        Dictionary<long, long> UnitMap { get; set; }
        /// <summary>
        /// 创意回写映射
        /// </summary>
        Dictionary<string, long> CreativeMap { get; set; }
        #endregion

        #region 接口
        /// <summary>
        /// 清除缓存
        /// </summary>
        void ClearCache();
        /// <summary>
        /// 按创意id取创意
        /// </summary>
        /// <param name="id">创意id</param>
        /// <returns></returns>
        SECreative[] GetCreativeByCreativeId(long[] id);
        /// <summary>
        /// 按计划id取创意
        /// </summary>
        /// <param name="id">计划ID</param>
        /// <returns></returns>
        SECreative[] GetCreativeByAdgroupId(long id);
        /// <summary>
        /// 按计划id取创意id
        /// </summary>
        /// <param name="id">计划ID</param>
        /// <returns></returns>
        long[] GetCreativeIdByAdgroupId(long id);
        /// <summary>
        /// 增加创意
        /// </summary>
        /// <param name="creatives"></param>
        /// <returns></returns>
        OperResult AddCreative(SECreative creative);
        /// <summary>
        /// 增加创意
        /// </summary>
        /// <param name="creatives"></param>
        /// <returns></returns>
        OperResult AddCreative(SECreative[] creatives);
        /// <summary>
        /// 修改创意
        /// </summary>
        /// <param name="creatives"></param>
        /// <returns></returns>
        OperResult UpdateCreative(SECreative creative);
        /// <summary>
        /// 修改创意
        /// </summary>
        /// <param name="creatives"></param>
        /// <returns></returns>
        OperResult UpdateCreative(SECreative[] creatives);
        /// <summary>
        /// 删除创意
        /// </summary>
        /// <param name="creatives"></param>
        /// <returns></returns>
        OperResult DeleteCreative(SECreative[] creatives);
        /// <summary>
        /// 通过创意标题和计划ID获取选项
        /// </summary>
        /// <param name="unitId"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        long GetCreativeIdByTitle(long unitId, string title);
        /// <summary>
        /// 将计划的创意复制到多个计划中
        /// </summary>
        /// <param name="unitId"></param>
        /// <param name="creativeID"></param>
        /// <returns></returns>
        OperResult CopyCreative(long[] unitID, long[] creativeID);
        /// <summary>
        /// 用旧创意替换新创意
        /// </summary>
        /// <param name="creativeIDs"></param>
        /// <param name="creativeID"></param>
        /// <returns></returns>
        OperResult ReplaceCreative(long[] creativeIDs, long creativeID);
        /// <summary>
        /// 修改计划状态
        /// </summary>
        /// <param name="seAdgroupStatusType"></param>
        /// <returns></returns>
        OperResult setCreativeStatus(SEStatus[] seStatusType);
        #endregion
    }
}
