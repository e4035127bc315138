/*
 * Extracts the file entries of a zip archive into one directory, using SharpZipLib.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace AGZip
{
    /// <summary>
    /// 解压缩
    /// </summary>
    public static class Zip
    {
        /// <summary>
        /// 将压缩包中的文件解压到目录dir下：第一个文件保存为fileName，其余文件保持原名
        /// </summary>
        public static void UnZipFile(string zipFile, string dir, string fileName)
        {
            // Does nothing if the directory already exists.
            Directory.CreateDirectory(dir);
            using (ZipFile zip = new ZipFile(zipFile))
            {
                bool first = true;
                foreach (ZipEntry entry in zip)
                {
                    // Folder entries are skipped, so "first" means the first file entry.
                    if (!entry.IsFile)
                    {
                        continue;
                    }
                    // GetFileName drops folder paths. For example, with fileName "x.csv", entries
                    // "a/r.csv" and "b/s.csv" become dir/x.csv and dir/s.csv. Two entries with the
                    // same name in different folders overwrite each other, because File.Create
                    // replaces existing files.
                    string target = Path.Combine(dir, first ? fileName : Path.GetFileName(entry.Name));
                    first = false;
                    using (Stream input = zip.GetInputStream(entry))
                    using (FileStream output = File.Create(target))
                    {
                        input.CopyTo(output);
                    }
                }
            }
        }
    }
}
