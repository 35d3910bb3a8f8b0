/*
 * Edits friendly links from st_links in a GridView. It lists the non-system links, updates a row
 * from its edit controls, deletes a row after a browser confirm, and adds a new link from the form
 * fields below the grid. One mt_links instance is filled by whichever handler runs and then passed
 * to the data layer. Because it is a page field, it lasts for one request. Every change is
 * followed by BindData so the grid shows the stored rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Model;

namespace WelvaVan.CMS.Web.manager
{
    public partial class friendlink : System.Web.UI.Page
    {
        /// <summary>
        /// Name of the signed-in user, written to each new link; stays empty for anonymous
        /// requests.
        /// </summary>
        private string UserName = "";

        #region 变量
        st_links dal = new st_links();
        mt_links model = new mt_links();
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            //取当前登录用户
            if (HttpContext.Current.User.Identity.Name != null && HttpContext.Current.User.Identity.Name != String.Empty)
            {
                UserName = HttpContext.Current.User.Identity.Name;
            }
            if (!Page.IsPostBack)
            {
                // Runs only on the first request; each handler rebinds after making its own
                // change.
                BindData();
            }
        }

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            //设置绑定数据源
            LinkView.DataSource = dal.GetList(" issys=0");
            //绑定到数据表
            LinkView.DataBind();
        }
        #endregion

        #region 管理事件
        protected void LinkView_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The command argument carries the row index, which picks both the row's edit controls
            // and its DataKeys entry holding the id. LinkOrder and LinkShow must hold integer
            // text, or Convert.ToInt32 throws before Update runs.
            if (e.CommandName == "RowUpdating")
            {
                model.title = ((TextBox)LinkView.Rows[Convert.ToInt32(e.CommandArgument)].FindControl("LinkName")).Text.ToString();
                model.url = ((TextBox)LinkView.Rows[Convert.ToInt32(e.CommandArgument)].FindControl("LinkURL")).Text.ToString();
                model.logo = ((TextBox)LinkView.Rows[Convert.ToInt32(e.CommandArgument)].FindControl("LinkLogo")).Text.ToString();
                model.orderid = Convert.ToInt32(((TextBox)LinkView.Rows[Convert.ToInt32(e.CommandArgument)].FindControl("LinkOrder")).Text.ToString());
                model.ispass = Convert.ToInt32(((DropDownList)LinkView.Rows[Convert.ToInt32(e.CommandArgument)].FindControl("LinkShow")).SelectedValue.ToString());
                model.id = Convert.ToInt32(LinkView.DataKeys[Convert.ToInt32(e.CommandArgument)]["id"].ToString());
                dal.Update(model);

                BindData();
            }
        }

        protected void LinkView_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The id comes from DataKeys rather than from a cell, so "id" must be among the grid's
            // DataKeyNames.
            dal.Delete(Convert.ToInt32(LinkView.DataKeys[e.RowIndex]["id"].ToString()));
            BindData();
        }

        protected void Button18_Click(object sender, EventArgs e)
        {
            model.title = LinkName.Text;
            model.url = LinkURL.Text;
            model.logo = LinkLogo.Text;
            // An empty or non-numeric order box makes Convert.ToInt32 throw before anything is
            // saved.
            model.orderid = Convert.ToInt32(LinkOrder.Text);
            // New links are saved as shown (ispass 1) and non-system (issys 0), so the issys=0
            // filter in BindData lists them right away.
            model.ispass = 1;
            model.issys = 0;
            model.username = UserName;

            dal.Add(model);
            BindData();

            // The inputs are cleared only after the add and the rebind have finished.
            LinkName.Text = "";
            LinkLogo.Text = "";
            LinkURL.Text = "";
            LinkOrder.Text = "";
        }

        protected void LinkView_RowCreated(object sender, GridViewRowEventArgs e)
        {
            switch (e.Row.RowType)
            {
                case DataControlRowType.DataRow:
                case DataControlRowType.Separator:
                    // The first control in cell 6 is taken to be the delete link. The prompt names
                    // the link using the text of cell 1.
                    LinkButton linkbt = (LinkButton)e.Row.Cells[6].Controls[0];
                    linkbt.Attributes.Add("onclick", "return confirm('确定要删除" + e.Row.Cells[1].Text + "吗？')");
                    break;
            }
        }

        /// <summary>
        /// Reads the fields the same way as the "RowUpdating" command, except that the row comes
        /// from e.RowIndex.
        /// </summary>
        protected void LinkView_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            model.title = ((TextBox)LinkView.Rows[e.RowIndex].FindControl("LinkName")).Text;
            model.url = ((TextBox)LinkView.Rows[e.RowIndex].FindControl("LinkURL")).Text;
            model.logo = ((TextBox)LinkView.Rows[e.RowIndex].FindControl("LinkLogo")).Text;
            model.orderid = Convert.ToInt32(((TextBox)LinkView.Rows[e.RowIndex].FindControl("LinkOrder")).Text);
            model.ispass = Convert.ToInt32(((DropDownList)LinkView.Rows[e.RowIndex].FindControl("LinkShow")).SelectedValue.ToString());
            model.id = Convert.ToInt32(LinkView.DataKeys[e.RowIndex]["id"].ToString());
            dal.Update(model);
            BindData();
        }

        protected void LinkView_RowEditing(object sender, GridViewEditEventArgs e)
        {

        }
        #endregion
    }
}
