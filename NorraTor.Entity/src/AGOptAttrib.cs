namespace NorraTor.Entity
{
    /// <summary>
    /// A parameter (name and value) of an optimizing group.
    /// </summary>
    public class AGOptAttrib
    {
        private string paramName;
        private string paramValue;

        /// <summary>
        /// 参数名
        /// </summary>
        public string ParamName
        {
            get { return paramName; }
            set { paramName = value; }
        }

        /// <summary>
        /// 参数值
        /// </summary>
        public string ParamValue
        {
            get { return paramValue; }
            set { paramValue = value; }
        }
    }
}
