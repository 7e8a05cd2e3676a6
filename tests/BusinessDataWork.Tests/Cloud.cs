using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using BusinessDataWork.FileSystem;
using Newtonsoft.Json.Linq;
using Xunit;
using static BusinessDataWork.FileSystemTransfer;

// The client pumps WinForms (DoEvents) while it uploads; one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BusinessDataWork.Tests
{
    /// <summary>
    /// Test data and waits around the client's own calls against the CloudServer stand-in.
    /// </summary>
    internal static class Cloud
    {
        public const int Block = 4 * 1024 * 1024;

        // Every local test file lives under one folder, removed when the tests end.
        static readonly string root = Root();

        static string Root()
        {
            string dir = Path.Combine(Path.GetTempPath(), "bdw-" + Guid.NewGuid().ToString("N"));
            AppDomain.CurrentDomain.DomainUnload += (s, e) => { try { Directory.Delete(dir, true); } catch (Exception) { } };
            return dir;
        }

        public static string Token()
        {
            return CloudServerFixture.Token();
        }

        public static JObject Json(string body)
        {
            return JObject.Parse(body);
        }

        public static string Dir()
        {
            string dir = Path.Combine(root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static byte[] Bytes(int size, int seed)
        {
            byte[] data = new byte[size];
            new Random(seed).NextBytes(data);
            return data;
        }

        public static string Write(string dir, string name, byte[] data)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllBytes(path, data);
            return path;
        }

        /// <summary>A new top-level folder (iFolder.createFolder).</summary>
        public static string Folder(string token, string parent_id = "0", string name = null)
        {
            string body = new iFolder(token).createFolder(parent_id, name ?? "F" + Guid.NewGuid().ToString("N").Substring(0, 8));
            return (string)Json(body)["result"]["folder_id"];
        }

        /// <summary>AsyncUploadClient.UploadFileAsync (new file, or a new version with file_id); its completion.</summary>
        public static UploadDataCompletedEventArgs UploadEvent(string token, string folder_id, string path, string file_id = null)
        {
            AsyncUploadClient client = new AsyncUploadClient(token);
            TaskCompletionSource<UploadDataCompletedEventArgs> done = new TaskCompletionSource<UploadDataCompletedEventArgs>();
            client.Client_UploadFileCompleted = (s, e) => done.TrySetResult(e);
            // No synchronization context: WebClient raises its events on the pool.
            Task.Run(() =>
            {
                if (file_id == null)
                    client.UploadFileAsync(folder_id, path, "task");
                else
                    client.UploadFileAsync(folder_id, file_id, path, "task");
            }).Wait();
            Assert.True(done.Task.Wait(60000), "upload did not complete");
            return done.Task.Result;
        }

        /// <summary>UploadEvent that succeeded; the result FileObject.</summary>
        public static JObject Upload(string token, string folder_id, string path, string file_id = null)
        {
            UploadDataCompletedEventArgs done = UploadEvent(token, folder_id, path, file_id);
            Assert.Null(done.Error);
            JObject json = Json(Encoding.UTF8.GetString(done.Result));
            Assert.Equal("200", (string)json["statusCode"]);
            return (JObject)json["result"];
        }

        /// <summary>
        /// Runs call with the client pointed at a listener in place of the service: the query and
        /// the body of the first request, which is answered with an empty success.
        /// </summary>
        public static Tuple<NameValueCollection, string> Capture(Action call)
        {
            FieldInfo domain = typeof(Server).GetField("domain", BindingFlags.NonPublic | BindingFlags.Static);
            object service = domain.GetValue(null);
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url + "/");
            listener.Start();
            Task<Tuple<NameValueCollection, string>> request = Task.Run(() =>
            {
                HttpListenerContext c = listener.GetContext();
                string body = new StreamReader(c.Request.InputStream).ReadToEnd();
                byte[] ok = Encoding.UTF8.GetBytes("{\"statusCode\":\"200\",\"result\":{}}");
                c.Response.OutputStream.Write(ok, 0, ok.Length);
                c.Response.Close();
                return Tuple.Create(c.Request.QueryString, body);
            });
            domain.SetValue(null, url);
            try
            {
                call();
                Assert.True(request.Wait(30000), "no request");
                return request.Result;
            }
            finally
            {
                domain.SetValue(null, service);
                listener.Close();
            }
        }

        public static string Md5(byte[] data)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(data)).Replace("-", "").ToLowerInvariant();
        }
    }
}
