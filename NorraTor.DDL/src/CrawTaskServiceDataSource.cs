/*
 * Submits keyword ranking requests to a remote CrawTaskService and turns its XML replies into
 * ParserResult objects. Caller requests are converted field by field into the service's own
 * request type and submitted, one at a time for a job id or as a batch for a list of ids. Those
 * ids are later passed to GetCrawlResultByIds, which fetches the replies and runs each through
 * ParseXml. Every call builds a new service proxy, so the class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using NorraTor.Entity.Parser;
using NorraTor.Function;
using NorraTor.Entity;

namespace NorraTor.DDL
{
    class CrawTaskServiceDataSource
    {
        /// <summary>
        /// 获取排名和接受查询请求
        /// </summary>
        /// <param name="keywordRequest"></param>
        /// <returns></returns>
        public string GetCrawlResult(KeywordRequest keywordRequest)
        {
            // Stays empty when the converter returns null for a null keywordRequest, so a null
            // input yields an empty string and the service is not called.
            string jobId = string.Empty;
            CrawTaskService.CrawTaskService service = new CrawTaskService.CrawTaskService();
            CrawTaskService.KeywordRequest request = tranToCrawTaskServiceKeywordRequest(keywordRequest);
            if (request != null)
            {
                // The second argument, 1, is passed to the service unchanged.
                jobId = service.GetCrawlResult(request, 1);
            }

            return jobId;
        }

        /// <summary>
        /// 获取排名和接受查询请求
        /// </summary>
        /// <param name="keywordRequestList"></param>
        /// <returns></returns>
        public List<string> GetCrawlResultId(List<KeywordRequest> keywordRequestList)
        {
            try
            {
                CrawTaskService.CrawTaskService service = new CrawTaskService.CrawTaskService();
                // A null or empty list skips the service call and falls through to return null.
                if (keywordRequestList != null && keywordRequestList.Count > 0)
                {
                    CrawTaskService.KeywordRequest[] ckRequestList = new CrawTaskService.KeywordRequest[keywordRequestList.Count];
                    for (int i = 0; i < keywordRequestList.Count; i++)
                    {
                        // A null entry in the input list becomes a null element of the array sent
                        // to the service.
                        CrawTaskService.KeywordRequest request = tranToCrawTaskServiceKeywordRequest(keywordRequestList[i]);
                        ckRequestList[i] = request;
                    }

                    string[] result = service.GetCrawlResultId(ckRequestList, 1);
                    // A null or empty reply is logged and, like an exception, ends in a null
                    // return, so callers cannot tell these cases apart.
                    if (result != null && result.Length > 0)
                    {
                        return result.ToList<string>();
                    }
                    else
                    {
                        CLLog.Debug("没有返回任何结果");
                    }
                }
            }
            catch (Exception exp)
            {
                CLLog.Error("GetCrawlResultId()失败……：", exp);
            }
            return null;
        }

        /// <summary>
        /// 根据Id列表获取结果
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public Dictionary<string, ParserResult> GetCrawlResultByIds(ref List<string> result)
        {
            // Created before the try block, so an exception partway through still returns the
            // entries added up to that point.
            Dictionary<string, ParserResult> resultDic = new Dictionary<string, ParserResult>();
            try
            {
                // A null id list returns null rather than an empty dictionary.
                if (result == null) return null;
                CrawTaskService.CrawTaskService service = new CrawTaskService.CrawTaskService();
                
                CrawTaskService.KeywordResult[] ckResultList = service.GetCrawlResultByIds(result.ToArray());
                if (ckResultList != null && ckResultList.Length > 0)
                {
                    foreach (CrawTaskService.KeywordResult ckResult in ckResultList)
                    {
                        // Each returned result is matched against every requested id, so ids the
                        // service did not return are absent from the dictionary. For a duplicated
                        // id, only the first match is stored; ContainsKey blocks the others,
                        // although the XML is parsed again for each one.
                        for (int i = 0; i < result.Count; i++)
                        {
                            if (ckResult.Id == result[i])
                            {
                                // A parse failure throws out of both loops into the catch block,
                                // so the dictionary keeps only the results handled before it.
                                ParserResult resultEntity = ParseXml(ckResult.Result);
                                if (!resultDic.ContainsKey(result[i]))
                                {
                                    resultDic.Add(result[i], resultEntity);
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception exp)
            {
                CLLog.Error("GetCrawlResultByIds()失败……：", exp);
            }

            return resultDic;
        }

        /// <summary>
        /// Copies Agent, KwName, PageNo and SeType, and returns null for a null input.
        /// </summary>
        private CrawTaskService.KeywordRequest tranToCrawTaskServiceKeywordRequest(KeywordRequest keywordRequest)
        {
            CrawTaskService.KeywordRequest request = null;
            if (keywordRequest != null)
            {
                request = new CrawTaskService.KeywordRequest();
                request.Agent = keywordRequest.Agent;
                request.KwName = keywordRequest.KwName;
                request.PageNo = keywordRequest.PageNo;
                request.SeType = keywordRequest.SeType;
            }
            return request;
        }

        /// <summary>
        /// Has no exception handling, so malformed XML, a missing attribute or a non-numeric value
        /// throws to the caller.
        /// </summary>
        public ParserResult ParseXml(string xmlStr)
        {
            ParserResult result = new ParserResult();

            XmlDocument doc = new XmlDocument();
            // With the resolver cleared, loading fetches no external DTDs or entities.
            doc.XmlResolver = null;
            doc.LoadXml(xmlStr);
            List<SEPosition> positionLst = new List<SEPosition>();

            // Reads only the children of the document's first node, which is expected to be the
            // root element.
            foreach (XmlNode node1 in doc.ChildNodes[0].ChildNodes)
            {
                if (node1.Name == "Status")
                {
                    // The description is the inner text of the first child of the Status element.
                    string desc = node1.ChildNodes[0].InnerText; //task status description

                    result.Description = desc;
                }

                if (node1.Name == "RankInfoSet")
                {
                    string kwName = node1.Attributes["kwName"].Value;
                    // int.Parse throws if an attribute is missing or not numeric, which ends the
                    // whole parse.
                    int seId = int.Parse(node1.Attributes["seId"].Value);

                    int totalResult = int.Parse(node1.Attributes["totalResults"].Value);
                    int totalPages = int.Parse(node1.Attributes["totalPages"].Value);

                    DateTime createTime = DateTime.Parse(node1.Attributes["createTime"].Value);

                    int agentId = int.Parse(node1.Attributes["agentId"].Value);
                    int pageNo = int.Parse(node1.Attributes["pageNo"].Value);

                    foreach (XmlNode node2 in node1.ChildNodes)
                    {
                        // Created for every child node, but only RankInfo children are added to
                        // the list.
                        SEPosition p = new SEPosition();
                        if (node2.Name == "RankInfo")
                        {
                            // Each of these attributes must be present, or reading Value on the
                            // missing attribute throws.
                            string webName = node2.Attributes["webName"].Value;
                            string url = node2.Attributes["url"].Value;
                            string seoPosStr = node2.Attributes["seoPos"].Value;
                            string semTypeStr = node2.Attributes["semType"].Value;
                            string semPosStr = node2.Attributes["semPos"].Value;
                            string semNumStr = node2.Attributes["semNum"].Value;
                            string positionStr = node2.Attributes["position"].Value;
                            string isLeftStr = node2.Attributes["isLeft"].Value;
                            p.website = webName;
                            p.url = url;
                           
                            int tmp = -1;
                            // A field is assigned only when its parse succeeds, so a non-numeric
                            // value leaves that field at its default.
                            if (int.TryParse(seoPosStr, out tmp))
                            {
                                p.seopos = tmp;
                            }
                            if (int.TryParse(semPosStr, out tmp))
                            {
                                p.semPos = tmp;
                            }
                            if (int.TryParse(isLeftStr, out tmp))
                            {
                                // Only the value 1 gives true. For example, "0" or "2" give false,
                                // and "x" leaves isLeft unset.
                                p.isLeft = tmp == 1;
                            }
                            if (int.TryParse(positionStr, out tmp))
                            {
                                p.position = tmp;
                            }
                            positionLst.Add(p);
                        }
                    }
                }
            }
            // When no RankInfo was found, allPositions is not assigned and keeps whatever
            // ParserResult initialises it to.
            if (positionLst != null && positionLst.Count > 0)
            {
                result.allPositions = positionLst.ToArray();
            }

            return result;
        }
    }
}
