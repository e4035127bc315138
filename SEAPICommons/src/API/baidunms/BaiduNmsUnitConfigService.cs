/*
 * Wraps a group-config web service client so that callers work with SE-prefixed entity types
 * instead of the service's own types. Read methods take an array of unit ids, call the matching
 * get operation and convert the returned array. Write methods convert one SE object into the
 * service type, call the matching set operation and fold the response header into an OperResult.
 * Every call builds its own GroupConfigServiceClient and sends the AuthHeader the constructor
 * built once, which is the only per-instance state the calls use. The private converters at the
 * end map field by field between the two type families, turning unit ids into groupId and back.
 */
using System.Collections.Generic;
using SEAPICommons.common;
using SEAPICommons.common.Entity;
using SEAPICommons.common.Interface.baidunms;
using NMSAPIV2.GroupConfigService;
namespace SEAPICommons.API.baidunms
{
    /// <summary>
    /// Holds the credentials of one account, copied once at construction; acting for another
    /// account means creating another instance.
    /// </summary>
    public class BaiduNmsUnitConfigService : BaseService, IBaiduNmsUnitConfigService
    {
        /// <summary>
        /// Sent with every request and never reassigned after the constructor. Each public method
        /// declares a local ResHeader also named header, which is why the calls pass this.header
        /// explicitly.
        /// </summary>
        private AuthHeader header = null;
        /// <summary>
        /// Read only by the set methods, to turn each failure code into the FailureMessage stored
        /// on an OperFailure.
        /// </summary>
        private IAPIInfoService apiInfoService = null;

        private Dictionary<long, long> _planMap = new Dictionary<long, long>();
        private Dictionary<string, long> _unitMap = new Dictionary<string, long>();

        /// <summary>
        /// seheader must not be null, because BuildNMSHeader reads its properties at once; the
        /// header is ready before any service call can be made.
        /// </summary>
        public BaiduNmsUnitConfigService(SEAuthHeader seheader)
        {
            header = BuildNMSHeader(seheader);
            apiInfoService = new BaiduNmsAPIInfoService();
        }

        /// <summary>
        /// Copies user name, password and token one by one into the service's AuthHeader; the local
        /// named header here becomes the field only when the constructor assigns the return value.
        /// </summary>
        private AuthHeader BuildNMSHeader(SEAuthHeader seheader)
        {
            AuthHeader header = new AuthHeader();
            header.username = seheader.User;
            header.password = seheader.Password;
            header.token = seheader.Token;

            return header;
        }

        #region 查询接口
        /// <summary>
        /// 取得多个推广组的投放IP黑名单。
        /// </summary>
        /// <param name="unitIds"></param>
        /// <returns></returns>
        public SEExcludeIp[] GetExcludeIp(long[] unitIds)
        {
            // A new client per call means the read methods share no connection state with each
            // other or with the set methods.
            GroupConfigServiceClient nmsClient = new GroupConfigServiceClient();
            ExcludeIpType[] excludeIpType = null;
            // The whole id array goes out in one request; the reply data arrives through the out
            // array, while the returned ResHeader carries status, desc, quota and rquota, which
            // here only feed the log and never reach the caller.
            ResHeader header = nmsClient.getExcludeIp(this.header, unitIds, out excludeIpType);

            // Conversion runs before the status is looked at, so on a failed call with a null out
            // array the caller simply gets null back, and the error log line is the only trace of
            // the failure.
            SEExcludeIp[] seExcludeIp = getSEExcludeIpType(excludeIpType);

            // With status 0, quota 500 and rquota 498 the text ends in "status=0, desc=...,
            // quota=500, rquota=498"; these numbers are not returned, so logging is the only place
            // they surface on reads.
            string msg = "[Baidunms.GetExcludeIp] - status=" + header.status + ", desc=" + header.desc + ", quota=" + header.quota + ", rquota=" + header.rquota;
            // Only status 0 counts as success here; any other value, negative ones included, is
            // logged at error level, and the method still returns normally with whatever was
            // converted.
            if (0 == header.status)
            {
                log.Debug(msg);
            }
            else
            {
                log.Error(msg);
            }

            return seExcludeIp;
        }

        /// <summary>
        /// 取得多个推广组的投放网站黑名单。
        /// </summary>
        /// <param name="unitIds"></param>
        /// <returns></returns>
        public SEExcludeSite[] GetExcludeSite(long[] unitIds)
        {
            GroupConfigServiceClient nmsClient = new GroupConfigServiceClient();
            ExcludeSiteType[] excludeSiteType = null;
            // Same request shape as GetExcludeIp; each converted element carries its own UnitID
            // copied from groupId, so every result can be tied back to a requested unit through
            // that field.
            ResHeader header = nmsClient.getExcludeSite(this.header, unitIds, out excludeSiteType);

            // The converter is flat for this type, so a non-null reply converts without reading
            // any nested list.
            SEExcludeSite[] seExcludeSite = getSEExcludeSiteType(excludeSiteType);
            string msg = "[Baidunms.GetExcludeSite] - status=" + header.status + ", desc=" + header.desc + ", quota=" + header.quota + ", rquota=" + header.rquota;
            if (0 == header.status)
            {
                log.Debug(msg);
            }
            else
            {
                log.Error(msg);
            }

            return seExcludeSite;
        }

