/*
 * Wraps the AdWords v201306 API behind the program's account-service interface. It lists and
 * validates the managed accounts visible to the header's user, and it downloads performance
 * reports to local text files. The constructor builds one AdWordsUser from the auth header and
 * reuses it for the ManagedCustomerService calls and for every report download, so all calls run
 * under that single identity. Each report method assembles either a ReportDefinition or an AWQL
 * query string and passes it to one of two downLoadReport overloads, which save the gzipped CSV
 * beside the requested file name, unpack it to a .txt and turn API errors into OperFailure
 * entries. GetAllStatusReportFile runs up to six such downloads in a fixed order and stops at the
 * first failure.
 */
using Google.Api.Ads.AdWords.Lib;
using Google.Api.Ads.AdWords.v201306;
using Google.Api.Ads.Common.Lib;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip;
using SEAPICommons.common;
using SEAPICommons.common.Entity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;


namespace SEAPICommons.API.google
{
    /// <summary>
    /// Implements IAccountService for the Google API; log and buildAdWordsUser_Google are not
    /// declared here and are used as inherited members.
    /// </summary>
    public class GoogleAccountService : BaseService, IAccountService
    {

        /// <summary>
        /// Managed-customer service client, obtained from _user in the constructor; GetAccountsInfo
        /// and Valitate each issue one get call through it.
        /// </summary>
        private ManagedCustomerService accountserv;
        /// <summary>
        /// The single AdWords identity for this instance: both downLoadReport overloads build a
        /// fresh ReportUtilities from it and log its Config.Email and OAuthProvider.ClientId.
        /// </summary>
        private AdWordsUser _user;
        /// <summary>
        /// Copied from header.User; Valitate compares it with each returned login using
        /// case-sensitive string Equals.
        /// </summary>
        private string clientEmail = null;

        SEAuthHeader _seHeader = null;
        /// <summary>
        /// Maps API error strings to readable messages for OperFailure.FailureMessage in Valitate
        /// and in both downLoadReport overloads.
        /// </summary>
        IAPIInfoService apiInfoService = null;
        /// <summary>
        /// Order matters: _user must be built before GetService is called on it. A null header
        /// throws NullReferenceException at header.User before any API object exists.
        /// </summary>
        public GoogleAccountService(SEAuthHeader header)
        {
            _seHeader = header;
            clientEmail = header.User;
            _user = buildAdWordsUser_Google(header);
            accountserv = (ManagedCustomerService)_user.GetService(AdWordsService.v201306.ManagedCustomerService);
            apiInfoService = new GoogleAPIInfoService();
        }

        /// <summary>
        /// Issues one get call without paging and copies login, customer id, company name and the
        /// manage flag into each SEAccountInfo. Regions is always null. When the page has no
        /// entries the result is null, not an empty array, so callers must check for null.
        /// </summary>
        public SEAccountInfo[] GetAccountsInfo()
        {
            List<SEAccountInfo> list = null;
            var selector = new Selector();
            // These names are AdWords selector field names; the get call returns values only for
            // the fields listed here.
            selector.fields = new string[] { "Login", "CustomerId", "Name", "CompanyName", "CanManageClients" };
            // Only the fields are set on the Selector; no predicates are sent.
            ManagedCustomerPage page = accountserv.get(selector);
            if (page.entries != null)
            {
                list = new List<SEAccountInfo>();
                foreach (var item in page.entries)
                {
                    SEAccountInfo socAct = new SEAccountInfo();
                    socAct.CompanyName = item.companyName;
                    socAct.CanManageClients = item.canManageClients;
                    socAct.CustomerId = item.customerId;
                    socAct.Login = item.login;
                    socAct.Regions = null;
                    list.Add(socAct);
                    log.Debug("[Google.GetAccountInfo] - SEAccountInfo :" + item.companyName + " accid" + item.customerId + "login :" + item.login);
                }
            }
            if (list != null)
                return list.ToArray();
            else return null;
        }

        /// <summary>
        /// 得到账户信息
        /// </summary>
        /// <returns></returns>
        public SEAccountInfo GetAccountInfo()
        {
            // Returns null without making any request.
            return null;
        }

