namespace CrawlerLibrary.Entity
{
    /// <summary>
    /// Proxy endpoint and credentials. Downloads join Address and Port as "host:port" and always
    /// attach the credentials, even when they are null.
    /// </summary>
    public class ProxySetting
    {
        private string address;
        private int port;
        private string userName;
        private string passWord;

        public string Address { get { return address; } set { address = value; } }
        public int Port { get { return port; } set { port = value; } }
        public string UserName { get { return userName; } set { userName = value; } }
        public string PassWord { get { return passWord; } set { passWord = value; } }

        public ProxySetting() { }
        public ProxySetting(string address, int port, string userName, string passWord)
        {
            Address = address;
            Port = port;
            UserName = userName;
            PassWord = passWord;
        }
    }
}
