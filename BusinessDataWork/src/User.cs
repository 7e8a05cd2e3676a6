/*
 * Static calls for the user's profile on the server. Most methods build a URL from Server.Domain,
 * send it through HttpWebRequestHelper with the token, and return the reply text, which includes
 * error bodies; they return null only when an exception escapes. SetUserAvatar instead writes a
 * multipart/form-data POST itself, streaming the file in 4 KB pieces on the calling thread, and
 * throws on failure. GetUserAvatar returns the image as a stream for the caller to dispose, or
 * null after logging an error.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using BusinessDataWork.Helper;
using System.Threading;
using System.Data;
using MisayaLog;
using System.Web;
using System.Windows.Forms;

namespace BusinessDataWork
{
    /// <summary>
    ///  用户类 
    /// </summary>
    public partial class User
    {

        /// <summary>
        /// 获取用户头像
        /// </summary>
        /// <param name="user_id">用户id</param>
        /// <param name="access_token">访问令牌</param>
        /// <returns>头像</returns>
        public static System.IO.Stream GetUserAvatar(string user_id,string access_token)
        {
            System.IO.Stream result = null;
            // The token travels twice: in this query string, unescaped, and in the header set by
            // CreateRequest.
            string url = Server.Domain + "/api/user/avatar/" + user_id + "?token=" + access_token;
            try
            {
                // An HTTP error status throws here, so any failure ends as a logged null rather
                // than an error body. "image/jpeg" has no effect, because a GET sends no body.
                result=HttpWebRequestHelper.GetfileStreamRequest(url, null, "GET", "image/jpeg", access_token);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(typeof(User), ex);
            }
            return result;
        }

        /// <summary>
        /// 设置用户头像
        /// </summary>
        /// <param name="file_path">本地文件路径</param>
        /// <param name="access_token">访问令牌</param>
        /// <returns>服务器响应</returns>
        public static string SetUserAvatar(string file_path, string access_token)
        {
            // Part for a plain text field, where {0} is the boundary, {1} the field name and {2}
            // the value.
            string fileFormdataTemplate = "--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n";

            // Header of the file part. The blank line ends the part headers, so the file bytes
            // must follow directly.
            string file_path_head = "--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: {3}\r\n\r\n";

            string url = Server.Domain + "/api/user/avatar";
            FileInfo info = new FileInfo(file_path);
            //开始上传文件
            FileStream fs = new FileStream(file_path, FileMode.Open, FileAccess.Read, FileShare.Read);
            BinaryReader br = new BinaryReader(fs);

            // The boundary changes with the clock, which makes it unlikely to occur inside the
            // file bytes.
            string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");

            #region 1:请求数据头
            //设置的报头包括 文件名 文件格式（.jpg .mp3 .mp4 .txt等等）
            FileInfo fileInfo = new FileInfo(file_path);
            string mimeType = FileContentHelper.GetMimeType(fileInfo);

            //请求头部信息
            StringBuilder sbHeader = new StringBuilder();
            // The body opens with a file_name text field, followed by the header of the Filedata
            // part that holds the file.
            sbHeader.Append(string.Format(fileFormdataTemplate, boundary, "file_name", info.Name));
            sbHeader.Append(string.Format(file_path_head, boundary, "Filedata", info.Name, mimeType));
            string param = sbHeader.ToString();

            byte[] postHeaderBytes = Encoding.UTF8.GetBytes(param);
            // The leading CRLF closes the file part, and --boundary-- then ends the whole body.
            byte[] boundaryBytes = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
            #endregion

            #region 2:建立连接
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
            webRequest.Method = "POST";

            webRequest.KeepAlive = true;

            webRequest.Credentials = CredentialCache.DefaultCredentials;

            WebHeaderCollection header = webRequest.Headers;
            header.Add("Accept-Language", "en;q=0.8");

            if (!String.IsNullOrEmpty(access_token))
            {
                header.Add("HTTP_X_OAUTH", access_token);
            }

            //如果上传超时
            webRequest.AllowWriteStreamBuffering = false;
            webRequest.Timeout = 450000;// 7.5分钟

            //准备发送数据
            //传递一个boundary给服务器
            webRequest.ContentType = "multipart/form-data; boundary=" + boundary;

            //设置message body的大小
            long length = fs.Length + postHeaderBytes.Length + boundaryBytes.Length;
            long fileLength = fs.Length;

            // With write buffering off, the body goes straight to the connection, so this length
            // must be exact. For example, a 1000-byte file with a 200-byte header and a 50-byte
            // trailer gives 1250. The file is opened with FileShare.Read, so no other writer can
            // change its size while it is sent.
            webRequest.ContentLength = length;
            #endregion

            string last_response = String.Empty;
            #region 3:根据网络流大小分割 进行 写值

            try
            {
                //每次上传4k
                int bufferLength = 4096;
                byte[] buffer = new byte[bufferLength];

                //已上传的字节数
                long offset = 0;

                //开始上传时间
                DateTime startTime = DateTime.Now;
                int size = br.Read(buffer, 0, bufferLength);
                // Getting the request stream opens the connection. The part headers must be
                // written before the first file chunk, which is already in buffer.
                Stream postStream = webRequest.GetRequestStream();

                //发送请求头部消息
                postStream.Write(postHeaderBytes, 0, postHeaderBytes.Length);

                //文件写入请求流
                while (size > 0)
                {
                    postStream.Write(buffer, 0, size);
                    offset += size;
                    // Pending window messages, including user input, are handled between chunks,
                    // so this thread's event handlers can run during the upload.
                    Application.DoEvents();//使处理器空闲，执行任务等待列表中的其他请求，使主线程还活着，
                    size = br.Read(buffer, 0, bufferLength);
                }

                //添加尾部的边界
                postStream.Write(boundaryBytes, 0, boundaryBytes.Length);
                // Closing the request stream completes the body; only after that can GetResponse
                // read the reply.
                postStream.Close();

                //获取服务器端的响应
                WebResponse webrespone = webRequest.GetResponse();
                Stream s = webrespone.GetResponseStream();
                StreamReader sr = new StreamReader(s);

                //读取服务器端返回的消息
                String sReturnString = sr.ReadToEnd();
                s.Close();
                sr.Close();
                last_response = sReturnString;
            }
            catch
            {
                // Releases the connection that a failed write leaves open.
                webRequest.Abort();
                // The original exception reaches the caller after the finally block has closed the
                // reader and the file. An HTTP error status also ends here, because GetResponse
                // throws on it.
                throw;
            }
            //最后做个关闭
            finally
            {
                br.Close();
                fs.Close();
            }
            #endregion
            return last_response;
        }

        /// <summary>
        /// 获取package信息
        /// </summary>
        /// <param name="access_token">access_token</param>
        /// <returns>package信息</returns>
        public static string GetPackageInfo(string access_token)
        {
            string url = Server.Domain + "/api/cloud/checkPackage";
            try
            {
                // The reply text is returned even for an error status. null means the request
                // failed without any response.
                return HttpWebRequestHelper.GetResultRequest(url, null, "GET", access_token);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取用户信息
        /// </summary>
        /// <param name="access_token">访问令牌</param>
        /// <returns>用户信息</returns>
        public static string GetUserInfo(string access_token)
        {
            string url = Server.Domain + "/api/user/info";
            try
            {
                return HttpWebRequestHelper.GetResultRequest(url, null, "GET", access_token);
            }
            catch (Exception)
            {
                return null;
            }
        }

               
        /// <summary>
        /// 修改用户信息
        /// </summary>

        /// <param name="user_name">真实姓名</param>
        /// <param name="phone">手机号</param>
        /// <param name="access_token">访问令牌</param>
        /// <returns>修改用户信息是否成功</returns>
        public static string SetUserInfo(string user_name, string phone, string access_token)
        {
            string url = Server.Domain + "/api/user/info";

            // A null phone throws NullReferenceException here, before the try, so the caller sees
            // the exception rather than null. An empty phone is replaced by a fixed number.
            if (phone.Equals(""))
            {
                phone = "13800000000";
            }
            try
            {
                // The JSON is built by hand. JavaScriptStringEncode escapes quotes, backslashes
                // and control characters, so a"b is sent as a\"b, and a null name becomes an empty
                // string.
                string jsonData = "{\"real_name\":\"" + HttpUtility.JavaScriptStringEncode(user_name) + "\",\"phone\":\"" + HttpUtility.JavaScriptStringEncode(phone) + "\"}";

                // PUT is not GET, so CreateRequest writes this JSON as the body.
                return HttpWebRequestHelper.GetResultRequest(url, jsonData, "PUT", access_token);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取用户空间信息
        /// </summary>
        /// <param name="access_token">访问令牌</param>
        /// <returns>用户空间信息</returns>
        public static string GetUserSpaceInfo(string access_token)
        {
            string url = Server.Domain + "/api/user/spaceinfo";
            try
            {
                return HttpWebRequestHelper.GetResultRequest(url, null, "GET", access_token);
            }
            catch (Exception)
            {
                return null;
            }
        }

    }
}
