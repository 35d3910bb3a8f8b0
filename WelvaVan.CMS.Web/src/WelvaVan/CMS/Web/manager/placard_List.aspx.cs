/*
 * Lists all notices from st_placard in DataList1 with an AspNetPager and deletes a notice by the
 * DataList key of the clicked item. BindPlacardData loads every row with an empty filter, binds
 * the list and gives the pager the row count. It runs on first load and again after each delete.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;

namespace WelvaVan.CMS.Web.manager
{
    public class placard_List : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DataList DataList1;
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;


        int PageSize;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Set on every request, postbacks included, before the first-load setup reads it.
            PageSize = 15;
            if (!this.Page.IsPostBack)
            {

                
                this.BindPlacardData();
                AspNetPager1.PageSize = this.PageSize;
                AspNetPager1.GroupingText = "";
                AspNetPager1.PrevPageText = "上一页";
                AspNetPager1.NextPageText = "下一页";
                AspNetPager1.FirstPageText = "首页";
                AspNetPager1.LastPageText = "尾页";
                AspNetPager1.ShowInputBox = Wuqi.Webdiyer.ShowInputBox.Always;
                AspNetPager1.CurrentPageIndex = 1;
                // AlwaysShow keeps the pager visible even when all rows fit on one page.
                AspNetPager1.AlwaysShow = true;

            }

        }
          WelvaVan.CMS.SqlServerTask.st_placard blog_placard = new WelvaVan.CMS.SqlServerTask.st_placard();
        private void BindPlacardData()
        {


            DataSet placardSet = blog_placard.GetList("");
            this.DataList1.DataSource = placardSet;
            this.DataList1.DataBind();
            AspNetPager1.RecordCount = placardSet.Tables[0].Rows.Count;


        }
        #region DataList1_ItemCreated Action
        protected void DataList1_ItemCreated(object sender, DataListItemEventArgs e)
        {
        }
        #endregion

        #region DataList1_DeleteCommand Action
        protected void DataList1_DeleteCommand(object source, DataListCommandEventArgs e)
        {
            // The clicked item's DataKeys entry is taken as the notice id for Delete; rebinding
            // then drops that row from the list.
            int PlacardID = Convert.ToInt32(DataList1.DataKeys[e.Item.ItemIndex].ToString());
            blog_placard.Delete(PlacardID);
            this.BindPlacardData();
        }
        #endregion

        #region DataList1_ItemDataBound Action
        protected void DataList1_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                //datalist 中删除按钮消息提示
                LinkButton lkd = (LinkButton)e.Item.FindControl("lkDel");
                // A browser confirm on lkDel lets the user cancel before any postback is sent.
                lkd.Attributes.Add("onclick", "return confirm('你确定要删除该公告吗？')");
            }
        }
        #endregion

        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {

        }
    }
}
