/*
 * Runs TaskRunner and its TaskForm window against the test cloud, the way SyncController builds
 * them. A static constructor starts the server, signs in, and makes one "Transfers" folder that
 * every test shares. Each test gets a new root, global Constant settings, and a runner whose
 * callbacks record finished files, report counts and the rows' percent labels. The private list
 * boxes and tab pages are read through reflection. Until pumps window messages while it waits, so
 * updates sent to the window's thread can happen, and Settle waits for the runner to be idle and
 * the finished tab to reach a count.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using BusinessDataWork.FileSystem;
using BusinessEntity;
using BusinessEntity.Helper;
using BusinessTask;
using LayeredSkin.Controls;
using LayeredSkin.DirectUI;
using Xunit;
using static BusinessEntity.ResponseGenericModule;
using Task = BusinessEntity.Task;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The transfer engine and its window, as SyncController builds them, against CloudServer.</summary>
public class TaskRunnerTests : IDisposable
{
    static readonly string Token, FolderId;
    readonly string root = Path.Combine(Path.GetTempPath(), "bt-" + Guid.NewGuid().ToString("N"));
    readonly List<FileObject> done = new List<FileObject>();
    readonly List<int> reports = new List<int>();
    readonly List<string> percents = new List<string>();
    readonly TaskRunner runner;
    readonly Form form;

    static TaskRunnerTests()
    {
        CloudServerFixture.Start();
        int status;
        string json = BusinessDataWork.User.UserToken.GetUserToken(CloudServerFixture.UserName, CloudServerFixture.Password, out status);
        // The sign-in JSON is parsed into Responese<User> for its access token.
        Token = JsonSerializeHelper.DeserializeFromJson<Responese<User>>(json).result.access_token;
        FolderId = JsonSerializeHelper.DeserializeFromJson<Responese<FolderObject>>(new iFolder(Token).createFolder("0", "Transfers")).result.folder_id;
    }

    public TaskRunnerTests()
    {
        Directory.CreateDirectory(root);
        // As FrmMain sets them: the user's setting (sync root) and the service's package.
        Constant.setting = new UserSetting();
        Constant.setting.path = root;
        Constant.packageInfo = JsonSerializeHelper.DeserializeFromJson<Responese<PackageInfo>>(BusinessDataWork.User.GetPackageInfo(Token)).result;
        // Completions come from transfer threads, so the finished list is locked. On each report,
        // the second callback snapshots child 3, the percent label, of every upload and download
        // row.
        runner = new TaskRunner(Token, CloudServerFixture.UserId, f => { lock (done) done.Add(f); }, n =>
        {
            // ReportUI reports right after updating a row: note the rows' percent labels.
            lock (reports) reports.Add(n);
            lock (percents) percents.AddRange(List("listbox_upload").Items.Concat(List("listbox_download").Items).Select(r => Label(r, 3)));
        });
        // The window is the runner's private taskform field.
        form = (Form)Get(runner, "taskform");
    }

    public void Dispose()
    {
        runner.CloseDialog();
        Directory.Delete(root, true);
    }

    static object Get(object o, string field) =>
        o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

    LayeredListBox List(string name) => (LayeredListBox)Get(form, name);

    string Caption(string page) => ((TabPage)Get(form, page)).Text;

    /// <summary>
    /// Child 3 of a row is its percent label, child 4 a finished row's status, and child 0 a log
    /// row's text.
    /// </summary>
    static string Label(DuiBaseControl row, int i) => ((DuiLabel)row.Controls[i]).Text;

    /// <summary>
    /// Each wait gives up after 60 seconds. Application.DoEvents lets queued window updates run on
    /// this thread.
    /// </summary>
    static void Until(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(60);
        while (!done())
        {
            Assert.True(DateTime.Now < end, "timed out");
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    /// <summary>Waits until no task is left, the last report said 0 and n rows reached the finished tab.</summary>
    void Settle(int n) => Until(() =>
    {
        lock (reports)
            return runner.ResidueTaskCount == 0 && reports.LastOrDefault() == 0 && Caption("finished_page") == "已经传输(" + n + ")";
    });

    /// <summary>Clicks the row's ✕ button (child i) the way the list routes a mouse click.</summary>
    static void ClickCancel(LayeredListBox list, DuiBaseControl row, int i)
    {
        DuiBaseControl button = row.Controls[i];
        // A row's top is the sum of the heights of the rows above it. The click lands 2 px inside
        // the button.
        int top = list.Items.TakeWhile(r => r != row).Sum(r => r.Height);
        // The protected OnMouseClick is invoked directly, so no real mouse is needed.
        typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list,
            new object[] { new MouseEventArgs(MouseButtons.Left, 1, row.Left + button.Left + 2, top + button.Top + 2, 0) });
    }

    static string Md5(string path)
    {
        using (MD5 md5 = MD5.Create())
            return string.Concat(md5.ComputeHash(File.ReadAllBytes(path)).Select(b => b.ToString("x2")));
    }

    string Write(string name, int size)
    {
        string path = Path.Combine(root, name);
        byte[] data = new byte[size];
        // The Random is seeded with the size, so files of equal size get identical content.
        new Random(size).NextBytes(data);
        File.WriteAllBytes(path, data);
        return path;
    }

    /// <summary>
    /// With no file id, this is a new file. With an id, it is a new version of that file. The hash
    /// is computed locally.
    /// </summary>
    static Task UploadTask(string path, string file_id = null) =>
        new Task(new FileObject { file_id = file_id, file_name = Path.GetFileName(path), folder_id = FolderId, file_size = new FileInfo(path).Length, hash = Md5(path) }, TaskType.Upload) { Path = path };

    /// <summary>
    /// Only the id, folder and size are copied from the cloud file. The target is the given name
    /// inside root.
    /// </summary>
    Task DownloadTask(FileObject cloud, string name) =>
        new Task(new FileObject { file_id = cloud.file_id, file_name = name, folder_id = cloud.folder_id, file_size = cloud.file_size }, TaskType.Download) { Path = Path.Combine(root, name) };

    /// <summary>Runs one task to its end; returns what TransferCompletedCallBack got.</summary>
    FileObject Run(Task task)
    {
        // The counts are taken before adding, so Settle waits for exactly one more finished row.
        int before = done.Count, finished = List("listbox_finished").Items.Count;
        Assert.True(runner.AddTask(task));
        Settle(finished + 1);
        Assert.Equal(before + 1, done.Count);
        return done.Last();
    }

    FileObject Upload(string name, int size) => Run(UploadTask(Write(name, size)));

    [Fact]
    public void UploadSendsNewFileThenNewVersion()
    {
        // 2 << 20 is 2 MiB.
        string path = Write("up.bin", 2 << 20);
        Task task = UploadTask(path);
        Assert.True(runner.AddTask(task));
        Assert.Equal(1, runner.ResidueTaskCount);
        // The upload tab's caption counts the task right after it is added.
        Assert.Equal("正在上传(1)", Caption("Upload_page"));
        Settle(1);

        FileObject cloud = done.Single();
        Assert.False(string.IsNullOrEmpty(cloud.file_id));
        Assert.Equal(new object[] { "up.bin", FolderId, 2L << 20, "up.bin", task.File.hash },
            new object[] { cloud.file_name, cloud.folder_id, cloud.file_size, cloud.path, cloud.hash });
        // A report of 1 was seen while this task was still left.
        Assert.Contains(1, reports);
        Assert.Empty(List("listbox_upload").Items);
        Assert.Equal("上传成功!", Label(List("listbox_finished").Items.Single(), 4));

        File.WriteAllText(path, "second version");
        FileObject version = Run(UploadTask(path, cloud.file_id));
        Assert.Equal(cloud.file_id, version.file_id);
        FileVersionObject[] versions = JsonSerializeHelper.DeserializeFromJson<Responese<FileVersionObject[]>>(new iFile(Token).GetFileVersions(cloud.file_id)).result;
        Assert.Equal(2, versions.Length);
        Assert.Contains(versions, v => v.hash == Md5(path));

        // A large upload whose answer reads as neither a file nor a message fails its row
        // (the task and its row made as AddTask makes them, without a transfer).
        Task large = UploadTask(path);
        foreach (string step in new[] { "RecordTask", "DrawItem" })
            typeof(TaskForm).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { large });
        ((TaskForm)form).largeFileclient_UploadCompleted(null, new BusinessDataWork.UploadLargeFileCompletedEventArgs { Response = "<html>502 Bad Gateway</html>", TaskId = large.Task_Id, UserState = large });
        // Three finished rows: the two uploads and this failed row.
        Settle(3);
        Assert.StartsWith("上传失败!", Label(List("listbox_finished").Items.Last(), 4));
    }

    [Fact]
    public void DownloadWritesTheServiceBytesAndRemovesTheTempFile()
    {
        FileObject cloud = Upload("src.bin", 4 << 20);
        Task task = DownloadTask(cloud, "copy.bin");
        Assert.Same(task.File, Run(task));
        // A label of three characters ending in "0%", other than "00%" (for example "50%"), shows
        // progress partway through the 4 MiB download.
        Assert.Contains(percents, p => p.Length == 3 && p.EndsWith("0%") && p != "00%");
        Assert.Equal(File.ReadAllBytes(Path.Combine(root, "src.bin")), File.ReadAllBytes(task.Path));
        Assert.False(File.Exists(task.Path + BusinessDataWork.Transfer.TempExtension));
        Assert.Equal("下载成功!", Label(List("listbox_finished").Items.Last(), 4));

        // Bytes that are not the listed size fail the download and leave the file at its path as it was.
        File.WriteAllText(task.Path, "local");
        Task stale = DownloadTask(cloud, "copy.bin");
        // A size off by one byte makes the bytes received differ from the listed size.
        stale.File.file_size++;
        Assert.True(runner.AddTask(stale));
        Settle(3);
        // A failed download does not call the completion callback, so done stays at 2.
        Assert.Equal(2, done.Count);
        Assert.Equal("local", File.ReadAllText(task.Path));
        Assert.Equal("下载失败,下载文件后文件大小不一致", Label(List("listbox_finished").Items.Last(), 4));
        // So does a large download of a file the service no longer has.
        Assert.True(runner.AddTask(DownloadTask(new FileObject { file_id = "gone", folder_id = FolderId, file_size = 101 << 20 }, "copy.bin")));
        Settle(4);
        Assert.Equal(2, done.Count);
        Assert.Equal("local", File.ReadAllText(task.Path));
        Assert.StartsWith("下载失败", Label(List("listbox_finished").Items.Last(), 4));
    }

    [Fact]
    public void AdmissionRefusesSamePathOversizeAndNoSpace()
    {
        string path = Write("same.bin", 1000);
        Assert.True(runner.AddTask(UploadTask(path)));
        // A second task for the same path is refused while the first is queued.
        Assert.False(runner.AddTask(UploadTask(path)));

        // The service's free package ("0"): 1-5 GB is refused with a line in the log tab.
        Assert.Equal("0", Constant.packageInfo.package_id);
        Task big = UploadTask(Write("big.bin", 10));
        // 2L << 30 is 2 GiB, which lies in the 1 to 5 GB band refused on the free package.
        big.File.file_size = 2L << 30;
        Assert.False(runner.AddTask(big));
        Assert.Contains("免费套餐", Label(List("listbox_task").Items.First(), 0));
        // Over 5 GB is refused on every package.
        Constant.packageInfo.package_id = "1";
        // 6L << 30 is 6 GiB.
        big.File.file_size = 6L << 30;
        Assert.False(runner.AddTask(big));
        Assert.Contains("超过5G", Label(List("listbox_task").Items.First(), 0));

        // A download larger than the free space of the target's drive.
        FileObject cloud = new FileObject { file_id = "1", file_size = new DriveInfo(root).TotalFreeSpace + (1L << 30) };
        Assert.False(runner.AddTask(DownloadTask(cloud, "huge.bin")));
        Assert.Empty(List("listbox_download").Items);

        // Only the first same.bin upload runs to its end.
        Settle(1);
        Assert.Single(done);
    }

    [Fact]
    public void CancelFromRowStopsOnlyThatTask()
    {
        // Big enough that the download is still running when its row is clicked.
        FileObject a = Upload("a.bin", 64 << 20), b = Upload("b.bin", 1 << 10);
        // The two uploads' completions are dropped, so only the downloads are counted below.
        done.Clear();
        Task ta = DownloadTask(a, "a2.bin"), tb = DownloadTask(b, "b2.bin");
        using (Form owner = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(900, 40), Size = new Size(300, 300) })
        {
            // rows added before (the uploads) and while the window is shown span their list, which
            // lies in the window, their buttons on the page; so do the messages, their list fills its page
            runner.AddMessage("early");
            owner.Show();
            runner.ShowDialog(owner);
            Until(() => form.Visible);
            Assert.True(runner.AddTask(ta));
            LayeredListBox list = List("listbox_download");
            // Child 5 of a download row is its ✕ cancel button.
            ClickCancel(list, list.Items.Single(), 5);
            Assert.True(runner.AddTask(tb));
            int bottom = list.Height;
            // Walking up the parents adds each Top, which gives the list's bottom edge in the
            // form's coordinates.
            for (Control c = list; c != form; c = c.Parent) bottom += c.Top;
            Assert.InRange(bottom, 1, form.ClientSize.Height);
            Assert.All(list.Items.Concat(List("listbox_finished").Items), row =>
            {
                Assert.InRange(row.Width, list.Width, list.Width + 6);
                // The button's right edge lies at most 25 px short of the list's width and inside
                // the page.
                Assert.InRange(row.Left + row.Controls[5].Left + row.Controls[5].Width, list.Width - 25, ((TabPage)Get(form, "download_page")).ClientSize.Width);
            });
            LayeredListBox log = List("listbox_task");
            Assert.Equal(((TabPage)Get(form, "task_page")).ClientSize, log.Size);
            // Each log row spans the list, and its remove button, child 1, starts 25 px from the
            // right.
            Assert.All(log.Items, row => Assert.Equal((log.Width, log.Width - 25), (row.Width, row.Controls[1].Left)));
            // Four finished rows: the two uploads, the cancelled download and the completed one.
            Settle(4);
        }

        Assert.False(File.Exists(ta.Path));
        Assert.Equal(new[] { tb.File }, done);
        // Skip(2) passes over the upload rows. The rows are sorted by Name because the finishing
        // order varies.
        Assert.Equal(new[] { "已经取消!", "下载成功!" }, List("listbox_finished").Items.Skip(2).OrderBy(r => r.Name).Select(r => Label(r, 4)));
    }

    [Fact]
    public void CancelAllTaskStopsEveryTask()
    {
        FileObject a = Upload("c.bin", 16 << 20);
        done.Clear();
        Task t1 = DownloadTask(a, "c1.bin"), t2 = DownloadTask(a, "c2.bin");
        Assert.True(runner.AddTask(t1) && runner.AddTask(t2));
        // Cancelling straight after adding means neither download is left with a file.
        Assert.True(runner.CancelAllTask());
        // Three finished rows: the upload and both cancelled downloads.
        Settle(3);

        Assert.Empty(done);
        Assert.False(File.Exists(t1.Path) || File.Exists(t2.Path));
        Assert.All(List("listbox_finished").Items.Skip(1), r => Assert.Equal("已经取消!", Label(r, 4)));
    }

    [Fact]
    public void MessagesShowNewestFirstAndRemoveSingly()
    {
        runner.AddMessage("first");
        runner.AddMessage("second");
        LayeredListBox log = List("listbox_task");
        // A log line is a space, the time in brackets, and the text. The newest line comes first.
        Assert.Matches(@"^ \[\d{1,2}:\d\d:\d\d\] second$", Label(log.Items.First(), 0));
        ClickCancel(log, log.Items.First(), 1);
        Assert.EndsWith("] first", Label(log.Items.Single(), 0));
    }

    [Fact]
    public void RefreshListEmptiesTheTabsWhileTasksRun()
    {
        FileObject cloud = Upload("r.bin", 1 << 20);
        Task task = DownloadTask(cloud, "r2.bin");
        Assert.True(runner.AddTask(task));
        Assert.Equal(1, runner.ResidueTaskCount);
        // RefreshList empties the rows while the task keeps running.
        runner.RefreshList();
        Assert.Empty(List("listbox_download").Items);
        Assert.Equal("正在下载(0)", Caption("download_page"));
        // Two finished rows, the upload and the download, still arrive after the refresh.
        Settle(2);
        Assert.True(File.Exists(task.Path));
    }

    [Fact]
    public void ShowDialogPlacesTheWindowBesideItsOwnerAndCloseDialogDisposesIt()
    {
        using (Form owner = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(1500, 40), Size = new Size(300, 300) })
        {
            owner.Show();
            runner.ShowDialog(owner);
            Until(() => form.Visible);
            // The window sits left of its owner with a 5 px gap at the owner's top. For a width W,
            // x is 1495 − W.
            Assert.Equal(new Point(1500 - form.Width - 5, 40), form.DesktopLocation);
            // A transfer's thread moves the first row to the shown finished list through the window's thread.
            Control.CheckForIllegalCrossThreadCalls = true;
            try { Upload("shown.bin", 1000); }
            finally { Control.CheckForIllegalCrossThreadCalls = false; }
            form.Close();   // the user's close only hides it
            Assert.False(form.Visible || form.IsDisposed);
            runner.CloseDialog();
            // Only CloseDialog disposes the window.
            Assert.True(form.IsDisposed);
        }
    }
}
