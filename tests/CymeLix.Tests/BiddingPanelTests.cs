/*
 * Tests host BiddingRankSchemeControl or StrategyControl on real, shown forms over one plan, two
 * units and three keywords, and inspect their private fields by reflection. The constructor seeds
 * the account, resets the account tree data, reads the settings and sets the promoted domain.
 * Because the control loads on worker threads, ShowControl calls CreateDataTable, InitSchemeItems
 * and InitUI in that order and then pumps messages until the grid has a data source. Dispose hides
 * the forms, clears AccTreeData's static database command and deletes the data folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CymeLix.Controls;
using CymeLix.Dao;
using CymeLix.Entity;
using CymeLix.Utils.Common;
using CymeLix.view.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using NorraTor.Common;
using NorraTor.DataController;
using NorraTor.Entity;
using Xunit;

namespace CymeLix.Tests
{
    /// <summary>
    /// The main bidding control over a local account "acc" (id 7): plan 11, unit 21 with keywords 31 "kw one"
    /// and 32 "kw two", unit 22 with keyword 33 "kw three"; the promoted domain is example.com.
    /// </summary>
    public class BiddingPanelTests : IDisposable
    {
        private readonly string dataPath;
        private readonly List<Form> forms = new List<Form>();

        public BiddingPanelTests()
        {
            dataPath = LocalAccount.Create("cymelix-panel",
                "insert into AD1_7(accid,src1,des1,pause,priceRatio) values(7,11,'plan1',0,1.5)",
                "insert into AD2_7(accid,src1,src2,des2,pause) values(7,11,21,'unit1',0)",
                "insert into AD2_7(accid,src1,src2,des2,pause) values(7,11,22,'unit2',0)",
                "insert into AD3_7(accid,src1,src2,src3,des3,matchType,price,pause,status) values(7,11,21,31,'kw one','EXACT',2.5,0,'有效')",
                "insert into AD3_7(accid,src1,src2,src3,des3,matchType,price,pause,status) values(7,11,21,32,'kw two','BROAD',1.2,0,'有效')",
                "insert into AD3_7(accid,src1,src2,src3,des3,matchType,price,pause,status) values(7,11,22,33,'kw three','EXACT',0.8,0,'有效')");
            AccTreeData.ResetAccData();
            ReadSettings();
            // The domain is written straight into the public Domain field of the CustomSetting
            // singleton, after the stored settings have been read.
            Setting.GetType().GetField("Domain").SetValue(Setting, "example.com");
        }

        /// <summary>
        /// Resolved by reflection on every access, so each use returns whatever
        /// CustomSetting.GetInstance returns at that moment.
        /// </summary>
        private static object Setting => typeof(SchemeUtil).Assembly.GetType("CymeLix.Utils.Common.CustomSetting").GetMethod("GetInstance").Invoke(null, null);

        // settings from configSetting.db into CustomSetting, as at the program's start
        private static void ReadSettings()
        {
            object dao = Activator.CreateInstance(typeof(SchemeUtil).Assembly.GetType("CymeLix.Dao.Setting_Dao"), true);
            dao.GetType().GetMethod("GetValsaTiaSettings").Invoke(dao, null);
        }

        public void Dispose()
        {
            // The forms are only hidden, not disposed.
            foreach (Form form in forms) form.Hide();
            // the account tree keeps its database open; the next test class opens its own
            typeof(AccTreeData).GetField("accDBCommand", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            try { Directory.Delete(dataPath, true); } catch (IOException) { }
        }

        private BiddingRankSchemeControl ShowControl()
        {
            Form host = new Form { Width = 1300, Height = 800 };
            BiddingRankSchemeControl control = new BiddingRankSchemeControl { Dock = DockStyle.Fill };
            host.Controls.Add(control);
            host.Show();
            forms.Add(host);
            // The order matters: the data table exists before the scheme items and the UI that
            // load into it.
            control.CreateDataTable();
            control.InitSchemeItems();
            control.InitUI();
            // InitUI returns before the worker threads have filled the grid, so the wait is needed
            // before any test reads it.
            WaitFor(() => Field<DevExpress.XtraGrid.GridControl>(control, "strategyGridControl").DataSource != null);
            return control;
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        // the control loads on worker threads that come back through Invoke
        private static void WaitFor(Func<bool> done)
        {
            // At most 500 rounds of about 20 ms each, roughly 10 seconds. A timeout does not
            // throw, so the assertion that follows reports the failure.
            for (int i = 0; i < 500 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // One more pump runs Invoke calls queued in the same round in which the condition
            // became true.
            Application.DoEvents();
        }

        private static string PanelText(BiddingRankSchemeControl control)
        {
            return Field<Label>(Field<KeywordInfoPanel>(control, "keywordInfoPanel"), "lblInfo").Text;
        }

        /// <summary>
        /// A depth-first walk that yields each node before its children, so Single can search the
        /// whole tree.
        /// </summary>
        private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in AllNodes(node.Nodes)) yield return child;
            }
        }

        private StrategyControl ShowStrategyEditor()
        {
            Form host = new Form { Width = 700, Height = 300 };
            // IsUsedInMain is set as in the main window before the control is shown.
            StrategyControl strategy = new StrategyControl { IsUsedInMain = true, Dock = DockStyle.Fill };
            host.Controls.Add(strategy);
            host.Show();
            forms.Add(host);
            return strategy;
        }

        /// <summary>
        /// A keyword with a PC price of "2" and a MultiplyPercent strategy. Its PriceRatio scales
        /// the mobile bid, so 2 with a ratio of 1.5 gives 3.
        /// </summary>
        private static ValsaTiaKeywordInfo PercentKeyword(string name, double ratio, float percent)
        {
            return new ValsaTiaKeywordInfo { Name = name, Price = "2", PriceRatio = ratio,
                BidStrategy = new OptimizePriceStrategy { Option = OptimizePriceStrategy.OptPriceOption.MultiplyPercent, Percent = percent } };
        }

        [Fact]
        public void MobilePercentageForKeywordsWithOnePriceButDifferentRatiosCanBeSaved()
        {
            StrategyControl strategy = ShowStrategyEditor();
            // In mobile mode both keywords share the price 2, but their ratios of 1.0 and 1.5 give
            // mobile bids of 2 and 3.
            strategy.SetMobileType();
            strategy.KeywordList = new List<ValsaTiaKeywordInfo> { PercentKeyword("kw one", 1.0, 0.2f), PercentKeyword("kw two", 1.5, 0.2f) };

            bool modified = false, valid = false;
            // GetStrategy reports through its ref arguments whether the edit changed anything and
            // whether it is valid.
            BaseStrategy edited = strategy.GetStrategy(ref modified, ref valid);
            SpecifyBidPercentageControl editor = Field<SpecifyBidPercentageControl>(strategy, "specifyBidPercentageControlMultiplyPercent");
            Console.WriteLine("percent {0}, target bid {1}, pc price {2}, valid {3}", ((OptimizePriceStrategy)edited).Percent, editor.ObjectiveBid, editor.PCPriceNum, valid);

            // With differing mobile bids, the editor must still compute a positive target bid and
            // accept the strategy.
            Assert.True(editor.ObjectiveBid > 0);
            Assert.True(valid);
        }

        [Fact]
        public void KeyTypedInTheEmptyPercentageOfKeywordsWithDifferentPercentsReachesTheEditor()
        {
            StrategyControl strategy = ShowStrategyEditor();
            // The percents 0.2 and 0.3 differ, so the shared percentage editor starts empty.
            strategy.KeywordList = new List<ValsaTiaKeywordInfo> { PercentKeyword("kw one", 1.0, 0.2f), PercentKeyword("kw two", 1.0, 0.3f) };
            SpinEdit spin = Field<SpinEdit>(Field<SpecifyBidPercentageControl>(strategy, "specifyBidPercentageControlMultiplyPercent"), "spineEditPriceSpec");

            KeyPressEventArgs key = new KeyPressEventArgs('5');
            // Reflection calls the protected OnKeyPress as a typed '5' would. A throw arrives as a
            // TargetInvocationException, whose InnerException is printed.
            Exception error = Record.Exception(() => typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(spin, new object[] { key }));
            Console.WriteLine("editor text '{0}', key: {1}", spin.Text, error == null ? (key.Handled ? "blocked" : "passed") : error.InnerException.ToString());

            Assert.Null(error);
            // Handled stays false when the editor lets the key through.
            Assert.False(key.Handled);
        }

        [Fact]
        public void SidePanelsFollowTheGridWhenAnotherUnitIsShown()
        {
            BiddingRankSchemeControl control = ShowControl();
            StrategyControl strategy = Field<StrategyControl>(control, "strategyControl");
            // Before any tree selection, the info panel describes the first keyword in the grid.
            string atStart = PanelText(control);
            TreeView tree = Field<TreeView>(control, "accountTreeList");
            // Single throws unless exactly one node is named "unit1".
            tree.SelectedNode = AllNodes(tree.Nodes).Single(n => n.Text == "unit1");
            // unit1 holds keywords 31 and 32, so two rows mean its load has finished.
            WaitFor(() => Field<DevExpress.XtraGrid.GridControl>(control, "strategyGridControl").RowCount == 2);
            // With both rows selected, the panel switches to the count text "已选择2个关键词".
            Field<DevExpress.XtraGrid.Views.Grid.GridView>(control, "strategyGridView").SelectAll();
            string bothSelected = PanelText(control);

            tree.SelectedNode = AllNodes(tree.Nodes).Single(n => n.Text == "unit2");
            // Selecting unit2 reloads the grid. The wait ends when the panel shows its only
            // keyword.
            WaitFor(() => PanelText(control).Contains("kw three"));
            Console.WriteLine("at start: {0} | two selected: {1} | unit2: {2} | editor keywords: {3}",
                atStart.Split('\r')[0], bothSelected, PanelText(control).Split('\r')[0], string.Join(",", strategy.KeywordList.Select(k => k.Name)));

            Assert.StartsWith("关键词：kw one", atStart);
            Assert.Equal("已选择2个关键词", bothSelected);
            Assert.StartsWith("关键词：kw three", PanelText(control));
            // The strategy editor's keyword list must follow the grid as well, and hold only "kw
            // three".
            Assert.Equal(new[] { "kw three" }, strategy.KeywordList.Select(k => k.Name));
        }

        [Fact]
        public void RegionPickedFromTheListIsStoredForItsSchemeOnly()
        {
            BiddingRankSchemeControl control = ShowControl();
            ImageComboBoxEdit region = Field<ImageComboBoxEdit>(control, "regionCbx");
            // Adds a region with value 1 and image index -1 to the region list.
            region.Properties.Items.Add(new ImageComboBoxItem("北京", 1, -1));
            // what the combo box's drop-down list does when an item is clicked
            typeof(ComboBox).GetMethod("SetSelectedIndex", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(int), typeof(bool) }, null)
                .Invoke(region, new object[] { region.Properties.Items.Count - 1, true });

            // Switching the scheme to 42 reloads the control. The wait requires both the new
            // scheme and a hidden loading panel.
            Field<ImageComboBoxEdit>(control, "schemeICBE").EditValue = 42;
            WaitFor(() => SchemeUtil.GetInstance().Scheme == 42 && !Field<Control>(control, "loadingPnl").Visible);
            object shownFor42 = region.EditValue;
            // Re-reading the settings database shows what was saved, not only what is held in
            // memory.
            ReadSettings();
            Dictionary<int, int> stored = (Dictionary<int, int>)Setting.GetType().GetField("RegionMapping").GetValue(Setting);
            Console.WriteLine("stored: " + string.Join("|", stored.Select(p => p.Key + "," + p.Value)) + "; shown for 42: " + shownFor42);

            // The region chosen under the earlier scheme is stored for scheme 41, while 42 keeps 0
            // and shows 0.
            Assert.Equal(1, stored[41]);
            Assert.Equal(0, stored[42]);
            Assert.Equal(0, shownFor42);
        }

        [Fact]
        public void FetchRankWithNoKeywordSelectedDoesNothing()
        {
            BiddingRankSchemeControl control = ShowControl();
            // With no rows selected, the private FetchRankInfo must return without throwing.
            Field<DevExpress.XtraGrid.Views.Grid.GridView>(control, "strategyGridView").ClearSelection();

            Exception error = Record.Exception(() => typeof(BiddingRankSchemeControl)
                .GetMethod("FetchRankInfo", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, null));
            Console.WriteLine("fetch rank with no selection: " + (error == null ? "no error" : error.InnerException.ToString()));

            Assert.Null(error);
        }
    }
}
