/*
 * Admin page for editing one role, named by the "roleid" query value, which is read on every
 * request because each handler uses it. The first request shows the role's description and a
 * checklist of all permissions, ticked where the role already holds them. The buttons rename the
 * role, delete it and return to RoleAdmin.aspx, or replace the role's permission set with the
 * ticked ids. OnInit wires the click handlers.
 */
namespace JallaLio.EngineerSystem.CustomerManager.Manager
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using WelvaVan.CMS.Model;
    using WelvaVan.CMS.SqlServerTask;

    public class ModifyRole : System.Web.UI.Page
    {
        protected HtmlForm Form1;
        protected TextBox TxtNewname;
        protected Button Button1;
        protected Button RemoveRoleButton;
        protected Label labmsg;
        protected Label RoleLabel;
        protected DataList dlRight;
        protected Button btSave;
        protected HtmlInputButton Button2;

        st_roles blog_roles = new st_roles();
        st_RolePermissions br = new st_RolePermissions();
        int roleid;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Convert.ToInt32(null) returns 0, so a missing roleid works on role 0, while a
            // non-numeric value throws a FormatException.
            roleid = Convert.ToInt32(Request.QueryString["roleid"]);
            if (!IsPostBack)
            {
                mblog_Roles info = blog_roles.GetModel(roleid);
                // If no role is found, the label shows an empty string instead of throwing.
                RoleLabel.Text = info == null ? "" : info.Description;
                dataBind();
            }
        }

        private void dataBind()
        {
            dlRight.DataSource = new st_Permissions().GetList("");
            dlRight.DataBind();
            // Holds the permission rows already granted to this role. For each item, a filter such
            // as "PermissionID=5" that matches at least one row ticks that permission's check box,
            // matched through the item's DataKeys entry.
            DataTable rights = br.GetList(roleid).Tables[0];
            foreach (DataListItem item in dlRight.Items)
            {
                ((CheckBox)item.FindControl("cbRight")).Checked = rights.Select("PermissionID=" + dlRight.DataKeys[item.ItemIndex]).Length > 0;
            }
        }

        /// <summary>
        /// Handlers are attached during Init so they exist before the postback events are raised
        /// later in the page life cycle.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            base.OnInit(e);
            this.Button1.Click += new EventHandler(this.Button1_Click);
            this.RemoveRoleButton.Click += new EventHandler(this.RemoveRoleButton_Click);
            this.btSave.Click += new EventHandler(this.btSave_Click);
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            mblog_Roles info = new mblog_Roles();
            info.RoleID = roleid;
            info.Description = TxtNewname.Text;
            // The model passed to Update is new, with only RoleID and Description set from this
            // page.
            blog_roles.Update(info);
            RoleLabel.Text = TxtNewname.Text;
            labmsg.Text = "角色已改名";
        }

        private void RemoveRoleButton_Click(object sender, EventArgs e)
        {
            blog_roles.Delete(roleid);
            Response.Redirect("RoleAdmin.aspx");
        }

        private void btSave_Click(object sender, EventArgs e)
        {
            List<int> ids = new List<int>();
            // On postback the list is not rebound, so its items come back from ViewState with the
            // user's current ticks, which are what get saved.
            foreach (DataListItem item in dlRight.Items)
            {
                if (((CheckBox)item.FindControl("cbRight")).Checked)
                {
                    ids.Add(Convert.ToInt32(dlRight.DataKeys[item.ItemIndex]));
                }
            }
            // Passes the full set of ticked permission ids; an empty array is passed when nothing
            // is ticked.
            br.Update(roleid, ids.ToArray());
            labmsg.Text = "权限已保存";
        }
    }
}
