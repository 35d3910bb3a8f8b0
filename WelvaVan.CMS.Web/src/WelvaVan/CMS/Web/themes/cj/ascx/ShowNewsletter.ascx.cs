/*
 * Newsletter display control that, on the first request, reads an optional "title" request value
 * for markup and sets basepath from SysConfig.BasePath.
 */
namespace WelvaVan.CMS.Web.themes.cj.ascx
{
    using WelvaVan.CMS.Config;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class ShowNewsletter : UserControl
    {
        public string basepath = "";
        public string classid = "";
        public string classname = "";
        protected head head1;
        public string id = "";
        protected WelvaVan.CMS.Web.Sites.elravel.ascx.foot foot1;
        public string title = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                if (Request["title"] != null)
                {
                    // The value is URL-decoded again and then HTML-encoded, so "%3Cb%3E" ends up
                    // as "&lt;b&gt;".
                    this.title = this.Server.HtmlEncode(this.Server.UrlDecode(Request["title"].ToString()));
                }
                this.basepath = SysConfig.BasePath;
            }
        }
    }
}
