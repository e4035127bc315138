/*
 * Downloads an account's plan, group, keyword and idea data through AGReportDownloadWebService,
 * where each Download* call returns a URL string. One overload only collects the four URLs. The
 * other fetches each URL into a local file, unpacks it by the account's SE value and then deletes
 * the archive. Credentials are read from the UserInfoHelper singleton on every call, and failures
 * are logged through CLLog rather than thrown.
 */
using System;
using NorraTor.Entity;
using NorraTor.Function;
using System.Net;
using NorraTor.Common;

namespace NorraTor.DDL
{
    /// <summary>
    /// 下载关键词、创意

    /// </summary>
    class AGReportDownloadWebServiceDataSource
    {
        /// <summary>
        /// 获得下载关键词、创意链接地址
        /// </summary>
        public string[] DownLoadAGData(ZallaBexInfo zallaBexInfo)
        {
            // An exception from the header setup or from any of the four calls is logged, and the
            // method then returns null, so callers get either all four URLs or null.
            try
            {
                // The header credentials come from the current account; every call below sends
                // this header together with the account's UserCID and the given Accid.
                AGReportDownloadWebService.AuthHeader authHeader = new AGReportDownloadWebService.AuthHeader();
                authHeader.userName = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                authHeader.password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;

                AGReportDownloadWebService.Service1 agService = new AGReportDownloadWebService.Service1();

                // The slot order is fixed: 0 plan, 1 group, 2 keyword, 3 idea, matching the four
                // calls below.
                string[] retUrl = new string[4];

                retUrl[0] = agService.DownloadPlan(authHeader, UserInfoHelper.GetInstance().Account.UserCID, zallaBexInfo.Accid);
                retUrl[1] = agService.DownloadGroup(authHeader, UserInfoHelper.GetInstance().Account.UserCID, zallaBexInfo.Accid);
                retUrl[2] = agService.DownloadKeyword(authHeader, UserInfoHelper.GetInstance().Account.UserCID, zallaBexInfo.Accid); 
                retUrl[3] = agService.DownloadIdea(authHeader, UserInfoHelper.GetInstance().Account.UserCID, zallaBexInfo.Accid);             

                return retUrl;
            }
            catch (Exception ex)
            {
                CLLog.Error("执行DownLoadAGData.urls()时发生错误！", ex);
            }
            return null;
        }

        /// <summary>
        /// 下载关键词、创意，并存储在本地

