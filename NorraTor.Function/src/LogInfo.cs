/*
 * Creates, on first request, one log4net logger in a dedicated repository that writes the same
 * pattern to the console and to a rolling file under the current directory. GetLogInfo holds the
 * logger in a static field, and InitLogger builds both appenders with a threshold that GetLogLevel
 * maps from LOG_LEVEL.
 */
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Repository;
using System;


namespace NorraTor.Function
{
    public class LogInfo
    {
        //日志文件默认路径
        private static string logFile;
        //日志等级
        private static LOG_LEVEL logLevel = LOG_LEVEL.Error;

        private static readonly string loggerRepository = "NorraTor.Function.LogInfo.logger.repository.7782.99128";
        private static readonly string loggerName = "NorraTor.Function.LogInfo.logger.name.8852.6112";
        /// <summary>
        /// Values run from 1 to 5 in rising severity, and GetLogLevel maps each one to the log4net
        /// level of the same name.
        /// </summary>
        public enum LOG_LEVEL : int { Debug = 1, Info, Warn, Error, Fatal }
        protected static ILog log;
        /// <summary>
        /// cid only shapes the file path on the first call; later calls return the existing logger
        /// whatever cid they pass.
        /// </summary>
        public static ILog GetLogInfo(int cid)
        {
            if (null == log)
            {
                // The logger is always built at Info level with the default path.
                log = InitLogger(null, LOG_LEVEL.Info, cid);
            }
            return log;
        }
        //初始化日志操作对象
        private static ILog InitLogger(string mLogFile, LOG_LEVEL mLogLevel, int cid)
        {
            logFile = mLogFile;
            logLevel = mLogLevel;
            // The hour stamp is taken once, so a logger created during hour 14 writes to a name
            // ending in -14.log for the rest of the process.
            string date = DateTime.Now.ToString("yyyy-MM-dd-HH");
            if (null == log)
            {
                if (null == logFile)
                {
                    logFile = System.Environment.CurrentDirectory + "/logs/" + cid + "/operation" + date + ".log";
                }
                ConsoleAppender consoleAppender = new ConsoleAppender();
                consoleAppender.Name = loggerName;
                consoleAppender.Layout = new log4net.Layout.PatternLayout("%date [%-5level] - %message%newline");
                consoleAppender.ActivateOptions();
                consoleAppender.Threshold = GetLogLevel(logLevel);
                // The repository is created only while log is still null, since log4net rejects a
                // second repository with the same name.
                ILoggerRepository mRep = LogManager.CreateRepository(loggerRepository);
                BasicConfigurator.Configure(mRep, consoleAppender);

                RollingFileAppender roller = new RollingFileAppender();
                roller.Name = loggerName;
                roller.File = logFile;
                roller.AppendToFile = true;
                //配置滚动方式
                roller.RollingStyle = RollingFileAppender.RollingMode.Composite;
                //最大保存的滚动文件数量，当超出该数量时，将删除最早的滚动文件。
                //只有滚动方式为按照大小滚动时才有效，负数表示不限制
                roller.MaxSizeRollBackups = 20;
                // With Composite rolling by date and by size, CountDirection 1 and
                // StaticLogFileName true, the active file keeps its name and backups get rising
                // numbers, each capped at 10000 KB.
                roller.CountDirection = 1;
                roller.MaximumFileSize = "10000KB";
                roller.StaticLogFileName = true;
                roller.Layout = new log4net.Layout.PatternLayout("%date [%-5level] - %message%newline");
                roller.ActivateOptions();
                roller.Threshold = GetLogLevel(logLevel);
                BasicConfigurator.Configure(mRep, roller);
                log = LogManager.GetLogger(loggerRepository, loggerName);
            }

            return log;
        }
        //设置日志等级
        private static Level GetLogLevel(LOG_LEVEL level)
        {
            switch (level)
            {
                case LOG_LEVEL.Debug: return Level.Debug;
                case LOG_LEVEL.Info: return Level.Info;
                case LOG_LEVEL.Warn: return Level.Warn;
                case LOG_LEVEL.Error: return Level.Error;
                case LOG_LEVEL.Fatal: return Level.Fatal;
                // Undefined values fall back to Error.
                default: return Level.Error;
            }
        }
    }
}
