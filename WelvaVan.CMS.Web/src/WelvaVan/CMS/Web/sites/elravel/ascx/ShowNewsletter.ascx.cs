/*
 * Prepares fields for the newsletter view's markup. On the first GET it URL-decodes the title
 * query value into title and reads the site base path; on a postback both stay empty strings.
 */
using System;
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
	public partial class ShowNewsletter : System.Web.UI.UserControl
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
				
				if(Request["title"]!=null)
				{
					title=Server.UrlDecode(Request["title"].ToString());
				}

				basepath = WelvaVan.CMS.Config.SysConfig.BasePath;
			}
		}
	}
}
