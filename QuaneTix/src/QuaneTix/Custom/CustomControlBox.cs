/*
 * Shows one small image that acts as a close, maximize or minimize box, and re-raises clicks on it
 * to subscribers of ControlBoxClickEvent. Setting ControlBoxType stores the choice and swaps the
 * image to match. The image box sits inside a panel docked to fill the 13x12 control, but the
 * image box itself keeps a fixed 13x12 size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneTix.Custom
{
    public class CustomControlBox : UserControl
    {
        /// <summary>
        /// This field and the shown image change together only when assigned through the
        /// ControlBoxType setter.
        /// </summary>
        private ControlBoxTypes _controlboxtype;

        private CCWin.SkinControl.SkinPanel panel_all;

        private CCWin.SkinControl.SkinPictureBox ControlBoxImage;

        private IContainer components = null;

        public CustomControlBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wired to the image box's Click in InitializeComponent, so sender is that picture box and
        /// not this control; because it is public it can also be called directly.
        /// </summary>
        public void ControlBoxImage_Click(object sender, EventArgs e)
        {
            // clickHandlers stays null until ControlBoxClickEvent has a subscriber; without this check the
            // call would throw.
            if (clickHandlers != null)
            {
                clickHandlers.Invoke(sender, e);
            }
        }

        public enum ControlBoxTypes
        {
            /// <summary>
            /// CloseBox is 0, the enum default, so a new control reports CloseBox and already shows
            /// the close image set in InitializeComponent.
            /// </summary>
            CloseBox = 0,
            MaxBox = 1,
            MiniBox = 2
        }

        #region 可控属性

        public CustomControlBox.ControlBoxTypes ControlBoxType
        {
            // Setting the type also swaps the image. A value outside the three members is still
            // stored but keeps the previous image.
            set
            {
                _controlboxtype = value;

                if (_controlboxtype == ControlBoxTypes.CloseBox)
                {
                    ControlBoxImage.Image = Properties.Resources.close;
                }
                else if (_controlboxtype == ControlBoxTypes.MaxBox)
                {
                    ControlBoxImage.Image = Properties.Resources.big;
                }
                else if (_controlboxtype == ControlBoxTypes.MiniBox)
                {
                    ControlBoxImage.Image = Properties.Resources.min;
                }
            }
            get { return _controlboxtype; }
        }

        #endregion

        #region 声明点击事件

        public delegate void ControlBoxClickHandle(object sender, EventArgs e);

        /// <summary>
        /// Each added handler runs on every click in the order it was added; removing one that was
        /// never added leaves the list unchanged.
        /// </summary>
        public event ControlBoxClickHandle ControlBoxClickEvent
        {
            add { clickHandlers += value; }
            remove { clickHandlers -= value; }
        }

        private ControlBoxClickHandle clickHandlers; //定义委托实例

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
        /// Builds the panel and image box, with BeginInit and EndInit around the image box setup;
        /// scaling follows DPI against a 96 baseline, not the font-based scaling CustomButton uses.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel_all = new CCWin.SkinControl.SkinPanel();
            this.ControlBoxImage = new CCWin.SkinControl.SkinPictureBox();
            this.panel_all.SuspendLayout();
            ((ISupportInitialize)(this.ControlBoxImage)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_all
            // 
            this.panel_all.BackColor = Color.Transparent;
            this.panel_all.Controls.Add(this.ControlBoxImage);
            this.panel_all.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.panel_all.Dock = DockStyle.Fill;
            this.panel_all.DownBack = null;
            this.panel_all.Location = new Point(0, 0);
            this.panel_all.MouseBack = null;
            this.panel_all.Name = "panel_all";
            this.panel_all.NormlBack = null;
            this.panel_all.Size = new Size(13, 12);
            this.panel_all.TabIndex = 0;
            // 
            // ControlBoxImage
            // 
            this.ControlBoxImage.BackColor = Color.Transparent;
            this.ControlBoxImage.Image = global::QuaneTix.Properties.Resources.close;
            this.ControlBoxImage.Location = new Point(0, 0);
            this.ControlBoxImage.Name = "ControlBoxImage";
            this.ControlBoxImage.Size = new Size(13, 12);
            this.ControlBoxImage.TabIndex = 1;
            this.ControlBoxImage.TabStop = false;
            this.ControlBoxImage.Click += new EventHandler(this.ControlBoxImage_Click);
            // 
            // CustomControlBox
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.panel_all);
            this.Name = "CustomControlBox";
            this.Size = new Size(13, 12);
            this.panel_all.ResumeLayout(false);
            ((ISupportInitialize)(this.ControlBoxImage)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
