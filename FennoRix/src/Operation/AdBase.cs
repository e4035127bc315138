/*
 * Sets up one static log4net logger shared by all subclasses. The protected constructor creates it
 * on first use with default settings, and InitLogger builds a rolling file appender in a
 * repository of its own. The logger is built only while log is null, so InitLogger chooses the
 * file and threshold only when called before the first subclass instance exists.
 */
using System;
using log4net;
using log4net.Config;
using System.Timers;
using log4net.Appender;
using log4net.Layout;
using log4net.Repository;
using FennoRix.Util;

namespace FennoRix.Operation
{
    public class AdBase
    {
        public enum LOG_LEVEL
        {
            Debug = 0x00000001,
            Info = 0x00000002,
            Warn = 0x00000003,
            Error = 0x00000004,
            Fatal = 0x00000005,
        }

        static LOG_LEVEL logLevel = LOG_LEVEL.Error;
        protected static ILog log = null;
        private static object logLock = new object();
        /// <summary>
        /// Both names end with the whole seconds since 1970, taken when the type is initialised, so
        /// the repository name changes between process starts more than a second apart.
        /// </summary>
        private static readonly string loggerRepository = "FennoRix.LogInfo.logger.repository." + Convert.ToUInt32((DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1))).TotalSeconds);
        private static readonly string loggerName = "FennoRix.LogInfo.logger.name." + Convert.ToUInt32((DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1))).TotalSeconds);
        private static string logFile;

        protected AdBase()
        {
            lock (logLock)
            {
                if (null == log)
                {
                    InitLogger(null, LOG_LEVEL.Error);
                }
            }
        }

        /// <summary>
        /// A null mLogFile falls back to logs/velvafen.commons.log under the current directory.
        /// Once log is set, a later call only overwrites the two static fields, and the existing
        /// appender does not read them.
        /// </summary>
        public static void InitLogger(string mLogFile, LOG_LEVEL mLogLevel)
        {
            logFile = mLogFile;
            logLevel = mLogLevel;

            if (null == log)
            {
                if (null == logFile)
                {
                    logFile = Environment.CurrentDirectory + "/logs/velvafen.commons.log";
                }

                RollingFileAppender logAppender = new RollingFileAppender();

                logAppender.Name = loggerName;
                logAppender.File = logFile;
                logAppender.AppendToFile = true;
                // Composite rolling splits the log by date and by size. A new file starts at
                // 15000KB, up to 20 numbered backups are kept, and the positive CountDirection
                // gives newer backups higher numbers.
                logAppender.RollingStyle = RollingFileAppender.RollingMode.Composite;
                logAppender.MaxSizeRollBackups = 20;
                logAppender.CountDirection = 1;
                logAppender.MaximumFileSize = "15000KB";
                logAppender.StaticLogFileName = true;
                logAppender.Layout = new PatternLayout("%date [%-5level] - %message%newline");
                logAppender.ActivateOptions();

                // With the default Error threshold, only Error and Fatal events reach the file.
                logAppender.Threshold = GetLogLevel(logLevel);
                try
                {
                    ILoggerRepository rep = LogManager.CreateRepository(loggerRepository);
                    BasicConfigurator.Configure(rep, logAppender);
                    log = LogManager.GetLogger(loggerRepository, loggerName);
                }
                catch (Exception ex)
                {
                    // If the repository cannot be created or configured, a logger of the same name
                    // is taken from log4net's default repository, and the exception is recorded
                    // through Utility.log.
                    log = LogManager.GetLogger(loggerName);
                    Utility.log.Info("log", ex);
                    return;
                }
            }
        }

        /// <summary>
        /// Maps each LOG_LEVEL to the log4net level of the same name; any other value, such as a
        /// cast 0, gives Error.
        /// </summary>
        static log4net.Core.Level GetLogLevel(LOG_LEVEL level)
        {
            switch (level)
            {
                case LOG_LEVEL.Debug:
                    return log4net.Core.Level.Debug;
                case LOG_LEVEL.Info:
                    return log4net.Core.Level.Info;
                case LOG_LEVEL.Warn:
                    return log4net.Core.Level.Warn;
                case LOG_LEVEL.Error:
                    return log4net.Core.Level.Error;
                case LOG_LEVEL.Fatal:
                    return log4net.Core.Level.Fatal;
                default:
                    return log4net.Core.Level.Error;
            }
        }
    }
}
