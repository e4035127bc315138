/*
 * Holds an id, a name array, a related id, a date string and a KPI array; only ID has an explicit
 * backing field.
 */
namespace SEAPICommons.common.Entity.baiduV3
{
    public class RealTimeResultTypeV3
    {
        private long iD;
        public long ID { get => iD; set => iD = value; }
        public string[] name { get; set; }
        public long relatedId { get; set; }
        public string date { get; set; }
        public string[] KPIs { get; set; }
    }
}
