/*
 * Provides one shared log4net logger for the library.
 */
using CrawlerLibrary.Entity;
using System.Web;
using CrawlerLibrary.Common;
using System.Net.Sockets;
using log4net;

namespace CrawlerLibrary.Utility
{
    public class LogHelper
    {
        /// <summary>
        /// Reflection resolves to LogHelper, so every entry carries that logger name.
        /// </summary>
        public static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
