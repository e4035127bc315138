using System.Drawing;
using System.Windows.Forms;

namespace CymeLix.view
{
    partial class FrmBid
    {
        #region 定时执行与执行日志的控件
        private System.Windows.Forms.CheckBox isdayexcute_checkbox;
        private System.Windows.Forms.CheckBox isbidding_checkbox;
        private System.Windows.Forms.CheckBox custom_check;
        private System.Windows.Forms.ComboBox timeComboBox;
        private System.Windows.Forms.DateTimePicker customtimepicker;
        private System.Windows.Forms.DateTimePicker cutime;
        private System.Windows.Forms.TextBox txt_display_execute_bid_log;
        private DevExpress.XtraEditors.LabelControl execute_bidFactor;
        private ToolTipLabel progressPanel_tooltip;
        #endregion

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.tabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.tabPage_cycleBid = new DevExpress.XtraTab.XtraTabPage();
            this.tabPage_execute = new DevExpress.XtraTab.XtraTabPage();
            this.progressPanel1 = new DevExpress.XtraWaitForm.ProgressPanel();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.SuspendLayout();

            #region tabPage1：执行方案
            this.panelControl17 = newPanel(DockStyle.Top, 40);
            this.labelControl4 = newLabel("当前方案：", 12, 12);
            this.lbSchemeCap1 = newLabel(string.Empty, 80, 12);
            this.lb_selectScheme1 = newLink("切换方案", 300, 12);
            this.pictureEdit1 = newPicture(280, 10);
            this.panelControl17.Controls.AddRange(new Control[] { this.labelControl4, this.lbSchemeCap1, this.pictureEdit1, this.lb_selectScheme1 });

            this.panelControl6 = newPanel(DockStyle.Top, 70);
            this.labelControl2 = newLabel("执行地域：", 12, 12);
            this.cmb_Agent1 = newRegionCombo(80, 8);
            this.lb_proxyMsg1 = newLabel(string.Empty, 250, 12);
            this.lb_proxyMsg1.Visible = false;
            this.labelControl3 = newLabel("推广网站：", 12, 42);
            this.lb_hostDomain1 = newLabel(string.Empty, 80, 42);
            this.panelControl6.Controls.AddRange(new Control[] { this.labelControl2, this.cmb_Agent1, this.lb_proxyMsg1, this.labelControl3, this.lb_hostDomain1 });

            this.panelControl7 = newPanel(DockStyle.Top, 28);
            this.labelControl1 = newLabel("参与竞价的账户及策略", 12, 6);
            this.panelControl7.Controls.Add(this.labelControl1);

            this.pnl_top = new System.Windows.Forms.Panel() { Dock = DockStyle.Top, Height = 32 };
            this.accStrategyInfoTop = new CymeLix.Controls.AccStrategyInfoPnl();
            this.pnl_strategy = new System.Windows.Forms.Panel() { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.White };
            this.pnl_bottom = new System.Windows.Forms.Panel() { Dock = DockStyle.Bottom, Height = 32 };
            this.accStrategyInfoBottom = new CymeLix.Controls.AccStrategyInfoPnl();
            this.pnl_top.Controls.Add(this.accStrategyInfoTop);
            this.pnl_bottom.Controls.Add(this.accStrategyInfoBottom);

