using System;
using System.Windows.Forms;

namespace ElveRen
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Sign in first; the main window runs only for a signed-in user.
            FrmLogin frmLogin = new FrmLogin();
            if (frmLogin.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            Application.Run(new FrmMain { CurrentUser = frmLogin.CurrentUser });
        }
    }
}
