namespace WelvaVan.CMS.Web.Sites.elravel.ascx
{
	public partial class ShowArticle
	{
		protected head head1;
		protected WelvaVan.CMS.Controls.Column column1;
		protected WelvaVan.CMS.Controls.Article Article1;
		protected WelvaVan.CMS.Controls.Article Article2;
		protected System.Web.UI.WebControls.Literal Literal1;
		protected System.Web.UI.WebControls.Repeater rep1;
		protected foot foot1;
	}
}
