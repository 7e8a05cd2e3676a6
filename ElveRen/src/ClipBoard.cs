using System.Collections.Generic;
using System.IO;

namespace ElveRen
{
    /// <summary>
    /// 复制或剪切的文件与文件夹。The lists are copied on set, because the list view clears its
    /// own selection lists when it reloads.
    /// </summary>
    public class ClipBoard
    {
        private List<FileInfo> files = new List<FileInfo>();
        private List<DirectoryInfo> directorys = new List<DirectoryInfo>();

        public List<FileInfo> Files
        {
            get { return files; }
            set { files = new List<FileInfo>(value); }
        }

        public List<DirectoryInfo> Directorys
        {
            get { return directorys; }
            set { directorys = new List<DirectoryInfo>(value); }
        }

        public void Clear()
        {
            files = new List<FileInfo>();
            directorys = new List<DirectoryInfo>();
        }
    }
}
