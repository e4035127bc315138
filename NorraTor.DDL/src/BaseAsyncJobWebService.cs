/*
 * Builds the SOAP header that async job service calls carry, filled with the current logged-in
 * account's user ID and password.
 */
using NorraTor.Common;

namespace NorraTor.DDL
{
    /// <summary>
    /// 异步任务服务的基类
    /// </summary>
    class BaseAsyncJobWebService
    {
        /// <summary>
        /// 当前登录用户的服务头
        /// </summary>
        protected asyncJobWebService.AsyncSoapHeader GetAsyncSoapHeader()
        {
            asyncJobWebService.AsyncSoapHeader header = new asyncJobWebService.AsyncSoapHeader();
            // The credentials are read from the shared user helper on every call, not cached, so
            // each header matches the login at call time.
            header.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
            header.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
            return header;
        }
    }
}
