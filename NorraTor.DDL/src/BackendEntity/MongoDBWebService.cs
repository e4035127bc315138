using System;
using System.Collections.Generic;

namespace MongoDBWebService
{
    // Data types of the backend that travel zipped in BinaryFormatter form (see CLFunction.UnzipResult).

    [Serializable]
    public class BaiduSearchKeyword
    {
        public double charge { get; set; }
        public int click { get; set; }
        public DateTime dateline { get; set; }
        public int epv { get; set; }
        public int hour { get; set; }
        public int imp { get; set; }
        public int pv { get; set; }
        public string query { get; set; }
        public string rawQuery { get; set; }
        public string[] words { get; set; }
    }
}
