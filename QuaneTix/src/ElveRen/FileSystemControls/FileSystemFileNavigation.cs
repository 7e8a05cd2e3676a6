/*
 * A WinForms user control that draws a 33-pixel navigation bar and passes its clicks on to the
 * host. A click on the home button is raised as FileSystemNavigation_Home_Click. A click on the
 * back button or the label opens a context menu. The host fills that menu through ReLoad, and
 * picking an entry raises FileSystemNavigation_Item_Click. The label text is meant to be set
 * through InnerText. The hover handlers swap the home button's image.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinClass;
using CCWin.SkinControl;
using QuaneTix.Properties;

namespace ElveRen.FileSystemControls
{
    /// <summary>
    /// Navigation bar: a home button on the left, then a back button and a location label that both
    /// open the folder-level menu.
    /// </summary>
    public class FileSystemFileNavigation : UserControl
    {
        /// <summary>
        /// All child controls and the menu strip are created in InitializeComponent, so every other
        /// member depends on this constructor having run.
        /// </summary>
        public FileSystemFileNavigation()
        {
            InitializeComponent();
        }

        #region 家的事件
        /// <summary>
        /// 返回家的事件
        /// </summary>
        public event FileSystemNavigationHomeHandle FileSystemNavigation_Home_Click;
        /// <summary>
        /// 点击家按钮的时候触发
        /// </summary>
        private void btn_home_Click(object sender, EventArgs e)
        {
            // The sender passed on is the home button, not this control.
            if (FileSystemNavigation_Home_Click != null)
                FileSystemNavigation_Home_Click(sender, e); 
        }
        /// <summary>
        /// 返回家的代理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void FileSystemNavigationHomeHandle(object sender, EventArgs e);
        #endregion
        #region 子目录
        /// <summary>
        /// 子项点击的事件
        /// </summary>
        public event FileSystemNavigationItemClickHandle FileSystemNavigation_Item_Click;

        /// <summary>
        /// 点击的时候显示菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Folder_Click_1(object sender, EventArgs e)
        {
            // Menu opens at y = Btn_Back.Height + 1, so 33 px for the 32 px button, which puts it
            // just below the 33 px bar.
            if (FileSystemNavigationListStrip != null)
                FileSystemNavigationListStrip.Show(Btn_Back, 0, Btn_Back.Height + 1);
        }
        /// <summary>
        /// 子项切换的时候
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void FileSystemNavigationItemClickHandle(object sender, EventArgs e);
        #endregion
        #region 颜色改变
        /// <summary>
        /// 当鼠标进入的时候
        /// </summary>
        private void btn_Home_MouseEnter(object sender, EventArgs e)
        {
            // This image stays until MouseLeave puts the idle image back, so a press does not
            // change it.
            btn_Home.BackgroundImage = QuaneTix.Properties.Resources.pc_home_btn_on;
        }
        /// <summary>
        /// 当鼠标离开的时候
        /// </summary>
        private void btn_Home_MouseLeave(object sender, EventArgs e)
        {
            // Restores the idle image so the highlight lasts only while hovered.
            btn_Home.BackgroundImage = QuaneTix.Properties.Resources.pc_home_btn_off;
        }
        #endregion

        /// <summary>
        /// Starts empty while the label shows its designer text, so InnerText and the label
        /// disagree until the setter is first used.
        /// </summary>
        private string innertext = "";

        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips its first
        /// branch.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public string InnerText
        {
            // Returns the stored string, not btnText.Text, so direct edits to the label are not
            // seen here.
            get
            {
                return innertext;
            }
            set
            {
                innertext = value;
                // The label is kept in step here; writing btnText.Text directly changes the label
                // but not InnerText.
                btnText.Text = value;
            }
        }

        /// <summary>
        /// 重新加载菜单集合
        /// </summary>
        /// <param name="items"></param>
        public void ReLoad(List<ToolStripMenuItem> items)
        {
            // Clearing first means the menu holds only the items given; an empty list leaves it
            // empty, and a null list throws in the foreach.
            FileSystemNavigationListStrip.Items.Clear();
            // Items are added in list order, so the menu shows them top to bottom as given.
            foreach (ToolStripMenuItem item in items)
            {
                // The caller's items are changed in place, so any image, alignment or size set
                // beforehand is overwritten, and every row is fixed at 400 by 50.
                item.Image = QuaneTix.Properties.Resources.pc_pre;
                item.ImageAlign = ContentAlignment.MiddleLeft;
                // With scaling off, the menu's 35 by 35 ImageScalingSize does not apply, and
                // pc_pre draws at its own size.
                item.ImageScaling = ToolStripItemImageScaling.None;
                item.TextAlign = ContentAlignment.MiddleLeft;
                item.Size = new Size(400, 50);
                // Each item's click is forwarded through Item_Click, so subscribers tell the
                // chosen level apart by sender.
                item.Click+=new EventHandler(Item_Click);
                // Clear removes items from the strip but does not detach their Click handlers. An
                // item object passed to ReLoad twice gets a second subscription, and one click
                // then raises FileSystemNavigation_Item_Click twice.
                FileSystemNavigationListStrip.Items.Add(item);
            }
        }

        /// <summary>
        /// Passes the menu item as sender and the original EventArgs unchanged.
        /// </summary>
        private void Item_Click(object sender,EventArgs e)
        {
            // With no subscribers the event is null, and the click is dropped.
            if (FileSystemNavigation_Item_Click != null)
                FileSystemNavigation_Item_Click(sender,e);
        }

        #region Dispose
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Managed parts are released only when disposing is true. A finalizer call, where
            // disposing is false, reaches only the base call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The menu is in neither components nor Controls, so it and its font go here.
            if (disposing)
            {
                // The strip is disposed before its Font, while the strip can still be read to
                // fetch that Font.
                FileSystemNavigationListStrip.Dispose();
                // This is the Font object InitializeComponent created for the menu, released here
                // by hand. The label's separate Font is not released here.
                FileSystemNavigationListStrip.Font.Dispose();
            }
            // The base call still has to run when components is null.
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            Panel_All = new SkinPanel();
            Panel_Control = new SkinPanel();
            btnText = new SkinButton();
            Btn_Back = new SkinButton();
            Panel_left = new SkinPanel();
            this.LineSplit = new CCWin.SkinControl.SkinPanel();
            btn_Home = new SkinButton();
            this.Line_Bottom = new CCWin.SkinControl.SkinPanel();
            this.FileSystemNavigationListStrip = new CCWin.SkinControl.SkinContextMenuStrip();
            Panel_All.SuspendLayout();
            Panel_Control.SuspendLayout();
            Panel_left.SuspendLayout();
            SuspendLayout();
            // 
            // Panel_All
            // 
            Panel_All.BackColor = Color.FromArgb(244, 244, 244);
            Panel_All.Controls.Add(Panel_Control);
            Panel_All.Controls.Add(Panel_left);
            Panel_All.Controls.Add(this.Line_Bottom);
            Panel_All.ControlState = ControlState.Normal;
            Panel_All.Dock = DockStyle.Top;
            Panel_All.DownBack = null;
            Panel_All.Location = new Point(0, 0);
            Panel_All.MouseBack = null;
            Panel_All.Name = "Panel_All";
            Panel_All.NormlBack = null;
            Panel_All.Size = new Size(255, 33);
            Panel_All.TabIndex = 0;
            // 
            // Panel_Control
            // 
            Panel_Control.BackColor = Color.Transparent;
            Panel_Control.Controls.Add(btnText);
            Panel_Control.Controls.Add(Btn_Back);
            Panel_Control.ControlState = ControlState.Normal;
            Panel_Control.Dock = DockStyle.Fill;
            Panel_Control.DownBack = null;
            Panel_Control.Location = new Point(52, 0);
            Panel_Control.MouseBack = null;
            Panel_Control.Name = "Panel_Control";
            Panel_Control.NormlBack = null;
            Panel_Control.Size = new Size(203, 32);
            Panel_Control.TabIndex = 0;
            // 
            // btnText
            // 
            btnText.AutoEllipsis = true;
            btnText.BackColor = Color.Transparent;
            btnText.ControlState = ControlState.Normal;
            btnText.Cursor = System.Windows.Forms.Cursors.Hand;
            btnText.Dock = System.Windows.Forms.DockStyle.Fill;
            btnText.DownBack = null;
            btnText.DrawType = DrawStyle.None;
            btnText.Font = new Font("黑体", 10F);
            btnText.ForeColor = Color.FromArgb(116, 116, 116);
            btnText.Location = new Point(31, 0);
            btnText.MouseBack = null;
            btnText.Name = "btnText";
            btnText.NormlBack = null;
            btnText.Size = new Size(172, 32);
            btnText.TabIndex = 1;
            btnText.Text = "全携通";
            btnText.TextAlign = ContentAlignment.MiddleLeft;
            btnText.UseMnemonic = false;
            btnText.UseVisualStyleBackColor = false;
            btnText.Click += new System.EventHandler(this.btn_Folder_Click_1);
            // 
            // Btn_Back
            // 
            this.Btn_Back.BackColor = System.Drawing.Color.Transparent;
            this.Btn_Back.BackgroundImage = QuaneTix.Properties.Resources.pc_pre;
            this.Btn_Back.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Btn_Back.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.Btn_Back.Create = true;
            this.Btn_Back.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Btn_Back.Dock = System.Windows.Forms.DockStyle.Left;
            this.Btn_Back.DownBack = null;
            this.Btn_Back.DrawType = CCWin.SkinControl.DrawStyle.None;
            this.Btn_Back.FadeGlow = false;
            this.Btn_Back.GlowColor = System.Drawing.Color.Transparent;
            this.Btn_Back.InheritColor = false;
            this.Btn_Back.Location = new System.Drawing.Point(0, 0);
            this.Btn_Back.MouseBack = null;
            this.Btn_Back.Name = "Btn_Back";
            this.Btn_Back.NormlBack = null;
            this.Btn_Back.Size = new System.Drawing.Size(31, 32);
            this.Btn_Back.TabIndex = 0;
            this.Btn_Back.UseVisualStyleBackColor = false;
            this.Btn_Back.Click += new System.EventHandler(this.btn_Folder_Click_1);
            // 
            // Panel_left
            // 
            this.Panel_left.BackColor = System.Drawing.Color.Transparent;
            this.Panel_left.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.Panel_left.Controls.Add(this.LineSplit);
            this.Panel_left.Controls.Add(this.btn_Home);
            this.Panel_left.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.Panel_left.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Panel_left.Dock = System.Windows.Forms.DockStyle.Left;
            this.Panel_left.DownBack = null;
            this.Panel_left.Location = new System.Drawing.Point(0, 0);
            this.Panel_left.MouseBack = null;
            this.Panel_left.Name = "Panel_left";
            this.Panel_left.NormlBack = null;
            this.Panel_left.Size = new System.Drawing.Size(52, 32);
            this.Panel_left.TabIndex = 0;
            // 
            // LineSplit
            // 
            this.LineSplit.BackColor = System.Drawing.Color.DarkGray;
            this.LineSplit.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.LineSplit.Dock = System.Windows.Forms.DockStyle.Right;
            this.LineSplit.DownBack = null;
            this.LineSplit.Location = new System.Drawing.Point(51, 0);
            this.LineSplit.MouseBack = null;
            this.LineSplit.Name = "LineSplit";
            this.LineSplit.NormlBack = null;
            this.LineSplit.Size = new System.Drawing.Size(1, 32);
            this.LineSplit.TabIndex = 1;
            // 
            // btn_Home
            // 
            this.btn_Home.BackColor = System.Drawing.Color.Transparent;
            this.btn_Home.BackgroundImage = QuaneTix.Properties.Resources.pc_home_btn_off;
            this.btn_Home.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Home.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btn_Home.Create = true;
            this.btn_Home.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_Home.DownBack = null;
            this.btn_Home.DrawType = CCWin.SkinControl.DrawStyle.None;
            this.btn_Home.FadeGlow = false;
            this.btn_Home.ImageSize = new System.Drawing.Size(10, 10);
            this.btn_Home.InheritColor = false;
            this.btn_Home.Location = new System.Drawing.Point(0, 0);
            this.btn_Home.MouseBack = null;
            this.btn_Home.Name = "btn_Home";
            this.btn_Home.NormlBack = null;
            this.btn_Home.Size = new System.Drawing.Size(52, 32);
            this.btn_Home.TabIndex = 0;
            this.btn_Home.TabStop = false;
            this.btn_Home.UseVisualStyleBackColor = false;
            this.btn_Home.Click += new System.EventHandler(this.btn_home_Click);
            this.btn_Home.MouseEnter += new System.EventHandler(this.btn_Home_MouseEnter);
            this.btn_Home.MouseLeave += new System.EventHandler(this.btn_Home_MouseLeave);
            // 
            // Line_Bottom
            // 
            this.Line_Bottom.BackColor = System.Drawing.Color.Silver;
            this.Line_Bottom.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.Line_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Line_Bottom.DownBack = null;
            this.Line_Bottom.Location = new System.Drawing.Point(0, 32);
            this.Line_Bottom.MouseBack = null;
            this.Line_Bottom.Name = "Line_Bottom";
            this.Line_Bottom.NormlBack = null;
            this.Line_Bottom.Size = new System.Drawing.Size(255, 1);
            this.Line_Bottom.TabIndex = 2;
            // 
            // FileSystemNavigationListStrip
            // 
            this.FileSystemNavigationListStrip.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.FileSystemNavigationListStrip.Arrow = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(116)))));
            this.FileSystemNavigationListStrip.Back = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.FileSystemNavigationListStrip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.FileSystemNavigationListStrip.BackRadius = 1;
            this.FileSystemNavigationListStrip.Base = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(200)))), ((int)(((byte)(254)))));
            this.FileSystemNavigationListStrip.DropDownImageSeparator = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.FileSystemNavigationListStrip.DropShadowEnabled = false;
            this.FileSystemNavigationListStrip.Font = new System.Drawing.Font("黑体", 10F);
            this.FileSystemNavigationListStrip.Fore = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(116)))));
            this.FileSystemNavigationListStrip.HoverFore = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(116)))));
            this.FileSystemNavigationListStrip.ImageScalingSize = new System.Drawing.Size(35, 35);
            this.FileSystemNavigationListStrip.ItemAnamorphosis = false;
            this.FileSystemNavigationListStrip.ItemBorder = System.Drawing.Color.Gray;
            this.FileSystemNavigationListStrip.ItemBorderShow = false;
            this.FileSystemNavigationListStrip.ItemHover = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(238)))), ((int)(((byte)(255)))));
            this.FileSystemNavigationListStrip.ItemPressed = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(238)))), ((int)(((byte)(255)))));
            this.FileSystemNavigationListStrip.ItemRadius = 4;
            this.FileSystemNavigationListStrip.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.FileSystemNavigationListStrip.ItemSplitter = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(116)))));
            this.FileSystemNavigationListStrip.Name = "FileSystemNavigationListStrip";
            this.FileSystemNavigationListStrip.RadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.FileSystemNavigationListStrip.ShowItemToolTips = false;
            this.FileSystemNavigationListStrip.Size = new System.Drawing.Size(61, 4);
            this.FileSystemNavigationListStrip.SkinAllColor = true;
            this.FileSystemNavigationListStrip.TitleAnamorphosis = false;
            this.FileSystemNavigationListStrip.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.FileSystemNavigationListStrip.TitleRadius = 1;
            this.FileSystemNavigationListStrip.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.None;

            //
            // FileSystemFileNavigation
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(244, 244, 244);
            Controls.Add(Panel_All);
            Name = "FileSystemNavigation";
            Size = new Size(255, 33);
            Panel_All.ResumeLayout(false);
            Panel_Control.ResumeLayout(false);
            Panel_left.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
        #endregion

        #region 页面控件生成
        /// <summary>
        /// All控件
        /// </summary>
        private SkinPanel Panel_All;
        /// <summary>
        /// 左面的控件
        /// </summary>
        private SkinPanel Panel_left;
        /// <summary>
        /// 满满的控件Panel_Control
        /// </summary>
        private SkinPanel Panel_Control;
        /// <summary>
        /// 家的界面
        /// </summary>
        private SkinButton btn_Home;
        /// <summary>
        /// 返回的按钮
        /// </summary>
        private SkinButton Btn_Back;
        /// <summary>
        /// 要显示的文字
        /// </summary>
        public SkinButton btnText;
        /// <summary>
        /// 分割的线
        /// </summary>
        private SkinPanel LineSplit;
        /// <summary>
        /// 下面的横线
        /// </summary>
        private SkinPanel Line_Bottom;
        /// <summary>
        /// 菜单栏
        /// </summary>
        public SkinContextMenuStrip FileSystemNavigationListStrip;

        #endregion
    }
}
