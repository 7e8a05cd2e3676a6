/*
 * Runs one two-way sync pass between a local folder and the cloud store. The constructor builds
 * the cloud and local folder and file operation objects plus a TaskRunner that executes queued
 * transfers. DoSync asks FolderDiff for nine folder lists and applies them, then asks FileDiff for
 * ten file lists and applies those, and waits until the TaskRunner has no tasks left before
 * reporting 100 percent through the BackgroundWorker. Errors inside one list become TaskRunner
 * messages and the pass moves on; user-facing failures also reach the NoticeMessage callback. The
 * diff objects, handler binders and worker are static, so every new controller replaces them for
 * all instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using BusinessDataWork;
using BusinessEntity;
using BusinessTask;
using static BusinessLogic.DBSystem;

using static BusinessLogic.MixedFileSystem;
using System.Threading;
using System.Windows.Forms;
using MisayaLog;

namespace BusinessLogic.Sync
{
    public class SyncController
    {
        public CloudFolderOperations cloudfolderOp;

        public LocalFolderOperations localfolderOp;

        public CloudFileOperations cloudfileOp;

        public LocalFileOperations localfileOp;

        //操作结果的返回消息
        private string message;

        /// <summary>
        /// Static: shared by all SyncController instances and reassigned by each constructor call.
        /// </summary>
        private static FolderDiff folderdiff;

        private static FileDiff filediff;

        private static HandlerBinder<FolderObject> folderSync;

        private static HandlerBinder<FileObject> fileSync;

        /// <summary>
        /// Static worker used to report the final progress and to request cancellation when DoSync
        /// fails.
        /// </summary>
        private static BackgroundWorker Worker;

        /// <summary>
        /// Executes the uploads and downloads queued by cloudfileOp, collects log messages, and
        /// provides the transfer dialog and the remaining-task count.
        /// </summary>
        private TaskRunner TaskRunnerBoy;

        /// <summary>
        /// Callback for messages shown to the user; set by the constructor and invoked only through
        /// Notice.
        /// </summary>
        private NoticeMessage NoticeCallBack;

        /// <summary>
        /// Any exception during construction is logged and swallowed, so fields assigned after the
        /// failing step stay null.
        /// </summary>
        public SyncController(string user_id, string path, string access_token, BackgroundWorker worker, CreateFolderObjectExceptionCallBack uploadbackMethod, UploadFileCallBack CaculateCount, NoticeMessage NoticeCallBack)
        {
            message = String.Empty;
            //TaskRunnerBoy 必须在 CloudFileOperations 之前处理，否则导致 TaskRunnerBoy 未初始化的错误
            try
            {
                // The first lambda runs when a transfer task ends: it writes the finished file's
                // record to the local DB and logs an end message. The second forwards task counts
                // to the caller's CaculateCount callback.
                TaskRunnerBoy = new TaskRunner(access_token, user_id, fileobj =>
                {
                    //更新数据
                    DB_File.Update(fileobj, user_id);

                    TaskRunnerBoy.AddMessage("任务结束：" + fileobj.file_name + "(" + fileobj.file_id + ")");
                }, TaskCount =>
                {
                    CaculateCount(TaskCount);
                });

                cloudfolderOp = new CloudFolderOperations(user_id, access_token, path, uploadbackMethod);
                localfolderOp = new LocalFolderOperations(user_id, path);
                cloudfileOp = new CloudFileOperations(user_id, access_token, path, TaskRunnerBoy);
                localfileOp = new LocalFileOperations(path, user_id);
                this.NoticeCallBack = NoticeCallBack;
                // FolderDiff receives cloudfolderOp and FileDiff receives both file operation
                // objects, so those operation objects must already be built here.
                folderdiff = new FolderDiff(user_id, path, access_token, cloudfolderOp);
                filediff = new FileDiff(user_id, path, access_token, cloudfileOp, localfileOp);
                folderSync = new HandlerBinder<FolderObject>();
                fileSync = new HandlerBinder<FileObject>();
                Worker = worker;
            }
            catch (Exception e)
            {
                LogHelper.WriteLog(typeof(SyncController), new Exception("SyncController构造过程中发生错误",e));
            }
        }

        /// <summary>
        /// 执行同步
        /// </summary>
        public void DoSync()
        {
            #region  第一处理优先级的本地和云端的文件更新同步

            try
            {
                TaskRunnerBoy.AddMessage("开始同步");

                // CheckDifference fills these lists through ref, and its argument order differs
                // from the order declared here: needLocalDeleteList is passed fifth, before
                // needDownLoadList. Positions must match FolderDiff's signature, not these lines.
                FolderCollection needUploadList = null;//云端上传：重建Folder --本地存在，云端存在
                FolderCollection needCloudDeleteList = null;//云端删除：删除Folder --云端存在，本地被删除
                FolderCollection needCloudRenameList = null;//云端重命名：重命名Folder --云端存在，本地被重命名
                FolderCollection needCloudMpveList = null;//云端移动：移动Folder --云端存在，本地被删除
                FolderCollection needDownLoadList = null;//(文件夹本地创建，同时设为共享文件夹)云端下载
                FolderCollection needRenameLocalList = null;//(文件夹本地被重命名重命名，同时设为共享文件夹)云端重命名
                FolderCollection needMoveLocalList = null;//(文件夹本地被重命名移动，同时设为共享文件夹)云端移动
                FolderCollection needLocalDeleteList = null;//(文件夹本地被删除，同时取消共享文件夹)云端删除
                FolderCollection needM=null;//需要修改字段

                folderdiff.checkRootHstagExsit();
                folderdiff.CheckDifference(ref needUploadList, ref needCloudDeleteList, ref needCloudRenameList, ref needCloudMpveList, ref needLocalDeleteList, ref needDownLoadList, ref needRenameLocalList, ref needMoveLocalList,ref needM);

                // Each list is handled in its own try: an exception stops the rest of that list
                // only, is logged as a TaskRunner message, and the next list still runs. A list
                // the diff left null throws here and is handled the same way.
                try
                {
                    foreach (FolderObject folderobj in needUploadList)
                    {
                        // Only entries with no cloud folder_id but with a parent_id are created;
                        // entries that already have an id are skipped.
                        if (string.IsNullOrEmpty(folderobj.folder_id) && !string.IsNullOrEmpty(folderobj.parent_id))
                        {
                            // Example: parent_id "0" gives "1111111"; any other parent_id takes
                            // the permission string stored for that parent.
                            if (folderobj.parent_id == "0")
                                folderobj.permission = "1111111";   //offsync:如果传送过来的parent_id为0，则设置根目录为读写权限
                            else
                            {
                                // A child inherits its parent's permission from the local DB. If
                                // the lookup finds no row, GetFolderById gives no table and the
                                // permission stays as it is.
                                DataSet parFirdsObj=DB_Folder.GetFolderById(Constant.setting.user_id, "folder_id", folderobj.parent_id);
                                if (parFirdsObj!=null&&parFirdsObj.Tables.Count > 0)
                                    folderobj.permission = parFirdsObj.Tables[0].Rows[0]["permission"].ToString();
                            }
                            cloudfolderOp.CreateFolder(folderobj);
                        }
                    }
                }
                catch (Exception e)
                {
                    TaskRunnerBoy.AddMessage(e.Message);
                }

                try
                {
                    // Cloud-side changes (delete, rename, move) follow the creates; local changes
                    // are then applied in the order create, rename, move, delete.
                    foreach (FolderObject folderobj in needCloudDeleteList)
                    {
                        cloudfolderOp.DeleteFolder(folderobj); 
                    }
                }
                catch (Exception e)
                {
                    TaskRunnerBoy.AddMessage(e.Message);
                }

                try
                {
                    foreach (FolderObject folderobj in needCloudRenameList)
                    {
                        cloudfolderOp.RenameFolder(folderobj);
                    }
                }
                catch (Exception e)
                {
                    TaskRunnerBoy.AddMessage(e.Message);
                }

                try
                {
                    foreach (FolderObject folderobj in needCloudMpveList)
                    {
                        cloudfolderOp.MoveFolder(folderobj);
                    }
                }
                catch (Exception e)
                {
                    TaskRunnerBoy.AddMessage(e.Message);
                }

                try
                {
                    foreach (FolderObject folderobj in needDownLoadList)
                    {
                        localfolderOp.CreateFolder(folderobj);
                    }
                }
                catch (Exception e)
                {
                    TaskRunnerBoy.AddMessage(e.Message);
                }
                
                try
                {
                    foreach (FolderObject folderobj in needRenameLocalList)
                    {
                        message = string.Empty;
                        // Rename and delete report failure through the return value plus an
                        // optional message. Only a non-empty message reaches the user via Notice,
                        // and message is reset before each call so an old text is not sent again.
                        if (!localfolderOp.RenameFolder(folderobj, ref message))
                        {
                            if (!string.IsNullOrEmpty(message))
                                Notice(message);
                        }
                    }
                }
                catch (Exception e)
                {
                    TaskRunnerBoy.AddMessage(e.Message);
                }

                try
                {
                    foreach (FolderObject folderobj in needMoveLocalList)
                    {
                        localfolderOp.MoveFolder(folderobj);
                    }
                }
                catch (Exception e)
                {
                    TaskRunnerBoy.AddMessage(e.Message);
                }
                
                try
                {
                    foreach (FolderObject folderobj in needLocalDeleteList)
                    {
                        message = string.Empty;
                        if (!localfolderOp.DeleteFolder(folderobj, ref message))
                        {
                            if (!string.IsNullOrEmpty(message))
                                Notice(message);
                        }
                    }
                }
                catch (Exception e)
                {
                    TaskRunnerBoy.AddMessage(e.Message);
                }

                try
                {
                    foreach (FolderObject folderobj in needM)
                    {
                        // Last folder step: updates the shared flag of the folders the diff listed
                        // as having changed fields.
                        localfolderOp.MotifyFolderIsShared(folderobj);
                    }
                }
                catch (Exception e)
                {
                    TaskRunnerBoy.AddMessage(e.Message);
                }
                #endregion

                #region 优先级较低的文件列表的差异处理，包括文件名的改变，路径位置的改变等

                FileCollection needLoaclDelete = null; //本地物理删除 --云端删除 本地没有 数据库有
                FileCollection needLoaclRename = null; //本地物理重命名 --云端存在 本地有 名称与数据库不同
                FileCollection needLoaclMove = null; //本地物理移动 --云端存在 本地有 path与数据库不同
                FileCollection needCloudDelete = null; //云端删除 --云端存在 本地没有 数据库有
                FileCollection needCloudRename = null; //云端重命名 --云端存在 本地有 名字与数据库不同
                FileCollection needCloudMove = null; //云端移动 --云端存在 本地有 path与数据库不同
                FileCollection needLocalChange = null; //上传本地 --本地存在且最新 云端存在 数据库有
                FileCollection needLocalNew = null; //上传本地 --本地存在且最新 云端存在 数据库没有 获取文件的VersionToken 更新数据库
                FileCollection needCloudChange = null; //下载云端 --云端存在且最新 本地存在 数据库有
                FileCollection needCloudNew = null; //下载云端 --云端存在且最新 本地存在 数据库没有
                // As with the folder diff, the ref arguments follow FileDiff's parameter order,
                // which puts needCloudChange and needCloudNew before needLocalNew.
                filediff.CheckDifference(ref needLoaclDelete, ref needLoaclRename, ref needLoaclMove, ref needCloudDelete,
                    ref needCloudRename, ref needCloudMove, ref needLocalChange, ref needCloudChange, ref needCloudNew, ref needLocalNew);
                try
                {
                    // File order: local deletes, renames and moves; then cloud deletes, renames
                    // and moves; then uploads of changed files, downloads of changed and new cloud
                    // files, and finally uploads of new local files.
                    foreach (FileObject file in needLoaclDelete)
                    {
                        message = string.Empty;
                        if (!localfileOp.DeleteFile(file, ref message))
                        {
                            if (!string.IsNullOrEmpty(message))
                                Notice(message);
                        }
                    }
                }
                catch (Exception e)
                {
                    TaskRunnerBoy.AddMessage(e.Message);
                }

                try
                {
                    foreach (FileObject file in needLoaclRename)
                    {
                        message = string.Empty;
                        if (!localfileOp.RenameFile(file, ref message))
                        {
                            if (!string.IsNullOrEmpty(message))
                                Notice(message);
                        }
                    }
                }
                catch (Exception e)
                {
                    TaskRunnerBoy.AddMessage(e.Message);
                }

                try
                {
                    foreach (FileObject file in needLoaclMove)
                    {
                        localfileOp.MoveFile(file);
                    }
                }
                catch (Exception e)
                {
                    TaskRunnerBoy.AddMessage(e.Message);
                }

                try
                {
                    foreach (FileObject file in needCloudDelete)
                    {
                        cloudfileOp.DeleteFile(file);   
                    }
                }
                catch (Exception e)
                {
                    TaskRunnerBoy.AddMessage(e.Message);
                }

                try
                {
                    foreach (FileObject file in needCloudRename)
                    {
                        cloudfileOp.RenameFile(file);
                    }
                }
                catch (Exception e)
                {
                    TaskRunnerBoy.AddMessage(e.Message);
                }

                try
                {
                    foreach (FileObject file in needCloudMove)
                    {
                        cloudfileOp.MoveFile(file);
                    }
                }
                catch (Exception e)
                {
                    TaskRunnerBoy.AddMessage(e.Message);
                }

                try
                {
                    foreach (FileObject file in needLocalChange)
                    {
                        // Uploads and downloads go through cloudfileOp, which was built with
                        // TaskRunnerBoy, and the pass waits on ResidueTaskCount below for them.
                        // Here the shared flag is always passed as true, unlike the single-file
                        // UpLoadFile, which computes it with checkFilePath.
                        cloudfileOp.UpLoadFile(file, true);
                    }
                }
                catch (Exception e)
                {
                    TaskRunnerBoy.AddMessage(e.Message);
                }

                try
                {
                    foreach (FileObject file in needCloudChange)
                    {
                        cloudfileOp.DownloadFile(file);
                    }
                }
                catch (Exception e)
                {
                    TaskRunnerBoy.AddMessage(e.Message);
                }

                try
                {
                    foreach (FileObject file in needCloudNew)
                    {
                        cloudfileOp.DownloadFile(file);
                    }
                }
                catch (Exception e)
                {
                    TaskRunnerBoy.AddMessage(e.Message);
                }
                try
                {
                    foreach (FileObject file in needLocalNew)
                    {
                        cloudfileOp.UpLoadFile(file, true);
                    }
                }
                catch (Exception e)
                {
                    TaskRunnerBoy.AddMessage(e.Message);
                }

                #endregion

                // Busy-waits until no queued transfer remains. Each finished task has already
                // updated its DB row through the constructor's callback, so RefreshList and the
                // 100 percent report come after every transfer.
                while (TaskRunnerBoy.ResidueTaskCount > 0)
                {
                    Thread.SpinWait(1000);
                }

                TaskRunnerBoy.RefreshList();

                TaskRunnerBoy.AddMessage("同步完成");

                Worker.ReportProgress(100, "同步完成！");
            }
            catch (Exception e)
            {
                // Handles failures outside the per-list blocks, such as in either diff. The worker
                // is asked to cancel and the error is rethrown wrapped, so the caller sees it
                // while the TaskRunner log keeps the message.
                TaskRunnerBoy.AddMessage(e.Message);
                Worker.CancelAsync();
                throw new Exception("DoSync()过程中出错", e);
            }
        }

        /// <summary>
        /// 消息通知
        /// </summary>
        /// <param name="message"></param>
        private void Notice(string message)
        {
            // Every notice is written to the TaskRunner log before the user callback runs.
            TaskRunnerBoy.AddMessage(message);
            NoticeCallBack(message);
        }
        /// <summary>
        /// 取消同步
        /// </summary>
        public void SyncAbort()
        {
            // Cancels the transfer tasks held by TaskRunnerBoy.
            TaskRunnerBoy.CancelAllTask();
        }
        /// <summary>
        /// 传输控制器以模式窗口显示
        /// </summary>
        public void ShowTaskRunnerForm(IWin32Window owner)
        {
            TaskRunnerBoy.ShowDialog(owner);
        }
        /// <summary>
        /// 关闭传输控制器
        /// </summary>
        public void CloseTaskRunnerForm()
        {
            TaskRunnerBoy.CloseDialog();
        }
        /// <summary>
        /// 上传
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public void UpLoadFile(FileInfo fileinfo,string parent_id)
        {
            // Builds the upload record from the local file: its name, its full local path as
            // sync_path, the given parent folder id, and a hash computed by FileInfos against the
            // configured sync root.
            FileObject f = new FileObject();
            f.file_name = fileinfo.Name;
            f.sync_path =fileinfo.FullName;
            f.folder_id = parent_id;
            FileInfos fs = new FileInfos(fileinfo, Constant.setting.path);
            f.hash = fs.hash;
            //检查是否存在相同文件
            bool isSharedObject = checkFilePath(fileinfo);
            // The shared flag comes from checkFilePath: true when the local DB already has a file
            // row with the same relative path.
            cloudfileOp.UpLoadFile(f, isSharedObject);
        }

         
        /// <summary>
        /// 在上传或下载文件夹之后，如果文件夹被设置为共享文件夹，发送共享文件信息给云端，云端发送消息给分享链接接受者
        /// 共享文件夹中之前的文件将全部发送，以后上传到共享文件夹中的文件，在上传文件时单独发送
        /// </summary>
        /// <param name="type">值为"Download"=>文件下载，Values="Upload"=>文件上传
        ///                                  null==>单独文件上传类型，此时需查询文件夹Hstag，判断文件是否在共享文件夹中</param>
        public bool sendEmailAfterLoad(List<FileObject> fileCollection, string type = "")
        {
            // Passes straight through to cloudfileOp and returns its result.
            return cloudfileOp.SendEmailAfterUploadOrDownload(fileCollection, type);
        }

        /// <summary>
        /// 思路：根据文件在本地的绝对路径，获取相对路径，再把"\"换成"/"，
        /// 然后查询数据库File中是否存在相同路径的文件，判断其是否位于共享文件夹中
        /// </summary>
        /// <param name="filePath"></param>
        public bool checkFilePath(FileInfo file)
        {
            try
            {
                // Example: with sync root C:\Sync, C:\Sync\docs\a.txt becomes docs/a.txt, which is
                // the form compared with the DB path column. A file outside the root keeps its
                // full path, with backslashes turned into slashes.
                FileCollection uploadFileCollection =DB_File.getFileByParam("path",file.FullName.Replace(Constant.setting.path+"\\","").Replace("\\","/"));
                // True only when at least one row matches; a null or empty result gives false.
                if(uploadFileCollection!=null && uploadFileCollection.Count>0)
                {
                    //文件在此之前已上传，且属于共享文件夹，推送Email
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return false;
        }
    }
}
