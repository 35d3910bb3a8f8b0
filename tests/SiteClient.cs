using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace WelvaVan.CMS.Tests
{
    /// <summary>
    /// A browser for the running site (env CMS_URL): keeps cookies, follows redirects and posts a page's
    /// form back with the values the last page showed (hidden state, text, checked boxes, selected options).
    /// </summary>
    public class SiteClient : IDisposable
    {
        public static readonly Uri Root = new Uri(Environment.GetEnvironmentVariable("CMS_URL") ?? "http://127.0.0.1:8080/");
        public readonly CookieContainer Cookies = new CookieContainer();
        readonly HttpClient http;
        public string Html = "";
        public Uri Url;
        public HttpStatusCode Status;

        public SiteClient() { http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies }) { BaseAddress = Root }; }

        public string Get(string page)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, page));
        }

        /// <summary>The bytes of an image or file; the last page stays the one to post back.</summary>
        public byte[] GetBytes(string page)
        {
            return http.GetByteArrayAsync(page).GetAwaiter().GetResult();
        }

        /// <summary>Posts the last page's form to page (null: the last address); fields override it (null drops one);
        /// button is the name of the Button/ImageButton pressed; eventTarget for LinkButtons and AutoPostBack.</summary>
        public string PostBack(string page, IDictionary<string, string> fields = null, string button = null,
            string eventTarget = null, string eventArgument = "", string fileField = null, string fileName = null, byte[] file = null)
        {
            var form = FormOf(Html);
            if (eventTarget != null) { form["__EVENTTARGET"] = eventTarget; form["__EVENTARGUMENT"] = eventArgument; }
            if (button != null)
            {
                if (Regex.IsMatch(Html, "<input[^>]*type=\"image\"[^>]*name=\"" + Regex.Escape(button) + "\"|<input[^>]*name=\"" + Regex.Escape(button) + "\"[^>]*type=\"image\"", RegexOptions.IgnoreCase))
                { form[button + ".x"] = "5"; form[button + ".y"] = "5"; }
                else form[button] = Attr(Tag(Html, button) ?? "", "value") ?? "1";
            }
            if (fields != null) foreach (var f in fields) { if (f.Value == null) form.Remove(f.Key); else form[f.Key] = f.Value; }
            HttpContent content;
            if (fileField == null) // FormUrlEncodedContent fails on Mono past about 64K characters
                content = new StringContent(string.Join("&", System.Linq.Enumerable.Select(form, f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value))),
                    System.Text.Encoding.UTF8, "application/x-www-form-urlencoded");
            else
            {
                var mp = new MultipartFormDataContent();
                foreach (var f in form) mp.Add(new StringContent(f.Value), f.Key);
                mp.Add(new ByteArrayContent(file), fileField, fileName);
                content = mp;
            }
            return Send(new HttpRequestMessage(HttpMethod.Post, page ?? Url.PathAndQuery) { Content = content });
        }

        /// <summary>Logs in through the site's root login page (the admin login page also asks for the captcha).</summary>
        public string Login(string user, string password, string returnUrl = null)
        {
            string page = "Login.aspx" + (returnUrl == null ? "" : "?ReturnUrl=" + Uri.EscapeDataString(returnUrl));
            Get(page);
            return PostBack(page, new Dictionary<string, string> { { "txtUsername", user }, { "txtPass", password } }, "btnLogin");
        }

        /// <summary>A client logged in through the root login page, as the seeded administrator unless told.</summary>
        public static SiteClient Admin(string user = "admin", string password = "admin888")
        {
            var site = new SiteClient();
            site.Login(user, password);
            return site;
        }

        /// <summary>Form fields from name, value pairs.</summary>
        public static Dictionary<string, string> Fields(params string[] pairs)
        {
            var fields = new Dictionary<string, string>();
            for (int i = 0; i < pairs.Length; i += 2) fields[pairs[i]] = pairs[i + 1];
            return fields;
        }

        /// <summary>The name (or postback target, for links) of the control whose name ends with suffix,
        /// in the first table row of the last page that shows text.</summary>
        public string InRow(string text, string suffix)
        {
            foreach (Match row in Regex.Matches(Html, "<tr\\b.*?</tr>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                string r = WebUtility.HtmlDecode(row.Value);
                if (!r.Contains(text)) continue;
                var m = Regex.Match(r, "name=\"([^\"]*" + suffix + ")\"|__doPostBack\\('([^']*" + suffix + ")'");
                if (m.Success) return m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value;
            }
            return null;
        }

        string Send(HttpRequestMessage request)
        {
            using (var response = http.SendAsync(request).GetAwaiter().GetResult())
            {
                Status = response.StatusCode;
                Url = response.RequestMessage.RequestUri;
                Html = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
            return Html;
        }

        static string Tag(string html, string name)
        {
            var m = Regex.Match(html, "<input[^>]*\\bname=\"" + Regex.Escape(name) + "\"[^>]*>", RegexOptions.IgnoreCase);
            return m.Success ? m.Value : null;
        }

        public static string Attr(string tag, string name)
        {
            var m = Regex.Match(tag, "\\b" + name + "\\s*=\\s*(?:\"([^\"]*)\"|'([^']*)')", RegexOptions.IgnoreCase);
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value) : null;
        }

        /// <summary>The values a browser would send for the page's form, buttons and files left out.</summary>
        public static Dictionary<string, string> FormOf(string html)
        {
            var form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, "<input\\b[^>]*>", RegexOptions.IgnoreCase))
            {
                string name = Attr(m.Value, "name"), type = (Attr(m.Value, "type") ?? "text").ToLowerInvariant();
                if (name == null || Regex.IsMatch(type, "submit|image|button|file|reset")) continue;
                if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(m.Value, "\\schecked\\b", RegexOptions.IgnoreCase)) continue;
                form[name] = Attr(m.Value, "value") ?? (type == "checkbox" || type == "radio" ? "on" : "");
            }
            foreach (Match m in Regex.Matches(html, "<select\\b([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                var options = Regex.Matches(m.Groups[2].Value, "<option\\b[^>]*>", RegexOptions.IgnoreCase);
                string value = null;
                foreach (Match o in options)
                    if (value == null || Regex.IsMatch(o.Value, "\\sselected\\b", RegexOptions.IgnoreCase)) value = Attr(o.Value, "value");
                if (Attr(m.Groups[1].Value, "name") != null && value != null) form[Attr(m.Groups[1].Value, "name")] = value;
            }
            foreach (Match m in Regex.Matches(html, "<textarea\\b([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                if (Attr(m.Groups[1].Value, "name") != null) form[Attr(m.Groups[1].Value, "name")] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
            return form;
        }

        /// <summary>Runs a statement on the site's database (env CMS_SQL); values are @p0, @p1...; returns the first cell.</summary>
        public static object Sql(string sql, params object[] values)
        {
            using (var c = new SqlConnection(Environment.GetEnvironmentVariable("CMS_SQL")
                ?? "Data Source=127.0.0.1,1433;Initial Catalog=welvavan;User ID=sa;Password=sa;Pooling=false"))
            {
                c.Open();
                var cmd = new SqlCommand(sql, c);
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }

        public void Dispose() { http.Dispose(); }
    }
}
