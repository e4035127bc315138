using System.Security.Cryptography.X509Certificates;
using com.baidu.api.sem.pro.v1.planservice;

namespace com.baidu.api.samples.v1.plan
{
    // Sample code to show how to set AuthHeader
    class AuthHeaderInfo
    {
       // request with username & password
        public static AuthHeader getAuthHeader()
        {
            // Placeholder credentials; each sample namespace has its own copy built on its
            // service's AuthHeader type.
            AuthHeader authHeader = new AuthHeader();
            authHeader.username = "your username here";
            authHeader.password = "your password here";
            authHeader.token = "your token here";
            return authHeader;
        }
    }
}
