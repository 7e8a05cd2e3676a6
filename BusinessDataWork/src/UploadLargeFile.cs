/*
 * Declares the delegate signatures for uploading and downloading large files: cancelling,
 * requesting a download, completion and progress notices in the (sender, event args) form, and a
 * per-block upload callback.
 */
namespace BusinessDataWork
{
    #region 委托的申明
    public delegate void CancelLargeFileUpEventHandler(object UserState);                                                       //取消上传委托
    public delegate void DownLoadLargeFileEventHandler(string file_id, string fileName, long file_size, object UserState);     //下载文件委托
    public delegate void DownloadLagreFileCompletedEventHandler(object sender, DownloadLargeFieCompletedEventArgs e);			//下载文件完成事件委托
    public delegate void DownloadLagreFileProgressChangedEvnetHandler(object sender, DownloadLargeFileProgressChangedEventArgs e); //下载文件进度事件委托
    /// <summary>
    /// This is the only delegate here that returns a value: from a block name, its hash and a path,
    /// it yields a string to the caller.
    /// </summary>
    public delegate string UpLoadBlockEventHandler(string block_name, string hash, string path);                               //上传分块委托
    public delegate void UploadLargeFileCompletedEventHandler(object sender, UploadLargeFileCompletedEventArgs e);				//上传文件完成事件委托
    public delegate void UploadLargeFileProgressChangedEventHandler(object sender, UploadLargeFileProgressChangedEventArgs e);	//上传文件进度事件委托
    #endregion
}
