/*
 * Title search over articles, paged twenty rows at a time. The first request sets up AspNetPager1
 * and, when a txtkeyword value is present in the request, runs a LIKE query through
 * sCommon.GetListPage into rep11. The pager's PageChanged event reruns the same query for the new
 * page. Page.DataBind runs on every request, so binding expressions on the page pick up fields
 * such as basepath.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.Controls;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Config;

using System.Xml.XPath;


namespace WelvaVan.CMS.Web.themes.cj.ascx
{
    public class search : System.Web.UI.UserControl
    {
        protected head head1;
        protected WelvaVan.CMS.Controls.Article Article1;
        protected WelvaVan.CMS.Controls.Article Article2;
        protected System.Web.UI.WebControls.Literal Literal1;
        protected System.Web.UI.WebControls.Repeater rep11;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
        protected WelvaVan.CMS.Web.Sites.elravel.ascx.foot foot1;

        public string basepath = "";
        private int RecordCount = 0;
        private int PageCount = 0;
        private int PageSize = 20;
        public string classid = "";
        public string classname = "";
        private string keyword = "";

        protected void Page_Load(object sender, EventArgs e)
        {
           
            if (!this.Page.IsPostBack)
            {
                basepath = SysConfig.BasePath;

                this.AspNetPager1.PageSize = PageSize;
                this.AspNetPager1.GroupingText = "";
                this.AspNetPager1.PrevPageText = "上一页";
                this.AspNetPager1.NextPageText = "下一页";
                this.AspNetPager1.FirstPageText = "首页";
                this.AspNetPager1.LastPageText = "尾页";
                this.AspNetPager1.CurrentPageIndex = 1;
                this.AspNetPager1.AlwaysShow = true;
                this.AspNetPager1.UrlPaging = true;
                if (Request["txtkeyword"] != null)
                {
                    BindData(classid);
                }
            }
            this.Page.DataBind();
        }

        private void BindData(string classid)
        {
            st_article article = new st_article();
            // Starting with " where 1=1 " lets each optional condition be appended with a leading
            // " and " without tracking whether it is the first.
            string _strWhere = " where 1=1 ";
            if (Request["txtkeyword"] != null)
            {
                keyword = Request["txtkeyword"].ToString();
                // Single quotes are doubled for the SQL literal, so O'Brien becomes title like
                // '%O''Brien%'; any % or _ typed by the user still acts as a LIKE wildcard.
                _strWhere = _strWhere + " and title like '%" + keyword.Replace("'", "''") + "%'";
            }
            sCommon common = new sCommon();
            // RecordCount and PageCount are passed by ref and read back after the call, and rows
            // come back newest first by id.
            DataSet ds = common.GetListPage("id", "*", "t_article " + _strWhere, " order by id desc", PageSize, this.AspNetPager1.CurrentPageIndex, ref RecordCount, ref PageCount);

            rep11.DataSource = ds;
            rep11.DataBind();
            // The pager works out its own page count from RecordCount and its PageSize, for
            // example 45 records at 20 per page gives 3 pages, and the info line reads that value
            // rather than the PageCount field.
            this.AspNetPager1.RecordCount = RecordCount;
            this.AspNetPager1.CustomInfoHTML = "记录总数：<b>" + this.AspNetPager1.RecordCount.ToString() + "</b>";
            this.AspNetPager1.CustomInfoHTML += " 总页数：<b>" + this.AspNetPager1.PageCount.ToString() + "</b>";
            this.AspNetPager1.CustomInfoHTML += " 当前页：<font color=\"red\"><b>" + this.AspNetPager1.CurrentPageIndex.ToString() + "</b></font>";

        }

        /// <summary>
        /// Rebinds the results for the page index the pager now holds.
        /// </summary>
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            BindData(classid);
        }
    }
}
