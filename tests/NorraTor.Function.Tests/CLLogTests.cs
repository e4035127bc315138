/*
 * Checks that after CLLog.InitLog an error line reaches logs/NorraTor.log under the program's base
 * folder.
 */
using System;
using System.IO;
using Xunit;

namespace NorraTor.Function.Tests
{
    public class CLLogTests
    {
        [Fact]
        public void InitLogWritesToAFileInTheProgramFolder()
        {
            CLLog.InitLog();
            string marker = "log line " + Guid.NewGuid();
            CLLog.Error(marker);

            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs", "NorraTor.log");
            // The file is opened shared read-write so it can be read while the logger may still
            // hold it open.
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                Assert.Contains("ERROR - " + marker, reader.ReadToEnd());
            }
        }
    }
}