        /// <summary>
        /// 取得多个推广组的区域设置。
        /// </summary>
        /// <param name="unitIds"></param>
        /// <returns></returns>
        public SERegionConfig[] GetRegionConfig(long[] unitIds)
        {
            GroupConfigServiceClient nmsClient = new GroupConfigServiceClient();
            RegionConfigType[] regionConfigType = null;
            // The reply elements each hold a nested region list; both levels are rebuilt as SE
            // types before anything is logged.
            ResHeader header = nmsClient.getRegionConfig(this.header, unitIds, out regionConfigType);

            // getSERegionConfigType reads regionList.Length on every element, so if conversion
            // throws on a missing list the status line below is never written.
            SERegionConfig[] seRegionConfig = getSERegionConfigType(regionConfigType);

            string msg = "[Baidunms.GetRegionConfig] - status=" + header.status + ", desc=" + header.desc + ", quota=" + header.quota + ", rquota=" + header.rquota;
            if (0 == header.status)
            {
                log.Debug(msg);
            }
            else
            {
                log.Error(msg);
            }

            return seRegionConfig;
        }

        /// <summary>
        /// 取得多个推广组的投放网站、网站过滤设置。
        /// </summary>
        /// <param name="unitIds"></param>
        /// <returns></returns>
        public SESiteConfig[] GetSiteConfig(long[] unitIds)
        {
            GroupConfigServiceClient nmsClient = new GroupConfigServiceClient();
            SiteConfigType[] siteConfigType = null;
            // Site settings come back as allSite plus category and site lists in one element per
            // unit.
            ResHeader header = nmsClient.getSiteConfig(this.header, unitIds, out siteConfigType);

            // The category and site lists are assigned across as they stand rather than rebuilt
            // element by element.
            SESiteConfig[] seSiteConfig = getSESiteConfigType(siteConfigType);

            string msg = "[Baidunms.GetSiteConfig] - status=" + header.status + ", desc=" + header.desc + ", quota=" + header.quota + ", rquota=" + header.rquota;
            if (0 == header.status)
            {
                log.Debug(msg);
            }
            else
            {
                log.Error(msg);
            }
            return seSiteConfig;
        }

        /// <summary>
        /// 取得多个推广组的投放网站url。
        /// </summary>
        /// <param name="unitIds"></param>
        /// <returns></returns>
        public SESiteUrl[] GetSiteUrl(long[] unitIds)
        {
            GroupConfigServiceClient nmsClient = new GroupConfigServiceClient();
            SiteUrlType[] siteUrlType = null;
            // Each element of the reply pairs a unit with a list of site and target URL entries.
            ResHeader header = nmsClient.getSiteUrl(this.header, unitIds, out siteUrlType);

            // The nested siteUrlList of every element is read during conversion, so a reply
            // element must carry one for the method to reach its log line.
            SESiteUrl[] seSiteUrl = getSESiteUrlType(siteUrlType);

            string msg = "[Baidunms.GetSiteUrl] - status=" + header.status + ", desc=" + header.desc + ", quota=" + header.quota + ", rquota=" + header.rquota;
            if (0 == header.status)
            {
                log.Debug(msg);
            }
            else
            {
                log.Error(msg);
            }

            return seSiteUrl;
        }

        /// <summary>
        /// 取得多个推广组的推广信息，包括关键词，相关关键词，热度推荐信息，人群类型。
        /// </summary>
        /// <param name="unitIds"></param>
        /// <returns></returns>
        public SETargetInfo[] GetTargetInfo(long[] unitIds)
        {
            GroupConfigServiceClient nmsClient = new GroupConfigServiceClient();
            TargetInfoType[] targetInfoType = null;
            // Target info is the most nested reply: keywords, a qt item, an rt item with its
            // relation list, and a vt item per unit.
            ResHeader header = nmsClient.getTargetInfo(this.header, unitIds, out targetInfoType);

            // getSETargetInfo dereferences ctItem, qtItem, rtItem, rtRelationList and vtItem of
            // every element, so each of them must be present in the reply for this call to
            // complete.
            SETargetInfo[] seTargetInfo = getSETargetInfo(targetInfoType);

            string msg = "[Baidunms.GetTargetInfo] - status=" + header.status + ", desc=" + header.desc + ", quota=" + header.quota + ", rquota=" + header.rquota;
            if (0 == header.status)
            {
                log.Debug(msg);
            }
            else
            {
                log.Error(msg);
            }
            return seTargetInfo;
        }

        /// <summary>
        /// 取得多个推广组的交易网站制定价格列表。
        /// </summary>
        /// <param name="unitIds"></param>
        /// <returns></returns>
        public SETradeSitePrice[] GetTradeSitePrice(long[] unitIds)
        {
            GroupConfigServiceClient nmsClient = new GroupConfigServiceClient();
            TradeSitePriceType[] tradeSitePriceType = null;
            // Each reply element carries two independent price lists, one keyed by site and one by
            // trade id.
            ResHeader header = nmsClient.getTradeSitePrice(this.header, unitIds, out tradeSitePriceType);

            // Both nested lists of every element are read during conversion, so both must be
            // present for each unit returned.
            SETradeSitePrice[] seTradeSitePrice = getSETradeSitePrice(tradeSitePriceType);

            string msg = "[Baidunms.GetTradeSitePrice] - status=" + header.status + ", desc=" + header.desc + ", quota=" + header.quota + ", rquota=" + header.rquota;
            if (0 == header.status)
            {
                log.Debug(msg);
            }
            else
            {
                log.Error(msg);
            }

            return seTradeSitePrice;
        }

