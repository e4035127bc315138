/*
 * Uses a single shared manager. AddWaitingTaskInfo enqueues under queueLock and pulses, and the
 * first enqueue also starts the worker thread. run waits on the same lock until the manager is
 * active and the queue is not empty, takes one task, and runs its job outside the lock so
 * producers are not blocked meanwhile. The IsActive setter pulses the lock too, so a paused worker
 * wakes up and checks the state again.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using NorraTor.Entity;
using NorraTor.Function;
using NorraTor.Interface;

namespace NorraTor.DataController.BackGroundPro
{
    /// <summary>
    /// Queue of downloaded reports waiting to be imported. One background thread takes them in
    /// order and hands each to the job of its TaskType (0 revenue, 1 tracking). While IsActive is
    /// false (a download is running) the queue waits.
    /// </summary>
    public class BackGroundProManager
    {
        private static BackGroundProManager instance = null;
        private static object instanceLock = new object();

        private Queue<AGDownLoadInfo> waitingTasks = new Queue<AGDownLoadInfo>();
        private object queueLock = new object();
        private bool isActive = true;
        private Thread worker = null;

        public static BackGroundProManager GetInstance()
        {
            // The lock stops two threads that call at the same time on first use from creating two
            // managers.
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new BackGroundProManager();
                }
            }
            return instance;
        }

        public bool IsActive
        {
            get { return isActive; }
            set
            {
                lock (queueLock)
                {
                    isActive = value;
                    // Setting IsActive to true resumes the worker at once. Setting it to false
                    // only holds back the next dequeue, because a task already taken keeps
                    // running.
                    Monitor.PulseAll(queueLock);
                }
            }
        }

        public void AddWaitingTaskInfo(AGDownLoadInfo info)
        {
            if (info == null) return;
            lock (queueLock)
            {
                waitingTasks.Enqueue(info);
                // The worker is created only once and never leaves its loop, so later enqueues
                // only pulse it.
                if (worker == null)
                {
                    worker = new Thread(run);
                    // As a background thread it does not keep the process alive, and tasks still
                    // queued at exit are not run.
                    worker.IsBackground = true;
                    worker.Start();
                }
                Monitor.PulseAll(queueLock);
            }
        }

        private void run()
        {
            while (true)
            {
                AGDownLoadInfo info;
                lock (queueLock)
                {
                    // The condition is checked again after each wake-up, because a pulse can
                    // arrive while the manager is paused or the queue is empty.
                    while (!isActive || waitingTasks.Count == 0)
                        Monitor.Wait(queueLock);
                    info = waitingTasks.Dequeue();
                }
                try
                {
                    // Runs outside the lock. Any exception from creating or running the job is
                    // logged and the loop goes on. A TaskType that yields a null job drops the
                    // task without logging it.
                    IBackGroundPro pro = BackGroundProFactory.GetInstance().CreateBackGroundPro(info.TaskType);
                    if (pro != null)
                        pro.Run(info);
                }
                catch (Exception e)
                {
                    CLLog.Error("BackGroundProManager.run(): ", e);
                }
            }
        }
    }
}
