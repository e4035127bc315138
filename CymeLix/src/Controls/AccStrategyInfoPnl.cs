/*
 * One row showing an account name and three keyword counts: pinned-rank, locked-rival and
 * optimized-price strategies. The name appears either in a check box or, when the check box is
 * hidden, in a plain label at the same position. `layoutColumns` runs on construction and on every
 * resize, giving the name two fifths of the width and splitting the rest evenly among the counts.
 * `setCounts` tallies a keyword list into the count fields and shows them, and ticking the check
 * box raises `CheckedChanged`.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using CymeLix.Entity;

namespace CymeLix.Controls
{
    /// <summary>
    /// 一行账户策略统计：账户（可勾选）、优化排名、锁定对手、优化出价的关键词数
    /// </summary>
    public class AccStrategyInfoPnl : UserControl
    {
        public delegate void ChangedEvent(object sender, EventArgs e);

        /// <summary>
        /// 勾选状态改变，sender为勾选框
        /// </summary>
        public event ChangedEvent CheckedChanged;

        private CheckEdit chkAccName;
        private Label lblAccName;
        private Label lblRankCnt;
        private Label lblSurpassCnt;
        private Label lblOptCnt;

        /// <summary>
        /// Changed only by `InitCounts` and `setCounts`; the `Set...Cnt` methods change just the
        /// label text, so the getters can differ from what is displayed.
        /// </summary>
        private int rankCnt = 0;
        private int surpassCnt = 0;
        private int optCnt = 0;

        public AccStrategyInfoPnl()
        {
            chkAccName = new CheckEdit();
            lblAccName = new Label();
            lblRankCnt = new Label();
            lblSurpassCnt = new Label();
            lblOptCnt = new Label();

            // Set before the handler is attached, so no event fires during construction.
            chkAccName.Checked = true;
            chkAccName.CheckedChanged += new EventHandler(chkAccName_CheckedChanged);
            // Hidden because the check box starts visible; `CheckBoxVisible` swaps the two.
            lblAccName.Visible = false;
            foreach (Control c in new Control[] { chkAccName, lblAccName, lblRankCnt, lblSurpassCnt, lblOptCnt })
            {
                // Provisional size and position; `layoutColumns` below sets the final bounds.
                c.AutoSize = false;
                c.Height = 24;
                c.Top = 3;
                this.Controls.Add(c);
            }
            foreach (Label l in new Label[] { lblAccName, lblRankCnt, lblSurpassCnt, lblOptCnt })
            {
                l.TextAlign = ContentAlignment.MiddleLeft;
            }
            this.BackColor = Color.White;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Size = new Size(500, 30);
            // 宽度在窗口布局前设定，随所在面板一起变宽，文字才显示得全
            this.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.Resize += (s, e) => layoutColumns();
            layoutColumns();
        }

        private void layoutColumns()
        {
            // Width is floored at 100. Example with 500: name 200, each count 100, counts starting
            // at 200, 300 and 400; with 498 the columns are 199 and 99 each, leaving a 2-pixel
            // strip on the right.
            int w = Math.Max(this.ClientSize.Width, 100);
            int nameWidth = w * 2 / 5;
            int cntWidth = (w - nameWidth) / 3;
            // The check box and the name label share the same bounds because only one of them is
            // visible at a time.
            chkAccName.SetBounds(5, 3, nameWidth - 5, 24);
            lblAccName.SetBounds(5, 3, nameWidth - 5, 24);
            lblRankCnt.SetBounds(nameWidth, 3, cntWidth, 24);
            lblSurpassCnt.SetBounds(nameWidth + cntWidth, 3, cntWidth, 24);
            lblOptCnt.SetBounds(nameWidth + 2 * cntWidth, 3, cntWidth, 24);
        }

        private void chkAccName_CheckedChanged(object sender, EventArgs e)
        {
            // Passes the check box, not this panel, as the sender.
            if (CheckedChanged != null)
                CheckedChanged(sender, e);
        }

        public bool Checked
        {
            get { return chkAccName.Checked; }
            set { chkAccName.Checked = value; }
        }

        /// <summary>
        /// 是否显示勾选框；不显示时只显示账户名
        /// </summary>
        public bool CheckBoxVisible
        {
            get { return chkAccName.Visible; }
            set
            {
                chkAccName.Visible = value;
                lblAccName.Visible = !value;
            }
        }

        public bool EnableCheck
        {
            get { return chkAccName.Enabled; }
            set { chkAccName.Enabled = value; }
        }

        public int RankCnt
        {
            get { return rankCnt; }
        }

        public int SurpassCnt
        {
            get { return surpassCnt; }
        }

        public int OptCnt
        {
            get { return optCnt; }
        }

        public void SetAccName(string accName)
        {
            chkAccName.Text = accName;
            lblAccName.Text = accName;
        }

        public void SetRankCnt(string cnt)
        {
            lblRankCnt.Text = cnt;
        }

        public void SetSurpassCnt(string cnt)
        {
            lblSurpassCnt.Text = cnt;
        }

        public void SetOptCnt(string cnt)
        {
            lblOptCnt.Text = cnt;
        }

        public void SetBorderStyle(BorderStyle style)
        {
            this.BorderStyle = style;
        }

        /// <summary>
        /// 计数清零
        /// </summary>
        public void InitCounts()
        {
            rankCnt = surpassCnt = optCnt = 0;
            showCounts();
        }

        /// <summary>
        /// 按策略种类统计关键词数：指定排位类、锁定对手类、优化出价类
        /// </summary>
        public void setCounts(IList<ValsaTiaKeywordInfo> keywordList)
        {
            // A null list gives three zeros.
            rankCnt = surpassCnt = optCnt = 0;
            if (keywordList != null)
            {
                foreach (ValsaTiaKeywordInfo keyword in keywordList)
                {
                    if (keyword == null) continue;
                    // Each keyword is counted at most once, by the first matching strategy type; a
                    // null strategy or any other type is not counted.
                    if (keyword.BidStrategy is PosSpecStrategy) rankCnt++;
                    else if (keyword.BidStrategy is LocRivalStrategy) surpassCnt++;
                    else if (keyword.BidStrategy is OptimizePriceStrategy) optCnt++;
                }
            }
            showCounts();
        }

        private void showCounts()
        {
            SetRankCnt(rankCnt.ToString());
            SetSurpassCnt(surpassCnt.ToString());
            SetOptCnt(optCnt.ToString());
        }
    }
}
