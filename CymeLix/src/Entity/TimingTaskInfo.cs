/*
 * Holds one scheduled task and works out when it should next run from a pipe-separated rule string
 * "type|time|date|days". Type 0 runs once at a given date and time, type 1 runs daily at a time,
 * and type 2 runs weekly on a comma list of day numbers. GenTimingRuleString builds and stores the
 * rule, and the one-argument ParseTimingRule only fills the editing fields (SelectIndex,
 * StartTime, RunningDate, SelDays). The two-argument overload also sets RunningTime by comparing
 * the last and next occurrence with LastRunTime or ModifyTime; GetRunTime and GetNextRunTime call
 * it and return the result.
 */
using System;
using System.Collections.Generic;

namespace CymeLix.Entity
{
     //
     // 定时任务实体类封装
     //
     public class TimingTaskInfo
     {
          // 定时任务id
          private int id = -1;
          public int Id 
          {
               get { return id; }
               set { id = value; }
          }
          
          // 定时规则
          private string timingRule = null;
          
          // 定时执行时间
          private DateTime runningTime = DateTime.MinValue;
 
          // 定时任务计划存储id
          private int schemeId = -1;

          //定时任务区域（只为行政区或自定义范围）
          private int regionId = -1;

          //定时任务状态（暂停、运行） 1：为任务运行 0：任务暂停
          private int status = 0;

          //定时任务创建时间
          private string createTime = "";

          //定时任务修改时间
          private string modifyTime = "";

          //定时任务上次运行时间
          private string lastRunTime = "";

          //时间点
          private string startTime = "8:00:00";
          /// <summary>
          /// Drops the seconds when the stored time has exactly three colon parts, so "8:00:00"
          /// reads as "8:00"; any other shape is returned unchanged.
          /// </summary>
          public string StartTime
          {
              get
              {
                  if (!string.IsNullOrEmpty(startTime))
                  {
                      string[] parts = startTime.Split(':');
                      if (parts != null && parts.Length > 0)
                      {
                          if (parts.Length == 3)
                          {
                              return string.Format("{0}:{1}", parts[0], parts[1]);
                          }
                      }
                  }
                  return startTime;
              }

          }

          //时间 下拉 索引 星期
          private int selectIndex = 0;
          /// <summary>
          /// Holds the rule type (0, 1 or 2) after either ParseTimingRule overload runs, and is
          /// reset to 0 when the rule is empty.
          /// </summary>
          public int SelectIndex
          {
              get { return selectIndex; }
              set { selectIndex = value; }
          }

          //指定时间
          private string runningDate = DateTime.Now.ToShortDateString();
          /// <summary>
          /// Holds a culture-formatted short date; the two-argument ParseTimingRule joins it with
          /// the time and parses it back with Convert.ToDateTime, so both steps depend on the
          /// current culture.
          /// </summary>
          public string RunningDate
          {
              get { return runningDate; }
              set { runningDate = value; }
          }

          //星期
          private List<int> selDays = null;
          /// <summary>
          /// Filled cumulatively by both ParseTimingRule overloads: days are appended without
          /// clearing the list, and a day already present is skipped.
          /// </summary>
          public List<int> SelDays
          {
              get { return selDays; }
              set { selDays = value; }
          }

          //用来计算 下次运行时间
          private DateTime preDt = new DateTime();
          /// <summary>
          /// Scratch values for the occurrence just before and just after now. They are reset to
          /// default(DateTime) on every two-argument parse and written through ref by
          /// CalcPreDtAndNextDt.
          /// </summary>
          private DateTime nextDt = new DateTime(); 

          //定时任务开关
          public bool TimerValid
          {
              get
              {
                  // Only status 1 reads as on, so any other stored value reads as paused.
                  return this.status == 1;
              }
              set
              {
                  this.status = (value ? 1 : 0);
              }
          }

          public int Status
          {
              get
              {
                  return status;
              }
              set
              {
                  status = value;
              }
          }

          public string CreateTime
          {
              get
              {
                  return createTime;
              }
              set
              {
                  this.createTime = value;
              }
          }

          public string LastRunTime
          {
              get
              {
                  return lastRunTime;
              }
              set
              {
                  this.lastRunTime = value;
              }
          }

          public string ModifyTime
          {
              get
              {
                  return modifyTime;
              }
              set
              {
                  this.modifyTime = value;
              }
          }
          
