/*
 * Regenerates the static home page from the manager area. It reads
 * sites/{sitedir}/templates/index.html under SysConfig.BasePath, passes the text through
 * Engine.replaceIndex and writes it to index.html in the parent folder.
 */
namespace WelvaVan.CMS.Web.manager {
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web;
    using WelvaVan.CMS.SqlServerTask;
    using FrameWork.Common;
    using log4net;
    using WelvaVan.CMS.Template;
    using System.Configuration;
    using WelvaVan.CMS.Config;

    public class BuildIndex : System.Web.UI.Page {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Button Button1;

        protected void Page_Load(object sender, System.EventArgs e) {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            string sitedir = ConfigurationManager.AppSettings["sitedir"].ToString();//配置文件目标位置

            string indexurl = SysConfig.BasePath + "/sites/" + sitedir + "/templates/index.html";//网站首页模板位置

            string filename = Server.MapPath(indexurl);
           string htmls = MyFile.ReadFile(filename);

           htmls = Engine.replaceIndex(htmls);
         
            // The path is relative to this page's folder, so the output is one level above the
            // manager folder.
            string fwrite = Server.MapPath("../index.html");

            // On failure only the empty branch is skipped; nothing tells the user.
            if (MyFile.WriteFile(fwrite, htmls))
            {
                //首页模板生成成功
            }
        }
    
    }
}
