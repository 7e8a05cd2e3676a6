using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using BusinessEntity;
using BusinessLogic.Sync;
using Xunit;

/// <summary>
/// SyncController.DoSync between two sync roots of the same account (two machines): what changes
/// in one root reaches the cloud when it syncs (local side) and the other root when that one
/// syncs (cloud side).
/// </summary>
public class SyncTests
{
    readonly string one, two, userOne, userTwo;

    public SyncTests()
    {
        Env.ClearCloud();
        two = Env.NewRoot();
        userTwo = Constant.setting.user_id;
        one = Env.NewRoot();
        userOne = Constant.setting.user_id;
    }

    /// <summary>One sync of the root, the way FrmMain runs it: its settings, a SyncController built on the UI thread, DoSync on the BackgroundWorker.</summary>
    void Sync(string root, string user, CreateFolderObjectExceptionCallBack clash = null)
    {
        Constant.setting = BusinessLogic.DBSystem.DB_Setting.GetUserSetting(user);
        BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        List<string> notices = new List<string>();
        SyncController sc = new SyncController(user, root, Env.Token, worker, clash ?? ((obj, ex, message) => null), count => null, notices.Add);
        Exception error = null;
        bool done = false;
        worker.DoWork += (s, e) => sc.DoSync();
        worker.RunWorkerCompleted += (s, e) => { error = e.Error; done = true; };
        worker.RunWorkerAsync();
        Env.Until(() => done);
        sc.CloseTaskRunnerForm();
        Assert.Null(error);
        Assert.Empty(notices);
    }

    /// <summary>The user's files and folders under the root (no tag files), with their contents.</summary>
    static string[] Tree(string root)
    {
        return Directory.GetFileSystemEntries(root, "*", SearchOption.AllDirectories)
            .Where(p => Path.GetFileName(p) != "dir.hstag")
            .Select(p => p.Substring(root.Length) + (File.Exists(p) ? "=" + File.ReadAllText(p) : "/"))
            .OrderBy(p => p, StringComparer.Ordinal).ToArray();
    }

    void Both()
    {
        Sync(one, userOne);
        Sync(two, userTwo);
        Assert.Equal(Tree(one), Tree(two));
    }

    [Fact]
    public void CreatedFoldersAndFilesReachTheOtherSide()
    {
        Env.Write(Path.Combine(one, "A", "a.txt"), "aaa");
        Env.Write(Path.Combine(one, "A", "B", "b.txt"), "bbb");
        Directory.CreateDirectory(Path.Combine(one, "C"));
        Both();
        Assert.Equal(5, Tree(two).Length);
    }

    [Fact]
    public void RenamedAndMovedFoldersAndFilesReachTheOtherSide()
    {
        Env.Write(Path.Combine(one, "A", "a.txt"), "aaa");
        Env.Write(Path.Combine(one, "A", "B", "b.txt"), "bbb");
        Env.Write(Path.Combine(one, "D", "d.txt"), "ddd");
        Env.Write(Path.Combine(one, "D", "S", "Deep", "e.txt"), "eee");
        Directory.CreateDirectory(Path.Combine(one, "C"));
        Both();

        Directory.Move(Path.Combine(one, "A", "B"), Path.Combine(one, "A", "B2"));
        File.Move(Path.Combine(one, "A", "a.txt"), Path.Combine(one, "A", "a1.txt"));
        Directory.Move(Path.Combine(one, "C"), Path.Combine(one, "A", "C"));
        File.Move(Path.Combine(one, "D", "d.txt"), Path.Combine(one, "A", "d.txt"));
        // a folder moved and its child renamed in the same sync
        Directory.Move(Path.Combine(one, "D", "S"), Path.Combine(one, "A", "S"));
        Directory.Move(Path.Combine(one, "A", "S", "Deep"), Path.Combine(one, "A", "S", "Deeper"));
        Both();
        Assert.Contains("/A/B2/b.txt=bbb", Tree(two));
        Assert.Contains("/A/C/", Tree(two));
        Assert.Contains("/A/a1.txt=aaa", Tree(two));
        Assert.Contains("/A/d.txt=ddd", Tree(two));
        Assert.Contains("/A/S/Deeper/e.txt=eee", Tree(two));
    }

    [Fact]
    public void DeletedAndChangedFoldersAndFilesReachTheOtherSide()
    {
        Env.Write(Path.Combine(one, "A", "a.txt"), "aaa");
        Env.Write(Path.Combine(one, "A", "b.txt"), "bbb");
        Env.Write(Path.Combine(one, "B", "c.txt"), "ccc");
        Directory.CreateDirectory(Path.Combine(one, "A", "S"));
        Both();

        File.WriteAllText(Path.Combine(one, "A", "a.txt"), "changed");
        File.Delete(Path.Combine(one, "A", "b.txt"));
        Directory.Delete(Path.Combine(one, "B"), true);
        Directory.Delete(Path.Combine(one, "A", "S"), true);
        Both();
        Assert.Equal(new[] { "/A/", "/A/a.txt=changed" }, Tree(two));
    }

    /// <summary>
    /// A local folder whose name is taken on the cloud goes to the clash callback; what it
    /// returns, here FrmMain's "(副本)" rename, is created instead. A null answer gives that folder
    /// up, and the next clash is still asked.
    /// </summary>
    [Fact]
    public void AFolderNameTakenOnTheCloudIsCreatedUnderTheCallbacksName()
    {
        Directory.CreateDirectory(Path.Combine(two, "A"));
        Directory.CreateDirectory(Path.Combine(two, "B"));
        Sync(two, userTwo);
        Env.Write(Path.Combine(one, "A", "S", "a.txt"), "aaa");
        Directory.CreateDirectory(Path.Combine(one, "B"));
        string message = null;
        List<string> asked = new List<string>();
        Sync(one, userOne, (obj, ex, content) =>
        {
            FolderObject folder = (FolderObject)obj;
            message = content;
            asked.Add(folder.folder_name);
            if (asked.Count == 1) return null;
            string renamed = Path.Combine(one, folder.folder_name + "(副本)");
            Directory.Move(Path.Combine(one, folder.folder_name), renamed);
            folder.sync_path = renamed;
            folder.folder_name += "(副本)";
            return folder;
        });
        Assert.Contains("Folder already exists", message);
        Assert.Equal(new[] { "A", "B" }, asked.OrderBy(n => n));
        Sync(two, userTwo);
        Assert.Equal(new[] { "/A/", "/B/", "/" + asked[1] + "(副本)/" }.OrderBy(p => p, StringComparer.Ordinal), Tree(two).Where(p => !p.StartsWith("/A(副本)/S")));
        Assert.Equal(asked[1] == "A", Tree(two).Contains("/A(副本)/S/a.txt=aaa"));
    }
}
