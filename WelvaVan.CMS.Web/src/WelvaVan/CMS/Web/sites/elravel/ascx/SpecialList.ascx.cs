/*
 * Shows rows of the t_special table a page at a time, ordered by specialid descending, in a
 * repeater with a pager. Page_Load reads the query values, and on first request it sets up the
 * pager and binds page 1. After that, each PageChanged event rebinds. BindData passes the page
 * size and current index to GetListPage, then copies the returned totals into the pager and its
 * info text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WelvaVan.CMS.SqlServerTask;

namespace WelvaVan.CMS.Web.Sites.elravel.ascx
{
    public partial class SpecialList : System.Web.UI.UserControl
    {
        public string basepath = "";
        private int RecordCount = 0;
        private int PageCount = 0;
        /// <summary>
        /// This one value feeds both the pager and the query, so the displayed pages match the
        /// fetched rows.
        /// </summary>
        private int PageSize = 20;
        public string specialid = "";
        public string specialname = "";
        private string show = "";
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (Request["specialid"] != null)
            {
                specialid = Request["specialid"].ToString();
            }
            if (Request["show"] != null)
            {
                show = Request["show"].ToString();
            }
            // Setup and the first bind happen only on the first request. Postback page changes
            // rebind through AspNetPager1_PageChanged.
            if (!this.Page.IsPostBack)
            {
                basepath = WelvaVan.CMS.Config.SysConfig.BasePath;
                AspNetPager1.PageSize = this.PageSize;
                AspNetPager1.GroupingText = "";
                AspNetPager1.PrevPageText = "上一页";
                AspNetPager1.NextPageText = "下一页";
                AspNetPager1.FirstPageText = "首页";
                AspNetPager1.LastPageText = "尾页";
                AspNetPager1.CurrentPageIndex = 1;
                AspNetPager1.AlwaysShow = true;
                BindData();
            }
            // Runs on every request, postbacks included, so binding expressions in the markup are
            // evaluated each time.
            this.Page.DataBind();
        }

        #region 页面控制函数
        private void BindData()
        {
            WelvaVan.CMS.SqlServerTask.st_article _article = new WelvaVan.CMS.SqlServerTask.st_article();
            string strWhere = " ";

            WelvaVan.CMS.SqlServerTask.sCommon dataAlter = new WelvaVan.CMS.SqlServerTask.sCommon();
            // RecordCount and PageCount go by ref so the call can hand back totals. Only
            // RecordCount is used afterwards.
            DataSet pds = dataAlter.GetListPage("specialid", "*",
                "t_special " + strWhere, " order by specialid desc", PageSize, AspNetPager1.CurrentPageIndex, ref this.RecordCount, ref this.PageCount);
            rep11.DataSource = pds;
            rep11.DataBind();

            // The pager works out its own PageCount from RecordCount and PageSize. For example, 45
            // records at 20 per page gives 3 pages, which the next lines display.
            AspNetPager1.RecordCount = RecordCount;
            AspNetPager1.CustomInfoHTML = "记录总数：<b>" + AspNetPager1.RecordCount + "</b>";
            AspNetPager1.CustomInfoHTML += " 总页数：<b>" + AspNetPager1.PageCount + "</b>";
            AspNetPager1.CustomInfoHTML += " 当前页：<font color=\"red\"><b>" + AspNetPager1.CurrentPageIndex + "</b></font>";

        }
        /// <summary>
        /// The pager has already moved CurrentPageIndex to the chosen page, so BindData fetches
        /// that page.
        /// </summary>
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            BindData();
        }
        #endregion
    }
}
