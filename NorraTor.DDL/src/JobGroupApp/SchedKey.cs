using System;
using System.Xml.Serialization;

namespace NorraTor.DDL.JobGroupApp {
    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public partial class SchedKey {
    }
}
