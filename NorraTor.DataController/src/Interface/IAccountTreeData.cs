using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using NorraTor.Controls;
using NorraTor.Entity;

namespace NorraTor.Interface
{
    /// <summary>
    /// One account's tree (plans, units, keywords, creatives) as the media's status-report files
    /// give it: download of the files and their import into the local database.
    /// </summary>
    public interface IAccountTreeData
    {
        string AccName { get; set; }
        int SE { get; set; }
        Dictionary<string, PlanInfo> PlanMap { get; set; }
        Dictionary<string, UnitInfo> UnitMap { get; set; }
        Dictionary<string, KeyWordInfo> KeywordMap { get; set; }
        Dictionary<string, CreativeInfo> CreativeMap { get; set; }
        Dictionary<string, List<string>> PlanUnitMap { get; set; }
        Dictionary<string, List<string>> UnitKeywordMap { get; set; }
        Dictionary<string, List<string>> UnitCreativeMap { get; set; }

        bool DownLoad(ref string[] urls, ref string errMsg, string curAccname, DateTime downDate);
        string DownLoad(string curAccname, string filepath, DateTime downDate, ref string errMsg);
        void ClearCache();
        void PlanDataToDataBase(DateTime downDate, string curAccname, string filepath);
        void UnitDataToDataBase(DateTime downDate, string curAccname, string filepath);
        void KeywordDataToDataBase(DateTime downDate, string curAccname, string filepath);
        void CreativeDataToDataBase(DateTime downDate, string curAccname, string filepath);
    }

    /// <summary>
    /// A custom report that is downloaded for a task of the report list.
    /// </summary>
    public interface IAGReport
    {
        bool DownLoadReport(AGReportDownloadTask agTask, BindingList<AGReportDownloadTask> dataSourceList, ref string msg);
    }

    /// <summary>
    /// Work done in the background on a downloaded report.
    /// </summary>
    public interface IBackGroundPro
    {
        void Run(AGDownLoadInfo curTask);
    }

    /// <summary>
    /// Keyword suggestions for a seed word, added to retData.
    /// </summary>
    public interface IKeywordRecommend
    {
        ProgressBar AGProgressBar { get; set; }
        string GetKeywordRecommend(string seedword, float step, DataRow row, List<string[]> retData);
    }
}
