using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using BusinessDataWork.FileSystem;
using BusinessEntity;
using BusinessLogic;
using BusinessLogic.Helper;
using BusinessTask;
using ElveRen;
using LayeredSkin.DirectUI;
using Xunit;
using static BusinessLogic.DBSystem;
using Timer = System.Windows.Forms.Timer;

/// <summary>
/// Sync, transfer window, settings, profile, watchdog and links of the main window:
/// FrmMain of the signed-in tester on a sync folder, against the replacement service.
/// </summary>
public class MainWindowSyncAndSettingsTests
{
    static readonly User Tester = SignedIn();

    static User SignedIn()
    {
        int status;
        string token = CloudServerFixture.Token();
        User user = UserInformation.GetUserInfo(token, out status);
        user.access_token = token;
        return user;
    }

    /// <summary>No saved sign-in; the tester's saved sync folder and schedule.</summary>
    static string Save(string root, SyncMethod method = SyncMethod.Immediately, int minutes = 5, DateTime at = default(DateTime))
    {
        Ui.Fresh(root);
        DB_Setting.SaveUserSetting(new UserSetting { user_id = Tester.user_id, path = root, userSync = { Method = method, TimeSpan = TimeSpan.FromMinutes(minutes), DateTime = at } });
        return root;
    }

    /// <summary>When the main window shows: the 5 s watchdog stops (tests tick it), act runs, then the program ends.</summary>
    static Ui Main(Action<FrmMain> act, bool exit = true)
    {
        return new Ui().On<FrmMain>(m =>
        {
            Ui.Field<Timer>(m, "timer_CheckInternet").Stop();
            act(m);
            if (exit) Application.Exit();
        });
    }

