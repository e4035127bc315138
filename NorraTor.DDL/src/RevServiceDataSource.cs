/*
 * Fetches conversion ("rev") reporting data from a SOAP web service and reshapes the service's
 * result objects into the application's own entity types. Most public methods call a private
 * helper that creates a new RevWebService, attaches a SOAP header with the current account's user
 * ID and password from the UserInfoHelper singleton, and passes the account's UserCID;
 * GetRevMinUpdateTimeByDate sets up the call itself the same way. For compressed results, the
 * helper unzips ResultByte into a typed list. Helpers log the return code, then yield null on a
 * nonzero code, a missing payload or any exception; public methods pass that null on, except the
 * two column lookups, which return a list instead. The class keeps no fields, so calls share only
 * the account state read from UserInfoHelper and can run in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorraTor.Common;
using NorraTor.Function;
using NorraTor.Entity;
using NorraTor.DDL.revService;
using CustomerReportWebServiceV2.entity;
using System.Web.Services.Protocols;
using NorraTor.Interface;

namespace NorraTor.DDL
{
    /// <summary>
    /// Instances hold no state of their own; each method builds its own service proxy, header and
    /// request, so one instance can serve any number of calls.
    /// </summary>
    class RevServiceDataSource
    {
        #region 多转化路径
        /// <summary>
        /// 获取多转化数据路径详情数据
        /// </summary>
        /// <param name="accids">计划ID列表</param>
        /// <param name="startDate">统计开始日期</param>
        /// <param name="endDate">统计截止日期</param>
        /// <param name="grainName">统计维度（计划、单元、关键词、创意）</param>
        /// <param name="rptType">统计时间维度</param>
        /// <returns>多转化数据路径详情</returns>
        public List<AGRevLevelData> GetAGRevRouteData(int[] accids, DateTime startDate, DateTime endDate, string grainName, string rptType)
        {
            // Any exception, including one from a row whose LevelRevList is null, abandons the
            // whole list and the method returns null rather than a partial result.
            try
            {
                // A null here means either the service call failed or the helper caught an
                // exception; both cases fall through to the null return at the end.
                List<RevLevelDataRes> revLevelDataRess = getAGRevRoute(accids, startDate, endDate, grainName, rptType);
                if (revLevelDataRess != null)
                {
                    List<AGRevLevelData> agRevLevelDataList = new List<AGRevLevelData>();
                    foreach (RevLevelDataRes val in revLevelDataRess)
                    {
                        AGRevLevelData agRevLevelDataObj = new AGRevLevelData();
                        agRevLevelDataObj.Cid = val.cid;
                        agRevLevelDataObj.EndDiff = val.enddiff;
                        List<NorraTor.Entity.LevelRev> levelRevList = new List<NorraTor.Entity.LevelRev>();
                        // Each level entry is copied by index into the entity type; only level,
                        // orev and rev are carried over.
                        for (int jIndex = 0; jIndex < val.LevelRevList.Count; jIndex++)
                        {
                            NorraTor.Entity.LevelRev levelRev = new NorraTor.Entity.LevelRev();
                            levelRev.Level = val.LevelRevList[jIndex].level;
                            levelRev.Orev = val.LevelRevList[jIndex].orev;
                            levelRev.REV = val.LevelRevList[jIndex].rev;
                            levelRevList.Add(levelRev);
                        }
                        agRevLevelDataObj.LevelRevList = levelRevList;
                        agRevLevelDataObj.StartDiff = val.startdiff;
                        agRevLevelDataObj.Uid = val.uid;
                        // Ukey is filled from the service's src3 field, not from a field of the
                        // same name.
                        agRevLevelDataObj.Ukey = val.src3;
                        agRevLevelDataObj.Uname = val.uname;
                        agRevLevelDataList.Add(agRevLevelDataObj);
                    }
                    // The output keeps the service's row order and count one-to-one.
                    return agRevLevelDataList;
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("执行GetAGRevRouteData()时发生错误！", ex);
            }
            return null;
        }

        /// <summary>
        /// 获取多转化数据路径详情数据
        /// </summary>
        /// <param name="accids">计划ID列表</param>
        /// <param name="startDate">统计开始日期</param>
        /// <param name="endDate">统计截止日期</param>
        /// <param name="grainName">统计维度（计划、单元、关键词、创意）</param>
        /// <param name="rptType">统计时间维度</param>
        /// <returns>多转化数据路径详情</returns>
        private List<RevLevelDataRes> getAGRevRoute(int[] accids, DateTime startDate, DateTime endDate, string grainName, string rptType)
        {
            try
            {
                List<RevLevelDataRes> revLevelDataRess = null;
                // A fresh proxy is created per call, and the header must be assigned before the
                // request so the service receives the account credentials.
                RevWebService service = new RevWebService();
                MySoapHeader soapHeader = new MySoapHeader();
                soapHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                soapHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = soapHeader;
                revService.ReportOption reportOption = new revService.ReportOption();
                // grainName is matched against the four exact strings; any other value, including
                // null, leaves reportStatLevel at its default enum value without raising an error.
                switch (grainName)
                {
                    case "计划":
                        reportOption.reportStatLevel = revService.STAT_LEVEL.AD1;
                        break;
                    case "单元":
                        reportOption.reportStatLevel = revService.STAT_LEVEL.AD2;
                        break;
                    case "关键词":
                        reportOption.reportStatLevel = revService.STAT_LEVEL.AD3;
                        break;
                    case "创意":
                        reportOption.reportStatLevel = revService.STAT_LEVEL.IDEA;
                        break;
                }
                // rptType is a numeric string mapped as "5" to DAY, "4" to WEEK, "3" to MONTH and
                // "8" to SUM; any other value leaves reportTimeLevel at its default, as with
                // grainName above.
                switch (rptType)
                {
                    case "5":
                        reportOption.reportTimeLevel = revService.TIME_LEVEL.DAY;
                        break;
                    case "4":
                        reportOption.reportTimeLevel = revService.TIME_LEVEL.WEEK;
                        break;
                    case "3":
                        reportOption.reportTimeLevel = revService.TIME_LEVEL.MONTH;
                        break;
                    case "8":
                        reportOption.reportTimeLevel = revService.TIME_LEVEL.SUM;
                        break;
                }
                reportOption.accidList = accids;
                reportOption.startDate = startDate;
                reportOption.endDate = endDate;
                reportOption.revDateMode = 1;
                // The reply carries a zipped byte payload plus RetCode, RetMessage and
                // ErrorMessage; the debug line below records all three before the result is
                // checked.
                revService.AGWebSerivceResponseOfByte rptObj = service.GetZipRevRoute(reportOption, UserInfoHelper.GetInstance().Account.UserCID);
                CLLog.Debug("[RevServiceDataSource.getAGRevRoute] - RetCode=" + rptObj.RetCode + ", RetMessage=" + rptObj.RetMessage + ", ErrorMessage=" + rptObj.ErrorMessage);
                // Success needs both RetCode 0 and a non-null payload; otherwise control falls
                // through to return null.
                if (rptObj.RetCode == 0 && rptObj.ResultByte != null)
                {
                    // UnzipResult's result is cast, so a payload that does not deserialize to
                    // List<RevLevelDataRes> throws InvalidCastException, which the catch turns
                    // into a null return.
                    revLevelDataRess = (List<RevLevelDataRes>)CLFunction.UnzipResult(rptObj.ResultByte);
                    return revLevelDataRess;
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("执行getAGRevRoute()时发生错误！", ex);
            }
            return null;
        }

        #endregion

        #region 转化事件访问路径

        /// <summary>
        /// 获取转化事件数据
        /// </summary>
        /// <param name="startDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="eids">转化事件列表</param>
        /// <returns>转化事件数据列表</returns>
        public List<AGTrackingEvt> GetTrackingEventData(DateTime startDate, DateTime endDate, int[] eids, string preSymbol)
        {
            try
            {
                // preSymbol is used only to build keys for rows that arrive without an rkey.
                List<TrackEvtDataRes> trackEvtDataResList = getTrackingEvent(startDate, endDate, eids);
                if (trackEvtDataResList != null)
                {
                    List<AGTrackingEvt> agTrackingEvtList = new List<AGTrackingEvt>();
                    // index counts every row, not just those lacking rkey, so a generated key
                    // reflects the row's position in the service result. For example, with
                    // preSymbol "t", if row 0 has rkey "a" and row 2 has an empty rkey, row 2 gets
                    // "t2".
                    int index = 0;
                    foreach (TrackEvtDataRes val in trackEvtDataResList)
                    {
                        AGTrackingEvt agTrackingEvtObj = new AGTrackingEvt();
                        string rkey = val.rkey;
                        // Both a null and an empty rkey trigger the generated key.
                        if (string.IsNullOrEmpty(val.rkey))
                        {
                            rkey = preSymbol + index.ToString();
                        }
                        agTrackingEvtObj.Rkey = rkey;
                        agTrackingEvtObj.Ukey = val.ukey;
                        agTrackingEvtObj.EvtDateTime = val.evtdatetime;
                        agTrackingEvtObj.EvenTid = val.eventid;
                        agTrackingEvtObj.Evtp1 = val.evtp1;
                        agTrackingEvtObj.Evtp2 = val.evtp2;
                        agTrackingEvtObj.Evtp3 = val.evtp3;
                        agTrackingEvtObj.Evtp4 = val.evtp4;
                        agTrackingEvtObj.IndateTime = val.indatetime;
                        agTrackingEvtObj.AccName = val.accname;
                        // The descriptor fields shift by one: media goes to Des2, des1 to Des3,
                        // des2 to Des4 and des3 to Des5. The click copy in
                        // GetTrackingEventRouteData uses the same mapping.
                        agTrackingEvtObj.Des2 = val.media;
                        agTrackingEvtObj.Des3 = val.des1;
                        agTrackingEvtObj.Des4 = val.des2;
                        agTrackingEvtObj.Des5 = val.des3;
                        agTrackingEvtObj.Uname = val.uname;
                        agTrackingEvtList.Add(agTrackingEvtObj);
                        index++;
                    }
                    // The output keeps the service's row order and count one-to-one.
                    return agTrackingEvtList;
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("执行getTrackingEventData()时发生错误！", ex);
            }
            return null;
        }

        /// <summary>
        /// 获取转化事件数据
        /// </summary>
        /// <param name="startDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="eids">转化事件列表</param>
        /// <returns>转化事件数据列表</returns>
        private List<TrackEvtDataRes> getTrackingEvent(DateTime startDate, DateTime endDate, int[] eids)
        {
            try
            {
                List<TrackEvtDataRes> trackEvtDataResList = null;
                RevWebService service = new RevWebService();
                MySoapHeader soapHeader = new MySoapHeader();
                soapHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                soapHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = soapHeader;
                // Unlike getAGRevRoute, no ReportOption is built: the dates and event IDs are
                // passed straight to the service.
                revService.AGWebSerivceResponseOfByte rptObj = service.GetZipTrackingEvent(startDate, endDate, eids, UserInfoHelper.GetInstance().Account.UserCID);
                CLLog.Debug("[RevServiceDataSource.getTrackingEvent] - RetCode=" + rptObj.RetCode + ", RetMessage=" + rptObj.RetMessage + ", ErrorMessage=" + rptObj.ErrorMessage);
                // As in getAGRevRoute, success requires RetCode 0 and a non-null payload.
                if (rptObj.RetCode == 0 && rptObj.ResultByte != null)
                {
                    // A payload of any other type fails the cast and ends in the catch, which
                    // returns null.
                    trackEvtDataResList = (List<TrackEvtDataRes>)CLFunction.UnzipResult(rptObj.ResultByte);
                    return trackEvtDataResList;
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("执行getTrackingEvent()时发生错误！", ex);
            }
            return null;
        }

        /// <summary>
        /// 获取转化事件路径数据
        /// </summary>
        /// <param name="startDate">统计开始日期</param>
        /// <param name="endDate">统计截止日期</param>
        /// <param name="eids">转化事件列表</param>
        /// <param name="trackingEvtTimeLevel">转化日期</param>
        /// <returns>转化事件路径数据</returns>
        public List<ClickLevel> GetTrackingEventRouteData(DateTime startDate, DateTime endDate, int[] eids, string trackingEvtTimeLevel)
        {
            try
            {
                // Route data are fetched for the full startDate to endDate range;
                // trackingEvtTimeLevel is not sent to the service and only trims clicks below.
                List<ClickLevelDataRes> clickLevelDataResList = getTrackingEventRoute(startDate, endDate, eids);
                // preTime starts at midnight of startDate, and getTime moves it back according to
                // trackingEvtTimeLevel; it then serves as the lower bound for click times.
                DateTime preTime = startDate.Date;
                DateTime curTime = DateTime.MinValue;
                // This runs before the null check, so the window is computed even when the service
                // returned nothing.
                getTime(ref preTime, ref curTime, trackingEvtTimeLevel);
                if (clickLevelDataResList != null)
                {
                    List<ClickLevel> clickLevelList = new List<ClickLevel>();
                    foreach (ClickLevelDataRes val in clickLevelDataResList)
                    {
                        ClickLevel clickLevel = new ClickLevel();
                        clickLevel.Rkey = val.rkey;
                        List<NorraTor.Entity.LevelClick> levelClickList = new List<NorraTor.Entity.LevelClick>();
                        // A row with a null click list still produces a ClickLevel, with an empty
                        // LevelClickList.
                        if (val.LevelClicklist != null)
                        {
                            foreach (CustomerReportWebServiceV2.entity.LevelClick levelClickItem in val.LevelClicklist)
                            {
                                // Clicks strictly earlier than preTime are dropped, while a click
                                // exactly at preTime is kept. A row whose clicks are all dropped
                                // still appears with an empty list, and no upper bound on click
                                // time is applied here.
                                if (levelClickItem.indatetime < preTime)
                                    continue;
                                NorraTor.Entity.LevelClick levelClick = new NorraTor.Entity.LevelClick();
                                levelClick.Level = levelClickItem.level;
                                levelClick.IndateTime = levelClickItem.indatetime;
                                levelClick.AccName = levelClickItem.accname;
                                levelClick.Des2 = levelClickItem.media;
                                levelClick.Des3 = levelClickItem.des1;
                                levelClick.Des4 = levelClickItem.des2;
                                levelClick.Des5 = levelClickItem.des3;
                                levelClick.Uname = levelClickItem.uname;
                                levelClickList.Add(levelClick);
                            }
                        }
                        clickLevel.LevelClickList = levelClickList;
                        clickLevelList.Add(clickLevel);
                    }
                    return clickLevelList;
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("执行getTrackingEventRouteData()时发生错误！", ex);
            }
            return null;
        }

        /// <summary>
        /// 获取转化事件路径数据
        /// </summary>
        /// <param name="startDate">统计开始日期</param>
        /// <param name="endDate">统计截止日期</param>
        /// <param name="eids">转化事件列表</param>
        /// <returns>转化事件路径数据</returns>
        private List<ClickLevelDataRes> getTrackingEventRoute(DateTime startDate, DateTime endDate, int[] eids)
        {
            try
            {
                List<ClickLevelDataRes> clickLevelDataResList = null;
                RevWebService service = new RevWebService();
                MySoapHeader soapHeader = new MySoapHeader();
                soapHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                soapHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = soapHeader;
                revService.AGWebSerivceResponseOfByte rptObj = service.GetZipTrackingEventRoute(startDate, endDate, eids, UserInfoHelper.GetInstance().Account.UserCID);
                CLLog.Debug("[RevServiceDataSource.getTrackingEventRoute] - RetCode=" + rptObj.RetCode + ", RetMessage=" + rptObj.RetMessage + ", ErrorMessage=" + rptObj.ErrorMessage);
                // Same success test as the other zipped calls: RetCode 0 plus a non-null payload.
                if (rptObj.RetCode == 0 && rptObj.ResultByte != null)
                {
                    // If the payload is not a List<ClickLevelDataRes>, the cast throws and the
                    // catch returns null.
                    clickLevelDataResList = (List<ClickLevelDataRes>)CLFunction.UnzipResult(rptObj.ResultByte);
                    return clickLevelDataResList;
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("执行getTrackingEventRoute()时发生错误！", ex);
            }
            return null;
        }

        /// <summary>
        /// Moves startTime back to the start of a look-back window ending on startTime's day,
        /// chosen by trackingEvtTimeLevel. "0" gives seven days (minus 6 days) and "1" gives
        /// fourteen days (minus 13). "2" to "5" go back one month, two months, six months or one
        /// year, then forward one day. Any other value leaves startTime as passed. Both parameters
        /// are ref, so the caller's variables receive the results.
        /// </summary>
        private void getTime(ref DateTime startTime, ref DateTime endTime, string trackingEvtTimeLevel)
        {
            switch (trackingEvtTimeLevel)
            {
                case "0":
                    startTime = startTime.Date.AddDays(-6);
                    endTime = startTime.Date;
                    break;
                case "1":
                    startTime = startTime.Date.AddDays(-13);
                    endTime = startTime.Date;
                    break;
                case "2":
                    // AddMonths clamps to the last valid day. For a startTime on the 15th, the
                    // result is the 16th of the previous month. For the 31st of a month that
                    // follows a 30-day month, AddMonths(-1) gives the 30th, and adding one day
                    // lands on the 1st of startTime's own month.
                    startTime = (startTime.Date.AddMonths(-1)).AddDays(1);
                    endTime = startTime.Date;
                    break;
                case "3":
                    startTime = (startTime.Date.AddMonths(-2)).AddDays(1);
                    endTime = startTime.Date;
                    break;
                case "4":
                    startTime = (startTime.Date.AddMonths(-6)).AddDays(1);
                    endTime = startTime.Date;
                    break;
                case "5":
                    startTime = (startTime.Date.AddYears(-1)).AddDays(1);
                    endTime = startTime.Date;
                    break;
            }
        
        }

        #endregion

        #region 自定义列

        /// <summary>
        /// Fetches the account's custom column definitions. Unlike the zipped calls, the reply
        /// arrives as a RevDef array, and success is tested against RetCode.SUCCESS rather than 0.
        /// </summary>
        private revService.RevDef[] getCustomCols()
        {
            try
            {
                RevWebService service = new RevWebService();
                MySoapHeader soapHeader = new MySoapHeader();
                soapHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                soapHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = soapHeader;
                revService.AGWebSerivceResponseOfRevDef rptObj = service.GetRevDef(UserInfoHelper.GetInstance().Account.UserCID);
                CLLog.Debug("[RevServiceDataSource.getCustomCols] - RetCode=" + rptObj.RetCode + ", RetMessage=" + rptObj.RetMessage + ", ErrorMessage=" + rptObj.ErrorMessage);
                if (rptObj.RetCode == revService.RetCode.SUCCESS)
                {
                    // ResultList is returned as given, so a successful call can still yield null
                    // or an empty array; GetCustomCols treats both as no columns.
                    return rptObj.ResultList;
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("执行getCustomCols()时发生错误！", ex);
            }
            return null;
        }

        /// <summary>
        /// Returns an empty list, not null, when the service fails or returns no definitions.
        /// Because the list is created before the try, an exception mid-copy leaves the entries
        /// copied so far in the returned list.
        /// </summary>
        public List<AGRevDef> GetCustomCols()
        {
            List<AGRevDef> revDefList = new List<AGRevDef>();
            try
            {
                revService.RevDef[] revDefArr = getCustomCols();
                if (revDefArr != null && revDefArr.Length > 0)
                {
                    for (int i = 0; i < revDefArr.Length; i++)
                    {
                        AGRevDef revDef = new AGRevDef();
                        revDef.Cal = revDefArr[i].cal;
                        revDef.Eid = revDefArr[i].eid;
                        revDef.Name = revDefArr[i].name;
                        revDef.RevIndex = revDefArr[i].revIndex;
                        revDef.ValType = revDefArr[i].valtype;
                        revDefList.Add(revDef);
                    }
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("执行GetCustomCols()时发生错误！", ex);
            }

            return revDefList;
        }

        /// <summary>
        /// Follows the same call pattern as getCustomCols, for per-event detail definitions that
        /// each carry four evtp names and four value types.
        /// </summary>
        private revService.NewRevDetailDef[] getEidColumns()
        {
            try
            {
                RevWebService service = new RevWebService();
                MySoapHeader soapHeader = new MySoapHeader();
                soapHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                soapHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = soapHeader;
                revService.AGWebSerivceResponseOfNewRevDetailDef rptObj = service.GetRevDetailDef(UserInfoHelper.GetInstance().Account.UserCID);
                CLLog.Debug("[RevServiceDataSource.getEidColumns] - RetCode=" + rptObj.RetCode + ", RetMessage=" + rptObj.RetMessage + ", ErrorMessage=" + rptObj.ErrorMessage);
                if (rptObj.RetCode == revService.RetCode.SUCCESS)
                {
                    return rptObj.ResultList;
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("执行getEidColumns()时发生错误！", ex);
            }
            return null;
        }

        /// <summary>
        /// Like GetCustomCols, returns an empty list on failure and may return a partial list if an
        /// exception interrupts the copy.
        /// </summary>
        public List<AGNewRevDetailDef> GetEidColumns()
        {
            List<AGNewRevDetailDef> revDetailDefList = new List<AGNewRevDetailDef>();
            try
            {
                revService.NewRevDetailDef[] revDetailDefArr = getEidColumns();
                if (revDetailDefArr != null && revDetailDefArr.Length > 0)
                {
                    for (int i = 0; i < revDetailDefArr.Length; i++)
                    {
                        AGNewRevDetailDef detailDef = new AGNewRevDetailDef();
                        detailDef.Eid = revDetailDefArr[i].eid;
                        detailDef.Ename = revDetailDefArr[i].ename;
                        detailDef.Evtp1 = revDetailDefArr[i].evtp1;
                        detailDef.Evtp2 = revDetailDefArr[i].evtp2;
                        detailDef.Evtp3 = revDetailDefArr[i].evtp3;
                        detailDef.Evtp4 = revDetailDefArr[i].evtp4;
                        detailDef.ValType1 = revDetailDefArr[i].valtype1;
                        detailDef.ValType2 = revDetailDefArr[i].valtype2;
                        detailDef.ValType3 = revDetailDefArr[i].valtype3;
                        detailDef.ValType4 = revDetailDefArr[i].valtype4;
                        revDetailDefList.Add(detailDef);
                    }
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("执行GetEidColumns()时发生错误！", ex);
            }

            return revDetailDefList;
        }


        #endregion

        /// <summary>
        /// Sends cid and rptDate pairs to the service and returns what it reports, including accid
        /// and updateTime, which are not sent. There is no RetCode here, because the service
        /// returns the array directly. A null input array or a null reply throws inside the try,
        /// and the method returns null.
        /// </summary>
        public AGUpdateTimeInfo[] GetRevMinUpdateTimeByDate(AGUpdateTimeInfo[] agUpdateTime)
        {
            try
            {
                List<revService.UpdateTimeInfo> timeInfoList = new List<revService.UpdateTimeInfo>();
                // Only Cid and RptDate are copied into the request; any other values on the input
                // entries are ignored.
                for (int i = 0; i < agUpdateTime.Length; i++)
                {
                    revService.UpdateTimeInfo updateTimeInfo = new revService.UpdateTimeInfo();
                    updateTimeInfo.cid = agUpdateTime[i].Cid;
                    updateTimeInfo.rptDate = agUpdateTime[i].RptDate;
                    timeInfoList.Add(updateTimeInfo);
                }
                RevWebService service = new RevWebService();
                MySoapHeader soapHeader = new MySoapHeader();
                soapHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                soapHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = soapHeader;
                revService.UpdateTimeInfo[] updateTimes = service.GetRevMinUpdateTimeByDate(timeInfoList.ToArray(), UserInfoHelper.GetInstance().Account.UserCID);
                List<AGUpdateTimeInfo> updateTimeList = new List<AGUpdateTimeInfo>();
                // The results are not matched back to the inputs: the output order and length are
                // whatever the service returns.
                for (int i = 0; i < updateTimes.Length; i++)
                {
                    AGUpdateTimeInfo updateTime = new AGUpdateTimeInfo();
                    updateTime.Cid = updateTimes[i].cid;
                    updateTime.Accid = updateTimes[i].accid;
                    updateTime.RptDate = updateTimes[i].rptDate;
                    updateTime.UpdateTime = updateTimes[i].updateTime;
                    updateTimeList.Add(updateTime);
                }
                return updateTimeList.ToArray();
            }
            catch (Exception ex)
            {
                CLLog.Error("执行GetUpdateTime()时发生错误！", ex);
            }
            return null;
        }
    }
}
