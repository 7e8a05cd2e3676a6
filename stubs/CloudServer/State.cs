// Stands in for the cloud-disk service (not available): the state it keeps on disk under
// the state dir: state.json (tokens, profile edits, folders, files, versions), blocks/<md5>
// (4 MiB blocks), avatars/<user_id>.<ext> and mails.log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json;

namespace CloudServer
{
    /// <summary>
    /// 文件夹
    /// </summary>
    internal class Folder
    {
        public string folder_id;
        public string owner;
        public string parent_id;
        public string folder_name;
        public bool sync;
    }

    /// <summary>
    /// 文件版本: its content is the list of 4 MiB blocks
    /// </summary>
    internal class Version
    {
        public string version_id;
        public long file_size;
        public string hash;
        public string create_time;
        public List<string> blocks = new List<string>();
    }

    /// <summary>
    /// 文件, the last version is the current one
    /// </summary>
    internal class StoredFile
    {
        public string file_id;
        public string owner;
        public string folder_id;
        public string file_name;
        public string mime_type;
        public List<Version> versions = new List<Version>();

        [JsonIgnore]
        public Version Current { get { return versions[versions.Count - 1]; } }
    }

    internal class State
    {
        public const int BlockSize = 4 * 1024 * 1024;

        public int next_id = 1;
        // access_token -> user_id, refresh_token -> user_id
        public Dictionary<string, string> tokens = new Dictionary<string, string>();
        public Dictionary<string, string> refresh_tokens = new Dictionary<string, string>();
        // user_id -> fields changed by PUT /api/user/info
        public Dictionary<string, Dictionary<string, string>> profiles = new Dictionary<string, Dictionary<string, string>>();
        public List<Folder> folders = new List<Folder>();
        public List<StoredFile> files = new List<StoredFile>();

        [JsonIgnore]
        public string Dir;

        public static State Load(string dir)
        {
            Directory.CreateDirectory(Path.Combine(dir, "blocks"));
            Directory.CreateDirectory(Path.Combine(dir, "avatars"));
            string file = Path.Combine(dir, "state.json");
            State state = File.Exists(file) ? JsonConvert.DeserializeObject<State>(File.ReadAllText(file)) : new State();
            state.Dir = dir;
            return state;
        }

        public void Save()
        {
            File.WriteAllText(Path.Combine(Dir, "state.json"), JsonConvert.SerializeObject(this, Formatting.Indented));
        }

        public string NewId()
        {
            return (next_id++).ToString();
        }

        public string BlockPath(string block_id)
        {
            return Path.Combine(Dir, "blocks", block_id);
        }

        /// <summary>
        /// Cuts the content into 4 MiB blocks kept by their MD5 and returns the new version.
        /// </summary>
        public Version StoreContent(Stream content)
        {
            Version version = new Version { version_id = NewId(), create_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
            byte[] buffer = new byte[BlockSize];
            using (MD5 whole = MD5.Create())
            {
                int size;
                while ((size = ReadBlock(content, buffer)) > 0)
                {
                    string block_id = Md5(buffer, 0, size);
                    if (!File.Exists(BlockPath(block_id)))
                    {
                        using (FileStream fs = File.Create(BlockPath(block_id)))
                            fs.Write(buffer, 0, size);
                    }
                    version.blocks.Add(block_id);
                    version.file_size += size;
                    whole.TransformBlock(buffer, 0, size, null, 0);
                }
                whole.TransformFinalBlock(buffer, 0, 0);
                version.hash = Hex(whole.Hash);
            }
            return version;
        }

        static int ReadBlock(Stream stream, byte[] buffer)
        {
            int total = 0, read;
            while (total < buffer.Length && (read = stream.Read(buffer, total, buffer.Length - total)) > 0)
                total += read;
            return total;
        }

        public static string Md5(byte[] data, int offset, int count)
        {
            using (MD5 md5 = MD5.Create())
                return Hex(md5.ComputeHash(data, offset, count));
        }

        static string Hex(byte[] hash)
        {
            return string.Concat(hash.Select(b => b.ToString("x2")));
        }

        /// <summary>
        /// "Top/Sub" of a folder, recomputed from the parent chain.
        /// </summary>
        public string FolderPath(Folder folder)
        {
            string path = folder.folder_name;
            Folder parent;
            while ((parent = folders.FirstOrDefault(f => f.folder_id == folder.parent_id)) != null)
            {
                path = parent.folder_name + "/" + path;
                folder = parent;
            }
            return path;
        }

        /// <summary>
        /// The folder and every folder under it, parents first.
        /// </summary>
        public List<Folder> Subtree(Folder folder)
        {
            List<Folder> list = new List<Folder> { folder };
            for (int i = 0; i < list.Count; i++)
                list.AddRange(folders.Where(f => f.parent_id == list[i].folder_id));
            return list;
        }
    }
}
