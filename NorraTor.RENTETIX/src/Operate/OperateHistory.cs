namespace NorraTor.RENTETIX.Operate
{
    /// <summary>
    /// 操作历史
    /// </summary>
    public class OperateHistory
    {
    }
}
