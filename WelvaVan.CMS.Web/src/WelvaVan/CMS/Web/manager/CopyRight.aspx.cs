using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WelvaVan.CMS.Config;
using System.Data.SqlClient;
using WelvaVan.CMS.SqlServerTask;
namespace manager
{
    public partial class CopyRight : System.Web.UI.Page
    {
        /// <summary>
        /// No per-request logic runs on load, so every request is handled identically.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
          
        }
    }
}
