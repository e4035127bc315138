/*
 * Translates report field names and plan statuses into the values the plan service expects. Field
 * lookups trim each name and compare it, ignoring case, against a fixed list, and they return the
 * list's own spelling, so " PLANNAME" becomes "planName". One method converts a whole array or
 * gives null, and the other lists the fields that failed so that a caller can report them.
 */
using System;
using System.Collections.Generic;
using SEAPICommons.common.Entity;

namespace SEAPICommons.API.baidunms
{
    /// <summary>
    /// 网盟推广计划查询字段、状态与接口取值的对应
    /// </summary>
    public static class BaiduNmsAPIFieldEnumMapping
    {
        private static readonly string[] planFields = { "planId", "planName", "budget", "status", "schedule", "negativeWords",
            "exactNegativeWords", "regionTargets", "deviceTargets", "timeTargets", "dmcId" };

        private static string findPlanField(string field)
        {
            // A null field counts as unknown.
            if (field == null) return null;
            foreach (string f in planFields)
            {
                if (string.Equals(f, field.Trim(), StringComparison.OrdinalIgnoreCase)) return f;
            }
            return null;
        }

        /// <summary>
        /// 转成接口字段名；有无法识别的字段时返回null
        /// </summary>
        public static string[] GetReportPlanFields(string[] fields)
        {
            List<string> result = new List<string>();
            foreach (string field in fields)
            {
                string f = findPlanField(field);
                // One unknown field rejects the whole array: {"budget","cost"} gives null.
                if (f == null) return null;
                result.Add(f);
            }
            return result.ToArray();
        }

        /// <summary>
        /// 无法识别的字段，以逗号分隔
        /// </summary>
        public static string GetReportPlanInvalidFieldList(string[] fields)
        {
            List<string> invalid = new List<string>();
            foreach (string field in fields)
            {
                // Invalid fields are listed as given, untrimmed, and a null entry joins as empty
                // text.
                if (findPlanField(field) == null) invalid.Add(field);
            }
            return string.Join(",", invalid.ToArray());
        }

        public static NMSAPIV2.PlanService.Status[] GetPlanStatus(EPlanStatus[] status)
        {
            if (status == null) return null;
            NMSAPIV2.PlanService.Status[] result = new NMSAPIV2.PlanService.Status[status.Length];
            for (int i = 0; i < status.Length; i++)
            {
                // The conversion is by numeric value, so each EPlanStatus member must have the
                // same number as its Status counterpart.
                result[i] = (NMSAPIV2.PlanService.Status)(int)status[i];
            }
            return result;
        }
    }
}
