/*
 * Reports a snapshot of the host for logging. The OS version and address width are captured once
 * when the singleton is built, while process count, CPU load and memory figures are re-read on
 * every ToString call. Memory load comes from the Win32 GlobalMemoryStatus call, the physical
 * memory totals and address width come from WMI, and CPU load comes from a static performance
 * counter. All results are kept in static fields shared by every caller.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Management;
using System.Diagnostics;

namespace NorraTor.Function
{
    public class SysInfo
    {
        /// <summary>
        /// Sequential layout lets the marshaller fill the fields in the order the native call
        /// writes them; the UIntPtr fields follow the pointer width of the process.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MEMORY_INFO
        {
            /// unsigned int
            public uint dwLength;

            /// unsigned int
            public uint dwMemoryLoad;

            /// SIZE_T
            public UIntPtr dwTotalPhys;

            /// SIZE_T
            public UIntPtr dwAvailPhys;

            /// SIZE_T
            public UIntPtr dwTotalPageFile;

            /// SIZE_T
            public UIntPtr dwAvailPageFile;

            /// SIZE_T
            public UIntPtr dwTotalVirtual;

            /// SIZE_T
            public UIntPtr dwAvailVirtual;
        }

        [DllImport("kernel32", EntryPoint = "GlobalMemoryStatus")]
        private static extern void GlobalMemoryStatus(ref SysInfo.MEMORY_INFO meminfo);

        private static MEMORY_INFO _memInfo;

        private static SysInfo _sysInfo = null;
        private static object _lock = new object();

        private static string _OSVersion = null;
        private static string _SysType = null;
        private static int _processCount = 0;
        private static double _cpuUtilization = 0.0;
        private static string _memoryLoad = null;
        private static string _totalVisibleMemorySize = null;
        private static string _freePhysicalMemory = null;

        /// <summary>
        /// Double-checked locking ensures the constructor, with its WMI query, runs once even when
        /// several threads ask at the same time.
        /// </summary>
        public static SysInfo GetInstance()
        {
            if (_sysInfo == null)
            {
                lock (_lock)
                {
                    if (_sysInfo == null)
                    {
                        _sysInfo = new SysInfo();
                    }
                }
            }

            return _sysInfo;
        }

        /// <summary>
        /// Private, so GetInstance is the only way to build an instance.
        /// </summary>
        private SysInfo()
        {
            _memInfo = new MEMORY_INFO();

            _OSVersion = Environment.OSVersion.ToString();

            _SysType = GetSystemType();
        }

        public override string ToString()
        {
            StringBuilder info = new StringBuilder();
            info.Append("系统信息\r\n");
            info.Append("Windows版本：" + _OSVersion + "\r\n");
            info.Append("系统类型：   " + _SysType + "\r\n");

            // These values are re-read on every call and overwrite the static fields, which all
            // callers share.
            _processCount = ProcessCount();
            info.Append("进程数：     " + _processCount + "\r\n");

            _cpuUtilization = CPUUtilization();
            info.Append("CPU 使用率： " + _cpuUtilization + "%\r\n");

            GlobalMemoryStatus(ref _memInfo);
            // dwMemoryLoad is a percentage of physical memory in use, so it is written with a '%'
            // suffix.
            _memoryLoad = _memInfo.dwMemoryLoad.ToString();

            GetPhysicalMemorySize(ref _totalVisibleMemorySize, ref _freePhysicalMemory);
            info.Append("内存使用率： " + _memoryLoad + "%，物理内存总数： " + _totalVisibleMemorySize
                                + "，可用物理内存： " + _freePhysicalMemory);

            return info.ToString();
        }

        private static string GetSystemType()
        {
            int AddressWidth = 0;
            try
            {
                ConnectionOptions mConnOption = new ConnectionOptions();
                ManagementScope mMs = new ManagementScope(@"\\localhost", mConnOption);
                ObjectQuery mQuery = new ObjectQuery("select AddressWidth from Win32_Processor");
                ManagementObjectSearcher mSearcher = new ManagementObjectSearcher(mMs, mQuery);
                ManagementObjectCollection mObjectCollection = mSearcher.Get();
                foreach (ManagementObject mObject in mObjectCollection)
                {
                    // Only the first processor row is read. If the query throws, the width is 32;
                    // if it returns no rows, the width stays 0.
                    AddressWidth = int.Parse(mObject["AddressWidth"].ToString());
                    break;
                }
            }
            catch (Exception)
            {
                AddressWidth = 32;
            }

            string result = AddressWidth + "位操作系统";

            return result;
        }

        private static void GetPhysicalMemorySize(ref string totalVisibleMemorySize, ref string freePhysicalMemory)
        {
            ulong _totalVisibleMemorySize = 0;
            ulong _freePhysicalMemory = 0;

            // WMI reports both values in kilobytes, and only the first operating system instance
            // is read.
            ManagementClass mos = new ManagementClass("Win32_OperatingSystem");
            foreach (ManagementObject mo in mos.GetInstances())
            {
                if (mo["TotalVisibleMemorySize"] != null)
                    _totalVisibleMemorySize = (ulong)mo["TotalVisibleMemorySize"];

                if (mo["FreePhysicalMemory"] != null)
                    _freePhysicalMemory = (ulong)mo["FreePhysicalMemory"];

                break;
            }

            // Values above 1024 KB are shown as whole megabytes with the remainder dropped:
            // 8388608 KB becomes 8192 MB and 1500 KB becomes 1 MB, while 1024 KB or less stays in
            // KB.
            if (_totalVisibleMemorySize > 1024)
            {
                totalVisibleMemorySize = _totalVisibleMemorySize / 1024 + " MB";
            }
            else
            {
                totalVisibleMemorySize = _totalVisibleMemorySize + " KB";
            }

            if (_freePhysicalMemory > 1024)
            {
                freePhysicalMemory = _freePhysicalMemory / 1024 + " MB";
            }
            else
            {
                freePhysicalMemory = _freePhysicalMemory + " KB";
            }
        }

        /// <summary>
        /// Kept for the life of the process because the counter measures usage between successive
        /// NextValue calls; the first call on a new counter returns 0.
        /// </summary>
        private static PerformanceCounter cpuCounter = null;

        private static double CPUUtilization()
        {
            if (cpuCounter == null)
            {
                cpuCounter = new PerformanceCounter();
                cpuCounter.CategoryName = "Processor";
                cpuCounter.CounterName = "% Processor Time";
                cpuCounter.InstanceName = "_Total";
                cpuCounter.MachineName = ".";
            }

            // Rounded to a whole percent, with midpoints going to the even number.
            return Math.Round((double)cpuCounter.NextValue());
        }

        private static int ProcessCount()
        {
            // Counts every process visible to the caller at that moment.
            Process[] processes = Process.GetProcesses();

            return processes.Length;
        }
    }
}
