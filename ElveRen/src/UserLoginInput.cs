/*
 * Wraps a user-name box and a password box in one control and turns their key and focus events
 * into two events for the host. Enter in the password box is routed through the control's own
 * KeyDown handler, which raises PressEnterKeyEvent. Leaving the password box raises LeaveEvent
 * once both boxes hold non-blank text. Editing the user name clears the password, so a password
 * typed for one name never stays paired with another.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ElveRen
{
    public partial class UserLoginInput : UserControl
    {
        #region 公用控件及字段

        /// <summary>
        /// 回车事件委托
        /// </summary>
        public delegate void PressEnterKeyEventHandler(object sender, KeyEventArgs e);
        /// <summary>
        /// 回车事件
        /// </summary>
        [Category("用户事件"), Description("用户按下回车后发生")]
        public event PressEnterKeyEventHandler PressEnterKeyEvent;

        /// <summary>
        /// 离开控件委托
        /// </summary>
        public delegate void LeaveEventHandler(object sender, EventArgs e);
        /// <summary>
        /// 离开控件事件
        /// </summary>
        [Category("用户事件"), Description("用户离开输入框后发生")]
        public event LeaveEventHandler LeaveEvent;

        #endregion

        #region 公用方法

        /// <summary>
        /// 用户名
        /// </summary>
        [Category("用户信息"), Description("获取或设置用户名")]
        public string UserName
        {
            get { return this.txtbx_UserName.Text; }
            set { this.txtbx_UserName.Text = value; }
        }

        /// <summary>
        /// 密码
        /// </summary>
        [Category("用户信息"), Description("获取或设置用户的密码")]
        public string Password
        {
            get { return this.txtbx_Password.Text; }
            set { this.txtbx_Password.Text = value; }
        }

        /// <summary>
        /// 密码字符
        /// </summary>
        [Category("密码"), Description("属性的描述。")]
        public char PasswordChar
        {
            get
            { return this.txtbx_Password.PasswordChar; }
            set
            { this.txtbx_Password.PasswordChar = value; }
        }

        /// <summary>
        /// 用户名框中提示的用户名
        /// </summary>
        [Browsable(false)]
        public AutoCompleteStringCollection UserNames
        {
            // Returns the live collection behind the user-name box's autocomplete in Append mode,
            // so entries added here are suggested as the user types.
            get { return this.txtbx_UserName.AutoCompleteCustomSource; }
        }
        #endregion

        public UserLoginInput()
        {
            InitializeComponent();
        }
        #region 事件方法

        private void txtbx_Password_Leave(object sender, EventArgs e)
        {
            // Whitespace-only input counts as empty; for example, a password of "   " trims to
            // length 0 and no event fires.
            if (this.txtbx_Password.Text.Trim().Length != 0 &&
                this.txtbx_UserName.Text.Trim().Length != 0)
            {
                this.LeaveEvent?.Invoke(sender, e);
            }
        }

        private void txtbx_UserName_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifier keys, so only a plain Tab or Enter matches; Shift+Tab does
            // not.
            if (e.KeyData == Keys.Tab ||
                e.KeyData == Keys.Enter)
            {
                this.txtbx_Password.Focus();
            }
        }

        private void txtbx_UserName_TextChanged(object sender, EventArgs e)
        {
            // Runs on every text change, including setting UserName in code, so set UserName
            // before Password.
            this.txtbx_Password.ResetText();
        }

        private void txtbx_Password_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                // The sender passed on is the password box, not this control.
                this.UserLoginInput_KeyDown(sender, e);
            }
        }

        private void UserLoginInput_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                this.PressEnterKeyEvent?.Invoke(sender, e);
            }
        }
        #endregion
    }
}
