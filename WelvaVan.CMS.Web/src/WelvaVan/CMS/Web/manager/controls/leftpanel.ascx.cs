/*
 * Builds the two-level menu of the manager area for the signed-in administrator. The admin model
 * is read from the session, and its roleid selects the top-level categories through
 * st_RolePermissions.GetMenu. As each category row is bound, its categoryid and the same roleid
 * fetch that category's entries with GetSubMenu into the nested DataList2.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FrameWork.Common;
using WelvaVan.CMS.Config;
using WelvaVan.CMS.SqlServerTask;
using System.Web.SessionState;
using WelvaVan.CMS.Model;

namespace WelvaVan.CMS.Web.manager.controls
{
    public class leftpanel : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.DataList DataList1;

        /// <summary>
        /// The field initialiser reads the session when the control is constructed; if there is no
        /// "mUserInfo" entry, model is null and Page_Load sends the visitor to the login page.
        /// </summary>
        mt_admin model = (mt_admin)System.Web.HttpContext.Current.Session["mUserInfo"];
        /// <summary>
        /// Shared by BindData and the item handler, so both levels of the menu are queried through
        /// one object.
        /// </summary>
        st_RolePermissions br = new st_RolePermissions();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect ends the request here by default, which keeps the next line from
            // running with a null model.
            if (model == null) Response.Redirect("login.aspx");
            BindData(model.roleid);
        }
        protected void DataList1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        private void BindData(int rolesid)
        {
            DataSet ds = br.GetMenu(rolesid);
            DataList1.DataSource = ds;
            DataList1.DataBind();
        }
        protected void DataList1_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                DataRowView drv = (DataRowView)e.Item.DataItem;
                if (drv == null) return;
                DataList dl = (DataList)e.Item.FindControl("DataList2");
                //取得每个一级对应的数据表
                DataRow dr = drv.Row;
                // Runs once per top-level item, so a menu with n categories makes n+1 database
                // calls in all, counting GetMenu.
                DataSet ds = br.GetSubMenu(model.roleid, Convert.ToInt32(dr["categoryid"].ToString()));
                dl.DataSource = ds;
                dl.DataBind();
            }
        }
    }
}
