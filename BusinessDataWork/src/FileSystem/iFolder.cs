namespace BusinessDataWork.FileSystem
{
    /// <summary>
    /// Cloud folder operations.
    /// </summary>
    public class iFolder
    {
        private string access_token;

        public iFolder(string access_token)
        {
            this.access_token = access_token;
        }

        /// <summary>
        /// Responese&lt;FolderObject[]&gt;: the whole tree under every synced top-level folder.
        /// </summary>
        public string GetSyncFolderList()
        {
            return FileSystemRequest.Get("/api/folder/sync", access_token);
        }

        /// <summary>
        /// Responese&lt;FolderObject&gt;; on a name clash the body whose result is "Folder already exists".
        /// </summary>
        public string createFolder(string parent_id, string folder_name)
        {
            return FileSystemRequest.Post("/api/folder/create", new { parent_id, folder_name }, access_token);
        }

        public bool SetFolderSync(string folder_id, bool sync)
        {
            return FileSystemRequest.PostOk("/api/folder/sync", new { folder_id, sync }, access_token);
        }

        public bool deleteFolder(string folder_id)
        {
            return FileSystemRequest.PostOk("/api/folder/delete", new { folder_id }, access_token);
        }

        public bool moveFolder(string folder_id, string parent_id)
        {
            return FileSystemRequest.PostOk("/api/folder/move", new { folder_id, parent_id }, access_token);
        }

        public bool renameFolder(string folder_id, string folder_name)
        {
            return FileSystemRequest.PostOk("/api/folder/rename", new { folder_id, folder_name }, access_token);
        }
    }
}
