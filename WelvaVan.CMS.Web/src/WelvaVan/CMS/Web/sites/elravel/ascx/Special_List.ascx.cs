/*
 * Lists special topics from t_special with the newest specialid first, and under each one up to
 * three of its articles. BindData fills the repspecial repeater. repspecial_ItemDataBound then
 * runs once per row to bind that row's nested article repeater. Binding happens only on the first
 * GET.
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
	
	public partial class Special_List : System.Web.UI.UserControl
	{
		public string basepath = "";
		private int RecordCount=0;
		private int PageCount=0;
		private int PageSize=20;
		public string specialid="";
		public string specialname="";
		private string show="";
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(Request["specialid"]!=null)
			{
				specialid=Request["specialid"].ToString();
			}
			if(Request["show"]!=null)
			{
				show=Request["show"].ToString();
			}
			if(!this.Page.IsPostBack)
			{    
				basepath = WelvaVan.CMS.Config.SysConfig.BasePath;
				
				BindData(specialid);
			}
			this.Page.DataBind();
		}
		
		private void BindData(string specialid)
		{ 
			st_article article=new st_article();
			
			string strWhere=" where 1=1";
			
			sCommon common=new sCommon();
			// The page index is fixed at 1, so only the first 20 specials are listed, including
			// when AspNetPager1_PageChanged calls this method again.
			DataSet dt=common.GetListPage("specialid","*","t_special "+strWhere," order by specialid desc",PageSize,1,ref RecordCount,ref PageCount);
			
			repspecial.DataSource=dt;
			repspecial.DataBind(); 
			
		}
		protected void AspNetPager1_PageChanged(object sender, EventArgs e) {
			BindData(specialid); 
		}
		
		protected void repspecial_ItemDataBound(object sender,RepeaterItemEventArgs e)
		{
			 st_article article=new st_article();
			 // Header, footer and separator items carry no data row, so only Item and
			 // AlternatingItem rows get articles.
			 if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			 {
			    DataRowView rowv=(DataRowView)e.Item.DataItem;
			    string special_id=rowv["specialid"].ToString();
			    Repeater rep=(Repeater)e.Item.FindControl("reparticle");
			    if(rep!=null)
			    {
			    	// Fetches up to 3 articles whose specialid equals this row's id; their order
			    	// is left to GetListByTop.
			    	DataSet articles=article.GetListByTop("specialid="+special_id,3);
			    	rep.DataSource=articles;
			    	rep.DataBind();
			    }
			 }
			 
		}
	}
}
