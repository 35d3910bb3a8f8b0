/*
 * A page whose load handler does nothing.
 */
using System;
using System.Web;

namespace WelvaVan.CMS.Web
{
    public class WebForm2 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }


    }
}
