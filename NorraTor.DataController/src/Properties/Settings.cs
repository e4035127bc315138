namespace NorraTor.DataController.Properties
{
    using System.Configuration;

    /// <summary>
    /// Address of the task file server, read from the appSettings of the program's config file
    /// under its own name; the default points at this machine.
    /// </summary>
    internal sealed class Settings
    {
        private static readonly Settings defaultInstance = new Settings();

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        public string NorraTor_DataController_DownLoadFileServer
        {
            get { return ConfigurationManager.AppSettings["NorraTor_DataController_DownLoadFileServer"] ?? "http://127.0.0.1:18086/DownLoad.aspx/"; }
        }
    }
}
