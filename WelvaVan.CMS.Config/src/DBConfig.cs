/*
 * Holds the database connection string, read once from the SQLConnString app setting when the
 * class is first used. A missing setting makes ConnString null, and any exception while reading is
 * swallowed.
 */
using System.Configuration;

namespace WelvaVan.CMS.Config
{
	/// <summary>
	/// Summary description for DBConfig.
	/// </summary>
	public class DBConfig
	{
        private static string _connStr = string.Empty;

        static DBConfig()
        {
            try
            {
                _connStr = System.Configuration.ConfigurationManager.AppSettings["SQLConnString"];
            }
            catch
            {
            }
        }

        public static string ConnString 
        {
            get
            {
                return _connStr;
            }
        }
	}
}
