namespace WelvaVan.CMS.Web.manager
{
    public partial class friendlink
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Link;
        protected global::System.Web.UI.WebControls.GridView LinkView;
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox LinkName;
        protected global::System.Web.UI.WebControls.TextBox LinkURL;
        protected global::System.Web.UI.WebControls.TextBox LinkLogo;
        protected global::System.Web.UI.WebControls.TextBox LinkOrder;
        protected global::System.Web.UI.WebControls.Button Button18;
    }
}
