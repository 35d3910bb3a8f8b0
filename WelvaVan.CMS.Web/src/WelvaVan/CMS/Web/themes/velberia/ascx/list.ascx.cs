/*
 * Lists the articles of one category a page at a time in a repeater with a pager, and looks up the
 * category's name. Page_Load reads classid on every request, but it sets up the pager and binds
 * only on the first load. Later pages arrive as postbacks through AspNetPager1_PageChanged, which
 * rebinds with the same classid. BindData writes classname for the markup. basepath is set only on
 * the first load, so it stays empty on postbacks.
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

namespace WelvaVan.CMS.Web.themes.velberia.ascx
{
    public partial class list : System.Web.UI.UserControl
    {
        public string basepath = "";
        /// <summary>
        /// RecordCount and PageCount are passed by ref to GetListPage on each bind.
        /// </summary>
        private int RecordCount = 0;
        private int PageCount = 0;
        private int PageSize = 20;
        private string classid="";
        public string classname = "";


        protected void Page_Load(object sender, EventArgs e)
        {

            if (Request["classid"] != null)
            {
                classid = Request["classid"].ToString();
            }

            if (!Page.IsPostBack)
            {
                basepath = WelvaVan.CMS.Config.SysConfig.BasePath;
                AspNetPager1.PageSize = PageSize;
                AspNetPager1.GroupingText = "";
                AspNetPager1.PrevPageText = "上一页";
                AspNetPager1.NextPageText = "下一页";
                AspNetPager1.FirstPageText = "首页";
                AspNetPager1.LastPageText = "尾页";
                AspNetPager1.ShowInputBox = Wuqi.Webdiyer.ShowInputBox.Always;
                AspNetPager1.CurrentPageIndex = 1;
                AspNetPager1.AlwaysShow = true;
                BindData(classid);

            }
        }

        #region 绑定文章数据
        /// <summary>
        /// 绑定文章数据
        /// </summary>
        private void BindData(string classid)
        {
            //设置绑定数据源
            st_article dal = new st_article();

            int id;
            // A missing or non-numeric classid leaves id at 0, so only an integer reaches the SQL
            // text and the list queries category 0.
            int.TryParse(classid, out id);
           DataSet articleDs = new sCommon().GetListPage("id", "*", "t_article where classid=" + id, " order by id desc", PageSize, AspNetPager1.CurrentPageIndex, ref RecordCount, ref PageCount);
            rep1.DataSource = articleDs;
            //绑定到表格
            rep1.DataBind();

            //分页
            AspNetPager1.RecordCount = RecordCount;
            // The pager's PageCount follows from the RecordCount set just above and from PageSize:
            // 45 records at 20 per page give 3 pages.
            AspNetPager1.CustomInfoHTML = "记录总数：<b>" + AspNetPager1.RecordCount.ToString() + "</b>";
            AspNetPager1.CustomInfoHTML += " 总页数：<b>" + AspNetPager1.PageCount.ToString() + "</b>";
            AspNetPager1.CustomInfoHTML += " 当前页：<font color=\"red\"><b>" + AspNetPager1.CurrentPageIndex.ToString() + "</b></font>";


            //获得栏目名称
            st_class classDal = new st_class();
            DataSet ds = classDal.GetList("classid=" + id);
            if (ds.Tables[0].Rows.Count > 0)
            {
                classname = ds.Tables[0].Rows[0]["classname"].ToString(); 
   
            }
        }
        #endregion

        /// <summary>
        /// 分页事件
        /// </summary>
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            // In this postback, Page_Load has already reread classid from the request and the
            // pager has moved CurrentPageIndex, so this shows the chosen page.
            BindData(classid);
        }
    }
}
