using com.baidu.api.sem.pro.v1.ideaservice;
using System.Security.Cryptography.X509Certificates;

namespace com.baidu.api.samples.v1.idea
{
    // Sample code to show how to set AuthHeader
    class AuthHeaderInfo
    {
       // request with username & password
        public static AuthHeader getAuthHeader()
        {
            // The header is attached to every call; these placeholder values must be replaced
            // before any request will authenticate.
            AuthHeader authHeader = new AuthHeader();
            authHeader.username = "your username here";
            authHeader.password = "your password here";
            authHeader.token = "your token here";
            return authHeader;
        }
    }
}
