/*
 * Runs the folder and file operations used outside a sync against the test cloud and a fresh local
 * root. Each test clears the cloud, makes a new root, and builds a SyncController with callbacks
 * that do nothing. NewFolder mirrors New Folder: it creates the folder on the cloud, converts the
 * returned paths to backslashes, and creates it locally. Upload queues work on the controller's
 * private TaskRunner, reached through reflection, and polls until nothing is left. Checks then
 * compare the cloud, the local database, the on-disk folder tags, and the service's mail log.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using BusinessEntity;
using BusinessTask;
using Newtonsoft.Json.Linq;
using BusinessLogic.Sync;
using Xunit;
using static BusinessLogic.DBSystem;
using static BusinessLogic.MixedFileSystem;

/// <summary>The folder and file operations as FrmMain calls them outside a sync.</summary>
public class MixedFileSystemTests : IDisposable
{
    readonly string root, user;
    readonly SyncController sc;

    public MixedFileSystemTests()
    {
        Env.ClearCloud();
        root = Env.NewRoot();
        user = Constant.setting.user_id;
        // The three callbacks are stubs: two return null and one does nothing.
        sc = new SyncController(user, root, Env.Token, new BackgroundWorker(), (o, e, m) => null, n => null, m => { });
    }

    /// <summary>The toolbar's Upload: a task on the sync's TaskRunner, waited for.</summary>
    void Upload(string path, string folder_id)
    {
        sc.UpLoadFile(new FileInfo(path), folder_id);
        // UpLoadFile only queues the task, so the private TaskRunnerBoy is read through reflection
        // to wait until no task remains.
        TaskRunner runner = (TaskRunner)typeof(SyncController).GetField("TaskRunnerBoy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sc);
        Env.Until(() => runner.ResidueTaskCount == 0);
    }

    public void Dispose()
    {
        // Closes the controller's task window after each test.
        sc.CloseTaskRunnerForm();
    }

    /// <summary>New Folder online: made on the cloud, then on disk from what the cloud returned.</summary>
    FolderObject NewFolder(string parent_id, string name)
    {
        FolderObject f = new CloudFolderOperations(user, Env.Token, root, (o, e, m) => null).CreateFolder(parent_id, name);
        f.isshared = "0";
        // The cloud returns paths with '/', and the local store keeps them with '\\'.
        f.sync_path = f.sync_path.Replace("/", "\\");
        f.path = f.path.Replace("/", "\\");
        Assert.True(new LocalFolderOperations(user, root).CreateFolder(f));
        return f;
    }

    [Fact]
    public void FolderOperations_NewFolderSharedFlagAndDelete()
    {
        FolderObject top = NewFolder("0", "Top");
        FolderObject sub = NewFolder(top.folder_id, "Sub");

        FolderInfos info = new FolderInfos(Path.Combine(root, "Top", "Sub"));
        // FolderInfos reads the id, parent id and shared flag from the folder on disk.
        Assert.Equal(new[] { sub.folder_id, top.folder_id, "0" }, new[] { info.id, info.parent_id, info.isShared });
        Assert.Equal(new[] { "Top", "Sub" }, sc.cloudfolderOp.GetAllFolders().Select(f => f.folder_name));   // Top is synced
        Assert.Equal("Top\\Sub", DB_Folder.Select(user, sub.folder_id).sync_path);
        // The cloud rejects "top" as an existing folder when "Top" exists, so the name check
        // ignores case.
        Assert.Contains("Folder already exists", Assert.ThrowsAny<Exception>(() => sc.cloudfolderOp.CreateFolder("0", "top")).Message);

        sub.isshared = "1";
        Assert.True(sc.localfolderOp.MotifyFolderIsShared(sub));
        // The FolderInfos made earlier reports the new flag without being rebuilt.
        Assert.Equal("1", info.isShared);

        Assert.True(sc.cloudfolderOp.DeleteFolder(top.folder_id));
        Assert.Empty(sc.cloudfolderOp.GetAllFolders());
        // The cloud delete also removes the folder's row from the local database.
        Assert.Null(DB_Folder.Select(user, top.folder_id));
    }

    /// <summary>The sync's local move of a folder moved on the cloud: its tag path follows; a name that leaves the root is refused.</summary>
    [Fact]
    public void FolderOperations_MoveFolder()
    {
        FolderObject b = NewFolder("0", "B"), a = NewFolder("0", "A(1)");
        FolderObject moved = new FolderObject { folder_id = a.folder_id, parent_id = b.folder_id, folder_name = "A(1)", isshared = "0", sync_path = "B\\A(1)", path = "B\\A(1)" };
        Assert.True(sc.localfolderOp.MoveFolder(moved));
        Assert.Equal("B\\A(1)", new FolderInfos(Path.Combine(root, "B", "A(1)")).stpath);

        moved.parent_id = "0";
        // A name of "..\\Out" would leave the sync root, so the move is refused and the folder
        // stays where it was.
        moved.folder_name = "..\\Out";
        Assert.False(sc.localfolderOp.MoveFolder(moved));
        Assert.True(Directory.Exists(Path.Combine(root, "B", "A(1)")));
    }

    [Fact]
    public void FileOperations_UploadVersionsMailMoveAndDelete()
    {
        FolderObject a = NewFolder("0", "A"), b = NewFolder("0", "B");
        string path = Env.Write(Path.Combine(root, "A", "a.txt"), "one");
        Upload(path, a.folder_id);
        File.WriteAllText(path, "second");
        Upload(path, a.folder_id);                                      // same name: a new version
        // The database keeps the hash of the second content.
        Assert.Equal(Env.Md5(path), DB_File.GetFilesByFolderId(user, a.folder_id).Single().hash);

        TimeSpan took;
        FileObject cloud = sc.cloudfileOp.GetFileObjByFolderIdAndFileName(a.folder_id, "a.txt", out took);
        // The size 6 is the length of "second", and the cloud's sync_path uses '/'.
        Assert.Equal(new object[] { Env.Md5(path), 6L, "A/a.txt" }, new object[] { cloud.hash, cloud.file_size, cloud.sync_path });
        // Versions are listed newest first: 6 bytes for "second", then 3 bytes for "one".
        Assert.Equal(new[] { 6L, 3L }, FileInfos.GetFileVersionList(Env.Token, cloud.file_id, out int status).Select(v => v.file_size));
        // FileInfos on the local file gives the same id as the cloud file.
        Assert.Equal(cloud.file_id, new FileInfos(new FileInfo(path), root).file_id);

        Assert.True(sc.sendEmailAfterLoad(new[] { cloud }.ToList(), "download"));
        JObject mail = JObject.Parse(File.ReadAllLines(Path.Combine(CloudServerFixture.StateDir, "mails.log")).Last());
        Assert.Equal(new[] { "download", cloud.file_id }, new[] { (string)mail["type"], (string)mail["files"][0]["file_id"] });

        sc.cloudfileOp.MoveFile(new FileCollection { cloud }, b.folder_id);
        // After the move, the file's sync_path follows its new folder.
        Assert.Equal("B/a.txt", Env.CloudFiles(b.folder_id).Single().sync_path);
        Assert.True(sc.cloudfileOp.DeleteFile(cloud.file_id));          // the toolbar's Delete
        Assert.Empty(Env.CloudFiles(b.folder_id));
        // Deleting on the cloud also clears the file from the local database.
        Assert.Empty(DB_File.GetAllFiles(user));
    }
}
