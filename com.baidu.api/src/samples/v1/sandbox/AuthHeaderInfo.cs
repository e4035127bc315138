using System.Security.Cryptography.X509Certificates;
using com.baidu.api.sem.pro.v1.accountservice;

namespace com.baidu.api.samples.v1.sandbox
{
    // Sample code to show how to set AuthHeader
    class AuthHeaderInfo
    {
        // If you use certificate validation, please add your custom code in function MyRemoteCertificateValidationCallback
        public static bool MyRemoteCertificateValidationCallback(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
          System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // Accepts the certificate only when the TLS stack reported no policy errors; any error
            // at all makes it fail.
            bool isOk = true;
            // If there are some errors, or return false
            if (sslPolicyErrors != System.Net.Security.SslPolicyErrors.None)
            {
                isOk = false;
            }
            return isOk;
        }

       // request with username & password
        public static AuthHeader getAuthHeader()
        {
            // Placeholder credentials using the account service's AuthHeader type; replace before
            // running.
            AuthHeader authHeader = new AuthHeader();
            authHeader.username = "your username here";
            authHeader.password = "your password here";
            authHeader.token = "your token here";
            return authHeader;
        }
    }
}
