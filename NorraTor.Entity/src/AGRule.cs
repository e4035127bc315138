using System.Collections.Generic;

namespace NorraTor.Entity
{
    /// <summary>
    /// A rule of a scheme: its conditions (all: ConditionType "0", any: "1") and the bid operation it applies.
    /// </summary>
    public class AGRule
    {
        private int id;
        private string schemaKey;
        private string ruleKey;
        private string name;
        private string conditionType;
        private string oprType;
        private string bidType;
        private string bidValue;
        private List<string[]> scope;
        private List<AGConditon> allConditions;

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
        /// 规则名
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 条件关系
        /// </summary>
        public string ConditionType
        {
            get { return conditionType; }
            set { conditionType = value; }
        }

        /// <summary>
        /// 操作类型
        /// </summary>
        public string OprType
        {
            get { return oprType; }
            set { oprType = value; }
        }

        /// <summary>
        /// 出价方式
        /// </summary>
        public string BidType
        {
            get { return bidType; }
            set { bidType = value; }
        }

        /// <summary>
        /// 出价值
        /// </summary>
        public string BidValue
        {
            get { return bidValue; }
            set { bidValue = value; }
        }

        /// <summary>
        /// 范围
        /// </summary>
        public List<string[]> Scope
        {
            get { return scope; }
            set { scope = value; }
        }

        /// <summary>
        /// 条件
        /// </summary>
        public List<AGConditon> AllConditions
        {
            get { return allConditions; }
            set { allConditions = value; }
        }
    }
}
