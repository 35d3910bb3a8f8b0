/*
 * Lists all slides in DataList1 with an AspNetPager, deletes a row by its id key and supplies
 * GetStatus for the list's labels. BindData loads every slide through st_slide.GetList with an
 * empty filter and hands the pager the row count. It runs on first load, after each delete and on
 * each page change.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using Wuqi.Webdiyer;

namespace evlatra.manager
{
    public class m_slide_t : System.Web.UI.Page
    {
        /// <summary>
        /// Page size of 5 rows, handed to the pager on first load.
        /// </summary>
        int PageSize = 5;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.HyperLink HyperLink1;
        protected System.Web.UI.WebControls.DataList DataList1;
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;

        WelvaVan.CMS.SqlServerTask.st_slide dal = new WelvaVan.CMS.SqlServerTask.st_slide();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                this.BindData();
                AspNetPager1.PageSize = this.PageSize;
                AspNetPager1.GroupingText = "";
                AspNetPager1.PrevPageText = "上一页";
                AspNetPager1.NextPageText = "下一页";
                AspNetPager1.FirstPageText = "首页";
                AspNetPager1.LastPageText = "尾页";
                AspNetPager1.ShowInputBox = Wuqi.Webdiyer.ShowInputBox.Always;
                AspNetPager1.CurrentPageIndex = 1;





            }


        }

        private void BindData()
        {
        
            
            // The empty filter loads every slide; the whole table is bound to the DataList and
            // only its row count goes to the pager.
            DataSet ds = dal.GetList("");
            this.DataList1.DataSource = ds.Tables[0];
            this.DataList1.DataKeyField = "id";//for the method that through unity key to dalete row
            this.DataList1.DataBind();

            AspNetPager1.RecordCount = ds.Tables[0].Rows.Count;


        }
        #region DataList1_DeleteCommand Action
        protected void DataList1_DeleteCommand(object source, System.Web.UI.WebControls.DataListCommandEventArgs e)
        {
          
            // DataKeys is filled from the id column set in BindData, so the clicked item's index
            // gives its slide id; rebinding afterwards removes the deleted row from the list.
            int key = Convert.ToInt32(DataList1.DataKeys[e.Item.ItemIndex].ToString());
            dal.Delete(key);
            this.BindData();
        }
        #endregion
        #region DataList1_ItemCreated Action
        protected void DataList1_ItemCreated(object sender, DataListItemEventArgs e)
        {
        }

        #endregion



        #region DataList1_SelectedIndexChanged Action
        protected void DataList1_SelectedIndexChanged(object sender, System.EventArgs e)
        {


        }
        #endregion
        protected void DataList1_ItemCommand(object source, System.Web.UI.WebControls.DataListCommandEventArgs e)
        {
            if ((e.CommandName == "top"))
            {
            }
        }



        #region Here is the asp.net pager
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            BindData();
        }
        #endregion



        protected void DataList1_EditCommand(object source, DataListCommandEventArgs e)
        {
        }


        #region tttt
        /// <summary>
        /// Maps the stored flag to a label: "0" gives 推荐, and every other value, null included,
        /// gives 取消推荐.
        /// </summary>
        public string GetStatus(string Passed)
        {
            if (Passed == "0")
            {
                return "推荐";
            }
            return "取消推荐";
        }

        #endregion 

		#region DataList1事件
		protected void DataList1_ItemDataBound(object sender, DataListItemEventArgs e) {
			if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem)) {
				//datalist 中删除按钮消息提示
				LinkButton lkd = (LinkButton)e.Item.FindControl("lkDel");
                // Returning false from the confirm cancels the click's postback, so the delete
                // runs only after the user agrees.
                lkd.Attributes.Add("onclick", "return confirm('确定要删除该条记录吗？')");
			}
		}
		#endregion
    }
}
