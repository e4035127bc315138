/*
 * Keeps name and value pairs in two parallel arrays and answers lookups on them. The pairs come
 * from command-line style arguments, a text file or a database reader, and each fill replaces the
 * previous pairs. Lookups compare ToLower results, so case is ignored, and the first matching pair
 * wins. The static replacePathDateString works on its own and puts a date into a path.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;
using System.Collections;

namespace FennoRix.Util
{
    public class Settings
    {
        private String[] tags;
        private String[] vals;
        private String[] parms;

        public Settings()
        {
            tags = vals = parms = null;
        }

        /// <summary>
        /// Splits each argument on '=' and keeps only the first two pieces, so "a=b=c" gives tag a
        /// with value b; an argument without '=' gets "".
        /// </summary>
        public Settings(String[] args)
        {
            tags = new String[args.Length];
            vals = new String[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                String[] strs = args[i].Split('=');
                tags[i] = strs[0];
                if (strs.Length > 1)
                    vals[i] = strs[1];
                else vals[i] = "";
            }
        }

        /// <summary>
        /// Returns null when nothing has been loaded and "" when the tag is missing, so a missing
        /// tag and one given as "name=" look the same.
        /// </summary>
        public String GetVal(String tag)
        {
            if (tags == null) return null;
            for (int i = 0; i < tags.Length; i++)
            {
                if (tags[i].ToLower() == tag.ToLower())
                    return vals[i];
            }
            return "";
        }

        /// <summary>
        /// Reverse lookup that collects, in load order, every tag whose value matches. It returns
        /// null when nothing is loaded and an empty array when nothing matches.
        /// </summary>
        public Object[] GetTag(String val)
        {
            ArrayList tagArray = new ArrayList();
            if (vals == null) return null;
            for (int i = 0; i < vals.Length; i++)
            {
                if (vals[i].ToLower() == val.ToLower())
                {
                    tagArray.Add(tags[i]);
                }
            }
            return tagArray.ToArray();
        }

        /// <summary>
        /// value is 0 and the result is false both when the tag is missing and when its value is
        /// not an integer; only the first matching tag is tried.
        /// </summary>
        public bool GetValint(String tag, out int value)
        {
            value = 0;
            if (tags == null) return false;
            for (int i = 0; i < tags.Length; i++)
            {
                if (tags[i].ToLower() == tag.ToLower())
                    return Int32.TryParse(vals[i], out value);
            }
            return false;
        }

        public bool GetValDouble(String tag, out double value)
        {
            value = 0;
            if (tags == null) return false;
            for (int i = 0; i < tags.Length; i++)
            {
                if (tags[i].ToLower() == tag.ToLower())
                    return Double.TryParse(vals[i], out value);
            }
            return false;
        }

        /// <summary>
        /// Needs a parms entry at the same index as the tag that equals parm, ignoring case;
        /// otherwise it keeps looking and finally returns "".
        /// </summary>
        public String GetValwithParm(String tag, String parm)
        {
            if (tags == null) return null;
            for (int i = 0; i < tags.Length; i++)
            {
                if (tags[i].ToLower() == tag.ToLower())
                {
                    if (parms != null && parms.Length > i && parms[i].ToLower() == parm.ToLower())
                        return vals[i];
                }
            }
            return "";
        }

        public bool TagExists(String tag)
        {
            if (tags == null) return false;
            for (int i = 0; i < tags.Length; i++)
                if (tags[i].ToLower() == tag.ToLower())
                    return true;
            return false;
        }

        /// <summary>
        /// Reads GB2312 unless a byte order mark names another encoding. Each line splits at its
        /// first '=', so "a=b=c" gives tag a with value "b=c", and a line without '=' becomes a tag
        /// with value "".
        /// </summary>
        public void ReadFile(String filename)
        {
            TextReader tr = new StreamReader(filename, Encoding.GetEncoding("GB2312"), true);
            ArrayList tmpTags = new ArrayList();
            ArrayList tmpVals = new ArrayList();

            while (true)
            {
                string tmpStr = tr.ReadLine();
                if (tmpStr == null)
                    break;
                int idx = tmpStr.IndexOf('=');
                if (idx < 0)
                {
                    tmpTags.Add(tmpStr);
                    tmpVals.Add("");
                }
                else
                {
                    tmpTags.Add(tmpStr.Substring(0, idx));
                    tmpVals.Add(tmpStr.Substring((idx + 1)));
                }
            }
            tr.Close();
            tags = (String[])tmpTags.ToArray(typeof(String));
            vals = (String[])tmpVals.ToArray(typeof(String));
        }

        /// <summary>
        /// An empty reader is closed and the current pairs are kept. A reader with rows is read to
        /// its end and left open for the caller. A NULL tag or val makes the string cast throw.
        /// </summary>
        public void FillTagValFromDataReader(MySqlDataReader rd)
        {
            if (!rd.HasRows)
            {
                rd.Close();
                return;
            }
            ArrayList tmpTags = new ArrayList();
            ArrayList tmpVals = new ArrayList();

            while (rd.Read())
            {
                tmpTags.Add((String)rd["tag"]);
                tmpVals.Add((String)rd["val"]);
            }
            tags = (String[])tmpTags.ToArray(typeof(String));
            vals = (String[])tmpVals.ToArray(typeof(String));
        }

        /// <summary>
        /// Same as FillTagValFromDataReader, but for a SQL Server reader, with tags from rev1 and
        /// values from rev2.
        /// </summary>
        public void FillTrackingEventReader(SqlDataReader rd)
        {
            if (!rd.HasRows)
            {
                rd.Close();
                return;
            }
            ArrayList tmpTags = new ArrayList();
            ArrayList tmpVals = new ArrayList();

            while (rd.Read())
            {
                tmpTags.Add((String)rd["rev1"]);
                tmpVals.Add((String)rd["rev2"]);
            }
            tags = (String[])tmpTags.ToArray(typeof(String));
            vals = (String[])tmpVals.ToArray(typeof(String));
        }

        /// <summary>
        /// Replaces {format} or {format(days)} with the current date shifted by days and formatted
        /// by format. For example, "log_{yyyyMMdd(-1)}.txt" becomes log_ plus yesterday's date as
        /// yyyyMMdd, then .txt. The greedy regex replaces everything from the first '{' to the last
        /// '}'.
        /// </summary>
        public static string replacePathDateString(string pathString)
        {
            if (pathString.Contains("{") && pathString.Contains("}"))
            {
                string dateString = pathString.Split('{')[1].Split('}')[0];
                string dateFormatString = dateString;
                int dateAddDays = 0;
                if (dateString.Contains("(") && dateString.Contains(")"))
                {

                    string dateUnit = dateString.Split('(')[1].Split(')')[0];
                    dateFormatString = dateString.Split('(')[0];
                    dateAddDays = Convert.ToInt32(dateUnit);

                }
                pathString = Regex.Replace(pathString, "\\{.*\\}", DateTime.Now.AddDays(dateAddDays).ToString(dateFormatString));
            }
            return pathString;
        }
    }
}
