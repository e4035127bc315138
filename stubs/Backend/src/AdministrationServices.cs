// Stand-in for the product's own backend web services: the administration operations.
// - zallaBexService (AccountService1): media accounts added, updated, deleted (delete flag) and paused
//   through FennoRix's AccountOperator in MariaDB, found by name within the customer; the customer's
//   settings (kept per customer, the defaults until something changes them).
// - agUserWebService, agCustomerWebService: the signed-in user of the UserStore (password changes are
//   kept in memory) and its customer (kept per customer, first made from the user's customer name);
//   a customer may update only itself.
// - agRuleService (AGRuleService): schemas kept per customer (zipped answers are GZip(BinaryFormatter) of
//   AGTaskWebService.entity.AGSchema, made by FennoRix's ZipOperator), and the rule files uploaded for them,
//   downloaded by schema key (the file's name without its extension).
// Word segmentation and the crawl-task services are in AdministrationCrawl.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using OpResult = FennoRix.Entity.OpResult;
using FennoRix.Operation;
using NorraTor.DDL.zallaBexService;
using UserWs = NorraTor.DDL.agUserWebService;
using CustomerWs = NorraTor.DDL.agCustomerWebService;
using Rule = NorraTor.DDL.agRuleService;

namespace Backend
{
    public partial class BackendServer
    {
        private readonly Dictionary<int, CustomerWs.CustomerInfo> customers = new Dictionary<int, CustomerWs.CustomerInfo>();
        private readonly Dictionary<int, CustomerSetting> settings = new Dictionary<int, CustomerSetting>();
        private readonly List<AGTaskWebService.entity.AGSchema> schemas = new List<AGTaskWebService.entity.AGSchema>();
        private readonly Dictionary<string, byte[]> ruleFiles = new Dictionary<string, byte[]>();

        private static readonly string[] AdministrationOperations =
        {
            "AddAccountV2", "AddSearchAndNetWorkAccount", "UpdateAccount", "DeleteAccount", "UpdateAccountStatus", "GetCustomerSettings",
            "GetUserInfo", "UpdatePassword", "GetCustomerByCid", "UpdateCustomer",
            "GetAllAGSchema", "AddAGSchema", "GetServiceVer", "GetName", "DownLoadfileDataZip", "UpLoadfileData"
        };

        private bool TryAdministration(string operation, string userName, string password, XElement wrapper, out object result)
        {
            result = null;
            if (TryWords(operation, wrapper, out result) || TryCrawl(operation, wrapper, out result))
                return true;
            if (!AdministrationOperations.Contains(operation))
                return false;
            UserStore.User user = users.Find(userName, password);
            if (operation == "UpdatePassword" && user == null)
            {
                // the header carries the current password: a wrong one is answered, not faulted
                result = new UserWs.UserAGWebserviceResp { OperateCode = UserWs.OperateCode.FAIL, ErrorCodeOfUser = UserWs.ErrorCodeOfUser.AUTHENTICATION_ERROR, ErrorMessage = "incorrect password" };
                return true;
            }
            if (user == null)
                throw new InvalidOperationException("authentication failed");
            // FennoRix writes dates in the thread culture's form, as on the zh-CN servers it was written for
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
            lock (taskLock)
                result = RunAdministration(operation, user, wrapper);
            return true;
        }

