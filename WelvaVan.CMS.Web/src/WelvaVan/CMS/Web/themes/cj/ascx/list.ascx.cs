/*
 * Shows a paged list of articles, 20 per page, optionally limited to a class and its descendants
 * and to recommended articles. Page_Load reads classid and commend, sets up the URL-paging pager
 * on the first request, fills Literal1 from Engine.GetClass and binds; Page.DataBind then runs on
 * every request so markup can read basepath and classname. BindData builds a WHERE clause, asks
 * sCommon for one page and writes the totals into the pager's info line.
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
    public partial class list : System.Web.UI.UserControl
    {
        public string basepath = "";
        private int RecordCount = 0;
        private int PageCount = 0;
        int PageSize = 20;
        public string classid = "";
        public string classname = "";
        string keyword = "";
        string commend = "0";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request["classid"] != null)
            {
                classid = Request["classid"].ToString();
            }

            if (Request["commend"] != null)
            {
                commend = Request["commend"].ToString();

            }
            if (!Page.IsPostBack)
            {
                basepath = SysConfig.BasePath;
                AspNetPager1.PageSize = PageSize;
                AspNetPager1.GroupingText = "";
                AspNetPager1.PrevPageText = "上一页";
                AspNetPager1.NextPageText = "下一页";
                AspNetPager1.FirstPageText = "首页";
                AspNetPager1.LastPageText = "尾页";
                AspNetPager1.CurrentPageIndex = 1;
                AspNetPager1.AlwaysShow = true;
                // With UrlPaging the page number travels in the link URL, so paging arrives as a
                // fresh request.
                AspNetPager1.UrlPaging = true;
                Literal1.Text = Engine.GetClass(classid);
                BindData(classid);
                
            }
            Page.DataBind();
        }

        private void BindData(string classid)
        {
            st_article bll = new st_article();
            // Starting from 1=1 lets each filter be appended with and, without checking whether
            // one came before.
            string tagWhere = " where 1=1 "; //t_article 数据库的表t_article
            if (Request["commend"] != null)
            {
                commend = Request["commend"].ToString();

                // Any commend value in the request, even 0, adds the recommended-only filter.
                tagWhere = tagWhere + " and commend=1";
            }

            // An empty or missing classid skips both the class filter and the class name lookup.
            if (!string.IsNullOrEmpty(Request["classid"]))
            {
                int cid;
                // A non-numeric classid parses to 0, so only an integer enters the SQL text.
                int.TryParse(this.classid, out cid);
                // Matches the class itself or any class whose comma-wrapped parentpath contains
                // it, e.g. cid 5 matches parentpath 1,5,9 because ,1,5,9, contains ,5,; the
                // wrapping commas keep 15 from matching.
                tagWhere = tagWhere + " and ( classid=" + cid + " or classid in (SELECT classid FROM t_class WHERE ',' + parentpath + ',' LIKE '%," + cid + ",%') )";

                st_class dal = new st_class();
                DataSet ds = dal.GetList("classid=" + cid + "");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    classname = ds.Tables[0].Rows[0]["classname"].ToString();
                }
            }
            sCommon scom = new sCommon();
            // Pulls only the current pager page, newest id first; totals come back by ref.
            DataSet dt = scom.GetListPage("id", "*", "t_article " + tagWhere, " order by id desc", PageSize, AspNetPager1.CurrentPageIndex, ref RecordCount, ref PageCount);
            rep11.DataSource = dt;
            rep11.DataBind();

            AspNetPager1.RecordCount = RecordCount;
            // The info line is rebuilt from scratch on each bind before the page counts are
            // appended.
            AspNetPager1.CustomInfoHTML = "记录总数：<b>" + AspNetPager1.RecordCount.ToString() + "</b>";
            AspNetPager1.CustomInfoHTML += " 总页数：<b>" + AspNetPager1.PageCount.ToString() + "</b>";
            AspNetPager1.CustomInfoHTML += " 当前页：<font color=\"red\"><b>" + AspNetPager1.CurrentPageIndex.ToString() + "</b></font>";
        }

        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            BindData(classid);
        }
    }
}
