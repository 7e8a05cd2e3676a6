/*
 * Wraps the account calls of the cloud service. Each method calls a BusinessDataWork.User request,
 * deserializes the JSON reply into a response envelope, and turns its status or result code into a
 * return value. Avatars are cached as <user_id>.jpg under
 * LocalApplicationData\<CompanyName>\avatars. UpdateUserAvatar and DownLoadUserAvatar write that
 * file, and GetUserAvatar reads it when no connection is reported.
 */
using System;
using System.IO;
using BusinessDataWork;
using BusinessDataWork.Helper;
using BusinessEntity;
using System.Drawing;
using MisayaLog;
using BusinessEntity.Helper;
using BusinessLogic.Helper;
using User = BusinessEntity.User;

namespace BusinessLogic
{
    public static class UserInformation
    {
        /// <summary>
        /// 从http上取得用户信息
        /// </summary>
        /// <param name="token"></param>
        /// <param name="statusCode"></param>
        /// <returns></returns>
        public static User GetUserInfo(string token, out int statusCode)
        {
            // statusCode stays 0 if the request or deserialization throws before it is set.
            statusCode = 0;
            try
            {
                // 从云端取得用户信息
                string userJson = global::BusinessDataWork.User.GetUserInfo(token);
                ResponseGenericModule.Responese<User> responeseInfo =
                    JsonSerializeHelper.DeserializeFromJson<ResponseGenericModule.Responese<User>>(userJson);
                // The envelope carries the status as a string. "200" parses to 200 and returns the
                // user; any other code returns null and still hands the code to the caller. A
                // non-numeric status throws FormatException.
                statusCode = int.Parse(responeseInfo.statusCode);
                return statusCode == 200 ? responeseInfo.result : null;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 登陆请求，取得token
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="userPassword"></param>
        /// <param name="statusCode"></param>
        public static string GetUserToken(string userName, string userPassword, out int statusCode)
        {
            // statusCode comes straight from the request. The token is read from
            // result.access_token, and any failure there, including a null result, yields an empty
            // string instead of an exception.
            string strResult = global::BusinessDataWork.User.UserToken.GetUserToken(userName, userPassword, out statusCode);
            try
            {
                ResponseGenericModule.Responese<User> responeseInfo =
                   JsonSerializeHelper.DeserializeFromJson<ResponseGenericModule.Responese<User>>(strResult);
               return responeseInfo.result.access_token;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 保存用户信息到数据库
        /// </summary>
        public static void SaveUserInfoAsync(User user, bool saveToken, bool autoLogin, string password = "")
        {
            // The database write runs on a thread-pool thread through the delegate's BeginInvoke.
            // The callback's EndInvoke observes a failure in SaveUserInfo and logs it.
            SaveInfoToLocalHandler handler = DBSystem.DB_User.SaveUserInfo;
            // Returns at once; the empty-string state argument is not read by the callback.
            handler.BeginInvoke(user, saveToken, autoLogin, password,
                result =>
                {
                    try { handler.EndInvoke(result); }
                    catch (Exception ex) { LogHelper.WriteLog(typeof(UserInformation), ex); }
                }, "");
    
        }

        /// <summary>
        /// 校验用户acces_token
        /// </summary>
        /// <param name="access_token"></param>
        /// <returns></returns>
        public static bool CheckUserToken(string access_token)
        {
            try
            {
                //调用rest接口，获得登陆用户信息
                string url = Server.Domain + "/api/oauth2/check?token=" + access_token;
                // The token is sent both in the check URL's query string and as the request's
                // token argument.
                string resultRequest = HttpWebRequestHelper.GetResultRequest(url, null, "GET", access_token);
                ResponseGenericModule.Responese<string> responeseInfo =
                    JsonSerializeHelper.DeserializeFromJson<ResponseGenericModule.Responese<string>>(resultRequest);

                //登陆成功的话，进入云存储客户端
                if (responeseInfo.statusCode.Equals("200"))
                {
                    // The token counts as valid only when the status is "200" and the trimmed
                    // result equals "Not expired". Any other text, any other status, or any
                    // exception gives false.
                    if (responeseInfo.result.Trim().Equals("Not expired"))
                        return true;
                    else
                        return false;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 获得用户的空间信息
        /// </summary>
        /// <param name="access_token"></param>
        /// <returns></returns>
        public static SpaceInfo GetUserSpaceInfo(string access_token)
        {
            string spaceJson = global::BusinessDataWork.User.GetUserSpaceInfo(access_token);
            ResponseGenericModule.Responese<SpaceInfo> spaceInfo =
                JsonSerializeHelper.DeserializeFromJson<ResponseGenericModule.Responese<SpaceInfo>>(spaceJson);
            // Null for any status other than "200".
            return spaceInfo.statusCode != "200" ? null : spaceInfo.result;
        }

        /// <summary>
        /// 修改用户的基本信息
        /// </summary>
        /// <param name="user_name"></param>
        /// <param name="phone"></param>
        /// <param name="access_token"></param>
        /// <returns></returns>
        public static bool SetUserInfo(string user_name, string phone, string access_token)
        {
            string strRs = global::BusinessDataWork.User.SetUserInfo(user_name,phone,access_token);
            ResponseGenericModule.Responese<string> responeseInfo =
                    JsonSerializeHelper.DeserializeFromJson<ResponseGenericModule.Responese<string>>(strRs);
            //登陆成功的话，进入云存储客户端
            return responeseInfo.statusCode != "200" ? false : true;
        }

        /// <summary>
        /// 更新用户的头像
        /// </summary>
        /// <param name="user_id"></param>
        /// <param name="access_token"></param>
        /// <returns></returns>
        public static bool UpdateUserAvatar(string user_id,string file_path, string access_token)
        {
            string strRs = global::BusinessDataWork.User.SetUserAvatar(file_path, access_token);

            var avatarResult= JsonSerializeHelper.DeserializeFromJson<Avatar>(strRs);
            // Only when result_code is 1 is the chosen file copied over the cached avatar, with
            // overwrite allowed. The local copy then matches the new picture without a download.
            if(avatarResult.result_code == 1)
            {
                string avatarPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                avatarPath = Path.Combine(avatarPath, Properties.Resources.CompanyName, "avatars",user_id+".jpg");

                File.Copy(file_path, avatarPath,true);
                return true;
            }
            //修改失败
            return false;
        }

        /// <summary>
        ///下载用户的头像
        /// </summary>
        /// <param name="user_id"></param>
        /// <param name="access_token"></param>
        public static void DownLoadUserAvatar(string user_id, string access_token)
        {
            string avatarFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            avatarFolder = Path.Combine(avatarFolder, Properties.Resources.CompanyName, "avatars");
            // Example: user_id "42" gives ...\<CompanyName>\avatars\42.jpg.
            string localPath = Path.Combine(avatarFolder, user_id + ".jpg");

            // The stream is fetched before the try; a null stream fails in the try and is wrapped.
            Stream stream = global::BusinessDataWork.User.GetUserAvatar(user_id, access_token);
            if (!Directory.Exists(avatarFolder))
            {
                Directory.CreateDirectory(avatarFolder);
            }
            try
            {
                //写文件
                using (Stream fs = new FileStream(localPath, FileMode.Create, FileAccess.Write))
                {
                    byte[] bArr = new byte[1024];
                    // Copies in 1024-byte chunks until Read returns 0; FileMode.Create has already
                    // truncated any existing cache file.
                    int size = stream.Read(bArr, 0, bArr.Length);
                    while (size > 0)
                    {
                        fs.Write(bArr, 0, size);
                        size = stream.Read(bArr, 0, bArr.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("下载用户头像错误 GetUserAvatarStream", ex);
            }
            finally
            {
                // The remote stream is closed on both success and failure.
                if (stream != null)
                    stream.Close();
            }
        }

        /// <summary>
        /// 取得用户的头像， 如果没有网络，则取得最近下载的头像
        /// </summary>
        /// <param name="user_id"></param>
        /// <param name="access_token"></param>
        /// <returns></returns>
        public static Image GetUserAvatar(string user_id, string access_token)
        {
            Image image;
            // When online, the image is built from one stream, then DownLoadUserAvatar fetches the
            // avatar a second time to refresh the cache. Image.FromStream needs its stream open
            // for the image's lifetime, so this stream is not closed here.
            if (ComputerManager.InternetConnected)
            {
                Stream stream = global::BusinessDataWork.User.GetUserAvatar(user_id, access_token);
                // A null stream is logged and returns null without touching the cache.
                if (stream == null)
                {
                    LogHelper.WriteLog(typeof (UserInformation),"获取用户头像错误");
                    return null;
                }
                image = Image.FromStream(stream);
                DownLoadUserAvatar(user_id, access_token);
            }
            else
            {
                //没有网络，从本地取得头像
                string avatarFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                string localPath = Path.Combine(avatarFolder, Properties.Resources.CompanyName, "avatars",
                                                user_id + ".jpg");
                // Offline with no cached file gives null. Image.FromFile keeps the file locked
                // until the image is disposed.
                image = File.Exists(localPath) ? Image.FromFile(localPath) : null;
            }
            return image;
        }
    }
}