        /// <summary>
        /// 得到账户余额
        /// </summary>
        /// <returns></returns>
        public double GetBalance()
        {
            // Returns -1 on every call without an API request.
            return -1;
        }

        /// <summary>
        /// 更新账户信息
        /// </summary>
        /// <param name="si"></param>
        /// <returns></returns>
        public OperResult UpdateAccountInfo(SEAccountInfo si)
        {
            // Returns a new OperResult untouched; si is not read.
            OperResult result = new OperResult();
            return result;
        }

        /// <summary>
        /// 下载账户数据
        /// </summary>
        /// <param name="urls"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        public OperResult GetAllStatusReportFile(ref string[] urls, DateTime startTime, DateTime endTime)
        {
            // This overload downloads nothing: it sets urls to null and returns FAIL.
            urls = null;
            OperResult result = new OperResult();
            result.Code = AGSTATUS.FAIL;
            return result;
        }

        /// <summary>
        /// 下载账户数据
        /// </summary>
        /// <param name="fileNames"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        public OperResult GetAllStatusReportFile(string[] fileNames, DateTime startTime, DateTime endTime)
        {

            // Slots map by position: 0 is campaign, 1 is ad group, 2 is keyword (AWQL), 3 is ad
            // (AWQL), 4 is ad (ReportDefinition) and 5 is content-network keywords. Indexes 0 to 4
            // are read unconditionally, so fileNames must hold at least five entries or an
            // IndexOutOfRangeException is thrown. A null entry skips that report.
            OperResult result = new OperResult();

            // Each downloader returns a fresh OperResult that replaces result, so only the
            // failures of the report that just ran are carried back. On failure, one message is
            // appended and the method returns without trying later slots.
            if (fileNames[0] != null)
            {
                result = downloadGooglePlanReport(startTime, endTime, fileNames[0]);
                if (result.Code != AGSTATUS.SUCESS)
                {
                    // Only a failed campaign report yields FAIL; a failure in any later slot
                    // yields PARTIAL_FAIL. Example: with {a, null, c, null, e} and a failing
                    // keyword download, the campaign file is saved, PARTIAL_FAIL is returned, and
                    // slot 4 never runs.
                    result.Code = AGSTATUS.FAIL;
                    OperFailure rps = new OperFailure();
                    rps.FailureMessage = "下载计划信息失败！";
                    result.FailureCollection.Add(rps);
                    return result;
                }
            }

            if (fileNames[1] != null)
            {
                result = downloadGoogleUnitReport(startTime, endTime, fileNames[1]);
                if (result.Code != AGSTATUS.SUCESS)
                {
                    result.Code = AGSTATUS.PARTIAL_FAIL;
                    OperFailure rps = new OperFailure();
                    rps.FailureMessage = "下载单元信息失败！";
                    result.FailureCollection.Add(rps);
                    return result;
                }
            }

            if (fileNames[2] != null)
            {
                result = downloadGoogleKeywordReport(startTime, endTime, fileNames[2]);
                if (result.Code != AGSTATUS.SUCESS)
                {
                    result.Code = AGSTATUS.PARTIAL_FAIL;
                    OperFailure rps = new OperFailure();
                    rps.FailureMessage = "下载关键词信息失败！";
                    result.FailureCollection.Add(rps);
                    return result;
                }
            }

            if (fileNames[3] != null)
            {
                result = downloadGoogleIdea(startTime, endTime, fileNames[3]);
                if (result.Code != AGSTATUS.SUCESS)
                {
                    result.Code = AGSTATUS.PARTIAL_FAIL;
                    OperFailure rps = new OperFailure();
                    rps.FailureMessage = "下载关键词信息失败！";
                    result.FailureCollection.Add(rps);
                    return result;
                }
            }

            if (fileNames[4] != null)
            {
                result = downloadGoogleIdeaReport(startTime, endTime, fileNames[4]);
                if (result.Code != AGSTATUS.SUCESS)
                {
                    result.Code = AGSTATUS.PARTIAL_FAIL;
                    OperFailure rps = new OperFailure();
                    rps.FailureMessage = "下载创意信息失败！";
                    result.FailureCollection.Add(rps);
                    return result;
                }
            }

            // Slot 5 is the only slot checked against the array length, so a five-element array is
            // accepted.
            if (fileNames.Length > 5 && fileNames[5] != null)
            {
                result = downloadGoogleNetWorkReport(startTime, endTime, fileNames[5]);
                if (result.Code != AGSTATUS.SUCESS)
                {
                    result.Code = AGSTATUS.PARTIAL_FAIL;
                    OperFailure rps = new OperFailure();
                    rps.FailureMessage = "下载网盟信息失败！";
                    result.FailureCollection.Add(rps);
                    return result;
                }
            }

            // Reached only when every non-null slot succeeded; an array of five nulls also ends
            // here with SUCESS after no download at all.
            result.Code = AGSTATUS.SUCESS;
            return result;

        }

