namespace NorraTor.Common.Config
{
    /// <summary>
    /// UserConfig reads the file names as Config.Const, which from this namespace names this class.
    /// </summary>
    public class Config
    {
        public class Const : NorraTor.Common.Const
        {
        }
    }
}
