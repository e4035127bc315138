/*
 * Holds one raw tracking event in public fields (ids, key, arrival and event times, user details,
 * three event parameters, URLs) and gives it a one-line text form.
 */
using System;

namespace FennoRix.Operation
{
    public class RawTrackingEvent
    {
        public int cid;
        public int accid;	
        public string ukey;
        public DateTime in_datetime;
        public string trackingID;
        public string userID;
        public string userIP;
        public DateTime evt_datetime;
        public int eid;
        public string evt_p1;
        public string evt_p2;
        public string evt_p3;

        public string param;
        public string refurl;
        public string inurl;
        public string src3;

        public string ToString()
        {
            // ukey is passed last as placeholder {10} but printed second; accid, param, refurl,
            // inurl and src3 are left out.
            return string.Format("RTE: cid={0},ukey={10},in_datetime={1},trackingID={2},userID={3},userIP={4},evt_datetime={5},eid={6},evt_p1={7},evt_p2={8},evt_p3={9}", cid, in_datetime, trackingID, userID, userIP, evt_datetime, eid, evt_p1, evt_p2, evt_p3, ukey);
        }
    }

}
