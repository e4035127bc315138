/*
 * Extends the NorraTor unit entity with a string-keyed map of ValsaTiaKeywordInfo. The map starts
 * null and is exposed as-is through a plain read/write property.
 */
using System.Collections.Generic;


namespace CymeLix.Entity
{
    /// <summary>
    /// 企业版单元信息
    /// </summary>
    public class ValsaTiaUnitInfo :  NorraTor.Entity.UnitInfo
    {
        
        /// <summary>
        /// 关键词队列
        /// </summary>
        public Dictionary<string, ValsaTiaKeywordInfo> Keywords
        {
            get { return keywords; }
            set { keywords = value; }
        }
        private Dictionary<string, ValsaTiaKeywordInfo> keywords = null;

        
    }
}
