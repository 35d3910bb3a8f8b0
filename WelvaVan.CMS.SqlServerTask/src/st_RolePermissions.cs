/*
 * Reads and rewrites the role-to-permission mapping that decides which admin menu entries a role
 * sees. GetMenu returns the categories that hold at least one permission granted to the role.
 * GetSubMenu then lists the granted permissions inside one of those categories, so a caller takes
 * each categoryid from the first result and passes it back in. GetList returns only the granted
 * permission ids. Update replaces the whole set by deleting the role's rows and inserting one row
 * per id.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Configuration;

namespace WelvaVan.CMS.SqlServerTask
{
    /// <summary>
    /// 数据访问类:st_RolePermissions (角色的后台菜单; 表 blog_PermissionCategories, blog_Permissions, blog_RolePermissions)
    /// </summary>
    public class st_RolePermissions
    {
        public st_RolePermissions()
        { }

        /// <summary>
        /// Read once, when the class is first used; the indexer gives null if the SQLConnString
        /// setting is missing.
        /// </summary>
        public static readonly string sqlConnectionString = ConfigurationManager.AppSettings["SQLConnString"];

        /// <summary>
        /// 一级菜单: 含有该角色权限的类别
        /// </summary>
        public DataSet GetMenu(int roleid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select CategoryID as categoryid,Description,OrderID from blog_PermissionCategories");
            // A category qualifies when any of its permissions has a blog_RolePermissions row for
            // the role; a role with no rows yields an empty table rather than an error.
            strSql.Append(" where CategoryID in (select CategoryID from blog_Permissions where PermissionID in (select PermissionID from blog_RolePermissions where RoleID=@RoleID))");
            // CategoryID breaks ties between equal OrderID values, which keeps the menu order
            // stable.
            strSql.Append(" order by OrderID,CategoryID");
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString(), new SqlParameter("@RoleID", roleid));
        }

        /// <summary>
        /// 二级菜单: 该角色在类别中的权限
        /// </summary>
        public DataSet GetSubMenu(int roleid, int categoryid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select PermissionID,Description,Url,CategoryID as categoryid,OrderID from blog_Permissions");
            // Both conditions must hold, so a permission granted to the role but filed under
            // another category is left out.
            strSql.Append(" where CategoryID=@CategoryID and PermissionID in (select PermissionID from blog_RolePermissions where RoleID=@RoleID)");
            strSql.Append(" order by OrderID,PermissionID");
            SqlParameter[] parameters = {
                new SqlParameter("@CategoryID", categoryid),
                new SqlParameter("@RoleID", roleid)
            };
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// 该角色的权限
        /// </summary>
        public DataSet GetList(int roleid)
        {
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, "select PermissionID from blog_RolePermissions where RoleID=@RoleID", new SqlParameter("@RoleID", roleid));
        }

        /// <summary>
        /// 以选中的权限替换该角色的权限
        /// </summary>
        public void Update(int roleid, int[] permissionids)
        {
            // The delete runs before the inserts. An empty array therefore leaves the role with no
            // permissions, a duplicate id is inserted twice, and a null array throws in the
            // foreach after the delete has already run.
            SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, "delete from blog_RolePermissions where RoleID=@RoleID", new SqlParameter("@RoleID", roleid));
            foreach (int permissionid in permissionids)
            {
                SqlParameter[] parameters = {
                    new SqlParameter("@RoleID", roleid),
                    new SqlParameter("@PermissionID", permissionid)
                };
                SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, "insert into blog_RolePermissions (RoleID,PermissionID) values (@RoleID,@PermissionID)", parameters);
            }
        }
    }
}
