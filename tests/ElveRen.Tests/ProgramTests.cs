/*
 * Drives sign-in, first-run setup, browsing, logout and the tray end to end, either by showing
 * FrmLogin as a dialog or by running the whole program through Ui.Program. Each test begins with
 * Ui.Fresh, given either the sync folder to start from or an empty string for the first-run path.
 * It then chains one step per form, in the order the forms are expected to appear. Whole-program
 * tests end the message loop with Application.Exit from their last step. Asserts placed after Run
 * check what was saved in DB_User, DB_Setting and on disk.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using BusinessLogic;
using ElveRen;
using ElveRen.FileSystemControls;
using LayeredSkin.DirectUI;
using Xunit;
using static BusinessLogic.DBSystem;

/// <summary>
/// The jobs of part 004 as a user does them, through Program.Main or the forms it joins.
/// </summary>
public class ProgramTests
{
    /// <summary>
    /// The later asserts rely on these credentials signing in as user id "1" with real name "Test
    /// User".
    /// </summary>
    const string Name = Ui.Name, Password = Ui.Password;

    // Sign in over the service; the auto sign-in user it saved then signs in by itself.
    [Fact]
    public void SignIn_OverTheService_ThenTheSavedAutoLoginUserSignsInByItself()
    {
        Ui.Fresh("");
        // Both forms are kept outside the lambdas so their CurrentUser can still be read after
        // ShowDialog returns.
        FrmLogin first = null, second = null;
        DialogResult result = DialogResult.None;
        new Ui().On<FrmLogin>(f => Ui.SignIn(f, Name, Password, auto: true))
            .Run(() => result = (first = new FrmLogin()).ShowDialog());
        Assert.Equal(DialogResult.OK, result);
        Assert.Equal(new[] { "1", Name, "Test User" }, new[] { first.CurrentUser.user_id, first.CurrentUser.user_name, first.CurrentUser.real_name });
        Assert.True(UserInformation.CheckUserToken(first.CurrentUser.access_token));

        // The test waits for DB_User to report user "1" before opening the second dialog, so that
        // dialog has a saved auto-login user to find.
        Ui.Until(() => DB_User.GetAutoLoginUser().user_id == "1");
        // No sign-in step is given here, so an OK result can only come from the saved auto-login
        // user. The equal access token shows that user's stored token was used.
        new Ui().Run(() => result = (second = new FrmLogin()).ShowDialog());
        Assert.Equal(DialogResult.OK, result);
        Assert.Equal(first.CurrentUser.access_token, second.CurrentUser.access_token);
    }

    // A wrong password and an empty field are refused with a message; the window stays open.
    // The input box on a form that takes none of its events lets the password box be left and take Enter.
    [Fact]
    public void SignIn_WrongPasswordAndEmptyField_AreRefusedWithAMessage()
    {
        Ui.Fresh("");
        FrmLogin login = null;
        DialogResult result = DialogResult.None;
        // The steps run in order: a wrong password, then an empty user name, then closing. Each
        // refused attempt shows a message, and the same FrmLogin stays up for the next step.
        Ui ui = new Ui().On<FrmLogin>(f => Ui.SignIn(f, Name, "wrong")).OnMessage()
            .On<FrmLogin>(f => Ui.SignIn(f, "", Password)).OnMessage()
            .On<FrmLogin>(f => f.Close());
        ui.Run(() => result = (login = new FrmLogin()).ShowDialog());
        // The messages are compared in order, one per refused attempt: the wrong password first,
        // then the empty field.
        Assert.Equal(new[] { "用户名或密码错误，请重新输入！", "请输入用户名和密码！" }, ui.Messages);
        Assert.NotEqual(DialogResult.OK, result);
        // Because the window was only ever closed, no user was set and the result is not OK.
        Assert.Null(login.CurrentUser);

        // No assert follows. The test passes if OnLeave and an Enter key on the password box of a
        // never-shown input throw nothing. The using block disposes the input.
        using (UserLoginInput input = new UserLoginInput { UserName = Name, Password = Password })
        {
            // The box is found by its control name, so renaming txtbx_Password breaks this lookup.
            Control box = Ui.Find<Control>(input, "txtbx_Password");
            Ui.Call(box, "OnLeave", System.EventArgs.Empty);
            Ui.Call(box, "OnKeyDown", new KeyEventArgs(Keys.Enter));
        }
    }

    // The remembered user name is offered; offline, only the password saved with it signs in.
    [Fact]
    public void SignIn_Offline_AcceptsOnlyTheSavedPassword()
    {
        Ui.Fresh("");
        // The first run signs in with savePwd, and the wait below holds until DB_User can match
        // the name and password that the offline sign-in checks against.
        new Ui().On<FrmLogin>(f => Ui.SignIn(f, Name, Password, savePwd: true)).Run(() => new FrmLogin().ShowDialog());
        Ui.Until(() => DB_User.GetUserInfoByUserNameAndPassword(Name, Password) != null);

        FrmLogin login = null;
        DialogResult result = DialogResult.None;
        // This starts as true, so the Assert.False after Run also fails if the step never ran.
        bool online = true;
        Ui ui = new Ui().On<FrmLogin>(f =>
            {
                // Read inside the step, so it shows the connection is down while FrmLogin is up.
                online = ComputerManager.InternetConnected;
                Assert.Contains(Name, Ui.Find<UserLoginInput>(f, "userLoginInput").UserNames.Cast<string>());
                Ui.SignIn(f, Name, "wrong");
            }).OnMessage()
            .On<FrmLogin>(f => Ui.SignIn(f, Name, Password));
        ui.Run(() => result = (login = new FrmLogin()).ShowDialog(), offline: true);
        Assert.False(online);
        // Only one message appears: the wrong password is refused offline, and the saved password
        // then signs in without one.
        Assert.Equal(new[] { "离线状态下用户名或密码与保存的不一致！" }, ui.Messages);
        Assert.Equal(DialogResult.OK, result);
        Assert.Equal("1", login.CurrentUser.user_id);
    }

    // With a saved sync folder the main window lists its root, loads the avatar, shows the tray.
    [Fact]
    public void MainWindow_WithASavedFolder_ListsItsRootLoadsTheAvatarAndShowsTheTray()
    {
        // The saved folder holds a single subfolder, Docs, which must be the only folder row
        // listed.
        string root = Ui.NewDir("Docs");
        Ui.Fresh(root);
        // The FrmMain step carries a condition that the avatar image is 96 pixels wide, which is
        // this test's only check that the avatar was loaded.
        new Ui().On<FrmLogin>(f => Ui.SignIn(f, Name, Password))
            .On<FrmMain>(m =>
            {
                Assert.Equal("Test User", m.Text);
                Assert.Equal(root, Constant.setting.path);
                Assert.NotNull(Ui.Field<object>(m, "sc"));
                Assert.Equal(new[] { "Docs" }, m.FileSystemListView_Main.tFolders.Select(i => i.Object.Name));
                Assert.True(m.FrmMainNotifyIcon.Visible && Ui.Field<NotifyIcon>(m, "SyncNotifyIcon").Visible);
                // Exit ends the program's message loop so that Run returns.
                Application.Exit();
            }, m => m.Btn_AvatarPic.Image.Width == 96)
            .Run(Ui.Program);
    }

    // First run asks for an empty folder; OK saves it and the main window lists it.
    [Fact]
    public void FirstRun_ChoosingAnEmptyFolder_SavesItAndTheMainWindowListsIt()
    {
        string root = Ui.NewDir();
        // With no saved folder, FrmSetting appears tagged "Initialize". The steps then press
        // change-dir, pick root in the dialog found by the type name DialogForm, and submit once
        // the path box shows root.
        Ui.Fresh("");
        new Ui().On<FrmLogin>(f => Ui.SignIn(f, Name, Password))
            .On<FrmSetting>(s => Ui.Click(s, "btn_changeDir"), s => "Initialize".Equals(s.Tag))
            .On<Form>(d => Ui.ChooseFolder(d, root), d => d.GetType().Name == "DialogForm")
            .On<FrmSetting>(s => Ui.Click(s, "btn_Submit"), s => Ui.Find<TextBox>(s, "txtbx_SyncPath").Text == root)
            .On<FrmMain>(m =>
            {
                Assert.Equal(root, m.FileSystemListView_Main.CurrentFolderPath);
                Assert.Equal("所有同步文件", Ui.Find<FileSystemFileNavigation>(m, "FileSystemNavigation_Main").InnerText);
                Assert.Equal(root, Ui.Field<FileSystemWatcher>(m, "fileSystemWatcher").Path);
                Assert.True(Ui.Field<System.Windows.Forms.Timer>(m, "timer_CheckInternet").Enabled);
                Application.Exit();
            })
            .Run(Ui.Program);
        // Checked after the program ends: the chosen folder is stored for user "1" and a dir.hstag
        // file was written into it.
        Assert.Equal(root, DB_Setting.GetUserSetting("1").path);
        Assert.True(File.Exists(Path.Combine(root, "dir.hstag")));
    }

    // Closing the first-run setup asks whether to quit; Yes ends the program.
    [Fact]
    public void FirstRun_ClosingTheSetup_AsksAndQuits()
    {
        Ui.Fresh("");
        // With DialogResult.Yes given to OnMessage, closing the setup leads to the quit question
        // and ends the program before a FrmMain is shown.
        Ui ui = new Ui().On<FrmLogin>(f => Ui.SignIn(f, Name, Password))
            .On<FrmSetting>(s => s.Close())
            .OnMessage(DialogResult.Yes);
        ui.Run(Ui.Program);
        Assert.Equal(new[] { "确定要退出应用程序吗？" }, ui.Messages);
        // Hidden FrmMain instances could still be listed in OpenForms, so only visible ones count.
        Assert.Empty(Application.OpenForms.OfType<FrmMain>().Where(m => m.Visible));
    }

    // Double-click opens a folder; the breadcrumb and the home button go back.
    [Fact]
    public void Browse_DoubleClickOpensAFolder_BreadcrumbAndHomeGoBack()
    {
        // This builds nested A and B under a fresh root. The rows are named by full path, so a and
        // b are what the Single lookup matches.
        string root = Ui.NewDir(Path.Combine("A", "B"));
        string a = Path.Combine(root, "A"), b = Path.Combine(a, "B");
        Ui.Fresh(root);
        new Ui().On<FrmLogin>(f => Ui.SignIn(f, Name, Password))
            .On<FrmMain>(m =>
            {
                var list = m.FileSystemListView_Main;
                var nav = Ui.Find<FileSystemFileNavigation>(m, "FileSystemNavigation_Main");
                foreach (string folder in new[] { a, b })
                {
                    // Single throws if the row for this folder is missing or appears twice.
                    DuiBaseControl row = list.ListBox.Items.Cast<DuiBaseControl>().Single(r => r.Name == folder);
                    // Raising the protected OnDoubleClick with a click count of 2 acts like a real
                    // double-click without any mouse input.
                    Ui.Call(row, "OnDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                    Assert.Equal(folder, list.CurrentFolderPath);
                }
                Assert.Equal("B", nav.InnerText);
                ToolStripItem[] crumbs = Ui.Field<ContextMenuStrip>(nav, "FileSystemNavigationListStrip").Items.Cast<ToolStripItem>().ToArray();
                // The breadcrumb lists the current folder first and the root label last, so
                // crumbs[1] is A.
                Assert.Equal(new[] { "B", "A", "所有同步文件" }, crumbs.Select(i => i.Text));
                crumbs[1].PerformClick();
                Assert.Equal(a, list.CurrentFolderPath);
                Ui.Click(nav, "btn_Home");
                Assert.Equal(root, list.CurrentFolderPath);
                Assert.Equal("所有同步文件", nav.InnerText);
                Application.Exit();
            })
            .Run(Ui.Program);
    }

    // Log out from the tray; signing in again brings the main window back.
    [Fact]
    public void Logout_ShowsTheSignIn_AndTheMainWindowReturnsForTheNewSignIn()
    {
        string root = Ui.NewDir();
        Ui.Fresh(root);
        FrmMain main = null;
        bool hidden = false, again = false;
        // With auto: true an auto-login user is saved, so the end of the test can check that
        // logout cleared it.
        new Ui().On<FrmLogin>(f => Ui.SignIn(f, Name, Password, auto: true))
            .On<FrmMain>(m => Ui.Menu(main = m, "btn_logout"))
            .On<FrmLogin>(f =>
            {
                // This is captured while the second FrmLogin is up: FrmMain must be hidden, have
                // no tray icon and hold no user.
                hidden = !main.Visible && !main.FrmMainNotifyIcon.Visible && main.CurrentUser == null;
                // again limits the last FrmMain step to the window shown after the second sign-in,
                // not the first.
                again = true;
                Ui.SignIn(f, Name, Password);
            })
            .On<FrmMain>(m =>
            {
                Assert.Equal("1", m.CurrentUser.user_id);
                Assert.True(m.FrmMainNotifyIcon.Visible);
                Assert.Equal(root, m.FileSystemListView_Main.CurrentFolderPath);
                Application.Exit();
            }, m => again)
            .Run(Ui.Program);
        Assert.True(hidden);
        // After logout the saved auto-login user has an empty id.
        Assert.Equal("", DB_User.GetAutoLoginUser().user_id);
    }

    // The close box and Ctrl+Alt+Q hide; the tray shows; the tray's exit asks and quits.
    [Fact]
    public void ShowHideAndExit_FromTheTrayTheCloseBoxAndCtrlAltQ()
    {
        Ui.Fresh(Ui.NewDir());
        FrmMain main = null;
        Ui ui = new Ui().On<FrmLogin>(f => Ui.SignIn(f, Name, Password))
            .On<FrmMain>(m =>
            {
                (main = m).Close();
                Assert.False(m.Visible || m.IsDisposed);
                Ui.Call(m.FrmMainNotifyIcon, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                Assert.True(m.Visible);
                Ui.CtrlAltQ(m);
                // The hide after Ctrl+Alt+Q is waited for rather than checked at once.
                Ui.Until(() => !m.Visible);
                Ui.Menu(m, "btn_showMain");
                Assert.True(m.Visible);
                // The tray's exit asks the quit question. Once Yes is answered, the form is
                // disposed, which is checked after Run.
                Ui.Menu(m, "btn_exit");
            })
            .OnMessage(DialogResult.Yes);
        ui.Run(Ui.Program);
        Assert.Equal(new[] { "确定要退出应用程序吗？" }, ui.Messages);
        Assert.True(main.IsDisposed);
    }
}
