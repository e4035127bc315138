/*
 * Wraps the ad service client for creative lookups, batch add, update, delete, copy, replace and
 * status changes. It converts between SECreative and AdType and reports each call as an OperResult
 * or an array. A new client is created per call, while the auth header and API info service are
 * built once in the constructor. Reads by creative id or ad group, and adds, feed an in-memory
 * cache keyed by ad group id plus normalised title. GetCreativeIdByTitle consults that cache
 * without calling the service, and ClearCache empties it. Per-item failures become OperFailure
 * entries and are also joined into one message string.
 */
using System;
using System.Collections.Generic;
using NMSAPIV2.AdService;
using log4net;
using SEAPICommons.common;
using SEAPICommons.common.Entity;

namespace SEAPICommons.API.baidunms
{
    public class BaiduNmsCreativeService : BaseService, ICreativeService
    {
        /// <summary>
        /// Built once from the SE credentials and sent with every request.
        /// </summary>
        AuthHeader header = null;

        private IAPIInfoService apiInfoService = null;
        /// <summary>
        /// Records each positive ad group id fetched through GetCreativeByAdgroupId; key and value
        /// are the same id.
        /// </summary>
        private Dictionary<long, long> _unitMap = new Dictionary<long, long>();
        /// <summary>
        /// Maps keys from buildKey to creative ids; the first id stored for a key is kept.
        /// </summary>
        private Dictionary<string, long> _creativeMap = new Dictionary<string, long>();


        public BaiduNmsCreativeService(SEAuthHeader seheader)
        {
            header = buildBaiduHeader(seheader);
            apiInfoService = new BaiduNmsAPIInfoService();
         
        }

        private AuthHeader buildBaiduHeader(SEAuthHeader seheader)
        {
            AuthHeader baiduheader = new AuthHeader();
            baiduheader.username = seheader.User;
            baiduheader.password = seheader.Password;
            baiduheader.token = seheader.Token;
            return baiduheader;
        }

        /// <summary>
        /// The setter replaces the dictionary itself, so callers can hand in or share a cache;
        /// later entries go into whatever dictionary is set.
        /// </summary>
        public Dictionary<long, long> UnitMap
        {
            get { return _unitMap; }
            set { _unitMap = value; }
        }

        /// <summary>
        /// Same as UnitMap: setting it swaps the dictionary that title lookups and cache updates
        /// use.
        /// </summary>
        public Dictionary<string, long> CreativeMap
        {
            get { return _creativeMap; }
            set { _creativeMap = value; }
        }

        #region ICreativeService 成员

        /// <summary>
        /// Empties both caches; later title lookups return 0 until the creatives are read or added
        /// again.
        /// </summary>
        public void ClearCache()
        {
            _unitMap.Clear();
            _creativeMap.Clear();
        }

        /// <summary>
        /// Fetches creatives by id and converts them. The result is returned and cached even when
        /// the status is non-zero, because the status is only logged and never returned.
        /// </summary>
        public SECreative[] GetCreativeByCreativeId(long[] id)
        {
            AdServiceClient adclient = new AdServiceClient();
            AdType[] creative = null;
            ResHeader rh = adclient.getAdByAdId(header, id, ref creative);
            String logmsg = "[Baidunms.GetCreativeByCreativeId] - status=" + rh.status
                + ", desc=" + rh.desc + ", quota=" + rh.quota + ", rquota=" + rh.rquota;
            if (0 == rh.status)
            {
                log.Debug(logmsg);
            }
            else
            {
                log.Error(logmsg);
            }

            SECreative[] secreative = getSECreative(creative);
            // Only non-empty results are cached.
            if (secreative != null && secreative.Length > 0)
            {
                adjustCreativeMap(secreative);
            }
            
            return secreative;
        }

