/*
 * Page class whose load handler does nothing and whose only declared control is the form.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.IDbTask;
using WelvaVan.CMS.SqlServerTask;
namespace obvirio.manager
{
	public class m_post_t : System.Web.UI.Page
	{	
		protected System.Web.UI.HtmlControls.HtmlForm form1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			
		}
	}
}
