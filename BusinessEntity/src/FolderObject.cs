/*
 * Data records for folders, with fields named after the JSON keys, plus a list type that finds
 * folders by id.
 */
using System.Collections.Generic;
using System.Linq;

namespace BusinessEntity
{
    public class FolderObject
    {
        public string folder_id;
        public string parent_id;
        public string folder_name;
        public string isshared;
        public string sync_path;
        public string path;
        public string permission;
    }

    public class FolderCollection : List<FolderObject>
    {
        public bool ContainsFolderId(FolderObject folder)
        {
            // Compares folder_id only, not references or other fields.
            return this.Any(f => f.folder_id == folder.folder_id);
        }
    }
}
