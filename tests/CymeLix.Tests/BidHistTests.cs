/*
 * Opens the bid history form, FrmBidHist, over a one-keyword account built by LocalAccount.Create,
 * and reads and sets its private members through reflection. The first test shows the form modally
 * and closes it from a Windows Forms timer once loading ends, then checks the tracking-URL grid.
 * The second shows it without blocking, pumps messages until the mobile history cache is filled,
 * and calls exportHist directly. Each test gets a fresh database from its own constructor, and
 * Dispose hides the form and removes the data folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CymeLix.Dao;
using CymeLix.view;
using NorraTor.Common;
using NorraTor.Entity;
using Xunit;

namespace CymeLix.Tests
{
    /// <summary>
    /// The bid history window over a local Baidu account "acc" (id 7): plan 11, unit 21, keyword 31 "kw one",
    /// whose tracking URL was uploaded once; no bid history.
    /// </summary>
    public class BidHistTests : IDisposable
    {
        /// <summary>
        /// Returned by LocalAccount.Create and deleted in Dispose.
        /// </summary>
        private readonly string dataPath;
        /// <summary>
        /// Set by each test; Dispose hides it only when a test got as far as making it.
        /// </summary>
        private FrmBidHist form;

        public BidHistTests()
        {
            // the user32 stand-in goes beside CymeLix.exe as in the program's folder (the test host runs a shadow copy of it)
            string shadow = Path.Combine(Path.GetDirectoryName(typeof(FrmBidHist).Assembly.Location), "libuser32.so");
            // File.Copy throws if the target exists, so the copy is made only once per shadow
            // folder.
            if (!File.Exists(shadow)) File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libuser32.so"), shadow);
            dataPath = LocalAccount.Create("cymelix-tests",
                "insert into AD1_7(accid,src1,des1,pause,priceRatio) values(7,11,'plan1',0,1)",
                "insert into AD2_7(accid,src1,src2,des2,pause) values(7,11,21,'unit1',0)",
                "insert into AD3_7(accid,src1,src2,src3,des3,matchType,price,pause,status,url) values(7,11,21,31,'kw one','EXACT',2.5,0,'有效','http://www.example.com/a')");
            SQLite.SQLite rankDb = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGBIDDINGRANKDATA);
            // The 1 in this row is what the first test expects to read back as 成功.
            rankDb.ExecuteNonQuery("insert into TRACKINGURL_HISTORY_7 values(null,'2026-12-13 10:00:00',11,21,31,'http://www.example.com/a?kw=31',1,'')");
            rankDb.CloseDB(Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);
        }

        public void Dispose()
        {
            if (form != null) form.Hide();
            try { Directory.Delete(dataPath, true); } catch (IOException) { }
        }

        /// <summary>
        /// GetField gives null for an unknown name, so a misspelt field fails here with a
        /// NullReferenceException.
        /// </summary>
        private T Field<T>(string name)
        {
            return (T)typeof(FrmBidHist).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void UploadRecordsWindowPaintsTheTrackingTabWithItsRows()
        {
            form = new FrmBidHist { LoadType = 2 };
            Control page = Field<Control>("tabPage_refresh"), progress = Field<Control>("progressPanel1");
            int paints = 0;
            page.Paint += (s, e) => paints++;
            Stopwatch watch = Stopwatch.StartNew();
            // This is a Windows Forms timer, so it ticks on the UI thread inside ShowDialog's
            // message loop, which lets it close the form.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The timer waits until the progress panel is hidden and the tab has painted at
                // least once. After 10 seconds it closes the form anyway, and the asserts below
                // then show what had loaded.
                if ((progress.Visible || paints == 0) && watch.ElapsedMilliseconds < 10000) return;
                timer.Stop();
                form.Close();
            };
            timer.Start();

            form.ShowDialog(); // as 上传跟踪URL's 查看上传记录 opens it

            // Read after the dialog has closed; it may be null when loading did not finish.
            IList rows = (IList)Field<DevExpress.XtraGrid.GridControl>("gridControl_refreshHist").DataSource;
            ObmeZoRefreshURLRecord row = rows == null || rows.Count == 0 ? null : (ObmeZoRefreshURLRecord)rows[0];
            // Printed so that a failing run still shows what the form held.
            Console.WriteLine("tab {0}, painted {1} times, rows {2}: {3} {4} {5}", Field<DevExpress.XtraTab.XtraTabControl>("tabControl").SelectedTabPage.Text,
                paints, rows == null ? 0 : rows.Count, row?.Name, row?.URL, row?.IsRefreshSuccess);
            Assert.True(paints > 0);
            Assert.Equal(new object[] { 1, "kw one", "http://www.example.com/a?kw=31", "成功" }, new object[] { rows.Count, row.Name, row.URL, row.IsRefreshSuccess });
        }

        [Fact]
        public void EmptyMobileExportReachesFullProgress()
        {
            // Show does not block, so the test keeps control and pumps messages itself with
            // Application.DoEvents.
            form = new FrmBidHist { LoadType = 1 };
            form.Show();
            Control progress = Field<Control>("progressPanel1");
            Stopwatch watch = Stopwatch.StartNew();
            while ((Field<IList>("cache_bidHistMobile") == null || progress.Visible) && watch.ElapsedMilliseconds < 10000) Application.DoEvents();
            // Export runs with the mobile page selected. Its cache is empty because the account
            // has no bid history.
            Field<DevExpress.XtraTab.XtraTabControl>("tabBidHistory").SelectedTabPage = Field<DevExpress.XtraTab.XtraTabPage>("pageBidHisMobile");
            FrmProgress fp = new FrmProgress("导出");
            // The progress window is set into the private fp field, so the test can read IsDone
            // once the export ends.
            typeof(FrmBidHist).GetField("fp", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, fp);
            string file = Path.Combine(dataPath, "mobile.xlsx");

            // exportHist is private and is called directly with the target file.
            typeof(FrmBidHist).GetMethod("exportHist", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { file });

            Console.WriteLine("mobile rows {0}, file written {1}, progress window done {2}", Field<IList>("cache_bidHistMobile").Count, File.Exists(file), fp.IsDone);
            Assert.True(File.Exists(file));
            // Even with no rows, the export must write the file and bring the progress window to
            // done.
            Assert.True(fp.IsDone);
        }
    }
}
