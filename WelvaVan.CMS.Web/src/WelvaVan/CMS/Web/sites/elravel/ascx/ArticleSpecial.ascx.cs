/*
 * User control that lists the articles of one special 20 per page, newest id first, and looks up
 * that special's name. Page_Load reads "specialid" and "show" from the request on every call. On
 * the first request it sets up the pager and binds page 1, and a pager page change binds again
 * with the new CurrentPageIndex. The closing Page.DataBind evaluates data-binding expressions on
 * the whole page, the usual way public fields such as basepath and specialname reach markup.
 */
namespace WelvaVan.CMS.Web.Sites.elravel.ascx
{
    using WelvaVan.CMS;
    using WelvaVan.CMS.Config;
    using WelvaVan.CMS.Controls;
    using WelvaVan.CMS.SqlServerTask;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Wuqi.Webdiyer;

    public class ArticleSpecial : UserControl
    {
        public string basepath = "";
        protected Article Article1;
        protected Article Article2;
        protected AspNetPager AspNetPager1;
        protected foot foot1;
        protected HtmlForm form1;
        protected WelvaVan.CMS.Web.themes.cj.ascx.head head1;
        protected Special Special1;
        protected Repeater rep11;
        private int RecordCount = 0;
        private int PageCount = 0;
        private int PageSize = 20;
        public string specialid = "";
        public string specialname = "";
        private string show = "";

        private void BindData(string specialid)
        {
            int sid;
            // A value that does not parse leaves sid at 0. Either way only an integer goes into
            // the where clause and into the special lookup below.
            int.TryParse(specialid, out sid);
            st_article artlist = new st_article();
            string strWhere = " where specialid=" + sid;
            sCommon common = new sCommon();
            // GetListPage returns one page of rows and fills RecordCount and PageCount through the
            // ref arguments.
            DataSet ds = common.GetListPage("id", "*", "t_article " + strWhere, " order by id desc", this.PageSize, this.AspNetPager1.CurrentPageIndex, ref this.RecordCount, ref this.PageCount);
            this.rep11.DataSource = ds;
            this.rep11.DataBind();
            // The pager derives its own PageCount from RecordCount and PageSize, so 45 records at
            // 20 per page show 3 pages.
            this.AspNetPager1.RecordCount = this.RecordCount;
            this.AspNetPager1.CustomInfoHTML = "记录总数：<b>" + this.AspNetPager1.RecordCount.ToString() + "</b>";
            this.AspNetPager1.CustomInfoHTML += " 总页数：<b>" + this.AspNetPager1.PageCount.ToString() + "</b>";
            this.AspNetPager1.CustomInfoHTML += " 当前页：<font color=\"red\"><b>" + this.AspNetPager1.CurrentPageIndex.ToString() + "</b></font>";
            sT_Special sp = new sT_Special();
            DataSet ds2 = sp.GetList("specialid=" + sid);
            // If no special matches, specialname stays empty.
            if (ds2.Tables[0].Rows.Count > 0)
            {
                this.specialname = ds2.Tables[0].Rows[0]["specialname"].ToString();
            }
        }

        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            this.BindData(this.specialid);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request["specialid"] != null)
            {
                // HTML-encoded before storing; BindData parses it to an int anyway.
                this.specialid = this.Server.HtmlEncode(Request["specialid"].ToString());
            }
            if (Request["show"] != null)
            {
                this.show = Request["show"].ToString();
            }
            if (!this.Page.IsPostBack)
            {
                this.basepath = SysConfig.BasePath;

                this.AspNetPager1.PageSize = this.PageSize;
                this.AspNetPager1.GroupingText = "";
                this.AspNetPager1.PrevPageText = "上一页";
                this.AspNetPager1.NextPageText = "下一页";
                this.AspNetPager1.FirstPageText = "首页";
                this.AspNetPager1.LastPageText = "尾页";
                this.AspNetPager1.CurrentPageIndex = 1;
                this.AspNetPager1.AlwaysShow = true;
                this.BindData(this.specialid);
            }
            // Runs on postbacks too, so bound expressions are re-evaluated after a page change.
            this.Page.DataBind();
        }
    }
}
