namespace WelvaVan.CMS.Web.Sites.news.ascx
{
    public partial class showarticle
    {
        protected head head1;
        protected System.Web.UI.WebControls.Literal Literal1;
        protected System.Web.UI.WebControls.Repeater rep1;
        protected WelvaVan.CMS.Controls.Article Article3;
        protected WelvaVan.CMS.Controls.Article Article4;
        protected WelvaVan.CMS.Web.Sites.elravel.ascx.foot foot1;
    }
}
