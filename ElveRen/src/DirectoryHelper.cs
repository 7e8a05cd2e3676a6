using System;
using System.IO;
using MisayaLog;

namespace ElveRen
{
    /// <summary>
    /// 文件夹的复制与移动
    /// </summary>
    public static class DirectoryHelper
    {
        /// <summary>
        /// Copies a folder with all its files and subfolders; dest may already exist. Without
        /// tags the copy leaves out the folders' dir.hstag files, so the sync takes it as new.
        /// </summary>
        public static void CopyDirectory(string sourceDir, string destDir, bool tags = true)
        {
            Directory.CreateDirectory(destDir);
            foreach (string file in Directory.GetFiles(sourceDir))
            {
                if (tags || Path.GetFileName(file) != "dir.hstag")
                    File.Copy(file, Path.Combine(destDir, Path.GetFileName(file)), true);
            }
            foreach (string dir in Directory.GetDirectories(sourceDir))
            {
                CopyDirectory(dir, Path.Combine(destDir, Path.GetFileName(dir)), tags);
            }
        }

        /// <summary>
        /// Moves a folder to dest, which may be missing or an existing empty folder, also across
        /// volumes: the content is copied, then the source is removed. True on success.
        /// </summary>
        public static bool MoveDirectory(string sourceDir, string destDir)
        {
            try
            {
                CopyDirectory(sourceDir, destDir);
                Directory.Delete(sourceDir, true);
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(typeof(DirectoryHelper), ex);
                return false;
            }
        }
    }
}
