/*
 * Runs every argument in a list through one function on a SmartThreadPool, keeping at most
 * ConcurrentThreads work items in flight. EnQueueUserWorkItem pushes the arguments onto a stack,
 * tops up the in-flight items, polls until one ends, then calls _checkState to drop finished items
 * and push retry arguments from BidResult back onto the stack. Events let callers veto the run,
 * prepare before it, react to forbidden or repeated download-error results, and learn of
 * interruption or completion. InterruptQueue sets a flag that the loop checks between rounds. A
 * new pool is created on every call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using Amib.Threading;
using CymeLix.Entity;
using NorraTor.Function;

namespace CymeLix.Utils.Common
{
    internal delegate void event_noArgs();
    internal delegate bool event_returnBool_noArgs();
    internal delegate void event_args1(List<IWorkItemResult<Object>> workList);

    class ThreadPoolUtil
    {
        #region fields
        /// <summary>
        /// Created inside EnQueueUserWorkItem, so it is null until the first run.
        /// </summary>
        private SmartThreadPool smartThreadPool = null;
        //线程等待队列
        private List<Object> args = null;
        //是否强制跳出队列，触发中断
        private bool isBreakOutQueue = false;
        #endregion

        #region Events
            public event event_noArgs Interrupted = null;//线程中断事件
            public event event_noArgs AllTaskEndded = null;//所有任务执行完毕触发
            public event event_noArgs ThreadsBeforeStart = null;//线程开始之前
            public event event_noArgs ThreadsAfterEnd = null;//所有线程执行完毕
            public event event_args1 NeedStopped = null;//需要停止的触发
            /// <summary>
            /// When no handler is attached, the run always proceeds.
            /// </summary>
            public event event_returnBool_noArgs CheckExecutable = null;//可执行性检查事件，默认触发可执行
        #endregion
        #region 属性
        /// <summary>
        /// 结束采集任务
        /// </summary>
        public bool IsBreakOutQueue
        {
            // Only InterruptQueue sets this, and nothing in this class clears it. After an
            // interrupt, every later run queues nothing, fires Interrupted and returns false.
            get { return isBreakOutQueue; }
        }

        public int MaxThreads
        {
            get
            {
                // Reading or setting this needs a pool to exist, so it is only valid after
                // EnQueueUserWorkItem has started. A value set here lasts only for the current
                // pool, because the next run resets MaxThreads from _maxThreads.
                return smartThreadPool.MaxThreads;
            }
            set
            {
                smartThreadPool.MaxThreads = value;
            }
        }
        #endregion

        #region cons
        //LIMIT_MIN_THREADS_COUNT为最少工作线程数
        public int _minThreads = 0;
        //LIMIT_MAX_THREADS_COUNT为最大工作线程数
        public int _maxThreads = 0;
        /// <summary>
        /// Target number of work items kept in flight. It is separate from the pool's own thread
        /// limit.
        /// </summary>
        private int concurrentThreads = 0;

        public int ConcurrentThreads
        {
            get
            {
                return concurrentThreads;
            }
            set
            {
                concurrentThreads = value;
            }
        }

        public ThreadPoolUtil(Int32 minWorkThreadCount, Int32 maxWorkThreadCount)
        {
            _minThreads = minWorkThreadCount;
            _maxThreads = maxWorkThreadCount;
            // By default the number of items in flight equals the pool maximum: 10 with the
            // parameterless constructor.
            concurrentThreads = maxWorkThreadCount;
        }
        public ThreadPoolUtil():this(6,10)
        { }
        #endregion

        /// <summary>
        /// Returns true when args is null or empty, or when every argument was processed without
        /// interruption. Returns false when CheckExecutable vetoes the run, when it is interrupted,
        /// or when an exception is caught.
        /// </summary>
        public bool EnQueueUserWorkItem(Amib.Threading.Func<object, object> action, List<Object> args)
        {
            Boolean result = false;
            this.args = args;
            List<IWorkItemResult<Object>> workitemList = new List<IWorkItemResult<object>>();
            Int32 downloadErrCnt = 0;
            try
            {
                if (this.CheckExecutable != null)
                {
                    // A veto returns before any pool is created and before ThreadsBeforeStart or
                    // ThreadsAfterEnd fire.
                    if (!this.CheckExecutable()) return false;
                }
                smartThreadPool = new SmartThreadPool();
                smartThreadPool.MinThreads = this._minThreads;
                smartThreadPool.MaxThreads = this._maxThreads;
                //触发任务开始之前的准备操作
                if (this.ThreadsBeforeStart != null)
                    this.ThreadsBeforeStart();
                if (args != null && args.Count > 0)
                {
                    // The stack reverses the order. For args [a, b, c], c is queued first and a
                    // last.
                    Stack<object> argsStack = new Stack<object>();
                    Int32 lenpj1 = args.Count;
                    for (int pj1 = 0; pj1 < lenpj1; pj1++)
                    {
                        argsStack.Push(args[pj1]);
                    }
                    while (true)
                    {
                        //队列排队
                        Int32 needAddWorkitemCount = this.concurrentThreads - workitemList.Count;//计算出需要补充的队列数量
                        // Example: with concurrentThreads 10 and 4 items still running, up to 6
                        // more are queued. Filling stops early when the stack empties or the
                        // interrupt flag is set.
                        if (needAddWorkitemCount > 0)
                        {
                            for (int pj1 = 0; pj1 < needAddWorkitemCount; pj1++)
                            {
                                if (argsStack.Count == 0 || this.isBreakOutQueue)
                                {
                                    break;
                                }
                                workitemList.Add(smartThreadPool.QueueWorkItem<Object, Object>(action, argsStack.Pop()));
                                // Each queued item adds a half-second pause, so filling 10 slots
                                // takes about 5 seconds.
                                System.Threading.Thread.Sleep(500);
                            }
                        }
                        //执行线程
                        waitAny(workitemList);
                        bool isForbid = false;//是否被禁止工作
                        // downloadErrCnt is passed by reference, so download errors add up across
                        // rounds until a forbidden stop resets them.
                        isForbid = this._checkState(workitemList, argsStack,ref downloadErrCnt);
                        if (isForbid)
                        {
                            downloadErrCnt = 0;//清空网络异常计数
                            //如果IP封禁，则通知外面重建连接，让线程回复正常执行
                            if (this.NeedStopped != null)
                            {
                                // The handler receives the live list of items still in flight. The
                                // following _checkState call removes items that finished during
                                // the handler and requeues their retry arguments. Its return value
                                // is ignored.
                                this.NeedStopped(workitemList);
                                //防止线程逃逸
                                _checkState(workitemList, argsStack,ref downloadErrCnt);
                            }
                        }
                        // The loop ends when no arguments are pending and none are in flight, or
                        // on interrupt.
                        if ((argsStack.Count == 0 && workitemList.Count == 0) || this.isBreakOutQueue)
                        {
                            break;
                        }
                    }
                    CLLog.Error(string.Format("argsStack.Count={0}\tworkitemList.Count={1}\tthis.isBreakOutQueue={2}", argsStack.Count, workitemList.Count, this.isBreakOutQueue.ToString()));

                    if (this.isBreakOutQueue)
                    {
                        // On interrupt, running items are waited for, not cancelled. The pool is
                        // not closed in this branch and result stays false.
                        if(workitemList.Count>0)
                            this.waitAll(workitemList);//等待剩余的任务完成
                        if (this.Interrupted != null)
                            this.Interrupted();//此处切忌不能杀线程，可能此时线程正在执行文件操作，需要等待此操作完成，防止文件锁造成局部程序不能工作
                    }
                    else
                    {
                        result = true;
                        if (this.AllTaskEndded != null)
                            this.AllTaskEndded();
                        // The pool is closed only after a normal, uninterrupted finish.
                        this.ClosePool();
                    }
                }
                else
                {
                    // An empty or null list counts as success with no work queued. By this point
                    // the pool has already been created and ThreadsBeforeStart has fired.
                    result = true;
                }
                
                //触发所有线程执行完毕
                if (this.ThreadsAfterEnd != null)
                    this.ThreadsAfterEnd();
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so the method returns false and
                // ThreadsAfterEnd does not fire.
                CLLog.Error(ex.Message, ex);
            }
            finally
            {
                CLLog.Error("EnQueueUserWorkItem completed...");
            }
            return result;
        }

        /// <summary>
        /// Polls every 500 ms until every item is completed or canceled. compWorkItemList makes
        /// sure each item is counted only once. Returns at once on a null or empty list.
        /// </summary>
        private void waitAll(List<IWorkItemResult<Object>> workitemList)
        {
            CLLog.Error("Invoke ThreadPoolUtil.waitAll");
            try
            {
                if (workitemList == null || workitemList.Count == 0)
                    return;
                int compCnt = workitemList.Count;
                CLLog.Error(string.Concat("workitemList.Count=", compCnt));
                int currentCompCnt = 0;
                List<IWorkItemResult<object>> compWorkItemList = new List<IWorkItemResult<object>>();
                while (true)
                {
                    foreach (var t in workitemList)
                    {
                        if ((t.IsCompleted || t.IsCanceled) && !compWorkItemList.Contains(t))
                        {
                            compWorkItemList.Add(t);
                            currentCompCnt++;
                        }

                    }
                    if (currentCompCnt == compCnt)
                    {
                        break;
                    }
                    System.Threading.Thread.Sleep(500);
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }


        /// <summary>
        /// Returns as soon as any one item is completed or canceled, without removing it. Returns
        /// at once on a null or empty list.
        /// </summary>
        private void waitAny(List<IWorkItemResult<Object>> workitemList)
        {
            try
            {
                if (workitemList != null && workitemList.Count > 0)
                {
                    while (true)
                    {
                        foreach (var t in workitemList)
                        {
                            if (t.IsCompleted||t.IsCanceled)
                            {
                                return;
                            }
                        }
                        Thread.Sleep(500);
                    }
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// 检测采集状态，停止，线程执行，结束
        /// </summary>
        /// <returns></returns>
        private bool _checkState(List<IWorkItemResult<Object>> workItemList, Stack<object> argsStack,ref Int32 downloadErrCnt)
        {
            bool neededStop = false;
            try//将已经执行完得workItem从list集合中去掉
            {
                Int32 workCount = workItemList.Count;
                List<IWorkItemResult<Object>> compWorkItemList = new List<IWorkItemResult<object>>();
                for (int j = 0; j < workCount; j++)
                {
                    IWorkItemResult<Object> workItem = workItemList[j];
                    // Only completed items are collected and removed. Canceled items stay in the
                    // list.
                    if (workItem.IsCompleted)
                    {
                        compWorkItemList.Add(workItem);
                        try {
                            // If the result is not a BidResult, the cast gives null and the next
                            // access throws. The inner catch logs it, and the item is still
                            // removed because it was already collected.
                            BidResult result = workItem.Result as BidResult;
                            if (result.IsNeedRetry)
                            {
                                if (result.IsForbidden) 
                                    neededStop = true;
                                if (result.IsDownloadError)
                                    downloadErrCnt += 1;
                                // The error count must exceed 5, so the sixth download error in a
                                // row of rounds asks for a stop.
                                if (downloadErrCnt > 5)
                                    neededStop = true;
                                // A retry argument goes back on top of the stack, so it is queued
                                // again before older arguments.
                                argsStack.Push(result.Arg);
                            }
                        } catch (Exception ex) {
                            CLLog.Error(ex.Message, ex);
                        }
                    }
                }
                // Removal happens after the scan so the indexed loop over workCount is not
                // disturbed.
                Int32 compCount = compWorkItemList.Count;
                for (int k = 0; k < compCount; k++)
                {
                    workItemList.Remove(compWorkItemList[k]);
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            return neededStop;
        }

        public void InterruptQueue()
        {
            // Only sets the flag. The run notices it while topping up and after the current wait
            // returns, and no running item is cancelled.
            isBreakOutQueue = true;
        }

        public void ClosePool()
        {
            try
            {
                if (this.smartThreadPool != null)
                {
                    // Does nothing when no pool has been created yet.
                    this.smartThreadPool.Shutdown();
                    this.smartThreadPool.Dispose();
                    CLLog.Error("ThreadPool Closed.");
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

    }
}
