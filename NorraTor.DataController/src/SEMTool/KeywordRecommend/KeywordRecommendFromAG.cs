/*
 * Builds keyword suggestions for a seed word from keyword statistics returned by DataReader, and
 * reports progress on an optional bar. GetKeywordRecommend requests up to twice _seMaxNum keywords
 * and appends a seven-field row for each to the caller's list. The bar gains 2 at the start, and
 * the rest of step is spread over the results. It returns an empty string on success, or a message
 * when nothing was found or an exception occurred.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NorraTor.Entity;
using NorraTor.Interface;
using NorraTor.Function;
using NorraTor.Controls;
using NorraTor.DDL;

namespace NorraTor.DataController.SEMTool.KeywordRecommend
{
    class KeywordRecommendFromAG : IKeywordRecommend
    {
        private DataReader dataReader = new DataReader();
        private ProgressBar progressBar = null;//用于更新进度信息
        private int _seMaxNum = 500;//百度相关程度最大个数      

        #region IKeywordRecommend 成员
        /// <summary>
        /// May stay null, in which case AddProgressBarValue does nothing.
        /// </summary>
        public ProgressBar AGProgressBar
        {
            get { return progressBar; }
            set { progressBar = value; }
        }

        public string GetKeywordRecommend(string seedword, float step, DataRow row, List<string[]> retData)
        {
            string result = string.Empty;
            string[] siftWords = GetSegmentWords(seedword,ref result);
            try
            {
                List<BaiduSearchKeyword> lKeyword = dataReader.GetKeywordsByModeOrderLimit(siftWords, 1, _seMaxNum * 2, 2);
                AddProgressBarValue(2);
                // Spreads the remaining step minus 2 units over the results. With 300 keywords and
                // step 12, perVal is 30 and the bar gains 1 every 30 rows. With 4 keywords and
                // step 12, perVal is 0 and addVal is 2, added on each row.
                int perVal = (int)(lKeyword.Count / ((float)step - 2));
                int addVal = (int)(((float)step - 2) / lKeyword.Count);
                if (lKeyword != null && lKeyword.Count > 0)
                {
                    for (int i = 0; i < lKeyword.Count; i++)
                    {
                        string[] result1 = new string[7];
                        result1[0] = seedword;
                        result1[1] = lKeyword[i].Query;
                        // Field 2 is PV divided by 6 with a floor of 1, e.g. PV 600 gives 100 and
                        // PV 3 gives 1. Field 3 is EPV/PV, or 0 when either is zero.
                        result1[2] = Math.Max(lKeyword[i].PV / 6, 1).ToString();
                        result1[3] = (lKeyword[i].EPV != 0 && lKeyword[i].PV != 0) ? (((float)lKeyword[i].EPV)
                            / lKeyword[i].PV).ToString() : "0";
                        result1[4] = "其他";
                        result1[5] = "AG系统";
                        result1[6] = GetAvgCPC(lKeyword[i].Charge, lKeyword[i].Click);

                        retData.Add(result1);

                        if (perVal > 0)
                        {
                            if ((i + 1) % perVal == 0)
                            {
                                AddProgressBarValue(1);
                            }
                        }
                        else if (perVal == 0)
                        {
                            AddProgressBarValue(addVal);
                        }
                    }
                }
                else
                {
                    result = string.Format("没有获取到种子词“{0}”的AG系统关键词推荐结果！\r\n", seedword);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and returned as a message; rows already appended to retData
                // stay there.
                CLLog.Error("执行获取AG系统关键词推荐结果功能时发生错误！", ex);
                result = string.Format("获取“{0}”的AG系统关键词推荐结果时发生错误！原因：\r\n{1}\r\n", seedword, "网络连接超时！");
            }
            return result;
        }
        #endregion

        /// <summary>
        /// 更新进度信息
        /// </summary>
        private void AddProgressBarValue(int added)
        {
            if (progressBar != null)
            {
                progressBar.AddProgressBarValue(added);
            }
        }
        /// <summary>
        /// Returns the seed as the only search term and leaves errmsg unchanged.
        /// </summary>
        private string[] GetSegmentWords(string seed,ref string errmsg)
        {
            return new string[] { seed };
        }

        /// <summary>
        /// 平均点击价格
        /// </summary>
        /// <param name="charge"></param>
        /// <param name="click"></param>
        /// <returns></returns>
        private string GetAvgCPC(double charge, int click)
        {
            // The range runs from charge/click/100 to that value plus 10%, with an added minimum
            // of 0.1, both shown to one decimal. Charge 5000 over 10 clicks gives 5.0-5.5; an
            // average of 0.5 gives 0.5-0.6.
            if (charge == 0 || click == 0) return "0-0.6";
            double avg = charge / click / 100;
            return avg.ToString("F1") + "-" + (avg + (avg * 0.1 > 0.1 ? avg * 0.1 : 0.1)).ToString("F1");
        }
    }
}