        /// </summary>
        public void DownLoadAGData(string filepath, ZallaBexInfo zallaBexInfo, string downDate)
        {
            // An exception at any step stops the remaining types and is only logged; files already
            // fetched stay on disk.
            try
            {
                AGReportDownloadWebService.AuthHeader authHeader = new AGReportDownloadWebService.AuthHeader();
                authHeader.userName = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                authHeader.password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;

                AGReportDownloadWebService.Service1 agService = new AGReportDownloadWebService.Service1();

                // These four labels drive both the switch that picks the service call and the type
                // part of each local file name, so a changed label must also be changed in its
                // case.
                string[] typeGroup = { "计划", "单元", "关键词", "创意" };

                string returnUrl = string.Empty;

                foreach (string type in typeGroup)
                {                    
                    // The URL is reset on each pass, so a label that matches no case yields an
                    // empty URL, which downloadDataByUrl skips.
                    returnUrl = string.Empty;
                    switch (type)
                    {
                        case "计划":
                            returnUrl = agService.DownloadPlan(authHeader, UserInfoHelper.GetInstance().Account.UserCID, zallaBexInfo.Accid);
                            break;
                        case "单元":
                            returnUrl = agService.DownloadGroup(authHeader, UserInfoHelper.GetInstance().Account.UserCID, zallaBexInfo.Accid);
                            break;
                        case "关键词":
                            returnUrl = agService.DownloadKeyword(authHeader, UserInfoHelper.GetInstance().Account.UserCID, zallaBexInfo.Accid);
                            break;
                        case "创意":
                            returnUrl = agService.DownloadIdea(authHeader, UserInfoHelper.GetInstance().Account.UserCID, zallaBexInfo.Accid);
                            break;
                    }

                    string suffix = string.Empty;
                    // SE picks the archive extension: 1 gives ".gz", 2 or 3 give ".zip", and any
                    // other value leaves no extension.
                    switch (zallaBexInfo.SE)
                    {
                        case 1:
                            suffix = ".gz";
                            break;
                        case 2:
                        case 3:
                            suffix = ".zip";
                            break;
                    }

                    string pathfilename = filepath + UserInfoHelper.GetInstance().Account.AuthHeader.UserID + "_" + zallaBexInfo.Accname + "_" + type + "_" + downDate + suffix;

                    downloadDataByUrl(zallaBexInfo.SE, returnUrl, pathfilename);
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("执行DownLoadAGData()时发生错误！", ex);
            }
        }

        /// <summary>
        ///  下载数据并存储在本地
        /// </summary>
        private void downloadDataByUrl(int se, string returnUrl, string pathfilename)
        {
            // A null or empty URL means there is nothing to fetch, so no file is written or
            // deleted.
            if (string.IsNullOrEmpty(returnUrl))
                return;
            WebClient webClient = new WebClient();
            webClient.DownloadFile(returnUrl, pathfilename);
            // Extraction reads the file at pathfilename, so it must finish before the delete. The
            // delete then runs even when the gzip path has only logged an error.
            unZipFile(se, pathfilename);       
            System.IO.File.Delete(pathfilename);
        }

        /// <summary>
        /// 解压缩
        /// </summary>
        private void unZipFile(int se, string pathfilename)
        {
            // Only SE 1 takes the gzip path; every other value takes the zip path.
            if (se == 1)
            {
                unZipFile_Baidu(pathfilename);
            }
            else
            {
                unZipFile_AG(pathfilename);
            }
        }

        private void unZipFile_AG(string pathAndFileName)
        {
            // 获得文件存放路径
            string dir = System.IO.Path.GetDirectoryName(pathAndFileName);
            // 获得不带扩展名的文件名
            string fileName = System.IO.Path.GetFileNameWithoutExtension(pathAndFileName);
            // 获得Zip文件名
            string zipFileName = fileName + ".zip";         

            // 执行解压缩
            AGZip.Zip.UnZipFile(dir + "\\" + zipFileName, dir, fileName + ".txt");
        }

        /// <summary>
        /// Streams the gzip content into a file named like the archive, with ".txt" in place of
        /// ".gz".
        /// </summary>
        private void unZipFile_Baidu(string pathAndFileName)
        {
            ICSharpCode.SharpZipLib.GZip.GZipInputStream gzi = null;
            System.IO.FileStream ofs = null;

            try
            {
                string unZipFileName = pathAndFileName.Replace(".gz", ".txt");

                gzi = new ICSharpCode.SharpZipLib.GZip.GZipInputStream(System.IO.File.OpenRead(pathAndFileName));

                ofs = System.IO.File.Create(unZipFileName);

                int length = 2048;
                byte[] data = new byte[length];
                while (true)
                {
                    // Read returns the count of bytes actually decompressed, at most 2048. Only
                    // that many are written, so the last short chunk is not padded, and 0 ends the
                    // loop.
                    length = gzi.Read(data, 0, data.Length);
                    if (length > 0)
                    {
                        ofs.Write(data, 0, length);
                    }
                    else
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown, so downloadDataByUrl still goes on to delete
                // the archive.
                CLLog.Error("执行UnZipFile_Baidu()时发生错误！", ex);
            }
            finally
            {
                // Both streams are closed in finally whether decompression succeeded or not;
                // either may still be null if creating it failed.
                if (ofs != null)
                {
                    ofs.Close();
                    ofs = null;
                }
                if (gzi != null)
                {
                    gzi.Close();
                    gzi = null;
                }
            }
        }
    }
}
