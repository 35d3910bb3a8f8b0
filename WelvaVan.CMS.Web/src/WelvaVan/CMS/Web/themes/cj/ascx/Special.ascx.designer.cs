namespace WelvaVan.CMS.Web.themes.cj.ascx
{
    public partial class Special
    {
        protected global::WelvaVan.CMS.Controls.Article a1;
        protected global::System.Web.UI.WebControls.Repeater rep11;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
        protected global::WelvaVan.CMS.Controls.Article Article1;
        protected global::WelvaVan.CMS.Controls.Article Article4;
        protected global::WelvaVan.CMS.Controls.Article Article5;
        protected global::WelvaVan.CMS.Controls.Article Article2;
        protected global::WelvaVan.CMS.Controls.Article Article3;
    }
}
