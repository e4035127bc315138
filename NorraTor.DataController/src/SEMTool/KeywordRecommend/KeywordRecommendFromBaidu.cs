/*
 * Asks the account's RENTETIX client for keyword recommendations for a seed word and appends each
 * result to retData as a seven-element string row. The row holds the seed, the recommended word,
 * the PV for the row's match type, competition divided by 100, the group, the source label and
 * "-". The step argument is this seed's share of the progress bar. Two units are added after the
 * API call, the remaining step - 2 are spread over the results, and step - 5 are added when
 * account validation fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NorraTor.RENTETIX;
using SEAPICommons.common;
using NorraTor.Function;
using NorraTor.Common;
using NorraTor.DDL;

using NorraTor.Entity;
using NorraTor.Interface;
using NorraTor.Controls;
namespace NorraTor.DataController.SEMTool.KeywordRecommend
{
    class KeywordRecommendFromBaidu:IKeywordRecommend
    {
        private ProgressBar progressBar = null;
        /// <summary>
        /// Upper limit on results, sent to the API through the filter's MaxNum.
        /// </summary>
        public int _baiduMaxNum = 500;

        private RENTETIX.RENTETIX renteTix;
        public ProgressBar AGProgressBar
        {
            get
            {
                return progressBar;
            }
            set
            {
                progressBar = value;
            }
        }

        /// <summary>
        /// Returns an empty string when results were added, otherwise a message for the caller to
        /// show; the row must contain AccName, MatchType and SeedWords.
        /// </summary>
        public string GetKeywordRecommend(string seedword, float step, DataRow row,List<string[]> retData)
        {
            string msg = string.Empty;
            // MatchType is parsed with int.Parse here, outside the try block, so a non-numeric
            // value throws to the caller.
            SESeedFilter filter = GetSESeedFilter(row);
            
            if (RENTETIXCache.AccountValidate(row["AccName"].ToString(), ref msg))
            {
                renteTix = RENTETIXCache.GetAPIPro(row["AccName"].ToString());
                if (renteTix != null)
                {
                    try
                    {
                        SEKRResult[] rets = renteTix.clService.GetKRByseedWord(seedword, filter);
                        AddProgressBarValue(2);
                        if (rets != null && rets.Length > 0)
                        {
                            // size is results per progress unit and progress is units per result
                            // when there are fewer results than units. With step 12 and 40
                            // results, size = 4, giving 10 units. With 4 results, size = 0 and
                            // progress = (int)(10 / 4) = 2 per result.
                            int size = (int)(rets.Length / (step - 2));
                            int progress = (int)((step - 2) / rets.Length);
                            for (int i = 0; i < rets.Length; i++)
                            {
                                
                                string[] strArray = new string[7];
                                #region 处理匹配类型对应的PV值
                                // Match types 1, 2 and 3 pick exact, phrase and broad PV; any
                                // other value leaves the PV cell null.
                                if (row["MatchType"].ToString() == "1")
                                {
                                    strArray[2] = rets[i].ExactPV.ToString();
                                }
                                else if (row["MatchType"].ToString() == "2")
                                {
                                    strArray[2] = rets[i].PhrasePV.ToString();
                                }
                                else if (row["MatchType"].ToString() == "3")
                                {
                                    strArray[2] = rets[i].BroadPV.ToString();
                                }
                                #endregion
                                strArray[0] = row["SeedWords"].ToString().Trim();
                                strArray[1] = rets[i].Word.Trim();
                                // Competition is divided by 100, so 85 becomes 0.85.
                                strArray[3] = (rets[i].Competition / 100.0f).ToString(); ;
                                strArray[4] = rets[i].Group;
                                strArray[5] = "百度";
                                strArray[6] = "-";
                                retData.Add(strArray);
                                if ((size > 0) && ((i + 1) % size == 0))
                                {
                                    AddProgressBarValue(1);
                                }
                                else if (size == 0)
                                {
                                    AddProgressBarValue(progress);
                                }
                            }
                        }
                        else
                        {
                            msg = string.Format("没有获取到种子词“{0}”的百度关键词推荐结果！\r\n", seedword);
                        }
                    }
                    catch (Exception ex)
                    {
                        CLLog.Error("执行获取百度关键词推荐结果功能时发生错误！", ex);
                        // The reason shown is always a network timeout; the actual exception is
                        // only in the log.
                        msg = string.Format("获取“{0}”的百度推荐结果时发生错误！原因：\r\n{1}\r\n", seedword, "网络连接超时！");
                    }
                }
            }
            else
            {
                // The bar is still advanced when validation fails; msg keeps whatever
                // AccountValidate set.
                AddProgressBarValue((int)step - 5);
            }
            return msg;
        }
        private void AddProgressBarValue(int added)
        {
            if (progressBar != null)
            {
                progressBar.AddProgressBarValue(added);
            }
        }
        private SESeedFilter GetSESeedFilter(DataRow row)
        {
            SESeedFilter filter = new SESeedFilter();
            filter.MatchType = int.Parse(row["MatchType"].ToString());
            filter.MaxNum = _baiduMaxNum;
            return filter;
        }
    }
}
