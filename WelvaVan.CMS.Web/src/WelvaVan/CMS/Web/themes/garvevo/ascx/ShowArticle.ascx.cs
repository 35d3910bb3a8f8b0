/*
 * Shows one article and its class name on every request, postbacks included, and makes no
 * Page.DataBind call of its own. The article id is parsed first. The article row is then bound to
 * rep1, and its classid drives a lookup of classname.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Config;

namespace WelvaVan.CMS.Web.themes.garvevo.ascx
{
	/// <summary>
	///		ShowArticle 的摘要说明。
	/// </summary>
	public class ShowArticle : System.Web.UI.UserControl
	{
		public string basepath="";
		public string classname="";
		protected head head1;
		protected module module1;
		protected System.Web.UI.WebControls.Repeater rep1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			basepath=SysConfig.BasePath;
			string id=Convert.ToString(Request["id"]);
			BindData(id);
		}

		private void BindData(string id)
		{
			int articleid;
			// A missing or non-numeric id returns before rep1 is bound at all.
			if(!int.TryParse(id, out articleid))
			{
				return;
			}
			st_article bll=new st_article();
			DataSet ds=bll.GetList("id="+articleid);
			rep1.DataSource=ds;
			rep1.DataBind();
			if(ds.Tables[0].Rows.Count==0)
			{
				return;
			}
			string classid=ds.Tables[0].Rows[0]["classid"].ToString();
			st_class class_bll = new st_class();
			DataSet ds2 = class_bll.GetList("classid="+classid);
			if(ds2.Tables[0].Rows.Count>0)
			{
				classname = ds2.Tables[0].Rows[0]["classname"].ToString();
			}
		}
	}
}
