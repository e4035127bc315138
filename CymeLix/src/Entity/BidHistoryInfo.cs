/*
 * Carries the result of one bid attempt as mutable properties: a message, a success flag, the
 * current and previous bid amounts, and current and previous rank text.
 */
using System;

namespace CymeLix.Entity
{
    public class BidHistoryInfo
    {
        public BidHistoryInfo()
        {

        }

        public string Msg { get { return _Msg; } set { _Msg = value; } }
        public bool Bidresult { get { return _Bidresult; } set { _Bidresult = value; } }
        public Double CurrentBid { get { return _CurrentBid; } set { _CurrentBid = value; } }
        public Double LastBid { get { return _LastBid; } set { _LastBid = value; } }
        public string LastRankInfo { get { return _LastRankInfo; } set { _LastRankInfo = value; } }
        public string CurrentRankInfo { get { return _CurrentRankInfo; } set { _CurrentRankInfo = value; } }

        /// <summary>
        /// Fields start as false, zero and empty strings, so unset text properties return empty
        /// rather than null.
        /// </summary>
        bool _Bidresult = false;
        Double _CurrentBid = 0;
        Double _LastBid = 0;
        string _LastRankInfo = string.Empty;
        string _CurrentRankInfo = string.Empty;
        string _Msg = string.Empty;
    }
}
