/*
 * Settings dialog that edits the CustomSetting singleton. The constructor copies its domain,
 * rivals, default maximum bid, snapshot keep days and URL case flag into editors. Save writes them
 * back and persists them through Setting_Dao. Only the maximum bid is validated: an invalid value
 * leaves the dialog open with a red message and changes nothing. Cancel closes without touching
 * the settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using CymeLix.Dao;
using CymeLix.Utils.Common;

namespace CymeLix.view
{
    /// <summary>
    /// 竞价设置：推广网站、竞争对手、默认最高限价、快照保存天数、网址是否区分大小写
    /// </summary>
    public class FrmSettings : XtraForm
    {
        private TextEdit txtDomain;
        private MemoEdit txtRivals;
        private TextEdit txtMaxBid;
        private TextEdit txtKeepDays;
        private CheckEdit chkCaseSensitive;
        private LabelControl lblMsg;

        public FrmSettings()
        {
            this.Text = "设置";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(420, 330);

            CustomSetting setting = CustomSetting.GetInstance();
            txtDomain = new TextEdit() { Text = setting.Domain, Location = new Point(130, 15), Size = new Size(270, 24) };
            // Rivals are shown one per line, and a null list shows an empty box.
            txtRivals = new MemoEdit() { Text = string.Join("\r\n", setting.RivalList ?? new List<string>()), Location = new Point(130, 50), Size = new Size(270, 110) };
            txtMaxBid = new TextEdit() { Text = setting.DefaultMaxBid.ToString(), Location = new Point(130, 172), Size = new Size(120, 24) };
            // Keep days is held as text and shown exactly as stored.
            txtKeepDays = new TextEdit() { Text = setting.KeepHistroyFileLimitedTime, Location = new Point(130, 207), Size = new Size(120, 24) };
            chkCaseSensitive = new CheckEdit() { Text = "网址区分大小写", Checked = setting.IsUrlCaseSensitive, Location = new Point(130, 240), Size = new Size(200, 24) };
            lblMsg = new LabelControl() { AutoSize = true, ForeColor = Color.Red, Location = new Point(15, 295) };
            SimpleButton btnOK = new SimpleButton() { Text = "保存", Location = new Point(230, 290), Size = new Size(80, 26) };
            SimpleButton btnCancel = new SimpleButton() { Text = "取消", Location = new Point(320, 290), Size = new Size(80, 26), DialogResult = DialogResult.Cancel };
            btnOK.Click += new EventHandler(btnOK_Click);
            // No AcceptButton is set, so pressing Enter does not save; only the Save button does.
            this.CancelButton = btnCancel;

            this.Controls.AddRange(new Control[] {
                new LabelControl() { Text = "推广网站：", AutoSize = true, Location = new Point(15, 19) },
                new LabelControl() { Text = "竞争对手（每行一个）：", AutoSize = false, Size = new Size(110, 40), Location = new Point(15, 54) },
                new LabelControl() { Text = "默认最高限价：", AutoSize = true, Location = new Point(15, 176) },
                new LabelControl() { Text = "快照保存天数：", AutoSize = true, Location = new Point(15, 211) },
                txtDomain, txtRivals, txtMaxBid, txtKeepDays, chkCaseSensitive, lblMsg, btnOK, btnCancel });
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            float maxBid;
            // Parsing uses the current culture. Zero, negatives and non-numbers are rejected, so
            // "0" and "abc" fail while "1.5" passes. The check comes before any assignment, so a
            // failed save leaves every setting as it was.
            if (!float.TryParse(txtMaxBid.Text.Trim(), out maxBid) || maxBid <= 0)
            {
                lblMsg.Text = "请输入正确的最高限价";
                return;
            }
            CustomSetting setting = CustomSetting.GetInstance();
            setting.Domain = txtDomain.Text.Trim();
            setting.DefaultMaxBid = maxBid;
            setting.KeepHistroyFileLimitedTime = txtKeepDays.Text.Trim();
            setting.IsUrlCaseSensitive = chkCaseSensitive.Checked;
            List<string> rivals = new List<string>();
            // Splitting on both CR and LF and removing empty entries handles both CRLF and LF
            // text. For example, "a\r\n\r\n a\r\nb" splits into "a", " a" and "b", and the result
            // list becomes [a, b].
            foreach (string line in txtRivals.Text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string rival = line.Trim();
                // The length check drops whitespace-only lines, which survive RemoveEmptyEntries.
                // Duplicates are compared case-sensitively, and the first occurrence keeps its
                // place.
                if (rival.Length > 0 && !rivals.Contains(rival)) rivals.Add(rival);
            }
            setting.RivalList = rivals;
            // The in-memory singleton is updated first, then Setting_Dao writes it out. OK is set
            // only after that call returns.
            new Setting_Dao().SetSettingsInfos();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
