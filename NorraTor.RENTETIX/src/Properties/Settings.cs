namespace NorraTor.RENTETIX.Properties {
    
    
    /// <summary>
    /// Address settings of 001, read from the applicationSettings section of the program's config.
    /// GoogleClientLoginUrl is where a Google account's sign-in (ClientLogin) is posted.
    /// </summary>
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://www.google.com/accounts/ClientLogin")]
        public string GoogleClientLoginUrl {
            get {
                return ((string)(this["GoogleClientLoginUrl"]));
            }
        }
    }
}
