namespace NorraTor.Config
{
    /// <summary>
    /// The settings of NorraTor.Common.Config.globalvar under the namespace NorraTor.Config, as the
    /// data controller and the rank form name it.
    /// </summary>
    public class globalvar : NorraTor.Common.Config.globalvar
    {
    }
}
