namespace SEAPICommons.common
{
    /// <summary>
    /// Account-level operations: reading account data, updating it, reading the balance and
    /// validating the account.
    /// </summary>
    public interface IAccountService
    {
        /// <summary>
        /// 获取账户信息
        /// </summary>
        /// <returns></returns>
        SEAccountInfo GetAccountInfo();
        /// <summary>
        /// 获取账户信息
        /// </summary>
        /// <returns></returns>
        SEAccountInfo[] GetAccountsInfo();
        /// <summary>
        /// 修改账户信息
        /// </summary>
        /// <param name="si"></param>
        /// <returns></returns>
        OperResult UpdateAccountInfo(SEAccountInfo si);
        /// <summary>
        /// 获取账户余额
        /// </summary>
        /// <returns></returns>
        double GetBalance();
        /// <summary>
        /// 账户有效性验证
        /// </summary>
        /// <returns></returns>
        OperResult Valitate();
        /// <summary>
        /// 更新检验
        /// </summary>
        /// <returns></returns>
        OperResult CheckUpdate();
    }
}