        public OperResult Valitate()
        {
            // Validation succeeds only if clientEmail appears among the returned logins. If none
            // matches, Code is left as new OperResult() set it and no failure is recorded. Only
            // AdWordsApiException is caught; any other exception propagates to the caller.
            string errorMsg = string.Empty;
            OperResult result = new OperResult();

            try
            {
                var selector = new Selector();
                // Only Login is requested, and it is the only field compared below.
                selector.fields = new string[] { "Login" };
                ManagedCustomerPage page = accountserv.get(selector);
                if (page.entries != null)
                {

                    foreach (var item in page.entries)
                    {
                        if (clientEmail.Equals(item.login))
                        {
                            result.Code = AGSTATUS.SUCESS;
                            break;
                        }
                    }

                }
            }
            catch (AdWordsApiException e)
            {
                if (e.ApiException != null)
                {
                    // Each API error becomes one OperFailure. errorMsg joins all error
                    // descriptions with "|", for example "first|second", and Message is reassigned
                    // each pass so it ends holding the full joined string.
                    foreach (ApiError error in ((ApiException)e.ApiException).errors)
                    {
                        if (!string.IsNullOrEmpty(errorMsg))
                            errorMsg += "|";
                        errorMsg += string.Format(
                            "Error type is '{0}' and fieldPath is '{1}' " + "and trigger is {2} and error string is {3}",
                            error.ApiErrorType, error.fieldPath, error.trigger, error.errorString);

                        var failure = new OperFailure();
                        failure.FailureCode = error.errorString;
                        failure.FailureMessage = this.apiInfoService.GetErrorMessge(error.errorString);
                        result.FailureCollection.Add(failure);
                        result.Message = errorMsg;

                    }

                    // FAIL is set only inside this branch; if ApiException is null, the exception
                    // is swallowed and Code stays as initialized.
                    result.Code = AGSTATUS.FAIL;
                }

            }


            return result;
        }

        public OperResult CheckUpdate()
        {
            // Returns a new OperResult without performing any check.
            OperResult result = new OperResult();

            return result;
        }

        #region private method

        private OperResult downloadGooglePlanReport(DateTime startDate, DateTime endDate, string fileName)
        {
            // Builds a campaign performance ReportDefinition for a custom range. Both bounds are
            // formatted yyyyMMdd (four-digit year, then two-digit month and day) as the selector's
            // DateRange expects.
            ReportDefinition definition = new ReportDefinition();
            definition.reportName = "google_campaign";
            definition.reportType = ReportDefinitionReportType.CAMPAIGN_PERFORMANCE_REPORT;
            definition.downloadFormat = DownloadFormat.GZIPPED_CSV;
            definition.dateRangeType = ReportDefinitionDateRangeType.CUSTOM_DATE;

            Selector selector = new Selector();
            selector.fields = new string[] { "AccountId","Amount", "CampaignId", "CampaignName", "Impressions", "Clicks", "Cost", "Status", "AverageCpc", "AveragePosition"};
            selector.dateRange = new DateRange();
            selector.dateRange.min = startDate.ToString("yyyyMMdd");
            selector.dateRange.max = endDate.ToString("yyyyMMdd");
            // The Impressions >= 0 predicate together with includeZeroImpressions = true keeps
            // rows with zero impressions in the download.
            var tmpDefinition = new Predicate();
            tmpDefinition.field = "Impressions";
            tmpDefinition.@operator = PredicateOperator.GREATER_THAN_EQUALS;
            tmpDefinition.values = new string[] { "0" };

            selector.predicates = new Predicate[] { tmpDefinition };
            definition.selector = selector;

            definition.includeZeroImpressions = true;


            // fileName supplies only the folder and base name; the unpacked report is written as
            // base name + ".txt".
            return downLoadReport(definition, fileName);
        }

