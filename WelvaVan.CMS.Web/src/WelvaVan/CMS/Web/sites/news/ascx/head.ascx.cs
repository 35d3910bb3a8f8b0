/*
 * Code-behind for the news site header control; it loads nothing itself, so the header shows only
 * what its markup declares.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.Template;
using WelvaVan.CMS.Config;
namespace WelvaVan.CMS.Web.Sites.news.ascx
{
    public partial class head : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
