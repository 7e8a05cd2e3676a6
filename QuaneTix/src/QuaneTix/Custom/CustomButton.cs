/*
 * Wraps a skinned image button that fills this user control and re-raises its clicks to
 * subscribers of BtnClick, which are kept in a private delegate. Hovering turns the text white and
 * leaving turns it black again, while ButtonText reads and writes the inner button's text
 * directly. The constructor must run InitializeComponent before any handler or property can reach
 * the inner button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneTix.Custom
{
    public class CustomButton : UserControl
    {
        private CCWin.SkinControl.SkinButton Button;

        private IContainer components = null;

        public CustomButton()
        {
            InitializeComponent();
        }

        #region 鼠标事件

        private void Button_Click(object sender, EventArgs e)
        {
            // clickHandlers stays null until something subscribes through BtnClick, so this check keeps a
            // click with no subscribers from throwing.
            if (clickHandlers != null)
            {
                // sender is the inner SkinButton, not this CustomButton.
                clickHandlers.Invoke(sender, e);
            }
        }

        private void Button_MouseEnter(object sender, EventArgs e)
        {
            // The white text lasts only while the pointer is over the button.
            Button.ForeColor = Color.White;

        }

        private void Button_MouseLeave(object sender, EventArgs e)
        {
            // Black matches the ForeColor set in InitializeComponent, so leaving restores the
            // starting look.
            Button.ForeColor = Color.Black;
  
        }

        #endregion

        #region 属性

        /// <summary>
        /// Has no backing field of its own; until it is set it returns the designer default,
        /// "CustomButton".
        /// </summary>
        public string ButtonText
        {
            get { return Button.Text; }
            set { Button.Text = value; }
        }

        #endregion

        #region 鼠标抬起事件

        /// <summary>
        /// Same parameters as EventHandler, so Button_Click can pass the inner button's arguments
        /// through unchanged.
        /// </summary>
        public delegate void ClickHandle(object sender, EventArgs e);

        /// <summary>
        /// Handlers are kept in the private delegate clickHandlers, which Button_Click invokes.
        /// </summary>
        public event ClickHandle BtnClick
        {
            add { clickHandlers += value; }
            remove { clickHandlers -= value; }
        }

        private ClickHandle clickHandlers; //定义委托实例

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
        /// Creates the inner button, docks it to fill so it follows this control's size, and wires
        /// its Click, MouseEnter and MouseLeave to the handlers above; layout stays suspended until
        /// the button has been added.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CustomButton));
            this.Button = new CCWin.SkinControl.SkinButton();
            this.SuspendLayout();
            // 
            // Button
            // 
            this.Button.BackColor = Color.Transparent;
            this.Button.BackgroundImageLayout = ImageLayout.None;
            this.Button.BackRectangle = new Rectangle(50, 23, 50, 23);
            this.Button.BaseColor = Color.FromArgb(24, 21, 26);
            this.Button.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.Button.Dock = DockStyle.Fill;
            this.Button.DownBack = global::QuaneTix.Properties.Resources.btn_back;
            this.Button.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.Button.Font = new Font("微软雅黑", 9F);
            this.Button.ForeColor = Color.Black;
            this.Button.Location = new Point(0, 0);
            this.Button.Margin = new Padding(0);
            this.Button.MouseBack = global::QuaneTix.Properties.Resources.btn_back;
            this.Button.Name = "Button";
            this.Button.NormlBack = ((Image)(resources.GetObject("Button.NormlBack")));
            this.Button.Palace = true;
            this.Button.Size = new Size(258, 42);
            this.Button.TabIndex = 0;
            this.Button.Text = "CustomButton";
            this.Button.UseVisualStyleBackColor = false;
            this.Button.Click += new EventHandler(this.Button_Click);
            this.Button.MouseEnter += new EventHandler(this.Button_MouseEnter);
            this.Button.MouseLeave += new EventHandler(this.Button_MouseLeave);
            // 
            // CustomButton
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.Button);
            this.Name = "CustomButton";
            this.Size = new Size(258, 42);
            this.ResumeLayout(false);
        }
    }
}
