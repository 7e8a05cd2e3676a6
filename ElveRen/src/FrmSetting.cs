/*
 * A settings dialog that edits one user's sync method, sync times, sync folder and start-up
 * option. On load it reads the stored setting twice: localsetting stays as stored, and setting
 * collects the edits made by the radio buttons, the folder picker and the submit step. On submit
 * the input is validated. If the folder changed and an old one exists, the files are moved to the
 * new folder; then a dir.hstag marker file is written there, the setting is saved through
 * DB_Setting and handed back to FrmMain. The caller sets Tag to "Initialize" for first-run setup
 * or "settings" for later edits, which changes how the folder button and closing behave.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using BusinessLogic;
using static BusinessLogic.DBSystem;
using CCWin;
using MisayaLog;

namespace ElveRen
    {
    public partial class FrmSetting : CCSkinMain
        {
        /// <summary>
        /// setting is the copy being edited; localsetting is the stored state, and btn_Submit
        /// compares their paths to decide whether files must be moved.
        /// </summary>
        private UserSetting setting, localsetting;
        /// <summary>
        /// Supplies CurrentUser for loading and saving, and receives the saved setting when submit
        /// succeeds.
        /// </summary>
        private FrmMain frmMain;

        /// <summary>
        /// Matches DirectoryHelper.MoveDirectory: it takes the source and destination folders and
        /// returns whether the move succeeded. btn_Submit uses it with BeginInvoke and EndInvoke.
        /// </summary>
        private delegate bool MoveDirectoryHandler(string sourse, string dest);

        /// <summary>
        /// Load reads this.Tag.ToString(), so the caller has to set Tag before the form is shown.
        /// </summary>
        public FrmSetting(FrmMain frmMain)
            {
            this.frmMain = frmMain;
            InitializeComponent();
            }

        private void FrmSetting_Load(object sender, EventArgs e)
            {
            localsetting = DB_Setting.GetUserSetting(frmMain.CurrentUser.user_id);
            // This must run before the radio buttons are checked below, because
            // Rbtn_CheckedChanged writes to setting.userSync when they change. A copy of its own,
            // so that a new path in setting differs from localsetting.path and the folder moves.
            setting = DB_Setting.GetUserSetting(frmMain.CurrentUser.user_id);
            // With any other method value, the designer's default selection, Rbtn_TimeSpan, stays
            // in place.
            switch (localsetting.userSync.Method)
                {
                case SyncMethod.Immediately:
                    Rbtn_Imediately.Checked = true;
                    break;
                case SyncMethod.BlockOfTime:
                    // Rbtn_TimeSpan is already checked by the designer, so this assignment raises
                    // no CheckedChanged: the call below sets the fields for it.
                    Rbtn_TimeSpan.Checked = true;
                    break;
                case SyncMethod.PointOfTime:
                    Rbtn_DateTime.Checked = true;
                    break;
                default:
                    break;
                }
            // Called directly so that setting.userSync.Method and the enabled time fields match
            // the checked button even when no CheckedChanged event fired.
            Rbtn_CheckedChanged(this, EventArgs.Empty);
            // TotalMinutes is a double: a 5-minute span shows "5", but a 90-second span would show
            // "1.5".
            txtbx_timeSpan.SkinTxt.Text = localsetting.userSync.TimeSpan.TotalMinutes.ToString();
            // Hour and minute are shown without padding, so 17:05 appears as "17" and "5".
            txtbx_Time_Hour.SkinTxt.Text = localsetting.userSync.DateTime.Hour.ToString();
            txtbx_Time_Min.SkinTxt.Text = localsetting.userSync.DateTime.Minute.ToString();
            txtbx_SyncPath.Text = localsetting.path;
            if (this.Tag.ToString() == "Initialize")
                {
                // In setup mode, Tag "A" makes btn_changeDir pick an empty sync folder, and the
                // time fields and the setting get defaults of 5 minutes and 17:30.
                btn_changeDir.ButtonText = "打开";
                btn_changeDir.Tag = "A";
                setting.userSync.TimeSpan = new TimeSpan(0, 5, 0);
                setting.userSync.DateTime = new DateTime(1, 1, 1, 17, 30, 0);
                txtbx_timeSpan.SkinTxt.Text = "5";
                txtbx_Time_Hour.SkinTxt.Text = "17";
                txtbx_Time_Min.SkinTxt.Text = "30";
                // Registration failures are only logged, so setup continues without them.
                try
                    {
                    ComputerManager.RegisterFile();
                    ComputerManager.RefleshFileIcon();
                    }
                catch (Exception ex)
                    {
                    LogHelper.WriteLog(typeof(ComputerManager), ex);
                    }
                }
            else if (this.Tag.ToString() == "settings")
                {
                // Tag "B" makes btn_changeDir pick a target folder for moving the existing sync
                // folder.
                btn_changeDir.ButtonText = "迁移";
                btn_changeDir.Tag = "B";
                }
            // The checkbox shows whether start-up registration for this executable already exists.
            if (ComputerManager.CheckCompStartRun(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName, System.AppDomain.CurrentDomain.BaseDirectory))
                {
                chk_autologin.Checked = true;
                }
            else
                {
                chk_autologin.Checked = false;
                }
            // Subscribed only after Checked has been set above, so loading the form does not call
            // RegCompStartRun.
            this.chk_autologin.CheckedChanged += new System.EventHandler(this.chk_autologin_CheckedChanged);
            }

        /// <summary>
        /// Validates the input first. It then either moves the old folder or keeps the current
        /// path, writes the marker file, saves the setting and pushes it to FrmMain. DialogResult
        /// is set to OK only when SaveUserSetting returns true; if it returns false, the form stays
        /// as it is and no message is shown.
        /// </summary>
        private void btn_Submit_BtnClick(object sender, EventArgs e)
            {
            string message = "";
            if (!ValicateValue(out message))
                {
                MessageBox.Show(message);
                return;
                }
            // No saved path (null or empty, as FrmMain reads it) is the first-run setup: nothing to move.
            if (setting.path != localsetting.path && !string.IsNullOrEmpty(localsetting.path))
                {
                //切换目录             
                this.Text = "正在移动文件...";
                //移动文件
                MoveDirectoryHandler dealer;
                dealer = DirectoryHelper.MoveDirectory;
                IAsyncResult cookie;
                // EndInvoke right after BeginInvoke waits for the move to finish, so the code
                // below runs only once its result is known.
                cookie = dealer.BeginInvoke(localsetting.path, setting.path, null, null);
                bool movesuccess = dealer.EndInvoke(cookie);
                if (movesuccess)
                    {
                    this.Text = "移动完成,正在应用配置...";
                    //应用目录配置
                    string folder = Path.Combine(setting.path, "dir.hstag");
                    BusinessLogic.Helper.HsTagHelper helper = new BusinessLogic.Helper.HsTagHelper(folder);
                    // In this branch the marker gets shared "0", id "0" and an empty path info.
                    // The branch below writes "/" as the path info.
                    helper.SetFolderIsShared("0");
                    helper.SetFolderId("0");
                    helper.SetFolderPathInfo("");
                    // SetAttributes needs the marker to exist. There is no try here, so any
                    // exception leaves the handler.
                    File.SetAttributes(folder, FileAttributes.Hidden);
                    setting.user_id = frmMain.CurrentUser.user_id;
                    // Runs only after ValicateValue has accepted the fields it reads.
                    SetSelectedTime();
                    //持久化
                    if (DB_Setting.SaveUserSetting(setting))
                        {
                        //同步配置
                        frmMain.CurrentSettings = setting;
                        // After a move, the global Constant.setting and the main list view's root
                        // are updated as well; the non-move branch updates only
                        // frmMain.CurrentSettings.
                        Constant.setting = setting;
                        frmMain.FileSystemListView_Main.RootPath = setting.path;
                        this.DialogResult = DialogResult.OK;
                        }
                    }
                else
                    {

                    this.Text = "移动失败!";
                    // On failure nothing is saved, but setting.path keeps the new target, so a
                    // second submit tries the same move again.
                    this.DialogResult = DialogResult.No;

                    return;
                    }
                }
            else
                {
                // Reached when the path is unchanged or there is no stored path yet (first run).
                string folder = Path.Combine(setting.path, "dir.hstag");
                try
                    {
                    BusinessLogic.Helper.HsTagHelper helper = new BusinessLogic.Helper.HsTagHelper(folder);
                    helper.SetFolderIsShared("0");
                    helper.SetFolderId("0");
                    helper.SetFolderPathInfo("/");
                    File.SetAttributes(folder, FileAttributes.Hidden);
                    }
                catch (Exception ex)
                    {
                    // The failure is rethrown with a message of its own, so it leaves the click
                    // handler instead of being shown to the user.
                    throw new Exception("创建保存全携通标识文件错误", ex);
                    }
                // The setting is stamped with the current user before saving, as in the move
                // branch.
                setting.user_id = frmMain.CurrentUser.user_id;
                SetSelectedTime();
                //持久化
                if (DB_Setting.SaveUserSetting(setting))
                    {
                    frmMain.CurrentSettings = setting;
                    this.DialogResult = DialogResult.OK;
                    }
                }
            }

        /// <summary>
        /// Takes the time from the fields of the selected method only, the ones ValicateValue has
        /// checked; the other method keeps its stored value.
        /// </summary>
        private void SetSelectedTime()
            {
            if (setting.userSync.Method.Equals(SyncMethod.BlockOfTime))
                {
                // ValicateValue has already parsed these fields. For example, "15" becomes a
                // TimeSpan of 00:15:00.
                setting.userSync.TimeSpan = new TimeSpan(0, int.Parse(txtbx_timeSpan.SkinTxt.Text.Trim()), 0);
                }
            else if (setting.userSync.Method.Equals(SyncMethod.PointOfTime))
                {
                // Only the time of day matters; year 1, January 1 is a fixed date. For example,
                // hour "9" and minute "5" give 09:05:00.
                setting.userSync.DateTime = new DateTime(1, 1, 1, int.Parse(txtbx_Time_Hour.SkinTxt.Text.Trim()), int.Parse(txtbx_Time_Min.SkinTxt.Text.Trim()), 0);
                }
            }

         

        /// <summary>
        /// Shared by all three radio buttons. It reads which button is checked instead of using
        /// sender, so repeated calls during one selection change end in the same state. Immediately
        /// disables all three time fields.
        /// </summary>
        private void Rbtn_CheckedChanged(object sender, EventArgs e)
            {
            if (Rbtn_Imediately.Checked)
                {
                setting.userSync.Method = SyncMethod.Immediately;
                txtbx_Time_Hour.Enabled = false;
                txtbx_Time_Min.Enabled = false;
                txtbx_timeSpan.Enabled = false;
                }
            else if (Rbtn_DateTime.Checked)
                {
                setting.userSync.Method = SyncMethod.PointOfTime;
                txtbx_Time_Hour.Enabled = true;
                txtbx_Time_Min.Enabled = true;
                txtbx_timeSpan.Enabled = false;
                }
            else if (Rbtn_TimeSpan.Checked)
                {
                setting.userSync.Method = SyncMethod.BlockOfTime;
                txtbx_Time_Hour.Enabled = false;
                txtbx_Time_Min.Enabled = false;
                txtbx_timeSpan.Enabled = true;
                }
            }

        /// <summary>
        /// The button's Tag, set in Load, selects the mode: "A" picks a folder for first setup and
        /// "B" picks a migration target. Both modes accept only an empty folder.
        /// </summary>
        private void btn_changeDir_BtnClick(object sender, EventArgs e)
            {
            string tag = btn_changeDir.Tag.ToString();
            if (tag == "A")
                {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                folderBrowserDialog.Description = "选择同步文件夹";
                folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
                folderBrowserDialog.ShowNewFolderButton = true;
                if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                    {
                    DirectoryInfo di = new DirectoryInfo(folderBrowserDialog.SelectedPath);
                    // A folder whose only entry is a leftover dir.hstag counts as empty: the
                    // marker is deleted, and the checks below then pass.
                    if (di.GetFiles().Length == 1 && di.GetDirectories().Length == 0 && File.Exists(folderBrowserDialog.SelectedPath + "\\dir.hstag"))
                        {
                        File.Delete(folderBrowserDialog.SelectedPath + "\\dir.hstag");
                        }
                    // Any other file in the folder rejects it.
                    if (di.GetFiles().Length > 0)
                        {
                        MessageBox.Show("请将一个空目录设为同步目录");
                        return;
                        }
                    // Subfolders are allowed only when the chosen folder is a drive root and every
                    // subfolder is $RECYCLE.BIN or System Volume Information with the System
                    // attribute set. For example, D:\ holding only $RECYCLE.BIN is accepted, D:\
                    // holding Data is rejected, and C:\Work with any subfolder is rejected.
                    if (di.GetDirectories().Length > 0)
                        {
                        if (di.FullName == Directory.GetDirectoryRoot(di.FullName))
                            {
                            //过滤$RECYCLE.BIN ,System Volume Information两个系统文件
                            bool onlySystemFolders = true;
                            foreach (DirectoryInfo son in di.GetDirectories())
                                {
                                FileSystemInfo info = son;
                                if ((info.Attributes & FileAttributes.System) == FileAttributes.System
                                    && son.Name == "$RECYCLE.BIN")
                                    {

                                    }
                                else if ((info.Attributes & FileAttributes.System) == FileAttributes.System
                                    && son.Name == "System Volume Information")
                                    {

                                    }
                                else
                                    {

                                    onlySystemFolders = false;
                                    }
                                }
                            if (!onlySystemFolders)
                                {
                                MessageBox.Show("请将一个空目录设为同步目录");
                                return;
                                }
                            }
                        else
                            {
                            MessageBox.Show("请将一个空目录设为同步目录");
                            return;
                            }
                        }
                    txtbx_SyncPath.Text = folderBrowserDialog.SelectedPath;
                    // Only setting changes; localsetting keeps the stored path, so btn_Submit can
                    // tell whether files need to move.
                    setting.path = folderBrowserDialog.SelectedPath;
                    }
                }
            else if (tag == "B")
                {
                // The same emptiness checks as mode A, followed by a check that the target is not
                // inside the current folder.
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                folderBrowserDialog.Description = "选择迁移的目标目录";
                folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
                folderBrowserDialog.ShowNewFolderButton = true;
                if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                    {
                    DirectoryInfo di = new DirectoryInfo(folderBrowserDialog.SelectedPath);
                    if (di.GetFiles().Length == 1 && di.GetDirectories().Length == 0 && File.Exists(folderBrowserDialog.SelectedPath + "\\dir.hstag"))
                        {
                        File.Delete(folderBrowserDialog.SelectedPath + "\\dir.hstag");
                        }
                    if (di.GetFiles().Length > 0)
                        {
                        MessageBox.Show("请将一个空目录设为同步目录");
                        return;
                        }
                    if (di.GetDirectories().Length > 0)
                        {
                        if (di.FullName == Directory.GetDirectoryRoot(di.FullName))
                            {
                            //过滤$RECYCLE.BIN ,System Volume Information两个系统文件,
                            bool onlySystemFolders = true;
                            foreach (DirectoryInfo son in di.GetDirectories())
                                {
                                FileSystemInfo info = son;
                                if ((info.Attributes & FileAttributes.System) == FileAttributes.System
                                    && son.Name == "$RECYCLE.BIN")
                                    {

                                    }
                                else if ((info.Attributes & FileAttributes.System) == FileAttributes.System
                                    && son.Name == "System Volume Information")
                                    {

                                    }
                                else
                                    {

                                    onlySystemFolders = false;
                                    }
                                }
                            if (!onlySystemFolders)
                                {
                                MessageBox.Show("请将一个空目录设为同步目录");
                                return;
                                }
                            }
                        else
                            {
                            MessageBox.Show("请将一个空目录设为同步目录");
                            return;
                            }
                        }
                    // localsetting.path must be non-null here. With current path D:\Sync, target
                    // D:\Sync\A is rejected, while D:\Other is accepted.
                    if (isSonFolder(localsetting.path, folderBrowserDialog.SelectedPath))
                        {
                        MessageBox.Show("请迁移到一个非子目录的空目录");
                        return;
                        }
                    txtbx_SyncPath.Text = folderBrowserDialog.SelectedPath;
                    setting.path = folderBrowserDialog.SelectedPath;
                    }
                }
            }

        /// <summary>
        /// In setup mode, a user close before a successful submit asks whether to quit. Yes closes
        /// with DialogResult Cancel, which the caller can read; No keeps the form open. Closes for
        /// other reasons, or in "settings" mode, go ahead without asking.
        /// </summary>
        private void FrmSetting_FormClosing(object sender, FormClosingEventArgs e)
            {
            // Tag is compared with object.Equals, so a string Tag matches on its content.
            if (this.Tag.Equals("Initialize") && e.CloseReason == CloseReason.UserClosing && this.DialogResult != DialogResult.OK)
                {
                DialogResult result = MessageBox.Show("确定要退出应用程序吗？",
                    "是否退出应用程序", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                    {
                    this.DialogResult = DialogResult.Cancel;
                    e.Cancel = false;
                    }
                else
                    {
                    e.Cancel = true;
                    }
                }
            }

        /// <summary>
        /// Adds or removes start-up registration to match the checkbox, passing the executable's
        /// file name and the start-up folder.
        /// </summary>
        private void chk_autologin_CheckedChanged(object sender, EventArgs e)
            {
            //设置注册表
            string path = Application.StartupPath;
            try
                {
                // Registration takes only the file name, while Load's check passes the full module
                // path together with the base directory.
                ComputerManager.RegCompStartRun(chk_autologin.Checked, Path.GetFileName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName), path);
                }
            catch (Exception ex)
                {
                // Wrapped and rethrown, so the failure leaves the event handler instead of being
                // shown to the user.
                throw new Exception("设置自动启动出错：RegCompStartRun", ex);
                }
            }
    
        /// <summary>
        /// Returns true with an empty message, or false with a message for the user. Time fields
        /// are parsed with TryParse, so non-numeric text is rejected instead of throwing. For
        /// example, "0" or "-3" minutes fails the positive check, hour "24" or minute "60" fails
        /// the range check, and "abc" fails parsing.
        /// </summary>
        private bool ValicateValue(out string errorMsg)
            {
            errorMsg = "";
            if (txtbx_SyncPath.Text.Trim().Length == 0)
                {
                errorMsg = "非法同步路径";
                return false;
                }
            // Only the fields for the selected method are checked. With Immediately, a non-empty
            // path is enough.
            if (setting.userSync.Method.Equals(SyncMethod.BlockOfTime))
                {
                string text = txtbx_timeSpan.SkinTxt.Text.Trim();
                int minutes;
                if (int.TryParse(text, out minutes))
                    {
                    // Only the lower bound is checked: any positive int of minutes is accepted.
                    if (minutes > 0)
                        {
                        return true;
                        }
                    else
                        {
                        errorMsg = "需要输入大于0的合法数字";
                        return false;
                        }
                    }
                else
                    {
                    errorMsg = "请输入大于0的合法数字";
                    return false;
                    }
                }
            else if (setting.userSync.Method.Equals(SyncMethod.PointOfTime))
                {
                string text_hour = txtbx_Time_Hour.SkinTxt.Text.Trim();
                string text_min = txtbx_Time_Min.SkinTxt.Text.Trim();

                int hour;
                if (int.TryParse(text_hour, out hour))
                    {
                    // Hour 0 to 23 and minute 0 to 59 are accepted, so "0" and "0" give midnight.
                    if (hour < 0 || hour > 23)
                        {
                        errorMsg = "时间范围是0-23时，0-59分";
                        return false;
                        }
                    else
                        {
                        int minute;
                        if (int.TryParse(text_min, out minute))
                            {
                            if (minute >= 0 && minute <= 59)
                                {
                                return true;
                                }
                            else
                                {
                                errorMsg = "时间范围是0-23时，0-59分";
                                return false;
                                }
                            }
                        else
                            {
                            errorMsg = "请输入大于0的合法数字";
                            return false;
                            }
                        }
                    }
                else
                    {
                    errorMsg = "请输入大于0的合法数字";
                    return false;
                    }
                }
            // Reached for Immediately and any other method, where a non-empty path is all that is
            // needed.
            return true;
            }

        /// <summary>
        /// 两个路径是否为父子关系。
        /// </summary>
        /// <param name="path"></param>
        /// <param name="path2"></param>
        /// <returns></returns>
        internal static bool isSonFolder(string path, string path2)
            {
            // path2 is path itself or lies below it, on a separator boundary: D:\Sync2\A does not
            // lie in D:\Sync. The comparison is ordinal and case-sensitive.
            string parent = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar);
            string son = Path.GetFullPath(path2).TrimEnd(Path.DirectorySeparatorChar);
            // Trailing separators are trimmed first, so D:\Sync\ and D:\Sync count as the same
            // folder. If path is a drive root such as D:\, it trims to "D:", and every folder on
            // D: counts as lying inside it.
            return son == parent || son.StartsWith(parent + Path.DirectorySeparatorChar, StringComparison.Ordinal);
            }
        }
    }
