/*
 * Holds the parameters of a real-time report request as settable properties, with a separate
 * integer status kept beside six of them. The lowercase properties carry the request values. The
 * *Status properties start at -1 and stay apart from the values they sit beside.
 */
using System;

using Newtonsoft.Json;

namespace SEAPICommons.common.Entity.baiduV3
{
    public class RealTimeRequestTypeV3
    {
        private string[] _performanceData;
        private bool _isOrderBy;
        private DateTime _startDate;
        private DateTime _endDate;
        private int _levelOfDetails;
        private SEReportAttribute[] _reportAttributes;
        private int _reportType;
        private long[] _statIds;
        private int _statRange;
        private int _unitOfTime;
        private int _number;
        private int _device;

        /// <summary>
        /// These six fields are read and written only through their own properties; none of the
        /// value setters changes them.
        /// </summary>
        private int _deviceStatus = -1;
        private int _levelOfDetailsStatus = -1;
        private int _statRangeStatus = -1;
        private int _unitOfTimeStatus = -1;
        private int _numberStatus = -1;
        private int _orderStatus = -1;


      /// <summary>
      /// Json.NET, imported here, writes public properties under their own names by default. These
      /// lowercase names would therefore become the JSON keys, and the *Status properties would be
      /// written as well. The order property is backed by _isOrderBy.
      /// </summary>
      public  string[] performanceData { get => _performanceData; set => _performanceData = value; }
        public bool order { get => _isOrderBy; set => _isOrderBy = value; }
        /// <summary>
        /// Unset dates hold DateTime.MinValue and unset numbers hold 0, so the -1 status defaults
        /// are the only starting values that differ from their type's default.
        /// </summary>
        public DateTime startDate { get => _startDate; set => _startDate = value; }
        public DateTime endDate { get => _endDate; set => _endDate = value; }
        public int levelOfDetails { get => _levelOfDetails; set => _levelOfDetails = value; }
        public SEReportAttribute[] attributes { get => _reportAttributes; set => _reportAttributes = value; }
        public int reportType { get => _reportType; set => _reportType = value; }
        public long[] statIds { get => _statIds; set => _statIds = value; }
        public int statRange { get => _statRange; set => _statRange = value; }
        public int unitOfTime { get => _unitOfTime; set => _unitOfTime = value; }
        public int number { get => _number; set => _number = value; }
        public int device { get => _device; set => _device = value; }

        public int LevelOfDetailsStatus
        {
            get { return _levelOfDetailsStatus; }
            set { _levelOfDetailsStatus = value; }
        }
        public int StatRangeStatus
        {
            get { return _statRangeStatus; }
            set { _statRangeStatus = value; }
        }
        public int NumberStatus
        {
            get { return _numberStatus; }
            set { _numberStatus = value; }
        }
        public int DeviceStatus
        {
            get { return _deviceStatus; }
            set { _deviceStatus = value; }
        }
        public int UnitOfTimeStatus
        {
            get { return _unitOfTimeStatus; }
            set { _unitOfTimeStatus = value; }
        }
        public int OrderStatus
        {
            get { return _orderStatus; }
            set { _orderStatus = value; }
        }
    }
}       
