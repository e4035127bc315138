/*
 * Shows a text summary of the keywords handed to it. Setting KeywordInfoList stores the list and
 * at once rewrites one docked label. One keyword gets its plan, unit, bid, match mode and target,
 * several get only a count, and none gets a prompt.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CymeLix.Entity;

namespace CymeLix.Controls
{
    /// <summary>
    /// 所选关键词的信息：选一个时显示其明细，选多个时显示个数
    /// </summary>
    public class KeywordInfoPanel : UserControl
    {
        private Label lblInfo;
        private List<ValsaTiaKeywordInfo> keywordInfoList = null;

        /// <summary>
        /// The label fills the whole control with an 8-pixel inner margin, so the panel's size sets
        /// the text area.
        /// </summary>
        public KeywordInfoPanel()
        {
            lblInfo = new Label();
            lblInfo.Dock = DockStyle.Fill;
            lblInfo.Padding = new Padding(8);
            this.Controls.Add(lblInfo);
        }

        public List<ValsaTiaKeywordInfo> KeywordInfoList
        {
            get { return keywordInfoList; }
            set
            {
                keywordInfoList = value;
                showInfo();
            }
        }

        private void showInfo()
        {
            string text;
            if (keywordInfoList == null || keywordInfoList.Count == 0)
            {
                text = "未选择关键词";
            }
            else if (keywordInfoList.Count == 1)
            {
                // The bid shown is CurrentBidDouble, the Price string parsed and rounded to two
                // places. A keyword without a strategy shows an empty target line.
                ValsaTiaKeywordInfo k = keywordInfoList[0];
                text = string.Format("关键词：{0}\r\n计划：{1}\r\n单元：{2}\r\n出价：{3}\r\n匹配方式：{4}\r\n竞价目标：{5}",
                    k.Name, k.PlanName, k.UnitName, k.CurrentBidDouble, k.MatchMode, k.BidStrategyInfo);
            }
            else
            {
                text = string.Format("已选择{0}个关键词", keywordInfoList.Count);
            }
            // The list may be set off the UI thread. Invoke then runs the label update on the
            // control's thread and blocks the caller until it has run.
            if (this.InvokeRequired)
                this.Invoke(new MethodInvoker(() => lblInfo.Text = text));
            else
                lblInfo.Text = text;
        }
    }
}
