/*
 * Modal dialog that asks for the name of a new file or folder. The caller passes a title and an
 * icon to the constructor and sets isFolder to choose the warning wording. It reads FileName once
 * DialogResult is OK. Both the OK button and the Enter key go through btn_OK_BtnClick, which
 * refuses a blank name and keeps the dialog open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin;
using QuaneTix;

namespace ElveRen
{
    /// <summary>
    /// 输入新文件、文件夹的名称
    /// </summary>
    public class FrmNewObjName : CCSkinMain
    {
        /// <summary>
        /// 输入的是文件夹名称
        /// </summary>
        public bool isFolder = false;
        public CCWin.SkinControl.SkinWaterTextBox txtbx_Name;

        public FrmNewObjName(string title, Image icon)
        {
            InitializeComponent();
            this.Text = title;
            this.pic_Icon.Image = icon;
        }

        /// <summary>
        /// 输入的名称
        /// </summary>
        public string FileName
        {
            // Trimmed on every read, so "  a  " gives "a", and a name of only spaces gives an
            // empty string, which OK rejects.
            get { return txtbx_Name.Text.Trim(); }
        }

        private void btn_OK_BtnClick(object sender, EventArgs e)
        {
            if (FileName.Length == 0)
            {
                CustomMessageBox box = new CustomMessageBox();
                box.Title = "警告";
                box.Message = isFolder ? "请输入文件夹名称！" : "请输入文件名称！";
                box.ShowDialog(this);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void btn_Cancel_BtnClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void txtbx_Name_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifier keys, so Shift+Enter or Ctrl+Enter does not match and does
            // not confirm.
            if (e.KeyData == Keys.Enter)
            {
                btn_OK_BtnClick(sender, e);
            }
        }

        private PictureBox pic_Icon;
        private QuaneTix.Custom.CustomButton btn_OK;
        private QuaneTix.Custom.CustomButton btn_Cancel;

        private void InitializeComponent()
        {
            this.pic_Icon = new PictureBox();
            this.txtbx_Name = new CCWin.SkinControl.SkinWaterTextBox();
            this.btn_OK = new QuaneTix.Custom.CustomButton();
            this.btn_Cancel = new QuaneTix.Custom.CustomButton();
            this.SuspendLayout();
            this.pic_Icon.Location = new Point(15, 45);
            this.pic_Icon.Size = new Size(48, 48);
            this.pic_Icon.SizeMode = PictureBoxSizeMode.Zoom;
            this.txtbx_Name.Location = new Point(75, 58);
            this.txtbx_Name.Name = "txtbx_Name";
            this.txtbx_Name.Size = new Size(205, 23);
            this.txtbx_Name.TabIndex = 0;
            this.txtbx_Name.KeyDown += new KeyEventHandler(this.txtbx_Name_KeyDown);
            this.btn_OK.ButtonText = "确 定";
            this.btn_OK.Location = new Point(120, 110);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new Size(75, 26);
            this.btn_OK.TabIndex = 1;
            this.btn_OK.BtnClick += new QuaneTix.Custom.CustomButton.ClickHandle(this.btn_OK_BtnClick);
            this.btn_Cancel.ButtonText = "取 消";
            this.btn_Cancel.Location = new Point(205, 110);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new Size(75, 26);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.BtnClick += new QuaneTix.Custom.CustomButton.ClickHandle(this.btn_Cancel_BtnClick);
            this.BackColor = Color.White;
            this.ClientSize = new Size(295, 150);
            this.Controls.Add(this.pic_Icon);
            this.Controls.Add(this.txtbx_Name);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Cancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmNewObjName";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
