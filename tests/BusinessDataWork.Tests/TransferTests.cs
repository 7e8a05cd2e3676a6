/*
 * Exercises AsyncDownloadClient and AsyncUploadClient against the test cloud service, covering
 * whole-file and block-wise transfers, resuming, cancelling and failure reporting. Two helpers
 * turn the clients' completion callbacks into return values. DownloadLarge waits up to a minute on
 * a TaskCompletionSource, while UploadLarge expects the completion to have been raised before
 * UploadLargeFileAsync returns. Sizes are built from Cloud.Block so that files span several
 * blocks, and Cloud.Capture records the query an upload sends so that names holding &, # and + can
 * be checked.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BusinessDataWork.FileSystem;
using BusinessDataWork.Helper;
using Newtonsoft.Json.Linq;
using Xunit;
using static BusinessDataWork.FileSystemTransfer;

namespace BusinessDataWork.Tests
{
    public class TransferTests
    {
        const int Block = Cloud.Block;
        /// <summary>
        /// xUnit makes a new instance for every test, so each test signs in again and gets its own
        /// token.
        /// </summary>
        readonly string token = Cloud.Token();

        /// <summary>
        /// Registers the completion handler before starting, so a fast completion is not missed,
        /// and returns the completion's Message. With cancel set, the cancel is issued right after
        /// the start call returns, which is before the first block is fetched.
        /// </summary>
        static string DownloadLarge(AsyncDownloadClient client, string file_id, string target, long size, string task, bool cancel = false)
        {
            TaskCompletionSource<string> done = new TaskCompletionSource<string>();
            client.Client_DownloadLargeFileCompleted = (s, e) => done.TrySetResult(e.Message);
            client.DownloadLargeFileAsync(file_id, target, size, task);
            if (cancel)
                client.CancelDownloadLargeFile(task);
            // One minute is the bound. A timeout fails the test here instead of hanging on Result.
            Assert.True(done.Task.Wait(60000), "download did not complete");
            return done.Task.Result;
        }

        static UploadLargeFileCompletedEventArgs UploadLarge(AsyncUploadClient client, string task, string folder_id, string path)
        {
            UploadLargeFileCompletedEventArgs done = null;
            // The handler only stores the event args and sets nothing to wait on.
            client.Client_UploadLargeFileCompleted = (s, e) => done = e;
            client.UploadLargeFileAsync(task, folder_id, path, "state");
            // There is no waiting, so this passes only because the upload ran to its completion
            // callback inside UploadLargeFileAsync.
            Assert.NotNull(done);
            return done;
        }

        [Fact]
        public async Task DownloadFileAsync_WritesTheFile()
        {
            byte[] data = Cloud.Bytes(100000, 1);
            JObject file = Cloud.Upload(token, Cloud.Folder(token), Cloud.Write(Cloud.Dir(), "a.bin", data));

            AsyncDownloadClient client = new AsyncDownloadClient(token);
            TaskCompletionSource<AsyncCompletedEventArgs> done = new TaskCompletionSource<AsyncCompletedEventArgs>();
            client.Client_DownloadFileCompleted = (s, e) => done.TrySetResult(e);
            // The target carries Transfer.TempExtension, and the bytes are read back from that
            // exact path, so DownloadFileAsync writes where it is told.
            string target = Path.Combine(Cloud.Dir(), "a.bin" + Transfer.TempExtension);
            await Task.Run(() => client.DownloadFileAsync((string)file["file_id"], target, "task"));
            // WhenAny against a 60-second delay fails the assert on a timeout, where awaiting the
            // completion alone could hang the run.
            Assert.Same(done.Task, await Task.WhenAny(done.Task, Task.Delay(60000)));
            Assert.Null((await done.Task).Error);
            Assert.Equal(data, File.ReadAllBytes(target));
        }

        [Fact]
        public void DownloadLargeFileAsync_BlockByBlock_AndResumesAPartialTempFile()
        {
            // Two full blocks plus 1000 bytes forces a third, partial block.
            byte[] data = Cloud.Bytes(2 * Block + 1000, 2);
            string file_id = (string)Cloud.Upload(token, Cloud.Folder(token), Cloud.Write(Cloud.Dir(), "big.bin", data))["file_id"];
            AsyncDownloadClient client = new AsyncDownloadClient(token);
            long received = 0;
            client.Client_DownloadLargeFileProgressChanged = (s, e) => received = e.BytesReceived;

            // An earlier copy of the file is replaced; another download's temp file beside it stays.
            string dir = Cloud.Dir(), target = Cloud.Write(dir, "big.bin", new byte[10]);
            string other = Cloud.Write(dir, "xbig.bin.v9.0" + Transfer.TempExtension, new byte[10]);
            // The bytes already at the target are replaced by the download, not appended to.
            Assert.Equal("下载完成!", DownloadLarge(client, file_id, target, data.Length, "fresh"));
            Assert.Equal(data.Length, received);
            Assert.Equal(data, File.ReadAllBytes(target));
            Assert.True(File.Exists(other));

            // An earlier run left the first block in "<name>.<version>.0<ext>": only the rest is fetched.
            string version = ResponseJsonSerializerHelper.FromResponseJson<BlocksInfo>(client.GetFileBlockInfos(file_id)).version_id;
            dir = Cloud.Dir();
            target = Path.Combine(dir, "big.bin");
            // Only block 0 is prepared, named big.bin.<version>.0 plus the temp extension and
            // holding exactly the first Block bytes.
            File.WriteAllBytes(Path.Combine(dir, "big.bin." + version + ".0" + Transfer.TempExtension), data.Take(Block).ToArray());
            Assert.Equal("下载完成!", DownloadLarge(client, file_id, target, data.Length, "resume"));
            // Progress counts only the fetched blocks. With block size B, the file has 2B + 1000
            // bytes and the resume reports B + 1000.
            Assert.Equal(data.Length - Block, received);
            Assert.Equal(data, File.ReadAllBytes(target));
            // After the merge, none of this download's block temp files remain in its folder.
            Assert.Empty(Directory.GetFiles(dir, "*" + Transfer.TempExtension));
        }

        [Fact]
        public void CancelDownloadLargeFile_StopsBeforeTheNextBlock()
        {
            string file_id = (string)Cloud.Upload(token, Cloud.Folder(token), Cloud.Write(Cloud.Dir(), "c.bin", Cloud.Bytes(1000, 3)))["file_id"];
            string target = Path.Combine(Cloud.Dir(), "c.bin");
            Assert.Equal("已经取消!", DownloadLarge(new AsyncDownloadClient(token), file_id, target, 1000, "task", cancel: true));
            // Cancelling before the first block leaves no file at the target.
            Assert.False(File.Exists(target));
        }

        [Fact]
        public void UploadFileAsync_NewFileThenNewVersion()
        {
            string folder_id = Cloud.Folder(token), path = Cloud.Write(Cloud.Dir(), "doc.txt", Cloud.Bytes(5000, 4));
            JObject first = Cloud.Upload(token, folder_id, path);
            Assert.Equal("doc.txt", (string)first["file_name"]);
            Assert.Equal(5000, (long)first["file_size"]);
            Assert.Equal(Cloud.Md5(File.ReadAllBytes(path)), (string)first["hash"]);

            byte[] v2 = Cloud.Bytes(7000, 5);
            File.WriteAllBytes(path, v2);
            // Passing the first file's id uploads the new content as a new version of that file,
            // so the same id comes back with the new hash.
            JObject second = Cloud.Upload(token, folder_id, path, (string)first["file_id"]);
            Assert.Equal((string)first["file_id"], (string)second["file_id"]);
            Assert.Equal(Cloud.Md5(v2), (string)second["hash"]);
            Assert.Equal(2, ((JArray)Cloud.Json(new iFile(token).GetFileVersions((string)first["file_id"]))["result"]).Count);

            // A file that can't be read is reported through the completion, with its error.
            using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                // The exclusive lock makes the file unreadable. Both the new-file call and the
                // new-version call report an IOException through the completion's Error.
                Assert.IsType<IOException>(Cloud.UploadEvent(token, folder_id, path).Error);
                Assert.IsType<IOException>(Cloud.UploadEvent(token, folder_id, path, (string)first["file_id"]).Error);
            }

            // A name with &, # and + reaches the service whole, and the token after it too.
            string odd = Cloud.Write(Cloud.Dir(), "a&b#c+d.txt", Cloud.Bytes(10, 10));
            AsyncUploadClient client = new AsyncUploadClient(token);
            // These are the two UploadFileAsync overloads: one without a file id, and one with the
            // id "f1" that uploads a version.
            foreach (Action upload in new Action[] { () => client.UploadFileAsync(folder_id, odd, "task"), () => client.UploadFileAsync(folder_id, "f1", odd, "task") })
            {
                // Item1 is the upload's query parsed into name/value pairs. The exact file_name,
                // and a token still present after it, show that &, # and + were escaped.
                NameValueCollection query = Cloud.Capture(upload).Item1;
                Assert.Equal("a&b#c+d.txt", query["file_name"]);
                Assert.Equal(token, query["token"]);
            }
        }

        [Fact]
        public void UploadLargeFileAsync_UploadsNewBlocks_SkipsHeldOnes_AndMerges()
        {
            byte[] data = Cloud.Bytes(2 * Block + 5000, 6);
            string folder_id = Cloud.Folder(token), firstBlock = Cloud.Md5(data.Take(Block).ToArray());
            AsyncUploadClient client = new AsyncUploadClient(token);
            // Before any upload, the service holds no record for the first block's hash.
            Assert.Contains("No records", client.CheckFileBlcokUploaded(firstBlock));

            UploadLargeFileCompletedEventArgs e = UploadLarge(client, "t1", folder_id, Cloud.Write(Cloud.Dir(), "large.bin", data));
            Assert.Equal("上传成功!", e.Message);
            Assert.Equal("state", e.UserState);
            // The Response is the service's JSON for the merged file, so its hash and size are
            // those of the whole content.
            JToken merged = Cloud.Json(e.Response)["result"];
            Assert.Equal(Cloud.Md5(data), (string)merged["hash"]);
            Assert.Equal(data.Length, (long)merged["file_size"]);

            // Every block is held now: the same content under another name is checked, not sent.
            Assert.Equal(firstBlock, ResponseJsonSerializerHelper.FromResponseJson<FileBlock>(client.CheckFileBlcokUploaded(firstBlock)).block_id);
            e = UploadLarge(client, "t2", folder_id, Cloud.Write(Cloud.Dir(), "copy.bin", data));
            Assert.Equal("上传成功!", e.Message);
            Assert.Equal(Cloud.Md5(data), (string)Cloud.Json(e.Response)["result"]["hash"]);

            // A block of a name with &, # and + is sent with its name whole, and the hash after it.
            string part = Cloud.Write(Cloud.Dir(), "a&b#c+d.bin.1.part", Cloud.Bytes(10, 11));
            // UpLoadFileBlock takes the block's name, its hash and the path of the block's bytes.
            NameValueCollection query = Cloud.Capture(() => client.UpLoadFileBlock("a&b#c+d.bin.1.part", "h1", part)).Item1;
            Assert.Equal("a&b#c+d.bin.1.part", query["block_name"]);
            Assert.Equal("h1", query["hash"]);

            // A token the service no longer knows: the upload ends in a failure completion, not in an exception.
            Assert.Equal("异常!", UploadLarge(new AsyncUploadClient("expired"), "t3", folder_id, Cloud.Write(Cloud.Dir(), "late.bin", data)).Message);
        }

        [Fact]
        public void CancelUploadLargeFile_StopsBeforeTheNextBlock()
        {
            string folder_id = Cloud.Folder(token);
            AsyncUploadClient client = new AsyncUploadClient(token);
            // The progress handler cancels its own task at the first report, so the upload stops
            // at a block boundary.
            client.Client_UploadLargeFileProgressChanged = (s, e) => client.CancelUploadLargeFile(e.TaskId);
            UploadLargeFileCompletedEventArgs done = UploadLarge(client, "t", folder_id, Cloud.Write(Cloud.Dir(), "x.bin", Cloud.Bytes(2 * Block + 10, 7)));
            Assert.Equal("已经取消!", done.Message);
            // The folder stays empty, so a cancelled upload never reaches the merge.
            Assert.Empty((JArray)Cloud.Json(new iFile(token).GetFilesById(folder_id))["result"]);
        }
    }
}
