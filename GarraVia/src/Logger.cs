using System;
using log4net;

namespace GarraVia
{
    /// <summary>
    /// 로그 출력. The host program hands in its log4net logger with InitLog; until then nothing
    /// is written.
    /// </summary>
    public static class Logger
    {
        private static ILog log = null;

        public static void InitLog(ILog logger)
        {
            log = logger;
        }

        public static void Error(string message, Exception ex)
        {
            if (log != null)
                log.Error(message, ex);
        }
    }
}
