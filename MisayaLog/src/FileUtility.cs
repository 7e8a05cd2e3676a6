using System.IO;

namespace MisayaLog
{
    public static class FileUtility
    {
        /// <summary>
        /// Clears ReadOnly/Hidden/System and deletes the file; true when it is gone.
        /// </summary>
        public static bool ForceDeleteFile(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.SetAttributes(path, FileAttributes.Normal);
                    File.Delete(path);
                }
            }
            catch (IOException) { }
            catch (System.UnauthorizedAccessException) { }
            return !File.Exists(path);
        }

        /// <summary>
        /// Clears the attributes of the folder and everything in it, then deletes it; true when it is gone.
        /// </summary>
        public static bool ForceDeleteFolder(string path)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    DirectoryInfo dir = new DirectoryInfo(path);
                    foreach (FileSystemInfo info in dir.GetFileSystemInfos("*", SearchOption.AllDirectories))
                        info.Attributes = FileAttributes.Normal;
                    dir.Attributes = FileAttributes.Normal;
                    dir.Delete(true);
                }
            }
            catch (IOException) { }
            catch (System.UnauthorizedAccessException) { }
            return !Directory.Exists(path);
        }
    }
}
