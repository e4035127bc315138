/*
 * Builds identifying keys by joining their parts with underscores. GenSrc and GenUKey then hash
 * the joined text to a lowercase MD5 hex string, while GenTid leaves its text readable. GenUKey
 * lowercases the joined text before hashing, so names that differ only in letter case give one
 * key. GenSrc keeps case as given.
 */
using System;
using System.Text;
using log4net;

namespace FennoRix.Util
{
    /// <summary>
    /// 公共日志与键值生成
    /// </summary>
    public class Utility
    {
        public static ILog log = LogManager.GetLogger(typeof(Utility));

        /// <summary>
        /// 由客户和名称生成 src（计划 src1、单元 src2、关键词/创意 src3）
        /// </summary>
        public static string GenSrc(int cid, string des)
        {
            // The same cid and text always give the same 32-character key; cid 7 with "a" hashes
            // the text "7_a".
            return MD5(cid + "_" + des);
        }

        /// <summary>
        /// 关键词唯一键：cid、accid、计划名、单元名、关键词和匹配类型
        /// </summary>
        public static string GenUKey(int cid, int accid, string des1, string des2, string des3, int matchType)
        {
            return MD5((cid + "_" + accid + "_" + des1 + "_" + des2 + "_" + des3 + "_" + matchType).ToLower());
        }

        /// <summary>
        /// 跟踪编号：客户、账户加上关键词的 src3 或 ukey
        /// </summary>
        public static string GenTid(int cid, int accid, string s)
        {
            return cid + "_" + accid + "_" + s;
        }

        /// <summary>
        /// UTF-8 文本的 MD5，32位小写十六进制
        /// </summary>
        public static string MD5(string s)
        {
            // A null input is hashed as the empty string, so it gives the same key as "".
            byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(s ?? string.Empty));
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }
    }
}
