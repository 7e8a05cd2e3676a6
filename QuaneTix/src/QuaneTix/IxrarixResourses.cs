/*
 * Gathers the program's images behind static getters grouped by screen area, and offers two ways
 * to pick an icon for a file. FileIcons fills a case-insensitive map from extensions to images in
 * its constructor, and each lookup that misses falls back to the "unknow" entry. The grouped
 * static classes hand back a Resources property on each read, with no caching or disposal in this
 * code. SystemFileIcon calls shell32's SHGetFileInfo to get the icon Windows shows for a file name
 * or for folders. It copies that icon into a managed Bitmap or Icon and then destroys the native
 * handle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

using MisayaLog;
using QuaneTix.Properties;

namespace QuaneTix
{
    /// <summary>
    /// 预设 Ico 文件资源
    /// </summary>
    public static class IxrarixResourses
    {
        /// <summary>
        /// Each instance builds its own dictionary once, in the constructor, so lookups work as
        /// soon as the object exists. The indexer and both GetImageByFileName overloads return
        /// either a matching entry or the "unknow" entry.
        /// </summary>
        public class FileIcons
        {
            /// <summary>
            /// Maps an extension without its dot (such as "pdf") to an image. The dictionary
            /// ignores case, so "JPG" and "Pdf" find the images of "jpg" and "pdf".
            /// </summary>
            Dictionary<string, Image> images = new Dictionary<string, Image>(StringComparer.OrdinalIgnoreCase);

            public FileIcons()
            {
                // The map must be filled before any lookup. Every miss path reads
                // images["unknow"], and that read would throw KeyNotFoundException if the key were
                // absent.
                InitializateImages();
            }

            private void InitializateImages()
            {
                #region 图片&变量初始化
                // Each Resources property is read once into a local here, so every extension added
                // with the same local (wav, ogg and mp3, for example) shares one Image instance.
                Image apk = Resources.files_apk;

                Image doc = Resources.files_doc;

                Image mp3 = Resources.files_mp3;

                Image pdf = Resources.files_pdf;

                Image ppt = Resources.files_ppt;

                Image rar = Resources.files_rar;

                Image txt = Resources.files_txt;

                Image video = Resources.files_video;

                Image wma = Resources.files_wma;

                Image xls = Resources.files_xls;

                Image zip = Resources.files_zip;

                Image image = Resources.file_image;

                Image note = Resources.file_note;

                Image unknow = Resources.files_unknown;

                // These two are not file types; they are stored under the folder_ keys further
                // down and are meant for the indexer.
                Image shared = Resources.files_shared;
                Image personal = Resources.files_personal;
                #endregion

                #region 添加默认格式
                // 添加默认格式
                images.Add("apk", apk);

                // Dictionary.Add throws ArgumentException on a duplicate key, and the comparer
                // ignores case. Adding "MP3" or a second "wav" would therefore throw in the
                // constructor, so each new key must be unique regardless of case.
                images.Add("mp3", mp3);
                images.Add("wav", mp3);
                images.Add("mod", mp3);
                images.Add("ra", mp3);
                images.Add("cd", mp3);
                images.Add("md", mp3);
                images.Add("asf", mp3);
                images.Add("aac", mp3);
                images.Add("vqf", mp3);
                images.Add("flac", mp3);
                images.Add("ape", mp3);
                images.Add("mid", mp3);
                images.Add("ogg", mp3);
                images.Add("m4a", mp3);
                images.Add("aiff", mp3);
                images.Add("au", mp3);

                // mp4 is the only extension mapped to the video image here; avi, mkv and others
                // fall through to the unknow image.
                images.Add("mp4", video);

                images.Add("wma", wma);

                images.Add("pdf", pdf);

                images.Add("txt", txt);

                images.Add("ppt", ppt);
                images.Add("pptx", ppt);

                images.Add("xls", xls);
                images.Add("xlsx", xls);

                images.Add("doc", doc);
                images.Add("docx", doc);

                images.Add("zip", zip);

                images.Add("rar", rar);
                // iso and 7z reuse the rar image, just as cab below reuses the zip image.
                images.Add("iso", rar);
                images.Add("7z", rar);

                images.Add("cab", zip);
                // jpg is the only picture extension mapped, so "photo.png" or "photo.jpeg" gets
                // the unknow image.
                images.Add("jpg", image);
                images.Add("note", note);

                // The fallback is found by this exact key on every miss path. Renaming it here
                // means changing each images["unknow"] read as well.
                images.Add("unknow", unknow);

                // Underscored keys are reached by exact key through the indexer, as in
                // icons["folder_personal"]. The file name overload would also match a name ending
                // in ".folder_shared", since it only looks at the text after the last dot.
                images.Add("folder_shared", shared);
                images.Add("folder_personal",personal);

                #endregion
            }

            /// <summary>
            /// 直接根据文件名返回相应的 Icon .
            /// </summary>
            /// <param name="fileName"></param>
            /// <returns></returns>
            public Image GetImageByFileName(string fileName)
            {
                // 解压文件类型
                var formats = fileName.Split('.');
                // Split on '.' keeps only the last piece. "archive.tar.gz" gives "gz", which
                // misses and returns unknow. "README" gives one piece and takes the else branch.
                // "a." gives "" and misses. ".zip" gives ["", "zip"] and finds the zip image. A
                // null fileName is not checked, and Split is called on it directly.
                if (formats.Length >= 2)
                {
                    // 获取扩展名
                    var format = formats.Last();
                    // TryGetValue is used instead of the indexer so that a missing extension takes
                    // the fallback branch and does not throw.
                    Image image;
                    // The lookup ignores case, so "PHOTO.JPG" yields "JPG" and the jpg image.
                    if (images.TryGetValue(format, out image))
                    {
                        return image;
                    }
                    else
                    {
                        // The extension was found but is not in the map.
                        return images["unknow"]; // 读取失败
                    }
                }
                else
                {
                    // The name had no dot, so there is no extension to look up.
                    return images["unknow"]; // 读取失败
                }
               
            }

            /// <summary>
            /// The extension is read from the FileInfo's path string, so the disk is not touched.
            /// For a plain name both overloads give the same image, because "photo.tar.gz" yields
            /// "gz" in both.
            /// </summary>
            public Image GetImageByFileName(FileInfo file)
            {
                // FileInfo.Extension keeps the leading dot, so "Report.docx" gives ".docx" and
                // then "docx". A file with no extension gives "", which misses and returns the
                // unknown image. Case is ignored, so "A.PDF" gets the pdf image.
                var format = file.Extension.TrimStart('.'); // 拿到扩展名

                Image image;
                // The same case-insensitive map is used, so this overload and the string overload
                // share every mapping and the same fallback.
                if (images.TryGetValue(format, out image))
                {
                    return image;
                }
                else
                {
                    return images["unknow"]; // 读取失败
                }
            }



            /// <summary>
            /// 直接根据文件名返回相应的 Bitmap .
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public Image this[string value]
            {
                // The value is taken as a raw key, not a file name. icons["pdf"] and
                // icons["folder_shared"] find their images, but icons["a.pdf"] misses and gives
                // the unknow image.
                get 
                {
                    // TryGetValue throws ArgumentNullException on a null key. The catch logs that
                    // through LogHelper with FileIcons as the source type and then answers with
                    // the fallback, so a null key does not escape as an exception.
                    try
                    {
                        Image image;
                        if (images.TryGetValue(value, out image))
                        {
                            return image;
                        }
                        return images["unknow"]; // 读取失败
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteLog(typeof(FileIcons), ex);
                        // This fallback read sits outside any further try. If "unknow" were
                        // missing from the map, this line would throw out of the getter.
                        return images["unknow"]; // 读取失败
                    }
                }
            }
        }

        /// <summary>
        /// 程序背景
        /// </summary>
        public static class FormBackground
        {
            /// <summary>
            /// Like every getter in the grouped classes below, this returns the Resources property
            /// on each read and keeps nothing in this class.
            /// </summary>
            public static Bitmap Mian_Top
            {
                get
                {
                    return Resources.pc_main_top;
                }
            }
        }

        /// <summary>
        /// 登录窗口的资源
        /// </summary>
        public static class FormControl
        {
            /// <summary>
            /// 最大化窗体的图标
            /// </summary>
            public static Bitmap Max_Box
            {
                get
                {
                    return Resources.big;
                }
            }

            /// <summary>
            /// 关闭窗体的图标
            /// </summary>
            public static Bitmap Close_Box
            {
                get
                {
                    return Resources.close;
                }
            }

            /// <summary>
            /// 最小化窗体的图标
            /// </summary>
            public static Bitmap Min_Box
            {
                get
                {
                    return Resources.min;
                }
            }
        }

        /// <summary>
        /// 登录界面中的各种资源
        /// </summary>
        public static class Login
        {
            /// <summary>
            /// 登录界面的顶部图标
            /// </summary>
            public static Bitmap Login_header
            {
                get
                {
                    return Resources.pc_login_header;
                }
            }

            /// <summary>
            /// 登录界面的输入框
            /// </summary>
            public static Bitmap Login_InputBox
            {
                get
                {
                    return Resources.pc_login_inputbox;
                }
            }

            /// <summary>
            /// 登录界面的登录按钮
            /// </summary>
            public static Bitmap Login_LoginBtn
            {
                get
                {
                    return Resources.pc_login_inputbox;
                }
            }

            /// <summary>
            /// 登录界面的注册按钮
            /// </summary>
            public static Bitmap Login_RegisterBtn
            {
                get
                {
                    return Resources.pc_login_register_btn;
                }
            }
        }

        /// <summary>
        /// 顶部导航栏的控件资源
        /// </summary>
        public static class Navigation
        {
            /// <summary>
            /// 顶部导航栏 Home 按钮的关闭状态
            /// </summary>
            public static Bitmap Home_btn_Off
            {
                get
                {
                    return Resources.pc_home_btn_off;
                }
            }

            /// <summary>
            /// 顶部导航栏 Home 按钮的打开状态
            /// </summary>
            public static Bitmap Home_btn_On
            {
                get
                {
                    return Resources.pc_home_btn_on;
                }
            }

            /// <summary>
            /// 顶部导航的返回按钮
            /// </summary>
            public static Bitmap Home_Back_Pre
            {
                get
                {
                    return Resources.pc_pre;
                }
            }
        }


        /// <summary>
        /// 工具栏的资源
        /// </summary>
        public static class ToolBar
        {
            /// <summary>
            /// 新建文件选择框
            /// </summary>
            public static Bitmap NewFile_Off
            {
                get
                {
                    return Resources.pc_addnew_btn_off;
                }
            }

            /// <summary>
            /// 新建文件 + Add 按钮
            /// </summary>
            public static Bitmap NewFile_On
            {
                get
                {
                    return Resources.pc_addnew_btn_on;
                }
            }

            /// <summary>
            /// 删除图标的高亮
            /// </summary>
            public static Bitmap Delete_On
            {
                get
                {
                    return Resources.pc_del_btn_on;
                }
            }

            /// <summary>
            /// 删除图标的关闭
            /// </summary>
            public static Bitmap Delete_Off
            {
                get
                {
                    return Resources.pc_del_btn_off;
                }
            }


            /// <summary>
            /// 添加文件夹的关闭
            /// </summary>
            public static Bitmap NewFolder_Off
            {
                get
                {
                    return Resources.pc_newfolder_btn_off;
                }
            }

            /// <summary>
            /// 添加文件夹的打开
            /// </summary>
            public static Bitmap NewFolder_On
            {
                get
                {
                    return Resources.pc_newfolder_btn_on;
                }
            }

            /// <summary>
            /// 同步按钮的关闭
            /// </summary>
            public static Bitmap Sync_Btn_Off
            {
                get
                {
                    return Resources.pc_sync_btn_;
                }
            }

            /// <summary>
            /// 同步图表的打开
            /// </summary>
            public static Bitmap Sync_Btn_On
            {
                get
                {
                    return Resources.pc_sync_btn_on;
                }
            }

            /// <summary>
            /// 同步按钮的动画 1
            /// </summary>
            public static Bitmap Sync_Btn_1
            {
                get
                {
                    return Resources.pc_sync_btn_1;
                }
            }

            /// <summary>
            /// 同步按钮图标的动画 2
            /// </summary>
            public static Bitmap Sync_Btn_2
            {
                get
                {
                    return Resources.pc_sync_btn_2;
                }
            }

            /// <summary>
            /// 同步按钮图标的动画 3
            /// </summary>
            public static Bitmap Sync_Btn_3
            {
                get
                {
                    return Resources.pc_sync_btn_3;
                }
            }

            /// <summary>
            /// 同步按钮的动画 4
            /// </summary>
            public static Bitmap Sync_Btn_4
            {
                get
                {
                    return Resources.pc_sync_btn_4;
                }
            }

            /// <summary>
            /// 资源上传按钮开启
            /// </summary>
            public static Bitmap UpLoad_Btn_On
            {
                get
                {
                    return Resources.pc_upload_btn_on;
                }
            }

            /// <summary>
            /// 资源上传按钮关闭
            /// </summary>
            public static Bitmap UpLoad_Btn_Off
            {
                get
                {
                    return Resources.pc_upload_btn_off;
                }
            }

            /// <summary>
            /// Nested inside ToolBar, so callers reach it as
            /// IxrarixResourses.ToolBar.NewFileFunctionIcon.File_Doc and so on. Its images come
            /// from the File* resources, not from the FileIcons map.
            /// </summary>
            public static class NewFileFunctionIcon
            {
                /// <summary>
                /// 新建 Doc 文档
                /// </summary>
                public static Bitmap File_Doc
                {
                    get
                    {
                        return Resources.FileDoc;
                    }
                }

                /// <summary>
                /// 新建 PDF 文档
                /// </summary>
                public static Bitmap File_Pdf
                {
                    get
                    {
                        return Resources.FilePdf;
                    }
                }

                /// <summary>
                /// 新建 TXT 文档
                /// </summary>
                public static Bitmap File_Txt
                {
                    get
                    {
                        return Resources.FileTxt;
                    }
                }

                /// <summary>
                /// 新建 XLS 文档
                /// </summary>
                public static Bitmap File_Xls
                {
                    get
                    {
                        return Resources.FileXls;
                    }
                }

                /// <summary>
                /// 新建 PPT 文档
                /// </summary>
                public static Bitmap File_Ppt
                {
                    get
                    {
                        return Resources.FilePpt;
                    }
                }
            }
        }

        

        /// <summary>
        /// 资源管理窗口功能按钮图标
        /// </summary>
        public static class ExploerFunctionsIcon
        {
            /// <summary>
            /// 按钮打开数据
            /// </summary>
            public static Bitmap Btn_Open
            {
                get
                {
                    return Resources.pc_open_file;
                }
            }

            /// <summary>
            /// 激活状态的按钮
            /// </summary>
            public static Bitmap Cancel_on
            {
                get
                {
                    return Resources.pc_sync_cancel_btn_on;
                }
            }

            /// <summary>
            /// 未激活的取消按钮
            /// </summary>
            public static Bitmap Cancel_off
            {
                get
                {
                    return Resources.pc_sync_cancel_btn_off;
                }
            }

            /// <summary>
            /// 同步中的数据的状态显示
            /// </summary>
            public static Bitmap Sync_Icon
            {
                get
                {
                    return Resources.pc_sync_mark;
                }
            }

            /// <summary>
            /// 多版本切换按钮
            /// </summary>
            public static Bitmap Version_Btn
            {
                get
                {
                    return Resources.ver;
                }
            }

            /// <summary>
            /// 没有同步任务
            /// </summary>
            public static Bitmap notask
            {
                get
                {
                    return Resources.notask;
                }
            }

            /// <summary>
            /// 自己个人文件夹没文件
            /// </summary>
            public static Bitmap nofile
            {
                get
                {
                    return Resources.nofile;
                }
            }

            /// <summary>
            /// 需要同步的文件
            /// </summary>
            public static Bitmap needSync
            {
                get
                {
                    return Resources.needSync;
                }
            }
        }

        /// <summary>
        /// 用户头像资源
        /// </summary>
        public static class UserAvatars
        {
            /// <summary>
            /// 默认的用户头像
            /// </summary>
            public static Bitmap DefaultAvatar
            {
                get
                {
                    return Resources.avatar;
                }
            }
        }

        /// <summary>
        /// 提示的同步图标
        /// </summary>
        public static class SyncNotifyIcon
        {
            /// <summary>
            /// These four getters return Icon, not Bitmap, so they can be assigned wherever an Icon
            /// is required, such as a tray notify icon. Cycling SyncIcon1 to SyncIcon4 gives the
            /// arrow frames in order.
            /// </summary>
            public static Icon SyncIcon1
            {
                get
                {
                    return Resources.arrow1;
                }
            }

            public static Icon SyncIcon2
            {
                get
                {
                    return Resources.arrow2;
                }
            }

            public static Icon SyncIcon3
            {
                get
                {
                    return Resources.arrow3;
                }
            }

            public static Icon SyncIcon4
            {
                get
                {
                    return Resources.arrow4;
                }
            }
        }


        /// <summary>
        /// 获取系统默认文件图标
        /// </summary>
        public static class SystemFileIcon
        {
            /// <summary>
            /// The shell writes into this struct, so the field order and the fixed sizes must stay
            /// as they are. The two ByValTStr strings marshal as inline character buffers of 260
            /// and 80 characters. Marshal.SizeOf(sfi) passes the marshaled size of the whole struct
            /// as cbSizeFileInfo.
            /// </summary>
            public struct SHFILEINFO
            {
                public IntPtr hIcon;
                public IntPtr iIcon;
                public uint dwAttributes;
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
                public string szDisplayName;
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
                public string szTypeName;

            }
            /// <summary>
            /// The members are bit flags that are ORed and cast to uint for uFlags. ICON |
            /// USEFILEATTRIBUTES is 0x100 | 0x010 = 0x110. LARGEICON is 0, so adding it leaves the
            /// value at 0x110, and the large size is what the shell uses when no size flag is set.
            /// </summary>
            public enum SHGFI : int
            {
                ///<summary>get icon</summary>
                SHGFI_ICON = 0x000000100,
                ///<summary>get large icon</summary>
                SHGFI_LARGEICON = 0x000000000,
                ///<summary>use passed dwFileAttribute</summary>
                SHGFI_USEFILEATTRIBUTES = 0x000000010,
            };

            /// <summary>
            /// 获取文件图标信息
            /// </summary>
            /// <param name="psfi"></param>
            /// <returns></returns>
            /// 
            [DllImport("shell32.dll")]
            public static extern IntPtr SHGetFileInfo(
              string                  pszPath,
              uint                  dwFileAttributes,
             ref SHFILEINFO   psfi,
              uint                  cbSizeFileInfo,
              uint                  uFlags

             );

            /// <summary>
            /// Each successful SHGetFileInfo call with the ICON flag creates an icon handle that
            /// must be released by exactly one DestroyIcon call. Both methods below do this after
            /// copying the icon.
            /// </summary>
            [DllImport("user32.dll")]
            private static extern bool DestroyIcon(IntPtr hIcon);

            /// <summary>
            /// 获取文件图标
            /// </summary>
            /// <param name="file_path"></param>
            /// <returns></returns>
            public static Bitmap GetFileIcon(string file_path)
            {
                // With USEFILEATTRIBUTES the shell picks the icon from the name and the attributes
                // passed (0 here), so the file need not exist. "report.pdf" gives the icon
                // registered for .pdf. The flags value is 0x110.
                SHFILEINFO sfi = new SHFILEINFO();
                // SHGetFileInfo returns zero on failure, in which case no handle was created and
                // null is returned. Callers must therefore check for null.
                if (SHGetFileInfo(
                    file_path, 0, ref sfi,
                    (uint)Marshal.SizeOf(sfi), (uint)QuaneTix.IxrarixResourses.SystemFileIcon.SHGFI.SHGFI_ICON |
                    (uint)QuaneTix.IxrarixResourses.SystemFileIcon.SHGFI.SHGFI_USEFILEATTRIBUTES).Equals(IntPtr.Zero)) return null;

                // Icon.FromHandle wraps the shell's icon handle without owning it. ToBitmap draws it
                // into a new Bitmap, so the wrapper and the handle are released before returning.
                Icon icon = Icon.FromHandle(sfi.hIcon);
                // ToBitmap must run before DestroyIcon. The wrapper only refers to the shell's
                // handle, so drawing after the handle is gone would fail.
                Bitmap bitmap = icon.ToBitmap();
                icon.Dispose();
                // From here on sfi.hIcon is stale. Only the returned Bitmap, which the caller
                // owns, stays valid.
                DestroyIcon(sfi.hIcon);
                return bitmap;
            }

            /// <summary>
            /// 获取系统文件夹图标
            /// </summary>
            /// <returns></returns>

            public static Icon GetDirectoryIcon()
            {
                // "folder" is only a name. The Directory attribute together with USEFILEATTRIBUTES
                // makes the shell return the generic folder icon. The flags value is again 0x110,
                // since LARGEICON adds nothing. Unlike GetFileIcon, this method returns an Icon,
                // not a Bitmap.
                SHFILEINFO sfi = new SHFILEINFO();
                // USEFILEATTRIBUTES with the directory attribute gives the icon of any
                // folder without touching the disk. A zero return gives null to the caller.
                if (SHGetFileInfo("folder", (uint)FileAttributes.Directory, ref sfi,
                    (uint)Marshal.SizeOf(sfi), (uint)QuaneTix.IxrarixResourses.SystemFileIcon.SHGFI.SHGFI_ICON |
                     (uint)QuaneTix.IxrarixResourses.SystemFileIcon.SHGFI.SHGFI_LARGEICON |
                     (uint)QuaneTix.IxrarixResourses.SystemFileIcon.SHGFI.SHGFI_USEFILEATTRIBUTES).Equals(IntPtr.Zero)) return null;

                // The returned Icon is a copy that owns its own handle, so the shell's is destroyed.
                Icon icon = (Icon)Icon.FromHandle(sfi.hIcon).Clone();
                // Clone must come first, because after DestroyIcon only the clone is valid. The
                // caller receives it and owns its disposal.
                DestroyIcon(sfi.hIcon);
                return icon;
            }
        }
    }
}
