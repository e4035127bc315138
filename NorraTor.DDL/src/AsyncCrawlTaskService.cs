/*
 * Bridges local keyword crawl requests to the asynchronous crawl web service and turns its XML
 * replies into result objects. In the batch path, getNewAsynchCrawlResultIdList converts each
 * LocalKeywordRequest through transToNewCrawlTaskServiceKeywordRequest and submits the batch for
 * IDs. getAsnychPageRecordDicByIdList then fetches the results for those IDs and parses each one
 * with parseXmlToPageRecord. In the single-request path, an entity KeywordRequest is converted by
 * tranToCrawTaskServiceKeywordRequestV2, GetCrawlResult returns the raw result string, and
 * ParseXml can turn that string into a ParserResult. Each call creates its own service client, so
 * no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorraTor.DDL.AsynchCrawlTaskService;
using GarraVia.Entity;
using System.Xml;
using Function = NorraTor.Function;
namespace NorraTor.DDL
{
    public class AsyncCrawlTaskService
    {
        /// <summary>
        /// 批量获得异步抓取请求返回的批次ID
        /// </summary>
        public List<string> getNewAsynchCrawlResultIdList(List<LocalKeywordRequest> keywordRequestList,MonitorType monitorType)
        {
            // The counter starts at 2 and serves as the pass number in the log text. The loop runs
            // passes 2 to 5, and each pass may call the service twice, so up to eight calls are
            // made before the loop ends.
            int requestTime = 2;
            List<string> idList = null;
            string[] idStringList = null;
            AsynchCrawlTaskService.CrawTaskService service = new AsynchCrawlTaskService.CrawTaskService();
            // Each converted request goes at the same index as its source entry, so the array
            // keeps the order of keywordRequestList.
            var requestList = new KeywordRequest[keywordRequestList.Count]; 
            try
            {
                for (int i = 0; i < keywordRequestList.Count;i++ )
                {
                    KeywordRequest request = transToNewCrawlTaskServiceKeywordRequest(keywordRequestList[i], monitorType);
                    requestList[i] = request;
                }
                for (; requestTime <= 5; requestTime++)
                {
                    // A non-null reply ends the loop at once. A null reply is logged and the
                    // request is sent once more within the same pass.
                    idStringList = service.GetCrawlResultId(requestList, 1);
                    if (idStringList != null)
                    {
                        break;
                    }
                    else
                    {
                        Function.CLLog.Info("请求的关键词数与返回的ID数不一致。 再发出第"+requestTime+"次请求！");
                        idStringList = service.GetCrawlResultId(requestList, 1);
                        if (idStringList != null)
                            break;
                    }
                }
                // If every call returned null, idList stays null and the caller receives null
                // rather than an empty list.
                if (idStringList!=null)
                    idList = idStringList.ToList();
            }
            catch (Exception ex)
            {
                // Failures from conversion or from the service are logged and then passed on to
                // the caller.
                Function.CLLog.Error(ex.Message,ex);
                throw ex;
            }
            return idList;
        }

        /// <summary>
        /// 转换为新服务的委托类
        /// </summary>
        public KeywordRequest transToNewCrawlTaskServiceKeywordRequest(LocalKeywordRequest keywordRequest, MonitorType monitorType)
        {
            // Keyword and page number are copied as they are. The search engine and agent enums
            // are mapped branch by branch, and a value with no matching branch leaves that field
            // at the KeywordRequest default.
            KeywordRequest request = new KeywordRequest();
            request.KwName = keywordRequest.Keyword;
            request.PageNo = keywordRequest.PageNo;
            if (keywordRequest.SeType == GarraVia.Entity.SearchEngine.Baidu)
                request.SeType = SE_TYPE.BAIDU;
            else if (keywordRequest.SeType == GarraVia.Entity.SearchEngine.Google)
                request.SeType = SE_TYPE.GOOGLE;
            else if (keywordRequest.SeType == GarraVia.Entity.SearchEngine.SoGou)
                request.SeType = SE_TYPE.SOGOU;
            if (keywordRequest.Agent == GarraVia.Entity.Agent.BeiJing)
                request.Agent = AsynchCrawlTaskService.Agent.BEIJING;
            else if (keywordRequest.Agent == GarraVia.Entity.Agent.GuangZhou)
                request.Agent = AsynchCrawlTaskService.Agent.GUANGZHOU;
            else if (keywordRequest.Agent == GarraVia.Entity.Agent.ShangHai)
                request.Agent = AsynchCrawlTaskService.Agent.SHANGHAI;
            else if (keywordRequest.Agent == GarraVia.Entity.Agent.Other)
                request.Agent = AsynchCrawlTaskService.Agent.OTHER;
            // IsSaveLocal is 1 for SEM monitoring, or for any monitor type when the current user's
            // SEM settings report IsExistLocal; otherwise it is 0. The user singleton is read on
            // every conversion.
            if (monitorType == MonitorType.SEM||Common.UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.IsExistLocal)
                request.IsSaveLocal = 1;
            else
                request.IsSaveLocal = 0;
            return request;
        }
        /// <summary>
        /// 通过异步抓取请求的返回Id批量读取抓取的结果
        /// </summary>
        public Dictionary<string, PageRecord> getAsnychPageRecordDicByIdList(List<string> idList)
        {
            Dictionary<string, PageRecord> pageRecordDic = new Dictionary<string, PageRecord>();
            KeywordResult[] resultSet = null;
            AsynchCrawlTaskService.CrawTaskService service = new AsynchCrawlTaskService.CrawTaskService();
            try
            {
                // All results are fetched in one call. A null idList fails at ToArray and is
                // logged and rethrown like a service failure.
                resultSet = service.GetCrawlResultByIds(idList.ToArray());
                // A null or empty reply leaves the dictionary empty.
                if (resultSet != null && resultSet.Length > 0)
                {
                    for (int i = 0; i < resultSet.Length; i++)
                    {
                        KeywordResult result = resultSet[i];
                        string id = result.Id;
                        // Each Result string is parsed as XML, so a malformed string throws and
                        // aborts the whole batch.
                        PageRecord pageRecord = parseXmlToPageRecord(result.Result);
                        // If the service returns the same ID twice, the first parsed record is
                        // kept and later ones are dropped.
                        if (!pageRecordDic.ContainsKey(id))
                            pageRecordDic.Add(id, pageRecord);
                    }
                }
            }
            catch (Exception ex)
            {
                Function.CLLog.Error(ex.Message, ex);
                throw ex;
            }
            return pageRecordDic;
        }

        /// <summary>
        /// 获取异步抓取的结果进行解析
        /// </summary>
        public PageRecord parseXmlToPageRecord(string xmlStr)
        {
            PageRecord record = new PageRecord();
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, loading cannot fetch external entities or DTDs.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xmlStr);
            List<RecordItem> results = new List<RecordItem>();
            // Only the children of the document's first node are examined. Status, KeyWord and
            // RankInfoSet are recognised, and any other name is ignored.
            foreach (XmlNode node in xmlDoc.ChildNodes[0].ChildNodes)
            {
                string keyword = string.Empty;
                if (node.Name == "Status")
                {
                    // Status gives the text of its first child as the record description.
                    string description = node.ChildNodes[0].InnerText;
                    record.Description = description;
                }
                if (node.Name == "KeyWord")
                {
                    keyword = node.InnerText;
                    record.Keyword = keyword ;
                }
                if (node.Name == "RankInfoSet")
                {
                    // Each attribute read here must be present and well formed. A missing
                    // attribute causes a null reference, and non-numeric or non-date text makes
                    // the parse throw, which fails the whole record.
                    int seId = int.Parse(node.Attributes["seId"].Value);
                    int totalResults = int.Parse(node.Attributes["totalResults"].Value);
                    int totalPages = int.Parse(node.Attributes["totalPages"].Value);
                    DateTime createTime = DateTime.Parse(node.Attributes["createTime"].Value);
                    int agentId = int.Parse(node.Attributes["agentId"].Value);
                    int pageNo = int.Parse(node.Attributes["pageNo"].Value);
                    // The snapshot URL belongs to the whole set and is copied onto every
                    // RecordItem built below.
                    string snapShotUrl = node.Attributes["snapshotUrl"].Value;
                    record.PageNo = pageNo;
                    // seId 1, 2 and 3 map to Baidu, Google and SoGou; any other value leaves Se
                    // unchanged.
                    if (seId == 1)
                        record.Se = GarraVia.Entity.SearchEngine.Baidu;
                    else if (seId == 2)
                        record.Se = GarraVia.Entity.SearchEngine.Google;
                    else if (seId == 3)
                        record.Se = GarraVia.Entity.SearchEngine.SoGou;
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        if (childNode.Name == "RankInfo")
                        {
                            RecordItem item = new RecordItem();
                            string category = string.Empty;
                            string website = string.Empty;
                            string title = string.Empty;
                            string url = string.Empty;
                            string idea = string.Empty;
                            string seoPosition = string.Empty;
                            string position = string.Empty;
                            string semPosition=string.Empty;
                            string semNum = string.Empty;
                            string isLeft = string.Empty;
                            string redWords = string.Empty;
                            // The item's fields are rewritten after every child element from the
                            // values gathered so far. After the last child the item therefore
                            // holds every recognised value, and an element absent from the
                            // RankInfo keeps its empty default.
                            foreach (XmlNode secondNode in childNode.ChildNodes)
                            {
                                if (secondNode.Name == "WebName")
                                    website = secondNode.InnerText;
                                if (secondNode.Name == "Url")
                                    url = secondNode.InnerText;
                                if (secondNode.Name == "SeoPos")
                                    seoPosition = secondNode.InnerText;
                                if (secondNode.Name == "SemPos")
                                    semPosition = secondNode.InnerText;
                                if (secondNode.Name == "SemNum")
                                    semNum = secondNode.InnerText;
                                if (secondNode.Name == "Position")
                                    position = secondNode.InnerText;
                                if (secondNode.Name == "IsLeft")
                                    isLeft = secondNode.InnerText;
                                if (secondNode.Name == "RedWords")
                                    redWords = secondNode.InnerText;
                                if (secondNode.Name == "Title")
                                    title = secondNode.InnerText;
                                if (secondNode.Name == "Idea")
                                    idea = secondNode.InnerText;
                                if (secondNode.Name == "SemPos")
                                    semPosition = secondNode.InnerText;
                                // TryParse fails on empty or non-integer text, and the item's
                                // existing value is then kept, so a missing position is not
                                // overwritten with 0.
                                int r=-1;
                                if (int.TryParse(seoPosition, out r))
                                    item.Seopos = r;
                                r = -1;
                                if (int.TryParse(semPosition, out r))
                                    item.SemPos = r;
                                r = -1;
                                // IsLeft becomes true only for the integer 1; any other integer
                                // sets it to false.
                                if (int.TryParse(isLeft, out r))
                                    item.IsLeft = r==1?true:false;
                                r = -1;
                                if (int.TryParse(position,out r))
                                    item.Position = r;
                                r = -1;
                                if (int.TryParse(semNum, out r))
                                    item.SemNum = r;
                                item.Website = website;
                                item.Url = url;
                                item.Title = title;
                                item.Idea = idea;
                                item.SnapshotUrl = snapShotUrl;
                                // The red words are split on semicolons, and the last piece is
                                // dropped when there is more than one. This removes the empty tail
                                // after a trailing separator: "a;b;" gives ["a","b"]. A single
                                // word without a separator, or an empty string, stays as one
                                // entry.
                                item.RedWords = redWords.Split(';').ToList();
                                if (item.RedWords.Count > 1)
                                {
                                    item.RedWords.RemoveAt(item.RedWords.Count-1);
                                }
                            }
                            results.Add(item);
                        }
                    }
                }
            }
            // RecordItems is assigned only when at least one RankInfo was found. A reply without
            // rankings leaves it at its default.
            if (results != null && results.Count > 0)
            {
                record.RecordItems= results.ToArray();
            }
            return record;
        }
        internal string GetCrawlResult(NorraTor.Entity.KeywordRequest keywordRequest)
        {
            string CrawlResult = string.Empty;
            AsynchCrawlTaskService.CrawTaskService service = new AsynchCrawlTaskService.CrawTaskService();
            KeywordRequest request= tranToCrawTaskServiceKeywordRequestV2(keywordRequest);
            // A null input converts to null. In that case no service call is made and an empty
            // string is returned.
            if (request != null)
            {
                CrawlResult=service.GetCrawlResult(request,1);
            }
            return CrawlResult; 
        }

        private KeywordRequest tranToCrawTaskServiceKeywordRequestV2(NorraTor.Entity.KeywordRequest keywordRequest)
        {
            KeywordRequest request = null;
            // A null input returns null. IsSaveLocal is not set on this path.
            if (keywordRequest != null)
            {
                request = new KeywordRequest();
                // Any agent other than BeiJing, GuangZhou or ShangHai falls through to OTHER here.
                request.Agent = keywordRequest.Agent switch { GarraVia.Entity.Agent.BeiJing => AsynchCrawlTaskService.Agent.BEIJING, GarraVia.Entity.Agent.GuangZhou => AsynchCrawlTaskService.Agent.GUANGZHOU, GarraVia.Entity.Agent.ShangHai => AsynchCrawlTaskService.Agent.SHANGHAI, _ => AsynchCrawlTaskService.Agent.OTHER };
                request.KwName=keywordRequest.KwName;
                request.PageNo = keywordRequest.PageNo;
                // The search engine is cast by its numeric value, so the entity's SeType numbers
                // must line up with SE_TYPE.
                request.SeType=(SE_TYPE)keywordRequest.SeType;
            }
            return request;
        }
        
        /// <summary>
        /// Parses the same XML shape as parseXmlToPageRecord into a ParserResult. Only the Status
        /// description and the ranking entries are read; KeyWord, red words and the snapshot URL
        /// are not.
        /// </summary>
        public NorraTor.Entity.Parser.ParserResult ParseXml(string xmlStr)
        {
            NorraTor.Entity.Parser.ParserResult parserResult = new NorraTor.Entity.Parser.ParserResult();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xmlStr);
            List<NorraTor.Entity.Parser.SEPosition> results = new List<NorraTor.Entity.Parser.SEPosition>();
            foreach (XmlNode node in xmlDoc.ChildNodes[0].ChildNodes)
            {
                if (node.Name == "Status")
                {
                    string description = node.ChildNodes[0].InnerText;
                    
                    parserResult.Description = description;
                }
                if (node.Name == "RankInfoSet")
                {
                    // These attributes must be present and well formed, or parsing throws and no
                    // result is returned.
                    int seId = int.Parse(node.Attributes["seId"].Value);
                    int totalResults = int.Parse(node.Attributes["totalResults"].Value);
                    int totalPages = int.Parse(node.Attributes["totalPages"].Value);
                    DateTime createTime = DateTime.Parse(node.Attributes["createTime"].Value);
                    int agentId = int.Parse(node.Attributes["agentId"].Value);
                    int pageNo = int.Parse(node.Attributes["pageNo"].Value);

                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        // A new SEPosition is created for every child node, but only RankInfo
                        // children are added to the results.
                        NorraTor.Entity.Parser.SEPosition seoItem =  new NorraTor.Entity.Parser.SEPosition();
                        if (childNode.Name == "RankInfo")
                        {
                            string category = string.Empty;
                            string website = string.Empty;
                            string title = string.Empty;
                            string url = string.Empty;
                            string idea = string.Empty;
                            string seoPosition = string.Empty;
                            string position = string.Empty;
                            string semPosition = string.Empty;
                            string semNum = string.Empty;
                            string isLeft = string.Empty;
                            string redWords = string.Empty;
                            foreach (XmlNode secondNode in childNode.ChildNodes)
                            {
                                if (secondNode.Name == "WebName")
                                    website = secondNode.InnerText;
                                if (secondNode.Name == "Url")
                                    url = secondNode.InnerText;
                                if (secondNode.Name == "SeoPos")
                                    seoPosition = secondNode.InnerText;
                                if (secondNode.Name == "SemPos")
                                    semPosition = secondNode.InnerText;
                                if (secondNode.Name == "SemNum")
                                    semNum = secondNode.InnerText;
                                if (secondNode.Name == "Position")
                                    position = secondNode.InnerText;
                                if (secondNode.Name == "IsLeft")
                                    isLeft = secondNode.InnerText;
                                if (secondNode.Name == "RedWords")
                                    redWords = secondNode.InnerText;
                                if (secondNode.Name == "Title")
                                    title = secondNode.InnerText;
                                if (secondNode.Name == "Idea")
                                    idea = secondNode.InnerText;
                                if (secondNode.Name == "SemPos")
                                    semPosition = secondNode.InnerText;
                                // Integer fields are parsed after each child element. An earlier
                                // value is kept when the current text is empty or not an integer.
                                int r = -1;
                                if (int.TryParse(seoPosition, out r))
                                    seoItem.seopos = r;
                                r = -1;
                                if (int.TryParse(semPosition, out r))
                                    seoItem.semPos = r;
                                r = -1;
                                if (int.TryParse(isLeft, out r))
                                    seoItem.isLeft = r == 1 ? true : false;
                                r = -1;
                                if (int.TryParse(position, out r))
                                    seoItem.position = r;
                                r = -1;
                                if (int.TryParse(semNum, out r))
                                    seoItem.semNum = r;
                            }
                            // Text fields are assigned once, after all children of the RankInfo
                            // have been read.
                            seoItem.website = website;
                            seoItem.url = url;
                            seoItem.title = title;
                            seoItem.idea = idea;
                            results.Add(seoItem);
                        }
                    }
                }
            }
            // allPositions stays at its default when no RankInfo entry was found.
            if (results != null && results.Count > 0)
            {
                parserResult.allPositions = results.ToArray();
            }
            return parserResult;
        }
    }
}
