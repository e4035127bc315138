namespace NorraTor.Entity
{
    /// <summary>
    /// A condition of a rule: a report column compared with a value over a time level.
    /// </summary>
    public class AGConditon
    {
        private int id;
        private string schemaKey;
        private string ruleKey;
        private string target;
        private string logicSymbol;
        private string targetValue;
        private string timeLevel;

        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 方案Key
        /// </summary>
        public string SchemaKey
        {
            get { return schemaKey; }
            set { schemaKey = value; }
        }

        /// <summary>
        /// 规则Key
        /// </summary>
        public string RuleKey
        {
            get { return ruleKey; }
            set { ruleKey = value; }
        }

        /// <summary>
        /// 指标
        /// </summary>
        public string Target
        {
            get { return target; }
            set { target = value; }
        }

        /// <summary>
        /// 比较符
        /// </summary>
        public string LogicSymbol
        {
            get { return logicSymbol; }
            set { logicSymbol = value; }
        }

        /// <summary>
        /// 值
        /// </summary>
        public string TargetValue
        {
            get { return targetValue; }
            set { targetValue = value; }
        }

        /// <summary>
        /// 时间范围
        /// </summary>
        public string TimeLevel
        {
            get { return timeLevel; }
            set { timeLevel = value; }
        }
    }
}
