/*
 * Runs a background job for one AGDownLoadInfo task by passing it to BaseREVReport.AddREVDataToDB,
 * logging the task's Cid, Accid, RptDate and CKey before and after the call. One BaseREVReport is
 * created in the constructor and reused for every Run, and a null task returns at once.
 */
using NorraTor.Interface;
using FennoRix.Entity;
using NorraTor.Entity;
using NorraTor.Common;
using NorraTor.Function;
using NorraTor.DataController.Report;

namespace NorraTor.DataController.BackGroundPro
{
    class AGREVReportBackGroundPro:IBackGroundPro
    {
        BaseREVReport baseRevReport = null;

        public AGREVReportBackGroundPro()
        {
            this.baseRevReport = new BaseREVReport();
        }

        public void Run(AGDownLoadInfo curTask)
        {

            if (curTask == null) return;
            CLLog.Info(string.Format("baseRevReport.AddREVDataToDB() begins. cid:{0} accid:{1} reportDate:{2} ckey:{3}", curTask.Cid, curTask.Accid,  curTask.RptDate, curTask.CKey));
            baseRevReport.AddREVDataToDB(curTask);
            CLLog.Info(string.Format("baseRevReport.AddREVDataToDB() ends. cid:{0} accid:{1} reportDate:{2} ckey:{3}", curTask.Cid, curTask.Accid, curTask.RptDate, curTask.CKey));
        }
    }
}
