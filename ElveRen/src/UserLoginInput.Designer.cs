namespace ElveRen
{
partial class UserLoginInput
{
    /// <summary> 
    /// 必需的设计器变量。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// 清理所有正在使用的资源。
    /// </summary>
    /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region 组件设计器生成的代码

    /// <summary> 
    /// 设计器支持所需的方法 - 不要
    /// 使用代码编辑器修改此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserLoginInput));
            this.txtbx_UserName = new CCWin.SkinControl.SkinWaterTextBox();
            this.txtbx_Password = new CCWin.SkinControl.SkinWaterTextBox();
            this.SuspendLayout();
            // 
            // txtbx_UserName
            // 
            this.txtbx_UserName.AcceptsTab = true;
            this.txtbx_UserName.AllowDrop = true;
            this.txtbx_UserName.AutoCompleteCustomSource.AddRange(new string[] {
            "@company.example",
            "@qq.com"});
            this.txtbx_UserName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.txtbx_UserName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.txtbx_UserName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtbx_UserName.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtbx_UserName.Location = new System.Drawing.Point(3, 13);
            this.txtbx_UserName.Name = "txtbx_UserName";
            this.txtbx_UserName.Size = new System.Drawing.Size(235, 20);
            this.txtbx_UserName.TabIndex = 1;
            this.txtbx_UserName.WaterColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.txtbx_UserName.WaterText = "用户名或邮箱地址";
            this.txtbx_UserName.TextChanged += new System.EventHandler(this.txtbx_UserName_TextChanged);
            this.txtbx_UserName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtbx_UserName_KeyDown);
            // 
            // txtbx_Password
            // 
            this.txtbx_Password.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtbx_Password.Font = new System.Drawing.Font("Calibri", 12F);
            this.txtbx_Password.Location = new System.Drawing.Point(3, 54);
            this.txtbx_Password.Name = "txtbx_Password";
            this.txtbx_Password.PasswordChar = '*';
            this.txtbx_Password.Size = new System.Drawing.Size(235, 20);
            this.txtbx_Password.TabIndex = 2;
            this.txtbx_Password.WaterColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.txtbx_Password.WaterText = "密码";
            this.txtbx_Password.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtbx_Password_KeyDown);
            this.txtbx_Password.Leave += new System.EventHandler(this.txtbx_Password_Leave);
            // 
            // UserLoginInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.txtbx_Password);
            this.Controls.Add(this.txtbx_UserName);
            this.Name = "UserLoginInput";
            this.Size = new System.Drawing.Size(253, 86);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UserLoginInput_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    #endregion

    private CCWin.SkinControl.SkinWaterTextBox txtbx_UserName;
    private CCWin.SkinControl.SkinWaterTextBox txtbx_Password;
}
}
