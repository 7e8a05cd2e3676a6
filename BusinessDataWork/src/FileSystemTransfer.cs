/*
 * Moves files between local disk and the server at Server.Domain. A large download fetches the
 * block id list of the file's current version and appends the blocks in order to a temp file whose
 * name carries the version and the index of the last block written, so a later call can resume
 * from it. A large upload cuts the file into parts, skips parts whose hash the server already
 * holds, uploads the rest and then asks the server to join their block ids. Each client keeps its
 * token and a table of task flags that Cancel clears and workers check between blocks; results
 * reach callers through public delegate fields.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Net;
using BusinessDataWork.Helper;
using System.Web.UI;
using MisayaLog;
using System.Net.NetworkInformation;

namespace BusinessDataWork
{
    /// <summary>
    /// Container only: it holds the two clients and the JSON shapes they parse, and has no state of
    /// its own.
    /// </summary>
    public class FileSystemTransfer
    {
        /// <summary>
        /// 异步下载文件
        /// </summary>
        public class AsyncDownloadClient
        {
            /// <summary>
            /// Cancellation flags keyed by task id. True means keep going, and
            /// CancelDownloadLargeFile sets false. The worker checks the flag before each block, so
            /// a cancel takes effect only between blocks. Concurrent: the workers read it on pool
            /// threads while new downloads are added.
            /// </summary>
            private IDictionary<string, bool> LargeFileDownloadTasks = new ConcurrentDictionary<string, bool>();

            /// <summary>
            /// Put into the query string of every file and block URL and passed to the HTTP helper;
            /// fixed for the lifetime of the client.
            /// </summary>
            private string access_token;

            public AsyncDownloadClient(string access_token)
            {
                this.access_token = access_token;
            }

            /// <summary>
            /// Both single-request handlers are read when DownloadFileAsync runs and attached to
            /// that call's WebClient, so a handler assigned later applies only to later downloads.
            /// </summary>
            public DownloadProgressChangedEventHandler Client_DownloadProgressChanged;

            public AsyncCompletedEventHandler Client_DownloadFileCompleted;

            /// <summary>
            /// Raised after each block is fetched, on the thread running DownloadLargeFile, which
            /// after DownloadLargeFileAsync is a thread-pool thread, not the caller's.
            /// </summary>
            public DownloadLagreFileProgressChangedEvnetHandler Client_DownloadLargeFileProgressChanged;

            /// <summary>
            /// Raised once per run with TaskId and a Message for completion, cancellation or
            /// failure; it is invoked without a null check, so it has to be assigned before a large
            /// download starts.
            /// </summary>
            public DownloadLagreFileCompletedEventHandler Client_DownloadLargeFileCompleted;

            /// <summary>
            /// Unknown task ids are ignored. For a known id the flag is cleared and the worker sees
            /// it at its next per-block check, so a block already being fetched is still appended
            /// first.
            /// </summary>
            public void CancelDownloadLargeFile(string task_id)
            {
                bool temp;
                if (LargeFileDownloadTasks.TryGetValue(task_id, out temp))
                {
                    temp = false;
                    LargeFileDownloadTasks[task_id] = false;
                }
            }

            /// <summary>
            /// Single-request download: WebClient writes the response straight to fileName and
            /// raises the two handler fields, passing UserState back to them.
            /// </summary>
            public void DownloadFileAsync(string file_id, string fileName, object UserState)
            {
                WebClient webClient = new WebClient();
                webClient.DownloadProgressChanged += Client_DownloadProgressChanged;
                webClient.DownloadFileCompleted += Client_DownloadFileCompleted;
                Uri downloadUri = new Uri(Server.Domain + "/api/file/get/" + file_id
                        + "?token=" + access_token+"&&send_mail=false");
                webClient.DownloadFileAsync(downloadUri, fileName, UserState);
            }
           
            /// <summary>
            /// 大文件下载 1.请求BlocksInfo  2.下载文件块并追加
            /// </summary>
            /// <param name="file_id"></param>
            /// <param name="fileName"></param>
            /// <param name="file_size"></param>
            /// <param name="UserState"></param>
            public void DownloadLargeFileAsync(string file_id, string fileName, long file_size, object UserState)
            {
                // Registering before the worker starts means the worker's
                // LargeFileDownloadTasks[task_id] lookups find the key and a cancel issued at once
                // already takes effect. UserState must be a non-null string: a null key or an id
                // already in the table makes Add throw here, in the caller. Entries are not
                // removed when a download ends, so a task id cannot be reused on the same client.
                LargeFileDownloadTasks.Add(UserState as string, true);
                DownLoadLargeFileEventHandler downloadLargeFileeventHandler = new DownLoadLargeFileEventHandler(DownloadLargeFile);
                // BeginInvoke runs DownloadLargeFile on a thread-pool thread and returns at once;
                // progress, completion and failure come back only through the large-file events.
                downloadLargeFileeventHandler.BeginInvoke(file_id, fileName, file_size, UserState, null, null);
            }

            /// <summary>
            /// Blocking worker behind DownloadLargeFileAsync. It first scans the target folder for
            /// this file's temp files: one with the current version and a usable length is resumed,
            /// others are deleted. Without a resumable file it starts from an empty "-1" temp file.
            /// Any exception ends in the outer catch as a "下载失败!" completion.
            /// </summary>
            public void DownloadLargeFile(string file_id, string fileName, long file_size, object UserState)
            {
                // Each block id is appended to this base to form its URL.
                string download_uri = Server.Domain + "/api/fileblock/get/";
                string task_id = UserState as string;
                // Maps block position, 0-based in the order block_ids lists them, to block id, so
                // the index in a temp file's name leads straight to the next id to fetch.
                Dictionary<int, string> dict = new Dictionary<int, string>();
                string[] ids;
                string version_id;
                // file_size from the caller is the progress denominator only; it is not compared
                // with the bytes actually received.
                long totalBytesToReceived = file_size;
                long bytesReceived = 0;
                try
                {
                    /***1.把下载文件的block_ids,size,version id加入字典***/
                    try
                    {
                        string responseString = GetFileBlockInfos(file_id);
                        BlocksInfo blockInfo = ResponseJsonSerializerHelper.FromResponseJson<BlocksInfo>(responseString);
                        // block_ids is comma-separated: "a,b,c" gives ids[0] = "a", ids[1] = "b",
                        // ids[2] = "c".
                        ids = blockInfo.block_ids.Split(',');
                        // version_id becomes part of every temp file name, so once the server's
                        // version changes, older temp files no longer match and are deleted below.
                        version_id = blockInfo.version_id;
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("获取文件块信息异常", ex);
                    }


                    // Suffix of every temp file. The resume code splits names on '.', so this
                    // suffix is expected to contain exactly one dot.
                    string tempExt = Properties.Settings.Default.TEMP_FILE_EXTENSION;

                    for (int i = 0; i < ids.Length; i++)
                    {
                        dict.Add(i, ids[i]);
                    }

                    // One WebClient serves every block of this run, and each block is fetched
                    // synchronously with DownloadData into memory before being appended.
                    WebClient client = new WebClient();
                    FileInfo file = new FileInfo(fileName);
                    // Temp files live in the same folder as the final file.
                    string fileFolderPath = file.Directory.FullName;
                    //2. 检查本地文件夹下有没有文件块
                    FileInfo[] filesInLocalFolder = file.Directory.GetFiles();
                    // Candidate temp files are this download's own, "<name>.<version>.<index>" plus
                    // tempExt: cut tempExt and the last two dot segments, the target name is left.
                    // Temp files of other downloads in the folder are not touched.
                    var ret = from tempFile in filesInLocalFolder
                              where tempFile.Name.EndsWith(tempExt) && Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(tempFile.Name.Substring(0, tempFile.Name.Length - tempExt.Length))) == file.Name
                              select tempFile;
                    // Matching temp files are handled in folder order. A current-version file that
                    // passes Check4part is resumed and the method returns from inside this loop. A
                    // current-version file that fails it is deleted and the scan stops. A file of
                    // another version is deleted and the scan goes on.
                    if (ret != null && ret.Count() > 0)
                    {
                        foreach (var tempFile in ret)
                        {
                            var nameArr = tempFile.Name.Split('.');
                            // With tempExt ".tmp", "report.pdf.v1.7.tmp" splits into "report",
                            // "pdf", "v1", "7", "tmp": the version is "v1" and the index "7".
                            var versionId = nameArr[nameArr.Length - 3];
                            if (versionId == version_id)
                            {
                                // Only a temp file whose length is an exact multiple of 4194304
                                // bytes is resumed. The zero-length "-1" file qualifies, because 0
                                // % 4194304 is 0.
                                if (Check4part(tempFile.Length))
                                {
                                    string indexStr = nameArr[nameArr.Length - 2];
                                    int lastIndex = Int32.Parse(indexStr);
                                    // The index in the name is the last block already in the file,
                                    // so fetching resumes one past it: "-1" resumes at block 0,
                                    // and "7" at block 8.
                                    int IndexOfBlockIdsArray = lastIndex + 1;
                                    try
                                    {
                                        string lastDownloadBlockId = string.Empty;
                                        // Ends when dict has no entry at the next index, that is,
                                        // after the last block id.
                                        while (dict.TryGetValue(IndexOfBlockIdsArray, out lastDownloadBlockId))
                                        {
                                            // Checked before each block. On cancel the temp file
                                            // stays on disk under its current index, so a later
                                            // call can resume it.
                                            if (LargeFileDownloadTasks[task_id])
                                            {
                                                var name = file.Name + "." + version_id + "." + indexStr + tempExt;

                                                // The file is renamed after each append so that its
                                                // name always records the last block it holds.
                                                var newName = file.Name + "." + version_id + "." + (IndexOfBlockIdsArray).ToString() + tempExt;

                                                var source = Path.Combine(file.Directory.FullName, name);
                                                var target = Path.Combine(fileFolderPath, newName);

                                                Uri downloadUriNotRecordRecentlyFile = new Uri(download_uri + lastDownloadBlockId + "?token=" + access_token);

                                                byte[] responseArray = client.DownloadData(downloadUriNotRecordRecentlyFile);

                                                //报告下载进度
                                                if (Client_DownloadLargeFileProgressChanged != null)
                                                {
                                                    DownloadLargeFileProgressChangedEventArgs downloadLargeFileProgressChangedEventArgs = new DownloadLargeFileProgressChangedEventArgs();
                                                    // bytesReceived grows only while a progress handler
                                                    // is attached, and it counts only blocks fetched in
                                                    // this call, so after a resume the percentage starts
                                                    // from 0.
                                                    bytesReceived += responseArray.Length;
                                                    downloadLargeFileProgressChangedEventArgs.BytesReceived = bytesReceived;
                                                    downloadLargeFileProgressChangedEventArgs.TotalBytesToReceived = totalBytesToReceived;
                                                    downloadLargeFileProgressChangedEventArgs.TaskId = UserState as string;
                                                    // Example: 8388608 of 20971520 bytes gives 838860800
                                                    // / 20971520 = 40. A file_size of 0 makes this
                                                    // division throw, which ends the run as a failed
                                                    // download.
                                                    downloadLargeFileProgressChangedEventArgs.ProgressPercentage = (int)((bytesReceived * 100) / totalBytesToReceived);
                                                    Client_DownloadLargeFileProgressChanged(this, downloadLargeFileProgressChangedEventArgs);
                                                }

                                                // AppendBytesToFile adds the block to the end of the
                                                // current temp file, and the move then gives the
                                                // file its new index.
                                                AppendBytesToFile(responseArray, source);

                                                // File.Move throws if a file named target already
                                                // exists; that ends the run through the catch below.
                                                File.Move(source, target);
                                                indexStr = (IndexOfBlockIdsArray).ToString();
                                                // indexStr names the file as it is now, and
                                                // IndexOfBlockIdsArray is the next block to fetch.
                                                IndexOfBlockIdsArray++;
                                            }
                                            else
                                            {
                                                DownloadLargeFieCompletedEventArgs eventArgs = new DownloadLargeFieCompletedEventArgs();
                                                eventArgs.TaskId = task_id;
                                                eventArgs.Message = "已经取消!";
                                                Client_DownloadLargeFileCompleted(this, eventArgs);
                                                // Returning here skips the rename to the final name,
                                                // so the temp file is left for a later resume.
                                                return;
                                            }
                                            
                                        }

                                        //最后一个文件块 = indexStr
                                        string tempFileLastName = Path.Combine(fileFolderPath, file.Name + "." + version_id + "." + indexStr + tempExt);
                                        
                                        // Clears any file already at the final path so the move
                                        // can take that name; File.Delete does not throw when the
                                        // file is missing.
                                        File.Delete(file.FullName);

                                        File.Move(tempFileLastName, file.FullName);

                                        //发送下载成功消息
                                        if (System.IO.File.Exists(file.FullName))
                                        {
                                            // Whether the file exists after the move decides
                                            // between "下载完成!" and "下载失败!".
                                            DownloadLargeFieCompletedEventArgs eventArgs = new DownloadLargeFieCompletedEventArgs();
                                            eventArgs.TaskId = UserState as string;
                                            eventArgs.Message = "下载完成!";
                                            Client_DownloadLargeFileCompleted(this, eventArgs);
                                        }
                                        else
                                        {
                                            DownloadLargeFieCompletedEventArgs eventArgs = new DownloadLargeFieCompletedEventArgs();
                                            eventArgs.TaskId = UserState as string;
                                            eventArgs.Message = "下载失败!";
                                            Client_DownloadLargeFileCompleted(this, eventArgs);
                                        }

                                        // The resumed download is finished, so the fresh-download
                                        // path below is skipped.
                                        return;
                                    }
                                    catch (Exception ex)
                                    {
                                        // The outer catch reports this wrapper's message, not the
                                        // inner exception's.
                                        throw new Exception("下载追加文件块异常", ex);
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        File.Delete(tempFile.FullName);
                                        // The break leaves the scan, so the fresh download below
                                        // starts over from block 0, and any remaining matching
                                        // temp files are not examined.
                                        break;
                                    }
                                    catch (Exception ex)
                                    {
                                        throw new Exception("删除过时文件块异常", ex);
                                    }
                                }
                            }
                            else
                            {
                                try
                                {
                                    // A temp file of another version cannot be resumed against the
                                    // current block list, so it is removed.
                                    File.Delete(tempFile.FullName);
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("删除过时文件块异常", ex);
                                }
                            }
                        }
                    }

                    int IndexOfBlockIdsArrayTemp = 0;
                    // Fresh start: block 0 is fetched next and "-1" names the empty file it is
                    // appended to, the same naming the resume path reads.
                    string indexTemp = "-1";

                    // CreateNew makes an empty temp file and throws if one with this name already
                    // exists.
                    var fs = new FileStream(Path.Combine(fileFolderPath, file.Name + "." + version_id + "." + indexTemp + tempExt), FileMode.CreateNew, FileAccess.ReadWrite, FileShare.ReadWrite);
                    // The handle is closed at once, because each append reopens the file itself.
                    fs.Close();
                    string blockId = string.Empty;
                    while (dict.TryGetValue(IndexOfBlockIdsArrayTemp, out blockId))
                    {
                        // Same per-block cancel check as on the resume path, and likewise the temp
                        // file is kept.
                        if (LargeFileDownloadTasks[task_id])
                        {
                            //拼接原有的临时块名（未增加新块的）
                            var source = file.Name + "." + version_id + "." + indexTemp + tempExt;
                            //拼接新的临时块名（已经增加新块的）
                            var target = file.Name + "." + version_id + "." + (IndexOfBlockIdsArrayTemp).ToString() + tempExt;

                            //文件块原有的名称
                            FileInfo oldFile = new FileInfo(Path.Combine(fileFolderPath, source));

                            //文件块追加新块后的名称
                            FileInfo newFile = new FileInfo(Path.Combine(fileFolderPath, target));

                            //根据BlockId请求下载文件块
                            Uri downloadUri = new Uri(download_uri + blockId + "?token=" + access_token);

                            //追加字节数组
                            byte[] responseArray = client.DownloadData(downloadUri);

                            //报告下载进度
                            if (Client_DownloadLargeFileProgressChanged != null)
                            {
                                DownloadLargeFileProgressChangedEventArgs downloadLargeFileProgressChangedEventArgs = new DownloadLargeFileProgressChangedEventArgs();
                                // Like the resume path, this counts only while a progress handler
                                // is attached.
                                bytesReceived += responseArray.Length;
                                downloadLargeFileProgressChangedEventArgs.BytesReceived = bytesReceived;
                                downloadLargeFileProgressChangedEventArgs.TotalBytesToReceived = totalBytesToReceived;
                                downloadLargeFileProgressChangedEventArgs.TaskId = UserState as string;
                                downloadLargeFileProgressChangedEventArgs.ProgressPercentage = (int)((bytesReceived * 100) / totalBytesToReceived);
                                Client_DownloadLargeFileProgressChanged(this, downloadLargeFileProgressChangedEventArgs);
                            }


                            // Append the block, then rename the file to the index of the block it
                            // now ends with.
                            AppendBytesToFile(responseArray, oldFile.FullName);
                            // Clears a leftover file with the target name so that the move below
                            // cannot fail on it.
                            File.Delete(newFile.FullName);
                            File.Move(oldFile.FullName, newFile.FullName);
                            // After the loop, indexTemp names the last block written, which gives
                            // the final temp file name below.
                            indexTemp = (IndexOfBlockIdsArrayTemp).ToString();
                            IndexOfBlockIdsArrayTemp++;
                        }
                        else
                        {
                            DownloadLargeFieCompletedEventArgs eventArgs = new DownloadLargeFieCompletedEventArgs();
                            eventArgs.TaskId = task_id;
                            eventArgs.Message = "已经取消!";
                            Client_DownloadLargeFileCompleted(this, eventArgs);
                            return;
                        }
                    }
                    // For three block ids this is "<name>.<version>.2" plus tempExt.
                    string tempFileName = Path.Combine(fileFolderPath, file.Name + "." + version_id + "." + indexTemp + tempExt);

                    // As on the resume path, an earlier copy of the target is removed first,
                    // because File.Move throws if the destination exists.
                    File.Delete(file.FullName);
                    File.Move(tempFileName, file.FullName);

                    //发送下载成功消息
                    if (System.IO.File.Exists(file.FullName))
                    {
                        // As on the resume path, existence of the moved file selects the success
                        // or failure message.
                        DownloadLargeFieCompletedEventArgs eventArgs = new DownloadLargeFieCompletedEventArgs();
                        eventArgs.TaskId = UserState as string;
                        eventArgs.Message = "下载完成!";
                        Client_DownloadLargeFileCompleted(this, eventArgs);
                    }
                    else
                    {
                        DownloadLargeFieCompletedEventArgs eventArgs = new DownloadLargeFieCompletedEventArgs();
                        eventArgs.TaskId = UserState as string;
                        eventArgs.Message = "下载失败!";
                        Client_DownloadLargeFileCompleted(this, eventArgs);
                    }
                }
                catch (Exception ex)
                {

                    // Every exception above, including the wrapped ones, ends here as one failed
                    // completion carrying the top-level exception's message.
                    DownloadLargeFieCompletedEventArgs eventArgs = new DownloadLargeFieCompletedEventArgs();
                    eventArgs.TaskId = UserState as string;
                    eventArgs.Message = "下载失败!" + ex.Message;
                    Client_DownloadLargeFileCompleted(this, eventArgs);
                }

            }

            /// <summary>
            /// 请求文件块信息BlocksInfo
            /// </summary>
            /// <param name="file_id"></param>
            /// <returns></returns>
            public string GetFileBlockInfos(string file_id)
            {
                try
                {
                    // GETs the block list of file_id through HttpWebRequestHelper with the token,
                    // and returns the raw text for the caller to parse as BlocksInfo.
                    string RemoteServerURI = Server.Domain + "/api/file/blocks/" + file_id;

                    return HttpWebRequestHelper.GetResultRequest(RemoteServerURI, null, "GET", access_token);
                }
                catch (Exception ex)
                {
                    // Any failure, such as a network error, is rethrown wrapped, and
                    // DownloadLargeFile wraps it again.
                    throw new Exception("请求大文件合并接口异常：", ex);
                }
            }

            /// <summary>
            /// 拼接二进制文件
            /// </summary>
            /// <param name="fileBytes"></param>
            /// <param name="fileName"></param>
            public static void AppendBytesToFile(byte[] fileBytes, string fileName)
            {
                try
                {
                    // FileMode.Append creates the file if it is missing and writes at its end, so
                    // repeated calls add blocks in call order.
                    using (FileStream fileStream = new FileStream(fileName, FileMode.Append, FileAccess.Write))
                    {
                        fileStream.Write(fileBytes, 0, fileBytes.Length);
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("追加文件异常：", ex);
                }
            }

            public static bool Check4part(long size)
            {
                // True exactly when size is a whole multiple of 4194304, with 0 included: 8388608
                // gives true, 8388609 gives false.
                long partSize = 4194304;
                if (size % partSize == 0)
                {
                    return true;
                }
                return false;
            }

            public static bool CheckFullSize(long size1, long size2)
            {
                // True only when the two sizes are equal.
                if (size1 == size2)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 异步上传文件
        /// </summary>
        public class AsyncUploadClient
        {
            /// <summary>
            /// Sent in the query string, as the HTTP_X_OAUTH header and to the HTTP helper.
            /// </summary>
            private string access_token;
            /// <summary>
            /// Subfolder of %TEMP% under which each large upload gets its own folder named by its
            /// task id.
            /// </summary>
            private readonly string UPLOAD_TEMP_FOLDER_NAME = Properties.Settings.Default.TEMP_Folder_Name;

            //上传任务集合 (concurrent: each upload runs on its own pool thread)
            private IDictionary<string, bool> LargeFileUploadTasks = new ConcurrentDictionary<string, bool>();

            public AsyncUploadClient(string access_token)
            {
                this.access_token = access_token;
            }

            /// <summary>
            /// The two single-request handlers are attached to each WebClient when UploadFileAsync
            /// runs, so later reassignment affects only later uploads.
            /// </summary>
            public UploadProgressChangedEventHandler Client_UploadProgressChanged;
            public UploadDataCompletedEventHandler Client_UploadFileCompleted;
            /// <summary>
            /// The large-file handlers are raised synchronously on the thread that called
            /// UploadLargeFileAsync.
            /// </summary>
            public UploadLargeFileProgressChangedEventHandler Client_UploadLargeFileProgressChanged;
            public CancelLargeFileUpEventHandler Client_CancelLargeFile;
            public UploadLargeFileCompletedEventHandler Client_UploadLargeFileCompleted;

            /// <summary>
            /// Unknown ids are ignored. The flag is checked before each part is cut, so a part
            /// already uploading still finishes.
            /// </summary>
            public void CancelUploadLargeFile(string task_id)
            {
                bool temp;
                if (LargeFileUploadTasks.TryGetValue(task_id, out temp))
                {
                    temp = false;
                    LargeFileUploadTasks[task_id] = false;
                }
            }


            /// <summary>
            /// 异步上传文件
            /// </summary>
            /// <param name="path"></param>
            public void UploadFileAsync(string folder_id, string path, object UserState)
            {
                /**1. 获取文件信息**/
                FileInfo file = new FileInfo(path);

                /**2. 新建异步上传客户端**/
                WebClient webClient = new WebClient();

                /**2.1 注册 上传进度变化事件 和 上传完成事件**/
                webClient.UploadProgressChanged += Client_UploadProgressChanged;
                // Completion of the whole request arrives through Client_UploadFileCompleted
                // together with UserState.
                webClient.UploadDataCompleted += Client_UploadFileCompleted;

                /**3. 指定上传接口和无二错误处理**/
                Uri upload_url = new Uri(Server.Domain + "/api/file/create?folder_id=" + folder_id + "&file_name=" + Uri.EscapeDataString(file.Name) + "&token=" + access_token);

                // Everything before UploadDataAsync (reading the file and building the body) runs
                // synchronously, and a failure there is reported through UploadFileFailed instead
                // of being thrown.
                try
                {
                    /***4. 拼接0X00请求头，请求体**/
                    string boundary = "----" + DateTime.Now.Ticks.ToString("x");
                    // Each part is a Content-Disposition header, a blank line and then the value;
                    // file_size is the local length in bytes.
                    string file_size_string = "Content-Disposition: form-data; name=\"file_size\"\r\n\r\n" + file.Length;
                    string file_name_string = "Content-Disposition: form-data; name=\"file_name\"\r\n\r\n" + file.Name;
                    string folder_id_string = "Content-Disposition: form-data; name=\"folder_id\"\r\n\r\n" + folder_id;
                    string header_string = "Content-Disposition: form-data; name=\"file_content\"; filename=\""
                    + file.Name + "\"\r\nContent-Type: " + FileContentHelper.GetMimeType(file) + "\r\n\r\n";
                    webClient.Credentials = CredentialCache.DefaultCredentials;
                    // Separator placed before every part: CRLF, "--" plus the boundary, CRLF. The
                    // boundary is four dashes followed by the current tick count in hex.
                    var splitApend = Encoding.UTF8.GetBytes("\r\n--" + boundary + "\r\n");

                    //0X00 后面的所有的Header和Body 为变量初始化作准备
                    var fileSizeApend = FileContentHelper.ByteApend(splitApend, Encoding.UTF8.GetBytes(file_size_string));
                    var fileNameApend = FileContentHelper.ByteApend(splitApend, Encoding.UTF8.GetBytes(file_name_string));
                    var folderIdApend = FileContentHelper.ByteApend(splitApend, Encoding.UTF8.GetBytes(folder_id_string));
                    var fileContentApend = FileContentHelper.ByteApend(
                         FileContentHelper.ByteApend(splitApend, Encoding.UTF8.GetBytes(header_string)), FileContentHelper.FileContent(path));//换行

                    // Final body order: file_size, file_name, folder_id, file_content, then the
                    // closing "--boundary--" line.
                    var requestStreamApend = fileSizeApend;
                    requestStreamApend = FileContentHelper.ByteApend(requestStreamApend, fileNameApend);
                    requestStreamApend = FileContentHelper.ByteApend(requestStreamApend, folderIdApend);
                    requestStreamApend = FileContentHelper.ByteApend(requestStreamApend, fileContentApend);
                    // The request body is one byte array that is handed whole to UploadDataAsync.
                    requestStreamApend = FileContentHelper.ByteApend(requestStreamApend, Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n"));

                    /****5. 向异步上传客户端增加请求头*****/
                    webClient.Headers.Add(HttpRequestHeader.ContentType, "multipart/form-data; boundary=" + boundary);
                    // The token travels both in the URL query and in this header.
                    webClient.Headers.Add("HTTP_X_OAUTH", access_token);

                    /******6. 上传文件********/
                    webClient.UploadDataAsync(upload_url, "POST", requestStreamApend, UserState);

                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog(typeof(AsyncUploadClient), "上传文件" + file.FullName + "的文件块出错");
                    // UserState is passed on so the handler can match the failure to its request.
                    UploadFileFailed(webClient, ex, UserState);
                }
            }
            /// <summary>
            /// 异步上传大文件的方法
            /// </summary>
            /// <param name="folder_id"></param>
            /// <param name="path"></param>
            public void UploadFileAsync(string folder_id, string file_id, string path, object UserState)
            {
                /**1. 获取文件信息**/
                FileInfo file = new FileInfo(path);

                /**2. 新建异步上传客户端**/
                WebClient webClient = new WebClient();

                /**2.1 注册 上传进度变化事件 和 上传完成事件**/
                webClient.UploadProgressChanged += Client_UploadProgressChanged;
                // Same request as the other overload; this one differs only in adding file_id to
                // the URL query, not to the body.
                webClient.UploadDataCompleted += Client_UploadFileCompleted;

                /**3. 指定上传接口和无二错误处理**/
                Uri upload_url = new Uri(Server.Domain + "/api/file/create?folder_id=" + folder_id + "&file_id=" + file_id + "&file_name=" + Uri.EscapeDataString(file.Name) + "&token=" + access_token);
                try
                {
                    /***4. 拼接0X00请求头，请求体**/
                    string boundary = "----" + DateTime.Now.Ticks.ToString("x");
                    string file_size_string = "Content-Disposition: form-data; name=\"file_size\"\r\n\r\n" + file.Length;
                    string file_name_string = "Content-Disposition: form-data; name=\"file_name\"\r\n\r\n" + file.Name;
                    string folder_id_string = "Content-Disposition: form-data; name=\"folder_id\"\r\n\r\n" + folder_id;
                    string header_string = "Content-Disposition: form-data; name=\"file_content\"; filename=\""
                    + file.Name + "\"\r\nContent-Type: " + FileContentHelper.GetMimeType(file) + "\r\n\r\n";
                    webClient.Credentials = CredentialCache.DefaultCredentials;
                    var splitApend = Encoding.UTF8.GetBytes("\r\n--" + boundary + "\r\n");

                    var fileSizeApend = FileContentHelper.ByteApend(splitApend, Encoding.UTF8.GetBytes(file_size_string));
                    var fileNameApend = FileContentHelper.ByteApend(splitApend, Encoding.UTF8.GetBytes(file_name_string));
                    var folderIdApend = FileContentHelper.ByteApend(splitApend, Encoding.UTF8.GetBytes(folder_id_string));
                    var fileContentApend = FileContentHelper.ByteApend(
                         FileContentHelper.ByteApend(splitApend, Encoding.UTF8.GetBytes(header_string)), FileContentHelper.FileContent(path));//换行

                    var requestStreamApend = fileSizeApend;
                    requestStreamApend = FileContentHelper.ByteApend(requestStreamApend, fileNameApend);
                    requestStreamApend = FileContentHelper.ByteApend(requestStreamApend, folderIdApend);
                    requestStreamApend = FileContentHelper.ByteApend(requestStreamApend, fileContentApend);
                    requestStreamApend = FileContentHelper.ByteApend(requestStreamApend, Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n"));

                    /****5. 向异步上传客户端增加请求头*****/
                    webClient.Headers.Add(HttpRequestHeader.ContentType, "multipart/form-data; boundary=" + boundary);
                    webClient.Headers.Add("HTTP_X_OAUTH", access_token);

                    /***6. 上传文件**/
                    webClient.UploadDataAsync(upload_url, "POST", requestStreamApend, UserState);

                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog(typeof(AsyncUploadClient), "上传文件" + file.FullName + "的文件块出错");
                    UploadFileFailed(webClient, ex, UserState);
                }
            }

            /// <summary>
            /// Raises Client_UploadFileCompleted with the error of an upload that failed before
            /// WebClient took it (the file could not be read). The event args have no public
            /// constructor, so WebClient's own one is called.
            /// </summary>
            private void UploadFileFailed(WebClient webClient, Exception error, object UserState)
            {
                // Error is set on these args, so a handler that reads Result gets an exception;
                // handlers check Error first. The sender is the WebClient, as with completions
                // raised by WebClient itself.
                if (Client_UploadFileCompleted != null)
                    Client_UploadFileCompleted(webClient, (UploadDataCompletedEventArgs)Activator.CreateInstance(typeof(UploadDataCompletedEventArgs),
                        System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new object[] { null, error, false, UserState }, null));
            }
            //大文件上传
            public void UploadLargeFileAsync(string task_id, string folder_id, string file_path, object UserState)
            {
                // Counts parts the server now holds, whether uploaded or already present; reaching
                // disNum triggers the merge.
                int uploadedBlockCount = 0;
                int disNum = 0;

                /**1. 设置文件块大小**/
                int blockSize = Transfer.FileBlockSize;

                // Hash of the whole file, sent with the merge request.
                string file_hash = FileContentHelper.GetFileHash(file_path);
                // Add throws for a task id already registered on this client. This happens outside
                // the try, so the exception reaches the caller and no completion event is raised.
                LargeFileUploadTasks.Add(task_id, true);
                FileInfo fileToUpLoad = new FileInfo(file_path);

                // blockSize ends up as the setting times 1024. The cap keeps that product within
                // int: 2097151 * 1024 = 2147482624. For example 4096 gives 4194304-byte parts, and
                // 3000000 is replaced by 4000, giving 4096000.
                if (blockSize > 2097151)
                {
                    blockSize = 4000;
                }
                blockSize = blockSize * 1024;

                /**2. 获取当前临时文件夹，在当前文件夹下创建一个UploadFileTemp临时文件夹作为文件块存储的文件夹*/
                string TMP = System.Environment.GetEnvironmentVariable("TEMP");

                DirectoryInfo tempFolder = new DirectoryInfo(TMP);

                // Parts go to %TEMP%\<UPLOAD_TEMP_FOLDER_NAME>\<task_id>.
                TMP = Path.Combine(tempFolder.FullName, UPLOAD_TEMP_FOLDER_NAME, task_id);
                
                if (Directory.Exists(TMP))
                {
                    // A folder left from an earlier run with the same task id is removed with its
                    // contents, so each run starts empty.
                    Directory.Delete(TMP, true);
                }
                if (!Directory.Exists(TMP))
                {
                    Directory.CreateDirectory(TMP);
                }


                /**3. 将文件转换成流FileStream(fs) **/

                FileStream fs = new FileStream(file_path, FileMode.Open, FileAccess.Read);

                /**3.2 将流fs转变成二进制reader**/
                BinaryReader r = new BinaryReader(fs);

                /**3.2 初始化文件上传总字节数和已经上传的总字节数**/
                long totalBytesToSend = fileToUpLoad.Length; //总字节数
                // Sum of the lengths of parts the server holds; on the last part it equals the
                // file length.
                long bytesSent = 0;  //已经上传的字节数
                // The finally below closes the reader and file stream on every exit: completion,
                // cancel or error.
                try
                {
                    try
                    {
                        /**4.1 开始文件块的切割和上传任务*/
                        byte[] everyBlock;
                        // Example: 10000000 bytes in 4194304-byte parts gives 2 with a remainder,
                        // so disNum is 3 and the last part is 1611392 bytes. An empty file gives
                        // disNum 0: the loop does not run, nothing is merged and no completion
                        // event is raised.
                        disNum = (int)(fs.Length / blockSize);
                        if (fs.Length % blockSize != 0)
                        {
                            disNum++;
                        }
                        // Keys are part file paths and values are the server's block records; each
                        // path is added with null before its upload and filled in afterwards.
                        Dictionary<string, FileBlock> fileBlocks = new Dictionary<string, FileBlock>();
                        // Parts are numbered from 1. Each iteration cuts, uploads and deletes one
                        // part before the next is read, so at most one part file exists at a time.
                        for (int index = 1; index <= disNum; index++)
                        {
                            if (LargeFileUploadTasks[task_id])//如果用户没有取消
                            {
                                String path = Path.Combine(TMP, fileToUpLoad.Name + "." + index.ToString() + ".part");

                                try
                                {
                                    /**4.1.1 写入1.part~N.part**/
                                    using (FileStream tmp = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                                    using (BinaryWriter w = new BinaryWriter(tmp))
                                    {
                                        // The same reader is used across iterations, so each part
                                        // continues where the previous one ended, and the last
                                        // part gets only the remaining bytes.
                                        everyBlock = r.ReadBytes(blockSize);
                                        w.Write(everyBlock);
                                    }

                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("文件切割异常", ex);
                                }
                                fileBlocks.Add(path, null);

                                try
                                {

                                    /****4.1.2 每生成一个新块文件，就马上上传到网盘上****/
                                    string pathFileName = Path.GetFileName(path);
                                    // The server is asked about this hash, so a part whose content
                                    // is already stored is not sent again.
                                    string partHashValue = FileContentHelper.GetFileHash(path);
                                    FileInfo partFileToUpLoad = new FileInfo(path);

                                    /*****5 客户端发出秒传请求*/
                                    string checkResponse = CheckFileBlcokUploaded(partHashValue);

                                    //5.1 上传的文件块不存在，上传文件块
                                    if (checkResponse.Contains("No records"))
                                    {
                                        UpLoadBlockEventHandler upLoadBlockEventHandler = new UpLoadBlockEventHandler(UpLoadFileBlock);
                                        IAsyncResult asyncResult = upLoadBlockEventHandler.BeginInvoke(pathFileName, partHashValue, path, null, null);
                                        // EndInvoke right after BeginInvoke makes this a blocking
                                        // call: the loop waits for the part to finish, and any
                                        // exception from UpLoadFileBlock is rethrown here.
                                        string response = upLoadBlockEventHandler.EndInvoke(asyncResult);

                                        // The upload reply is parsed as a FileBlock, and its
                                        // block_id is what the merge request lists.
                                        FileBlock fileBlockResult = ResponseJsonSerializerHelper.FromResponseJson<FileBlock>(response);
                                        fileBlocks[path] = fileBlockResult;

                                        /**4.1.2.1统计文件并更新上传进度**/
                                        bytesSent += partFileToUpLoad.Length;//修改当前的上传总字节数

                                        uploadedBlockCount++;//修改块数/文件夹下总文件数量

                                        /***4.1.2.2 删除每上传成功的文件块**/
                                        try
                                        {
                                            // The part is removed once the server holds it;
                                            // failing to delete it aborts the whole upload.
                                            File.Delete(path);
                                        }
                                        catch (Exception ex)
                                        {
                                            throw new Exception("文件已经上传到于服务器，删除本地文件出错，详细信息：" + path, ex);
                                        }
                                    }
                                    else //文件块已存在，文件块秒传
                                    {
                                        // Here the check reply itself is the existing block's
                                        // record.
                                        FileBlock fileBlockResult = ResponseJsonSerializerHelper.FromResponseJson<FileBlock>(checkResponse);
                                        fileBlocks[path] = fileBlockResult;

                                        /**4.1.2.1统计文件并更新上传进度**/
                                        bytesSent += partFileToUpLoad.Length;//修改当前的上传总字节数
                                        uploadedBlockCount++;//修改块数/文件夹下总文件数量

                                        /***4.1.2.2 删除每上传成功的文件块**/
                                        try
                                        {
                                            File.Delete(path);
                                        }
                                        catch (Exception ex)
                                        {
                                            throw new Exception("文件已经存在于服务器（秒传），删除本地文件出错，详细信息：" + path, ex);
                                        }
                                    }

                                    // uploadedBlockCount reaches disNum only on the last block, because every
                                    // block path above increments it exactly once.
                                    if (uploadedBlockCount == disNum)
                                    {

                                        /*****6. 声明大文件合并，块文件合并开始********/
                                        try
                                        {
                                            /***6.1 向上传进度事件报告已经上传的进度***/
                                            if (Client_UploadLargeFileProgressChanged != null)
                                            {
                                                // On the last part bytesSent equals the file length,
                                                // so this report shows 100 along with the message
                                                // that the server is processing.
                                                UploadLargeFileProgressChangedEventArgs uploadLargeFileProgressChangedEventArgs = new UploadLargeFileProgressChangedEventArgs();
                                                uploadLargeFileProgressChangedEventArgs.BytesSent = bytesSent;
                                                uploadLargeFileProgressChangedEventArgs.TotalBytesToSend = totalBytesToSend;
                                                uploadLargeFileProgressChangedEventArgs.ProgressPercentage = (int)((uploadLargeFileProgressChangedEventArgs.BytesSent * 100) / uploadLargeFileProgressChangedEventArgs.TotalBytesToSend);
                                                uploadLargeFileProgressChangedEventArgs.TaskId = task_id;
                                                uploadLargeFileProgressChangedEventArgs.Message = "服务器正在处理...";
                                                Client_UploadLargeFileProgressChanged(this, uploadLargeFileProgressChangedEventArgs);
                                            }


                                            /****6.2 组装和拼接块编号block_ids****/
                                            string block_ids = string.Empty;
                                            // Example: block ids a, b, c give "a,b,c," and the
                                            // trailing comma is cut, leaving "a,b,c".
                                            foreach (var block in fileBlocks.Values)
                                            {
                                                block_ids += block.block_id + ",";

                                            }

                                            /*****6.3 声明原始文件由块文件拼接而成******/
                                            block_ids = block_ids.Substring(0, block_ids.Length - 1);
                                            // The merge runs synchronously, and its raw reply is
                                            // passed to the completion handler as Response.
                                            string mergeResponse = MergeFileBlocks(fileToUpLoad.Name, folder_id, file_hash, block_ids);
                                            if (Client_UploadLargeFileCompleted != null)
                                            {
                                                UploadLargeFileCompletedEventArgs eventArg = new UploadLargeFileCompletedEventArgs();
                                                eventArg.Response = mergeResponse;
                                                eventArg.Message = "上传成功!";
                                                eventArg.TaskId = task_id;
                                                eventArg.UserState = UserState;
                                                Client_UploadLargeFileCompleted(this, eventArg);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            throw new Exception("文件合并过程中异常", ex);
                                        }
                                    }
                                    else//4.1.2.3****持续报告上传进度****
                                    {
                                        if (Client_UploadLargeFileProgressChanged != null)
                                        {
                                            // Example: 4194304 of 10000000 bytes gives 419430400 /
                                            // 10000000 = 41, since integer division drops the
                                            // fraction.
                                            UploadLargeFileProgressChangedEventArgs uploadLargeFileProgressChangedEventArgs = new UploadLargeFileProgressChangedEventArgs();
                                            uploadLargeFileProgressChangedEventArgs.BytesSent = bytesSent;
                                            uploadLargeFileProgressChangedEventArgs.TotalBytesToSend = totalBytesToSend;
                                            uploadLargeFileProgressChangedEventArgs.ProgressPercentage = (int)((uploadLargeFileProgressChangedEventArgs.BytesSent * 100) / uploadLargeFileProgressChangedEventArgs.TotalBytesToSend);
                                            uploadLargeFileProgressChangedEventArgs.Message = "正在上传...";
                                            uploadLargeFileProgressChangedEventArgs.TaskId = task_id;
                                            Client_UploadLargeFileProgressChanged(this, uploadLargeFileProgressChangedEventArgs);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failure in this part is reported as "异常!" and then
                                    // rethrown to the outer catch.
                                    if (Client_UploadLargeFileCompleted != null)
                                    {
                                        UploadLargeFileCompletedEventArgs eventArg = new UploadLargeFileCompletedEventArgs();
                                        eventArg.Response = null;
                                        eventArg.Message = "异常!";
                                        eventArg.TaskId = task_id;
                                        eventArg.UserState = UserState;
                                        Client_UploadLargeFileCompleted(this, eventArg);
                                    }
                                    throw new Exception("异步上传文件异常", ex);
                                }
                            }
                            else
                            {
                                // Cancellation: no merge request is sent and the method returns;
                                // the finally below still runs.
                                if (Client_UploadLargeFileCompleted != null)
                                {
                                    UploadLargeFileCompletedEventArgs eventArg = new UploadLargeFileCompletedEventArgs();
                                    eventArg.Response = null;
                                    eventArg.Message = "已经取消!";
                                    eventArg.TaskId = task_id;
                                    eventArg.UserState = UserState;
                                    r.Close();
                                    fs.Close();
                                    Client_UploadLargeFileCompleted(this, eventArg);
                                }
                                return;
                            }


                        }

                    }
                    catch (Exception ex)
                    {
                        if (Client_UploadLargeFileCompleted != null)
                        {
                            UploadLargeFileCompletedEventArgs eventArg = new UploadLargeFileCompletedEventArgs();
                            eventArg.Response = null;
                            eventArg.Message = "异常!";
                            eventArg.TaskId = task_id;
                            eventArg.UserState = UserState;
                            Client_UploadLargeFileCompleted(this, eventArg);
                        }
                        // Reported through the completion only: thrown on, it would end the
                        // caller's pool thread and with it the program.
                        LogHelper.WriteLog(typeof(AsyncUploadClient), "大文件切割上传异常：" + ex);
                    }
                }
                finally
                {
                    // Runs on every path, including after the cancel branch has already closed
                    // these streams.
                    r.Close();

                    fs.Close();
                }
            }

            /// <summary>
            /// 先异步上传文件块
            /// </summary>
            /// <param name="partPath"></param>
            /// <param name="hash"></param>
            /// <returns></returns>
            public string UpLoadFileBlock(string block_name, string hash, string Path)
            {
                try
                {
                    // block_name is URL-escaped and hash and token are not; block_name and hash
                    // are also sent again as form fields in the body.
                    string upload_uri = Server.Domain + string.Format("/api/fileblock/upload?block_name={0}&hash={1}&token={2}", Uri.EscapeDataString(block_name), hash, access_token);

                    FileInfo fileInfo = new FileInfo(Path);
                    string block_content = "";
                    // Plain fields end with CRLF after their value. The file part's header ends
                    // with the blank line, and the raw bytes follow it directly.
                    string FORM_FIELD_TEMPLATE = "--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n";
                    string FILE_FIELD_TEMPLATE = "--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: {3}\r\n\r\n";
                    var boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
                    block_content += String.Format(FORM_FIELD_TEMPLATE, boundary, "block_name", block_name);
                    block_content += String.Format(FORM_FIELD_TEMPLATE, boundary, "hash", hash);
                    block_content += String.Format(FILE_FIELD_TEMPLATE, boundary, "block_content", fileInfo.Name, "application/octet-stream");
                    // The text before the content and the closing boundary after it are encoded up
                    // front, so their lengths are known for ContentLength.
                    var bytesBeforBlockContent = Encoding.UTF8.GetBytes(block_content);
                    var bytesAfterBlockContent = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
                    HttpWebRequest request = null;
                    FileStream fileStream = null;
                    BinaryReader bReader = null;

                    try
                    {
                        fileStream = new FileStream(Path, FileMode.Open, FileAccess.Read);
                        bReader = new BinaryReader(fileStream);
                        request = (HttpWebRequest)HttpWebRequest.Create(upload_uri);

                        request.Method = "POST";
                        request.KeepAlive = true;
                        request.Credentials = CredentialCache.DefaultCredentials;
                        // With write buffering off, bytes are streamed as they are written, which
                        // requires ContentLength to be set before GetRequestStream.
                        request.AllowWriteStreamBuffering = false;
                        // 450000 ms, that is 450 seconds.
                        request.Timeout = 9 * 50 * 1000; //程序超时时间
                        request.ContentType = "multipart/form-data; boundary=" + boundary;
                        // Must equal exactly the bytes written below: prefix, file bytes, then
                        // suffix. For example, a 4194304-byte part with a 300-byte prefix and a
                        // 40-byte suffix gives 4194644.
                        long contentLength = fileStream.Length + bytesBeforBlockContent.Length + bytesAfterBlockContent.Length;
                        long totalBytes = fileStream.Length;
                        request.ContentLength = contentLength;
                        request.Headers.Add("Accept-Language", "en;q=0.8");
                        request.Headers.Add("HTTP_X_OAUTH", access_token);


                        int bufferSize = 4096;
                        byte[] buffer = new byte[bufferSize];
                        long currentBytes = 0;
                        // The first chunk is read before the request stream is opened. The loop
                        // then writes and reads alternately, stopping when Read returns 0 at end
                        // of file.
                        int chunkLength = bReader.Read(buffer, 0, bufferSize);
                        Stream requestWriteStream = request.GetRequestStream();
                        requestWriteStream.Write(bytesBeforBlockContent, 0, bytesBeforBlockContent.Length);
                        //分块传送
                        while (chunkLength > 0)
                        {

                            requestWriteStream.Write(buffer, 0, chunkLength);
                            currentBytes += chunkLength;
                            // Processes pending Windows Forms messages on the calling thread
                            // between 4096-byte writes.
                            System.Windows.Forms.Application.DoEvents();
                            chunkLength = bReader.Read(buffer, 0, bufferSize);
                        }
                        requestWriteStream.Write(bytesAfterBlockContent, 0, bytesAfterBlockContent.Length);
                        // Closing the request stream completes the body; only after that is the
                        // response requested.
                        requestWriteStream.Close();
                    }
                    finally
                    {
                        // The local part file is closed whether or not streaming succeeded, before
                        // the response is read.
                        if (bReader != null)
                            bReader.Close();
                        if (fileStream != null)
                            fileStream.Close();
                    }

                    // GetResponse throws WebException for error status codes, and the catch below
                    // logs and wraps it.
                    WebResponse response = request.GetResponse();

                    Stream stream = response.GetResponseStream();

                    StreamReader sr = new StreamReader(stream);
                    // The whole reply text is returned; UploadLargeFileAsync parses it as a
                    // FileBlock.
                    string content = sr.ReadToEnd();
                    sr.Close();
                    stream.Close();
                    return content;
                }
                catch (Exception e)
                {
                    LogHelper.WriteLog(typeof(AsyncUploadClient), "上传文件块出错。 Path=" + Path + " block_name=" + block_name + " Error:" + e.Message);
                    throw new Exception("上传文件块出错", e);
                }
            }
            //异步上传文件块结束.************

            /// <summary>
            /// 秒传接口，下载哈希值对应的文件块
            /// </summary>
            /// <param name="hash"></param>
            /// <returns></returns>
            public string CheckFileBlcokUploaded(string hash)
            {
                // The hash goes into the query as it is. The raw reply is returned, and the caller
                // treats a reply containing "No records" as not stored and anything else as a
                // FileBlock record.
                string RemoteServerURI = Server.Domain + "/api/fileblock/check?hash="
                   + hash;
                try
                {
                    return HttpWebRequestHelper.GetResultRequest(RemoteServerURI, "", "GET", access_token);
                }
                catch (Exception ex)
                {
                    throw new Exception("请求检查文件块是否上传接口异常", ex);
                }
            }

            /// <summary>
            /// 当所有文件块上传完成之后，合并文件块为大文件
            /// </summary>
            /// <param name="file_name"></param>
            /// <param name="folder_id"></param>
            /// <param name="hash"></param>
            /// <param name="block_ids"></param>
            /// <returns></returns>
            public string MergeFileBlocks(string file_name, string folder_id, string hash, string block_ids)
            {
                try
                {
                    // POSTs a JSON object with file_name, folder_id, the whole-file hash and the
                    // comma-separated block_ids built by UploadLargeFileAsync.
                    string RemoteServerURI = Server.Domain + "/api/fileblock/makefile";
                    // The body is built by string concatenation, with each value placed between
                    // quotes.
                    string Body = "{\"file_name\":\"" + file_name + "\",\"folder_id\":\""
                        + folder_id + "\",\"hash\":\"" + hash + "\",\"block_ids\":\"" + block_ids + "\"}";
                    return HttpWebRequestHelper.GetResultRequest(RemoteServerURI, Body, "POST", access_token);
                }
                catch (Exception ex)
                {
                    throw new Exception("请求大文件合并接口异常：", ex);
                }
            }

        }

        /// <summary>
        /// 文件块
        /// </summary>
        public class FileBlock
        {
            /// <summary>
            /// Filled from the server's JSON by ResponseJsonSerializerHelper; block_id is the only
            /// field read here.
            /// </summary>
            public int reference_count;
            public string hash;
            public string store_log;
            public string store_path;
            public string company_id;
            public string create_date;
            public string block_id;
        }
        /// <summary>
        /// Reply of GetFileBlockInfos: version_id goes into the temp file names, and the
        /// comma-separated block_ids fixes the order in which blocks are appended.
        /// </summary>
        public class BlocksInfo
        {
            public string id;
            public string file_id;
            public string version_id;
            public string block_ids;

        }
    }
}
