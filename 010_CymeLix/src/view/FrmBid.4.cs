using System;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;

namespace CymeLix.view
{
    public partial class FrmBid : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// 本次竞价的关键词数（进度条按它计算）
        /// </summary>
        private int SharedArgCount = 0;

        /// <summary>
        /// 当前关键词的开始计时
        /// </summary>
        private Stopwatch sb_execute_log = new Stopwatch();

        /// <summary>
        /// 竞价关键词表，竞价完成后按src3回写出价、竞价记录和策略
        /// </summary>
        private DataTable strategyTable = createStrategyTable();

        private static DataTable createStrategyTable()
        {
            DataTable table = new DataTable();
            foreach (string column in new string[] { "src3", "des3", "scheme3", "price", "maxPrice", "bidHistoryId", "bidSuccessYn", "strategyInfo" })
                table.Columns.Add(column, typeof(string));
            return table;
        }

        /// <summary>
        /// 每日定时竞价：到点时开始执行当前方案，执行期间不再重复触发
        /// </summary>
        private void ExcuteBid()
        {
            if (isbidding_checkbox.Checked || running) return;
            isbidding_checkbox.Checked = true;
            btn_execute_Click(null, null);
        }

        /// <summary>
        /// 把账户的竞价统计说明写入执行日志
        /// </summary>
        private void AddCntStrategy(string strategyInfo, string accName)
        {
            if (string.IsNullOrEmpty(strategyInfo)) return;
            writeDisplayBox(displayBox1, string.Format(bidFailedMsgFormat, DateTime.Now.ToString("HH:mm:ss"), accName, strategyInfo));
        }

        /// <summary>
        /// 带提示文字的标签，提示文字同时显示在标签上
        /// </summary>
        private class ToolTipLabel : DevExpress.XtraEditors.LabelControl
        {
            private ToolTip toolTip = new ToolTip();
            private string toolTipText = string.Empty;

            public string ToolTip
            {
                get { return toolTipText; }
                set
                {
                    toolTipText = value ?? string.Empty;
                    this.Text = toolTipText;
                    toolTip.SetToolTip(this, toolTipText);
                }
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing) toolTip.Dispose();
                base.Dispose(disposing);
            }
        }
    }
}
