/*
 * Static state for the whole process: the current user's settings and package info, plus upload,
 * download and filter lists of FileObject, shared as plain lists without locking.
 */
using System.Collections.Generic;

namespace BusinessEntity
{
    public static class Constant
    {
        public static UserSetting setting = new UserSetting();
        public static PackageInfo packageInfo = new PackageInfo();
        public static List<FileObject> fileobjUpCollection = new List<FileObject>();
        public static List<FileObject> fileobjDownCollection = new List<FileObject>();
        public static List<FileObject> fileobjFilterCollection = new List<FileObject>();
    }
}
