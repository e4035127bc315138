/*
 * Converts a tab-separated AG report file into a filtered CSV holding only the columns the user
 * selected. GetAGReport is the entry point and needs its steps in order: it loads custom column
 * definitions, builds the selected column settings into rptSettings, maps each selected column to
 * source header positions in reportIndexMap, and then has getReportData stream the data rows.
 * getReportData formats each row and appends it to the destination file in batches. The two fields
 * are shared state between these steps, so GetReportIndexMap and getReportData depend on the
 * earlier steps having filled them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NorraTor.Entity;
using System.IO;
using NorraTor.Common;
using NorraTor.Function;
using System.Net;
using SEAPICommons.common;
using NorraTor.RENTETIX;
using NorraTor.DDL;

namespace NorraTor.DataController.Report
{
    /// <summary>
    /// Holds per-run state in instance fields, so one instance should drive one GetAGReport call at
    /// a time.
    /// </summary>
    public class AGReportDataController
    {
        /// <summary>
        /// Maps each output column's display name to one source index, or to two indexes (a start
        /// and end pair, or a numerator and denominator). getReportData writes the header and every
        /// row by iterating its Keys, so the header and the data columns line up.
        /// </summary>
        private Dictionary<string, List<int>> reportIndexMap = null;
        /// <summary>
        /// Selected columns in output order, set by GetReportSettings and read by
        /// GetReportIndexMap.
        /// </summary>
        private ReportSettings rptSettings = null;
        /// <summary>
        /// 获取AG报表文件
        /// </summary>
        /// <param name="agReportTask"></param>
        /// <param name="sourceReportName">原文件名称</param>
        /// <param name="destReportName">目标文件名称</param>
        /// <param name="sourceFileName">原文件下载地址</param>
        /// <param name="destFileName">目标存储地址</param>
        /// <returns></returns>
        public bool GetAGReport(AGReportDownloadTask agReportTask, string sourceReportName,
            string destReportName, string sourceFileName, string destFileName)
        {
            try
            {
                // Custom column definitions must be loaded first, because GetReportSettings,
                // initCustomColumns and getrev all read them from the UserInfoHelper singleton.
                if (!initCustomCols())
                {
                    return false;
                }

                if (agReportTask == null)
                {
                    return false;
                }
                CLLog.Info("GetReportSettings() begins.");
                rptSettings = GetReportSettings(agReportTask);
                if (rptSettings == null) return false;
                CLLog.Info("GetReportSettings() ends.");
                CLLog.Info("GetReportIndexMap() begins.");
                Dictionary<string, string> reportItemTypeMap = null;
                // Reads the header of the source ".csv" file, so it must run before the block
                // below renames that file.
                reportIndexMap = GetReportIndexMap(sourceFileName, sourceReportName, ref reportItemTypeMap);
                CLLog.Info("GetReportIndexMap() ends.");

                // When source and destination share the same path prefix, the source ".csv" is
                // moved to ".agrpt" so getReportData can append to a destination ".csv" of the
                // same name without reading and writing one file. File.Delete does not throw when
                // the ".agrpt" file is absent.
                if (sourceFileName.CompareTo(destFileName) == 0)
                {
                    File.Delete(sourceFileName + sourceReportName + ".agrpt");
                    File.Copy(sourceFileName + sourceReportName + ".csv",
                        sourceFileName + sourceReportName + ".agrpt");
                    File.Delete(sourceFileName + sourceReportName + ".csv");
                    sourceReportName += ".agrpt";
                }
                else
                {
                    sourceReportName += ".csv";
                }

                CLLog.Info("getReportData() begins.");
                getReportData(agReportTask, destReportName, sourceReportName,
                    destFileName, sourceFileName, reportItemTypeMap);
                CLLog.Info("getReportData() ends.");
                return true;

            }
            catch (Exception e)
            {
                CLLog.Error("getReportData() error.", e);
                return false;
            }
        }

        #region 报表设置

        /// <summary>
        /// 获取报表设置
        /// </summary>
        /// <param name="agReportTask"></param>
        /// <returns></returns>
        public ReportSettings GetReportSettings(AGReportDownloadTask agReportTask)
        {
            // Builds a fresh rptSettings from the configured template. Columns come in the order
            // of agReportTask.SelectedDataItems, and ColumnIndex is numbered from 0 only over the
            // columns found.
            if (agReportTask == null)
                return null;
            initCustomCols();
            rptSettings = new ReportSettings();

            ReportSettings reportSettings = initReportSettings(agReportTask);

            int nColIndex = 0;
            for (int nIndex = 0; nIndex < agReportTask.SelectedDataItems.Count; nIndex++)
            {
                NameValuePair pair = agReportTask.SelectedDataItems[nIndex];
                string strColumnName = pair.Name;
                int nRevIndex = 0;
                // A selected item whose value is a Column flagged IsEidCol expands into the custom
                // columns with the same RevIndex, named "Name(2)" to "Name(5)". For example, a
                // custom column "Sales" yields "Sales(2)", "Sales(3)", "Sales(4)" and "Sales(5)".
                // Names missing from the template's visible columns are skipped without taking an
                // index.
                if (pair.Value != null && (pair.Value as Column).IsEidCol == true)
                {
                    nRevIndex = (pair.Value as Column).RevIndex;
                    for (int i = 0; i < UserInfoHelper.GetInstance().Custom.CustomCols.Count; i++)
                    {
                        if (UserInfoHelper.GetInstance().Custom.CustomCols[i].RevIndex == nRevIndex)
                        {
                            for (int j = 2; j < 6; j++)
                            {
                                strColumnName = UserInfoHelper.GetInstance().Custom.CustomCols[i].Name
                                    + "(" + j + ")";

                                Column column = getColumn(strColumnName, reportSettings);
                                if (column != null)
                                {
                                    column.Hidden = false;
                                    column.ColumnIndex = nColIndex;
                                    rptSettings.Columns.Add(column);
                                    nColIndex++;
                                }
                            }
                        }
                    }
                }
                else
                {
                    Column column = getColumn(strColumnName, reportSettings);
                    if (column != null)
                    {
                        column.Hidden = false;
                        column.ColumnIndex = nColIndex;
                        rptSettings.Columns.Add(column);
                        nColIndex++;
                    }
                }
            }
            return rptSettings;
        }

        /// <summary>
        /// Loads custom columns from DataReader only while the singleton's list is still null, so
        /// repeat calls cost nothing. Any failure is swallowed and reported as false.
        /// </summary>
        private bool initCustomCols()
        {
            try
            {
                if (UserInfoHelper.GetInstance().Custom.CustomCols == null)
                {
                    DataReader reader = new DataReader();
                    UserInfoHelper.GetInstance().Custom.CustomCols = reader.GetCustomCols();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        private ReportSettings initReportSettings(AGReportDownloadTask agReportTask)
        {
            Common.Config.ReportConfig reportConfig = new Common.Config.ReportConfig();
            // The template is looked up by "AG", the statement type and the grain name from
            // setGrain, so an unknown grain code passes null as the third key.
            ReportSettings reportSettings = reportConfig.AllReportSettings["AG", agReportTask.StatementType, setGrain(agReportTask.ReportGrain)];
            initCustomColumns(reportSettings, agReportTask);
            return reportSettings;
        }

        /// <summary>
        /// 初始化自定义列
        /// </summary>
        /// <param name="reportSettings"></param>
        /// <param name="agReportTask"></param>
        private void initCustomColumns(ReportSettings reportSettings, AGReportDownloadTask agReportTask)
        {
            // Replaces reportSettings.CustomColumns only when at least one custom column is
            // defined. Otherwise the template's own collection is left as it is.
            if (UserInfoHelper.GetInstance().Custom.CustomCols != null && UserInfoHelper.GetInstance().Custom.CustomCols.Count > 0)
            {
                ColumnCollection cols = new ColumnCollection();
                for (int i = 0; i < UserInfoHelper.GetInstance().Custom.CustomCols.Count; i++)
                {
                    // First pass: one clone of the template custom column for each definition,
                    // with CustomColIndex equal to its position in the list.
                    if (reportSettings != null && reportSettings.CustomColumn != null)
                    {
                        Column column = reportSettings.CustomColumn.Clone();
                        column.IsCustomCol = true;
                        column.CustomColIndex = i;
                        column.Hidden = false;
                        column.ColumnName = UserInfoHelper.GetInstance().Custom.CustomCols[i].Name;
                        cols.Add(column);
                    }
                }

                // Second pass: i starts after the first pass's indexes. Each matching IsEidCol
                // selection adds four clones named "Name(2)" to "Name(5)", so CustomColIndex keeps
                // counting up with no gaps. With 3 definitions and one match, the new clones get
                // 3, 4, 5 and 6.
                for (int i = UserInfoHelper.GetInstance().Custom.CustomCols.Count, index = 0; index < agReportTask.SelectedDataItems.Count; index++)
                {
                    NameValuePair pair = agReportTask.SelectedDataItems[index];
                    int nRevIndex = 0;
                    if (pair.Value != null && (pair.Value as Column).IsEidCol == true)
                    {
                        nRevIndex = (pair.Value as Column).RevIndex;
                        for (int k = 0; k < UserInfoHelper.GetInstance().Custom.CustomCols.Count; k++)
                        {
                            if (UserInfoHelper.GetInstance().Custom.CustomCols[k].RevIndex == nRevIndex)
                            {
                                for (int j = 2; j < 6; j++)
                                {
                                    Column column = reportSettings.CustomColumn.Clone();
                                    column.IsCustomCol = true;
                                    column.CustomColIndex = i;
                                    column.Hidden = false;
                                    column.ColumnName = UserInfoHelper.GetInstance().Custom.CustomCols[k].Name
                                    + "(" + j + ")";
                                    cols.Add(column);
                                    i++;
                                }
                            }
                        }
                    }
                }
                reportSettings.CustomColumns = cols;
            }
        }

        /// <summary>
        /// Returns the visible template column of that name, or null when the name or the settings
        /// are missing. Callers treat null as "column not offered".
        /// </summary>
        private Column getColumn(string colName, ReportSettings reportSettings)
        {
            if (reportSettings == null) return null;
            if (reportSettings.VisibleColumns.Contains(colName))
            {
                return reportSettings.VisibleColumns[colName];
            }
            return null;
        }
        #endregion
        private Dictionary<string, List<int>> GetReportIndexMap(string sourceFileName, string reportName, ref Dictionary<string, string> reportItemTypeMap)
        {
            // reportItemTypeMap is rebuilt alongside the index map, so the two always hold the
            // same keys.
            Dictionary<string, List<int>> reportIndexMap = new Dictionary<string, List<int>>();
            reportItemTypeMap = new Dictionary<string, string>();
            string[] strHeader = getReportHeader(sourceFileName, reportName);
            Dictionary<string, List<int>> headerMap = buildHeaderMap(strHeader);
            for (int i = 0; i < rptSettings.Columns.Count; i++)
            {
                Column col = rptSettings.Columns[i];
                string item = col.ColumnName;
                try
                {
                    // A repeated column name keeps its first mapping.
                    if (!reportIndexMap.ContainsKey(item))
                    {
                        // Custom columns are looked up by their "rev" header name from getrev. All
                        // names are then uppercased, to match the uppercased "rev" keys built by
                        // buildHeaderMap.
                        if (col.IsCustomCol) item = getrev(item);
                        item = item.Trim().ToUpper();
                        // The indexer throws when the name has no header entry. The catch below
                        // logs that and leaves the column out, so it does not appear in the
                        // output.
                        reportIndexMap.Add(col.ColumnName, headerMap[item]);
                        reportItemTypeMap.Add(col.ColumnName, col.ColumnType);
                    }
                }
                catch (Exception ex)
                {
                    CLLog.Error("执行GetReportIndexMap()时出现错误，item为" + item + "，错误原因为：" + ex);
                    continue;
                }
            }
            return reportIndexMap;
        }

        /// <summary>
        /// Streams the HTTP response body into the file in 1024-byte chunks until Read returns 0.
        /// Any exception is logged and turned into false.
        /// </summary>
        private bool downloadFile(string URL, string filename)
        {
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(URL);
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                Stream stream = httpWebResponse.GetResponseStream();
                Stream fileStream = new FileStream(filename, FileMode.Create);
                byte[] buffer = new byte[1024];
                int length = stream.Read(buffer, 0, buffer.Length);
                while (length > 0)
                {
                    fileStream.Write(buffer, 0, length);
                    length = stream.Read(buffer, 0, buffer.Length);
                }
                fileStream.Close();
                stream.Close();
                httpWebResponse.Close();
                httpWebRequest.Abort();
                return true;
            }
            catch (Exception e)
            {
                CLLog.Error("AccountTreeView.downloadFile()时发生错误！", e);
                return false;
            }
        }

        /// <summary>
        /// 获取自定义列对应的report.inf中的位置
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private string getrev(string item)
        {
            int nRightBracketIndex = item.IndexOf("(");
            int nLeftBracketIndex = item.IndexOf( ")");
            string revIndex = string.Empty;
            foreach (AGRevDef agRev in UserInfoHelper.GetInstance().Custom.CustomCols)
            {
                string name = string.Empty;
                if (nRightBracketIndex != -1 &&
                    nLeftBracketIndex != -1)
                {
                    name = item.Substring(0, nRightBracketIndex).Trim();
                    if (agRev.Name.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Only one character is taken after the bracket, which covers the suffixes
                        // 2 to 5 that GetReportSettings creates.
                        string str = item.Substring(nRightBracketIndex + 1, 1);
                        revIndex = "rev" + (agRev.RevIndex - 1) + "-" + str;
                        break;
                    }
                }
                else
                {
                    if (agRev.Name.Equals(item, StringComparison.CurrentCultureIgnoreCase))
                    {
                        revIndex = "rev" + agRev.RevIndex;
                        break;
                    }
                }
            }
            return revIndex;
        }
        /// <summary>
        /// 获取报表数据
        /// </summary>
        /// <param name="agReportTask"></param>
        /// <param name="destReportName">目标文件名称</param>
        /// <param name="sourceReportName">原文件名称</param>
        /// <param name="destFileName">目标存储地址</param>
        /// <param name="sourceFileName">原文件地址</param>
        /// <param name="reportItemTypeMap">列类型</param>
        /// <returns></returns>
        private Dictionary<int, List<object>> getReportData(AGReportDownloadTask agReportTask,
            string destReportName, string sourceReportName, string destFileName,
            string sourceFileName, Dictionary<string, string> reportItemTypeMap)
        {
            TextWriter sw = null;
            Dictionary<int, List<object>> dataMap = new Dictionary<int, List<object>>();
            string[] array = null;
            List<object> rowData = null;

            // The source is read as GB2312. The first line is treated as the header and the rest
            // as data rows.
            using (StreamReader reader =
                new StreamReader(sourceFileName + sourceReportName, Encoding.GetEncoding("GB2312")))
            {
                string strLine = string.Empty;
                string strAccName = null;
                int nLineNum = 0;
                int nColNum = 0;
                double fSumClick = 0.0;
                double fSumImp = 0.0;
                CLService cLService = new CLService(new SEAuthHeader { Se = 1 });

                while ((strLine = reader.ReadLine()) != null)
                {
                    // The header line only opens the writer. It writes the column names as row 0
                    // only when the destination ".csv" does not exist yet, so appending to an
                    // existing file does not repeat the header.
                    if (nLineNum == 0)
                    {
                        array = strLine.Split('\t');
                        nColNum = array.Length;
                        if (!File.Exists(destFileName + destReportName + ".csv"))
                        {
                            rowData = new List<object>();
                            foreach (string key in reportIndexMap.Keys)
                            {
                                rowData.Add(key);
                            }
                            dataMap.Add(0, rowData);
                        }

                        // Opens the destination in append mode, so data from earlier runs is kept
                        // and new rows follow it.
                        sw = new StreamWriter(destFileName + destReportName + ".csv", true, Encoding.GetEncoding("GB2312"));
                        nLineNum++;
                    }
                    else
                    {
                        // Reset for each row. It sums every float value and the impressions value,
                        // and decides below whether the row is kept.
                        fSumImp = 0.0;
                        array = strLine.Split('\t');
                        rowData = new List<object>();
                        int startIndex = -1;
                        int endIndex = -1;
                        int intMediaID = -1;
                        string strMedianame = string.Empty;
                        foreach (string key in reportIndexMap.Keys)
                        {
                            startIndex = -1;
                            endIndex = -1;
                            List<int> indexList = reportIndexMap[key];
                            startIndex = indexList[0];
                            // A column whose header was not found (-1), or that lies past the end
                            // of a short row, is written as an empty cell.
                            if (startIndex == -1 || startIndex >= array.Length)
                            {
                                rowData.Add(string.Empty);
                                continue;
                            }
                            if (indexList.Count == 2)
                            {
                                endIndex = indexList[1];
                                if (endIndex == -1 || endIndex >= array.Length)
                                {
                                    rowData.Add(string.Empty);
                                    continue;
                                }
                            }

                            if (key == "账户")
                            {
                                // strAccName persists across keys, so the match type column uses
                                // the account read most recently. This is the current row's
                                // account only when the account key comes earlier in
                                // reportIndexMap.
                                strAccName = array[startIndex];
                                rowData.Add(strAccName);
                            }
                            else if (key == "时间段")
                            {
                                // Statement type "3" prints only the start as year and month.
                                // Other types print "start至end" through transDate. DateTime.Parse
                                // throws on unparsable text, which aborts the whole run.
                                if (agReportTask.StatementType == "3")
                                {
                                    rowData.Add(DateTime.Parse(array[startIndex]).ToString("yyyy/MM"));
                                }
                                else
                                {
                                    rowData.Add(transDate(DateTime.Parse(array[startIndex]))
                                        + "至" + transDate(DateTime.Parse(array[endIndex])));
                                }
                            }
                            else if (key == "状态")
                            {
                                string strPause = TransPause(array[startIndex]);
                                rowData.Add(strPause);
                            }
                            else if (key == "搜索状态")
                            {
                                int nAGStatus = -1;
                                // When TryParse fails it sets the value to 0, so the -1 start
                                // value never reaches GetAGStatus.
                                int.TryParse(array[startIndex], out nAGStatus);
                                string strAGStatus = CLFunction.TransAGStatus(cLService.GetAGStatus(nAGStatus).ToString());
                                rowData.Add(strAGStatus);
                            }
                            else if (key == "匹配方式")
                            {
                                int nAGMatchType = -1;
                                int.TryParse(array[startIndex], out nAGMatchType);
                                rowData.Add(TransAGMatchType(strAccName, nAGMatchType));
                            }
                            else if (GetItemType(reportItemTypeMap, key) == "float")
                            {
                                // Single-index floats are clamped at zero, so negative or
                                // unparsable values print as 0. Two-index floats are a ratio. For
                                // CTR, 5 clicks over 200 impressions gives 0.025, and a zero
                                // denominator gives 0 rather than dividing.
                                if (indexList.Count == 1)
                                {
                                    double value = 0.0;
                                    double.TryParse(array[startIndex], out value);
                                    if (value <= 0.0)
                                    {
                                        value = 0.0;
                                    }
                                    rowData.Add(value.ToString());
                                    fSumImp += value;
                                }
                                else if (indexList.Count == 2)
                                {
                                    double value1 = 0.0;
                                    double.TryParse(array[startIndex], out value1);
                                    double value2 = 0.0;
                                    double.TryParse(array[endIndex], out value2);
                                    double dbValue = value2 == 0.0 ? 0.0 : (value1 / value2);
                                    rowData.Add(dbValue.ToString());
                                    fSumImp += dbValue;
                                }
                            }
                            else
                            {
                                // Non-float impressions still count toward fSumImp, so a row with
                                // impressions but no float columns can be kept.
                                if (key == "展现")
                                {
                                    double value = 0.0;
                                    double.TryParse(array[startIndex], out value);
                                    if (value <= 0.0)
                                    {
                                        value = 0.0;
                                    }
                                    fSumImp += value;
                                }
                                rowData.Add(array[startIndex]);
                            }
                        }
                        // Only rows whose summed metrics are above zero are kept. nLineNum
                        // advances only for kept rows, so dictionary keys stay unique and the
                        // flush happens at the 100th, 200th and so on kept row.
                        if (fSumImp > 0.0 && !dataMap.ContainsKey(nLineNum))
                        {
                            dataMap.Add(nLineNum, rowData);
                            if (nLineNum % 100 == 0)
                            {
                                // Writing and then clearing keeps memory bounded. Rows are written
                                // in dictionary key order for each batch.
                                saveDataToFile(sw, dataMap);
                                dataMap.Clear();
                            }
                            nLineNum++;
                        }
                    }
                }
                // Writes whatever is left after the last full batch. Closing the writer commits
                // the appended rows.
                if (dataMap.Count > 0)
                {
                    saveDataToFile(sw, dataMap);
                    dataMap.Clear();
                }
                sw.Flush();
                sw.Close();
                sw.Dispose();
            }
            return dataMap;
        }

        /// <summary>
        /// Columns with no recorded type default to "string", which sends them to the raw-copy
        /// branch.
        /// </summary>
        private string GetItemType(Dictionary<string, string> reportItemTypeMap, string item)
        {
            if (reportItemTypeMap.ContainsKey(item))
            {
                return reportItemTypeMap[item];
            }
            return "string";
        }

        /// <summary>
        /// "-1" becomes deleted, "0" becomes enabled, and "1" or any other value becomes paused.
        /// </summary>
        private string TransPause(string pause)
        {
            string statusName = "已删除";         //已删除
            switch (pause)
            {
                case "-1": statusName = "已删除"; break;      //已删除
                case "1": statusName = "暂停"; break;         //暂停
                case "0": statusName = "启用"; break;    //启用
                default: statusName = "暂停"; break;
            }
            return statusName;
        }

        private string TransAGMatchType(string accname, int matchType)
        {
            // The SE value is looked up from the account name. The int is cast to MATCH_TYPE,
            // whose ToString gives the member name, or the number itself when no member has that
            // value.
            int SE = RENTETIXCache.GetSE(accname);
            return MatchTypeService.TransMatchType_CN(SE, ((FennoRix.Entity.Keyword.MATCH_TYPE)matchType).ToString());
        }

        public string transDate(DateTime date)
        {
            // DateTime.MinValue prints as "-". Any other date prints as year/month/day.
            if (date == DateTime.MinValue)
                return "-";

            return date.ToString("yyyy/MM/dd");
        }

        private string[] getReportHeader(string sourceFileName, string fileName)
        {
            // Returns only the first line split on tabs. An empty file returns null.
            using (StreamReader reader = new StreamReader(sourceFileName + fileName + ".csv", Encoding.GetEncoding("GB2312")))
            {
                string strLine = string.Empty;
                string[] array = null;
                while ((strLine = reader.ReadLine()) != null)
                {
                    array = strLine.Split('\t');
                    return array;
                }
            }
            return null;
        }

        private int getIndex(string item, Dictionary<string, int> headerDic)
        {
            // Returns -1 for an absent header. getReportData turns that into an empty cell.
            if (headerDic.ContainsKey(item))
                return headerDic[item];
            return -1;
        }

        private Dictionary<string, List<int>> buildHeaderMap(string[] headers)
        {
            Dictionary<string, List<int>> reportIndexResult = new Dictionary<string, List<int>>();
            Dictionary<string, int> headerMap = new Dictionary<string, int>();
            string key = string.Empty;
            for (int j = 0; j < headers.Length; j++)
            {
                // Header names are trimmed and lowercased. Two headers equal after that make Add
                // throw, which fails the whole report.
                key = headers[j].Trim().ToLower();
                headerMap.Add(key, j);

                // Each "rev" header gets its own uppercased key, for example "rev4-3" becomes
                // "REV4-3", which is the key getrev plus ToUpper produces.
                if (key.StartsWith("rev"))        //eid定制的未知数数据
                {
                    reportIndexResult.Add(key.ToUpper(), new List<int> { j });
                }
            }

            // Fixed display names map to lowercase source headers, and several names share one
            // source column, such as des3. Entries with two indexes are read as a date range for
            // 时间段, as clicks/impressions for CTR, and as cost/clicks for CPC.
            reportIndexResult.Add("日期", new List<int> { getIndex("startdiff", headerMap) });
            reportIndexResult.Add("时间段", new List<int> { getIndex("startdiff", headerMap), getIndex("enddiff", headerMap) });
            reportIndexResult.Add("账户", new List<int> { getIndex("accname", headerMap) });
            reportIndexResult.Add("计划", new List<int> { getIndex("des1", headerMap) });
            reportIndexResult.Add("广告描述1", new List<int> { getIndex("des1", headerMap) });
            reportIndexResult.Add("单元", new List<int> { getIndex("des2", headerMap) });
            reportIndexResult.Add("广告描述2", new List<int> { getIndex("des2", headerMap) });
            reportIndexResult.Add("关键词", new List<int> { getIndex("des3", headerMap) });
            reportIndexResult.Add("广告描述3", new List<int> { getIndex("des3", headerMap) });
            reportIndexResult.Add("创意标题", new List<int> { getIndex("des3", headerMap) });
            reportIndexResult.Add("创意描述1", new List<int> { getIndex("des4", headerMap) });
            reportIndexResult.Add("创意描述2", new List<int> { getIndex("des5", headerMap) });
            reportIndexResult.Add("创意ID", new List<int> { getIndex("seid", headerMap) });
            reportIndexResult.Add("显示URL", new List<int> { getIndex("ideaurl", headerMap) });
            reportIndexResult.Add("媒体", new List<int> { getIndex("medianame", headerMap) });
            reportIndexResult.Add("渠道", new List<int> { getIndex("channelname", headerMap) });
            reportIndexResult.Add("展现", new List<int> { getIndex("sumimp", headerMap) });
            reportIndexResult.Add("点击", new List<int> { getIndex("sumclick", headerMap) });
            reportIndexResult.Add("消费", new List<int> { getIndex("sumcost", headerMap) });
            reportIndexResult.Add("平均排名", new List<int> { getIndex("position", headerMap) });
            reportIndexResult.Add("出价", new List<int> { getIndex("bid", headerMap) });
            reportIndexResult.Add("原始URL", new List<int> { getIndex("kwurl", headerMap) });
            reportIndexResult.Add("访问URL", new List<int> { getIndex("kwtrackingurl", headerMap) });
            reportIndexResult.Add("匹配方式", new List<int> { getIndex("matchtype", headerMap) });
            reportIndexResult.Add("质量度", new List<int> { getIndex("qs", headerMap) });
            reportIndexResult.Add("优化组", new List<int> { getIndex("uname", headerMap) });
            reportIndexResult.Add("状态", new List<int> { getIndex("pause", headerMap) });
            reportIndexResult.Add("搜索状态", new List<int> { getIndex("status", headerMap) });
            reportIndexResult.Add("创建时间", new List<int> { getIndex("createtime", headerMap) });
            reportIndexResult.Add("收益", new List<int> { getIndex("orev", headerMap) });
            reportIndexResult.Add("CTR", new List<int> { getIndex("sumclick", headerMap), getIndex("sumimp", headerMap) });
            reportIndexResult.Add("CPC", new List<int> { getIndex("sumcost", headerMap), getIndex("sumclick", headerMap) });
            reportIndexResult.Add("ROI", new List<int> { getIndex("roi", headerMap) });
            reportIndexResult.Add("网站", new List<int> { getIndex("website", headerMap) });
            reportIndexResult.Add("点击URL", new List<int> { getIndex("ideatrackurl", headerMap) });

            return reportIndexResult;
        }


        /// <summary>
        /// Turns a grain code into the template key, for example "14" to "Keyword". Unlisted codes
        /// return null. A null code throws at ToLower.
        /// </summary>
        private string setGrain(string type)
        {
            switch (type.ToLower())
            {
                case "2":
                    return "Account";
                case "10":
                    return "Plan";
                case "11":
                    return "Unit";
                case "14":
                    return "Keyword";
                case "12":
                    return "Creative";
                case "99":
                    return "AD";
                case "15":
                    return "AccountWebsite";
                case "16":
                    return "PlanWebsite";
                case "17":
                    return "UnitWebsite";
                case "18":
                    return "CreativeUnion";
                case "19":
                    return "CreativeWebsite";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Joins each row with tabs and trims the trailing tab. Math.Max keeps Substring valid for
        /// an empty row, which becomes a blank line.
        /// </summary>
        private void saveDataToFile(TextWriter sw, Dictionary<int, List<object>> dataMap)
        {
            string strLineContent = string.Empty;
            foreach (int key in dataMap.Keys)
            {
                strLineContent = string.Empty;
                for (int i = 0; i < dataMap[key].Count; i++)
                {
                    strLineContent += dataMap[key][i] + "\t";
                }
                sw.WriteLine(strLineContent.Substring(0, Math.Max(0, strLineContent.Length - 1)));
            }
        }
    }
}
