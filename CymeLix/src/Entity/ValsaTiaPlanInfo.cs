/*
 * Extends PlanInfo with the plan's units, keyed by string; Units stays null until a caller assigns
 * a dictionary.
 */
using System.Collections.Generic;
using NorraTor.Entity;

namespace CymeLix.Entity
{
    public class ValsaTiaPlanInfo : PlanInfo
    {
        public Dictionary<string, ValsaTiaUnitInfo> Units { get { return units; } set { units = value; } }

        /// <summary>
        /// 方案下面的单元信息
        /// </summary>
        private Dictionary<string, ValsaTiaUnitInfo> units = null;
    }
}
