/*
 * Property bags for administrators, roles and permissions, with no behaviour. Only mt_admin is
 * marked Serializable, which session state stored outside the process requires.
 */
using System;

namespace WelvaVan.CMS.Model
{
    /// <summary>
    /// 实体类:mt_admin (表 t_admin); kept in Session["mUserInfo"]
    /// </summary>
    [Serializable]
    public class mt_admin
    {
        public int id { get; set; }
        public string username { get; set; }
        public string password { get; set; }
        public string lastloginip { get; set; }
        /// <summary>
        /// Non-nullable, so an object that was never filled in holds DateTime.MinValue.
        /// </summary>
        public DateTime lastlogintime { get; set; }
        public int logintimes { get; set; }
        public string depart { get; set; }
        /// <summary>
        /// Has the same int type as mblog_Roles.RoleID.
        /// </summary>
        public int roleid { get; set; }
    }

    /// <summary>
    /// 实体类:mblog_Roles (表 blog_Roles)
    /// </summary>
    public class mblog_Roles
    {
        public int RoleID { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// 实体类:mblog_Permissions (表 blog_Permissions)
    /// </summary>
    public class mblog_Permissions
    {
        public int PermissionID { get; set; }
        public string Description { get; set; }
        public int CategoryID { get; set; }
    }
}
