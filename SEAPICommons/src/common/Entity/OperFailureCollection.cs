using System.Collections.Generic;

namespace SEAPICommons.common.Entity
{
    /// <summary>
    /// 操作失败集合
    /// </summary>
    public class OperFailureCollection : List<OperFailure>
    {
    }
}
