namespace WelvaVan.CMS.Web
{
    public partial class book
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected WelvaVan.CMS.Web.themes.garvevo.ascx.head head2;
        protected System.Web.UI.WebControls.Repeater Repeater1;
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.TextBox TextBox3;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.DataList dllink;
    }
}
