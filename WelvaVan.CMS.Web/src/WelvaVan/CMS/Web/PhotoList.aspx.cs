/*
 * Shows the photo list by loading ~/sites/{sitedir}/ascx/PhotoList.ascx into the placeholder
 * phtemplate. sitedir comes from appSettings, and the public basepath field is set from
 * SysConfig.BasePath on every load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using WelvaVan.CMS.Model;
using WelvaVan.CMS.Config;
using System.Configuration;
using System.Web.Security;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using log4net;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.User;
using WelvaVan.CMS.Template;
using FrameWork.Common;

namespace WelvaVan.CMS.Web
{
    public class PhotoList : System.Web.UI.Page
    {
        //显示控件的
        protected System.Web.UI.WebControls.PlaceHolder phtemplate;

        protected void Page_Load(object sender, EventArgs e)
        {
            //网站基础路径
            basepath = SysConfig.BasePath;
            string sitedir = ConfigurationManager.AppSettings["sitedir"].ToString();//配置文件目标位置值
            string filename = "~/sites/" + sitedir + "/ascx/PhotoList.ascx";//建议使用相对路径
           System.Web.UI.Control c= this.Page.LoadControl(filename);
           phtemplate.Controls.Add(c);
        }

        /// <summary>
        /// Holds "" until Page_Load runs, so it only holds the base path after the load event.
        /// </summary>
        public string basepath = "";
    }
}
