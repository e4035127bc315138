namespace FennoRix.Entity
{
    /// <summary>
    /// Operation result related to the keyword
    /// </summary>
    public class KeywordOpResult : OpResult
    {
        /// <summary>
        /// The associated keyword
        /// </summary>
        public Keyword MyKeyword
        {
            get { return myKeyword; }
            set { myKeyword = value; }
        }
        /// <summary>
        /// Starts as an empty Keyword, so MyKeyword is non-null unless a caller assigns null.
        /// </summary>
        private Keyword myKeyword = new Keyword();

        public KeywordOpResult(OpResult.OPER_TYPE operType)
        {
            // operType is inherited from OpResult; the parameterless constructor leaves it at its
            // default.
            this.operType = operType;
        }

        public KeywordOpResult() { }
    }
}