            this.panelControl10 = newPanel(DockStyle.Bottom, 36);
            this.isdayexcute_checkbox = new System.Windows.Forms.CheckBox() { Text = "每天定时执行，时间：", AutoSize = true, Location = new Point(12, 8) };
            this.timeComboBox = new System.Windows.Forms.ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(160, 6), Width = 70 };
            for (int hour = 0; hour < 24; hour++)
                this.timeComboBox.Items.Add(string.Format("{0:00}:00", hour));
            this.custom_check = new System.Windows.Forms.CheckBox() { Text = "自定义时间：", AutoSize = true, Location = new Point(250, 8) };
            this.customtimepicker = new System.Windows.Forms.DateTimePicker() { Format = DateTimePickerFormat.Time, ShowUpDown = true, Location = new Point(350, 6), Width = 90 };
            this.isbidding_checkbox = new System.Windows.Forms.CheckBox() { Visible = false };
            this.cutime = new System.Windows.Forms.DateTimePicker() { Format = DateTimePickerFormat.Time, ShowUpDown = true, Visible = false };
            this.panelControl10.Controls.AddRange(new Control[] { this.isdayexcute_checkbox, this.timeComboBox, this.custom_check, this.customtimepicker, this.isbidding_checkbox, this.cutime });

            this.panelControl4 = newPanel(DockStyle.Bottom, 44);
            this.btn_execute = newButton("执行", 480, 8);
            this.btn_cancel1 = newButton("取消", 580, 8);
            this.panelControl4.Controls.AddRange(new Control[] { this.btn_execute, this.btn_cancel1 });

            this.tabPage1.Text = "执行方案";
            this.tabPage1.Controls.AddRange(new Control[] { this.pnl_strategy, this.pnl_top, this.panelControl7, this.panelControl6, this.panelControl17, this.pnl_bottom, this.panelControl10, this.panelControl4 });
            #endregion

            #region tabPage_cycleBid：循环竞价
            this.panelControl18 = newPanel(DockStyle.Top, 40);
            this.labelControl8 = newLabel("当前方案：", 12, 12);
            this.lbSchemeCap2 = newLabel(string.Empty, 80, 12);
            this.lb_selectScheme2 = newLink("切换方案", 300, 12);
            this.pictureEdit2 = newPicture(280, 10);
            this.panelControl18.Controls.AddRange(new Control[] { this.labelControl8, this.lbSchemeCap2, this.pictureEdit2, this.lb_selectScheme2 });

            this.panelControl11 = newPanel(DockStyle.Top, 100);
            this.labelControl9 = newLabel("竞价间隔：", 12, 12);
            this.cmb_Internal = newRegionCombo(80, 8);
            this.labelControl13 = newLabel("执行地域：", 12, 42);
            this.cmb_Agent2 = newRegionCombo(80, 38);
            this.lb_proxyMsg2 = newLabel(string.Empty, 250, 42);
            this.lb_proxyMsg2.Visible = false;
            this.labelControl15 = newLabel("推广网站：", 12, 72);
            this.lb_hostDomain2 = newLabel(string.Empty, 80, 72);
            this.panelControl11.Controls.AddRange(new Control[] { this.labelControl9, this.cmb_Internal, this.labelControl13, this.cmb_Agent2, this.lb_proxyMsg2, this.labelControl15, this.lb_hostDomain2 });

            this.panelControl12 = newPanel(DockStyle.Top, 60);
            this.labelControl16 = newLabel("说明：", 12, 8);
            this.labelControl11 = newLabel("按所选间隔反复执行当前方案内的竞价策略，直到取消为止。", 60, 8);
            this.labelControl6 = newLabel("循环竞价期间请保持程序运行。", 60, 32);
            this.panelControl12.Controls.AddRange(new Control[] { this.labelControl16, this.labelControl11, this.labelControl6 });

            this.panelControl13 = newPanel(DockStyle.Fill, 0);
            this.labelControl7 = newLabel(string.Empty, 12, 8);
            this.lb_noStrategyInScheme = newLabel("当前方案内没有设置竞价策略的关键词，请先设置竞价策略。", 12, 32);
            this.lb_noStrategyInScheme.ForeColor = Color.Red;
            this.lb_noStrategyInScheme.Visible = false;
            this.panelControl13.Controls.AddRange(new Control[] { this.labelControl7, this.lb_noStrategyInScheme });

