namespace NorraTor.Entity.Parser
{
    /// <summary>
    /// Result of parsing one search-result page: a status code (1 = parsed), its description and
    /// the positions found on the page.
    /// </summary>
    public class ParserResult
    {
        public int Code;
        public string Description;
        public SEPosition[] allPositions;
    }
}
