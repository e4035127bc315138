/*
 * Downloads the structure of one account as files. The ref overload asks the bulk-job service to
 * generate the files, polls getFileState once a second until it reports FILE_GENERATED, and then
 * returns the campaign, ad group, keyword and creative URLs in that order. The array overload
 * calls it first and writes each URL's decompressed content to the file name at the same index.
 * Every remote reply passes through check, which copies the remaining quota into the shared
 * OperResult and turns a nonzero status into failures on it.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading;
using SEAPICommons.common;
using SEAPICommons.common.Entity;
using SEAPICommons.common.Interface;

namespace SEAPICommons.API.baiduV3
{
    using com.baidu.api.sem.pro.v3.bulkjobV3;

    /// <summary>
    /// 百度V3账户结构下载：getAllObjects 生成文件，getFileState 轮询到生成完毕（3），
    /// getFilePath 取计划、单元、关键词、创意四个文件的地址（gzip 压缩、GB2312 编码、制表符分隔）。
    /// </summary>
    public class BaiduV3BulkJobService : BaseService, IBulkJobService
    {
        /// <summary>
        /// 文件生成完毕的状态
        /// </summary>
        private const int FILE_GENERATED = 3;
        /// <summary>
        /// With a one-second sleep between polls, generation gets about 60 seconds before the call
        /// fails as not generated.
        /// </summary>
        private const int MAX_POLL = 60;

        AuthHeader header = null;
        IAPIInfoService apiInfoService = null;

        public BaiduV3BulkJobService(SEAuthHeader seheader)
        {
            header = new AuthHeader();
            header.username = seheader.User;
            header.password = seheader.Password;
            header.token = seheader.Token;
            apiInfoService = new BaiduV3APIInfoService();
        }

        /// <summary>
        /// 下载账户结构到 fileNames（依次为计划、单元、关键词、创意），写入解压后的文本
        /// </summary>
        public OperResult GetAllStatusReportFile(String[] fileNames, DateTime startTime, DateTime endTime)
        {
            string[] urls = null;
            OperResult result = GetAllStatusReportFile(ref urls, startTime, endTime);
            if (result.Code != AGSTATUS.SUCESS) return result;
            try
            {
                using (WebClient client = new WebClient())
                {
                    // Stops at the shorter array: five names against four URLs leave the fifth
                    // name unused.
                    for (int i = 0; i < urls.Length && i < fileNames.Length; i++)
                    {
                        // A null or empty name skips that URL without downloading it.
                        if (string.IsNullOrEmpty(fileNames[i])) continue;
                        byte[] data = client.DownloadData(urls[i]);
                        // Only the gzip layer is removed here and no text decoding is done, so
                        // each file keeps the service's encoding.
                        using (GZipStream gz = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
                        using (FileStream file = File.Create(fileNames[i]))
                        {
                            gz.CopyTo(file);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any download, decompression or write error turns the earlier success into FAIL,
                // and files already written stay on disk.
                log.Error("[Baidu.GetAllStatusReportFile] - download failed", ex);
                result.Code = AGSTATUS.FAIL;
                OperFailure of = new OperFailure();
                of.FailureMessage = "下载文件失败！" + ex.Message;
                result.FailureCollection.Add(of);
            }
            return result;
        }

        /// <summary>
        /// 生成账户结构文件，urls 返回计划、单元、关键词、创意四个文件的地址
        /// </summary>
        public OperResult GetAllStatusReportFile(ref string[] urls, DateTime startTime, DateTime endTime)
        {
            urls = null;
            OperResult result = new OperResult();
            BulkJobServiceClient client = new BulkJobServiceClient();
            string fileId = null;
            // fileId is the handle that the later state and path calls need.
            ResHeader res = client.getAllObjects(header, null, true, true, 0, out fileId);
            if (!check("[Baidu.getAllObjects]", res, result)) return result;

            int state = 0;
            for (int i = 0; i < MAX_POLL; i++)
            {
                res = client.getFileState(header, fileId, out state);
                if (!check("[Baidu.getFileState]", res, result)) return result;
                // Breaks before sleeping, so a file that is ready on the first poll costs no wait.
                if (state == FILE_GENERATED) break;
                Thread.Sleep(1000);
            }
            // This is reached when every poll came back without the generated state.
            if (state != FILE_GENERATED)
            {
                result.Code = AGSTATUS.FAIL;
                OperFailure of = new OperFailure();
                of.FailureMessage = "账户文件未能生成！";
                result.FailureCollection.Add(of);
                return result;
            }

            string accountFile, campaignFile, adgroupFile, keywordFile, creativeFile;
            // The account file path is fetched but left out of urls, so index 0 is the campaign
            // file.
            res = client.getFilePath(header, fileId, out accountFile, out campaignFile, out adgroupFile, out keywordFile, out creativeFile);
            if (!check("[Baidu.getFilePath]", res, result)) return result;
            urls = new string[] { campaignFile, adgroupFile, keywordFile, creativeFile };
            result.Code = AGSTATUS.SUCESS;
            // Svalue hands the file id back to the caller.
            result.Svalue = fileId;
            return result;
        }

        /// <summary>
        /// 状态不为0时把失败信息写入 result 并返回 false
        /// </summary>
        private bool check(string name, ResHeader res, OperResult result)
        {
            string msg = name + " - status=" + res.status + ", desc=" + res.desc + ", quota=" + res.quota + ", rquota=" + res.rquota;
            result.Rquota = res.rquota;
            if (res.status == 0)
            {
                log.Debug(msg);
                return true;
            }
            log.Error(msg);
            // The service status is cast directly to AGSTATUS, so the service's own code becomes
            // the result code.
            result.Code = (AGSTATUS)res.status;
            if (res.failures != null)
            {
                foreach (Failure f in res.failures)
                {
                    OperFailure of = new OperFailure();
                    of.FailureCode = f.code;
                    // The message text is looked up by failure code, not taken from the reply.
                    of.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    result.FailureCollection.Add(of);
                }
            }
            return false;
        }
    }
}