        private OperResult downloadGoogleUnitReport(DateTime startDate, DateTime endDate, string fileName)
        {
            // Same shape as the campaign report but at ad-group level, with keyword bid fields
            // added; the same impressions predicate and zero-impression flag apply.
            ReportDefinition definition = new ReportDefinition();
            definition.reportName = "google_adgroup";
            definition.reportType = ReportDefinitionReportType.ADGROUP_PERFORMANCE_REPORT;
            definition.downloadFormat = DownloadFormat.GZIPPED_CSV;
            definition.dateRangeType = ReportDefinitionDateRangeType.CUSTOM_DATE;

            ///Google reports not have account id,Same account has the same companyname
            ///campaignname maybe is changed.so addgroupname is changed.
            ///so need add campaignid,but may be campaign is changeed,so need add campaignname
            Selector selector = new Selector();
            selector.fields = new string[] { "CampaignId","CampaignName","AdGroupId", "AdGroupName", "Impressions", "Clicks", "Cost", "Status", "KeywordMaxCpc", "KeywordContentMaxCpc", "ProxyKeywordMaxCpc", "AverageCpc", "AveragePosition" };
            selector.dateRange = new DateRange();
            selector.dateRange.min = startDate.ToString("yyyyMMdd");
            selector.dateRange.max = endDate.ToString("yyyyMMdd");
            var tmpDefinition = new Predicate();
            tmpDefinition.field = "Impressions";
            tmpDefinition.@operator = PredicateOperator.GREATER_THAN_EQUALS;
            tmpDefinition.values = new string[] { "0" };

            selector.predicates = new Predicate[] { tmpDefinition };
            definition.selector = selector;

            definition.includeZeroImpressions = true;


            return downLoadReport(definition, fileName);
        }

        private OperResult downloadGoogleKeywordReport(DateTime startDate, DateTime endDate, string fileName)
        {
            Selector selector = new Selector();

            // Placeholders: {0} is the report type, {1} and {2} are the yyyyMMdd bounds, and {3}
            // is one keyword text to exclude. Rows are limited to active or paused campaigns,
            // enabled or paused ad groups, and active or paused non-negative keywords.
            var keywordSql = "SELECT CampaignId, CampaignName, AdGroupId, AdGroupName, KeywordText, Id, DestinationUrl, KeywordMatchType, Ctr, Impressions, Clicks, Cost, QualityScore, Status, MaxCpc, CpcBidSource, OriginalMaxCpc, AverageCpc, AveragePosition FROM {0} WHERE CampaignStatus IN [ACTIVE,PAUSED] AND AdGroupStatus IN [ENABLED,PAUSED] AND Status IN [ACTIVE,PAUSED] AND IsNegative=FALSE AND KeywordText!='{3}' DURING {1},{2}";
            //报表里面包含content下关键词不包含在搜索下关键词所以这里剔除
            var newkeywordsql = string.Format(keywordSql, "KEYWORDS_PERFORMANCE_REPORT", startDate.ToString("yyyyMMdd"), endDate.ToString("yyyyMMdd"), "Content");
            // Logs the fully formatted AWQL so a failed download can be reproduced with the exact
            // query.
            log.Info("keyword query=" + newkeywordsql);
            return downLoadReport(newkeywordsql, fileName);
        }

