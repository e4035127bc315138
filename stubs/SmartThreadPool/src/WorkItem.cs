// Stand-in for the SmartThreadPool library (Amib.Threading): a queued work item and its result.
using System;
using System.Reflection;
using System.Threading;

namespace Amib.Threading.Internal
{
    internal interface IWorkItem
    {
        void Execute();
        bool Cancel(bool abortExecution);
    }

    internal static class WorkItemSignal
    {
        /// <summary>Pulsed each time any work item ends, for SmartThreadPool.WaitAny/WaitAll.</summary>
        internal static readonly object EndedSync = new object();
    }

    public class WorkItem<TResult> : IWorkItemResult<TResult>, IWorkItem
    {
        private const int Queued = 0, Running = 1, Completed = 2, Canceled = 3;

        private readonly System.Func<TResult> work;
        private readonly object sync = new object();
        private int state = Queued;
        private Thread runner;
        private TResult result;
        private Exception error;

        internal WorkItem(System.Func<TResult> work)
        {
            this.work = work;
        }

        public bool IsCompleted { get { return state == Completed; } }

        public bool IsCanceled { get { return state == Canceled; } }

        public TResult Result { get { return GetResult(); } }

        public TResult GetResult()
        {
            lock (sync)
            {
                while (state == Queued || state == Running)
                    Monitor.Wait(sync);
            }
            // A cancelled item throws OperationCanceledException in this stub, and a failed one
            // TargetInvocationException; SmartThreadPool throws WorkItemCancelException and
            // WorkItemResultException for these.
            if (state == Canceled)
                throw new OperationCanceledException("The work item was cancelled.");
            if (error != null)
                throw new TargetInvocationException(error);
            return result;
        }

        public bool Cancel()
        {
            return Cancel(false);
        }

        /// <summary>Cancels a queued item; with abortExecution also a running one, by aborting its thread.</summary>
        public bool Cancel(bool abortExecution)
        {
            lock (sync)
            {
                if (state == Queued || (state == Running && abortExecution))
                {
                    if (state == Running)
                        runner.Abort();
                    state = Canceled;
                    Monitor.PulseAll(sync);
                }
                else
                {
                    return state == Canceled;
                }
            }
            SignalEnded();
            return true;
        }

        /// <summary>Runs the work on the calling pool thread unless it was cancelled first.</summary>
        public void Execute()
        {
            lock (sync)
            {
                if (state != Queued) return;
                state = Running;
                runner = Thread.CurrentThread;
            }
            try
            {
                result = work();
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception e)
            {
                error = e;
            }
            finally
            {
                lock (sync)
                {
                    runner = null;
                    if (state == Running) state = Completed;
                    Monitor.PulseAll(sync);
                }
                SignalEnded();
            }
        }

        private static void SignalEnded()
        {
            lock (WorkItemSignal.EndedSync)
            {
                Monitor.PulseAll(WorkItemSignal.EndedSync);
            }
        }
    }

    /// <summary>A work item that runs an action; its result is null.</summary>
    public class WorkItem : WorkItem<object>, IWorkItemResult
    {
        internal WorkItem(System.Func<object> work) : base(work)
        {
        }
    }
}
