/*
 * Shows the photos of the album whose id comes in the id query value, one per pager page with the
 * newest first, in dl1. Page_Load reads id and the base path on every request and configures the
 * pager only on the first GET. It binds on every request, and AspNetPager1_PageChanged then
 * rebinds for the chosen page.
 */
using System;
using System.Data;
using System.Web;
using WelvaVan.CMS.Config;
using WelvaVan.CMS.Model;
using WelvaVan.CMS.BLL;
using WelvaVan.CMS.Controls;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Template;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
namespace WelvaVan.CMS.Web.Sites.elravel.ascx
{
	
	public partial class ShowPhoto : System.Web.UI.UserControl
	{
		public string basepath = "";
	 
		public string classid="";
		
		public string classname="";
		
		public string title="";
		
		public string id="";
		
		private int RecordCount=0;
		private int PageCount=0;
		/// <summary>
		/// A PageSize of 1 makes each pager page a single photo, so RecordCount equals the album's
		/// photo count.
		/// </summary>
		private int PageSize=1;
		protected void Page_Load(object sender, System.EventArgs e)
		{
			basepath = WelvaVan.CMS.Config.SysConfig.BasePath;
				
				// No null check comes before ToString, so a request without an id value throws a
				// NullReferenceException here.
				id=Request["id"].ToString();
				
				
				
				if(!this.Page.IsPostBack)
				{	   
					
					

				AspNetPager1.PageSize=PageSize;
				AspNetPager1.GroupingText ="";
				AspNetPager1.PrevPageText="上一页";
				AspNetPager1.NextPageText="下一页";
				AspNetPager1.FirstPageText="首页";
				AspNetPager1.LastPageText="尾页";
				AspNetPager1.CurrentPageIndex=1;
				AspNetPager1.AlwaysShow=true;
				
				}
				BindData(id);
				
				this.Page.DataBind();
		}
		
		#region 绑定数据
		
		private void BindData(string id)
		{    
			int albumsid;
			// The id is treated as an album id: "7" selects photos with albumsid 7, and a
			// non-numeric value becomes "0".
			if(!int.TryParse(id,out albumsid))
			{
				id="0";
			}
			
			string strWhere=" where albumsid="+id;
			
			sCommon common=new sCommon();
			DataSet dt=common.GetListPage("id","*","t_photo "+strWhere," order by id desc",PageSize,AspNetPager1.CurrentPageIndex,ref RecordCount,ref PageCount);
			
			dl1.DataSource=dt;
			dl1.DataBind(); 
			
			AspNetPager1.RecordCount=RecordCount;
			AspNetPager1.CustomInfoHTML="记录总数：<b>" + AspNetPager1.RecordCount.ToString() + "</b>";
			AspNetPager1.CustomInfoHTML +=" 总页数：<b>" + AspNetPager1.PageCount.ToString() + "</b>";
			AspNetPager1.CustomInfoHTML +=" 当前页：<font color=\"red\"><b>" + AspNetPager1.CurrentPageIndex.ToString() + "</b></font>";
			
		}
		#endregion
		protected void AspNetPager1_PageChanged(object sender, EventArgs e) {
			BindData(id);
		}
	}
}