        /// <summary>
        /// Fetches all creatives of an ad group, retrying while the status is non-zero. Any
        /// exception is logged and not rethrown, and the method then returns whatever was assigned
        /// to result before the throw, possibly null.
        /// </summary>
        public SECreative[] GetCreativeByAdgroupId(long unitId)
        {
            AdServiceClient adclient = new AdServiceClient();
            AdType[] creative = null;
            SECreative[] result = null;
            try
            {
                ResHeader rh = adclient.getAdByGroupId(header, unitId, ref creative);
                int i = 0;
                // Retries every 5 seconds. i reaches 31 on the 31st retry, so after the first call
                // there are at most 31 more calls and about 155 seconds of sleep before the loop
                // gives up with the last status.
                while (rh.status != 0)
                {
                    System.Threading.Thread.Sleep(5000);
                    rh = adclient.getAdByGroupId(header, unitId, ref creative);
                    i++;
                    if (i > 30)
                    {
                        break;
                    }
                }

                String logmsg = "[Baidunms.GetCreativeByAdgroupId] - unitId=" + unitId
                    + ", status=" + rh.status
                    + ", desc=" + rh.desc + ", quota=" + rh.quota + ", rquota=" + rh.rquota;
                if (0 == rh.status)
                {
                    log.Debug(logmsg);
                }
                else
                {
                    log.Error(logmsg);
                }

                // Whatever the last call left in creative is used, even if the status stayed
                // non-zero; an empty group leaves result null and does not record the unit.
                if (creative != null && creative.Length > 0)
                {
                    result = getSECreative(creative);

                    adjustUnitMap(unitId);
                    adjustCreativeMap(result);
                }
            }
            catch (Exception ex)
            {
                log.Error("BaiduNmsCreativeService--GetCreativeByAdgroupId Exception:", ex);
            }

            return result;
        }

        /// <summary>
        /// Returns the ad ids of a group, or null when the service returns none. The status is only
        /// logged, so null does not tell an empty group from a failed call.
        /// </summary>
        public long[] GetCreativeIdByAdgroupId(long unitId)
        {
            AdServiceClient adclient = new AdServiceClient();
            long[] adIds = null;
            ResHeader rh = adclient.getAdIdByGroupId(header, unitId, ref adIds);
            String logmsg = "[Baidunms.GetCreativeIdByAdgroupId] - unitId=" + unitId
                + ", status=" + rh.status
                + ", desc=" + rh.desc + ", quota=" + rh.quota + ", rquota=" + rh.rquota;
            if (0 == rh.status)
            {
                log.Debug(logmsg);
            }
            else
            {
                log.Error(logmsg);
            }

            if (adIds != null && adIds.Length > 0)
            {
                return adIds;
            }
            
            return null;
        }

        /// <summary>
        /// Wraps one creative in an array and uses the batch path.
        /// </summary>
        public OperResult AddCreative(SECreative creative)
        {
            SECreative[] creatives = new SECreative[1];
            creatives[0] = creative;
            return AddCreative(creatives);
        }

        /// <summary>
        /// Sends the batch with addAd. The ref array is replaced by the service's response, which
        /// supplies the new ids, the cache entries and Obj. Code is the service status cast to
        /// AGSTATUS, and Message holds the joined failure texts.
        /// </summary>
        public OperResult AddCreative(SECreative[] creatives)
        {
            OperResult result = new OperResult();
            AdServiceClient adclient = new AdServiceClient();
            AdType[] creative = getAdType(creatives);
            ResHeader rh = adclient.addAd(header, ref creative);

            String resultStr = "";
            String failureStr = "";

            // Lists the returned ids for the log; for example, ids 101 and 102 give "101, 102".
            if (creative != null)
            {
                for (int i = 0; i < creative.Length; i++)
                {
                    if (!String.IsNullOrEmpty(resultStr)) resultStr += ", ";
                    resultStr += creative[i].adId;
                }
            }

            if (rh.failures != null && rh.failures.Length > 0)
            {
                foreach (NMSAPIV2.AdService.Failure f in rh.failures)
                {
                    // Failures are joined as message(content) separated by "|"; for example, two
                    // failures give "a(x)|b(y)".
                    if (!String.IsNullOrEmpty(failureStr)) failureStr += "|";
                    failureStr += f.message + "(" + f.content + ")";

                    OperFailure of = new OperFailure();
                    of.FailureCode = f.code;
                    of.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    // The failure position becomes an index into the input array, so FailureObj is
                    // the creative the failure refers to; -1 means no index and leaves FailureObj
                    // unset.
                    int pos = apiInfoService.GetFailurePosition(f.position);
                    if (pos > -1)
                    {
                        of.FailureObj = creatives[pos];
                    }
                    result.FailureCollection.Add(of);
                }
            }

            String logmsg = "[Baidunms.AddCreative] - result={" + resultStr +
                "}, status=" + rh.status
                + ", desc=" + rh.desc + ", quota=" + rh.quota + ", rquota=" + rh.rquota
                + ", failures="+failureStr;
            if (0 == rh.status)
            {
                log.Debug(logmsg);
            }
            else
            {
                log.Error(logmsg);
            }

            // Only returned creatives with a positive id enter the cache, keyed by their group id
            // and title.
            if (creative != null && creative.Length > 0)
            {
                adjustCreativeMap(creative);
            }

            result.Rquota = rh.rquota;
            result.Code = (AGSTATUS)rh.status;
            SECreative[] secreative = getSECreative(creative);
            result.Message = failureStr;
            result.Obj = secreative;
            return result;
        }

