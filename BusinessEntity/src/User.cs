/*
 * Data records for the user, their settings and a few API replies, with field names matching the
 * JSON keys and the stored columns. UserSetting creates its UserSync at construction, so a new
 * setting always has one to fill in.
 */
using System;

namespace BusinessEntity
{
    public class User
    {
        public string user_id;
        public string user_name;
        public string user_desc;
        public string user_type;
        public string email;
        public string avatar;
        public string access_token;
        public string real_name;
        public string phone;
    }

    public class UserSetting
    {
        public string user_id;
        public string path;
        public UserSync userSync = new UserSync();
    }

    public class UserSync
    {
        public SyncMethod Method { get; set; }
        public TimeSpan TimeSpan { get; set; }
        public DateTime DateTime { get; set; }
    }

    public enum SyncMethod
    {
        BlockOfTime,
        Immediately,
        PointOfTime
    }

    public class PackageInfo
    {
        public string package_id;
    }

    public class SpaceInfo
    {
        public string percentage;
    }

    public class Avatar
    {
        public int result_code;
    }
}
