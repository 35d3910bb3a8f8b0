/*
 * Factory that returns the SQL Server st_class behind the Iblog_class interface, with a new
 * instance on each call.
 */
using System;
using WelvaVan.CMS.IDbTask;

namespace WelvaVan.CMS.DALFactory
{
    /// <summary>
    /// 栏目数据访问工厂
    /// </summary>
    public class blog_class
    {
        public static Iblog_class Create()
        {
            return new WelvaVan.CMS.SqlServerTask.st_class();
        }
    }
}
