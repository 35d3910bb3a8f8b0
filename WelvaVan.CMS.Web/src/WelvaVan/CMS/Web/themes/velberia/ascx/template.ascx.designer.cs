namespace WelvaVan.CMS.Web.themes.velberia.ascx
{
    public partial class template
    {
        protected head head1;
        protected left left1;
        protected global::System.Web.UI.WebControls.Repeater rep1;
        protected flash flash1;
        protected global::System.Web.UI.WebControls.Repeater rep2;
        protected global::System.Web.UI.WebControls.Repeater rep3;
        protected global::System.Web.UI.WebControls.Repeater reppic;
        protected global::System.Web.UI.WebControls.Repeater reppic1;
        protected WelvaVan.CMS.Web.themes.velberia2.ascx.foot foot1;
    }
}
