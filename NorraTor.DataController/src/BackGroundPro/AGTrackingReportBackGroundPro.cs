/*
 * Implements IBackGroundPro by passing each download task to a BaseTransDetailReport. That report
 * object is created once in the constructor and reused by every Run. A log line with the task's
 * cid, accid, report date and ckey is written before and after the import.
 */
using NorraTor.Entity;
using NorraTor.Function;
using NorraTor.Interface;
using NorraTor.DataController.Report;

namespace NorraTor.DataController.BackGroundPro
{
    /// <summary>
    /// Background task that imports the tracking events of one downloaded detail report. A null
    /// task is ignored.
    /// </summary>
    class AGTrackingReportBackGroundPro : IBackGroundPro
    {
        BaseTransDetailReport transDetailReport = null;

        public AGTrackingReportBackGroundPro()
        {
            this.transDetailReport = new BaseTransDetailReport();
        }

        public void Run(AGDownLoadInfo curTask)
        {
            if (curTask == null) return;
            CLLog.Info(string.Format("AddTrackingEventDataToDB() begins. cid:{0} accid:{1} reportDate:{2} ckey:{3}", curTask.Cid, curTask.Accid, curTask.RptDate, curTask.CKey));
            // There is no catch here. An exception goes to the caller, and the "ends" line is then
            // not logged.
            transDetailReport.AddTrackingEventDataToDB(curTask);
            CLLog.Info(string.Format("AddTrackingEventDataToDB() ends. cid:{0} accid:{1} reportDate:{2} ckey:{3}", curTask.Cid, curTask.Accid, curTask.RptDate, curTask.CKey));
        }
    }
}
