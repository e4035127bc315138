namespace SEAPICommons.common
{
    /// <summary>
    /// 推广单元
    /// </summary>
    public class SEUnit : SEUnitBaiduV2
    {
    }
}
