/*
 * Runs the main window of a sync client. It lists the local sync folder, lets the user create,
 * upload, rename, copy, move and delete files and folders there, and drives a background
 * synchronisation with a server. Load calls initialiseSettings, which settles CurrentSettings.path
 * and starts the watcher and both timers, then builds a SyncController and shows the root. The
 * sync timer and the connection timer both lead into btn_Sync_Click, which starts the
 * BackgroundWorker; DoWork runs the controller, and RunWorkerCompleted stamps lastSyncTime, sends
 * notices and rebuilds the list. CurrentDirectoryInfo, NavagationItems, the clipboard and isCopy
 * are state shared between navigation and the file operations, and FileSystemListView_ShowItems
 * rebuilds the list from disk for whichever folder is current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using CCWin;
using LayeredSkin.DirectUI;
using QuaneTix;
using System.IO;
using static QuaneTix.IxrarixResourses;
using BusinessLogic;
using static BusinessLogic.DBSystem;
using BusinessEntity.Helper;
using BusinessEntity;
using MisayaLog;
using static BusinessLogic.MixedFileSystem;
using BusinessLogic.Helper;
using BusinessLogic.Sync;
using LayeredSkin.Controls;
using ElveRen.Properties;
namespace ElveRen
{
    public partial class FrmMain : CCSkinMain
    {
        /// <summary>
        /// Each toolbar button has an On and an Off image. The MouseEnter and MouseLeave handlers
        /// near the end swap between them, so each pair must stay matched to its button.
        /// </summary>
        private Image Delete_Off = IxrarixResourses.ToolBar.Delete_Off;
        private Image Delete_On = IxrarixResourses.ToolBar.Delete_On;
        private Image Sync_On = IxrarixResourses.ToolBar.Sync_Btn_On;
        private Image Sync_Off = IxrarixResourses.ToolBar.Sync_Btn_Off;
        private Image NewFolder_On = IxrarixResourses.ToolBar.NewFolder_On;
        private Image NewFolder_Off = IxrarixResourses.ToolBar.NewFolder_Off;
        private Image NewFile_On = IxrarixResourses.ToolBar.NewFile_On;
        private Image NewFile_Off = IxrarixResourses.ToolBar.NewFile_Off;
        private Image UpLoad_On = IxrarixResourses.ToolBar.UpLoad_Btn_On;
        private Image UpLoad_Off = IxrarixResourses.ToolBar.UpLoad_Btn_Off;
        /// <summary>
        /// Looks up icons by key, such as "folder_shared", "pptx" or "txt", and by file name. The
        /// icons are used in dialogs and message boxes.
        /// </summary>
        FileIcons fileImage = new FileIcons();
        /// <summary>
        /// Supplies the application name and the web addresses opened from the tray menu.
        /// </summary>
        Settings appSetting = new Settings();
        /// <summary>
        /// Replaced with a new instance whenever the user, the sync folder or the token changes: in
        /// Load, after a new login and after settings are saved. Upload, delete, version lookup and
        /// the sync worker all go through whichever instance is current.
        /// </summary>
        SyncController sc;
        /// <summary>
        /// Created in Load. FileSystemListView_ShowItems and the watcher handlers use it to keep
        /// filtered names out of the list and out of refreshes.
        /// </summary>
        FileSystemFilter filter;
        /// <summary>
        /// Its Tag is reset to an empty string in Load and again after a new login.
        /// </summary>
        FrmLogin frmLogin = new FrmLogin();
        /// <summary>
        /// Holds at most one settings window. Every place that opens a new one closes and disposes
        /// the previous one first.
        /// </summary>
        FrmSetting frmSetting;
        FrmUserInfo frmUserInfo;
        /// <summary>
        /// Stays true until the token has been checked once while online. timer_CheckInternet sets
        /// it back to true whenever the connection drops, so the token is checked again, and a sync
        /// started, each time the connection returns.
        /// </summary>
        bool isNeedCheckToken = true;


        /// <summary>
        /// Filled by initialiseSettings from the stored settings, or by FrmSetting, which receives
        /// this form. Its path is the root for everything the list, the watcher and the sync
        /// controller work on.
        /// </summary>
        public UserSetting CurrentSettings = new UserSetting();
        /// <summary>
        /// Set to null during logout and replaced by the login dialog's user. Its user_id,
        /// access_token and real_name are read throughout the form.
        /// </summary>
        public BusinessEntity.User CurrentUser = new BusinessEntity.User();

        /// <summary>
        /// Starts at form creation and is restamped only when a sync completes. A BlockOfTime
        /// interval is therefore counted from the last finished sync, not from the last start.
        /// </summary>
        DateTime lastSyncTime = DateTime.Now;

        /// <summary>
        /// Backing field that the timer, btn_Sync_Click and the hover handlers read directly.
        /// Writing through isOnSync also refreshes the tray text.
        /// </summary>
        private bool _isOnSync;
        /// <summary>
        /// Setting this also rewrites the main tray tooltip. True shows the in-progress text; false
        /// shows the time in lastSyncTime, so that time has to be updated before the value goes
        /// false.
        /// </summary>
        private bool isOnSync
        {
            get
            {
                return _isOnSync;
            }
            set
            {
               
                if (value == true)      //正在同步中
                {
                    _isOnSync = value;
                    this.MainFormStatusText = "正在同步...";
                  
                }
                else                   //处于闲置状态
                {
                    _isOnSync = value;
                    this.MainFormStatusText = "上次同步时间:" + lastSyncTime.ToShortTimeString();
                }
            }
        }
        /// <summary>
        /// Drives the tray and toolbar animation in FlashSyncNotifyIcon, even when no sync is
        /// running. CaculateTaskCount sets it from a task count, and Uploadfiles sets it after
        /// handing a file to the controller.
        /// </summary>
        bool rotate = false;




        /// <summary>
        /// SetStyles runs after InitializeComponent, so its back colour and paint styles override
        /// the designer's values.
        /// </summary>
        public FrmMain()
        {
            InitializeComponent();
            SetStyles();
        }

        /// <summary>
        /// Keeps the window above others and puts the user's real name in the caption. The avatar
        /// Tag starts empty, so timer_CheckInternet treats its first online or offline check as a
        /// change.
        /// </summary>
        private void FrmMain_Load(object sender, EventArgs e)
        {
            this.TopMost = true;
            this.Text = CurrentUser.real_name;
            Btn_AvatarPic.Tag = "";
            frmLogin.Tag = "";
            //检查或设置或初始化同步设置
            //设置文件过滤器
            //初始化文件同步控制器
            //设置文件夹浏览导航
            initialiseSettings();
            // Setup cancelled: the application is exiting, there is no folder to show.
            if (CurrentSettings.path == null) { return; }
            // Created before the list is first shown, because FileSystemListView_ShowItems and the
            // watcher handlers call it.
            filter = new FileSystemFilter();

            // The controller receives the worker and three callbacks: ExceptionCallBackMethods for
            // folder errors, CaculateTaskCount for the task count and MakeNotice for balloon
            // notices.
            sc = new SyncController(CurrentUser.user_id, CurrentSettings.path, CurrentUser.access_token, backgroundWorker_DoFileSystemSyncJob, ExceptionCallBackMethods, CaculateTaskCount, MakeNotice);
            // ParsePath, isShared and isRoot compare against RootPath, so it must match
            // CurrentSettings.path before the first listing.
            FileSystemListView_Main.RootPath = CurrentSettings.path;
            FileSystemNavigation_Main_BackRootPath(sender, e);
            LoadAvatarAsync();  //异步加载头像
            // The height is the working area less 100 pixels, and the window sits 50 pixels from
            // the right and bottom edges. For a 1920 by 1040 working area and the designer width
            // of 350, the height is 940 and the location is (1520, 50).
            this.Height = Screen.PrimaryScreen.WorkingArea.Size.Height - 100;
            int location_x = Screen.PrimaryScreen.WorkingArea.Size.Width - this.Width - 50;
            int location_y = Screen.PrimaryScreen.WorkingArea.Size.Height - this.Height - 50;
            this.SetDesktopLocation(location_x, location_y);
        }

        /// <summary>
        /// Any close other than Application.Exit only hides the window. The close box and Alt+F4
        /// therefore send the app to the tray, and the timers keep running.
        /// </summary>
        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.ApplicationExitCall)
            {
                e.Cancel = true;
                this.Hide();
            }
            else
            {
                // Hidden first: Mono finalizes the tray icons again at exit, when X is gone.
                FrmMainNotifyIcon.Visible = false;
                SyncNotifyIcon.Visible = false;
                this.Dispose();
            }
        }

        /// <summary>
        /// Sets which tray menu items are enabled just before the menu opens. With no logged-in
        /// user most entries are disabled. With a user, settings is enabled, and sync and the
        /// transfer list follow the connection state at that moment.
        /// </summary>
        private void NotifyIconMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            //判断用户
            if (CCWin.SkinControl.GeneralUtil.IsNullOrEmpty(CurrentUser.user_id))
            {
                btn_showSettings.Enabled = false;
                btn_Sync.Enabled = false;
                btn_showTranslist.Enabled = false;
                btn_logout.Enabled = false;
                btn_SyncCancel.Enabled = false;
            }
            else
            {
                btn_showSettings.Enabled = true;
                if (!ComputerManager.InternetConnected)
                {
                    btn_Sync.Enabled = false;
                    btn_showTranslist.Enabled = false;
                }
                else
                {
                    btn_Sync.Enabled = true;
                    btn_showTranslist.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Runs whenever the main window is hidden, whether by the close box, the hotkey or logout.
        /// It then closes the user info window, and the settings window if it is showing.
        /// </summary>
        private void FrmMain_VisibleChanged(object sender, EventArgs e)
        {
            //主界面隐藏，则关闭设置界面
            if (this.Visible == false)
            {
                if (frmUserInfo != null)
                {
                    frmUserInfo.Close();
                }
                if (frmSetting != null)
                {
                    if (frmSetting.Visible == true)
                    {
                        frmSetting.Close();
                        frmSetting.Dispose();
                        frmSetting = null;
                    }
                }
            }
        }

        /// <summary>
        /// Stops background activity before the user is cleared: the sync timer, the worker, the
        /// controller's task window, the connection timer and the watcher. It then saves the user
        /// info, hides the tray icons and shows a fresh login dialog modally. OK rebuilds the
        /// settings, controller and view for the new user; any other answer disposes the form and
        /// exits.
        /// </summary>
        private void btn_logout_Click(object sender, EventArgs e)
        {
            timer_DoSync.Enabled = false;
            backgroundWorker_DoFileSystemSyncJob.CancelAsync();
            sc.CloseTaskRunnerForm();
            UserInformation.SaveUserInfoAsync(CurrentUser, true, false, "");
            FrmMainNotifyIcon.ShowBalloonTip(100, lastSyncTime.ToShortTimeString(), "已经注销:\r\n" + CurrentUser.user_name, ToolTipIcon.None);
            this.timer_CheckInternet.Enabled = false;
            this.fileSystemWatcher.EnableRaisingEvents = false;
            FrmMainNotifyIcon.Visible = false;
            SyncNotifyIcon.Visible = false;
            
            // CurrentUser stays null until a new login succeeds. timer_DoSync and
            // timer_CheckInternet both dereference it, and both were disabled above.
            CurrentUser = null;
            Btn_AvatarPic.Image = IxrarixResourses.UserAvatars.DefaultAvatar;
            this.Hide();
            
            // This local FrmLogin shadows the frmLogin field; only the dialog's CurrentUser is
            // taken from it.
            FrmLogin frmLogin = new FrmLogin();
            if (DialogResult.OK == frmLogin.ShowDialog())
            {
                CurrentUser = frmLogin.CurrentUser;
                this.Text = CurrentUser.real_name;
                LoadAvatarAsync();
                this.frmLogin.Tag = "";
                // Reruns the folder check for the new user. Through watchAndSyncCurrentFolder or
                // the first-use settings path, it restarts the watcher and both timers.
                initialiseSettings();
                FrmMainNotifyIcon.Visible = true;
                SyncNotifyIcon.Visible = true;
                sc = new SyncController(CurrentUser.user_id, CurrentSettings.path, CurrentUser.access_token, backgroundWorker_DoFileSystemSyncJob, ExceptionCallBackMethods, CaculateTaskCount, MakeNotice);
                FileSystemListView_Main.RootPath = CurrentSettings.path;
                FileSystemNavigation_Main_BackRootPath(sender, e);
                // Same right-edge placement as Load, but 100 pixels from the bottom instead of 50.
                // The height set in Load is kept.
                int location_x = Screen.PrimaryScreen.WorkingArea.Size.Width - this.Width - 50;
                int location_y = Screen.PrimaryScreen.WorkingArea.Size.Height - this.Height - 100;
                this.SetDesktopLocation(location_x, location_y);
                this.Show();
                this.Activate();
            }
            else
            {
                //处理退出事件
                this.Dispose(true);
                // Reached when the login dialog is dismissed without OK; the application ends
                // here.
                this.Close();
                Application.Exit();
            }
        }

        /// <summary>
        /// Setting Visible to false before Show lets the double click restore the window whether it
        /// was hidden or already open. Activate then gives it focus.
        /// </summary>
        private void ElveRenNotifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.Visible = false;
            this.Show();
            this.Activate();
        }

        /// <summary>
        /// Closes any settings window before asking, and exits only on Yes. Application.Exit
        /// reaches FrmMain_FormClosing with ApplicationExitCall, which lets the form really close
        /// instead of hiding.
        /// </summary>
        private void btn_exit_Click(object sender, EventArgs e)
        {
            //退出，关闭设置界面
            if (this.frmSetting != null)
            {
                frmSetting.Close();
                frmSetting.Dispose();
                frmSetting = null;
               
            }
            var result = MessageBox.Show(this, "确定要退出应用程序吗？", appSetting.App_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result.Equals(DialogResult.Yes))
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Shows the window without activating it, unlike the tray double click, which also calls
        /// Activate.
        /// </summary>
        private void btn_showMain_Click(object sender, EventArgs e)
        {
            this.Show();
        }

        /// <summary>
        /// Opens a fresh modal settings window owned by this form. On OK, the watcher, a new
        /// controller, the list root and the view are all pointed at CurrentSettings.path as it now
        /// stands.
        /// </summary>
        private void btn_Settings_Click(object sender, EventArgs e)
        {
            //显示设置窗口，关闭之前打开的设置窗口
            if (this.frmSetting != null)
            {
                frmSetting.Close();
                frmSetting.Dispose();
                frmSetting = null;
            }
            frmSetting = new FrmSetting(this);
            frmSetting.Text = appSetting.App_Name + "设置";
            frmSetting.Tag = "settings";
            if (DialogResult.OK == frmSetting.ShowDialog(this))
            {
                // 重新设置监听文件夹
                fileSystemWatcher.Path = CurrentSettings.path;
                sc = new SyncController(CurrentUser.user_id, CurrentSettings.path, CurrentUser.access_token, backgroundWorker_DoFileSystemSyncJob, ExceptionCallBackMethods, CaculateTaskCount, MakeNotice);
                FileSystemListView_Main.RootPath = CurrentSettings.path;
                FileSystemNavigation_Main_BackRootPath(sender, e);
            }
        }

        #region 新建文件与文件夹
        /// <summary>
        /// Asks for a name, refuses one that matches a listed item ignoring case, and then creates
        /// the folder. Online, the server creates it first and returns the FolderObject from which
        /// the local folder is built; offline, only the local directory is made. The icon and the
        /// shared flag come from the dir.hstag file of the folder being shown, and fall back to
        /// personal when it cannot be read.
        /// </summary>
        private void btn_NewFolder_Click(object sender, EventArgs e)
        {
            //创建文件夹 依据当前是共享还是个人文件夹来设置
            //只在客户端创建文件夹，不在服务器上创建文件夹
            Image image = null;
            // Stays empty when the tag cannot be read, and the new folder is then marked as not
            // shared.
            string isshared = string.Empty;
            try
            {
                string tag_path = Path.Combine(FileSystemListView_Main.CurrentFolderPath, "dir.hstag");
                HsTagHelper tag = new HsTagHelper(tag_path);
                isshared = tag.ReadFolderIsShared();
                if (isshared == "1")
                {
                    image = fileImage["folder_shared"];
                }
                else
                {
                    image = fileImage["folder_personal"];
                }
            }
            catch
            {
                image = fileImage["folder_personal"];
            }
            FrmNewObjName frmFolderIsNew = new FrmNewObjName("新建文件夹", image);
            frmFolderIsNew.isFolder = true;
            if (DialogResult.OK == frmFolderIsNew.ShowDialog())
            {
                string inputStr = frmFolderIsNew.txtbx_Name.Text.Trim();
                //获取显示的对象名称
                bool isExist = false;
                // Each list row keeps its display name in its first child label. The comparison
                // ignores case, so "Docs" and "docs" count as the same name.
                foreach (DuiBaseControl item in this.FileSystemListView_Main.ListBox.Items)
                {
                    DuiLabel lb = (DuiLabel)item.Controls[0];
                    if (string.Compare(inputStr, lb.Text, true) == 0)
                    {
                        isExist = true;
                    }
                }
                if (isExist == true)
                {
                    CustomMessageBox customMessageBox = new CustomMessageBox();
                    customMessageBox.Title = "警告";
                    customMessageBox.Message = "存在同名文件夹，请重新输入！";
                    customMessageBox.ShowDialog();
                }
                else
                {
                    //在线状态下创建文件夹
                    if (ComputerManager.InternetConnected)
                    {
                        // The new folder's parent on the server is the id of the folder being
                        // shown.
                        string parent_id = FileSystemListView_Main.CurrentFolderId;
                        CloudFolderOperations mfo = new CloudFolderOperations(CurrentUser.user_id,
                                                                            CurrentUser.access_token,
                                                                            CurrentSettings.path,
                                                                            ExceptionCallBackMethods);
                        LocalFolderOperations localfo = new LocalFolderOperations(CurrentUser.user_id, CurrentSettings.path);
                        FolderObject fobj = new FolderObject();
                        try
                        {
                            // 在服务器建立对应文件夹
                            fobj = mfo.CreateFolder(parent_id, inputStr);
                            if (isshared == "1")
                            {
                                fobj.isshared = "1";
                            }
                            else
                            {
                                fobj.isshared = "0";
                            }
                            // Forward slashes in both paths become backslashes before the local
                            // folder is created from them.
                            fobj.sync_path = fobj.sync_path.Replace("/", "\\");
                            fobj.path = fobj.path.Replace("/", "\\");
                            if (fobj != null)
                            {
                                // 到本地建立文件夹
                                localfo.CreateFolder(fobj);
                                DirectoryInfo di = new DirectoryInfo(FileSystemListView_Main.CurrentFolderPath);
                                FileSystemListView_ShowItems(di);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A server-side duplicate is recognised by its message text. The box
                            // closes itself after 5 seconds, and Retry starts the whole dialog
                            // again through a recursive call.
                            if (ex.Message.Contains("Folder already exists"))
                            {
                                CustomMessageBox customMessageBox = new CustomMessageBox();
                                customMessageBox.AutoCloseBox = true;
                                customMessageBox.AutoCloseTimeout = 5;
                                customMessageBox.Title = "新建文件夹失败";
                                customMessageBox.Message = "新建文件夹：" + inputStr + "\r\n失败，已经存在服务器，无法新建.";
                                customMessageBox.Buttons = MessageBoxButtons.RetryCancel;
                                customMessageBox.ShowDialog();
                                if (customMessageBox.DialogResult == DialogResult.Retry)
                                {
                                    btn_NewFolder_Click(sender, e);
                                }
                            }
                            else
                            {
                                LogHelper.WriteLog(this.GetType(), ex);
                            }
                        }
                    }
                        //离线状态下创建文件夹
                    else
                    {
                        // Offline, the folder is made on disk only, under the folder being shown.
                        string nsp = Path.Combine(FileSystemListView_Main.CurrentFolderPath, inputStr);
                        try
                        {
                            Directory.CreateDirectory(nsp);
                            DirectoryInfo di = new DirectoryInfo(FileSystemListView_Main.CurrentFolderPath);
                            FileSystemListView_ShowItems(di);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.WriteLog(this.GetType(), ex);
                        }
                    }
                }
            }
        }

        #region 新建文件
        private void btn_NewFile_Click(object sender, EventArgs e)
        {
            // Shows the new-file menu above the toolbar. The y offset is minus the menu's own
            // height, and the x offset of one button width puts it over the second button.
            NewFileMenuStrip.Show(this.ToolStripMain, btn_NewFolder.Width, -this.NewFileMenuStrip.Height);
        }
        #endregion

        /// <summary>
        /// Lets the user pick files and drops any over 5 GB, and on the free package any over 1 GB.
        /// The rest are copied and uploaded away from the window's thread.
        /// </summary>
        private void btn_Upload_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofdlg = new OpenFileDialog();
            List<FileInfo> files = new List<FileInfo>();
            ofdlg.CheckFileExists = true;
            ofdlg.Multiselect = true;
            ofdlg.Title = "选择需要上传的文件";
            if (DialogResult.OK == ofdlg.ShowDialog())
            {
                foreach (string fullname in ofdlg.FileNames)
                {
                    //获取文件大小
                    FileInfo f = new FileInfo(fullname);
                    double fileSize = 0;
                    // Dividing bytes by 1024 three times gives gigabytes. 6,442,450,944 bytes is
                    // 6.0 and is refused; 1,610,612,736 bytes is 1.5 and is refused only when
                    // package_id is "0".
                    fileSize = (((double)f.Length / 1024) / 1024) / 1024;
                    if (fileSize > 5)
                    {
                        CustomMessageBox customMessageBox = new CustomMessageBox();
                        customMessageBox.Title = "警告";
                        customMessageBox.Message = f.Name + System.Environment.NewLine + "文件大小超过5G，暂不支持上传！";
                        customMessageBox.ShowDialog();
                        continue;
                    }

                    // Constant.packageInfo is set by initialiseSettings when the package request
                    // returns status "200".
                    if (fileSize > 1 && Constant.packageInfo.package_id == "0")
                    {
                        CustomMessageBox customMessageBox = new CustomMessageBox();
                        customMessageBox.Title = "警告";
                        customMessageBox.Message = f.Name + System.Environment.NewLine +"免费版无法上传超过1G大小的文件！";
                        customMessageBox.ShowDialog();
                        continue;
                    }
                    files.Add(f);
                }
                UploadfilesHandle uploadFilesHandle = new UploadfilesHandle(Uploadfiles);
                // Upload runs on a thread-pool thread through BeginInvoke so the dialog returns at
                // once. The completion callback refreshes the list on the window's thread.
                uploadFilesHandle.BeginInvoke(files, result =>//方法执行完成后会自动刷新列表
                {
                    FileSystemListView_ShowItems(CurrentDirectoryInfo);
                }, "");
            }
        }
        /// <summary>
        /// Signature for Uploadfiles, so it can be started with BeginInvoke.
        /// </summary>
        private delegate void UploadfilesHandle(List<FileInfo> files);

        /// <summary>
        /// Deletes the checked files and folders. Items that another program has open are looked
        /// for first; if there are any, nothing is deleted. An empty selection or a declined
        /// confirmation also stops here, and the delete itself runs on a thread-pool thread through
        /// DelObjs.
        /// </summary>
        private void btn_Delete_Click(object sender, EventArgs e)
        {
            //删除选中对象，需要客户端与服务器端都删除
            //不能删除文件夹本身
            List<FileInfo> Files = FileSystemListView_Main.SelectedFiles;
            List<DirectoryInfo> Folders = FileSystemListView_Main.SelectedFolders;
            List<string> UnEditFiles = new List<string>();
            List<string> UnEditFolders = new List<string>();

            //处理被打开的文件
            Files = DealOccupiedFile(Files, ref UnEditFiles);
            Folders = DealOccupiedFolder(Folders, ref UnEditFolders);
            if (UnEditFiles.Count() + UnEditFolders.Count() > 0)
            {
                CustomMessageBox customMessageBox = new CustomMessageBox();
                customMessageBox.Title = "提醒";
                customMessageBox.Message = "检查是否有文件已经被打开";
                customMessageBox.ShowDialog();
                return;
            }

            if (Files.Count == 0 && Folders.Count == 0)
            {
                CustomMessageBox customMessageBox = new CustomMessageBox();
                customMessageBox.Title = "警告";
                customMessageBox.Message = "删除前请选择对应的文件或文件夹！";
                customMessageBox.ShowDialog();
                return;
            }

            CustomMessageBox deletceCustomMessageBox = new CustomMessageBox();
            deletceCustomMessageBox.Title = "警告";
            deletceCustomMessageBox.Message = "将删除指定的内容，请确认该操作！";
            deletceCustomMessageBox.Buttons = MessageBoxButtons.OKCancel;
            deletceCustomMessageBox.ShowDialog();
            if (deletceCustomMessageBox.DialogResult == DialogResult.OK)
            {
                DelObjsHandle del = new DelObjsHandle(this.DelObjs);
                // The delete runs on a thread-pool thread. Both DelObjs and this callback refresh
                // the list on the window's thread.
                del.BeginInvoke(Files, Folders, result =>//方法执行完成后会自动刷新列表
                {
                    FileSystemListView_ShowItems(CurrentDirectoryInfo);
                }
                    , "");
            }
        }

        /// <summary>
        /// Signature for DelObjs, so it can be started with BeginInvoke.
        /// </summary>
        private delegate void DelObjsHandle(List<FileInfo> files, List<DirectoryInfo> dirs);
        /// <summary>
        /// Runs on a thread-pool thread. Each file is first copied, overwriting, into the folder
        /// being shown; a file that fails to copy is logged and skipped. Online, each copied file
        /// is then handed to the controller under the current folder id; offline, the copies stay
        /// local.
        /// </summary>
        private void Uploadfiles(List<FileInfo> files)
        {
            List<string> uploadfiles = new List<string>();
            foreach (FileInfo fileInfo in files)
            {
                try
                {
                    var destinationPath = Path.Combine(this.FileSystemListView_Main.CurrentFolderPath, fileInfo.Name);
                    File.Copy(fileInfo.FullName, destinationPath, true);
                    uploadfiles.Add(destinationPath);
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog(this.GetType(), ex);
                }
            }
            if (ComputerManager.InternetConnected)
            {
                foreach (string fileFullName in uploadfiles)
                {
                    try
                    {
                        // Read from the list view for each file. Both the controller and a
                        // non-empty id are required; otherwise the file is only copied.
                        string parent_id = this.FileSystemListView_Main.CurrentFolderId;
                        System.IO.FileInfo fi = new System.IO.FileInfo(fileFullName);
                        // 当前文件夹ID不为空，当前对象SyncController不为空
                        if (!CCWin.SkinControl.GeneralUtil.IsNull(sc) && !CCWin.SkinControl.GeneralUtil.IsNullOrEmpty(parent_id))
                        {
                            sc.UpLoadFile(fi, parent_id);
                            // Starts the toolbar and tray animation. CaculateTaskCount sets it
                            // back to false when it receives a count of zero.
                            rotate = true;
                        }
                    }
                    catch (Exception ex)
                    { 
                        LogHelper.WriteLog(this.GetType(), ex);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so the error box and the final redraw go to the window's
        /// thread through Invoke. Online, each item is removed from the server first, its database
        /// rows only when the server delete returns true, and its local copy whatever the server
        /// answered. Offline, only the database rows and the local copies are removed.
        /// </summary>
        private void DelObjs(List<FileInfo> files, List<DirectoryInfo> folders)
        {
            //在线删除
            if (ComputerManager.InternetConnected)
            {
                // One try covers the whole loop. An exception on one item skips every item after
                // it, and the user is told so.
                try
                {
                    foreach (FileInfo fileInfo in files)
                    {
                        // The file's server id comes from FileInfos built on the local file.
                        FileInfos fs = new FileInfos(fileInfo);
                        string file_id = fs.file_id;
                        #region 删除服务器的文件
                        if (sc.cloudfileOp.DeleteFile(file_id))
                        {
                            DB_File.Delete(file_id, CurrentUser.user_id);
                        }
                        #endregion
                        #region 删除本地文件
                        // The local delete does not depend on the server result above; a failed
                        // local delete is only logged.
                        if (MisayaLog.FileUtility.ForceDeleteFile(fileInfo.FullName))
                        {
                            LogHelper.WriteInfo(this.GetType(), "删除本地文件成功。 File_id=" + file_id + " File_name=" + fileInfo.Name);
                        }
                        else
                        {
                            LogHelper.WriteLog(this.GetType(), "删除本地文件失败。 File_id=" + file_id + " File_name=" + fileInfo.Name);
                            LogHelper.WriteInfo(this.GetType(), "删除本地文件(" + fileInfo.Name + ")失败。");
                            
                        }
                        #endregion
                    }

                    foreach (DirectoryInfo folderInfo in folders)
                    {
                        FolderInfos fs = new FolderInfos(folderInfo);
                        string folder_id = fs.id;
                        string originalPath = folderInfo.FullName;
                        #region 删除服务器文件夹并清楚数据库
                        if (sc.cloudfolderOp.DeleteFolder(folder_id))
                        {
                            // Removes the file and folder rows of every subfolder as well as the
                            // folder's own, so the database keeps no rows under the deleted path.
                            FolderCollection allsonfolders = FolderInfos.GetAllSonFolders(originalPath,true,false);
                            foreach (FolderObject folderobj in allsonfolders)
                            {
                                DB_File.DeleteFileInFolder(folderobj.folder_id, CurrentUser.user_id);
                                DB_Folder.Delete(folderobj.folder_id, CurrentUser.user_id);
                            }
                            DB_File.DeleteFileInFolder(folder_id, CurrentUser.user_id);
                            DB_Folder.Delete(folder_id, CurrentUser.user_id);
                        }
                        #endregion
                        #region 删除本地文件夹
                        if (MisayaLog.FileUtility.ForceDeleteFolder(folderInfo.FullName))
                        {
                            LogHelper.WriteInfo(this.GetType(), "删除本地文件夹成功。 Folder_id=" + folder_id + " Folder_name=" + folderInfo.Name);
                        }
                        else
                        {
                            LogHelper.WriteLog(this.GetType(), "删除本地文件夹失败。 Folder_id=" + folder_id + " Folder_name=" + folderInfo.Name);
                            LogHelper.WriteInfo(this.GetType(), "删除本地文件夹(" + folderInfo.Name + ")失败。");
                            
                        }
                        #endregion
                    }
                }
                catch(Exception dex)
                {
                    LogHelper.WriteLog(this.GetType(), "在线状态下删除对象错误:btn_Delete_Click(sender,e);");
                    LogHelper.WriteLog(this.GetType(), dex);
                    this.Invoke(new MethodInvoker(() => new CustomMessageBox { Title = "警告", Message = "删除未全部完成，请检查！" }.ShowDialog()));
                    
                }
               
            }
            //离线情况下删除
            else
            {
                try
                {
                    //删除本地文件
                    foreach (FileInfo fileInfo in files)
                    {
                        if (MisayaLog.FileUtility.ForceDeleteFile(fileInfo.FullName))
                        {
                            LogHelper.WriteInfo(this.GetType(), "删除本地文件成功。 File_name=" + fileInfo.Name);
                        }
                        else
                        {
                            LogHelper.WriteLog(this.GetType(), "删除本地文件失败。 File_name=" + fileInfo.Name);
                            LogHelper.WriteInfo(this.GetType(), "删除本地文件(" + fileInfo.Name + ")失败。");
                            
                        }
                    }

                    //删除本地文件夹
                    foreach (DirectoryInfo folderInfo in folders)
                    {
                        //处理数据库中的内容
                        FolderCollection allsonfolders = FolderInfos.GetAllSonFolders(folderInfo.FullName, true, false);
                        // Offline, database rows are removed without any server call, for each
                        // subfolder and then the folder itself, before the folder is deleted from
                        // disk.
                        foreach (FolderObject folderobj in allsonfolders)
                        {
                            DB_File.DeleteFileInFolder(folderobj.folder_id, CurrentUser.user_id);
                            DB_Folder.Delete(folderobj.folder_id, CurrentUser.user_id);
                        }
                        FolderInfos folderinfo = new FolderInfos(folderInfo);
                        string folderId = folderinfo.id;
                        DB_File.DeleteFileInFolder(folderId, CurrentUser.user_id);
                        DB_Folder.Delete(folderId, CurrentUser.user_id);
                        if (MisayaLog.FileUtility.ForceDeleteFolder(folderInfo.FullName))
                        {
                            LogHelper.WriteInfo(this.GetType(), "删除本地文件夹成功。 Folder_name=" + folderInfo.Name);
                        }
                        else
                        {
                            LogHelper.WriteInfo(this.GetType(), "删除本地文件夹失败。 Folder_name=" + folderInfo.Name);
                            LogHelper.WriteInfo(this.GetType(), "删除本地文件夹(" + folderInfo.Name + ")失败。");
                            
                        }
                    }
                }
                catch(Exception dex)
                {
                    LogHelper.WriteLog(this.GetType(), "离线状态下删除对象错误:btn_Delete_Click(sender,e);");
                    LogHelper.WriteLog(this.GetType(), dex);
                }
            }
            // Redraws the list from its current rows on the window's thread. The BeginInvoke
            // callback in btn_Delete_Click then rebuilds the rows from disk.
            this.Invoke(new MethodInvoker(FileSystemListView_Main.ReFleshUI));
        }
        #endregion

        #region 新创建office文件
        /// <summary>
        /// Copies a template from the Office folder beside the executable into the folder being
        /// shown, under a name the user enters. The extension is added unless the name already ends
        /// in it, ignoring case: "plan" becomes "plan.pptx", "plan.PPTX" stays, and "plan.v2"
        /// becomes "plan.v2.pptx". An existing file is overwritten only after OK.
        /// </summary>
        private void btn_New_Office_PPT_Click(object sender, EventArgs e)
        {
            string tempfile = AppDomain.CurrentDomain.BaseDirectory + @"Office/新建 Microsoft PowerPoint 演示文稿.pptx";
            FrmNewObjName newobjname = new FrmNewObjName("请输入文件名", fileImage["pptx"]);
            if (DialogResult.OK.Equals(newobjname.ShowDialog()))
            {
                string filename = newobjname.FileName;
                string ext = System.IO.Path.GetExtension(tempfile);
                // Splitting on dots only shows whether the name has any extension; GetExtension
                // below decides whether it is the right one.
                string[] strarry = filename.Split('.');
                if (strarry.Length >= 2)
                {
                    string nameext = Path.GetExtension(filename);
                    if (!nameext.Equals(ext, StringComparison.OrdinalIgnoreCase))
                    {
                        filename = filename + ext;
                    }
                }
                else
                {
                    filename = filename + ext;
                }
                string destinationPath = Path.Combine(FileSystemListView_Main.CurrentFolderPath, filename);
                try
                {
                    // Cancel leaves the existing file and the list untouched.
                    if (File.Exists(destinationPath))
                    {
                        DialogResult drdlg = MessageBox.Show("已经存在该文件，是否覆盖", "是否覆盖", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                        if (drdlg.Equals(DialogResult.Cancel))
                        {
                            return;
                        }
                        else
                        {
                            File.Copy(tempfile, destinationPath, true);
                        }
                    }
                    else
                    {
                        File.Copy(tempfile, destinationPath, true);
                    }
                    DirectoryInfo di = new DirectoryInfo(FileSystemListView_Main.CurrentFolderPath);
                    FileSystemListView_ShowItems(di);
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog(this.GetType(), ex);
                }
            }
        }

        /// <summary>
        /// Same steps as the presentation handler, with the spreadsheet template and its extension.
        /// </summary>
        private void btn_New_Office_XLS_Click(object sender, EventArgs e)
        {
            string tempfile = AppDomain.CurrentDomain.BaseDirectory + @"Office/新建 Microsoft Excel 工作表.xlsx";
            FrmNewObjName newobjname = new FrmNewObjName("请输入文件名", fileImage["xlsx"]);
            if (DialogResult.OK.Equals(newobjname.ShowDialog()))
            {
                string filename = newobjname.FileName;
                string ext = System.IO.Path.GetExtension(tempfile);
                string[] strarry = filename.Split('.');
                if (strarry.Length >= 2)
                {
                    string nameext = Path.GetExtension(filename);
                    if (!nameext.Equals(ext, StringComparison.OrdinalIgnoreCase))
                    {
                        filename = filename + ext;
                    }
                }
                else
                {
                    filename = filename + ext;
                }
                string destinationPath = Path.Combine(FileSystemListView_Main.CurrentFolderPath, filename);
                try
                {
                    if (File.Exists(destinationPath))
                    {
                        DialogResult drdlg = MessageBox.Show("已经存在该文件，是否覆盖", "是否覆盖", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                        if (drdlg.Equals(DialogResult.Cancel))
                        {
                            return;
                        }
                        else
                        {
                            File.Copy(tempfile, destinationPath, true);
                        }
                    }
                    else
                    {
                        File.Copy(tempfile, destinationPath, true);
                    }
                    DirectoryInfo di = new DirectoryInfo(FileSystemListView_Main.CurrentFolderPath);
                    FileSystemListView_ShowItems(di);
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog(this.GetType(), ex);
                }
            }
        }

        /// <summary>
        /// Same steps with the document template. Unlike the other three, the refresh sits outside
        /// the try, so it also runs after a logged copy error.
        /// </summary>
        private void btn_New_Office_DOC_Click(object sender, EventArgs e)
        {
            string tempfile = AppDomain.CurrentDomain.BaseDirectory + @"Office/新建 Microsoft Word 文档.docx";
            FrmNewObjName newobjname = new FrmNewObjName("请输入文件名", fileImage["docx"]);
            if (DialogResult.OK.Equals(newobjname.ShowDialog()))
            {
                string filename = newobjname.FileName;
                string ext = System.IO.Path.GetExtension(tempfile);
                string[] strarry = filename.Split('.');
                if (strarry.Length >= 2)
                {
                    string nameext = Path.GetExtension(filename);
                    if (!nameext.Equals(ext, StringComparison.OrdinalIgnoreCase))
                    {
                        filename = filename + ext;
                    }
                }
                else
                {
                    filename = filename + ext;
                }

                string destinationPath = Path.Combine(FileSystemListView_Main.CurrentFolderPath, filename);
                try
                {
                    if (File.Exists(destinationPath))
                    {
                        DialogResult drdlg = MessageBox.Show("已经存在该文件，是否覆盖", "是否覆盖", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                        if (drdlg.Equals(DialogResult.Cancel))
                        {
                            return;
                        }
                        else
                        {
                            File.Copy(tempfile, destinationPath, true);
                        }
                    }
                    else
                    {
                        File.Copy(tempfile, destinationPath, true);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog(this.GetType(), ex);
                }
                DirectoryInfo di = new DirectoryInfo(FileSystemListView_Main.CurrentFolderPath);
                FileSystemListView_ShowItems(di);
            }
        }

        /// <summary>
        /// Same steps with the plain text template.
        /// </summary>
        private void btn_New_Office_TXT_Click(object sender, EventArgs e)
        {
            string tempfile = AppDomain.CurrentDomain.BaseDirectory + @"Office/新建文本文档.txt";
            FrmNewObjName newobjname = new FrmNewObjName("请输入文件名", fileImage["txt"]);
            if (DialogResult.OK.Equals(newobjname.ShowDialog()))
            {
                string filename = newobjname.FileName;
                string ext = System.IO.Path.GetExtension(tempfile);
                string[] strarry = filename.Split('.');
                if (strarry.Length >= 2)
                {
                    string nameext = Path.GetExtension(filename);
                    if (!nameext.Equals(ext, StringComparison.OrdinalIgnoreCase))
                    {
                        filename = filename + ext;
                    }
                }
                else
                {
                    filename = filename + ext;
                }

                string destinationPath = Path.Combine(FileSystemListView_Main.CurrentFolderPath, filename);
                try
                {
                    if (File.Exists(destinationPath))
                    {
                        DialogResult drdlg = MessageBox.Show("已经存在该文件，是否覆盖", "是否覆盖", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                        if (drdlg.Equals(DialogResult.Cancel))
                        {
                            return;
                        }
                        else
                        {
                            File.Copy(tempfile, destinationPath, true);
                        }
                    }
                    else
                    {
                        File.Copy(tempfile, destinationPath, true);
                    }
                    DirectoryInfo di = new DirectoryInfo(FileSystemListView_Main.CurrentFolderPath);
                    FileSystemListView_ShowItems(di);
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog(this.GetType(), ex);
                }
            }
        }
        #endregion


        #region 状态栏相关

        #region 同步和主窗口状态文本
        /// <summary>
        /// Write-only text of the sync tray icon, which shows the next sync time or the progress.
        /// </summary>
        private string SyncFormStatusText
        {
            set
            {
                SyncNotifyIcon.Text = value;
            }
        }

        /// <summary>
        /// Builds the main tray tooltip from the app name, the user's real name and the given
        /// status. CurrentUser must not be null when this is set.
        /// </summary>
        private string MainFormStatusText
        {
            set
            {
                this.FrmMainNotifyIcon.Text = appSetting.App_Name+"\r\n用户："+CurrentUser.real_name+"\r\n" + value;
            }
        }
        #endregion
        #endregion

        #region Start：网络检查 头像获取


        /// <summary>
        /// Runs every 5 seconds. Online, it checks the token once per connected stretch: a rejected
        /// token logs the user out, and an accepted one restores the colour avatar if needed and
        /// starts a sync. Offline, it rearms the token check and greys the avatar once, using the
        /// button's Tag to remember which state is shown.
        /// </summary>
        private void timer_CheckInternet_Tick(object sender, EventArgs e)
        {
            //当网络正常的情况下
            if (ComputerManager.InternetConnected)
            {
                // After the first successful check, nothing else runs here while the connection
                // stays up.
                if (!this.isNeedCheckToken) { return; }
                //验证用户有效性
                if (!UserInformation.CheckUserToken(CurrentUser.access_token))
                {
                    btn_logout_Click(sender, e);
                    return;
                }
                isNeedCheckToken = false;
                //这里处理头像问题
                if (!this.Btn_AvatarPic.Tag.ToString().Equals("online"))
                {
                    // Invoke runs the avatar download on the button's thread. The Tag becomes
                    // "online" only when an image arrives, so a failed download is tried again the
                    // next time the connection returns.
                    this.Btn_AvatarPic.Invoke(new Action(() => 
                    {
                        var image = UserInformation.GetUserAvatar(this.CurrentUser.user_id,this.CurrentUser.access_token);
                        if (image != null)
                        {
                            this.Btn_AvatarPic.Image = image;
                            this.Btn_AvatarPic.Tag = "online";
                        }
                    }));
                    this.Text = this.CurrentUser.real_name;
                }
                  // Each reconnect also starts a sync, subject to the guards in btn_Sync_Click.
                  btn_Sync_Click(sender,e);
            }
            
            //当网络不正常的情况下，这里用户处理离线问题
            else
            {
                this.isNeedCheckToken = true;
                // Greys the avatar only when the Tag is not already "offline", so repeated offline
                // ticks do not process an image that is already grey.
                if (this.Btn_AvatarPic.Tag != null && !this.Btn_AvatarPic.Tag.ToString().Equals("offline"))
                {
                    this.Btn_AvatarPic.Invoke(new Action(() =>
                    {
                        this.Btn_AvatarPic.Image = this.SetGreyAvatar(this.Btn_AvatarPic);
                        this.Btn_AvatarPic.Tag = "offline";
                    }));
                }
            }
        }

        /// <summary>
        /// Returns a grey copy of the button's image, pixel by pixel; the image must be a Bitmap.
        /// iType selects the weighted formula 0.7 R + 0.2 G + 0.1 B, each term truncated, so (100,
        /// 200, 50) gives 70 + 40 + 5 = 115. Color.FromArgb with three values makes every result
        /// pixel fully opaque.
        /// </summary>
        private Bitmap SetGreyAvatar(CCWin.SkinControl.SkinButton btn)
        {
            int iHeight = btn.Image.Height;
            int iWidth = btn.Image.Width;
            Bitmap newBitMap = new Bitmap(iWidth, iHeight);
            Bitmap oldBitMap = (Bitmap)btn.Image;
            {
                Color pixel;
                for (int x = 0; x < iWidth; x++)
                    for (int y = 0; y < iHeight; y++)
                    {
                        pixel = oldBitMap.GetPixel(x, y);
                        int r, g, b, Result = 0;
                        r = pixel.R;
                        g = pixel.G;
                        b = pixel.B;
                        int iType = 2;

                        switch (iType)
                        {
                            case 0://平均值法
                                Result = ((r + g + b) / 3);
                                break;
                            case 1://最大值法
                                Result = r > g ? r : g;
                                Result = Result > b ? Result : b;
                                break;
                            case 2://加权平均值法
                                Result = (int)(0.7 * r) + (int)(0.2 * g) + (int)(0.1 * b);
                                break;
                        }

                        newBitMap.SetPixel(x, y, Color.FromArgb(Result, Result, Result));
                    }
                return newBitMap;
            }
        }
        #endregion End

        #region 初始化设置 检查同步方式 设置同步相关内容

        /// <summary>
        /// Watches the sync folder of CurrentSettings and starts the sync and connection timers.
        /// </summary>
        private void watchAndSyncCurrentFolder()
        {
            fileSystemWatcher.Path = CurrentSettings.path;
            // Both timers start here, so sync polling and connection checks begin only once a sync
            // folder is known.
            timer_DoSync.Enabled = true;
            timer_CheckInternet.Enabled = true;
            fileSystemWatcher.EnableRaisingEvents = true;
            // Only file name changes are reported. Creating, deleting and renaming files raise
            // events, while writes to a file and directory name changes do not.
            fileSystemWatcher.NotifyFilter = NotifyFilters.FileName;
        }

        /// <summary>
        /// 初始化同步设置
        /// </summary>
        private void initialiseSettings()
        {
            //初始化：本地配置
            UserSetting userSetting = DB_Setting.GetUserSetting(this.CurrentUser.user_id);
            // A stored path that is empty means first use for this user. The tray icons and hotkey
            // are turned off while a modal settings window asks for the folder, and Cancel exits
            // the application.
            if (CCWin.SkinControl.GeneralUtil.IsNullOrEmpty(userSetting.path))
            {
                frmSetting = new FrmSetting(this);
                FrmMainNotifyIcon.Visible = false;
                SyncNotifyIcon.Visible = false;
                hotKey_ShowMain.Enabled = false;
                frmSetting.Text = "请进行" + appSetting.App_Name + "初始化设置，并设置同步文件夹";
                frmSetting.Tag = "Initialize";
                DialogResult drl = frmSetting.ShowDialog();
                if (drl == DialogResult.Cancel)
                {
                    Application.Exit();
                }
                else
                {
                    FrmMainNotifyIcon.Visible = true;
                    SyncNotifyIcon.Visible = true;
                    hotKey_ShowMain.Enabled = true;
                    // FrmSetting has set CurrentSettings.
                    watchAndSyncCurrentFolder();
                }
            }
            else
            {
                // A stored path that no longer exists is recreated, with a hidden dir.hstag file
                // marking it as folder id "0" with empty path info, and is then used as usual.
                if (Directory.Exists(userSetting.path))
                {
                    CurrentSettings = userSetting;
                    watchAndSyncCurrentFolder();
                }
                else
                {
                    Directory.CreateDirectory(userSetting.path);
                    string folderTagFile = Path.Combine(userSetting.path, "dir.hstag");
                    HsTagHelper hsTagHelper = new HsTagHelper(folderTagFile);
                    hsTagHelper.SetFolderId("0");
                    hsTagHelper.SetFolderId("0");
                    hsTagHelper.SetFolderPathInfo("");
                    File.SetAttributes(folderTagFile, FileAttributes.Hidden);
                    CurrentSettings = userSetting;
                    watchAndSyncCurrentFolder();
                }
            }

            // FileSystemListView_ShowItems and dealFolderObjectCollection read the root from
            // Constant.setting. The three file collections start empty for each user.
            Constant.setting = CurrentSettings;
            Constant.fileobjUpCollection = new List<FileObject>();
            Constant.fileobjDownCollection = new List<FileObject>();
            Constant.fileobjFilterCollection = new List<FileObject>();
            // Package info is fetched only when online, and a status other than "200" is logged.
            // In either of those cases Constant.packageInfo is not assigned here.
            if (ComputerManager.InternetConnected)
            {
                string tempres = BusinessDataWork.User.GetPackageInfo(CurrentUser.access_token);
                ResponseGenericModule.Responese<PackageInfo> resPackage = JsonSerializeHelper.DeserializeFromJson<ResponseGenericModule.Responese<PackageInfo>>(tempres);
                if (resPackage.statusCode == "200")
                {
                    Constant.packageInfo = resPackage.result;
                }
                else
                {
                    LogHelper.WriteLog(this.GetType(), " [" + DateTime.Now.ToString("H:mm:ss") + "] 获取当前用户套餐信息时出错");
                }
            }
        }

        #endregion

        #region 轮询同步 手动同步
        /// <summary>
        /// 定时轮循同步
        /// </summary>
        private void timer_DoSync_Tick(object sender, EventArgs e)
        {
            // This timer keeps the designer's default interval of 100 ms, so the icon animates at
            // that rate and the checks below run on every tick. They return early while a sync
            // runs, when offline, with no user or settings, or when the folder is missing.
            FlashSyncNotifyIcon();
            if (_isOnSync) { return; }
            //没有连接到互联网不轮询服务器
            if (!ComputerManager.InternetConnected)
            {
                return;
            }
            //当没有登录的时候，不进行轮循服务器的操作
            if (this.CurrentUser.user_id == null)
            {
                return;
            }
            //当没有同步配置的时候，不进行轮循服务器的操作
            if (this.CurrentSettings.user_id == null)
            {
                return;
            }
            //没有设定同步文件夹
            if (!Directory.Exists(CurrentSettings.path))
            {
                return;
            }

            // BlockOfTime syncs once lastSyncTime plus the configured TimeSpan has passed. With a
            // last sync at 10:00 and 30 minutes, ticks before 10:30 only update the tooltip, and
            // the first tick at or after 10:30 starts a sync.
            switch (CurrentSettings.userSync.Method)
            {
                case SyncMethod.BlockOfTime:
                    //通过最后更新时间加上时间间隔得出下一个同步时间
                    DateTime next = this.lastSyncTime + CurrentSettings.userSync.TimeSpan;
                    DateTime cur = DateTime.Now;
                    // The whole time is compared: hour and minute alone miss a later hour or day.
                    if (cur >= next)
                    {
                        btn_Sync_Click(sender, e);
                    }
                    else
                    {
                        SyncFormStatusText = appSetting.App_Name+"\r\n下次同步时间：" + next.ToShortTimeString();
                    }
                    break;
                //设定在某时开始执行同步
                case SyncMethod.PointOfTime:
                    // PointOfTime acts only during the configured hour and minute. Inside that
                    // minute it syncs unless lastSyncTime already falls in the same minute today.
                    // With 08:15 configured and a sync finished at 08:15:05, later ticks in that
                    // minute only show the next time, while a last sync from yesterday starts one
                    // at once.
                    if (CurrentSettings.userSync.DateTime.Hour == System.DateTime.Now.Hour)
                    {
                        if (CurrentSettings.userSync.DateTime.Minute == System.DateTime.Now.Minute)
                        {
                            if (this.lastSyncTime.Date == System.DateTime.Now.Date)
                            {
                                if (this.lastSyncTime.Hour == System.DateTime.Now.Hour)
                                {
                                    if (this.lastSyncTime.Minute == System.DateTime.Now.Minute)
                                    {
                                        SyncFormStatusText = appSetting.App_Name + "\r\n下次同步时间：" + CurrentSettings.userSync.DateTime.ToShortTimeString();
                                    }
                                    else
                                    {
                                        btn_Sync_Click(sender, e);
                                    }
                                }
                                else
                                {
                                    btn_Sync_Click(sender, e);
                                }
                            }
                            else
                            {
                                btn_Sync_Click(sender, e);
                            }
                        }
                    }
                    break;
                //默认为无附加处理
                default:
                    break;
            }
        }

        /// <summary>
        /// 点击同步按钮 的默认方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void btn_Sync_Click(object sender, EventArgs e)
        {
            // Offline, a retry box is shown and Retry calls this handler again. Online, the worker
            // starts only when no sync is flagged and the worker exists and is not busy.
            if (!ComputerManager.InternetConnected)
            {
                CustomMessageBox customMessageBox = new CustomMessageBox();
                customMessageBox.Title = "网络故障";
                customMessageBox.Message = "因为网络故障不能进行同步，请稍后再试...";
                customMessageBox.Buttons = MessageBoxButtons.RetryCancel;
                customMessageBox.ShowDialog();
                if (customMessageBox.DialogResult == DialogResult.Retry)
                {
                    btn_Sync_Click(sender, e);
                }
                return;
            }
            // The flag and IsBusy are both checked: the flag is set inside DoWork, so a worker
            // that has just started may not have set it yet.
            if (_isOnSync)
            {
                return;
            }
            if (CCWin.SkinControl.GeneralUtil.IsNull(backgroundWorker_DoFileSystemSyncJob))
            {
                return;
            }
            if (backgroundWorker_DoFileSystemSyncJob.IsBusy)
            {
                return;
            }
            if (!CCWin.SkinControl.GeneralUtil.IsNull(backgroundWorker_DoFileSystemSyncJob) && !backgroundWorker_DoFileSystemSyncJob.IsBusy  )
            {
                // The worker raises DoWork on a thread-pool thread.
                backgroundWorker_DoFileSystemSyncJob.RunWorkerAsync();
            }
        }
        #endregion End


        #region 后台同步方法 DoWork 口 同步进度 同步完成-刷新列表、时间显示、Email发送

        /// <summary>
        /// Runs on the worker thread. It queues an avatar refresh, flags the sync through isOnSync
        /// so the tray text changes, and lets the controller do the work.
        /// </summary>
        private void backgroundWorker_DoFileSystemSyncJob_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                LoadAvatarAsync();
                this.isOnSync = true;
                sc.DoSync();
            }
            catch (Exception error)
            {
                // Errors are logged and swallowed; a cancel asked for during the sync is reported as one.
                LogHelper.WriteLog(typeof(SyncController), error);//记录异常信息
            }
            e.Cancel = backgroundWorker_DoFileSystemSyncJob.CancellationPending;
        }

        /// <summary>
        /// 同步进度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker_DoFileSystemSyncJob_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState must not be null, because it is turned into text. The percentage and the
            // current item replace the sync tray text.
            SyncFormStatusText = "进度:" + e.ProgressPercentage.ToString() + "%\r\n当前:" + e.UserState.ToString();
        }

        /// <summary>
        /// 同步完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker_DoFileSystemSyncJob_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A sync started by a timer completes on a worker thread; its balloon and list belong to the window.
            if (InvokeRequired && IsHandleCreated) { Invoke(new RunWorkerCompletedEventHandler(backgroundWorker_DoFileSystemSyncJob_RunWorkerCompleted), sender, e); return; }
            try
            {
                // e.Result is not read: it throws for a cancelled run.
                // lastSyncTime is stamped before isOnSync is cleared, because the setter builds
                // the idle tooltip from lastSyncTime.
                this.lastSyncTime = System.DateTime.Now;
                isOnSync = false;
                if (e.Cancelled)
                {
                    // 文件同步过程取消了
                    this.SyncNotifyIcon.ShowBalloonTip(100, lastSyncTime.ToShortTimeString(), "同步失败,已取消", ToolTipIcon.Warning);
                }
                else
                {
                    // 文件同步过程完成
                    this.SyncNotifyIcon.ShowBalloonTip(100, lastSyncTime.ToShortTimeString(), "同步完成", ToolTipIcon.None);
                }
                //处理上传的文件
                #region 处理上传的文件 发送Email
                if (Constant.fileobjUpCollection.Count() > 0)
                {
                    //处理上传
                    bool issend = false;
                    // Each list of transferred files gets its folder ids resolved and is passed to
                    // the controller with "" for uploads or "download" for downloads. A false
                    // result shows a warning balloon, and the list is replaced with a new empty
                    // one either way.
                    issend = sc.sendEmailAfterLoad(dealFolderObjectCollection(Constant.fileobjUpCollection), "");
                    if (!issend)
                    {
                        this.SyncNotifyIcon.ShowBalloonTip(100, lastSyncTime.ToShortTimeString(), "上传文件时通知邮件发送失败，请检查", ToolTipIcon.Warning);
                    }
                    Constant.fileobjUpCollection = new List<FileObject>();
                }
                #endregion
                //处理下载的文件
                #region 处理下载的文件 发送Email
                if (Constant.fileobjDownCollection.Count() > 0)
                {
                    //处理Down
                    bool issend = false;
                    issend = sc.sendEmailAfterLoad(dealFolderObjectCollection(Constant.fileobjDownCollection), "download");
                    if (!issend)
                    {
                        this.SyncNotifyIcon.ShowBalloonTip(100, lastSyncTime.ToShortTimeString(), "下载文件时通知邮件发送失败，请检查", ToolTipIcon.Warning);
                    }
                    Constant.fileobjDownCollection = new List<FileObject>();
                }
                #endregion
                // Rebuilds the list from disk, so files the sync brought in appear.
                FileSystemListView_ShowItems(CurrentDirectoryInfo);
            }
            catch (Exception error)
            {
                LogHelper.WriteLog(typeof(SyncController), error);//记录异常信息
            }
        }

        /// <summary>
        /// 取消同步
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_SyncCancel_Click(object sender, EventArgs e)
        {
            // CancelAsync only sets CancellationPending, which DoWork copies into e.Cancel;
            // SyncAbort is also called on the controller.
            if (!CCWin.SkinControl.GeneralUtil.IsNull(backgroundWorker_DoFileSystemSyncJob))
            {
                this.backgroundWorker_DoFileSystemSyncJob.CancelAsync();
                this.sc.SyncAbort();
            }

        }
        #endregion End

        /// <summary>
        /// 处理上传或下载文件的集合，加载路径至文件夹，并清空对象
        /// </summary>
        /// <param name="FileObjCollection"></param>
        public List<FileObject> dealFolderObjectCollection(List<FileObject> FileObjCollection)
        {
            //将计算出来的folder_id传递进去
            List<FileObject> resfiles = new List<FileObject>();
            // Sets each file's folder_id to the id of its top-level folder, using only the part of
            // sync_path before the first '/'. For example, "Projects/sub/a.txt" under root D:\Sync
            // takes the id of D:\Sync\Projects. The objects are changed in place and also returned
            // in a new list.
            try
            {
                foreach (FileObject fileobj in FileObjCollection)
                {
                    string path = fileobj.sync_path;
                    string folderpath = Path.Combine(Constant.setting.path, path.Split('/')[0]);
                    FolderInfos folderinfo = new FolderInfos(folderpath);
                    fileobj.folder_id = folderinfo.id;
                    resfiles.Add(fileobj);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return resfiles;
        }



        #region Start：同步过程中的回调事件
        /// <summary>
        /// Called with a folder and the error it met. For a "Folder already exists" message, it
        /// renames the local folder and returns the updated FolderObject; any other message, or a
        /// failure while renaming, is logged and answered with null. The rename dialog runs on the
        /// window's thread through Invoke and passes its answer back through formResult, tmpname
        /// and the captured newpath.
        /// </summary>
        private object ExceptionCallBackMethods(object obj, Exception ex, string message)
        {
            FolderObject folder = obj as FolderObject;
            // sync_path is combined with the sync root before the DirectoryInfo is built from it.
            folder.sync_path = Path.Combine(CurrentSettings.path, folder.sync_path);
            info = new DirectoryInfo(folder.sync_path);
            string newpath = string.Empty;
            try
            {
                if (message.Contains("Folder already exists"))
                {
                    #region 存在文件夹时的提示
                    MethodInvoker methodReName = new MethodInvoker(() =>
                        {
                            FrmNewObjName frmFolder = new FrmNewObjName(appSetting.App_Name + " " + folder.sync_path + " 已经存在", fileImage["folder_personal"]);
                            frmFolder.isFolder = true;
                            this.StartPosition = FormStartPosition.CenterParent;
                            if (DialogResult.OK == frmFolder.ShowDialog(this))
                            {
                                tmpname = frmFolder.txtbx_Name.Text.Trim();
                                newpath = Path.Combine(info.Parent.FullName, tmpname);
                                formResult = true;
                            }
                        });
                    // Each conflict starts unanswered, so it does not reuse an earlier answer.
                    formResult = false;
                    this.Invoke(methodReName);
                    if (formResult == true)
                    {
                        // MoveTo renames the folder on disk, and the FolderObject gets the new
                        // full path and name before it is returned.
                        info.MoveTo(newpath);
                        folder.sync_path = newpath;
                        folder.folder_name = tmpname;
                        return folder;
                    }
                    else
                    {
                        // When the user gives no new name, a trailing number in brackets is
                        // lowered by one, so "Docs(3)" becomes "Docs(2)". Here '(' is at index 4,
                        // and the substring of length 7 − 2 − 4 = 1 from position 5 is "3". Names
                        // without such a number get the copy suffix instead.
                        if (folder.folder_name.EndsWith(")") && folder.folder_name.Contains('('))
                        {
                            int index = folder.folder_name.IndexOf("(");
                            string num = folder.folder_name.Substring(index + 1, folder.folder_name.Length - 2 - index);
                            int num_res = 0;
                            if (int.TryParse(num, out num_res))
                            {
                                num_res--;
                                tmpname = folder.folder_name.Substring(0, index) + "(" + num_res.ToString() + ")";
                                newpath = Path.Combine(info.Parent.FullName, tmpname);
                                info.MoveTo(newpath);
                                folder.sync_path = newpath;
                                folder.folder_name = tmpname;
                                return folder;
                            }
                        }
                        tmpname = folder.folder_name + "(副本)";
                        newpath = Path.Combine(info.Parent.FullName, tmpname);
                        info.MoveTo(newpath);
                        folder.sync_path = newpath;
                        folder.folder_name = tmpname;
                        return folder;
                    }
                    #endregion
                }
                else
                {
                    LogHelper.WriteLog(typeof(CloudFolderOperations), ex);
                    return null;
                }
            }
            catch (Exception e)
            {
                LogHelper.WriteLog(typeof(CloudFolderOperations), e);
                return null;
            }

        }

        /// <summary>
        /// Turns a task count into the rotate flag: a positive count animates the icons, and zero
        /// or less stops them. The returned empty string is the same in both cases.
        /// </summary>
        private object CaculateTaskCount(int taskCount)
        {
            if (taskCount > 0)
            {
                rotate = true;
                return string.Empty;
            }
            else
            {
                rotate = false;
                return string.Empty;
            }
        }

        /// <summary>
        /// Balloons stay up for 3 seconds and are titled with the last sync time. Calls from other
        /// threads are sent to the window's thread first.
        /// </summary>
        private void MakeNotice(string message)
        {
            if (InvokeRequired && IsHandleCreated) { Invoke(new Action<string>(MakeNotice), message); return; }
            SyncNotifyIcon.ShowBalloonTip(3000, lastSyncTime.ToShortTimeString(), message, ToolTipIcon.None);
        }
        /// <summary>
        /// These are static, so all FrmMain instances share them. They carry the rename answer out
        /// of the dialog lambda in ExceptionCallBackMethods.
        /// </summary>
        private static bool formResult = false;
        private static string tmpname;
        private static DirectoryInfo info;
        #endregion End




        /// <summary>
        /// 点击详情显示 上传与下载列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_showTranslist_Click(object sender, EventArgs e)
        {
            // Shows the controller's task window, owned by this form; errors are logged, not
            // shown. The tray double click below does the same.
            try
            {
                if (this.sc != null)
                {
                    this.sc.ShowTaskRunnerForm(this);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(this.GetType(), ex);
            }
        }

        /// <summary>
        /// 双击托盘显示同步详情
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SyncNotifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (this.sc != null)
                {
                    this.sc.ShowTaskRunnerForm(this);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(this.GetType(), ex);
            }
            
        }


        #region Start：界面跳转

        #region 文件夹导航相关
        /// <summary>
        /// The folder being shown. The list is rebuilt from it after uploads, deletes, pastes,
        /// renames, syncs and watcher events.
        /// </summary>
        private DirectoryInfo CurrentDirectoryInfo { get; set; }

        /// <summary>
        /// Opens the file with its default program by passing the quoted path to explorer.exe.
        /// </summary>
        private void FileSystemListView_Main_FileObj_MouseDoubleClick(FileInfo info, MouseEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("explorer.exe", "\"" + info.FullName + "\"");
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(this.GetType(), ex);
            }
        }

        /// <summary>
        /// Navigates into a folder. It rebuilds the breadcrumb from that folder up to the root,
        /// shows its items, and only then records it as current.
        /// </summary>
        private void FileSystemListView_Main_FolderObj_MouseDoubleClick(DirectoryInfo info, MouseEventArgs e)
        {
            try
            {
                NavagationItems.Clear();
                ToolStripMenuItem_Index = 0;
                AnalysisNavigationItems(info);
                FileSystemNavigation_Main.InnerText = info.Name;
                FileSystemNavigation_Main.ReLoad(NavagationItems);
                FileSystemListView_ShowItems(info);
                CurrentDirectoryInfo = info;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(this.GetType(), ex);
            }
        }

        /// <summary>
        /// Next Name for a breadcrumb item. It is reset to 0 before each rebuild, so names run 0,
        /// 1, 2 from the shown folder upward.
        /// </summary>
        private int ToolStripMenuItem_Index = 0;
        /// <summary>
        /// Walks from the given folder up toward the sync root, adding one item per level with the
        /// full path in Tag, and adds the root item last. For root D:\Sync and folder D:\Sync\A\B,
        /// the items are B ("0"), A ("1") and the root entry ("2"). The folder must lie below the
        /// root, because the walk stops only at a parent whose path equals CurrentSettings.path.
        /// </summary>
        private void AnalysisNavigationItems(DirectoryInfo info)
        {
            ToolStripMenuItem tmenu = new ToolStripMenuItem();
            tmenu.Name = ToolStripMenuItem_Index.ToString();
            ToolStripMenuItem_Index++;
            string item_text = string.Empty;
            // Names of 29 characters or more are cut to their first 29 plus an ellipsis.
            if (info.Name.Length >= 29)
            {
                item_text = info.Name.Substring(0, 29) + "…";
            }
            else
            {
                item_text = info.Name;
            }
            tmenu.Text = item_text;
            tmenu.Tag = info.FullName;
            NavagationItems.Add(tmenu);
            if (info.Parent != null && info.Parent.FullName != CurrentSettings.path)
            {
                AnalysisNavigationItems(info.Parent);
            }
            else if (info.Parent.FullName == CurrentSettings.path)
            {
                ToolStripMenuItem tmenu1 = new ToolStripMenuItem();
                DirectoryInfo inforoot = new DirectoryInfo(CurrentSettings.path);
                tmenu1.Name = ToolStripMenuItem_Index.ToString();
                ToolStripMenuItem_Index++;
                tmenu1.Text = "所有同步文件";
                tmenu1.Tag = inforoot.FullName;
                NavagationItems.Add(tmenu1);
            }
        }

        /// <summary>
        /// Breadcrumb items, shown folder first and root last, as handed to
        /// FileSystemNavigation_Main.ReLoad.
        /// </summary>
        private List<ToolStripMenuItem> NavagationItems = new List<ToolStripMenuItem>();
        /// <summary>
        /// Returns to the sync root: empties the breadcrumb, lists the root and sets the navigation
        /// text to the all-files label.
        /// </summary>
        private void FileSystemNavigation_Main_BackRootPath(object sender, EventArgs e)
        {
            ToolStripMenuItem_Index = 0;
            NavagationItems.Clear();
            FileSystemNavigation_Main.ReLoad(NavagationItems);
            CurrentDirectoryInfo = new DirectoryInfo(CurrentSettings.path);
            FileSystemListView_ShowItems(CurrentDirectoryInfo);
            FileSystemNavigation_Main.InnerText = "所有同步文件";
        }

        /// <summary>
        /// A breadcrumb item's Tag holds a full path. The root entry goes through BackRootPath; any
        /// other item rebuilds the breadcrumb from its folder.
        /// </summary>
        private void FileSystemNavigation_Main_Item_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            string path = item.Tag.ToString();
            if (path == CurrentSettings.path)
            {
                FileSystemNavigation_Main_BackRootPath(sender, e);
            }
            else
            {
                CurrentDirectoryInfo = new DirectoryInfo(path);
                NavagationItems.Clear();
                ToolStripMenuItem_Index = 0;
                AnalysisNavigationItems(CurrentDirectoryInfo);
                FileSystemNavigation_Main.InnerText = CurrentDirectoryInfo.Name;
                FileSystemNavigation_Main.ReLoad(NavagationItems);
                FileSystemListView_ShowItems(CurrentDirectoryInfo);
            }

        }
        #endregion


        #region 文件列表的创建过程
        /// <summary>
        /// 文件列表控件显示对象 刷新方式
        /// </summary>
        /// <param name="directory"></param>
        private void FileSystemListView_ShowItems(DirectoryInfo directory)
        {
            // Worker threads hand the rebuild to the window, which the folder watcher also uses.
            if (InvokeRequired && IsHandleCreated) { Invoke(new Action<DirectoryInfo>(FileSystemListView_ShowItems), directory); return; }
            // File rows are added only below the root, so the root lists folders alone. Folder
            // rows get a shared flag from isShared. The list's current id and path are set before
            // it redraws, and the upload and new-file buttons are then enabled or disabled for
            // this folder.
            QuaneTix.FileSystemControls.FileSystemFileListView.FileSystemListViewItem<FileInfo> listViewItem;
            QuaneTix.FileSystemControls.FileSystemFileListView.FileSystemListViewItem<DirectoryInfo> listFolderViewItem;
            FolderInfos info = new FolderInfos(directory);
            FolderInfos rootInfo = new FolderInfos(Constant.setting.path);
            FolderInfos.checkShowPath(directory);//处理文件夹的路径
            try
            {
                FileSystemListView_Main.tFiles.Clear();
                FileSystemListView_Main.tFolders.Clear();
                // The reloaded rows are unchecked, so the next Ctrl+A checks them all.
                isSelectedAll = false;
                // Both paths are trimmed and upper-cased, so a difference in case from the stored
                // path still counts as the root.
                if (directory.FullName.Trim().ToUpper() != CurrentSettings.path.Trim().ToUpper())
                {
                    foreach (FileInfo f in filter.FilterateFiles(directory.GetFiles()))
                    {
                        listViewItem = new QuaneTix.FileSystemControls.FileSystemFileListView.FileSystemListViewItem<FileInfo>();
                        listViewItem.CustomString1 = ParsePath.gethsPath((f.FullName), FileSystemListView_Main.RootPath);
                        listViewItem.Object = f;
                        FileSystemListView_Main.tFiles.Add(listViewItem);
                    }
                }
                foreach (DirectoryInfo o in directory.GetDirectories())
                {
                    listFolderViewItem = new QuaneTix.FileSystemControls.FileSystemFileListView.FileSystemListViewItem<DirectoryInfo>();
                    FileSystemInfo tfs = o;
                    
                    // Skips only folders that both carry the System attribute and have one of
                    // these two names; a plain folder with the same name is listed.
                    if ((((tfs.Attributes & FileAttributes.System) == FileAttributes.System) && o.Name == "$RECYCLE.BIN") ||
                        (((tfs.Attributes & FileAttributes.System) == FileAttributes.System) && o.Name == "System Volume Information"))
                    {
                        continue;
                    }
                    else
                    {
                            listFolderViewItem.CustomString1 = ParsePath.gethsPath((o.FullName), FileSystemListView_Main.RootPath);
                            listFolderViewItem.Object = o;
                            listFolderViewItem.CustomBoolen1 = isShared(o.FullName);
                            FileSystemListView_Main.tFolders.Add(listFolderViewItem);
                    }
                }
                // New folders, uploads and the watcher handlers use CurrentFolderId and
                // CurrentFolderPath, and both are set here, before the redraw.
                FileSystemListView_Main.CurrentFolderId = info.id;
                FileSystemListView_Main.CurrentFolderPath = directory.FullName;
                FileSystemListView_Main.ReFleshUI();
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(this.GetType(), ex);
            }

            // 新增菜单管理处理
            #region 新增菜单管理处理
            DirectoryInfo current = new DirectoryInfo(this.CurrentSettings.path);
            // At the root, or when the folder's id is empty, uploads and new files are turned off.
            // Drag and drop checks btn_Upload.Enabled too.
            if (directory.FullName.Equals(current.FullName) || string.IsNullOrEmpty(info.id))
            {
                btn_Upload.Enabled = false;
                this.btn_NewFile.Enabled = false;
            }
            else
            {
                btn_Upload.Enabled = true;
                this.btn_NewFile.Enabled = true;
            }
            #endregion End
        }
        /// <summary>
        /// 判断当前路径是否共享
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool isShared(string path)
        {
            // Walks up from the path. A dir.hstag that says "1" means shared and "0" means not
            // shared; a missing tag or any other value defers to the parent. Reaching RootPath, or
            // any exception, gives false. For D:\Sync\A\B with no tag in B and "1" in A's tag, the
            // answer is true.
            if (path == FileSystemListView_Main.RootPath)
            {
                return false;
            }
            else
            {
                try
                {
                    DirectoryInfo info = new DirectoryInfo(path);
                    string parentpath = info.Parent.FullName;
                    string tagfile = System.IO.Path.Combine(info.FullName, "dir.hstag");
                    HsTagHelper tag = new HsTagHelper(tagfile);
                    if (!File.Exists(tagfile))
                    {
                        return isShared(parentpath);
                    }
                    string isshared = tag.ReadFolderIsShared();
                    if (isshared == "1")
                    {
                        return true;
                    }
                    else if (isshared == "0")
                    {
                        return false;
                    }
                    else
                    {
                        return isShared(parentpath);
                    }
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Rename and cut are hidden only for a shared first-level folder whose database permission
        /// string is not "1111111". Every other case, including a folder with no database row,
        /// allows them.
        /// </summary>
        private bool showRename(string path)
        {
            if (isRoot(path) && isShared(path))
            {
                string tagfile = ParsePath.getTagFileFromOrignalPath(path);
                HsTagHelper tag = new HsTagHelper(tagfile);
                string folder_id = tag.ReadFolderId();
                FolderObject folder = DB_Folder.Select(CurrentUser.user_id, folder_id);
                if (folder != null)
                {
                    if (folder.permission != "1111111")
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// True only for a direct child of RootPath; RootPath itself and anything deeper give
        /// false.
        /// </summary>
        private bool isRoot(string path)
        {
            if (path != FileSystemListView_Main.RootPath)
            {
                if (Directory.GetParent(path).FullName == FileSystemListView_Main.RootPath)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion End

        #region 获取文件版本
        /// <summary>
        /// Compares the local file's MD5 with the server's hash and shows the version window only
        /// when they match. Offline, a self-closing retry box appears and Retry calls this handler
        /// again. A file with no server id gets a notice instead.
        /// </summary>
        private void FileSystemListView_Main_Button_ItemVersion_Click(object sender, EventArgs e)
        {
            if (!ComputerManager.InternetConnected)
            {
                CustomMessageBox customMessageBox = new CustomMessageBox();
                customMessageBox.Title = "网络故障";
                customMessageBox.Message = "由于网络原因，暂时无法获取文件版本信息，\r\n请稍后再试...";
                customMessageBox.AutoCloseBox = true;
                customMessageBox.AutoCloseTimeout = 4;
                customMessageBox.Buttons = MessageBoxButtons.RetryCancel;
                customMessageBox.ShowDialog();
                if (customMessageBox.DialogResult == DialogResult.Retry)
                {
                    this.FileSystemListView_Main_Button_ItemVersion_Click(sender, e);
                }
                return;
            }
            DuiBaseControl versionButton = (DuiBaseControl)sender;
            DuiBaseControl versionRow = (DuiBaseControl)(versionButton.Parent);
            // The row's Name holds the full local path of the file.
            string path = versionRow.Name;
            //显示版本
            //计算MD5，判断是否和服务器一致

            FileInfos fs = new FileInfos(path);
            //获取云端文件版本
            TimeSpan TimeOut;
            FileObject fileobj = this.sc.cloudfileOp.GetFileObjByFolderIdAndFileName(fs.folder_id, fs.file_name, out TimeOut);
            if (fileobj.file_id == null)
            {
                CustomMessageBox box = new CustomMessageBox();
                box.Title = fs.file_name + " 暂时无法获取版本";
                box.Message = "该文件尚未同步到云端\r\n请同步后再尝试显示版本信息...";
                box.Buttons = MessageBoxButtons.OK;
                box.AutoCloseBox = true;
                box.AutoCloseTimeout = 5;
                box.Image = fileImage.GetImageByFileName(fs.file_name);
                box.ShowDialog();
                return;
            }
            try
            {
                byte[] md5;
                using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    MD5 md5Hash = new MD5CryptoServiceProvider();
                    md5 = md5Hash.ComputeHash(file);
                    file.Close();
                }
                // The hash is written as lowercase two-digit hex, so a 16-byte MD5 becomes a
                // 32-character string. It is compared as-is with the server's hash.
                StringBuilder ss = new StringBuilder();
                for (int i = 0; i < md5.Length; i++)
                {
                    ss.Append(md5[i].ToString("x2"));
                }
                //比较文件MD5
                if (ss.ToString() != fileobj.hash)
                {
                    CustomMessageBox box = new CustomMessageBox();
                    box.Title = "文件版本需要更新";
                    box.Message = "文件在本地与云端的版本不一致\r\n请同步后再尝试显示版本信息...";
                    box.AutoCloseBox = true;
                    box.AutoCloseTimeout = 5;
                    box.Buttons = MessageBoxButtons.OK;
                    box.ShowDialog();
                }
                else
                {
                    try
                    {
                        FrmVersions frmvs = new FrmVersions();
                        //设定一个显示位置
                        int x = 0, y = 0;
                        // The window is placed one pixel past the main form's right edge. If it
                        // would run off the screen, it goes to the left of the row instead, 4
                        // pixels clear. With row X 1500, form width 350 and a 400-wide window on a
                        // 1920 screen, 1851 + 400 passes 1920, so x becomes 1500 − 400 − 4 = 1096.
                        // It is then lifted so its bottom stays above the main form's bottom.
                        x = versionRow.LocationToScreen.X + this.Width + 1;
                        y = versionRow.LocationToScreen.Y;
                        //判断显示的内容是否会超出屏幕宽度
                        if (x + frmvs.Width > Screen.PrimaryScreen.WorkingArea.Size.Width)
                        {
                            x = versionRow.LocationToScreen.X - frmvs.Width - 4;
                        }
                        //这里首先判断高度是否正确，否则会导致覆盖Controlbar，再者判断宽度是否会超出屏幕
                        if (y + frmvs.Height > this.DesktopLocation.Y + this.Height)
                        {
                            y = this.DesktopLocation.Y + this.Height - frmvs.Height;
                        }
                        frmvs.file_id = fs.file_id;
                        frmvs.access_token = this.CurrentUser.access_token;
                        frmvs.ViewLocation = new Point(x, y);
                        frmvs.Show(this);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteLog(this.GetType(), ex);
                    }
                }
            }
            catch (Exception ex1)
            {
                LogHelper.WriteLog(this.GetType(), ex1);
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds the item's path from the current folder and the row's label. A file is shown
        /// selected in an Explorer window through its shell item ID list, which is freed in
        /// finally; a folder is opened in Explorer.
        /// </summary>
        private void FileSystemListView_Main_Buttion_ItemPath_Click(object sender, EventArgs e)
        {
            DuiBaseControl pathButton = (DuiBaseControl)sender;
            DuiBaseControl pathRow = (DuiBaseControl)(pathButton.Parent);
            DuiLabel lb = (DuiLabel)pathRow.Controls[0];
            string FileOrFolderPath = Path.Combine(this.FileSystemListView_Main.CurrentFolderPath, lb.Text);
            if (File.Exists(FileOrFolderPath))
            {
                string FilePath = FileOrFolderPath;
                IntPtr nativeFolder;
                nativeFolder = WinApiHelper.ILCreateFromPathW(FilePath);
                if (nativeFolder != IntPtr.Zero)
                {
                    try
                    {
                        // A failure HRESULT becomes an exception. It is not caught here; only the
                        // free is guaranteed.
                        Marshal.ThrowExceptionForHR(WinApiHelper.SHOpenFolderAndSelectItems(nativeFolder, 0, IntPtr.Zero, 0));
                    }
                    finally
                    {
                        WinApiHelper.ILFree(nativeFolder);
                    }
                }
            }
            else if (Directory.Exists(FileOrFolderPath))
            {
                System.Diagnostics.Process.Start(@"explorer.exe", "\"" + FileOrFolderPath + "\"");
            }
        }
        #endregion  End


        /// <summary>
        /// Runs on the window's thread, because the watcher's SynchronizingObject is this form. The
        /// list is rebuilt only for creates and deletes of names the filter accepts, inside the
        /// folder being shown; changes deeper down or in other folders do not rebuild it.
        /// </summary>
        private void fileSystemWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            if (e.ChangeType.Equals(WatcherChangeTypes.Created) || e.ChangeType.Equals(WatcherChangeTypes.Deleted))
            {
                if (filter.FilterCheck(e.Name))
                {
                    // The view refreshes when the changed item is in the folder being shown.
                    if (Path.GetDirectoryName(e.FullPath).Equals(FileSystemListView_Main.CurrentFolderPath))
                    {
                        FileSystemListView_ShowItems(CurrentDirectoryInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Renames are handled the same way, and the checks use the new name and full path.
        /// </summary>
        private void fileSystemWatcher_Renamed(object sender, RenamedEventArgs e)
        {
            if (e.ChangeType.Equals(WatcherChangeTypes.Renamed))
            {
                if (filter.FilterCheck(e.Name))
                {
                    if (Path.GetDirectoryName(e.FullPath).Equals(FileSystemListView_Main.CurrentFolderPath))
                    {
                        FileSystemListView_ShowItems(CurrentDirectoryInfo);
                    }
                }
            }
        }

        /// <summary>
        /// On a right click, the entries shown depend on how many items are checked. By index, the
        /// menu holds open, open with, rename, copy, cut, paste and delete. Several items allow
        /// copy, cut and delete. One folder hides open with and, through showRename, may hide
        /// rename and cut. One file hides paste, and nothing checked shows no menu.
        /// </summary>
        private void FileSystemListView_Main_Obj_Mouse_Click(object sender, QuaneTix.FileSystemControls.FileSystemFileListView.Item_MouseClickEventArgs e)
        {
            if (e.IsRightMouseButton == true)
            {
                int count = 0;

                count = this.FileSystemListView_Main.SelectedFiles.Count + this.FileSystemListView_Main.SelectedFolders.Count;
                if (count > 1)
                {//选择了多个对象，可以进行删除 复制 剪切 粘贴 ，不可打开等
                    this.FileSystemListViewMenuStrip.Items[0].Visible = false;
                    this.FileSystemListViewMenuStrip.Items[1].Visible = false;
                    this.FileSystemListViewMenuStrip.Items[2].Visible = false;
                    this.FileSystemListViewMenuStrip.Items[3].Visible = true;
                    this.FileSystemListViewMenuStrip.Items[4].Visible = true;
                    this.FileSystemListViewMenuStrip.Items[5].Visible = false;
                    this.FileSystemListViewMenuStrip.Items[6].Visible = true;
                    this.FileSystemListViewMenuStrip.Show(e.ObjectLocationToScreen.X + e.X, e.ObjectLocationToScreen.Y + e.Y);
                }
                else
                {
                    #region 处理单个对象情况

                    if (e.IsFolderObject == true && count == 1)
                    {//只选中了一个文件夹，这里需要处理，同名问题，隐藏可以操作
                        bool showrename = this.showRename(e.ObjectPath);
                        this.FileSystemListViewMenuStrip.Items[0].Visible = true;//打开
                        this.FileSystemListViewMenuStrip.Items[1].Visible = false;//打开方式
                        this.FileSystemListViewMenuStrip.Items[2].Visible = showrename;//重命名
                        this.FileSystemListViewMenuStrip.Items[3].Visible = true;//复制
                        this.FileSystemListViewMenuStrip.Items[4].Visible = showrename;//剪切
                        this.FileSystemListViewMenuStrip.Items[5].Visible = true;//粘贴
                        this.FileSystemListViewMenuStrip.Items[6].Visible = true;//删除
                        this.FileSystemListViewMenuStrip.Show(e.ObjectLocationToScreen.X + e.X, e.ObjectLocationToScreen.Y + e.Y);
                    }
                    else if (e.IsFolderObject == false && count == 1)
                    {
                        //选中了1个文件
                        this.FileSystemListViewMenuStrip.Items[0].Visible = true;//打开
                        this.FileSystemListViewMenuStrip.Items[1].Visible = true;//打开方式
                        this.FileSystemListViewMenuStrip.Items[2].Visible = true;//重命名
                        this.FileSystemListViewMenuStrip.Items[3].Visible = true;//复制
                        this.FileSystemListViewMenuStrip.Items[4].Visible = true;//剪切
                        this.FileSystemListViewMenuStrip.Items[5].Visible = false;//粘贴
                        this.FileSystemListViewMenuStrip.Items[6].Visible = true;//删除
                        this.FileSystemListViewMenuStrip.Show(e.ObjectLocationToScreen.X + e.X, e.ObjectLocationToScreen.Y + e.Y);
                    }
                    #endregion
                }
            }
        }

        //空白区域右键菜单
        private void FileSystemListView_Main_BlankArea_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {//空白点击右键
                this.BlankAreaMenuStrip.Show(this.FileSystemListView_Main, e.Location.X, e.Location.Y);
            }
        }

        /// <summary>
        /// Pastes into the right-clicked folder, whose path is the current item's Name. Busy items
        /// stop only a cut; after that check the loops walk the whole clipboard, not the filtered
        /// lists. Copies ask before overwriting a file, and cuts move. A folder is refused when it
        /// already sits in the target, when the target lies inside it, or when a folder of the same
        /// name exists there.
        /// </summary>
        private void btn_ObjPaste_Click(object sender, EventArgs e)
        {
            //粘帖操作
            string thisfolderpath = FileSystemListView_Main.CurrentItem.Name;
            List<FileInfo> files = new List<FileInfo>();
            files = clipboard.Files;
            List<DirectoryInfo> folders = new List<DirectoryInfo>();
            folders = clipboard.Directorys;
            List<string> UnEditFiles = new List<string>();
            List<string> UnEditFolders = new List<string>();
            files = DealOccupiedFile(files, ref UnEditFiles);
            folders = DealOccupiedFolder(folders, ref UnEditFolders);
            string message = string.Empty;
            if (UnEditFiles.Count() + UnEditFolders.Count() > 0)
            {
                message = "请检查剪切的文件或文件夹";
                if (isCopy == false)
                {
                    this.BasicMessageBox(message);
                    return;
                }
            }
            foreach (FileInfo f in clipboard.Files)
            {
                if (f.Exists == true && f.DirectoryName != thisfolderpath)
                {
                    string newFileName = Path.Combine(thisfolderpath, f.Name);
                    if (isCopy == true)
                    {
                        if (File.Exists(newFileName))
                        {
                            CustomMessageBox cb = new CustomMessageBox();
                            cb.AutoCloseBox = false;
                            cb.Title = "是否覆盖?";
                            string msg = thisfolderpath + "\r\n已经存在文件\r\n" + f.Name + "\r\n是否覆盖?";
                            cb.Message = msg;
                            cb.Image = fileImage.GetImageByFileName(f.Name);
                            cb.Buttons = MessageBoxButtons.YesNo;
                            cb.ShowDialog();
                            if (cb.DialogResult == DialogResult.Yes)
                            {
                                // Overwriting is done by deleting the target first and then
                                // copying without overwrite.
                                File.Delete(newFileName);
                                f.CopyTo(newFileName);
                            }
                        }
                        else
                        {
                            f.CopyTo(newFileName, true);
                        }
                    }
                    else if (File.Exists(newFileName))
                    {
                        CustomMessageBox cb = new CustomMessageBox();
                        cb.AutoCloseBox = false;
                        cb.Title = "是否覆盖?";
                        string msg = thisfolderpath + "\r\n已经存在文件\r\n" + f.Name + "\r\n是否覆盖?";
                        cb.Message = msg;
                        cb.Image = fileImage.GetImageByFileName(f.Name);
                        cb.Buttons = MessageBoxButtons.YesNo;
                        cb.ShowDialog();
                        if (cb.DialogResult == DialogResult.Yes)
                        {
                            File.Delete(newFileName);
                            f.MoveTo(newFileName);
                        }
                    }
                    else
                    {
                        f.MoveTo(newFileName);
                    }
                }
                else if (f.DirectoryName == thisfolderpath)
                {
                    CustomMessageBox cb = new CustomMessageBox();
                    cb.Title = "警告";
                    cb.Message = "无法在相同文件夹内执行粘帖操作！";
                    cb.ShowDialog();
                }
            }
            foreach (DirectoryInfo f in clipboard.Directorys)
            {
                if (f.Parent.FullName == thisfolderpath)
                {
                    CustomMessageBox cb = new CustomMessageBox();
                    cb.Title = "警告";
                    cb.Message = "无法在相同文件夹内执行粘帖操作！";
                    cb.ShowDialog();
                }
                else
                {
                    // A folder cannot be pasted into itself or any folder below it.
                    if (FrmSetting.isSonFolder(f.FullName, thisfolderpath))
                    {//要粘贴的文件夹在复制的内部中
                        CustomMessageBox cb = new CustomMessageBox();
                        cb.Title = "警告";
                        cb.Message = "无法在子文件内执行粘帖操作！";
                        cb.ShowDialog();
                    }
                    else
                    {//不在其中
                        if (f.Exists == true && f.Parent.FullName != thisfolderpath)
                        {
                            string destName = Path.Combine(thisfolderpath, f.Name);
                            if (Directory.Exists(destName))
                            {//存在相同文件夹
                                CustomMessageBox cb = new CustomMessageBox();
                                cb.Title = "警告";
                                cb.Message = "存在同名文件夹(" + f.Name + ")，粘贴失败。";
                                cb.ShowDialog();
                            }
                            else
                            {
                                if (isCopy == true)
                                {
                                    DirectoryHelper.CopyDirectory(f.FullName, destName, false);
                                }
                                else
                                {
                                    if (!FrmSetting.isSonFolder(f.FullName, thisfolderpath))
                                    {
                                        DirectoryHelper.MoveDirectory(f.FullName, destName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // After a cut the clipboard is emptied, so the same items are not moved twice; a copy
            // can be pasted again.
            if (isCopy == false)
            {
                clipboard.Clear();
            }
            FileSystemListView_ShowItems(CurrentDirectoryInfo);
        }

        /// <summary>
        /// Holds the files and folders of the last copy or cut. isCopy says which one it was and
        /// starts as copy.
        /// </summary>
        private ClipBoard clipboard = new ClipBoard();
        private bool isCopy = true;
        /// <summary>
        /// Shows the shell's open-with chooser for the current item through rundll32.
        /// </summary>
        private void btn_ObjOpenMethod_Click(object sender, EventArgs e)
        {
            string path = FileSystemListView_Main.CurrentItem.Name;

            System.Diagnostics.Process process = new System.Diagnostics.Process();

            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();

            startInfo.FileName = "rundll32.exe";
            startInfo.Arguments = "shell32,OpenAs_RunDLL " + path;
            process.EnableRaisingEvents = false;
            process.StartInfo = startInfo;
            process.Start();
        }

        /// <summary>
        /// Renames the current item after FolderInfos.FolderOrFileCanOper confirms that nothing in
        /// it is open. A file keeps its extension and only the base name is edited, so renaming
        /// "plan.docx" to "final" gives "final.docx". An unchanged name does nothing, and an
        /// existing target only warns.
        /// </summary>
        private void btn_ObjRename_Click(object sender, EventArgs e)
        {
            string oldpath = FileSystemListView_Main.CurrentItem.Name;
            string error = string.Empty;
            if (!FolderInfos.FolderOrFileCanOper(oldpath, out error))
            {
                string message = string.Empty;
                if (File.Exists(oldpath))
                {
                    message = "该文件可能在其他应用程序中打开，请检查";
                }
                if (Directory.Exists(oldpath))
                {
                    message = "文件夹中有文件在其他应用程序中打开，请检查";
                }
                this.BasicMessageBox(message);
                return;
            }
            if (File.Exists(oldpath))
            {
                string oldName = Path.GetFileName(oldpath);
                string exte = Path.GetExtension(oldpath);
                FrmNewObjName fnobj = new FrmNewObjName("重命名 " + oldName, fileImage.GetImageByFileName(oldName));
                fnobj.txtbx_Name.Text = Path.GetFileNameWithoutExtension(oldpath);
                if (DialogResult.OK == fnobj.ShowDialog())
                {
                    try
                    {
                        string oldDir = Path.GetDirectoryName(oldpath);
                        string newName = fnobj.txtbx_Name.Text.Trim() + exte;
                        //途经如果文件名没有改变，不做处理，如果文件名存在，提示用户处理
                        if (oldName != newName)
                        {
                            if (File.Exists(Path.Combine(oldDir, newName)))
                            {
                                CustomMessageBox cb = new CustomMessageBox();
                                cb.Title = "警告";
                                cb.Message = "已存在同样的文件名，请重新输入！";
                                cb.ShowDialog();
                            }
                            else
                            {
                                File.Move(oldpath, Path.Combine(oldDir, newName));
                                FileSystemListView_ShowItems(CurrentDirectoryInfo);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteLog(this.GetType(), ex);
                    }
                }
            }
            else if (Directory.Exists(oldpath))
            {
                DirectoryInfo infofolder = new DirectoryInfo(oldpath);
                FrmNewObjName fnobj_folder = new FrmNewObjName("重命名 " + infofolder.Name, fileImage["folder_personal"]);
                fnobj_folder.isFolder = true;
                string folderName = infofolder.Name;
                infofolder = null;
                if (DialogResult.OK == fnobj_folder.ShowDialog())
                {
                    try
                    {
                        string oldDir = Path.GetDirectoryName(oldpath);
                        string newName = fnobj_folder.txtbx_Name.Text.Trim();
                        //途经如果文件名没有改变，不做处理，如果文件名存在，提示用户处理
                        if (folderName != newName)
                        {
                            if (Directory.Exists(Path.Combine(oldDir, newName)))
                            {
                                CustomMessageBox cb = new CustomMessageBox();
                                cb.Title = "警告";
                                cb.Message = "已存在同样的文件夹名，请重新输入！";
                                cb.ShowDialog();
                            }
                            else
                            {
                                Directory.Move(oldpath, Path.Combine(oldDir, newName));
                                FileSystemListView_ShowItems(CurrentDirectoryInfo);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteLog(this.GetType(), ex);
                    }
                }
            }

 
        }

        /// <summary>
        /// 记录复制对象
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_ObjCopy_Click(object sender, EventArgs e)
        {
            // Copy records the checked items as they are, without the open-file check that cut
            // applies.
            clipboard.Clear();
            //复制处理
            clipboard.Files = this.FileSystemListView_Main.SelectedFiles;
            clipboard.Directorys = this.FileSystemListView_Main.SelectedFolders;
            this.isCopy = true;
        }

        /// <summary>
        /// Cut keeps only items that no program has open, warns if any were left out, and switches
        /// paste into move mode.
        /// </summary>
        private void btn_ObjCut_Click(object sender, EventArgs e)
        {
            //剪切处理，判断边缘情况（是否是用户根目录）
            clipboard.Clear();
            List<string> UnEditFiles = new List<string>();
            List<string> UnEditFolders = new List<string>();
            clipboard.Files = DealOccupiedFile(this.FileSystemListView_Main.SelectedFiles, ref UnEditFiles);
            clipboard.Directorys = DealOccupiedFolder(this.FileSystemListView_Main.SelectedFolders, ref UnEditFolders);
            string message = string.Empty;
            if (UnEditFiles.Count() + UnEditFolders.Count > 0)
            {
                if (UnEditFiles.Count() == 0)
                {
                    message = "请检查选中的文件，是否已经打开";
                }
                else
                {
                    message = "请检查文件夹，是否其中有文件已经打开";
                }
                BasicMessageBox(message);

            }
            this.isCopy = false;
        }

        public void checkFilesAndFolders(List<FileInfo> Files, List<DirectoryInfo> Folders)
        {
        }

        /// <summary>
        /// Splits a file list: usable files are returned, and each busy one adds its error text to
        /// UnEditFiles.
        /// </summary>
        private List<FileInfo> DealOccupiedFile(List<FileInfo> Filelist, ref List<string> UnEditFiles)
        {
            string error = string.Empty;
            List<FileInfo> resFileList = new List<FileInfo>();
            foreach (FileInfo file in Filelist)
            {
                if (FolderInfos.FolderOrFileCanOper(file.FullName, out error))
                {
                    resFileList.Add(file);
                }
                else
                {
                    UnEditFiles.Add(error);
                }
            }
            return resFileList;
        }


        /// <summary>
        /// Same split for folders, except that a busy folder adds its full path rather than the
        /// error text.
        /// </summary>
        private List<DirectoryInfo> DealOccupiedFolder(List<DirectoryInfo> Folderlist, ref List<string> UnEditFolders)
        {
            string error = string.Empty;
            List<DirectoryInfo> resFolderList = new List<DirectoryInfo>();
            foreach (DirectoryInfo Folder in Folderlist)
            {
                if (FolderInfos.FolderOrFileCanOper(Folder.FullName, out error))
                {
                    resFolderList.Add(Folder);
                }
                else
                {
                    UnEditFolders.Add(Folder.FullName);
                }
            }
            return resFolderList;
        }

        /// <summary>
        /// Message box with one OK button that closes itself after 5 seconds.
        /// </summary>
        private void BasicMessageBox(string message)
        {
            CustomMessageBox cb = new CustomMessageBox();
            cb.Message = message;
            cb.AutoCloseBox = true;
            cb.AutoCloseTimeout = 5;
            cb.Buttons = MessageBoxButtons.OK;
            cb.ShowDialog();
        }

        /// <summary>
        /// Opens a file with its default program, or navigates into a folder as a double click
        /// would. The handler it calls does not read the null MouseEventArgs.
        /// </summary>
        private void btn_ObjOpen_Click(object sender, EventArgs e)
        {
            string path = FileSystemListView_Main.CurrentItem.Name;
            System.Diagnostics.Process process = new System.Diagnostics.Process();

            if (File.Exists(path))
            {

                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                startInfo.FileName = "explorer.exe";
                startInfo.Arguments = " \"" + path + "\"";
                process.EnableRaisingEvents = false;
                process.StartInfo = startInfo;
                process.Start();
            }
            else if (Directory.Exists(path))
            {
                DirectoryInfo direct = new DirectoryInfo(path);
                FileSystemListView_Main_FolderObj_MouseDoubleClick(direct, null);

            }
        }

        /// <summary>
        /// Pastes into the folder being shown, with the same rules as btn_ObjPaste_Click plus one
        /// more. No file can be pasted into the sync root, and when the root is shown each
        /// clipboard file raises that notice.
        /// </summary>
        private void BlankAreaMenuItem_Paste_Click(object sender, EventArgs e)
        {
            string currentpath = this.FileSystemListView_Main.CurrentFolderPath;
            List<FileInfo> files = new List<FileInfo>();
            files = clipboard.Files;
            List<DirectoryInfo> folders = new List<DirectoryInfo>();
            folders = clipboard.Directorys;
            List<string> UnEditFiles = new List<string>();
            List<string> UnEditFolders = new List<string>();
            files = DealOccupiedFile(files, ref UnEditFiles);
            folders = DealOccupiedFolder(folders, ref UnEditFolders);
            string message = string.Empty;
            if (UnEditFiles.Count() + UnEditFolders.Count() > 0)
            {
                message = "请检查剪切的文件或文件夹";
                if (isCopy == false)
                {
                    this.BasicMessageBox(message);
                    return;
                }
            }
            foreach (FileInfo f in clipboard.Files)
            {
                if (currentpath == this.FileSystemListView_Main.RootPath)
                {
                    CustomMessageBox cb = new CustomMessageBox();
                    cb.Title = "提示";
                    cb.Message = "无法向根文件夹粘贴或移动文件";
                    cb.AutoCloseBox = true;
                    cb.AutoCloseTimeout = 5;
                    cb.Buttons = MessageBoxButtons.OK;
                    cb.ShowDialog();
                }
                else if (f.Exists == true && f.DirectoryName != currentpath)
                {
                    string newFileName = Path.Combine(currentpath, f.Name);
                    if (isCopy == true)
                    {
                        if (File.Exists(newFileName))
                        {
                            CustomMessageBox cb = new CustomMessageBox();
                            cb.AutoCloseBox = false;
                            cb.Title = "是否覆盖?";
                            string msg = currentpath + "\r\n已经存在文件\r\n" + f.Name + "\r\n是否覆盖?";
                            cb.Message = msg;
                            cb.Image = fileImage.GetImageByFileName(f.Name);
                            cb.Buttons = MessageBoxButtons.YesNo;
                            cb.ShowDialog();
                            if (cb.DialogResult == DialogResult.Yes)
                            {
                                File.Delete(newFileName);
                                f.CopyTo(newFileName);
                            }
                        }
                        else
                        {
                            f.CopyTo(newFileName, true);
                        }
                    }
                    else if (File.Exists(newFileName))
                    {
                        CustomMessageBox cb = new CustomMessageBox();
                        cb.AutoCloseBox = false;
                        cb.Title = "是否覆盖?";
                        string msg = currentpath + "\r\n已经存在文件\r\n" + f.Name + "\r\n是否覆盖?";
                        cb.Message = msg;
                        cb.Image = fileImage.GetImageByFileName(f.Name);
                        cb.Buttons = MessageBoxButtons.YesNo;
                        cb.ShowDialog();
                        if (cb.DialogResult == DialogResult.Yes)
                        {
                            File.Delete(newFileName);
                            f.MoveTo(newFileName);
                        }
                    }
                    else
                    {
                        f.MoveTo(newFileName);
                    }
                }
                else if (f.DirectoryName == currentpath)
                {
                    CustomMessageBox cb = new CustomMessageBox();
                    cb.Title = "警告";
                    cb.Message = "无法在相同文件夹内执行粘帖操作！";
                    cb.ShowDialog();
                }
            }
            foreach (DirectoryInfo f in clipboard.Directorys)
            {

                if (f.Parent.FullName == currentpath)
                {
                    CustomMessageBox cb = new CustomMessageBox();
                    cb.Title = "警告";
                    cb.Message = "无法在相同文件夹内执行粘帖操作！";
                    cb.ShowDialog();
                }
                else
                {
                    if (FrmSetting.isSonFolder(f.FullName, currentpath))
                    {//要粘贴的文件夹在复制的内部中
                        CustomMessageBox cb = new CustomMessageBox();
                        cb.Title = "警告";
                        cb.Message = "无法在子文件内执行粘帖操作！";
                        cb.ShowDialog();
                    }
                    else
                    {//不在其中
                        if (f.Exists == true && f.Parent.FullName != currentpath)
                        {
                            string destName = Path.Combine(currentpath, f.Name);
                            if (Directory.Exists(destName))
                            {//存在相同文件夹
                                CustomMessageBox cb = new CustomMessageBox();
                                cb.Title = "警告";
                                cb.Message = "存在同名文件夹(" + f.Name + ")，粘贴失败。";
                                cb.ShowDialog();
                            }
                            else
                            {
                                if (isCopy == true)
                                {
                                    DirectoryHelper.CopyDirectory(f.FullName, destName, false);
                                }
                                else
                                {
                                    if (!FrmSetting.isSonFolder(f.FullName, currentpath))
                                    {
                                        DirectoryHelper.MoveDirectory(f.FullName, destName);
                                    }
                                }
                            }
                        }
                    }
                }

            }
            if (isCopy == false)
            {
                clipboard.Clear();
            }
            FileSystemListView_ShowItems(CurrentDirectoryInfo);
        }

        /// <summary>
        /// Rebuilds the list of the folder being shown from disk.
        /// </summary>
        private void BlankAreaMenuItem_Flesh_Click(object sender, EventArgs e)
        {
            FileSystemListView_ShowItems(CurrentDirectoryInfo);
        }

        /// <summary>
        /// Online, replaces any open user info window with a new non-modal one. Offline, shows a
        /// notice with a 10-second timeout.
        /// </summary>
        private void Btn_AvatarPic_Click(object sender, EventArgs e)
        {
            if (ComputerManager.InternetConnected)
            {
                if (this.frmUserInfo != null)
                {
                    frmUserInfo.Close();
                }
                frmUserInfo = new FrmUserInfo();
                frmUserInfo.access_token = this.CurrentUser.access_token;
                frmUserInfo.Show(this);
                this.TopMost = true;
            }
            else
            {
                CustomMessageBox cb = new CustomMessageBox();
                cb.Buttons = MessageBoxButtons.RetryCancel;
                cb.Title = "用户信息";
                cb.Message = "离线状态下无法获取用户信息，请检查网络状态后重试。";
                cb.AutoCloseTimeout = 10;
                cb.ShowDialog(this);
            }
        }

        #region FrmMain 加载头像事件
        /// <summary>
        /// Posts the avatar download to the button's thread and returns at once; the image changes
        /// only when one is returned. It is called from Load, after login and from the sync worker.
        /// </summary>
        public void LoadAvatarAsync()
        {
            this.Btn_AvatarPic.BeginInvoke(new MethodInvoker(() =>
            {
                var img = UserInformation.GetUserAvatar(this.CurrentUser.user_id, this.CurrentUser.access_token);
                if (img != null)
                {
                    this.Btn_AvatarPic.Image = img;
                }
            }));
        }
        #endregion

   

        #region 拖拽上传 拖拽 通知 发送Email

        /// <summary>
        /// Only paths that are existing files are uploaded; dropped folders are ignored. The files
        /// then go through Uploadfiles on a thread-pool thread, as in btn_Upload_Click.
        /// </summary>
        private void FileSystemListView_Main_DragDrop(object sender, DragEventArgs e)
        {
            // Dropped files go where btn_Upload's files go, and only where it is enabled.
            if (!btn_Upload.Enabled) { return; }
            List<FileInfo> files = new List<FileInfo>();
            foreach (string path in (string[])e.Data.GetData(DataFormats.FileDrop))
            {
                if (File.Exists(path)) { files.Add(new FileInfo(path)); }
            }
            UploadfilesHandle uploadFilesHandle = new UploadfilesHandle(Uploadfiles);
            uploadFilesHandle.BeginInvoke(files, result =>
            {
                FileSystemListView_ShowItems(CurrentDirectoryInfo);
            }, "");
        }

        /// <summary>
        /// Accepts file drops as a copy; for anything else Effect is left unchanged.
        /// </summary>
        private void FileSystemListView_Main_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) { e.Effect = DragDropEffects.Copy; }
        }
        #endregion

        #region 快捷键
        /// <summary>
        /// Ctrl+Alt+Q, as set in the designer, shows or hides the window. FormState records what
        /// the last press did and starts as shown.
        /// </summary>
        private void hotKey_ShowMain_HotKeyTrigger(object sender, HotKeyEventArgs e)
        {
            if (!FormState)
            {
                FormState = true;
                this.Show();
                this.Activate();
            }
            else
            {
                FormState = false;
                this.Hide();
            }
        }
        /// <summary>
        /// True means the last hotkey press showed the window.
        /// </summary>
        bool FormState = true;
        #endregion

        /// <summary>
        /// Ctrl+A switches every row's check box, the sixth child of each row, all on or all off.
        /// Delete and Ctrl+D both run the delete handler. KeyPreview in the designer lets the form
        /// see these keys before the focused control does.
        /// </summary>
        private void FrmMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
            {
                if (isSelectedAll == false)
                {
                    foreach (DuiBaseControl item in this.FileSystemListView_Main.ListBox.Items)
                    {
                        DuiCheckBox checkBox = (DuiCheckBox)item.Controls[5];
                        checkBox.Checked = true;
                    }
                    isSelectedAll = true;
                }
                else
                {
                    foreach (DuiBaseControl item in this.FileSystemListView_Main.ListBox.Items)
                    {
                        DuiCheckBox checkBox = (DuiCheckBox)item.Controls[5];
                        checkBox.Checked = false;
                    }
                    isSelectedAll = false;
                }
            }
            if (e.KeyValue == (int)Keys.Delete)
            {
                this.btn_Delete_Click(sender, e);
            }
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.D)
            {
                this.btn_Delete_Click(sender, e);
            }

        }

        /// <summary>
        /// Tracks the Ctrl+A toggle and is reset whenever the list is rebuilt.
        /// </summary>
        private bool isSelectedAll = false;

        /// <summary>
        /// Turns on double buffering and user painting, and sets a white back colour with alpha 200
        /// of 255, which SupportsTransparentBackColor allows.
        /// </summary>
        private void SetStyles()
        {
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.FromArgb(200, 255, 255, 255);
            this.UpdateStyles();
        }

        /// <summary>
        /// Which of the four frames comes next, cycling 0, 1, 2, 3.
        /// </summary>
        private int syncIconFrame = 0;
        /// <summary>
        /// Advances the tray icon and the toolbar sync image by one frame per timer tick while a
        /// sync runs or rotate is set. When both are false, the last frame stays shown.
        /// </summary>
        private void FlashSyncNotifyIcon()
        {
            if (_isOnSync == true || rotate == true)
            {
                if (syncIconFrame == 0)
                {
                    SyncNotifyIcon.Icon = IxrarixResourses.SyncNotifyIcon.SyncIcon1;
                    this.btn_Syncs.Image = IxrarixResourses.ToolBar.Sync_Btn_1;
                    syncIconFrame++;
                }
                else if (syncIconFrame == 1)
                {
                    SyncNotifyIcon.Icon = IxrarixResourses.SyncNotifyIcon.SyncIcon2;
                    this.btn_Syncs.Image = IxrarixResourses.ToolBar.Sync_Btn_2;
                    syncIconFrame++;
                }
                else if (syncIconFrame == 2)
                {
                    SyncNotifyIcon.Icon = IxrarixResourses.SyncNotifyIcon.SyncIcon3;
                    this.btn_Syncs.Image = IxrarixResourses.ToolBar.Sync_Btn_3;
                    syncIconFrame++;
                }
                else if (syncIconFrame == 3)
                {
                    SyncNotifyIcon.Icon = IxrarixResourses.SyncNotifyIcon.SyncIcon4;
                    this.btn_Syncs.Image = IxrarixResourses.ToolBar.Sync_Btn_4;
                    syncIconFrame = 0;
                }
            }
        }

        #region 工具栏按钮事件

        /// <summary>
        /// Hover images for the toolbar: each Enter shows the On image and each Leave shows the Off
        /// image.
        /// </summary>
        private void btn_Delete_MouseEnter(object sender, EventArgs e)
        {
            this.btn_Delete.Image = Delete_On;
        }

        private void btn_Delete_MouseLeave(object sender, EventArgs e)
        {
            this.btn_Delete.Image = Delete_Off;
        }

        private void btn_NewFile_MouseLeave(object sender, EventArgs e)
        {
            this.btn_NewFile.Image = NewFile_Off;
        }

        private void btn_NewFile_MouseEnter(object sender, EventArgs e)
        {
            this.btn_NewFile.Image = NewFile_On;
        }

        private void btn_NewFolder_MouseLeave(object sender, EventArgs e)
        {
            this.btn_NewFolder.Image = NewFolder_Off;
        }

        private void btn_NewFolder_MouseEnter(object sender, EventArgs e)
        {
            this.btn_NewFolder.Image = NewFolder_On;
        }

        private void btn_Upload_MouseLeave(object sender, EventArgs e)
        {
            this.btn_Upload.Image = UpLoad_Off;
        }

        private void btn_Upload_MouseEnter(object sender, EventArgs e)
        {
            this.btn_Upload.Image = UpLoad_On;
        }

        /// <summary>
        /// While a sync runs, hovering leaves the animated frame alone.
        /// </summary>
        private void btn_Syncs_MouseEnter(object sender, EventArgs e)
        {
            if (!_isOnSync)
            {
                this.btn_Syncs.Image = Sync_On;
            }
        }

        private void btn_Syncs_MouseLeave(object sender, EventArgs e)
        {
            if (!_isOnSync)
            {
                this.btn_Syncs.Image = Sync_Off;
            }
        }
        #endregion

        #region 帮助菜单
        // Web pages open through explorer.exe, which hands them to the browser: Mono's
        // Process.Start(url) does not start the desktop's URL handler.
        private void btn_GoBBS_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", appSetting.BBS);
        }

        /// <summary>
        /// Feedback opens the home page, the same address as the web version entry.
        /// </summary>
        private void btn_yijianfankui_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", appSetting.HomePage);
        }

        private void btn_about_Click(object sender, EventArgs e)
        {
            AboutBox ab = new AboutBox();
            ab.ShowDialog();
        }

        private void btn_yingsizhengce_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", appSetting.YingSiZhenCe);
        }

        private void btn_shiyongtiaokuan_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", appSetting.FuWuTiaoKuan);
        }
        #endregion

        /// <summary>
        /// Opens the home page taken from the settings.
        /// </summary>
        private void btn_OpenWebSite_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", appSetting.HomePage);
        }

    }
}
