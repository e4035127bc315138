/*
 * Wraps the account part of the Baidu SEM v3 client behind IAccountService. The constructor copies
 * user, password and token into an AuthHeader, and all three methods pass that header to a new
 * AccountServiceClient made for each call. GetAccountInfo maps the returned AccountInfoType into
 * SEAccountInfo when the status is 0. On any other status it builds an error text instead.
 * UpdateAccountInfo sends budget, regions, budget type and excluded IPs, and returns an
 * OperResult. GetBalance asks for the balance field alone. Failure codes are turned into messages
 * by BaiduV3APIInfoService.
 */
using System;
using SEAPICommons.common;
using Entity = SEAPICommons.common.Entity;

namespace SEAPICommons.API.baiduV3
{
    public partial class BaiduV3AccountService : BaseService, IAccountService
    {
        /// <summary>
        /// Built once in the constructor and passed unchanged to every service call of this
        /// instance.
        /// </summary>
        private com.baidu.api.sem.pro.v3.accountV3.AuthHeader header = null;
        /// <summary>
        /// Looks up readable messages for the numeric failure codes in service responses.
        /// </summary>
        private IAPIInfoService apiInfoService = null;

        public BaiduV3AccountService(SEAuthHeader seheader)
        {
            header = buildBaiduHeader(seheader);
            apiInfoService = new BaiduV3APIInfoService();
        }

        /// <summary>
        /// Reads seheader without a null check, so a null argument throws NullReferenceException
        /// here, inside the constructor.
        /// </summary>
        private com.baidu.api.sem.pro.v3.accountV3.AuthHeader buildBaiduHeader(SEAuthHeader seheader)
        {
            com.baidu.api.sem.pro.v3.accountV3.AuthHeader auth = new com.baidu.api.sem.pro.v3.accountV3.AuthHeader();
            auth.username = seheader.User;
            auth.password = seheader.Password;
            auth.token = seheader.Token;
            return auth;
        }

        #region IAccountService 成员

        public SEAccountInfo GetAccountInfo()
        {
            com.baidu.api.sem.pro.v3.accountV3.AccountServiceClient client = new com.baidu.api.sem.pro.v3.accountV3.AccountServiceClient();
            com.baidu.api.sem.pro.v3.accountV3.AccountInfoType info = new com.baidu.api.sem.pro.v3.accountV3.AccountInfoType();
            // Passes null as the field list, where GetBalance passes { "balance" }; info is filled
            // through the out parameter.
            com.baidu.api.sem.pro.v3.accountV3.ResHeader response = client.getAccountInfo(header, null, out info);

            log.Debug("[Baidu.GetAccountInfo] - status=" + response.status + ", desc=" + response.desc + ", quota=" + response.quota + ", rquota=" + response.rquota);
            SEAccountInfo result =new SEAccountInfo() ;
            // Only a zero status copies the fields; otherwise result keeps its defaults apart from
            // Error.
            if (response.status == 0)
            {
                result.Budget = (double)info.budget; //账户余额
                // Regions holds the converted form, while RegionTarget below keeps the raw value
                // from the service.
                result.Regions = CLFuncation.RegionV2ToV1(info.regionTarget); //推广地域
                result.Rquota = response.rquota;
                result.OpenDomains = info.openDomains; //搜索推广展现域名
                result.Userid=info.userid;//	账户Id
                result.Balance = info.balance; //账户当前余额
                result.Cost = info.cost; //账户花费信息
                result.Payment =info.payment; //账户的推广计划的总花费
                // Convert.ToInt32 on a double rounds half to even, so a returned 2.5 would become
                // 2 and 3.5 would become 4.
                result.BudgetType =Convert.ToInt32(info.budgetType);//推广设备限制。如果值为“0”表示不限制。值“1”表示只推PC端；值“2”表示推广终端设备；值“3”表示推移动设备PC都推； 值“4”表示百度自然搜索；值“7”表示百度联盟； 值“8”表示百度自有媒体。所有的推广设备类型请参看 http://dev.baidu.com/wiki/index.php?title=sem/api/common#.E6.8E.A8.E5.B9.BF.E8.AE.BE.E5.A4.87.E9.99.90.E5.88.B6
                result.RegionTarget = info.regionTarget; //推广范围（用逗号分隔，0 （全部） 12（所有市）2（上海市）3（石家庄市）4（太原市）5（呼和浩特市）6（保定市）7（张家口市）8（承德市）9 （廊坊市）10（沧州市）11（衡水市）   13（乌兰察布市）14（秦皇岛市）（北京市本地请用2，不要用1）
                result.ExcludeIp = info.excludeIp; //账户级的IP 排除量
                result.RegDomain = info.regDomain; //账户注册域名
                result.WeeklyBudget =info.weeklyBudget; //账户每周预算
                // BudgetOfflineTime stays unset when the service returns a null or empty array.
                if (info.budgetOfflineTime != null && 0 < info.budgetOfflineTime.Length)//账户预算分时段下线时间
                {
                    result.BudgetOfflineTime = new OfflineTime[info.budgetOfflineTime.Length];
                    for (int i = 0; i < info.budgetOfflineTime.Length; i++)
                    {
                        result.BudgetOfflineTime[i] = new OfflineTime();
                        result.BudgetOfflineTime[i].Flag =info.budgetOfflineTime[i].flag;
                        result.BudgetOfflineTime[i].Time=info.budgetOfflineTime[i].time;
                    }
                }
            }
            else
            {
                string error = string.Empty;
                // Each message gets "\r\n" appended, and a further "\r\n" is put in front when
                // error already has text. Failures A and B give "A\r\n\r\nB\r\n", which the trim
                // below turns into "A\r\n\r\nB".
                foreach (var failure in response.failures ?? new com.baidu.api.sem.pro.v3.accountV3.Failure[0])
                {
                    if (!string.IsNullOrEmpty(error)) error += "\r\n";
                    Entity.OperFailure of = new Entity.OperFailure();
                    of.FailureCode = failure.code;
                    // The text comes from a lookup by code; failure.message from the response is
                    // not used in this method.
                    of.FailureMessage = this.apiInfoService.GetErrorMessge(failure.code.ToString());
                    error += of.FailureMessage + "\r\n";
                    result.Error = error;
                }
                // If failures is empty or null, Error is never assigned and keeps its empty start
                // value, so this trim leaves it empty.
                result.Error = result.Error.TrimEnd('\r', '\n');
            }
            return result;
        }

