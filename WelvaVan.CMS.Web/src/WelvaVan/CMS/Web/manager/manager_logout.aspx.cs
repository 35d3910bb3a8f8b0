/*
 * Ends the manager's forms-authentication sign-in and passes login.aspx to
 * FrameWork.Common.message.JsRedirect; unlike the site logout page it does not clear the session
 * or cookies.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebUI.manager
{
    public class manager_logout : System.Web.UI.Page
    {
        #region 页面加载的方法
        /// <summary>
        /// 页面加载事件方法
        /// </summary>
        /// <param name="sender">页面加载的事件对象</param>
        /// <param name="e">页面加载的类对象</param>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // SignOut removes the forms-authentication ticket; the session is kept.
            System.Web.Security.FormsAuthentication.SignOut();
            FrameWork.Common.message.JsRedirect(this.Page, "login.aspx");
        }
        #endregion

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {

        }
        #endregion
    }
}
