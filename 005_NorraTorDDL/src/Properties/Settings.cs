namespace NorraTor.DDL.Properties {

    /// <summary>
    /// Addresses of the backend web services. Each one can be set in the program's config file
    /// (applicationSettings, section NorraTor.DDL.Properties.Settings); the defaults point at this machine.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:18086/AGReportDownloadWebService/Service1.asmx")]
        public string NorraTor_DDL_AGReportDownloadWebService_Service1 {
            get {
                return ((string)(this["NorraTor_DDL_AGReportDownloadWebService_Service1"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:18086/AsynchCrawlTaskService/CrawTaskService.asmx")]
        public string NorraTor_DDL_AsynchCrawlTaskService_CrawTaskService {
            get {
                return ((string)(this["NorraTor_DDL_AsynchCrawlTaskService_CrawTaskService"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:18086/CrawTaskService/CrawTaskService.asmx")]
        public string NorraTor_DDL_CrawTaskService_CrawTaskService {
            get {
                return ((string)(this["NorraTor_DDL_CrawTaskService_CrawTaskService"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:18086/Task/Task.asmx")]
        public string NorraTor_DDL_Task_Task {
            get {
                return ((string)(this["NorraTor_DDL_Task_Task"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:18086/ideaService/IdeaService.asmx")]
        public string NorraTor_DDL_ideaService_IdeaService {
            get {
                return ((string)(this["NorraTor_DDL_ideaService_IdeaService"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:18086/TaskConfAndTrigger/TaskConfAndTrigger.asmx")]
        public string NorraTor_DDL_TaskConfAndTrigger_TaskConfAndTrigger {
            get {
                return ((string)(this["NorraTor_DDL_TaskConfAndTrigger_TaskConfAndTrigger"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:18086/Wordsegmentationservice/WordsegmentationWebservice.asmx")]
        public string NorraTor_DDL_Wordsegmentationservice_WordsegmentationWebservice {
            get {
                return ((string)(this["NorraTor_DDL_Wordsegmentationservice_WordsegmentationWebservice"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:18086/agCustomerWebService/CustomerWebService.asmx")]
        public string NorraTor_DDL_agCustomerWebService_CustomerWebService {
            get {
                return ((string)(this["NorraTor_DDL_agCustomerWebService_CustomerWebService"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:18086/agRuleService/AGRuleService.asmx")]
        public string NorraTor_DDL_agRuleService_AGRuleService {
            get {
                return ((string)(this["NorraTor_DDL_agRuleService_AGRuleService"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:18086/agUserWebService/UserWebService.asmx")]
        public string NorraTor_DDL_agUserWebService_UserWebService {
            get {
                return ((string)(this["NorraTor_DDL_agUserWebService_UserWebService"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:18086/asyncJobWebService/AsyncJobWebServiceV2.asmx")]
        public string NorraTor_DDL_asyncJobWebService_AsyncJobWebServiceV2 {
            get {
                return ((string)(this["NorraTor_DDL_asyncJobWebService_AsyncJobWebServiceV2"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:18086/authorityService/AGAuthorityService.asmx")]
        public string NorraTor_DDL_authorityService_AGAuthorityService {
            get {
                return ((string)(this["NorraTor_DDL_authorityService_AGAuthorityService"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:18086/customerReportService/CustomerReportService.asmx")]
        public string NorraTor_DDL_customerReportService_CustomerReportService {
            get {
                return ((string)(this["NorraTor_DDL_customerReportService_CustomerReportService"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:18086/keywordService/KeywordService.asmx")]
        public string NorraTor_DDL_keywordService_KeywordService {
            get {
                return ((string)(this["NorraTor_DDL_keywordService_KeywordService"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:18086/optSettingService/OptService.asmx")]
        public string NorraTor_DDL_optSettingService_OptService {
            get {
                return ((string)(this["NorraTor_DDL_optSettingService_OptService"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:18086/planService/PlanService.asmx")]
        public string NorraTor_DDL_planService_PlanService {
            get {
                return ((string)(this["NorraTor_DDL_planService_PlanService"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:18086/revService/RevWebService.asmx")]
        public string NorraTor_DDL_revService_RevWebService {
            get {
                return ((string)(this["NorraTor_DDL_revService_RevWebService"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:18086/taskService/AGTaskService.asmx")]
        public string NorraTor_DDL_taskService_AGTaskService {
            get {
                return ((string)(this["NorraTor_DDL_taskService_AGTaskService"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:18086/unitService/UnitService.asmx")]
        public string NorraTor_DDL_unitService_UnitService {
            get {
                return ((string)(this["NorraTor_DDL_unitService_UnitService"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:18086/zallaBexService/AccountService1.asmx")]
        public string NorraTor_DDL_zallaBexService_AccountService1 {
            get {
                return ((string)(this["NorraTor_DDL_zallaBexService_AccountService1"]));
            }
        }
    }
}
