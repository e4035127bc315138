using NorraTor.Common.Config;
using NorraTor.Entity;
using Xunit;

namespace NorraTor.Common.Tests
{
    public class UserConfigTests
    {
        [Fact]
        public void SavesAndReadsBackTheRememberedUserAndItsSettings()
        {
            using (DataFolder folder = new DataFolder())
            {
                new AGDBConfig().CreateAGSettingDB();
                new UserConfig().UpdateUserInfo();
                // A second login of the same user updates the row instead of adding one.
                UserInfoHelper.GetInstance().Account.AuthHeader.PassWord = "new'pw";
                new UserConfig().UpdateUserInfo();

                UserConfig config = new UserConfig();
                config.GetUserInfo();
                User user = Assert.Single(config.AllUsers);
                Assert.Equal(7, user.UserID);
                Assert.Equal("new'pw", user.Password);
                Assert.True(user.IsSavedPassword);
                Assert.Same(user, config.CurrentUser);

                user.SEMSettings = new SEMSettings { CorpName = "O'Neil Flowers", CompetitorSite = "a.com|b.com", MaxBid = 9.5, LeftOnly = true, Rule_forever = true };
                user.SEMSettings.Domains.Add("flowers.example");
                user.SEMSettings.Domains.Add("gifts.example");
                config.SaveConfig();
                // Fewer competitor sites and domains on a later save must drop the old extra ones.
                user.SEMSettings.CompetitorSite = "c.com";
                user.SEMSettings.Domains.Remove("gifts.example");
                config.SaveConfig();

                UserConfig reread = new UserConfig();
                reread.GetUserInfo();
                reread.GetConfig();
                SEMSettings settings = reread.CurrentUser.SEMSettings;
                Assert.Equal("O'Neil Flowers", settings.CorpName);
                Assert.Equal("c.com", settings.CompetitorSite);
                Assert.Equal(9.5, settings.MaxBid);
                Assert.True(settings.LeftOnly);
                Assert.True(settings.Rule_forever);
                Assert.Equal(new[] { "flowers.example" }, settings.Domains);
            }
        }
    }
}
