using System;
using System.IO;
using NorraTor.Common.Config;
using NorraTor.Entity;
using Xunit;

namespace NorraTor.Common.Tests
{
    public class AGApplicationConfigTests
    {
        [Fact]
        public void SavesAndReadsTheApplicationInfo()
        {
            // The file's place is fixed: the user's Documents folder, AGConfig, named after REGNAME.
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "AGConfig", Const.REGNAME + ".config");
            byte[] kept = File.Exists(file) ? File.ReadAllBytes(file) : null;
            try
            {
                using (DataFolder folder = new DataFolder())
                {
                    UserInfoHelper.GetInstance().Custom.AppInfo.UpdateTime = new DateTime(2015, 3, 4, 5, 6, 7);
                    AGApplicationConfig config = new AGApplicationConfig();
                    config.SaveAGApplicationInfoToXml();
                    AGApplicationInfo info = config.GetAGApplicationInfoFromXml();
                    Assert.Equal(2.5f, info.Version);
                    Assert.Equal(1.1f, info.DBVersion);
                    Assert.Equal(new DateTime(2015, 3, 4, 5, 6, 7), info.UpdateTime);
                    Assert.Equal("/opt/cymelix", info.InstallPath);
                    Assert.Equal(folder.Path, info.DataPath);

                    File.WriteAllText(file, "<NorraTor>");
                    Assert.Null(config.GetAGApplicationInfoFromXml());
                }
            }
            finally
            {
                if (kept != null) File.WriteAllBytes(file, kept); else File.Delete(file);
            }
        }
    }
}
