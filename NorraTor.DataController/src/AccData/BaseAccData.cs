/*
 * Holds one account's in-memory maps, keyed by string, for plans, units, keywords and creatives.
 * It also keeps three maps from a key to a list of strings, which by their names link plans to
 * units and units to keywords and creatives. The database command starts as null and is created on
 * demand by subclasses through createDBCommand. Every map can be replaced through its setter.
 * ClearCache empties whichever maps are current at the time of the call.
 */
using System.Collections.Generic;
using NorraTor.Entity;

namespace NorraTor.DataController.AccData
{
    /// <summary>
    /// What the media-specific account trees share: the account name, the in-memory maps and the
    /// local database command that the imports write through.
    /// </summary>
    internal class BaseAccData
    {
        /// <summary>
        /// Stays null until createDBCommand runs, so a subclass must call it before using the
        /// command.
        /// </summary>
        protected AGAccDBCommand accDBCommand = null;

        private string accName = string.Empty;
        private Dictionary<string, PlanInfo> planMap = new Dictionary<string, PlanInfo>();
        private Dictionary<string, UnitInfo> unitMap = new Dictionary<string, UnitInfo>();
        private Dictionary<string, KeyWordInfo> keywordMap = new Dictionary<string, KeyWordInfo>();
        private Dictionary<string, CreativeInfo> creativeMap = new Dictionary<string, CreativeInfo>();
        /// <summary>
        /// Each value is a list of strings per key. Nothing here checks that the listed strings
        /// exist as keys in the matching info map.
        /// </summary>
        private Dictionary<string, List<string>> planUnitMap = new Dictionary<string, List<string>>();
        private Dictionary<string, List<string>> unitKeywordMap = new Dictionary<string, List<string>>();
        private Dictionary<string, List<string>> unitCreativeMap = new Dictionary<string, List<string>>();

        public BaseAccData()
        {
        }

        /// <summary>
        /// Opens the local account database once; later calls reuse the command.
        /// </summary>
        protected void createDBCommand()
        {
            if (accDBCommand == null)
                accDBCommand = new AGAccDBCommand();
        }

        public string AccName
        {
            get { return accName; }
            set { accName = value; }
        }

        /// <summary>
        /// The setter swaps in a new dictionary object. ClearCache reads the fields, so afterwards
        /// it clears the map that was set, not the old one.
        /// </summary>
        public Dictionary<string, PlanInfo> PlanMap
        {
            get { return planMap; }
            set { planMap = value; }
        }

        public Dictionary<string, UnitInfo> UnitMap
        {
            get { return unitMap; }
            set { unitMap = value; }
        }

        public Dictionary<string, KeyWordInfo> KeywordMap
        {
            get { return keywordMap; }
            set { keywordMap = value; }
        }

        public Dictionary<string, CreativeInfo> CreativeMap
        {
            get { return creativeMap; }
            set { creativeMap = value; }
        }

        public Dictionary<string, List<string>> PlanUnitMap
        {
            get { return planUnitMap; }
            set { planUnitMap = value; }
        }

        public Dictionary<string, List<string>> UnitKeywordMap
        {
            get { return unitKeywordMap; }
            set { unitKeywordMap = value; }
        }

        public Dictionary<string, List<string>> UnitCreativeMap
        {
            get { return unitCreativeMap; }
            set { unitCreativeMap = value; }
        }

        /// <summary>
        /// Empties the maps of this account.
        /// </summary>
        public void ClearCache()
        {
            // Clear keeps the same dictionary objects, so any reference held elsewhere sees them
            // empty. AccName and the database command are left as they are.
            planMap.Clear();
            unitMap.Clear();
            keywordMap.Clear();
            creativeMap.Clear();
            planUnitMap.Clear();
            unitKeywordMap.Clear();
            unitCreativeMap.Clear();
        }
    }
}