            this.panelControl3 = newPanel(DockStyle.Bottom, 44);
            this.btn_cycleExecute = newButton("开始循环竞价", 460, 8);
            this.btn_cycleExecute.Width = 110;
            this.simpleButton1 = newButton("取消", 580, 8);
            this.panelControl3.Controls.AddRange(new Control[] { this.btn_cycleExecute, this.simpleButton1 });

            this.tabPage_cycleBid.Text = "循环竞价";
            this.tabPage_cycleBid.Controls.AddRange(new Control[] { this.panelControl13, this.panelControl12, this.panelControl11, this.panelControl18, this.panelControl3 });
            #endregion

            #region tabPage_execute：竞价执行
            this.panelControl1 = newPanel(DockStyle.Top, 110);
            this.textEdit1 = newCaption("开始时间", 12, 10);
            this.txt_execute_startTime = newValue(100, 10, 150);
            this.txt_finish_cap = newCaption("完成时间", 270, 10);
            this.txt_finish_time = newValue(358, 10, 150);
            this.txt_finish_cap.Visible = this.txt_finish_time.Visible = false;
            this.textEdit5 = newCaption("间隔", 520, 10);
            this.txt_inerval = newValue(570, 10, 80);
            this.label2 = new System.Windows.Forms.Label() { Text = "进度：", AutoSize = true, Location = new Point(12, 44) };
            this.progressBar = new DevExpress.XtraEditors.ProgressBarControl() { Location = new Point(60, 40), Size = new Size(520, 22) };
            this.progressBar.Properties.Step = 1;
            this.progressBar.Properties.ShowTitle = true;
            this.pictureEdit3 = newPicture(590, 40);
            this.progressPanel_tooltip = new ToolTipLabel() { Location = new Point(612, 44), AutoSize = true };
            this.progressPanel_tooltip.ToolTip = string.Empty;
            this.lb_cycleBidMsg = new System.Windows.Forms.Label() { AutoSize = true, Location = new Point(12, 72), Visible = false };
            this.labelControl12 = newLabel("出价系数：", 300, 72);
            this.execute_bidFactor = newLabel(string.Empty, 370, 72);
            this.panelControl1.Controls.AddRange(new Control[] { this.textEdit1, this.txt_execute_startTime, this.txt_finish_cap, this.txt_finish_time, this.textEdit5, this.txt_inerval,
                this.label2, this.progressBar, this.pictureEdit3, this.progressPanel_tooltip, this.lb_cycleBidMsg, this.labelControl12, this.execute_bidFactor });

            this.panelControl5 = newPanel(DockStyle.Top, 130);
            this.panel4 = new System.Windows.Forms.Panel() { Location = new Point(12, 6), Size = new Size(210, 118) };
            this.textEdit10 = newCaption("优化排名", 0, 0);
            this.textEdit2 = newCaption("已完成", 0, 28);
            this.txt_optPos_finish = newValue(100, 28, 100);
            this.textEdit47 = newCaption("排名上调", 0, 56);
            this.txt_posAsc = newValue(100, 56, 100);
            this.textEdit53 = newCaption("排名不变", 0, 84);
            this.txt_posUnchange = newValue(100, 84, 100);
            this.panel4.Controls.AddRange(new Control[] { this.textEdit10, this.textEdit2, this.txt_optPos_finish, this.textEdit47, this.txt_posAsc, this.textEdit53, this.txt_posUnchange });
            this.panel5 = new System.Windows.Forms.Panel() { Location = new Point(232, 6), Size = new Size(210, 118) };
            this.textEdit59 = newCaption("锁定对手", 0, 0);
            this.textEdit62 = newCaption("已完成", 0, 28);
            this.txt_locRivals_finish = newValue(100, 28, 100);
            this.textEdit63 = newCaption("超过/跟随", 0, 56);
            this.txt_surpass = newValue(100, 56, 48);
            this.txt_follow = newValue(152, 56, 48);
            this.textEdit46 = newCaption("位置不变", 0, 84);
            this.txt_surpass_unchange = newValue(100, 84, 48);
            this.txt_follow_unchange = newValue(152, 84, 48);
            this.panel5.Controls.AddRange(new Control[] { this.textEdit59, this.textEdit62, this.txt_locRivals_finish, this.textEdit63, this.txt_surpass, this.txt_follow, this.textEdit46, this.txt_surpass_unchange, this.txt_follow_unchange });
            this.panel6 = new System.Windows.Forms.Panel() { Location = new Point(452, 6), Size = new Size(210, 118) };
            this.textEdit51 = newCaption("优化出价", 0, 0);
            this.textEdit56 = newCaption("已完成", 0, 28);
            this.txt_OptPrice_finish = newValue(100, 28, 100);
            this.panelControl9 = newPanel(DockStyle.None, 0);
            this.panelControl9.SetBounds(0, 56, 210, 60);
            this.txt_price_changed = newValue(100, 0, 100);
            this.txt_price_unchanged = newValue(100, 28, 100);
            this.panelControl9.Controls.AddRange(new Control[] { newCaption("价格已优化", 0, 0), this.txt_price_changed, newCaption("价格不变", 0, 28), this.txt_price_unchanged });
            this.panel6.Controls.AddRange(new Control[] { this.textEdit51, this.textEdit56, this.txt_OptPrice_finish, this.panelControl9 });
            this.panelControl5.Controls.AddRange(new Control[] { this.panel4, this.panel5, this.panel6 });