        private OperResult downloadGoogleIdea(DateTime startDate, DateTime endDate, string fileName)
        {
            // AWQL form of the ad performance report (slot 3). It selects AdType and admits only
            // ENABLED or PAUSED ads, whereas downloadGoogleIdeaReport selects AdNetworkType1 and
            // also admits DISABLED.
            string query = string.Format("SELECT CampaignId, CampaignName, AdGroupId, AdGroupName, Id, AdType, Description1, Description2, DisplayUrl, CreativeDestinationUrl, Headline,"
                                  + "Ctr,Impressions,Clicks,Cost,Status,AverageCpc,AveragePosition FROM {0}"
                                  + " WHERE CampaignStatus IN [ACTIVE,PAUSED] AND AdGroupStatus IN [ENABLED,PAUSED] AND Status IN [ENABLED,PAUSED]"
                                   + " DURING {1},{2}", "AD_PERFORMANCE_REPORT", startDate.ToString("yyyyMMdd"), endDate.ToString("yyyyMMdd"));
                     
            log.Info("idea query=" + query);
            return downLoadReport(query, fileName);
        }

        private OperResult downloadGoogleIdeaReport(DateTime startDate, DateTime endDate, string fileName)
        {
            // ReportDefinition form of the ad performance report (slot 4), with zero-impression
            // rows included.
            ReportDefinition definition = new ReportDefinition();
            definition.reportName = "google_ideas";
            definition.reportType = ReportDefinitionReportType.AD_PERFORMANCE_REPORT;
            definition.downloadFormat = DownloadFormat.GZIPPED_CSV;
            definition.dateRangeType = ReportDefinitionDateRangeType.CUSTOM_DATE;

            Selector selector = new Selector();

            selector.fields = new string[] {"CampaignId", "CampaignName", "AdGroupId", "AdGroupName", "Id",                                             
                                             "Description1", "Description2", "DisplayUrl", "AdNetworkType1", "CreativeDestinationUrl",
                                             "Headline","Ctr","Impressions","Clicks", "Cost","Status","AverageCpc","AveragePosition"};

            selector.dateRange = new DateRange();
            selector.dateRange.min = startDate.ToString("yyyyMMdd");
            selector.dateRange.max = endDate.ToString("yyyyMMdd");
            var tmpDefinition = new Predicate();
            tmpDefinition.field = "Status";
            tmpDefinition.@operator = PredicateOperator.IN;
            // Ads in any of these three statuses are kept; the campaign and ad-group status is not
            // filtered here, unlike in the AWQL ad query.
            tmpDefinition.values = new string[] { "ENABLED", "PAUSED", "DISABLED" };
            selector.predicates = new Predicate[] { tmpDefinition };

            definition.selector = selector;
            definition.includeZeroImpressions = true;
            return downLoadReport(definition, fileName);
        }

        private OperResult downloadGoogleNetWorkReport(DateTime startDate, DateTime endDate, string fileName)
        {

            // Keyword performance report restricted to the content network. Both predicates apply,
            // so only rows with AdNetworkType1 CONTENT and a status of PAUSED, DELETED or ACTIVE
            // come back. The field list is the keyword AWQL list plus ProxyMaxCpc.
            ReportDefinition definition = new ReportDefinition();
            definition.reportName = "google_network";
            definition.reportType = ReportDefinitionReportType.KEYWORDS_PERFORMANCE_REPORT;
            definition.downloadFormat = DownloadFormat.GZIPPED_CSV;
            definition.dateRangeType = ReportDefinitionDateRangeType.CUSTOM_DATE;

            Selector selector = new Selector();

            selector.fields = new string[] { "CampaignId", "CampaignName", "AdGroupId", "AdGroupName", "KeywordText", 
                                             "Id", "DestinationUrl", "KeywordMatchType", "Ctr", "Impressions", 
                                             "Clicks", "Cost", "QualityScore", "Status","MaxCpc", "CpcBidSource", 
                                             "OriginalMaxCpc", "ProxyMaxCpc", "AverageCpc", "AveragePosition" };

            selector.dateRange = new DateRange();
            selector.dateRange.min = startDate.ToString("yyyyMMdd");
            selector.dateRange.max = endDate.ToString("yyyyMMdd");
            var filtDefination = new Predicate();
            filtDefination.field = "Status";
            filtDefination.@operator = PredicateOperator.IN;
            filtDefination.values = new string[] { "PAUSED", "DELETED","ACTIVE" };

            var filtContentDefination = new Predicate();
            filtContentDefination.field = "AdNetworkType1";
            filtContentDefination.@operator = PredicateOperator.EQUALS;
            filtContentDefination.values = new string[] { "CONTENT" };

            selector.predicates = new Predicate[] { filtDefination ,filtContentDefination};

            definition.selector = selector;
            definition.includeZeroImpressions = true;


            return downLoadReport(definition, fileName);

        }

