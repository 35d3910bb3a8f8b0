/*
 * Searches article titles in t_article for the txtkeyword query value and shows the matches in
 * rep11, 20 per page with the newest id first, under a URL-paged pager. Results are bound on the
 * first GET only when txtkeyword is present; without it, rep11 stays unbound.
 * AspNetPager1_PageChanged reruns the same search for the pager's new page.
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
	
	public partial class search : System.Web.UI.UserControl
	{
		public string basepath = "";

		
		protected void Page_Load(object sender, System.EventArgs e)
		{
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
				AspNetPager1.UrlPaging=true;
				
				// Only the presence of txtkeyword is checked: an empty value yields like '%%',
				// which matches every non-null title.
				if(Request["txtkeyword"]!=null)
				{
				   BindData(classid);
				}
			}
			this.Page.DataBind();
		}
		
		private int RecordCount=0;
		private int PageCount=0;
		private int PageSize=20; 
		public string classid=""; 
		public string classname="";
		private string keyword="";
		private void BindData(string classid)
		{   
			st_article article=new st_article();
			
			
			string strWhere=" where 1=1 ";
			if(Request["txtkeyword"]!=null)
			{
				keyword=Request["txtkeyword"].ToString(); 
				// Doubling single quotes keeps the keyword inside the quoted literal, so O'Neil
				// becomes 'O''Neil'. A % or _ in the keyword still acts as a LIKE wildcard.
				strWhere=strWhere+" and title like '%"+keyword.Replace("'","''")+"%'"; 
			}
			
			sCommon common=new sCommon();
			DataSet dt=common.GetListPage("id","*","t_article "+strWhere," order by id desc",PageSize,AspNetPager1.CurrentPageIndex,ref RecordCount,ref PageCount);
			
			
			
			rep11.DataSource=dt;
			rep11.DataBind(); 
			
			AspNetPager1.RecordCount=RecordCount;
			AspNetPager1.CustomInfoHTML="记录总数：<b>" + AspNetPager1.RecordCount.ToString() + "</b>";
			AspNetPager1.CustomInfoHTML +=" 总页数：<b>" + AspNetPager1.PageCount.ToString() + "</b>";
			AspNetPager1.CustomInfoHTML +=" 当前页：<font color=\"red\"><b>" + AspNetPager1.CurrentPageIndex.ToString() + "</b></font>";
			
		}
		protected void AspNetPager1_PageChanged(object sender, EventArgs e) {
			BindData(classid);
		}
	}
}
