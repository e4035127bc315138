// Stand-in for the SmartThreadPool library (Amib.Threading): the delegate a work item with an argument and a result runs.
namespace Amib.Threading
{
    public delegate TResult Func<T, TResult>(T arg);
}
