/*
 * Lists articles page by page, either all of them or one class together with the classes beneath
 * it. Page_Load reads classid on every request, but it configures the pager and binds only on the
 * first load. Later page clicks come back as postbacks and reach BindData through
 * AspNetPager1_PageChanged, which ASP.NET raises after Page_Load. BindData fills dl1, the pager
 * counts and the classname field.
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
    public partial class NewsletterList : System.Web.UI.UserControl
    {
        public string basepath = "";
        int RecordCount = 0;
        int PageCount = 0;
        /// <summary>
        /// Forty rows per page, given both to the pager and to the paging query.
        /// </summary>
        int PageSize = 40;
        public string classid = "0";
        public string classname = "";
        public string title = "";
        string show = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request["classid"] != null)
            {
                classid = Request["classid"].ToString();
                int parsedClassId;
                // A non-numeric classid falls back to "0", which BindData treats as no class
                // filter; a value that parses is kept as it was sent.
                if (!int.TryParse(classid, out parsedClassId))
                {
                    classid = "0";
                }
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
                BindData(classid);
            }
            this.Page.DataBind();

        }
        void BindData(string classid)
        {

            st_photo photo = new st_photo();
            string sqltext = " where 1=1";
            if (classid != "0")
            {
                // The commas around parentpath make the LIKE match whole path entries only. For
                // classid 3, a parentpath of "0,3,12" becomes ",0,3,12," and matches "%,3,%",
                // while "0,13" does not match.
                sqltext += " and ( classid=" + classid + " or classid in (SELECT classid FROM t_class WHERE ',' + parentpath + ',' LIKE '%," + classid + ",%') )";
            }
           

            sCommon com = new sCommon();
            DataSet ds = com.GetListPage("id", "*", "t_article " + sqltext, " order by id desc", PageSize, AspNetPager1.CurrentPageIndex, ref RecordCount, ref PageCount);
            dl1.DataSource = ds;
            dl1.DataBind();
            // RecordCount goes to the pager before the info text is built, because that text reads
            // the pager's own PageCount rather than the local one.
            AspNetPager1.RecordCount = RecordCount;
            AspNetPager1.CustomInfoHTML = "记录总数：<b>" + AspNetPager1.RecordCount.ToString() + "</b>";
            AspNetPager1.CustomInfoHTML += " 总页数：<b>" + AspNetPager1.PageCount.ToString() + "</b>";
            AspNetPager1.CustomInfoHTML += " 当前页：<font color=\"red\"><b>" + AspNetPager1.CurrentPageIndex.ToString() + "</b></font>";


            st_class sclass = new st_class();
            DataSet ds1 = sclass.GetList("classid=" + classid);
            if (ds1.Tables[0].Rows.Count > 0)
            {
                classname = ds1.Tables[0].Rows[0]["classname"].ToString();
            }
        }
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            BindData(classid);
        }
    }
}
