using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BusinessDataWork.FileSystem;
using BusinessEntity;
using BusinessLogic;
using BusinessLogic.Helper;
using BusinessTask;
using ElveRen;
using ElveRen.FileSystemControls;
using LayeredSkin.DirectUI;
using Xunit;
using static BusinessLogic.DBSystem;
using static BusinessLogic.MixedFileSystem;
using static Ui;

/// <summary>
/// The file jobs of the main window: FrmMain of the signed-in tester on a sync folder,
/// against the replacement service. Host programs are the stand-ins of stubs/hosts (on PATH),
/// which write what they were asked to open to HostLog.
/// </summary>
public class MainWindowFileJobsTests
{
    static readonly string HostLog = Path.Combine(Ui.NewDir(), "hosts.log");
    static readonly User Tester;

    static MainWindowFileJobsTests()
    {
        DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(typeof(Ui).Assembly.Location));
        while (!File.Exists(Path.Combine(dir.FullName, "ElveRen.sln"))) dir = dir.Parent;
        Environment.SetEnvironmentVariable("PATH", Path.Combine(dir.FullName, "stubs", "hosts") + ":" + Environment.GetEnvironmentVariable("PATH"));
        Environment.SetEnvironmentVariable("ELVEREN_HOST_LOG", HostLog);
        // The program's BaseDirectory ends with '/' (FrmMain appends "Office/..."); xunit's domain's does not.
        AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AppDomain.CurrentDomain, null);
        setup.ApplicationBase = setup.ApplicationBase.TrimEnd('/') + "/";
        // Signed in as FrmLogin does it.
        int status;
        string token = CloudServerFixture.Token();
        Tester = UserInformation.GetUserInfo(token, out status);
        Tester.access_token = token;
    }

    static Exception failed;

    /// <summary>
    /// When the main window shows: its connection check (which starts a sync) stops, act runs, the
    /// program ends. Run throws what act threw (Mono drops exceptions of BeginInvoke).
    /// </summary>
    static Ui Main(Action<FrmMain> act)
    {
        return new Ui().On<FrmMain>(m =>
        {
            Ui.Field<Timer>(m, "timer_CheckInternet").Stop();
            try { act(m); }
            catch (Exception ex) { failed = ex; }
            Application.Exit();
        });
    }

    /// <summary>
    /// The main window of the tester while ui's steps play. root is the saved sync folder (tagged as
    /// the first run tags it), synced "immediately", i.e. by no timer, so only the job under test reaches the service.
    /// </summary>
    static void Run(Ui ui, string root, bool offline = false)
    {
        new HsTagHelper(Path.Combine(root, "dir.hstag")).SetFolderId("0");
        Ui.Fresh(root);
        DB_Setting.SaveUserSetting(new UserSetting { user_id = Tester.user_id, path = root, userSync = { Method = SyncMethod.Immediately } });
        failed = null;
        try { ui.Run(() => Application.Run(new FrmMain { CurrentUser = Tester }), offline); }
        finally { if (failed != null) ExceptionDispatchInfo.Capture(failed).Throw(); }
    }

    /// <summary>A top-level folder made on the service and locally, with its tag, as the online new folder makes it.</summary>
    static FolderObject Cloud(string root, string name, string parent = "0")
    {
        FolderObject f = new CloudFolderOperations(Tester.user_id, Tester.access_token, root, null).CreateFolder(parent, name);
        f.isshared = "0";
        f.sync_path = f.sync_path.Replace("/", "\\");
        f.path = f.path.Replace("/", "\\");
        new LocalFolderOperations(Tester.user_id, root).CreateFolder(f);
        return f;
    }

    static string Unique(string job) { return job + "-" + Guid.NewGuid().ToString("N").Substring(0, 6); }
    static string ServerFiles(string folder_id) { return new iFile(Tester.access_token).GetFilesById(folder_id); }
    static string ServerFolders() { return new iFolder(Tester.access_token).GetSyncFolderList(); }
    static string[] Logged() { return File.Exists(HostLog) ? File.ReadAllLines(HostLog) : new string[0]; }

    static string[] Rows(FrmMain m) { return m.FileSystemListView_Main.ListBox.Items.Select(r => Path.GetFileName(r.Name)).ToArray(); }
    static void Item(FrmMain m, string name) { Ui.Field<ToolStripItem>(m, name).PerformClick(); }
    static void Key(FrmMain m, Keys keys) { Ui.Call(m, "OnKeyDown", new KeyEventArgs(keys)); }
    static void Drop(FrmMain m, params string[] files)
    {
        Ui.Call(m.FileSystemListView_Main.ListBox, "OnDragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
    }

    /// <summary>The texts of the items a context menu shows, and the menu closed.</summary>
    static string[] Shown(FrmMain m, string menu)
    {
        ContextMenuStrip strip = Ui.Field<ContextMenuStrip>(m, menu);
        string[] shown = strip.Visible ? strip.Items.Cast<ToolStripItem>().Where(i => i.Available).Select(i => i.Text).ToArray() : new string[0];
        strip.Close();
        return shown;
    }

    /// <summary>Types name in FrmNewObjName and presses OK.</summary>
    static Ui Name(Ui ui, string name)
    {
        return ui.On<FrmNewObjName>(f => { f.txtbx_Name.Text = name; Ui.Click(f, "btn_OK"); });
    }

    // Double-click and 打开 open a file in Explorer, 打开方式 in rundll32's dialog; the row's open
    // icon shows a file selected in its folder and opens a folder.
    [Fact]
    public void OpenOpenWithAndShowInFolder_StartTheHostPrograms()
    {
        string root = Ui.NewDir(Path.Combine("A", "B"));
        string file = Path.Combine(root, "A", "x y.txt");
        File.WriteAllText(file, "x");
        File.WriteAllText(HostLog, "");
        Run(Main(m =>
        {
            Open(m, "A");
            Click(Row(m, "x y.txt"), clicks: 2);
            Click(Row(m, "x y.txt"), MouseButtons.Right);
            Item(m, "FileMenuItem_Open");
            Item(m, "FileMenuItem_OpenMethod");
            Click(Row(m, "x y.txt").Controls[4]);
            Click(Row(m, "B").Controls[4]);
        }), root);
        Ui.Until(() => Logged().Length == 5);
        Assert.Equal(new[] { "explorer.exe " + file, "explorer.exe " + file, "explorer.exe /select," + file,
            "explorer.exe " + Path.Combine(root, "A", "B"), "rundll32.exe shell32,OpenAs_RunDLL " + file }.OrderBy(s => s), Logged().OrderBy(s => s));
    }

    // Check boxes and Ctrl+A select and unselect; a right click shows the items for a folder, a
    // file, several rows and blank space; a shared top-level folder without full rights hides 重命名/剪切.
    [Fact]
    public void SelectWithCheckBoxesAndCtrlA_ContextMenusShowTheItemsThatApply()
    {
        string root = Ui.NewDir(Path.Combine("A", "B"), "S");
        File.WriteAllText(Path.Combine(root, "A", "f.txt"), "f");
        HsTagHelper tag = new HsTagHelper(Path.Combine(root, "S", "dir.hstag"));
        tag.SetFolderId("s1");
        tag.SetFolderIsShared("1");
        DB_Folder.Update(new FolderObject { folder_id = "s1", parent_id = "0", folder_name = "S", isshared = "1", permission = "1010000", sync_path = "S", path = "S" }, Tester.user_id);
        Run(Main(m =>
        {
            Click(Row(m, "S"), MouseButtons.Right);
            Assert.Equal(new[] { "打开", "复制", "粘贴", "删除" }, Shown(m, "FileSystemListViewMenuStrip"));
            Open(m, "A");
            var list = m.FileSystemListView_Main;
            Ui.Call(list.ListBox, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 5, 300, 0));
            Assert.Equal(new[] { "刷新", "粘贴" }, Shown(m, "BlankAreaMenuStrip"));

            Click(Row(m, "f.txt").Controls[5]);
            Assert.Equal("f.txt", list.SelectedFiles.Single().Name);
            Click(Row(m, "f.txt").Controls[5]);
            Assert.Empty(list.SelectedFiles);
            Key(m, Keys.Control | Keys.A);
            Assert.Equal(new[] { "B", "f.txt" }, list.SelectedFolders.Select(d => d.Name).Concat(list.SelectedFiles.Select(f => f.Name)));
            Ui.Click(Ui.Find<FileSystemFileNavigation>(m, "FileSystemNavigation_Main"), "btn_Home");
            Open(m, "A");
            Key(m, Keys.Control | Keys.A);
            Assert.Equal(2, list.SelectedFolders.Count + list.SelectedFiles.Count);
            Key(m, Keys.Control | Keys.A);
            Assert.Empty(list.SelectedFolders.Concat<FileSystemInfo>(list.SelectedFiles));

            Click(Row(m, "B"), MouseButtons.Right);
            Assert.Equal(new[] { "打开", "重命名", "复制", "剪切", "粘贴", "删除" }, Shown(m, "FileSystemListViewMenuStrip"));
            Click(Row(m, "B").Controls[5]);
            Click(Row(m, "f.txt"), MouseButtons.Right);
            Assert.Equal(new[] { "打开", "打开方式...", "重命名", "复制", "剪切", "删除" }, Shown(m, "FileSystemListViewMenuStrip"));
            Click(Row(m, "B"), MouseButtons.Right);
            Assert.Equal(new[] { "复制", "剪切", "删除" }, Shown(m, "FileSystemListViewMenuStrip"));
        }), root);
    }

    // A file another program makes shows after 刷新, and the folder watcher shows the next one by itself.
    [Fact]
    public void Refresh_FromTheMenuAndByTheFolderWatcher()
    {
        string root = Ui.NewDir("A");
        Run(Main(m =>
        {
            Open(m, "A");
            File.WriteAllText(Path.Combine(root, "A", "one.txt"), "1");
            Assert.DoesNotContain("one.txt", Rows(m));
            Item(m, "BlankAreaMenuItem_Flesh");
            Assert.Contains("one.txt", Rows(m));
            File.WriteAllText(Path.Combine(root, "A", "two.txt"), "2");
            Ui.Until(() => Rows(m).Contains("two.txt"));
        }), root);
    }

    // Online the new folder is made on the service and here with its tag; an empty name, a name
    // in the list and a name the service has are refused.
    [Fact]
    public void NewFolder_Online_OnTheServiceAndLocally_TakenOrEmptyNamesRefused()
    {
        string root = Ui.NewDir("Taken"), name = Unique("NewFolder"), clash = Unique("NewFolder");
        new iFolder(Tester.access_token).createFolder("0", clash);
        Ui ui = Main(m =>
        {
            Item(m, "btn_NewFolder");
            Item(m, "btn_NewFolder");
            Item(m, "btn_NewFolder");
            Assert.Contains(name, Rows(m));
        });
        ui = Name(Name(Name(ui, "").OnMessage(), "taken").OnMessage(), clash).OnMessage(DialogResult.Cancel);
        Name(ui, name);
        Run(ui, root);
        Assert.Equal(new[] { "请输入文件夹名称！", "存在同名文件夹，请重新输入！", "新建文件夹：" + clash + "\r\n失败，已经存在服务器，无法新建." }, ui.Messages);
        string id = new HsTagHelper(Path.Combine(root, name, "dir.hstag")).ReadFolderId();
        Assert.Contains("\"folder_id\":\"" + id + "\",\"parent_id\":\"0\",\"folder_name\":\"" + name + "\"", ServerFolders());
        Assert.False(Directory.Exists(Path.Combine(root, clash)));
    }

    // Offline the folder is only made here, without a tag; the service does not have it.
    [Fact]
    public void NewFolder_Offline_OnlyLocally()
    {
        string root = Ui.NewDir(), name = Unique("NewFolder");
        Run(Name(Main(m => Item(m, "btn_NewFolder")), name), root, offline: true);
        Assert.True(Directory.Exists(Path.Combine(root, name)));
        Assert.False(File.Exists(Path.Combine(root, name, "dir.hstag")));
        Assert.DoesNotContain(name, ServerFolders());
    }

    // Each template is copied under the name given, its extension added once; an existing name
    // asks, and Cancel keeps the file.
    [Fact]
    public void NewFile_FromEachTemplate_ExistingNameAsksAndCancelKeepsIt()
    {
        string root = Ui.NewDir("A"), a = Path.Combine(root, "A");
        new HsTagHelper(Path.Combine(a, "dir.hstag")).SetFolderId("a1");
        string[] items = { "btn_New_Office_PPT", "btn_New_Office_XLS", "btn_New_Office_DOC", "btn_New_Office_TXT" };
        Ui ui = Main(m =>
        {
            Open(m, "A");
            foreach (string item in items) Item(m, item);
            File.WriteAllText(Path.Combine(a, "plan.txt"), "mine");
            Item(m, "btn_New_Office_TXT");
            Assert.Equal(new[] { "plan.docx", "plan.pptx", "plan.txt", "plan.v2.XLSX" }, Rows(m).OrderBy(s => s));
        });
        ui = Name(Name(Name(Name(ui, "plan"), "plan.v2.XLSX"), "plan"), "plan");
        Name(ui, "plan").OnMessage(DialogResult.Cancel);
        Run(ui, root);
        Assert.Equal(new[] { "已经存在该文件，是否覆盖" }, ui.Messages);
        string office = Path.Combine(Path.GetDirectoryName(typeof(FrmMain).Assembly.Location), "Office");
        Assert.Equal(File.ReadAllBytes(Path.Combine(office, "新建 Microsoft Word 文档.docx")), File.ReadAllBytes(Path.Combine(a, "plan.docx")));
        Assert.Equal("mine", File.ReadAllText(Path.Combine(a, "plan.txt")));
    }

    // Files chosen in the upload dialog and files dropped on the list are copied here and
    // uploaded into the folder; a file over 5 GB is refused.
    [Fact]
    public void Upload_FromTheDialogAndByDragAndDrop_OverFiveGigabytesRefused()
    {
        string root = Ui.NewDir(), src = Ui.NewDir();
        FolderObject folder = Cloud(root, Unique("Upload"));
        string a = Path.Combine(src, "a.txt"), b = Path.Combine(src, "b.txt"), big = Path.Combine(src, "big.bin");
        File.WriteAllText(a, "a");
        File.WriteAllText(b, "b");
        using (FileStream s = File.Create(big)) s.SetLength(6L << 30);
        DragEventArgs enter = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { b }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
        Ui ui = Main(m =>
        {
            Open(m, folder.folder_name);
            Item(m, "btn_Upload");
            Ui.Call(m.FileSystemListView_Main.ListBox, "OnDragEnter", enter);
            Drop(m, b);
            Ui.Until(() => ServerFiles(folder.folder_id).Contains("\"b.txt\"") && ServerFiles(folder.folder_id).Contains("\"a.txt\""));
        });
        ui.On<Form>(d =>
        {
            FileDialog dialog = Ui.Field<FileDialog>(d, "owner");
            Ui.Field<ComboBox>(dialog, "fileNameComboBox").Text = "\"" + a + "\" \"" + big + "\"";
            Ui.Field<Button>(dialog, "openSaveButton").PerformClick();
        }, d => d.GetType().Name == "DialogForm").OnMessage();
        Run(ui, root);
        Assert.Equal(DragDropEffects.Copy, enter.Effect);
        Assert.Equal(new[] { "big.bin" + Environment.NewLine + "文件大小超过5G，暂不支持上传！" }, ui.Messages);
        string here = Path.Combine(root, folder.folder_name);
        Assert.Equal(new[] { "a.txt", "b.txt" }, Directory.GetFiles(here, "*.txt").Select(Path.GetFileName).OrderBy(s => s));
        Assert.False(File.Exists(Path.Combine(here, "big.bin")));
    }

    /// <summary>Files dropped on the list (as the upload test drops them), waited for on the service and in the transfer engine; the list is rebuilt.</summary>
    static void Uploaded(FrmMain m, FolderObject folder, params string[] files)
    {
        Drop(m, files);
        TaskRunner transfers = Ui.Field<TaskRunner>(Ui.Field<object>(m, "sc"), "TaskRunnerBoy");
        string[] hashes = files.Select(f => BitConverter.ToString(MD5.Create().ComputeHash(File.ReadAllBytes(f))).Replace("-", "").ToLower()).ToArray();
        Ui.Until(() => hashes.All(ServerFiles(folder.folder_id).Contains) && transfers.ResidueTaskCount == 0);
        Item(m, "BlankAreaMenuItem_Flesh");
    }

    // The toolbar, the menu and the Delete key delete the checked rows here and on the service
    // after OK; with nothing checked the toolbar warns.
    [Fact]
    public void Delete_FromTheToolbarTheMenuAndTheDeleteKey_HereAndOnTheService()
    {
        string root = Ui.NewDir(), src = Ui.NewDir();
        FolderObject folder = Cloud(root, Unique("Delete")), sub = Cloud(root, "Sub", folder.folder_id);
        string[] files = { Path.Combine(src, "a.txt"), Path.Combine(src, "b.txt") };
        foreach (string f in files) File.WriteAllText(f, f);
        Ui ui = Main(m =>
        {
            Open(m, folder.folder_name);
            Uploaded(m, folder, files);
            Item(m, "btn_Delete");
            Click(Row(m, "a.txt").Controls[5]);
            Item(m, "btn_Delete");
            Ui.Until(() => Rows(m).SequenceEqual(new[] { "Sub", "b.txt" }));
            Click(Row(m, "Sub"), MouseButtons.Right);
            Item(m, "FileMenuItem_Delete");
            Ui.Until(() => Rows(m).SequenceEqual(new[] { "b.txt" }));
            Click(Row(m, "b.txt").Controls[5]);
            Key(m, Keys.Delete);
            Ui.Until(() => Rows(m).Length == 0);
        }).OnMessage().OnMessage().OnMessage().OnMessage();
        Run(ui, root);
        Assert.Equal("删除前请选择对应的文件或文件夹！", ui.Messages[0]);
        Assert.Equal(Enumerable.Repeat("将删除指定的内容，请确认该操作！", 3), ui.Messages.Skip(1));
        Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(root, folder.folder_name)).Where(p => !p.EndsWith("dir.hstag")));
        Assert.DoesNotContain("file_name", ServerFiles(folder.folder_id));
        Assert.DoesNotContain("\"" + sub.folder_id + "\"", ServerFolders());
    }

    // 重命名 renames a file, keeping its extension, and a folder; a file name that exists is
    // refused with a warning.
    [Fact]
    public void Rename_AFileKeepingItsExtensionAndAFolder_ExistingNameRefused()
    {
        string root = Ui.NewDir(Path.Combine("A", "Sub")), a = Path.Combine(root, "A");
        File.WriteAllText(Path.Combine(a, "a.txt"), "a");
        File.WriteAllText(Path.Combine(a, "b.txt"), "b");
        Ui ui = Main(m =>
        {
            Open(m, "A");
            foreach (string row in new[] { "a.txt", "c.txt", "Sub" })
            {
                Click(Row(m, row), MouseButtons.Right);
                Item(m, "FileMenuItem_Rename");
            }
        });
        ui = Name(Name(ui, "c"), "b").OnMessage();
        Name(ui, "Sub2");
        Run(ui, root);
        Assert.Equal(new[] { "已存在同样的文件名，请重新输入！" }, ui.Messages);
        Assert.Equal(new[] { "Sub2", "b.txt", "c.txt" }, Directory.GetFileSystemEntries(a).Select(Path.GetFileName).Where(n => n != "dir.hstag").OrderBy(n => n, StringComparer.Ordinal));
        Assert.Equal("a", File.ReadAllText(Path.Combine(a, "c.txt")));
    }

    // 复制 then 粘贴 on blank space copies into the folder shown, 剪切 then 粘贴 on a folder moves
    // into it, a folder onto a sibling whose name starts with its own; pasting into the folder it came from is refused.
    [Fact]
    public void CopyCutAndPaste_IntoTheFolderShownAndOntoAFolder_SameFolderRefused()
    {
        string root = Ui.NewDir(Path.Combine("A", "C"), "D", "DB"), a = Path.Combine(root, "A");
        File.WriteAllText(Path.Combine(a, "a.txt"), "a");
        File.WriteAllText(Path.Combine(a, "b.txt"), "b");
        Ui ui = Main(m =>
        {
            FileSystemFileNavigation nav = Ui.Find<FileSystemFileNavigation>(m, "FileSystemNavigation_Main");
            Open(m, "A");
            Click(Row(m, "a.txt"), MouseButtons.Right);
            Item(m, "FileMenuItem_Copy");
            Item(m, "BlankAreaMenuItem_Paste");
            Ui.Click(nav, "btn_Home");
            Open(m, "D");
            Item(m, "BlankAreaMenuItem_Paste");
            Assert.Equal(new[] { "a.txt" }, Rows(m));
            Ui.Click(nav, "btn_Home");
            Open(m, "A");
            Click(Row(m, "b.txt"), MouseButtons.Right);
            Item(m, "FileMenuItem_Cut");
            Click(Row(m, "C"), MouseButtons.Right);
            Item(m, "FileMenuItem_Paste");
            Assert.Equal(new[] { "C", "a.txt" }, Rows(m));
            Ui.Click(nav, "btn_Home");
            Click(Row(m, "D"), MouseButtons.Right);
            Item(m, "FileMenuItem_Copy");
            Click(Row(m, "DB"), MouseButtons.Right);
            Item(m, "FileMenuItem_Paste");
        }).OnMessage();
        Run(ui, root);
        Assert.Equal(new[] { "无法在相同文件夹内执行粘帖操作！" }, ui.Messages);
        Assert.Equal("a", File.ReadAllText(Path.Combine(root, "D", "a.txt")));
        Assert.Equal("a", File.ReadAllText(Path.Combine(root, "DB", "D", "a.txt")));
        Assert.True(File.Exists(Path.Combine(a, "a.txt")));
        Assert.Equal("b", File.ReadAllText(Path.Combine(a, "C", "b.txt")));
        Assert.False(File.Exists(Path.Combine(a, "b.txt")));
    }

    // The version button of an uploaded file lists its versions on the service, newest first;
    // for a file the service does not have it says so.
    [Fact]
    public void Versions_OfAnUploadedFileListTheServicesVersions_AFileNotUploadedSaysSo()
    {
        string root = Ui.NewDir(), src = Ui.NewDir(), v = Path.Combine(src, "v.txt");
        FolderObject folder = Cloud(root, Unique("Versions"));
        string[] listed = null, versions = null;
        Ui ui = Main(m =>
        {
            Open(m, folder.folder_name);
            File.WriteAllText(v, "one");
            Uploaded(m, folder, v);
            string id = Regex.Match(ServerFiles(folder.folder_id), "\"file_id\":\"([^\"]+)\"").Groups[1].Value;
            File.WriteAllText(v, "two!");
            Uploaded(m, folder, v);
            versions = Regex.Matches(new iFile(Tester.access_token).GetFileVersions(id), "\"version_id\":\"([^\"]+)\"").Cast<Match>().Select(x => x.Groups[1].Value).ToArray();
            File.WriteAllText(Path.Combine(root, folder.folder_name, "new.txt"), "new");
            Item(m, "BlankAreaMenuItem_Flesh");
            Click(Row(m, "v.txt").Controls[3]);
            FrmVersions shown = Application.OpenForms.OfType<FrmVersions>().Single();
            listed = Ui.Field<ListView>(shown, "lv_Versions").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
            Click(Row(m, "new.txt").Controls[3]);
        }).OnMessage();
        Run(ui, root);
        Assert.Equal(2, versions.Length);
        Assert.Equal(versions, listed);
        Assert.Equal(new[] { "该文件尚未同步到云端\r\n请同步后再尝试显示版本信息..." }, ui.Messages);
    }
}