    static void Run(Ui ui, Action<FrmMain> before = null)
    {
        ui.Run(() =>
        {
            // Mono's WindowsFormsSynchronizationContext posts (the sync worker's progress and
            // completion) through one static control, bound to the process's first UI thread.
            new WindowsFormsSynchronizationContext();
            Control poster = new Control();
            poster.CreateControl();
            typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, poster);
            FrmMain main = new FrmMain { CurrentUser = Tester };
            if (before != null) before(main);
            Application.Run(main);
        });
    }

    static void Set(object o, string field, object value)
    {
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);
    }

    /// <summary>Runs start (if any) and waits until the sync it led to has completed.</summary>
    static void Synced(FrmMain m, Action start = null)
    {
        DateTime last = Ui.Field<DateTime>(m, "lastSyncTime");
        if (start != null) start();
        Ui.Until(() => Ui.Field<DateTime>(m, "lastSyncTime") != last);
    }

    static string Unique(string job) { return job + "-" + Guid.NewGuid().ToString("N").Substring(0, 8); }
    static bool Busy(FrmMain m) { return Ui.Field<BackgroundWorker>(m, "backgroundWorker_DoFileSystemSyncJob").IsBusy; }
    static void Tick(FrmMain m, string timer) { Ui.Call(Ui.Field<Timer>(m, timer), "OnTick", EventArgs.Empty); }
    static void Item(FrmMain m, string name) { Ui.Field<ToolStripItem>(m, name).PerformClick(); }
    static string Folders() { return new iFolder(Tester.access_token).GetSyncFolderList(); }
    static string Named(string name) { return "\"folder_name\":\"" + name + "\""; }
    static TaskForm Transfers(FrmMain m) { return Ui.Field<TaskForm>(Ui.Field<object>(Ui.Field<object>(m, "sc"), "TaskRunnerBoy"), "taskform"); }

    static IEnumerable<string> Labels(LayeredSkin.Controls.LayeredListBox list)
    {
        return list.Items.SelectMany(r => (DuiBaseControl[])r.Controls.GetType().GetMethod("ToArray", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(r.Controls, null)).OfType<DuiLabel>().Select(l => l.Text);
    }

    static IEnumerable<Control> All(Control c) { return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x))); }

    // The UI thread alone leaves the network (a namespace without interfaces) and comes back.
    static int home;
    static void Online(bool up)
    {
        if (!up) home = open("/proc/thread-self/ns/net", 0);
        Assert.Equal(0, up ? setns(home, 0x40000000) : unshare(0x40000000));
        if (up) close(home);
    }
    [DllImport("libc")] static extern int open(string path, int flags);
    [DllImport("libc")] static extern int close(int fd);
    [DllImport("libc")] static extern int unshare(int flags);
    [DllImport("libc")] static extern int setns(int fd, int type);

    // The toolbar button and the tray item sync a new local folder to the service; a pasted
    // copy of a synced folder is a new folder there, shown or not, the original stays.
    [Fact]
    public void Sync_TheButtonAndTheTrayItem_TakeNewFoldersToTheService()
    {
        string a = Unique("J15a"), b = Unique("J15b"), root = Save(Ui.NewDir(Path.Combine(a, "Sub"), Path.Combine(a, b)));
        File.WriteAllText(Path.Combine(root, a, "Sub", "x.txt"), "x");
        Run(Main(m =>
        {
            Synced(m, () => Item(m, "btn_Syncs"));
            Assert.Contains(Named(a), Folders());
            Ui.Open(m, a);
            Ui.Click(Ui.Row(m, "Sub"), MouseButtons.Right);
            Item(m, "FileMenuItem_Copy");
            Ui.Click(Ui.Row(m, b), MouseButtons.Right);
            Item(m, "FileMenuItem_Paste");
            Ui.Open(m, b);
            Synced(m, () => Ui.Menu(m, "btn_Sync"));
            Assert.Contains("上次同步时间", m.FrmMainNotifyIcon.Text);
        }));
        Assert.Contains("\"sync_path\":\"" + a + "/Sub\"", Folders());
        Assert.Contains("\"sync_path\":\"" + a + "/" + b + "/Sub\"", Folders());
        string copy = new HsTagHelper(Path.Combine(root, a, b, "Sub", "dir.hstag")).ReadFolderId();
        Assert.NotEqual(new HsTagHelper(Path.Combine(root, a, "Sub", "dir.hstag")).ReadFolderId(), copy);
        Assert.Contains("x.txt", new iFile(Tester.access_token).GetFilesById(copy));
    }

    // timer_DoSync starts a sync on the saved interval or daily time, last run yesterday; manual never.
    [Theory]
    [InlineData(SyncMethod.BlockOfTime, true)]
    [InlineData(SyncMethod.PointOfTime, true)]
    [InlineData(SyncMethod.Immediately, false)]
    public void Sync_TheSavedSchedule_StartsItByTheTimer(SyncMethod method, bool syncs)
    {
        if (DateTime.Now.Second > 55) Thread.Sleep(5000);
        string name = Unique("J15t");
        Save(Ui.NewDir(name), method, 1, DateTime.Now);
        bool started = false;
        Run(Main(m =>
        {
            Func<bool> done = () => Ui.Field<DateTime>(m, "lastSyncTime").Date == DateTime.Today;
            DateTime end = DateTime.Now.AddSeconds(2);
            Ui.Until(() => (started = Busy(m) || done()) || DateTime.Now > end);
            if (started) Ui.Until(done);
        }), before: m => Set(m, "lastSyncTime", DateTime.Now.AddDays(-1)));
        Assert.Equal(syncs, started);
        Assert.Equal(syncs, Folders().Contains(Named(name)));
    }

    // 取消同步 in the tray cancels the running transfer: the file stays local only, and the tray says so.
    [Fact]
    public void Sync_CancelFromTheTray_StopsTheRunningUpload()
    {
        string name = Unique("J15c"), root = Save(Ui.NewDir(name)), big = Path.Combine(root, name, "big.bin");
        using (FileStream f = File.Create(big)) f.SetLength(200 << 20);
        Run(Main(m =>
        {
            Synced(m, () =>
            {
                Ui.Menu(m, "btn_Sync");
                Ui.Until(() => Transfers(m).TaskDictionary.Count > 0);
                Ui.Menu(m, "btn_SyncCancel");
            });
            Assert.Contains("同步失败,已取消", Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "BalloonWindow").Select(f => Ui.Field<string>(f, "text")));
        }));
        string id = new HsTagHelper(Path.Combine(root, name, "dir.hstag")).ReadFolderId();
        Assert.DoesNotContain("big.bin", new iFile(Tester.access_token).GetFilesById(id));
        Assert.True(File.Exists(big));
    }

    // Local new folders whose names the service already has: the sync asks for another name
    // (FrmNewObjName) and takes it with its subfolder; declined, the folder takes "(副本)", or
    // "(n-1)" for a name ending in "(n)"; a name taken here gives the folder up for that sync.
    [Fact]
    public void Sync_AFolderNameClash_AsksForANewName_OrTakesACopyName()
    {
        string asked = Unique("J16a"), declined = Unique("J16b"), taken = Unique("J16t"), numbered = Unique("J16n");
        string root = Save(Ui.NewDir(Path.Combine(asked, "Sub"), declined));
        iFolder cloud = new iFolder(Tester.access_token);
        foreach (string name in new[] { asked, declined, taken, numbered + "(4)" }) cloud.createFolder("0", name);
        Action<FrmNewObjName> answer = f =>
        {
            if (f.Text.Contains(declined) || f.Text.Contains(numbered)) { Ui.Click(f, "btn_Cancel"); return; }
            f.txtbx_Name.Text = asked + "x";
            Ui.Click(f, "btn_OK");
        };
        Run(Main(m =>
        {
            Synced(m, () => Ui.Menu(m, "btn_Sync"));
            Directory.CreateDirectory(Path.Combine(root, taken));
            Synced(m, () => Ui.Menu(m, "btn_Sync"));
            Directory.CreateDirectory(Path.Combine(root, numbered + "(4)"));   // taken is asked again
            Synced(m, () => Ui.Menu(m, "btn_Sync"));
        }).On(answer).On(answer).On(answer).On(answer).On(answer));
        Assert.Equal(new[] { asked + "x", declined + "(副本)", numbered + "(3)", taken }, Directory.GetDirectories(root).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
        Assert.Contains(Named(numbered + "(3)"), Folders());
        Assert.Contains("\"sync_path\":\"" + asked + "x/Sub\"", Folders());
        Assert.Contains(Named(declined + "(副本)"), Folders());
    }

    // A sync that uploads a file asks the service to mail about it; the tray opens the
    // transfer window beside the main window with the file's row; closed, a double-click on the
    // sync icon shows it again.
    [Fact]
    public void SyncWithAnUpload_MailsTheService_AndTheTrayShowsTheTransferWindow()
    {
        string name = Unique("Mail"), root = Save(Ui.NewDir(name));
        File.WriteAllText(Path.Combine(root, name, name + ".txt"), name);
        Run(Main(m =>
        {
            Synced(m, () => Ui.Menu(m, "btn_Sync"));
            Ui.Menu(m, "btn_showTranslist");
            TaskForm form = Application.OpenForms.OfType<TaskForm>().Single(f => f.Visible);
            Assert.Same(m, form.Owner);
            Assert.Contains(name + ".txt", Labels(Ui.Field<LayeredSkin.Controls.LayeredListBox>(form, "listbox_finished")));
            form.Close();
            Assert.False(form.Visible || form.IsDisposed);
            Ui.Call(Ui.Field<NotifyIcon>(m, "SyncNotifyIcon"), "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            Assert.True(form.Visible);
        }));
        string folder = new HsTagHelper(Path.Combine(root, name, "dir.hstag")).ReadFolderId();
        string file = System.Text.RegularExpressions.Regex.Match(new iFile(Tester.access_token).GetFilesById(folder), "\"file_id\":\"([^\"]+)\"").Groups[1].Value;
        Assert.Contains(File.ReadAllLines(Path.Combine(CloudServerFixture.StateDir, "mails.log")),
            l => l.Contains("\"type\":\"\"") && l.Contains("\"file_id\":\"" + file + "\",\"folder_id\":\"" + folder + "\""));
    }

    // The schedule chosen in the settings is saved and shown again (a zero interval is
    // refused, the fields of another method are not read); 开机后自动启动 writes the startup shortcut and removes it.
    [Fact]
    public void Settings_TheScheduleIsSavedAndReadBack_AndStartWithTheSystemWritesTheShortcut()
    {
        Save(Ui.NewDir());
        string cwd = Environment.CurrentDirectory, lnk = Path.Combine(Ui.NewDir(), "灵利云管家.lnk");
        bool again = false, linked = false;
        UserSetting first = null;
        Func<FrmSetting, string, Control> c = (f, n) => Ui.Find<Control>(f, n);
        Ui ui = Main(m =>
        {
            Ui.Menu(m, "btn_showSettings");
            first = DB_Setting.GetUserSetting(Tester.user_id);
            linked = File.Exists(lnk);
            again = true;
            Ui.Menu(m, "btn_showSettings");
        })
        .On<FrmSetting>(f =>
        {
            Assert.True(((RadioButton)c(f, "Rbtn_Imediately")).Checked);
            ((RadioButton)c(f, "Rbtn_TimeSpan")).Checked = true;
            Ui.Find<CCWin.SkinControl.SkinTextBox>(f, "txtbx_timeSpan").SkinTxt.Text = "0";
            Ui.Click(f, "btn_Submit");
        })
        .OnMessage()
        .On<FrmSetting>(f =>
        {
            Ui.Find<CCWin.SkinControl.SkinTextBox>(f, "txtbx_timeSpan").SkinTxt.Text = "7";
            ((CheckBox)c(f, "chk_autologin")).Checked = true;
            Ui.Click(f, "btn_Submit");
        })
        .On<FrmSetting>(f =>
        {
            Assert.True(((RadioButton)c(f, "Rbtn_TimeSpan")).Checked && ((CheckBox)c(f, "chk_autologin")).Checked);
            Assert.False(c(f, "txtbx_Time_Hour").Enabled);
            Assert.Equal("7", Ui.Find<CCWin.SkinControl.SkinTextBox>(f, "txtbx_timeSpan").SkinTxt.Text);
            ((RadioButton)c(f, "Rbtn_DateTime")).Checked = true;
            Ui.Find<CCWin.SkinControl.SkinTextBox>(f, "txtbx_Time_Hour").SkinTxt.Text = "8";
            Ui.Find<CCWin.SkinControl.SkinTextBox>(f, "txtbx_Time_Min").SkinTxt.Text = "45";
            Ui.Find<CCWin.SkinControl.SkinTextBox>(f, "txtbx_timeSpan").SkinTxt.Text = "";
            ((CheckBox)c(f, "chk_autologin")).Checked = false;
            Ui.Click(f, "btn_Submit");
        }, f => again);
        Environment.CurrentDirectory = Path.GetDirectoryName(lnk);
        try { Run(ui); }
        finally { Environment.CurrentDirectory = cwd; }
        Assert.Equal(new[] { "需要输入大于0的合法数字" }, ui.Messages);
        Assert.True(linked);
        Assert.False(File.Exists(lnk));
        Assert.Equal(SyncMethod.BlockOfTime, first.userSync.Method);
        Assert.Equal(TimeSpan.FromMinutes(7), first.userSync.TimeSpan);
        UserSetting second = DB_Setting.GetUserSetting(Tester.user_id);
        Assert.Equal(SyncMethod.PointOfTime, second.userSync.Method);
        Assert.Equal("08:45", second.userSync.DateTime.ToString("HH:mm"));
        Assert.Equal(TimeSpan.FromMinutes(7), second.userSync.TimeSpan);
    }

    // 迁移 moves the sync folder with its files to an empty folder, and the watcher follows it;
    // one that is not empty, or lies inside the sync folder, is refused; the fields of another
    // method are not read.
    [Fact]
    public void Settings_MovingTheSyncFolder_TakesItsFilesToAnEmptyFolder()
    {
        string root = Save(Ui.NewDir("Sub", "Empty")), full = Ui.NewDir("x"), target = Ui.NewDir();
        File.WriteAllText(Path.Combine(root, "Sub", "a.txt"), "a");
        Func<Form, bool> browser = d => d.GetType().Name == "DialogForm";
        Ui ui = Main(m =>
        {
            Ui.Menu(m, "btn_showSettings");
            Assert.Equal(target, m.FileSystemListView_Main.CurrentFolderPath);
            Assert.Equal(target, Ui.Field<FileSystemWatcher>(m, "fileSystemWatcher").Path);
        })
        .On<FrmSetting>(f => Ui.Click(f, "btn_changeDir"))
        .On<Form>(d => Ui.ChooseFolder(d, full), browser)
        .OnMessage()
        .On<FrmSetting>(f => Ui.Click(f, "btn_changeDir"))
        .On<Form>(d => Ui.ChooseFolder(d, Path.Combine(root, "Empty")), browser)
        .OnMessage()
        .On<FrmSetting>(f => Ui.Click(f, "btn_changeDir"))
        .On<Form>(d => Ui.ChooseFolder(d, target), browser)
        .On<FrmSetting>(f =>
        {
            Ui.Find<CCWin.SkinControl.SkinTextBox>(f, "txtbx_Time_Hour").SkinTxt.Text = "25";
            Ui.Click(f, "btn_Submit");
        }, f => Ui.Find<TextBox>(f, "txtbx_SyncPath").Text == target);
        Run(ui);
        Assert.Equal(new[] { "请将一个空目录设为同步目录", "请迁移到一个非子目录的空目录" }, ui.Messages);
        Assert.Equal("a", File.ReadAllText(Path.Combine(target, "Sub", "a.txt")));
        Assert.Equal("0", new HsTagHelper(Path.Combine(target, "dir.hstag")).ReadFolderId());
        Assert.False(Directory.Exists(root));
        Assert.Equal(target, DB_Setting.GetUserSetting(Tester.user_id).path);
    }

    // The profile shows the account and storage used; an empty name is refused; a picked
    // avatar stays to be saved when an edit is taken back; a new name, phone and avatar are saved
    // on the service and shown in the main window.
    [Fact]
    public void Profile_ShowsTheAccount_AndSavesANewNamePhoneAndAvatar()
    {
        string name = Unique("Profile"), root = Save(Ui.NewDir(name));
        using (FileStream f = File.Create(Path.Combine(root, name, "used.bin"))) f.SetLength(5 << 20);
        string pic = Path.Combine(Ui.NewDir(), "me.png");
        using (Bitmap b = new Bitmap(96, 96))
        {
            using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.FromArgb(10, 200, 30));
            b.Save(pic, ImageFormat.Png);
        }
        Func<FrmUserInfo, string, CCWin.SkinControl.SkinTextBox> box = (f, n) => Ui.Find<CCWin.SkinControl.SkinTextBox>(f, n);
        string[] shown = null;
        int used = -1;
        bool kept = false;
        Ui ui = Main(m => { Synced(m, () => Ui.Menu(m, "btn_Sync")); m.Btn_AvatarPic.PerformClick(); }, exit: false)
            .On<FrmUserInfo>(f =>
            {
                shown = new[] { "txtbx_Name", "txtbx_Email", "txtbx_Phone" }.Select(n => box(f, n).SkinTxt.Text).ToArray();
                Assert.True(box(f, "txtbx_Name").Enabled && box(f, "txtbx_Phone").Enabled);
                used = Ui.Find<ProgressBar>(f, "StorageProgressBar").Value;
                box(f, "txtbx_Name").SkinTxt.Text = " ";
                Ui.Click(f, "btn_Submit");
            })
            .OnMessage()
            .On<FrmUserInfo>(f => Ui.Call(Ui.Find<PictureBox>(f, "Picturebx_Avatar"), "OnClick", EventArgs.Empty))
            .On<Form>(d =>
            {
                All(d).OfType<ComboBox>().First(x => x.DropDownStyle == ComboBoxStyle.DropDown).Text = pic;
                All(d).OfType<Button>().Single(x => x.Text == "Open").PerformClick();
            }, d => d.Text == "请选择您喜欢的头像")
            .On<FrmUserInfo>(f =>
            {
                box(f, "txtbx_Name").SkinTxt.Text = Tester.real_name;
                kept = Ui.Find<Control>(f, "btn_Submit").Visible;
                box(f, "txtbx_Name").SkinTxt.Text = "New Name";
                box(f, "txtbx_Phone").SkinTxt.Text = "13900000002";
                Ui.Click(f, "btn_Submit");
            }, f => Ui.Field<bool>(f, "avatar_changed"))
            .On<FrmMain>(m =>
            {
                Assert.Equal("New Name", m.Text);
                Assert.Equal(Color.FromArgb(10, 200, 30).ToArgb(), ((Bitmap)m.Btn_AvatarPic.Image).GetPixel(48, 48).ToArgb());
                Application.Exit();
            }, m => !Application.OpenForms.OfType<FrmUserInfo>().Any(f => f.Visible));
        int status;
        try
        {
            Run(ui);
            User saved = UserInformation.GetUserInfo(Tester.access_token, out status);
            Assert.Equal(new[] { "New Name", "13900000002" }, new[] { saved.real_name, saved.phone });
        }
        finally { UserInformation.SetUserInfo(Tester.real_name, Tester.phone, Tester.access_token); }
        Assert.Equal(new[] { Tester.real_name, Tester.email, Tester.phone }, shown);
        Assert.Equal((int)(double.Parse(UserInformation.GetUserSpaceInfo(Tester.access_token).percentage) * 10000), used);
        Assert.Equal(new[] { "姓名不能为空！" }, ui.Messages);
        Assert.True(kept);
    }

    // Online the watchdog checks the token and syncs; offline the avatar
    // greys and sync and profile are refused with a message; back online the check syncs again.
    [Fact]
    public void Watchdog_OfflineGreysTheAvatar_AndTheReconnectSyncs()
    {
        string first = Unique("J22a"), later = Unique("J22b"), root = Save(Ui.NewDir(first));
        Ui ui = Main(m =>
        {
            Synced(m, () => Tick(m, "timer_CheckInternet"));
            Assert.Equal("online", m.Btn_AvatarPic.Tag);
            Assert.Contains(Named(first), Folders());
            Online(false);
            Tick(m, "timer_CheckInternet");
            Assert.Equal("offline", m.Btn_AvatarPic.Tag);
            Color grey = ((Bitmap)m.Btn_AvatarPic.Image).GetPixel(2, 2);
            Assert.True(grey.R == grey.G && grey.G == grey.B);
            Item(m, "btn_Syncs");
        }, exit: false)
            .OnMessage(DialogResult.Cancel)
            .On<FrmMain>(m => m.Btn_AvatarPic.PerformClick())
            .OnMessage(DialogResult.Cancel)
            .On<FrmMain>(m =>
            {
                Directory.CreateDirectory(Path.Combine(root, later));
                Online(true);
                Synced(m, () => Tick(m, "timer_CheckInternet"));
                Assert.Equal("online", m.Btn_AvatarPic.Tag);
                Assert.Contains(Named(later), Folders());
                Application.Exit();
            });
        Run(ui);
        Assert.Equal(new[] { "因为网络故障不能进行同步，请稍后再试...", "离线状态下无法获取用户信息，请检查网络状态后重试。" }, ui.Messages);
    }

    // A token the service no longer knows signs the user out to the sign-in window; signed
    // in again, the main window carries on with the new token.
    [Fact]
    public void Watchdog_ATokenTheServiceNoLongerKnows_LeadsToSignIn()
    {
        Save(Ui.NewDir());
        User stale = new User { user_id = Tester.user_id, user_name = Tester.user_name, real_name = Tester.real_name, access_token = Guid.NewGuid().ToString("N") };
        FrmMain main = null;
        bool signedOut = false;
        Run(Main(m =>
        {
            (main = m).CurrentUser = stale;
            Tick(m, "timer_CheckInternet");
        }, exit: false)
            .On<FrmLogin>(f =>
            {
                signedOut = !main.Visible && main.CurrentUser == null;
                Ui.SignIn(f, Ui.Name, Ui.Password);
            })
            .On<FrmMain>(m =>
            {
                Assert.True(UserInformation.CheckUserToken(m.CurrentUser.access_token));
                Application.Exit();
            }, m => m.CurrentUser != null && m.CurrentUser != stale));
        Assert.True(signedOut);
    }

    // 进入Web版 and the help menu's 隐私政策 and 使用条款 open their pages in the browser
    // (through explorer.exe, whose stand-in records them); 关于 shows the About box.
    [Fact]
    public void WebAndHelpLinks_OpenTheirPages_AndAboutShowsTheProgram()
    {
        Save(Ui.NewDir());
        DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(typeof(Ui).Assembly.Location));
        while (!File.Exists(Path.Combine(dir.FullName, "ElveRen.sln"))) dir = dir.Parent;
        string path = Environment.GetEnvironmentVariable("PATH"), log = Environment.GetEnvironmentVariable("ELVEREN_HOST_LOG");
        string mine = Path.Combine(Ui.NewDir(), "hosts.log");
        Environment.SetEnvironmentVariable("PATH", Path.Combine(dir.FullName, "stubs", "hosts") + ":" + path);
        Environment.SetEnvironmentVariable("ELVEREN_HOST_LOG", mine);
        string about = null;
        try
        {
            Run(Main(m =>
            {
                foreach (string item in new[] { "btn_OpenWebSite", "btn_yingsizhengce", "btn_shiyongtiaokuan", "btn_about" })
                    Item(m, item);
            }).On<AboutBox>(a =>
            {
                about = a.Text;
                Ui.Click(a, "btn_OK");
            }));
            Ui.Until(() => File.Exists(mine) && File.ReadAllLines(mine).Length == 3);
        }
        finally
        {
            Environment.SetEnvironmentVariable("PATH", path);
            Environment.SetEnvironmentVariable("ELVEREN_HOST_LOG", log);
        }
        Assert.Equal(new[] { "", "privacy", "terms" }.Select(page => "explorer.exe http://127.0.0.1:8765/" + page), File.ReadAllLines(mine).OrderBy(l => l));
        Assert.Equal("关于 示例云盘", about);
    }
}
