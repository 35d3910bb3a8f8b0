/*
 * Supplies request-derived values for templates and builds the HTML for a search box. The form
 * posts the typed title and a choice of one of two search fields to list.aspx under the
 * application path, and opens the result in a new window.
 */
using System;
using System.Text;
using System.Web;

namespace WelvaVan.Blog.Template
{
    public class BaseTemplate
    {
        public BaseTemplate()
        {
        }
        public static int userid
        {
            get
            {
                // Request[] searches every request collection; a missing UserID gives null, which
                // Convert.ToInt32 turns into 0, while non-numeric text throws FormatException.
                return Convert.ToInt32(HttpContext.Current.Request["UserID"]);
            }
        }
        public static string username
        {
            get
            {
                return HttpContext.Current.Request["name"].ToString();
            }

        }
        public static string ApplicationPath
        {
            get
            {
                string r = HttpContext.Current.Request.ApplicationPath;
                // A root application reports "/", which is blanked so that appending "/list.aspx"
                // gives "/list.aspx" rather than "//list.aspx".
                if (r == "/")
                {
                    r = "";
                }
                return r;
            }
        }
    }
    public class SearchInfo:BaseTemplate
    {


        public SearchInfo()
        {
        }
        public static string ShowSearch()
        {
            StringBuilder s = new StringBuilder();
            s.Append("<table height='15' border='0'>");
            s.Append("<form id='formsearch' name='formsearch' action='" + ApplicationPath + "/list.aspx' method='post' target='_blank'>");
            s.Append("<tr><td><input type='textbox' id='title' name='title' size='20'></td>");
            s.Append("<td><select name='ddlitem' id='ddlitem'><option value='1' selected>文章标题</option><option value='2'>博客名称</option></select>  <input type='submit' id='bt1' name='bt1' value='提交'></td>");
            s.Append("</tr></form></table>");
            return s.ToString();
        }
        
        
    }
}