        /// <summary>
        /// 账户预算是
        /// 账户每日预算。大于0的整数，-1 表示不设上限。当且仅当budget字节热置为0的时候返回的信息中才有regionTarget信息。如果仅更新regionTarget，可以不用设置该字段。
        /// </summary>
        public OperResult UpdateAccountInfo(SEAccountInfo si)
        {
            OperResult result = new OperResult();
            com.baidu.api.sem.pro.v3.accountV3.AccountServiceClient client = new com.baidu.api.sem.pro.v3.accountV3.AccountServiceClient();
            com.baidu.api.sem.pro.v3.accountV3.updateAccountInfoRequest accountAc = new com.baidu.api.sem.pro.v3.accountV3.updateAccountInfoRequest();
            accountAc.accountInfoType = new com.baidu.api.sem.pro.v3.accountV3.AccountInfoType();
            accountAc.accountInfoType.budget = si.Budget;
            // Budget is always marked as specified, so it is sent even when si.Budget is 0.
            accountAc.accountInfoType.budgetSpecified = true;
            accountAc.accountInfoType.regionTarget = CLFuncation.RegionV1ToV2(si.Regions);
            // Under the *Specified flag pattern, budgetType is only sent when BudgetTypeStatus is
            // 1, although the value is copied in every case.
            accountAc.accountInfoType.budgetTypeSpecified = si.BudgetTypeStatus == 1;
            accountAc.accountInfoType.budgetType = (double)si.BudgetType;
            // A RegionTarget that is set takes the place of the converted Regions value set above.
            if (si.RegionTarget != null) accountAc.accountInfoType.regionTarget = si.RegionTarget;
            accountAc.accountInfoType.excludeIp = si.ExcludeIp;
            // The info object is passed by ref and may come back changed, but nothing after this
            // line reads it.
            com.baidu.api.sem.pro.v3.accountV3.ResHeader response = client.updateAccountInfo(header, ref accountAc.accountInfoType);
            string fstring = string.Empty;
            // Failures are joined as "message(content)" with "|" between them, e.g.
            // "m1(c1)|m2(c2)"; this text only goes into the log line.
            if (response.failures != null && response.failures.Length > 0)
            {
                foreach (com.baidu.api.sem.pro.v3.accountV3.Failure failure in response.failures)
                {
                    if (!string.IsNullOrEmpty(fstring)) fstring += "|";
                    fstring = fstring + failure.message + "(" + failure.content + ")";
                    Entity.OperFailure of = new Entity.OperFailure();
                    of.FailureCode = failure.code;
                    of.FailureMessage = this.apiInfoService.GetErrorMessge(failure.code.ToString());
                    // Here FailureObj holds the content string from the response, not one of the
                    // caller's objects.
                    of.FailureObj = failure.content;
                    result.FailureCollection.Add(of);

                }
            }
            string msg = "[BaiduV3ReportService.getRealTimeData] - status=" + response.status + ", desc=" + response.desc + ", quota=" + response.quota + ", rquota=" + response.rquota + ", failures=" + fstring;
            if (0 == response.status) log.Debug(msg);
            else log.Error(msg);

            // Message carries the whole log line, with status, quota and failures included.
            result.Message = msg;
            // The numeric status is cast straight to AGSTATUS, so the meaning of each code depends
            // on that enum's values.
            result.Code = (SEAPICommons.common.Entity.AGSTATUS)response.status;
            result.Svalue = string.Empty;
            result.Rquota = response.rquota;
            return result;
        }

        public double GetBalance()
        {
            com.baidu.api.sem.pro.v3.accountV3.AccountServiceClient client = new com.baidu.api.sem.pro.v3.accountV3.AccountServiceClient();
            double balance = -1;
            com.baidu.api.sem.pro.v3.accountV3.AccountInfoType info = new com.baidu.api.sem.pro.v3.accountV3.AccountInfoType();
            com.baidu.api.sem.pro.v3.accountV3.ResHeader response = client.getAccountInfo(header, new string[] { "balance" }, out info);
            // The balance is taken from info whatever the status; the response header is only
            // logged.
            balance = info.balance;

            log.Debug("[Baidu.GetBalance] - status=" + response.status + ", desc=" + response.desc + ", quota=" + response.quota + ", rquota=" + response.rquota);

            return balance;
        }

        #endregion
    }
}
