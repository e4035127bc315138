/*
 * Carries the credentials for one medium account. CLService reads Se to choose services and hands
 * the whole header to each service it builds, except the code-mapping ones.
 */
namespace SEAPICommons.common
{
    /// <summary>
    /// 媒体账户凭据。Se 为媒体编号：1 百度V3，2 Google，3 搜狗，10 360。
    /// </summary>
    public class SEAuthHeader
    {
        public string User { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
        public string AgentUserName { get; set; }
        public string AgentPassword { get; set; }
        public string ClientID { get; set; }
        public string DeveloperToken { get; set; }
        public int Se { get; set; }
    }

    /// <summary>
    /// 平台类型
    /// </summary>
    public enum PlatType
    {
        SEM = 1
    }
}
