/*
 * Exposes FTP settings (address, port, remote html and tif paths, user id and password) as static
 * read-only values. The static constructor loads them once from appSettings on first access to any
 * member.
 */
using System;
using System.Configuration;

namespace WelvaVan.CMS.Config
{
	/// <summary>
	/// Summary description for FtpConfig.
	/// </summary>
	public class FtpConfig
	{
        private static string _ftpaddress = string.Empty;
        private static int _port = 0;
        private static string _ftpremotehtmlpath = string.Empty;
        private static string _ftpremotetifpath = string.Empty;
        private static string _ftpuid = string.Empty;
        private static string _ftppwd = string.Empty;

        /// <summary>
        /// The assignments run in order inside one try block. A non-numeric ftpport makes
        /// Convert.ToInt32 throw, and the catch discards the exception. Every field after the
        /// address then keeps its initial value. A missing ftpport converts to 0 without throwing.
        /// </summary>
        static FtpConfig()
        {
            try
            {
                // A missing key gives null, replacing the empty-string initial value.
                _ftpaddress = System.Configuration.ConfigurationManager.AppSettings["ftpaddress"];
                _port = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["ftpport"]);
                _ftpremotehtmlpath = System.Configuration.ConfigurationManager.AppSettings["ftpremotehtmlpath"];
                _ftpremotetifpath = System.Configuration.ConfigurationManager.AppSettings["ftpremotetifpath"];
                _ftpuid = System.Configuration.ConfigurationManager.AppSettings["ftpuid"];
                _ftppwd = System.Configuration.ConfigurationManager.AppSettings["ftppwd"];
            }
            catch
            {
            }
        }
        public static string FtpAddress
        {
            get
            {
                return _ftpaddress;
            }
        }
        /// <summary>
        /// 0 when ftpport is missing or could not be parsed; an empty string also throws in
        /// Convert.ToInt32 and leaves 0.
        /// </summary>
        public static int port
        {
            get
            {
                return _port;
            }
        }
        public static string FtpRemoteHtmlPath
        {
            get
            {
                return _ftpremotehtmlpath;
            }
        }
        public static string FtpRemoteTifPath
        {
            get
            {
                return _ftpremotetifpath;
            }
        }
        public static string FtpUid
        {
            get
            {
                return _ftpuid;
            }
        }
        public static string FtpPwd
        {
            get
            {
                return _ftppwd;
            }
        }
	}
}