        #endregion

        #region 设置接口
        /// <summary>
        /// 推广组ip排除
        /// </summary>
        /// <param name="seExcludeIp"></param>
        /// <returns></returns>
        public OperResult SetExcludeIp(SEExcludeIp seExcludeIp)
        {
            // Created first so that failures can be added to its FailureCollection while
            // header.failures is walked.
            OperResult result = new OperResult();
            GroupConfigServiceClient nmsClient = new GroupConfigServiceClient();
            // Only the unit id and the excluded IP value are carried over; seExcludeIp must not be
            // null, since its properties are read directly.
            ExcludeIpType excludeIpType = new ExcludeIpType();
            excludeIpType.groupId = seExcludeIp.UnitId;
            excludeIpType.excludeIp = seExcludeIp.ExcludeIp;
            string retVal = null;
            // retVal is the service's string answer; it is not inspected here and ends up
            // unchanged in result.Svalue.
            ResHeader header = nmsClient.setExcludeIp(this.header, excludeIpType, out retVal);
            string failureMsg = "";
            // A null or empty failures array leaves failureMsg as "" and FailureCollection empty,
            // so Message on the result is then the empty string rather than null.
            if (header.failures != null && header.failures.Length > 0)
            {
                foreach (Failure f in header.failures)
                {
                    // The separator goes in only once something is already there, so entries are
                    // joined with no leading or trailing bar.
                    if (!string.IsNullOrEmpty(failureMsg)) failureMsg += "|";
                    // For two failures with message "a", content "x" and message "b", content "y",
                    // failureMsg grows from "a(x)" to "a(x)|b(y)".
                    failureMsg += f.message + "(" + f.content + ")";
                    OperFailure failure = new OperFailure();
                    failure.FailureCode = f.code;
                    // FailureMessage comes from apiInfoService, looked up by the numeric code as a
                    // string, rather than from f.message; the raw message and content survive only
                    // inside failureMsg.
                    failure.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    result.FailureCollection.Add(failure);
                }
            }
            // The literal "result={}" text is written as it stands; retVal itself does not appear
            // in the log line.
            string msg = "[Baidunms.SetExcludeIp] - result={}, status=" + header.status + ", desc=" + header.desc + ", quota=" + header.quota + ", rquota=" + header.rquota + ", failures=" + failureMsg;
            if (0 == header.status)
            {
                log.Debug(msg);
            }
            else
            {
                log.Error(msg);
            }
            // Rquota, Code, Message and Svalue are filled after logging and whatever the status,
            // so the caller always gets a fully populated result and decides from Code how to
            // react.
            result.Rquota = header.rquota;
            // The integer status is cast straight to AGSTATUS, so status 0 maps to whichever
            // AGSTATUS member has the value 0.
            result.Code = (AGSTATUS)header.status;
            result.Message = failureMsg;
            result.Svalue = retVal;

            return result;
        }

        /// <summary>
        /// 推广组网站过滤
        /// </summary>
        /// <param name="seExcludeSite"></param>
        /// <returns></returns>
        public OperResult SetExcludeSite(SEExcludeSite seExcludeSite)
        {
            OperResult result = new OperResult();
            // The request type is built before the client here, unlike SetExcludeIp; the order has
            // no effect because neither step depends on the other.
            ExcludeSiteType excludeSiteType = new ExcludeSiteType();
            excludeSiteType.excludeSite = seExcludeSite.ExcludeSite;
            // The SE object's UnitID feeds the service's groupId, the reverse of what
            // getSEExcludeSiteType does on reads.
            excludeSiteType.groupId = seExcludeSite.UnitID;
            GroupConfigServiceClient nmsClient = new GroupConfigServiceClient();
            string retVal = null;
            // Same flow as SetExcludeIp: one request, a string out value and a ResHeader whose
            // failures are folded into the result below.
            ResHeader header = nmsClient.setExcludeSite(this.header, excludeSiteType, out retVal);
            string failureMsg = "";
            if (header.failures != null && header.failures.Length > 0)
            {
                foreach (Failure f in header.failures)
                {
                    if (!string.IsNullOrEmpty(failureMsg)) failureMsg += "|";
                    failureMsg += f.message + "(" + f.content + ")";
                    OperFailure failure = new OperFailure();
                    failure.FailureCode = f.code;
                    // The failure code is passed as a string, so codes are looked up by their
                    // decimal text.
                    failure.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    result.FailureCollection.Add(failure);
                }
            }
            string msg = "[Baidunms.SetExcludeSite] - result={}, status=" + header.status + ", desc=" + header.desc + ", quota=" + header.quota + ", rquota=" + header.rquota + ", failures=" + failureMsg;
            if (0 == header.status)
            {
                log.Debug(msg);
            }
            else
            {
                log.Error(msg);
            }
            result.Rquota = header.rquota;
            // A non-zero status still yields a returned result; no exception is raised by this
            // method itself.
            result.Code = (AGSTATUS)header.status;
            result.Message = failureMsg;
            result.Svalue = retVal;

            return result;
        }

