/*
 * Creates an admin account. On the first request the role list is filled from the roles table and
 * both lists get a "0" placeholder. On submit, a name that already exists produces a script alert
 * that sends the browser back. Otherwise an admin model is built with an md5-hashed password and
 * inserted, then the browser is redirected to UserAdmin.aspx.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using FrameWork.Common;

namespace WelvaVan.CMS.Web.manager
{
	/// <summary>
	/// Add 的摘要说明。
	/// </summary>
	public class Add : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlInputButton btnCancel;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.TextBox txtPassword1;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.WebControls.TextBox txtTrueName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.DropDownList ddldepart;
		protected System.Web.UI.WebControls.DropDownList ddlRoles ;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.Button btnAdd;

		/// <summary>
		/// btnAdd_Click declares a local variable named dal of a different type, which hides this
		/// field inside that method.
		/// </summary>
		WelvaVan.CMS.SqlServerTask.st_article dal=new WelvaVan.CMS.SqlServerTask.st_article();
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				WelvaVan.CMS.SqlServerTask.st_roles bll=new WelvaVan.CMS.SqlServerTask.st_roles();
				DataSet ds =bll.GetList("");
				ddlRoles.DataSource=ds;
				ddlRoles.DataTextField="Description";
				ddlRoles.DataValueField="RoleID";
				ddlRoles.DataBind();
				// The placeholder is inserted after DataBind, because binding replaces the list
				// items and would drop an item inserted earlier.
				ddlRoles.Items.Insert(0, new ListItem("请选择","0"));
				// The department list gets only this placeholder here, so its selected value is
				// "0" unless items come from elsewhere.
				ddldepart.Items.Insert(0, new ListItem("请选择","0"));
			}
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

		protected void btnAdd_Click(object sender, System.EventArgs e)
		{
			WelvaVan.CMS.SqlServerTask.st_admin dal=new WelvaVan.CMS.SqlServerTask.st_admin();
			string msg="";
			// The existence check uses the trimmed name, while model.username below stores the
			// text box value as typed.
			if(dal.ExistsUser(txtUserName.Text.Trim()))
			{
				msg +="该用户名已存在！";
			}
			if(msg!="")
			{
				// The message is placed inside a script alert, and history.go(-1) returns the
				// browser to the filled form.
				Response.Write("<script language='javascript'>alert('"+msg+"');history.go(-1);</script>");
			}
			else
			{
				WelvaVan.CMS.Model.mt_admin model= new WelvaVan.CMS.Model.mt_admin();
				model.username=txtUserName.Text;
				// Only the md5 hash of the password is stored; txtPassword1 takes part only
				// through its validator.
				model.password=Tools.md5(txtPassword.Text);
				model.lastloginip=Request.UserHostAddress;
				model.lastlogintime=System.DateTime.Now;
				// A new account starts with a login count of 1 and the creator's IP and current
				// time as its last login.
				model.logintimes=1;
				model.depart=ddldepart.SelectedValue;
				// The role placeholder converts to role id 0.
				model.roleid=Convert.ToInt32(ddlRoles.SelectedValue);
				try{
					dal.Add(model);
					Response.Redirect("UserAdmin.aspx");
				}catch{}
			}
		}
	}
}
