/*
 * Lets the signed-in administrator change their password. Page_Load takes the mt_admin stored in
 * Session["mUserInfo"] and sends the visitor to login.aspx when it is absent. btnUpdate hashes the
 * new text with Tools.md5 and saves it through st_admin.SetPassword for that username.
 */
using System;


using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.Model;
using WelvaVan.CMS.SqlServerTask;
using FrameWork.Common;

namespace obvirio.manager
{
	/// <summary>
	/// SetPass 的摘要说明。
	/// </summary>
	public partial class SetPass : System.Web.UI.Page
	{
		mt_admin model=null;
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			model=(mt_admin )Session["mUserInfo"];
			// Response.Redirect with one argument ends the response, so the line below is not
			// reached without a session user.
			if (model == null) Response.Redirect("login.aspx");

            labusername.Text = model.username;
		}

		#region Web 窗体设计器生成的代码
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

		}
		#endregion



        protected void btnUpdate_Click(object sender, System.EventArgs e)
        {
            // IsValid reflects the required and compare validators on the two password boxes.
            if(Page.IsValid)
            {
                string mpass = txtPassword.Text;
                mpass = Tools.md5(mpass); //返回基于"md5"算法的散列值
                st_admin dal=new st_admin();
                try
                {
                    dal.SetPassword(model.username, mpass);
                    
                    lblMsg.ForeColor = System.Drawing.Color.Blue;
                    lblMsg.Text = "用户信息更新成功！";

                }
                catch
                {
                    // Any exception from SetPassword shows this message instead.
                    lblMsg.ForeColor = System.Drawing.Color.Red;
                    lblMsg.Text = "更新用户信息发生错误！";
                }
            }
        }

        protected void btnCancel_Click(object sender, System.EventArgs e)
        {
			this.txtPassword.Text = "";
			txtPassword1.Text			="";
		}
	}
}
