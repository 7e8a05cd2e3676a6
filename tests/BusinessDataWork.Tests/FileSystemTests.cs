/*
 * Drives one folder tree on the cloud service end to end through iFolder and iFile, with both
 * clients sharing the single token from Cloud.Token. Each step feeds ids into the next: a uniquely
 * named top folder and a second folder are made, and a subfolder is synced, renamed and moved. Two
 * uploaded files are then renamed and moved, one at a time and together, a download mail is sent
 * and read back from the service's mail log, and everything is deleted. The order matters, because
 * later asserts rely on the renames and moves made before them.
 */
using System.IO;
using System.Linq;
using BusinessDataWork.FileSystem;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BusinessDataWork.Tests
{
    public class FileSystemTests
    {
        [Fact]
        public void FoldersAndFiles_CreateClashSyncRenameMoveDeleteMail()
        {
            string token = Cloud.Token();
            iFolder folders = new iFolder(token);
            iFile files = new iFile(token);
            // The Guid suffix keeps the top folder's name unique, so the duplicate-create check
            // below can only fail on the folder this test just made.
            string name = "Top" + System.Guid.NewGuid().ToString("N");
            string top = Cloud.Folder(token, "0", name), other = Cloud.Folder(token);
            Assert.Equal("Folder already exists", (string)Cloud.Json(folders.createFolder("0", name))["result"]);

            string sub = Cloud.Folder(token, top, "Sub");
            Assert.True(folders.SetFolderSync(top, true));
            Assert.True(folders.renameFolder(sub, "Sub2"));
            // The sync listing is read after the rename, so the Sub2 path below shows that a
            // synced folder's listing follows a rename of its child.
            JToken synced = Cloud.Json(folders.GetSyncFolderList())["result"].Single(f => (string)f["folder_id"] == sub);
            Assert.Equal(name + "/Sub2", (string)synced["sync_path"]);
            Assert.True(folders.moveFolder(sub, other));
            Assert.False(folders.moveFolder(other, sub)); // into its own subtree: refused

            string dir = Cloud.Dir();
            // Both files go into top first; the count of 2 below is taken before either one moves.
            string a = (string)Cloud.Upload(token, top, Cloud.Write(dir, "a.txt", Cloud.Bytes(10, 8)))["file_id"];
            string b = (string)Cloud.Upload(token, top, Cloud.Write(dir, "b.txt", Cloud.Bytes(10, 9)))["file_id"];
            Assert.Equal(2, ((JArray)Cloud.Json(files.GetFilesById(top))["result"]).Count);
            Assert.True(files.RenameFile(a, "a2.txt"));
            Assert.True(files.MoveFile(a, sub));
            // After the rename and move, the renamed file a is the only file in sub, which is why
            // Single is used.
            Assert.Equal("a2.txt", (string)Cloud.Json(files.GetFilesById(sub))["result"].Single()["file_name"]);
            IdsItem both = new IdsItem();
            // One IdsItem carries both ids, although a is now in sub and b is still in top, so a
            // single call moves files from two folders.
            both.FileIds.AddRange(new[] { a, b });
            Assert.True(files.MoveFile(both, other));
            Assert.Equal(2, ((JArray)Cloud.Json(files.GetFilesById(other))["result"]).Count);

            // The mail body is built by hand and names file a together with the folder it now
            // lives in.
            Assert.True(files.SendEmail("{\"files\":[{\"file_id\":\"" + a + "\",\"folder_id\":\"" + other + "\"}]}", "download"));
            // The last line of mails.log is taken as the mail just sent, because the service
            // appends one JSON line per mail.
            JObject mail = Cloud.Json(File.ReadAllLines(Path.Combine(CloudServerFixture.StateDir, "mails.log")).Last());
            Assert.Equal("download", (string)mail["type"]);
            Assert.Equal("a2.txt", (string)mail["files"][0]["file_name"]);

            Assert.True(files.DeleteFile(a));
            // Deleting the same id a second time reports false rather than throwing.
            Assert.False(files.DeleteFile(a));
            Assert.True(folders.deleteFolder(other));
            // Once other is deleted, listing its files no longer answers with statusCode "200".
            Assert.NotEqual("200", (string)Cloud.Json(files.GetFilesById(other))["statusCode"]);
            Assert.True(folders.SetFolderSync(top, false));
            Assert.DoesNotContain(Cloud.Json(folders.GetSyncFolderList())["result"], f => (string)f["folder_id"] == top);
        }
    }
}
