/*
 * Lists the articles of one special topic, 20 per page and newest first, and shows the topic's
 * name. specialid is read on every request so that AspNetPager1_PageChanged can rebind the same
 * topic on a postback. The pager labels are set only on first load. GetPic supplies a default
 * image path for an empty picture value.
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
	
	public partial class Special : System.Web.UI.UserControl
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
				
				AspNetPager1.PageSize=PageSize;
				AspNetPager1.GroupingText ="";
				AspNetPager1.PrevPageText="上一页";
				AspNetPager1.NextPageText="下一页";
				AspNetPager1.FirstPageText="首页";
				AspNetPager1.LastPageText="尾页";
				AspNetPager1.CurrentPageIndex=1;
				AspNetPager1.AlwaysShow=true;
				
				BindData(specialid);
			}
			this.Page.DataBind();
		}
		
		/// <summary>
		/// An empty pic falls back to the default image. A null value is returned unchanged.
		/// </summary>
		public string GetPic(string pic)
		{    
			if(pic=="")
			{
				pic="themes/zenrerix/image/zt2.jpg";
			}
			return pic;
		}
		
		private void BindData(string specialid)
		{ 
			int sid;
			// A non-numeric specialid becomes "0" before it goes into the SQL.
			if(!int.TryParse(specialid,out sid))
			{
				specialid="0";
			}
			
			st_article article=new st_article();
			
			string strWhere=" where specialid="+specialid;
			
			sCommon common=new sCommon();
			// GetListPage is given the key column, the field list, the table with its filter, the
			// order, the page size and the page index. It hands back the totals through
			// RecordCount and PageCount by ref.
			DataSet dt=common.GetListPage("id","*","t_article "+strWhere," order by id desc",PageSize,AspNetPager1.CurrentPageIndex,ref RecordCount,ref PageCount);
			
			rep11.DataSource=dt;
			rep11.DataBind(); 
			// Only RecordCount is passed to the pager here; unlike the other lists, no info text
			// is built.
			AspNetPager1.RecordCount=RecordCount;
			
			
			// specialname stays empty when no special row matches.
			sT_Special sspecial=new sT_Special();
			DataSet specialDs=sspecial.GetList("specialid="+specialid);
			if(specialDs.Tables[0].Rows.Count>0)
			{   
				specialname=specialDs.Tables[0].Rows[0]["specialname"].ToString();
			}
			
		}
		protected void AspNetPager1_PageChanged(object sender, EventArgs e) {
			// Rebinds with the pager's CurrentPageIndex and the specialid that Page_Load took from
			// the request.
			BindData(specialid);
		}
	}
}
