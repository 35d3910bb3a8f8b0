/*
 * Logs a visitor out in one request: it ends forms authentication, empties and abandons the
 * session, expires the txblogusername cookie and sends the browser back to the referring page, or
 * to the site root when there is no referrer.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebUI
{
    public class logout : System.Web.UI.Page
    {
        #region 页面加载的方法
        /// <summary>
        /// 页面加载事件方法
        /// </summary>
        /// <param name="sender">页面加载的事件对象</param>
        /// <param name="e">页面加载的类对象</param>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            System.Web.Security.FormsAuthentication.SignOut();
            Session.Clear();
            Session.Abandon();
            Response.Cookies.Remove("txblogusername");//姓名

            // Indexing Response.Cookies after Remove creates a new cookie of that name, and dating
            // it one second in the past tells the browser to delete its copy.
            Response.Cookies["txblogusername"].Expires = DateTime.Now.AddSeconds(-1);
            Response.Clear();
            Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.PathAndQuery : "~/");
            Response.End();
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
