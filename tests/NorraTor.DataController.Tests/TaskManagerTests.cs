/*
 * Exercises the task layer: an AGTask with scopes at three grain levels is written to XML and read
 * back once, and schedules are turned into cron expressions and parsed back. Each test gets a
 * fresh temporary folder, set as DataPath on the process-wide UserInfoHelper along with a user CID
 * before any task is saved. Dispose deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NorraTor.Common;
using NorraTor.DataController.TaskManager;
using NorraTor.Entity;
using NorraTor.Entity.TaskManager;
using Xunit;

namespace NorraTor.DataController.Tests
{
    public class TaskManagerTests : IDisposable
    {
        /// <summary>
        /// A random suffix gives each test instance its own folder.
        /// </summary>
        private readonly string dataPath = Path.Combine(Path.GetTempPath(), "agtask-" + Guid.NewGuid().ToString("N"));

        public TaskManagerTests()
        {
            Directory.CreateDirectory(dataPath);
            UserInfoHelper.GetInstance().Custom.AppInfo = new AGApplicationInfo { DataPath = dataPath };
            // The read-back task is expected to carry this value as its Cid, although the task
            // itself never sets one.
            UserInfoHelper.GetInstance().Account.UserCID = 3;
        }

        public void Dispose()
        {
            Directory.Delete(dataPath, true);
        }

        [Fact]
        public void TaskConfig_SavedToXml_IsReadBackOnce()
        {
            AGTask task = new AGTask { TaskName = "暂停关键词", Pause = true, SendEmail = true, EmailAddress = "a@example.com" };
            task.TaskScope = new List<AGTaskScope>
            {
                new AGTaskScope { Grain = GrainLevel.Level1, AccName = "demo-account" },
                new AGTaskScope { Grain = GrainLevel.Level4, AccName = "demo-account", PlanName = "鲜花速递", UnitName = "玫瑰", Keyword = "玫瑰花", MatchType = "EXACT" },
                new AGTaskScope { Grain = GrainLevel.Level5, AccName = "demo-account", PlanName = "鲜花速递", UnitName = "玫瑰", IdeaId = 4001, IdeaTitle = "{玫瑰花}当天送达", Des1 = "d1", Des2 = "d2", Url = "http://www.example.com/rose" },
            };
            string path = TaskConfigWithXml.SaveAGTaskToXml(task, "task1.xml");

            // Reading consumes the file: the next assertion expects it gone, and a second read
            // must return null.
            AGTask read = TaskConfigWithXml.GetAGReportFromXml(path);
            Assert.False(File.Exists(path));
            Assert.Equal(3, read.Cid);
            Assert.Equal("暂停关键词", read.TaskName);
            Assert.True(read.Pause && read.SendEmail);
            Assert.Equal(AGTask.groupid.SaveLocalTask, read.TaskType);
            // Scopes keep their order and grain, and fields a scope never set, such as the Level1
            // PlanName, come back null.
            Assert.Equal(new[] { 1, 4, 5 }, read.TaskScope.ConvertAll(s => (int)s.Grain));
            Assert.Null(read.TaskScope[0].PlanName);
            Assert.Equal("玫瑰花", read.TaskScope[1].Keyword);
            Assert.Equal("EXACT", read.TaskScope[1].MatchType);
            Assert.Equal(4001, read.TaskScope[2].IdeaId);
            Assert.Equal("http://www.example.com/rose", read.TaskScope[2].Url);
            Assert.Null(TaskConfigWithXml.GetAGReportFromXml(path));
        }

        [Theory]
        [InlineData(Schedule_Type.Daily, "", "0 0 7 * * ?")]
        [InlineData(Schedule_Type.Weekly, "2", "0 0 7 ? * 2")]
        [InlineData(Schedule_Type.Monthly, "15", "0 0 7 15 * ?")]
        public void RepeatingSchedule_BecomesACronExpression_AndComesBack(Schedule_Type type, string recurring, string cron)
        {
            AGTask task = new AGTask();
            task.TaskSchedule.ScheduleType = type;
            // The minutes are dropped: 7:45 gives hour field 7 and minute field 0, as both the
            // expected cron and the read-back 7:00 show.
            task.TaskSchedule.ExcuteTime = new DateTime(2026, 12, 1, 7, 45, 0);
            task.TaskSchedule.ReccurringDate = recurring;
            CronAndUncron.CronSchedule(task);
            Assert.Equal(AGTask.scheduleType.SimpleTrigger, task.CronType);
            Assert.Equal(cron, task.Cronexp);

            AGTask back = new AGTask { Cronexp = task.Cronexp };
            // The reverse path starts from the expression alone, so type, hour and recurring date
            // must all be recoverable from it.
            new CronAndUncron().UnCronexp(back);
            Assert.Equal(type, back.TaskSchedule.ScheduleType);
            Assert.Equal(7, back.TaskSchedule.ExcuteTime.Hour);
            Assert.Equal(0, back.TaskSchedule.ExcuteTime.Minute);
            if (type != Schedule_Type.Daily)
                Assert.Equal(recurring, back.TaskSchedule.ReccurringDate);
        }

        [Fact]
        public void OnceSchedule_HasNoCronExpression()
        {
            // Seeding Cronexp with a value shows that a one-off schedule clears any earlier
            // expression rather than leaving it.
            AGTask task = new AGTask { Cronexp = "old" };
            task.TaskSchedule.ScheduleType = Schedule_Type.Once;
            CronAndUncron.CronSchedule(task);
            Assert.Equal(AGTask.scheduleType.Specific_Date, task.CronType);
            Assert.Equal(string.Empty, task.Cronexp);
        }
    }
}
