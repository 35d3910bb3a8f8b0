/*
 * Subclass of BPage with an empty Load handler. Its CheckRolePermissionGroup is a new method that
 * hides BPage's, so BPage_Load keeps calling BPage's version.
 */
using System;

namespace WelvaVan.CMS.Web.function
{
    /// <summary>
    /// BasePage 的摘要说明
    /// </summary>
    public class BasePage : BPage
    {
        //功能：构造函数 
        string userdata = "";
        public BasePage()
        {
            this.Load += new EventHandler(BasePage_Load);
        }
        private void BasePage_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 按用户组验证用户是否存在该组，用于重复登录的安全验证
        /// </summary>
        public virtual void CheckRolePermissionGroup()
        {
        }
    }

}
