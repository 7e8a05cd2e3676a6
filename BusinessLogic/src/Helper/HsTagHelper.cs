using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BusinessLogic.Helper
{
    /// <summary>
    /// The hidden dir.hstag file of a synced folder: "key=value" lines for the folder id, the
    /// shared flag, the path relative to the sync root and the owner path (tpath).
    /// A missing file or key reads as "".
    /// </summary>
    public class HsTagHelper
    {
        private readonly string tagFilePath;

        public HsTagHelper(string tagFilePath)
        {
            this.tagFilePath = tagFilePath;
        }

        public void SetFolderId(string value) { Write("Id", value); }
        public void SetFolderIsShared(string value) { Write("IsShared", value); }
        public void SetFolderPathInfo(string value) { Write("Path", value); }
        public void SetTPath(string value) { Write("TPath", value); }

        public string ReadFolderId() { return Read("Id"); }
        public string ReadFolderIsShared() { return Read("IsShared"); }
        public string ReadFolderPathInfo() { return Read("Path"); }
        public string ReadFolderTPathInfo() { return Read("TPath"); }

        /// <summary>
        /// Removes the TPath entry only.
        /// </summary>
        public void DeleteKey()
        {
            Write("TPath", null);
        }

        private Dictionary<string, string> Load()
        {
            Dictionary<string, string> keys = new Dictionary<string, string>();
            if (!File.Exists(tagFilePath)) return keys;
            using (StreamReader reader = new StreamReader(new FileStream(tagFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete), Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int i = line.IndexOf('=');
                    if (i > 0) keys[line.Substring(0, i)] = line.Substring(i + 1);
                }
            }
            return keys;
        }

        private string Read(string key)
        {
            string value;
            return Load().TryGetValue(key, out value) ? value : "";
        }

        // OpenOrCreate + SetLength rewrites the file in place, which also works on a hidden file.
        private void Write(string key, string value)
        {
            Dictionary<string, string> keys = Load();
            if (value == null) keys.Remove(key); else keys[key] = value;
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in keys)
                text.Append(pair.Key).Append('=').Append(pair.Value).Append("\r\n");
            byte[] bytes = new UTF8Encoding(false).GetBytes(text.ToString());
            using (FileStream fs = new FileStream(tagFilePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read))
            {
                fs.SetLength(0);
                fs.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
