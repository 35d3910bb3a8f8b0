/*
 * Admin page that lists specials from t_special ten per page, newest SpecialID first, optionally
 * filtered to names that start with a keyword. Every rebind goes through BindData(QueryStr()):
 * QueryStr builds the WHERE clause from the keyword box, and BindData asks sCommon.GetListPage for
 * the page at the pager's CurrentPageIndex, which also fills RecordCount and PageCount by ref. Row
 * commands and the bulk drop-down delete rows through sT_Special and then rebind, so the list
 * shows the deletions; paging and the query button only rebind.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WelvaVan.CMS.SqlServerTask;
using System.Text;
using WelvaVan.CMS.Config;
using log4net;
namespace WelvaVan.CMS.Web.Admin
{
    public partial class SpecialList : System.Web.UI.Page
    {
        /// <summary>
        /// Rows per page. The same value goes to GetListPage and to the pager so that the pager's
        /// page numbers match the rows fetched.
        /// </summary>
        private int PageSize = 10;

        string UserName = "";
        sT_Special dal=new sT_Special();
        st_class classDal=new st_class();
        ILog logger = LogManager.GetLogger("loginfo");
        /// <summary>
        /// Both are filled by ref from GetListPage. Only RecordCount is handed on, to the pager.
        /// </summary>
        int RecordCount, PageCount;
        int UserID;
        protected void Page_Load(object sender, EventArgs e)
        {
            // A null or empty identity name leaves UserName as the empty string.
            if (HttpContext.Current.User.Identity.Name != null)
            {
                if (HttpContext.Current.User.Identity.Name != string.Empty)
                    UserName = HttpContext.Current.User.Identity.Name;
            }
            logger.Info("okoko");
            // The initial bind and the pager settings run only on the first request. Later rebinds
            // come from the event handlers below.
            if (!Page.IsPostBack) //第一次浏览此页
            {
                BindData(QueryStr());
                //设置分页控件的属性
                AspNetPager1.PageSize = PageSize;
                AspNetPager1.GroupingText = "";
                AspNetPager1.PrevPageText = "上一页";
                AspNetPager1.NextPageText = "下一页";
                AspNetPager1.FirstPageText = "首页";
                AspNetPager1.LastPageText = "尾页";
                AspNetPager1.ShowInputBox = Wuqi.Webdiyer.ShowInputBox.Always;
                AspNetPager1.CurrentPageIndex = 1;
                AspNetPager1.AlwaysShow = true;
            }
        }

        void BindData(string sql) 
        {
            sCommon com = new sCommon();
            // The WHERE clause is appended to the table name. For example, keyword ab gives
            // "t_special  where 1=1 and specialname like 'ab%'". Paging is keyed on SpecialID, and
            // the descending order puts the newest ids first.
            DataSet ds = com.GetListPage("SpecialID", "*", "t_special " + sql, "order by SpecialID desc", PageSize, AspNetPager1.CurrentPageIndex, ref RecordCount, ref PageCount);
            Repeater1.DataSource = ds;
            Repeater1.DataBind();

            int count= ds.Tables[0].Rows.Count;
            // With the total count the pager works out its pages, e.g. 35 rows at 10 per page
            // gives 4 pages.
            AspNetPager1.RecordCount = RecordCount;
        }
        /// <summary>
        /// Handles per-row buttons. The row's SpecialID is read from its hfid hidden field, and the
        /// page is rebound with the same keyword filter after each handled command.
        /// </summary>
        protected void Repeater1_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "Move")
            {
                Response.Write("<script language='javascript'>alert('参数错误');</script>");
            }
            else if (e.Item.ItemIndex > -1 && e.CommandName == "up")
            {
                DataRowView drv = (DataRowView)e.Item.DataItem;
                string specialID = ((HiddenField)e.Item.FindControl("hfid")).Value;
                // The id is concatenated into the condition passed to GetList. If no row matches,
                // Rows[0] throws.
                DataSet tempds = this.dal.GetList("SpecialID="+specialID);
                int order = Convert.ToInt32(tempds.Tables[0].Rows[0]["orders"].ToString());


                BindData(QueryStr());

            }
            else if (e.Item.ItemIndex > -1 && e.CommandName == "down")
            {
                DataRowView drv = (DataRowView)e.Item.DataItem;
                string specialID = ((HiddenField)e.Item.FindControl("hfid")).Value;
                DataSet tempds = this.dal.GetList("SpecialID=" + specialID);
                int order = Convert.ToInt32(tempds.Tables[0].Rows[0]["orders"].ToString());
                BindData(QueryStr());

            }
            else if (e.CommandName == "Delete")
            {
                // Convert.ToInt32 throws on an empty or non-numeric hidden value, so nothing is
                // deleted in that case.
                dal.Delete(Convert.ToInt32(((HiddenField)e.Item.FindControl("hfid")).Value));
                BindData(QueryStr());
            }
        }

        /// <summary>
        /// Only data rows and alternating rows get the confirm dialog on lkDel; other item types
        /// are skipped before FindControl. Returning false from confirm cancels the delete
        /// postback.
        /// </summary>
        protected void DataList1_ItemCreated(object sender, RepeaterItemEventArgs e)
        {
            switch (e.Item.ItemType)
            {
                case ListItemType.Item:
                case ListItemType.AlternatingItem:
                    LinkButton lFind = (LinkButton)e.Item.FindControl("lkDel");
                    lFind.Attributes.Add("onclick", "return confirm('确定要删除该专题吗？')");
                    
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Reusing QueryStr keeps the keyword filter while showing the pager's new
        /// CurrentPageIndex.
        /// </summary>
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            BindData(QueryStr());
        }
        protected void DataList1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// The pager index is not reset here, so the filtered result is shown at the page number
        /// currently selected.
        /// </summary>
        protected void btnQuery_Click(object sender, EventArgs e)
        {
            BindData(QueryStr());
        }

        /// <summary>
        /// "where 1=1" lets each optional condition be appended with " and ". The keyword is
        /// trimmed, single quotes are doubled and % is added, so O'Neil becomes specialname like
        /// 'O''Neil%', a prefix match.
        /// </summary>
        private string QueryStr() 
        {
            StringBuilder strWhere = new StringBuilder();
           
            strWhere.Append(" where 1=1");
            if (txtKeyWord.Text.Trim() != "")
            {
                strWhere.Append(" and specialname like '" + txtKeyWord.Text.Trim().Replace("'", "''") + "%'");
            }
           
            return strWhere.ToString();
        
        }

        /// <summary>
        /// ddloperation value "0" and any value other than "1" do nothing. "1" deletes every row on
        /// the current page whose WillBeDeleted box is checked, then rebinds once after all the
        /// deletions.
        /// </summary>
        protected void btOK_Click(object sender, EventArgs e)
        {
            if (ddloperation.SelectedValue == "0")
            {
                return;
            }
            else if (ddloperation.SelectedValue == "1")
            {
                foreach (RepeaterItem currentItem in Repeater1.Items)
                {
                    
                    CheckBox cbDelete = (CheckBox)currentItem.FindControl("WillBeDeleted");
                    HiddenField hfid = (HiddenField)currentItem.FindControl("hfid");
                    if (cbDelete.Checked)
                    {
                        int deleteID = Convert.ToInt32(hfid.Value);
                        dal.Delete(deleteID);
                    }
                }
                BindData(QueryStr());
            }

        }

      
    }
}
