namespace WelvaVan.CMS.Web.themes.garvevo.ascx
{
    public partial class head
    {
        protected global::WelvaVan.CMS.Controls.Article Article2;
    }
}
