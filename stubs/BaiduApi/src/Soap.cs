// Stand-in for the Baidu SEM API: SOAP 1.1 envelopes as the SEM v3 (and v2 KR) clients read and write them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace BaiduApi
{
    public static class Soap
    {
        public const string EnvelopeNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly Dictionary<string, XmlSerializer> serializers = new Dictionary<string, XmlSerializer>();

        /// <summary>A serializer of type under the element name/ns (cached: each one builds an assembly).</summary>
        public static XmlSerializer Serializer(Type type, string name, string ns)
        {
            string key = type.FullName + "|" + name + "|" + ns;
            lock (serializers)
            {
                XmlSerializer s;
                if (!serializers.TryGetValue(key, out s))
                {
                    s = new XmlSerializer(type, new XmlRootAttribute(name) { Namespace = ns });
                    serializers[key] = s;
                }
                return s;
            }
        }

        /// <summary>The child elements of the request wrapper named name, read as T (namespaces are ignored).</summary>
        public static T[] Many<T>(XElement wrapper, string name)
        {
            return wrapper.Elements().Where(e => e.Name.LocalName == name)
                .Select(e => (T)Serializer(typeof(T), name, e.Name.NamespaceName).Deserialize(e.CreateReader())).ToArray();
        }

        public static T One<T>(XElement wrapper, string name)
        {
            return Many<T>(wrapper, name).FirstOrDefault();
        }

        /// <summary>
        /// The reply envelope: the ResHeader in the SOAP header, and in the body the operation's
        /// response wrapper holding each output as unqualified elements (an array as repeated elements).
        /// Both are in ns, the API namespace the request came in.
        /// </summary>
        public static string Reply(string operation, object resHeader, IEnumerable<KeyValuePair<string, object>> outputs, string ns)
        {
            StringBuilder text = new StringBuilder();
            XmlSerializerNamespaces none = new XmlSerializerNamespaces();
            none.Add("", "");
            using (XmlWriter w = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("soap", "Envelope", EnvelopeNs);
                w.WriteStartElement("Header", EnvelopeNs);
                Serializer(resHeader.GetType(), "ResHeader", ns).Serialize(w, resHeader, none);
                w.WriteEndElement();
                w.WriteStartElement("Body", EnvelopeNs);
                w.WriteStartElement(operation + "Response", ns);
                foreach (KeyValuePair<string, object> output in outputs)
                {
                    if (output.Value == null) continue;
                    Array items = output.Value is Array && !(output.Value is byte[]) ? (Array)output.Value : new[] { output.Value };
                    foreach (object item in items)
                        if (item != null) Serializer(item.GetType(), output.Key, "").Serialize(w, item, none);
                }
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
            }
            return text.ToString();
        }

        public static string Fault(string message)
        {
            return new XElement(XName.Get("Envelope", EnvelopeNs), new XAttribute(XNamespace.Xmlns + "soap", EnvelopeNs),
                new XElement(XName.Get("Body", EnvelopeNs), new XElement(XName.Get("Fault", EnvelopeNs),
                    new XElement("faultcode", "soap:Server"), new XElement("faultstring", message)))).ToString();
        }
    }
}
