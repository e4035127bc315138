/*
 * Sets a SOAP proxy's timeout in milliseconds from the agseapiTimeout app setting. An object that
 * is not a proxy, a missing setting or a non-integer value leaves the timeout unchanged.
 */
using System.Configuration;
using System.Web.Services.Protocols;

namespace SEAPICommons.common
{
    public partial class BaseService
    {
        /// <summary>
        /// 初始化SOAP客户端：配置了 agseapiTimeout（毫秒）时设置超时
        /// </summary>
        protected void InitClient(object client)
        {
            WebClientProtocol soapClient = client as WebClientProtocol;
            int timeout;
            if (soapClient != null && int.TryParse(ConfigurationManager.AppSettings["agseapiTimeout"], out timeout))
            {
                soapClient.Timeout = timeout;
            }
        }
    }
}
