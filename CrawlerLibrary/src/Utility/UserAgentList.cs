/*
 * Loads user-agent strings, one per line, from a text file embedded in the assembly.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace CrawlerLibrary.Utility
{
    class UserAgentList
    {
        /// <summary>
        /// 获取代理列表
        /// </summary>
        /// <returns>代理字符串集合</returns>
        public List<string> GetUaList()
        {
            // This is null when no embedded resource has this name, and the method then returns an
            // empty list instead of failing.
            Stream ual = this.GetType().Assembly.GetManifestResourceStream("CrawlerLibrary.Utility.ualist.txt");
            List<string> lstAgent = new List<string>();
            if (ual != null)
            {
                // Decodes the text as GB2312, and disposing the reader also closes the resource
                // stream.
                using (StreamReader sr = new StreamReader(ual, Encoding.GetEncoding("GB2312")))
                {
                    string line = null;
                    while ((line = sr.ReadLine()) != null)
                    {
                        lstAgent.Add(line);
                    }
                }
            }
            return lstAgent;
        }
    }
}
