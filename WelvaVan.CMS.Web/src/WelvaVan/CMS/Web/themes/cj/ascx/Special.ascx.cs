/*
 * Lists the articles of one special topic page by page and looks up the topic's name. Page_Load
 * reads specialid on every request, but it configures the pager and binds only on the first load.
 * Later page clicks come back as postbacks and are handled by AspNetPager1_PageChanged after
 * Page_Load. GetPic supplies a fallback image path when a picture value is empty.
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

namespace WelvaVan.CMS.Web.themes.cj.ascx
{
    public partial class Special : System.Web.UI.UserControl
    {
        public string basepath = "";
        private int RecordCount = 0;
        private int PageCount = 0;
        private int PageSize = 20;
        public string specialid = "";
        public string specialname = "";
        private string show="";


        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request["specialid"] != null)
            {
                // Kept as raw text, because BindData parses it on every call.
                specialid = Request["specialid"].ToString();
            }
            if (Request["show"] != null)
            {
                show = Request["show"].ToString();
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
                AspNetPager1.CurrentPageIndex = 1;
                AspNetPager1.AlwaysShow = true;
                BindData(specialid);

            }
            this.Page.DataBind();
        }

        /// <summary>
        /// Only an exact empty string is swapped for the default image path; null or whitespace is
        /// returned unchanged.
        /// </summary>
        public string GetPic(string pic)
        {
            if (pic == "")
            {
                pic = "themes/cj/image/zt2.jpg";
            }
            return pic; 
        }

        #region 绑定文章数据
        /// <summary>
        /// 绑定文章数据
        /// </summary>
        private void BindData(string specialid)
        {
            //设置绑定数据源
            st_article dal = new st_article();

            int id;
            // TryParse yields 0 on failure, so "abc" lists articles with specialid=0 and looks up
            // topic 0.
            int.TryParse(specialid, out id);
            string strWhere = " where specialid=" + id;
            sCommon Common = new sCommon();
            DataSet ds1 = Common.GetListPage("id", "*", "t_article " + strWhere, " order by id desc", PageSize, AspNetPager1.CurrentPageIndex, ref RecordCount, ref PageCount);
            rep11.DataSource = ds1;
            //绑定到表格
            rep11.DataBind();
            // Only the record count is handed to the pager here, and no info text is set.
            AspNetPager1.RecordCount = RecordCount;

            #region 获得专题名称

            sT_Special specialDal=new sT_Special();
            DataSet ds2 = specialDal.GetList("specialid=" + id);
            // If the topic row is missing, specialname keeps its empty default.
            if (ds2.Tables[0].Rows.Count > 0)
            {
                specialname = ds2.Tables[0].Rows[0]["specialname"].ToString(); 

            }

            #endregion
        }
        #endregion

        /// <summary>
        /// 分页
        /// </summary>
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            BindData(specialid);
        }
    }
}
