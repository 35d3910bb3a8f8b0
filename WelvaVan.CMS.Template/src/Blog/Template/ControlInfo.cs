/*
 * Builds an HTML paging bar for blog list pages from the current request. Both methods read the
 * blog "name" and "page" request values and rebuild the query string without the page key. They
 * then emit a form holding first, previous, next and last links, a page counter and a page-jump
 * dropdown. ShowPageControl1 links under "/u/{name}/home" or a category path with ".aspx" page
 * names. ShowPageControl2 links under Application["Path"] plus a given filename, using bare page
 * numbers. Both read HttpContext.Current, so they can only run inside a request.
 */
using System;
using System.Web;
using System.IO;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace WelvaVan.Blog.Template
{
    public class ControlInfo
    {
        public ControlInfo()
        {
		}
		/// <summary>
		/// 输出分页列表页连接信息
		/// </summary>
		public static string ShowPageControl1( int PageSize, int PageCount,int catagoryid)
		{
			string PageContent = "";

            // Request["name"] searches the query string, form, cookies and server variables. If
            // the value is absent the indexer returns null, and ToString throws
            // NullReferenceException.
            string myname = HttpContext.Current.Request["name"].ToString();

            string baseUrlPage = HttpContext.Current.Application["Path"] + "/u/" + myname + "/home";
            // A catagoryid of 0 selects the home listing, and any other value selects the category
            // path. For example, 5 gives ".../u/{name}/catagory/5".
            if (catagoryid != 0)
            {
                baseUrlPage = HttpContext.Current.Application["Path"] + "/u/" + myname + "/catagory/" + catagoryid;
            }


			// QueryString.ToString() returns the URL-encoded "k=v&k2=v2" form, which is why the
			// code splits it on '&' and '='.
			string urlQuerystring=HttpContext.Current.Request.QueryString.ToString();

    		string[] queryPairs=urlQuerystring.Split('&');
			string urlQuerystring2="";
			// Page defaults to 1. Convert.ToInt16 throws on a non-numeric value or on one outside
			// the short range, such as 40000.
			int Page = 1;

			if (HttpContext.Current.Request["page"] != null)
			{
				Page = Convert.ToInt16(HttpContext.Current.Request["page"]);
			}

			//首先截取除打开页数以外的地址
			for (int i = 0; i < queryPairs.Length; i++)
			{
				string[] pairParts = queryPairs[i].Split('=');
				// An empty query string splits into a single "" element, and this check skips it.
				if (pairParts[0] != "")
				{
					// The key is lowercased, so "Page" and "PAGE" are dropped too. Each kept pair
					// ends in "&" so "Page=" can follow directly. For example, "a=1&page=3" leaves
					// "a=1&".
					if (pairParts[0].ToLower() != "page")
					{
						// A key with no "=" has no pairParts[1] and throws
						// IndexOutOfRangeException.
						urlQuerystring2 = urlQuerystring2 + pairParts[0] + "=" + pairParts[1] + "&";
					}
				}
			}

			string hrefBase = HttpUtility.HtmlAttributeEncode(baseUrlPage);
			// These values sit inside a single-quoted JavaScript literal in an attribute, so they
			// are JavaScript-encoded first and attribute-encoded second. The plain hrefBase only
			// needs attribute encoding.
			string scriptBase = HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(baseUrlPage));
			string scriptQuery = HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(urlQuerystring2));

			// On submit, the form navigates with sp's value as a "Page" query parameter, not the
			// "/N.aspx" form used by the links. It returns false to cancel the normal GET submit.
			PageContent = PageContent + "<form id=\"f1\" method=get onsubmit=\"document.location = '" + scriptBase + "?" + scriptQuery + "Page='+ document.all.sp.value;return false;\">";
			if (Page <= 1)
			{
				PageContent = PageContent + "首页  上页 ";
			}
			else
			{
				PageContent = PageContent + " <A HREF='" + hrefBase + "/1.aspx'>首页</A>  ";
				PageContent = PageContent + " <A HREF='" + hrefBase + "/" + (Page - 1) + ".aspx'>上页</A>  ";
			}
			// On the last page, or beyond it, next and last are plain text. With Page 3 and
			// PageCount 5, next links to "/4.aspx" and last links to "/5.aspx".
			if (Page >= PageCount)
			{
				PageContent = PageContent + "下页  尾页";
			}
			else
			{
				PageContent = PageContent + "  <A HREF='" + hrefBase + "/" + (Page + 1) + ".aspx'>下页</A> ";
				PageContent = PageContent + "  <A HREF='" + hrefBase + "/" + PageCount + ".aspx'>尾页</A>";
			}
			PageContent = PageContent + " 页次：" + Page + "/" + PageCount + "页";
			PageContent = PageContent + " 每页记录数" + PageSize.ToString();


				PageContent = PageContent + " 转到 <select id=\"sp\" name=\"sp\" onchange=\"javascript:window.location = '" + scriptBase + "/'+ this.options[this.selectedIndex].value+'.aspx';\">";
				string selectContent = "";

			// There is one option per page from 1 to PageCount, and the current page is marked
			// selected. A PageCount of 0 or less leaves the dropdown empty.
			for (int i = 1; i <= PageCount; i++)
			{
				if (Page == i)
					selectContent = "selected";
				else
					selectContent = "";

				PageContent = PageContent + "<option value=" + i + " " + selectContent + ">" + i + "</option>";
			}
			PageContent = PageContent + "</select>";

			
			PageContent=PageContent+"</form>";

			return PageContent;
		}

		/// <summary>
		/// 输出分页列表页连接信息
		/// <param name="filename">静态文件名</param>
		/// </summary>
        public static string ShowPageControl2(int PageSize, int PageCount, int catagoryid,string filename)
		{
			string PageContent = "";

            string myname = HttpContext.Current.Request["name"].ToString();

            string urlQuerystring=HttpContext.Current.Request.QueryString.ToString();

    		string[] queryPairs=urlQuerystring.Split('&');
			string urlQuerystring2="";
			int Page = 1;

			if (HttpContext.Current.Request["page"] != null)
			{
				Page = Convert.ToInt16(HttpContext.Current.Request["page"]);
			}

			//首先截取除打开页数以外的地址
			for (int i = 0; i < queryPairs.Length; i++)
			{
				string[] pairParts = queryPairs[i].Split('=');
				if (pairParts[0] != "")
				{
					if (pairParts[0].ToLower() != "page")
					{
						urlQuerystring2 = urlQuerystring2 + pairParts[0] + "=" + pairParts[1] + "&";
					}
				}
			}
            // The link base here is Application["Path"] + "/" + filename, and the blog name plays
            // no part in it.
            string baseUrlPage = HttpContext.Current.Application["Path"] + "/" + filename;
            string hrefBase = HttpUtility.HtmlAttributeEncode(baseUrlPage);
            string scriptBase = HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(baseUrlPage));
            string scriptQuery = HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(urlQuerystring2));

			PageContent = PageContent + "<form id=\"f1\" method=get onsubmit=\"document.location = '" + scriptBase + "?" + scriptQuery + "Page='+ document.all.sp.value;return false;\">";
			if (Page <= 1)
			{
				PageContent = PageContent + "首页  上页 ";
			}
			else
			{
                // Page links have no extension. For example, Page 3 gives a previous link of base
                // + "/2".
                PageContent = PageContent + " <A HREF='" + hrefBase + "/1'>首页</A>  ";
                PageContent = PageContent + " <A HREF='" + hrefBase + "/" + (Page - 1) + "'>上页</A>  ";
			}
			if (Page >= PageCount)
			{
				PageContent = PageContent + "下页  尾页";
			}
			else
			{
                PageContent = PageContent + "  <A HREF='" + hrefBase + "/" + (Page + 1) + "'>下页</A> ";
                PageContent = PageContent + "  <A HREF='" + hrefBase + "/" + PageCount + "'>尾页</A>";
			}
			PageContent = PageContent + " 页次：" + Page + "/" + PageCount + "页";
			PageContent = PageContent + " 每页记录数" + PageSize.ToString();


            // The dropdown navigates to base + "/" + value, appending an empty string where the
            // other method appends ".aspx".
            PageContent = PageContent + " 转到 <select id=\"sp\" name=\"sp\" onchange=\"javascript:window.location = '" + scriptBase + "/'+ this.options[this.selectedIndex].value+'';\">";
				string selectContent = "";

			for (int i = 1; i <= PageCount; i++)
			{
				if (Page == i)
					selectContent = "selected";
				else
					selectContent = "";

				PageContent = PageContent + "<option value=" + i + " " + selectContent + ">" + i + "</option>";
			}
			PageContent = PageContent + "</select>";

			
			PageContent=PageContent+"</form>";

			return PageContent;
		}
    }
}
