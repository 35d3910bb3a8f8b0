namespace WelvaVan.CMS.Web.manager
{
    public partial class blog_class
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.HyperLink HyperLink1;
        protected global::System.Web.UI.WebControls.DropDownList ddlClassID;
        protected global::System.Web.UI.WebControls.TextBox txtClassName;
        protected global::System.Web.UI.WebControls.TextBox txtClassDir;
        protected global::System.Web.UI.WebControls.TextBox txtLinkUrl;
        protected global::System.Web.UI.WebControls.TextBox Textbox1;
        protected global::System.Web.UI.WebControls.TextBox txtReadme;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.Label labmsg;
    }
}
