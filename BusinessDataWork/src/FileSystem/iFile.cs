/*
 * Calls the file endpoints of the cloud API with the token given at construction. Listing and
 * version queries return the raw JSON text for the caller to deserialize. Rename, move, delete and
 * mail return only whether the reply's statusCode was "200".
 */
using System;

namespace BusinessDataWork.FileSystem
{
    /// <summary>
    /// Cloud file operations.
    /// </summary>
    public class iFile
    {
        private string access_token;

        public iFile(string access_token)
        {
            this.access_token = access_token;
        }

        /// <summary>
        /// Responese&lt;FileObject[]&gt;: the files directly in the folder.
        /// </summary>
        public string GetFilesById(string folder_id)
        {
            // The id is added to the path unescaped, so it must already be URL-safe.
            return FileSystemRequest.Get("/api/file/list/" + folder_id, access_token);
        }

        public bool RenameFile(string file_id, string file_name)
        {
            return FileSystemRequest.PostOk("/api/file/rename", new { file_id, file_name }, access_token);
        }

        public bool MoveFile(string file_id, string folder_id)
        {
            return FileSystemRequest.PostOk("/api/file/move", new { file_id, folder_id }, access_token);
        }

        /// <summary>
        /// Posts to the same endpoint as the single-file overload, but with file_ids taken from
        /// items, so one call moves several files.
        /// </summary>
        public bool MoveFile(IdsItem items, string target_folder_id)
        {
            return FileSystemRequest.PostOk("/api/file/move", new { file_ids = items.FileIds, folder_id = target_folder_id }, access_token);
        }

        public bool DeleteFile(string file_id)
        {
            return FileSystemRequest.PostOk("/api/file/delete", new { file_id }, access_token);
        }

        /// <summary>
        /// json = {"files":[{"file_id","folder_id"},...]}; type "" after upload, "download" after download.
        /// </summary>
        public bool SendEmail(string json, string type)
        {
            // json is passed as a string and so is sent unchanged. type is escaped, and null
            // becomes empty: "download" gives ?type=download and null gives ?type=.
            return FileSystemRequest.PostOk("/api/file/mail?type=" + Uri.EscapeDataString(type ?? ""), json, access_token);
        }

        /// <summary>
        /// Responese&lt;FileVersionObject[]&gt;.
        /// </summary>
        public string GetFileVersions(string file_id)
        {
            return FileSystemRequest.Get("/api/file/versions/" + file_id, access_token);
        }
    }
}