        public OperResult UpdateCreative(SECreative creative)
        {
            SECreative[] creatives = new SECreative[1];
            creatives[0] = creative;
            return UpdateCreative(creatives);
        }

        /// <summary>
        /// Same flow as AddCreative but through updateAd, and the cache is not touched, so a
        /// changed title keeps its old key and the new title is not added.
        /// </summary>
        public OperResult UpdateCreative(SECreative[] creatives)
        {
            OperResult result = new OperResult();
            AdServiceClient adclient = new AdServiceClient();
            AdType[] creative = getAdType(creatives);

            ResHeader rh = adclient.updateAd(header, ref creative);

            String failureStr = "";

            if (rh.failures != null && rh.failures.Length > 0)
            {
                foreach (NMSAPIV2.AdService.Failure f in rh.failures)
                {
                    if (!String.IsNullOrEmpty(failureStr)) failureStr += "|";
                    failureStr += f.message + "(" + f.content + ")";

                    OperFailure of = new OperFailure();
                    of.FailureCode = f.code;
                    of.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    int pos = apiInfoService.GetFailurePosition(f.position);
                    if (pos > -1)
                    {
                        of.FailureObj = creatives[pos];
                    }
                    result.FailureCollection.Add(of);
                }
            }

            String logmsg = "[Baidu.UpdateCreative] - result={ --- }, status=" + rh.status
                + ", desc=" + rh.desc + ", quota=" + rh.quota + ", rquota=" + rh.rquota
                + ", failures=" + failureStr;
            if (0 == rh.status)
            {
                log.Debug(logmsg);
            }
            else
            {
                log.Error(logmsg);
            }

            SECreative[] secreative = getSECreative(creative);
            result.Rquota = rh.rquota;
            result.Code = (AGSTATUS)rh.status;
            result.Message = failureStr;
            result.Obj = secreative;
            return result;
        }




        /// <summary>
        /// Deletes by the CreativeId of each input, so creatives must be non-null. Obj returns the
        /// requested ids whatever the outcome, and Svalue returns the service's text output. The
        /// cache is not updated, so deleted creatives can still be found by title.
        /// </summary>
        public OperResult DeleteCreative(SECreative[] creatives)
        {
            OperResult result = new OperResult();

            long[] ids = new long[creatives.Length];
            for (int i = 0; i < creatives.Length; i++)
            {
                ids[i] = creatives[i].CreativeId;
            }

            AdServiceClient adclient = new AdServiceClient();

            string outTxt = null;
            ResHeader rh = adclient.deleteAd(header, ids, ref outTxt);

            String failureStr = "";

            if (rh.failures != null && rh.failures.Length > 0)
            {
                foreach (NMSAPIV2.AdService.Failure f in rh.failures)
                {
                    if (!String.IsNullOrEmpty(failureStr)) failureStr += "|";
                    failureStr += f.message + "(" + f.content + ")";

                    OperFailure of = new OperFailure();
                    of.FailureCode = f.code;
                    of.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    int pos = apiInfoService.GetFailurePosition(f.position);
                    if (pos > -1)
                    {
                        of.FailureObj = creatives[pos];
                    }
                    result.FailureCollection.Add(of);
                }
            }

            String logmsg = "[Baidunms.DeleteCreative] - result={" + outTxt +
                "}, status=" + rh.status
                + ", desc=" + rh.desc + ", quota=" + rh.quota + ", rquota=" + rh.rquota
                + ", failures=" + failureStr;
            if (0 == rh.status)
            {
                log.Debug(logmsg);
            }
            else
            {
                log.Error(logmsg);
            }

            result.Code = (AGSTATUS)rh.status;
            result.Rquota = rh.rquota;
            result.Svalue = outTxt;
            result.Message = failureStr;
            result.Obj = ids;
            return result;
        }

