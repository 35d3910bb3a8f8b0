/*
 * Application-level handlers for the site. At start it configures log4net and stores the virtual
 * root in Application["Path"]. On every request, before any page runs, it checks each query-string
 * value against a keyword list and ends the response with an error text on a match. Unhandled
 * exceptions are turned into an HTML page with the encoded message, stack trace, method and class,
 * and are then cleared.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using log4net;
using log4net.Config;

using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.BLL;
using WelvaVan.CMS.Model;

using WelvaVan.CMS.Config;

using System.Security.Principal;
using System.Web.Security;


namespace WelvaVan.CMS.Web
{
    /// <summary>
    /// Global 的摘要说明。
    /// </summary>
    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The constructor only creates the components container through InitializeComponent.
        /// </summary>
        public Global()
        {
            InitializeComponent();
        }


        /****************************************************************************/
        //系统初始化
        /**************************************************************************/
        protected void Application_Start(Object sender, EventArgs e)
        {
            // Fires when the application is started
            XmlConfigurator.Configure();
            // A site at the server root reports "/", which is stored as "" so that Path +
            // "/page.aspx" does not start with "//"; an application at "/cms" keeps "/cms".
            string Path = HttpRuntime.AppDomainAppVirtualPath;
            if (Path == "/")
            {
                Path = "";
            }
            Application["Path"] = Path;
        }


        /// <summary>
        /// Session start
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Session_Start(Object sender, EventArgs e)
        {
        }

        protected void Application_BeginRequest(Object sender, EventArgs e)
        {
            //SQL注入式过滤开关
            StartProcessRequest();

        }
        private void StartProcessRequest()
        {
            //url包含danger的产品时，提示返回
            string info = "";
            string error = "URL中含有非法参数，请检查!!!";
            // Any exception during the scan ends the response with no message written.
            try
            {
                //对Web服务器创建的、或与当前请求关联的所有查询字符串变量，获取其名称的集合。
                if (HttpContext.Current.Request.QueryString != null)
                {
                    //依次遍历查询字符串中的变量集
                    for (int i = 0; i < HttpContext.Current.Request.QueryString.Count; i++)
                    {
                        // A value with no "=" in the query string has a null key, so ToString
                        // throws here and the catch below ends the request; for a repeated key,
                        // the indexer returns all its values joined by commas, which are checked
                        // together.
                        info = HttpContext.Current.Request.QueryString.Keys[i].ToString();
                        if (!ProcessSqlStr(HttpContext.Current.Request.QueryString[info]))
                        {
                            //返回错误提示
                            HttpContext.Current.Response.Write(error);
                            HttpContext.Current.Response.End();

                        }

                    }
                }
            }
            catch
            {
                HttpContext.Current.Response.End();
            }
        }

        /// <summary>
        /// 分析用户请求是否正常
        /// </summary>
        /// <param name="Str">传入用户提交数据</param>
        /// <returns>返回是否含有SQL注入式攻击代码</returns>
        private bool ProcessSqlStr(string Str)
        {
            // true means the value is accepted, and a null or empty value stays accepted.
            bool ReturnValue = true;


            try
            {
                if (!string.IsNullOrEmpty(Str))
                {

                    // Words are split on '¦', and most keep a trailing space: "a and b" matches
                    // "and ", but "android" does not, while "declare" has no space and matches
                    // anywhere in the value.
                    string SqlStr = "and ¦exec ¦insert ¦select ¦delete ¦update ¦count ¦* ¦chr ¦mid "
                         + "¦master ¦truncate ¦char ¦declare";

                    // Lower-casing the value makes the match case-insensitive, so "SELECT x" hits
                    // "select ".
                    string lowerStr = Str.ToLower();
                    foreach (string word in SqlStr.Split('¦'))
                    {
                        if (lowerStr.Contains(word))
                        {
                            ReturnValue = false;
                            break;
                        }
                    }
                }
            }
            catch
            {
                // A failure during the check counts as a rejection.
                ReturnValue = false;
            }
            return ReturnValue;
        }

        protected void Application_EndRequest(Object sender, EventArgs e)
        {

        }

        protected void Application_AuthenticateRequest(Object sender, EventArgs e)
        {
        }

        protected void Application_Error(Object sender, EventArgs e)
        {
            try
            {
                // Get the exception object.
                Exception exc = this.Server.GetLastError().GetBaseException();
                string errMessage = "";
                // GetBaseException yields the innermost exception, so the page shows the root
                // cause rather than the wrapping exception.
                if (exc != null)
                {
                    // Each field is HTML-encoded so text from the exception is shown as plain
                    // text, not as markup.
                    errMessage += "错误的信息:" + HttpUtility.HtmlEncode(exc.Message) + "<br>";
                    errMessage += "错误的堆栈:" + HttpUtility.HtmlEncode(exc.StackTrace.ToString()) + "<br>";
                    errMessage += "出错的方法名:" + HttpUtility.HtmlEncode(exc.TargetSite.Name) + "<br>";
                    errMessage += "出错的类名:" + HttpUtility.HtmlEncode(exc.TargetSite.DeclaringType.FullName) + "<br>";
                    string strR = "<style type='text/css'>\r\n        body {background:#FF9900;}\r\n        a:link, a:visited {color:#fff;}\r\n        #doc {padding:8em 0 2em;line-height:100%;}\r\n        th {padding:0 50px 0 100px;width:80px;border-right:3px solid #7dc3f6;}\r\n        td {padding:10px 30px;}\r\n        ul, p {margin-top:10px;}\r\n        ul {padding-left:2em;}\r\n        ul li {list-style-type:disc;}\r\n        p#btm {padding:50px 100px;text-align:right;}\r\n    </style>\r\n\r\n        <div id='doc'>\r\n            <table>\r\n                <tr>\r\n                    <td>\r\n                        <h2>\r\n                            抱歉！在访问以下页面时可能发生了错误 </h2>\r\n                        <p>\r\n                            [message]\r\n                        </p>\r\n                        <p>\r\n                        </p>\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n        </div>";

                    // The [message] placeholder in the template receives the four encoded fields.
                    strR = strR.Replace("[message]", errMessage);

                    Response.Write(strR);
                }

                // Clearing the error stops ASP.NET's own error page; an exception thrown before
                // this line, for example a null TargetSite, is swallowed by the empty catch, so
                // the error is neither written nor cleared.
                Server.ClearError(); //首先使用ClearError()方法清除错误并停止它的传递
            }
            catch { }
        }

        protected void Session_End(Object sender, EventArgs e)
        {

        }

        protected void Application_End(Object sender, EventArgs e)
        {
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
