namespace CymeLix
{
    /// <summary>
    /// Function for the program's own files, which see both NorraTor.Common.Function and
    /// NorraTor.Login.Function: the members they call, from the class that holds each.
    /// </summary>
    static class Function
    {
        public static string GetVersion(float version)
        {
            return NorraTor.Login.Function.GetVersion(version);
        }

        public static void ReInitCurUserAccountInfo()
        {
            NorraTor.Login.Function.ReInitCurUserAccountInfo();
        }

        public static bool IsCurAccNameReportFile(string pathFileName, string path, string accName)
        {
            return NorraTor.Common.Function.IsCurAccNameReportFile(pathFileName, path, accName);
        }
    }
}
