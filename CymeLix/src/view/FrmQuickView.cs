/*
 * Read-only text view of one keyword: setting Keyword rewrites the whole multi-line box with one
 * labelled line per field, and setting null clears it.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using CymeLix.Entity;

namespace CymeLix.view
{
    /// <summary>
    /// 关键词快速查看
    /// </summary>
    public class FrmQuickView : XtraForm
    {
        private TextBox txtInfo;
        private ValsaTiaKeywordInfo keyword;

        public FrmQuickView()
        {
            this.Text = "快速查看";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(420, 300);
            // The box fills the window and has a vertical scroll bar for the fifteen lines that
            // Keyword writes.
            txtInfo = new TextBox() { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };
            this.Controls.Add(txtInfo);
        }

        public ValsaTiaKeywordInfo Keyword
        {
            get { return keyword; }
            // Each assignment replaces the text completely, so the form can be reused for another
            // keyword without stale lines. String concatenation turns a null field into an empty
            // value.
            set
            {
                keyword = value;
                if (keyword == null)
                {
                    txtInfo.Text = string.Empty;
                    return;
                }
                txtInfo.Text = string.Join("\r\n", new string[] {
                    "账户：" + keyword.AccName,
                    "计划：" + keyword.PlanName,
                    "单元：" + keyword.UnitName,
                    "关键词：" + keyword.Name,
                    "匹配方式：" + keyword.MatchMode,
                    "启用/暂停：" + keyword.IsPause,
                    "状态：" + keyword.Status,
                    "质量度：" + keyword.Quality,
                    "原价：" + keyword.LastBidStr,
                    "现价：" + keyword.CurrentBidDouble,
                    "原排名：" + keyword.LastRankInfo,
                    "现排名：" + keyword.CurrentRankInfo,
                    "竞价目标：" + keyword.BidStrategyInfo,
                    "最高限价：" + keyword.MaxBidStr,
                    "竞价状态：" + keyword.BidStatus });
            }
        }
    }
}
