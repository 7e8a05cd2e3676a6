/*
 * Checks that the DBSystem tables (DB_Folder, DB_File, DB_User and DB_Setting) read back what the
 * program writes. Each test starts from Env.NewRoot and works on the current user from
 * Constant.setting. Values containing apostrophes, such as T'2, tok'A, pw'1 and O'Sync, check that
 * quoted text survives a save and a read. The asserts also fix which lookups return null, which
 * return an empty string, and which return an empty collection when nothing matches.
 */
using System;
using System.Data;
using System.Linq;
using BusinessEntity;
using Xunit;
using static BusinessLogic.DBSystem;

/// <summary>The local SQLite database (DBSystem) as the program reads and writes it.</summary>
public class DBSystemTests
{
    public DBSystemTests()
    {
        // Runs before every test. The setting test relies on the row this saves for
        // Constant.setting.user_id.
        Env.NewRoot();
    }

    static FolderObject Folder(string id, string parent, string name, string path) =>
        new FolderObject { folder_id = id, parent_id = parent, folder_name = name, isshared = "0", sync_path = path, permission = "1111111" };

    /// <summary>
    /// Every file gets the path "T/" plus its name and a size of 5, which later lookups by path and
    /// the sync_path fallback depend on.
    /// </summary>
    static FileObject File(string id, string folder, string name, string hash) =>
        new FileObject { file_id = id, folder_id = folder, file_name = name, hash = hash, mime_type = "text/plain", path = "T/" + name, file_size = 5 };

    [Fact]
    public void DB_Folder_KeepsTheFolderTreeAndDeletesItRecursively()
    {
        string user = Constant.setting.user_id;
        Assert.True(DB_Folder.Create(Folder("10", "0", "T", "T"), user));
        Assert.True(DB_Folder.Update(Folder("11", "10", "S", "T\\S"), user));   // upsert inserts
        Assert.True(DB_Folder.Update(Folder("11", "10", "S1", "T\\S1"), user)); // and updates
        Assert.True(DB_Folder.UpdateField("isshared", "1", "11", user));
        // The renamed folder's quote must round-trip, as read back through GetAllFolders below.
        Assert.True(DB_Folder.Rename("10", "T'2", user));
        Assert.True(DB_File.Create(File("20", "11", "a.txt", "h"), user));

        FolderObject sub = DB_Folder.Select(user, "11");
        // The four values are compared as one array, so a single failure shows all of them.
        Assert.Equal(new[] { "10", "S1", "T\\S1", "1" }, new[] { sub.parent_id, sub.folder_name, sub.sync_path, sub.isshared });
        Assert.Equal("T'2", DB_Folder.GetAllFolders(user).Single(f => f.folder_id == "10").folder_name);
        Assert.Equal("T\\S1", DB_Folder.GetFolderPathById(user, "11"));
        // GetFolderById looks up by the named column and returns a DataSet. S1 is the only folder
        // whose parent_id is 10.
        Assert.Equal("S1", DB_Folder.GetFolderById(user, "parent_id", "10").Tables[0].Rows[0]["folder_name"]);
        // An unknown folder id gives null, not an empty object.
        Assert.Null(DB_Folder.Select(user, "12"));

        // Deleting 10 also removes its child 11 and the file held in 11.
        Assert.True(DB_Folder.RecusiveDelete("10", user));
        Assert.Empty(DB_Folder.GetAllFolders(user));
        // With no files left, GetFilesByFolderId returns null rather than an empty list.
        Assert.Null(DB_File.GetFilesByFolderId(user, "11"));
    }

    [Fact]
    public void DB_File_FindsFilesByFolderNameHashAndColumn()
    {
        string user = Constant.setting.user_id;
        Assert.True(DB_File.Create(File("20", "10", "a.txt", "ha"), user));
        Assert.True(DB_File.Update(File("21", "10", "b.txt", "hb"), user));     // upsert inserts
        FileObject moved = File("21", "11", "b2.txt", "hb2");
        moved.sync_path = null;                                                 // sync_path falls back to path
        Assert.True(DB_File.Update(moved, user));

        Assert.Equal(new[] { "a.txt" }, DB_File.GetFilesByFolderId(user, "10").Select(f => f.file_name));
        FileObject b = DB_File.GetAllFiles(user).Single(f => f.file_id == "21");
        // 5L is used because file_size is a long, and the boxed values must match in type.
        Assert.Equal(new object[] { "11", "b2.txt", "hb2", "T/b2.txt", 5L }, new object[] { b.folder_id, b.file_name, b.hash, b.sync_path, b.file_size });
        Assert.Equal("20", DB_File.GetFileIdByName("10", "a.txt"));
        // b.txt was renamed and moved to folder 11, so the lookup by name in 10 finds nothing and
        // returns an empty string.
        Assert.Equal("", DB_File.GetFileIdByName("10", "b.txt"));
        Assert.Equal("21", DB_File.GetFileIdByHash("11", "hb2").Single().file_id);
        // A hash with no match in the folder gives null, not an empty list.
        Assert.Null(DB_File.GetFileIdByHash("10", "hb2"));
        Assert.Equal("21", DB_File.getFileByParam("path", "T/b2.txt").Single().file_id);
        Assert.Equal("20", DB_File.GetFileById(user, "hash", "ha").Tables[0].Rows[0]["file_id"]);

        Assert.True(DB_File.Delete("20", user));
        // DeleteFileInFolder removes file 21, the only file in folder 11, which leaves the table
        // empty.
        Assert.True(DB_File.DeleteFileInFolder("11", user));
        Assert.Empty(DB_File.GetAllFiles(user));
    }