        /// <summary>
        /// 推广组地域设置
        /// </summary>
        /// <param name="seRegionConfig"></param>
        /// <returns></returns>
        public OperResult SetRegionConfig(SERegionConfig seRegionConfig)
        {
            OperResult result = new OperResult();
            GroupConfigServiceClient nmsClient = new GroupConfigServiceClient();
            // A null seRegionConfig yields a null regionConfigType, which is handed to
            // setRegionConfig as it is.
            RegionConfigType regionConfigType = getRegionConfigType(seRegionConfig);
            string retVal = null;
            // The request carries allRegion plus the full region list built by
            // getRegionConfigType.
            ResHeader header = nmsClient.setRegionConfig(this.header, regionConfigType, out retVal);
            string failureMsg = "";
            if (header.failures != null && header.failures.Length > 0)
            {
                foreach (Failure f in header.failures)
                {
                    if (!string.IsNullOrEmpty(failureMsg)) failureMsg += "|";
                    failureMsg += f.message + "(" + f.content + ")";
                    OperFailure failure = new OperFailure();
                    failure.FailureCode = f.code;
                    failure.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    // Each failure becomes its own OperFailure, so FailureCollection holds as many
                    // entries as header.failures.
                    result.FailureCollection.Add(failure);
                }
            }
            string msg = "[Baidunms.SetRegionConfig] - result={}, status=" + header.status + ", desc=" + header.desc + ", quota=" + header.quota + ", rquota=" + header.rquota + ", failures=" + failureMsg;
            if (0 == header.status)
            {
                log.Debug(msg);
            }
            else
            {
                log.Error(msg);
            }
            result.Rquota = header.rquota;
            result.Code = (AGSTATUS)header.status;
            result.Message = failureMsg;
            // Svalue carries the raw retVal even when status is non-zero.
            result.Svalue = retVal;
            return result;
        }

        /// <summary>
        /// 推广组投放网站
        /// </summary>
        /// <param name="seSiteConfig"></param>
        /// <returns></returns>
        public OperResult SEtSiteConfig(SESiteConfig seSiteConfig)
        {
            OperResult result = new OperResult();
            GroupConfigServiceClient nmsClient = new GroupConfigServiceClient();
            SiteConfigType siteConfigType = new SiteConfigType();
            // allSite and both lists are copied across as they stand; seSiteConfig must not be
            // null, since its properties are read without a check.
            siteConfigType.allSite = seSiteConfig.AllSite;
            siteConfigType.categoryList = seSiteConfig.CategoryList;
            siteConfigType.groupId = seSiteConfig.UnitID;
            siteConfigType.siteList = seSiteConfig.SiteList;
            string retVal = null;
            // The whole site configuration for the unit is sent in one request.
            ResHeader header = nmsClient.setSiteConfig(this.header, siteConfigType, out retVal);
            string failureMsg = "";
            if (header.failures != null && header.failures.Length > 0)
            {
                foreach (Failure f in header.failures)
                {
                    if (!string.IsNullOrEmpty(failureMsg)) failureMsg += "|";
                    failureMsg += f.message + "(" + f.content + ")";
                    OperFailure failure = new OperFailure();
                    failure.FailureCode = f.code;
                    failure.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    // Failures are appended in the order the service listed them, matching the
                    // order of the parts in failureMsg.
                    result.FailureCollection.Add(failure);
                }
            }
            string msg = "[Baidunms.SEtSiteConfig] - result={}, status=" + header.status + ", desc=" + header.desc + ", quota=" + header.quota + ", rquota=" + header.rquota + ", failures=" + failureMsg;
            if (0 == header.status)
            {
                log.Debug(msg);
            }
            else
            {
                log.Error(msg);
            }
            result.Rquota = header.rquota;
            result.Code = (AGSTATUS)header.status;
            result.Message = failureMsg;
            result.Svalue = retVal;
            return result;
        }

        /// <summary>
        /// 推广组投放网站url
        /// </summary>
        /// <param name="seSiteUrl"></param>
        /// <returns></returns>
        public OperResult SEtSiteUrl(SESiteUrl seSiteUrl)
        {
            OperResult result = new OperResult();
            GroupConfigServiceClient nmsClient = new GroupConfigServiceClient();
            // getSiteUrlType returns null for a null input, and otherwise needs a non-null
            // SiteUrlItem array, whose Length it reads.
            SiteUrlType siteUrlType = getSiteUrlType(seSiteUrl);
            string retVal = null;
            // The converted list of site and target URL pairs is sent in one request.
            ResHeader header = nmsClient.setSiteUrl(this.header, siteUrlType, out retVal);
            string failureMsg = "";
            if (header.failures != null && header.failures.Length > 0)
            {
                foreach (Failure f in header.failures)
                {
                    if (!string.IsNullOrEmpty(failureMsg)) failureMsg += "|";
                    failureMsg += f.message + "(" + f.content + ")";
                    OperFailure failure = new OperFailure();
                    failure.FailureCode = f.code;
                    failure.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    result.FailureCollection.Add(failure);
                }
            }
            string msg = "[Baidunms.SEtSiteUrl] - result={}, status=" + header.status + ", desc=" + header.desc + ", quota=" + header.quota + ", rquota=" + header.rquota + ", failures=" + failureMsg;
            if (0 == header.status)
            {
                log.Debug(msg);
            }
            else
            {
                log.Error(msg);
            }
            result.Rquota = header.rquota;
            result.Code = (AGSTATUS)header.status;
            result.Message = failureMsg;
            result.Svalue = retVal;
            return result;
        }

