namespace WelvaVan.CMS.Web.Sites.elravel.ascx
{
	public partial class PhotoList
	{
		protected head head1;
		protected System.Web.UI.WebControls.DataList dl1;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
		protected foot foot1;
	}
}
