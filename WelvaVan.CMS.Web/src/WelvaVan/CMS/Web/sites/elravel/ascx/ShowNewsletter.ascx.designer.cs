namespace WelvaVan.CMS.Web.Sites.elravel.ascx
{
	public partial class ShowNewsletter
	{
		protected head head1;
		protected foot foot1;
	}
}