        /// <summary>
        /// 推广组推广信息
        /// </summary>
        /// <param name="seTargetInfo"></param>
        /// <returns></returns>
        public OperResult SEtTargetInfo(SETargetInfo seTargetInfo)
        {
            OperResult result = new OperResult();
            GroupConfigServiceClient nmsClient = new GroupConfigServiceClient();
            // getTargetInfoType needs QtItem to be set on a non-null input; the other parts are
            // sent only when present.
            TargetInfoType targetInfoType = getTargetInfoType(seTargetInfo);
            string retVal = null;
            // The service receives whatever parts getTargetInfoType filled; parts left unset stay
            // at their defaults in the request.
            ResHeader header = nmsClient.setTargetInfo(this.header, targetInfoType, out retVal);
            string failureMsg = "";
            if (header.failures != null && header.failures.Length > 0)
            {
                foreach (Failure f in header.failures)
                {
                    if (!string.IsNullOrEmpty(failureMsg)) failureMsg += "|";
                    failureMsg += f.message + "(" + f.content + ")";
                    OperFailure failure = new OperFailure();
                    failure.FailureCode = f.code;
                    failure.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    result.FailureCollection.Add(failure);
                }
            }
            string msg = "[Baidunms.SEtTargetInfo] - result={}, status=" + header.status + ", desc=" + header.desc + ", quota=" + header.quota + ", rquota=" + header.rquota + ", failures=" + failureMsg;
            if (0 == header.status)
            {
                log.Debug(msg);
            }
            else
            {
                log.Error(msg);
            }
            result.Rquota = header.rquota;
            result.Code = (AGSTATUS)header.status;
            result.Message = failureMsg;
            result.Svalue = retVal;
            return result;
        }

        /// <summary>
        /// 推广组交易网站定制价格列表
        /// </summary>
        /// <param name="seTradeSitePrice"></param>
        /// <returns></returns>
        public OperResult SEtTradeSitePrice(SETradeSitePrice seTradeSitePrice)
        {
            OperResult result = new OperResult();
            GroupConfigServiceClient nmsClient = new GroupConfigServiceClient();
            // getTradeSitePriceType needs both SitePrice and TradePrice to be non-null on a
            // non-null input.
            TradeSitePriceType tradeSitePriceType = getTradeSitePriceType(seTradeSitePrice);
            string retVal = null;
            // Site prices and trade prices for the unit go out together in one request.
            ResHeader header = nmsClient.setTradeSitePrice(this.header, tradeSitePriceType, out retVal);
            string failureMsg = "";
            if (header.failures != null && header.failures.Length > 0)
            {
                foreach (Failure f in header.failures)
                {
                    if (!string.IsNullOrEmpty(failureMsg)) failureMsg += "|";
                    failureMsg += f.message + "(" + f.content + ")";
                    OperFailure failure = new OperFailure();
                    failure.FailureCode = f.code;
                    failure.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    result.FailureCollection.Add(failure);
                }
            }
            string msg = "[Baidunms.SEtTradeSitePrice] - result={}, status=" + header.status + ", desc=" + header.desc + ", quota=" + header.quota + ", rquota=" + header.rquota + ", failures=" + failureMsg;
            if (0 == header.status)
            {
                log.Debug(msg);
            }
            else
            {
                log.Error(msg);
            }
            // Filling the result comes last, after the failures loop, so Message already holds the
            // joined failure text.
            result.Rquota = header.rquota;
            result.Code = (AGSTATUS)header.status;
            result.Message = failureMsg;
            result.Svalue = retVal;
            return result;
        }

        #endregion
        #region 数据类型转换

        /// <summary>
        /// Converts a reply array one to one and keeps the positions: element i of the input
        /// becomes element i of the output.
        /// </summary>
        private SEExcludeIp[] getSEExcludeIpType(ExcludeIpType[] excludeIpType)
        {
            // A null reply array gives null, not an empty array; an empty reply gives an empty
            // array.
            if (excludeIpType == null) return null;
            SEExcludeIp[] seExcludeIp = new SEExcludeIp[excludeIpType.Length];
            for (int i = 0; i < excludeIpType.Length; i++)
            {
                seExcludeIp[i] = new SEExcludeIp();
                // The IP value is assigned across as it stands, and groupId becomes UnitId.
                seExcludeIp[i].ExcludeIp = excludeIpType[i].excludeIp;
                seExcludeIp[i].UnitId = excludeIpType[i].groupId;
            }
            return seExcludeIp;
        }

        /// <summary>
        /// Same one-to-one mapping as getSEExcludeIpType, with groupId becoming UnitID.
        /// </summary>
        private SEExcludeSite[] getSEExcludeSiteType(ExcludeSiteType[] excludeSiteType)
        {
            if (excludeSiteType == null) return null;
            SEExcludeSite[] seExcludeSite = new SEExcludeSite[excludeSiteType.Length];
            for (int i = 0; i < excludeSiteType.Length; i++)
            {
                seExcludeSite[i] = new SEExcludeSite();
                seExcludeSite[i].ExcludeSite = excludeSiteType[i].excludeSite;
                seExcludeSite[i].UnitID = excludeSiteType[i].groupId;
            }
            return seExcludeSite;
        }

