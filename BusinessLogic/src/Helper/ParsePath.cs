using System.IO;

namespace BusinessLogic.Helper
{
    public static class ParsePath
    {
        /// <summary>
        /// The path of fullPath below rootPath, for display ("" for the root itself).
        /// </summary>
        public static string gethsPath(string fullPath, string rootPath)
        {
            string root = rootPath.TrimEnd('\\', '/');
            if (fullPath.StartsWith(root)) fullPath = fullPath.Substring(root.Length);
            return fullPath.TrimStart('\\', '/');
        }

        public static string getTagFileFromOrignalPath(string folderPath)
        {
            return Path.Combine(folderPath, "dir.hstag");
        }
    }
}
