namespace ElveRen
    {
    partial class FrmSetting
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSetting));
            this.skinPanel1 = new CCWin.SkinControl.SkinPanel();
            this.skinPanel3 = new CCWin.SkinControl.SkinPanel();
            this.btn_Submit = new QuaneTix.Custom.CustomButton();
            this.skinPanel2 = new CCWin.SkinControl.SkinPanel();
            this.skinLabel10 = new CCWin.SkinControl.SkinLabel();
            this.skinLabel9 = new CCWin.SkinControl.SkinLabel();
            this.skinLabel8 = new CCWin.SkinControl.SkinLabel();
            this.skinLabel7 = new CCWin.SkinControl.SkinLabel();
            this.chk_autologin = new System.Windows.Forms.CheckBox();
            this.Rbtn_DateTime = new System.Windows.Forms.RadioButton();
            this.Rbtn_TimeSpan = new System.Windows.Forms.RadioButton();
            this.Rbtn_Imediately = new System.Windows.Forms.RadioButton();
            this.txtbx_SyncPath = new CCWin.SkinControl.SkinWaterTextBox();
            this.skinLabel6 = new CCWin.SkinControl.SkinLabel();
            this.skinLabel5 = new CCWin.SkinControl.SkinLabel();
            this.skinLabel4 = new CCWin.SkinControl.SkinLabel();
            this.btn_changeDir = new QuaneTix.Custom.CustomButton();
            this.skinLabel3 = new CCWin.SkinControl.SkinLabel();
            this.skinLabel2 = new CCWin.SkinControl.SkinLabel();
            this.skinLabel1 = new CCWin.SkinControl.SkinLabel();
            this.txtbx_Time_Min = new CCWin.SkinControl.SkinTextBox();
            this.txtbx_Time_Hour = new CCWin.SkinControl.SkinTextBox();
            this.txtbx_timeSpan = new CCWin.SkinControl.SkinTextBox();
            this.BaseText = new CCWin.SkinControl.SkinWaterTextBox();
            this.skinPanel1.SuspendLayout();
            this.skinPanel3.SuspendLayout();
            this.skinPanel2.SuspendLayout();
            this.txtbx_Time_Min.SuspendLayout();
            this.txtbx_Time_Hour.SuspendLayout();
            this.txtbx_timeSpan.SuspendLayout();
            this.SuspendLayout();
            // 
            // skinPanel1
            // 
            this.skinPanel1.BackColor = System.Drawing.Color.White;
            this.skinPanel1.Controls.Add(this.skinPanel3);
            this.skinPanel1.Controls.Add(this.skinPanel2);
            this.skinPanel1.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.skinPanel1.DownBack = null;
            this.skinPanel1.Location = new System.Drawing.Point(0, 28);
            this.skinPanel1.MouseBack = null;
            this.skinPanel1.Name = "skinPanel1";
            this.skinPanel1.NormlBack = null;
            this.skinPanel1.Size = new System.Drawing.Size(499, 293);
            this.skinPanel1.TabIndex = 1;
            // 
            // skinPanel3
            // 
            this.skinPanel3.BackColor = System.Drawing.Color.Transparent;
            this.skinPanel3.Controls.Add(this.btn_Submit);
            this.skinPanel3.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.skinPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.skinPanel3.DownBack = null;
            this.skinPanel3.Location = new System.Drawing.Point(0, 252);
            this.skinPanel3.MouseBack = null;
            this.skinPanel3.Name = "skinPanel3";
            this.skinPanel3.NormlBack = null;
            this.skinPanel3.Size = new System.Drawing.Size(499, 41);
            this.skinPanel3.TabIndex = 1;
            // 
            // btn_Submit
            // 
            this.btn_Submit.ButtonText = "确 定";
            this.btn_Submit.ForeColor = System.Drawing.Color.White;
            this.btn_Submit.Location = new System.Drawing.Point(387, 9);
            this.btn_Submit.Name = "btn_Submit";
            this.btn_Submit.Size = new System.Drawing.Size(93, 23);
            this.btn_Submit.TabIndex = 3;
            this.btn_Submit.BtnClick += new QuaneTix.Custom.CustomButton.ClickHandle(this.btn_Submit_BtnClick);
            // 
            // skinPanel2
            // 
            this.skinPanel2.BackColor = System.Drawing.Color.Transparent;
            this.skinPanel2.Controls.Add(this.skinLabel10);
            this.skinPanel2.Controls.Add(this.skinLabel9);
            this.skinPanel2.Controls.Add(this.skinLabel8);
            this.skinPanel2.Controls.Add(this.skinLabel7);
            this.skinPanel2.Controls.Add(this.chk_autologin);
            this.skinPanel2.Controls.Add(this.Rbtn_DateTime);
            this.skinPanel2.Controls.Add(this.Rbtn_TimeSpan);
            this.skinPanel2.Controls.Add(this.Rbtn_Imediately);
            this.skinPanel2.Controls.Add(this.txtbx_SyncPath);
            this.skinPanel2.Controls.Add(this.skinLabel6);
            this.skinPanel2.Controls.Add(this.skinLabel5);
            this.skinPanel2.Controls.Add(this.skinLabel4);
            this.skinPanel2.Controls.Add(this.btn_changeDir);
            this.skinPanel2.Controls.Add(this.skinLabel3);
            this.skinPanel2.Controls.Add(this.skinLabel2);
            this.skinPanel2.Controls.Add(this.skinLabel1);
            this.skinPanel2.Controls.Add(this.txtbx_Time_Min);
            this.skinPanel2.Controls.Add(this.txtbx_Time_Hour);
            this.skinPanel2.Controls.Add(this.txtbx_timeSpan);
            this.skinPanel2.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.skinPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.skinPanel2.DownBack = null;
            this.skinPanel2.Font = new System.Drawing.Font("黑体", 9F);
            this.skinPanel2.Location = new System.Drawing.Point(0, 0);
            this.skinPanel2.MouseBack = null;
            this.skinPanel2.Name = "skinPanel2";
            this.skinPanel2.NormlBack = null;
            this.skinPanel2.Size = new System.Drawing.Size(499, 252);
            this.skinPanel2.TabIndex = 0;
            // 
            // skinLabel10
            // 
            this.skinLabel10.AutoSize = true;
            this.skinLabel10.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel10.BorderColor = System.Drawing.Color.White;
            this.skinLabel10.Font = new System.Drawing.Font("黑体", 9F);
            this.skinLabel10.Location = new System.Drawing.Point(51, 229);
            this.skinLabel10.Name = "skinLabel10";
            this.skinLabel10.Size = new System.Drawing.Size(89, 12);
            this.skinLabel10.TabIndex = 10;
            this.skinLabel10.Text = "开机后自动启动";
            // 
            // skinLabel9
            // 
            this.skinLabel9.AutoSize = true;
            this.skinLabel9.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel9.BorderColor = System.Drawing.Color.White;
            this.skinLabel9.Font = new System.Drawing.Font("黑体", 9F);
            this.skinLabel9.Location = new System.Drawing.Point(50, 116);
            this.skinLabel9.Name = "skinLabel9";
            this.skinLabel9.Size = new System.Drawing.Size(29, 12);
            this.skinLabel9.TabIndex = 9;
            this.skinLabel9.Text = "每天";
            // 
            // skinLabel8
            // 
            this.skinLabel8.AutoSize = true;
            this.skinLabel8.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel8.BorderColor = System.Drawing.Color.White;
            this.skinLabel8.Font = new System.Drawing.Font("黑体", 9F);
            this.skinLabel8.Location = new System.Drawing.Point(50, 77);
            this.skinLabel8.Name = "skinLabel8";
            this.skinLabel8.Size = new System.Drawing.Size(29, 12);
            this.skinLabel8.TabIndex = 8;
            this.skinLabel8.Text = "每隔";
            // 
            // skinLabel7
            // 
            this.skinLabel7.AutoSize = true;
            this.skinLabel7.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel7.BorderColor = System.Drawing.Color.White;
            this.skinLabel7.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel7.Location = new System.Drawing.Point(49, 37);
            this.skinLabel7.Name = "skinLabel7";
            this.skinLabel7.Size = new System.Drawing.Size(56, 17);
            this.skinLabel7.TabIndex = 7;
            this.skinLabel7.Text = "手动同步";
            // 
            // chk_autologin
            // 
            this.chk_autologin.AutoSize = true;
            this.chk_autologin.CausesValidation = false;
            this.chk_autologin.Checked = true;
            this.chk_autologin.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_autologin.Location = new System.Drawing.Point(28, 227);
            this.chk_autologin.Name = "chk_autologin";
            this.chk_autologin.Size = new System.Drawing.Size(15, 14);
            this.chk_autologin.TabIndex = 6;
            this.chk_autologin.UseVisualStyleBackColor = true;
            // 
            // Rbtn_DateTime
            // 
            this.Rbtn_DateTime.AutoSize = true;
            this.Rbtn_DateTime.Location = new System.Drawing.Point(29, 113);
            this.Rbtn_DateTime.Name = "Rbtn_DateTime";
            this.Rbtn_DateTime.Size = new System.Drawing.Size(14, 13);
            this.Rbtn_DateTime.TabIndex = 5;
            this.Rbtn_DateTime.UseVisualStyleBackColor = true;
            this.Rbtn_DateTime.CheckedChanged += new System.EventHandler(this.Rbtn_CheckedChanged);
            // 
            // Rbtn_TimeSpan
            // 
            this.Rbtn_TimeSpan.AutoSize = true;
            this.Rbtn_TimeSpan.Checked = true;
            this.Rbtn_TimeSpan.Location = new System.Drawing.Point(29, 77);
            this.Rbtn_TimeSpan.Name = "Rbtn_TimeSpan";
            this.Rbtn_TimeSpan.Size = new System.Drawing.Size(14, 13);
            this.Rbtn_TimeSpan.TabIndex = 5;
            this.Rbtn_TimeSpan.TabStop = true;
            this.Rbtn_TimeSpan.UseVisualStyleBackColor = true;
            this.Rbtn_TimeSpan.CheckedChanged += new System.EventHandler(this.Rbtn_CheckedChanged);
            // 
            // Rbtn_Imediately
            // 
            this.Rbtn_Imediately.AutoSize = true;
            this.Rbtn_Imediately.Location = new System.Drawing.Point(29, 40);
            this.Rbtn_Imediately.Name = "Rbtn_Imediately";
            this.Rbtn_Imediately.Size = new System.Drawing.Size(14, 13);
            this.Rbtn_Imediately.TabIndex = 5;
            this.Rbtn_Imediately.UseVisualStyleBackColor = true;
            this.Rbtn_Imediately.CheckedChanged += new System.EventHandler(this.Rbtn_CheckedChanged);
            // 
            // txtbx_SyncPath
            // 
            this.txtbx_SyncPath.Location = new System.Drawing.Point(31, 168);
            this.txtbx_SyncPath.Name = "txtbx_SyncPath";
            this.txtbx_SyncPath.ReadOnly = true;
            this.txtbx_SyncPath.Size = new System.Drawing.Size(194, 21);
            this.txtbx_SyncPath.TabIndex = 4;
            this.txtbx_SyncPath.Text = "##########";
            this.txtbx_SyncPath.WaterColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.txtbx_SyncPath.WaterText = "";
            // 
            // skinLabel6
            // 
            this.skinLabel6.AutoSize = true;
            this.skinLabel6.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel6.BorderColor = System.Drawing.Color.White;
            this.skinLabel6.Font = new System.Drawing.Font("黑体", 9F);
            this.skinLabel6.Location = new System.Drawing.Point(17, 16);
            this.skinLabel6.Name = "skinLabel6";
            this.skinLabel6.Size = new System.Drawing.Size(59, 12);
            this.skinLabel6.TabIndex = 3;
            this.skinLabel6.Text = "同步设置:";
            // 
            // skinLabel5
            // 
            this.skinLabel5.AutoSize = true;
            this.skinLabel5.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel5.BorderColor = System.Drawing.Color.White;
            this.skinLabel5.Font = new System.Drawing.Font("黑体", 9F);
            this.skinLabel5.Location = new System.Drawing.Point(17, 205);
            this.skinLabel5.Name = "skinLabel5";
            this.skinLabel5.Size = new System.Drawing.Size(59, 12);
            this.skinLabel5.TabIndex = 3;
            this.skinLabel5.Text = "系统设置:";
            // 
            // skinLabel4
            // 
            this.skinLabel4.AutoSize = true;
            this.skinLabel4.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel4.BorderColor = System.Drawing.Color.White;
            this.skinLabel4.Font = new System.Drawing.Font("黑体", 9F);
            this.skinLabel4.Location = new System.Drawing.Point(17, 144);
            this.skinLabel4.Name = "skinLabel4";
            this.skinLabel4.Size = new System.Drawing.Size(95, 12);
            this.skinLabel4.TabIndex = 3;
            this.skinLabel4.Text = "设置同步文件夹:";
            // 
            // btn_changeDir
            // 
            this.btn_changeDir.ButtonText = "打开";
            this.btn_changeDir.Location = new System.Drawing.Point(231, 165);
            this.btn_changeDir.Name = "btn_changeDir";
            this.btn_changeDir.Size = new System.Drawing.Size(46, 25);
            this.btn_changeDir.TabIndex = 1;
            this.btn_changeDir.BtnClick += new QuaneTix.Custom.CustomButton.ClickHandle(this.btn_changeDir_BtnClick);
            // 
            // skinLabel3
            // 
            this.skinLabel3.AutoSize = true;
            this.skinLabel3.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel3.BorderColor = System.Drawing.Color.White;
            this.skinLabel3.Font = new System.Drawing.Font("黑体", 9F);
            this.skinLabel3.Location = new System.Drawing.Point(226, 116);
            this.skinLabel3.Name = "skinLabel3";
            this.skinLabel3.Size = new System.Drawing.Size(65, 12);
            this.skinLabel3.TabIndex = 3;
            this.skinLabel3.Text = "分进行同步";
            // 
            // skinLabel2
            // 
            this.skinLabel2.AutoSize = true;
            this.skinLabel2.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel2.BorderColor = System.Drawing.Color.White;
            this.skinLabel2.Font = new System.Drawing.Font("黑体", 9F);
            this.skinLabel2.Location = new System.Drawing.Point(146, 81);
            this.skinLabel2.Name = "skinLabel2";
            this.skinLabel2.Size = new System.Drawing.Size(101, 12);
            this.skinLabel2.TabIndex = 3;
            this.skinLabel2.Text = "分钟进行一次同步";
            // 
            // skinLabel1
            // 
            this.skinLabel1.AutoSize = true;
            this.skinLabel1.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel1.BorderColor = System.Drawing.Color.White;
            this.skinLabel1.Font = new System.Drawing.Font("黑体", 9F);
            this.skinLabel1.Location = new System.Drawing.Point(144, 115);
            this.skinLabel1.Name = "skinLabel1";
            this.skinLabel1.Size = new System.Drawing.Size(17, 12);
            this.skinLabel1.TabIndex = 3;
            this.skinLabel1.Text = "点";
            // 
            // txtbx_Time_Min
            // 
            this.txtbx_Time_Min.BackColor = System.Drawing.Color.Transparent;
            this.txtbx_Time_Min.DownBack = null;
            this.txtbx_Time_Min.Icon = null;
            this.txtbx_Time_Min.IconIsButton = false;
            this.txtbx_Time_Min.IconMouseState = CCWin.SkinClass.ControlState.Normal;
            this.txtbx_Time_Min.Location = new System.Drawing.Point(166, 109);
            this.txtbx_Time_Min.Margin = new System.Windows.Forms.Padding(0);
            this.txtbx_Time_Min.MinimumSize = new System.Drawing.Size(28, 28);
            this.txtbx_Time_Min.MouseBack = null;
            this.txtbx_Time_Min.MouseState = CCWin.SkinClass.ControlState.Normal;
            this.txtbx_Time_Min.Name = "txtbx_Time_Min";
            this.txtbx_Time_Min.NormlBack = null;
            this.txtbx_Time_Min.Padding = new System.Windows.Forms.Padding(5);
            this.txtbx_Time_Min.Size = new System.Drawing.Size(57, 28);
            // 
            // txtbx_Time_Min.BaseText
            // 
            this.txtbx_Time_Min.SkinTxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtbx_Time_Min.SkinTxt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtbx_Time_Min.SkinTxt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtbx_Time_Min.SkinTxt.Location = new System.Drawing.Point(5, 5);
            this.txtbx_Time_Min.SkinTxt.Name = "BaseText";
            this.txtbx_Time_Min.SkinTxt.Size = new System.Drawing.Size(47, 13);
            this.txtbx_Time_Min.SkinTxt.TabIndex = 0;
            this.txtbx_Time_Min.SkinTxt.Text = "00";
            this.txtbx_Time_Min.SkinTxt.WaterColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.txtbx_Time_Min.SkinTxt.WaterText = "";
            this.txtbx_Time_Min.TabIndex = 2;
            // 
            // txtbx_Time_Hour
            // 
            this.txtbx_Time_Hour.BackColor = System.Drawing.Color.Transparent;
            this.txtbx_Time_Hour.DownBack = null;
            this.txtbx_Time_Hour.Icon = null;
            this.txtbx_Time_Hour.IconIsButton = false;
            this.txtbx_Time_Hour.IconMouseState = CCWin.SkinClass.ControlState.Normal;
            this.txtbx_Time_Hour.Location = new System.Drawing.Point(82, 109);
            this.txtbx_Time_Hour.Margin = new System.Windows.Forms.Padding(0);
            this.txtbx_Time_Hour.MinimumSize = new System.Drawing.Size(28, 28);
            this.txtbx_Time_Hour.MouseBack = null;
            this.txtbx_Time_Hour.MouseState = CCWin.SkinClass.ControlState.Normal;
            this.txtbx_Time_Hour.Name = "txtbx_Time_Hour";
            this.txtbx_Time_Hour.NormlBack = null;
            this.txtbx_Time_Hour.Padding = new System.Windows.Forms.Padding(5);
            this.txtbx_Time_Hour.Size = new System.Drawing.Size(57, 28);
            // 
            // txtbx_Time_Hour.BaseText
            // 
            this.txtbx_Time_Hour.SkinTxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtbx_Time_Hour.SkinTxt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtbx_Time_Hour.SkinTxt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtbx_Time_Hour.SkinTxt.Location = new System.Drawing.Point(5, 5);
            this.txtbx_Time_Hour.SkinTxt.Name = "BaseText";
            this.txtbx_Time_Hour.SkinTxt.Size = new System.Drawing.Size(47, 13);
            this.txtbx_Time_Hour.SkinTxt.TabIndex = 0;
            this.txtbx_Time_Hour.SkinTxt.Text = "17";
            this.txtbx_Time_Hour.SkinTxt.WaterColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.txtbx_Time_Hour.SkinTxt.WaterText = "";
            this.txtbx_Time_Hour.TabIndex = 2;
            // 
            // txtbx_timeSpan
            // 
            this.txtbx_timeSpan.BackColor = System.Drawing.Color.Transparent;
            this.txtbx_timeSpan.DownBack = null;
            this.txtbx_timeSpan.Icon = null;
            this.txtbx_timeSpan.IconIsButton = false;
            this.txtbx_timeSpan.IconMouseState = CCWin.SkinClass.ControlState.Normal;
            this.txtbx_timeSpan.Location = new System.Drawing.Point(84, 70);
            this.txtbx_timeSpan.Margin = new System.Windows.Forms.Padding(0);
            this.txtbx_timeSpan.MinimumSize = new System.Drawing.Size(28, 28);
            this.txtbx_timeSpan.MouseBack = null;
            this.txtbx_timeSpan.MouseState = CCWin.SkinClass.ControlState.Normal;
            this.txtbx_timeSpan.Name = "txtbx_timeSpan";
            this.txtbx_timeSpan.NormlBack = null;
            this.txtbx_timeSpan.Padding = new System.Windows.Forms.Padding(5);
            this.txtbx_timeSpan.Size = new System.Drawing.Size(57, 28);
            // 
            // txtbx_timeSpan.BaseText
            // 
            this.txtbx_timeSpan.SkinTxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtbx_timeSpan.SkinTxt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtbx_timeSpan.SkinTxt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtbx_timeSpan.SkinTxt.Location = new System.Drawing.Point(5, 5);
            this.txtbx_timeSpan.SkinTxt.Name = "BaseText";
            this.txtbx_timeSpan.SkinTxt.Size = new System.Drawing.Size(47, 13);
            this.txtbx_timeSpan.SkinTxt.TabIndex = 0;
            this.txtbx_timeSpan.SkinTxt.Text = "5";
            this.txtbx_timeSpan.SkinTxt.WaterColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.txtbx_timeSpan.SkinTxt.WaterText = "";
            this.txtbx_timeSpan.TabIndex = 1;
            // 
            // BaseText
            // 
            this.BaseText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.BaseText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BaseText.Font = new System.Drawing.Font("微软雅黑", 9.75F);
            this.BaseText.Location = new System.Drawing.Point(5, 5);
            this.BaseText.Name = "BaseText";
            this.BaseText.Size = new System.Drawing.Size(47, 18);
            this.BaseText.TabIndex = 0;
            this.BaseText.WaterColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.BaseText.WaterText = "";
            // 
            // FrmSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackPalace = ((System.Drawing.Image)(resources.GetObject("$this.BackPalace")));
            this.BackRectangle = new System.Drawing.Rectangle(3, 56, 3, 0);
            this.BackShade = false;
            this.BackToColor = false;
            this.BorderRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.CanResize = false;
            this.CaptionFont = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CaptionHeight = 57;
            this.ClientSize = new System.Drawing.Size(498, 319);
            this.CloseBoxSize = new System.Drawing.Size(13, 12);
            this.CloseDownBack = ((System.Drawing.Image)(resources.GetObject("$this.CloseDownBack")));
            this.CloseMouseBack = ((System.Drawing.Image)(resources.GetObject("$this.CloseMouseBack")));
            this.CloseNormlBack = ((System.Drawing.Image)(resources.GetObject("$this.CloseNormlBack")));
            this.ControlBoxOffset = new System.Drawing.Point(6, 6);
            this.Controls.Add(this.skinPanel1);
            this.EffectCaption = CCWin.TitleType.EffectTitle;
            this.EffectWidth = 0;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSetting";
            this.Radius = 7;
            this.ShowBorder = false;
            this.ShowDrawIcon = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "####设置";
            this.TitleColor = System.Drawing.Color.White;
            this.TitleOffset = new System.Drawing.Point(0, -14);
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmSetting_FormClosing);
            this.Load += new System.EventHandler(this.FrmSetting_Load);
            this.skinPanel1.ResumeLayout(false);
            this.skinPanel3.ResumeLayout(false);
            this.skinPanel2.ResumeLayout(false);
            this.skinPanel2.PerformLayout();
            this.txtbx_Time_Min.ResumeLayout(false);
            this.txtbx_Time_Min.PerformLayout();
            this.txtbx_Time_Hour.ResumeLayout(false);
            this.txtbx_Time_Hour.PerformLayout();
            this.txtbx_timeSpan.ResumeLayout(false);
            this.txtbx_timeSpan.PerformLayout();
            this.ResumeLayout(false);
            }

        private CCWin.SkinControl.SkinPanel skinPanel1;
        private CCWin.SkinControl.SkinPanel skinPanel3;
        private CCWin.SkinControl.SkinPanel skinPanel2;
        private CCWin.SkinControl.SkinWaterTextBox txtbx_SyncPath;
        private CCWin.SkinControl.SkinLabel skinLabel4;
        public QuaneTix.Custom.CustomButton btn_changeDir;
        private CCWin.SkinControl.SkinLabel skinLabel3;
        private CCWin.SkinControl.SkinLabel skinLabel2;
        private CCWin.SkinControl.SkinLabel skinLabel1;
        private CCWin.SkinControl.SkinTextBox txtbx_Time_Min;
        private CCWin.SkinControl.SkinTextBox txtbx_Time_Hour;
        private CCWin.SkinControl.SkinTextBox txtbx_timeSpan;
        private CCWin.SkinControl.SkinLabel skinLabel5;
        private CCWin.SkinControl.SkinLabel skinLabel6;
        private System.Windows.Forms.RadioButton Rbtn_DateTime;
        private System.Windows.Forms.RadioButton Rbtn_Imediately;
        private System.Windows.Forms.RadioButton Rbtn_TimeSpan;
        private System.Windows.Forms.CheckBox chk_autologin;
        private CCWin.SkinControl.SkinLabel skinLabel7;
        private CCWin.SkinControl.SkinWaterTextBox BaseText;
        private CCWin.SkinControl.SkinLabel skinLabel9;
        private CCWin.SkinControl.SkinLabel skinLabel8;
        private CCWin.SkinControl.SkinLabel skinLabel10;
        private QuaneTix.Custom.CustomButton btn_Submit;
        }
    }
