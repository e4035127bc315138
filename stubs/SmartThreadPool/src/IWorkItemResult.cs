// Stand-in for the SmartThreadPool library (Amib.Threading): the handle of a queued work item.
namespace Amib.Threading
{
    public interface IWorkItemResult<TResult>
    {
        /// <summary>True once the work item has run to its end (returned or threw).</summary>
        bool IsCompleted { get; }

        /// <summary>True when the work item was cancelled before it ended.</summary>
        bool IsCanceled { get; }

        /// <summary>The result; waits until the work item ends.</summary>
        TResult Result { get; }

        /// <summary>Waits until the work item ends and gives its result.</summary>
        TResult GetResult();

        /// <summary>Cancels the work item if it has not started yet.</summary>
        bool Cancel();
    }

    /// <summary>A work item without a typed result: its result is an object.</summary>
    public interface IWorkItemResult : IWorkItemResult<object>
    {
    }
}
