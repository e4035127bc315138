// Stand-in for the product's own backend web services: the reports operations (none served yet).
using System.Xml.Linq;

namespace Backend
{
    public partial class BackendServer
    {
        private bool TryReports(string operation, string userName, string password, XElement wrapper, out object result)
        {
            result = null;
            return false;
        }
    }
}
