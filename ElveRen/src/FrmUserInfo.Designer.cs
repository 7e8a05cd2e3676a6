namespace ElveRen
{
    partial class FrmUserInfo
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmUserInfo));
            this.btn_Submit = new QuaneTix.Custom.CustomButton();
            this.skinLabel1 = new CCWin.SkinControl.SkinLabel();
            this.txtbx_Name = new CCWin.SkinControl.SkinTextBox();
            this.skinLabel2 = new CCWin.SkinControl.SkinLabel();
            this.txtbx_Phone = new CCWin.SkinControl.SkinTextBox();
            this.skinLabel3 = new CCWin.SkinControl.SkinLabel();
            this.txtbx_Email = new CCWin.SkinControl.SkinTextBox();
            this.Line = new CCWin.SkinControl.SkinPanel();
            this.Picturebx_Avatar = new CCWin.SkinControl.SkinPictureBox();
            this.skinPanel1 = new CCWin.SkinControl.SkinPanel();
            this.skinLabel4 = new CCWin.SkinControl.SkinLabel();
            this.StorageProgressBar = new CCWin.SkinControl.SkinProgressBar();
            this.txtbx_Name.SuspendLayout();
            this.txtbx_Phone.SuspendLayout();
            this.txtbx_Email.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Picturebx_Avatar)).BeginInit();
            this.skinPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_Submit
            // 
            this.btn_Submit.ButtonText = "保存修改";
            this.btn_Submit.Location = new System.Drawing.Point(289, 143);
            this.btn_Submit.Name = "btn_Submit";
            this.btn_Submit.Size = new System.Drawing.Size(84, 24);
            this.btn_Submit.TabIndex = 3;
            this.btn_Submit.Visible = false;
            this.btn_Submit.BtnClick += new QuaneTix.Custom.CustomButton.ClickHandle(this.btn_Submit_BtnClick);
            // 
            // skinLabel1
            // 
            this.skinLabel1.AutoSize = true;
            this.skinLabel1.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel1.BorderColor = System.Drawing.Color.White;
            this.skinLabel1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel1.Location = new System.Drawing.Point(144, 23);
            this.skinLabel1.Name = "skinLabel1";
            this.skinLabel1.Size = new System.Drawing.Size(35, 17);
            this.skinLabel1.TabIndex = 2;
            this.skinLabel1.Text = "姓名:";
            // 
            // txtbx_Name
            // 
            this.txtbx_Name.BackColor = System.Drawing.Color.Transparent;
            this.txtbx_Name.DownBack = null;
            this.txtbx_Name.Icon = null;
            this.txtbx_Name.IconIsButton = false;
            this.txtbx_Name.IconMouseState = CCWin.SkinClass.ControlState.Normal;
            this.txtbx_Name.Location = new System.Drawing.Point(194, 17);
            this.txtbx_Name.Margin = new System.Windows.Forms.Padding(0);
            this.txtbx_Name.MinimumSize = new System.Drawing.Size(28, 28);
            this.txtbx_Name.MouseBack = null;
            this.txtbx_Name.MouseState = CCWin.SkinClass.ControlState.Normal;
            this.txtbx_Name.Name = "txtbx_Name";
            this.txtbx_Name.NormlBack = null;
            this.txtbx_Name.Padding = new System.Windows.Forms.Padding(5);
            this.txtbx_Name.Size = new System.Drawing.Size(185, 28);
            // 
            // txtbx_Name.BaseText
            // 
            this.txtbx_Name.SkinTxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtbx_Name.SkinTxt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtbx_Name.SkinTxt.Font = new System.Drawing.Font("微软雅黑", 9.75F);
            this.txtbx_Name.SkinTxt.Location = new System.Drawing.Point(5, 5);
            this.txtbx_Name.SkinTxt.Name = "BaseText";
            this.txtbx_Name.SkinTxt.Size = new System.Drawing.Size(175, 18);
            this.txtbx_Name.SkinTxt.TabIndex = 0;
            this.txtbx_Name.SkinTxt.WaterColor = System.Drawing.Color.FromArgb(127, 127, 127);
            this.txtbx_Name.SkinTxt.WaterText = "";
            this.txtbx_Name.TabIndex = 0;
            // 
            // skinLabel2
            // 
            this.skinLabel2.AutoSize = true;
            this.skinLabel2.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel2.BorderColor = System.Drawing.Color.White;
            this.skinLabel2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel2.Location = new System.Drawing.Point(116, 61);
            this.skinLabel2.Name = "skinLabel2";
            this.skinLabel2.Size = new System.Drawing.Size(68, 17);
            this.skinLabel2.TabIndex = 2;
            this.skinLabel2.Text = "手机号码：";
            // 
            // txtbx_Phone
            // 
            this.txtbx_Phone.BackColor = System.Drawing.Color.Transparent;
            this.txtbx_Phone.DownBack = null;
            this.txtbx_Phone.Icon = null;
            this.txtbx_Phone.IconIsButton = false;
            this.txtbx_Phone.IconMouseState = CCWin.SkinClass.ControlState.Normal;
            this.txtbx_Phone.Location = new System.Drawing.Point(194, 57);
            this.txtbx_Phone.Margin = new System.Windows.Forms.Padding(0);
            this.txtbx_Phone.MinimumSize = new System.Drawing.Size(28, 28);
            this.txtbx_Phone.MouseBack = null;
            this.txtbx_Phone.MouseState = CCWin.SkinClass.ControlState.Normal;
            this.txtbx_Phone.Name = "txtbx_Phone";
            this.txtbx_Phone.NormlBack = null;
            this.txtbx_Phone.Padding = new System.Windows.Forms.Padding(5);
            this.txtbx_Phone.Size = new System.Drawing.Size(185, 28);
            // 
            // txtbx_Phone.BaseText
            // 
            this.txtbx_Phone.SkinTxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtbx_Phone.SkinTxt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtbx_Phone.SkinTxt.Font = new System.Drawing.Font("微软雅黑", 9.75F);
            this.txtbx_Phone.SkinTxt.Location = new System.Drawing.Point(5, 5);
            this.txtbx_Phone.SkinTxt.Name = "BaseText";
            this.txtbx_Phone.SkinTxt.Size = new System.Drawing.Size(175, 18);
            this.txtbx_Phone.SkinTxt.TabIndex = 0;
            this.txtbx_Phone.SkinTxt.WaterColor = System.Drawing.Color.FromArgb(127, 127, 127);
            this.txtbx_Phone.SkinTxt.WaterText = "";
            this.txtbx_Phone.TabIndex = 1;
            // 
            // skinLabel3
            // 
            this.skinLabel3.AutoSize = true;
            this.skinLabel3.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel3.BorderColor = System.Drawing.Color.White;
            this.skinLabel3.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel3.Location = new System.Drawing.Point(119, 99);
            this.skinLabel3.Name = "skinLabel3";
            this.skinLabel3.Size = new System.Drawing.Size(59, 17);
            this.skinLabel3.TabIndex = 2;
            this.skinLabel3.Text = "邮箱地址:";
            // 
            // txtbx_Email
            // 
            this.txtbx_Email.BackColor = System.Drawing.Color.Transparent;
            this.txtbx_Email.DownBack = null;
            this.txtbx_Email.Icon = null;
            this.txtbx_Email.IconIsButton = false;
            this.txtbx_Email.IconMouseState = CCWin.SkinClass.ControlState.Normal;
            this.txtbx_Email.Location = new System.Drawing.Point(194, 96);
            this.txtbx_Email.Margin = new System.Windows.Forms.Padding(0);
            this.txtbx_Email.MinimumSize = new System.Drawing.Size(28, 28);
            this.txtbx_Email.MouseBack = null;
            this.txtbx_Email.MouseState = CCWin.SkinClass.ControlState.Normal;
            this.txtbx_Email.Name = "txtbx_Email";
            this.txtbx_Email.NormlBack = null;
            this.txtbx_Email.Padding = new System.Windows.Forms.Padding(5);
            this.txtbx_Email.Size = new System.Drawing.Size(185, 28);
            // 
            // txtbx_Email.BaseText
            // 
            this.txtbx_Email.SkinTxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtbx_Email.SkinTxt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtbx_Email.SkinTxt.Font = new System.Drawing.Font("微软雅黑", 9.75F);
            this.txtbx_Email.SkinTxt.Location = new System.Drawing.Point(5, 5);
            this.txtbx_Email.SkinTxt.Name = "BaseText";
            this.txtbx_Email.SkinTxt.ReadOnly = true;
            this.txtbx_Email.SkinTxt.Size = new System.Drawing.Size(175, 18);
            this.txtbx_Email.SkinTxt.TabIndex = 0;
            this.txtbx_Email.SkinTxt.WaterColor = System.Drawing.Color.FromArgb(127, 127, 127);
            this.txtbx_Email.SkinTxt.WaterText = "";
            this.txtbx_Email.TabIndex = 2;
            this.txtbx_Email.TabStop = false;
            this.txtbx_Email.Enabled = false;
            // 
            // Line
            // 
            this.Line.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.Line.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.Line.DownBack = null;
            this.Line.Location = new System.Drawing.Point(-45, 138);
            this.Line.MouseBack = null;
            this.Line.Name = "Line";
            this.Line.NormlBack = null;
            this.Line.Size = new System.Drawing.Size(479, 1);
            this.Line.TabIndex = 4;
            // 
            // Picturebx_Avatar
            // 
            this.Picturebx_Avatar.BackColor = System.Drawing.Color.Transparent;
            this.Picturebx_Avatar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Picturebx_Avatar.Location = new System.Drawing.Point(18, 25);
            this.Picturebx_Avatar.Name = "Picturebx_Avatar";
            this.Picturebx_Avatar.Size = new System.Drawing.Size(88, 88);
            this.Picturebx_Avatar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.Picturebx_Avatar.TabIndex = 5;
            this.Picturebx_Avatar.TabStop = false;
            this.Picturebx_Avatar.Click += new System.EventHandler(this.Picturebx_Avatar_Click);
            // 
            // skinPanel1
            // 
            this.skinPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.skinPanel1.BackColor = System.Drawing.Color.White;
            this.skinPanel1.Controls.Add(this.skinLabel4);
            this.skinPanel1.Controls.Add(this.StorageProgressBar);
            this.skinPanel1.Controls.Add(this.skinLabel1);
            this.skinPanel1.Controls.Add(this.Picturebx_Avatar);
            this.skinPanel1.Controls.Add(this.btn_Submit);
            this.skinPanel1.Controls.Add(this.Line);
            this.skinPanel1.Controls.Add(this.skinLabel2);
            this.skinPanel1.Controls.Add(this.txtbx_Email);
            this.skinPanel1.Controls.Add(this.skinLabel3);
            this.skinPanel1.Controls.Add(this.txtbx_Phone);
            this.skinPanel1.Controls.Add(this.txtbx_Name);
            this.skinPanel1.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.skinPanel1.DownBack = null;
            this.skinPanel1.Location = new System.Drawing.Point(-7, 29);
            this.skinPanel1.MouseBack = null;
            this.skinPanel1.Name = "skinPanel1";
            this.skinPanel1.NormlBack = null;
            this.skinPanel1.Size = new System.Drawing.Size(390, 176);
            this.skinPanel1.TabIndex = 6;
            // 
            // skinLabel4
            // 
            this.skinLabel4.AutoSize = true;
            this.skinLabel4.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel4.BorderColor = System.Drawing.Color.White;
            this.skinLabel4.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel4.Location = new System.Drawing.Point(15, 149);
            this.skinLabel4.Name = "skinLabel4";
            this.skinLabel4.Size = new System.Drawing.Size(68, 17);
            this.skinLabel4.TabIndex = 7;
            this.skinLabel4.Text = "使用容量：";
            // 
            // StorageProgressBar
            // 
            this.StorageProgressBar.Back = null;
            this.StorageProgressBar.BackColor = System.Drawing.Color.Transparent;
            this.StorageProgressBar.BarBack = null;
            this.StorageProgressBar.BarGlass = false;
            this.StorageProgressBar.Border = System.Drawing.Color.White;
            this.StorageProgressBar.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.StorageProgressBar.ForeColor = System.Drawing.Color.Black;
            this.StorageProgressBar.FormatString = "{0:0.00%}";
            this.StorageProgressBar.Glass = false;
            this.StorageProgressBar.InnerBorder = System.Drawing.Color.White;
            this.StorageProgressBar.Location = new System.Drawing.Point(89, 152);
            this.StorageProgressBar.Maximum = 10000;
            this.StorageProgressBar.Name = "StorageProgressBar";
            this.StorageProgressBar.RadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.StorageProgressBar.Size = new System.Drawing.Size(284, 10);
            this.StorageProgressBar.TabIndex = 6;
            this.StorageProgressBar.TrackBack = System.Drawing.Color.FromArgb(224, 224, 224);
            this.StorageProgressBar.TrackFore = System.Drawing.Color.Lime;
            // 
            // FrmUserInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Back = QuaneTix.IxrarixResourses.FormBackground.Mian_Top;
            this.BackColor = System.Drawing.Color.FromArgb(31, 114, 206);
            this.BackRectangle = new System.Drawing.Rectangle(3, 56, 3, 0);
            this.CanResize = false;
            this.CaptionFont = new System.Drawing.Font("微软雅黑", 10F);
            this.CaptionHeight = 20;
            this.ClientSize = new System.Drawing.Size(383, 204);
            this.CloseBoxSize = new System.Drawing.Size(12, 12);
            this.CloseDownBack = ((System.Drawing.Image)(resources.GetObject("$this.CloseDownBack")));
            this.CloseMouseBack = ((System.Drawing.Image)(resources.GetObject("$this.CloseMouseBack")));
            this.CloseNormlBack = ((System.Drawing.Image)(resources.GetObject("$this.CloseNormlBack")));
            this.ControlBoxOffset = new System.Drawing.Point(12, 8);
            this.Controls.Add(this.skinPanel1);
            this.EffectWidth = 0;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmUser";
            this.Opacity = 0.9D;
            this.Radius = 7;
            this.ShowBorder = false;
            this.ShowDrawIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "个人资料";
            this.TitleColor = System.Drawing.Color.White;
            this.TitleOffset = new System.Drawing.Point(5, 3);
            this.Load += new System.EventHandler(this.FrmInfo_Load);
            this.txtbx_Name.ResumeLayout(false);
            this.txtbx_Name.PerformLayout();
            this.txtbx_Phone.ResumeLayout(false);
            this.txtbx_Phone.PerformLayout();
            this.txtbx_Email.ResumeLayout(false);
            this.txtbx_Email.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Picturebx_Avatar)).EndInit();
            this.skinPanel1.ResumeLayout(false);
            this.skinPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private QuaneTix.Custom.CustomButton btn_Submit;
        private CCWin.SkinControl.SkinLabel skinLabel1;
        private CCWin.SkinControl.SkinTextBox txtbx_Name;
        private CCWin.SkinControl.SkinLabel skinLabel2;
        private CCWin.SkinControl.SkinTextBox txtbx_Phone;
        private CCWin.SkinControl.SkinLabel skinLabel3;
        private CCWin.SkinControl.SkinTextBox txtbx_Email;
        private CCWin.SkinControl.SkinPanel Line;
        private CCWin.SkinControl.SkinPictureBox Picturebx_Avatar;
        private CCWin.SkinControl.SkinPanel skinPanel1;
        private CCWin.SkinControl.SkinProgressBar StorageProgressBar;
        private CCWin.SkinControl.SkinLabel skinLabel4;
    }
}
