/*
 * Shows and edits the signed-in user's profile in a small window beside its owner. On load it
 * fetches the profile and avatar with access_token, places itself next to the owner, then queues a
 * fetch of storage usage for the progress bar. Picking an image sets avatar_changed, and editing
 * the name or phone sets info_changed; either one swaps the storage row for the save button.
 * Saving uploads the avatar first and the profile second, and reports progress and failures in the
 * title bar. access_token and Owner must be set before the form loads.
 */
using BusinessEntity;
using QuaneTix;
using MisayaLog;
using System;
using System.Windows.Forms;
using BusinessLogic;

namespace ElveRen
{
    public partial class FrmUserInfo : CCWin.CCSkinMain
    {
        /// <summary>
        /// Every service call in this form passes this token, so it must be assigned before the
        /// form is shown.
        /// </summary>
        public string access_token;
        /// <summary>
        /// Picking this same path again is ignored; after a new pick, it holds the file that the
        /// save uploads.
        /// </summary>
        public string avatar_path;

        /// <summary>
        /// Profile as loaded; the change check compares the trimmed text boxes against it.
        /// </summary>
        User user;
        /// <summary>
        /// These flags decide which of the two uploads the save runs; avatar_changed stays true
        /// once set, while info_changed is recomputed on every text change.
        /// </summary>
        bool avatar_changed;
        bool info_changed;

        public FrmUserInfo()
        {
            InitializeComponent();
        }

        private void FrmInfo_Load(object sender, EventArgs e)
        {
            int status;
            user = UserInformation.GetUserInfo(access_token, out status);
            txtbx_Name.SkinTxt.Text = user.real_name;
            txtbx_Email.SkinTxt.Text = user.email;
            txtbx_Phone.SkinTxt.Text = user.phone;
            System.Drawing.Image avatar = UserInformation.GetUserAvatar(user.user_id, access_token);
            if (avatar != null)
            {
                Picturebx_Avatar.Image = avatar;
            }

            // Places the form 10 px left of the owner when that stays on screen, otherwise 10 px
            // right of it, top-aligned. Example: with the owner at X 500 and this form 393 wide,
            // 500 - 393 - 10 = 97, so x = 97; with the owner at X 300 the result is negative, so x
            // = 300 + owner width + 10.
            int x, y;
            if ((Owner.DesktopLocation.X - this.Width - 10) > 0)
            {
                x = Owner.DesktopLocation.X - this.Width - 10;
            }
            else
            {
                x = Owner.DesktopLocation.X + Owner.Width + 10;
            }
            y = Owner.DesktopLocation.Y;
            this.SetDesktopLocation(x, y);

            // Hooked only after the boxes are filled, so loading the profile does not count as an
            // edit; all three boxes share one handler.
            txtbx_Email.SkinTxt.TextChanged += txtbx_Email_SkinTxt_TextChanged;
            txtbx_Name.SkinTxt.TextChanged += txtbx_Email_SkinTxt_TextChanged;
            txtbx_Phone.SkinTxt.TextChanged += txtbx_Email_SkinTxt_TextChanged;
            UserSpaceInfoHandle userSpaceInfoHandle = ProgressUserSpaceInfo;
            // Queues the storage fetch to run on the UI thread after Load returns, not inside it.
            BeginInvoke(userSpaceInfoHandle);
        }

        private void ProgressUserSpaceInfo()
        {
            BusinessEntity.SpaceInfo spaceInfo = UserInformation.GetUserSpaceInfo(access_token);
            double percent = 0;
            // If percentage does not parse, the bar keeps its current value.
            if (double.TryParse(spaceInfo.percentage,out percent))
            {
                // Maximum is 10000 and FormatString is {0:0.00%}: the service sends a fraction,
                // so "0.3712" gives 3712, shown as 37.12%.
                StorageProgressBar.Value = (int)(percent * 10000);
            }
   
        }

