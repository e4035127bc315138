using System.Security.Cryptography.X509Certificates;
using com.baidu.api.sem.pro.v1.reportservice;

namespace com.baidu.api.samples.v1.report
{
    // Sample code to show how to set AuthHeader
    class AuthHeaderInfo
    {
       // request with username & password
        public static AuthHeader getAuthHeader()
        {
            // Placeholder credentials for the report service's own AuthHeader type; replace before
            // running.
            AuthHeader authHeader = new AuthHeader();
            authHeader.username = "your username here";
            authHeader.password = "your password here";
            authHeader.token = "your token here";
            return authHeader;
        }
    }
}
