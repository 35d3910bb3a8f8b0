namespace WelvaVan.CMS.Web
{
    public partial class AdPlace
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.HyperLink HyperLink1;
        protected global::System.Web.UI.WebControls.TextBox txtKeyWord;
        protected global::System.Web.UI.WebControls.Button btnQuery;
        protected global::System.Web.UI.WebControls.Label lblMSG;
        protected global::System.Web.UI.WebControls.DataList DataList1;
        protected global::System.Web.UI.WebControls.TextBox txtBoardNameAdd;
        protected global::System.Web.UI.WebControls.TextBox txtFileNameAdd;
        protected global::System.Web.UI.WebControls.Button btAdd;
        protected global::System.Web.UI.WebControls.DropDownList ddloperation;
        protected global::System.Web.UI.WebControls.Button btOK;
        protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    }
}