        #endregion

        /// <summary>
        /// Console OAuth2 flow. It prints the provider's authorization URL, listens on a local
        /// prefix, blocks until one request arrives, then exchanges that request's "code" query
        /// parameter for access and refresh tokens on the user's OAuthProvider. If the listener
        /// cannot start, instructions are printed and no tokens are fetched.
        /// </summary>
        private static void DoAuth2Authorization(AdWordsUser user)
        {
            // The as-cast yields null when the provider is of another type, and
            // GetAuthorizationUrl then throws NullReferenceException.
            AdsOAuthProviderForApplications provider = user.OAuthProvider as
                AdsOAuthProviderForApplications;
            string url = provider.GetAuthorizationUrl();
            Console.WriteLine("Open a fresh web browser and navigate to \n\n{0}\n\n." +
                " You will be prompted to login and then authorize this application to" +
                " make calls to the AdWords API. Once approved, you will be presented with an" +
                " authorization code.", url);
            string prefix = "http://localhost:8080/";
            HttpListener listener = new HttpListener();
            // Add the prefixes.
            listener.Prefixes.Add(prefix);
            try
            {
                listener.Start();
            }
            catch (HttpListenerException)
            {
                Console.WriteLine("Looks like {0} is blocked. Please open a command line" +
                    " prompt as Administrator and run the following command: \n" +
                    "netsh http add urlacl url={0} user=machine\\username\n" +
                    "where machine\\username is your user account.\n" +
                    "Then re-run this application.", prefix);
                return;
            }
            // GetContext blocks with no timeout until a request reaches the listener; code is null
            // if that request carries no "code" parameter.
            HttpListenerContext httpContext = listener.GetContext();
            var code = httpContext.Request.QueryString["code"];
            Console.Write("Enter the authorization code :");
            provider.FetchAccessAndRefreshTokens(code);
        }

