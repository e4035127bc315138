namespace GarraVia.Entity
{
    /// <summary>
    /// 모니터링 종류: rank query or SEM (bidding) monitoring.
    /// </summary>
    public enum MonitorType
    {
        QUERY_RANK,
        SEM
    }
}
