/*
 * Builds HTML link snippets for two messaging services by inserting caller values into fixed
 * templates with string.Replace.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace WelvaVan.Blog.Template
{
    public class other
    {
        public static string GetLinkToMSNFirend(string mailadd, string text)
        {
            // Replace substitutes every occurrence of a placeholder, and placeholders are filled
            // in the order written.
            string strMyCard = "<a href=\"msnim:chat?contact=#mailadd\" target=\"_blank\" >#text</a>";
            strMyCard = strMyCard.Replace("#mailadd", mailadd);
            strMyCard = strMyCard.Replace("#text", text);

            return strMyCard;
        }
        public static string GetQQStateHtml(string qq, string sitename, string msg)
        {
            string strMyCard = "<a href=tencent://message/?uin=#qq&Site=#sitename&Menu=no><img border=\"0\" SRC=http://wpa.qq.com/pa?p=1:#qq:1 alt=\"#msg\"></a>";
            // "#qq" occurs twice, in the uin parameter and in the status image address, and one
            // Replace fills both.
            strMyCard = strMyCard.Replace("#qq", qq);
            strMyCard = strMyCard.Replace("#sitename", sitename);
            strMyCard = strMyCard.Replace("#msg", msg);
            return strMyCard;
        }

    }
}
