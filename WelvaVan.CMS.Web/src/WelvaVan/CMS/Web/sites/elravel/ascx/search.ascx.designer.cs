namespace WelvaVan.CMS.Web.Sites.elravel.ascx
{
	public partial class search
	{
		protected head head1;
		protected WelvaVan.CMS.Controls.Article Article1;
		protected WelvaVan.CMS.Controls.Article Article2;
		protected System.Web.UI.WebControls.Literal Literal1;
		protected System.Web.UI.WebControls.Repeater rep11;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
		protected foot foot1;
	}
}
