/*
 * Reads and writes file-type associations in the Windows registry. RegisterFileType points the
 * extension key at the type key, then writes the description and icon through
 * UpdateFileTypeRegInfo; GetFileTypeRegInfo reads them back. Both sides get the type key's name
 * from RelationName, so the default value of the extension key is never read.
 */
using Microsoft.Win32;

namespace BusinessLogic.Helper
{
    /// <summary>
    /// File-type registration under HKEY_CLASSES_ROOT: ".ext" -> "&lt;EXT&gt;_FileType", which holds the
    /// description and a DefaultIcon key.
    /// </summary>
    public static class FileTypeRegister
    {
        public class FileTypeRegInfo
        {
            public string ExtendName;
            public string Description;
            public string IcoPath;

            public FileTypeRegInfo(string extendName)
            {
                ExtendName = extendName;
            }
        }

        /// <summary>
        /// null when the extension is not registered.
        /// </summary>
        public static FileTypeRegInfo GetFileTypeRegInfo(string extendName)
        {
            // OpenSubKey opens the key read-only and returns null when it is absent.
            using (RegistryKey ext = Registry.ClassesRoot.OpenSubKey(extendName))
            {
                if (ext == null) return null;
                FileTypeRegInfo info = new FileTypeRegInfo(extendName);
                using (RegistryKey type = Registry.ClassesRoot.OpenSubKey(RelationName(extendName)))
                {
                    // An extension whose type key is missing still returns info, with Description
                    // and IcoPath left null.
                    if (type == null) return info;
                    info.Description = type.GetValue("") as string;
                    using (RegistryKey icon = type.OpenSubKey("DefaultIcon"))
                    {
                        if (icon != null) info.IcoPath = icon.GetValue("") as string;
                    }
                }
                return info;
            }
        }

        public static void RegisterFileType(FileTypeRegInfo regInfo)
        {
            using (RegistryKey ext = Registry.ClassesRoot.CreateSubKey(regInfo.ExtendName))
            {
                ext.SetValue("", RelationName(regInfo.ExtendName));
            }
            UpdateFileTypeRegInfo(regInfo);
        }

        public static bool UpdateFileTypeRegInfo(FileTypeRegInfo regInfo)
        {
            using (RegistryKey type = Registry.ClassesRoot.CreateSubKey(RelationName(regInfo.ExtendName)))
            using (RegistryKey icon = type.CreateSubKey("DefaultIcon"))
            {
                // RegistryKey.SetValue rejects null, so Description and IcoPath must be set.
                // Errors throw, and true is the only value ever returned.
                type.SetValue("", regInfo.Description);
                icon.SetValue("", regInfo.IcoPath);
            }
            return true;
        }

        private static string RelationName(string extendName)
        {
            // ".txt" and "txt" both give TXT_FileType.
            return extendName.TrimStart('.').ToUpper() + "_FileType";
        }
    }
}
