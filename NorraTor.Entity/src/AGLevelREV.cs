namespace NorraTor.Entity
{
    /// <summary>
    /// One revenue entry of a report row by click level (AGREVReport.Rev1..Rev5, OrevTracking).
    /// </summary>
    public class AGLevelREV
    {
    }
}
