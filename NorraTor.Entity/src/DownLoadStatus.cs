namespace NorraTor.Entity
{
    /// <summary>
    /// State of a report download job on the server.
    /// </summary>
    public enum DownLoadStatus
    {
        success,
        fail,
        notExist
    }
}