        /// <summary>
        /// Two-level conversion: each config becomes an SERegionConfig, and its region list is
        /// rebuilt item by item as SERegionItem.
        /// </summary>
        private SERegionConfig[] getSERegionConfigType(RegionConfigType[] regionConfigType)
        {
            if (regionConfigType == null) return null;
            SERegionConfig[] seRegionConfig = new SERegionConfig[regionConfigType.Length];
            for (int i = 0; i < regionConfigType.Length; i++)
            {
                seRegionConfig[i] = new SERegionConfig();
                seRegionConfig[i].AllRegion = regionConfigType[i].allRegion;
                seRegionConfig[i].UnitID = regionConfigType[i].groupId;
                // Unlike the outer array, regionList has no null check; every element must carry
                // one because its Length sizes the new array.
                RegionItemType[] temp = regionConfigType[i].regionList;
                // An empty regionList yields an empty SeRegionItem array, so callers can iterate
                // without a null check on that level.
                SERegionItem[] seRegionItem = new SERegionItem[temp.Length];
                for (int j = 0; j < temp.Length; j++)
                {
                    seRegionItem[j] = new SERegionItem();
                    seRegionItem[j].RegionId = temp[j].regionId;
                    // Each region keeps its id and type together, in the same order as in the
                    // reply.
                    seRegionItem[j].Type = temp[j].type;
                }
                seRegionConfig[i].SeRegionItem = seRegionItem;
            }
            return seRegionConfig;
        }

        /// <summary>
        /// Flat conversion: the four fields are copied, and the two lists are assigned rather than
        /// rebuilt.
        /// </summary>
        private SESiteConfig[] getSESiteConfigType(SiteConfigType[] siteConfigType)
        {
            if (siteConfigType == null) return null;
            SESiteConfig[] seSiteConfig = new SESiteConfig[siteConfigType.Length];
            for (int i = 0; i < siteConfigType.Length; i++)
            {
                seSiteConfig[i] = new SESiteConfig();
                seSiteConfig[i].AllSite = siteConfigType[i].allSite;
                seSiteConfig[i].CategoryList = siteConfigType[i].categoryList;
                seSiteConfig[i].SiteList = siteConfigType[i].siteList;
                seSiteConfig[i].UnitID = siteConfigType[i].groupId;
            }
            return seSiteConfig;
        }

        /// <summary>
        /// Two-level conversion like getSERegionConfigType; every element's siteUrlList must be
        /// non-null, since its Length is read.
        /// </summary>
        private SESiteUrl[] getSESiteUrlType(SiteUrlType[] siteUrlType)
        {
            if (siteUrlType == null) return null;
            SESiteUrl[] seSiteUrl = new SESiteUrl[siteUrlType.Length];
            for (int i = 0; i < siteUrlType.Length; i++)
            {
                seSiteUrl[i] = new SESiteUrl();
                seSiteUrl[i].UnitID = siteUrlType[i].groupId;
                SiteUrlItemType[] temp = siteUrlType[i].siteUrlList;
                SESiteUrlItem[] seSiteUrlItem = new SESiteUrlItem[temp.Length];
                for (int j = 0; j < temp.Length; j++)
                {
                    seSiteUrlItem[j] = new SESiteUrlItem();
                    seSiteUrlItem[j].SiteUrl = temp[j].siteUrl;
                    // Site URL and target URL stay paired in one SESiteUrlItem, at the same
                    // position as in the reply.
                    seSiteUrlItem[j].TargetUrl = temp[j].targetUrl;
                }
                seSiteUrl[i].SiteUrlItem = seSiteUrlItem;
            }
            return seSiteUrl;
        }

