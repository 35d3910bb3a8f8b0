namespace m_UserAdmin
{
	public partial class UserAdmin
	{
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.ImageButton BtnSearch;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
	}
}
