/*
 * Shows a vertical list of folder and file rows built from the public tFolders and tFiles
 * collections, and turns mouse and checkbox activity on those rows into the control's own events.
 * A caller fills tFolders and tFiles and then calls ReFleshUI, which clears the list and both
 * selection lists and creates one row per entry through AddItem, with folders first. Each row
 * keeps its full path in Name and a "1" (folder) or "0" (file) flag in Tag. Every handler rebuilds
 * a DirectoryInfo or FileInfo from those two values rather than holding the original objects.
 * Checkbox changes keep SelectedFolders and SelectedFiles in step, and the isMouseOnItem flag set
 * by the hover handlers lets a click on empty list space be told apart from a click on a row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Text;
using System.Drawing.Imaging;

using LayeredSkin.DirectUI;
using static QuaneTix.IxrarixResourses;

namespace QuaneTix.FileSystemControls
{
    /// <summary>
    /// 本地文件系统文件和文件夹视图图表，可以用作于文件窗体自定义视图图表，文件关联预览窗口，另存为窗口，文件打开窗口，文件特征比对窗口
    /// </summary>
    public class FileSystemFileListView : UserControl
    {
        #region 全局变量
        /// <summary>
        /// Hosts every row; it is docked to fill the control, and its resize and click handlers are
        /// wired in InitializeComponent.
        /// </summary>
        public LayeredSkin.Controls.LayeredListBox ListBox;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Icon source: it is indexed by key for the two folder icons and asked by file name for
        /// file icons.
        /// </summary>
        private FileIcons image = new FileIcons();
        /// <summary>
        /// Changed only through checkbox changes and cleared on every ReFleshUI; entries are kept
        /// unique by FullName.
        /// </summary>
        private List<DirectoryInfo> _selectedFolders = new List<DirectoryInfo>();//选中文件夹数组
        private List<FileInfo> _selectedFiles = new List<FileInfo>();//选中文件数组
        /// <summary>
        /// Stored and returned by CurrentFolderId but not read anywhere else in this class.
        /// </summary>
        private string currentFolderID;//当前显示的文件夹HID
        private string currentFolderPath;//当前显示的文件夹物理路径
        /// <summary>
        /// Compared with CurrentFolderPath when the list is empty to choose which empty-state
        /// background to show.
        /// </summary>
        private string root = "";//当前显示文件夹的物理目录
        [Browsable(false)]
        public List<FileSystemListViewItem<FileInfo>> tFiles = new List<FileSystemListViewItem<FileInfo>>();
        [Browsable(false)]
        public List<FileSystemListViewItem<DirectoryInfo>> tFolders = new List<FileSystemListViewItem<DirectoryInfo>>();
        private Image icon_Version = Properties.Resources.ver;
        private Image icon_open = Properties.Resources.pc_open_file;
        /// <summary>
        /// The font of every row's two labels, released with the control.
        /// </summary>
        private Font itemFont = new Font("微软雅黑", 9);
        [Browsable(false)]
        public DuiBaseControl CurrentItem = new DuiBaseControl();
        /// <summary>
        /// True between a row's MouseEnter and MouseLeave; ListBox_MouseClick raises
        /// BlankArea_MouseClick only while it is false.
        /// </summary>
        private bool isMouseOnItem=false;
        #endregion
        #region 全局属性
        [Browsable(false)]
        public string CurrentFolderId
        {
            get { return currentFolderID; }
            set { currentFolderID = value; }
        }
        [Browsable(false)]
        public string CurrentFolderPath
        {
            get { return currentFolderPath; }
            set { currentFolderPath = value; }
        }
        [Browsable(false)]
        public List<FileInfo> SelectedFiles
        {
            get
            {
                return _selectedFiles;
            }
  
        }
        [Browsable(false)]
        public List<DirectoryInfo> SelectedFolders
        {
            get
            {
                return _selectedFolders;
            }

        }
        /// <summary>
        /// 当前显示文件夹的物理路径
        /// </summary>
        [Browsable(false)]
        public string RootPath
        {
            get { return root; }
            set { root = value; }
        }
        #endregion
        #region 自定义事件
        /// <summary>
        /// For Obj_Mouse_Click the sender is a DirectoryInfo or FileInfo for the clicked row, not
        /// the row control.
        /// </summary>
        public delegate void Item_MouseClickEventHandler(object sender, Item_MouseClickEventArgs e);
        /// <summary>
        /// 对象的鼠标的单击事件
        /// </summary>
        [Category("文件浏览器对象元素事件"), Browsable(true),
        ReadOnly(false),
        Description("对象的鼠标的单击事件")]
        public event Item_MouseClickEventHandler Obj_Mouse_Click;

        public delegate void FileObj_MouseDoubleClickEventHandler(FileInfo fileinfo, MouseEventArgs e);
        /// <summary>
        /// 文件对象的双击事件
        /// </summary>
        [Category("文件浏览器对象元素事件"), Browsable(true),
        ReadOnly(false),
        Description("文件对象的双击事件")]
        public event FileObj_MouseDoubleClickEventHandler FileObj_MouseDoubleClick;

        public delegate void FolderObj_MouseDoubleClickEventHandler(DirectoryInfo directoryinfo, MouseEventArgs e);
        /// <summary>
        /// 文件夹对象的双击事件
        /// </summary>
        [Category("文件浏览器对象元素事件"), Browsable(true),
        ReadOnly(false),
        Description("文件夹对象的双击事件")]
        public event FolderObj_MouseDoubleClickEventHandler FolderObj_MouseDoubleClick;

        /// <summary>
        /// Raised with the row's version button control as sender, not the row or its path; the row
        /// is that control's parent.
        /// </summary>
        public delegate void Obj_BtnVersionClick_EventHandler(object sender, EventArgs e);
        /// <summary>
        /// 显示文件版本事件
        /// </summary>
        [Category("文件浏览器对象元素事件"), Browsable(true),
        ReadOnly(false),
        Description("显示文件版本事件")]
        public event Obj_BtnVersionClick_EventHandler Obj_BtnVersion_Click;


        /// <summary>
        /// Raised with the row's open button control as sender; the path is on the parent row's
        /// Name.
        /// </summary>
        public delegate void Obj_BtnPathClick_EventHandler(object sender, EventArgs e);
        /// <summary>
        /// 显示目标路径事件
        /// </summary>
        [Category("文件浏览器对象元素事件"), Browsable(true),
        ReadOnly(false),
        Description("显示目标路径事件")]
        public event Obj_BtnPathClick_EventHandler Obj_BtnPath_Click;

        public delegate void BlankArea_MouseClickEventHandler(object sender, MouseEventArgs e);
        /// <summary>
        /// 空白区域的单击事件
        /// </summary>
        [Category("文件浏览器对象元素事件"), Browsable(true),
        ReadOnly(false),
        Description("空白区域的单击事件")]
        public event BlankArea_MouseClickEventHandler BlankArea_MouseClick;
        #endregion
        #region 自定义类
        /// <summary>
        /// Click data for a row: the standard mouse values plus the row's path, display name,
        /// folder flag and on-screen location, filled in by item_MouseClick.
        /// </summary>
        public class Item_MouseClickEventArgs : MouseEventArgs
        {
            private bool isFolderObject;
            private string objpath;
            private string objname;
            private Point objLocationToScreen;
            public Item_MouseClickEventArgs(MouseButtons button, int clicks, int x, int y, int delta)
                : base(button, clicks, x, y, delta)
            { }

            public bool IsFolderObject
            {
                get { return isFolderObject; }
                set { isFolderObject = value; }
            }

            public bool IsRightMouseButton
            {
                get
                {
                    if (this.Button.Equals(MouseButtons.Right))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            public string ObjectPath
            {
                get { return objpath; }
                set { objpath = value; }
            }
            public string ObjectName
            {
                get { return objname; }
                set { objname = value; }
            }
            public Point ObjectLocationToScreen
            {
                get { return objLocationToScreen; }
                set { objLocationToScreen = value; }
            }
            public Point MouseLocation
            {
                get { return base.Location; }
            }
        }


        /// <summary>
        /// Wraps a FileInfo or DirectoryInfo with spare fields for the caller; this control reads
        /// only CustomString1, shown as the second text line, and, for folders, CustomBoolen1.
        /// </summary>
        public class FileSystemListViewItem<T>
        {
            public T Object;
            public string CustomString1;
            public string CustomString2;
            public string CustomString3;
            public bool CustomBoolen1;
            public bool CustomBoolen2;
            public bool CustomBoolen3;
        }
        #endregion
        //--------------文件浏览器外观部分--------------
        public FileSystemFileListView()
        {
            // InitializeComponent must run first so ListBox exists; SetStyles then replaces the
            // white BackColor set there with a translucent one.
            InitializeComponent();
            SetStyles();
        }
        
        
       
        /// <summary>
        /// 刷新文件浏览器的外观部分，以反映对象的增减，（不对对象进行操作或者对集合清理）
        /// </summary>
        public void ReFleshUI()
        {
            // Selections are dropped because the checkboxes they came from are about to be
            // discarded with their rows.
            this._selectedFolders.Clear();
            this._selectedFiles.Clear();
            this.ListBox.Items.Clear();
            // Reset because the hovered row may be gone; a stale true would stop
            // BlankArea_MouseClick from firing.
            this.isMouseOnItem = false;
            if (this.tFolders.Count > 0)
            {
                foreach (FileSystemListViewItem<DirectoryInfo> fileinfo in this.tFolders)
                {
                    if (fileinfo.CustomBoolen1)
                    {
                        // "1" marks a folder row; the handlers compare Tag against this exact
                        // string.
                        this.AddItem(fileinfo.Object.Name, fileinfo.Object.FullName, fileinfo.CustomString1, image["folder_shared"], "1");
                    }
                    else
                    {
                        this.AddItem(fileinfo.Object.Name, fileinfo.Object.FullName, fileinfo.CustomString1, image["folder_personal"], "1");
                    }
                }
            }
            if (this.tFiles.Count > 0)
            {
                foreach (FileSystemListViewItem<FileInfo> fileinfo in this.tFiles)
                {
                    // File rows get "0", though the handlers treat any value other than "1" as a
                    // file.
                    this.AddItem(fileinfo.Object.Name, fileinfo.Object.FullName, fileinfo.CustomString1, this.image.GetImageByFileName(fileinfo.Object.Name), "0");
                }
            }

            try
            {
                // Empty-state picture: with no rows, the root folder shows the needSync image and
                // any other folder shows the nofile image; a non-empty list clears it.
                if (this.tFiles.Count == 0 && this.tFolders.Count == 0)
                {
                    if (this.CurrentFolderPath == this.RootPath)
                    {
                        this.BackgroundImage = IxrarixResourses.ExploerFunctionsIcon.needSync;
                    }
                    else
                    {
                        this.BackgroundImage = IxrarixResourses.ExploerFunctionsIcon.nofile;
                    }
                }
                else
                {
                    this.BackgroundImage = null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("刷新文件浏览器项目异常：", ex);
            }
        }
        /// <summary>
        /// Builds one 55-pixel row with a title, a detail line, an icon, a hidden version button,
        /// an open button and a checkbox, wires its handlers and appends it to ListBox. isFolder
        /// becomes the row's Tag and path its Name, and both are read back by every handler. Widths
        /// follow ListBox.Width at call time and are adjusted later by ListBox_SizeChanged.
        /// </summary>
        public void AddItem(String objName, string path, string customString, Image objIcon, string isFolder)
        {
            try
            {
                DuiBaseControl item = new DuiBaseControl();
                item.BackColor = Color.FromArgb(100, Color.White);
                item.Width = this.ListBox.Width;
                item.Height = 55;
                item.Name = path;
                item.Tag = isFolder;
               
                DuiCheckBox chk = new DuiCheckBox();
                chk.Size = new Size(10, 10);
                chk.Top = 20;
                chk.Left = 2;
                chk.CheckRectColor = Color.Gray;
                chk.CheckedChanged += new EventHandler(this.obj_chk_CheckedChanged);

                DuiLabel objTitle = new DuiLabel();
                // Subtracting 110 pixels leaves room for the 70-pixel left inset and for the
                // buttons on the right; at the default width of 297 the label is 187 wide.
                objTitle.Size = new Size(item.Width - 110, 17);
                objTitle.Location = new Point(70, 8);
                objTitle.Text = objName;
                objTitle.Font = this.itemFont;
                objTitle.TextRenderMode = TextRenderingHint.AntiAliasGridFit; //字体光滑
                objTitle.StringFormat.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;

                DuiLabel objCustomString = new DuiLabel();
                objCustomString.Size = new Size(item.Width - 110, 17);
                objCustomString.Text = customString;
                objCustomString.Location = new Point(70, 32);
                objCustomString.ForeColor = Color.FromArgb(60, 60, 60);
                objCustomString.Font = this.itemFont;
                objCustomString.ForeColor = Color.FromArgb(116, 116, 116);
                objCustomString.TextRenderMode = TextRenderingHint.AntiAliasGridFit; //字体光滑
                objCustomString.StringFormat.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
                objCustomString.Cursor = Cursors.Hand;


                DuiBaseControl objIconBase = new DuiBaseControl();
                objIconBase.Size = new Size(45, 45);
                objIconBase.Location = new Point(18, 3);
                objIconBase.BackgroundImage = objIcon;
                objIconBase.BackgroundImageLayout = ImageLayout.Stretch;
                
                DuiBaseControl functrion_version = new DuiBaseControl();
                functrion_version.Top = 10;
                // Anchored to the right edge, so at width 297 it starts at 257; it is shown only
                // on hover for file rows, see item_MouseEnter.
                functrion_version.Left = item.Width-40;
                functrion_version.Size = new Size(34, 16);
                functrion_version.BackgroundImage = this.icon_Version;
                functrion_version.BackgroundImageLayout = ImageLayout.Stretch;
                functrion_version.Visible = false;
                functrion_version.MouseClick += new EventHandler<MouseEventArgs>(this.functrion_version_MouseClick);
                functrion_version.Cursor = Cursors.Hand;

                DuiBaseControl function_open = new DuiBaseControl();
                function_open.Top = 32;
                function_open.Left = item.Width - 25;
                function_open.Size = new Size(10, 10);
                function_open.BackgroundImage = this.icon_open;
                function_open.BackgroundImageLayout = ImageLayout.None;
                function_open.BackColor = Color.White;
                function_open.MouseClick += new EventHandler<MouseEventArgs>(this.function_open_MouseClick);
                function_open.Cursor = Cursors.Hand;
                // The add order fixes the child indices used elsewhere: 0 title, 1 detail, 2 icon,
                // 3 version button, 4 open button, 5 checkbox. Reordering these lines breaks
                // ListBox_SizeChanged and the mouse handlers.
                item.Controls.Add(objTitle);
                item.Controls.Add(objCustomString);
                item.Controls.Add(objIconBase);
                item.Controls.Add(functrion_version);
                item.Controls.Add(function_open);
                item.Controls.Add(chk);
                // Hover, click and double-click are handled on the whole row, while the two
                // buttons forward their own clicks separately.
                item.MouseEnter += new EventHandler(this.item_MouseEnter);
                item.MouseLeave += new EventHandler(this.item_MouseLeave);
                item.MouseDoubleClick += new EventHandler<MouseEventArgs>(this.item_MouseDoubleClick);
                item.MouseClick += new EventHandler<MouseEventArgs>(this.item_MouseClick);
                item.Top = 2;
                this.ListBox.Items.Add(item);
            }
            catch (Exception ex)
            {
                throw new Exception("文件浏览器绘制过程中出错", ex);
            }
        }
       

        /// <summary>
        /// 对象CheckBox的CheckedChanged事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void obj_chk_CheckedChanged(object sender, EventArgs e)
        {
            // The row is found through the checkbox's Parent, and its Name and Tag say which path
            // to use and which list to update.
            DuiCheckBox chk = (DuiCheckBox)sender;
            DuiBaseControl item = (DuiBaseControl)chk.Parent;
            bool isFolder = item.Tag.ToString().Equals("1");
            bool isChecked = chk.CheckState.Equals(CheckState.Checked);
            if(isFolder)
            {
                DirectoryInfo folder = new DirectoryInfo(item.Name);
                if (isChecked)
                {
                    // Removing by FullName before adding keeps one entry per path even if the
                    // event fires more than once for the same checked row.
                    _selectedFolders.RemoveAll(obj => obj.FullName == folder.FullName);
                    _selectedFolders.Add(folder);
                }
                else
                {
                    _selectedFolders.RemoveAll(obj => obj.FullName == folder.FullName);
                }
            }
            else
            {
                FileInfo file = new FileInfo(item.Name);
                if (isChecked)
                {
                    _selectedFiles.RemoveAll(obj => obj.FullName == file.FullName);
                    _selectedFiles.Add(file);
                }
                else
                {
                    _selectedFiles.RemoveAll(obj => obj.FullName == file.FullName);
  
                }
            }
        }




        /// <summary>
        /// Stretches every row to the new list width and moves its children by index, using the
        /// same offsets as AddItem; the icon and checkbox keep fixed positions.
        /// </summary>
        private void ListBox_SizeChanged(object sender, EventArgs e)
        {
            foreach (DuiBaseControl item in ListBox.Items)
            {
                item.Width = ListBox.Width;                            //重绘控件
                item.Controls[0].Width = item.Width - 110;
                item.Controls[1].Width = item.Width - 110;
                item.Controls[3].Left = item.Width - 40;
                item.Controls[4].Left = item.Width - 25;
            }
            ListBox.Refresh();                                 //重绘控件
        }

        /// <summary>
        /// Turns on double-buffered user painting. SupportsTransparentBackColor must be enabled
        /// before the BackColor with alpha 200 is assigned, because WinForms rejects a translucent
        /// BackColor otherwise.
        /// </summary>
        private void SetStyles()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.FromArgb(200, 255, 255, 255);
            UpdateStyles();
        }

        /// <summary>
        /// Applies hover styling, a light blue fill and border, and matches the open button's
        /// background to the fill. The version button appears only for file rows whose title does
        /// not contain ".note".
        /// </summary>
        private void item_MouseEnter(object sender, EventArgs e)
        {
            DuiBaseControl item = (DuiBaseControl)sender;
            item.BackColor = Color.FromArgb(210, 238, 255);
            item.Borders.BottomColor = Color.FromArgb(102, 167, 232);
            item.Borders.TopColor = Color.FromArgb(102, 167, 232);
            item.Borders.LeftColor = Color.FromArgb(102, 167, 232);
            item.Borders.RightColor = Color.FromArgb(102, 167, 232);
            item.Controls[4].BackColor = Color.FromArgb(210, 238, 255);
            if (item.Tag.ToString().Equals("1"))
            {
                item.Controls[3].Visible = false; 
            }
            else
            {
                if(!(item.Controls[0] as DuiLabel).Text.Contains(".note"))
                item.Controls[3].Visible = true;
            }
            this.isMouseOnItem = true;
        }
        /// <summary>
        /// Hides the version button and restores the translucent white look unless the row's
        /// checkbox is checked, so checked rows keep their highlight.
        /// </summary>
        private void item_MouseLeave(object sender, EventArgs e)
        {
            DuiBaseControl item = (DuiBaseControl)sender;
            item.Controls[3].Visible = false;
            if (!((DuiCheckBox)item.Controls[5]).CheckState.Equals(CheckState.Checked))
            {
                item.BackColor = Color.FromArgb(100, Color.White);
                item.Borders.BottomColor = Color.FromArgb(100, Color.White);
                item.Borders.TopColor = Color.FromArgb(100, Color.White);
                item.Borders.LeftColor = Color.FromArgb(100, Color.White);
                item.Borders.RightColor = Color.FromArgb(100, Color.White);
                item.Controls[4].BackColor = Color.FromArgb(100, Color.White);
            }
            this.isMouseOnItem = false;
        }
        /// <summary>
        /// Builds Item_MouseClickEventArgs from the row and raises Obj_Mouse_Click with a new
        /// DirectoryInfo or FileInfo as sender. A right click also makes the row CurrentItem and
        /// checks its checkbox before the handler runs.
        /// </summary>
        private void item_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                DuiBaseControl item = (DuiBaseControl)sender;
                item.BackColor = Color.FromArgb(210, 238, 255);
                string objtype = item.Tag.ToString();
                string objpath = item.Name;
                string objname = (item.Controls[0] as DuiLabel).Text;
                Object fileobj;
                Item_MouseClickEventArgs clickArgs = new Item_MouseClickEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
                clickArgs.ObjectPath = objpath;
                clickArgs.ObjectName = objname;
                clickArgs.ObjectLocationToScreen = item.LocationToScreen;
                if (objtype == "1")
                {
                    clickArgs.IsFolderObject = true;
                    fileobj = new DirectoryInfo(objpath);
                }
                else
                {
                    clickArgs.IsFolderObject = false;
                    fileobj = new FileInfo(objpath);
                }
                if (clickArgs.IsRightMouseButton)
                {
                    this.CurrentItem = item;
                    ((DuiCheckBox)item.Controls[5]).Checked = true;
                }
                if (Obj_Mouse_Click != null)
                {
                    Obj_Mouse_Click(fileobj, clickArgs);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Reapplies the hover styling after the click, which also re-shows the version button
            // for eligible files and sets isMouseOnItem again.
            this.item_MouseEnter(sender, e);
        }


        /// <summary>
        /// Double-clicks are routed by the Tag flag to FolderObj_MouseDoubleClick or
        /// FileObj_MouseDoubleClick, each given an object rebuilt from the stored path. Exceptions
        /// from those handlers come back wrapped in a new Exception.
        /// </summary>
        private void item_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                DuiBaseControl item = (DuiBaseControl)sender;
                string objpath = item.Name;
                if (item.Tag.ToString().Equals("1"))
                {
                  
                    DirectoryInfo directory = new DirectoryInfo(objpath);
                    if (FolderObj_MouseDoubleClick != null)
                    {
                        FolderObj_MouseDoubleClick(directory, e);
                    }
                }
                else
                {
                    FileInfo file = new FileInfo(objpath);
                    
                    if (FileObj_MouseDoubleClick != null)
                    {
                        FileObj_MouseDoubleClick(file, e);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("用户双击事件引发错误", ex);
            }
        }
        /// <summary>
        /// In practice this fires only for file rows, because item_MouseEnter never makes the
        /// button visible on folder rows.
        /// </summary>
        private void functrion_version_MouseClick(object sender, MouseEventArgs e)
        {
            if (Obj_BtnVersion_Click != null)
            {
                Obj_BtnVersion_Click(sender, e);
            }
        }
        /// <summary>
        /// The open button is created visible on every row, folder or file, so this can fire for
        /// either kind.
        /// </summary>
        private void function_open_MouseClick(object sender, MouseEventArgs e)
        {
            if (Obj_BtnPath_Click != null)
            {
                Obj_BtnPath_Click(sender, e);
            }
        }


        /// <summary>
        /// Raised for clicks on the list that do not land over a row, as judged by isMouseOnItem.
        /// </summary>
        private void ListBox_MouseClick(object sender, MouseEventArgs e)
        {
            if (!this.isMouseOnItem && BlankArea_MouseClick != null)
            {
                BlankArea_MouseClick(sender, e);
            }
        }

        /// <summary>
        /// Also disposes itemFont, which every row label shares.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                itemFont.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the docked ListBox and wires its SizeChanged and MouseClick events to the resize
        /// and blank-area handlers; the white BackColor set here for the control is later replaced
        /// by SetStyles.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileSystemFileListView));
            this.ListBox = new LayeredSkin.Controls.LayeredListBox();
            this.SuspendLayout();
            // 
            // ListBox
            // 
            this.ListBox.AllowDrop = true;
            this.ListBox.AutoFocus = true;
            this.ListBox.BackColor = System.Drawing.Color.Transparent;
            this.ListBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ListBox.Borders.BottomColor = System.Drawing.Color.Empty;
            this.ListBox.Borders.BottomWidth = 1;
            this.ListBox.Borders.LeftColor = System.Drawing.Color.Empty;
            this.ListBox.Borders.LeftWidth = 1;
            this.ListBox.Borders.RightColor = System.Drawing.Color.Empty;
            this.ListBox.Borders.RightWidth = 1;
            this.ListBox.Borders.TopColor = System.Drawing.Color.Empty;
            this.ListBox.Borders.TopWidth = 1;
            this.ListBox.Canvas = ((System.Drawing.Bitmap)(resources.GetObject("ListBox.Canvas")));
            this.ListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListBox.EnabledMouseWheel = true;
            this.ListBox.ItemSize = new System.Drawing.Size(297, 100);
            this.ListBox.ListTop = 0;
            this.ListBox.Location = new System.Drawing.Point(0, 0);
            this.ListBox.Name = "ListBox";
            this.ListBox.Orientation = LayeredSkin.Controls.ListOrientation.Vertical;
            this.ListBox.RollSize = 40;
            this.ListBox.ScrollBarBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.ListBox.ScrollBarColor = System.Drawing.Color.FromArgb(100, 0, 0, 0);
            this.ListBox.ScrollBarHoverColor = System.Drawing.Color.FromArgb(150, 0, 0, 0);
            this.ListBox.ScrollBarWidth = 5;
            this.ListBox.ShowScrollBar = true;
            this.ListBox.Size = new System.Drawing.Size(297, 487);
            this.ListBox.SmoothScroll = true;
            this.ListBox.TabIndex = 0;
            this.ListBox.Text = "ListBox";
            this.ListBox.Ulmul = false;
            this.ListBox.Value = 0D;
            this.ListBox.SizeChanged += new System.EventHandler(this.ListBox_SizeChanged);
            this.ListBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseClick);
            // 
            // FileSystemFileListView
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Controls.Add(this.ListBox);
            this.Name = "FileSystemFileListView";
            this.Size = new System.Drawing.Size(297, 487);
            this.ResumeLayout(false);
        }
    }
}
