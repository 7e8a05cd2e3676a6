/*
 * Exposes the client's identity as static read-only properties: client_id, client_secret,
 * device_type and device_name are read from the application's saved settings on every access,
 * while device_info is not a setting but the local machine's host name from Dns.GetHostName.
 */
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
namespace BusinessDataWork
{
    /// <summary>
    /// 客户端
    /// </summary>
    public class Client
    {
        public static string client_id 
        {
            get
            {
                return Properties.Settings.Default.client_id;
            }
        }
        public static string client_secret
        {
            get
            {
                return Properties.Settings.Default.client_secret;
            }
        }
        public static string device_type
        {
            get
            {
                return Properties.Settings.Default.device_type;
            }
        }
        public static string device_name
        {
            get
            {
                return Properties.Settings.Default.device_name;
            }
        }
        public static string device_info
        {
            get
            {

                return Dns.GetHostName();
            }
        }
    }
}
