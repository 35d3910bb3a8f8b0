namespace WelvaVan.CMS.Web.themes.cj.ascx
{
    public partial class ShowPhoto
    {
        protected head head1;
        protected global::System.Web.UI.WebControls.DataList dl1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
        protected global::WelvaVan.CMS.Controls.RelationArticle Article25;
        protected WelvaVan.CMS.Web.Sites.elravel.ascx.foot foot1;
    }
}
