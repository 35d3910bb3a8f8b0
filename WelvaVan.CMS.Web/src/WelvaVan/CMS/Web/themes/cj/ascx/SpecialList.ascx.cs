/*
 * User control that lists specials from t_special, twenty per page, newest specialid first, with a
 * pager and a summary of the total records, the page count and the current page. specialid and
 * show are read from the query string on each request. The list is bound on the first request and
 * again whenever the pager changes page. The page is data-bound on every load so the public fields
 * resolve in markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WelvaVan.CMS.SqlServerTask;
using log4net;
namespace WelvaVan.CMS.Web.themes.cj.ascx
{
    public partial class SpecialList : System.Web.UI.UserControl
    {
        public string basepath = "";
        int RecordCount = 0;
        int PageCount = 0;
        int PageSize = 20;
        public string specialid = "";
        public string specialname = "";
        string show = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request["specialid"] != null)
            {
                specialid = Request["specialid"].ToString();
            }
            if (Request["show"] != null)
            {
                show = Request["show"].ToString();
            }
            if (!Page.IsPostBack)        //第一次浏览此页
            {
                basepath = WelvaVan.CMS.Config.SysConfig.BasePath;
                //设置分页控件的属性
                AspNetPager1.PageSize = PageSize;
                AspNetPager1.GroupingText = "";
                AspNetPager1.PrevPageText = "上一页";
                AspNetPager1.NextPageText = "下一页";
                AspNetPager1.FirstPageText = "首页";
                AspNetPager1.LastPageText = "尾页";
                AspNetPager1.CurrentPageIndex = 1;
                AspNetPager1.AlwaysShow = true;
                BindData();
            }
            this.Page.DataBind();

        }
        void BindData()
        { 
            st_article article = new st_article();
            // A blank condition means GetListPage gets "t_special" followed only by spaces, so
            // every special is listed.
            string sqltext = " ";
            
            

            sCommon com = new sCommon();
            DataSet ds = com.GetListPage("specialid", "*", "t_special " + sqltext, " order by specialid desc", PageSize, AspNetPager1.CurrentPageIndex, ref RecordCount, ref PageCount);
            rep11.DataSource = ds;
            rep11.DataBind();
            
            AspNetPager1.RecordCount = RecordCount;
            // The first assignment replaces the summary and the next two append to it. PageCount
            // comes from the pager itself after RecordCount is set, e.g. 45 specials at 20 per
            // page gives 3 pages.
            AspNetPager1.CustomInfoHTML = "记录总数：<b>" + AspNetPager1.RecordCount.ToString() + "</b>";
            AspNetPager1.CustomInfoHTML += " 总页数：<b>" + AspNetPager1.PageCount.ToString() + "</b>";
            AspNetPager1.CustomInfoHTML += " 当前页：<font color=\"red\"><b>" + AspNetPager1.CurrentPageIndex.ToString() + "</b></font>";
        }
        /// <summary>
        /// Rebinds for the pager's new CurrentPageIndex. This is the only place the list is rebound
        /// on postbacks.
        /// </summary>
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            BindData();
        }
        

    }
}
