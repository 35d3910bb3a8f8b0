/*
 * Handles manager login. The image button calls Action, which first compares the submitted code
 * with the one held in session and only then checks the trimmed user name and password through
 * UserLogin.Action. On success it redirects to ReturnUrl or default.aspx; on a wrong name or
 * password it shows a message and reloads login.aspx.
 */
namespace WelvaVan.CMS.Web.manager
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using FrameWork.Common;
    using WelvaVan.CMS;
    using WelvaVan.CMS.Config;
    using WelvaVan.CMS.User;
    /// <summary>
    /// 类名：manager_login
    /// 说明：管理员登录
    /// </summary>
    public class manager_login : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm formLogin;
        protected System.Web.UI.WebControls.TextBox txtusername;
        protected System.Web.UI.WebControls.TextBox txtpwd;
        protected System.Web.UI.WebControls.ImageButton Button1;

        protected override void OnInit(EventArgs e)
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
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }
        private void Action()
        {

            // The check fails when either side is missing. The comparison ignores case, so "AbC"
            // matches "abc".
            if (Session["CheckCode"] == null || Request["code"] == null || Session["CheckCode"].ToString().ToLower() != Request["code"].ToString().ToLower())
            {
                Response.Write("<script language='javascript'>alert('验证码不正确,请重新输入');</script>");
                // Sends the browser back a page after the alert, so the form is shown again.
                Response.Write("<script language='javascript'>history.go(-1);</script>");
            }
            else
            {
                string username = txtusername.Text.Trim();
                string password = txtpwd.Text.Trim();
                // The password and user name are trimmed, so leading or trailing spaces are not
                // part of what is checked.
                Config.EnumUser.EnumLoginState loginstate = UserLogin.Action(username, password);
                if (loginstate == Config.EnumUser.EnumLoginState.Succeed)
                {
                    //strReturnURL 用户访问到此页面前的那个页面,如果有ReturnUrl的存在,则返回它,否则返回default.aspx页面
                    string strReturnURL = HttpContext.Current.Request.QueryString["ReturnUrl"];
                    // A missing ReturnUrl means the user came straight to the login page, so they
                    // are sent to default.aspx.
                    if (strReturnURL == null)
                    {
                        Response.Redirect("default.aspx");
                    }
                    else
                    {
                        // GetRedirectUrl returns the ReturnUrl target; false asks for a
                        // non-persistent cookie.
                        Response.Redirect(System.Web.Security.FormsAuthentication.GetRedirectUrl(username, false));
                    }
                }
                else if (loginstate == Config.EnumUser.EnumLoginState.ErrorNameOrPwdError)
                {
                    // Other login states match neither branch and produce no response.
                    message.ShowAndRedirect(this.Page, "你的用户名或者密码不对，请检查！", "login.aspx");
                }
            }
        }

        /// <summary>
        /// 确认登录
        /// </summary>
        protected void Button1_Click(object sender, ImageClickEventArgs e)
        {
            Action();
        }
    }
}
