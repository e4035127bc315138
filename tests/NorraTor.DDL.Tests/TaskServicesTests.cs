/*
 * Runs the client's task-manager, optimisation and account-structure calls against the backend
 * process shared by the "Backend" collection, signed in as user1 of the fixture's cid. The
 * constructor resets the program-wide signed-in user and seeds one keyword row and one idea row
 * for account 71 into AD_BASE; the structure test reads those rows, and the optimisation test
 * matches keywords against them. The task-group, client-task and optimisation tests create their
 * own records and delete them again, so later tests see only the seeded rows. Everything depends
 * on the collection running these tests one after another, since the signed-in user and backend
 * are shared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using MySql.Data.MySqlClient;
using NorraTor.Common;
using NorraTor.DataController.SEMTool;
using NorraTor.DataController.TaskManager;
using NorraTor.Entity;
using NorraTor.Entity.TaskManager;
using Xunit;

namespace NorraTor.DDL.Tests
{
    /// <summary>
    /// 004's task manager, optimisation and backend account-structure calls as the program makes them, signed in as
    /// user1 of the backend stand-in's customer, over an account tree written through FennoRix for that customer.
    /// </summary>
    [Collection("Backend")]
    public class TaskServicesTests
    {
        private readonly BackendFixture backend;
        /// <summary>
        /// Account id of the seeded rows; every structure and optimisation lookup passes it
        /// together with the fixture's cid.
        /// </summary>
        private const int Accid = 71;

        /// <summary>
        /// xUnit builds a new instance for each test, so this constructor, and with it the seed
        /// statement, runs before every test.
        /// </summary>
        public TaskServicesTests(BackendFixture backend)
        {
            this.backend = backend;
            UserInfoHelper helper = UserInfoHelper.GetInstance();
            // These credentials match the user1 line the fixture wrote into the backend's user
            // file; with another password the calls fail.
            helper.Account.AuthHeader = new AGAuthHeader { UserID = "user1", PassWord = "pw1" };
            // Both cids point at this run's cid, so reads and writes stay on the rows seeded for
            // this run.
            helper.Account.UserCID = backend.Cid;
            helper.Account.CustomerCID = backend.Cid;
            // written straight to MariaDB: once a SOAP client is made, this test host no longer reads the app.config's connection strings
            lock (typeof(TaskServicesTests))
                using (MySqlConnection conn = new MySqlConnection("Server=127.0.0.1;Port=3306;Database=AD_BASE;Uid=fennorix;Pwd=fennorix;SslMode=None;CharSet=utf8mb4"))
                {
                    conn.Open();
                    // Each INSERT ... SELECT ... WHERE NOT EXISTS adds its row only while the
                    // cid/accid pair has none, so repeated constructions keep exactly one keyword
                    // (plan p1, unit u1, src3 s3k1) and one idea (seid i1).
                    MySqlCommand command = new MySqlCommand(@"INSERT INTO AD_BASE.AD3(cid,accid,uid,seid,src1,src2,src3,des1,des2,des3,matchtype,ukey,url,price,miniprice,pause,status,qs,tag,createtime,updatetime)
                        SELECT @cid,@accid,0,'k1','p1','u1','s3k1','鲜花','玫瑰','玫瑰花',1,'s3k1','http://a.test/',2.3,0.3,0,0,5,1,NOW(),NOW() FROM DUAL
                        WHERE NOT EXISTS (SELECT 1 FROM AD_BASE.AD3 WHERE cid=@cid AND accid=@accid);
                        INSERT INTO AD_BASE.Idea(cid,accid,uid,seid,src1,src2,src3,des1,des2,des3,url,pause,status,tag,createtime,updatetime)
                        SELECT @cid,@accid,0,'i1','p1','u1','s3i1','玫瑰当天送达','描述1','描述2','http://a.test/',0,0,0,NOW(),NOW() FROM DUAL
                        WHERE NOT EXISTS (SELECT 1 FROM AD_BASE.Idea WHERE cid=@cid AND accid=@accid);", conn);
                    command.Parameters.AddWithValue("@cid", backend.Cid);
                    command.Parameters.AddWithValue("@accid", Accid);
                    command.ExecuteNonQuery();
                }
        }

        [Fact]
        public void TaskGroup_AddedPausedListedAndDeleted_WithItsTask()
        {
            BaseAGTask tasks = new BaseAGTask();
            AGTaskInfo info = new AGTaskInfo { TaskName = "定时暂停", TaskType = 2, Detail = new[] { "鲜花" },
                AllTaskTime = new List<AGTaskScheduleConfig> { new AGTaskScheduleConfig { RunType = 1, RecurringDate = "1,3" } } };
            // The returned task id keys the group's TaskIDs, the extra schedule and the later
            // read.
            string taskId = tasks.AddTaskInfo(info);
            int groupId = tasks.AddTaskGroup(new AGTaskGroup { TaskName = "组1", TaskIDs = taskId, BeginTime = DateTime.Today, EndTime = DateTime.Today.AddDays(7) });
            // A second schedule for the same task; the read below expects both in the order added:
            // RunType 1 from the task info, then this RunType 2.
            Assert.True(tasks.AddTaskScheduleConfig(new AGTaskScheduleConfig { TaskID = taskId, RunType = 2, RecurringDate = "5" }) > 0);
            // The call returns the changed-row count, 1; the listing must then show Pause 1.
            Assert.Equal(1, tasks.UpdateTaskGroupPause(groupId, 1));

            AGTaskGroup listed = tasks.GetAGTaskGroupData().Single(g => g.ID == groupId);
            AGTaskInfo read = tasks.GetAllTaskInfoData(taskId);
            Console.WriteLine("task group {0} {1} pause={2} tasks={3}; task {4}: {5} schedules {6}", listed.ID, listed.TaskName, listed.Pause, listed.TaskIDs,
                read.TaskID, read.TaskName, string.Join("|", read.AllTaskTime.Select(t => t.RunType + ":" + t.RecurringDate)));
            // Name, pause and task ids are compared in one array so a failure shows all three.
            Assert.Equal(new object[] { "组1", 1, taskId }, new object[] { listed.TaskName, listed.Pause, listed.TaskIDs });
            Assert.Equal(new[] { "1:1,3", "2:5" }, read.AllTaskTime.Select(t => t.RunType + ":" + t.RecurringDate));
            Assert.Equal(new[] { "鲜花" }, read.Detail);

            // Deleting with the task id removes the task as well as the group, which is why the
            // read below gives null.
            Assert.Equal(1, tasks.DelTaskGroup(groupId, taskId));
            Assert.DoesNotContain(tasks.GetAGTaskGroupData(), g => g.ID == groupId);
            // a task the backend does not hold: it answers FAIL and the client gives null
            Assert.Null(tasks.GetAllTaskInfoData(taskId));
        }

        [Fact]
        public void ClientTask_AddedWithTrigger_ChangedPausedReadAndDeleted()
        {
            DataReader reader = new DataReader();
            // The cid in the name makes it unique per run, so Single finds only this test's entry
            // even if an earlier run left one behind.
            AGTaskListClass entry = new AGTaskListClass { Appid = 2, Name = "暂停任务" + backend.Cid, Groupid = AGTask.groupid.accountPause,
                CronType = AGTask.scheduleType.SimpleTrigger, Cronexp = "0 0 7 * * ?", SenEmail = true, EmailAddress = "a@example.com" };
            entry.Schedule.StartDate = new DateTime(2026, 12, 20, 7, 0, 0);
            entry.Schedule.EndDate = new DateTime(2027, 1, 20);
            // The entry sets no cid; the converted task must carry the cid the constructor placed
            // on the signed-in user.
            AGTask task = TaskListClassToAGTask.TaskInfoToTask(entry);
            task.JobKey = "job" + backend.Cid;
            Assert.Equal(backend.Cid, task.Cid);
            Assert.True(reader.AddTaskConifg(task));

            AGTaskListClass listed = reader.GetClientTaskBindingList().Single(t => t.Name == entry.Name);
            Console.WriteLine("client task {0}: cron {1}, next {2}, status {3}, paused {4}", listed.Name, listed.Cronexp, listed.NextTime, listed.Status, listed.Pause);
            // A new task lists as status 1, not paused, with its next run at the schedule's start
            // date.
            Assert.Equal(new object[] { "0 0 7 * * ?", entry.Schedule.StartDate, 1, false }, new object[] { listed.Cronexp, listed.NextTime, listed.Status, listed.Pause });
            // Before the trigger fires, the result check reports only a waiting detail.
            Assert.Equal("正在等待；", reader.CheckTaskResult(TaskListClassToAGTask.TaskInfoToTask(listed)).Single().ResultDetail);

            AGTask changed = TaskListClassToAGTask.TaskInfoToTask(listed);
            changed.Cronexp = "0 30 8 * * ?";
            changed.TaskSchedule.StartDate = new DateTime(2026, 12, 21, 8, 30, 0);
            Assert.True(reader.UpdateTaskConfig(changed));
            // Passing true pauses the task; the re-read below expects Pause true.
            Assert.True(reader.UpdateTaskConfigStatus(listed, true));
            BindingList<AGTaskListClass> bound = new BindingList<AGTaskListClass>();
            // This overload fills the given list instead of returning a new one.
            reader.BindingTaskConfList(bound);
            AGTaskListClass again = bound.Single(t => t.Name == entry.Name);
            Console.WriteLine("changed: cron {0}, start {1}, paused {2}", again.Cronexp, again.Schedule.StartDate, again.Pause);
            Assert.Equal(new object[] { "0 30 8 * * ?", changed.TaskSchedule.StartDate, true }, new object[] { again.Cronexp, again.Schedule.StartDate, again.Pause });
            // The group must survive the round trip from task back to list entry.
            Assert.Equal(TaskListClassToAGTask.TaskToTaskList(changed).Groupid, again.Groupid);

            Assert.True(reader.DeleteTaskConfig(again));
            Assert.DoesNotContain(reader.GetClientTaskBindingList(), t => t.Name == entry.Name);
            // A second delete of the same task returns false, as nothing is left to delete.
            Assert.False(reader.DeleteTaskConfig(again));
        }

        [Fact]
        public void TaskScope_UploadedToTheFileServer_IsFetchedAndUnzipped()
        {
            string dataPath = Path.Combine(Path.GetTempPath(), "tasks-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataPath);
            // The upload runs with a new, empty data folder set on the shared settings, so files
            // from other runs are not mixed in.
            UserInfoHelper.GetInstance().Custom.AppInfo = new AGApplicationInfo { DataPath = dataPath };
            AGTask task = new AGTask { AppId = 2, Cid = backend.Cid, TaskName = "暂停关键词", TaskType = AGTask.groupid.accountPause, EmailAddress = "a@example.com" };
            List<AGTaskScope> scope = new List<AGTaskScope> { new AGTaskScope { Grain = GrainLevel.Level4, AccName = "demo-account", PlanName = "鲜花", UnitName = "玫瑰", Keyword = "玫瑰花", MatchType = "EXACT" } };

            // On success the upload also sets task.ScopeUrl, which the download below reads from.
            Assert.True(new FileZipAndUnzip().XmlToZipAndWeb(task, true, scope));
            Console.WriteLine("scope url " + task.ScopeUrl);
            AGTask fetched = FileZipAndUnzip.DownLoadUrlToTaskScope(task.ScopeUrl, 2, 2);
            Console.WriteLine("scope url {0}; fetched {1}: {2}", task.ScopeUrl, fetched.TaskName, fetched.TaskScope.Single().Keyword);
            // The URL points at the shared backend's download page, so the scope went through that
            // process.
            Assert.StartsWith("http://127.0.0.1:18086/DownLoad.aspx/", task.ScopeUrl);
            Assert.Equal("玫瑰花", fetched.TaskScope.Single().Keyword);
        }

        [Fact]
        public void Optimisation_WithAttributeAndKeyword_AddedReadAndRemoved()
        {
            BaseSEMOptimizing optimizing = new BaseSEMOptimizing();
            DataReader reader = new DataReader();
            // The cid in the name keeps it unique per run; the returned uid identifies the
            // optimisation in every call below.
            int uid = optimizing.AddOpt("优化" + backend.Cid);
            // GetAllOpt gives uid and uname as string columns, hence the cast and the
            // uid.ToString() comparison.
            Assert.Contains(optimizing.GetAllOpt().Rows.Cast<DataRow>(), r => (string)r["uid"] == uid.ToString() && (string)r["uname"] == "优化" + backend.Cid);
            Assert.Equal(1, optimizing.AddOptAttrib(uid, "lv", "3"));
            Assert.Equal("3", optimizing.GetOptAttribData(uid).Single().ParamValue);

            AGDescription rose = new AGDescription { Accid = Accid, Des1 = "鲜花", Des2 = "玫瑰", Des3 = "玫瑰花", MatchType = 1 };
            AGDescription none = new AGDescription { Accid = Accid, Des1 = "鲜花", Des2 = "玫瑰", Des3 = "没有的词", MatchType = 1 };
            // One result per keyword: 1 for rose, which matches the seeded keyword, 0 for none,
            // which matches no row and so adds nothing.
            Assert.Equal(new[] { 1, 0 }, optimizing.AddOptKw(uid, new List<AGDescription> { rose, none }));
            AGDescription kept = reader.GetOptKwData(uid).Single();
            Console.WriteLine("optimisation {0}: keyword {1} price {2} ukey {3}; in {4}", uid, kept.Des5, kept.Price, kept.Ukey, string.Join(",", optimizing.GetUkeyKw(new[] { kept.Ukey })));
            Assert.Equal("玫瑰花", kept.Des5);
            // Looking the keyword's ukey back up gives only this optimisation's id.
            Assert.Equal(uid.ToString(), optimizing.GetUkeyKw(new[] { kept.Ukey }).Single());

            Assert.Equal(new[] { 1 }, optimizing.DelOptKw(uid, new List<AGDescription> { rose }));
            Assert.Empty(reader.GetOptKwData(uid));
            // Cleanup order: keywords first, then the attribute, then the optimisation itself.
            Assert.Equal(1, optimizing.DelOptAttrib(uid, "lv", "3"));
            Assert.Equal(1, optimizing.DelOpt(uid));
            Assert.DoesNotContain(optimizing.GetAllOpt().Rows.Cast<DataRow>(), r => (string)r["uid"] == uid.ToString());
        }

        [Fact]
        public void AccountStructure_KeywordAndIdea_ReadByUnitAndBySrc3()
        {
            BaseAGTask tasks = new BaseAGTask();
            // The plan name, stored as des1 in the seed, comes back in Des3.
            Assert.Equal("鲜花", tasks.GetPlan(Accid).Single().Des3);
            // The keyword is found by plan src1 p1 and unit src2 u1, as seeded.
            AGDescription keyword = tasks.GetKW(Accid, "p1", "u1").Single();
            AGDescription idea = tasks.GetIdea(Accid, "p1", "u1").Single();
            // Looking up by plan, unit and keyword names gives the keyword's src3, which is also
            // what the keyword read returns as Ukey.
            string[] src3 = new BaseSEMOptimizing().GetSrc3ByKeyWord(new List<AGDescription> { new AGDescription { Accid = Accid, Des1 = "鲜花", Des2 = "玫瑰", Des3 = "玫瑰花" } });
            string[] ideaSrc3 = new BaseSEMOptimizing().GetSrc3ByIdea(new List<AGDescription> { new AGDescription { Accid = Accid, Seid = "i1" } });
            Console.WriteLine("keyword {0} src3 {1} price {2}; idea {3} src3 {4}", keyword.Des5, keyword.Ukey, keyword.Price, idea.Des3, idea.Ukey);
            // The price is rounded before comparing so a value read back from the database matches
            // the seeded 2.3 exactly.
            Assert.Equal(new object[] { "玫瑰花", 2.3 }, new object[] { keyword.Des5, Math.Round(keyword.Price, 2) });
            Assert.Equal(keyword.Ukey, src3.Single());
            Assert.Equal(idea.Ukey, ideaSrc3.Single());
            Assert.Equal("玫瑰花", new DataReader().GetKWInfoByUkey(src3).Single().Des5);
            // a unit that holds nothing gives an empty list, a keyword that is not there an empty src3
            Assert.Empty(tasks.GetKW(Accid, "p1", "nounit"));
            Assert.Equal(new[] { "" }, new BaseSEMOptimizing().GetSrc3ByKeyWord(new List<AGDescription> { new AGDescription { Accid = Accid, Des1 = "鲜花", Des2 = "玫瑰", Des3 = "x" } }));
        }
    }
}
