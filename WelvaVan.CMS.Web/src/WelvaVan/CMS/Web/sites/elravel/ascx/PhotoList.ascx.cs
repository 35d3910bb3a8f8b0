/*
 * Shows the photos of one album from t_photo, one photo per pager page with the newest id first,
 * and fills title with the album's title. Page_Load runs the pager setup and BindData on every
 * request, postbacks included, and then calls Page.DataBind. On a page change,
 * AspNetPager1_PageChanged binds again with the pager's new index after Page_Load has already
 * bound page 1.
 */
using System;
using System.Data;
using System.Web;
using WelvaVan.CMS.SqlServerTask;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
namespace WelvaVan.CMS.Web.Sites.elravel.ascx
{
	
	public partial class PhotoList : System.Web.UI.UserControl
	{
		public string basepath = "";
		private int RecordCount=0;
		private int PageCount=0;
		private int PageSize=1;
		public string albumsid=""; 
		public string title="";
		private string show="";
		protected void Page_Load(object sender, System.EventArgs e)
		{ 
			if(Request["albumsid"]!=null)
			{
				albumsid=Request["albumsid"].ToString();
			}
			if(Request["show"]!=null)
			{
				show=Request["show"].ToString();
			}
				basepath = WelvaVan.CMS.Config.SysConfig.BasePath;
				
				AspNetPager1.PageSize=PageSize;
				AspNetPager1.GroupingText ="";
				AspNetPager1.PrevPageText="上一页";
				AspNetPager1.NextPageText="下一页";
				AspNetPager1.FirstPageText="首页";
				AspNetPager1.LastPageText="尾页";
				// This sits outside any IsPostBack check, so the pager is reset to page 1 on every
				// load; any other page appears only through the later PageChanged rebind.
				AspNetPager1.CurrentPageIndex=1;
				AspNetPager1.AlwaysShow=true;
				
				BindData(albumsid);
			this.Page.DataBind();
		}
		
		private void BindData(string albumsid)
		{ 
			int aid;
			// A missing or non-numeric albumsid becomes "0", which gives " where albumsid=0".
			if(!int.TryParse(albumsid,out aid))
			{
				albumsid="0";
			}
			
			st_photo photo=new st_photo();
			
			string strWhere=" where albumsid="+albumsid;
			
			sCommon common=new sCommon();
			DataSet dt=common.GetListPage("id","*","t_photo "+strWhere," order by id desc",PageSize,AspNetPager1.CurrentPageIndex,ref RecordCount,ref PageCount);
			
			dl1.DataSource=dt;
			dl1.DataBind(); 
			
			AspNetPager1.RecordCount=RecordCount;
			AspNetPager1.CustomInfoHTML="记录总数：<b>" + AspNetPager1.RecordCount.ToString() + "</b>";
			AspNetPager1.CustomInfoHTML +=" 总页数：<b>" + AspNetPager1.PageCount.ToString() + "</b>";
			AspNetPager1.CustomInfoHTML +=" 当前页：<font color=\"red\"><b>" + AspNetPager1.CurrentPageIndex.ToString() + "</b></font>";
			
			
			st_photoAlbums albums=new st_photoAlbums();
			// The album is looked up by its id column, which is the same value the photos store in
			// albumsid.
			DataSet albumDs=albums.GetList("id="+albumsid);
			if(albumDs.Tables[0].Rows.Count>0)
			{   
				title=albumDs.Tables[0].Rows[0]["title"].ToString();
			}
			
		}
		protected void AspNetPager1_PageChanged(object sender, EventArgs e) {
			BindData(albumsid);
		}
	}
}
