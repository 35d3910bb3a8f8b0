/*
 * Edits an administrator's role and department. On first load the userid from the request is kept
 * in ViewState, the user's name, role and department are read with st_admin.GetList, and the role
 * list is filled from st_roles. Both drop-downs preselect the stored values, falling back to the
 * "0" placeholder. On save, btnAdd_Click reads the id back from ViewState, reloads the stored
 * login fields, takes role and department from the drop-downs, writes the model with Update and
 * goes to UserAdmin.aspx.
 */
using System;
using System.Data;

using System.Web.Security;
using System.Web.UI.WebControls;
using System.Security.Cryptography;
using FrameWork.Common;


namespace TorsaVan.Web.Accounts {
	/// <summary>
	/// userupdate 的摘要说明。
	/// </summary>
	public class userupdate : System.Web.UI.Page {
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.DropDownList ddldepart;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
		protected System.Web.UI.WebControls.DropDownList ddlRoles;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.Label RoleList;
		protected System.Web.UI.WebControls.Button btnAdd;

		 WelvaVan.CMS.SqlServerTask.st_admin dal = new WelvaVan.CMS.SqlServerTask.st_admin();

         /// <summary>
         /// Only set during the first load; this field starts at 0 on every request, so a postback
         /// reads the id from ViewState["id"] instead.
         /// </summary>
         int userid = 0;
		protected void Page_Load(object sender, System.EventArgs e) {
            if (!Page.IsPostBack) {
                if (Request["userid"] != null)
                {
                    // int.Parse throws on a non-numeric userid, and Rows[0] below throws when no
                    // user has that id, so the page loads only for an existing numeric id.
                    userid = int.Parse(Request["userid"]);
                    this.ViewState["id"] = userid;
                    DataSet ds = dal.GetList(" id="+userid+"");
                    this.lblName.Text = ds.Tables[0].Rows[0]["username"].ToString();
                    int roleid = Convert.ToInt32(ds.Tables[0].Rows[0]["roleid"].ToString());
                    string depart = ds.Tables[0].Rows[0]["depart"].ToString(); 
                    
                    WelvaVan.CMS.SqlServerTask.st_roles blog_groups = new WelvaVan.CMS.SqlServerTask.st_roles();
                    ds = blog_groups.GetList("");
                    this.ddlRoles.DataSource = ds;
                    this.ddlRoles.DataTextField = "Description";
                    this.ddlRoles.DataValueField = "RoleID";
                    this.ddlRoles.DataBind();
                    // The placeholder is inserted after DataBind, which replaces the list's items,
                    // so it survives and stays first.
                    this.ddlRoles.Items.Insert(0, new ListItem("请选择", "0"));
                    ListItem roleItem = this.ddlRoles.Items.FindByValue(roleid.ToString());
                    if (roleItem == null)
                    {
                        this.ddlRoles.Items.FindByValue("0").Selected = true;
                    }
                    else
                    {
                        this.ddlRoles.Items.FindByValue(roleid.ToString()).Selected = true;

                    }

                    // ddldepart is not data-bound here, so the stored department is found only if
                    // its value is already among the list's items; otherwise the placeholder is
                    // selected.
                    this.ddldepart.Items.Insert(0, new ListItem("请选择", "0"));
                    ListItem departItem = ddldepart.Items.FindByValue(depart.ToString());
                    if (departItem == null)
                    {
                        this.ddldepart.Items.FindByValue("0").Selected = true;
                    }
                    else
                    {
                        this.ddldepart.Items.FindByValue(depart.ToString()).Selected = true;

                    }



                   
                }
    		}
		}

        private void BindRoles(int user)
        {

        }
        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent() {    

		}

	


        #region btnAdd_Click Action
        /// <summary>
        /// This saves the role and department; the login fields keep the user's stored values.
        /// </summary>
        protected void btnAdd_Click(object sender, System.EventArgs e)
        {
            WelvaVan.CMS.Model.mt_admin model = new WelvaVan.CMS.Model.mt_admin();

            model.id = Convert.ToInt32(this.ViewState["id"]);
            model.username = this.lblName.Text;
            // Convert.ToDateTime throws on a DBNull lastlogintime, and this runs before the try
            // block, so a user with no recorded login time cannot be saved.
            DataRow dr = dal.GetList(" id=" + model.id).Tables[0].Rows[0];
            model.lastloginip = dr["lastloginip"].ToString();
            model.lastlogintime = Convert.ToDateTime(dr["lastlogintime"]);
            model.logintimes = Convert.ToInt32(dr["logintimes"]);
            model.depart = this.ddldepart.SelectedValue;
            // A role left on the placeholder is saved as roleid 0.
            model.roleid = Convert.ToInt32(ddlRoles.SelectedValue);



            try
            {
                dal.Update(model);
                
                Response.Redirect("UserAdmin.aspx");
            }
            catch (Exception)
            {
                
            }
        }
        #endregion




    }
}