        private void Picturebx_Avatar_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "图像文件(*.jpg,*.jpeg,*.png)|*.jpg;*.jpeg;*.png;";
            fileDialog.Title = "请选择您喜欢的头像";
            fileDialog.DereferenceLinks = true;
            fileDialog.InitialDirectory = @"C:\Users\Public\Pictures\Sample Pictures";
            DialogResult dr = fileDialog.ShowDialog();
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                string file_path = fileDialog.FileName;
                if (!file_path.Equals(avatar_path))
                {
                    // The image shown before is released, so its file is no longer held.
                    System.Drawing.Image old = Picturebx_Avatar.Image;
                    Picturebx_Avatar.Image = System.Drawing.Image.FromFile(file_path);
                    if (old != null) old.Dispose();
                    // The storage row and the save button share the bottom strip, so the row is
                    // hidden while a save is pending.
                    this.btn_Submit.Visible = true;
                    this.skinLabel4.Visible = false;
                    this.StorageProgressBar.Visible = false;
                    this.avatar_changed = true;
                    this.avatar_path = file_path;
                }
            }
        }

        private void txtbx_Email_SkinTxt_TextChanged(object sender, EventArgs e)
        {
            // Any text change in the three boxes recomputes info_changed from scratch, so typing a
            // value back to its loaded form clears it.
            if (this.txtbx_Email.SkinTxt.Text.Trim() != this.user.email ||
                this.txtbx_Name.SkinTxt.Text.Trim() != this.user.real_name ||
                this.txtbx_Phone.SkinTxt.Text.Trim() != this.user.phone)
            {
                this.btn_Submit.Visible = true;
                this.info_changed = true;

                this.skinLabel4.Visible = false;
                this.StorageProgressBar.Visible = false;
            }
            else
            {
                // A picked avatar still waits to be saved.
                this.btn_Submit.Visible = this.avatar_changed;
                this.info_changed = false;

                this.skinLabel4.Visible = !this.avatar_changed;
                this.StorageProgressBar.Visible = !this.avatar_changed;
            }
        }

        private void btn_Submit_BtnClick(object sender, EventArgs e)
        {
            string new_name = this.txtbx_Name.SkinTxt.Text.Trim();
            string new_phone = this.txtbx_Phone.SkinTxt.Text.Trim();

            // A blank name stops the save before any upload.
            if (new_name.Length == 0)
            {
                CustomMessageBox box = new CustomMessageBox() { Title = "警告", Message = "姓名不能为空！" };
                box.ShowDialog();
            }
            else
            {
                bool is_update_avatar = false;
                bool is_update_info = false;
                try
                {
                    // The avatar result only updates the title and the owner's avatar button; the
                    // profile step runs whether or not it succeeded.
                    if (this.avatar_changed)
                    {
                        this.Text = "个人资料  正在保存头像...";
                        try
                        {
                            is_update_avatar = UserInformation.UpdateUserAvatar(user.user_id, avatar_path, access_token);
                            if (is_update_avatar)
                            {
                                this.Text = "个人资料 头像更新成功";
                                // The owner must be a FrmMain; otherwise the cast throws and the
                                // outer catch closes the form.
                                FrmMain frm = (FrmMain)Owner;
                                System.Drawing.Image avatar = UserInformation.GetUserAvatar(user.user_id, access_token);
                                if (avatar != null)
                                {
                                    frm.Btn_AvatarPic.Image = avatar;
                                }
                            }
                            else
                                this.Text = "个人资料 头像更新失败";
                        }
                        catch (Exception ex)
                        {
                            LogHelper.WriteLog(typeof(FrmUserInfo), ex);
                            this.Text = "个人资料 头像更新失败";
                        }
                    }

                    // Only a successful profile save renames the owner and closes this form with
                    // OK; saving just the avatar leaves the form open.
                    if (this.info_changed)
                    {
                        this.Text = "个人资料  正在保存资料...";
                        try
                        {
                            is_update_info = UserInformation.SetUserInfo(new_name, new_phone, access_token);
                            if (is_update_info)
                            {
                                Owner.Text = new_name;
                                this.DialogResult = DialogResult.OK;
                                this.Close();
                            }
                            else
                                this.Text = "修改失败，不合法输入";
                        }
                        catch (Exception ex)
                        {
                            LogHelper.WriteLog(typeof(FrmUserInfo), ex);
                            this.Text = "个人资料 资料保存失败";
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors thrown outside the inner catches are logged and the form closes.
                    LogHelper.WriteLog(typeof(FrmUserInfo), ex);
                    this.Close();
                }
            }


        }

        /// <summary>
        /// Parameterless delegate, so that ProgressUserSpaceInfo can be passed to BeginInvoke.
        /// </summary>
        delegate void UserSpaceInfoHandle();
    }
}
