/*
 * Refreshes basepath from the site configuration on every load, postbacks included, for use in the
 * header markup.
 */
using System;
using System.Web;
namespace WelvaVan.CMS.Web.Sites.elravel.ascx
{
	public partial class head : System.Web.UI.UserControl
	{
		public string basepath = "";
		protected void Page_Load(object sender, System.EventArgs e)
		{
			basepath = WelvaVan.CMS.Config.SysConfig.BasePath; 
		}
		
	}
}
