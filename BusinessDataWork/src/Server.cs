namespace BusinessDataWork
{
    /// <summary>
    /// 网盘服务器
    /// </summary>
    public class Server
    {
        /// <summary>
        /// 网盘服务器二级域名
        /// </summary>
        static string domain = Properties.Settings.Default.Domain_Produce;
        /// <summary>
        /// 网盘服务器二级域名
        /// </summary>
        public static string Domain
        {
            get
            {
                return domain;
            }
        }
    }
}
