/*
 * Renders a folder browser for the admin area. It reads a physical directory path from the query
 * string, or uses the page's own folder, and builds a breadcrumb link for each path segment.
 * Unless the path is a drive root, it also adds a link to the parent folder, then binds the
 * folder's entries to rptList. Text from the act-driven FileManagerProcessor and the no-access
 * message collect in builder. At the end, builder is replaced by a script that shows that text in
 * the page's tips elements.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Text;
using WelvaVan.CMS.Model;
using WelvaVan.CMS.BLL;

namespace WelvaVan.CMS.Web.Admin
{
    public class Template_List : System.Web.UI.Page
    {
        protected global::System.Web.UI.WebControls.Repeater rptList;

        /// <summary>
        /// Field initializer reads the request when the page object is built; it is null when no
        /// path parameter was sent.
        /// </summary>
        protected string folderPath = HttpContext.Current.Request.QueryString["path"];
        /// <summary>
        /// Breadcrumb HTML, one anchor per path segment, filled in Page_Load.
        /// </summary>
        protected StringBuilder currPath = new StringBuilder("");
        protected string backHtml;
        protected int folderNum = 0;
        protected int fileNum = 0;
        protected StringBuilder builder = new StringBuilder("");

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["act"] == "logout")
            {
                FormsAuthentication.SignOut();
                FormsAuthentication.RedirectToLoginPage();
            }


            // This processor receives the act value, and whatever text its Value holds for that
            // act is queued as a tip message.
            FileManagerProcessor fileManagerProcessor = new FileManagerProcessor(Request.QueryString["act"]);

            builder.Append(fileManagerProcessor.Value);

            if (string.IsNullOrEmpty(folderPath))
            {
                folderPath = Server.MapPath(".");
            }
            // Forward slashes become backslashes so the split below yields segments, e.g.
            // "D:/web/tpl" becomes "D:\web\tpl" and then ["D:", "web", "tpl"].
            folderPath = folderPath.Replace('/', '\\');

            string tempPath = "";
            String[] path = folderPath.Split('\\');

            for (int i = 0; i < path.Length; i++)
            {
                string pathitem = path[i];
                tempPath += pathitem;

                // Each link targets the cumulative path: for "D:\web\tpl" the links go to "D:",
                // "D:\web" and "D:\web\tpl". The label is HTML-encoded and the query value
                // URL-encoded.
                currPath.AppendFormat("<a href=\"template_list.aspx?path={1}\">{0}</a>", HttpUtility.HtmlEncode(pathitem + "\\"), Server.UrlEncode(tempPath));
                tempPath += "\\";
            }

            // Root "D:\" stripped of backslashes gives "D:", which is compared with the
            // upper-cased path. A deeper path gets a parent link cut at the last backslash, e.g.
            // "D:\web\tpl" gives "D:\web".
            if (new System.IO.DirectoryInfo(folderPath).Root.ToString().Replace("\\", "") != folderPath.ToUpper())
            {
                string prePath = folderPath.Substring(0, folderPath.LastIndexOf("\\"));
                backHtml = "<tr class=\"m-row2\"><td colspan=\"5\"><a href=\"template_list.aspx?path=" + Server.UrlEncode(prePath) + "\"><img src=\"Images/IcoLeft.gif\" alt=\"返回上级\" align=\"absmiddle\"  border=0  /> 返回上级</a></td></tr>";
            }
            else
            {
                // At a root, "D:" becomes "D:\" so Windows lists the drive root rather than the
                // drive's current directory.
                folderPath += "\\";
            }

            // A second processor, built without act, does the listing; Access, FolderNum and
            // FileNum are read only after GetDirectories.
            fileManagerProcessor = new FileManagerProcessor();

            List<FileFolderInfo> files = fileManagerProcessor.GetDirectories(folderPath);
            if (fileManagerProcessor.Access)
            {
                folderNum = fileManagerProcessor.FolderNum;
                fileNum = fileManagerProcessor.FileNum;
                rptList.DataSource = files;
                rptList.DataBind();
            }
            else
            {
                builder.Append("无权限访问该目录. <a href='javascript:history.go(-1);' style='font-weight: normal'>后退</a>");
            }

            if (builder.ToString() != "")
            {
                string tips = builder.ToString();
                builder = new StringBuilder("");
                // Backslashes are doubled so paths survive inside the JavaScript string literal,
                // e.g. "D:\web" is emitted as "D:\\web".
                builder.AppendFormat("<script type=\"text/javascript\">$(\"#tips\").show(); $(\"#tipsMsg\").html(\"{0}\"); </script>", tips.Replace("\\", "\\\\"));
            }
        }
    }
}
