/*
 * Login page that checks the typed user name and password through UserLogin.Action and redirects
 * on success. With no ReturnUrl query value the user goes to the manager home page; otherwise
 * forms authentication chooses the return address. A wrong name or password shows an alert and
 * reloads the login page, and any other state returned by Action leaves the page as it is.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.Config;
using WelvaVan.CMS.User;

namespace WelvaVan.CMS.Web
{
    /// <summary>
    /// Login 的摘要说明。
    /// </summary>
    public class Login : System.Web.UI.Page
    {
        protected TextBox txtUsername;
        protected TextBox txtPass;
        protected ImageButton btnLogin;

        #region 登陆
        protected void Page_Load(object sender, System.EventArgs e)
        {
        }
        #region web窗体设计器生成的代码

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnLogin.Click += new System.Web.UI.ImageClickEventHandler(this.btnLogin_Click);
        }
        #endregion

        #endregion

        #region 按钮验证
        private void btnLogin_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Both fields are trimmed, so spaces around the name or password are ignored.
            string name = txtUsername.Text.Trim();//用户名
            string pwd = txtPass.Text.Trim();//密码
          
            WelvaVan.CMS.Config.EnumUser.EnumLoginState loginstate = UserLogin.Action(name, pwd);
            if (loginstate == WelvaVan.CMS.Config.EnumUser.EnumLoginState.Succeed)
            {
                // ReturnUrl is read straight from the query string; a missing value selects the
                // fixed manager page.
                string returnUrl = System.Web.HttpContext.Current.Request.QueryString["ReturnUrl"];
                if (returnUrl == null)
                {
                    Response.Redirect("manager/default.aspx");
                }
                else
                {
                    // GetRedirectUrl gives the ReturnUrl address for this user, or the configured
                    // default page when that address cannot be used.
                    Response.Redirect(FormsAuthentication.GetRedirectUrl(name, false));
                }
            }
            else if (loginstate == WelvaVan.CMS.Config.EnumUser.EnumLoginState.ErrorNameOrPwdError)
            {
                FrameWork.Common.message.ShowAndRedirect(this.Page, "你的用户名或者密码不对，请检查！", "login.aspx");
            }
        }
        #endregion

       
    }
}
