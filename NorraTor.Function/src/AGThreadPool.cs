/*
 * Throttles the submission of a list of arguments to a SmartThreadPool: each argument is queued
 * with the same action, a bounded number stay in flight, and the calling thread sleeps after each
 * submission and blocks until the whole list has run. QueueUserWorkItem caps in-flight items at
 * the pool's MaxThreads and paces them with the Frequency delay. EnQueueUserWorkItem caps them at
 * its frequency argument, paces them at 500 ms, and then either closes the pool or raises
 * Interrupted. Both loops share itemList, args and the breakYn flag, which InterruptQueue sets
 * from another thread to stop further submissions.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Amib.Threading;
using Amib.Threading.Internal;

namespace NorraTor.Function
{
    public class AGThreadPool
    {
        private SmartThreadPool smartThreadPool = null;
        /// <summary>
        /// iSleepTime is the pause in milliseconds after each submission in QueueUserWorkItem; it
        /// stays at 100 until Frequency is assigned.
        /// </summary>
        private int iFrequency = 10;
        private int iSleepTime = 100;
        private List<object> args = null;
        private bool isCompleted = false;
        /// <summary>
        /// Set by InterruptQueue and checked after each wait in both submission loops; nothing here
        /// clears it, so once set it stays set for this instance.
        /// </summary>
        private bool breakYn = false;
        /// <summary>
        /// Holds the results of items that have been queued but not yet seen as completed; each
        /// submission method rebuilds it at the start.
        /// </summary>
        private List<IWorkItemResult> itemList = null;

        public AGThreadPool()
        {
            this.smartThreadPool = new SmartThreadPool();
            this.smartThreadPool.MinThreads = 6;
            this.smartThreadPool.MaxThreads = 20;
        }

        public AGThreadPool(int minWorkThreadCount, int maxWorkThreadCount)
        {
            this.smartThreadPool = new SmartThreadPool();
            this.smartThreadPool.MinThreads = minWorkThreadCount;
            this.smartThreadPool.MaxThreads = maxWorkThreadCount;
        }

        /// <summary>
        /// 执行频率，默认为10次/分
        /// </summary>
        public int Frequency
        {
            set
            {
                this.iFrequency = value;
                // Converts runs per minute into a pause in milliseconds: 10 gives 6000 ms, while
                // 1000 gives 60, which is raised to the 100 ms floor; a value of 0 throws
                // DivideByZeroException.
                this.iSleepTime = 60000 / this.iFrequency;
                if (this.iSleepTime < 100)
                {
                    this.iSleepTime = 100;
                }
            }
            get
            {
                return this.iFrequency;
            }
        }

        public bool IsCompleted
        {
            set
            {
                this.isCompleted = value;
            }
            get
            {
                return this.isCompleted;
            }
        }

        /// <summary>
        /// 队列处理程序
        /// </summary>
        /// <param name="action">当执行线程的作业项为null时, 线程池所调用的方法或线程池调用的方法</param>
        /// <param name="args">输入参数</param>
        public int QueueUserWorkItem(Action<object> action, List<object> args)
        {
            this.args = args;

            // Returns 1 straight away for a null or empty list, the same value as after a full
            // run.
            if (this.args == null || this.args.Count == 0) return 1;

            int currentWorkItemCount = 0;
            int submitedCount = 0;
            int maxResStatus = this.smartThreadPool.MaxThreads;
            this.itemList = new List<IWorkItemResult>();
            this.isCompleted = false;

            try
            {
                while (true)
                {
                    // Tops up the in-flight set to MaxThreads: with 20 allowed and 5 still
                    // running, up to 15 more arguments are queued, each followed by an iSleepTime
                    // pause.
                    if (currentWorkItemCount < maxResStatus)
                    {
                        int addCount = maxResStatus - currentWorkItemCount;
                        for (int j = 0; j < addCount; j++)
                        {
                            // Reaching the end of the list marks the queue complete. submitedCount
                            // still grows by the full addCount, which only keeps later passes past
                            // the end so that they queue nothing.
                            if (submitedCount + j >= args.Count)
                            {
                                this.isCompleted = true;
                                break;
                            }

                            this.itemList.Add(smartThreadPool.QueueWorkItem(action, args[submitedCount + j]));

                            Thread.Sleep(iSleepTime);
                        }
                        submitedCount += addCount;
                    }

                    // Blocks until at least one tracked item finishes. Completed items are then
                    // removed in a second pass, so the list is not modified while it is being
                    // scanned.
                    SmartThreadPool.WaitAny(this.itemList.ToArray());

                    int count = this.itemList.Count;
                    List<IWorkItemResult> deleteList = new List<IWorkItemResult>();
                    for (int i = 0; i < count; i++)
                    {
                        IWorkItemResult item = this.itemList[i];
                        if (item.IsCompleted) deleteList.Add(item);
                    }
                    int deleteCount = deleteList.Count;
                    for (int i = 0; i < deleteCount; i++)
                    {
                        this.itemList.Remove(deleteList[i]);
                    }

                    currentWorkItemCount = this.itemList.Count;

                    // Exits once every argument has been queued and has finished, or as soon as
                    // InterruptQueue has been called; items still running at an interrupt are not
                    // waited for here.
                    if (this.isCompleted && currentWorkItemCount == 0 || this.breakYn)
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception ends the loop and is only logged; the method still returns 1.
                CLLog.Error(e.Message, e);
            }
            return 1;
        }

        /// <summary>
        /// 按指定的频率（执行次数/分钟）密集执行任务
        /// </summary>
        /// <param name="action">需要执行的方法</param>
        /// <param name="args">方法的参数集合</param>
        /// <param name="frequency">执行频率</param>
        /// <returns></returns>
        public bool EnQueueUserWorkItem(Action<object> action, List<object> args, int frequency)
        {
            // Returns true when the list is null or empty or when every item ran to completion,
            // and false after an interrupt or an exception.
            bool queueFinishedYn = false;
            bool result = false;
            this.args = args;
            this.itemList = new List<IWorkItemResult>();
            try
            {
                if (args != null && args.Count > 0)
                {
                    int submitedCount = 0;
                    while (true)
                    {
                        // Here frequency bounds the number of in-flight items, not runs per
                        // minute: with frequency 3 and one item running, two more are queued, each
                        // followed by a fixed 500 ms pause.
                        int addCount = frequency - itemList.Count;
                        if (addCount > 0)
                        {
                            for (int j = 0; j < addCount; j++)
                            {
                                if (submitedCount + j >= args.Count)
                                {
                                    queueFinishedYn = true;
                                    break;
                                }

                                this.itemList.Add(smartThreadPool.QueueWorkItem(action, args[submitedCount + j]));

                                Thread.Sleep(500);
                            }
                            submitedCount += addCount;
                        }

                        // Uses the polling waitAny below instead of SmartThreadPool.WaitAny.
                        waitAny(this.itemList);

                        int count = itemList.Count;
                        List<IWorkItemResult> deleteList = new List<IWorkItemResult>();
                        for (int i = 0; i < count; i++)
                        {
                            IWorkItemResult item = this.itemList[i];
                            if (item.IsCompleted) deleteList.Add(item);
                        }
                        int deleteCount = deleteList.Count;
                        for (int i = 0; i < deleteCount; i++)
                        {
                            this.itemList.Remove(deleteList[i]);
                        }

                        if ((queueFinishedYn && itemList.Count == 0) || this.breakYn)
                        {
                            break;
                        }
                    }

                    // On interrupt, waits for the items already queued to finish before raising
                    // Interrupted, and leaves the pool open; only a run that finishes every
                    // argument closes the pool.
                    if (this.breakYn)
                    {
                        SmartThreadPool.WaitAll(this.itemList.ToArray());

                        #region 执行中断方法
                        if (interruptedHandlers != null) interruptedHandlers();
                        #endregion
                    }
                    else
                    {
                        result = true;
                        //如果所有方法正常执行完成此线程池可直接关闭
                        ClosePool();
                    }
                }
                else
                {
                    result = true;
                }
            }
            catch (Exception e)
            {
                CLLog.Error(e.Message, e);
            }

            return result;
        }

        public void Cancel()
        {
            this.smartThreadPool.Cancel();
        }

        public void InterruptQueue()
        {
            this.breakYn = true;
        }

        /// <summary>
        /// 关闭线程池中正在执行的任务，直接关闭调用程序
        /// </summary>
        public void CancelExcution()
        {
            // Unlike Cancel, this passes true to the pool's Cancel and logs any exception instead
            // of letting it propagate.
            try
            {
                this.smartThreadPool.Cancel(true);
            }
            catch (Exception e)
            {
                CLLog.Error(e.Message, e);
            }
        }

        public void ClosePool()
        {
            try
            {
                // Shuts the pool down and disposes of it; the confirmation message is written at
                // Error level.
                if (this.smartThreadPool != null)
                {
                    this.smartThreadPool.Shutdown();
                    this.smartThreadPool.Dispose();

                    CLLog.Error("ThreadPool Closed.");
                }
            }
            catch (Exception e)
            {
                CLLog.Error(e.Message, e);
            }
        }

        /// <summary>
        /// 异步操作任意一个完成便退出
        /// </summary>
        /// <param name="workitemList"></param>
        private void waitAny(List<IWorkItemResult> workitemList)
        {
            try
            {
                // Polls every 500 ms until any item is completed or canceled, with no timeout; it
                // returns at once for a null or empty list.
                if (workitemList != null && workitemList.Count > 0)
                {
                    while (true)
                    {
                        foreach (IWorkItemResult<object> item in workitemList)
                        {
                            if (item.IsCompleted || item.IsCanceled)
                            {
                                return;
                            }
                        }

                        Thread.Sleep(500);
                    }
                }
            }
            catch (Exception e)
            {
                CLLog.Error(e.Message, e);
            }
        }

        public delegate void eventFunc();
        private eventFunc interruptedHandlers;
        /// <summary>
        /// The custom accessors store handlers in interruptedHandlers, which EnQueueUserWorkItem
        /// invokes only on the interrupt path after WaitAll.
        /// </summary>
        public event eventFunc Interrupted { add { interruptedHandlers += value; } remove { interruptedHandlers -= value; } }
    }
}
