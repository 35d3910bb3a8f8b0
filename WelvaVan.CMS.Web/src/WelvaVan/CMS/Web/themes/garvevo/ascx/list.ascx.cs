/*
 * Lists articles page by page, either from one class or from all classes. Page_Load reads classid
 * on every request, but it sets up the pager and binds only on the first load. Page clicks come
 * back as postbacks and rebind through AspNetPager1_PageChanged, raised after Page_Load. No
 * Page.DataBind call is made here.
 */
using System;
using System.Data;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Config;

namespace WelvaVan.CMS.Web.themes.garvevo.ascx
{
    public class list : System.Web.UI.UserControl
    {
        protected head head1;
        protected module module1;
        protected global::System.Web.UI.WebControls.Repeater rep1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;

        public string basepath = "";
        private int RecordCount = 0;
        private int PageCount = 0;
        private int PageSize = 20;
        /// <summary>
        /// Raw request text; parsing happens in BindData.
        /// </summary>
        private string classid = "";
        public string classname = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            //获取参数
            if (Request["classid"] != null)
            {
                classid = Request["classid"].ToString();
            }

            //载入参数
            if (!this.IsPostBack)
            {
                basepath = SysConfig.BasePath;
                //设置分页
                AspNetPager1.PageSize = PageSize;

                AspNetPager1.GroupingText = "";
                AspNetPager1.PrevPageText = "上一页";
                AspNetPager1.NextPageText = "下一页";
                AspNetPager1.FirstPageText = "首页";
                AspNetPager1.LastPageText = "尾页";
                AspNetPager1.ShowInputBox = Wuqi.Webdiyer.ShowInputBox.Always;//总是显示
                AspNetPager1.CurrentPageIndex = 1;
                AspNetPager1.AlwaysShow = true;

                //设置当前分类

                BindData(classid);
            }
        }

        private void BindData(string classid)
        {

            st_article bll = new st_article();
            DataSet ds = null;
            int classidValue;
            // TryParse yields 0 for non-numeric text, so classid=abc lists the articles with
            // classid 0. The branches below test whether the query value exists, not whether it
            // parsed.
            int.TryParse(classid, out classidValue);
            if (Request["classid"] != null)
            {
                ds = new sCommon().GetListPage("id", "*", "t_article where classid=" + classidValue, " order by id desc", PageSize, AspNetPager1.CurrentPageIndex, ref RecordCount, ref PageCount);
            }
            else
            {
                // Without a classid in the request, every article is listed, newest id first.
                ds = new sCommon().GetListPage("id", "*", "t_article where 1=1 ", " order by id desc", PageSize, AspNetPager1.CurrentPageIndex, ref RecordCount, ref PageCount);
            }
            rep1.DataSource = ds;
            rep1.DataBind();
            // The pager gets RecordCount before the info text is built, since that text reads the
            // pager's PageCount. For example, 45 articles at 20 per page show 3 pages.
            AspNetPager1.RecordCount = RecordCount;
            AspNetPager1.CustomInfoHTML = "记录总数：<b>" + AspNetPager1.RecordCount.ToString() + "</b>";
            AspNetPager1.CustomInfoHTML += " 总页数：<b>" + AspNetPager1.PageCount.ToString() + "</b>";
            AspNetPager1.CustomInfoHTML += " 当前页：<font color=\"red\"><b>" + AspNetPager1.CurrentPageIndex.ToString() + "</b></font>";
            st_class classbll = new st_class();
            if (Request["classid"] != null)
            {
                DataSet cDs = classbll.GetList("classid=" + classidValue);
                if (cDs.Tables[0].Rows.Count > 0)
                {
                    classname = cDs.Tables[0].Rows[0]["classname"].ToString();
                }
            }
            else
            {
                // With no classid, classname gets the fixed all-items label instead of a class
                // lookup.
                classname = "全部信息";
            }
        }

        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            BindData(classid);
        }

    }
}
