/*
 * Wraps three calls to the OAuth2 endpoints under Server.Domain: getting a token with a username
 * and password, renewing it with a refresh token, and checking a token. Each method builds an
 * HttpWebRequest with the same redirect and timeout settings and returns the raw response body
 * without parsing it. The two POSTs send form data through Helper.HttpWebRequestHelper.WriteBody,
 * and the check sends a GET with a query string. Every failure is caught and returned as an empty
 * string, so callers must test for that before parsing.
 */
using System.IO;
using System.Net;
using System.Text;

namespace BusinessDataWork
{
    public partial class User
    {
        public class UserToken
        {
            /// <summary>
            /// 获取用户token
            /// </summary>
            /// <param name="username">用户名</param>
            /// <param name="password">用户密码</param>
            /// <param name="statusCode">状态码 0为返回请求失败</param>
            /// <returns>返回用户token</returns>
            public static string GetUserToken(string username, string password,out int statusCode)
            {
                // The out parameter must be assigned on every path, so it is set first; it stays 0
                // whenever the catch block returns.
                statusCode = 0;

                // The password and the client secret go in the POST body, not in the URL, which
                // servers, proxies and histories record.
                StringBuilder sbBody = new StringBuilder();
                // Only the username and password are URL-encoded; the client and device values are
                // inserted as they are, so they must already be valid in a form body.
                sbBody.AppendFormat(@"client_id={0}&client_secret={1}&response_type=token&grant_type=password&username={2}&password={3}&device_type={4}&device_name={5}&device_info={6}",
                   Client.client_id, Client.client_secret, System.Web.HttpUtility.UrlEncode(username), System.Web.HttpUtility.UrlEncode(password),Client.device_type,Client.device_name,Client.device_info);
                string url = Server.Domain + "/api/oauth2/token";
                //实例化HttpWebRequest对象  
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(url);

                httpRequest.AllowAutoRedirect = true;
                // The timeout is in milliseconds, so 120000 allows two minutes.
                httpRequest.Timeout = 120000;
                httpRequest.Method = "POST";
                try
                {
                    // The body is written before GetResponse is called, because the request is
                    // sent once the response is asked for.
                    Helper.HttpWebRequestHelper.WriteBody(httpRequest, sbBody.ToString(), "application/x-www-form-urlencoded");
                    //获取返回结果
                    using (HttpWebResponse _rsp = httpRequest.GetResponse() as HttpWebResponse)
                    {
                        // GetResponse throws a WebException for error status codes, so only
                        // success codes reach this line; an error ends in the catch, which returns
                        // an empty string with statusCode still 0.
                        statusCode =(int)_rsp.StatusCode;
                        using (StreamReader _sr = new StreamReader(_rsp.GetResponseStream()))
                        {
                            return _sr.ReadToEnd();
                        }
                    }
                }
                catch
                {
                    return "";
                }
            }

            /// <summary>
            /// 使用refresh_token刷新得到新的token
            /// </summary>
            /// <param name="refresh_token">refresh_token</param>
            /// <returns>token信息</returns>
            public static string GetUserTokenByRefreshToken(string refresh_token)
            {
                StringBuilder sbBody = new StringBuilder();
                // Posts to the same token endpoint as GetUserToken, with grant_type=refresh_token
                // and no device fields; there is no status code output, so an empty string is the
                // only sign of failure.
                sbBody.AppendFormat(@"grant_type=refresh_token&refresh_token={0}&client_id={1}&client_secret={2}", refresh_token,Client.client_id, Client.client_secret);
                string url = Server.Domain + "/api/oauth2/token";
                //实例化HttpWebRequest对象  
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(url);

                httpRequest.AllowAutoRedirect = true;
                httpRequest.Timeout = 120000;
                httpRequest.Method = "POST";
                try
                {
                    Helper.HttpWebRequestHelper.WriteBody(httpRequest, sbBody.ToString(), "application/x-www-form-urlencoded");
                    //获取返回结果
                    using (WebResponse _rsp = httpRequest.GetResponse())
                    {
                        using (StreamReader _sr = new StreamReader(_rsp.GetResponseStream()))
                        {
                            return _sr.ReadToEnd();
                        }
                    }
                }
                catch
                {
                    return "";
                }
            }

            /// <summary>
            /// 判断token是否有效
            /// </summary>
            /// <param name="token">token信息</param>
            /// <returns>token有效性</returns>
            public static string ValidToken(string token)
            {
                StringBuilder sbUrl = new StringBuilder();
                // The token goes in the query string of a GET, and the endpoint's reply is
                // returned as text rather than turned into a boolean.
                sbUrl.AppendFormat(@"/api/oauth2/check?token={0}", token);
                string url = Server.Domain + sbUrl.ToString();
                //实例化HttpWebRequest对象  
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(url);

                httpRequest.AllowAutoRedirect = true;
                httpRequest.Timeout = 120000;
                httpRequest.Method = "GET";
                try
                {
                    //获取返回结果
                    using (WebResponse _rsp = httpRequest.GetResponse())
                    {
                        using (StreamReader _sr = new StreamReader(_rsp.GetResponseStream()))
                        {
                            return _sr.ReadToEnd();
                        }
                    }
                }
                catch
                {
                    return "";
                }
            }
        }
    }
}
