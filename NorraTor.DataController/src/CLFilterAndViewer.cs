/*
 * Filters and pivots report rows, where each row is a string array indexed by column position.
 * DataFilter keeps the rows of the dataSource_Filter snapshot that pass every parsable filter and
 * cuts each kept row to the visible column count. DataViewer groups rows by the values in
 * viewerCols, keeps a running click count and impression total, sums the configured columns, and
 * then writes the averages and two-column ratio formulas as text. Progress is reported through the
 * inherited progress-bar calls. reportSettings and filterCollections must be assigned before
 * filtering or pivoting, because both paths read them without a null check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Web;
using NorraTor.Entity;
using NorraTor.Interface;
using NorraTor.RENTETIX;
using SpreadsheetGear;
using SpreadsheetGear.Windows.Forms;
using Crainiate.ERM4;
using SEAPICommons.common;
using SEAPICommons.common.Entity;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using NorraTor.DDL;
using NorraTor.Common;
using NorraTor.Function;

namespace NorraTor.DataController
{
    public class CLFilterAndViewer : ProgressbarMethod
    {
        /// <summary>
        /// Snapshot of the unfiltered input. DataFilter reads rows from here rather than from its
        /// argument, and UnDoFilter returns it.
        /// </summary>
        public FilterViewerDataSource dataSource_Filter = null;
        public FilterViewerDataSource dataSource_Viewer = null;

        /// <summary>
        /// Serves two roles: first as the empty schema that is copied once per group, then as the
        /// table that collects one finished row per group.
        /// </summary>
        DataTable _dtViewerRow = null;

        /// <summary>
        /// Maps a grouping key to a one-row table that holds that group's running totals; it is
        /// rebuilt on every DataViewer call.
        /// </summary>
        Dictionary<string, DataTable> _viewerResultMap = null;

        #region 透视过滤从树中取东西
        public int[] noViewerCols = null;
        /// <summary>
        /// Column positions that form the pivot's grouping key.
        /// </summary>
        public int[] viewerCols = null;
        public string[] viewerNameCols = null;
        public NorraTor.Entity.ReportSettings reportSettings = null;
		public NorraTor.Entity.FilterCollections filterCollections = null;

        #endregion

		public CLFilterAndViewer()
        { }

        /// <summary>
        /// The new container holds the same row arrays as dataList; only the outer list is new.
        /// </summary>
        public void InitDataSource(ref FilterViewerDataSource dataSourceToSave, List<string[]> dataList)
        { 
            dataSourceToSave = new FilterViewerDataSource();
            dataSourceToSave.Data.AddRange(dataList.ToArray());
        }

        /// <summary>
        /// With needInitDataSource false, the filter runs against whatever snapshot an earlier call
        /// stored.
        /// </summary>
        public List<string[]> DataFilter(bool needInitDataSource, List<string[]> dataList)
        {
            // initial filtered data's data source.
            if (needInitDataSource)
            { InitDataSource(ref dataSource_Filter, dataList); }
            // begin to filter data
            // could not get necessarily parameter, return a empty data list
            if (dataList == null || dataList.Count == 0 || filterCollections == null || filterCollections.Count == 0)
            {
                return new List<string[]>();
            }

            // The output row width is the number of visible columns.
            return DataFilter(reportSettings.VisibleColumns.Count,dataList);
        }

        /// <summary>
        /// The dataList argument is replaced, so the source rows always come from
        /// dataSource_Filter.Data.
        /// </summary>
        public List<string[]> DataFilter(int columnCount,List<string[]> dataList)
        {
            SetProgressBarMsg("正在遍历筛选条件");

            SetProgressBarValue(8);

            SetProgressBarMsg("正在筛选数据");

            int count = this.dataSource_Filter.Data.Count;
            // Spreads about 50 progress units over the rows. With 200 rows, step is 4 and one unit
            // is added every 4 rows. With 20 rows, step is 0 and stepValue is (int)2.5 = 2 per
            // row, which gives 40 units.
            int step = (int)(count / 50.0f);
            int stepValue = (int)(50.0f / count);
            dataList = new List<string[]>();

            for (int i = 0; i < this.dataSource_Filter.Data.Count; i++)
            {
                bool needAdd = true;
                foreach(NorraTor.Entity.Filter fil in this.filterCollections)
                {
                    int colIndex = -1;
                    // A filter whose column is not an integer, or lies beyond this row's length,
                    // is ignored rather than rejecting the row.
                    if (!int.TryParse(fil.FilterCol, out colIndex))
                    { continue; }

                    if (colIndex >= this.dataSource_Filter.Data[i].Length)
                    { continue; }

                    string opr = fil.FilterOpr;
                    string val = fil.FilterValue;
                    string colType = fil.FilterColType;

                    if (!NorraTor.Function.CLFunction.CheckValue(this.dataSource_Filter.Data[i][colIndex], opr, val, colType))
                    { needAdd = false; break; }
                }

                if (needAdd)
                {
                    // Rows shorter than columnCount stay short; longer rows lose their trailing
                    // columns.
                    int min = Math.Min(columnCount, this.dataSource_Filter.Data[i].Length);
                    string[] s = new string[min];
                    for (int j = 0; j < min; j++)
                    { s[j] = this.dataSource_Filter.Data[i][j]; }
                    dataList.Add(s);
                }

                if (step > 0 && (i + 1) % step == 0)
                { AddProgressBarValue(1); }
                else if (step == 0)
                { AddProgressBarValue(stepValue);}
            }
            return dataList;

        }
        /// <summary>
        /// 取数据源
        /// </summary>
        public List<string[]> UnDoFilter()
        {
            // Returns null when neither filter path has stored a snapshot yet.
            if (dataSource_Filter == null)
                return null;
            return this.dataSource_Filter.Data;
        }

        public List<string[]> DataViewer(List<string[]> dataList)
        {
            // With no grouping columns, the result is an empty list and no snapshot is made.
            if (viewerCols == null || viewerCols.Length == 0)
            { return dataList = new List<string[]>();} 
            SetProgressBarMsg("正在检测透视条件");
            InitDataSource(ref dataSource_Viewer, dataList);

            // Every index in viewerCols, ConstColumns and SumColumns must be distinct, because a
            // repeated Col_ name makes DataTable.Columns.Add throw.
            initDTViewer(this.viewerCols);
            _viewerResultMap = new Dictionary<string, DataTable>();

            SetProgressBarValue(8);
            SetProgressBarMsg("正在构造数据");


            #region (新方法)查询条件列+条件列从数据库查询时的平均排名列为条件，dictionary中的key，正常求和或求平均的列累加存放

            int i = 0;
            string[] strRowTemp;
            string keyMixCols;
            for (; i < this.dataSource_Viewer.Data.Count; i++)
            {
                strRowTemp = this.dataSource_Viewer.Data[i];

                keyMixCols = string.Empty;

                // For viewerCols {0,2} and the row ["A","x","B"], the key is "A_B_". The trailing
                // separator keeps the values apart.
                foreach (int colIndex in this.viewerCols)
                {
                    keyMixCols += strRowTemp[colIndex] + "_";
                }

                // At this point _dtViewerRow has only the schema and no rows, so the copy is an
                // empty table with the right columns.
                DataTable dtRow = _dtViewerRow.Copy();

                //点击
                float fTempClick = 0;
                // Unparsable click or impression text counts as 0. A row counts toward Count only
                // when its click value is above 0.
                float.TryParse(strRowTemp[this.reportSettings.ClickCol], out fTempClick);
                //展现
                float fTempImpress = 0;
                float.TryParse(strRowTemp[this.reportSettings.ImpressCol], out fTempImpress);

                if (!_viewerResultMap.ContainsKey(keyMixCols))
                {
                    dtRow.Rows.Add();
                    dtRow.Rows[0]["Count"] = fTempClick > 0 ? 1 : 0;
                    dtRow.Rows[0]["ImpressSum"] = fTempImpress;

                    foreach (int colIndex in this.viewerCols)
                    {
                        dtRow.Rows[0]["Col_" + colIndex.ToString()] = strRowTemp[colIndex];
                    }

                    _viewerResultMap.Add(keyMixCols, dtRow);
                }
                else
                {
                    // For an existing group, the fresh copy is dropped and the stored table is
                    // updated in place.
                    dtRow = _viewerResultMap[keyMixCols];
                    if (fTempClick > 0)
                        dtRow.Rows[0]["Count"] = int.Parse(dtRow.Rows[0]["Count"].ToString()) + 1;
                    dtRow.Rows[0]["ImpressSum"] = float.Parse(dtRow.Rows[0]["ImpressSum"].ToString()) + fTempImpress;
                }

                // Const columns are overwritten on every row, so each group shows the value from
                // its last row.
                foreach (Column col in this.reportSettings.ConstColumns)
                {
                    dtRow.Rows[0]["Col_" + col.ColumnIndex.ToString()] = strRowTemp[col.ColumnIndex];
                }

                foreach (Column col in this.reportSettings.SumColumns)
                {
                    float itemSum = 0;
                    float.TryParse(dtRow.Rows[0]["Col_" + col.ColumnIndex.ToString()].ToString(), out itemSum);

                    float tempSum = 0;
                    float.TryParse(strRowTemp[col.ColumnIndex], out tempSum);

                    // Average-rank values are weighted by impressions. Rank 2 with 100 impressions
                    // plus rank 4 with 300 gives 1400, which is later divided by ImpressSum 400 to
                    // give 3.50.
                    if (col.ColumnIndex == this.reportSettings.AVGRankCol)
                    {
                        dtRow.Rows[0]["Col_" + col.ColumnIndex.ToString()] = itemSum + tempSum * fTempImpress;

                    }
                    else if ((this.reportSettings.SumColumns.Contains(col.ColumnName) && !this.reportSettings.AVGColumns.Contains(col.ColumnName))
                        || (this.reportSettings.AVGColumns.Contains(col.ColumnName) && fTempClick > 0))
                    {
                        // Plain sum columns add every row. Columns that are also averages add only
                        // rows with clicks, which matches the rows that Count counts.
                        dtRow.Rows[0]["Col_" + col.ColumnIndex.ToString()] = itemSum + tempSum;
                    }
                }
            }

            // Each group's single row is copied into _dtViewerRow, so row i of that table lines up
            // with row i of viewerDataList below.
            foreach (DataTable dt in _viewerResultMap.Values)
            {
                DataTable dtRow = dt;
                this._dtViewerRow.ImportRow(dtRow.Rows[0]);
            }

            #endregion

            SetProgressBarValue(18);

            List<string[]> viewerDataList = new List<string[]>();

            // Any exception in the stages below returns the rows built so far, including any
            // averages or formulas left half-applied.
            try
            {
                SetProgressBarMsg("正在透视数据");

                #region 初始透视数据

                i = 0;

                for (; i < this._dtViewerRow.Rows.Count; i++)
                {
                    // Positions outside the grouping, const and sum columns stay null. Every used
                    // index must be below VisibleColumns.Count.
                    string[] strRow = new string[this.reportSettings.VisibleColumns.Count];

                    foreach (int colIndex in this.viewerCols)
                    {
                        strRow[colIndex] = this._dtViewerRow.Rows[i]["Col_" + colIndex.ToString()].ToString();
                    }
                    foreach (Column col in this.reportSettings.ConstColumns)
                    {
                        strRow[col.ColumnIndex] = this._dtViewerRow.Rows[i]["Col_" + col.ColumnIndex.ToString()].ToString();
                    }
                    foreach (Column col in this.reportSettings.SumColumns)
                    {
                        strRow[col.ColumnIndex] = this._dtViewerRow.Rows[i]["Col_" + col.ColumnIndex.ToString()].ToString();
                    }
                    viewerDataList.Add(strRow);
                }
                #endregion

                SetProgressBarValue(50);

                #region 处理平均数
                foreach (Column col in this.reportSettings.AVGColumns)
                {
                    i = 0;

                    for (; i < this._dtViewerRow.Rows.Count; i++)
                    {
                        float item = 0;
                        float itemCount = 0;

                        // The numerator is read from viewerDataList row i, the grouped totals.
                        float.TryParse(viewerDataList[i][col.ColumnIndex], out item);
                        // The average rank is divided by total impressions; every other average is
                        // divided by the number of rows with clicks. For example, two clicked rows
                        // worth 3 and 5 give 8 / 2 = "4.00".
                        if (col.ColumnIndex == this.reportSettings.AVGRankCol)
                        {
                            float.TryParse(this._dtViewerRow.Rows[i]["ImpressSum"].ToString(), out itemCount);
                        }
                        else
                        {
                            float.TryParse(this._dtViewerRow.Rows[i]["Count"].ToString(), out itemCount);
                        }

                        // A zero divisor writes "0" instead of dividing.
                        if (itemCount == 0)
                            viewerDataList[i][col.ColumnIndex] = "0";
                        else
                            viewerDataList[i][col.ColumnIndex] = ((float)(item / itemCount)).ToString("F2");
                    }
                }

                #endregion

                SetProgressBarValue(60);

                #region 处理公式计算
                foreach (Column col in this.reportSettings.FormulaColumns)
                {
                    string strTemp = col.CalculateFormula.ToUpper().Trim();
                    // The formula is expected as "A/B", with two visible column names. Both
                    // operands are read from the row after averaging, and a formula may use a
                    // formula column that was filled earlier in the loop.
                    string[] strTempArray = strTemp.Split('/');

                    int colIndex1 = colToNum(strTempArray[0]);
                    int colIndex2 = colToNum(strTempArray[1]);

                    if (colIndex1 == -1 || colIndex2 == -1)
                    { continue; }

                    i = 0;
                    for (; i < viewerDataList.Count; i++)
                    {
                        float item = 0;
                        float itemCount = 0;

                        // With TimesValue 100, A = 5 and B = 200, the cell becomes 100 * 5 / 200 =
                        // "2.50".
                        float.TryParse(viewerDataList[i][colIndex1], out item);
                        float.TryParse(viewerDataList[i][colIndex2], out itemCount);

                        if (itemCount == 0)
                            viewerDataList[i][col.ColumnIndex] = "0";
                        else
                            viewerDataList[i][col.ColumnIndex] = ((float)(col.TimesValue * item / itemCount)).ToString("F2");
                    }
                }
                #endregion
                SetProgressBarValue(80);
            }
            catch { return viewerDataList; }
            return viewerDataList;
        }
        // deal with column name and getting his id.
        private int colToNum(string colName)
        {
            // Matches visible column names with case and surrounding spaces ignored. The first
            // match wins, and -1 means no settings or no match.
            if (this.reportSettings == null)
            { return -1; }

            foreach (Column col in this.reportSettings.VisibleColumns)
            {
                if (col.ColumnName.ToLower().Trim() == colName.ToLower().Trim())
                    return col.ColumnIndex;
            }
            return -1;
        }

        /// <summary>
        /// Marks each filtered column's header cell in row 0 while holding the view's workbook
        /// lock.
        /// </summary>
        public void setFilterStyle(WorkbookView wbvDataResult, int isheet)
        {
            wbvDataResult.GetLock();
            if (this.filterCollections != null)
            {
                foreach (NorraTor.Entity.Filter fil in this.filterCollections)
                {
                    int colIndex = -1;

                    if (!int.TryParse(fil.FilterCol, out colIndex))
                    {
                        continue;
                    }

                    // The marker is added only if it is missing, so repeated calls do not stack
                    // it. The new header text is taken from the first worksheet's header cell.
                    if (!(wbvDataResult.ActiveWorkbook.Worksheets[isheet].Cells[0, colIndex].Value.ToString()).EndsWith("(筛)"))
                        wbvDataResult.ActiveWorkbook.Worksheets[isheet].Cells[0, colIndex].Value = (wbvDataResult.ActiveWorkbook.Worksheets[0].Cells[0, colIndex].Value.ToString() + "(筛)");

                    wbvDataResult.ActiveWorkbook.Worksheets[isheet].Cells[0, colIndex].Interior.Color = System.Drawing.Color.RoyalBlue;
                }
            }
            wbvDataResult.ReleaseLock();
        }

        /// <summary>
        /// Builds a short label: one name as it is, two names joined by "、", and more than two as
        /// the first two followed by "……". An empty array gives an empty string.
        /// </summary>
        public string GetViewColNames()
        {
            string nameInfo = string.Empty;
            if (viewerNameCols.Length == 1)
            {
                nameInfo = viewerNameCols[0].ToString();
            }
            else if (viewerNameCols.Length == 2)
            {
                nameInfo = viewerNameCols[0].ToString() + "、";
                nameInfo += viewerNameCols[1].ToString();
            }
            else if (viewerNameCols.Length > 2)
            {
                nameInfo += viewerNameCols[0].ToString() + "、";
                nameInfo += viewerNameCols[1].ToString();
                nameInfo += "……";
            }
            return nameInfo;
        }

        #region 数据透视对数据行的整理(新方法)

        /// <summary>
        /// Count and ImpressSum come first, followed by one untyped Col_ column for each grouping,
        /// const and sum index.
        /// </summary>
        private void initDTViewer(int[] viewerCol)
        {
            _dtViewerRow = new DataTable();
            _dtViewerRow.Columns.Add("Count", typeof(int));
            _dtViewerRow.Columns.Add("ImpressSum", typeof(int));
            foreach (int i in viewerCol)
            {
                _dtViewerRow.Columns.Add("Col_" + i.ToString());
            }
            foreach (Column col in this.reportSettings.ConstColumns)
            {
                _dtViewerRow.Columns.Add("Col_" + col.ColumnIndex.ToString());
            }
            foreach (Column col in this.reportSettings.SumColumns)
            {
                _dtViewerRow.Columns.Add("Col_" + col.ColumnIndex.ToString());
            }
        }
        #endregion
    }

    #region 筛选与透视数据源类

    /// <summary>
    /// 筛选数据源
    /// </summary>
    /// 由于普通二维数组生成的DataSource在进行selectAccount时，会崩溃，所以使用表格类型存载
    public class FilterViewerDataSource
    {
        /// <summary>
        /// Header is not read or written anywhere in this class.
        /// </summary>
        private string[] header = null;
        public string[] Header
        {
            get { return header; }
            set { this.header = value; }
        }

        /// <summary>
        /// Starts as an empty list, so Data.AddRange works on a newly created instance.
        /// </summary>
        private List<string[]> data = new List<string[]>();
        public List<string[]> Data
        {
            get { return data; }
            set { this.data = value; }
        }
        public FilterViewerDataSource()
        { }
    }
    #endregion
}
