/*
 * Fills the bid form's result area and manages the daily timed-bid setting. The show methods turn
 * a BidStatistics into counts in the result boxes and summary lines in displayBox1, and
 * showBidResult logs one keyword at a time. initTimingSetting loads the saved daily task into the
 * timing controls and then sets timingSettingLoaded. After that, every change to those controls
 * rewrites or deletes the saved task through timingSetting_Changed. ExcuteBid starts a run through
 * the execute button handler, guarded by the hidden isbidding checkbox.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using CymeLix.Dao;
using CymeLix.Entity;
using CymeLix.Utils.Biz.Bid;
using CymeLix.Utils.Common;
using GarraVia.Entity;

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

        /// <summary>
        /// All eight columns are string-typed, so values such as price and bidSuccessYn are stored
        /// as text.
        /// </summary>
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
            // The hidden checkbox marks a timed run as started, and it is set before the click
            // handler runs, so a second trigger returns at once. The handler is called with a null
            // sender and null arguments.
            if (isbidding_checkbox.Checked || running) return;
            isbidding_checkbox.Checked = true;
            btn_execute_Click(null, null);
        }

        /// <summary>
        /// 把账户的竞价统计说明写入执行日志
        /// </summary>
        private void AddCntStrategy(string strategyInfo, string accName)
        {
            // Null or empty info writes nothing, so an account without a summary leaves no line in
            // the log.
            if (string.IsNullOrEmpty(strategyInfo)) return;
            writeDisplayBox(displayBox1, string.Format(bidFailedMsgFormat, DateTime.Now.ToString("HH:mm:ss"), accName, strategyInfo));
        }

        /// <summary>
        /// 竞价统计写入结果区：各类策略的已完成数和结果数，共完成数
        /// </summary>
        private void showBidStatistics(BidStatistics ss)
        {
            txt_optPos_finish.Text = string.Format("{0}/{1}", ss.Cnt_Done_OptPos, ss.Cnt_Total_OptPos);
            txt_posAsc.Text = ss.Cnt_ascend_OptPos.ToString();
            // The unchanged counts are derived rather than stored: 10 done with 4 moved up shows 4
            // and 6.
            txt_posUnchange.Text = (ss.Cnt_Done_OptPos - ss.Cnt_ascend_OptPos).ToString();
            txt_locRivals_finish.Text = string.Format("{0}/{1}", ss.Cnt_Done_LocRivlas, ss.Cnt_Total_LocRivals);
            txt_surpass.Text = ss.Cnt_Surpass.ToString();
            txt_follow.Text = ss.Cnt_Follow.ToString();
            txt_surpass_unchange.Text = ss.Cnt_Surpass_PosUnchange.ToString();
            txt_follow_unchange.Text = ss.Cnt_Follow_PosUnchange.ToString();
            txt_OptPrice_finish.Text = string.Format("{0}/{1}", ss.Cnt_Done_OptPrice, ss.Cnt_Total_OptPrice);
            txt_price_changed.Text = ss.Cnt_OptPrice_changed.ToString();
            txt_price_unchanged.Text = (ss.Cnt_Done_OptPrice - ss.Cnt_OptPrice_changed).ToString();
            // The overall figures add the three strategy types together; for example, done 3+2+5
            // out of totals 4+2+6 shows 10/12.
            txt_finish.Text = string.Format("{0}/{1}", ss.Cnt_Done_OptPos + ss.Cnt_Done_LocRivlas + ss.Cnt_Done_OptPrice,
                ss.Cnt_Total_OptPos + ss.Cnt_Total_LocRivals + ss.Cnt_Total_OptPrice);
        }

        /// <summary>
        /// 本轮结束：完成时间、进度条走满，本轮结果汇总写入竞价信息
        /// </summary>
        private void showRoundEnd(BidStatistics ss)
        {
            txt_finish_time.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            // The bar is filled whatever the real progress, to mark the round as ended.
            progressBar.EditValue = progressBar.Properties.Maximum;
            List<string> parts = new List<string>();
            // Each strategy type adds its two lines only if it had keywords in this round; if none
            // had any, no summary line is written.
            if (ss.Cnt_Total_OptPos > 0)
            {
                parts.Add(string.Format(str_posAscText, ss.Cnt_ascend_OptPos));
                parts.Add(string.Format(str_posUnchangedText, ss.Cnt_Done_OptPos - ss.Cnt_ascend_OptPos));
            }
            if (ss.Cnt_Total_LocRivals > 0)
            {
                parts.Add(string.Format(str_surpassRivalsText, ss.Cnt_Surpass));
                parts.Add(string.Format(str_followRivalsText, ss.Cnt_Follow));
            }
            if (ss.Cnt_Total_OptPrice > 0)
            {
                parts.Add(string.Format(str_priceChangedText, ss.Cnt_OptPrice_changed));
                parts.Add(string.Format(str_priceUnchangedText, ss.Cnt_Done_OptPrice - ss.Cnt_OptPrice_changed));
            }
            if (parts.Count > 0)
                writeDisplayBox(displayBox1, string.Format(bidFailedMsgFormat, DateTime.Now.ToString("HH:mm:ss"), "本轮竞价完成", string.Join("，", parts)));
        }

        /// <summary>
        /// 一个关键词竞价的结果写入本轮竞价信息
        /// </summary>
        private void showBidResult(ValsaTiaKeywordInfo keywordInfo, bool isBidSuccess)
        {
            string time = DateTime.Now.ToString("HH:mm:ss");
            // Success lines show only the keyword name, while failure lines also show
            // keywordInfo.Msg.
            if (isBidSuccess)
                writeDisplayBox(displayBox1, string.Format(bidSuccessMsgFormat, time, keywordInfo.Name));
            else
                writeDisplayBox(displayBox1, string.Format(bidFailedMsgFormat, time, keywordInfo.Name, keywordInfo.Msg));
        }

        #region 每天定时执行的设置
        //已按保存的定时任务设置好控件，之后的改动才保存
        private bool timingSettingLoaded = false;

        /// <summary>
        /// 按保存的定时竞价任务（每天执行）设置“每天定时执行/自定义时间”
        /// </summary>
        private void initTimingSetting()
        {
            TimingTaskInfo tti = new TimingTask_Dao().GetTimingTaskInfoFromDB();
            // A task is shown only if it is enabled and has a rule, and only SelectIndex 1 is
            // loaded, the same kind that timingSetting_Changed saves.
            if (tti.TimerValid && !string.IsNullOrEmpty(tti.TimingRule))
            {
                tti.ParseTimingRule(tti.TimingRule);
                TimeSpan time;
                if (tti.SelectIndex == 1 && TimeSpan.TryParse(tti.StartTime, out time))
                {
                    isdayexcute_checkbox.Checked = true;
                    // A time with nonzero minutes cannot come from the hour list, so it selects
                    // the custom picker. For example, 8:30 checks custom and sets the picker,
                    // while 8:00 selects list index 8.
                    custom_check.Checked = time.Minutes != 0;
                    if (custom_check.Checked)
                        customtimepicker.Value = DateTime.Today.Add(time);
                    else
                        timeComboBox.SelectedIndex = time.Hours;
                }
            }
            // This is set last because the Checked, Value and SelectedIndex assignments above
            // raise timingSetting_Changed. Without the flag, loading would rewrite or delete the
            // saved task.
            timingSettingLoaded = true;
        }

        /// <summary>
        /// “每天定时执行”改动后存为定时竞价任务（当前方案和执行地域），取消勾选则删除任务；
        /// 主窗口的定时任务管理器按保存的任务执行
        /// </summary>
        private void timingSetting_Changed(object sender, EventArgs e)
        {
            if (!timingSettingLoaded) return;
            TimingTask_Dao dao = new TimingTask_Dao();
            if (!isdayexcute_checkbox.Checked)
            {
                // Unchecking only deletes the stored task; none of the other control values are
                // saved.
                dao.DelTimingTaskInfoInDB();
                return;
            }
            // For example, a picker value of 7:45 gives "7:45:00" and list index 9 gives
            // "9:00:00". With no hour selected (index -1), Math.Max gives "0:00:00".
            string time = custom_check.Checked ? customtimepicker.Value.ToString("H:mm:00")
                : string.Format("{0}:00:00", Math.Max(timeComboBox.SelectedIndex, 0));
            TimingTaskInfo tti = new TimingTaskInfo();
            tti.GenTimingRuleString(1, time, string.Empty, string.Empty);
            tti.SchemeId = SchemeUtil.GetInstance().Scheme;
            // Only the region chosen on the execute-scheme page is stored; when none is chosen,
            // RegionId is 0.
            RemoteRegion region = cmb_Agent1.EditValue == null ? null : getRegion(cmb_Agent1);
            tti.RegionId = region == null ? 0 : region.RegionId;
            dao.SetTimingTaskInfoToDB(tti);
        }
        #endregion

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
                    // Null becomes empty, and the same text goes to both the label and the hover
                    // tip, so they always match.
                    toolTipText = value ?? string.Empty;
                    this.Text = toolTipText;
                    toolTip.SetToolTip(this, toolTipText);
                }
            }

            protected override void Dispose(bool disposing)
            {
                // The ToolTip is created by this label and not added to any container, so the
                // label disposes it here.
                if (disposing) toolTip.Dispose();
                base.Dispose(disposing);
            }
        }
    }
}
