/*
 * Data records for files and their versions. The lowercase field names match the API's JSON keys,
 * so Json.NET fills them directly.
 */
using System.Collections.Generic;
using System.Linq;

namespace BusinessEntity
{
    public class FileObject
    {
        public string file_id;
        public string file_name;
        public string hash;
        public string folder_id;
        public long file_size;
        public string mime_type;
        public string path;
        public string sync_path;
    }

    public class FileCollection : List<FileObject>
    {
        public bool ContainsFileId(FileObject file)
        {
            // Matches on file_id alone, so an object with the same id but different other fields
            // counts as contained.
            return this.Any(f => f.file_id == file.file_id);
        }
    }

    public class FileVersionObject
    {
        public string version_id;
        public long file_size;
        public string hash;
        public string create_time;
    }
}
