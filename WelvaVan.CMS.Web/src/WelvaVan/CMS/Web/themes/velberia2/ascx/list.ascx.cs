/*
 * Shows one page of articles for a class and its descendant classes, newest id first, with an
 * AspNetPager. BindData builds the where clause, asks sCommon.GetListPage for the current page of
 * t_article, binds rep1 and writes the record count, page count and current page into the pager's
 * info text, then looks up classname from st_class. The first load sets up the pager before
 * binding, and each page change binds again with the classid read in Page_Load.
 */
using System;
using System.Data;
namespace WelvaVan.CMS.Web.themes.velberia2.ascx
{

    public class list : System.Web.UI.UserControl
    {
        protected head head1;
        protected System.Web.UI.WebControls.Repeater rep1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
        protected WelvaVan.CMS.Controls.Column column1;
        protected foot foot1;

        public string basepath = "";
        private int RecordCount = 0;
        private int PageSize = 8;
        /// <summary>
        /// Read from the request on every load, so a page change still filters by the same class.
        /// </summary>
        public string classid = "";
        public string classname = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request["classid"] != null)
            {
                classid = Request["classid"].ToString();
            }
            if (!this.Page.IsPostBack)
            {
                //更新连接
                basepath = WelvaVan.CMS.Config.SysConfig.BasePath;
                AspNetPager1.PageSize = this.PageSize;
                AspNetPager1.GroupingText = "";
                AspNetPager1.PrevPageText = "上一页";
                AspNetPager1.NextPageText = "下一页";
                AspNetPager1.FirstPageText = "首页";
                AspNetPager1.LastPageText = "尾页";
                AspNetPager1.ShowInputBox = Wuqi.Webdiyer.ShowInputBox.Always;
                AspNetPager1.CurrentPageIndex = 1;
                AspNetPager1.AlwaysShow = true;
                BindData(classid);
                // Page.DataBind evaluates the page's binding expressions after BindData has filled
                // classname.
                Page.DataBind();
            }
        }
        private void BindData(string classid)
        {
            int classidValue;
            // A classid that does not parse becomes "0", so only an integer's text reaches the SQL
            // below.
            classid = int.TryParse(classid, out classidValue) ? classidValue.ToString() : "0";
            WelvaVan.CMS.SqlServerTask.st_article article = new SqlServerTask.st_article();
            string strWhere = " where 1=1 ";
            if (!string.IsNullOrEmpty(Request["classid"]))
            {
                // A class matches itself or any class whose comma-wrapped parentpath contains it:
                // with classid 7, parentpath 1,7,12 becomes ,1,7,12, and matches '%,7,%', while
                // 1,17 would not.
                strWhere = strWhere + " and ( classid=" + classid + " or classid in (SELECT classid FROM t_class WHERE ',' + parentpath + ',' LIKE '%," + classid + ",%') )";
            }
            WelvaVan.CMS.SqlServerTask.sCommon dal = new SqlServerTask.sCommon();

            // The same variable receives both ref values, so RecordCount holds whichever one is
            // written last.
            DataSet ds = dal.GetListPage("id", "*", "t_article " + strWhere, " order by id desc", PageSize, AspNetPager1.CurrentPageIndex, ref RecordCount, ref RecordCount);
            rep1.DataSource = ds;
            rep1.DataBind();
            AspNetPager1.RecordCount = RecordCount;
            AspNetPager1.CustomInfoHTML = "记录总数：<b>" + this.AspNetPager1.RecordCount + "</b>";
            // PageCount is read after RecordCount is set, so 17 records at 8 per page show 3
            // pages.
            AspNetPager1.CustomInfoHTML += " 总页数：<b>" + this.AspNetPager1.PageCount + "</b>";
            AspNetPager1.CustomInfoHTML += " 当前页：<font color=\"red\"><b>" + this.AspNetPager1.CurrentPageIndex + "</b></font>";
            if (Request["classid"] != null)
            {
                WelvaVan.CMS.SqlServerTask.st_class cs = new SqlServerTask.st_class();
                DataSet dss = cs.GetList("classid=" + classid);
                if (dss.Tables[0].Rows.Count > 0)
                {
                    classname = dss.Tables[0].Rows[0]["classname"].ToString();

                }
            }
        }
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            BindData(classid);
        }
    }
}
