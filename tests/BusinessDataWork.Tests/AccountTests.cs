/*
 * Exercises the User and User.UserToken helpers end to end against the server that
 * CloudServerFixture starts: signing in, refreshing and validating tokens, refusing bad
 * credentials, and reading and editing the profile, storage use, package and avatar. Most helpers
 * return the response body as text, which Cloud.Json parses so the tests can read the statusCode,
 * result and result_code fields.
 */
using System.Drawing;
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BusinessDataWork.Tests
{
    public class AccountTests
    {
        public AccountTests()
        {
            // xUnit builds a new instance of the class for every test, so Start runs before each
            // one.
            CloudServerFixture.Start();
        }

        [Fact]
        public void SignIn_Refresh_AndCheckToken()
        {
            int code;
            JObject signIn = Cloud.Json(User.UserToken.GetUserToken(CloudServerFixture.UserName, CloudServerFixture.Password, out code));
            Assert.Equal(200, code);
            string token = (string)signIn["result"]["access_token"];
            Assert.False(string.IsNullOrEmpty(token));
            Assert.Equal("Not expired", (string)Cloud.Json(User.UserToken.ValidToken(token))["result"]);

            JObject refreshed = Cloud.Json(User.UserToken.GetUserTokenByRefreshToken((string)signIn["result"]["refresh_token"]));
            string token2 = (string)refreshed["result"]["access_token"];
            // Refreshing must issue a different access token, and that new token must still
            // identify the signed-in account, which the server reports as user_id "1".
            Assert.NotEqual(token, token2);
            Assert.Equal("1", (string)Cloud.Json(User.GetUserInfo(token2))["result"]["user_id"]);

            // The password, the refresh token and the client secret go in the body, not in the URL.
            var signInRequest = Cloud.Capture(() => User.UserToken.GetUserToken(CloudServerFixture.UserName, CloudServerFixture.Password, out code));
            Assert.Empty(signInRequest.Item1);
            // The ampersands on both sides make the match a whole form field, so the password must
            // sit between two other fields rather than first or last in the body.
            Assert.Contains("&password=" + CloudServerFixture.Password + "&", signInRequest.Item2);
            var refreshRequest = Cloud.Capture(() => User.UserToken.GetUserTokenByRefreshToken("r1"));
            Assert.Empty(refreshRequest.Item1);
            // The refresh token is matched with only a trailing ampersand, so it may be the first
            // field of the body.
            Assert.Contains("refresh_token=r1&", refreshRequest.Item2);
            Assert.Contains("&client_secret=", refreshRequest.Item2);
        }

        [Fact]
        public void WrongPasswordAndUnknownToken_AreRefused()
        {
            int code;
            string refused = User.UserToken.GetUserToken(CloudServerFixture.UserName, "wrong", out code);
            // statusCode is compared as a string, so a refused sign-in may report any code except
            // "200"; the out parameter is not checked here.
            Assert.NotEqual("200", (string)Cloud.Json(refused)["statusCode"]);
            Assert.DoesNotContain("access_token", refused);

            // The test only requires that an unknown token is not reported as live; the exact
            // reply is not pinned.
            Assert.DoesNotContain("Not expired", User.UserToken.ValidToken("unknown"));
            // The helper hands back the error body rather than throwing.
            Assert.Equal("401", (string)Cloud.Json(User.GetUserInfo("unknown"))["statusCode"]);
        }

        [Fact]
        public void Profile_ReadEditSpacePackageAvatar()
        {
            string token = Cloud.Token();
            Assert.Equal(CloudServerFixture.RealName, (string)Cloud.Json(User.GetUserInfo(token))["result"]["real_name"]);

            // The update must change only real_name: the phone read back afterwards still holds
            // 13800000000.
            Assert.Equal("200", (string)Cloud.Json(User.SetUserInfo("Neu Name", "", token))["statusCode"]);
            JToken info = Cloud.Json(User.GetUserInfo(token))["result"];
            Assert.Equal("Neu Name", (string)info["real_name"]);
            Assert.Equal("13800000000", (string)info["phone"]);

            // The percentage is only parsed, using the invariant culture so that a decimal point
            // works under any machine locale; a value that is not a number throws and fails the
            // test.
            double.Parse((string)Cloud.Json(User.GetUserSpaceInfo(token))["result"]["percentage"], System.Globalization.CultureInfo.InvariantCulture);
            Assert.NotNull((string)Cloud.Json(User.GetPackageInfo(token))["result"]["package_id"]);

            // Decoding the stream as an image with a nonzero width shows the avatar is a real
            // picture.
            using (Stream avatar = User.GetUserAvatar(CloudServerFixture.UserId, token))
            using (Image image = Image.FromStream(avatar))
                Assert.True(image.Width > 0);

            string png = Path.Combine(Cloud.Dir(), "me.png");
            // A blank 8x8 PNG written to the test directory becomes the new avatar.
            using (Bitmap bmp = new Bitmap(8, 8))
                bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            Assert.Equal(1, (int)Cloud.Json(User.SetUserAvatar(png, token))["result_code"]);
            // The cast throws unless GetUserAvatar returns a MemoryStream, and the bytes read back
            // must equal the uploaded file exactly.
            using (MemoryStream back = (MemoryStream)User.GetUserAvatar(CloudServerFixture.UserId, token))
                Assert.Equal(File.ReadAllBytes(png), back.ToArray());
        }
    }
}
