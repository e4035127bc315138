/*
 * Schedules the timed bidding task with a single one-shot timer. InitTimer creates the timer
 * stopped, InitTimingTaskInfo sets the task, and TimerStart then arms the timer for the task's
 * running time. After each firing, TimerChangeNextRunningTime stores the last run time in SQLite,
 * asks the task for its next time and arms the timer again. A missed run can be detected and
 * offered to the user, and bidding reported by the crawler's backend browser can be checked first.
 */
using System;
using System.Data.SQLite;
using System.Threading;
using System.Windows.Forms;
using NorraTor.Common;
using NorraTor.Function;
using CymeLix.Dao;
using CymeLix.Entity;
using CymeLix.view.Forms;

namespace CymeLix.Utils.Common
{
    /// <summary>
    /// 定时竞价任务管理：一个计时器，在定时任务的下次运行时间触发一次回调，
    /// 回调执行完后由 TimerChangeNextRunningTime 排下一次。
    /// </summary>
    public class TimingTaskManager
    {
        private static TimingTaskManager instance = null;
        private static readonly object locker = new object();

        /// <summary>
        /// Every Change call passes Timeout.Infinite as the period, so each arming fires the
        /// callback at most once, on a thread-pool thread.
        /// </summary>
        private System.Threading.Timer timer = null;
        private TimingTaskInfo timingTaskInfo = null;

        private TimingTaskManager()
        {
        }

        public static TimingTaskManager GetInstance()
        {
            if (instance == null)
            {
                lock (locker)
                {
                    if (instance == null)
                        instance = new TimingTaskManager();
                }
            }
            return instance;
        }

        /// <summary>
        /// 当前的定时任务
        /// </summary>
        public TimingTaskInfo TimingTaskInfo
        {
            get { return timingTaskInfo; }
        }

        /// <summary>
        /// 建立计时器（未启动），到点时调用 callback
        /// </summary>
        public void InitTimer(TimerCallback callback)
        {
            // Disposing the old timer means a second InitTimer replaces the callback instead of
            // leaving two timers running.
            if (timer != null) timer.Dispose();
            timer = new System.Threading.Timer(callback, null, Timeout.Infinite, Timeout.Infinite);
        }

        public void InitTimingTaskInfo(TimingTaskInfo info)
        {
            timingTaskInfo = info;
        }

        /// <summary>
        /// 是否有错过的定时任务：运行时间已过而尚未执行
        /// </summary>
        public bool IsSomeTimingTaskNotExecute
        {
            get
            {
                // MinValue stands for no scheduled time, so it never counts as missed, and a
                // paused task is never reported.
                return timingTaskInfo != null && timingTaskInfo.TimerValid
                    && timingTaskInfo.RunningTime != DateTime.MinValue
                    && timingTaskInfo.RunningTime < DateTime.Now;
            }
        }

        /// <summary>
        /// 是否有正在进行的竞价或获取排名（此时定时任务不执行）
        /// </summary>
        public bool IsContainsBlockTask
        {
            get { return CrawlUtil.GetInstance().GetWebClient().IsBidding; }
        }

        /// <summary>
        /// 提示用户错过了定时竞价：选择继续则立即执行，忽略则等下一次运行时间。
        /// </summary>
        public void AskToExecTimingTaskNow()
        {
            // Shows a modal form and uses timer and timingTaskInfo directly, so InitTimer and
            // InitTimingTaskInfo must have run first.
            using (FrmTimingMiss frm = new FrmTimingMiss())
            {
                frm.MissTiming = timingTaskInfo.RunningTime;
                if (frm.ShowDialog() == DialogResult.Yes)
                {
                    // A due time of 0 fires the callback right away.
                    timer.Change(0, Timeout.Infinite);
                }
                else
                {
                    // Choosing to ignore records now as the last run time, so the skipped run is
                    // stored as handled before the next time is computed.
                    timingTaskInfo.LastRunTime = DateTime.Now.ToString();
                    TimerChangeNextRunningTime();
                }
            }
        }

        /// <summary>
        /// 计时器在任务的运行时间触发；没有运行时间（MinValue）或任务暂停时不启动。
        /// </summary>
        public void TimerStart()
        {
            if (timer == null || timingTaskInfo == null || !timingTaskInfo.TimerValid)
                return;
            if (timingTaskInfo.RunningTime == DateTime.MinValue)
            {
                timer.Change(Timeout.Infinite, Timeout.Infinite);
                return;
            }
            // Time left until the run. A past time is clamped to 0 so a late start fires at once;
            // for example, a running time 3 s ago gives -3000 ms, which becomes 0.
            double due = (timingTaskInfo.RunningTime - DateTime.Now).TotalMilliseconds;
            if (due < 0) due = 0;
            // System.Threading.Timer accepts at most 4294967294 ms (about 49 days)
            if (due > 4294967294d) due = 4294967294d;
            timer.Change((long)due, Timeout.Infinite);
            CLLog.Info(string.Format("定时竞价下次运行时间：{0}", timingTaskInfo.RunningTime));
        }

        /// <summary>
        /// 执行完一次后，保存上次运行时间，计算下次运行时间并重新启动计时器
        /// </summary>
        public void TimerChangeNextRunningTime()
        {
            if (timingTaskInfo == null) return;
            saveLastRunTime();
            // The next time comes from the task object. If it is MinValue, TimerStart stops the
            // timer instead of arming it.
            timingTaskInfo.RunningTime = timingTaskInfo.GetNextRunTime();
            TimerStart();
        }

        // the next start then knows this run was not missed
        private void saveLastRunTime()
        {
            // Updates lastRunTime for this task id in one transaction and closes the database in
            // finally. Failures are only logged, so scheduling goes on with the old value stored.
            SQLite.SQLite db = null;
            try
            {
                db = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGBIDDINGRANKDATA);
                string sql = string.Format("update {0} set lastRunTime=@lastRunTime where id=@id", GlobalSetting.TimingBidTaskTable);
                db.Transaction(new string[] { sql }, new SQLiteParameter[][] { new SQLiteParameter[] {
                    new SQLiteParameter("lastRunTime", timingTaskInfo.LastRunTime), new SQLiteParameter("id", timingTaskInfo.Id) } });
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            finally
            {
                if (db != null) db.CloseDB(Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);
            }
        }

        /// <summary>
        /// 阻塞定时任务的操作（如下载账户）结束后，重新启动计时器
        /// </summary>
        public void BlockTimingTaskEnd()
        {
            // Arms the timer again from the current task state, so a run time that passed during
            // the blocking operation fires immediately.
            TimerStart();
        }
    }
}