          /// <summary>
          /// Takes the scheme id from the SchemeUtil singleton and stamps the three time strings
          /// with the current time. A new task therefore has a non-empty LastRunTime, so rule
          /// parsing compares occurrences against it rather than ModifyTime.
          /// </summary>
          public TimingTaskInfo()
          {
               this.schemeId = CymeLix.Utils.Common.SchemeUtil.GetInstance().DefaultSchemeID;
               this.regionId = 0;
               this.runningTime = DateTime.Now;
               createTime = DateTime.Now.ToString();
               modifyTime = DateTime.Now.ToString();
               lastRunTime = DateTime.Now.ToString();

          }

          public string TimingRule
          {
               set
               {
                    timingRule = value;
               }
               get
               {
                    return timingRule;
               }
          }
          
          /// <summary>
          /// 获取该定时任务的下次运行时间
          /// </summary>
          public DateTime GetRunTime()
          {
               // May return a missed earlier occurrence, because isOmitPreDt is false. With an
               // empty rule or an unknown type, RunningTime is left as it was.
               ParseTimingRule(this.timingRule,false);
               return runningTime;
          }

          public DateTime GetNextRunTime()
          {
               // With isOmitPreDt true, types 1 and 2 always yield the upcoming occurrence, and a
               // past type 0 time yields DateTime.MinValue.
               ParseTimingRule(this.timingRule, true);
               return runningTime;
          }

          public DateTime RunningTime
          {
               get
               {
                    return runningTime;
               }
               set
               {
                    runningTime = value;
               }
          }

          public int SchemeId
          {
               get
               {
                    return schemeId;
               }
               set
               {
                    schemeId = value;
               }
          }

          public int RegionId
          {
               get
               {
                    return regionId;
               }
               set
               {
                    regionId = value;
               }
          }

          /// <summary>
          /// Stores and returns the rule, e.g. (2, "8:00:00", "", "1,3") gives "2|8:00:00||1,3",
          /// which both ParseTimingRule overloads read back by splitting on '|'.
          /// </summary>
          public string GenTimingRuleString(int type,string runTime,string runDay,string dayOfWeeks)
          {
               this.timingRule = string.Format("{0}|{1}|{2}|{3}", type, runTime, runDay, dayOfWeeks);
               return this.timingRule;
          }

          /// <summary>
          /// 过滤数据
          /// </summary>
          /// <param name="tr"></param>
          public void ParseTimingRule(string tr)
          {
              // An empty rule resets the editing fields to their defaults (8:00:00, type 0, today)
              // and leaves SelDays untouched.
              if (string.IsNullOrEmpty(tr))
              {
                  this.startTime = "8:00:00";
                  this.selectIndex = 0;
                  this.runningDate = DateTime.Now.ToShortDateString();
                  return;
              }
              // int.Parse throws on a non-numeric type. Type 0 needs a third part and type 2 a
              // fourth, or indexing throws.
              string[] s = tr.Split('|');
              //类型
              int type = int.Parse(s[0]);
              this.selectIndex = type;

              string time = s[1];
              this.startTime = s[1];

              switch (type)
              {
                  case 0:
                      string date = s[2];
                      this.runningDate = s[2];
                      break;
                  case 1:

                      break;
                  case 2:
                      // Only updates SelDays here; no run time is computed in this overload.
                      List<DayOfWeek> l = this.ParseDayOfWeek(s[3]);
                      for (int i = 0; i < l.Count; i++)
                      {
                          if (this.selDays == null)
                              this.selDays = new List<int>();

                          if (!this.selDays.Contains((int)l[i]))
                              this.selDays.Add((int)l[i]);
                      }
                      break;
              }
          }

