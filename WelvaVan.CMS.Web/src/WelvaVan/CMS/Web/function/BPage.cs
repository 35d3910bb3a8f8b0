/*
 * Base page that runs on each Load of an authenticated Forms request. It unpacks the ticket's
 * UserData into the user fields exposed by the properties below, then calls the virtual
 * CheckRolePermissionGroup hook. The handler is attached in the constructor, so every derived page
 * gets it without wiring it itself.
 */
using System;

namespace WelvaVan.CMS.Web.function
{
    /// <summary>
    /// BPage 的摘要说明
    /// </summary>
    public class BPage : System.Web.UI.Page
    {
        //功能：构造函数
        protected string _uid;
        protected string _usertype;
        protected string _truename;
        protected string _username;
        protected string _logintype;
        protected string _roleid;
        private string userdata = "";


        public BPage()
        {
            this.Load += new EventHandler(BPage_Load);
        }
        //页面初始化时进行角色验证
        private void BPage_Load(object sender, EventArgs e)
        {
            if (System.Web.HttpContext.Current.User.Identity.IsAuthenticated)
            {
                // The cast assumes Forms authentication, so any other identity type throws here.
                System.Web.Security.FormsIdentity id = (System.Web.Security.FormsIdentity)System.Web.HttpContext.Current.User.Identity;
                System.Web.Security.FormsAuthenticationTicket ticket = id.Ticket;

                userdata = ticket.UserData;

                // The expected layout is uid|username|usertype|roleid.
                String[] roles = userdata.Split('|');

                // Split always returns at least one element, so this test always passes. A
                // UserData with fewer than four fields throws on the indexes below.
                if (roles.Length > 0)
                {
                    _uid = roles[0];
                    _username = roles[1];
                    // The user type is held URL-encoded in the ticket.
                    _usertype = System.Web.HttpContext.Current.Server.UrlDecode(roles[2]);
                    _roleid = roles[3];

                    // The ticket's username is replaced by the identity name.
                    _username = System.Web.HttpContext.Current.User.Identity.Name;
                }
                // Runs after the fields are set, so an override can read UID, UserName, UserType
                // and RoleID.
                CheckRolePermissionGroup();
            }
        }
        /// <summary>
        /// 按用户组验证用户是否存在该组，用于重复登录的安全验证
        /// </summary>
        public virtual void CheckRolePermissionGroup()
        {
        }


        #region 属性声明
        public string UID
        {
            get { return _uid; }
            set { _uid = value; }
        }
        public string UserType
        {
            get { return _usertype; }
            set { _usertype = value; }
        }
        public string TrueName
        {
            get { return _truename; }
            set { _truename = value; }
        }
        public string UserName
        {
            get { return _username; }
            set { _username = value; }
        }
        public string LoginType
        {
            get { return _logintype; }
            set { _logintype = value; }
        }
        public string RoleID
        {
            get { return _roleid; }
            set { _roleid = value; }
        }

        #endregion

    }

}
