namespace WelvaVan.CMS.Web.themes.cj.ascx
{
    public partial class SpecialList
    {
        protected head head1;
        protected global::WelvaVan.CMS.Controls.Article Article1;
        protected global::WelvaVan.CMS.Controls.Article Article2;
        protected global::System.Web.UI.WebControls.Repeater rep11;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
        protected WelvaVan.CMS.Web.Sites.elravel.ascx.foot foot1;
    }
}
