/*
 * About dialog whose title and text show the application name from settings and the product
 * version; OK closes it by setting DialogResult. InitializeComponent builds the label and button
 * in code and wires up the click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin;
using ElveRen.Properties;

namespace ElveRen
{
    /// <summary>
    /// 关于
    /// </summary>
    public class AboutBox : CCSkinMain
    {
        public AboutBox()
        {
            InitializeComponent();
            string appName = new Settings().App_Name;
            this.Text = "关于 " + appName;
            this.lbl_Info.Text = appName + "\r\n版本 " + Application.ProductVersion;
        }

        private void btn_OK_BtnClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private Label lbl_Info;
        private QuaneTix.Custom.CustomButton btn_OK;

        private void InitializeComponent()
        {
            this.lbl_Info = new Label();
            this.btn_OK = new QuaneTix.Custom.CustomButton();
            this.SuspendLayout();
            this.lbl_Info.Location = new Point(20, 45);
            this.lbl_Info.Name = "lbl_Info";
            this.lbl_Info.Size = new Size(240, 50);
            this.btn_OK.ButtonText = "确 定";
            this.btn_OK.Location = new Point(185, 105);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new Size(75, 26);
            this.btn_OK.BtnClick += new QuaneTix.Custom.CustomButton.ClickHandle(this.btn_OK_BtnClick);
            this.BackColor = Color.White;
            this.ClientSize = new Size(280, 145);
            this.Controls.Add(this.lbl_Info);
            this.Controls.Add(this.btn_OK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
