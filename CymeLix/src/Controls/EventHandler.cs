/*
 * Declares callback delegates for complete, finished, download-finished, check and cancel signals,
 * which take no arguments, plus a link-click delegate that receives its sender.
 */
using NorraTor.Common;

namespace CymeLix.Controls
{
    public delegate void CompleteEventHandler();
    public delegate void FinishedEventHandler();
    public delegate void DownLoadFinishedEventHandler();
    public delegate void CheckEventHandler();
    public delegate void CancelCurrentEventHandler();
    public delegate void LinkClickedEventHandler(object sender);
}
