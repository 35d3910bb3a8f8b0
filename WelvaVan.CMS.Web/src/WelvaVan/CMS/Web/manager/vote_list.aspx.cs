/*
 * Lists vote records in DataList1 with an AspNetPager and lets a manager delete one after a
 * browser confirm. BindData loads the list st_vote.GetList returns for an empty filter, binds
 * every row and hands the pager the row count. A delete runs a parameterized SQL delete by the
 * row's DataKey and then rebinds. GetStatus maps a stored flag to the label the markup shows.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.BLL;
using WelvaVan.CMS.Model;
using WelvaVan.CMS.DALFactory;
using WelvaVan.CMS.Config;
using WelvaVan.CMS.Template;
using FrameWork.Common;
using WelvaVan.CMS.Web.manager.controls;
using Wuqi.Webdiyer;
namespace evlatra.manager
{
    public partial class vote_list : System.Web.UI.Page
    {
        /// <summary>
        /// Rows per pager page; only the pager reads it, the DataList itself binds the whole table.
        /// </summary>
        int PageSize = 5;

        protected void Page_Load(object sender, EventArgs e)
        {

            // Binding and pager setup happen only on the first request; postbacks rely on the
            // handlers below to rebind.
            if (!Page.IsPostBack)
            {
                BindData();

                AspNetPager1.PageSize = PageSize;
                AspNetPager1.GroupingText = "";
                AspNetPager1.PrevPageText = "上一页";
                AspNetPager1.NextPageText = "下一页";
                AspNetPager1.FirstPageText = "首页";
                AspNetPager1.LastPageText = "尾页";
                AspNetPager1.ShowInputBox = ShowInputBox.Always;
                AspNetPager1.CurrentPageIndex =1;
                   
                              }
            
        }
                ///<summary>
                /// 绑定数据
                ///</summary>
                private void BindData()
        {
            System.Data.DataSet ds = new st_vote().GetList("");
            DataList1.DataSource = ds.Tables[0];
            DataList1.DataBind();
            // RecordCount is the full row count of table 0, e.g. 12 votes at PageSize 5 gives the
            // pager 3 pages.
            AspNetPager1.RecordCount = ds.Tables[0].Rows.Count;
        }
               

        protected void DataList1_DeleteCommand(object source, DataListCommandEventArgs e)
        {            
            // The clicked item's DataKey is unboxed to int, so the key column must be an integer;
            // the id is passed as a parameter rather than spliced into the SQL text.
            SqlHelper.ExecuteNonQuery(st_vote.sqlConnectionString, System.Data.CommandType.Text, "delete from t_vote where id=@id", new System.Data.SqlClient.SqlParameter("@id", (int)DataList1.DataKeys[e.Item.ItemIndex]));
            // Rebinding after the delete refreshes both the list and the pager's count.
            BindData();
        }

        protected void DataList1_ItemCreated(object sender, DataListItemEventArgs e)
        {

        }


        protected void DataList1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        protected void DataList1_ItemCommand(object source, DataListCommandEventArgs e)
        {
            if (e.CommandName == "top")
            {

            }
        }

        /// <summary>
        /// Every page change reloads the full list.
        /// </summary>
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            BindData();
        }
        protected void DataList1_EditCommand(object source, DataListCommandEventArgs e)
        {

        }
        /// <summary>
        /// Returns the recommend label for a flag value: "0" gives 推荐, and any other value, null
        /// included, falls to the default 取消推荐.
        /// </summary>
        public string GetStatus(string Passed)
        {

            string returnvalue = null;
            switch (Passed)
            {
                case ("0"):
                    returnvalue = "推荐";
                    break;
                default:
                    returnvalue = "取消推荐";
                    break;

            }

            return returnvalue;
        }

        /// <summary>
        /// Adds a confirm prompt to the lkDel button of data items only; header, footer and
        /// separator items are left alone. If an item template lacks lkDel, FindControl returns
        /// null and the Attributes call throws.
        /// </summary>
        protected void DataList1_ItemDataBound(object sender, DataListItemEventArgs e)
        {

            switch (e.Item.ItemType)
            {
                //像普通项和交替项添加删除确认
                case (ListItemType.Item):
                case (ListItemType.AlternatingItem):
                    LinkButton delbtn = (LinkButton)e.Item.FindControl("lkDel");
                    delbtn.Attributes.Add("onclick", "return confirm('确定要删除该条记录吗？')");
                    break;

            }


        }




    }
}
