/*
 * Shows the newsletter list by loading the user control at
 * ~/sites/{sitedir}/ascx/NewsletterList.ascx into the placeholder phtemplate. The site folder
 * comes from the sitedir appSetting, and basepath is filled from SysConfig.BasePath for use by the
 * page.
 */
namespace WelvaVan.CMS.Web {
    using System;
    using log4net;
    using System.Configuration;
    using WelvaVan.CMS.Model;
    using WelvaVan.CMS.Config;
    using System.Data.SqlClient;
    using WelvaVan.CMS.SqlServerTask;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using WelvaVan.CMS.User;

    
    public class NewsletterList : System.Web.UI.Page {
        protected System.Web.UI.WebControls.PlaceHolder phtemplate;

        protected void Page_Load(object sender, System.EventArgs e) {
            //网站基础路径
            basepath = SysConfig.BasePath;
            string sitedir = ConfigurationManager.AppSettings["sitedir"].ToString();//配置文件目标位置值
            string filename = "~/sites/" + sitedir + "/ascx/NewsletterList.ascx";//建议使用相对路径
           // LoadControl resolves the ~ path against the application root, so the control is found
           // no matter which folder this page is in.
           System.Web.UI.Control c= this.Page.LoadControl(filename);
           phtemplate.Controls.Add(c);
        }

        public string basepath = "";
    }
}
