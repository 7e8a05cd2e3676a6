/*
 * Wraps Windows-level actions for the desktop client: enabling the shutdown privilege and calling
 * ExitWindowsEx, adding or removing a shortcut in the current user's Startup folder, checking
 * administrator rights and connectivity, and registering three file types with icons. The methods
 * share no state. RegisterFile writes shell file-type registrations, and RefleshFileIcon sends the
 * association-changed notification so Explorer reloads icons for changes like those.
 */
using System;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;
using BusinessDataWork;
using BusinessDataWork.Helper;
using BusinessLogic.Helper;
using IWshRuntimeLibrary;
using Microsoft.Win32;
using Application = System.Windows.Forms.Application;
using File = System.IO.File;


namespace BusinessLogic
{
    #region ComputerManager class

    /// <summary>
    /// 计算机管理类
    /// </summary>
    public static class ComputerManager
    {
        /// <summary>
        /// 强制退出
        /// </summary>
        /// <param name="flg"></param>
        public static void DoExitWin(int flg)
        {
            bool ok;
            WinApiHelper.TokPriv1Luid tp;
            // ExitWindowsEx needs SeShutdownPrivilege enabled in the process token, so the token
            // is opened, the privilege's LUID is looked up and enabled, and only then is the
            // request sent with the caller's flags.
            IntPtr hproc = WinApiHelper.GetCurrentProcess();
            IntPtr htok = IntPtr.Zero;
            // TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY
            ok = WinApiHelper.OpenProcessToken(hproc, 0x20 | 0x08, ref htok);
            // Count 1 means the struct carries a single privilege entry, whose LUID is filled in
            // by LookupPrivilegeValue below.
            tp.Count = 1;
            tp.Luid = 0;
            // SE_PRIVILEGE_ENABLED
            tp.Attr = 2;
            ok = WinApiHelper.LookupPrivilegeValue(null, "SeShutdownPrivilege", ref tp.Luid);
            ok = WinApiHelper.AdjustTokenPrivileges(htok, false, ref tp, 0, IntPtr.Zero, IntPtr.Zero);
            ok = WinApiHelper.ExitWindowsEx(flg, 0);
            // Only the token handle is closed; GetCurrentProcess returns a pseudo-handle that
            // needs no closing.
            WinApiHelper.CloseHandle(htok);
        }

        /// <summary>
        /// 开机启动
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="ProgramName"></param>
        /// <param name="startupPath"></param>
        public static void RegCompStartRun(bool cmd, string ProgramName, string startupPath)
        {
            // The shortcut uses a fixed file name in the current user's Startup folder, and
            // CheckCompStartRun builds the same path, so the two methods must keep the name in
            // step.
            string startuplnk = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), "灵利云管家.lnk");
            // With cmd false the shortcut is removed if present; a missing shortcut is not an
            // error.
            if (cmd == false)
            {
                if (File.Exists(startuplnk))
                {
                    File.Delete(startuplnk);
                }
            }
            else
            {
                WshShell shell = new WshShell();
                // CreateShortcut opens the existing .lnk or a new one, and Save overwrites it, so
                // enabling twice leaves one shortcut pointing at the latest path. Example:
                // startupPath C:\App and ProgramName client.exe give target and icon
                // C:\App\client.exe, started in C:\App.
                IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(startuplnk);
                shortcut.TargetPath = Path.Combine(startupPath, ProgramName);
                shortcut.WorkingDirectory = startupPath;
                shortcut.WindowStyle = 1;
                shortcut.Description = "灵利云管家桌面客户端";
                shortcut.IconLocation = Path.Combine(startupPath, ProgramName);
                shortcut.Save();
            }
        }

        /// <summary>
        /// 检测是否为开机启动
        /// </summary>
        /// <param name="ProgramName"></param>
        /// <param name="startupPath"></param>
        public static bool CheckCompStartRun(string ProgramName, string startupPath)
        {
            // The result depends only on whether the fixed-name shortcut exists, not on where it
            // points.
            string startuplnk = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), "灵利云管家.lnk");
            if (File.Exists(startuplnk))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool IsAdministrator()
        {
            // Checks the identity of the current process; under UAC a non-elevated process of an
            // administrator account reports false.
            WindowsIdentity current = WindowsIdentity.GetCurrent();
            WindowsPrincipal windowsPrincipal = new WindowsPrincipal(current);
            return windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        public static bool InternetConnected
        {
            get
            {
                // The connection-description flags are discarded; only the boolean result of
                // InternetGetConnectedState is returned.
                int desc;
                return WinApiHelper.InternetGetConnectedState(out desc, 0);
            }
        }

        /// <summary>
        /// 自定义文件扩展名与图标
        /// </summary>
        public static void RegisterFile()
        {
            // Icons are expected under LocalApplicationData\<CompanyName>\icon; this method only
            // records the paths and does not check that the icon files exist.
            string iconFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            iconFolder = Path.Combine(iconFolder, Properties.Resources.CompanyName, "icon");
            string extension = Transfer.TempExtension;
            try
            {
                FileTypeRegister.FileTypeRegInfo info = new FileTypeRegister.FileTypeRegInfo(extension);
                info.Description = "全携通临时文件";
                info.IcoPath = Path.Combine(iconFolder, "elveRenTemp.ico");
                // Each of the three extensions follows the same rule: an existing registration is
                // updated in place, otherwise a new one is created, so RegisterFile can be called
                // repeatedly.
                if (FileTypeRegister.GetFileTypeRegInfo(extension) != null)
                {
                    FileTypeRegister.UpdateFileTypeRegInfo(info);
                }
                else
                {
                    FileTypeRegister.RegisterFileType(info);
                }

                info = new FileTypeRegister.FileTypeRegInfo(".hstag");
                info.Description = "全携通文件夹标识";
                info.IcoPath = Path.Combine(iconFolder, "tag.ico");
                if (FileTypeRegister.GetFileTypeRegInfo(".hstag") != null)
                {
                    FileTypeRegister.UpdateFileTypeRegInfo(info);
                }
                else
                {
                    FileTypeRegister.RegisterFileType(info);
                }

                info = new FileTypeRegister.FileTypeRegInfo(Properties.Resources.DbExtension);
                info.Description = "全携通数据库";
                info.IcoPath = Path.Combine(iconFolder, "db.ico");
                if (FileTypeRegister.GetFileTypeRegInfo(Properties.Resources.DbExtension) != null)
                {
                    FileTypeRegister.UpdateFileTypeRegInfo(info);
                }
                else
                {
                    FileTypeRegister.RegisterFileType(info);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Windows资源管理器动态刷新
        /// </summary>
        public static void RefleshFileIcon()
        {
            // SHCNE_ASSOCCHANGED, SHCNF_IDLIST
            WinApiHelper.SHChangeNotify(0x08000000u, 0u, IntPtr.Zero,
                                        IntPtr.Zero);
        }
    }
    #endregion
}
