/*
 * Checks that the control's private unZipFile_Baidu, called through reflection, writes the whole
 * content of a gzip file made of several members to a .txt file with the same base name. The test
 * builds the file under the temp folder, runs the method, compares the text and deletes both
 * files.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using CymeLix.Controls;
using Xunit;

namespace CymeLix.Tests
{
    /// <summary>The account-download control's unpacking of a downloaded account file (.gz) into the .txt beside it.</summary>
    public class AccountDownloadTests
    {
        [Fact]
        public void UnzippedFile_HoldsEveryPartOfTheDownload()
        {
            string gz = Path.Combine(Path.GetTempPath(), "demo_acc_计划_" + Guid.NewGuid().ToString("N") + ".gz");
            string[] parts = { "1001\t鲜花速递\n", "1002\t礼品\n" };
            // a gzip file written in two parts
            using (FileStream file = File.Create(gz))
                foreach (string part in parts)
                    using (GZipStream zip = new GZipStream(file, CompressionMode.Compress, true))
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(part);
                        zip.Write(bytes, 0, bytes.Length);
                    }
            using (AccountDownloadControl control = new AccountDownloadControl())
                typeof(AccountDownloadControl).GetMethod("unZipFile_Baidu", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { gz, "计划" });
            string txt = gz.Replace(".gz", ".txt");
            Assert.Equal(string.Concat(parts), File.ReadAllText(txt));
            File.Delete(gz);
            File.Delete(txt);
        }
    }
}
