/*
 * Code-behind for a page whose load handler does nothing.
 */
using System;

namespace WelvaVan.CMS.Web.manager
{
	public partial class FolderFileList : System.Web.UI.Page
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
