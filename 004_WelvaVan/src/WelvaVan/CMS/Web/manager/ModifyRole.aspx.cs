namespace JallaLio.EngineerSystem.CustomerManager.Manager
{
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class ModifyRole : System.Web.UI.Page
    {
        protected HtmlForm Form1;
        protected TextBox TxtNewname;
        protected Button Button1;
        protected Button RemoveRoleButton;
        protected Label labmsg;
        protected Label RoleLabel;
        protected DataList dlRight;
        protected Button btSave;
        protected HtmlInputButton Button2;
    }
}
