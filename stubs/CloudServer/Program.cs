// Stands in for the cloud-disk service (not available): an HttpListener on 127.0.0.1 that
// answers the client's /api calls from the state it keeps on disk.
// Usage: CloudServer.exe <port> <state-dir> [users.json]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudServer
{
    /// <summary>
    /// 错误: answered as {"statusCode":"<code>","result":"<message>"} with HTTP status http
    /// </summary>
    internal class ApiError : Exception
    {
        public int Code;
        public int Http;

        public ApiError(int code, string message, int http = 0) : base(message)
        {
            Code = code;
            Http = http == 0 ? code : http;
        }
    }

    /// <summary>
    /// An answer sent as it is, not in the envelope (file bytes, images, the avatar result).
    /// </summary>
    internal class Raw
    {
        public string ContentType;
        public long Length;
        public Action<Stream> Write;

        public Raw(string contentType, byte[] data)
        {
            ContentType = contentType;
            Length = data.Length;
            Write = s => s.Write(data, 0, data.Length);
        }

        public Raw(string contentType, long length, Action<Stream> write)
        {
            ContentType = contentType;
            Length = length;
            Write = write;
        }
    }

    /// <summary>
    /// multipart/form-data 的一个部分; its data stays in the request body
    /// </summary>
    internal class Part
    {
        public string Name;
        public string FileName;
        public string ContentType;
        public byte[] Body;
        public int Offset;
        public int Count;

        public string Text { get { return Encoding.UTF8.GetString(Body, Offset, Count); } }
        public Stream Open() { return new MemoryStream(Body, Offset, Count, false); }
    }

    /// <summary>
    /// 一次请求
    /// </summary>
    internal class Call
    {
        public HttpListenerRequest Request;
        public byte[] Body;
        public string Route;
        public string Id;

        public Call(HttpListenerRequest request, byte[] body)
        {
            Request = request;
            Body = body;
            // /api/<a>/<b>[/<id>]
            string[] seg = request.Url.AbsolutePath.Trim('/').Split('/');
            Route = seg.Length > 2 ? seg[1] + "/" + seg[2] : "";
            Id = seg.Length > 3 ? Uri.UnescapeDataString(seg[3]) : null;
        }

        /// <summary>A field of the query string, or of a form body (application/x-www-form-urlencoded).</summary>
        public string Query(string name)
        {
            bool form = (Request.ContentType ?? "").StartsWith("application/x-www-form-urlencoded");
            return Request.QueryString[name] ?? (form ? System.Web.HttpUtility.ParseQueryString(Encoding.UTF8.GetString(Body))[name] : null);
        }

        public string Token
        {
            get { return Query("token") ?? Request.Headers["HTTP_X_OAUTH"]; }
        }

        public JObject Json()
        {
            try
            {
                return JObject.Parse(Encoding.UTF8.GetString(Body));
            }
            catch (JsonException)
            {
                throw new ApiError(400, "Invalid JSON body");
            }
        }

        public Dictionary<string, Part> Form()
        {
            Match m = Regex.Match(Request.ContentType ?? "", "boundary=\"?([^\";]+)");
            if (!m.Success)
                throw new ApiError(400, "Expected multipart/form-data");
            Dictionary<string, Part> parts = new Dictionary<string, Part>();
            byte[] delim = Encoding.ASCII.GetBytes("\r\n--" + m.Groups[1].Value);
            byte[] headEnd = Encoding.ASCII.GetBytes("\r\n\r\n");
            // The body may start with the delimiter without the leading CRLF.
            int pos = StartsWith(Body, delim, 2) ? -2 : IndexOf(Body, delim, 0);
            while (pos >= -2)
            {
                int start = pos + delim.Length;
                if (start + 1 >= Body.Length || Body[start] == '-')
                    break;
                int headerEnd = IndexOf(Body, headEnd, start);
                if (headerEnd < 0)
                    break;
                string headers = Encoding.UTF8.GetString(Body, start, headerEnd - start);
                int next = IndexOf(Body, delim, headerEnd + 4);
                if (next < 0)
                    break;
                Part part = new Part
                {
                    Name = Header(headers, "name=\"([^\"]*)\""),
                    FileName = Header(headers, "filename=\"([^\"]*)\""),
                    ContentType = Header(headers, "Content-Type:\\s*(\\S+)"),
                    Body = Body,
                    Offset = headerEnd + 4,
                    Count = next - headerEnd - 4
                };
                parts[part.Name ?? ""] = part;
                pos = next;
            }
            return parts;
        }

        static string Header(string headers, string pattern)
        {
            Match m = Regex.Match(headers, "(?:^|[\\s;])" + pattern, RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : null;
        }

        static bool StartsWith(byte[] data, byte[] pattern, int skip)
        {
            if (data.Length < pattern.Length - skip)
                return false;
            for (int i = skip; i < pattern.Length; i++)
                if (data[i - skip] != pattern[i])
                    return false;
            return true;
        }

        static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = Math.Max(from, 0); i <= data.Length - pattern.Length; i++)
            {
                if (data[i] != pattern[0])
                    continue;
                int j = 1;
                while (j < pattern.Length && data[i + j] == pattern[j])
                    j++;
                if (j == pattern.Length)
                    return i;
            }
            return -1;
        }
    }

    internal static class Program
    {
        static Api api;

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: CloudServer.exe <port> <state-dir> [users.json]");
                return 2;
            }
            string users = args.Length > 2 ? args[2] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.json");
            api = new Api(State.Load(args[1]), JArray.Parse(File.ReadAllText(users)));

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("CloudServer listening on http://127.0.0.1:" + args[0] + "/ state " + args[1]);

            // Started by the test fixture: stop when the parent closes our standard input.
            if (Environment.GetEnvironmentVariable("CLOUDSERVER_WATCH_STDIN") == "1")
                new Thread(() => { Console.In.ReadToEnd(); Environment.Exit(0); }) { IsBackground = true }.Start();

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        static void Handle(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            int status = 200;
            Raw raw;
            try
            {
                MemoryStream body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                object result;
                lock (api)
                {
                    result = api.Dispatch(context.Request.HttpMethod, new Call(context.Request, body.ToArray()));
                }
                raw = result as Raw ?? Envelope("200", result);
            }
            catch (ApiError e)
            {
                status = e.Http;
                raw = Envelope(e.Code.ToString(), e.Message);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                status = 500;
                raw = Envelope("500", e.Message);
            }
            try
            {
                Send(response, status, raw);
                response.Close();
            }
            catch (Exception e)
            {
                // the client went away
                Console.Error.WriteLine(e.Message);
            }
        }

        static Raw Envelope(string statusCode, object result)
        {
            string json = JsonConvert.SerializeObject(new { statusCode, result });
            return new Raw("application/json; charset=utf-8", Encoding.UTF8.GetBytes(json));
        }

        static void Send(HttpListenerResponse response, int status, Raw raw)
        {
            response.StatusCode = status;
            response.ContentType = raw.ContentType;
            response.ContentLength64 = raw.Length;
            raw.Write(response.OutputStream);
        }
    }
}
