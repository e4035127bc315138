using System;
using System.IO;
using NorraTor.Common;
using NorraTor.Entity;
using Xunit;

// UserInfoHelper is one instance for the whole program, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorraTor.Common.Tests
{
    /// <summary>
    /// Points the application's data folder at a new temporary folder and signs in a user.
    /// </summary>
    public sealed class DataFolder : IDisposable
    {
        public string Path { get; }

        public DataFolder()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "agdata-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
            UserInfoHelper helper = UserInfoHelper.GetInstance();
            helper.Custom.AppInfo = new AGApplicationInfo { DataPath = Path, Version = 2.5f, DBVersion = 1.1f, InstallPath = "/opt/cymelix" };
            helper.Custom.CustomerSetting = new AGCustomerSetting();
            helper.Account.AuthHeader = new AGAuthHeader { UserID = "alice", PassWord = "pw'1", IsSavedPassword = true };
            helper.Account.LoginStatus = new LoginStatus { UserId = 7 };
            helper.Account.UserCID = 3;
            helper.Account.UserName = "Alice Co";
        }

        public void Dispose()
        {
            Directory.Delete(Path, true);
        }
    }
}
