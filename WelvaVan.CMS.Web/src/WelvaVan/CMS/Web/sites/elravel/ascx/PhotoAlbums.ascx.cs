/*
 * Pages through photo albums in t_photoalbums, 20 per page with the newest id first, bound to dl1.
 * The class filter, pager setup and classname lookup follow the same path as the article list.
 * Page_Load reads classid on every request but configures the pager and binds only on the first
 * GET. AspNetPager1_PageChanged rebinds using the pager's new CurrentPageIndex.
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
	
	public partial class PhotoAlbums : System.Web.UI.UserControl
	{
		public string basepath = "";
		private int RecordCount=0;
		private int PageCount=0;
		private int PageSize=20;
		public string classid="0"; 
		public string classname="";
		public string title="";
		private string show="";
		protected void Page_Load(object sender, System.EventArgs e)
		{ 
			if(Request["classid"]!=null)
			{
				classid=Request["classid"].ToString();
			}
			if(Request["show"]!=null)
			{
				show=Request["show"].ToString();
			}
			if(!this.Page.IsPostBack)
			{   
				basepath = WelvaVan.CMS.Config.SysConfig.BasePath;
				
				AspNetPager1.PageSize=PageSize;
				AspNetPager1.GroupingText ="";
				AspNetPager1.PrevPageText="上一页";
				AspNetPager1.NextPageText="下一页";
				AspNetPager1.FirstPageText="首页";
				AspNetPager1.LastPageText="尾页";
				AspNetPager1.CurrentPageIndex=1;
				AspNetPager1.AlwaysShow=true;
				
				BindData(classid);
			}
			this.Page.DataBind();
		}
		
		private void BindData(string classid)
		{ 
			int cid;
			// A non-numeric classid falls back to "0", which means no class filter and every album
			// is listed.
			if(!int.TryParse(classid,out cid))
			{
				classid="0";
			}
			
			st_photo photo=new st_photo();
			
			string strWhere=" where 1=1";
			
			if(classid!="0")
			{
				// Commas around parentpath restrict the LIKE to whole ids: classid 3 matches
				// parentpath "2,3" (tested as ",2,3,") but not "13".
				strWhere=strWhere+" and ( classid="+classid+" or classid in (SELECT classid FROM t_class WHERE ',' + parentpath + ',' LIKE '%,"+classid+",%') )";
			}
			
			sCommon common=new sCommon();
			DataSet dt=common.GetListPage("id","*","t_photoalbums "+strWhere," order by id desc",PageSize,AspNetPager1.CurrentPageIndex,ref RecordCount,ref PageCount);
			
			dl1.DataSource=dt;
			dl1.DataBind(); 
			
			// The page total shown in the info text is the pager's own PageCount, derived from
			// RecordCount and PageSize: 45 albums at 20 per page gives 3.
			AspNetPager1.RecordCount=RecordCount;
			AspNetPager1.CustomInfoHTML="记录总数：<b>" + AspNetPager1.RecordCount.ToString() + "</b>";
			AspNetPager1.CustomInfoHTML +=" 总页数：<b>" + AspNetPager1.PageCount.ToString() + "</b>";
			AspNetPager1.CustomInfoHTML +=" 当前页：<font color=\"red\"><b>" + AspNetPager1.CurrentPageIndex.ToString() + "</b></font>";
			
			
			st_class sclass=new st_class();
			// With classid "0" this looks up classid=0; classname stays empty when no row comes
			// back.
			DataSet classDs=sclass.GetList("classid="+classid);
			if(classDs.Tables[0].Rows.Count>0)
			{   
				classname=classDs.Tables[0].Rows[0]["classname"].ToString();
			}
			
		}
		protected void AspNetPager1_PageChanged(object sender, EventArgs e) {
			BindData(classid);
		}
	}
}
