/*
 * Supplies the web service addresses that the client constructors read. A single shared instance
 * is exposed through Default. Each property looks up its own appSettings key through Get on every
 * access and falls back to a fixed default only when that key is absent. Nothing is cached, so a
 * client built later picks up whatever the config file holds at that moment.
 */
namespace NorraTor.DDL.Properties {
    using System.Configuration;

    /// <summary>
    /// Addresses of the backend web services. Each one is read from the appSettings of the program's
    /// config file under its own name (e.g. NorraTor_DDL_Task_Task); the defaults point at this machine.
    /// </summary>
    internal sealed class Settings {

        /// <summary>
        /// Created once when the class is first used. The instance has no fields, and every value
        /// comes from the config file at read time.
        /// </summary>
        private static readonly Settings defaultInstance = new Settings();

        public static Settings Default {
            get {
                // Returns the same instance on every access.
                return defaultInstance;
            }
        }

        /// <summary>
        /// AppSettings reports a missing key as null, and that is the only case where ?? picks the
        /// default. A key that is present is returned exactly as written, whatever its value, and
        /// wins over the default.
        /// </summary>
        private static string Get(string name, string defaultValue) {
            return ConfigurationManager.AppSettings[name] ?? defaultValue;
        }

        /// <summary>
        /// The property name and the config key are written as two separate strings. Renaming one
        /// without the other makes the setting silently fall back to its default.
        /// </summary>
        public string NorraTor_DDL_AGReportDownloadWebService_Service1 {
            get {
                return Get("NorraTor_DDL_AGReportDownloadWebService_Service1", "http://127.0.0.1:18086/AGReportDownloadWebService/Service1.asmx");
            }
        }

        /// <summary>
        /// This key and the CrawTaskService key below differ only in their first segment, so a
        /// config entry written under the wrong one never reaches the intended client.
        /// </summary>
        public string NorraTor_DDL_AsynchCrawlTaskService_CrawTaskService {
            get {
                return Get("NorraTor_DDL_AsynchCrawlTaskService_CrawTaskService", "http://127.0.0.1:18086/AsynchCrawlTaskService/CrawTaskService.asmx");
            }
        }

        /// <summary>
        /// Read by the CrawTaskService client constructor.
        /// </summary>
        public string NorraTor_DDL_CrawTaskService_CrawTaskService {
            get {
                return Get("NorraTor_DDL_CrawTaskService_CrawTaskService", "http://127.0.0.1:18086/CrawTaskService/CrawTaskService.asmx");
            }
        }

        public string NorraTor_DDL_Task_Task {
            get {
                return Get("NorraTor_DDL_Task_Task", "http://127.0.0.1:18086/Task/Task.asmx");
            }
        }

        public string NorraTor_DDL_ideaService_IdeaService {
            get {
                return Get("NorraTor_DDL_ideaService_IdeaService", "http://127.0.0.1:18086/ideaService/IdeaService.asmx");
            }
        }

        /// <summary>
        /// Read by the TaskConfAndTrigger client constructor.
        /// </summary>
        public string NorraTor_DDL_TaskConfAndTrigger_TaskConfAndTrigger {
            get {
                return Get("NorraTor_DDL_TaskConfAndTrigger_TaskConfAndTrigger", "http://127.0.0.1:18086/TaskConfAndTrigger/TaskConfAndTrigger.asmx");
            }
        }

        /// <summary>
        /// Read by the WordsegmentationWebservice client constructor.
        /// </summary>
        public string NorraTor_DDL_Wordsegmentationservice_WordsegmentationWebservice {
            get {
                return Get("NorraTor_DDL_Wordsegmentationservice_WordsegmentationWebservice", "http://127.0.0.1:18086/Wordsegmentationservice/WordsegmentationWebservice.asmx");
            }
        }

        /// <summary>
        /// Read by the CustomerWebService client constructor.
        /// </summary>
        public string NorraTor_DDL_agCustomerWebService_CustomerWebService {
            get {
                return Get("NorraTor_DDL_agCustomerWebService_CustomerWebService", "http://127.0.0.1:18086/agCustomerWebService/CustomerWebService.asmx");
            }
        }

        /// <summary>
        /// Read by the AGRuleService client constructor.
        /// </summary>
        public string NorraTor_DDL_agRuleService_AGRuleService {
            get {
                return Get("NorraTor_DDL_agRuleService_AGRuleService", "http://127.0.0.1:18086/agRuleService/AGRuleService.asmx");
            }
        }

        /// <summary>
        /// Read by the UserWebService client constructor.
        /// </summary>
        public string NorraTor_DDL_agUserWebService_UserWebService {
            get {
                return Get("NorraTor_DDL_agUserWebService_UserWebService", "http://127.0.0.1:18086/agUserWebService/UserWebService.asmx");
            }
        }

        public string NorraTor_DDL_asyncJobWebService_AsyncJobWebServiceV2 {
            get {
                return Get("NorraTor_DDL_asyncJobWebService_AsyncJobWebServiceV2", "http://127.0.0.1:18086/asyncJobWebService/AsyncJobWebServiceV2.asmx");
            }
        }

        public string NorraTor_DDL_authorityService_AGAuthorityService {
            get {
                return Get("NorraTor_DDL_authorityService_AGAuthorityService", "http://127.0.0.1:18086/authorityService/AGAuthorityService.asmx");
            }
        }

        public string NorraTor_DDL_customerReportService_CustomerReportService {
            get {
                return Get("NorraTor_DDL_customerReportService_CustomerReportService", "http://127.0.0.1:18086/customerReportService/CustomerReportService.asmx");
            }
        }

        public string NorraTor_DDL_keywordService_KeywordService {
            get {
                return Get("NorraTor_DDL_keywordService_KeywordService", "http://127.0.0.1:18086/keywordService/KeywordService.asmx");
            }
        }

        public string NorraTor_DDL_optSettingService_OptService {
            get {
                return Get("NorraTor_DDL_optSettingService_OptService", "http://127.0.0.1:18086/optSettingService/OptService.asmx");
            }
        }

        public string NorraTor_DDL_planService_PlanService {
            get {
                return Get("NorraTor_DDL_planService_PlanService", "http://127.0.0.1:18086/planService/PlanService.asmx");
            }
        }

        public string NorraTor_DDL_revService_RevWebService {
            get {
                return Get("NorraTor_DDL_revService_RevWebService", "http://127.0.0.1:18086/revService/RevWebService.asmx");
            }
        }

        public string NorraTor_DDL_taskService_AGTaskService {
            get {
                return Get("NorraTor_DDL_taskService_AGTaskService", "http://127.0.0.1:18086/taskService/AGTaskService.asmx");
            }
        }

        public string NorraTor_DDL_unitService_UnitService {
            get {
                return Get("NorraTor_DDL_unitService_UnitService", "http://127.0.0.1:18086/unitService/UnitService.asmx");
            }
        }

        public string NorraTor_DDL_zallaBexService_AccountService1 {
            get {
                return Get("NorraTor_DDL_zallaBexService_AccountService1", "http://127.0.0.1:18086/zallaBexService/AccountService1.asmx");
            }
        }
    }
}
