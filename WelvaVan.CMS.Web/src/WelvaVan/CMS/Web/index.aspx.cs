/*
 * Builds the site home page by adding the user control at ~/sites/{sitedir}/ascx/index.ascx to
 * phtemplate on every request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using FrameWork.Common;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Model;
using WelvaVan.CMS.Template;
using log4net;
using WelvaVan.CMS.Config;

public class index : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.PlaceHolder phtemplate;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The site folder name comes from configuration. If the key is missing, ToString on null
        // throws before any control loads.
        string sitedir = System.Configuration.ConfigurationManager.AppSettings["sitedir"].ToString();
        phtemplate.Controls.Add(Page.LoadControl("~/sites/" + sitedir + "/ascx/index.ascx"));
    }
}
