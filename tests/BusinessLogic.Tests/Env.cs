using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using BusinessDataWork.FileSystem;
using BusinessEntity;
using BusinessEntity.Helper;
using BusinessLogic;
using Xunit;
using static BusinessEntity.ResponseGenericModule;
using static BusinessLogic.DBSystem;
using static BusinessLogic.MixedFileSystem;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The test process's own state, set before DBSystem is first used: LocalApplicationData
/// (XDG_DATA_HOME under Mono) and the Mono registry (MONO_REGISTRY_PATH) live in a temp folder.
/// Every test class touches Env first.
/// </summary>
static class Env
{
    public static readonly string Dir = Path.Combine(Path.GetTempPath(), "bl-tests-" + Guid.NewGuid().ToString("N"));
    static string token;
    static int count;

    static Env()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Dir, "data"));
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "registry"));
        AppDomain.CurrentDomain.DomainUnload += (s, e) => { try { Directory.Delete(Dir, true); } catch (Exception) { } };
    }

    public static string LocalAppData { get { return Path.Combine(Dir, "data", BusinessLogic.Properties.Resources.CompanyName); } }

    /// <summary>The tester's token, signed in as FrmLogin does.</summary>
    public static string Token
    {
        get
        {
            if (token == null)
            {
                CloudServerFixture.Start();
                int code;
                token = UserInformation.GetUserToken(CloudServerFixture.UserName, CloudServerFixture.Password, out code);
            }
            return token;
        }
    }

    public static string NewDir()
    {
        string dir = Path.Combine(Dir, "d" + Interlocked.Increment(ref count));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>
    /// A new sync root with its root tag, and a local user id of its own, made current as FrmMain
    /// does: the saved setting read back into Constant.setting.
    /// </summary>
    public static string NewRoot()
    {
        string root = NewDir();
        new SettingsOpr(root).initialSetting();
        UserSetting setting = new UserSetting { user_id = "u" + count, path = root };
        DB_Setting.SaveUserSetting(setting);
        Constant.setting = DB_Setting.GetUserSetting(setting.user_id);
        return root;
    }

    /// <summary>Removes every top-level folder of the tester from the cloud.</summary>
    public static void ClearCloud()
    {
        iFolder folders = new iFolder(Token);
        foreach (FolderObject f in JsonSerializeHelper.DeserializeFromJson<Responese<FolderObject[]>>(folders.GetSyncFolderList()).result.Where(f => f.parent_id == "0"))
            folders.deleteFolder(f.folder_id);
    }

    public static FileObject[] CloudFiles(string folder_id)
    {
        return JsonSerializeHelper.DeserializeFromJson<Responese<FileObject[]>>(new iFile(Token).GetFilesById(folder_id)).result;
    }

    public static void Until(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(60);
        while (!done())
        {
            Assert.True(DateTime.Now < end, "timed out");
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    public static string Md5(string path)
    {
        using (MD5 md5 = MD5.Create())
            return string.Concat(md5.ComputeHash(File.ReadAllBytes(path)).Select(b => b.ToString("x2")));
    }

    public static string Write(string path, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
        return path;
    }
}
