/*
 * P/Invoke declarations for Win32 calls: reading and adjusting the process token's privileges,
 * logoff or shutdown, checking the connection state, shell change notices, and selecting items in
 * Explorer.
 */
using System;
using System.Runtime.InteropServices;

namespace BusinessLogic.Helper
{
    /// <summary>
    /// The Win32 functions ComputerManager and FrmMain call.
    /// </summary>
    public static class WinApiHelper
    {
        /// <summary>
        /// Mirrors TOKEN_PRIVILEGES with one entry. Pack = 1 puts Luid right after Count at offset
        /// 4, making 16 bytes in all, as in the native layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TokPriv1Luid
        {
            public int Count;
            public long Luid;
            public int Attr;
        }

        [DllImport("kernel32.dll", ExactSpelling = true)]
        public static extern IntPtr GetCurrentProcess();

        [DllImport("kernel32.dll", ExactSpelling = true, SetLastError = true)]
        public static extern bool CloseHandle(IntPtr handle);

        [DllImport("advapi32.dll", ExactSpelling = true, SetLastError = true)]
        public static extern bool OpenProcessToken(IntPtr h, int acc, ref IntPtr phtok);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool LookupPrivilegeValue(string host, string name, ref long pluid);

        /// <summary>
        /// Takes the token from OpenProcessToken and a TokPriv1Luid whose Luid comes from
        /// LookupPrivilegeValue. SetLastError lets Marshal.GetLastWin32Error report why a call
        /// failed.
        /// </summary>
        [DllImport("advapi32.dll", ExactSpelling = true, SetLastError = true)]
        public static extern bool AdjustTokenPrivileges(IntPtr htok, bool disall, ref TokPriv1Luid newst, int len, IntPtr prev, IntPtr relen);

        [DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
        public static extern bool ExitWindowsEx(int flg, int rea);

        [DllImport("wininet.dll")]
        public static extern bool InternetGetConnectedState(out int connectionDescription, int reservedValue);

        [DllImport("shell32.dll")]
        public static extern void SHChangeNotify(uint wEventId, uint uFlags, IntPtr dwItem1, IntPtr dwItem2);

        /// <summary>
        /// Returns an item ID list that must be released with ILFree, for example after passing it
        /// to SHOpenFolderAndSelectItems.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        public static extern IntPtr ILCreateFromPathW(string pszPath);

        [DllImport("shell32.dll")]
        public static extern int SHOpenFolderAndSelectItems(IntPtr pidlFolder, uint cidl, IntPtr apidl, uint dwFlags);

        [DllImport("shell32.dll")]
        public static extern void ILFree(IntPtr pidl);
    }
}
