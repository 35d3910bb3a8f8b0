namespace WelvaVan.CMS.Web.Admin
{
    public partial class Article_List
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.CheckBox cbFlash;
        protected System.Web.UI.WebControls.CheckBox cbIsTop;
        protected System.Web.UI.WebControls.CheckBox cbHead;
        protected System.Web.UI.WebControls.CheckBox cbCommend;
        protected System.Web.UI.WebControls.TextBox txtKeyWord;
        protected System.Web.UI.WebControls.Button btnQuery;
        protected System.Web.UI.WebControls.Label lblMSG;
        protected System.Web.UI.WebControls.Repeater Repeater_Article;
        protected System.Web.UI.WebControls.DropDownList ddloperation;
        protected System.Web.UI.WebControls.Button btOK;
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    }
}
