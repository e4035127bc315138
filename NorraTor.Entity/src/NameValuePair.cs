namespace NorraTor.Entity
{
    /// <summary>
    /// A name with a value and an additional value.
    /// </summary>
    public class NameValuePair
    {
        private string name;
        private object value;
        private string addtionalValue;

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 值
        /// </summary>
        public object Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>
        /// 附加值
        /// </summary>
        public string AddtionalValue
        {
            get { return addtionalValue; }
            set { addtionalValue = value; }
        }
    }
}
