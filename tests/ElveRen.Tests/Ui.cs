using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using BusinessEntity;
using ElveRen;
using LayeredSkin.DirectUI;
using QuaneTix;
using QuaneTix.Custom;
using Xunit;
using static BusinessLogic.DBSystem;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the program's own forms on a UI thread of the test, as a user would: each step waits for
/// a form to show and then acts on it from the form's message loop, so modal dialogs (ShowDialog,
/// MessageBox) are answered where they block. The process's LocalApplicationData (XDG_DATA_HOME)
/// and Mono registry live in a temp folder; the service is the shared CloudServerFixture.
/// </summary>
class Ui
{
    public const string Name = CloudServerFixture.UserName, Password = CloudServerFixture.Password;
    static readonly string Dir = Path.Combine(Path.GetTempPath(), "er-tests-" + Guid.NewGuid().ToString("N"));
    static int count;

    readonly Queue<Func<bool>> steps = new Queue<Func<bool>>();
    public readonly List<string> Messages = new List<string>();

    static Ui()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Dir, "data"));
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "registry"));
        AppDomain.CurrentDomain.DomainUnload += (s, e) => { try { Directory.Delete(Dir, true); } catch (Exception) { } };
        CloudServerFixture.Start();
        // The X connection is opened here, before any test thread leaves the network.
        using (Form form = new Form()) { form.CreateControl(); }
    }

    /// <summary>When a visible T shows (and when(form) holds), act(form) runs once in its loop.</summary>
    public Ui On<T>(Action<T> act, Func<T, bool> when = null) where T : Form
    {
        steps.Enqueue(() =>
        {
            T form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible && (when == null || when(f)));
            if (form == null) return false;
            form.BeginInvoke((Action)(() => act(form)));
            return true;
        });
        return this;
    }

    /// <summary>A CustomMessageBox or MessageBox: its text is kept, and it is answered.</summary>
    public Ui OnMessage(DialogResult answer = DialogResult.OK)
    {
        return On<Form>(box =>
        {
            CustomMessageBox custom = box as CustomMessageBox;
            Messages.Add(custom != null ? custom.Message : (string)Field<object>(box, "msgbox_text"));
            box.DialogResult = answer;
        }, box => box is CustomMessageBox || box.GetType().Name == "MessageBoxForm");
    }

    /// <summary>Runs body on a new UI thread (without network when offline) while the steps play.</summary>
    public void Run(Action body, bool offline = false)
    {
        Exception error = null;
        Thread thread = new Thread(() =>
        {
            ThreadExceptionEventHandler failed = (s, e) => { error = error ?? e.Exception; Application.Exit(); };
            Application.ThreadException += failed;
            try
            {
                // CLONE_NEWNET: this thread alone sees a network without interfaces.
                if (offline) Assert.Equal(0, unshare(0x40000000));
                using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    DateTime end = DateTime.Now.AddSeconds(40);
                    timer.Tick += (s, e) =>
                    {
                        // Once failed or late, every tick exits again: nested loops each take one quit.
                        if (error == null && DateTime.Now > end) error = new TimeoutException(steps.Count + " steps left");
                        if (error != null) Application.Exit();
                        else if (steps.Count > 0 && steps.Peek()()) steps.Dequeue();
                    };
                    timer.Start();
                    body();
                }
            }
            catch (Exception ex) { error = error ?? ex; }
            finally { Application.ThreadException -= failed; }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        thread.Join();
        if (error != null) ExceptionDispatchInfo.Capture(error is TargetInvocationException ? error.InnerException : error).Throw();
        Assert.Empty(steps);
    }

    /// <summary>Program.Main, as the program starts.</summary>
    public static void Program()
    {
        typeof(FrmMain).Assembly.EntryPoint.Invoke(null, null);
    }

    /// <summary>No saved user, and the tester's sync folder set to root ("" = first run).</summary>
    public static void Fresh(string root)
    {
        DB_User.SaveUserInfo(new User { user_id = CloudServerFixture.UserId }, false, false);
        DB_Setting.SaveUserSetting(new UserSetting { user_id = CloudServerFixture.UserId, path = root });
    }

    public static string NewDir(params string[] subfolders)
    {
        string dir = Path.Combine(Dir, "sync" + Interlocked.Increment(ref count));
        Directory.CreateDirectory(dir);
        foreach (string sub in subfolders) Directory.CreateDirectory(Path.Combine(dir, sub));
        return dir;
    }

    public static void SignIn(FrmLogin login, string name, string password, bool savePwd = false, bool auto = false)
    {
        UserLoginInput input = Find<UserLoginInput>(login, "userLoginInput");
        input.UserName = name;
        input.Password = password;
        Find<CheckBox>(login, "chk_SavePwd").Checked = savePwd;
        Find<CheckBox>(login, "chk_AutoLogin").Checked = auto;
        Click(login, "btn_Login");
    }

    /// <summary>The named button; a CustomButton forwards its inner button's click as BtnClick.</summary>
    public static void Click(Control parent, string name)
    {
        Control c = Find<Control>(parent, name);
        ((Button)(c is CustomButton ? c.Controls[0] : c)).PerformClick();
    }

    /// <summary>The main window's list row of the file or folder name.</summary>
    public static DuiBaseControl Row(FrmMain m, string name) { return m.FileSystemListView_Main.ListBox.Items.Single(r => Path.GetFileName(r.Name) == name); }

    /// <summary>A click on a row or one of its parts, as the list hands it on.</summary>
    public static void Click(DuiBaseControl el, MouseButtons button = MouseButtons.Left, int clicks = 1)
    {
        Call(el, clicks == 2 ? "OnDoubleClick" : "OnClick", new MouseEventArgs(button, clicks, 5, 5, 0));
    }

    public static void Open(FrmMain m, string folder) { Click(Row(m, folder), clicks: 2); }

    /// <summary>An item of the main window's tray menu.</summary>
    public static void Menu(FrmMain main, string name)
    {
        main.FrmMainNotifyIcon.ContextMenuStrip.Items[name].PerformClick();
    }

    public static T Find<T>(Control parent, string name) where T : Control
    {
        return (T)parent.Controls.Find(name, true).Single();
    }

    public static T Field<T>(object o, string name)
    {
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null) return (T)f.GetValue(o);
        }
        throw new MissingFieldException(o.GetType().Name, name);
    }

    public static void Call(object o, string method, params object[] args)
    {
        o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
    }

    /// <summary>
    /// Waits, pumping the UI thread's messages when on it. A test's own thread is a pool thread and
    /// pumps none: it would run the messages of a window the program made on that thread before.
    /// </summary>
    public static void Until(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(30);
        while (!done())
        {
            Assert.True(DateTime.Now < end, "timed out");
            if (!Thread.CurrentThread.IsThreadPoolThread) Application.DoEvents();
            Thread.Sleep(20);
        }
    }

    /// <summary>Mono's folder browser (a DialogForm): picks path as its tree would, and presses OK.</summary>
    public static void ChooseFolder(Form dialog, string path)
    {
        TreeView tree = All(dialog).OfType<TreeView>().Single();
        Field<FolderBrowserDialog>(tree, "parentDialog").SelectedPath = path;
        All(dialog).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
    }

    static IEnumerable<Control> All(Control c)
    {
        return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
    }

    /// <summary>Ctrl+Alt+Q sent to the window as X key events, which Mono takes as typed keys.</summary>
    public static void CtrlAltQ(Form form)
    {
        IntPtr display = XOpenDisplay(IntPtr.Zero);
        uint[] keys = { XKeysymToKeycode(display, (IntPtr)0xffe3), XKeysymToKeycode(display, (IntPtr)0xffe9), XKeysymToKeycode(display, (IntPtr)0x71) };
        // press Control_L, Alt_L, q; release q, Alt_L, Control_L (state: Control 4, Mod1 8)
        foreach (var (type, key, state) in new[] { (2, 0, 0u), (2, 1, 4u), (2, 2, 12u), (3, 2, 12u), (3, 1, 12u), (3, 0, 4u) })
        {
            XKeyEvent e = new XKeyEvent { type = type, display = display, window = form.Handle, same_screen = 1, keycode = keys[key], state = state };
            XSendEvent(display, form.Handle, false, (IntPtr)3, ref e);
        }
        XFlush(display);
        XCloseDisplay(display);
    }

    [StructLayout(LayoutKind.Sequential, Size = 192)]
    struct XKeyEvent
    {
        public int type;
        public IntPtr serial;
        public int send_event;
        public IntPtr display, window, root, subwindow, time;
        public int x, y, x_root, y_root;
        public uint state, keycode;
        public int same_screen;
    }

    [DllImport("libc", SetLastError = true)] static extern int unshare(int flags);
    [DllImport("libX11")] static extern IntPtr XOpenDisplay(IntPtr name);
    [DllImport("libX11")] static extern int XCloseDisplay(IntPtr display);
    [DllImport("libX11")] static extern uint XKeysymToKeycode(IntPtr display, IntPtr keysym);
    [DllImport("libX11")] static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, ref XKeyEvent e);
    [DllImport("libX11")] static extern int XFlush(IntPtr display);
}
