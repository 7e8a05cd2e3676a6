/*
 * Builds and sends single HTTP requests with HttpWebRequest. CreateRequest sets the method, a
 * two-minute timeout, the token header and any body. The two public methods then read the reply
 * either as UTF-8 text or into memory. Both block until the whole response is read.
 */
using System.IO;
using System.Net;
using System.Text;

namespace BusinessDataWork.Helper
{
    public static class HttpWebRequestHelper
    {
        /// <summary>
        /// Sends the request and returns the response body; the body of an error answer is returned too.
        /// </summary>
        public static string GetResultRequest(string url, string body, string method, string access_token)
        {
            HttpWebRequest request = CreateRequest(url, body, method, "application/json; charset=utf-8", access_token);
            try
            {
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    return reader.ReadToEnd();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                // Only failures that carry a response get here. A timeout or connection failure
                // has none, so its WebException goes on to the caller.
                using (WebResponse response = ex.Response)
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Returns the whole response body as a MemoryStream at position 0.
        /// </summary>
        public static Stream GetfileStreamRequest(string url, string body, string method, string contentType, string access_token)
        {
            // Unlike GetResultRequest, this does not catch an error status: GetResponse throws
            // WebException and the caller gets that instead of a body.
            HttpWebRequest request = CreateRequest(url, body, method, contentType, access_token);
            MemoryStream result = new MemoryStream();
            using (WebResponse response = request.GetResponse())
            using (Stream stream = response.GetResponseStream())
                stream.CopyTo(result);
            result.Position = 0;
            return result;
        }

        private static HttpWebRequest CreateRequest(string url, string body, string method, string contentType, string access_token)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            // 120000 ms is two minutes. It covers getting the request stream and the response, not
            // reading the body.
            request.Timeout = 120000;
            if (!string.IsNullOrEmpty(access_token))
                request.Headers.Add("HTTP_X_OAUTH", access_token);
            // GET never carries a body. When no body is written the contentType argument is not
            // applied, as with the avatar download.
            if (!string.IsNullOrEmpty(body) && method != "GET")
                WriteBody(request, body, contentType);
            return request;
        }

        /// <summary>
        /// Sends body (UTF-8) as the request's content, of the given content type.
        /// </summary>
        internal static void WriteBody(HttpWebRequest request, string body, string contentType)
        {
            byte[] data = Encoding.UTF8.GetBytes(body);
            // ContentType and ContentLength must be set before GetRequestStream. ContentLength is
            // the UTF-8 byte count, so "é" counts as 2.
            request.ContentType = contentType;
            request.ContentLength = data.Length;
            using (Stream stream = request.GetRequestStream())
                stream.Write(data, 0, data.Length);
        }
    }
}
