using System.Collections.Generic;

namespace NorraTor.Entity
{
    /// <summary>
    /// The filters a report view applies; a row is kept when it passes all of them.
    /// </summary>
    public class FilterCollections : List<Filter>
    {
    }
}
