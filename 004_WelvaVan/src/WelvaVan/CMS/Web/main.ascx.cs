namespace WelvaVan.CMS.Web
{
    using System.Runtime.CompilerServices;
    using System.Web.UI.WebControls;

    public class main
    {
        protected Repeater rptList;
    }
}
