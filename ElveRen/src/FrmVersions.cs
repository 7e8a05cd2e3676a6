/*
 * Shows the cloud versions of one file in a small topmost window. The caller must set file_id,
 * access_token and ViewLocation before showing it, because Load reads them. The Manual start
 * position lets SetDesktopLocation put the window at ViewLocation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BusinessEntity;
using CCWin;
using static BusinessLogic.MixedFileSystem;

namespace ElveRen
{
    /// <summary>
    /// 文件在云端的版本列表，显示在 ViewLocation
    /// </summary>
    public class FrmVersions : CCSkinMain
    {
        public string file_id;
        public string access_token;
        public Point ViewLocation;

        public FrmVersions()
        {
            InitializeComponent();
        }

        private void FrmVersions_Load(object sender, EventArgs e)
        {
            this.SetDesktopLocation(ViewLocation.X, ViewLocation.Y);
            int statusCode;
            List<FileVersionObject> versions = FileInfos.GetFileVersionList(access_token, file_id, out statusCode);
            // A null list means the fetch failed: the title reports it and the list stays empty.
            // An empty list just shows no rows.
            if (versions == null)
            {
                this.Text = "暂时无法获取文件版本";
                return;
            }
            foreach (FileVersionObject version in versions)
            {
                // The cell order (id, size, time) must match the column order set in
                // InitializeComponent.
                lv_Versions.Items.Add(new ListViewItem(new string[] { version.version_id, version.file_size.ToString(), version.create_time }));
            }
        }

        private ListView lv_Versions;

        private void InitializeComponent()
        {
            this.lv_Versions = new ListView();
            this.SuspendLayout();
            this.lv_Versions.Columns.Add("版本", 60);
            this.lv_Versions.Columns.Add("大小", 90);
            this.lv_Versions.Columns.Add("时间", 150);
            this.lv_Versions.FullRowSelect = true;
            this.lv_Versions.Location = new Point(0, 30);
            this.lv_Versions.Name = "lv_Versions";
            this.lv_Versions.Size = new Size(320, 170);
            this.lv_Versions.View = View.Details;
            this.BackColor = Color.White;
            this.ClientSize = new Size(320, 200);
            this.Controls.Add(this.lv_Versions);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmVersions";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "文件版本";
            this.TopMost = true;
            this.Load += new EventHandler(this.FrmVersions_Load);
            this.ResumeLayout(false);
        }
    }
}
