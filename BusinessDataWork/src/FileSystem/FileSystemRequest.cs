/*
 * Sends the file and folder API calls. Each method puts Server.Domain in front of the relative
 * path and passes the token to HttpWebRequestHelper.GetResultRequest, which returns the body text
 * even for error statuses. Post turns an object into JSON, and PostOk reduces the reply to yes or
 * no.
 */
using System;
using BusinessDataWork.Helper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BusinessDataWork.FileSystem
{
    /// <summary>
    /// Shared request code of iFolder and iFile.
    /// </summary>
    internal static class FileSystemRequest
    {
        internal static string Get(string path, string access_token)
        {
            return HttpWebRequestHelper.GetResultRequest(Server.Domain + path, null, "GET", access_token);
        }

        internal static string Post(string path, object body, string access_token)
        {
            // A string body is sent unchanged as JSON that is already built. Anything else, such
            // as an anonymous object, is serialized, so new { file_id } becomes {"file_id":"..."}.
            string json = body as string ?? JsonConvert.SerializeObject(body);
            return HttpWebRequestHelper.GetResultRequest(Server.Domain + path, json, "POST", access_token);
        }

        /// <summary>
        /// True when the envelope's statusCode is "200"; false on any exception.
        /// </summary>
        internal static bool PostOk(string path, object body, string access_token)
        {
            try
            {
                // A reply without statusCode casts to null and so also gives false.
                return (string)JObject.Parse(Post(path, body, access_token))["statusCode"] == "200";
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
