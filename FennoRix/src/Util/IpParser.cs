/*
 * Maps an IPv4 address to three region numbers by scanning ranges loaded once from a
 * comma-separated file named in appSettings. ToNumber turns dotted addresses into 32-bit values,
 * both for the lookup and for the range bounds in the file. GetRegionID returns the first range
 * that contains the address.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;

namespace FennoRix.Util
{
    /// <summary>
    /// IP 地域解析。地域表取自配置 appSettings["IpRegionFile"]，每行
    /// "起始IP,结束IP,省,市,区"；查不到的 IP 地域为 0。
    /// </summary>
    public class IpParser
    {
        private static List<long[]> ranges;

        public static void GetRegionID(string ip, out int region1, out int region2, out int region3)
        {
            // All three outputs start at 0, so an unparsable address, an empty table or no
            // matching range all leave 0.
            region1 = region2 = region3 = 0;
            long n = ToNumber(ip);
            if (n < 0)
                return;
            foreach (long[] r in GetRanges())
            {
                // Ranges are inclusive and checked in file order, so when ranges overlap the
                // earlier line wins.
                if (n >= r[0] && n <= r[1])
                {
                    region1 = (int)r[2];
                    region2 = (int)r[3];
                    region3 = (int)r[4];
                    return;
                }
            }
        }

        private static List<long[]> GetRanges()
        {
            if (ranges != null)
                return ranges;
            List<long[]> list = new List<long[]>();
            string file = ConfigurationManager.AppSettings["IpRegionFile"];
            // The configured name is resolved against the application base directory. A missing
            // setting or file yields an empty table, which is cached like a loaded one, so the
            // file is not looked for again.
            if (!string.IsNullOrEmpty(file) && File.Exists(file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file)))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] f = line.Split(',');
                    if (f.Length == 5)
                        list.Add(new long[] { ToNumber(f[0]), ToNumber(f[1]), long.Parse(f[2]), long.Parse(f[3]), long.Parse(f[4]) });
                }
            }
            ranges = list;
            return ranges;
        }

        private static long ToNumber(string ip)
        {
            IPAddress addr;
            // IPv6 and any other address that is not four bytes return -1, which GetRegionID
            // treats as no match.
            if (ip == null || !IPAddress.TryParse(ip.Trim(), out addr) || addr.GetAddressBytes().Length != 4)
                return -1;
            byte[] b = addr.GetAddressBytes();
            return ((long)b[0] << 24) | ((long)b[1] << 16) | ((long)b[2] << 8) | b[3];
        }
    }
}
