/*
 * Exposes the SMS gateway settings as static read-only values: the smsurl address, smsport, two
 * phone numbers and the login pair. The static constructor reads them once from appSettings on
 * first access to any member.
 */
using System;
using System.Configuration;

namespace WelvaVan.CMS.Config
{
	/// <summary>
	/// Summary description for SmsConfig.
	/// </summary>
	public class SmsConfig
	{
        private static string _host = string.Empty;
        private static int _port = 0;
        private static string _mobilephone = string.Empty;
        private static string _telecomphone = string.Empty;
        private static string _username = string.Empty;
        private static string _password = string.Empty;

        /// <summary>
        /// The port is read second, so a non-numeric smsport throws and the catch discards the
        /// exception. The phone numbers and login values then stay empty strings, while host keeps
        /// what it read. A missing smsport converts to 0.
        /// </summary>
        static SmsConfig()
        {
            try
            {
                // A missing key gives null rather than the empty initial string.
                _host = System.Configuration.ConfigurationManager.AppSettings["smsurl"];
                _port = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["smsport"]);
                _mobilephone = System.Configuration.ConfigurationManager.AppSettings["mobilephone"];
                _telecomphone = System.Configuration.ConfigurationManager.AppSettings["telecomphone"];
                _username = System.Configuration.ConfigurationManager.AppSettings["smsusername"];
                _password = System.Configuration.ConfigurationManager.AppSettings["smspassword"];
            }
            catch
            {
            }
        }

        /// <summary>
        /// Named host but filled from the smsurl key.
        /// </summary>
        public static string host
        {
            get
            {
                return _host;
            }
        }
        /// <summary>
        /// 0 when smsport is missing or could not be parsed.
        /// </summary>
        public static int port
        {
            get
            {
                return _port;
            }
        }
        public static string mobilephone
        {
            get
            {
                return _mobilephone;
            }
        }
        public static string telecomphone
        {
            get
            {
                return _telecomphone;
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