        #region dealDownLoadReport

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="query"></param>
        /// <param name="fileName"></param>
        private OperResult downLoadReport(string query, string fileName)
        {
            // Path example: for fileName "C:\reports\keyword.csv", folder is "C:\reports", the
            // download goes to "C:\reports\keyword.zip" and UnZipFile writes
            // "C:\reports\keyword.txt". The extension of fileName is discarded. A bare name with
            // no directory gives folder "", so the joined path starts with a backslash.
            OperResult result = new OperResult();
            string folder = Path.GetDirectoryName(fileName);
            string filename = System.IO.Path.GetFileNameWithoutExtension(fileName);
            string tempFilename = filename + ".zip";
            try
            {

                log.Debug("Begin download report..-------" + DateTime.Now.ToString());

                // A new ReportUtilities is built on every call with the report version pinned to
                // v201306, matching the namespace used to cast ApiException below.
                var util = new Google.Api.Ads.AdWords.Util.Reports.ReportUtilities(_user);
                util.ReportVersion = "v201306";
                log.Debug("email:" + _user.Config.Email + ",cid=" + _user.OAuthProvider.ClientId);
                ///http://code.google.com/intl/zh-CN/apis/adwords/docs/developer/reportfields.html

                util.DownloadClientReport(query, DownloadFormat.GZIPPED_CSV.ToString(), folder + "\\" + tempFilename);
                log.Debug(string.Format("Report was downloaded to '{0}'.------{1}",
                    (folder + "\\" + tempFilename), DateTime.Now.ToString()));

                // UnZipFile logs and rethrows its own errors, so a failed unpack returns FAIL.
                try
                {
                    UnZipFile(filename, folder);
                }
                catch (Exception)
                {
                    // On an unpack failure the .zip stays on disk and FAIL is returned without any
                    // OperFailure entry.
                    result.Code = AGSTATUS.FAIL;
                    return result;
                }
                log.Debug("Report was unziped to " + fileName);
                // The .zip is deleted only after a successful unpack; an exception from this
                // delete is not caught here and propagates.
                File.Delete(folder + "\\" + tempFilename);
                log.Debug(".zip file was deleted ");
                result.Code = AGSTATUS.SUCESS;
            }
            catch (Google.Api.Ads.AdWords.Lib.AdWordsApiException e)
            {
                // API errors map one-to-one to OperFailure entries with FailureCode = errorString.
                // If ApiException is null, only the log entry is written and Code stays as
                // initialized.
                if (e.ApiException != null)
                {
                    foreach (ApiError error in ((Google.Api.Ads.AdWords.v201306.ApiException)e.ApiException).errors)
                    {
                        OperFailure rps = new OperFailure();
                        rps.FailureCode = error.errorString;
                        rps.FailureMessage = apiInfoService.GetErrorMessge(error.errorString);
                        result.FailureCollection.Add(rps);
                    }
                    result.Code = AGSTATUS.FAIL;
                }

                log.Error("Report download Exception.", e);
            }
            catch (Google.Api.Ads.AdWords.Util.Reports.ReportsException e)
            {
                // Report errors use ErrorType as both the failure code and the message lookup key.
                // When Errors is null, only the exception is logged and Code is left unchanged.
                if (e.Errors != null)
                {
                    foreach (var error in e.Errors)
                    {
                        OperFailure rps = new OperFailure();
                        rps.FailureCode = error.ErrorType;
                        rps.FailureMessage = apiInfoService.GetErrorMessge(error.ErrorType);
                        result.FailureCollection.Add(rps);
                        log.Error("ReportDownloadError.(" + error.ErrorType + ")" + rps.FailureMessage);
                    }
                    result.Code = AGSTATUS.FAIL;
                }

                log.Error("Report download Exception.", e);
            }

            return result;

        }

        /// <summary>
        /// Same flow as the query overload, but the download format comes from
        /// definition.downloadFormat. Callers must set GZIPPED_CSV, because UnZipFile only reads
        /// gzip.
        /// </summary>
        private OperResult downLoadReport(ReportDefinition definition, string fileName)
        {
            OperResult result = new OperResult();
            string folder = Path.GetDirectoryName(fileName);
            string filename = System.IO.Path.GetFileNameWithoutExtension(fileName);
            string tempFilename = filename + ".zip";
            try
            {

                log.Debug("Begin download report..-------" + DateTime.Now.ToString());

                ///http://code.google.com/intl/zh-CN/apis/adwords/docs/developer/reportfields.html
                var util = new Google.Api.Ads.AdWords.Util.Reports.ReportUtilities(_user);
                util.ReportVersion = "v201306";
                log.Debug("email:" + _user.Config.Email + ",cid=" + _user.OAuthProvider.ClientId);
                // The generic overload serializes the definition itself and writes the response to
                // the .zip path built from fileName.
                util.DownloadClientReport<ReportDefinition>(definition, folder + "\\" + tempFilename);
                log.Debug(string.Format("Report was downloaded to '{0}'.------{1}",
                    (folder + "\\" + tempFilename), DateTime.Now.ToString()));

                try
                {
                    UnZipFile(filename, folder);
                }
                catch (Exception)
                {
                    // As in the query overload, the undeleted .zip stays behind and FAIL carries
                    // no failure entry.
                    result.Code = AGSTATUS.FAIL;
                    return result;
                }
                log.Debug("Report was unziped to " + fileName);
                File.Delete(folder + "\\" + tempFilename);
                log.Debug(".zip file was deleted ");
                // SUCESS is set only after the download, unpack and delete have all completed
                // without an exception.
                result.Code = AGSTATUS.SUCESS;
            }
            catch (Google.Api.Ads.AdWords.Lib.AdWordsApiException e)
            {
                // Error mapping identical to the query overload: one OperFailure per API error,
                // and FAIL only when ApiException is present.
                if (e.ApiException != null)
                {
                    foreach (ApiError error in ((Google.Api.Ads.AdWords.v201306.ApiException)e.ApiException).errors)
                    {
                        OperFailure rps = new OperFailure();
                        rps.FailureCode = error.errorString;
                        rps.FailureMessage = apiInfoService.GetErrorMessge(error.errorString);
                        result.FailureCollection.Add(rps);
                    }
                    result.Code = AGSTATUS.FAIL;
                }

                log.Error("Report download Exception.", e);
            }
            catch (Google.Api.Ads.AdWords.Util.Reports.ReportsException e)
            {
                if (e.Errors != null)
                {
                    foreach (var error in e.Errors)
                    {
                        OperFailure rps = new OperFailure();
                        rps.FailureCode = error.ErrorType;
                        rps.FailureMessage = apiInfoService.GetErrorMessge(error.ErrorType);
                        result.FailureCollection.Add(rps);
                        log.Error("ReportDownloadError.(" + error.ErrorType + ")" + rps.FailureMessage);
                    }
                    result.Code = AGSTATUS.FAIL;
                }

                log.Error("Report download Exception.", e);
            }

            return result;

        }

