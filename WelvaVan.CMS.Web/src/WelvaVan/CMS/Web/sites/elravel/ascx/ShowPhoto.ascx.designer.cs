namespace WelvaVan.CMS.Web.Sites.elravel.ascx
{
	public partial class ShowPhoto
	{
		protected head head1;
		protected System.Web.UI.WebControls.DataList dl1;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
		protected WelvaVan.CMS.Controls.RelationArticle Article25;
		protected foot foot1;
	}
}
