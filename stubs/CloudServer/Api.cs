// Stands in for the cloud-disk service (not available): the /api endpoints the client calls,
// each answer computed from the users file and the state on disk.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudServer
{
    internal class Api
    {
        State state;
        JArray users;

        public Api(State state, JArray users)
        {
            this.state = state;
            this.users = users;
        }

        public object Dispatch(string method, Call c)
        {
            object result;
            switch (method + " " + c.Route)
            {
                case "GET oauth2/token":
                case "POST oauth2/token": result = Token(c); break;
                case "GET oauth2/check": UserOf(c); return "Not expired";
                case "GET user/info": return UserJson(UserOf(c));
                case "PUT user/info": result = SetUserInfo(c); break;
                case "GET user/spaceinfo": return SpaceInfo(UserOf(c));
                case "GET user/avatar": return Avatar(c);
                case "POST user/avatar": result = SetAvatar(c); break;
                case "GET cloud/checkPackage": return new { package_id = (string)UserOf(c)["package_id"] ?? "0" };
                case "GET folder/sync": return SyncFolders(UserId(c));
                case "POST folder/sync": result = SetFolderSync(c); break;
                case "POST folder/create": result = CreateFolder(c); break;
                case "POST folder/delete": result = DeleteFolder(c); break;
                case "POST folder/move": result = MoveFolder(c); break;
                case "POST folder/rename": result = RenameFolder(c); break;
                case "GET file/list": return ListFiles(c);
                case "GET file/get": return GetFile(c);
                case "GET file/blocks": return Blocks(c);
                case "GET file/versions": return Versions(c);
                case "POST file/create": result = CreateFile(c); break;
                case "POST file/rename": result = RenameFile(c); break;
                case "POST file/move": result = MoveFile(c); break;
                case "POST file/delete": result = DeleteFile(c); break;
                case "POST file/mail": return Mail(c);
                case "GET fileblock/check": return CheckBlock(c);
                case "GET fileblock/get": return GetBlock(c);
                case "POST fileblock/upload": return UploadBlock(c);
                case "POST fileblock/makefile": result = MakeFile(c); break;
                default: throw new ApiError(404, "Not found");
            }
            state.Save();
            return result;
        }

        #region 用户
        JObject UserOf(Call c)
        {
            string user_id;
            JObject user = c.Token != null && state.tokens.TryGetValue(c.Token, out user_id) ? FindUser(user_id) : null;
            if (user == null)
                throw new ApiError(401, "Invalid token");
            return user;
        }

        string UserId(Call c)
        {
            return (string)UserOf(c)["user_id"];
        }

        JObject FindUser(string user_id)
        {
            return users.OfType<JObject>().FirstOrDefault(u => (string)u["user_id"] == user_id);
        }

        /// <summary>
        /// The user as the client reads it: the users file entry without password, with edits.
        /// </summary>
        JObject UserJson(JObject user)
        {
            JObject json = (JObject)user.DeepClone();
            json.Remove("password");
            string user_id = (string)user["user_id"];
            json["avatar"] = "/api/user/avatar/" + user_id;
            Dictionary<string, string> edits;
            if (state.profiles.TryGetValue(user_id, out edits))
                foreach (var edit in edits)
                    json[edit.Key] = edit.Value;
            return json;
        }

        /// <summary>
        /// password 和 refresh_token 两种授权; refusals come with HTTP 200 and an error envelope,
        /// because the client takes a non-2xx answer for a failed request.
        /// </summary>
        object Token(Call c)
        {
            JObject user;
            string user_id;
            if (c.Query("grant_type") == "password")
            {
                user = users.OfType<JObject>().FirstOrDefault(u => (string)u["user_name"] == c.Query("username"));
                if (user == null || (string)user["password"] != c.Query("password"))
                    throw new ApiError(401, "Invalid username or password", 200);
            }
            else if (c.Query("grant_type") == "refresh_token")
            {
                user = c.Query("refresh_token") != null && state.refresh_tokens.TryGetValue(c.Query("refresh_token"), out user_id) ? FindUser(user_id) : null;
                if (user == null)
                    throw new ApiError(401, "Invalid refresh_token", 200);
            }
            else
                throw new ApiError(400, "Unsupported grant_type", 200);

            user_id = (string)user["user_id"];
            JObject json = UserJson(user);
            json["access_token"] = Guid.NewGuid().ToString("N");
            json["refresh_token"] = Guid.NewGuid().ToString("N");
            state.tokens[(string)json["access_token"]] = user_id;
            state.refresh_tokens[(string)json["refresh_token"]] = user_id;
            return json;
        }

        object SetUserInfo(Call c)
        {
            string user_id = UserId(c);
            Dictionary<string, string> edits;
            if (!state.profiles.TryGetValue(user_id, out edits))
                state.profiles[user_id] = edits = new Dictionary<string, string>();
            foreach (var field in c.Json().Properties())
                if (field.Name == "real_name" || field.Name == "phone" || field.Name == "email")
                    edits[field.Name] = (string)field.Value;
            return "Updated";
        }

        object SpaceInfo(JObject user)
        {
            string user_id = (string)user["user_id"];
            long used = state.files.Where(f => f.owner == user_id).Sum(f => f.Current.file_size);
            long total = (long)user["quota"];
            return new { percentage = ((double)used / total).ToString("0.######", CultureInfo.InvariantCulture), used, total };
        }

        string AvatarFile(string user_id)
        {
            return Directory.GetFiles(Path.Combine(state.Dir, "avatars"), user_id + ".*").FirstOrDefault();
        }

        object Avatar(Call c)
        {
            UserOf(c);
            if (c.Id == null || FindUser(c.Id) == null)
                throw new ApiError(404, "No such user");
            string file = AvatarFile(c.Id);
            if (file != null)
                return new Raw(MimeMapping.GetMimeMapping(file), File.ReadAllBytes(file));

            // 默认头像: a head and shoulders on a colour taken from the user id
            using (Bitmap bmp = new Bitmap(96, 96))
            using (Graphics g = Graphics.FromImage(bmp))
            using (MemoryStream ms = new MemoryStream())
            {
                int seed = c.Id.GetHashCode() & 0xffffff;
                g.Clear(Color.FromArgb(255, 80 + seed % 128, 80 + (seed >> 8) % 128, 80 + (seed >> 16) % 128));
                g.FillEllipse(Brushes.White, 30, 14, 36, 36);
                g.FillEllipse(Brushes.White, 14, 56, 68, 60);
                bmp.Save(ms, ImageFormat.Jpeg);
                return new Raw("image/jpeg", ms.ToArray());
            }
        }

        object SetAvatar(Call c)
        {
            string user_id = UserId(c);
            Part image;
            if (!c.Form().TryGetValue("Filedata", out image))
                throw new ApiError(400, "No Filedata");
            string old = AvatarFile(user_id);
            if (old != null)
                File.Delete(old);
            string ext = Path.GetExtension(image.FileName ?? "");
            using (Stream s = image.Open())
            using (FileStream fs = File.Create(Path.Combine(state.Dir, "avatars", user_id + (ext == "" ? ".jpg" : ext))))
                s.CopyTo(fs);
            return new Raw("application/json", Encoding.UTF8.GetBytes("{\"result_code\":1}"));
        }
        #endregion

        #region 文件夹
        object FolderJson(Folder f)
        {
            string path = state.FolderPath(f);
            return new { f.folder_id, f.parent_id, f.folder_name, isshared = "0", permission = "1111111", sync_path = path, path };
        }

        Folder OwnFolder(string user_id, string folder_id)
        {
            Folder folder = state.folders.FirstOrDefault(f => f.folder_id == folder_id && f.owner == user_id);
            if (folder == null)
                throw new ApiError(404, "Folder not found");
            return folder;
        }

        void CheckFolderName(string user_id, string parent_id, string name, Folder self)
        {
            if (string.IsNullOrEmpty(name))
                throw new ApiError(400, "Folder name is empty");
            if (parent_id != "0")
                OwnFolder(user_id, parent_id);
            if (state.folders.Any(f => f.owner == user_id && f.parent_id == parent_id && f != self
                && string.Equals(f.folder_name, name, StringComparison.OrdinalIgnoreCase)))
                throw new ApiError(409, "Folder already exists");
        }

        /// <summary>
        /// F1: the whole tree under every top-level folder marked synced.
        /// </summary>
        object SyncFolders(string user_id)
        {
            return state.folders.Where(f => f.owner == user_id && f.parent_id == "0" && f.sync)
                .SelectMany(f => state.Subtree(f)).Select(FolderJson).ToList();
        }

        object SetFolderSync(Call c)
        {
            JObject json = c.Json();
            OwnFolder(UserId(c), (string)json["folder_id"]).sync = json["sync"].ToObject<bool>();
            return "OK";
        }

        object CreateFolder(Call c)
        {
            JObject json = c.Json();
            string user_id = UserId(c), parent_id = (string)json["parent_id"] ?? "0";
            CheckFolderName(user_id, parent_id, (string)json["folder_name"], null);
            Folder folder = new Folder { folder_id = state.NewId(), owner = user_id, parent_id = parent_id, folder_name = (string)json["folder_name"] };
            state.folders.Add(folder);
            return FolderJson(folder);
        }

        object DeleteFolder(Call c)
        {
            List<Folder> tree = state.Subtree(OwnFolder(UserId(c), (string)c.Json()["folder_id"]));
            state.files.RemoveAll(f => tree.Any(d => d.folder_id == f.folder_id));
            state.folders.RemoveAll(tree.Contains);
            return "OK";
        }

        object MoveFolder(Call c)
        {
            JObject json = c.Json();
            string user_id = UserId(c), parent_id = (string)json["parent_id"];
            Folder folder = OwnFolder(user_id, (string)json["folder_id"]);
            if (state.Subtree(folder).Any(f => f.folder_id == parent_id))
                throw new ApiError(400, "Cannot move a folder into itself");
            CheckFolderName(user_id, parent_id, folder.folder_name, folder);
            folder.parent_id = parent_id;
            return FolderJson(folder);
        }

        object RenameFolder(Call c)
        {
            JObject json = c.Json();
            string user_id = UserId(c);
            Folder folder = OwnFolder(user_id, (string)json["folder_id"]);
            CheckFolderName(user_id, folder.parent_id, (string)json["folder_name"], folder);
            folder.folder_name = (string)json["folder_name"];
            return FolderJson(folder);
        }
        #endregion

        #region 文件
        object FileJson(StoredFile f)
        {
            string path = state.FolderPath(state.folders.First(d => d.folder_id == f.folder_id)) + "/" + f.file_name;
            return new { f.file_id, f.folder_id, f.file_name, f.Current.hash, f.Current.file_size, f.mime_type, path, sync_path = path };
        }

        StoredFile OwnFile(string user_id, string file_id)
        {
            StoredFile file = state.files.FirstOrDefault(f => f.file_id == file_id && f.owner == user_id);
            if (file == null)
                throw new ApiError(404, "File not found");
            return file;
        }

        StoredFile FileIn(string user_id, string folder_id, string name)
        {
            return state.files.FirstOrDefault(f => f.owner == user_id && f.folder_id == folder_id
                && string.Equals(f.file_name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Puts the file name into a folder: refuses a clash with another file there.
        /// </summary>
        void Place(StoredFile file, string folder_id, string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new ApiError(400, "File name is empty");
            OwnFolder(file.owner, folder_id);
            StoredFile other = FileIn(file.owner, folder_id, name);
            if (other != null && other != file)
                throw new ApiError(409, "File already exists");
            file.folder_id = folder_id;
            file.file_name = name;
        }

        /// <summary>
        /// Adds a version to the file named so in the folder (or to file_id), creating the file.
        /// </summary>
        object AddVersion(string user_id, string file_id, string folder_id, string name, string mime, Stream content)
        {
            StoredFile file = file_id != null ? OwnFile(user_id, file_id) : FileIn(user_id, folder_id, name);
            if (file == null)
                file = new StoredFile { owner = user_id };
            Place(file, folder_id, name);
            file.mime_type = mime ?? MimeMapping.GetMimeMapping(name);
            file.versions.Add(state.StoreContent(content));
            if (file.file_id == null)
            {
                file.file_id = state.NewId();
                state.files.Add(file);
            }
            return FileJson(file);
        }

        object CreateFile(Call c)
        {
            Dictionary<string, Part> form = c.Form();
            Part content, part;
            if (!form.TryGetValue("file_content", out content))
                throw new ApiError(400, "No file_content");
            string folder_id = form.TryGetValue("folder_id", out part) ? part.Text : c.Query("folder_id");
            string name = form.TryGetValue("file_name", out part) ? part.Text : c.Query("file_name");
            string file_id = string.IsNullOrEmpty(c.Query("file_id")) ? null : c.Query("file_id");
            using (Stream s = content.Open())
                return AddVersion(UserId(c), file_id, folder_id, name, content.ContentType, s);
        }

        object ListFiles(Call c)
        {
            string user_id = UserId(c);
            OwnFolder(user_id, c.Id);
            return state.files.Where(f => f.owner == user_id && f.folder_id == c.Id).Select(FileJson).ToList();
        }

        object GetFile(Call c)
        {
            StoredFile file = OwnFile(UserId(c), c.Id);
            List<string> blocks = file.Current.blocks;
            return new Raw(file.mime_type, file.Current.file_size, s =>
            {
                foreach (string block in blocks)
                    using (FileStream fs = File.OpenRead(state.BlockPath(block)))
                        fs.CopyTo(s);
            });
        }

        object Blocks(Call c)
        {
            Version current = OwnFile(UserId(c), c.Id).Current;
            return new { id = current.version_id, file_id = c.Id, current.version_id, block_ids = string.Join(",", current.blocks) };
        }

        object Versions(Call c)
        {
            return OwnFile(UserId(c), c.Id).versions.AsEnumerable().Reverse()
                .Select(v => new { v.version_id, v.file_size, v.hash, v.create_time }).ToList();
        }

        object RenameFile(Call c)
        {
            JObject json = c.Json();
            StoredFile file = OwnFile(UserId(c), (string)json["file_id"]);
            Place(file, file.folder_id, (string)json["file_name"]);
            return FileJson(file);
        }

        object MoveFile(Call c)
        {
            JObject json = c.Json();
            string user_id = UserId(c);
            IEnumerable<string> ids = json["file_ids"] != null ? json["file_ids"].Values<string>() : new[] { (string)json["file_id"] };
            List<object> moved = new List<object>();
            foreach (StoredFile file in ids.Select(id => OwnFile(user_id, id)).ToList())
            {
                Place(file, (string)json["folder_id"], file.file_name);
                moved.Add(FileJson(file));
            }
            return moved;
        }

        object DeleteFile(Call c)
        {
            state.files.Remove(OwnFile(UserId(c), (string)c.Json()["file_id"]));
            return "OK";
        }

        /// <summary>
        /// F12: records the mail it is asked to send in mails.log, one JSON line each.
        /// </summary>
        object Mail(Call c)
        {
            JObject user = UserOf(c);
            JArray files = new JArray();
            foreach (JToken f in (JArray)c.Json()["files"] ?? new JArray())
            {
                StoredFile file = state.files.FirstOrDefault(x => x.file_id == (string)f["file_id"] && x.owner == (string)user["user_id"]);
                files.Add(new JObject { ["file_id"] = (string)f["file_id"], ["folder_id"] = (string)f["folder_id"], ["file_name"] = file?.file_name });
            }
            JObject mail = new JObject
            {
                ["time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                ["to"] = (string)UserJson(user)["email"],
                ["type"] = c.Query("type") ?? "",
                ["files"] = files
            };
            File.AppendAllText(Path.Combine(state.Dir, "mails.log"), mail.ToString(Formatting.None) + "\n");
            return "Mail sent";
        }
        #endregion

        #region 文件块
        string BlockId(string id)
        {
            if (id == null || !Regex.IsMatch(id, "^[0-9a-f]{32}$") || !File.Exists(state.BlockPath(id)))
                throw new ApiError(404, "No records");
            return id;
        }

        object CheckBlock(Call c)
        {
            UserOf(c);
            string id = BlockId(c.Query("hash"));
            return new { block_id = id, hash = id };
        }

        object GetBlock(Call c)
        {
            UserOf(c);
            return new Raw("application/octet-stream", File.ReadAllBytes(state.BlockPath(BlockId(c.Id))));
        }

        object UploadBlock(Call c)
        {
            UserOf(c);
            Part block;
            if (!c.Form().TryGetValue("block_content", out block))
                throw new ApiError(400, "No block_content");
            string id = State.Md5(block.Body, block.Offset, block.Count);
            if (!File.Exists(state.BlockPath(id)))
                using (FileStream fs = File.Create(state.BlockPath(id)))
                    fs.Write(block.Body, block.Offset, block.Count);
            return new { block_id = id, hash = id };
        }

        /// <summary>
        /// Joins the uploaded blocks in order and stores the result as a version of the file.
        /// </summary>
        object MakeFile(Call c)
        {
            JObject json = c.Json();
            string user_id = UserId(c);
            string[] ids = ((string)json["block_ids"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string id in ids)
                BlockId(id);
            string temp = Path.Combine(state.Dir, "makefile.tmp");
            try
            {
                using (FileStream fs = File.Create(temp))
                    foreach (string id in ids)
                        using (FileStream block = File.OpenRead(state.BlockPath(id)))
                            block.CopyTo(fs);
                using (FileStream fs = File.OpenRead(temp))
                    return AddVersion(user_id, null, (string)json["folder_id"], (string)json["file_name"], null, fs);
            }
            finally
            {
                File.Delete(temp);
            }
        }
        #endregion
    }
}
