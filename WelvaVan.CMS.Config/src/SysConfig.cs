/*
 * Supplies site-wide settings: five string values read once from appSettings by the static
 * constructor, and the application's virtual base path computed on each request. It also exposes
 * two fixed eight-byte arrays as UserKey and UserIV.
 */
using System.Configuration;
using System.Web;

namespace WelvaVan.CMS.Config
{
	/// <summary>
	/// SysConfig 的摘要说明。
	/// </summary>
	public class SysConfig
	{
        private static string _imgshowurl = string.Empty;//图片前台代理
        private static string _url2 = string.Empty;//酒店后台
        private static string _url3 = string.Empty;//占用开放
        private static string _loginurl = string.Empty;//登录
        private static string _cachepath = string.Empty;
        /// <summary>
        /// Every value read here is a string, so nothing in the try block can fail on number
        /// parsing; a missing key simply gives null.
        /// </summary>
        static SysConfig()
        {
            try
            {
                _imgshowurl = System.Configuration.ConfigurationManager.AppSettings["imgshowurl"];
                _url2 = System.Configuration.ConfigurationManager.AppSettings["url2"];
                _url3 = System.Configuration.ConfigurationManager.AppSettings["url3"];
                _loginurl = System.Configuration.ConfigurationManager.AppSettings["loginurl"];
                _cachepath = System.Configuration.ConfigurationManager.AppSettings["cachepath"];
            }
            catch
            {
            }
        }

        public static string ImgShowUrl
        {
            get
            {
                return _imgshowurl;
            }
        }
        public static string Url2
        {
            get
            {
                return _url2;
            }
        }
        public static string Url3
        {
            get
            {
                return _url3;
            }
        }

        public static string LoginUrl
        {
            get
            {
                return _loginurl;
            }
        }

        public static string CachePath
        {
            get
            {
                return _cachepath;
            }
        }

        /// <summary>
        /// Computed on every call from the current request, so it needs an active HttpContext. The
        /// root application "/" becomes an empty string, so BasePath + "/img" yields "/img" rather
        /// than "//img". A virtual directory such as "/cms" is returned unchanged.
        /// </summary>
        public static string BasePath    //虚拟目录路径
        {
            get
            {
                string path = HttpContext.Current.Request.ApplicationPath;
                if (path == "/")
                {
                    path = "";
                }
                return path;
            }
        }

        private static byte[] _userkey = { (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00 };
        private static byte[] _useriv = { (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00 };

        /// <summary>
        /// Returns the stored array itself, not a copy, so a caller that writes into it changes the
        /// value every later caller sees.
        /// </summary>
        public static byte[] UserKey
        {
            get
            {
                return _userkey;
            }
        }

        /// <summary>
        /// Like UserKey, this returns the shared array instance, so writes through it persist for
        /// the whole application domain.
        /// </summary>
        public static byte[] UserIV
        {
            get
            {
                return _useriv;
            }
        }

	}
}
