using SEAPICommons.common;
using System.Collections.Generic;

namespace SEAPICommons.common
{
    /// <summary>
    /// Contract for reading and changing a client's campaigns; implementations may cache results,
    /// so every add, delete or update of a campaign must be followed by ClearCache.
    /// </summary>
    public interface IPlanService
    {
        /// <summary>
        /// Maps campaign name to campaign ID, the lookup behind GetPlanIdByName; it is settable, so
        /// an implementation may read a map filled by its caller.
        /// </summary>
        Dictionary<string, long> PlanMap { get; set; }
        /// <summary>
        /// 清除缓存，客户的计划增删改需要调用此方法
        /// </summary>
        void ClearCache();

        /// <summary>
        /// 通过计划ID获取计划（客户端）
        /// </summary>
        /// <param name="id">计划ID</param>
        /// <returns></returns>
        SEPlan[] GetPlanById(long[] id);
        /// <summary>
        /// 获取所有计划(代理后台)
        /// </summary>
        /// <returns></returns>
        SEPlan [] GetAllPlan();
        /// <summary>
        /// 添加计划
        /// </summary>
        /// <param name="plan"></param>
        /// <returns>操作结果 OPerResult</returns>
        OperResult AddPlan(SEPlan plan);
        /// <summary>
        /// 添加计划
        /// </summary>
        /// <param name="plan"></param>
        /// <returns>操作结果 OPerResult</returns>
        OperResult AddPlan(SEPlan[] plan);
        /// <summary>
        /// 删除计划
        /// </summary>
        /// <param name="plan"></param>
        /// <returns>操作结果 OPerResult</returns>
        OperResult DeletePlan(SEPlan[] plan);
        /// <summary>
        /// 修改计划
        /// </summary>
        /// <param name="plan"></param>
        /// <returns>操作结果 OPerResult</returns>
        OperResult UpdatePlan(SEPlan plan);
        /// <summary>
        /// 修改计划
        /// </summary>
        /// <param name="plan"></param>
        /// <returns>操作结果 OPerResult</returns>
        OperResult UpdatePlan(SEPlan[] plan);

        /// <summary>
        /// 根据计划名查找计划ID
        /// </summary>
        /// <param name="planname"></param>
        /// <returns></returns>
        long GetPlanIdByName(string planname);
    }
}
