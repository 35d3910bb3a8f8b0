/*
 * Lists articles from t_article in rep11, 20 per page with the newest id first. The list can be
 * limited to recommended articles, and to one class together with its descendant classes.
 * Page_Load reads classid and commend on each request. On the first GET it configures the pager,
 * asks the template engine to build Literal1's content from the classid, and binds.
 * AspNetPager1_PageChanged rebinds with the pager's new index, and BindData also looks up
 * classname for the markup.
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
	
	public partial class list : System.Web.UI.UserControl
	{
		public string basepath = "";

		
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(Request["classid"]!=null)
			{
				classid=Request["classid"].ToString();
			}
			if(Request["commend"]!=null)
			{
				commend=Request["commend"].ToString(); 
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
				// UrlPaging makes the pager's links carry the page number in the URL instead of
				// posting back.
				AspNetPager1.UrlPaging=true;
				
				Literal1.Text=WelvaVan.CMS.Template.Engine.GetClass(classid);
				BindData(classid);
			}
			this.Page.DataBind();
		}
		
		private int RecordCount=0;
		private int PageCount=0;
		private int PageSize=20; 
		public string classid=""; 
		public string classname="";
		private string keyword="";
		private string commend="0";
		
		private void BindData(string classid)
		{   
			st_article article=new st_article();
			
			string strWhere=" where 1=1 ";
			
			// The mere presence of commend turns the filter on: commend=0 in the query still adds
			// "commend=1".
			if(Request["commend"]!=null)
			{
				commend=Request["commend"].ToString();
				strWhere=strWhere+" and commend=1"; 
			}

			int cid;
			// The class filter needs a classid query value that is non-empty and parses as an
			// integer; an empty, absent or "x" value lists every class.
			if(!string.IsNullOrEmpty(Request["classid"]) && int.TryParse(classid,out cid))
			{    
				
                // With classid 8, a parentpath "1,8" becomes ",1,8," and matches '%,8,%', so
                // descendants of class 8 are included.
                strWhere=strWhere+" and ( classid="+classid+" or classid in (SELECT classid FROM t_class WHERE ',' + parentpath + ',' LIKE '%,"+classid+",%') )";
				
				 st_class sclass=new st_class();
				DataSet classDs=sclass.GetList("classid="+classid);
				if(classDs.Tables[0].Rows.Count>0)
				{   
					classname=classDs.Tables[0].Rows[0]["classname"].ToString();
				}
				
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
