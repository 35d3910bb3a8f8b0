/*
 * Footer control whose code only exposes SysConfig.BasePath to its markup through basepath, beside
 * a friend-link list child control.
 */
namespace WelvaVan.CMS.Web.Sites.elravel.ascx
{
    using WelvaVan.CMS.Config;
    using WelvaVan.CMS.Controls;
    using System;
    using System.Web.UI;

    public class foot : UserControl
    {
        public string basepath = "";
        protected FriendLinkList friendlink1;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.basepath = SysConfig.BasePath;
        }
    }
}
