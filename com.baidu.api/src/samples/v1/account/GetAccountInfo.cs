/*
 * Fetches account information with the placeholder credentials from AuthHeaderInfo and prints its
 * budget field.
 */
using System;
using com.baidu.api.sem.pro.v1.accountservice;

namespace com.baidu.api.samples.v1.account
{
	/*
   	 * This sample shows how to get account information.
   	 */
    class GetAccountInfo
    {
        public static void Run() 
        {
            AccountServiceClient service = new AccountServiceClient();
            AuthHeader authHeader = AuthHeaderInfo.getAuthHeader();
            AccountInfoType accountInfoType = new AccountInfoType();
            // The out argument replaces the object created above, so accountInfoType holds
            // whatever the service returned.
            ResHeader resHeader = service.getAccountInfo(authHeader, out accountInfoType);
            System.Console.WriteLine("flBudget:{0}", accountInfoType.flBudget);
        }
    }
}
