/*
 * Builds six-field cron strings for daily, weekly and monthly schedules, and parses such a string
 * back into a CronDescripton of sorted hour, day, month and weekday lists plus a trigger kind.
 * CronToCronDescription splits the expression into fields and expands each of the hour, day, month
 * and weekday fields through values. values handles '*', '?', lists, ranges and steps, and value
 * turns one piece of text into a number, accepting weekday names when a name table is given. The
 * trigger kind depends only on which of the day-of-week and day-of-month fields is set.
 */
using System;
using System.Collections.Generic;

namespace AGSchedComm
{
    /// <summary>
    /// Kind of repeating trigger a cron expression describes.
    /// </summary>
    public enum CronTriggerType
    {
        DailyTrigger,
        WeeklyTrigger,
        MonthlyTrigger
    }

    /// <summary>
    /// The fields of a cron expression as lists of values.
    /// </summary>
    public class CronDescripton
    {
        /// <summary>
        /// Filled only by CronToCronDescription. The properties expose these lists read-only, so
        /// callers add to them and cannot replace them.
        /// </summary>
        private List<int> hours = new List<int>();
        private List<int> day = new List<int>();
        private List<int> month = new List<int>();
        /// <summary>
        /// Holds DayOfWeek values made from cron's 1..7 by subtracting one, so 1 becomes Sunday
        /// (0).
        /// </summary>
        private List<DayOfWeek> week = new List<DayOfWeek>();

        public CronTriggerType Type { get; set; }
        public List<int> Hours { get { return hours; } }
        public List<int> Day { get { return day; } }
        public List<int> Month { get { return month; } }
        public List<DayOfWeek> Week { get { return week; } }
    }

    /// <summary>
    /// Builds and reads the scheduler's cron expressions: "second minute hour day-of-month month
    /// day-of-week", day of week 1 (Sunday) to 7 (Saturday) or SUN..SAT, '?' for no value.
    /// </summary>
    public class CronHelper
    {
        /// <summary>
        /// The order sets the cron number, because value returns index + 1: SUN gives 1 and SAT
        /// gives 7.
        /// </summary>
        private static readonly string[] weekNames = { "SUN", "MON", "TUE", "WED", "THU", "FRI", "SAT" };

        public static string BuildDayCronString(string minute, string hour)
        {
            // Seconds are fixed at 0, day of month and month are '*', and day of week is '?'. For
            // example, minute "30" and hour "8" give "0 30 8 * * ?".
            return string.Format("0 {0} {1} * * ?", minute, hour);
        }

        public static string BuildWeekCronString(string minute, string hour, string dayOfWeek)
        {
            // Day of month is '?', so the day-of-week field alone picks the days. For example,
            // minute "0", hour "9" and dayOfWeek "MON" give "0 0 9 ? * MON".
            return string.Format("0 {0} {1} ? * {2}", minute, hour, dayOfWeek);
        }

        public static string BuildMonthCronString(string minute, string hour, string dayOfMonth)
        {
            // For example, minute "0", hour "6" and dayOfMonth "15" give "0 0 6 15 * ?".
            return string.Format("0 {0} {1} {2} * ?", minute, hour, dayOfMonth);
        }

        /// <summary>
        /// A day-of-week field makes a weekly trigger, else a day-of-month field a monthly one,
        /// else the trigger is daily.
        /// </summary>
        public static CronDescripton CronToCronDescription(string cronExpression)
        {
            // RemoveEmptyEntries stops repeated spaces or tabs from making empty fields. Any
            // fields after the sixth are ignored.
            string[] fields = cronExpression.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length < 6)
                throw new FormatException("Invalid cron expression: " + cronExpression);
            CronDescripton describe = new CronDescripton();
            // Fields 0 (seconds) and 1 (minutes) are not read into the description.
            describe.Hours.AddRange(values(fields[2], 0, 23, null));
            describe.Day.AddRange(values(fields[3], 1, 31, null));
            describe.Month.AddRange(values(fields[4], 1, 12, null));
            // Only the weekday field takes names. "?" or "*" here yields all seven days, Sunday
            // through Saturday.
            foreach (int d in values(fields[5], 1, 7, weekNames))
                describe.Week.Add((DayOfWeek)(d - 1));
            // Weekly wins when both day fields are set. "0 0 9 ? * MON" is weekly, "0 0 6 15 * ?"
            // is monthly and "0 30 8 * * ?" is daily.
            if (!isAny(fields[5]))
                describe.Type = CronTriggerType.WeeklyTrigger;
            else if (!isAny(fields[3]))
                describe.Type = CronTriggerType.MonthlyTrigger;
            else
                describe.Type = CronTriggerType.DailyTrigger;
            return describe;
        }

        private static bool isAny(string field)
        {
            return field == "*" || field == "?";
        }

        // "*" and "?" give every value; otherwise a list of values, ranges a-b and steps x/n.
        private static List<int> values(string field, int min, int max, string[] names)
        {
            List<int> result = new List<int>();
            if (isAny(field))
            {
                // For example, an hour field of "*" gives the 24 values 0 to 23.
                for (int i = min; i <= max; i++) result.Add(i);
                return result;
            }
            foreach (string part in field.Split(','))
            {
                string range = part;
                int step = 1;
                int slash = part.IndexOf('/');
                if (slash >= 0)
                {
                    range = part.Substring(0, slash);
                    // The step goes through int.Parse, so a non-numeric step throws
                    // FormatException.
                    step = int.Parse(part.Substring(slash + 1));
                }
                int from, to;
                if (range == "*")
                {
                    from = min;
                    to = max;
                }
                else if (range.Contains("-"))
                {
                    // Only the first two pieces are used, and either end may be a name. For
                    // example, "MON-FRI" gives 2 to 6.
                    string[] ends = range.Split('-');
                    from = value(ends[0], names);
                    to = value(ends[1], names);
                }
                else
                {
                    from = value(range, names);
                    // A start with a step and no range runs to max. For example, hour "5/6" gives
                    // 5, 11, 17 and 23.
                    to = slash >= 0 ? max : from;
                }
                for (int i = from; i <= to; i += step)
                {
                    // The Contains check keeps overlapping parts such as "1-5,3" from adding
                    // duplicates. The Sort afterwards orders the result whatever order the parts
                    // came in.
                    if (!result.Contains(i)) result.Add(i);
                }
            }
            result.Sort();
            return result;
        }

        private static int value(string text, string[] names)
        {
            if (names != null)
            {
                // Name matching ignores case through ToUpper. Text that is neither a listed name
                // nor a number reaches int.Parse and throws FormatException.
                int index = Array.IndexOf(names, text.ToUpper());
                if (index >= 0) return index + 1;
            }
            return int.Parse(text);
        }
    }
}
