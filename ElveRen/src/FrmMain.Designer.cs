namespace ElveRen
{
    partial class FrmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.Panel_All = new CCWin.SkinControl.SkinPanel();
            this.FileSystemListView_Main = new QuaneTix.FileSystemControls.FileSystemFileListView();
            this.FileSystemNavigation_Main = new ElveRen.FileSystemControls.FileSystemFileNavigation();
            this.Panel_bottom = new CCWin.SkinControl.SkinPanel();
            this.ToolStripMain = new CCWin.SkinControl.SkinToolStrip();
            this.btn_NewFolder = new System.Windows.Forms.ToolStripButton();
            this.btn_NewFile = new System.Windows.Forms.ToolStripButton();
            this.btn_Upload = new System.Windows.Forms.ToolStripButton();
            this.btn_Delete = new System.Windows.Forms.ToolStripButton();
            this.btn_Syncs = new System.Windows.Forms.ToolStripButton();
            this.BlankAreaMenuStrip = new CCWin.SkinControl.SkinContextMenuStrip();
            this.BlankAreaMenuItem_Flesh = new System.Windows.Forms.ToolStripMenuItem();
            this.BlankAreaMenuItem_Paste = new System.Windows.Forms.ToolStripMenuItem();
            this.FileSystemListViewMenuStrip = new CCWin.SkinControl.SkinContextMenuStrip();
            this.FileMenuItem_Open = new System.Windows.Forms.ToolStripMenuItem();
            this.FileMenuItem_OpenMethod = new System.Windows.Forms.ToolStripMenuItem();
            this.FileMenuItem_Rename = new System.Windows.Forms.ToolStripMenuItem();
            this.FileMenuItem_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.FileMenuItem_Cut = new System.Windows.Forms.ToolStripMenuItem();
            this.FileMenuItem_Paste = new System.Windows.Forms.ToolStripMenuItem();
            this.FileMenuItem_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.NotifyIconMenuStrip = new CCWin.SkinControl.SkinContextMenuStrip();
            this.btn_showMain = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_OpenWebSite = new System.Windows.Forms.ToolStripMenuItem();
            this.Line2 = new System.Windows.Forms.ToolStripSeparator();
            this.btn_Sync = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_SyncCancel = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_showTranslist = new System.Windows.Forms.ToolStripMenuItem();
            this.Line = new System.Windows.Forms.ToolStripSeparator();
            this.btn_showSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_GoBBS = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_yijianfankui = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_about = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_yingsizhengce = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_shiyongtiaokuan = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_logout = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_exit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.Btn_AvatarPic = new CCWin.SkinControl.SkinButton();
            this.FrmMainNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.NewFileMenuStrip = new CCWin.SkinControl.SkinContextMenuStrip();
            this.btn_New_Office_PPT = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_New_Office_XLS = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_New_Office_DOC = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_New_Office_TXT = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.timer_CheckInternet = new System.Windows.Forms.Timer(this.components);
            this.fileSystemWatcher = new System.IO.FileSystemWatcher();
            this.timer_DoSync = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorker_DoFileSystemSyncJob = new System.ComponentModel.BackgroundWorker();
            this.SyncNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.hotKey_ShowMain = new LayeredSkin.Controls.HotKey(this.components);
            this.Panel_All.SuspendLayout();
            this.Panel_bottom.SuspendLayout();
            this.ToolStripMain.SuspendLayout();
            this.BlankAreaMenuStrip.SuspendLayout();
            this.FileSystemListViewMenuStrip.SuspendLayout();
            this.NotifyIconMenuStrip.SuspendLayout();
            this.NewFileMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher)).BeginInit();
            this.SuspendLayout();
            // 
            // Panel_All
            // 
            this.Panel_All.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Panel_All.BackColor = System.Drawing.Color.White;
            this.Panel_All.Controls.Add(this.FileSystemListView_Main);
            this.Panel_All.Controls.Add(this.FileSystemNavigation_Main);
            this.Panel_All.Controls.Add(this.Panel_bottom);
            this.Panel_All.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.Panel_All.DownBack = null;
            this.Panel_All.Location = new System.Drawing.Point(0, 51);
            this.Panel_All.MouseBack = null;
            this.Panel_All.Name = "Panel_All";
            this.Panel_All.NormlBack = null;
            this.Panel_All.Size = new System.Drawing.Size(349, 651);
            this.Panel_All.TabIndex = 4;
            // 
            // FileSystemListView_Main
            // 
            this.FileSystemListView_Main.AllowDrop = true;
            this.FileSystemListView_Main.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FileSystemListView_Main.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.FileSystemListView_Main.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.FileSystemListView_Main.CurrentFolderId = null;
            this.FileSystemListView_Main.CurrentFolderPath = null;
            this.FileSystemListView_Main.Location = new System.Drawing.Point(2, 33);
            this.FileSystemListView_Main.Name = "FileSystemListView_Main";
            this.FileSystemListView_Main.RootPath = "";
            this.FileSystemListView_Main.Size = new System.Drawing.Size(346, 561);
            this.FileSystemListView_Main.TabIndex = 8;
            this.FileSystemListView_Main.Obj_Mouse_Click += new QuaneTix.FileSystemControls.FileSystemFileListView.Item_MouseClickEventHandler(this.FileSystemListView_Main_Obj_Mouse_Click);
            this.FileSystemListView_Main.FileObj_MouseDoubleClick += new QuaneTix.FileSystemControls.FileSystemFileListView.FileObj_MouseDoubleClickEventHandler(this.FileSystemListView_Main_FileObj_MouseDoubleClick);
            this.FileSystemListView_Main.FolderObj_MouseDoubleClick += new QuaneTix.FileSystemControls.FileSystemFileListView.FolderObj_MouseDoubleClickEventHandler(this.FileSystemListView_Main_FolderObj_MouseDoubleClick);
            this.FileSystemListView_Main.Obj_BtnVersion_Click += new QuaneTix.FileSystemControls.FileSystemFileListView.Obj_BtnVersionClick_EventHandler(this.FileSystemListView_Main_Button_ItemVersion_Click);
            this.FileSystemListView_Main.Obj_BtnPath_Click += new QuaneTix.FileSystemControls.FileSystemFileListView.Obj_BtnPathClick_EventHandler(this.FileSystemListView_Main_Buttion_ItemPath_Click);
            this.FileSystemListView_Main.BlankArea_MouseClick += new QuaneTix.FileSystemControls.FileSystemFileListView.BlankArea_MouseClickEventHandler(this.FileSystemListView_Main_BlankArea_MouseClick);
            this.FileSystemListView_Main.DragDrop += new System.Windows.Forms.DragEventHandler(this.FileSystemListView_Main_DragDrop);
            this.FileSystemListView_Main.DragEnter += new System.Windows.Forms.DragEventHandler(this.FileSystemListView_Main_DragEnter);
            // The inner list box fills the list view and takes the drops itself.
            this.FileSystemListView_Main.ListBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.FileSystemListView_Main_DragDrop);
            this.FileSystemListView_Main.ListBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.FileSystemListView_Main_DragEnter);
            // 
            // FileSystemNavigation_Main
            // 
            this.FileSystemNavigation_Main.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.FileSystemNavigation_Main.Dock = System.Windows.Forms.DockStyle.Top;
            this.FileSystemNavigation_Main.InnerText = "";
            this.FileSystemNavigation_Main.Location = new System.Drawing.Point(0, 0);
            this.FileSystemNavigation_Main.Name = "FileSystemNavigation_Main";
            this.FileSystemNavigation_Main.Size = new System.Drawing.Size(349, 33);
            this.FileSystemNavigation_Main.TabIndex = 7;
            this.FileSystemNavigation_Main.FileSystemNavigation_Home_Click += new ElveRen.FileSystemControls.FileSystemFileNavigation.FileSystemNavigationHomeHandle(this.FileSystemNavigation_Main_BackRootPath);
            this.FileSystemNavigation_Main.FileSystemNavigation_Item_Click += new ElveRen.FileSystemControls.FileSystemFileNavigation.FileSystemNavigationItemClickHandle(this.FileSystemNavigation_Main_Item_Click);
            // 
            // Panel_bottom
            // 
            this.Panel_bottom.BackColor = System.Drawing.Color.Gray;
            this.Panel_bottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Panel_bottom.BackgroundImage")));
            this.Panel_bottom.Controls.Add(this.ToolStripMain);
            this.Panel_bottom.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.Panel_bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Panel_bottom.DownBack = null;
            this.Panel_bottom.Location = new System.Drawing.Point(0, 596);
            this.Panel_bottom.MouseBack = null;
            this.Panel_bottom.Name = "Panel_bottom";
            this.Panel_bottom.NormlBack = null;
            this.Panel_bottom.Size = new System.Drawing.Size(349, 55);
            this.Panel_bottom.TabIndex = 5;
            // 
            // ToolStripMain
            // 
            this.ToolStripMain.Arrow = System.Drawing.Color.White;
            this.ToolStripMain.AutoSize = false;
            this.ToolStripMain.Back = System.Drawing.Color.Transparent;
            this.ToolStripMain.BackColor = System.Drawing.Color.Transparent;
            this.ToolStripMain.BackRadius = 4;
            this.ToolStripMain.BackRectangle = new System.Drawing.Rectangle(10, 10, 10, 10);
            this.ToolStripMain.Base = System.Drawing.Color.Transparent;
            this.ToolStripMain.BaseFore = System.Drawing.Color.FromArgb(((int)(((byte)(124)))), ((int)(((byte)(124)))), ((int)(((byte)(124)))));
            this.ToolStripMain.BaseForeAnamorphosis = false;
            this.ToolStripMain.BaseForeAnamorphosisBorder = 4;
            this.ToolStripMain.BaseForeAnamorphosisColor = System.Drawing.Color.Black;
            this.ToolStripMain.BaseForeOffset = new System.Drawing.Point(3, 6);
            this.ToolStripMain.BaseHoverFore = System.Drawing.Color.FromArgb(((int)(((byte)(124)))), ((int)(((byte)(124)))), ((int)(((byte)(124)))));
            this.ToolStripMain.BaseItemAnamorphosis = false;
            this.ToolStripMain.BaseItemBorder = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.ToolStripMain.BaseItemBorderShow = false;
            this.ToolStripMain.BaseItemDown = ((System.Drawing.Image)(resources.GetObject("ToolStripMain.BaseItemDown")));
            this.ToolStripMain.BaseItemHover = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ToolStripMain.BaseItemMouse = ((System.Drawing.Image)(resources.GetObject("ToolStripMain.BaseItemMouse")));
            this.ToolStripMain.BaseItemNorml = null;
            this.ToolStripMain.BaseItemPressed = System.Drawing.Color.Transparent;
            this.ToolStripMain.BaseItemRadius = 2;
            this.ToolStripMain.BaseItemRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.ToolStripMain.BaseItemSplitter = System.Drawing.Color.Transparent;
            this.ToolStripMain.BindTabControl = null;
            this.ToolStripMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ToolStripMain.DropDownImageSeparator = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            this.ToolStripMain.Fore = System.Drawing.Color.Black;
            this.ToolStripMain.GripMargin = new System.Windows.Forms.Padding(2, 2, 4, 6);
            this.ToolStripMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ToolStripMain.HoverFore = System.Drawing.Color.White;
            this.ToolStripMain.ItemAnamorphosis = false;
            this.ToolStripMain.ItemBorder = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.ToolStripMain.ItemBorderShow = false;
            this.ToolStripMain.ItemHover = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.ToolStripMain.ItemPressed = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.ToolStripMain.ItemRadius = 1;
            this.ToolStripMain.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.ToolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btn_NewFolder,
            this.btn_NewFile,
            this.btn_Upload,
            this.btn_Delete,
            this.btn_Syncs});
            this.ToolStripMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.ToolStripMain.Location = new System.Drawing.Point(0, 0);
            this.ToolStripMain.Name = "ToolStripMain";
            this.ToolStripMain.RadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.ToolStripMain.Size = new System.Drawing.Size(349, 55);
            this.ToolStripMain.SkinAllColor = true;
            this.ToolStripMain.TabIndex = 0;
            this.ToolStripMain.Text = "工具箱";
            this.ToolStripMain.TitleAnamorphosis = false;
            this.ToolStripMain.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(228)))), ((int)(((byte)(236)))));
            this.ToolStripMain.TitleRadius = 4;
            this.ToolStripMain.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            // 
            // btn_NewFolder
            // 
            this.btn_NewFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_NewFolder.Image = ((System.Drawing.Image)(resources.GetObject("btn_NewFolder.Image")));
            this.btn_NewFolder.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btn_NewFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_NewFolder.Name = "btn_NewFolder";
            this.btn_NewFolder.Padding = new System.Windows.Forms.Padding(25, 15, 15, 8);
            this.btn_NewFolder.Size = new System.Drawing.Size(68, 51);
            this.btn_NewFolder.ToolTipText = "新建文件夹";
            this.btn_NewFolder.Click += new System.EventHandler(this.btn_NewFolder_Click);
            this.btn_NewFolder.MouseEnter += new System.EventHandler(this.btn_NewFolder_MouseEnter);
            this.btn_NewFolder.MouseLeave += new System.EventHandler(this.btn_NewFolder_MouseLeave);
            // 
            // btn_NewFile
            // 
            this.btn_NewFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_NewFile.Image = ((System.Drawing.Image)(resources.GetObject("btn_NewFile.Image")));
            this.btn_NewFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btn_NewFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_NewFile.Name = "btn_NewFile";
            this.btn_NewFile.Padding = new System.Windows.Forms.Padding(25, 15, 15, 8);
            this.btn_NewFile.Size = new System.Drawing.Size(70, 53);
            this.btn_NewFile.ToolTipText = "新建文件";
            this.btn_NewFile.Click += new System.EventHandler(this.btn_NewFile_Click);
            this.btn_NewFile.MouseEnter += new System.EventHandler(this.btn_NewFile_MouseEnter);
            this.btn_NewFile.MouseLeave += new System.EventHandler(this.btn_NewFile_MouseLeave);
            // 
            // btn_Upload
            // 
            this.btn_Upload.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_Upload.Image = ((System.Drawing.Image)(resources.GetObject("btn_Upload.Image")));
            this.btn_Upload.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btn_Upload.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_Upload.Name = "btn_Upload";
            this.btn_Upload.Padding = new System.Windows.Forms.Padding(25, 15, 15, 8);
            this.btn_Upload.Size = new System.Drawing.Size(70, 53);
            this.btn_Upload.ToolTipText = "上传";
            this.btn_Upload.Click += new System.EventHandler(this.btn_Upload_Click);
            this.btn_Upload.MouseEnter += new System.EventHandler(this.btn_Upload_MouseEnter);
            this.btn_Upload.MouseLeave += new System.EventHandler(this.btn_Upload_MouseLeave);
            // 
            // btn_Delete
            // 
            this.btn_Delete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_Delete.Image = ((System.Drawing.Image)(resources.GetObject("btn_Delete.Image")));
            this.btn_Delete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btn_Delete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_Delete.Name = "btn_Delete";
            this.btn_Delete.Padding = new System.Windows.Forms.Padding(25, 15, 15, 8);
            this.btn_Delete.Size = new System.Drawing.Size(70, 53);
            this.btn_Delete.ToolTipText = "删除";
            this.btn_Delete.Click += new System.EventHandler(this.btn_Delete_Click);
            this.btn_Delete.MouseEnter += new System.EventHandler(this.btn_Delete_MouseEnter);
            this.btn_Delete.MouseLeave += new System.EventHandler(this.btn_Delete_MouseLeave);
            // 
            // btn_Syncs
            // 
            this.btn_Syncs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_Syncs.Image = ((System.Drawing.Image)(resources.GetObject("btn_Syncs.Image")));
            this.btn_Syncs.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btn_Syncs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_Syncs.Name = "btn_Syncs";
            this.btn_Syncs.Padding = new System.Windows.Forms.Padding(25, 15, 15, 8);
            this.btn_Syncs.Size = new System.Drawing.Size(68, 51);
            this.btn_Syncs.ToolTipText = "同步";
            this.btn_Syncs.Click += new System.EventHandler(this.btn_Sync_Click);
            this.btn_Syncs.MouseEnter += new System.EventHandler(this.btn_Syncs_MouseEnter);
            this.btn_Syncs.MouseLeave += new System.EventHandler(this.btn_Syncs_MouseLeave);
            // 
            // BlankAreaMenuStrip
            // 
            this.BlankAreaMenuStrip.AllowMerge = false;
            this.BlankAreaMenuStrip.Arrow = System.Drawing.Color.Black;
            this.BlankAreaMenuStrip.Back = System.Drawing.Color.White;
            this.BlankAreaMenuStrip.BackColor = System.Drawing.SystemColors.Control;
            this.BlankAreaMenuStrip.BackRadius = 4;
            this.BlankAreaMenuStrip.Base = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(200)))), ((int)(((byte)(254)))));
            this.BlankAreaMenuStrip.DropDownImageSeparator = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            this.BlankAreaMenuStrip.Fore = System.Drawing.Color.Black;
            this.BlankAreaMenuStrip.HoverFore = System.Drawing.Color.White;
            this.BlankAreaMenuStrip.ItemAnamorphosis = false;
            this.BlankAreaMenuStrip.ItemBorder = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.BlankAreaMenuStrip.ItemBorderShow = false;
            this.BlankAreaMenuStrip.ItemHover = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.BlankAreaMenuStrip.ItemPressed = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.BlankAreaMenuStrip.ItemRadius = 4;
            this.BlankAreaMenuStrip.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.BlankAreaMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BlankAreaMenuItem_Flesh,
            this.BlankAreaMenuItem_Paste});
            this.BlankAreaMenuStrip.ItemSplitter = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.BlankAreaMenuStrip.Name = "FileMenuStrip";
            this.BlankAreaMenuStrip.RadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.BlankAreaMenuStrip.ShowImageMargin = false;
            this.BlankAreaMenuStrip.Size = new System.Drawing.Size(76, 48);
            this.BlankAreaMenuStrip.SkinAllColor = false;
            this.BlankAreaMenuStrip.TitleAnamorphosis = false;
            this.BlankAreaMenuStrip.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(228)))), ((int)(((byte)(236)))));
            this.BlankAreaMenuStrip.TitleRadius = 4;
            this.BlankAreaMenuStrip.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            // 
            // BlankAreaMenuItem_Flesh
            // 
            this.BlankAreaMenuItem_Flesh.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BlankAreaMenuItem_Flesh.Name = "BlankAreaMenuItem_Flesh";
            this.BlankAreaMenuItem_Flesh.Size = new System.Drawing.Size(75, 22);
            this.BlankAreaMenuItem_Flesh.Text = "刷新";
            this.BlankAreaMenuItem_Flesh.Click += new System.EventHandler(this.BlankAreaMenuItem_Flesh_Click);
            // 
            // BlankAreaMenuItem_Paste
            // 
            this.BlankAreaMenuItem_Paste.Name = "BlankAreaMenuItem_Paste";
            this.BlankAreaMenuItem_Paste.Size = new System.Drawing.Size(75, 22);
            this.BlankAreaMenuItem_Paste.Text = "粘贴";
            this.BlankAreaMenuItem_Paste.Click += new System.EventHandler(this.BlankAreaMenuItem_Paste_Click);
            // 
            // FileSystemListViewMenuStrip
            // 
            this.FileSystemListViewMenuStrip.AllowMerge = false;
            this.FileSystemListViewMenuStrip.Arrow = System.Drawing.Color.Black;
            this.FileSystemListViewMenuStrip.Back = System.Drawing.Color.White;
            this.FileSystemListViewMenuStrip.BackColor = System.Drawing.SystemColors.Control;
            this.FileSystemListViewMenuStrip.BackRadius = 4;
            this.FileSystemListViewMenuStrip.Base = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(200)))), ((int)(((byte)(254)))));
            this.FileSystemListViewMenuStrip.DropDownImageSeparator = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            this.FileSystemListViewMenuStrip.Fore = System.Drawing.Color.Black;
            this.FileSystemListViewMenuStrip.HoverFore = System.Drawing.Color.White;
            this.FileSystemListViewMenuStrip.ItemAnamorphosis = false;
            this.FileSystemListViewMenuStrip.ItemBorder = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.FileSystemListViewMenuStrip.ItemBorderShow = false;
            this.FileSystemListViewMenuStrip.ItemHover = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.FileSystemListViewMenuStrip.ItemPressed = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.FileSystemListViewMenuStrip.ItemRadius = 4;
            this.FileSystemListViewMenuStrip.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.FileSystemListViewMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileMenuItem_Open,
            this.FileMenuItem_OpenMethod,
            this.FileMenuItem_Rename,
            this.FileMenuItem_Copy,
            this.FileMenuItem_Cut,
            this.FileMenuItem_Paste,
            this.FileMenuItem_Delete});
            this.FileSystemListViewMenuStrip.ItemSplitter = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.FileSystemListViewMenuStrip.Name = "FileMenuStrip";
            this.FileSystemListViewMenuStrip.RadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.FileSystemListViewMenuStrip.ShowImageMargin = false;
            this.FileSystemListViewMenuStrip.Size = new System.Drawing.Size(109, 158);
            this.FileSystemListViewMenuStrip.SkinAllColor = false;
            this.FileSystemListViewMenuStrip.TitleAnamorphosis = false;
            this.FileSystemListViewMenuStrip.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(228)))), ((int)(((byte)(236)))));
            this.FileSystemListViewMenuStrip.TitleRadius = 4;
            this.FileSystemListViewMenuStrip.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            // 
            // FileMenuItem_Open
            // 
            this.FileMenuItem_Open.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FileMenuItem_Open.Name = "FileMenuItem_Open";
            this.FileMenuItem_Open.Size = new System.Drawing.Size(108, 22);
            this.FileMenuItem_Open.Text = "打开";
            this.FileMenuItem_Open.Click += new System.EventHandler(this.btn_ObjOpen_Click);
            // 
            // FileMenuItem_OpenMethod
            // 
            this.FileMenuItem_OpenMethod.Name = "FileMenuItem_OpenMethod";
            this.FileMenuItem_OpenMethod.Size = new System.Drawing.Size(108, 22);
            this.FileMenuItem_OpenMethod.Text = "打开方式...";
            this.FileMenuItem_OpenMethod.Click += new System.EventHandler(this.btn_ObjOpenMethod_Click);
            // 
            // FileMenuItem_Rename
            // 
            this.FileMenuItem_Rename.Name = "FileMenuItem_Rename";
            this.FileMenuItem_Rename.Size = new System.Drawing.Size(108, 22);
            this.FileMenuItem_Rename.Text = "重命名";
            this.FileMenuItem_Rename.Click += new System.EventHandler(this.btn_ObjRename_Click);
            // 
            // FileMenuItem_Copy
            // 
            this.FileMenuItem_Copy.Name = "FileMenuItem_Copy";
            this.FileMenuItem_Copy.Size = new System.Drawing.Size(108, 22);
            this.FileMenuItem_Copy.Text = "复制";
            this.FileMenuItem_Copy.Click += new System.EventHandler(this.btn_ObjCopy_Click);
            // 
            // FileMenuItem_Cut
            // 
            this.FileMenuItem_Cut.Name = "FileMenuItem_Cut";
            this.FileMenuItem_Cut.Size = new System.Drawing.Size(108, 22);
            this.FileMenuItem_Cut.Text = "剪切";
            this.FileMenuItem_Cut.Click += new System.EventHandler(this.btn_ObjCut_Click);
            // 
            // FileMenuItem_Paste
            // 
            this.FileMenuItem_Paste.Name = "FileMenuItem_Paste";
            this.FileMenuItem_Paste.Size = new System.Drawing.Size(108, 22);
            this.FileMenuItem_Paste.Text = "粘贴";
            this.FileMenuItem_Paste.Click += new System.EventHandler(this.btn_ObjPaste_Click);
            // 
            // FileMenuItem_Delete
            // 
            this.FileMenuItem_Delete.ForeColor = System.Drawing.Color.Red;
            this.FileMenuItem_Delete.Name = "FileMenuItem_Delete";
            this.FileMenuItem_Delete.Size = new System.Drawing.Size(108, 22);
            this.FileMenuItem_Delete.Text = "删除";
            this.FileMenuItem_Delete.Click += new System.EventHandler(this.btn_Delete_Click);
            // 
            // NotifyIconMenuStrip
            // 
            this.NotifyIconMenuStrip.Arrow = System.Drawing.Color.DimGray;
            this.NotifyIconMenuStrip.Back = System.Drawing.Color.White;
            this.NotifyIconMenuStrip.BackColor = System.Drawing.Color.White;
            this.NotifyIconMenuStrip.BackRadius = 1;
            this.NotifyIconMenuStrip.Base = System.Drawing.Color.White;
            this.NotifyIconMenuStrip.DropDownImageSeparator = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            this.NotifyIconMenuStrip.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.NotifyIconMenuStrip.Fore = System.Drawing.Color.Black;
            this.NotifyIconMenuStrip.HoverFore = System.Drawing.Color.White;
            this.NotifyIconMenuStrip.ItemAnamorphosis = false;
            this.NotifyIconMenuStrip.ItemBorder = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.NotifyIconMenuStrip.ItemBorderShow = false;
            this.NotifyIconMenuStrip.ItemHover = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.NotifyIconMenuStrip.ItemPressed = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.NotifyIconMenuStrip.ItemRadius = 1;
            this.NotifyIconMenuStrip.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.NotifyIconMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btn_showMain,
            this.btn_OpenWebSite,
            this.Line2,
            this.btn_Sync,
            this.btn_SyncCancel,
            this.btn_showTranslist,
            this.Line,
            this.btn_showSettings,
            this.btn_GoBBS,
            this.btn_Help,
            this.btn_logout,
            this.btn_exit});
            this.NotifyIconMenuStrip.ItemSplitter = System.Drawing.Color.Gray;
            this.NotifyIconMenuStrip.Name = "NotifyIconContextMenuStrip";
            this.NotifyIconMenuStrip.RadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.NotifyIconMenuStrip.Size = new System.Drawing.Size(177, 236);
            this.NotifyIconMenuStrip.SkinAllColor = true;
            this.NotifyIconMenuStrip.TitleAnamorphosis = false;
            this.NotifyIconMenuStrip.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(228)))), ((int)(((byte)(236)))));
            this.NotifyIconMenuStrip.TitleRadius = 4;
            this.NotifyIconMenuStrip.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.NotifyIconMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.NotifyIconMenuStrip_Opening);
            // 
            // btn_showMain
            // 
            this.btn_showMain.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_showMain.Name = "btn_showMain";
            this.btn_showMain.Size = new System.Drawing.Size(176, 22);
            this.btn_showMain.Text = "打开同步管家(&O)";
            this.btn_showMain.Click += new System.EventHandler(this.btn_showMain_Click);
            // 
            // btn_OpenWebSite
            // 
            this.btn_OpenWebSite.Name = "btn_OpenWebSite";
            this.btn_OpenWebSite.Size = new System.Drawing.Size(176, 22);
            this.btn_OpenWebSite.Text = "进入Web版(&W)";
            this.btn_OpenWebSite.Click += new System.EventHandler(this.btn_OpenWebSite_Click);
            // 
            // Line2
            // 
            this.Line2.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.Line2.Name = "Line2";
            this.Line2.Size = new System.Drawing.Size(173, 6);
            // 
            // btn_Sync
            // 
            this.btn_Sync.Image = ((System.Drawing.Image)(resources.GetObject("btn_Sync.Image")));
            this.btn_Sync.Name = "btn_Sync";
            this.btn_Sync.Size = new System.Drawing.Size(176, 22);
            this.btn_Sync.Text = "立即同步(&I)";
            this.btn_Sync.Click += new System.EventHandler(this.btn_Sync_Click);
            // 
            // btn_SyncCancel
            // 
            this.btn_SyncCancel.Name = "btn_SyncCancel";
            this.btn_SyncCancel.Size = new System.Drawing.Size(176, 22);
            this.btn_SyncCancel.Text = "取消同步";
            this.btn_SyncCancel.Click += new System.EventHandler(this.btn_SyncCancel_Click);
            // 
            // btn_showTranslist
            // 
            this.btn_showTranslist.Name = "btn_showTranslist";
            this.btn_showTranslist.Size = new System.Drawing.Size(176, 22);
            this.btn_showTranslist.Text = "查看同步详情(&T)";
            this.btn_showTranslist.Click += new System.EventHandler(this.btn_showTranslist_Click);
            // 
            // Line
            // 
            this.Line.Name = "Line";
            this.Line.Size = new System.Drawing.Size(173, 6);
            // 
            // btn_showSettings
            // 
            this.btn_showSettings.Name = "btn_showSettings";
            this.btn_showSettings.Size = new System.Drawing.Size(176, 22);
            this.btn_showSettings.Text = "设置(&S)";
            this.btn_showSettings.Click += new System.EventHandler(this.btn_Settings_Click);
            // 
            // btn_GoBBS
            // 
            this.btn_GoBBS.Name = "btn_GoBBS";
            this.btn_GoBBS.Size = new System.Drawing.Size(176, 22);
            this.btn_GoBBS.Text = "去论坛吼一嗓子(&B)";
            this.btn_GoBBS.Visible = false;
            this.btn_GoBBS.Click += new System.EventHandler(this.btn_GoBBS_Click);
            // 
            // btn_Help
            // 
            this.btn_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btn_yijianfankui,
            this.btn_about,
            this.btn_yingsizhengce,
            this.btn_shiyongtiaokuan});
            this.btn_Help.Name = "btn_Help";
            this.btn_Help.Size = new System.Drawing.Size(176, 22);
            this.btn_Help.Text = "帮助(&H)";
            // 
            // btn_yijianfankui
            // 
            this.btn_yijianfankui.Name = "btn_yijianfankui";
            this.btn_yijianfankui.Size = new System.Drawing.Size(152, 22);
            this.btn_yijianfankui.Text = "意见反馈(&M)";
            this.btn_yijianfankui.Visible = false;
            this.btn_yijianfankui.Click += new System.EventHandler(this.btn_yijianfankui_Click);
            // 
            // btn_about
            // 
            this.btn_about.Name = "btn_about";
            this.btn_about.Size = new System.Drawing.Size(152, 22);
            this.btn_about.Text = "关于(&A)";
            this.btn_about.Click += new System.EventHandler(this.btn_about_Click);
            // 
            // btn_yingsizhengce
            // 
            this.btn_yingsizhengce.Name = "btn_yingsizhengce";
            this.btn_yingsizhengce.Size = new System.Drawing.Size(152, 22);
            this.btn_yingsizhengce.Text = "隐私政策(&P)";
            this.btn_yingsizhengce.Click += new System.EventHandler(this.btn_yingsizhengce_Click);
            // 
            // btn_shiyongtiaokuan
            // 
            this.btn_shiyongtiaokuan.Name = "btn_shiyongtiaokuan";
            this.btn_shiyongtiaokuan.Size = new System.Drawing.Size(152, 22);
            this.btn_shiyongtiaokuan.Text = "使用条款(&X)";
            this.btn_shiyongtiaokuan.Click += new System.EventHandler(this.btn_shiyongtiaokuan_Click);
            // 
            // btn_logout
            // 
            this.btn_logout.Name = "btn_logout";
            this.btn_logout.Size = new System.Drawing.Size(176, 22);
            this.btn_logout.Text = "注销(&L)";
            this.btn_logout.Click += new System.EventHandler(this.btn_logout_Click);
            // 
            // btn_exit
            // 
            this.btn_exit.Name = "btn_exit";
            this.btn_exit.Size = new System.Drawing.Size(176, 22);
            this.btn_exit.Text = "退出 (&E)";
            this.btn_exit.Click += new System.EventHandler(this.btn_exit_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem4.Image")));
            this.toolStripMenuItem4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripMenuItem4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(249, 22);
            this.toolStripMenuItem4.Text = "3";
            this.toolStripMenuItem4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Btn_AvatarPic
            // 
            this.Btn_AvatarPic.BackColor = System.Drawing.Color.Transparent;
            this.Btn_AvatarPic.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.Btn_AvatarPic.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Btn_AvatarPic.DownBack = null;
            this.Btn_AvatarPic.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_AvatarPic.Image = ((System.Drawing.Image)(resources.GetObject("Btn_AvatarPic.Image")));
            this.Btn_AvatarPic.ImageSize = new System.Drawing.Size(45, 45);
            this.Btn_AvatarPic.Location = new System.Drawing.Point(9, 6);
            this.Btn_AvatarPic.MouseBack = null;
            this.Btn_AvatarPic.Name = "Btn_AvatarPic";
            this.Btn_AvatarPic.NormlBack = null;
            this.Btn_AvatarPic.RoundStyle = CCWin.SkinClass.RoundStyle.All;
            this.Btn_AvatarPic.Size = new System.Drawing.Size(40, 40);
            this.Btn_AvatarPic.TabIndex = 172;
            this.Btn_AvatarPic.UseVisualStyleBackColor = true;
            this.Btn_AvatarPic.Click += new System.EventHandler(this.Btn_AvatarPic_Click);
            // 
            // FrmMainNotifyIcon
            // 
            this.FrmMainNotifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.FrmMainNotifyIcon.BalloonTipText = "示例云盘正在运行";
            this.FrmMainNotifyIcon.ContextMenuStrip = this.NotifyIconMenuStrip;
            this.FrmMainNotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("FrmMainNotifyIcon.Icon")));
            this.FrmMainNotifyIcon.Text = "示例云盘";
            this.FrmMainNotifyIcon.Visible = true;
            this.FrmMainNotifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ElveRenNotifyIcon_MouseDoubleClick);
            // 
            // NewFileMenuStrip
            // 
            this.NewFileMenuStrip.Arrow = System.Drawing.Color.Black;
            this.NewFileMenuStrip.Back = System.Drawing.Color.White;
            this.NewFileMenuStrip.BackRadius = 4;
            this.NewFileMenuStrip.Base = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(200)))), ((int)(((byte)(254)))));
            this.NewFileMenuStrip.DropDownImageSeparator = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            this.NewFileMenuStrip.DropShadowEnabled = false;
            this.NewFileMenuStrip.Fore = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(116)))));
            this.NewFileMenuStrip.HoverFore = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(116)))));
            this.NewFileMenuStrip.ImageScalingSize = new System.Drawing.Size(22, 22);
            this.NewFileMenuStrip.ItemAnamorphosis = false;
            this.NewFileMenuStrip.ItemBorder = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(116)))));
            this.NewFileMenuStrip.ItemBorderShow = false;
            this.NewFileMenuStrip.ItemHover = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(238)))), ((int)(((byte)(255)))));
            this.NewFileMenuStrip.ItemPressed = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(238)))), ((int)(((byte)(255)))));
            this.NewFileMenuStrip.ItemRadius = 4;
            this.NewFileMenuStrip.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.NewFileMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btn_New_Office_PPT,
            this.btn_New_Office_XLS,
            this.btn_New_Office_DOC,
            this.btn_New_Office_TXT});
            this.NewFileMenuStrip.ItemSplitter = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(116)))));
            this.NewFileMenuStrip.Name = "skinContextMenuStrip1";
            this.NewFileMenuStrip.RadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.NewFileMenuStrip.Size = new System.Drawing.Size(270, 116);
            this.NewFileMenuStrip.SkinAllColor = true;
            this.NewFileMenuStrip.TitleAnamorphosis = false;
            this.NewFileMenuStrip.TitleColor = System.Drawing.Color.Transparent;
            this.NewFileMenuStrip.TitleRadius = 4;
            this.NewFileMenuStrip.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            // 
            // btn_New_Office_PPT
            // 
            this.btn_New_Office_PPT.Image = ((System.Drawing.Image)(resources.GetObject("btn_New_Office_PPT.Image")));
            this.btn_New_Office_PPT.Name = "btn_New_Office_PPT";
            this.btn_New_Office_PPT.Size = new System.Drawing.Size(269, 28);
            this.btn_New_Office_PPT.Text = "新建Microsoft Office PowerPoint";
            this.btn_New_Office_PPT.Click += new System.EventHandler(this.btn_New_Office_PPT_Click);
            // 
            // btn_New_Office_XLS
            // 
            this.btn_New_Office_XLS.Image = ((System.Drawing.Image)(resources.GetObject("btn_New_Office_XLS.Image")));
            this.btn_New_Office_XLS.Name = "btn_New_Office_XLS";
            this.btn_New_Office_XLS.Size = new System.Drawing.Size(269, 28);
            this.btn_New_Office_XLS.Text = "新建Microsoft Office Excel";
            this.btn_New_Office_XLS.Click += new System.EventHandler(this.btn_New_Office_XLS_Click);
            // 
            // btn_New_Office_DOC
            // 
            this.btn_New_Office_DOC.Image = ((System.Drawing.Image)(resources.GetObject("btn_New_Office_DOC.Image")));
            this.btn_New_Office_DOC.Name = "btn_New_Office_DOC";
            this.btn_New_Office_DOC.Size = new System.Drawing.Size(269, 28);
            this.btn_New_Office_DOC.Text = "新建Micorsoft Office Word ";
            this.btn_New_Office_DOC.Click += new System.EventHandler(this.btn_New_Office_DOC_Click);
            // 
            // btn_New_Office_TXT
            // 
            this.btn_New_Office_TXT.Image = ((System.Drawing.Image)(resources.GetObject("btn_New_Office_TXT.Image")));
            this.btn_New_Office_TXT.Name = "btn_New_Office_TXT";
            this.btn_New_Office_TXT.Size = new System.Drawing.Size(269, 28);
            this.btn_New_Office_TXT.Text = "新建文本文件";
            this.btn_New_Office_TXT.Click += new System.EventHandler(this.btn_New_Office_TXT_Click);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem11.Image")));
            this.toolStripMenuItem11.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripMenuItem11.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Size = new System.Drawing.Size(249, 22);
            this.toolStripMenuItem11.Text = "新建Microsoft Office Word";
            this.toolStripMenuItem11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(249, 22);
            this.toolStripMenuItem6.Text = "toolStripMenuItem6";
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(249, 22);
            this.toolStripMenuItem7.Text = "toolStripMenuItem7";
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(32, 19);
            this.toolStripMenuItem8.Text = "toolStripMenuItem8";
            // 
            // timer_CheckInternet
            // 
            this.timer_CheckInternet.Interval = 5000;
            this.timer_CheckInternet.Tick += new System.EventHandler(this.timer_CheckInternet_Tick);
            // 
            // fileSystemWatcher
            // 
            this.fileSystemWatcher.EnableRaisingEvents = true;
            this.fileSystemWatcher.IncludeSubdirectories = true;
            this.fileSystemWatcher.SynchronizingObject = this;
            this.fileSystemWatcher.Changed += new System.IO.FileSystemEventHandler(this.fileSystemWatcher_Changed);
            this.fileSystemWatcher.Created += new System.IO.FileSystemEventHandler(this.fileSystemWatcher_Changed);
            this.fileSystemWatcher.Deleted += new System.IO.FileSystemEventHandler(this.fileSystemWatcher_Changed);
            this.fileSystemWatcher.Renamed += new System.IO.RenamedEventHandler(this.fileSystemWatcher_Renamed);
            // 
            // timer_DoSync
            // 
            this.timer_DoSync.Enabled = true;
            this.timer_DoSync.Tick += new System.EventHandler(this.timer_DoSync_Tick);
            // 
            // backgroundWorker_DoFileSystemSyncJob
            // 
            this.backgroundWorker_DoFileSystemSyncJob.WorkerReportsProgress = true;
            this.backgroundWorker_DoFileSystemSyncJob.WorkerSupportsCancellation = true;
            this.backgroundWorker_DoFileSystemSyncJob.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoFileSystemSyncJob_DoWork);
            this.backgroundWorker_DoFileSystemSyncJob.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_DoFileSystemSyncJob_ProgressChanged);
            this.backgroundWorker_DoFileSystemSyncJob.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_DoFileSystemSyncJob_RunWorkerCompleted);
            // 
            // SyncNotifyIcon
            // 
            this.SyncNotifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.SyncNotifyIcon.BalloonTipText = "正在同步...";
            this.SyncNotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("SyncNotifyIcon.Icon")));
            this.SyncNotifyIcon.Text = "正在同步...";
            this.SyncNotifyIcon.Visible = true;
            this.SyncNotifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SyncNotifyIcon_MouseDoubleClick);
            // 
            // hotKey_ShowMain
            // 
            this.hotKey_ShowMain.Enabled = true;
            this.hotKey_ShowMain.Key = System.Windows.Forms.Keys.Q;
            this.hotKey_ShowMain.KeyModifier = LayeredSkin.Controls.KeyModifiers.Alt | LayeredSkin.Controls.KeyModifiers.Control;
            this.hotKey_ShowMain.Tag = null;
            this.hotKey_ShowMain.HotKeyTrigger += new System.EventHandler<LayeredSkin.Controls.HotKeyEventArgs>(this.hotKey_ShowMain_HotKeyTrigger);
            // 
            // FrmMain
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackLayout = false;
            this.BackPalace = ((System.Drawing.Image)(resources.GetObject("$this.BackPalace")));
            this.BackRectangle = new System.Drawing.Rectangle(3, 56, 3, 0);
            this.BackShade = false;
            this.BackToColor = false;
            this.BorderRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.CaptionFont = new System.Drawing.Font("微软雅黑", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)), true);
            this.CaptionHeight = 57;
            this.ClientSize = new System.Drawing.Size(350, 703);
            this.CloseBoxSize = new System.Drawing.Size(13, 12);
            this.CloseDownBack = ((System.Drawing.Image)(resources.GetObject("$this.CloseDownBack")));
            this.CloseMouseBack = ((System.Drawing.Image)(resources.GetObject("$this.CloseMouseBack")));
            this.CloseNormlBack = ((System.Drawing.Image)(resources.GetObject("$this.CloseNormlBack")));
            this.ControlBoxOffset = new System.Drawing.Point(10, 10);
            this.ControlBoxSpace = 5;
            this.Controls.Add(this.Btn_AvatarPic);
            this.Controls.Add(this.Panel_All);
            this.DropBack = false;
            this.EffectWidth = 0;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaxDownBack = ((System.Drawing.Image)(resources.GetObject("$this.MaxDownBack")));
            this.MaxMouseBack = ((System.Drawing.Image)(resources.GetObject("$this.MaxMouseBack")));
            this.MaxNormlBack = ((System.Drawing.Image)(resources.GetObject("$this.MaxNormlBack")));
            this.MaxSize = new System.Drawing.Size(13, 12);
            this.MiniDownBack = ((System.Drawing.Image)(resources.GetObject("$this.MiniDownBack")));
            this.MiniMouseBack = ((System.Drawing.Image)(resources.GetObject("$this.MiniMouseBack")));
            this.MinimumSize = new System.Drawing.Size(350, 450);
            this.MiniNormlBack = ((System.Drawing.Image)(resources.GetObject("$this.MiniNormlBack")));
            this.MiniSize = new System.Drawing.Size(13, 12);
            this.Name = "FrmMain";
            this.Opacity = 0.5D;
            this.RestoreDownBack = ((System.Drawing.Image)(resources.GetObject("$this.RestoreDownBack")));
            this.RestoreMouseBack = ((System.Drawing.Image)(resources.GetObject("$this.RestoreMouseBack")));
            this.RestoreNormlBack = ((System.Drawing.Image)(resources.GetObject("$this.RestoreNormlBack")));
            this.ShadowColor = System.Drawing.Color.DimGray;
            this.ShadowWidth = 8;
            this.ShowBorder = false;
            this.ShowDrawIcon = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SkinOpacity = 100D;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "#UserName#";
            this.TitleColor = System.Drawing.Color.White;
            this.TitleOffset = new System.Drawing.Point(55, 3);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.VisibleChanged += new System.EventHandler(this.FrmMain_VisibleChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmMain_KeyDown);
            this.Panel_All.ResumeLayout(false);
            this.Panel_bottom.ResumeLayout(false);
            this.ToolStripMain.ResumeLayout(false);
            this.ToolStripMain.PerformLayout();
            this.BlankAreaMenuStrip.ResumeLayout(false);
            this.FileSystemListViewMenuStrip.ResumeLayout(false);
            this.NotifyIconMenuStrip.ResumeLayout(false);
            this.NewFileMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer timer_DoSync;
        private System.Windows.Forms.ToolStripButton btn_Syncs;
        private CCWin.SkinControl.SkinPanel Panel_All;
        private CCWin.SkinControl.SkinPanel Panel_bottom;
        public CCWin.SkinControl.SkinButton Btn_AvatarPic;
        public System.Windows.Forms.NotifyIcon FrmMainNotifyIcon;
        private CCWin.SkinControl.SkinContextMenuStrip NotifyIconMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem btn_exit;
        private System.Windows.Forms.ToolStripMenuItem btn_showMain;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripSeparator Line2;
        private System.Windows.Forms.ToolStripMenuItem btn_showSettings;
        private System.Windows.Forms.ToolStripSeparator Line;
        private CCWin.SkinControl.SkinToolStrip ToolStripMain;
        private System.Windows.Forms.ToolStripButton btn_Upload;
        private System.Windows.Forms.ToolStripButton btn_NewFolder;
        private System.Windows.Forms.ToolStripButton btn_NewFile;
        private System.Windows.Forms.ToolStripButton btn_Delete;
        private CCWin.SkinControl.SkinContextMenuStrip NewFileMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem btn_New_Office_PPT;
        private System.Windows.Forms.ToolStripMenuItem btn_New_Office_XLS;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private ElveRen.FileSystemControls.FileSystemFileNavigation FileSystemNavigation_Main;
        private System.Windows.Forms.ToolStripMenuItem btn_New_Office_DOC;
        private System.Windows.Forms.ToolStripMenuItem btn_New_Office_TXT;
        private System.Windows.Forms.Timer timer_CheckInternet;
        private System.Windows.Forms.ToolStripMenuItem btn_OpenWebSite;
        private System.Windows.Forms.ToolStripMenuItem btn_Sync;
        private System.Windows.Forms.ToolStripMenuItem btn_showTranslist;
        private System.Windows.Forms.ToolStripMenuItem btn_GoBBS;
        private System.Windows.Forms.ToolStripMenuItem btn_Help;
        private System.Windows.Forms.ToolStripMenuItem btn_yijianfankui;
        private System.Windows.Forms.ToolStripMenuItem btn_about;
        private System.Windows.Forms.ToolStripMenuItem btn_yingsizhengce;
        private System.Windows.Forms.ToolStripMenuItem btn_shiyongtiaokuan;
        private System.IO.FileSystemWatcher fileSystemWatcher;
        private CCWin.SkinControl.SkinContextMenuStrip FileSystemListViewMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem FileMenuItem_Open;
        private System.Windows.Forms.ToolStripMenuItem FileMenuItem_OpenMethod;
        private System.Windows.Forms.ToolStripMenuItem FileMenuItem_Rename;
        private System.Windows.Forms.ToolStripMenuItem FileMenuItem_Delete;
        private System.Windows.Forms.ToolStripMenuItem FileMenuItem_Copy;
        private System.Windows.Forms.ToolStripMenuItem FileMenuItem_Cut;
        public QuaneTix.FileSystemControls.FileSystemFileListView FileSystemListView_Main;
        private System.ComponentModel.BackgroundWorker backgroundWorker_DoFileSystemSyncJob;
        private System.Windows.Forms.ToolStripMenuItem btn_SyncCancel;
        private System.Windows.Forms.ToolStripMenuItem btn_logout;
        private System.Windows.Forms.NotifyIcon SyncNotifyIcon;
        private LayeredSkin.Controls.HotKey hotKey_ShowMain;
        private CCWin.SkinControl.SkinContextMenuStrip BlankAreaMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem BlankAreaMenuItem_Flesh;
        private System.Windows.Forms.ToolStripMenuItem BlankAreaMenuItem_Paste;
        private System.Windows.Forms.ToolStripMenuItem FileMenuItem_Paste;
    }
}
