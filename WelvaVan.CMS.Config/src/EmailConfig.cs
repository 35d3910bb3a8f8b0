/*
 * Exposes the mail settings (host, port, sender, display name and login pair) as static read-only
 * values. The static constructor reads them once from appSettings on first access to any member.
 */
using System;
using System.Configuration;

namespace WelvaVan.CMS.Config
{
	public class EmailConfig
	{
        private static string _host = string.Empty;
        private static int _port = 0;
        private static string _from = string.Empty;
        private static string _dispname = string.Empty;
        private static string _username = string.Empty;
        private static string _password = string.Empty;

        /// <summary>
        /// The values are assigned in order inside one try block. If the port setting is not a
        /// number, Convert.ToInt32 throws and the catch discards the exception. Host then keeps its
        /// value, while from, dispname, username and password stay empty strings. A missing port
        /// setting converts to 0 without throwing.
        /// </summary>
        static EmailConfig()
        {
            try
            {
                // A missing key yields null, which replaces the empty-string initial value.
                _host = System.Configuration.ConfigurationManager.AppSettings["host"];
                _port = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["port"]);
                _from = System.Configuration.ConfigurationManager.AppSettings["from"];
                _dispname = System.Configuration.ConfigurationManager.AppSettings["dispname"];
                _username = System.Configuration.ConfigurationManager.AppSettings["username"];
                _password = System.Configuration.ConfigurationManager.AppSettings["password"]; 
            }
            catch
            {
            }
        }

        public static string host
        {
            get
            {
                return _host;
            }
        }
        /// <summary>
        /// 0 when the port setting is missing or could not be parsed.
        /// </summary>
        public static int port
        {
            get
            {
                return _port;
            }
        }

        public static string from
        {
            get
            {
                return _from;
            }
        }
        public static string dispname
        {
            get
            {
                return _dispname;
            }
        }
        public static string username
        {
            get
            {
                return _username;
            }
        }
        public static string password
        {
            get
            {
                return _password;
            }
        }
	}
}
