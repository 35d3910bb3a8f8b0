namespace WelvaVan.CMS.Web.themes.garvevo.ascx
{
    public partial class module
    {
        protected global::WelvaVan.CMS.Controls.Article Article2;
    }
}
