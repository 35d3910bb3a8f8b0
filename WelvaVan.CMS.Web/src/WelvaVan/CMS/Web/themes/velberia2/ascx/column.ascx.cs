/*
 * Column header control that, on the first request, takes classid and classname from the request,
 * falling back to 2 and 新闻列表, and binds the page so markup can show them.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.Config;
namespace WelvaVan.CMS.Web.themes.velberia2.ascx
{
    public partial class column : System.Web.UI.UserControl
    {
        public string basepath = "";
        /// <summary>
        /// Default used when the request carries no classid.
        /// </summary>
        public string classid = "2";
        public string classname = "新闻列表";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                basepath = SysConfig.BasePath;
                if (Request["classid"] != null)
                {
                    classid = Request["classid"].ToString();
                }
                if (Request["classname"] != null)
                {
                    classname = Request["classname"].ToString();
                }
                // Binding happens only on the first request, after the fields are set.
                Page.DataBind();
            }
        }
    }
}
