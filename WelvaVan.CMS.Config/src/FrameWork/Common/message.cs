/*
 * Sends small JavaScript snippets to the browser: an alert, an alert followed by navigation, or a
 * bare navigation. Show and ShowAndRedirect register a startup script under the same type and key
 * "message", so only the first of these calls in one request reaches the page. JsRedirect writes
 * to the response directly and needs no registration.
 */
using System.Web.UI;

namespace FrameWork.Common
{
    /// <summary>
    /// 客户端脚本提示与跳转
    /// </summary>
    public class message
    {
        /// <summary>
        /// 弹出提示框（msg 由调用方转义，原样放入 alert('...')）
        /// </summary>
        public static void Show(Page page, string msg)
        {
            // The text is placed between single quotes exactly as given.
            page.ClientScript.RegisterStartupScript(page.GetType(), "message", "<script type=\"text/javascript\">alert('" + msg + "');</script>");
        }

        /// <summary>
        /// 弹出提示框后跳转到 url
        /// </summary>
        public static void ShowAndRedirect(Page page, string msg, string url)
        {
            page.ClientScript.RegisterStartupScript(page.GetType(), "message", "<script type=\"text/javascript\">alert('" + msg + "');location.href='" + url + "';</script>");
        }

        /// <summary>
        /// 用客户端脚本跳转（页面可以没有 form，所以直接写入响应）
        /// </summary>
        public static void JsRedirect(Page page, string url)
        {
            // Written straight into the output. When this runs before rendering, the script
            // appears ahead of the page markup.
            page.Response.Write("<script type=\"text/javascript\">location.href='" + url + "';</script>");
        }
    }
}
