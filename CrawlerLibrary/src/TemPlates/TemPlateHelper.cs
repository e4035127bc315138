using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace CrawlerLibrary.TemPlates
{
    class TemplateHelper
    {
        /// <summary>
        /// Loads an embedded XML resource named "CrawlerLibrary.TemPlates." + xmlname. Exact case
        /// is required. If the load fails, the error is written to the console and an empty
        /// document is returned.
        /// </summary>
        public XmlDocument GetTempLate(string xmlname)
        {
            XmlDocument xmldoc = new XmlDocument();
            Stream _stream = this.GetType().Assembly.GetManifestResourceStream("CrawlerLibrary.TemPlates." + xmlname);

            try
            {
                // A missing resource gives a null stream. Load then throws, and that falls into
                // the catch below.
                xmldoc.Load(_stream); 
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return xmldoc;
        }
    }
}