        /// <summary>
        /// Rebuilds each TargetInfoType part by part; the order of the parts inside the loop has no
        /// effect, as each writes a different property.
        /// </summary>
        private SETargetInfo[] getSETargetInfo(TargetInfoType[] targetInfoType)
        {
            if (targetInfoType == null) return null;
            SETargetInfo[] seTargetInfo = new SETargetInfo[targetInfoType.Length];
            for (int i = 0; i < targetInfoType.Length; i++)
            {
                seTargetInfo[i] = new SETargetInfo();
                // Every element must carry a non-null ctItem, whose Length is read directly.
                KeywordType[] temp1 = targetInfoType[i].ctItem;
                // An empty ctItem gives an empty Keyword array; the keyword text moves from word
                // to Keyword.
                SEKeyword[] seKeyword = new SEKeyword[temp1.Length];
                for (int j = 0; j < temp1.Length; j++)
                {
                    seKeyword[j] = new SEKeyword();
                    seKeyword[j].Status = temp1[j].status;
                    seKeyword[j].Keyword = temp1[j].word;
                }
                seTargetInfo[i].Keyword = seKeyword;
                seTargetInfo[i].UnitID = targetInfoType[i].groupId;
                // qtItem is read without a null check, so it must be present on every element.
                QtItemType temp2 = targetInfoType[i].qtItem;
                SEQtItem seQtItem = new SEQtItem();
                seQtItem.AliveDays = temp2.aliveDays;
                // The qt word list is assigned across as it stands; only aliveDays and the list
                // are carried over.
                seQtItem.QtWordList = temp2.qtWordList;
                seTargetInfo[i].QtItem = seQtItem;
                // rtItem and its rtRelationList are both read directly, so both must be present on
                // every element.
                RtItemType temp3 = targetInfoType[i].rtItem;
                SERtItem seRtItem = new SERtItem();
                seRtItem.AliveDays = temp3.aliveDays;
                RtRelationType[] temp3_1 = temp3.rtRelationList;
                SERtRelation[] seRtRelation = new SERtRelation[temp3_1.Length];
                for (int j = 0; j < temp3_1.Length; j++)
                {
                    seRtRelation[j] = new SERtRelation();
                    seRtRelation[j].FcPlanId = temp3_1[j].fcPlanId;
                    seRtRelation[j].FcPlanName = temp3_1[j].fcPlanName;
                    seRtRelation[j].FcUnitId = temp3_1[j].fcUnitId;
                    // The specified flag is copied together with FcUnitId, so the two stay in step
                    // in the SE object.
                    seRtRelation[j].FcUnitIdSpecified = temp3_1[j].fcUnitIdSpecified;
                    seRtRelation[j].FcUnitName = temp3_1[j].fcUnitName;
                    seRtRelation[j].RelationType = temp3_1[j].relationType;
                }
                seRtItem.RtRelation = seRtRelation;
                seTargetInfo[i].RtItem = seRtItem;
                seTargetInfo[i].TargetType = targetInfoType[i].targetType;
                // vtItem is read without a null check; its two id lists are assigned across as
                // they stand.
                VtItemType temp4 = targetInfoType[i].vtItem;
                SEVtItem seVtItem = new SEVtItem();
                seVtItem.RelatedPeopleIds = temp4.relatedPeopleIds;
                seVtItem.UnRelatePeopleIds = temp4.unRelatePeopleIds;
                seTargetInfo[i].VtItem = seVtItem;
            }
            return seTargetInfo;
        }

        /// <summary>
        /// Each element carries two independent price lists, converted one after the other in the
        /// same way.
        /// </summary>
        private SETradeSitePrice[] getSETradeSitePrice(TradeSitePriceType[] tradeSitePriceType)
        {
            if (tradeSitePriceType == null) return null;
            SETradeSitePrice[] seTradeSitePrice = new SETradeSitePrice[tradeSitePriceType.Length];
            for (int i = 0; i < tradeSitePriceType.Length; i++)
            {
                seTradeSitePrice[i] = new SETradeSitePrice();
                seTradeSitePrice[i].UnitID = tradeSitePriceType[i].groupId;
                // sitePriceList must be non-null on every element; an empty one yields an empty
                // SitePrice array.
                SitePriceType[] temp1 = tradeSitePriceType[i].sitePriceList;
                SESitePrice[] seSitePrice = new SESitePrice[temp1.Length];
                for (int j = 0; j < temp1.Length; j++)
                {
                    seSitePrice[j] = new SESitePrice();
                    seSitePrice[j].Price = temp1[j].price;
                    seSitePrice[j].Site = temp1[j].site;
                }
                seTradeSitePrice[i].SitePrice = seSitePrice;
                // tradePriceList is likewise read without a check, so it must be present even when
                // it has no entries.
                TradePriceType[] temp2 = tradeSitePriceType[i].tradePriceList;
                SETradePrice[] seTradePrice = new SETradePrice[temp2.Length];
                for (int j = 0; j < temp2.Length; j++)
                {
                    seTradePrice[j] = new SETradePrice();
                    seTradePrice[j].Price = temp2[j].price;
                    seTradePrice[j].TradeId = temp2[j].tradeId;
                }
                seTradeSitePrice[i].TradePrice = seTradePrice;
            }
            return seTradeSitePrice;
        }

        //【下面的类型转换部分 转换方向和前面的不同】
        private RegionConfigType getRegionConfigType(SERegionConfig seRegionConfig)
        {
            // A null input returns null, which the caller then passes straight to the service.
            if (seRegionConfig == null) return null;
            RegionConfigType regionConfigType = new RegionConfigType();
            regionConfigType.allRegion = seRegionConfig.AllRegion;
            regionConfigType.groupId = seRegionConfig.UnitID;
            SERegionItem[] temp = seRegionConfig.SeRegionItem;
            // SeRegionItem must be non-null on a non-null input; an empty array produces an empty
            // regionList.
            RegionItemType[] regionItemType = new RegionItemType[temp.Length];
            for (int i = 0; i < temp.Length; i++)
            {
                regionItemType[i] = new RegionItemType();
                regionItemType[i].regionId = temp[i].RegionId;
                regionItemType[i].type = temp[i].Type;
            }
            regionConfigType.regionList = regionItemType;
            return regionConfigType;
        }

