/*
 * Records one operation log entry: a GUID, a cid, an operation name, its text and its result. The
 * four-argument constructor fills these and gives each entry a new GUID. The parameterless one
 * leaves GUID empty and CID at -1.
 */
using System;
using System.Net;

namespace NorraTor.Entity
{
    /// <summary>
    /// 操作
    /// </summary>
    public class LogData
    {
        /// <summary>
        /// GUID has no setter, so only the four-argument constructor gives it a value.
        /// </summary>
        private string _guid = string.Empty;
        private int _cid = -1;
        private string _IP = string.Empty;
        private DateTime _opTime = DateTime.MinValue;
        private string _opName = string.Empty;
        private string _text = string.Empty;
        private string _results = string.Empty;
        public LogData() { }
        public LogData(string opName, int cid, string text, string results)
        {
            // Guid.NewGuid returns a different value on each call, so two entries built with the
            // same arguments still differ in GUID.
            _guid = Guid.NewGuid().ToString();
            _cid = cid;
            _IP = string.Empty;
            _opName = opName;
            _text = text;
            _results = results;
        }
        public string GUID
        {
            get { return _guid; }
        }
        public int CID
        {
            get { return _cid; }
            set { _cid = value; }
        }

        public string IP
        {
            get { return _IP; }
        }
        public DateTime OpTime
        {
            get { return _opTime; }
           
        }
        public string OpName
        {
            get { return _opName; }
            set { _opName = value; }
        }
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }
        public string OpResult
        {
            get { return _results; }
            set { _results = value; }
        }
        private string getIP()
        {
            IPHostEntry iPHost = Dns.GetHostEntry(Dns.GetHostName());
            return iPHost.AddressList[0].ToString();
        }
    }
}
