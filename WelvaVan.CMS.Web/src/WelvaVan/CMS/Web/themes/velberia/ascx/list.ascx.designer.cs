namespace WelvaVan.CMS.Web.themes.velberia.ascx
{
    public partial class list
    {
        protected head head1;
        protected left left1;
        protected global::System.Web.UI.WebControls.Repeater rep1;
        protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
        protected WelvaVan.CMS.Web.themes.velberia2.ascx.foot foot1;
    }
}
