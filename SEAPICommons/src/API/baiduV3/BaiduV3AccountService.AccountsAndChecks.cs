/*
 * Gives the account list and the checks for the V3 account service: the list is null, and both
 * checks return a new OperResult with its default values without any remote call.
 */
using SEAPICommons.common;

namespace SEAPICommons.API.baiduV3
{
    public partial class BaiduV3AccountService
    {
        /// <summary>
        /// 百度凭据只对应一个账户，不提供账户列表
        /// </summary>
        public SEAccountInfo[] GetAccountsInfo()
        {
            return null;
        }

        public OperResult Valitate()
        {
            OperResult suc = new OperResult();
            return suc;
        }

        public OperResult CheckUpdate()
        {
            OperResult suc = new OperResult();
            return suc;
        }
    }
}