          /// <summary>
          /// 过滤时间
          /// </summary>
          public void ParseTimingRule(string tr,bool isOmitPreDt)
          {
               // An empty rule resets the editing fields and returns without changing RunningTime.
               if (string.IsNullOrEmpty(tr))
               {
                    this.startTime = "8:00:00";
                    this.selectIndex=0;
                    this.runningDate = DateTime.Now.ToShortDateString();
                    return;
               }
               string[] s = tr.Split('|');
               //类型
               int type = int.Parse(s[0]);
               this.selectIndex = type;

               string time = s[1];
               this.startTime = s[1];

               DateTime dtNow = DateTime.Now;
               this.preDt = new DateTime();
               this.nextDt = new DateTime();

               switch (type)
               {
                    case 0:
                         string date = s[2];
                         this.runningDate=s[2];
                         // The date string comes from the rule and the time from s[1]; an
                         // unparsable combination makes Convert.ToDateTime throw.
                         this.runningTime = Convert.ToDateTime(date + " " + time);

                         // A past one-off time is kept only if it lies after the last
                         // modification, so an edit made after the time passed does not revive it;
                         // otherwise it becomes MinValue.
                         if (this.runningTime < dtNow)
                         {
                             if (this.runningTime < Convert.ToDateTime(modifyTime))
                                this.runningTime = DateTime.MinValue;
                         }
                         // When only future runs are wanted, any past one-off time becomes
                         // MinValue.
                         if (isOmitPreDt)
                         {
                             if (this.runningTime < dtNow)
                             {
                                 this.runningTime = DateTime.MinValue;
                             }
                         }
                         break;
                    case 1:
                         // Builds today's occurrence. If it has passed, it is the previous run and
                         // tomorrow is the next; otherwise today is next and yesterday is
                         // previous. E.g. at 10:00 with "8:00:00", preDt is today 08:00 and nextDt
                         // is tomorrow 08:00.
                         DateTime dtTimmer = Convert.ToDateTime(dtNow.ToShortDateString() + " " + time);
                         if (dtTimmer < dtNow)
                         {
                              this.preDt = dtTimmer;
                              this.nextDt = this.preDt.AddDays(1);
                         }
                         else
                         {
                              this.nextDt = dtTimmer;
                              this.preDt = dtTimmer.AddDays(-1);
                         };
                         if (!string.IsNullOrEmpty(this.lastRunTime))
                         {
                             // If an occurrence fell after the last run, that missed run is
                             // chosen; otherwise the next one. E.g. a last run of yesterday 08:00
                             // with preDt today 08:00 yields today 08:00.
                             this.runningTime = this.preDt > Convert.ToDateTime(this.lastRunTime) ? this.preDt : this.nextDt;
                         }
                         else {
                             // With no last-run record, ModifyTime serves as the reference point
                             // instead.
                             if (this.preDt > Convert.ToDateTime(this.modifyTime))
                             {
                                 this.runningTime = this.preDt;
                             }
                             else {
                                 this.runningTime = this.nextDt; ;
                             }
                         }
                         // Overrides the missed-run choice above so only the upcoming occurrence
                         // is returned.
                         if (isOmitPreDt)
                         {
                             this.runningTime = this.nextDt;
                         }                               
                         break;
                    case 2:
                         // Each listed day fills the preDt and nextDt fields through ref, and the
                         // pair is copied into the two lists before the next day overwrites them.
                         List<DayOfWeek> l = this.ParseDayOfWeek(s[3]);
                         List<DateTime> ldtpre = new List<DateTime>();
                         List<DateTime> ldtNext = new List<DateTime>();

                         for (int i = 0; i < l.Count; i++)
                         {
                              if (this.selDays == null)
                                  this.selDays = new List<int>();

                              if (!this.selDays.Contains((int)l[i]))
                                  this.selDays.Add((int)l[i]);

                              CalcPreDtAndNextDt(dtNow, ref preDt, ref nextDt, DateTime.Now, time, (int)l[i]);

                              ldtpre.Add(this.preDt);
                              ldtNext.Add(this.nextDt);
                         }
                         
                         // The latest previous occurrence across all days becomes preDt; starting
                         // from MinValue means any real date replaces it.
                         DateTime dt = DateTime.MinValue;
                         for (int i = 0; i < ldtpre.Count; i++)
                         {
                              if (dt < ldtpre[i])
                              { 
                                   dt = Convert.ToDateTime(ldtpre[i].ToString());
                              }
                         }

                         // The earliest next occurrence becomes nextDt. Reading ldtNext[0]
                         // requires at least one day to have parsed from s[3].
                         DateTime fn=Convert.ToDateTime(ldtNext[0]);
                         for (int i = 0; i < ldtNext.Count; i++)
                         {
                              if (fn > ldtNext[i])
                              {
                                   fn = Convert.ToDateTime(ldtNext[i].ToString());
                              }
                         }
                         this.preDt = dt;
                         this.nextDt = fn;
                         // Same choice as the daily case: the most recent weekly occurrence if it
                         // is later than the last run (or the modification time), else the next
                         // one.
                         if (!string.IsNullOrEmpty(this.lastRunTime))
                         {
                             this.runningTime = this.preDt > Convert.ToDateTime(this.lastRunTime) ? this.preDt : this.nextDt;
                         }
                         else {
                             if (this.preDt > Convert.ToDateTime(this.modifyTime))
                             {
                                 this.runningTime = this.preDt;
                             }
                             else {
                                 this.runningTime = this.nextDt; ;
                             }
                         }
                         // Forces the upcoming weekly occurrence when only future runs are wanted.
                         if (isOmitPreDt)
                         {
                             this.runningTime = this.nextDt;
                         }                               
                         break;
               }
          }

