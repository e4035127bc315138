/*
 * Provides a static logging front end over a single log4net logger. InitLog configures log4net
 * through ConfigureLogFile, creates the logger and reads the LogSysInfo setting; until it has run,
 * every Info, Error and Debug call does nothing. When the setting is on, each logged entry is
 * followed by a second entry at the same level holding a SysInfo snapshot.
 */
using log4net;
using System;
using SysInfo = NorraTor.Function.SysInfo;

namespace NorraTor.Function
{
    /// <summary>
    ///  日志管理类库
    /// </summary>
    public partial class CLLog
    {
        /// <summary>
        /// Null until InitLog runs; each logging method checks it, so calls made earlier are
        /// dropped without error.
        /// </summary>
        public static ILog log = null;
        private static bool _logSysInfo = false;

        #region 初始化日志环境
        /// <summary>
        /// 初始化log4日志环境
        /// </summary>
        /// <returns></returns>
        public static void InitLog()
        {
            // Only the first call configures anything; later calls return without rereading the
            // configuration.
            if (log == null)
            {
                ConfigureLogFile();
                // The logger is named after the type that declares InitLog, that is, CLLog.
                log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

                IsLogSysInfo();
            }
        }

        private static void IsLogSysInfo()
        {
            string logSysInfo = System.Configuration.ConfigurationSettings.AppSettings["LogSysInfo"];

            // Only the exact lowercase value "true" enables it; values such as "True" or "1" leave
            // it off.
            if (!String.IsNullOrEmpty(logSysInfo) && logSysInfo == "true")
            {
                _logSysInfo = true;
            }
        }
        #endregion

        #region 使用日志记录
        /// <summary>
        /// 使用INFO模式记录日志
        /// </summary>
        /// <param name="info">需要记录日志的实体类</param>
        public static void Info(object info)
        {
            if (log != null)
            {
                log.Info(info);

                if (_logSysInfo)
                {
                    // The snapshot is built by SysInfo.ToString, which queries process, CPU and
                    // memory data on every call, so with LogSysInfo on, each entry costs those
                    // queries.
                    log.Info(SysInfo.GetInstance().ToString());
                }
            }
        }

        /// <summary>
        /// 使用INFO模式记录日志
        /// </summary>
        /// <param name="info">需要记录日志的实体类</param>
        /// <param name="e">异常</param>
        public static void Info(object info, Exception e)
        {
            if (log != null)
            {
                log.Info(info, e);

                if (_logSysInfo)
                {
                    log.Info(SysInfo.GetInstance().ToString());
                }
            }
        }

        /// <summary>
        /// 使用Error模式记录日志
        /// </summary>
        /// <param name="info">需要记录日志的实体类</param>
        /// <param name="e">异常</param>
        public static void Error(object info, Exception e)
        {
            if (log != null)
            {
                log.Error(info, e);

                if (_logSysInfo)
                {
                    log.Error(SysInfo.GetInstance().ToString());
                }
            }
        }

        /// <summary>
        /// 使用Error模式记录日志
        /// </summary>
        /// <param name="info">需要记录日志的实体类</param>
        public static void Error(object info)
        {
            if (log != null)
            {
                log.Error(info);

                if (_logSysInfo)
                {
                    log.Error(SysInfo.GetInstance().ToString());
                }
            }
        }

        /// <summary>
        /// 使用DEBUG模式记录日志
        /// </summary>
        /// <param name="info">需要记录日志的实体类</param>
        public static void Debug(object info)
        {
            if (log != null)
            {
                log.Debug(info);

                if (_logSysInfo)
                {
                    log.Debug(SysInfo.GetInstance().ToString());
                }
            }
        }

        /// <summary>
        /// 使用DEBUG模式记录日志
        /// </summary>
        /// <param name="info">需要记录日志的实体类</param>
        /// <param name="e">异常</param>
        public static void Debug(object info, Exception e)
        {
            if (log != null)
            {
                log.Debug(info, e);

                if (_logSysInfo)
                {
                    log.Debug(SysInfo.GetInstance().ToString());
                }
            }
        }
        #endregion
    }
}
