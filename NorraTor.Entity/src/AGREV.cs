namespace NorraTor.Entity
{
    /// <summary>
    /// One revenue entry of a report row (AGREVReport.Rev).
    /// </summary>
    public class AGREV
    {
    }
}