          /// <summary>
          /// Finds the dates of the last and next occurrence of one weekday relative to curDt, then
          /// adds the rule's hours, minutes and seconds. The two dates are always exactly seven
          /// days apart.
          /// </summary>
          private void CalcPreDtAndNextDt(DateTime curDt, ref DateTime preDt, ref DateTime nextDt,DateTime validDt, string timing, int TimingDayOfWeek)
          {
               // A positive difference means the weekday is still ahead this week and a negative
               // one means it has passed. E.g. Wednesday (3) with target Monday (1) gives -2:
               // preDt is Monday this week and nextDt the Monday after.
               int ty = TimingDayOfWeek - (int)curDt.DayOfWeek;

               if ( ty> 0)
               {
                    nextDt = Convert.ToDateTime(curDt.AddDays(ty).ToShortDateString());
                    preDt=nextDt.AddDays(-7);
               }
               else if (ty < 0)
               {
                    preDt = Convert.ToDateTime(curDt.AddDays(ty).ToShortDateString());
                    nextDt = preDt.AddDays(7);
               }
               else { 
                    TimeSpan timeOfDay;
                    // On the same weekday the rule time decides. It is compared as a TimeSpan when
                    // it parses, else as a string against the long time text; a later time makes
                    // today the next occurrence.
                    int i = TimeSpan.TryParse(timing, out timeOfDay)
                         ? timeOfDay.CompareTo(curDt.TimeOfDay)
                         : timing.CompareTo(curDt.ToLongTimeString());
                    // An equal time counts as already passed, so today becomes the previous
                    // occurrence.
                    if (i > 0)
                    {
                         nextDt = Convert.ToDateTime(curDt.AddDays(ty).ToShortDateString());
                         preDt = nextDt.AddDays(-7);
                    }
                    else if (i <= 0)
                    {
                         preDt = Convert.ToDateTime(curDt.AddDays(ty).ToShortDateString());
                         nextDt = preDt.AddDays(7);
                    }
               }

               // The time must have three colon-separated numeric parts; "8:00" would throw at
               // s[2].
               string[] s = timing.Split(':');

               preDt = preDt.AddHours(int.Parse(s[0]));
               preDt = preDt.AddMinutes(int.Parse(s[1]));
               preDt = preDt.AddSeconds(int.Parse(s[2]));

               nextDt = nextDt.AddHours(int.Parse(s[0]));
               nextDt = nextDt.AddMinutes(int.Parse(s[1]));
               nextDt = nextDt.AddSeconds(int.Parse(s[2]));

          }

          /// <summary>
          /// Maps "0" to Sunday through "6" to Saturday, matching the numeric values of DayOfWeek.
          /// Tokens outside that set, including ones with spaces, are skipped silently, and
          /// duplicates are kept.
          /// </summary>
          public List<DayOfWeek> ParseDayOfWeek(string dow) {
              List<DayOfWeek> l = new List<DayOfWeek>();

              if (!string.IsNullOrEmpty(dow)) {

                  string[] array = dow.Split(',');

                  for (int i = 0; i < array.Length; i++) {
                      switch (array[i]) { 
                          case "0":
                              l.Add(System.DayOfWeek.Sunday);
                              break;
                          case "1":
                              l.Add(System.DayOfWeek.Monday);
                              break;
                          case "2":
                              l.Add(System.DayOfWeek.Tuesday);
                              break;
                          case "3":
                              l.Add(System.DayOfWeek.Wednesday);
                              break;
                          case "4":
                              l.Add(System.DayOfWeek.Thursday);
                              break;
                          case "5":
                              l.Add(System.DayOfWeek.Friday);
                              break;
                          case "6":
                              l.Add(System.DayOfWeek.Saturday);
                              break;         

                      }
                  
                  }
              }

              // Returns an empty list for a null or empty input, which makes the weekly branch of
              // ParseTimingRule throw at ldtNext[0].
              return l;
          
          }

     }
}
