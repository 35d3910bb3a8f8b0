/*
 * Lists photo albums from t_photoalbums page by page, optionally limited to one class and the
 * classes below it. Page_Load reads classid on every request, while pager setup and the first bind
 * run only on the first load. Later page clicks rebind through AspNetPager1_PageChanged, which is
 * raised after Page_Load. BindData sets dl1, the pager counts and the classname field.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Config;

namespace WelvaVan.CMS.Web.themes.cj.ascx
{
	/// <summary>
	///		PhotoAlbums 的摘要说明。
	/// </summary>
	public class PhotoAlbums : System.Web.UI.UserControl
	{
		public string basepath="";
		private int RecordCount=0;
		private int PageCount=0;
		/// <summary>
		/// Twenty albums per page, shared by the pager and the paging query.
		/// </summary>
		private int PageSize=20;
		public string classid="0";
		public string classname="";
		public string title="";
		private string show="";
		protected head head1;
		protected WelvaVan.CMS.Controls.Article Article2;
		protected System.Web.UI.WebControls.DataList dl1;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
		protected WelvaVan.CMS.Controls.Column column1;
		protected WelvaVan.CMS.Controls.Article Article1;
		protected WelvaVan.CMS.Web.Sites.elravel.ascx.foot foot1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(Request["classid"]!=null)
			{
				int requestclassid;
				// Only a value that parses replaces the default, and it is stored in normalised
				// form. So "07" becomes "7", and "abc" leaves classid at "0", which means all
				// classes.
				if(int.TryParse(Request["classid"].ToString(), out requestclassid))
				{
					classid=requestclassid.ToString();
				}
			}
			if(Request["show"]!=null)
			{
				show=Request["show"].ToString();
			}
			if(!this.Page.IsPostBack)
			{
				basepath=WelvaVan.CMS.Config.SysConfig.BasePath;
				AspNetPager1.PageSize=PageSize;
				AspNetPager1.GroupingText="";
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
			st_photo bll=new st_photo();
			string strWhere=" where 1=1";
			if(classid!="0")
			{
				// Wrapping parentpath in commas matches a whole path entry. A class whose path is
				// "0,12" matches classid 12 but not classid 2.
				strWhere=strWhere+" and ( classid="+classid+" or classid in (SELECT classid FROM t_class WHERE ',' + parentpath + ',' LIKE '%,"+classid+",%') )";
			}
	
			sCommon common=new sCommon();
			DataSet ds=common.GetListPage("id","*","t_photoalbums " + strWhere," order by id desc",PageSize,AspNetPager1.CurrentPageIndex,ref RecordCount,ref PageCount);

			dl1.DataSource=ds;
			dl1.DataBind();

			AspNetPager1.RecordCount=RecordCount;
			AspNetPager1.CustomInfoHTML="记录总数：<b>"+AspNetPager1.RecordCount.ToString()+"</b>";
			AspNetPager1.CustomInfoHTML+=" 总页数：<b>"+AspNetPager1.PageCount.ToString()+"</b>";
			AspNetPager1.CustomInfoHTML+=" 当前页：<font color=\"red\"><b>"+AspNetPager1.CurrentPageIndex.ToString()+"</b></font>";
		
			st_class class_bll = new st_class();
			DataSet ds2 = class_bll.GetList("classid="+classid);
			// When no class row matches, classname keeps its empty default.
			if(ds2.Tables[0].Rows.Count>0)
			{
				classname = ds2.Tables[0].Rows[0]["classname"].ToString();
			}
		}

		protected void AspNetPager1_PageChanged(object sender, System.EventArgs e)
		{
			BindData(classid);
		}
	}
}
