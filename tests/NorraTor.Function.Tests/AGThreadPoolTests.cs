/*
 * Checks that AGThreadPool runs every queued item, can be queued into twice, and that an
 * interrupted queue reports false and raises Interrupted.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace NorraTor.Function.Tests
{
    public class AGThreadPoolTests
    {
        [Fact]
        public void QueuedItemsAllRun()
        {
            var ran = new ConcurrentBag<object>();
            new AGThreadPool(1, 2).QueueUserWorkItem(a => ran.Add(a), new List<object> { 1, 2, 3 });
            // The check right after the call relies on it returning only once its items have run;
            // threads finish in any order, hence the sort.
            Assert.Equal(new object[] { 1, 2, 3 }, ran.OrderBy(x => x).ToArray());

            ran = new ConcurrentBag<object>();
            Assert.True(new AGThreadPool().EnQueueUserWorkItem(a => ran.Add(a), new List<object> { "a", "b" }, 2));
            Assert.Equal(new object[] { "a", "b" }, ran.OrderBy(x => x).ToArray());
        }

        [Fact]
        public void ASecondQueueOnTheSamePoolRunsAllItsItems()
        {
            var pool = new AGThreadPool(1, 2);
            // A first, finished queue must not keep the pool from running all five items of the
            // next one.
            pool.QueueUserWorkItem(a => { }, new List<object> { 1 });

            var ran = new ConcurrentBag<object>();
            pool.QueueUserWorkItem(a => ran.Add(a), new List<object> { 1, 2, 3, 4, 5 });
            Assert.Equal(new object[] { 1, 2, 3, 4, 5 }, ran.OrderBy(x => x).ToArray());
        }

        [Fact]
        public void InterruptedQueueFinishesRunningItemsAndRaisesInterrupted()
        {
            var ran = new ConcurrentBag<object>();
            bool interrupted = false;
            var pool = new AGThreadPool();
            pool.Interrupted += () => interrupted = true;
            // The queue is interrupted before anything is enqueued, yet the call still runs one
            // item, returns false and raises the event.
            pool.InterruptQueue();

            Assert.False(pool.EnQueueUserWorkItem(a => ran.Add(a), new List<object> { 1, 2, 3 }, 1));
            Assert.True(interrupted);
            Assert.Equal(new object[] { 1 }, ran.ToArray());
        }
    }
}
