public partial class keyword
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.TextBox txtKewWord;
    protected global::System.Web.UI.WebControls.Button btnAdd;
    protected global::System.Web.UI.WebControls.Label lblMSG;
    protected global::System.Web.UI.WebControls.DataList DataList1;
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
}
