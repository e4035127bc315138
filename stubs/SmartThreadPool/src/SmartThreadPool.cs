// Stand-in for the SmartThreadPool library (Amib.Threading): a small thread pool. Work items wait in a
// queue; worker threads are started on demand up to MaxThreads, MinThreads of them stay when idle.
using System;
using System.Collections.Generic;
using System.Threading;
using Amib.Threading.Internal;

namespace Amib.Threading
{
    public class SmartThreadPool : IDisposable
    {
        private const int IdleTimeout = 60000;

        private readonly object sync = new object();
        private readonly Queue<IWorkItem> queue = new Queue<IWorkItem>();
        private readonly List<Thread> threads = new List<Thread>();
        private readonly List<IWorkItem> running = new List<IWorkItem>();
        private int minThreads = 0;
        private int maxThreads = 25;
        private int idleThreads = 0;
        private bool shutdown = false;

        public SmartThreadPool()
        {
        }

        /// <summary>Threads kept alive while idle; setting it starts them.</summary>
        public int MinThreads
        {
            get { return minThreads; }
            set
            {
                lock (sync)
                {
                    minThreads = Math.Max(0, value);
                    while (threads.Count < minThreads && threads.Count < maxThreads)
                        StartThread();
                }
            }
        }

        /// <summary>Most threads running work items at once.</summary>
        public int MaxThreads
        {
            get { return maxThreads; }
            set
            {
                lock (sync)
                {
                    maxThreads = Math.Max(1, value);
                }
            }
        }

        public IWorkItemResult QueueWorkItem<T>(Action<T> action, T arg)
        {
            WorkItem item = new WorkItem(() => { action(arg); return null; });
            Enqueue(item);
            return item;
        }

        public IWorkItemResult<TResult> QueueWorkItem<T, TResult>(Func<T, TResult> func, T arg)
        {
            WorkItem<TResult> item = new WorkItem<TResult>(() => func(arg));
            Enqueue(item);
            return item;
        }

        private void Enqueue(IWorkItem item)
        {
            lock (sync)
            {
                if (shutdown)
                    throw new InvalidOperationException("The thread pool has been shut down.");
                queue.Enqueue(item);
                if (idleThreads < queue.Count && threads.Count < maxThreads)
                    StartThread();
                Monitor.Pulse(sync);
            }
        }

        private void StartThread()
        {
            Thread thread = new Thread(Work);
            thread.IsBackground = true;
            thread.Name = "SmartThreadPool worker";
            threads.Add(thread);
            thread.Start();
        }

        private void Work()
        {
            while (true)
            {
                IWorkItem item;
                lock (sync)
                {
                    while (queue.Count == 0)
                    {
                        if (shutdown || threads.Count > maxThreads)
                        {
                            threads.Remove(Thread.CurrentThread);
                            return;
                        }
                        idleThreads++;
                        bool woken = Monitor.Wait(sync, IdleTimeout);
                        idleThreads--;
                        if (!woken && queue.Count == 0 && threads.Count > minThreads)
                        {
                            threads.Remove(Thread.CurrentThread);
                            return;
                        }
                    }
                    item = queue.Dequeue();
                    running.Add(item);
                }
                try
                {
                    item.Execute();
                }
                catch (ThreadAbortException)
                {
                    // the item was cancelled with abortExecution: the worker goes on
                    Thread.ResetAbort();
                }
                lock (sync)
                {
                    running.Remove(item);
                }
            }
        }

        /// <summary>Cancels the work items still waiting in the queue.</summary>
        public void Cancel()
        {
            Cancel(false);
        }

        /// <summary>Cancels the waiting work items and, with abortExecution, the running ones too.</summary>
        public void Cancel(bool abortExecution)
        {
            List<IWorkItem> items;
            lock (sync)
            {
                items = new List<IWorkItem>(queue);
                queue.Clear();
                if (abortExecution) items.AddRange(running);
            }
            foreach (IWorkItem item in items)
                item.Cancel(abortExecution);
        }

        /// <summary>Cancels the waiting work items, lets the running ones end and stops every thread.</summary>
        public void Shutdown()
        {
            List<Thread> workers;
            lock (sync)
            {
                if (shutdown) return;
                shutdown = true;
                Monitor.PulseAll(sync);
                workers = new List<Thread>(threads);
            }
            Cancel(false);
            foreach (Thread worker in workers)
            {
                if (worker != Thread.CurrentThread) worker.Join();
            }
        }

        public void Dispose()
        {
            Shutdown();
        }

        /// <summary>Waits until every work item has completed or been cancelled.</summary>
        public static bool WaitAll(IWorkItemResult[] workItemResults)
        {
            lock (WorkItemSignal.EndedSync)
            {
                while (!Array.TrueForAll(workItemResults, Ended))
                    Monitor.Wait(WorkItemSignal.EndedSync);
            }
            return true;
        }

        /// <summary>Waits until one of the work items has completed or been cancelled and gives its index (-1 when there are none).</summary>
        public static int WaitAny(IWorkItemResult[] workItemResults)
        {
            if (workItemResults.Length == 0) return -1;
            lock (WorkItemSignal.EndedSync)
            {
                int index;
                while ((index = Array.FindIndex(workItemResults, Ended)) < 0)
                    Monitor.Wait(WorkItemSignal.EndedSync);
                return index;
            }
        }

        private static bool Ended(IWorkItemResult item)
        {
            return item.IsCompleted || item.IsCanceled;
        }
    }
}
