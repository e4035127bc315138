/*
 * Sets up file logging through log4net for the repository of the assembly that holds CLLog, and
 * does nothing when that repository is already configured, so any earlier setup takes precedence.
 * Otherwise a size-based rolling appender writes to a logs folder under the program's base
 * directory, and every message gets a date, thread and level prefix.
 */
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using log4net.Repository;
using System;
using System.IO;

namespace NorraTor.Function
{
    public partial class CLLog
    {
        /// <summary>
        /// 日志写入程序目录下的 logs/NorraTor.log（已有其他配置时不再配置）
        /// </summary>
        private static void ConfigureLogFile()
        {
            ILoggerRepository repository = LogManager.GetRepository(typeof(CLLog).Assembly);
            if (repository.Configured)
            {
                return;
            }

            RollingFileAppender appender = new RollingFileAppender();
            appender.File = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs"), "NorraTor.log");
            appender.AppendToFile = true;
            appender.RollingStyle = RollingFileAppender.RollingMode.Size;
            // A file rolls over at about 10000 KB, and with 20 backups kept at most 21 log files
            // exist at once.
            appender.MaximumFileSize = "10000KB";
            appender.MaxSizeRollBackups = 20;
            // The live file always keeps the name NorraTor.log, and older files get numbered
            // suffixes.
            appender.StaticLogFileName = true;
            appender.Layout = new PatternLayout("%date [%thread] %-5level - %message%newline");
            // Must run after all properties are set, because that is when the appender opens its
            // file with them.
            appender.ActivateOptions();
            BasicConfigurator.Configure(repository, appender);
        }
    }
}
