using SEAPICommons.common;
using System.Collections.Generic;

namespace SEAPICommons.common
{
    /// <summary>
    /// Contract for ad groups within campaigns; implementations may cache results, so ClearCache
    /// must follow any change to a client's keywords or creatives.
    /// </summary>
    public interface IUnitService
    {
        /// <summary>
        /// Keyed by long on both sides, unlike IPlanService.PlanMap, which is keyed by campaign
        /// name.
        /// </summary>
        Dictionary<long, long> PlanMap { get; set; }
        /// <summary>
        /// Keyed by name only, so two ad groups with the same name in different campaigns would
        /// collide; GetUnitIdByName takes the campaign ID as well for that reason.
        /// </summary>
        Dictionary<string, long> UnitMap { get; set; }

        /// <summary>
        /// 客户的关键词、创意增删改后需要调用的方法
        /// </summary>
        void ClearCache();

        /// <summary>
        /// 通过推广单元ID获取推广单元对象
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        SEUnit[] GetUnitById(long[] id);

        /// <summary>
        /// 通过推广计划ID获取推广单元数组
        /// </summary>
        /// <param name="planId"></param>
        /// <returns></returns>
        SEUnit[] GetUnitByPlan(long planId);

        /// <summary>
        /// 通过推广计划ID获取推广单元ID数组
        /// </summary>
        /// <param name="planId"></param>
        /// <returns></returns>
        long[] GetUnitIdByPlan(long planId);

        /// <summary>
        /// 新建一个推广单元
        /// </summary>
        /// <param name="unit"></param>
        /// <returns>OperResule 里有新建后的ID</returns>
        OperResult AddUnit(SEUnit unit);
        /// <summary>
        /// 新建推广单元
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        OperResult AddUnit(SEUnit[] unit);
        /// <summary>
        /// 更新推广单元
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        OperResult UpdateUnit(SEUnit unit);

        /// <summary>
        /// 更新单元
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        OperResult UpdateUnit(SEUnit[] unit);

        /// <summary>
        /// 删除推广单元
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        OperResult DeleteUnit(SEUnit[] unit);

        /// <summary>
        /// 通过推广计划ID和推广单元名称获取推广单元Id（近客户端操作）
        /// </summary>
        /// <param name="planId"></param>
        /// <param name="unitName"></param>
        /// <returns></returns>
        long GetUnitIdByName(long planId, string unitName);
    }
}
