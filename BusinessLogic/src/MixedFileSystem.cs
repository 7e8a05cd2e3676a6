/*
 * Keeps a local sync root, the cloud folder and file service, and the local database in step.
 * Every local directory carries a hidden dir.hstag file that holds its folder id, shared flag,
 * path relative to the sync root, and an optional tpath. The cloud classes call the iFolder/iFile
 * clients and then copy the results into DB_Folder/DB_File and the tags. The local classes move,
 * rename or delete directories and files on disk and then update the same tags and rows.
 * FolderInfos and FileInfos read the tags again on every property access, so ids and parent ids
 * come from whatever dir.hstag holds at the moment of the call. IsInsideFolder is the shared guard
 * that rejects any target path that leaves the given root before anything is written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using Newtonsoft.Json.Linq;

using Newtonsoft.Json;
using BusinessEntity.Helper;
using BusinessEntity;
using static BusinessLogic.DBSystem;
using MisayaLog;
using static BusinessEntity.ResponseGenericModule;
using BusinessLogic.Helper;
using BusinessDataWork;
using BusinessDataWork.FileSystem;
using BusinessTask;
using System.Runtime.InteropServices;

namespace BusinessLogic
{
    /// <summary>
    /// Holds no state of its own; its nested classes hold the behaviour. Being nested, they can all
    /// call the private static IsInsideFolder.
    /// </summary>
    public class MixedFileSystem
    {
        public MixedFileSystem() { }

        /// <summary>
        /// Returns true when candidate resolves to basePath itself or to something below it. Both
        /// paths go through Path.GetFullPath, so "..", "." and mixed separators are resolved before
        /// the comparison.
        /// </summary>
        private static bool IsInsideFolder(string basePath, string candidate)
        {
            // A null or empty argument falls back to ".", which resolves to the process's current
            // directory. A trailing separator is stripped and then exactly one is re-added, so
            // "C:\Sync" and "C:\Sync\" both become "C:\Sync\".
            string root = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(string.IsNullOrEmpty(candidate) ? "." : candidate)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // The comparison is a case-insensitive prefix test on the separator-terminated forms.
            // Example with root "C:\Sync\": "C:\Sync\a\..\b" becomes "C:\Sync\b\" and passes.
            // "C:\SyncOther" becomes "C:\SyncOther\", which does not start with "C:\Sync\", so it
            // fails. The root itself passes.
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// 云端文件
        /// </summary>
        public class CloudFolderOperations
        {
            private string path;
            private string user_id;
            private iFolder iFolder;
            /// <summary>
            /// Invoked only when the reply to createFolder cannot be deserialized. If it returns a
            /// FolderObject, CreateFolder retries with that object; if it returns anything else,
            /// CreateFolder returns false.
            /// </summary>
            private CreateFolderObjectExceptionCallBack callback;
            /// <summary>
            /// 文件夹链接至云端构造函数
            /// </summary>
            /// <param name="user_id"></param>
            /// <param name="access_token"></param>
            /// <param name="path"></param>
            public CloudFolderOperations(string user_id, string access_token, string path, CreateFolderObjectExceptionCallBack callback)
            {
                this.user_id = user_id;
                this.path = path;
                // One iFolder client per instance, built from the access token given here. Every
                // cloud folder call of this class goes through it.
                this.iFolder = new iFolder(access_token);
                this.callback = callback;
            }

            /// <summary>
            /// 获取所有云端文件夹列表
            /// </summary>
            /// <returns></returns>
            public FolderCollection GetAllFolders()
            {
                try
                {
                    FolderCollection lst = new FolderCollection();

                    // The whole reply is deserialized in one step, so a malformed body throws and
                    // ends up in the wrapping exception at the bottom of the method.
                    Responese<FolderObject[]> response = JsonSerializeHelper.DeserializeFromJson<Responese<FolderObject[]>>(iFolder.GetSyncFolderList());

                    // statusCode is compared as the string "200". Any other status returns null
                    // rather than an empty collection, so callers must test for null.
                    if (response.statusCode.Equals("200"))
                    {
                        try
                        {
                            List<FolderObject> result = response.result.ToList<FolderObject>();

                            lst.AddRange(result);
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                    else
                    {
                        return null;
                    }

                    // Folders whose parent_id matches no folder_id in the returned list become
                    // roots with parent_id "0". This lets callers rebuild a tree from a partial
                    // list. Sync paths are switched from "/" to the local "\" form.
                    lst.ForEach(obj =>
                    {
                        // Example: the list holds A (id 5, parent 1) and B (id 7, parent 5). No
                        // entry has id 1, so A becomes parent "0". B keeps parent 5.
                        if (lst.Where(folder => obj.parent_id == folder.folder_id).Count() == 0)
                        {
                            obj.parent_id = "0";
                        }
                        obj.sync_path = obj.sync_path.Replace("/", "\\");
                    });

                    return lst;
                }
                catch (Exception ex)
                {
                    // Every failure inside the method, including the rethrow from the inner catch,
                    // comes out as this exception with the original as InnerException.
                    throw new Exception("获取云端所有设置为同步的文件夹错误：CloudFolderHandler.GetAllFolders()", ex);
                }
            }
            /// <summary>
            /// 创建云端文件夹 递归创建目录树
            /// </summary>
            /// <param name="parent_id"></param>
            /// <param name="folder_name"></param>
            /// <returns></returns>
            public bool CreateFolder(FolderObject folderObj)
            {
                // An empty parent_id means the caller did not supply the cloud parent. It is then
                // read from the dir.hstag of the local parent directory, which holds the parent's
                // folder id once that parent has been created.
                if (folderObj.parent_id.Equals(""))
                {
                    FolderInfos info1 = new FolderInfos(folderObj.sync_path);
                    folderObj.parent_id = new FolderInfos(Path.Combine(Constant.setting.path, folderObj.sync_path)).parent_id;
                }
                // Still empty means the local parent has no tag or no id. The folder cannot be
                // placed, so the method returns false without calling the service.
                if (folderObj.parent_id.Equals(""))
                {
                    LogHelper.WriteInfo(typeof(CloudFolderOperations), "创建云端文件夹失败，因为本地文件夹id为空。 Folder_id="+folderObj.folder_id+" Folder_name="+folderObj.folder_name);
                    return false;
                }

                // Local directory whose subdirectories are walked after the cloud folder exists.
                // It is built from the sync_path passed in, not from the one the service returns.
                string subDirPath = Path.Combine(Constant.setting.path, folderObj.sync_path);
                string parent_id=folderObj.parent_id;
                string folder_name=folderObj.folder_name;
                string content="";
                try
                {
                    // content is declared outside the try so that the catch for
                    // JsonSerializationException can pass the raw reply to the callback.
                    content = iFolder.createFolder(parent_id, folder_name);
                    Responese<FolderObject> response =
                    JsonSerializeHelper.DeserializeFromJson<Responese<FolderObject>>(content);
                    FolderObject folder = response.result;
                    // The service returns "/" separated paths. Both are converted before they are
                    // compared with each other or written into the tag.
                    folder.sync_path = folder.sync_path.Replace("/", "\\");
                    folder.path = folder.path.Replace("/", "\\");

                    folder.permission = folderObj.permission;
                    // The shared flag is taken from the tag of the local parent directory, not
                    // from the service reply, so a new folder starts with its parent's setting.
                    DirectoryInfo parentDir = new DirectoryInfo(Path.GetDirectoryName(subDirPath));
                    FolderInfos parentinfos = new FolderInfos(parentDir);
                    folder.isshared = parentinfos.isShared;

                    //构建hstag关键数据

                    string hstagPath = Path.Combine(Constant.setting.path, folder.sync_path, "dir.hstag");
                    // Checked with the sync_path returned by the service. A reply that points
                    // outside the sync root writes no tag, no database row and no subfolders. The
                    // folder already exists in the cloud at this point.
                    if (!IsInsideFolder(Constant.setting.path, Path.Combine(Constant.setting.path, folder.sync_path)))
                        return false;
                    HsTagHelper hstag = new BusinessLogic.Helper.HsTagHelper(hstagPath);

                    // The tag must hold the new folder_id before the recursion below. Each child
                    // builds its FolderObject through ConstructFolderObj, which reads parent_id
                    // from this tag. Without the tag, each child would reach the empty-parent
                    // branch and fail.
                    hstag.SetFolderId(folder.folder_id);
                    hstag.SetFolderIsShared(folder.isshared);
                    hstag.SetFolderPathInfo(folder.sync_path);
                    // tpath is stored only when the service's display path differs from sync_path.
                    // Example: path "Shared\Docs" and sync_path "Docs" stores a tpath; equal
                    // values store none.
                    if (folder.path != folder.sync_path)
                        hstag.SetTPath(folder.path);

                    // File.SetAttributes throws if the file is missing, so this step only succeeds
                    // once the writes above have produced the tag.
                    File.SetAttributes(hstagPath, FileAttributes.Hidden);

                    DB_Folder.Update(folder, user_id);
                    // Tested against the caller's parent_id. Only folders created directly under
                    // the root ("0") get SetFolderSync(true); nested folders get no such call
                    // here.
                    if (folderObj.parent_id == "0")
                    {
                        this.iFolder.SetFolderSync(folder.folder_id, true);
                    }
                    // Creates the whole local subtree in the cloud, depth first. GetDirectories
                    // throws when subDirPath does not exist, and the general catch then returns
                    // false after the parent has already been created.
                    DirectoryInfo[] list = new DirectoryInfo(subDirPath).GetDirectories();

                    if (list.Count() > 0)
                    {
                        foreach (DirectoryInfo dir in list)
                        {
                            // The root plus "\" prefix makes the child's sync_path relative, for
                            // example "C:\Sync\A\B" becomes "A\B". relative=true with
                            // entrence=false can make ConstructFolderObj clear the child's tag
                            // when the child is a displaced copy. The child's own result is
                            // ignored, so one failed child does not stop its siblings.
                            FolderObject obj = FolderInfos.ConstructFolderObj(Constant.setting.path + @"\", dir, true, false);
                            obj.permission = folderObj.permission;
                            CreateFolder(obj);
                        }
                    }

                    LogHelper.WriteInfo(typeof(CloudFolderOperations), "创建云端文件夹成功。 Folder_id=" + folder.folder_id + " Folder_name=" +folder.folder_name);
                    return true;
                }
                catch (JsonSerializationException ex)
                {
                    // The callback gets the original object, the exception and the raw reply. It
                    // chooses whether to retry by returning a FolderObject.
                    object returnobj = callback.Invoke(folderObj,ex,content);
                    FolderObject folder = returnobj as FolderObject;
                    // null: the callback gave up on this folder; the sync goes on with the others.
                    if (folder != null && CreateFolder(folder))
                    {
                        // The retry has created the subfolders under the new name; subDirPath is gone.
                        return true;
                    }
                    else {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // Only the folder name is logged; the caught exception itself is not written.
                    LogHelper.WriteLog(typeof(CloudFolderOperations), "创建云端文件夹失败。 Folder_name=" + folder_name);
                    return false;
                }
            }
            /// <summary>
            /// 创建云端文件夹
            /// </summary>
            /// <param name="parent_id"></param>
            /// <param name="folder_name"></param>
            /// <returns></returns>
            public FolderObject CreateFolder(string parent_id, string folder_name)
            {
                // Unlike the FolderObject overload, this one touches no local directory, tag or
                // database row. It creates the cloud folder, flags root-level folders for sync,
                // and returns the service's record. Any deserialization error goes to the caller.
                string content = this.iFolder.createFolder(parent_id, folder_name);

                try
                {
                    Responese<FolderObject> response =
                        JsonSerializeHelper.DeserializeFromJson<Responese<FolderObject>>(content);
                    FolderObject obj = response.result;

                    if (parent_id == "0")
                    {
                        this.iFolder.SetFolderSync(obj.folder_id, true);
                    }
                    LogHelper.WriteInfo(typeof(LocalFolderOperations), "创建云端文件夹成功。 Folder_id=" + obj.folder_id + " Folder_name=" + obj.folder_name);
                    return obj;
                }
                catch
                {
                    throw;
                }
            }

            /// <summary>
            /// 删除云端文件夹
            /// </summary>
            /// <param name="folder_id"></param>
            /// <returns></returns>
            public bool DeleteFolder(FolderObject obj)
            {
                // The database row is deleted and the folder is unflagged for sync whatever
                // deleteFolder returns. The caller learns the cloud result only from the returned
                // value.
                bool delcheck= this.iFolder.deleteFolder(obj.folder_id);

                DB_Folder.Delete(obj.folder_id, this.user_id);
                this.iFolder.SetFolderSync(obj.folder_id, false);

                LogHelper.WriteInfo(typeof(CloudFolderOperations), "删除云端文件夹或取消协作文件夹同步成功。 Folder_id=" + obj.folder_id + " Folder_name=" + obj.folder_name);
                return delcheck;
            }
            /// <summary>
            /// 删除云端文件夹
            /// </summary>
            /// <param name="folder_id"></param>
            /// <returns></returns>
            public bool DeleteFolder(string folder_id)
            {
                // Same order as the FolderObject overload, for callers that have only an id.
                bool delcheck = this.iFolder.deleteFolder(folder_id);

                DB_Folder.Delete(folder_id, this.user_id);
                this.iFolder.SetFolderSync(folder_id, false);

                LogHelper.WriteInfo(typeof(CloudFolderOperations), "删除云端文件夹或取消协作文件夹同步成功。 Folder_id=" + folder_id);
                return delcheck;
            }
            /// <summary>
            /// 移动云端文件夹
            /// </summary>
            /// <param name="folder_id"></param>
            /// <param name="parent_folder_id"></param>
            /// <returns></returns>
            public bool MoveFolder(FolderObject obj)
            {               
                try
                {
                    // The local side is refreshed only when the cloud move reports success. At
                    // that point the directory at sync_path must already sit under its new parent,
                    // because every step below reads from it.
                    if (this.iFolder.moveFolder(obj.folder_id, obj.parent_id))
                    {
                        this.iFolder.SetFolderSync(obj.folder_id, true);

                        //向下继承路径信息
                        inheritFolderPath(Path.Combine(Constant.setting.path,obj.sync_path));
                        //向下更新权限信息和共享属性

                        string permission = "";
                        string isshared = "";

                        // Reads the id from the tag of the local parent directory. A folder
                        // directly under the sync root gets "0", because the root tag holds id "0"
                        // (see SettingsOpr).
                        string parentId = new FolderInfos(new DirectoryInfo(Path.Combine(Constant.setting.path, obj.sync_path)).Parent).id;

                        // Root-level folders get the fixed values permission "1111111" and
                        // isshared "0". Other folders copy both values from the parent's database
                        // row.
                        if (parentId == "0")
                        {
                            permission = "1111111";
                            isshared = "0";
                        }
                        else {
                            // Rows[0] throws when the parent has no row. The catch below turns
                            // that into the generic failure exception.
                            DataSet ds_parent = DB_Folder.GetFolderById(Constant.setting.user_id, "folder_id", new FolderInfos(new DirectoryInfo(Path.Combine(Constant.setting.path, obj.sync_path)).Parent).id);
                            permission = ds_parent.Tables[0].Rows[0]["permission"].ToString();
                            isshared = ds_parent.Tables[0].Rows[0]["isshared"].ToString();
                        }

                        // recursiveChange has no case for "permission", so this call writes only
                        // the database field for each folder in the subtree, not the tags.
                        FolderInfos.recursiveChange(new DirectoryInfo(Path.Combine(Constant.setting.path,obj.sync_path)),
                            "permission",permission);

                        // "isshared" is handled in recursiveChange, so this call updates both the
                        // tag and the database row of every folder under the moved one.
                        FolderInfos.recursiveChange(new DirectoryInfo(Path.Combine(Constant.setting.path,obj.sync_path)),
                            "isshared",isshared);

                        //轻量级更新该文件夹信息
                        DB_Folder.UpdateField("parent_id",obj.parent_id,obj.folder_id,Constant.setting.user_id);


                    }
                    // Reached whether or not the cloud call returned true.
                    LogHelper.WriteInfo(typeof(CloudFolderOperations), "移动云端文件夹成功。 Folder_id=" + obj.folder_id + " Folder_name=" + obj.folder_name);
                    return true;

                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog(typeof(CloudFolderOperations), "移动云端文件夹失败。 Folder_id=" + obj.folder_id + " Folder_name=" + obj.folder_name+" "+ex.Message);
                    // The original exception is only logged. The thrown exception carries the
                    // folder name and no InnerException.
                    throw new Exception("移动文件夹(" + obj.folder_name + ")失败。");
                }
            }
            /// <summary>
            /// 递归向下继承给dir.hstag文件的路径
            /// </summary>
            /// <param name="path"></param>
            public void inheritFolderPath(string path)
            {
                // 遍历内容
                DirectoryInfo di = new DirectoryInfo(path);
                // Rewrites the relative path in the tag and in the database for this directory,
                // then does the same for every directory below it, depth first.
                string filepath = Path.Combine(path, "dir.hstag");
                // The relative path is the full path with the root plus "\" removed. Example: root
                // "C:\Sync" and path "C:\Sync\A\B" give "A\B".
                string spath = path.Replace(Constant.setting.path + "\\", "");
                //更新文件夹路径
                HsTagHelper helper = new HsTagHelper(filepath);
                helper.SetFolderPathInfo(spath);
                FolderInfos info = new FolderInfos(di);
                string id = info.id;
                // The row is keyed by the id read back from the directory's own tag. A directory
                // without a tag updates with an empty id.
                DB_Folder.UpdateField("path", spath, id, Constant.setting.user_id);

                DirectoryInfo[] dirs = di.GetDirectories();

                if (dirs.Count() > 0)
                {
                    foreach (DirectoryInfo subDir in dirs)
                    {
                        // Every subdirectory is visited, including ones that have no tag.
                        inheritFolderPath(subDir.FullName);
                    }
                }

            }
            /// <summary>
            /// 重命名云端文件夹
            /// </summary>
            /// <param name="folder_id"></param>
            /// <param name="folder_name"></param>
            /// <returns></returns>
            public bool RenameFolder(FolderObject obj)
            {
                try
                {
                    // Order: cloud rename, then database rename, then local tags. A failure at any
                    // step returns false, and the earlier steps are not undone.
                    bool recheck = this.iFolder.renameFolder(obj.folder_id, obj.folder_name);

                    if (recheck)
                    {
                        bool dbRecheck = DB_Folder.Rename(obj.folder_id, obj.folder_name, this.user_id);
                        if (dbRecheck)
                        {
                            // ChangePath builds each path from the directory's current full name,
                            // so the local directory should already carry the new name. If nothing
                            // exists there, GetDirectories inside ChangePath throws and the catch
                            // returns false after the cloud and database renames.
                            DirectoryInfo dir = new DirectoryInfo(Path.Combine(Constant.setting.path, obj.sync_path.Replace("/", "\\")));
                            FolderInfos.ChangePath(dir);

                            LogHelper.WriteInfo(typeof(CloudFolderOperations), "重命名云端文件夹成功。 Folder_id=" + obj.folder_id + " Folder_name=" + obj.folder_name);
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }

                }
                catch (Exception ex)
                {
                    // Every exception is logged with its message and reported as false.
                    LogHelper.WriteLog(typeof(CloudFolderOperations), "重命名云端文件夹失败。 Folder_id=" + obj.folder_id + " Folder_name=" + obj.folder_name+" "+ex.Message);
                    return false;
                }
            }


        }
        /// <summary>
        /// 本地文件夹操作类
        /// </summary>
        public class LocalFolderOperations
        {
            /// <summary>
            /// path is the local sync root that every relative sync_path in this class is combined
            /// with.
            /// </summary>
            private string path;
            private string user_id;

            public LocalFolderOperations(string user_id, string path)
            {
                this.path = path;
                this.user_id = user_id;
            }
            /// <summary>
            /// 本地创建文件夹
            /// </summary>
            /// <param name="folder"></param>
            /// <returns></returns>
            public bool CreateFolder(FolderObject folder)
            {
                // sync_path arrives "/" separated and is converted before it is combined with the
                // root.
                string localpath = Path.Combine(path, folder.sync_path.Replace('/', '\\'));
                string hs_path = localpath + @"\dir.hstag";
                // Rejects sync paths such as "..\x" that resolve outside the root, before any
                // directory is created.
                if (!IsInsideFolder(path, localpath))
                {
                    return false;
                }
                try
                {
                    //创建文件夹
                    Directory.CreateDirectory(localpath);

                    //生成hstag
                    File.Delete(hs_path);

                    // The old tag was deleted just before, so the tag holds only the values
                    // written here. File.Delete does nothing when no tag exists.
                    HsTagHelper helper = new HsTagHelper(hs_path);
                    helper.SetFolderId(folder.folder_id);
                    helper.SetFolderIsShared(folder.isshared);
                    helper.SetFolderPathInfo(folder.sync_path);

                    // Normalised before the comparison, so "A/B" and sync_path "A\B" count as
                    // equal. The sync_path stored above is written exactly as it was received.
                    folder.path = folder.path.Replace("/", "\\");
                    if (folder.path != folder.sync_path)
                        helper.SetTPath(folder.path);

                    File.SetAttributes(hs_path, FileAttributes.Hidden);
                }
                catch
                {
                    // Any failure while creating the directory or writing the tag returns false
                    // and writes no database row.
                    return false;
                }

                // Success is checked on disk. The database row is written only when both the
                // directory and the tag exist.
                if (Directory.Exists(localpath) && File.Exists(hs_path))
                {
                    DB_Folder.Update(folder, this.user_id);

                    LogHelper.WriteInfo(typeof(LocalFolderOperations), "创建本地文件夹成功。 Folder_id=" + folder.folder_id + " Folder_name=" + folder.folder_name);
                    return true;
                }
                else
                {

                    return false;
                }

            }
            /// <summary>
            /// 本地重命名文件夹
            /// </summary>
            /// <param name="old_path"></param>
            /// <param name="new_path"></param>
            /// <returns></returns>
            public bool RenameFolder(FolderObject folder, ref string message)
            {
                // relative=true strips only the root, so the value starts with a separator and
                // plain concatenation gives a full path. Example: root "C:\Sync" and "\Docs\Old"
                // give "C:\Sync\Docs\Old". The value is "" when the id is not in the local tree.
                string old_path_Relative = FolderInfos.GetFolderPathById(folder.folder_id, this.path, true);
                string old_path = this.path + old_path_Relative;                
                // Only the name changes, in the folder's own parent; a move that follows puts it under its new parent.
                string new_path = Path.Combine(Path.GetDirectoryName(old_path), folder.folder_name);

                //任性的移动到Temp下面,避免不同文件夹的相同名字，移动时出现的异常，不过NTFS模式下，路径过长会产生异常
                string temp_path = Path.Combine(this.path, Guid.NewGuid().ToString("N"));
                // Filled by FolderOrFileCanOper with the first file that could not be opened. It
                // is used only for the message.
                string DisablePath = String.Empty;
                message = String.Empty;
                // Only the destination is checked against the root; the source comes from the
                // local tree scan.
                if (!IsInsideFolder(this.path, new_path))
                {
                    return false;
                }
                // Every file in the folder and its subfolders must open for reading before
                // anything is moved.
                if (FolderInfos.FolderOrFileCanOper(old_path, out DisablePath))
                {
                    try
                    {
                        //移动到Temp路径下
                        Directory.Move(old_path, temp_path);
                        //从Temp路径移动到新文件夹路径下
                        Directory.Move(temp_path, new_path);

                        // The database row is updated only after the directory is found under its
                        // new name.
                        if (Directory.Exists(new_path))
                        {
                            DB_Folder.Update(folder, this.user_id);

                            LogHelper.WriteInfo(typeof(LocalFolderOperations), "重命名本地文件夹成功。 Folder_id=" + folder.folder_id + " Folder_name=" + folder.folder_name);
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {

                        // Move failures are rethrown with the original as InnerException. Neither
                        // move is undone, so the directory may remain under the temporary name.
                        throw new Exception("重命名本地文件夹对象异常：", ex);
                    }
                }
                else
                {
                    // message stays empty when the path itself was not found, so an empty message
                    // with false can also mean the folder is missing.
                    if (!String.IsNullOrEmpty(DisablePath)) message = String.Format("文件{0} 可能被其他程序打开，请关闭后重试", DisablePath);
                    return false;
                }
            }

            /// <summary>
            /// 本地删除文件夹
            /// </summary>
            /// <param name="folder_path"></param>
            /// <returns></returns>
            public bool DeleteFolder(FolderObject folder, ref string message)
            {
                // The caller's message is reset first, so it is empty on every return path that
                // does not set it.
                message = String.Empty;
                string folder_path = Path.Combine(this.path, folder.sync_path);
                string DisablePath = String.Empty;

                if (!IsInsideFolder(this.path, folder_path))
                {
                    return false;
                }

                if (FolderInfos.FolderOrFileCanOper(folder_path, out DisablePath))
                {
                    // Lists every folder below folder_path from their tags. Each one's file rows
                    // and folder row are deleted, then the folder's own. This happens before the
                    // disk deletion, so a failed ForceDeleteFolder returns false with the rows
                    // already gone.
                    BusinessEntity.FolderCollection result = FolderInfos.GetAllSonFolders(folder_path, true);

                    foreach (FolderObject obj in result)
                    {
                        DB_File.DeleteFileInFolder(obj.folder_id, this.user_id);
                        DB_Folder.Delete(obj.folder_id, this.user_id);
                    }
                    DB_File.DeleteFileInFolder(folder.folder_id, user_id);
                    DB_Folder.Delete(folder.folder_id, user_id);

                    //删除成功后，写日志
                    if (FileUtility.ForceDeleteFolder(folder_path))
                    {
                        LogHelper.WriteInfo(typeof(LocalFolderOperations), "删除本地文件夹成功。 Folder_id=" + folder.folder_id + " Folder_name=" + folder.folder_name);
                    }
                    else
                    {
                        // The database rows removed above stay removed on this path.
                        LogHelper.WriteLog(typeof(LocalFolderOperations), "删除本地文件夹失败。 Folder_id=" + folder.folder_id + " Folder_name=" + folder.folder_name);
                        return false;
                    }
                    return true;
                }
                else
                {
                    if (!String.IsNullOrEmpty(DisablePath)) message = String.Format("文件{1} 可能被其他程序打开，请关闭后重试", folder_path, DisablePath);
                    return false;
                }
            }
            /// <summary>
            /// 本地移动文件夹
            /// </summary>
            /// <param name="old_path"></param>
            /// <param name="parent_path"></param>
            /// <returns></returns>
            public bool MoveFolder(FolderObject folder)
            {
                //设置svrpath,设置db_folder,继承hstag
                string old_path = FolderInfos.GetFolderPathById(folder.folder_id, this.path, true);
                // Not in the local tree: nothing to move.
                if (old_path == String.Empty)
                    return false;
                // Drops the leading separator. Example: "\Docs\Old" becomes "Docs\Old", which
                // matches the form kept in tags.
                old_path = old_path.Substring(1);

                string new_path = String.Empty;

                // "0" places the folder directly under the root. Otherwise the parent's relative
                // path is used. Example: parent at "\Work" and name "X" give "Work\X".
                if (folder.parent_id == "0")
                    new_path = folder.folder_name;
                else
                    new_path = FolderInfos.GetFolderPathById(folder.parent_id, this.path, true).Substring(1) + @"\" + folder.folder_name;
                // Full source and destination paths are rebuilt from the root with "\".
                DirectoryInfo olddir = new DirectoryInfo(this.path + @"\" + old_path);
                string newfolderpath = this.path + @"\" + new_path;
                // Checked before MoveTo, so a destination outside the root moves nothing. An
                // exception from MoveTo itself reaches the caller directly.
                if (!IsInsideFolder(this.path, newfolderpath))
                {
                    return false;
                }
                //试图进行移动
                olddir.MoveTo(newfolderpath);

                //如果该文件夹存在
                if (Directory.Exists(newfolderpath))
                {
                    try
                    {
                        //获取文件夹的隐藏信息
                        FolderInfos temp_self_info = new FolderInfos(newfolderpath);
                        // temp_info reads the tag of the directory that now contains the folder.
                        // Its id becomes the new parent_id and its shared flag may be inherited.
                        FolderInfos temp_info = new FolderInfos(new DirectoryInfo(newfolderpath).Parent);
                        string SvrPath = temp_self_info.stpath;

                        //更改子文件夹路径和瘦目录的子目录们
                        HsTagHelper helper = new HsTagHelper(Path.Combine(newfolderpath, "dir.hstag"));

                        // Replaces only a leading old_path in the stored path. Regex.Escape makes
                        // backslashes literal, and "$" is doubled because it is special in
                        // replacement strings. Example: stored "Docs\Old\Sub", old "Docs\Old", new
                        // "Work\X" gives "Work\X\Sub".
                        string new_stpath = Regex.Replace(SvrPath, "^" + Regex.Escape(old_path), new_path.Replace("$", "$$"));

                        helper.SetFolderPathInfo(new_stpath);

                        // True when the service path differs from sync_path. It is passed down to
                        // the subtree to decide whether the shared flag is inherited.
                        bool is_have_Tpaht = false;
                        if (folder.path != folder.sync_path)
                        {
                            helper.SetTPath(folder.path.Replace("/","\\"));
                            is_have_Tpaht = true;
                        }
                        //假如该文件夹存在瘦目录tpath字段，父文件夹的共享属性不会连带影响Ta,2015年5月7日14:04

                        if (!is_have_Tpaht)
                        {
                            // The flag is inherited from the new parent only when no tpath was
                            // written. Both the tag and the row change.
                            helper.SetFolderIsShared(temp_info.isShared);
                            DB_Folder.UpdateField("isshared", temp_info.isShared, temp_self_info.id, Constant.setting.user_id);
                        }

                        // Path and parent_id are written as separate fields, keyed by the id in
                        // the moved folder's own tag.
                        DB_Folder.UpdateField("path", new_stpath, temp_self_info.id, Constant.setting.user_id);
                        DB_Folder.UpdateField("parent_id", temp_info.id, temp_self_info.id, Constant.setting.user_id);
                        DirectoryInfo dirinfo = new DirectoryInfo(newfolderpath);
                        // Children have their tags and rows rewritten with paths built under
                        // new_stpath.
                        if (dirinfo.GetDirectories().Count() > 0)
                        {
                            recursiveMoveFolderInfo(dirinfo, new_stpath, folder.path.Replace("/","\\"), is_have_Tpaht);
                        }

                        //对所有子文件夹的Spath增加删除tpath项的递归
                        removeTPath(Constant.setting.path);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                    // The full object is saved only after the tag and subtree updates succeed. A
                    // failure above is rethrown before this line.
                    DB_Folder.Update(folder, this.user_id);

                    LogHelper.WriteInfo(typeof(LocalFolderOperations), "移动本地文件夹成功。 Folder_id=" + folder.folder_id + " Folder_name=" + folder.folder_name);
                    return true;
                }
                else
                    return false;
            }

            /// <summary>
            /// Walks the subtree of a moved folder. For each child it derives the new stored path
            /// and tpath from its parent's values plus its own directory name, writes them to the
            /// tag and to the database, then recurses.
            /// </summary>
            public void recursiveMoveFolderInfo(DirectoryInfo dir, string Stpath, string Tpath, bool hasTpath)
            {
                DirectoryInfo[] dirs = dir.GetDirectories();
                foreach (DirectoryInfo sonDir in dirs)
                {
                    string filepath = Path.Combine(sonDir.FullName, "dir.hstag");

                    FolderInfos sonDirInfo = new FolderInfos(sonDir.FullName);
                    // Read from the parent's tag, which has already been rewritten because parents
                    // are handled before their children. A change of the shared flag therefore
                    // flows down.
                    string isshared = new FolderInfos(new DirectoryInfo(sonDir.FullName).Parent).isShared;

                    HsTagHelper helper = new HsTagHelper(filepath);



                    // Example: Stpath "Work\X" and a child named "C" give "Work\X\C". The tpath is
                    // built the same way from Tpath.
                    string stpath = Path.Combine(Stpath, sonDir.Name);
                    string tpath = Path.Combine(Tpath, sonDir.Name);

                    helper.SetFolderPathInfo(stpath);
                    // TPath is written on every child whatever hasTpath is. MoveFolder's later
                    // removeTPath pass drops it wherever tpath equals the stored path.
                    helper.SetTPath(tpath);

                    // When the moved folder had its own tpath, the children's shared flags are
                    // left as they were.
                    if (!hasTpath)
                    {
                        helper.SetFolderIsShared(isshared);
                        DB_Folder.UpdateField("isshared", isshared, sonDirInfo.id, Constant.setting.user_id);
                    }

                    DB_Folder.UpdateField("path", stpath, sonDirInfo.id, Constant.setting.user_id);

                    DirectoryInfo[] allsubdirs = sonDir.GetDirectories();
                    if (allsubdirs.Count() > 0)
                        recursiveMoveFolderInfo(sonDir, stpath, tpath, hasTpath);
                }
            }

            /// <summary>
            /// Walks the whole tree under Root. A tpath key is removed only where it holds exactly
            /// the same text as the stored path, so differing tpaths are kept.
            /// </summary>
            public void removeTPath(string Root)
            {
                DirectoryInfo RootInfo = new DirectoryInfo(Root);

                FolderInfos info = new FolderInfos(RootInfo.FullName);

                // A missing tag gives an empty Tpath, so directories without tags are skipped but
                // their children are still visited.
                if (!String.IsNullOrEmpty(info.Tpath))
                {
                    if (info.Tpath == info.stpath)
                    {
                        try
                        {
                            info.DeleteTpath();
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                }

                // Recurses into every subdirectory, depth first.
                DirectoryInfo[] dirs = RootInfo.GetDirectories();

                if (dirs.Count() > 0)
                {
                    foreach (DirectoryInfo SonDir in dirs)
                    {
                        removeTPath(SonDir.FullName);
                    }
                }
            }

            /// <summary>
            /// 修改文件夹共享属性
            /// </summary>
            /// <param name="folder_path"></param>
            /// <returns></returns>
            public bool MotifyFolderIsShared(FolderObject folder)
            {
                // Rewrites only the shared flag in the folder's tag. The database row is not
                // changed here.
                string hspath = Path.Combine(this.path, folder.sync_path, "dir.hstag");

                if (!IsInsideFolder(this.path, Path.Combine(this.path, folder.sync_path)))
                {
                    LogHelper.WriteLog(typeof(LocalFolderOperations), "更新属性失败。 Folder_id=" + folder.folder_id + " Folder_name=" + folder.folder_name);
                    return false;
                }

                HsTagHelper helper = new HsTagHelper(hspath);

                helper.SetFolderIsShared(folder.isshared);

                // Success means only that the tag exists after the write.
                if (File.Exists(hspath))
                {
                    return true;
                }
                else
                {
                    LogHelper.WriteLog(typeof(LocalFolderOperations), "更新属性失败。 Folder_id=" + folder.folder_id + " Folder_name=" + folder.folder_name);
                    return false;
                }
            }
        }

        /// <summary>
        /// 文件操作类
        /// </summary>
        public class LocalFileOperations
        {
            /// <summary>
            /// path is the sync root used to find files and folder paths.
            /// </summary>
            private string path;
            private string user_id;
            /// <summary>
            /// 文件系统实例构造函数
            /// </summary>
            /// <param name="path">路径</param>
            /// <param name="user_id">用户ID</param>
            public LocalFileOperations(string path,string user_id)
            {
                this.path = path;
                this.user_id = user_id;
            }
            /// <summary>
            /// 删除文件
            /// </summary>
            /// <param name="file_id"></param>
            /// <returns></returns>
            public bool DeleteFile(FileObject file,ref string message)
            {
                // Resolved by scanning the whole local tree (see GetFileFullPathById). An unknown
                // id gives "", and FolderOrFileCanOper then returns false with an empty message.
                string file_path = GetFileFullPathById(file.file_id);
                string DisablePath = String.Empty ;
                message = String.Empty;
                // The file must open for reading before it is deleted.
                if (FolderInfos.FolderOrFileCanOper(file_path,out DisablePath))
                {


                    try
                    {
                        if (File.Exists(file_path))
                        {
                            FileUtility.ForceDeleteFile(file_path);
                        }
                        // The row is deleted only once the file is gone. If the file was already
                        // missing, the row is still removed.
                        if (!File.Exists(file_path))
                        {
                            DB_File.Delete(file.file_id, this.user_id);

                            LogHelper.WriteInfo(typeof(LocalFileOperations), "删除本地文件成功。 File_id=" + file.file_id + " File_name=" + file.file_name);
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    catch(Exception ex)
                    {
                        // DisablePath equals file_path here, because FolderOrFileCanOper sets it
                        // to the checked path for files.
                        message = String.Format("文件 {0} 可能被其他程序打开，请关闭后重试", DisablePath);
                        return false;
                    }
                }
                else {
                    if (!String.IsNullOrEmpty(DisablePath)) message = String.Format("文件 {0} 可能被其他程序打开，请关闭后重试", DisablePath);
                    return false;
                }
            }

            /// <summary>
            /// 本地重命名文件
            /// </summary>
            /// <param name="path"></param>
            /// <param name="name"></param>
            /// <returns></returns>
            public bool RenameFile(FileObject file,ref string message)
            {
                // Path lookup works as in DeleteFile; an unknown id ends in the else branch.
                string file_path = GetFileFullPathById(file.file_id);
                string DisablePath = String.Empty;
                message = String.Empty;
                if (FolderInfos.FolderOrFileCanOper(file_path,out DisablePath))
                {
                    try
                    {
                        FileInfo temp_info = new FileInfo(file_path);
                        string old_file_path = temp_info.FullName;
                        // The new name stays in the same directory. File.Move throws if a file
                        // with that name already exists, and the catch rethrows it.
                        string new_file_path = Path.Combine(temp_info.DirectoryName, file.file_name);

                        File.Move(file_path, new_file_path);

                        if (File.Exists(new_file_path))
                        {
                            DB_File.Update(file, this.user_id);
                            LogHelper.WriteInfo(typeof(LocalFileOperations), "重命名本地文件成功。 File_id=" + file.file_id + " File_name=" + file.file_name);
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    catch
                    {
                        throw;
                    }
                }
                else {
                    // Unlike DeleteFile, the message is set even when the path is empty.
                    message = String.Format("文件 {0} 可能被其他程序打开，请关闭后重试", file_path);
                    return false;
                }
            }

            /// <summary>
            /// 本地移动文件
            /// </summary>
            /// <param name="old_path"></param>
            /// <param name="new_path"></param>
            /// <returns></returns>
            public bool MoveFile(FileObject file)
            {
                try
                {
                    // No lock check here. A file that cannot be moved throws, and the catch
                    // rethrows it.
                    string file_path = GetFileFullPathById(file.file_id);

                    FileInfo info = new FileInfo(file_path);


                    // relative=false makes GetFolderPathById return the full directory path.
                    // Example: "C:\Sync\Work" plus "\" plus "a.txt".
                    string new_path = FolderInfos.GetFolderPathById(file.folder_id, this.path, false) + "\\" + info.Name;

                    File.Move(info.FullName, new_path);

                    if (File.Exists(new_path))
                    {
                        DB_File.Update(file, this.user_id);
                        LogHelper.WriteInfo(typeof(LocalFileOperations), "移动本地文件成功。 File_id=" + file.file_id + " File_name=" + file.file_name);
                        return true;
                    }
                    else {
                        return false;
                    }
                }
                catch
                {
                    throw;
                }
            }

            /// <summary>
            /// 获取所有本地文件列表实现无json
            /// </summary>
            /// <returns></returns>
            public FileCollection GetAllFiles()
            {
                // Lists every filtered file below the root with name, hash, ids, size and full
                // path.
                FileCollection lst = new FileCollection();

                List<DirectoryInfo> dirs = new List<DirectoryInfo>();

                FolderInfos fs=new FolderInfos(this.path);

                FileSystemFilter filter = new FileSystemFilter();

                // TreeDirectoryInfos holds only descendants of the root, not the root itself, so
                // files lying directly in the root are not listed.
                dirs=fs.TreeDirectoryInfos;
                foreach (DirectoryInfo dir in dirs)
                {

                    foreach (FileInfo file in dir.GetFiles())
                    {
                        if (filter.FilterCheck(file.Name))
                        {
                            FileObject obj=new FileObject();
                            // Each file_id read may query DB_File, and each hash reads the whole
                            // file. The cost grows with the total size of the tree.
                            FileInfos info = new FileInfos(file,this.path);
                            obj.file_name = info.file_name;
                            obj.hash = info.hash;
                            obj.folder_id = info.folder_id;
                            obj.file_id = info.file_id;
                            obj.file_size = file.Length;
                            // Full file path here. GetAllLocalFiles stores the directory instead.
                            obj.sync_path = file.FullName;
                            lst.Add(obj);
                        
                        }
                    }
                }
                return lst;
            }
            /// <summary>
            /// 获取本地所有文件列表 剔除管理文件hstag之后
            /// </summary>
            /// <returns></returns>
            public FileCollection GetAllLocalFiles()
            {
                FileCollection lst = new FileCollection();

                List<DirectoryInfo> dirs = new List<DirectoryInfo>();

                FolderInfos fs = new FolderInfos(this.path);

                FileSystemFilter filter = new FileSystemFilter();

                dirs = fs.TreeDirectoryInfos;

                foreach (DirectoryInfo dir in dirs)
                {

                    foreach (FileInfo file in dir.GetFiles())
                    {
                        if (filter.FilterCheck(file.Name))
                        {
                            FileObject obj = new FileObject();

                            FileInfos info = new FileInfos(file, this.path);

                            obj.file_name = info.file_name;
                            obj.hash = info.hash;
                            obj.folder_id = info.folder_id;
                            obj.file_id = info.file_id;
                            obj.file_size = file.Length;
                            // The containing directory, not the file. GetFileFullPathById relies
                            // on this when it appends "\" and the name.
                            obj.sync_path = dir.FullName;
                            lst.Add(obj);

                        }
                    }
                }
                return lst;
            }
            //根据文件ID获取本地文件的绝对路径
            public String GetFileFullPathById(string file_id) {
            
                // Builds the full listing, with a hash and id lookup per file, on every call. The
                // first file whose id matches wins. An unknown id returns "".
                FileCollection files = this.GetAllLocalFiles();

                IEnumerable<FileObject> query = files.Where(p => p.file_id == file_id);
                if (query.Count() > 0)
                {
                    FileObject file = query.First();
                    return file.sync_path + "\\" + file.file_name;
 
                }
                else {
                    return "";
                }
            
            }

        }

        /// <summary>
        /// 云端文件操作类
        /// </summary>
        public class CloudFileOperations
        {
            private string path;
            private string user_id;
            private iFile ifile;
            private TaskRunner taskRunner;

            /// <summary>
            /// One iFile client per instance. The shared TaskRunner receives progress messages and
            /// queued transfers.
            /// </summary>
            public CloudFileOperations(string user_id, string access_token, string path,TaskRunner TaskRunnerBoy)
            {
                this.user_id = user_id;
                this.path = path;
                this.ifile = new iFile(access_token);

                this.taskRunner = TaskRunnerBoy;
                taskRunner.AddMessage("初始化云端文件处理器完成.");
            }
            /// <summary>
            /// 队列传输回调函数
            /// </summary>
            /// <param name="fileobj"></param>
            private void TransferCompleted(FileObject fileobj)
            {
                DB_File.Update(fileobj, this.user_id);
            }


            /// <summary>
            /// 根据目录ID获取文件列表
            /// </summary>
            /// <param name="folder_id"></param>
            /// <returns></returns>
            public FileCollection GetFilesByFolderId(string folder_id)
            {
                // Called outside the try, so an exception from the client itself goes straight to
                // the caller without the message extraction below.
                string content = this.ifile.GetFilesById(folder_id);

                FileCollection lst = new FileCollection();

                try
                {
                    Responese<FileObject[]> response = BusinessEntity.Helper.JsonSerializeHelper.DeserializeFromJson<Responese<FileObject[]>>(content);

                    // Any status other than "200" returns null.
                    if (response.statusCode.Equals("200"))
                    {
                        lst.AddRange(response.result.ToList<FileObject>());                        
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (Exception e)
                {
                    //不是拿到正确内容就跑出异常，把云端Msg给抓出来！！

                    string msg = BusinessDataWork.Helper.ResponseJsonSerializerHelper.FromResponseJson<string>(content);

                    // On a deserialization failure, the reply is read again as an error payload,
                    // and its message becomes the text of the thrown exception.
                    throw new Exception(msg);
                }

                return lst;
            }

            /// <summary>
            /// 通过文件夹ID和文件名获取单个对象
            /// </summary>
            /// <param name="folder_id"></param>
            /// <param name="file_name"></param>
            /// <returns></returns>
            public FileObject GetFileObjByFolderIdAndFileName(string folder_id, string file_name,out TimeSpan costTime)
            {
                // costTime covers the whole lookup, mostly the listing request, measured with
                // DateTime.Now.
                DateTime beginTime = DateTime.Now;

                FileCollection lst = GetFilesByFolderId(folder_id);

                // Never null. A missing folder or file gives a new empty FileObject, so callers
                // must check its fields, such as file_id.
                FileObject obj = new FileObject();
                if (lst != null)
                {
                    if (lst.Count > 0)
                    {
                        // Exact, case-sensitive name match. The first match in service order is
                        // taken.
                        var query = from fileobj in lst
                                    where fileobj.file_name.Equals(file_name)
                                    select fileobj;

                        if (query != null)
                        {
                            if (query.Count() > 0)
                            {
                                obj = query.First();
                            }
                        }
                    }
                }

                DateTime currentTime = DateTime.Now;

                costTime = currentTime - beginTime;

                return obj;
            }


            /// <summary>
            /// 获取所有与我相关的文件列表
            /// </summary>
            /// <returns></returns>
            public FileCollection GetAllFiles()
            {
                FileCollection lst = new FileCollection();
                // Folders come from the local tree. entrence=false lets ConstructFolderObj clear
                // the tags of displaced copies while the list is built.
                FolderCollection folders = FolderInfos.GetAllSonFolders(this.path, true, false);

                foreach (FolderObject obj in folders)
                {
                    try
                    {
                        FileCollection files = GetFilesByFolderId(obj.folder_id);
                        lst.AddRange(files);
                    }
                    catch (Exception ex)
                    {
                        // A failing folder is logged and skipped, so the result can be partial
                        // without any error reaching the caller.
                        LogHelper.WriteLog(typeof(CloudFolderOperations), "获取文件夹下的文件列表失败。 Folder_id=" + obj.folder_id + " Folder_name=" + obj.folder_name + " " + ex.Message);
                    }
                }

                return lst;
            }

            /// <summary>
            /// 云端重命名文件
            /// </summary>
            /// <param name="file_id"></param>
            /// <param name="file_name"></param>
            /// <returns></returns>
            public bool RenameFile(FileObject file)
            {
                // Nothing local changes unless the service confirms the rename.
                if (this.ifile.RenameFile(file.file_id, file.file_name))
                {
                    // 添加进度信息显示
                    taskRunner.AddMessage("重命名:"+file.file_name);

                    // The stored sync_path is made relative and "/" separated. Example: root
                    // "C:\Sync" and "C:\Sync\A\f.txt" give "A/f.txt".
                    file.sync_path = file.sync_path.Replace(Constant.setting.path + @"\", "").Replace(@"\", "/");
                    DB_File.Update(file, this.user_id);

                    LogHelper.WriteInfo(typeof(CloudFileOperations), "重命名云端文件成功。 File_id=" + file.file_id + " File_name=" + file.file_name);

                    return true;
                }
                else return false;
            }
            /// <summary>
            /// 云端移动文件
            /// </summary>
            /// <param name="file_id"></param>
            /// <param name="folder_id"></param>
            /// <returns></returns>
            public bool MoveFile(FileObject file)
            {
                // file.folder_id must already be the target folder. The row is saved from the
                // object as given.
                if (this.ifile.MoveFile(file.file_id, file.folder_id))
                {
                    // 添加进度信息显示
                    taskRunner.AddMessage("移动:" + file.file_name);
                    
                    DB_File.Update(file, this.user_id);

                    LogHelper.WriteInfo(typeof(CloudFileOperations), "移动云端文件成功。 File_id=" + file.file_id + " File_name=" + file.file_name);
                   
                    return true;
                }
                else return false;
            }
            /// <summary>
            /// 批量云端移动文件
            /// </summary>
            /// <param name="files"></param>
            public void MoveFile(FileCollection files)
            {
                // One request per file. Results are not checked, and no database rows are updated.
                foreach (FileObject file in files)
                {
                    this.ifile.MoveFile(file.file_id, file.folder_id);
                }
            }
            /// <summary>
            /// 批量移动文件到目录
            /// </summary>
            /// <param name="files"></param>
            /// <param name="target_folder_id"></param>
            public void MoveFile(FileCollection files, string target_folder_id)
            {
                // All ids go in one request to target_folder_id. No database update and no
                // progress message.
                IdsItem item = new IdsItem();
                item.FileIds.AddRange(files.Select(file => file.file_id));
                this.ifile.MoveFile(item, target_folder_id);
            }

            /// <summary>
            /// 文件上传
            /// </summary>
            /// <param name="file"></param>
            /// <param name="isLocal">是否本地线程池管理进度条</param>
            /// <returns></returns>

            public bool UpLoadFile(FileObject file,bool isLocal)
            {
                // The transfer is only queued. true means TaskRunner accepted the task, not that
                // the upload finished.
                BusinessEntity.Task UploadTask = new BusinessEntity.Task(file, TaskType.Upload);
                UploadTask.Path = file.sync_path;
                UploadTask.isLocalResource = isLocal;
               if (this.taskRunner.AddTask(UploadTask))
               {
                   // A blank file_id marks a file the cloud does not know yet, so the message
                   // shows only the name.
                   if (string.IsNullOrWhiteSpace(file.file_id))
                   {
                       taskRunner.AddMessage("新增上传任务:" + file.file_name);
                   }
                   else {
                       taskRunner.AddMessage("新增上传任务:" + file.file_name +"("+file.file_id+")");
                   }

                   return true;
               }
               else return false;
 
            }
            /// <summary>
            /// 文件下载
            /// </summary>
            /// <param name="file_id"></param>
            /// <param name="path"></param>
            /// <returns></returns>
            public bool DownloadFile(FileObject file)
            {
                BusinessEntity.Task DowmLoadTask = new BusinessEntity.Task(file, TaskType.Download);
                
                //如果是文件夹，需要手动的拼接好
                string file_path = Path.Combine(this.path, file.sync_path.Replace('/', '\\'));

                // Builds the local target from the service's sync_path and refuses anything that
                // resolves outside the root.
                if (!IsInsideFolder(this.path, file_path))
                {
                    return false;
                }

                // Path is the full local target. For uploads, Path is the object's sync_path as
                // given.
                DowmLoadTask.Path = file_path;

                if (this.taskRunner.AddTask(DowmLoadTask))
                {
                    taskRunner.AddMessage("新增下载任务:" + file.file_name + "(" + file.file_id + ")");
                    return true;
                }
                else return false;
            }
            /// <summary>
            /// 云端删除文件
            /// </summary>
            /// <param name="file_id"></param>
            /// <returns></returns>
            public bool DeleteFile(FileObject file)
            {
                // The database row is removed only after the service confirms the deletion.
                if (this.ifile.DeleteFile(file.file_id))
                {
                    // 添加进度信息显示
                    taskRunner.AddMessage("删除"+file.file_name);

                    DB_File.Delete(file.file_id, this.user_id);
                    LogHelper.WriteInfo(typeof(CloudFileOperations), "删除云端文件成功。 File_id=" + file.file_id + " File_name=" + file.file_name);
                  
                    return true;
                }
                else return false;
            }
            /// <summary>
            /// Same as the FolderObject overload, without a progress message.
            /// </summary>
            public bool DeleteFile(string file_id)
            {
                if (this.ifile.DeleteFile(file_id))
                {
                    DB_File.Delete(file_id, this.user_id);
                    LogHelper.WriteInfo(typeof(CloudFileOperations), "删除云端文件成功。 File_id=" + file_id);
                    return true;
                }
                else return false;
            }

            /// <summary>
            /// 上传文件或下载文件后，发送邮件
            /// </summary>
            /// <param name="fileCollection"></param>
            /// <param name="type"></param>
            /// <returns></returns>
            public bool SendEmailAfterUploadOrDownload(List<FileObject> fileCollection, string type)
            {
                // Builds the request body by hand. Example with two files:
                // {"files":[{"file_id":"a","folder_id":"f"},{"file_id":"b","folder_id":"g"}]}. An
                // empty list gives {"files":[]}.
                StringBuilder json = new StringBuilder();
                string param = string.Empty;
                bool isSend = false;
                json.Append("{\"files\":[");

                if (fileCollection.Count() > 0)
                {
                    foreach (FileObject fileObject in fileCollection)
                    {
                        json.Append("{\"file_id\":\"" + fileObject.file_id + "\",");
                        json.Append("\"folder_id\":\"" + fileObject.folder_id + "\"},");
                    }
                }


                // Removes the comma left after the last object; with no files there is none to
                // remove.
                param = json.ToString().TrimEnd(',');

                param += "]}";

                try
                {
                    if (string.IsNullOrEmpty(type))
                        isSend = ifile.SendEmail(param, type);
                    else
                        isSend = ifile.SendEmail(param, type);

                    // The service result is passed through, and exceptions are rethrown.
                    return isSend;
                }
                catch (Exception ex)
                {
                    throw ex;
                }

            }
        }

        /// <summary>
        /// 文件夹操作类
        /// </summary>
        public sealed class FolderInfos
        {
            /// <summary>
            /// Shared buffer behind TreeDirectoryInfos. It is cleared and refilled on each read,
            /// and the same list instance is returned each time.
            /// </summary>
            private List<DirectoryInfo> _dirs = new List<DirectoryInfo>();

            private DirectoryInfo dir;
            private string path;

            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="path">路径</param>
            public FolderInfos(string path)
            {
                this.path = path;
                dir = new DirectoryInfo(path);
            }

            public FolderInfos(DirectoryInfo dir)
            {
                this.path = dir.FullName;
                this.dir = dir;
            }

            /// <summary>
            /// 获取服务器路径
            /// </summary>
            public string stpath
            {
                // Like the other properties, this reads dir.hstag on every access. Values change
                // as soon as the tag is rewritten, and a missing tag gives "".
                get { return getFolderPathInfo(); }
            }

            /// <summary>
            /// 获取所有路径
            /// </summary>
            public string Tpath
            {
                get { return getFolderTPathInfo(); }
            }

            /// <summary>
            /// 获取共享属性
            /// </summary>
            public string isShared
            {
                get { return CheckFolderSharedInfo(); }
            }
            /// <summary>
            /// 获取id
            /// </summary>
            public string id
            {
                get { return GetFolderId(); }
            }
            /// <summary>
            /// The id stored in the parent directory's tag, not in this one.
            /// </summary>
            public string parent_id
            {
                get { return GetParentId(); }
            }
            /// <summary>
            /// 获取一个目录树结构体
            /// </summary>
            public List<DirectoryInfo> TreeDirectoryInfos
            {
                get
                {
                    // A second read clears the list that an earlier caller received, because both
                    // get the same instance.
                    _dirs.Clear();
                    GetAllDirList(this.dir.FullName);
                    return _dirs;
                }

            }

            //根据文件夹ID获取文件夹的服务器相对路径
            public static string GetFolderPathById(string id, string path, bool relative)
            {
                // Linear search over a fresh scan of the tree. Returns the folder's sync_path, or
                // "" when no tag holds the id.
                string result = string.Empty;

               

                // entrence=true stops ConstructFolderObj from clearing tags during a plain lookup.
                FolderCollection fs = GetAllSonFolders(path, relative, true);

                var query = from file in fs where file.folder_id == id select file;
                
                if (query.Count() > 0)
                {
                    result= query.First().sync_path;
                    
                }

                return result;
            }
            //根据路径生成文件夹对象数组
            public static FolderCollection GetAllSonFolders(string path, bool relative, bool entrence = false)
            {
                FolderCollection lst = new FolderCollection();

                // A missing root gives an empty list, not an exception.
                if (!Directory.Exists(path))
                {
                    return lst;
                }


                FolderInfos folders = new FolderInfos(path);
                foreach (DirectoryInfo dirinfo in folders.TreeDirectoryInfos)
                {

                    // One FolderObject per descendant directory. The root itself is not included.
                    FolderObject folder = ConstructFolderObj(path, dirinfo, relative, entrence);
                    lst.Add(folder);
                }

                return lst;
            }
            /// <summary>
            /// 锁定文件或文件夹判定
            /// </summary>
            /// <param name="path"></param>
            /// <returns></returns>
            public static bool FolderOrFileCanOper(string path,out string DisablePath)
            {
                // Tests whether a file, or every file under a directory, can be opened for
                // reading. On false, DisablePath names the file that failed. A path that does not
                // exist returns false with DisablePath "".
                string disableString = string.Empty;
               // 确定此路径是文件还是文件夹
                // 获取属性  
                // 判断是文件还是文件夹  
                if (File.Exists(path) || Directory.Exists(path))
                {
                    FileStream fs;
                    if (File.Exists(path))
                    {
                        try
                        {
                            fs = new FileInfo(path).OpenRead();
                            fs.Dispose();
                            // For files, DisablePath is the path on both outcomes.
                            DisablePath = path;
                            return true;
                        }
                        catch
                        {
                            DisablePath = path;
                            return false;
                        }
                    }

                    else
                    {
                        try
                        {
                            FolderInfos fs_info = new FolderInfos(path);
                            List<DirectoryInfo> dirs = fs_info.TreeDirectoryInfos;
                            // The directory itself is added, because the tree holds only its
                            // descendants. That also adds it to the shared list of fs_info.
                            dirs.Add(new DirectoryInfo(path));
                            if (dirs.Count() > 0)
                            {
                                foreach (DirectoryInfo dir in dirs)
                                {
                                    FileInfo[] file_temp = dir.GetFiles();

                                    if (file_temp.Count() > 0)
                                    {
                                        foreach (FileInfo temp in file_temp)
                                        {
                                            // Recorded before opening, so after a failure it names
                                            // the file that could not be opened.
                                            disableString = temp.FullName;
                                            fs = temp.OpenRead();
                                            fs.Dispose();
                                        }
                                    }
                                }
                            }
                            // On success this holds the last file checked, or "" for an empty
                            // tree. Callers use it only on false.
                            DisablePath = disableString;
                            return true;
                        }
                        catch (Exception)
                        {
                            DisablePath = disableString;
                            return false;
                        }
                    }
                }
                else
                {
                    DisablePath = disableString;
                    return false;

                }
            }
            /// <summary>
            /// 恢复非法删除的共享文件夹
            /// </summary>
            /// <param name="info"></param>
            public static void recoveryillegal(FolderInfos info)
            {
                // For each descendant directory whose tag places it at a root path that no longer
                // exists, copies it back into the root under its own name. This happens only when
                // the row's permission is not "1111111" and its parent_id is "0".
                try
                {
                    foreach (DirectoryInfo dir in info.TreeDirectoryInfos)
                    {
                        FolderInfos parentinfo = new FolderInfos(dir);

                        // Where the tag says the folder should be. When that spot is missing, the
                        // directory is treated as displaced.
                        string fullpath = Path.Combine(Constant.setting.path, parentinfo.stpath);
                        //数据库文件夹
                        DataSet ds_folder = DB_Folder.GetFolderById(Constant.setting.user_id, "folder_id",
                            parentinfo.id);

                        DataRow row_folder = null;

                        // Rows[0] throws when the table is empty. The catch rethrows that, which
                        // ends the whole pass.
                        if (ds_folder != null && ds_folder.Tables.Count > 0)
                        {
                            row_folder = ds_folder.Tables[0].Rows[0];
                        }

                        if (row_folder != null)
                        {
                            //1.权限为空用户的情况下
                            //2.不存在相应文件夹的情况下
                            //3.原来是一个同步文件夹

                            string permis = row_folder["permission"].ToString();

                            // The copy goes to root plus the directory's current name, not to the
                            // stored path.
                            if (permis != "1111111")
                                if (!Directory.Exists(fullpath))
                                    if (row_folder["parent_id"].ToString() == "0")
                                    {
                                        //解决魔方专属账户共享资源文件夹被删除或者重命名之后，云端判断目录树假如仍有该记录，
                                        //继续无意义传输的情况。

                                        //复制回原文件夹
                                        CopyFolder(dir.FullName, Path.Combine(Constant.setting.path, dir.Name));
                                    }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

            /// <summary>
            /// 构造文件夹实体
            /// </summary>
            /// <param name="path"></param>
            /// <param name="dirinfo"></param>
            /// <param name="relative"></param>
            /// <param name="entrence"></param>
            /// <returns></returns>
            public static FolderObject ConstructFolderObj(string path, DirectoryInfo dirinfo, bool relative, bool entrence)
            {
                // Builds a FolderObject for one directory from its own tag and its parent's tag.
                // In relative mode it also clears the tags of a directory that is a copy of a
                // folder still present at its recorded place.
                FolderObject obj = new FolderObject();
                FolderInfos info = new FolderInfos(dirinfo);

                //解压的Root文件夹或者一个新建的文件夹的情况下，不会有

                string fullpath = Path.GetFullPath(Path.Combine(Constant.setting.path, info.stpath));

                // Read before any clearing. The second read further down picks up the cleared tag,
                // so a displaced copy comes out with an empty folder_id.
                obj.folder_id = info.id;

                if (relative)
                {
                    if (dirinfo.FullName != fullpath && Directory.Exists(fullpath) && !entrence)
                        ClearHstag(dirinfo);
                    // Removes the root text to give a relative path with a leading separator.
                    // Example: root "C:\Sync" and "C:\Sync\A\B" give "\A\B".
                    obj.sync_path = dirinfo.FullName.Replace(path, "");
                }
                else
                {
                    obj.sync_path = dirinfo.FullName;
                }

                // Re-read after a possible ClearHstag. Example: "C:\Sync\A - Copy" whose tag says
                // "A", while "C:\Sync\A" exists, gets "" here.
                obj.folder_id = info.id;
                obj.isshared = info.isShared;
                obj.folder_name = dirinfo.Name;
                // Taken from the parent's tag. Directly under the root this is "0".
                obj.parent_id = new FolderInfos(dirinfo.Parent).id;

                return obj;
            }

            /// <summary>
            /// 复制一个文件夹
            /// </summary>
            /// <param name="direcSource"></param>
            /// <param name="direcTarget"></param>
            public static void CopyFolder(string direcSource, string direcTarget)
            {
                // Recursive copy that overwrites existing files and creates missing directories.
                if (!System.IO.Directory.Exists(direcTarget)) System.IO.Directory.CreateDirectory(direcTarget);
                DirectoryInfo source = new DirectoryInfo(direcSource);
                FileInfo[] files = source.GetFiles();
                foreach (FileInfo file in files)
                {
                    // Skips a file whose target is the file itself, which happens when source and
                    // target are the same directory.
                    if (file.FullName != Path.Combine(direcTarget, file.Name)) file.CopyTo(Path.Combine(direcTarget, file.Name), true);
                }
                DirectoryInfo[] dirs = source.GetDirectories();
                foreach (DirectoryInfo dir in dirs) CopyFolder(Path.Combine(direcSource, dir.Name), Path.Combine(direcTarget, dir.Name));
            }

            /// <summary>
            /// 继承文件夹共享属性
            /// </summary>
            /// <param name="dir"></param>
            public static void inheritFolderShared(FolderInfos info)
            {
                // Pushes a parent's shared flag down into subtrees whose own stored path no longer
                // matches where they sit, as long as the parent's stored path does match, or the
                // parent is the root.
                foreach (DirectoryInfo dir in info.TreeDirectoryInfos)
                {
                    FolderInfos target = new FolderInfos(dir);
                    FolderInfos parent = new FolderInfos(dir.Parent);
                    // Example: a parent at "Docs" with stored path "Docs" contains "Docs\New" with
                    // stored path "Old\New". The child is out of place and its parent is in place,
                    // so it inherits.
                    if (dir.FullName.Replace(Constant.setting.path + @"\", "") != target.stpath
                        && (dir.Parent.FullName.Replace(Constant.setting.path + @"\", "") == parent.stpath
                        || Constant.setting.path == dir.Parent.FullName))
                    {
                        // Skipped when both the stored path and the actual relative path are
                        // single segments, such as "A" and "B". This is a top-level folder that
                        // was only renamed.
                        if (target.stpath.IndexOf(@"\") == -1 && dir.FullName.Replace(Constant.setting.path + @"\", "").IndexOf(@"\") == -1) continue;

                        recursiveChange(dir, "isshared", parent.isShared);
                    }
                }
            }

            /// <summary>
            /// 恢复文件夹名称（适用于传统共享文件夹）
            /// </summary>
            /// <param name="dir"></param>
            public static void recoverSharedFolderName(string path)
            {

                // Checks only the direct children of path, without recursing.
                DirectoryInfo[] dirs = new DirectoryInfo(path).GetDirectories();

                if (dirs.Count() > 0)
                {
                    foreach (DirectoryInfo sonDir in dirs)
                    {
                        FolderInfos sonDirInfo = new FolderInfos(sonDir);

                        string stpath = sonDirInfo.stpath;
                        string isshared = sonDirInfo.isShared;

                        // When no row exists, Rows[0] throws here.
                        DataSet ds = DB_Folder.GetFolderById(Constant.setting.user_id, "folder_id", sonDirInfo.GetFolderId());
                        string permission = String.Empty;

                        if (ds != null)
                            if (ds.Tables.Count > 0)
                                permission = ds.Tables[0].Rows[0]["Permission"].ToString();
                        //更改文件夹的名字
                        if (sonDir.FullName.Replace(Constant.setting.path + @"\", "") != stpath && isshared == "1" && permission != "1111111")
                        {
                            // Moves back only when the stored path lies in the same parent
                            // directory, so this restores a name and never moves a folder to
                            // another parent. Directory.Move throws if the target name is taken.
                            if (sonDir.Parent.FullName == new DirectoryInfo(Path.Combine(Constant.setting.path, stpath)).Parent.FullName)
                                Directory.Move(sonDir.FullName, Path.Combine(Constant.setting.path, stpath));
                        }
                    }
                }
            }

            /// <summary>
            /// 递归设置所有子文件夹的参数，如Permission之类的
            /// </summary>
            public static void recursiveChange(DirectoryInfo dir, string paraName, string paraValue)
            {
                // Sets one field to the same value in the tag and the database row of dir and
                // every directory below it.
                FolderInfos info = new FolderInfos(dir);

                HsTagHelper helper = new HsTagHelper(Path.Combine(dir.FullName, "dir.hstag"));

                // Only these four names touch the tag. Any other name, such as "permission",
                // changes only the database field.
                switch (paraName)
                {
                    //文件夹的测试属性，映射数据库里面的Is_share字段
                    case "isshared":
                        helper.SetFolderIsShared(paraValue);
                        break;
                    //文件夹id，无须同步
                    case "id":
                        helper.SetFolderId(paraValue);
                        break;
                    //文件夹相对路径
                    case "path":
                        helper.SetFolderPathInfo(paraValue);
                        break;
                    //瘦目录路径，无须同步
                    case "TPath":
                        helper.SetTPath(paraValue);
                        break;
                }

                //使用轻量级的DB-Update
                DB_Folder.UpdateField(paraName, paraValue, info.GetFolderId(), Constant.setting.user_id);

                // Recurses into all subdirectories, including ones without tags, whose database
                // update then uses an empty id.
                DirectoryInfo[] allsubdirs = dir.GetDirectories();

                if (allsubdirs.Count() > 0)
                {
                    foreach (DirectoryInfo subdir in allsubdirs)
                    {
                        recursiveChange(subdir, paraName, paraValue);
                    }
                }
            }


            /// <summary>
            /// 改变传统共享文件夹的名称
            /// </summary>
            /// <param name="path"></param>
            public static void checkShowPath(DirectoryInfo dir)
            {
                // At the root it only recurses into the children. Below the root it checks that
                // one directory and stops, so only top-level folders are examined here.
                if (dir.FullName == Constant.setting.path)
                {
                    DirectoryInfo[] dirs = dir.GetDirectories();

                    if (dirs.Count() > 0)
                    {
                        foreach (DirectoryInfo subdir in dirs)
                            checkShowPath(subdir);
                    }
                }
                else
                {
                    string filepath = Path.Combine(dir.FullName, "dir.hstag");

                    if (File.Exists(filepath))
                    {
                        HsTagHelper helper = new HsTagHelper(filepath);

                        string spath = helper.ReadFolderPathInfo();

                        string tpath = helper.ReadFolderTPathInfo();

                        string id = helper.ReadFolderId();

                        string parentId = string.Empty;

                        // parent_id is looked up only when the tag has an id and the row exists;
                        // otherwise it stays "".
                        if (!string.IsNullOrEmpty(id))
                        {
                            DataSet ds = DB_Folder.GetFolderById(Constant.setting.user_id, "folder_id", id);

                            if (ds != null && ds.Tables.Count > 0)
                                if (ds.Tables[0].Rows.Count > 0)
                                {
                                    parentId = ds.Tables[0].Rows[0]["parent_id"].ToString();
                                }

                        }


                        //如果标记文件中的stpath与实际目录名称不符
                        if (!String.IsNullOrEmpty(spath))
                        {
                            // A stored path that differs from the real location means the
                            // directory was renamed or moved locally.
                            if (Path.Combine(Constant.setting.path, spath) != dir.FullName)
                            {
                                // Last segment of the stored path. Without a backslash,
                                // LastIndexOf gives -1 and the whole string is used. Example:
                                // "Docs\Old" gives "Old".
                                string olderName = spath.Substring(spath.LastIndexOf("\\") + 1);

                                string newName = dir.Name;

                                // The key is removed only when the folder has a tpath and a known
                                // non-root parent.
                                if (!String.IsNullOrEmpty(tpath) && !String.IsNullOrEmpty(parentId))
                                    if (parentId != "0")
                                        helper.DeleteKey();
                                //修改目录名称路径相关信息

                                ChangePath(dir);

                                // Runs after ChangePath and rewrites every tpath in the subtree
                                // with the old name replaced by the new one.
                                ChangeTpath(olderName, newName, dir);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Rewrites the stored path from the actual full path in the tag and the row of every
            /// tagged directory below dir, dir included.
            /// </summary>
            public static void ChangePath(DirectoryInfo dir)
            {
                FolderInfos info = new FolderInfos(dir);

                string filepath = Path.Combine(dir.FullName, "dir.hstag");

                // Example: root "C:\Sync" and "C:\Sync\A\New" give "A\New".
                string spath = dir.FullName.Replace(Constant.setting.path + @"\", "");

                // Directories without a tag are not written, but their children are still visited.
                if (File.Exists(filepath))
                {
                    HsTagHelper helper = new HsTagHelper(filepath);

                    helper.SetFolderPathInfo(spath);

                    DB_Folder.UpdateField("path", spath, info.GetFolderId(), Constant.setting.user_id);
                }

                DirectoryInfo[] dirs = dir.GetDirectories();

                if (dirs.Count() > 0)
                {
                    foreach (DirectoryInfo subDir in dirs)
                    {
                        ChangePath(subDir);
                    }
                }
            }

            /// <summary>
            /// 修改所有的Tpath节点字段
            /// </summary>
            /// <param name="older_name"></param>
            /// <param name="new_name"></param>
            /// <param name="newdir"></param>
            public static void ChangeTpath(string older_name, string new_name, DirectoryInfo newdir)
            {
                // Replaces the old name with the new one in the tpath of dir and every tagged
                // directory below it.
                string filepath = Path.Combine(newdir.FullName, "dir.hstag");

                if (File.Exists(filepath))
                {
                    HsTagHelper helper = new HsTagHelper(filepath);

                    string tpath = helper.ReadFolderTPathInfo();

                    // string.Replace changes every occurrence. Example: old "Old", new "New",
                    // tpath "Share\Old\x" becomes "Share\New\x".
                    if (!String.IsNullOrEmpty(tpath))
                        helper.SetTPath(tpath.Replace(older_name, new_name));
                }

                DirectoryInfo[] dirs = newdir.GetDirectories();
                if (dirs.Count() > 0)
                {
                    foreach (DirectoryInfo subDir in dirs)
                    {
                        ChangeTpath(older_name, new_name, subDir);
                    }
                }
            }

            /// <summary>
            /// 递归清除瘦目录节点
            /// </summary>
            /// <param name="dirinfo"></param>
            public static void ClearHstag(DirectoryInfo dirinfo)
            {
                // Deletes the tag of a displaced copy. It descends only into subdirectories that
                // are themselves copies of folders still present at their stored place. A
                // directory without a tag stops the descent.
                string filepath = Path.Combine(dirinfo.FullName, "dir.hstag");

                if (File.Exists(filepath))
                {
                    //删除瘦目录文件
                    File.Delete(filepath);

                    DirectoryInfo[] dirs = dirinfo.GetDirectories();

                    foreach (DirectoryInfo subdir in dirs)
                    {
                        FolderInfos subInfo = new FolderInfos(subdir);
                        // The child's stored path is read before its tag is deleted.
                        if (subdir.FullName != Path.Combine(Constant.setting.path, subInfo.stpath) &&
                            Directory.Exists(Path.Combine(Constant.setting.path, subInfo.stpath)))
                            ClearHstag(subdir);

                    }
                }
            }

            private void GetAllDirList(string strBaseDir)
            {
                try
                {
                    // Depth-first, pre-order collection into _dirs, so each parent comes before
                    // its subdirectories.
                    DirectoryInfo d = new DirectoryInfo(strBaseDir);
                    DirectoryInfo[] DirInfo = d.GetDirectories();
                    foreach (DirectoryInfo subDir in DirInfo)
                    {
                        //剔除回收站目录,剔除回收站隐藏目录System Volume Information
                        if (subDir.Name == "$RECYCLE.BIN" || subDir.Name == "System Volume Information")
                        {
                            // "$RECYCLE.BIN" and "System Volume Information" are skipped only when
                            // they carry the System attribute; ordinary folders with those names
                            // are kept.
                            if ((subDir.Attributes & FileAttributes.System) == FileAttributes.System)
                            {
                                continue;
                            }
                        }
                        this._dirs.Add(subDir);
                        GetAllDirList(subDir.FullName);
                    }
                }
                catch (Exception ex)
                {
                    throw;
                }

            }
            //获取隐藏信息中共享文件夹属性
            private string CheckFolderSharedInfo()
            {
                // Missing tag gives "". An IOException returns the exception message as the value,
                // so callers comparing against "1" or "0" see neither.
                string filepath = Path.Combine(dir.FullName, "dir.hstag");

                if (!File.Exists(filepath))
                {
                    return "";
                }

                try
                {
                    HsTagHelper helper = new HsTagHelper(filepath);

                    return helper.ReadFolderIsShared();
                }
                catch (IOException ex)
                {
                    return ex.Message;
                }
            }

            /// <summary>
            /// 获取文件夹的路径信息
            /// </summary>
            /// <returns></returns>
            private string getFolderPathInfo()
            {
                // Same rules as CheckFolderSharedInfo: "" without a tag, the IOException message
                // on a read failure.
                string filepath = Path.Combine(dir.FullName, "dir.hstag");

                if (!File.Exists(filepath))
                {
                    return "";
                }

                try
                {
                    HsTagHelper helper = new HsTagHelper(filepath);
                    return helper.ReadFolderPathInfo();
                }
                catch (IOException ex)
                {
                    return ex.Message;
                }

            }

            /// <summary>
            /// 获取所有路径信息
            /// </summary>
            /// <returns>路径</returns>
            private string getFolderTPathInfo()
            {
                // Same rules for the tpath.
                string filepath = Path.Combine(dir.FullName, "dir.hstag");

                if (!File.Exists(filepath))
                {
                    return "";
                }
                try
                {
                    HsTagHelper helper = new HsTagHelper(filepath);

                    return helper.ReadFolderTPathInfo();
                }
                catch (IOException ex)
                {
                    return ex.Message;
                }

            }
            //获取文件夹隐藏信息中的id
            private string GetFolderId()
            {
                // Any failure returns "", unlike the other readers, which return the IOException
                // message.
                string filepath = Path.Combine(dir.FullName, "dir.hstag");

                if (!File.Exists(filepath))
                {
                    return "";
                }
                try
                {
                    HsTagHelper helper = new HsTagHelper(filepath);
                    return helper.ReadFolderId();
                }
                catch
                {
                    return "";
                }
            }
            /// <summary>
            /// 删除目录树所有的所有路径信息
            /// </summary>
            public void DeleteTpath()
            {
                // Removes the key through HsTagHelper.DeleteKey on this directory's tag only. A
                // missing tag is a no-op.
                string filepath = Path.Combine(dir.FullName, "dir.hstag");

                if (File.Exists(filepath))
                {
                    try
                    {
                        HsTagHelper helper = new HsTagHelper(filepath);

                        helper.DeleteKey();
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
            //获取父id
            private string GetParentId()
            {
                // Reads the parent directory's tag. No tag, or a failure while reading, gives "".
                DirectoryInfo parentdir = this.dir.Parent;

                string parentfilepath = Path.Combine(parentdir.FullName, "dir.hstag");

                if (File.Exists(parentfilepath))
                {
                    try
                    {
                        HsTagHelper helper = new HsTagHelper(parentfilepath);
                        return helper.ReadFolderId();

                    }
                    catch (Exception e)
                    {
                        return "";
                    }
                }
                else
                {
                    return "";
                }

            }
        }

        /// <summary>
        /// 文件操作类
        /// </summary>
        public sealed class FileInfos
        {
            private FileInfo info;
            private string path = string.Empty;
            /// <summary>
            /// Stored by the two-argument constructors but not read by any member here.
            /// </summary>
            private string sync_path = string.Empty;
            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="path">路径</param>
            public FileInfos(string path)
            {
                this.path = path;

                info = new FileInfo(path);
            }

            public FileInfos(FileInfo file)
            {
                this.path = file.FullName;

                info = file;
            }

            public FileInfos(string path, string sync_path)
            {
                this.path = path;

                info = new FileInfo(path);

                this.sync_path = sync_path;
            }

            public FileInfos(FileInfo file, string sync_path)
            {
                this.path = file.FullName;
                this.sync_path = sync_path;
                info = file;
            }
            /// <summary>
            /// 获取文件夹ID
            /// </summary>
            public string folder_id
            {
                // Read from the tag of the directory that holds the file.
                get { return this.GetFolderId(); }
            }

            /// <summary>
            /// 获取文件hash
            /// </summary>
            public string hash
            {
                get
                {
                    // Lowercase hex MD5 of the whole content. Any failure, such as a missing file,
                    // gives "".
                    try
                    {
                        byte[] result;

                        // FileShare.ReadWrite lets the file be hashed while another process has it
                        // open for writing.
                        using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read,
                                        FileShare.ReadWrite))
                        {
                            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                            result = md5.ComputeHash(fs);
                            fs.Close();
                        }

                        StringBuilder sb = new StringBuilder();

                        for (int i = 0; i < result.Length; i++)
                        {
                            // Two hex digits per byte, so 16 bytes give a 32-character string.
                            sb.Append(result[i].ToString("x2"));
                        }

                        return sb.ToString();
                    }
                    catch
                    {
                        return "";
                    }
                }
            }
            /// <summary>
            /// 获取文件ID
            /// </summary>
            public string file_id
            {
                get { return this.GetFileId(); }
            }
            /// <summary>
            /// 获取文件名称
            /// </summary>
            public string file_name
            {
                // Only the name, with extension; no directory part.
                get { return info.Name; }
            }
            /// <summary>
            /// 获取文件版本列表
            /// </summary>
            /// <param name="file_id"></param>
            /// <returns></returns>
            public static List<FileVersionObject> GetFileVersionList(string access_token, string file_id, out int statusCode)
            {
                // Returns the versions on status 200 and null on any other status. statusCode
                // reports the value either way, or 0 if the call failed before parsing.
                List<FileVersionObject> lst = new List<FileVersionObject>();

                statusCode = 0;

                try
                {
                    iFile file = new iFile(access_token);
                    string content = file.GetFileVersions(file_id);

                    Responese<FileVersionObject[]> response = JsonSerializeHelper.DeserializeFromJson<Responese<FileVersionObject[]>>(content);

                    // int.Parse throws on a non-numeric status, and the catch rethrows it.
                    statusCode = int.Parse(response.statusCode);

                    if (statusCode == 200)
                    {
                        foreach (FileVersionObject fileVersionObject in response.result)
                        {
                            lst.Add(fileVersionObject);
                        }
                        return lst;
                    }
                    else
                        return null;
                }
                catch (Exception ex)
                {

                    throw ex;
                }


            }
            //获取文件父id
            private string GetFolderId()
            {
                // Empty when the directory has no tag. On an IOException, the message becomes the
                // id used by the lookups below.
                string filepath = Path.Combine(info.DirectoryName, "dir.hstag");

                if (!File.Exists(filepath))
                {
                    return "";
                }
                try
                {
                    HsTagHelper helper = new HsTagHelper(filepath);

                    return helper.ReadFolderId();
                }
                catch (IOException ex)
                {
                    return ex.Message;
                }
            }

            /// <summary>
            /// 获取文件ID
            /// </summary>
            /// <returns></returns>
            private string GetFileId()
            {
                // Looks for a row by folder id and file name first. Without one, it tries rows
                // with the same content hash in that folder.
                string file_id = string.Empty;

                try
                {
                    file_id = DB_File.GetFileIdByName(this.folder_id, info.Name);

                    if (string.IsNullOrWhiteSpace(file_id))
                    {
                        // The hash fallback links a renamed file to its old row.
                        FileCollection files = DB_File.GetFileIdByHash(this.folder_id, this.hash);

                        if (files != null && files.Count > 0)
                        {
                            foreach (FileObject obj in files)
                            {
                                // A hash match is taken only if the old name no longer exists in
                                // the directory. Example: rows "a.txt" and "b.txt" share the hash,
                                // and "a.txt" is gone, so a.txt's id is used. When several
                                // qualify, the last one wins.
                                FileInfo info = new FileInfo(Path.Combine(this.info.DirectoryName, obj.file_name));
                                if (!info.Exists)
                                {
                                    file_id = obj.file_id;
                                }
                            }
                        }
                        else
                        {
                            file_id = "";
                        }

                    }
                }
                catch (Exception ex)
                {
                    file_id = "";
                    // Any failure, including from the DB_File queries, is rethrown with the
                    // original as InnerException.
                    throw new Exception("获取文件ID出错：", ex);
                }
                return file_id;
            }
        }

        /// <summary>
        /// 文件系统设置对象
        /// </summary>
        public class SettingsOpr
        {
            /// <summary>
            /// Wraps the tag in the sync root. Its values are what the rest of this file treats as
            /// the root.
            /// </summary>
            private HsTagHelper helper;
            private String rootPath, TagPath;

            public SettingsOpr(string path)
            {
                rootPath = path;

                string hstag = Path.Combine(rootPath, "dir.hstag");
                TagPath = hstag;

                helper = new HsTagHelper(hstag);
            }





            /// <summary>
            /// 设置初始文件设置
            /// </summary>
            public void initialSetting()
            {
                // The root gets id "0". GetParentId of any top-level directory therefore returns
                // "0", which the folder code above treats as "directly under the root".
                helper.SetFolderIsShared("0");
                helper.SetFolderId("0");
                helper.SetFolderPathInfo("");

                // File.SetAttributes throws if the file is missing, so this must run after the
                // writes above.
                File.SetAttributes(TagPath, FileAttributes.Hidden);
            }
        }
    }
}
