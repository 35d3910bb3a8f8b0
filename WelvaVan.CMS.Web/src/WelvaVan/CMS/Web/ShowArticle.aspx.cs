/*
 * Loads showarticle.ascx from the site folder named by the "sitedir" app setting into phtemplate,
 * and exposes BasePath as basepath for the markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FrameWork.Common;

namespace WelvaVan.CMS.Web
{
	/// <summary>
	/// ShowArticle 的摘要说明。
	/// </summary>
	public class ShowArticle : System.Web.UI.Page
	{
		public string basepath = "";
		protected System.Web.UI.WebControls.PlaceHolder phtemplate;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			basepath = WelvaVan.CMS.Config.SysConfig.BasePath;

			// If the "sitedir" key is missing, ToString throws before LoadControl is reached.
			string sitedir = System.Configuration.ConfigurationManager.AppSettings["sitedir"].ToString();

			string templatename = "~/sites/"+sitedir+"/ascx/showarticle.ascx";
		
			Control myUserControl = Page.LoadControl(templatename);
			phtemplate.Controls.Add(myUserControl);	
		}
	}
}
