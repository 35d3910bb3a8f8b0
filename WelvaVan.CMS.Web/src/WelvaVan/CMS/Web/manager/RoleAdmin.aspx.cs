namespace TorsaVan.Web.Accounts.Admin {
	using System;
	using System.Data;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using System.Web.UI.HtmlControls;
    using WelvaVan.CMS;
    using WelvaVan.CMS.Config;
    using FrameWork.Common;
    using WelvaVan.CMS.Model;
    using WelvaVan.CMS.SqlServerTask;
	/// <summary>
	/// The role admin.
	/// </summary>
	public class RoleAdmin : System.Web.UI.Page {
        st_roles blog_roles = new st_roles();    

		/// <summary>
		/// The layout controls.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label LoginResult;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.ImageButton BtnAdd;

		private System.Data.DataSet roles;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.DataList RoleList;

		/// <summary>
		/// The Page_Load event handler for the admin page.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e) {
			// Binds on every request, postbacks included, so the list is rebuilt even when no role
			// was added.
			dataBind();
		}

		private void dataBind()
        {
            roles = blog_roles.GetList("");
			RoleList.DataSource = roles;
			RoleList.DataBind();
		}


        #region Web Form Designer generated code
		override protected void OnInit(EventArgs e) {
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			base.OnInit(e);
			// This is where BtnAdd_Click gets attached to the button's Click event.
			InitializeComponent();
		}

		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.BtnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.BtnAdd_Click);
		}
        #endregion

        private void BtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            
            mblog_Roles info = new mblog_Roles();
            // Only Description is set; the other fields of the new role keep their defaults.
            info.Description = TextBox1.Text;           
            // Any exception from Add is dropped, and the box is cleared and the list rebound
            // either way.
            try
            {
                blog_roles.Add(info);
            }
            catch { }
            TextBox1.Text = "";
            // Click events fire after Page_Load, so the earlier binding predates the add; binding
            // again shows the new role.
            dataBind();
        }

        protected void BtnAdd_Click1(object sender, ImageClickEventArgs e)
        {

        }
	}
}
