/*
 * Shows one check box per account row in a scrolling panel, with a header box that ticks or clears
 * all enabled boxes at once. DataSource copies the rows and rebuilds the boxes through
 * repaintCheck. Each box is named by its Accname, and the setters and lookups below find boxes by
 * that name or by position. Every item toggle runs chk_CheckedChanged, which updates the header
 * box and the Check flag and then raises CheckedEvent. The header handler is detached during that
 * update, so syncing the header never triggers a bulk check.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using NorraTor.Common;
using NorraTor.Interface;
using NorraTor.Entity;

namespace CymeLix.Controls
{
    public partial class CheckAccountList : UserControl
    {
        /// <summary>
        /// Rows currently shown. Each box in pnlList matches one entry here through the box's Name.
        /// </summary>
        private List<ZallaBexInfo> curUserAccountInfo = new List<ZallaBexInfo>();
        /// <summary>
        /// Set by chk_CheckedChanged to true when at least one box is ticked after the latest item
        /// change. The public setter only overwrites it.
        /// </summary>
        private bool check = false;

        public CheckAccountList()
        {
            InitializeComponent();
        }

        public bool Check
        {
            get
            {
                return check;
            }
            set
            {
                this.check = value;
            }
        }

        public List<ZallaBexInfo> DataSource
        {
            set
            {
                // The rows are copied into a fresh list, so later changes to the caller's list
                // don't alter the rows held here. Null or empty input leaves an empty list and
                // clears the panel.
                curUserAccountInfo = new List<ZallaBexInfo>();
                if (value != null && value.Count > 0)
                {
                    foreach (ZallaBexInfo item in value)
                    {
                       curUserAccountInfo.Add(item);
                    }
                }
                this.repaintCheck();
            }
        }
        public List<ZallaBexInfo> CheckedItems
        {
            get
            {
                // Builds new objects each time, so the result never shares instances with the
                // stored rows.
                return chkItems();
            }
        }


        private void repaintCheck()
        {
            if (curUserAccountInfo != null)
            {
                int j = 0;
                // Old boxes are removed first, so pnlList holds only the check boxes built below.
                // chkItems and chk_CheckedChanged rely on that.
                this.pnlList.Controls.Clear();
                for (int i = 0; i < curUserAccountInfo.Count; i++)
                {
                    string accname = curUserAccountInfo[i].Accname;

                    CheckBox chkItem = new CheckBox();
                    chkItem.AutoSize = true;
                    chkItem.Font = new Font("微软雅黑", 10);
                    chkItem.ForeColor = Color.FromArgb(51, 51, 51);
                    // Rows stack 3px from the top at a pitch of the box's current Height. For
                    // example, with a Height of 24 the third row (j = 2) sits at y = 51.
                    chkItem.Location = new Point(20, j * chkItem.Height + 3);
                    // The Name is the key for SetEnabled(string), SetCheckedAll and chkItems. Rows
                    // with the same Accname share a key, and a lookup by name finds only the first
                    // such box.
                    chkItem.Name = accname;
                    chkItem.TabIndex = j;
                    // Only channel type 1 shows the account name. Other types show
                    // "MediaName-ChannelName", and the tooltip still gives the account name.
                    if (curUserAccountInfo[i].ChannelTypeId == 1)
                    {
                        chkItem.Text = accname;
                    }
                    else
                    {
                        chkItem.Text = curUserAccountInfo[i].MediaName + "-" + curUserAccountInfo[i].ChannelName;
                    }
                    toolTip1.SetToolTip(chkItem, accname); //设置提示文字

                    chkItem.CheckedChanged += new EventHandler(chk_CheckedChanged);

                    pnlList.Controls.Add(chkItem);
                    j += 1;
                }
            }
        }

        void chk_CheckedChanged(object sender, EventArgs e)
        {
            int checkNum = 0;
            int unCheckNum = 0;
            // Detached so that setting chkChoice.Checked below doesn't run SetCheckedAll or
            // SetCheckedInverse and re-toggle every box.
            this.chkChoice.CheckedChanged -= new System.EventHandler(this.chkChoice_CheckedChanged);

            foreach (Control item in this.pnlList.Controls)
            {

                if (item is CheckBox)
                {

                    if ((item as CheckBox).Checked)
                    {
                        checkNum++;
                    }
                    else
                    {
                        unCheckNum++;
                    }
                }
            }
            //全部选择
            if (checkNum != 0 && unCheckNum == 0)
            {
                this.check = true;
                // pnlList holds only check boxes, so when all are ticked this count equals
                // Controls.Count and the header gets ticked.
                if (checkNum == this.pnlList.Controls.Count)
                {
                    this.chkChoice.Checked = true;
                }
                else
                {
                    this.chkChoice.Checked = false;
                }
            }
            //全部未选择
            if (unCheckNum != 0 && checkNum == 0)
            {
                this.check = false;
                if (unCheckNum == this.pnlList.Controls.Count)
                {
                    this.chkChoice.Checked = false;
                }
                else
                {
                   this.chkChoice.Checked = true;
                }
            }
            // Mixed state: Check is true because something is ticked, but the header shows
            // unticked.
            if (checkNum != 0 && unCheckNum != 0)
            {
                this.check = true;
                this.chkChoice.Checked = false;
            }
            // Subscribers hear about the change after the header and Check are updated, and still
            // before the header handler is reattached.
            if (this._checkEvt != null)
            {
                this._checkEvt();
            }
            this.chkChoice.CheckedChanged += new System.EventHandler(this.chkChoice_CheckedChanged);
        }

        private List<ZallaBexInfo> chkItems()
        {
            List<ZallaBexInfo> list = new List<ZallaBexInfo>();
            for (int i = 0; i < this.pnlList.Controls.Count; i++)
            {
                string name = string.Empty;
                // The cast assumes that every control in pnlList is a CheckBox, as repaintCheck
                // builds it.
                if ((this.pnlList.Controls[i] as CheckBox).Checked)
                {
                    name = (this.pnlList.Controls[i] as CheckBox).Name;
                    for (int j = 0; j < curUserAccountInfo.Count; j++)
                    {
                        // Compares trimmed names and doesn't stop at the first hit, so two rows
                        // with the same Accname each yield a copy for one ticked box.
                        if (curUserAccountInfo[j].Accname.Trim() == name.Trim())
                        {
                            ZallaBexInfo item = new ZallaBexInfo();
                            item.Accname = curUserAccountInfo[j].Accname;
                            item.MediaId = curUserAccountInfo[j].MediaId;
                            item.MediaName = curUserAccountInfo[j].MediaName;
                            item.ChannelId = curUserAccountInfo[j].ChannelId;
                            item.ChannelName = curUserAccountInfo[j].ChannelName;
                            item.ChannelTypeId = curUserAccountInfo[j].ChannelTypeId;
                            item.Cid = curUserAccountInfo[j].Cid;
                            item.Accid = curUserAccountInfo[j].Accid;
                            item.AccountType = curUserAccountInfo[j].AccountType;
                            // Status is derived from IsPaused: paused gives 1, otherwise 0.
                            item.Status = curUserAccountInfo[j].IsPaused ? 1 : 0;
                            item.Accpass = curUserAccountInfo[j].Accpass;
                            item.Token = curUserAccountInfo[j].Token;
                            list.Add(item);
                        }
                    }
                }
            }
            return list;
        }

        public void SetChecked(int index, bool check)
        {
            // An index at or past the box count is ignored. Changing Checked runs
            // chk_CheckedChanged and so raises CheckedEvent.
            if (this.pnlList.Controls.Count <= index)
                return;
            (this.pnlList.Controls[index] as CheckBox).Checked = check;
        }

        public void SetEnabled(string accname, bool enabled)
        {
            if (!this.pnlList.Controls.ContainsKey(accname))
                return;
            (this.pnlList.Controls[accname] as CheckBox).Enabled = enabled;
            // Disabling also unticks the box, so a disabled account never stays in CheckedItems.
            if (!enabled)
            {
                (this.pnlList.Controls[accname] as CheckBox).Checked = false;
            }
        }

        public void SetEnabled(int index, bool enabled)
        {
            if (this.pnlList.Controls.Count <= index)
                return;
            (this.pnlList.Controls[index] as CheckBox).Enabled = enabled;
            if (!enabled)
            {
                (this.pnlList.Controls[index] as CheckBox).Checked = false;
            }
        }

        public void SetAllEnabled(bool enabled)
        {
            // Unlike SetEnabled, this leaves the tick states as they are.
            for (int i = 0; i < this.pnlList.Controls.Count; i++)
            {
                this.pnlList.Controls[i].Enabled = enabled;
            }
        }

        //全部选中
        public void SetCheckedAll()
        {
            for (int i = 0; i < curUserAccountInfo.Count; i++)
            {
                string accname = curUserAccountInfo[i].Accname;
                CheckBox chk = (this.pnlList.Controls[accname] as CheckBox);
                // Disabled boxes keep their state.
                if (chk.Enabled)
                {
                    chk.Checked = true;
                }
            }
            // Ticked again at the end because chk_CheckedChanged, run per box, clears the header
            // while a disabled box stays unticked. If this changes the header, its handler runs
            // SetCheckedAll once more, which finds nothing left to change.
            this.chkChoice.Checked = true;
        }
        //全部未选中
        private void SetCheckedInverse()
        {
            for (int i = 0; i < curUserAccountInfo.Count; i++)
            {
                string accname = curUserAccountInfo[i].Accname;
                CheckBox chk = (this.pnlList.Controls[accname] as CheckBox);
                if (chk.Enabled)
                {
                    chk.Checked = false;
                }
            }
            // Sets the header to match the cleared boxes, even when a disabled box is still
            // ticked.
            this.chkChoice.Checked = false;
        }
        private void chkChoice_CheckedChanged(object sender, EventArgs e)
        {
            // Reached only from a user or code change to the header, because chk_CheckedChanged
            // detaches this handler while it syncs the header.
            if (this.chkChoice.Checked)
            {
                this.SetCheckedAll();
            }
            else
            {
                this.SetCheckedInverse();
            }
        }

        /// <summary>
        /// Backing delegate for CheckedEvent. It is invoked with no arguments after each item
        /// toggle.
        /// </summary>
        CheckEventHandler _checkEvt;
        public event CheckEventHandler CheckedEvent
        {
            add
            {
                _checkEvt += value;
            }
            remove
            {
                _checkEvt -= value;
            }
        }
    }
}
