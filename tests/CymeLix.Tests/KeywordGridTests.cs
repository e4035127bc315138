/*
 * Tests check what BiddingRankSchemeControl puts in its grid for two seeded keywords, merged with
 * strategy rows written straight into the bid ranking database. The control reads those rows when
 * ShowControl initialises it, so SaveStrategyRow has to run first. Rows takes the grid's
 * DataSource as a list of ValsaTiaKeywordInfo. Context menu clicks are replayed through
 * ToolStrip.OnItemClicked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CymeLix;
using CymeLix.Controls;
using CymeLix.Dao;
using CymeLix.Entity;
using NorraTor.Common;
using NorraTor.Entity;
using Xunit;

namespace CymeLix.Tests
{
    /// <summary>
    /// The main bidding control over a local account "acc" (id 7): plan 11 (mobile ratio 1.5), unit 21,
    /// keywords 31 "kw one" (2.50, exact) and 32 "kw two" (1.20, broad, paused).
    /// </summary>
    public class KeywordGridTests : IDisposable
    {
        private readonly string dataPath;
        private readonly List<Form> forms = new List<Form>();

        public KeywordGridTests()
        {
            dataPath = LocalAccount.Create("cymelix-tests",
                "insert into AD1_7(accid,src1,des1,pause,priceRatio) values(7,11,'plan1',0,1.5)",
                "insert into AD2_7(accid,src1,src2,des2,pause) values(7,11,21,'unit1',0)",
                "insert into AD3_7(accid,src1,src2,src3,des3,matchType,price,pause,status) values(7,11,21,31,'kw one','EXACT',2.5,0,'有效')",
                "insert into AD3_7(accid,src1,src2,src3,des3,matchType,price,pause,status) values(7,11,21,32,'kw two','BROAD',1.2,1,'有效')");

            object settingDao = Activator.CreateInstance(typeof(CommonDaoUtil).Assembly.GetType("CymeLix.Dao.Setting_Dao"), true);
            settingDao.GetType().GetMethod("GetValsaTiaSettings").Invoke(settingDao, null);
        }

        public void Dispose()
        {
            foreach (Form form in forms) form.Hide();
            try { Directory.Delete(dataPath, true); } catch (IOException) { }
        }

        private BiddingRankSchemeControl ShowControl()
        {
            Form host = new Form { Width = 1300, Height = 800 };
            BiddingRankSchemeControl control = new BiddingRankSchemeControl { Dock = DockStyle.Fill };
            host.Controls.Add(control);
            host.Show();
            forms.Add(host);
            control.CreateDataTable();
            control.InitSchemeItems();
            control.InitUI();
            // Only one message pump pass follows InitUI before the tests read the grid.
            Application.DoEvents();
            return control;
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// A menu item click as the context menu reports it.
        /// </summary>
        private static void Click(ContextMenuStrip menu, string itemName)
        {
            // Calls the protected OnItemClicked so the menu's ItemClicked handlers run as for a
            // real click. menu.Items looks the item up by its Name.
            typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(menu, new object[] { new ToolStripItemClickedEventArgs(menu.Items[itemName]) });
        }

        private static List<ValsaTiaKeywordInfo> Rows(BiddingRankSchemeControl control)
        {
            return (List<ValsaTiaKeywordInfo>)Field<DevExpress.XtraGrid.GridControl>(control, "strategyGridControl").DataSource;
        }

        private static void SaveStrategyRow(string keywordId, string strategyXml)
        {
            SQLite.SQLite db = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGBIDDINGRANKDATA);
            // One strategy row for scheme 41 with a maximum bid of 4.5 and a step of 0.2. The
            // keyword id and the XML are bound as parameters.
            db.Transaction(new[] { "insert into BidStrategySettings_7(cid,accid,src1,src2,src3,scheamId,minBid,maxBid,bidStepLength,strategyType,strategyInfo) values(0,7,11,21,@src3,41,0,4.5,0.2,5,@xml)" },
                new[] { new[] { new System.Data.SQLite.SQLiteParameter("src3", keywordId), new System.Data.SQLite.SQLiteParameter("xml", strategyXml) } });
            // The database is closed again so the control opens it afresh when it loads.
            db.CloseDB(Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);
        }

        [Fact]
        public void MainControlShowsTheAccountKeywordsWithTheirSavedStrategy()
        {
            // Keyword 31 gets a valid "position 3" strategy, shown as "抢前3名". Keyword 32 gets text
            // that cannot be parsed.
            SaveStrategyRow("31", new PosSpecStrategy { Position = 3 }.GetXml);
            SaveStrategyRow("32", "<not xml");

            List<ValsaTiaKeywordInfo> rows = Rows(ShowControl());

            Assert.Equal(new[] { "kw one", "kw two" }, rows.ConvertAll(k => k.Name));
            ValsaTiaKeywordInfo one = rows[0], two = rows[1];
            // The mobile bid 3.75 is the PC bid 2.5 times the plan ratio 1.5, and the maximum bid
            // 4.5 is formatted as "4.50".
            Assert.Equal(new object[] { "精确匹配", "启用", 2.5, 3.75, "抢前3名", "4.50", "待竞价", 41 },
                new object[] { one.MatchMode, one.IsPause, one.CurrentBidDouble, one.CurrentBid_Mobile, one.BidStrategyInfo, one.MaxBidStr, one.BidStatus, one.ScheamId });
            // A stored strategy that does not parse leaves the keyword without one.
            Assert.Equal(new object[] { "暂停", null, "", "" }, new object[] { two.IsPause, two.BidStrategy, two.BidStrategyInfo, two.BidStatus });
        }

        [Fact]
        public void PlanWithoutMobileRatioShowsTheMobileBidAsThePcBid()
        {
            SQLite.SQLite db = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGDATA);
            // With no plan ratio, 417 expects the mobile bid to equal the PC bid of 2.5.
            db.ExecuteNonQuery("update AD1_7 set priceRatio = null");
            db.CloseDB(Const.DB_AGDATA, Const.DB_PASSWORD);
            // the account tree keeps the database it opened first: it reads this one, and the next test its own
            FieldInfo treeDb = typeof(NorraTor.DataController.AccTreeData).GetField("accDBCommand", BindingFlags.NonPublic | BindingFlags.Static);
            // Cleared before the load, so the tree opens the changed database, and cleared again
            // in finally.
            treeDb.SetValue(null, null);
            try
            {
                ValsaTiaKeywordInfo one = Rows(ShowControl())[0];

                Assert.Equal(new object[] { 2.5, 2.5 }, new object[] { one.CurrentBidDouble, one.CurrentBid_Mobile });
            }
            finally
            {
                treeDb.SetValue(null, null);
            }
        }

        [Fact]
        public void PastedStrategyIsSavedAndShownAfterReload()
        {
            // Only keyword 31 has a strategy, so the paste onto row 1 is the only way keyword 32
            // can get one.
            SaveStrategyRow("31", new LocRivalStrategy { Option = LocRivalStrategy.LocOption.Follow }.GetXml);
            BiddingRankSchemeControl control = ShowControl();
            DevExpress.XtraGrid.Views.Grid.GridView view = Field<DevExpress.XtraGrid.Views.Grid.GridView>(control, "strategyGridView");
            ContextMenuStrip menu = Field<ContextMenuStrip>(control, "contextMenuStrip");

            view.ClearSelection();
            view.SelectRow(0);
            Click(menu, "copyStrategyMenuItem");
            view.ClearSelection();
            view.SelectRow(1);
            // Copy takes row 0's strategy and paste writes it to row 1, selecting one row at a
            // time.
            Click(menu, "pasteStrategyMenuItem");

            // A new control reloads from the database, so this checks what was saved. The maximum
            // bid of 4.50 came along with the strategy.
            ValsaTiaKeywordInfo reloaded = Rows(ShowControl())[1];
            Assert.Equal("跟随竞争对手", reloaded.BidStrategyInfo);
            Assert.Equal("4.50", reloaded.MaxBidStr);
        }
    }
}