        #endregion

        #region unZipOperate
        /// <summary>
        /// Despite the .zip name, the file is read as a single gzip stream and decoded as UTF-8,
        /// then written whole to filename + ".txt" in the same folder, overwriting any existing
        /// file. The whole report is held in memory as one string. An empty decoded report writes
        /// no .txt, and the call still returns normally. Any exception is logged and rethrown, so
        /// the callers report FAIL.
        /// </summary>
        private void UnZipFile(string filename, string path)
        {
            FileStream fileStreamIn = null;
            GZipInputStream zipIn = null;
            try
            {
                zipIn = new GZipInputStream(File.OpenRead(path + "\\" + filename + ".zip"));
                TextReader tr = new StreamReader(zipIn, System.Text.Encoding.GetEncoding("utf-8"));
                String str = tr.ReadToEnd();
                tr.Close();
                if (!String.IsNullOrEmpty(str))
                {
                    using (StreamWriter sw
                        = new StreamWriter(path + "\\" + filename + ".txt", false, System.Text.Encoding.GetEncoding("utf-8")))
                    {
                        sw.Write(str);

                    }

                }
                tr.Close();
            }
            catch (Exception e)
            {
                log.Error("Report UnZipFile Exception.", e);
                throw;
            }
            finally
            {
                if (fileStreamIn != null)
                {
                    fileStreamIn.Close();
                    fileStreamIn = null;
                }
                if (zipIn != null)
                {
                    zipIn.Close();
                    zipIn = null;
                }
                System.GC.Collect();
                System.GC.Collect(1);

            }


        }

        /// <summary>
        /// Deletes each file directly in zipedfolder whose full path contains ".zip" or ".temp"
        /// anywhere, so "a.zip.txt" also matches, as does every file if the folder path itself
        /// contains either text. Subfolders are not searched. A failed delete is logged and the
        /// loop continues; a missing folder makes GetFiles throw.
        /// </summary>
        private void DeleteFile(string zipedfolder)
        {
            string pathToDelFile;
            string[] files = System.IO.Directory.GetFiles(zipedfolder);
            for (int i = 0; i < files.Length; i++)
            {
                pathToDelFile = files[i];
                if (pathToDelFile.Contains(".zip") || pathToDelFile.Contains(".temp"))
                {
                    try
                    {
                        System.IO.File.Delete(pathToDelFile);
                    }
                    catch (Exception ex)
                    {
                        log.Error("DeleteFile Error.", ex);
                    }

                }

            }
        }
        #endregion

    }
}
