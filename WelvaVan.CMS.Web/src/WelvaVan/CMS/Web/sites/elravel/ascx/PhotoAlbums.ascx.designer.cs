namespace WelvaVan.CMS.Web.Sites.elravel.ascx
{
	public partial class PhotoAlbums
	{
		protected head head1;
		protected WelvaVan.CMS.Controls.Column column1;
		protected WelvaVan.CMS.Controls.Article Article1;
		protected WelvaVan.CMS.Controls.Article Article2;
		protected System.Web.UI.WebControls.DataList dl1;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
		protected foot foot1;
	}
}
