namespace SEAPICommons.common
{
    /// <summary>
    /// Keyword research: a synchronous seed-word search, and a file-based request that is polled
    /// for state and path.
    /// </summary>
    public interface IKRService
    {
        /// <summary>
        /// 根据种子词反搜搜索业务
        /// </summary>
        /// <param name="seedWord">种子词</param>
        /// <returns></returns>
        SEKRResult[] GetKRByseedWord(string seedWord, SESeedFilter seedFilter);
        /// <summary>
        /// 得到ansyc 异步反搜withMutiWord
        /// </summary>
        /// <param name="seedWords"></param>
        /// <param name="seedFilter"></param>
        /// <returns></returns>
        string GetKRFileIdbySeedWord(string[] seedWords, SESeedFilter seedFilter);
        /// <summary>
        /// 得到文件状态
        /// </summary>
        /// <param name="krFileId"></param>
        /// <param name="isGenerated"></param>
        /// <returns></returns>
        OperResult GetKRFileState(string krFileId, out int isGenerated);
        /// <summary>
        /// 得到文件路径
        /// </summary>
        /// <param name="krFileId"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        OperResult GetKRFilePath(string krFileId, out string filePath);
        /// <summary>
        /// 得到配额
        /// </summary>
        /// <param name="total"></param>
        /// <param name="remain"></param>
        /// <returns></returns>
        OperResult GetKRQuota(out long total, out long remain);
    }
}
