/*
 * Holds one row of tracking-URL refresh results for display. All fields are text except the
 * refresh time, and the price also has a numeric form for sorting.
 */
using System;

namespace CymeLix
{
    /// <summary>
    /// 一条追踪URL更新记录
    /// </summary>
    public class ObmeZoRefreshURLRecord
    {
        public String AccName { get; set; }
        public String PlanName { get; set; }
        public String UnitName { get; set; }
        public String Name { get; set; }
        public String MatchType { get; set; }
        public String Price { get; set; }
        public String RealURL { get; set; }
        public String URL { get; set; }
        public String Status { get; set; }
        /// <summary>
        /// 执行结果："成功"或"失败"
        /// </summary>
        public String IsRefreshSuccess { get; set; }
        public DateTime RefreshTime { get; set; }

        /// <summary>
        /// 出价的数值，供表格排序
        /// </summary>
        public double Price_num
        {
            get
            {
                // Null or non-numeric prices sort as 0. Sorting by the number puts 9 before 10,
                // which string order would reverse.
                double price = 0;
                double.TryParse(Price, out price);
                return price;
            }
        }
    }
}