    [Fact]
    public void DB_User_SavesUsersForAutoAndOfflineLogin()
    {
        // Ann's avatar is null and Bob's is set, so both cases are saved and read.
        User ann = new User { user_id = "ann-" + Guid.NewGuid(), user_name = "ann" + Guid.NewGuid().ToString("N"), user_type = "1", access_token = "tok'A", real_name = "Ann", email = "a@x", avatar = null };
        User bob = new User { user_id = "bob-" + Guid.NewGuid(), user_name = "bob" + Guid.NewGuid().ToString("N"), user_type = "1", access_token = "tokB", real_name = "Bob", avatar = "/a/b" };

        DB_User.SaveUserInfo(ann, false, true, "pw'1");   // auto-login saves the token too
        User auto = DB_User.GetAutoLoginUser();
        Assert.Equal(new[] { ann.user_id, "tok'A", "Ann" }, new[] { auto.user_id, auto.access_token, auto.real_name });

        // Offline login: name and password; a later save without password keeps the stored one.
        ann.access_token = "tokA2";
        DB_User.SaveUserInfo(ann, true, false);
        // The password stored by the first save still matches, even though this save passed none.
        Assert.Equal("tokA2", DB_User.GetUserInfoByUserNameAndPassword(ann.user_name, "pw'1").access_token);
        Assert.Null(DB_User.GetUserInfoByUserNameAndPassword(ann.user_name, "wrong"));
        Assert.Equal("", DB_User.GetAutoLoginUser().user_id);              // saving again cleared the flag

        DB_User.SaveUserInfo(bob, true, true, "pw2");
        Assert.Equal(bob.user_id, DB_User.GetAutoLoginUser().user_id);
        Assert.Equal("/a/b", DB_User.GetUserInfoByUserName(bob.user_name).avatar);
        DataRow[] rows = DB_User.GetAllLocalUsers().Tables[0].Select();
        // Only Ann's and Bob's rows are picked, because other tests' users may share the table.
        // Their tokens are sorted for a stable compare.
        Assert.Equal(new[] { "tokA2", "tokB" }, rows.Where(r => r["user_id"].Equals(ann.user_id) || r["user_id"].Equals(bob.user_id)).Select(r => r["access_token"]).OrderBy(t => t));

        DB_User.SaveUserInfo(bob, false, false);            // without saving the token the user is forgotten
        Assert.Null(DB_User.GetUserInfoByUserName(bob.user_name));
    }

    /// <summary>
    /// The same round trip runs once for each SyncMethod.
    /// </summary>
    [Theory]
    [InlineData(SyncMethod.BlockOfTime)]
    [InlineData(SyncMethod.Immediately)]
    [InlineData(SyncMethod.PointOfTime)]
    public void DB_Setting_ReadsBackWhatWasSaved(SyncMethod method)
    {
        UserSetting setting = new UserSetting { user_id = Constant.setting.user_id, path = "/x/O'Sync" };
        setting.userSync.Method = method;
        setting.userSync.TimeSpan = TimeSpan.FromMinutes(90);
        // Only the time of day is used, so it is compared as "HH:mm".
        setting.userSync.DateTime = new DateTime(1, 1, 1, 17, 5, 0);
        Assert.True(DB_Setting.SaveUserSetting(setting));   // updates the row NewRoot saved

        UserSetting read = DB_Setting.GetUserSetting(setting.user_id);
        Assert.Equal(new object[] { "/x/O'Sync", method, TimeSpan.FromMinutes(90), "17:05" },
            new object[] { read.path, read.userSync.Method, read.userSync.TimeSpan, read.userSync.DateTime.ToString("HH:mm") });
        // An unknown user still gives a UserSetting object, with a null path.
        Assert.Null(DB_Setting.GetUserSetting("nobody").path);
    }
}
