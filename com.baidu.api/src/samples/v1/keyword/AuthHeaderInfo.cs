/*
 * Builds a new credential header from fixed values; the plan sample reuses it for its service
 * call.
 */
namespace com.baidu.api.samples.v1.keyword
{
    using com.baidu.api.sem.pro.v1.keywordservice;
    class AuthHeaderInfo
    {
        public static AuthHeader getAuthHeader()
        {
            return new AuthHeader { token = "YOUR_TOKEN", username = "sample-user", password = "YOUR_PASSWORD" };
        }
    }
}