            this.panel7 = new System.Windows.Forms.Panel() { Dock = DockStyle.Top, Height = 52 };
            this.labelControl5 = newLabel("共完成：", 12, 6);
            this.txt_finish = newValue(80, 3, 100);
            this.txt_display_execute_bid_log = new System.Windows.Forms.TextBox() { Multiline = true, ScrollBars = ScrollBars.Vertical, ReadOnly = true, BorderStyle = BorderStyle.None, Location = new Point(200, 3), Size = new Size(460, 46) };
            this.panel7.Controls.AddRange(new Control[] { this.labelControl5, this.txt_finish, this.txt_display_execute_bid_log });

            this.tc_bidInfo = new DevExpress.XtraTab.XtraTabControl() { Dock = DockStyle.Fill };
            this.tc_bidInfo_tbFirst = new DevExpress.XtraTab.XtraTabPage() { Text = "本轮竞价信息" };
            this.tc_bidInfo_tbSecond = new DevExpress.XtraTab.XtraTabPage() { Text = "循环竞价信息" };
            this.displayBox1 = new System.Windows.Forms.TextBox() { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
            this.displayBox2 = new System.Windows.Forms.TextBox() { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
            this.tc_bidInfo_tbFirst.Controls.Add(this.displayBox1);
            this.tc_bidInfo_tbSecond.Controls.Add(this.displayBox2);
            this.tc_bidInfo.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.tc_bidInfo_tbFirst, this.tc_bidInfo_tbSecond });

            this.panelControl8 = newPanel(DockStyle.Fill, 0);
            this.panelControl8.Controls.Add(this.tc_bidInfo);

            this.panelControl2 = newPanel(DockStyle.Bottom, 44);
            this.btn_history = newButton("竞价历史", 480, 8);
            this.btn_history.Visible = false;
            this.btn_closeCancel = newButton("取消", 580, 8);
            this.panelControl2.Controls.AddRange(new Control[] { this.btn_history, this.btn_closeCancel });

            this.tabPage_execute.Text = "竞价执行";
            this.tabPage_execute.Controls.AddRange(new Control[] { this.panelControl8, this.panel7, this.panelControl5, this.panelControl1, this.panelControl2 });
            #endregion

