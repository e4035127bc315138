/*
 * Holds the installed application's version numbers, last update time, and install and data
 * folders. Each property only stores and returns its field, with no checks.
 */
using System;

namespace NorraTor.Entity
{
    /// <summary>
    /// Installed application information: versions, update time and folders.
    /// </summary>
    public class AGApplicationInfo
    {
        /// <summary>
        /// Versions are float: 1.1f widened to double is not equal to 1.1, so compare them against
        /// float values.
        /// </summary>
        private float version;
        private float dbVersion;
        private float crawlerLibraryVersion;
        /// <summary>
        /// Stays DateTime.MinValue until set.
        /// </summary>
        private DateTime updateTime;
        /// <summary>
        /// Both paths are null until set, and nothing here checks that they exist or end with a
        /// separator.
        /// </summary>
        private string installPath;
        private string dataPath;

        /// <summary>
        /// 版本
        /// </summary>
        public float Version
        {
            get { return version; }
            set { version = value; }
        }

        /// <summary>
        /// 数据库版本
        /// </summary>
        public float DBVersion
        {
            get { return dbVersion; }
            set { dbVersion = value; }
        }

        /// <summary>
        /// 采集库版本
        /// </summary>
        public float CrawlerLibraryVersion
        {
            get { return crawlerLibraryVersion; }
            set { crawlerLibraryVersion = value; }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime
        {
            get { return updateTime; }
            set { updateTime = value; }
        }

        /// <summary>
        /// 安装路径
        /// </summary>
        public string InstallPath
        {
            get { return installPath; }
            set { installPath = value; }
        }

        /// <summary>
        /// 数据路径
        /// </summary>
        public string DataPath
        {
            get { return dataPath; }
            set { dataPath = value; }
        }
    }
}
