/*
 * Manages a WinForms panel of DevExpress combo boxes, one per competitor site, skipping any Panel
 * children. GetCompeSites joins the boxes' texts with "|" and flags blanks. SetCompeSiteControls
 * invokes the caller's add-row handler until there are enough rows, then binds each box to the
 * site table and selects the given sites in order. DelCompeSite and GetMaxTag rely on each row's
 * controls sharing an integer Tag and on rows being stacked by Top.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Data;
using System.Collections;

namespace NorraTor.DataController.SEMTool
{
    public class BaseSEMCompeSite
    {
        /// <summary>
        /// GetCompeSites 获取国家中的站点
        /// </summary>
        /// <param name="pnlCompeSites"></param>
        /// <param name="hasEmpty"></param>
        /// <returns></returns>
        public string GetCompeSites(Control pnlCompeSites, ref bool hasEmpty)
        {
            string sitesBuf = string.Empty;
            // Every non-Panel child is cast to ComboBoxEdit, and the order of the joined string
            // follows the Controls collection.
            foreach (Control c in pnlCompeSites.Controls)
            {
                if (c is Panel)
                    continue;
                ComboBoxEdit cmbSite = c as ComboBoxEdit;
                if (string.IsNullOrEmpty(cmbSite.Text.Trim()))
                {
                    hasEmpty = true;
                }
                sitesBuf += cmbSite.Text.Trim() + "|";
            }
            // Drops the trailing separator, so boxes "a.com" and "b.com" build "a.com|b.com|" and
            // return "a.com|b.com". At least one combo box is required, because an empty buffer
            // makes Substring(0, -1) throw.
            return sitesBuf.Substring(0, sitesBuf.Length - 1);
        }
        /// <summary>
        /// SetCompeSiteControls 设置相关站点
        /// </summary>
        /// <param name="pnlCompeSites"></param>
        /// <param name="sites"></param>
        public void SetCompeSiteControls(Control pnlCompeSites, EventHandler pnlAddCompeSite_Click, string[] sites, DataTable dtcompeSite)
        {
            int controlCnt = 0;
            // Rows are counted as two controls each, so 4 sites with 4 controls (2 rows) invoke
            // the handler 2 times; the count assumes each call adds one row.
            if (pnlCompeSites.Controls.Count < sites.Length * 2)
            {
                controlCnt = sites.Length - pnlCompeSites.Controls.Count / 2;
            }
            for (int i = 0; i < controlCnt; i++)
            {
                pnlAddCompeSite_Click.Invoke(null, null);
            }
            SetCompeSites(sites, pnlCompeSites, dtcompeSite);

        }
        /// <summary>
        /// 设置站点
        /// </summary>
        /// <param name="sites"></param>
        /// <param name="controlParent"></param>
        private void SetCompeSites(string[] sites, Control controlParent, DataTable dtcompeSite)
        {
            int count = 0;
            foreach (Control c in controlParent.Controls)
            {
                if (c is Panel)
                    continue;
                ComboBoxEdit cmbSite = c as ComboBoxEdit;
                BindComboSite(cmbSite, dtcompeSite);
                // Boxes beyond the number of sites are cleared, so values from an earlier, longer
                // list do not remain.
                if (count >= sites.Length)
                {
                    cmbSite.EditValue = string.Empty;
                }
                else
                {
                    SetCmbSelectedSite(sites[count], cmbSite, dtcompeSite);
                }
                count++;
            }
        }
        /// <summary>
        /// 设置站点
        /// </summary>
        /// <param name="site"></param>
        /// <param name="cmbSite"></param>
        public void SetCmbSelectedSite(string site, ComboBoxEdit cmbSite, DataTable dtcompeSite)
        {
            // Single quotes are doubled to escape them inside the DataTable.Select filter, so
            // o'b.com becomes o''b.com.
            string filterSite = site == null ? site : site.Replace("'", "''");
            DataRow[] drs = dtcompeSite.Select(string.Format("inputURL='{0}'", filterSite));
            if (drs != null && drs.Length > 0)
            {
                cmbSite.EditValue = site;
            }
            else
            {
                drs = dtcompeSite.Select(string.Format("inputURL='www.{0}'", filterSite));
                if (drs != null && drs.Length > 0)
                {
                    cmbSite.EditValue = "www." + site;
                }
                else
                {
                    cmbSite.EditValue = string.Empty;
                }
            }
        }

        /// <summary>
        /// DelCompeSite 删除指定的相关站点
        /// </summary>
        /// <param name="controlParent"></param>
        /// <param name="index"></param>
        public void DelCompeSite(Control controlParent, ComboBoxEdit cmb_compt_site, int index)
        {
            ArrayList ctlsForDel = new ArrayList();
            foreach (Control c in controlParent.Controls)
            {
                if (c.Tag == null)
                    continue;
                // Tag must hold an integer. Rows after the deleted one move up by one box height
                // plus 2 pixels, closing the gap.
                int curIndex = int.Parse(c.Tag.ToString());
                if (curIndex > index)
                {
                    c.Top -= cmb_compt_site.Height + 2;
                }
                else if (curIndex == index)
                {
                    ctlsForDel.Add(c);
                }
            }
            // Removal happens after the loop so the Controls collection is not changed while it is
            // being enumerated.
            foreach (Control c in ctlsForDel)
            {
                controlParent.Controls.Remove(c);
            }
        }
        /// <summary>
        /// 获取最大站点编号
        /// </summary>
        /// <param name="pnlCompeSites"></param>
        /// <returns></returns>
        public int GetMaxTag(Control pnlCompeSites)
        {
            // A panel with exactly two controls returns 0 without scanning.
            if (pnlCompeSites.Controls.Count == 2)
            {
                return 0;
            }
            int index = 0;
            int topPixs = 0;
            foreach (Control c in pnlCompeSites.Controls)
            {
                if (c.Tag == null)
                    continue;
                // The Tag of the control with the largest Top wins, meaning the lowest row on
                // screen. A control at Top 0 is never picked because topPixs starts at 0.
                if (c.Top > topPixs)
                {
                    index = int.Parse(c.Tag.ToString());
                    topPixs = c.Top;
                }
            }
            return index;
        }
        /// <summary>
        /// BindComboSite 绑定相关站点
        /// </summary>
        public void BindComboSite(ComboBoxEdit compeSite, DataTable dt)
        {
            // Items are cleared first so that binding the same box again does not duplicate
            // entries.
            compeSite.Properties.Items.Clear();
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    compeSite.Properties.Items.Add(dt.Rows[i]["inputURL"].ToString());
                }
            }
        }
    }
}
