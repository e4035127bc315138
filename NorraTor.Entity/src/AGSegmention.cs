namespace NorraTor.Entity
{
    /// <summary>
    /// A word of a segmented keyword and its word type.
    /// </summary>
    public class AGSegmention
    {
        private string keyWord;
        private string wordType;

        /// <summary>
        /// 词
        /// </summary>
        public string KeyWord
        {
            get { return keyWord; }
            set { keyWord = value; }
        }

        /// <summary>
        /// 词性
        /// </summary>
        public string WordType
        {
            get { return wordType; }
            set { wordType = value; }
        }
    }
}