        /// <summary>
        /// Copies creatives into ad groups. Failure positions are not resolved, so no FailureObj is
        /// set, and Obj stays unset.
        /// </summary>
        public OperResult CopyCreative(long[] unitID, long[] creativeID)
        {
            OperResult result = new OperResult();
            AdServiceClient adclient = new AdServiceClient();
            string outTxt = null;
            ResHeader rh = adclient.copyAd(header, unitID, creativeID, ref outTxt);
            String failureStr = "";

            if (rh.failures != null && rh.failures.Length > 0)
            {
                foreach (NMSAPIV2.AdService.Failure f in rh.failures)
                {
                    if (!String.IsNullOrEmpty(failureStr)) failureStr += "|";
                    failureStr += f.message + "(" + f.content + ")";

                    OperFailure of = new OperFailure();
                    of.FailureCode = f.code;
                    of.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    result.FailureCollection.Add(of);
                }
            }

            String logmsg = "[Baidunms.CopyCreative] - result={}, status=" + rh.status
                + ", desc=" + rh.desc + ", quota=" + rh.quota + ", rquota=" + rh.rquota
                + ", failures=" + failureStr;
            if (0 == rh.status)
            {
                log.Debug(logmsg);
            }
            else
            {
                log.Error(logmsg);
            }

            result.Rquota = rh.rquota;
            result.Code = (AGSTATUS)rh.status;
            result.Svalue = outTxt;
            return result;
        }



        /// <summary>
        /// Same reporting as CopyCreative, using replaceAd.
        /// </summary>
        public OperResult ReplaceCreative(long[] creativeIDs, long creativeID)
        {
            OperResult result = new OperResult();
            AdServiceClient adclient = new AdServiceClient();
            string outTxt = null;
            ResHeader rh = adclient.replaceAd(header, creativeIDs, creativeID, ref outTxt);
            String failureStr = "";

            if (rh.failures != null && rh.failures.Length > 0)
            {
                foreach (NMSAPIV2.AdService.Failure f in rh.failures)
                {
                    if (!String.IsNullOrEmpty(failureStr)) failureStr += "|";
                    failureStr += f.message + "(" + f.content + ")";

                    OperFailure of = new OperFailure();
                    of.FailureCode = f.code;
                    of.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    result.FailureCollection.Add(of);
                }
            }

            String logmsg = "[Baidunms.ReplaceCreative] - result={}, status=" + rh.status
                + ", desc=" + rh.desc + ", quota=" + rh.quota + ", rquota=" + rh.rquota
                + ", failures=" + failureStr;
            if (0 == rh.status)
            {
                log.Debug(logmsg);
            }
            else
            {
                log.Error(logmsg);
            }

            result.Rquota = rh.rquota;
            result.Code = (AGSTATUS)rh.status;
            result.Svalue = outTxt;
            return result;
        }

        /// <summary>
        /// Sets a status for each ad id from the SEStatus pairs; a null input is passed on as null.
        /// </summary>
        public OperResult setCreativeStatus(SEStatus[] seStatusType)
        {
            OperResult result = new OperResult();
            AdServiceClient adclient = new AdServiceClient();
            StatusType[] statusType = getStatusType(seStatusType);

            string outTxt = null;
            ResHeader rh = adclient.setAdStatus(header, statusType, ref outTxt);

            string failureStr = "";

            if (rh.failures != null && rh.failures.Length > 0)
            {
                foreach (NMSAPIV2.AdService.Failure f in rh.failures)
                {
                    if (!String.IsNullOrEmpty(failureStr)) failureStr += "|";
                    failureStr += f.message + "(" + f.content + ")";

                    OperFailure of = new OperFailure();
                    of.FailureCode = f.code;
                    of.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    result.FailureCollection.Add(of);
                }
            }

            String logmsg = "[Baidunms.setCreativeStatus] - result={}, status=" + rh.status
                + ", desc=" + rh.desc + ", quota=" + rh.quota + ", rquota=" + rh.rquota
                + ", failures=" + failureStr + "";

            if (0 == rh.status)
            {
                log.Debug(logmsg);
            }
            else
            {
                log.Error(logmsg);
            }

            result.Rquota = rh.rquota;
            result.Code = (AGSTATUS)rh.status;
            result.Svalue = outTxt;
            return result;
        }

        /// <summary>
        /// Reads the cache only, with the same key normalisation, so title case and surrounding
        /// spaces do not matter; 0 means not cached.
        /// </summary>
        public long GetCreativeIdByTitle(long unitId, string title)
        {
            long result = 0;
            string key = buildKey(unitId, title);
            if (_creativeMap.ContainsKey(key))
            {
                _creativeMap.TryGetValue(key, out result);
                return result;
            }
            return 0;
        }

        #endregion

        /// <summary>
        /// Adds entries only for positive ids and only for keys not yet present, so the first id
        /// seen for a group and title wins.
        /// </summary>
        private void adjustCreativeMap(AdType[] creatives)
        {
            foreach (AdType c in creatives)
            {
                if (c.adId > 0)
                {
                    if (!_creativeMap.ContainsKey(buildKey(c.groupId,c.title)))
                    {
                        _creativeMap.Add(buildKey(c.groupId, c.title), c.adId);
                    }
                }
            }
        }

