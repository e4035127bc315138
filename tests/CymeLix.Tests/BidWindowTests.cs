/*
 * Tests drive FrmBid through its private controls, reached by reflection, and then read the timed
 * task back from the settings database to see what the window stored. The constructor builds a new
 * data folder through LocalAccount.Create and loads the settings into memory through
 * Setting_Dao.GetValsaTiaSettings. Dispose deletes that folder. Each test changes control values
 * inside a using block and reads the stored task only after the window has been disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CymeLix.Dao;
using CymeLix.Entity;
using CymeLix.Utils.Common;
using CymeLix.view;
using NorraTor.Common;
using NorraTor.Entity;
using Xunit;

namespace CymeLix.Tests
{
    /// <summary>
    /// FrmBid's 每天定时执行 setting as the timed bidding task (TimingBidTask) that the main window's
    /// timing manager runs: the window over a local account "acc" (id 7) with no strategies.
    /// </summary>
    public class BidWindowTests : IDisposable
    {
        private readonly string dataPath;
        /// <summary>
        /// The assembly that holds GlobalSetting, used to look up DAO types by name instead of by
        /// compile-time reference.
        /// </summary>
        private static readonly Assembly Program = typeof(GlobalSetting).Assembly;

        public BidWindowTests()
        {
            dataPath = LocalAccount.Create("cymelix-bidwindow");
            // Passing true to Activator.CreateInstance lets it use a non-public parameterless
            // constructor.
            object settingDao = Activator.CreateInstance(Program.GetType("CymeLix.Dao.Setting_Dao"), true);
            settingDao.GetType().GetMethod("GetValsaTiaSettings").Invoke(settingDao, null);
        }

        public void Dispose()
        {
            try { Directory.Delete(dataPath, true); } catch (IOException) { }
        }

        private static T Control<T>(FrmBid frm, string name)
        {
            // GetField returns null for an unknown name, so a misspelled control name ends in a
            // NullReferenceException, not a failed assertion.
            return (T)typeof(FrmBid).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
        }

        private static TimingTaskInfo StoredTask()
        {
            // A new DAO is made on every call, so each read comes from the database and not from
            // any window state.
            object dao = Activator.CreateInstance(Program.GetType("CymeLix.Dao.TimingTask_Dao"), true);
            return (TimingTaskInfo)dao.GetType().GetMethod("GetTimingTaskInfoFromDB").Invoke(dao, null);
        }

        [Fact]
        public void DailyCustomTime_IsStoredAsTheTimedTask()
        {
            using (FrmBid frm = new FrmBid())
            {
                Control<CheckBox>(frm, "custom_check").Checked = true;
                // Today at 20:24, which the window is expected to store as the rule
                // "1|20:24:00||".
                Control<DateTimePicker>(frm, "customtimepicker").Value = DateTime.Today.AddHours(20).AddMinutes(24);
                Control<CheckBox>(frm, "isdayexcute_checkbox").Checked = true;
            }

            TimingTaskInfo task = StoredTask();
            // RunningTime is recomputed from the stored rule, so the check below tests the rule's
            // own next-run logic.
            task.RunningTime = task.GetRunTime();
            Console.WriteLine("stored: rule {0}, scheme {1}, region {2}, status {3}, next run {4}", task.TimingRule, task.SchemeId, task.RegionId, task.Status, task.RunningTime);
            Assert.Equal(new object[] { "1|20:24:00||", SchemeUtil.GetInstance().Scheme, 0, true }, new object[] { task.TimingRule, task.SchemeId, task.RegionId, task.TimerValid });
            DateTime today = DateTime.Today.AddHours(20).AddMinutes(24);
            // If 20:24 has already passed today, the next run is tomorrow. For example, a run at
            // 21:00 expects tomorrow at 20:24.
            Assert.Equal(today > DateTime.Now ? today : today.AddDays(1), task.RunningTime);
        }

        [Fact]
        public void StoredTask_ShowsInTheNextWindow_HourChosen_UncheckDeletes()
        {
            using (FrmBid frm = new FrmBid())
            {
                Control<CheckBox>(frm, "isdayexcute_checkbox").Checked = true;
                // Index 8 of the hour list is expected to come back as the rule "1|8:00:00||".
                Control<ComboBox>(frm, "timeComboBox").SelectedIndex = 8;
            }
            Console.WriteLine("stored: " + StoredTask().TimingRule);
            Assert.Equal("1|8:00:00||", StoredTask().TimingRule);

            // A second window must show the stored task: daily checked, hour 8, and the
            // custom-time box unchecked because the hour came from the list.
            using (FrmBid frm = new FrmBid())
            {
                bool daily = Control<CheckBox>(frm, "isdayexcute_checkbox").Checked;
                int hour = Control<ComboBox>(frm, "timeComboBox").SelectedIndex;
                Console.WriteLine("next window: 每天定时执行 {0}, hour {1}, 自定义时间 {2}", daily, hour, Control<CheckBox>(frm, "custom_check").Checked);
                Assert.Equal(new object[] { true, 8, false }, new object[] { daily, hour, Control<CheckBox>(frm, "custom_check").Checked });

                // Unchecking the daily box in the reopened window must leave the stored task with
                // TimerValid false.
                Control<CheckBox>(frm, "isdayexcute_checkbox").Checked = false;
            }
            Console.WriteLine("after unchecking: status {0}, rule '{1}'", StoredTask().Status, StoredTask().TimingRule);
            Assert.False(StoredTask().TimerValid);
        }
    }
}
