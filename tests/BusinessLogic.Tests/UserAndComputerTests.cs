/*
 * Checks UserInformation against the test service and ComputerManager on the test machine. The
 * UserInformation tests sign in with a wrong password, check tokens, read and write the profile
 * and avatar, and save the user in the background for auto and offline login. The ComputerManager
 * tests switch start-with-the-system on and off, register the program's three file types and read
 * them back, and check that the machine is online. The profile test puts the user's original name
 * and phone back afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using BusinessEntity;
using BusinessLogic;
using BusinessLogic.Helper;
using Xunit;
using static BusinessLogic.DBSystem;

/// <summary>UserInformation against the service, as the login, profile and main windows call it.</summary>
public class UserInformationTests
{
    readonly string token = Env.Token;

    [Fact]
    public void SignInTokenCheckAndUserInfo()
    {
        int code;
        // A wrong password gives an empty string rather than an exception.
        Assert.Equal("", UserInformation.GetUserToken(CloudServerFixture.UserName, "wrong", out code));
        Assert.True(UserInformation.CheckUserToken(token));
        Assert.False(UserInformation.CheckUserToken("not-a-token"));

        User user = UserInformation.GetUserInfo(token, out code);
        Assert.Equal(new object[] { 200, CloudServerFixture.UserId, CloudServerFixture.UserName }, new object[] { code, user.user_id, user.user_name });
        Assert.True(UserInformation.SetUserInfo("Renamed", "13900000000", token));
        Assert.Equal(new[] { "Renamed", "13900000000" }, new[] { UserInformation.GetUserInfo(token, out code).real_name, UserInformation.GetUserInfo(token, out code).phone });
        // The original name and phone are restored, so later tests see the same profile.
        UserInformation.SetUserInfo(user.real_name, user.phone, token);
        Assert.InRange(double.Parse(UserInformation.GetUserSpaceInfo(token).percentage), 0, 1);
        // GetUserInfo throws on a bad token, while CheckUserToken only returns false.
        Assert.ThrowsAny<Exception>(() => UserInformation.GetUserInfo("not-a-token", out code));
    }

    [Fact]
    public void AvatarIsFetchedCachedAndUpdated()
    {
        // The avatar is cached under LocalAppData in avatars/<user id>.jpg.
        string cached = Path.Combine(Env.LocalAppData, "avatars", CloudServerFixture.UserId + ".jpg");
        Assert.NotNull(UserInformation.GetUserAvatar(CloudServerFixture.UserId, token));
        Assert.True(File.Exists(cached));

        string picture = Path.Combine(Env.NewDir(), "me.png");
        // A 7×5 image is used so that the size read back below proves the new picture is served.
        using (Bitmap bmp = new Bitmap(7, 5))
            bmp.Save(picture, ImageFormat.Png);
        Assert.True(UserInformation.UpdateUserAvatar(CloudServerFixture.UserId, picture, token));
        // The cache holds the uploaded file's bytes exactly as they were.
        Assert.Equal(File.ReadAllBytes(picture), File.ReadAllBytes(cached));
        Assert.Equal(new Size(7, 5), UserInformation.GetUserAvatar(CloudServerFixture.UserId, token).Size);
    }

    [Fact]
    public void SaveUserInfoAsync_KeepsTheUserForAutoAndOfflineLogin()
    {
        int code;
        User user = UserInformation.GetUserInfo(token, out code);
        user.access_token = token;
        UserInformation.SaveUserInfoAsync(user, true, true, CloudServerFixture.Password);
        // SaveUserInfoAsync returns before it has saved, so the database is polled until the token
        // appears.
        Env.Until(() => DB_User.GetAutoLoginUser().access_token == token);
        Assert.Equal(user.user_id, DB_User.GetUserInfoByUserNameAndPassword(CloudServerFixture.UserName, CloudServerFixture.Password).user_id);
    }
}

/// <summary>ComputerManager: start with the system, file types, connection state.</summary>
public class ComputerManagerTests
{
    readonly string dir = Env.NewDir();

    [Fact]
    public void StartWithTheSystemOnAndOff()
    {
        // Mono has no Startup folder (""): the shortcut goes to the current directory.
        string current = Environment.CurrentDirectory;
        // The working directory is moved into the test folder so the shortcut lands there, and the
        // finally block puts it back.
        Environment.CurrentDirectory = dir;
        try
        {
            ComputerManager.RegCompStartRun(true, "ElveRen.exe", "/opt/elveren");
            Assert.True(ComputerManager.CheckCompStartRun("ElveRen.exe", "/opt/elveren"));
            // The shortcut file records a target path made of the folder and the executable name.
            Assert.Contains("TargetPath=/opt/elveren/ElveRen.exe", File.ReadAllText(Path.Combine(dir, "灵利云管家.lnk")));
            ComputerManager.RegCompStartRun(false, "ElveRen.exe", "/opt/elveren");
            Assert.False(ComputerManager.CheckCompStartRun("ElveRen.exe", "/opt/elveren"));
        }
        finally
        {
            Environment.CurrentDirectory = current;
        }
    }

    [Fact]
    public void RegisterFileRegistersTheThreeFileTypes()
    {
        ComputerManager.RegisterFile();
        ComputerManager.RegisterFile();     // already registered: updated
        ComputerManager.RefleshFileIcon();
        Assert.Equal(new[] { "elveRenTemp.ico", "tag.ico", "db.ico" },
            new[] { ".hstemp", ".hstag", ".db" }.Select(e => FileTypeRegister.GetFileTypeRegInfo(e).IcoPath.Replace(Path.Combine(Env.LocalAppData, "icon") + "/", "")));
        // An extension that was never registered gives null.
        Assert.Null(FileTypeRegister.GetFileTypeRegInfo(".nothing"));
    }

    /// <summary>The test machine is online (TaskForm's transfers need that too).</summary>
    [Fact]
    public void InternetConnectedWhileANetworkIsUp()
    {
        Assert.True(ComputerManager.InternetConnected);
    }
}
