/*
 * Shows the photos of one album one per page, together with the album's title. Page_Load sets up
 * the pager and calls BindData on every request, postbacks included, so each request first binds
 * page 1. A page click then rebinds through AspNetPager1_PageChanged, raised after Page_Load,
 * using the index the pager holds at that point. Page.DataBind also runs on every request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.Controls;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Config;

using System.Xml.XPath;

namespace WelvaVan.CMS.Web.themes.cj.ascx
{
    public class PhotoList : System.Web.UI.UserControl
    {
        protected head head1;
        protected System.Web.UI.WebControls.DataList dl1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
        protected WelvaVan.CMS.Web.Sites.elravel.ascx.foot foot1;

        public string basepath = "";
        private int RecordCount = 0;
        private int PageCount = 0;
        /// <summary>
        /// One row per page, so the pager steps through an album photo by photo and RecordCount
        /// equals the photo count.
        /// </summary>
        private int PageSize = 1;
        public string albumsid = "";
        public string title = "";
        private string show = "";


        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request["albumsid"] != null)
            {
                albumsid = Request["albumsid"].ToString();
            }
            if (Request["show"] != null)
            {
                show = Request["show"].ToString();
            }
            basepath = SysConfig.BasePath;
            this.AspNetPager1.PageSize = PageSize;
            this.AspNetPager1.GroupingText = "";
            this.AspNetPager1.PrevPageText = "上一页";
            this.AspNetPager1.NextPageText = "下一页";
            this.AspNetPager1.FirstPageText = "首页";
            this.AspNetPager1.LastPageText = "尾页";
            this.AspNetPager1.CurrentPageIndex = 1;
            this.AspNetPager1.AlwaysShow = true;
            BindData(albumsid);
            this.Page.DataBind();
        }

        private void BindData(string albumsid)
        {
            int nAlbumsId;
            // TryParse leaves nAlbumsId at 0 for missing or non-numeric text, so "x" queries
            // albumsid=0. Only the local copy is normalised; the albumsid field keeps the raw
            // request text and is parsed again on each call.
            int.TryParse(albumsid, out nAlbumsId);
            albumsid = nAlbumsId.ToString();
            st_photo photo = new st_photo();
            string _strWhere = " where albumsid=" + albumsid;
            sCommon common = new sCommon();
            DataSet ds = common.GetListPage("id", "*", "t_photo " + _strWhere, " order by id desc", PageSize, this.AspNetPager1.CurrentPageIndex, ref RecordCount, ref PageCount);

            dl1.DataSource = ds;
            dl1.DataBind();
            // The pager's RecordCount is set before the info text because that text reads the
            // pager's PageCount. With PageSize 1 and 8 photos, it shows 8 pages.
            this.AspNetPager1.RecordCount = RecordCount;
            this.AspNetPager1.CustomInfoHTML = "记录总数：<b>" + this.AspNetPager1.RecordCount.ToString() + "</b>";
            this.AspNetPager1.CustomInfoHTML += " 总页数：<b>" + this.AspNetPager1.PageCount.ToString() + "</b>";
            this.AspNetPager1.CustomInfoHTML += " 当前页：<font color=\"red\"><b>" + this.AspNetPager1.CurrentPageIndex.ToString() + "</b></font>";

            st_photoAlbums albums = new st_photoAlbums();
            DataSet d = albums.GetList("id=" + albumsid);
            // An unknown album leaves title at its empty default.
            if (d.Tables[0].Rows.Count > 0)
            {
                title = d.Tables[0].Rows[0]["title"].ToString();
            }
        }

        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            BindData(albumsid);
        }

    }
}
