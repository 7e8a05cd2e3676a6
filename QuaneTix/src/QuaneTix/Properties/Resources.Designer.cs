// Strongly typed access to Resources.resx (in the form the resource designer generates).
// The images are blank placeholders for the missing art.
using System.Drawing;
using System.Resources;

namespace QuaneTix.Properties
{
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("QuaneTix.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap avatar { get { return (Bitmap)ResourceManager.GetObject("avatar"); } }
        internal static Bitmap big { get { return (Bitmap)ResourceManager.GetObject("big"); } }
        internal static Bitmap btn_back { get { return (Bitmap)ResourceManager.GetObject("btn_back"); } }
        internal static Bitmap close { get { return (Bitmap)ResourceManager.GetObject("close"); } }
        internal static Bitmap file_image { get { return (Bitmap)ResourceManager.GetObject("file_image"); } }
        internal static Bitmap file_note { get { return (Bitmap)ResourceManager.GetObject("file_note"); } }
        internal static Bitmap FileDoc { get { return (Bitmap)ResourceManager.GetObject("FileDoc"); } }
        internal static Bitmap FilePdf { get { return (Bitmap)ResourceManager.GetObject("FilePdf"); } }
        internal static Bitmap FilePpt { get { return (Bitmap)ResourceManager.GetObject("FilePpt"); } }
        internal static Bitmap files_apk { get { return (Bitmap)ResourceManager.GetObject("files_apk"); } }
        internal static Bitmap files_doc { get { return (Bitmap)ResourceManager.GetObject("files_doc"); } }
        internal static Bitmap files_mp3 { get { return (Bitmap)ResourceManager.GetObject("files_mp3"); } }
        internal static Bitmap files_pdf { get { return (Bitmap)ResourceManager.GetObject("files_pdf"); } }
        internal static Bitmap files_personal { get { return (Bitmap)ResourceManager.GetObject("files_personal"); } }
        internal static Bitmap files_ppt { get { return (Bitmap)ResourceManager.GetObject("files_ppt"); } }
        internal static Bitmap files_rar { get { return (Bitmap)ResourceManager.GetObject("files_rar"); } }
        internal static Bitmap files_shared { get { return (Bitmap)ResourceManager.GetObject("files_shared"); } }
        internal static Bitmap files_txt { get { return (Bitmap)ResourceManager.GetObject("files_txt"); } }
        internal static Bitmap files_unknown { get { return (Bitmap)ResourceManager.GetObject("files_unknown"); } }
        internal static Bitmap files_video { get { return (Bitmap)ResourceManager.GetObject("files_video"); } }
        internal static Bitmap files_wma { get { return (Bitmap)ResourceManager.GetObject("files_wma"); } }
        internal static Bitmap files_xls { get { return (Bitmap)ResourceManager.GetObject("files_xls"); } }
        internal static Bitmap files_zip { get { return (Bitmap)ResourceManager.GetObject("files_zip"); } }
        internal static Bitmap FileTxt { get { return (Bitmap)ResourceManager.GetObject("FileTxt"); } }
        internal static Bitmap FileXls { get { return (Bitmap)ResourceManager.GetObject("FileXls"); } }
        internal static Bitmap min { get { return (Bitmap)ResourceManager.GetObject("min"); } }
        internal static Bitmap needSync { get { return (Bitmap)ResourceManager.GetObject("needSync"); } }
        internal static Bitmap nofile { get { return (Bitmap)ResourceManager.GetObject("nofile"); } }
        internal static Bitmap notask { get { return (Bitmap)ResourceManager.GetObject("notask"); } }
        internal static Bitmap pc_addnew_btn_off { get { return (Bitmap)ResourceManager.GetObject("pc_addnew_btn_off"); } }
        internal static Bitmap pc_addnew_btn_on { get { return (Bitmap)ResourceManager.GetObject("pc_addnew_btn_on"); } }
        internal static Bitmap pc_del_btn_off { get { return (Bitmap)ResourceManager.GetObject("pc_del_btn_off"); } }
        internal static Bitmap pc_del_btn_on { get { return (Bitmap)ResourceManager.GetObject("pc_del_btn_on"); } }
        internal static Bitmap pc_home_btn_off { get { return (Bitmap)ResourceManager.GetObject("pc_home_btn_off"); } }
        internal static Bitmap pc_home_btn_on { get { return (Bitmap)ResourceManager.GetObject("pc_home_btn_on"); } }
        internal static Bitmap pc_login_header { get { return (Bitmap)ResourceManager.GetObject("pc_login_header"); } }
        internal static Bitmap pc_login_inputbox { get { return (Bitmap)ResourceManager.GetObject("pc_login_inputbox"); } }
        internal static Bitmap pc_login_register_btn { get { return (Bitmap)ResourceManager.GetObject("pc_login_register_btn"); } }
        internal static Bitmap pc_main_top { get { return (Bitmap)ResourceManager.GetObject("pc_main_top"); } }
        internal static Bitmap pc_newfolder_btn_off { get { return (Bitmap)ResourceManager.GetObject("pc_newfolder_btn_off"); } }
        internal static Bitmap pc_newfolder_btn_on { get { return (Bitmap)ResourceManager.GetObject("pc_newfolder_btn_on"); } }
        internal static Bitmap pc_open_file { get { return (Bitmap)ResourceManager.GetObject("pc_open_file"); } }
        internal static Bitmap pc_pre { get { return (Bitmap)ResourceManager.GetObject("pc_pre"); } }
        internal static Bitmap pc_sync_btn_ { get { return (Bitmap)ResourceManager.GetObject("pc_sync_btn_"); } }
        internal static Bitmap pc_sync_btn_1 { get { return (Bitmap)ResourceManager.GetObject("pc_sync_btn_1"); } }
        internal static Bitmap pc_sync_btn_2 { get { return (Bitmap)ResourceManager.GetObject("pc_sync_btn_2"); } }
        internal static Bitmap pc_sync_btn_3 { get { return (Bitmap)ResourceManager.GetObject("pc_sync_btn_3"); } }
        internal static Bitmap pc_sync_btn_4 { get { return (Bitmap)ResourceManager.GetObject("pc_sync_btn_4"); } }
        internal static Bitmap pc_sync_btn_on { get { return (Bitmap)ResourceManager.GetObject("pc_sync_btn_on"); } }
        internal static Bitmap pc_sync_cancel_btn_off { get { return (Bitmap)ResourceManager.GetObject("pc_sync_cancel_btn_off"); } }
        internal static Bitmap pc_sync_cancel_btn_on { get { return (Bitmap)ResourceManager.GetObject("pc_sync_cancel_btn_on"); } }
        internal static Bitmap pc_sync_mark { get { return (Bitmap)ResourceManager.GetObject("pc_sync_mark"); } }
        internal static Bitmap pc_upload_btn_off { get { return (Bitmap)ResourceManager.GetObject("pc_upload_btn_off"); } }
        internal static Bitmap pc_upload_btn_on { get { return (Bitmap)ResourceManager.GetObject("pc_upload_btn_on"); } }
        internal static Bitmap ver { get { return (Bitmap)ResourceManager.GetObject("ver"); } }
        internal static Icon arrow1 { get { return (Icon)ResourceManager.GetObject("arrow1"); } }
        internal static Icon arrow2 { get { return (Icon)ResourceManager.GetObject("arrow2"); } }
        internal static Icon arrow3 { get { return (Icon)ResourceManager.GetObject("arrow3"); } }
        internal static Icon arrow4 { get { return (Icon)ResourceManager.GetObject("arrow4"); } }
    }
}
