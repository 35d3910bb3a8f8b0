namespace WelvaVan.CMS.Web.Sites.elravel.ascx
{
	public partial class Special_List
	{
		protected System.Web.UI.WebControls.Repeater repspecial;
		protected WelvaVan.CMS.Controls.Article Article1;
		protected WelvaVan.CMS.Controls.Article Article4;
		protected WelvaVan.CMS.Controls.Article Article5;
		protected WelvaVan.CMS.Controls.Article Article2;
		protected WelvaVan.CMS.Controls.Article Article3;
	}
}
