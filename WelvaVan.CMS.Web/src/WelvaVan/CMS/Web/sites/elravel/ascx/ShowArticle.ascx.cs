/*
 * Shows one article chosen by the id query value and counts the view. On first load BindData reads
 * the article row and binds it to rep1. It fills title, classid and classname for the markup's
 * data-binding expressions, then raises the article's view total.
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
namespace WelvaVan.CMS.Web.Sites.elravel.ascx
{
	
	public partial class ShowArticle : System.Web.UI.UserControl
	{
		public string basepath = "";
	 
		public string classid="";
		
		public string classname="";
		
		public string title="";
		
		public string id="";
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				basepath = WelvaVan.CMS.Config.SysConfig.BasePath;
				
				id=Convert.ToString(Request["id"]);
				
				BindData(id);
			}
			this.Page.DataBind();
		}
		
		#region 绑定数据
		
		private void BindData(string id)
		{    
			int articleid;
			// A non-numeric id leaves the page unbound and skips the view count.
			if(!int.TryParse(id,out articleid))
			{
				return;
			}
			
			st_article article=new st_article();
			
			// The id has already parsed as an integer, so this filter is a plain numeric
			// comparison.
			DataSet dt=article.GetList("id="+id);
			
			if(dt.Tables[0].Rows.Count>0)
			{   
				title=dt.Tables[0].Rows[0]["title"].ToString();
			}
			rep1.DataSource=dt;
			rep1.DataBind();
			
			 
			// An id with no article still binds an empty repeater above, but it skips the class
			// lookup and the view count.
			if(dt.Tables[0].Rows.Count==0)
			{
				return;
			}
			classid=dt.Tables[0].Rows[0]["classid"].ToString();
			
			
			Literal1.Text=Engine.GetClass(classid);
			
			st_class sclass=new st_class();
			DataSet classDs=sclass.GetList("classid="+classid);
			if(classDs.Tables[0].Rows.Count>0)
			{   
				classname=classDs.Tables[0].Rows[0]["classname"].ToString();
			}
			
			
			
			
			// The view count rises once per first load; postbacks do not count.
			article.UpdateTotalViews(id);
		}
		#endregion
	}
}
