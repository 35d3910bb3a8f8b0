// Stand-in for the paging control Wuqi.Webdiyer.AspNetPager, which cannot be had here: a small working
// replacement with only the members this project's pages use.
using System;
using System.Collections.Specialized;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    /// <summary>When the page-number input box is shown.</summary>
    public enum ShowInputBox
    {
        Never,
        Auto,
        Always
    }

    /// <summary>
    /// Paging bar: first, previous, numbered, next and last links (and an input box when asked).
    /// A click posts back, sets CurrentPageIndex (1-based) and raises PageChanged; with UrlPaging the
    /// links carry ?page=N and the control raises PageChanged for it on load.
    /// </summary>
    public class AspNetPager : Panel, IPostBackEventHandler
    {
        public event EventHandler PageChanged;

        public int PageSize { get { return Get("PageSize", 10); } set { ViewState["PageSize"] = value; } }
        public int CurrentPageIndex { get { return Get("CurrentPageIndex", 1); } set { ViewState["CurrentPageIndex"] = value; } }
        public int RecordCount { get { return Get("RecordCount", 0); } set { ViewState["RecordCount"] = value; } }

        public int PageCount
        {
            get { return PageSize <= 0 ? 0 : (RecordCount + PageSize - 1) / PageSize; }
        }

        public string CustomInfoHTML { get { return Get("CustomInfoHTML", ""); } set { ViewState["CustomInfoHTML"] = value; } }
        public string FirstPageText { get { return Get("FirstPageText", "&lt;&lt;"); } set { ViewState["FirstPageText"] = value; } }
        public string PrevPageText { get { return Get("PrevPageText", "&lt;"); } set { ViewState["PrevPageText"] = value; } }
        public string NextPageText { get { return Get("NextPageText", "&gt;"); } set { ViewState["NextPageText"] = value; } }
        public string LastPageText { get { return Get("LastPageText", "&gt;&gt;"); } set { ViewState["LastPageText"] = value; } }
        public ShowInputBox ShowInputBox { get { return Get("ShowInputBox", ShowInputBox.Auto); } set { ViewState["ShowInputBox"] = value; } }
        public bool AlwaysShow { get { return Get("AlwaysShow", false); } set { ViewState["AlwaysShow"] = value; } }
        public bool UrlPaging { get { return Get("UrlPaging", false); } set { ViewState["UrlPaging"] = value; } }

        private T Get<T>(string key, T defaultValue)
        {
            object o = ViewState[key];
            return o == null ? defaultValue : (T)o;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (UrlPaging)
            {
                int page;
                if (int.TryParse(Context.Request.QueryString["page"], out page))
                    GoToPage(page);
            }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            int page;
            if (int.TryParse(eventArgument, out page))
                GoToPage(page);
        }

        private void GoToPage(int page)
        {
            if (page > PageCount) page = PageCount;
            if (page < 1) page = 1;
            CurrentPageIndex = page;
            if (PageChanged != null)
                PageChanged(this, EventArgs.Empty);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (!UrlPaging && Page != null)
                Page.ClientScript.GetPostBackEventReference(this, "");
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (AlwaysShow || PageCount > 1)
                base.Render(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int count = PageCount, current = CurrentPageIndex;
            StringBuilder html = new StringBuilder();
            if (!string.IsNullOrEmpty(CustomInfoHTML))
                html.Append("<span>").Append(CustomInfoHTML).Append("</span> ");
            AppendLink(html, FirstPageText, 1, current > 1);
            AppendLink(html, PrevPageText, current - 1, current > 1);
            int from = Math.Max(1, current - 5), to = Math.Min(count, from + 9);
            for (int i = from; i <= to; i++)
                AppendLink(html, i.ToString(), i, i != current);
            AppendLink(html, NextPageText, current + 1, current < count);
            AppendLink(html, LastPageText, count, current < count);
            if (ShowInputBox == ShowInputBox.Always || (ShowInputBox == ShowInputBox.Auto && count > 30))
            {
                string box = ClientID + "_input";
                string value = "document.getElementById('" + box + "').value";
                string go = UrlPaging
                    ? "location.href='" + PageUrl("_P_") + "'.replace('_P_'," + value + ");"
                    : Page.ClientScript.GetPostBackEventReference(this, "_P_").Replace("'_P_'", value) + ";";
                html.AppendFormat("<input type=\"text\" id=\"{0}\" size=\"3\" value=\"{1}\" /><input type=\"button\" value=\"Go\" onclick=\"{2}\" />",
                    box, current, HttpUtility.HtmlAttributeEncode(go));
            }
            writer.Write(html.ToString());
            base.RenderContents(writer);
        }

        private void AppendLink(StringBuilder html, string text, int page, bool enabled)
        {
            if (!enabled)
            {
                html.Append("<span>").Append(text).Append("</span> ");
                return;
            }
            string href = UrlPaging ? PageUrl(page.ToString()) : Page.ClientScript.GetPostBackClientHyperlink(this, page.ToString());
            html.AppendFormat("<a href=\"{0}\">{1}</a> ", HttpUtility.HtmlAttributeEncode(href), text);
        }

        private string PageUrl(string page)
        {
            NameValueCollection query = HttpUtility.ParseQueryString(Context.Request.Url.Query);
            query["page"] = page;
            return Context.Request.Path + "?" + query.ToString();
        }
    }
}