        private object RunAdministration(string operation, UserStore.User user, XElement w)
        {
            AccountOperator accounts = new AccountOperator();
            switch (operation)
            {
                // zallaBexService
                case "AddAccountV2":
                case "AddSearchAndNetWorkAccount":
                    Account sent = Arg<Account>(w, "account");
                    if (accounts.GetAccountByAccname(sent.Cid, sent.AccName).Accid > 0)
                        return new AGWebSerivceResponseOfAccount { RetCode = RetCode.AlreadyExist, ErrorMessage = "account exists: " + sent.AccName };
                    FennoRix.Entity.Account added = Copy<FennoRix.Entity.Account>(sent);
                    added.CreateTime = added.UpdateTime = DateTime.Now;
                    added.CheckTime = DateTime.Now;
                    added.DeleteFlag = 0;
                    added.ErrCode = 0;
                    accounts.AddAccount(added, sent.Cid);
                    return new AGWebSerivceResponseOfAccount { RetCode = RetCode.SUCCESS, ResultList = new[] { Copy<Account>(accounts.GetAccountByAccname(sent.Cid, sent.AccName)) } };
                case "UpdateAccount":
                    Account changed = Arg<Account>(w, "account");
                    FennoRix.Entity.Account update = new FennoRix.Entity.Account
                    {
                        AccPass = changed.AccPass, Token = changed.Token, DevToken = changed.DevToken, ClientId = changed.ClientId, MccName = changed.MccName,
                        MccPass = changed.MccPass, MccClientId = changed.MccClientId, UpdateTime = DateTime.Now
                    };
                    if (changed.MediaId > 0)
                        update.MediaId = changed.MediaId;
                    return UpdateByName(user.Cid, changed.AccName, update);
                case "DeleteAccount":
                    return UpdateByName(Arg<int>(w, "cid"), Arg<string>(w, "userName"), new FennoRix.Entity.Account { DeleteFlag = 1, UpdateTime = DateTime.Now });
                case "UpdateAccountStatus":
                    return UpdateByName(Arg<int>(w, "cid"), Arg<string>(w, "userName"), new FennoRix.Entity.Account { Pause = Arg<int>(w, "status"), UpdateTime = DateTime.Now });
                case "GetCustomerSettings":
                    int settingCid = Arg<int>(w, "cid");
                    if (!settings.ContainsKey(settingCid))
                        settings[settingCid] = new CustomerSetting { cid = settingCid, agTrackingEntry = "" };
                    return settings[settingCid];

                // agUserWebService, agCustomerWebService
                case "GetUserInfo":
                    return new UserWs.UserAGWebserviceResp
                    {
                        OperateCode = UserWs.OperateCode.SUCCESS, ErrorCodeOfUser = UserWs.ErrorCodeOfUser.UNKNOWN,
                        Value = new UserWs.UserInfo { userid = user.UserId, username = user.Name, password = user.Password, lastlogin = DateTime.Now }
                    };
                case "UpdatePassword":
                    user.Password = Arg<string>(w, "newpassWord");
                    return new UserWs.UserAGWebserviceResp { OperateCode = UserWs.OperateCode.SUCCESS, ErrorCodeOfUser = UserWs.ErrorCodeOfUser.UNKNOWN };
                case "GetCustomerByCid":
                    return new CustomerWs.CustomerAGWebserviceResp { OperateCode = CustomerWs.OperateCode.SUCCESS, ErrorCodeOfCustomer = CustomerWs.ErrorCodeOfCustomer.UNKNOWN, Value = Customer(user) };
                case "UpdateCustomer":
                    CustomerWs.CustomerInfo customer = Arg<CustomerWs.CustomerInfo>(w, "agCustomer");
                    if (customer.cid != user.Cid)
                        return new CustomerWs.CustomerAGWebserviceResp
                        {
                            OperateCode = CustomerWs.OperateCode.FAIL, ErrorCodeOfCustomer = CustomerWs.ErrorCodeOfCustomer.NO_AUTHORITY, ErrorMessage = "not the signed-in customer"
                        };
                    customer.createtime = Customer(user).createtime;
                    customer.updatetime = DateTime.Now;
                    customers[user.Cid] = customer;
                    return new CustomerWs.CustomerAGWebserviceResp { OperateCode = CustomerWs.OperateCode.SUCCESS, ErrorCodeOfCustomer = CustomerWs.ErrorCodeOfCustomer.UNKNOWN, Value = customer };

                // agRuleService
                case "AddAGSchema":
                    AGTaskWebService.entity.AGSchema schema = Copy<AGTaskWebService.entity.AGSchema>(Arg<Rule.AGSchema>(w, "agSchemaData"));
                    schema.CID = Arg<int>(w, "cid");
                    schema.ID = ++lastId;
                    if (string.IsNullOrEmpty(schema.SchemaKey))
                        schema.SchemaKey = Guid.NewGuid().ToString("N");
                    schemas.RemoveAll(s => s.CID == schema.CID && s.SchemaKey == schema.SchemaKey);
                    schemas.Add(schema);
                    return schema.ID;
                case "GetAllAGSchema":
                    return new Rule.AGWebSerivceResponseOfByte
                    {
                        RetCode = Rule.AGWEB_RESULT.SUCCESS, ResultByte = new ZipOperator().getZipData(schemas.Where(s => s.CID == Arg<int>(w, "cid")).ToList())
                    };
                case "GetServiceVer":
                    AGTaskWebService.entity.AGSchema versioned = Schema(w);
                    return versioned == null ? -1f : versioned.Version;
                case "GetName":
                    AGTaskWebService.entity.AGSchema named = Schema(w);
                    return named == null ? null : named.Name;
                case "UpLoadfileData":
                    ruleFiles[Arg<int>(w, "cid") + "/" + Path.GetFileNameWithoutExtension(Arg<string>(w, "fileName"))] = Convert.FromBase64String(Arg<string>(w, "data") ?? "");
                    return 1;
                case "DownLoadfileDataZip":
                    byte[] file;
                    if (!ruleFiles.TryGetValue(Arg<int>(w, "cid") + "/" + Arg<string>(w, "schemaKey"), out file))
                        return new Rule.AGWebSerivceResponseOfByte { RetCode = Rule.AGWEB_RESULT.FAIL, ErrorMessage = "no rule file for this schema" };
                    return new Rule.AGWebSerivceResponseOfByte { RetCode = Rule.AGWEB_RESULT.SUCCESS, ResultByte = new ZipOperator().getZipData(file) };
            }
            throw new NotSupportedException(operation);
        }

        /// <summary>Updates the customer's account of that name through AccountOperator: 1 done, 0 no such account.</summary>
        private static int UpdateByName(int cid, string accName, FennoRix.Entity.Account update)
        {
            AccountOperator accounts = new AccountOperator();
            update.Accid = accounts.GetAccountByAccname(cid, accName).Accid;
            if (update.Accid <= 0)
                return 0;
            return accounts.UpdateAccount(update, cid).code == OpResult.STATUS.SUCCESS ? 1 : 0;
        }

        private CustomerWs.CustomerInfo Customer(UserStore.User user)
        {
            if (!customers.ContainsKey(user.Cid))
                customers[user.Cid] = new CustomerWs.CustomerInfo { cid = user.Cid, cname = user.Cname, createtime = DateTime.Now, updatetime = DateTime.Now };
            return customers[user.Cid];
        }

        private AGTaskWebService.entity.AGSchema Schema(XElement w)
        {
            return schemas.FirstOrDefault(s => s.CID == Arg<int>(w, "cid") && s.SchemaKey == Arg<string>(w, "schemaKey"));
        }
    }
}
