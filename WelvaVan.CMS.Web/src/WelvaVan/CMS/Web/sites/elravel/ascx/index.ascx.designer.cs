namespace WelvaVan.CMS.Web.Sites.elravel.ascx
{
	public partial class index
	{
		protected head head1;
		protected WelvaVan.CMS.Controls.Article Article22;
		protected WelvaVan.CMS.Controls.ArticleList Article25;
		protected flash flash1;
		protected flash2 flash2;
		protected WelvaVan.CMS.Controls.Article Article23;
		protected WelvaVan.CMS.Controls.Article rep1;
		protected WelvaVan.CMS.Controls.Article Article1;
		protected WelvaVan.CMS.Controls.Article Article27;
		protected WelvaVan.CMS.Controls.Article Article2;
		protected WelvaVan.CMS.Controls.Article Article8;
		protected WelvaVan.CMS.Controls.Article Article21;
		protected WelvaVan.CMS.Controls.Article Article3;
		protected WelvaVan.CMS.Controls.Article Article225;
		protected WelvaVan.CMS.Controls.Article Article5;
		protected WelvaVan.CMS.Controls.Article Article6;
		protected WelvaVan.CMS.Controls.Article Article7;
		protected WelvaVan.CMS.Controls.Article Article4;
		protected WelvaVan.CMS.Controls.Article Article10;
		protected WelvaVan.CMS.Controls.Article Article18;
		protected WelvaVan.CMS.Controls.Article Article20;
		protected WelvaVan.CMS.Controls.Article Article19;
		protected WelvaVan.CMS.Controls.Article Article17;
		protected WelvaVan.CMS.Controls.Article Article13;
		protected WelvaVan.CMS.Controls.Article Article11;
		protected WelvaVan.CMS.Controls.Article Article9;
		protected foot foot1;
	}
}