            // xtraTabControl1
            this.xtraTabControl1.Dock = DockStyle.Fill;
            this.xtraTabControl1.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.tabPage1, this.tabPage_cycleBid, this.tabPage_execute });
            this.xtraTabControl1.SelectedTabPage = this.tabPage1;
            this.xtraTabControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.xtraTabControl1_KeyDown);
            // progressPanel1
            this.progressPanel1.Caption = "请稍候";
            this.progressPanel1.Description = "正在加载...";
            this.progressPanel1.Size = new Size(246, 66);
            this.progressPanel1.Visible = false;
            // 事件
            this.btn_execute.Click += new System.EventHandler(this.btn_execute_Click);
            this.btn_cancel1.Click += new System.EventHandler(this.btn_cancel1_Click);
            this.btn_cycleExecute.Click += new System.EventHandler(this.btn_cycleExecute_Click);
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click_1);
            this.btn_history.Click += new System.EventHandler(this.btn_history_Click);
            this.btn_closeCancel.Click += new System.EventHandler(this.btn_closeCancel_Click);
            this.lb_selectScheme1.Click += new System.EventHandler(this.labelControl6_Click);
            this.lb_selectScheme2.Click += new System.EventHandler(this.lb_selectScheme2_Click);
            this.isdayexcute_checkbox.CheckedChanged += new System.EventHandler(this.timingSetting_Changed);
            this.timeComboBox.SelectedIndexChanged += new System.EventHandler(this.timingSetting_Changed);
            this.custom_check.CheckedChanged += new System.EventHandler(this.timingSetting_Changed);
            this.customtimepicker.ValueChanged += new System.EventHandler(this.timingSetting_Changed);
            // FrmBid
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(700, 580);
            this.Controls.Add(this.progressPanel1);
            this.Controls.Add(this.xtraTabControl1);
            this.progressPanel1.BringToFront();
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmBid";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "执行方案";
            this.Shown += new System.EventHandler(this.FrmBid_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmBid_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region 控件构造
        private static DevExpress.XtraEditors.PanelControl newPanel(DockStyle dock, int height)
        {
            DevExpress.XtraEditors.PanelControl panel = new DevExpress.XtraEditors.PanelControl();
            panel.Dock = dock;
            if (height > 0) panel.Height = height;
            return panel;
        }

        private static DevExpress.XtraEditors.LabelControl newLabel(string text, int x, int y)
        {
            return new DevExpress.XtraEditors.LabelControl() { Text = text, AutoSize = true, Location = new Point(x, y) };
        }

        private static System.Windows.Forms.LinkLabel newLink(string text, int x, int y)
        {
            return new System.Windows.Forms.LinkLabel() { Text = text, AutoSize = true, Location = new Point(x, y), LinkArea = new LinkArea(0, 0) };
        }

        private static DevExpress.XtraEditors.PictureEdit newPicture(int x, int y)
        {
            return new DevExpress.XtraEditors.PictureEdit() { Location = new Point(x, y), Size = new Size(16, 16) };
        }

        private static DevExpress.XtraEditors.ImageComboBoxEdit newRegionCombo(int x, int y)
        {
            return new DevExpress.XtraEditors.ImageComboBoxEdit() { Location = new Point(x, y), Size = new Size(150, 24) };
        }

        private static DevExpress.XtraEditors.SimpleButton newButton(string text, int x, int y)
        {
            return new DevExpress.XtraEditors.SimpleButton() { Text = text, Location = new Point(x, y), Size = new Size(90, 28) };
        }

        private static DevExpress.XtraEditors.TextEdit newCaption(string text, int x, int y)
        {
            DevExpress.XtraEditors.TextEdit edit = new DevExpress.XtraEditors.TextEdit() { Text = text, ReadOnly = true, TabStop = false, Location = new Point(x, y), Width = 90 };
            edit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            return edit;
        }

        private static DevExpress.XtraEditors.TextEdit newValue(int x, int y, int width)
        {
            return new DevExpress.XtraEditors.TextEdit() { ReadOnly = true, TabStop = false, Location = new Point(x, y), Width = width };
        }
        #endregion
    }
}
