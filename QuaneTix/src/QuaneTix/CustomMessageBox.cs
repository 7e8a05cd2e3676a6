/*
 * Shows a skinned modal message box whose title, text, optional icon and button set come from
 * public fields that the caller fills in before calling ShowDialog. ShowDialog first lays out the
 * label and icon in Reflesh, then Update picks which of the three bottom buttons are visible and
 * what they say. Each visible button sets DialogResult and closes the form. An optional one-second
 * timer counts AutoCloseTimeout down in the title bar and closes the box, after which DialogResult
 * reads None; moving the mouse onto the form stops that countdown. The new ShowDialog methods
 * return nothing, so callers read the DialogResult property afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace QuaneTix
{
    /// <summary>
    /// 自定义对话框
    /// </summary>
    public class CustomMessageBox : CCWin.CCSkinMain
    {

        /// <summary>
        /// 设置或获取指示自动关闭 MessageBox 的标志
        /// </summary>
        public bool AutoCloseBox
        {
            get
            {
                // The box keeps no separate auto-close state; this is the timer's own Enabled
                // flag.
                return this.timer_CloseMessageBox.Enabled;
            }
            set
            {
                // Setting false pauses the countdown but leaves AutoCloseTimeout at its current
                // count, so enabling it again resumes from there.
                this.timer_CloseMessageBox.Enabled = value;
            }
        }
        /// <summary>
        /// 自动关闭 MessageBox 的延时
        /// </summary>
        public int AutoCloseTimeout = 5;
        /// <summary>
        /// 设置或获取 MessageBox 的标题
        /// </summary>
        public string Title;
        /// <summary>
        /// 设置或获取 MessageBox 的标题图标
        /// </summary>
        public Image Image = null;
        /// <summary>
        /// 设置或获取 MessageBox 的显示内容
        /// </summary>
        public string Message = string.Empty;
        /// <summary>
        /// 设置或获取 MessageBox 的按钮类型
        /// </summary>
        public MessageBoxButtons Buttons = MessageBoxButtons.OK;
        /// <summary>
        /// Set when the countdown closed the box; a modal form closed with None reports Cancel.
        /// </summary>
        private bool timedOut;

        #region Contols

        private CCWin.SkinControl.SkinPanel Panel;
        private PictureBox Message_Icon;
        private Custom.CustomButton Button_1;
        private Custom.CustomButton Button_3;
        private Custom.CustomButton Button_2;
        private CCWin.SkinControl.SkinLabel Message_Label;
        /// <summary>
        /// Ticks every 1000 ms once enabled; it belongs to components, so Dispose releases it along
        /// with the form.
        /// </summary>
        private Timer timer_CloseMessageBox;
        private System.ComponentModel.IContainer components = null;

        #endregion

        /// <summary>
        /// 初始化对话框
        /// </summary>
        public CustomMessageBox()
        {
            // InitializeComponent leaves all three buttons hidden and the label holding sample
            // text; the caller's fields only take effect when ShowDialog runs Reflesh and Update.
            this.InitializeComponent();
        }

        /// <summary>
        /// 显示 MessageBox
        /// </summary>
        public new void ShowDialog()
        {
            // The fields are copied onto the controls only here, so changing Title, Message, Image
            // or Buttons while the box is open has no visible effect.
            this.Reflesh();
            this.Update();
            base.ShowDialog();
            // This runs after the modal loop ends, so a caller that checks DialogResult right
            // after this method sees None only for a timeout, and the pressed button's result
            // otherwise.
            if (timedOut) this.DialogResult = DialogResult.None;
        }
        /// <summary>
        /// 显示 MessageBox
        /// </summary>
        public new void ShowDialog(IWin32Window owner)
        {
            this.Reflesh();
            this.Update();
            base.ShowDialog(owner);
            if (timedOut) this.DialogResult = DialogResult.None;
        }
        /// <summary>
        /// 自动关闭 MessageBox 时显示超时的标题
        /// </summary>
        private void timer_Message_Tick(object sender, EventArgs e)
        {
            // The count is shown before it is decremented. With AutoCloseTimeout 5, the title
            // reads (5s) down to (1s) over five ticks, and the fifth tick closes the box about
            // five seconds after the timer starts.
            this.Text = "(" + AutoCloseTimeout + "s)" + Title;
            // This consumes the public field itself, so after a timeout it holds 0 or less.
            AutoCloseTimeout--;
            // The <= test also covers a starting value of 0 or below: the first tick shows that
            // value and then closes the box.
            if (AutoCloseTimeout <= 0)
            {
                timer_CloseMessageBox.Enabled = false;
                // An expired countdown reports None once ShowDialog returns, so callers can tell a
                // timeout apart from any button press.
                timedOut = true;
                this.DialogResult = DialogResult.None;
                this.Close();
            }
        }

        /// <summary>
        /// 更新对话框状态
        /// </summary>
        private new void Update()
        {
            // Any Buttons value not listed here falls through to default and leaves all three
            // buttons hidden, so only the close box or the timer can end the dialog.
            switch (this.Buttons)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    {
                        AbortRetryIgnore();
                        break;
                    }
                case MessageBoxButtons.OK:
                    {
                        OK();
                        break;
                    }
                case MessageBoxButtons.OKCancel:
                    {
                        OKCancel();
                        break;
                    }
                case MessageBoxButtons.RetryCancel:
                    {
                        RetryCancel();
                        break;
                    }
                case MessageBoxButtons.YesNo:
                    {
                        YesNo();
                        break;
                    }
                case MessageBoxButtons.YesNoCancel:
                    {
                        YesNoCancel();
                        break;
                    }
                default:
                    break;
            }
        }
        /// <summary>
        /// 显示中止、重试和忽略按钮
        /// </summary>
        private void AbortRetryIgnore()
        {
            // The buttons sit left to right as Button_1 (x 59), Button_2 (x 124) and Button_3 (x
            // 190), so this set fills them in reading order.
            this.Button_1.Visible = true;
            this.Button_2.Visible = true;
            this.Button_3.Visible = true;
            this.Button_1.ButtonText = "中止(&A)";
            this.Button_2.ButtonText = "重试(&R)";
            this.Button_3.ButtonText = "忽略(&I)";
            this.Button_1.BtnClick += (sender, e) =>
            {
                this.DialogResult = DialogResult.Abort;
                this.Close();
            };
            this.Button_2.BtnClick += (sender, e) =>
            {
                this.DialogResult = DialogResult.Retry;
                this.Close();
            };
            this.Button_3.BtnClick += (sender, e) =>
            {
                this.DialogResult = DialogResult.Ignore;
                this.Close();
            };
        }
        /// <summary>
        /// 只显示“确定”按钮
        /// </summary>
        private void OK()
        {
            // A single button uses the rightmost slot.
            this.Button_3.Visible = true;
            this.Button_2.Visible = false;
            this.Button_1.Visible = false;
            this.Button_3.ButtonText = "确定(&O)";
            this.Button_3.BtnClick += (sender, e) =>
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            };
        }
        /// <summary>
        /// 显示“确定”和“取消”按钮
        /// </summary>
        private void OKCancel()
        {
            // OK takes the right slot and Cancel the middle one, leaving the left slot empty.
            this.Button_3.Visible = true;
            this.Button_2.Visible = true;
            this.Button_1.Visible = false;
            this.Button_3.ButtonText = "确定(&O)";
            this.Button_2.ButtonText = "取消(&C)";
            this.Button_3.BtnClick += (sender, e) =>
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            };
            this.Button_2.BtnClick += (sender, e) =>
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            };
        }
        /// <summary>
        /// 显示重试和取消按钮
        /// </summary>
        private void RetryCancel()
        {
            this.Button_1.Visible = false;
            this.Button_2.Visible = true;
            this.Button_3.Visible = true;
            // Retry goes on the right and Cancel in the middle, the same slots that OK and Cancel
            // use.
            this.Button_3.ButtonText = "重试(&R)";
            this.Button_2.ButtonText = "取消(&C)";
            this.Button_3.BtnClick += (sender, e) =>
            {
                this.DialogResult = DialogResult.Retry;
                this.Close();
            };
            this.Button_2.BtnClick += (sender, e) =>
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            };
        }
        /// <summary>
        /// 显示是和否按钮
        /// </summary>
        private void YesNo()
        {
            this.Button_3.Visible = true;
            this.Button_2.Visible = true;
            this.Button_1.Visible = false;
            // Here Yes is in the middle slot and No on the right.
            this.Button_2.ButtonText = "是(&Y)";
            this.Button_3.ButtonText = "否(&N)";
            this.Button_2.BtnClick += (sender, e) =>
            {
                this.DialogResult = DialogResult.Yes;
                this.Close();
            };
            this.Button_3.BtnClick += (sender, e) =>
            {
                this.DialogResult = DialogResult.No;
                this.Close();
            };
        }
        /// <summary>
        /// 显示是、否和取消按钮
        /// </summary>
        private void YesNoCancel()
        {
            // All three slots are used: Yes on the left, No in the middle and Cancel on the right.
            this.Button_1.Visible = true;
            this.Button_2.Visible = true;
            this.Button_3.Visible = true;
            this.Button_1.ButtonText = "是(&Y)";
            this.Button_2.ButtonText = "否(&N)";
            this.Button_3.ButtonText = "取消(&C)";
            this.Button_1.BtnClick += (sender, e) =>
            {
                this.DialogResult = DialogResult.Yes;
                this.Close();
            };
            this.Button_2.BtnClick += (sender, e) =>
            {
                this.DialogResult = DialogResult.No;
                this.Close();
            };
            this.Button_3.BtnClick += (sender, e) =>
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            };
        }

        /// <summary>
        /// 刷新对话框显示
        /// </summary>
        private void Reflesh()
        {
            // Title is also the base of the countdown text, which overwrites Text on each timer
            // tick.
            this.Text = Title;
            this.Message_Label.Text = Message;
            // Without an icon the label starts at x 8 and is 241 wide. With an icon it starts at x
            // 72 and is 177 wide, which clears the 60-pixel icon spanning x 7 to 67. Both layouts
            // end at x 249.
            if (Image == null)
            {
                this.Message_Icon.Visible = false;
                this.Message_Label.Location = new System.Drawing.Point(8, 14);
                this.Message_Label.Size = new System.Drawing.Size(241, 77);
            }
            else
            {
                // SizeMode is StretchImage, so any image is drawn at 60 by 60.
                Message_Icon.Image = Image;
                Message_Icon.Visible = true;
                this.Message_Label.Location = new System.Drawing.Point(72, 14);
                this.Message_Label.Size = new System.Drawing.Size(177, 77);
            }
        }

        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposing components also disposes the timer, so no tick can reach a disposed form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// 用于初始化对话框的相关属性
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomMessageBox));
            this.Panel = new CCWin.SkinControl.SkinPanel();
            this.Message_Label = new CCWin.SkinControl.SkinLabel();
            this.Button_3 = new QuaneTix.Custom.CustomButton();
            this.Button_2 = new QuaneTix.Custom.CustomButton();
            this.Button_1 = new QuaneTix.Custom.CustomButton();
            this.Message_Icon = new System.Windows.Forms.PictureBox();
            this.timer_CloseMessageBox = new System.Windows.Forms.Timer(this.components);
            this.Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Message_Icon)).BeginInit();
            this.SuspendLayout();
            // 
            // Panel
            // 
            this.Panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Panel.BackColor = System.Drawing.Color.White;
            this.Panel.Controls.Add(this.Message_Label);
            this.Panel.Controls.Add(this.Button_3);
            this.Panel.Controls.Add(this.Button_2);
            this.Panel.Controls.Add(this.Button_1);
            this.Panel.Controls.Add(this.Message_Icon);
            this.Panel.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.Panel.DownBack = null;
            this.Panel.Location = new System.Drawing.Point(-1, 30);
            this.Panel.MouseBack = null;
            this.Panel.Name = "Panel";
            this.Panel.NormlBack = null;
            this.Panel.Size = new System.Drawing.Size(257, 131);
            this.Panel.TabIndex = 0;
            // 
            // Message_Label
            // 
            this.Message_Label.BackColor = System.Drawing.Color.Transparent;
            this.Message_Label.BorderColor = System.Drawing.Color.White;
            this.Message_Label.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Message_Label.Location = new System.Drawing.Point(73, 14);
            this.Message_Label.Name = "Message_Label";
            this.Message_Label.Size = new System.Drawing.Size(176, 77);
            this.Message_Label.TabIndex = 5;
            this.Message_Label.Text = "应用程序消息内容应用程序消息内容应用程序消息内容";
            // 
            // Button_3
            // 
            this.Button_3.ButtonText = "按钮3";
            this.Button_3.Location = new System.Drawing.Point(190, 101);
            this.Button_3.Name = "Button_3";
            this.Button_3.Size = new System.Drawing.Size(60, 23);
            this.Button_3.TabIndex = 4;
            this.Button_3.Visible = false;
            // 
            // Button_2
            // 
            this.Button_2.ButtonText = "按钮2";
            this.Button_2.Location = new System.Drawing.Point(124, 101);
            this.Button_2.Name = "Button_2";
            this.Button_2.Size = new System.Drawing.Size(60, 23);
            this.Button_2.TabIndex = 4;
            this.Button_2.Visible = false;
            // 
            // Button_1
            // 
            this.Button_1.ButtonText = "按钮1";
            this.Button_1.Location = new System.Drawing.Point(59, 101);
            this.Button_1.Name = "Button_1";
            this.Button_1.Size = new System.Drawing.Size(60, 23);
            this.Button_1.TabIndex = 4;
            this.Button_1.Visible = false;
            // 
            // Message_Icon
            // 
            this.Message_Icon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Message_Icon.Location = new System.Drawing.Point(7, 27);
            this.Message_Icon.Name = "Message_Icon";
            this.Message_Icon.Size = new System.Drawing.Size(60, 60);
            this.Message_Icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.Message_Icon.TabIndex = 2;
            this.Message_Icon.TabStop = false;
            this.Message_Icon.WaitOnLoad = true;
            // 
            // timer_CloseMessageBox
            // 
            this.timer_CloseMessageBox.Interval = 1000;
            this.timer_CloseMessageBox.Tick += new System.EventHandler(this.timer_Message_Tick);
            // 
            // CustomMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackPalace = ((System.Drawing.Image)(resources.GetObject("$this.BackPalace")));
            this.BackRectangle = new System.Drawing.Rectangle(3, 56, 3, 0);
            this.ClientSize = new System.Drawing.Size(255, 159);
            this.CloseBoxSize = new System.Drawing.Size(12, 12);
            this.CloseDownBack = ((System.Drawing.Image)(resources.GetObject("$this.CloseDownBack")));
            this.CloseMouseBack = ((System.Drawing.Image)(resources.GetObject("$this.CloseMouseBack")));
            this.CloseNormlBack = ((System.Drawing.Image)(resources.GetObject("$this.CloseNormlBack")));
            this.ControlBoxOffset = new System.Drawing.Point(6, 6);
            this.Controls.Add(this.Panel);
            this.EffectWidth = 0;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomMessageBox";
            this.Radius = 1;
            this.ShowBorder = false;
            this.ShowDrawIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "应用程序消息标题";
            this.TitleColor = System.Drawing.Color.White;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.CustomMessageBox_Load);
            this.MouseEnter += new System.EventHandler(this.CustomMessageBox_MouseEnter);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Message_Icon)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// This handler is wired to Load and does nothing; all layout happens in ShowDialog before
        /// the form loads.
        /// </summary>
        private void CustomMessageBox_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// When the pointer enters the form, the countdown is switched off and the title keeps the
        /// last count shown; nothing in this form turns the countdown back on.
        /// </summary>
        private void CustomMessageBox_MouseEnter(object sender, EventArgs e)
        {
            this.AutoCloseBox = false;
        }
    }
}
