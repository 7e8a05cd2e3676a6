/*
 * A small user control that shows one line of centred white text on a dark gray panel filling the
 * control; the text is read and set through InnerText.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneTix.Custom
{
    public class CustomLabel : UserControl
    {
        private CCWin.SkinControl.SkinPanel panel_background;

        private CCWin.SkinControl.SkinLabel label_version;

        private IContainer components = null;

        #region 属性
        public CustomLabel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes straight through to the inner label's Text, so the control keeps no copy of its
        /// own.
        /// </summary>
        public string InnerText
        {
            get
            {
                return label_version.Text;
            }
            set
            {
                label_version.Text=value;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks the label inside the panel and the panel inside the control, all 74 by 18, with
        /// layout suspended until every property is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel_background = new CCWin.SkinControl.SkinPanel();
            this.label_version = new CCWin.SkinControl.SkinLabel();
            this.panel_background.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_background
            // 
            this.panel_background.BackColor = Color.DarkGray;
            this.panel_background.Controls.Add(this.label_version);
            this.panel_background.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.panel_background.Dock = DockStyle.Fill;
            this.panel_background.DownBack = null;
            this.panel_background.ForeColor = SystemColors.ControlText;
            this.panel_background.Location = new Point(0, 0);
            this.panel_background.MouseBack = null;
            this.panel_background.Name = "panel_background";
            this.panel_background.NormlBack = null;
            this.panel_background.Size = new Size(74, 18);
            this.panel_background.TabIndex = 0;
            // 
            // label_version
            // 
            this.label_version.ArtTextStyle = CCWin.SkinControl.ArtTextStyle.None;
            this.label_version.BackColor = Color.Transparent;
            this.label_version.BorderColor = Color.White;
            this.label_version.BorderSize = 0;
            this.label_version.Dock = DockStyle.Fill;
            this.label_version.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label_version.ForeColor = Color.White;
            this.label_version.Location = new Point(0, 0);
            this.label_version.Name = "label_version";
            this.label_version.Size = new Size(74, 18);
            this.label_version.TabIndex = 0;
            this.label_version.Text = "V 10";
            this.label_version.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // CustomLabel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel_background);
            this.Name = "CostomLabel";
            this.Size = new Size(74, 18);
            this.panel_background.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