        private void adjustCreativeMap(SECreative[] creatives)
        {
            foreach (SECreative c in creatives)
            {
                if (c.CreativeId > 0)
                {
                    if (!_creativeMap.ContainsKey(buildKey(c.AdgroupId, c.Title)))
                    {
                        _creativeMap.Add(buildKey(c.AdgroupId, c.Title), c.CreativeId);
                    }
                }
            }
        }

        /// <summary>
        /// Zero and negative unit ids are not recorded.
        /// </summary>
        private void adjustUnitMap(long unitId)
        {
            if (!_unitMap.ContainsKey(unitId) && unitId >0)
            {
                _unitMap.Add(unitId, unitId);
            }
        }

        /// <summary>
        /// Joins the group id with the lowercased, trimmed title; for example, 12 and " Spring Sale
        /// " give "12_spring sale". Requires a non-null title.
        /// </summary>
        private string buildKey(long unitid, string creative)
        {
            return unitid + "_" + creative.ToLower().Trim();
        }

        /// <summary>
        /// Null input gives null. Each value field that has a Specified flag gets that flag set to
        /// true, so ids, type and size are always sent, zeros included.
        /// </summary>
        private AdType[] getAdType(SECreative[] creatives)
        {
            if (creatives == null) return null;

            AdType[] adTypes = new AdType[creatives.Length];
            for (int i = 0; i < creatives.Length; i++)
            {
                adTypes[i] = new AdType();
                adTypes[i].adId = creatives[i].CreativeId;
                adTypes[i].adIdSpecified = true;
                adTypes[i].description1 = creatives[i].Description1;
                adTypes[i].description2 = creatives[i].Description2;
                adTypes[i].destinationUrl = creatives[i].DestinationUrl;
                adTypes[i].displayUrl = creatives[i].DisplayUrl;
                adTypes[i].groupId = creatives[i].AdgroupId;
                adTypes[i].groupIdSpecified = true;
                adTypes[i].imageData = creatives[i].ImageData;
                adTypes[i].imageUrl = creatives[i].ImageUrl;
                adTypes[i].localId = creatives[i].LocalId;
                adTypes[i].status = creatives[i].Status;
                adTypes[i].title = creatives[i].Title;
                adTypes[i].type = creatives[i].Type;
                adTypes[i].typeSpecified = true;
                adTypes[i].height = creatives[i].Height;
                adTypes[i].heightSpecified = true;
                adTypes[i].width = creatives[i].Width;
                adTypes[i].widthSpecified = true;
                           
            }
            return adTypes;
        }

        /// <summary>
        /// Null in gives null out; elements map one to one, in order.
        /// </summary>
        private SECreative[] getSECreative(AdType[] adType)
        {
            if (adType == null) return null;

            SECreative[] secreatives = new SECreative[adType.Length];
            for (int i = 0; i < adType.Length; i++)
            {
                secreatives[i] = new SECreative();
                secreatives[i].CreativeId = adType[i].adId;
                secreatives[i].Description1 = adType[i].description1;
                secreatives[i].Description2 = adType[i].description2;
                secreatives[i].DestinationUrl = adType[i].destinationUrl;
                secreatives[i].DisplayUrl = adType[i].displayUrl;
                secreatives[i].AdgroupId = adType[i].groupId;
                secreatives[i].ImageData = adType[i].imageData;
                secreatives[i].ImageUrl = adType[i].imageUrl;
                secreatives[i].LocalId = adType[i].localId;
                secreatives[i].Status = adType[i].status;
                secreatives[i].Title = adType[i].title;
                secreatives[i].Type = adType[i].type;
                secreatives[i].Height = adType[i].height;
                secreatives[i].Width = adType[i].width;
            }
            return secreatives;
        }

        /// <summary>
        /// Null in gives null out; each Id becomes the adId of the element at the same index.
        /// </summary>
        private StatusType[] getStatusType(SEStatus[] seStatusType)
        {
            if (seStatusType == null) return null;

            StatusType[] statusType = new StatusType[seStatusType.Length];
            for(int i=0;i<seStatusType.Length;i++)
            {
                statusType[i]=new StatusType();
                statusType[i].adId = seStatusType[i].Id;
                statusType[i].status = seStatusType[i].Status;
            }
            return statusType;
        }
    }
}
