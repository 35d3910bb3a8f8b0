/*
 * Code-behind for a user control that only declares the rptList repeater used by its markup.
 */
namespace WelvaVan.CMS.Web
{
    using System.Web.UI.WebControls;

    public class main : System.Web.UI.UserControl
    {
        protected Repeater rptList;
    }
}
