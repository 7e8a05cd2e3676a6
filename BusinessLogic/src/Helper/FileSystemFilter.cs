using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BusinessLogic.Helper
{
    /// <summary>
    /// Tells which files belong to the user's data: the folder tag file, download temp files and
    /// Office lock files (~$*) are left out.
    /// </summary>
    public class FileSystemFilter
    {
        /// <summary>
        /// True means keep. name may be a relative path.
        /// </summary>
        public bool FilterCheck(string name)
        {
            string file = Path.GetFileName(name);
            return !(file.Equals("dir.hstag", StringComparison.OrdinalIgnoreCase)
                || file.EndsWith(BusinessDataWork.Transfer.TempExtension, StringComparison.OrdinalIgnoreCase)
                || file.StartsWith("~$"));
        }

        public IEnumerable<FileInfo> FilterateFiles(FileInfo[] files)
        {
            return files.Where(f => FilterCheck(f.Name));
        }
    }
}
