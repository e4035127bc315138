/*
 * Pairs a field name with an int array of values as plain get/set properties.
 */
using System;

namespace SEAPICommons.common
{
    public class SEReportAttribute
    {
        /// <summary>
        /// Key starts as "provid" and Value as null until set.
        /// </summary>
        private String key = "provid";

        private int[] value = null;

        /// <summary>
        /// 获取或设置要过滤的字段名称.
        /// </summary>
        public String Key
        {
            get
            {
                return key;
            }

            set
            {
                key = value;
            }
        }

        /// <summary>
        /// 获取或设置要过滤的值.
        /// </summary>
        public int[] Value
        {
            get
            {
                return this.value;
            }

            set
            {
                // this.value names the field, while the bare value is the setter's incoming
                // argument.
                this.value = value;
            }
        }
    }
}
