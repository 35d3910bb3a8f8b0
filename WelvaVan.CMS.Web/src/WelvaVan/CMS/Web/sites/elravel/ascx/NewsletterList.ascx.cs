/*
 * Lists articles from t_article in dl1, 40 per page with the newest id first, limited to one class
 * and its descendant classes when a numeric classid is given. Page_Load reads classid on every
 * request, but sets up the pager and calls BindData only on the first GET. Later pages arrive
 * through AspNetPager1_PageChanged, which rebinds with the same classid. BindData also fills
 * classname for the markup, and Page.DataBind then evaluates the page's binding expressions.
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
	
	public partial class NewsletterList : System.Web.UI.UserControl
	{
		public string basepath = "";
		private int RecordCount=0;
		private int PageCount=0;
		private int PageSize=40;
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
			// A classid that is not an integer, such as "abc", is replaced here by "0", which
			// drops the class filter so that every article is listed.
			if(!int.TryParse(classid,out cid))
			{
				classid="0";
			}
			
			st_photo photo=new st_photo();
			
			string strWhere=" where 1=1";
			
			if(classid!="0")
			{
				// Padding parentpath with commas makes the match use whole ids only: for classid
				// 5, ",1,5,12," matches '%,5,%' but ",1,15," does not.
				strWhere=strWhere+" and ( classid="+classid+" or classid in (SELECT classid FROM t_class WHERE ',' + parentpath + ',' LIKE '%,"+classid+",%') )";
			}
			
			sCommon common=new sCommon();
			// GetListPage writes the totals into RecordCount and PageCount through ref, so the
			// pager lines below must come after this call.
			DataSet dt=common.GetListPage("id","*","t_article "+strWhere," order by id desc",PageSize,AspNetPager1.CurrentPageIndex,ref RecordCount,ref PageCount);
			
			dl1.DataSource=dt;
			dl1.DataBind(); 
			
			AspNetPager1.RecordCount=RecordCount;
			AspNetPager1.CustomInfoHTML="记录总数：<b>" + AspNetPager1.RecordCount.ToString() + "</b>";
			AspNetPager1.CustomInfoHTML +=" 总页数：<b>" + AspNetPager1.PageCount.ToString() + "</b>";
			AspNetPager1.CustomInfoHTML +=" 当前页：<font color=\"red\"><b>" + AspNetPager1.CurrentPageIndex.ToString() + "</b></font>";
			
			
			st_class sclass=new st_class();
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
