/*
 * Lists the articles of one special topic, 20 per page, and looks up that topic's name. Page_Load
 * reads specialid and show from the request, configures the pager and binds on the first request,
 * then calls Page.DataBind on every request so markup expressions pick up basepath and
 * specialname. A page change rebinds for the pager's current page.
 */
using System;
using System.Data;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.Config;
using WelvaVan.CMS.Template;
using WelvaVan.CMS.SqlServerTask;
namespace WelvaVan.CMS.Web.themes.cj.ascx
{
    public partial class ArticleSpecial : System.Web.UI.UserControl
    {
        public string basepath = "";
        private int RecordCount = 0;
        private int PageCount = 0;
        int PageSize = 20;
        public string specialid = "";
        public string specialname = "";
        private string show = "";
     
        protected void Page_Load(object sender, EventArgs e)
        {
            // specialid is read on every request, postbacks included, so the page-change handler
            // rebinds the same topic.
            if (Request["specialid"] != null)
            {
                specialid = Request["specialid"].ToString();

            }
            if (Request["show"] != null)
            {
                show = Request["show"].ToString();

            }
            if (!Page.IsPostBack)
            {
                // Set only on the first request; on postbacks basepath keeps its empty default
                // when Page.DataBind runs.
                basepath = SysConfig.BasePath;
                AspNetPager1.PageSize = PageSize;
                AspNetPager1.GroupingText = "";
                AspNetPager1.PrevPageText = "上一页";
                AspNetPager1.NextPageText = "下一页";
                AspNetPager1.FirstPageText = "首页";
                AspNetPager1.LastPageText = "尾页";
                AspNetPager1.CurrentPageIndex = 1;
                AspNetPager1.AlwaysShow = true;
                BindData(specialid);


            }
            // Binds the whole page, markup expressions included, after the fields above are set.
            Page.DataBind();
        }

        private void BindData(string specialid)
        {
            st_article bll = new st_article();

            int sid;
            // A missing or non-numeric specialid becomes 0, so only an integer is placed in the
            // WHERE text.
            int.TryParse(specialid, out sid);
            string tagWhere = " where specialid=" + sid;
            sCommon scom = new sCommon();
            // Fetches only the current pager page of the topic's t_article rows, newest id first;
            // totals come back by ref.
            DataSet ds = scom.GetListPage("id", "*", "t_article " + tagWhere, " order by id desc", PageSize, AspNetPager1.CurrentPageIndex, ref RecordCount, ref PageCount);

            rep11.DataSource = ds;
            rep11.DataBind();

            // Setting RecordCount lets the pager work out its own PageCount, e.g. 45 articles at
            // 20 per page gives 3, which the info line then shows.
            AspNetPager1.RecordCount = RecordCount;
            AspNetPager1.CustomInfoHTML = "记录总数：<b>" + AspNetPager1.RecordCount.ToString() + "</b>";
            AspNetPager1.CustomInfoHTML += " 总页数：<b>" + AspNetPager1.PageCount.ToString() + "</b>";
            AspNetPager1.CustomInfoHTML += " 当前页：<font color=\"red\"><b>" + AspNetPager1.CurrentPageIndex.ToString() + "</b></font>";

            sT_Special sp = new sT_Special();
            DataSet dss = sp.GetList("specialid=" + sid);
            // If no topic matches, specialname keeps its empty default.
            if (dss.Tables[0].Rows.Count > 0)
            {
                specialname = dss.Tables[0].Rows[0]["specialname"].ToString();
            }
        }
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            BindData(specialid);
        }
    }
}
