/*
 * Lets a signed-in admin change their password. btnAdd_Click takes the admin from
 * Session["mUserInfo"] and checks the MD5 of the trimmed old password with st_admin.TestPwd. It
 * then requires both new entries to match and stores the MD5 of the new one through SetPassword,
 * reporting each outcome in lblMsg. btnCancel_Click only empties the three boxes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using FrameWork.Common;
using WelvaVan.CMS.Model;
using WelvaVan.CMS.DALFactory;

namespace obvirio.manager
{
	public class userPass : System.Web.UI.Page
    {
    
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
	
		protected System.Web.UI.WebControls.TextBox txtOldPassword;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.TextBox txtPassword1;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnCancel;
        
		protected void Page_Load(object sender, System.EventArgs e){}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
		}
		#endregion

        protected void btnAdd_Click(object sender, System.EventArgs e)
        {
            // If any validator on the page fails, the handler ends without setting a message of
            // its own.
            if (!Page.IsValid) return;
            mt_admin admin = (mt_admin)Session["mUserInfo"];
            // Response.Redirect ends the current response, so a request with no session user never
            // reaches admin.username below.
            if (admin == null) Response.Redirect("login.aspx");
            WelvaVan.CMS.SqlServerTask.st_admin dal = new WelvaVan.CMS.SqlServerTask.st_admin();

            // A true result from TestPwd shows the old-password message; only false moves on to
            // the match check.
            if (dal.TestPwd(admin.username, Tools.md5(txtOldPassword.Text.Trim())))
            {
                lblMsg.ForeColor = System.Drawing.Color.Red;
                lblMsg.Text = "原密码输入错误！";
            }
            else
            {
                // Both new entries are trimmed before comparing, so " abc" and "abc " count as
                // equal, and that trimmed value is what gets hashed and saved.
                if (txtPassword.Text.Trim() != txtPassword1.Text.Trim())
                {
                    lblMsg.ForeColor = System.Drawing.Color.Red;
                    lblMsg.Text = "密码输入的不一致！请重试！";
                }
                else
                {
                    try
                    {
                        dal.SetPassword(admin.username, Tools.md5(txtPassword.Text.Trim()));
                        lblMsg.ForeColor = System.Drawing.Color.Blue;
                        lblMsg.Text = "用户信息更新成功！";
                    }
                    catch
                    {
                        // Any exception from SetPassword produces this generic message, and the
                        // exception detail is not shown.
                        lblMsg.ForeColor = System.Drawing.Color.Red;
                        lblMsg.Text = "更新用户信息发生错误！";
                    }
                }
            }
    	}

		protected void btnCancel_Click(object sender, System.EventArgs e)
		{ 
            txtOldPassword.Text = "";
            txtPassword.Text = "";
            txtPassword1.Text = "";
        }
	}
}
