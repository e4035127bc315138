/*
 * Represents one optimizing scheme as settable properties: identity and owning customer, a name, a
 * scope of string arrays, two counters, status, version, a modified flag, timestamps and its rule
 * list. All properties read and write their fields directly, with no validation or derived values.
 */
using System;
using System.Collections.Generic;

namespace NorraTor.Entity
{
    /// <summary>
    /// An optimizing scheme: its rules and the keywords (scope) they apply to.
    /// </summary>
    public class AGSchema
    {
        private int id;
        private int cid;
        private string schemaKey;
        private string name;
        /// <summary>
        /// Each scope entry is a string array whose element layout this class does not fix; the
        /// list is null until assigned.
        /// </summary>
        private List<string[]> scope;
        /// <summary>
        /// ScopeCount and RuleCount are separate ints, not computed from Scope or AllRules, so
        /// replacing either list leaves the counts as previously set. For example, assigning three
        /// rules while leaving RuleCount untouched still reads 0 on a new scheme.
        /// </summary>
        private int scopeCount;
        private int ruleCount;
        private int status;
        private int version;
        /// <summary>
        /// Modified is not raised by any setter here; it changes only when assigned directly.
        /// </summary>
        private bool modified;
        private DateTime createTime;
        private DateTime updateTime;
        /// <summary>
        /// Each AGRule carries its own SchemaKey, and nothing here checks that it matches this
        /// scheme's SchemaKey.
        /// </summary>
        private List<AGRule> allRules;

        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 客户ID
        /// </summary>
        public int CID
        {
            get { return cid; }
            set { cid = value; }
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
        /// 方案名
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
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
        /// 范围数
        /// </summary>
        public int ScopeCount
        {
            get { return scopeCount; }
            set { scopeCount = value; }
        }

        /// <summary>
        /// 规则数
        /// </summary>
        public int RuleCount
        {
            get { return ruleCount; }
            set { ruleCount = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// 版本
        /// </summary>
        public int Version
        {
            get { return version; }
            set { version = value; }
        }

        /// <summary>
        /// 是否修改
        /// </summary>
        public bool Modified
        {
            get { return modified; }
            set { modified = value; }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return createTime; }
            set { createTime = value; }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime
        {
            get { return updateTime; }
            set { updateTime = value; }
        }

        /// <summary>
        /// 规则
        /// </summary>
        public List<AGRule> AllRules
        {
            get { return allRules; }
            set { allRules = value; }
        }
    }
}
