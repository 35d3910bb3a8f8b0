/*
 * Theme page template that composes head, flash, column, article and footer child controls; its
 * own code sets basepath from SysConfig.BasePath on each load.
 */
namespace WelvaVan.CMS.Web.themes.velberia2.ascx
{
    using WelvaVan.CMS.Config;
    using WelvaVan.CMS.Controls;
    using System;
    using System.Web.UI;

    public class template : UserControl
    {
        public string basepath = "";
        protected Article rep1;
        protected Column column1;
        protected flash flash1;
        protected foot foot1;
        protected head head1;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.basepath = SysConfig.BasePath;

            this.BindData();
        }

        private void BindData()
        {
         
        }
    }
}
