/*
 * Holds search statistics for one query: the raw and variant query text, its split words, a time
 * and an hour, and page view, effective page view, impression, click and charge figures.
 * Properties are plain pass-throughs, the strings and Words start null, and every number starts at
 * 0.
 */
using System;

namespace NorraTor.Entity
{
    public class BaiduSearchKeyword
    {
        private string rawQuery = null;
        private DateTime dateLine;
        private string query = null;
        /// <summary>
        /// Words is null until set. The getter returns the same array, so element writes through it
        /// change this object.
        /// </summary>
        private string[] words = null;
        private int pv = 0;
        private int epv = 0;
        private int imp = 0;
        private int click = 0;
        /// <summary>
        /// PV, EPV, IMP, Click and Charge are kept independent, and no relation between them, such
        /// as EPV not exceeding PV, is checked.
        /// </summary>
        private double charge = 0;
        /// <summary>
        /// Hour is a plain int with no range check, so a value outside 0 to 23 is stored as given.
        /// </summary>
        private int hour = 0;

        /// <summary>
        /// 搜索词
        /// </summary>
        public string RawQuery
        {
            get { return rawQuery; }
            set { rawQuery = value; }
        }

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime DateLine
        {
            get { return dateLine; }
            set { dateLine = value; }
        }

        /// <summary>
        /// 搜索词变异版
        /// </summary>
        public string Query
        {
            get { return query; }
            set { query = value; }
        }

        /// <summary>
        /// 搜索分词
        /// </summary>
        public string[] Words
        {
            get { return words; }
            set { words = value; }
        }

        /// <summary>
        /// 访问量
        /// </summary>
        public int PV
        {
            get { return pv; }
            set { pv = value; }
        }

         /// <summary>
        /// 有效访问量
        /// </summary>
        public int EPV
        {
            get { return epv; }
            set { epv = value; }
        }

        /// <summary>
        /// 展现量
        /// </summary>
        public int IMP
        {
            get { return imp; }
            set { imp = value; }
        }

        /// <summary>
        /// 点击次数
        /// </summary>
        public int Click
        {
            get { return click; }
            set { click = value; }
        }

        /// <summary>
        /// 消费金额
        /// </summary>
        public double Charge
        {
            get { return charge; }
            set { charge = value; }
        }

        /// <summary>
        /// 小时
        /// </summary>
        public int Hour
        {
            get { return hour; }
            set { hour = value; }
        }
    }
}
