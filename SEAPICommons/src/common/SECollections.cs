/*
 * Lists of plans, units, keywords and creatives. The plan and unit lists add name-based Contains
 * checks that ignore case for medium 1, compare exactly for every other medium, and never trim.
 * Example: "Plan" and "plan" count as the same for medium 1 but not for medium 3.
 */
using System;
using System.Collections.Generic;

namespace SEAPICommons.common
{
    /// <summary>
    /// 推广计划集合，按计划名查重；百度(媒体1)不区分大小写
    /// </summary>
    public class SEPlanCollection : List<SEPlan>
    {
        public bool Contains(string planName, int mediaId)
        {
            return Exists(p => SENameComparer.Same(p.PlanName, planName, mediaId));
        }
    }

    /// <summary>
    /// 推广单元集合，按计划名、单元名查重
    /// </summary>
    public class SEUnitCollection : List<SEUnit>
    {
        public bool Contains(string planName, string unitName, int mediaId)
        {
            return Exists(u => SENameComparer.Same(u.PlanName, planName, mediaId)
                && SENameComparer.Same(u.UnitName, unitName, mediaId));
        }
    }

    public class SEKeywordCollection : List<SEKeyword>
    {
    }

    public class SECreativeCollection : List<SECreative>
    {
    }

    static class SENameComparer
    {
        public static bool Same(string a, string b, int mediaId)
        {
            // Two null names compare equal here, unlike CLService.SameName.
            return string.Equals(a, b, mediaId == 1 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }
    }
}
