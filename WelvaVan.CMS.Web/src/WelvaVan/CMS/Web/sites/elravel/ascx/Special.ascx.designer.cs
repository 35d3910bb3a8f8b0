namespace WelvaVan.CMS.Web.Sites.elravel.ascx
{
	public partial class Special
	{
		protected WelvaVan.CMS.Controls.Article a1;
		protected System.Web.UI.WebControls.Repeater rep11;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
		protected WelvaVan.CMS.Controls.Article Article1;
		protected WelvaVan.CMS.Controls.Article Article4;
		protected WelvaVan.CMS.Controls.Article Article5;
		protected WelvaVan.CMS.Controls.Article Article2;
		protected WelvaVan.CMS.Controls.Article Article3;
	}
}
