/*
 * Moves files between the local disk and one FTP root given at construction, reusing the stored
 * address and login for every request. Each operation builds its URL by plain concatenation onto
 * that root, so folder arguments need their own trailing '/'. Upload and the dated listing first
 * call MakeDir, which creates the folder chain level by level after asking GetFileList for the
 * existing names. Most operations catch their exceptions and report false or an empty result;
 * download alone rethrows. The two GetFileNameDic overloads list a folder and index its file names
 * by their second '_'-separated part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;

namespace FennoRix.Util
{
    /// <summary>
    /// 文件上传下载工具类
    /// </summary>
    public class FTPClient
    {
        /// <summary>
        /// Login sent with every request; MakeDir can be given another pair, but only for its MKD
        /// calls.
        /// </summary>
        private string ftpUser = string.Empty;
        private string ftpPassword = string.Empty;

        private string ftpRootURL = string.Empty;
        
        public FTPClient(string url,string userid, string password)
        {
            ftpUser = userid;
            ftpPassword = password;
            
            ftpRootURL = "ftp://" + url + "/";
        }


        public bool fileUpload(FileInfo localFile, string ftpPath, string ftpFileName)
        {
            bool flag = false;
            FtpWebRequest reqFtp = null;
            FileStream fs=null;
            Stream stream = null;
            try
            {   //先创建目录
                // Runs before the request so the target folder exists. MakeDir swallows its own
                // failures, so a folder it could not create only shows up later as an upload
                // exception.
                MakeDir(ftpPath, ftpUser, ftpPassword);
              
                string url = ftpRootURL + ftpPath + ftpFileName;
                Utility.log.Info("localFile=" + localFile +" fileUpload uri=" + url+" ftpUser="+ftpUser);
                
                reqFtp = (FtpWebRequest)WebRequest.Create(new Uri(url));
                reqFtp.Credentials = new NetworkCredential(ftpUser, ftpPassword);
                reqFtp.UseBinary = true;
                reqFtp.KeepAlive = false;
                
                //上传模式必须是binary
                reqFtp.Method = WebRequestMethods.Ftp.UploadFile;
                // Announces the exact byte count before any data is written.
                reqFtp.ContentLength = localFile.Length;
                Utility.log.Info("localFile.Length=" + localFile.Length);
                int buffLength = 2048;
                   //读取文件
                byte[] buff = new byte[buffLength];
                fs = localFile.OpenRead();
             
                stream = reqFtp.GetRequestStream();
                //每次读2K
                int contentLen = fs.Read(buff, 0, buffLength);
                // Read returns 0 only at end of file, so every byte is written; a short read just
                // writes fewer bytes that round.
                while (contentLen != 0)
                {//上传
                    stream.Write(buff, 0, contentLen);
                    contentLen = fs.Read(buff, 0, buffLength);
                }
                flag = true;
                Utility.log.Info("fileUpload result=" +flag);
            }
            catch (Exception ex)
            {
                Utility.log.Error("fileUpload Exception", ex);   
            }
            finally
            {
                // Both handles are closed in finally, so they are released even when a write
                // throws.
                if (stream != null)
                {
                    stream.Close();
                }

                if (fs != null)
                {
                    fs.Close();
                }
             
            }
            return flag;
        }





        /// <summary>
        /// 使用FTP上传文件
        /// </summary>
        /// <param name="localFileName">待上传的本地文件</param>
        /// <param name="ftpPath">FTP目录</param>
        /// <param name="ftpFileName">上传到FTP后的文件名字</param>
        /// <returns></returns>
        public bool fileUpload(string localFileName, string ftpPath, string ftpFileName)
        {
            bool flag = false;
            
            try
            {
                // A missing file returns false without contacting the server or creating folders.
                // A null or empty name makes FileInfo throw, which is caught here and also gives
                // false.
                FileInfo localFile = new FileInfo(localFileName);
                //要上传的文件是否存在
                if (localFile.Exists)
                { 
                    flag = fileUpload(localFile, ftpPath, ftpFileName);
                }
                else
                {
                    Utility.log.Info("localFile not Exists localFileName=" + localFileName + " ftpPath=" + ftpPath +" ftpFileName="+ftpFileName);    
                    flag = false;
                }
            }
            catch (Exception ex)
            {
                Utility.log.Error("fileUpload error",ex);
                flag = false;
            }
            
            return flag;
        }

        /**
        * 使用FTP下载文件
        * @param localPath
        * @param localFileName
        * @param ftpPath
        * @param ftpFileName
        * @return
        */
        public bool fileDownload(string localPath, string localFileName,
                        string ftpPath, string ftpFileName)
        {
            bool flag = false;
            // Joins each pair by plain concatenation, so localPath and ftpPath must already end
            // with their separator, as in "C:\\d\\" + "a.csv". Returns the two-argument result or
            // passes its exception on.
            flag = fileDownload(localPath+localFileName, ftpPath+ftpFileName);
            return flag;
        }
        
       
        /**
        * 使用FTP下载文件
        * @param localFileName
        * @param ftpFileName
        * @return
        */
        public bool fileDownload( string localFileName, string ftpFileName)
        {
            // Returns true only on success, because every failure is logged and rethrown; callers
            // never receive false from this method.
            Utility.log.Info("fileDownload---使用FTP下载文件localFileName=" + localFileName + ";ftpFileName=" + ftpFileName); 
            
            bool flag = false; 

            FtpWebRequest reqFtp = null;
            FtpWebResponse response = null;
            Stream ftpStream = null;
            FileStream outputStream = null;
            try
            {   
                // Creates or truncates the local file before contacting the server, so a failed
                // request still leaves an empty or partial file at localFileName.
                outputStream = new FileStream(localFileName, FileMode.Create);
                //必须要用绝对路径
                string url = ftpRootURL + ftpFileName;
                // ftpFileName is taken relative to the root, with any folder part included.
                reqFtp = (FtpWebRequest)WebRequest.Create(new Uri(url));
                reqFtp.Credentials = new NetworkCredential(ftpUser, ftpPassword);
                reqFtp.KeepAlive = false;
                reqFtp.UseBinary = true;
                reqFtp.Method = WebRequestMethods.Ftp.DownloadFile;
                response = (FtpWebResponse)reqFtp.GetResponse();
                ftpStream = response.GetResponseStream();
                long cl = response.ContentLength;
                int bufferSize = 2048;
                byte[] buffer = new byte[bufferSize];
                int readCount = ftpStream.Read(buffer, 0, bufferSize);
                // Read returns 0 once the server has sent everything.
                while (readCount > 0)
                { 
                    outputStream.Write(buffer, 0, readCount);
                    readCount = ftpStream.Read(buffer, 0, bufferSize);
                }
                flag = true;
            }
            catch (Exception ex)
            {
                flag = false;
                Utility.log.Error("fileDownload---使用FTP下载文件抛出异常",ex);
                throw ex;
            }
            finally
            {
                // The local file, data stream and response are each closed if they were opened,
                // whether or not an exception occurred.
                if (outputStream != null)
                {
                    outputStream.Close();
                }
                if (ftpStream != null)
                {
                    ftpStream.Close();
                }
                if (response != null)
                { 
                    response.Close();
                }
            }
            return flag;
        }
        
       
        /**
        * 更改文件名
        * @param ftpPath
        * @param currentFileName
        * @param newFileName
        * @return
        */
        public bool fileRename(string ftpPath, string currentFileName, string newFileName)
        {
            bool flag = false;

            FtpWebRequest reqFtp = null;
            FtpWebResponse response = null;
            Stream ftpStream = null;
            try
            {
                // Renames the file at root + ftpPath + currentFileName; newFileName is passed to
                // RenameTo unchanged.
                string url = ftpRootURL + ftpPath + currentFileName;
                reqFtp = (FtpWebRequest)WebRequest.Create(new Uri(url));
                reqFtp.Credentials = new NetworkCredential(ftpUser, ftpPassword);
                reqFtp.UseBinary = true;
                reqFtp.Method = WebRequestMethods.Ftp.Rename;
                reqFtp.RenameTo = newFileName;
                response = (FtpWebResponse)reqFtp.GetResponse();
                ftpStream = response.GetResponseStream();
                // Success means only that GetResponse did not throw; any error is dropped without
                // logging and returns false.
                flag = true;
               
            }
            catch (Exception ex)
            {
                flag = false;
            }
            finally
            {
                if (ftpStream != null)
                {
                    ftpStream.Close();
                }
                if (response != null)
                { 
                    response.Close();
                }
            }
            return flag;
        }
        
       
        /**
        * 删除文件
        * @param ftpPath
        * @param ftpName
        * @return
        */
        public bool fileDelete(string ftpPath, string ftpName)
        {
            bool flag = false;

            FtpWebRequest reqFtp = null;
            FtpWebResponse response = null;
            Stream ftpStream = null;
            StreamReader sr = null;
            try
            {
                // Deletes the file at root + ftpPath + ftpName, so ftpPath needs its trailing '/'.
                string url = ftpRootURL + ftpPath + ftpName;
                reqFtp = (FtpWebRequest)WebRequest.Create(new Uri(url));
                reqFtp.Credentials = new NetworkCredential(ftpUser, ftpPassword);
                reqFtp.KeepAlive = false;
                reqFtp.Method = WebRequestMethods.Ftp.DeleteFile;
                response = (FtpWebResponse)reqFtp.GetResponse();
                long size = response.ContentLength;
                ftpStream = response.GetResponseStream();
                sr = new StreamReader(ftpStream);
                string ssr = string.Empty;
                // The reply body is read to the end but not inspected. True means no exception
                // occurred; any failure returns false without logging.
                ssr = sr.ReadToEnd();
               
                flag = true;
                    
            }
            catch (Exception ex)
            {
                flag = false;
            
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
                if (ftpStream != null)
                {
                    ftpStream.Close();
                }
                if (response != null)
                { 
                    response.Close();
                }
            }
            return flag;
        }
        
     
        /**
        * 判断文件是否存在
        * @param ftpPath
        * @param ftpName
        * @return
        */
        public bool fileCheckExist(string ftpPath, string ftpName)
        {
            bool flag = false;

            FtpWebRequest reqFtp = null;
            WebResponse response = null;
            StreamReader sr = null;
            try
            {
                // Lists the folder itself with a name-only listing, so ftpPath names the directory
                // and ftpName is compared against each returned line.
                string url = ftpRootURL + ftpPath;
                reqFtp = (FtpWebRequest)WebRequest.Create(new Uri(url));
                reqFtp.Credentials = new NetworkCredential(ftpUser, ftpPassword);
                reqFtp.Method = WebRequestMethods.Ftp.ListDirectory;
                reqFtp.KeepAlive = false;

                response = reqFtp.GetResponse();
                sr = new StreamReader(response.GetResponseStream());
                string line = sr.ReadLine();
                while (line != null)
                {
                    // Exact, case-sensitive match, and the first equal line ends the scan. A
                    // missing folder or any other error gives false, the same as not found.
                    if (line == ftpName)
                    {
                        flag = true;
                        break;
                    }
                    line = sr.ReadLine();
                }
            }
            catch (Exception ex)
            {
                flag = false;
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
                if (response != null)
                { 
                    response.Close();
                }
            }
            return flag;
        }

        /// <summary>
        /// 创建目录--递归new folder
        /// </summary>
        /// <param name="dirNameStr">创建的目录名</param>  
        ///<param name="userName">ftp的用户名</param>  
        ///<param name="passWord">Ftp密码</param>
        /// <returns></returns>
        public void MakeDir(string dirNameStr, string userName, string passWord)
        {
            // Creates each level of a path such as "12/x/" with one MKD per level. After dropping
            // a single trailing '/', it splits on '/' and builds tempNewDirName cumulatively: for
            // "12/x" it tries root + "12/" and then root + "12/x/". The first two levels are
            // looked up first and skipped if already present. From the third level on, MKD is
            // always sent, and a failure is logged as an existing folder.
            String dirFtpRootURL = ftpRootURL;
            Utility.log.Info("MakeDir---创建目录---dirNameStr=" + dirNameStr);
            try
            {
                //客户·/账户/计划目录
                if (dirNameStr.EndsWith("/"))
                    dirNameStr = dirNameStr.Substring(0, dirNameStr.Length - 1);
                string[] dirArray = dirNameStr.Trim().Split('/');
                string tempNewDirName = "";//最终创建的目录===如计划目录
                List<string> catalogueList = new List<string>();
                Utility.log.Info("分解dirNameStr后得到dirArray.Length=" + dirArray.Length);
                for (int i = 0; i < dirArray.Length; i++)
                {
                    // Empty segments, as in "12//x", add nothing to the path but still use a loop
                    // turn.
                    if (!string.IsNullOrEmpty(dirArray[i]))
                        tempNewDirName = tempNewDirName + dirArray[i] + "/";

                    if (i == 0)
                    {
                        catalogueList = GetFileList(dirFtpRootURL, "LIST");
                    }
                    else
                    {
                        // Every level after the first is checked against the listing of the first
                        // folder only, which is where the second-level name is looked for.
                        catalogueList = GetFileList(dirFtpRootURL + dirArray[0], "LIST");
                    }
                    Utility.log.Info("获取第"+i+"级目录的数据catalogueList=" + string.Join(",", catalogueList.ToArray()));  
                    if (catalogueList.Contains(dirArray[0]) && i == 0)
                    {
                        Utility.log.Info("客户级目录已存在，请查看账户级目录！");
                        catalogueList.Clear();
                        continue;
                    }
                    else if (i == 1 && catalogueList.Contains(dirArray[1]))
                    {
                        Utility.log.Info("第二级目录已经存在");
                        catalogueList.Clear();
                        continue;
                    }
                    else
                    {
                        Utility.log.Info("FTP的路径为：" + dirFtpRootURL + tempNewDirName);
                        FtpWebRequest reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri(dirFtpRootURL + tempNewDirName));
                        reqFTP.Credentials = new NetworkCredential(userName, passWord);
                        reqFTP.Method = WebRequestMethods.Ftp.MakeDirectory;
                        try
                        {
                            FtpWebResponse response = reqFTP.GetResponse() as FtpWebResponse;
                            response.Close();
                            Utility.log.Info("成功创建FTP地址" + dirFtpRootURL + tempNewDirName);
                        }
                        catch (Exception ex)
                        {
                            // An MKD error is logged as an existing folder and the loop continues
                            // with the next level.
                            Utility.log.Error(dirFtpRootURL + tempNewDirName + "目录创建失败，目录已经存在", ex);
                        }
                    }





                }
            }
            catch (Exception ex)
            {
                // An error outside the per-level MKD, for example a null dirNameStr, stops the
                // remaining levels. The method returns normally either way and only logs at Info
                // level.
                Utility.log.Info("MakeDir()异常：", ex);
            }
        }

        /// <summary>
        /// 获取文件目录下的文件列表
        /// </summary>
        /// <param name="path"></param>
        /// <param name="WRMethods"></param>
        /// <returns></returns>
        private List<string> GetFileList(string path, string WRMethods)
        {
            // Sends the given FTP method (callers pass "LIST") to path and keeps the last
            // space-separated token of each line as the entry name, skipping "." and "..". A
            // listing line ending in "a.csv" yields "a.csv", while a name containing spaces yields
            // only its final word. On any exception it logs and returns null rather than an empty
            // list.
            Utility.log.Info("GetFileList---获取路径下文件名称---path=" + path);
            try
            {
                StringBuilder result = new StringBuilder();

                FtpWebRequest reqFTP;
                List<string> fileStrList = new List<string>();
                fileStrList.Clear();
                reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri(path));
                reqFTP.Credentials = new NetworkCredential(ftpUser, ftpPassword);
                reqFTP.KeepAlive = false;
                reqFTP.Method = WRMethods;
                reqFTP.UseBinary = true;

                WebResponse response = reqFTP.GetResponse();
                // Decodes the listing with Encoding.Default, so non-ASCII names depend on that
                // encoding.
                StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.Default);
                String line = reader.ReadLine();
                while (line != null)
                {
                    string[] hh = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                    string nn = hh[hh.Length - 1];
                    // The next line is read before the current token is filtered, so skipping an
                    // entry cannot stall the loop.
                    line = reader.ReadLine();
                    if (nn != "." && nn != "..")
                    {

                        fileStrList.Add(nn);
                    }
                }
                reader.Close();
                response.Close();
                return fileStrList;
            }
            catch(Exception ex)
            {
                Utility.log.Error("GetFileList---获取路径下文件名称抛出异常返回空---path=" + path,ex);
                return null;
            }
        }





        /// <summary>
        /// 获取FTP某目录下文件名的集合
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="dateline"></param>
        /// <returns></returns>
        public Dictionary<int, string> GetFileNameDic(int cid,DateTime dateline)
        {
            // Maps the numeric second '_' part of each file name in folder cid/yyyy-MM-dd/ to that
            // full name. The folder is created first, so a new day's listing starts empty instead
            // of failing. Errors are logged, and whatever was collected so far is returned.
            Dictionary<int, string> fileStrList = new Dictionary<int, string>();
            try
            {
                StringBuilder result = new StringBuilder();

                FtpWebRequest reqFTP;
               // For cid 12 the path is "12/", then the date formatted as yyyy-MM-dd, then "/";
               // MakeDir creates it level by level.
               string ftpPath= cid+"/"+dateline.ToString("yyyy-MM-dd")+"/";
                MakeDir(ftpPath, ftpUser, ftpPassword);
               ftpPath = ftpRootURL + ftpPath;
               Utility.log.Info("GetFileNameDic---创建一个FTP链接实例Uri=" + ftpPath);
               reqFTP = (FtpWebRequest)WebRequest.Create(new Uri(ftpPath));
                reqFTP.Credentials = new NetworkCredential(ftpUser, ftpPassword);
                reqFTP.KeepAlive = false;
                reqFTP.Method = "LIST";//列出ftp上的文件和目录

                reqFTP.UseBinary = true;

                WebResponse response = reqFTP.GetResponse();
                StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.Default);
                String line = reader.ReadLine();//一次读一行 获取FTP文件路径每个文件信息
                while (line != null)
                {
                    string[] hh = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                    string nn = hh[hh.Length - 1];
                    line = reader.ReadLine();
                    if (nn != "." && nn != "..")
                    {
                       string[] splitStrArr=null;
                       splitStrArr = nn.Split('_');
                       if (splitStrArr != null)
                       {
                           // Names with fewer than three '_' parts, including folders whose names
                           // contain no '_', are skipped.
                           if (splitStrArr.Length > 2)
                           {//IDT_63715_20130504170700.csv
                               int aid = 0;
                               // A non-numeric second part leaves key 0, and a later name with the
                               // same key overwrites an earlier one; "A_12_x.csv" is stored under
                               // 12.
                               int.TryParse(splitStrArr[1], out aid);
                               fileStrList[aid] = nn; //Ftp服务器FTP上文件名字
                           }

                       }
                     
                    }
                }
                reader.Close();
                response.Close();
            }
            catch (Exception ex)
            {
                Utility.log.Error("GetFileNameDic---获取文件名称抛出异常",ex);

            }
            return fileStrList;
        }






        /// <summary>
        /// 获取FTP某目录下文件名的集合
        /// </summary>
        /// <param name="cid"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetFileNameDic(int cid)
        {
            // Lists folder cid/ without creating it and keys each name that has at least three '_'
            // parts by its second part as text, so "012" and "12" stay distinct keys. A missing
            // folder or other error is logged at Info level and yields the entries read so far.
            Dictionary<string, string> fileStrList = new Dictionary<string, string>();
            try
            {
                StringBuilder result = new StringBuilder();

                FtpWebRequest reqFTP;
                string ftpPath = ftpRootURL + cid + "/";
                reqFTP = (FtpWebRequest)WebRequest.Create(new Uri(ftpPath));
                reqFTP.Credentials = new NetworkCredential(ftpUser, ftpPassword);
                reqFTP.KeepAlive = false;
                reqFTP.Method = "LIST";//列出ftp上的文件和目录

                reqFTP.UseBinary = true;

                WebResponse response = reqFTP.GetResponse();
                StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.Default);
                String line = reader.ReadLine();//一次读一行 获取FTP文件路径每个文件信息
                while (line != null)
                {
                    string[] hh = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                    string nn = hh[hh.Length - 1];
                    line = reader.ReadLine();
                    if (nn != "." && nn != "..")
                    {
                        string[] splitStrArr = null;
                        splitStrArr = nn.Split('_');
                        if (splitStrArr != null)
                        {
                            if (splitStrArr.Length > 2)
                            {//KCR_63715_20130504170700.csv
                                // The indexer lets a later file with the same key replace an
                                // earlier one instead of throwing.
                                fileStrList[splitStrArr[1]] = nn; //Ftp服务器FTP上文件名字
                            }

                        }
                    }
                }
                reader.Close();
                response.Close();
            }
            catch (Exception ex)
            {
                Utility.log.Info("GetFileNameDic---获取文件名称抛出异常",ex);

            }
            return fileStrList;
        }





    }
}
