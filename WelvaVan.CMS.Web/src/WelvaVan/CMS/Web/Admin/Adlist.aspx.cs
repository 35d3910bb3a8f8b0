/*
 * Lists advertisement rows from the t_adlist table in pages of ten, newest id first, with an
 * optional title-prefix search and a batch delete. Every rebind goes through BindData. BindData
 * takes the WHERE text built by QueryStr from the keyword box and asks sCommon.GetListPage for the
 * page the pager currently points at. It then hands the total row count back to the pager. Paging,
 * search, the up and down commands and the batch delete all end in that same rebind, so the list
 * follows the current keyword and page index.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.IDbTask;
using WelvaVan.CMS.SqlServerTask;
using System.Text;
using System.Security.Principal;
using WelvaVan.CMS.Config;

namespace WelvaVan.CMS.Web.Admin
{
    /// <summary>
    /// 广告列表
    /// </summary>
    public class AdList : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox txtKeyWord;
        protected System.Web.UI.WebControls.Button btnQuery;
        protected System.Web.UI.WebControls.Label lblMSG;
        protected System.Web.UI.WebControls.Repeater Repeater1;
        protected System.Web.UI.WebControls.DropDownList ddloperation;
        protected System.Web.UI.WebControls.Button btOK;
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
        /// <summary>
        /// Passed both to GetListPage as the page size and to the pager, so both count pages with
        /// the same number of rows.
        /// </summary>
        private int PageSize = 10;
        /// <summary>
        /// Total row count, filled in by GetListPage through its ref parameter and then given to
        /// the pager; PageCount is filled the same way.
        /// </summary>
        private int RecordCount;
        private string UserName = "";
        private int PageCount;
        private int UserID;
        /// <summary>
        /// Data access for single ad rows, used for lookups and deletes; the list itself comes from
        /// sCommon.
        /// </summary>
        ST_Adlist dal = new ST_Adlist();
        st_class classDal = new st_class();
        log4net.ILog logger = log4net.LogManager.GetLogger("loginfo");

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // UserName stays empty for anonymous requests, where the identity name is null or
            // empty.
            if (System.Web.HttpContext.Current.User.Identity.Name != null && System.Web.HttpContext.Current.User.Identity.Name != string.Empty)
            {
                UserName = System.Web.HttpContext.Current.User.Identity.Name;
            }
            logger.Info("okoko");
            
            // The first bind runs before the pager is configured, so it uses the pager's
            // CurrentPageIndex as it stands at that point; later requests rebind only from the
            // event handlers.
            if (!Page.IsPostBack)
            {
                BindData(QueryStr());
                //分页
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

        #region 数据绑定
        /// <summary>
        /// The sql argument is appended straight after the table name, so it must carry its own
        /// WHERE, as QueryStr's output does. The rows are bound to Repeater1 and the total goes to
        /// the pager.
        /// </summary>
        private void BindData(string  sql)
        {
            sCommon common = new sCommon();
            DataSet ds = common.GetListPage("id", "*", "t_adlist " + sql, "order by id desc", PageSize, AspNetPager1.CurrentPageIndex, ref RecordCount, ref PageCount);
            Repeater1.DataSource = ds;
            Repeater1.DataBind();
            int dataCount = ds.Tables[0].Rows.Count;
            AspNetPager1.RecordCount = RecordCount;
        }
        #endregion

        #region 命令

        /// <summary>
        /// Handles row buttons. "Move" only writes a parameter-error alert. "up" and "down" read
        /// the row id from the item's hidden hfid field, load that row through dal.GetList, read
        /// its orderid and rebind the current page.
        /// </summary>
        protected void Repeater1_ItemCommand(object source, RepeaterCommandEventArgs e)
        {

            if (e.CommandName == "Move")
            {
                Response.Write("<script language='javascript'>alert('参数错误');</script>");
            }
            else if (e.Item.ItemIndex != -1 && e.CommandName == "up")
            {

                // Header and footer items have ItemIndex -1, which the branch conditions exclude;
                // Convert.ToInt32 throws if the hidden value is not a number.
                int id = Convert.ToInt32(((HiddenField)e.Item.FindControl("hfid")).Value);
                DataSet ds = dal.GetList("id="+id);
                // Rows[0] assumes the lookup found the id; an empty result throws here.
                int orderId = Convert.ToInt32(ds.Tables[0].Rows[0]["orderid"].ToString());
                 BindData(QueryStr());
            }
            else if (e.Item.ItemIndex != -1 && e.CommandName == "down")
            {

                int id = Convert.ToInt32(((HiddenField)e.Item.FindControl("hfid")).Value);
                DataSet ds = dal.GetList("id=" + id);
                int orderId = Convert.ToInt32(ds.Tables[0].Rows[0]["orderid"].ToString());
                 BindData(QueryStr());
            }
        }
        //是否审核
        public string GetPassed(string Passed)
        {
            // Maps the stored flag to the label shown in the list: "0" gives the reviewed text,
            // and any other value, null included, gives the not-reviewed text.
            return Passed == "0" ? "已审核" : "未审核";
        }
        #endregion
        protected void DataList1_ItemCreated(object sender, DataListItemEventArgs e)
        {
            // Only item and alternating rows get the confirm prompt on lkDel; answering no returns
            // false and cancels the link's postback.
            if ((e.Item.ItemType == ListItemType.Item | e.Item.ItemType == ListItemType.AlternatingItem))
            {
                LinkButton lkb = (LinkButton)e.Item.FindControl("lkDel");
                lkb.Attributes.Add("onclick", "return confirm('确定要删除这篇文章吗？')");
            }
        }
        /// <summary>
        /// Rebinds with the current keyword so the page the pager now points at is shown.
        /// </summary>
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            BindData(QueryStr());
        }

        /// <summary>
        /// Rebinds with the new keyword at whatever page index the pager already holds; the index
        /// is not reset here.
        /// </summary>
        protected void btnQuery_Click(object sender, EventArgs e)
        {
            BindData(QueryStr());
        }
        /// <summary>
        /// Builds the WHERE text for BindData, where "1=1" lets the keyword condition be appended
        /// with "and". Single quotes in the keyword are doubled, so ab'c becomes title like
        /// 'ab''c%', a prefix match. A blank or all-space keyword adds nothing.
        /// </summary>
        private string QueryStr()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" where 1=1");
            if (txtKeyWord.Text.Trim()!="")
            {
                sb.Append(" and title like '"+txtKeyWord.Text.Trim().Replace("'", "''")+"%'");
            }
            return sb.ToString();
        }
        /// <summary>
        /// Runs the action chosen in ddloperation. "0" does nothing, and "1" deletes every row
        /// whose WillBeDeleted box is ticked, then rebinds once. Any other value also does nothing.
        /// </summary>
        protected void btOK_Click(object sender, EventArgs e)
        {
            if (this.ddloperation.SelectedValue == "0")
            {
                return;
            }
            else if (this.ddloperation.SelectedValue == "1") //删除
            {
                // Repeater1.Items holds only item and alternating rows, so each entry has the
                // checkbox and hidden id of one listed ad.
                foreach (RepeaterItem item in Repeater1.Items)
                {
                    CheckBox Checkbox = (CheckBox)item.FindControl("WillBeDeleted");
                    HiddenField hfid = (HiddenField)item.FindControl("hfid");

                    if (Checkbox.Checked)
                    {
                        int id = Convert.ToInt32(hfid.Value);
                        dal.Delete(id);
                    }
                }
                BindData(QueryStr());
            }
        } 
    }
}
