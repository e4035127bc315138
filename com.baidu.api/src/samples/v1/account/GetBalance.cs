/*
 * Asks the account service for a balance with the placeholder credentials and a user id, then
 * prints it.
 */
using System;
using com.baidu.api.sem.pro.v1.accountservice;

namespace com.baidu.api.samples.v1.account
{
    /*
     * This sample shows how to get account balance.
     */
    class GetBalance
    {
        public static void Run()
        {
            AccountServiceClient service = new AccountServiceClient();
            AuthHeader authHeader = AuthHeaderInfo.getAuthHeader();
            int userId = 0;
            float balance;
            // balance needs no initial value because the call assigns the out parameter.
            ResHeader resHeader = service.getBalance(authHeader, userId, out balance);
            System.Console.WriteLine("balance:{0}", balance);
        }
    }
}
