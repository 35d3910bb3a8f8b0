/*
 * User control that shows the photos of one album from t_photo, one photo per page, newest id
 * first. Beside them it shows a pager and a summary of the total records, the page count and the
 * current page. The album id is read from the id query value on every request and falls back to
 * "0" when it is not an integer. BindData runs on every load, postbacks included, and the whole
 * page is then data-bound so the markup can use the public fields.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Config;
using WelvaVan.CMS.Model;
namespace WelvaVan.CMS.Web.themes.cj.ascx
{
    public partial class ShowPhoto : System.Web.UI.UserControl
    {
        public string basepath = "";
        public string classid = "";
        public string classname = "";
        public string title = "";
        public string id = "";
        int RecordCount = 0;
        int PageCount = 0;
        int PageSize = 1;
        
        protected void Page_Load(object sender, EventArgs e)
        {
            basepath = SysConfig.BasePath;
            // If id is missing from the request, ToString throws before the integer check is
            // reached.
            id = Request["id"].ToString();
            int albumId;
            // The parsed value only decides whether the text is kept, since id is later
            // concatenated into the WHERE clause. For example, "12abc" becomes "0".
            if (!int.TryParse(id, out albumId))
            {
                id = "0";
            }
            if (!Page.IsPostBack)        //第一次浏览此页
            {
                //设置分页控件的属性
                AspNetPager1.PageSize = PageSize;
                AspNetPager1.GroupingText = "";
                AspNetPager1.PrevPageText = "上一页";
                AspNetPager1.NextPageText = "下一页";
                AspNetPager1.FirstPageText = "首页";
                AspNetPager1.LastPageText = "尾页";
                AspNetPager1.CurrentPageIndex = 1;
                AspNetPager1.AlwaysShow = true;
            }
            // Binding runs on every request, not only the first, so the photo list is rebuilt on
            // postbacks too.
            BindData(id);
            this.Page.DataBind();

        }
        void BindData(string id)
        {

            string sqltext = " where albumsid="+id;

            

            sCommon com = new sCommon();
            DataSet ds = com.GetListPage("id", "*", "t_photo " + sqltext, " order by id desc", PageSize, AspNetPager1.CurrentPageIndex, ref RecordCount, ref PageCount);
            dl1.DataSource = ds;
            dl1.DataBind();
            AspNetPager1.RecordCount = RecordCount;
            // The first assignment replaces the summary and the next two append to it. PageCount
            // is the pager's own value from RecordCount and PageSize, e.g. 7 photos at 1 per page
            // gives 7 pages.
            AspNetPager1.CustomInfoHTML = "记录总数：<b>" + AspNetPager1.RecordCount.ToString() + "</b>";
            AspNetPager1.CustomInfoHTML += " 总页数：<b>" + AspNetPager1.PageCount.ToString() + "</b>";
            AspNetPager1.CustomInfoHTML += " 当前页：<font color=\"red\"><b>" + AspNetPager1.CurrentPageIndex.ToString() + "</b></font>";



        }
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            BindData(id);
        }

        
    }
}
