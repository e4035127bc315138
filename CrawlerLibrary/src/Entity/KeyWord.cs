namespace CrawlerLibrary.Entity
{
    /// <summary>
    /// A keyword to check, the engine to check it on, and an optional proxy. A null MyProxy means a
    /// direct connection.
    /// </summary>
    public class Keyword
    {
        private string kwName;
        private SE_TYPE seType;
        private ProxySetting myProxy; 


        public string KwName
        {
            get { return kwName; }
            set { kwName = value; }
        }
        public SE_TYPE SeType
        {
            get { return seType; }
            set { seType = value; }
        }
        public ProxySetting MyProxy
        {
            get { return myProxy; }
            set { myProxy = value; }
        }
    }
}