        private SiteUrlType getSiteUrlType(SESiteUrl seSiteUrl)
        {
            if (seSiteUrl == null) return null;
            SiteUrlType siteUrlType = new SiteUrlType();
            siteUrlType.groupId = seSiteUrl.UnitID;
            SESiteUrlItem[] temp = seSiteUrl.SiteUrlItem;
            // The output list has the same length and order as SiteUrlItem, and each pair stays
            // together.
            SiteUrlItemType[] siteUrlItemType = new SiteUrlItemType[temp.Length];
            for (int i = 0; i < temp.Length; i++)
            {
                siteUrlItemType[i] = new SiteUrlItemType();
                siteUrlItemType[i].siteUrl = temp[i].SiteUrl;
                siteUrlItemType[i].targetUrl = temp[i].TargetUrl;
            }
            siteUrlType.siteUrlList = siteUrlItemType;
            return siteUrlType;
        }

        private TargetInfoType getTargetInfoType(SETargetInfo seTargetInfo)
        {
            // The mirror of getSETargetInfo. A non-null input must carry a non-null QtItem, and an
            // RtItem a non-null RtRelation; the keywords, rtItem, vtItem and targetType are copied
            // when they are set.
            if (seTargetInfo == null) return null;
            // groupId is always set from UnitID, and qtItem is always built, since the QtItem is
            // read directly.
            TargetInfoType targetInfoType = new TargetInfoType();
            targetInfoType.groupId = seTargetInfo.UnitID;
            SEQtItem temp1 = seTargetInfo.QtItem;
            QtItemType qtItemType = new QtItemType();
            qtItemType.aliveDays = temp1.AliveDays;
            qtItemType.qtWordList = temp1.QtWordList;
            targetInfoType.qtItem = qtItemType;
            // A null Keyword array leaves ctItem unset instead of sending an empty list.
            if (seTargetInfo.Keyword != null)
            {
                targetInfoType.ctItem = new KeywordType[seTargetInfo.Keyword.Length];
                for (int j = 0; j < seTargetInfo.Keyword.Length; j++)
                {
                    targetInfoType.ctItem[j] = new KeywordType();
                    targetInfoType.ctItem[j].status = seTargetInfo.Keyword[j].Status;
                    targetInfoType.ctItem[j].word = seTargetInfo.Keyword[j].Keyword;
                }
            }
            if (seTargetInfo.RtItem != null)
            {
                SERtRelation[] temp2 = seTargetInfo.RtItem.RtRelation;
                RtItemType rtItemType = new RtItemType();
                rtItemType.aliveDays = seTargetInfo.RtItem.AliveDays;
                // RtRelation must be non-null whenever RtItem is set, because its Length sizes the
                // relation array.
                rtItemType.rtRelationList = new RtRelationType[temp2.Length];
                for (int j = 0; j < temp2.Length; j++)
                {
                    rtItemType.rtRelationList[j] = new RtRelationType();
                    rtItemType.rtRelationList[j].fcPlanId = temp2[j].FcPlanId;
                    rtItemType.rtRelationList[j].fcPlanName = temp2[j].FcPlanName;
                    rtItemType.rtRelationList[j].fcUnitId = temp2[j].FcUnitId;
                    rtItemType.rtRelationList[j].fcUnitIdSpecified = temp2[j].FcUnitIdSpecified;
                    rtItemType.rtRelationList[j].fcUnitName = temp2[j].FcUnitName;
                    rtItemType.rtRelationList[j].relationType = temp2[j].RelationType;
                }
                targetInfoType.rtItem = rtItemType;
            }
            if (seTargetInfo.VtItem != null)
            {
                VtItemType vtItemType = new VtItemType();
                vtItemType.relatedPeopleIds = seTargetInfo.VtItem.RelatedPeopleIds;
                vtItemType.unRelatePeopleIds = seTargetInfo.VtItem.UnRelatePeopleIds;
                targetInfoType.vtItem = vtItemType;
            }
            // A TargetType of 0 or more is copied; for example -1 is not, so targetType keeps its
            // default in the request.
            if (seTargetInfo.TargetType >= 0) targetInfoType.targetType = seTargetInfo.TargetType;
            return targetInfoType;
        }

        private TradeSitePriceType getTradeSitePriceType(SETradeSitePrice seTradeSitePrice)
        {
            if (seTradeSitePrice == null) return null;
            TradeSitePriceType tradeSitePriceType = new TradeSitePriceType();
            tradeSitePriceType.groupId = seTradeSitePrice.UnitID;
            // SitePrice must be non-null on a non-null input; each entry keeps its price and site
            // at the same position.
            SESitePrice[] temp1 = seTradeSitePrice.SitePrice;
            SitePriceType[] stPriceType = new SitePriceType[temp1.Length];
            for (int i = 0; i < temp1.Length; i++)
            {
                stPriceType[i] = new SitePriceType();
                stPriceType[i].price = temp1[i].Price;
                stPriceType[i].site = temp1[i].Site;
            }
            tradeSitePriceType.sitePriceList = stPriceType;
            SETradePrice[] temp2 = seTradeSitePrice.TradePrice;
            // TradePrice is converted the same way and must also be non-null; empty arrays give
            // empty lists.
            TradePriceType[] tdPriceType = new TradePriceType[temp2.Length];
            for (int i = 0; i < temp2.Length; i++)
            {
                tdPriceType[i] = new TradePriceType();
                tdPriceType[i].price = temp2[i].Price;
                tdPriceType[i].tradeId = temp2[i].TradeId;
            }
            tradeSitePriceType.tradePriceList = tdPriceType;
            return tradeSitePriceType;
        }
        #endregion
    }
}
