/*
 * Signs a user in and hands the result to the caller through CurrentUser and DialogResult.OK. On
 * load it fills the input's name list with locally saved user names. It then signs in without any
 * input when the saved token is non-empty, the machine is online and the token still checks out.
 * Otherwise the button or the Enter key runs btn_Login_BtnClick. Online, that method trades name
 * and password for a token, fetches the profile and saves the login choices; offline, it matches
 * the input against the stored password. Every failure shows a modal message and leaves the form
 * open.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BusinessEntity;
using BusinessLogic;
using CCWin;
using QuaneTix;
using static BusinessLogic.DBSystem;

namespace ElveRen
{
    /// <summary>
    /// 登录窗口。DialogResult.OK only after a successful sign-in, with CurrentUser set.
    /// </summary>
    public class FrmLogin : CCSkinMain
    {
        /// <summary>
        /// Assigned only on the two success paths, just before DialogResult becomes OK, so it stays
        /// null when the form is closed any other way.
        /// </summary>
        public User CurrentUser;

        public FrmLogin()
        {
            InitializeComponent();
        }

        private void FrmLogin_Load(object sender, EventArgs e)
        {
            //已保存的用户名
            DataSet users = DB_User.GetAllLocalUsers();
            if (users != null)
            {
                // Only the first table of the DataSet is read, and each of its rows adds its
                // user_name value to the input's UserNames list.
                foreach (DataRow row in users.Tables[0].Rows)
                {
                    userLoginInput.UserNames.Add(row["user_name"].ToString());
                }
            }
            //自动登录：保存的 token 仍然有效
            User autoUser = DB_User.GetAutoLoginUser();
            // The && order means the network check and the token check run only for a non-empty
            // saved token, so an empty token never causes a server call.
            if (autoUser.access_token != "" && ComputerManager.InternetConnected && UserInformation.CheckUserToken(autoUser.access_token))
            {
                int statusCode;
                CurrentUser = UserInformation.GetUserInfo(autoUser.access_token, out statusCode);
                // The fetched user gets the token set on it, the same as on the online button
                // path.
                CurrentUser.access_token = autoUser.access_token;
                // Setting DialogResult on a form shown with ShowDialog ends the dialog, so the
                // window closes without waiting for input.
                this.DialogResult = DialogResult.OK;
            }
        }

        private void btn_Login_BtnClick(object sender, EventArgs e)
        {
            string userName = userLoginInput.UserName.Trim();
            string password = userLoginInput.Password;
            // The name is trimmed but the password is used as typed, so a password made only of
            // spaces counts as filled in.
            if (userName.Length == 0 || password.Length == 0)
            {
                ShowMessage("请输入用户名和密码！");
                return;
            }
            User user;
            if (ComputerManager.InternetConnected)
            {
                int statusCode;
                string token = UserInformation.GetUserToken(userName, password, out statusCode);
                // An empty token is the only sign of rejected credentials that this code checks.
                if (token == "")
                {
                    ShowMessage("用户名或密码错误，请重新输入！");
                    return;
                }
                user = UserInformation.GetUserInfo(token, out statusCode);
                user.access_token = token;
                // Remember password keeps the user and the password; auto sign-in keeps the token.
                UserInformation.SaveUserInfoAsync(user, chk_SavePwd.Checked, chk_AutoLogin.Checked, chk_SavePwd.Checked ? password : "");
            }
            else
            {
                //离线登录：与保存的密码比对
                user = DB_User.GetUserInfoByUserNameAndPassword(userName, password);
                // Null means no saved user matched this name and password.
                if (user == null)
                {
                    ShowMessage("离线状态下用户名或密码与保存的不一致！");
                    return;
                }
            }
            CurrentUser = user;
            this.DialogResult = DialogResult.OK;
        }

        private void userLoginInput_PressEnterKeyEvent(object sender, KeyEventArgs e)
        {
            // Enter reuses the button handler, so validation and messages are the same for both.
            btn_Login_BtnClick(sender, e);
        }

        private void userLoginInput_LeaveEvent(object sender, EventArgs e)
        {
            // Both fields are filled; signing in waits for the button or Enter.
        }

        private void ShowMessage(string message)
        {
            // ShowDialog(this) is modal with this form as owner, so the calling handler resumes
            // only after the box is dismissed.
            CustomMessageBox box = new CustomMessageBox();
            box.Title = "登录";
            box.Message = message;
            box.ShowDialog(this);
        }

        private UserLoginInput userLoginInput;
        private CheckBox chk_SavePwd;
        private CheckBox chk_AutoLogin;
        private QuaneTix.Custom.CustomButton btn_Login;

        private void InitializeComponent()
        {
            this.userLoginInput = new UserLoginInput();
            this.chk_SavePwd = new CheckBox();
            this.chk_AutoLogin = new CheckBox();
            this.btn_Login = new QuaneTix.Custom.CustomButton();
            this.SuspendLayout();
            this.userLoginInput.Location = new System.Drawing.Point(23, 45);
            this.userLoginInput.Name = "userLoginInput";
            this.userLoginInput.TabIndex = 0;
            this.userLoginInput.PressEnterKeyEvent += new UserLoginInput.PressEnterKeyEventHandler(this.userLoginInput_PressEnterKeyEvent);
            this.userLoginInput.LeaveEvent += new UserLoginInput.LeaveEventHandler(this.userLoginInput_LeaveEvent);
            this.chk_SavePwd.AutoSize = true;
            this.chk_SavePwd.Location = new System.Drawing.Point(26, 140);
            this.chk_SavePwd.Name = "chk_SavePwd";
            this.chk_SavePwd.TabIndex = 1;
            this.chk_SavePwd.Text = "记住密码";
            this.chk_AutoLogin.AutoSize = true;
            this.chk_AutoLogin.Location = new System.Drawing.Point(160, 140);
            this.chk_AutoLogin.Name = "chk_AutoLogin";
            this.chk_AutoLogin.TabIndex = 2;
            this.chk_AutoLogin.Text = "自动登录";
            this.btn_Login.ButtonText = "登 录";
            this.btn_Login.Location = new System.Drawing.Point(23, 175);
            this.btn_Login.Name = "btn_Login";
            this.btn_Login.Size = new System.Drawing.Size(253, 36);
            this.btn_Login.TabIndex = 3;
            this.btn_Login.BtnClick += new QuaneTix.Custom.CustomButton.ClickHandle(this.btn_Login_BtnClick);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(300, 230);
            this.Controls.Add(this.userLoginInput);
            this.Controls.Add(this.chk_SavePwd);
            this.Controls.Add(this.chk_AutoLogin);
            this.Controls.Add(this.btn_Login);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmLogin";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "登录";
            this.Load += new EventHandler(this.FrmLogin_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
