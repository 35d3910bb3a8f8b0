/*
 * These tests drive the admin area of the running site over HTTP, covering login, the frame and
 * role menu, administrator add/search/edit/delete, password changes and roles. Each test opens
 * `SiteClient` sessions, posts the same form fields the pages use, then checks the resulting URL
 * and HTML, and reads `t_admin` or `blog_Roles` through `SiteClient.Sql` where the page alone
 * cannot prove the stored state. Helpers load a page before posting back, so `PostBack` always
 * works on the form just fetched. Every name a test creates starts with `tag`, which keeps its
 * rows apart from other tests and earlier runs.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

using static WelvaVan.CMS.Tests.SiteClient;

namespace WelvaVan.CMS.Tests
{
    /// <summary>Admin login, frame and menu, administrators and roles: the jobs over HTTP on the running site.
    /// (UserLogin.Action needs a hosted web application under Mono, so its ticket is checked through the pages that read it.)</summary>
    public class AdminUserTests
    {
        /// <summary>
        /// "u" followed by the first eight hex digits of a new Guid, nine characters in all. xUnit
        /// builds a fresh instance for each test, so each test gets its own prefix.
        /// </summary>
        readonly string tag = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Loads Add.aspx first so the postback carries that page's form, and returns the HTML that
        /// answers the post. Both password boxes get the same value so the confirmation matches.
        /// The department is fixed and the role defaults to "1".
        /// </summary>
        static string AddAdmin(SiteClient site, string name, string password, string role = "1")
        {
            site.Get("manager/Add.aspx");
            return site.PostBack(null, new Dictionary<string, string> { { "txtUserName", name }, { "txtPassword", password },
                { "txtPassword1", password }, { "ddldepart", "技术部" }, { "ddlRoles", role } }, "btnAdd");
        }

        static int Count(string name)
        {
            // Counts rows in the database directly, with the name bound to @p0, so duplicates or
            // deletions are seen even if a page hides them.
            return Convert.ToInt32(SiteClient.Sql("select count(*) from t_admin where username=@p0", name));
        }

        /// <summary>Searches the administrator list for name.</summary>
        static string Search(SiteClient site, string name)
        {
            // Loads the list before posting so the search button belongs to the page just fetched.
            // The returned HTML is the filtered list.
            site.Get("manager/UserAdmin.aspx");
            return site.PostBack(null, new Dictionary<string, string> { { "TextBox1", name } }, "BtnSearch");
        }

        [Fact]
        public void AdminPageAskedForLoggedOutLeadsToLoginAndBack()
        {
            using (var site = new SiteClient())
            {
                site.Get("manager/UserAdmin.aspx");
                Assert.Equal("/manager/login.aspx", site.Url.AbsolutePath);
                site.Login("admin", "admin888", HttpUtility.ParseQueryString(site.Url.Query)["ReturnUrl"]);
                Assert.Equal("/manager/UserAdmin.aspx", site.Url.AbsolutePath);
                Assert.Contains(">admin<", site.Html);
            }
        }

        [Fact]
        public void LoginLandsOnTheFrameWithTheMenuOfTheRole()
        {
            using (var site = new SiteClient())
            {
                site.Get("manager/login.aspx");
                // The captcha image is fetched by the same client after the login page, so the
                // code it shows belongs to this session.
                string code = PublicSiteTests.ReadCaptcha(site.GetBytes("ValidateCode.aspx"));
                site.PostBack(null, new Dictionary<string, string> { { "txtusername", "admin" }, { "txtpwd", "admin888" }, { "code", code } }, "Button1");
                Assert.Equal("/manager/default.aspx", site.Url.AbsolutePath);
                Assert.Contains("src=\"left.aspx\"", site.Html);
                Assert.Contains("href='UserAdmin.aspx'", site.Get("manager/left.aspx"));
                // A role-3 administrator is created here so the next block can check that a
                // different role gets a different menu.
                AddAdmin(site, tag, "pw1", role: "3");
            }
            using (var editor = Admin(tag, "pw1"))
            {
                string menu = editor.Get("manager/left.aspx");
                Assert.Contains("文章管理", menu);
                Assert.DoesNotContain("UserAdmin.aspx", menu);
            }
        }

        [Fact]
        public void WrongPasswordOrCaptchaIsRefused()
        {
            // Admin with a wrong password stays on the login page. The page shows the refusal, and
            // the frame still redirects to login.
            using (var site = Admin("admin", "wrong"))
            {
                Assert.Contains("你的用户名或者密码不对", site.Html);
                site.Get("manager/default.aspx");
                Assert.Equal("/manager/login.aspx", site.Url.AbsolutePath);

                // A captcha is drawn first so this refusal comes from a wrong code rather than
                // from a session that has no code yet. The second block covers that other case.
                site.Get("ValidateCode.aspx");
                site.Get("manager/login.aspx");
                // the code is drawn from 2-9 and letters: "1111" never matches
                site.PostBack(null, new Dictionary<string, string> { { "txtusername", "admin" }, { "txtpwd", "admin888" }, { "code", "1111" } }, "Button1");
                Assert.Contains("验证码不正确", site.Html);
                site.Get("manager/default.aspx");
                Assert.Equal("/manager/login.aspx", site.Url.AbsolutePath);
            }
            using (var site = new SiteClient())
            {
                site.Get("manager/login.aspx"); // no captcha drawn for this session yet
                site.PostBack(null, new Dictionary<string, string> { { "txtusername", "admin" }, { "txtpwd", "admin888" }, { "code", "1111" } }, "Button1");
                Assert.Contains("验证码不正确", site.Html);
            }
        }

        [Fact]
        public void LogoutClosesTheAdminPages()
        {
            using (var site = Admin())
            {
                // The logout page's answer points to login.aspx, and afterwards the frame is no
                // longer reachable.
                Assert.Contains("login.aspx", site.Get("manager/manager_logout.aspx"));
                site.Get("manager/default.aspx");
                Assert.Equal("/manager/login.aspx", site.Url.AbsolutePath);

                site.Login("admin", "admin888");
                // The site-root logout also ends the admin login: the list page sends the client
                // back to login.
                site.Get("logout.aspx");
                site.Get("manager/UserAdmin.aspx");
                Assert.Equal("/manager/login.aspx", site.Url.AbsolutePath);
            }
        }

        [Fact]
        public void AddAnAdministratorOnce()
        {
            using (var site = Admin())
            {
                AddAdmin(site, tag, "pw1");
                Assert.Equal("/manager/UserAdmin.aspx", site.Url.AbsolutePath);
                // A second add with the same name answers with the name-exists message, and the
                // count of 1 proves no second row was written.
                Assert.Contains("该用户名已存在", AddAdmin(site, tag, "pw2"));
                Assert.Equal(1, Count(tag));
            }
        }

        [Fact]
        public void SearchTheAdministrators()
        {
            using (var site = Admin())
            {
                AddAdmin(site, tag + "a", "pw");
                AddAdmin(site, tag + "b", "pw");
                Search(site, tag + "a");
                Assert.Contains(">" + tag + "a<", site.Html);
                // The "b" account exists but must be missing, so the list is really filtered and
                // not just listing everything.
                Assert.DoesNotContain(tag + "b", site.Html);
            }
        }

        [Fact]
        public void ChangeTheRoleAndDepartmentOfAnAdministrator()
        {
            using (var site = Admin())
            {
                AddAdmin(site, tag, "pw");
                Search(site, tag);
                // InRow finds the edit button in the row that holds the name. It is posted with no
                // extra fields.
                site.PostBack(null, null, site.InRow(">" + tag + "<", "BtnEdit"));
                Assert.Equal("/manager/userupdate.aspx", site.Url.AbsolutePath);
                SiteClient.Sql("update t_admin set lastloginip='10.0.0.7', logintimes=7 where username=@p0", tag);
                site.PostBack(null, new Dictionary<string, string> { { "ddldepart", "市场部" }, { "ddlRoles", "3" } }, "btnAdd");
                Assert.Equal("/manager/UserAdmin.aspx", site.Url.AbsolutePath);
                // The name, the new department and the role id must appear in adjacent cells of
                // the same row.
                Assert.Matches(">" + tag + "</td>\\s*<td>市场部</td>\\s*<td>3</td>", Search(site, tag));
                // the user's own login record stays
                Assert.Equal("10.0.0.7|7", SiteClient.Sql("select lastloginip + '|' + cast(logintimes as nvarchar(10)) from t_admin where username=@p0", tag));
            }
        }

        [Fact]
        public void DeleteAnAdministrator()
        {
            using (var site = Admin())
            {
                AddAdmin(site, tag, "pw");
                Assert.Equal(1, Count(tag));
                Search(site, tag);
                // Deletion is checked both in the table and in a fresh search.
                site.PostBack(null, null, site.InRow(">" + tag + "<", "BtnDel"));
                Assert.Equal(0, Count(tag));
                Assert.DoesNotContain(">" + tag + "<", Search(site, tag));
            }
        }

        [Fact]
        public void SetAndChangeOnesOwnPasswordThenLogInWithIt()
        {
            // The account is created in an administrator session that closes at once. The login
            // with it happens in a separate session.
            using (var site = Admin()) AddAdmin(site, tag, "pw1");
            using (var site = Admin(tag, "pw1"))
            {
                site.Get("manager/SetPass.aspx");
                // SetPass asks only for the new password twice. userPass below also wants the old
                // one.
                site.PostBack(null, new Dictionary<string, string> { { "txtPassword", "pw2" }, { "txtPassword1", "pw2" } }, "btnUpdate");
                Assert.Contains("用户信息更新成功", site.Html);
            }
            using (var site = Admin(tag, "pw2"))
            {
                Assert.Equal("/manager/default.aspx", site.Url.AbsolutePath);
                site.Get("manager/userPass.aspx");
                site.PostBack(null, new Dictionary<string, string> { { "txtOldPassword", "pw1" }, { "txtPassword", "pw3" }, { "txtPassword1", "pw3" } }, "btnAdd");
                // pw1 is stale after the change to pw2, so it is refused as the old password.
                Assert.Contains("原密码输入错误", site.Html);
                site.PostBack(null, new Dictionary<string, string> { { "txtOldPassword", "pw2" }, { "txtPassword", "pw3" }, { "txtPassword1", "pw3" } }, "btnAdd");
                Assert.Contains("用户信息更新成功", site.Html);
            }
            // Logging in with pw3 proves the second change was stored.
            using (var site = Admin(tag, "pw3")) Assert.Equal("/manager/default.aspx", site.Url.AbsolutePath);
        }

        [Fact]
        public void ThePasswordPagesAndTheMenuOfASessionThatEndedLeadToTheLogin()
        {
            using (var site = Admin())
            {
                site.Get("manager/userPass.aspx");
                // The session id is swapped in the cookie container while the client's other
                // cookies stay. The test shows that a page which finds nothing in the session
                // sends the client to login.
                site.Cookies.Add(Root, new System.Net.Cookie("ASP.NET_SessionId", tag + "a")); // a new, empty session
                site.PostBack(null, new Dictionary<string, string> { { "txtOldPassword", "wrong" }, { "txtPassword", "pw" }, { "txtPassword1", "pw" } }, "btnAdd");
                Assert.Equal("/manager/login.aspx", site.Url.AbsolutePath);
                // Logging in again before each swap makes every page start from a working login,
                // so each redirect is caused by the empty session alone.
                site.Login("admin", "admin888");
                site.Cookies.Add(Root, new System.Net.Cookie("ASP.NET_SessionId", tag + "b"));
                site.Get("manager/SetPass.aspx");
                Assert.Equal("/manager/login.aspx", site.Url.AbsolutePath);
                site.Login("admin", "admin888");
                site.Cookies.Add(Root, new System.Net.Cookie("ASP.NET_SessionId", tag + "c"));
                site.Get("manager/left.aspx"); // the menu
                Assert.Equal("/manager/login.aspx", site.Url.AbsolutePath);
            }
        }

        [Fact]
        public void ListTheRolesAndAddOne()
        {
            using (var site = Admin())
            {
                // The built-in role appears in the list before the new one is posted under `tag`.
                Assert.Contains("超级管理员", site.Get("manager/RoleAdmin.aspx"));
                site.PostBack(null, new Dictionary<string, string> { { "TextBox1", tag } }, "BtnAdd");
                Assert.Contains(">" + tag + "<", site.Get("manager/RoleAdmin.aspx"));
            }
        }

        [Fact]
        public void ARolesRightsMakeTheMenuOfItsAdministratorsAndTheRoleIsRenamedAndDeleted()
        {
            string roleid;
            using (var site = Admin())
            {
                site.Get("manager/RoleAdmin.aspx");
                site.PostBack(null, new Dictionary<string, string> { { "TextBox1", tag } }, "BtnAdd");
                // The id of the new role is looked up by its description so ModifyRole can be
                // opened for it.
                roleid = Convert.ToString(SiteClient.Sql("select RoleID from blog_Roles where Description=@p0", tag));
                Assert.Contains(">" + tag + "<", site.Get("manager/ModifyRole.aspx?roleid=" + roleid));
                site.PostBack(null, new Dictionary<string, string> { { Right(site, "友情链接"), "on" }, { Right(site, "投票列表"), "on" } }, "btSave");
                // Exactly two ticked boxes means only the two rights just saved are set.
                Assert.Equal(2, Regex.Matches(site.Get("manager/ModifyRole.aspx?roleid=" + roleid), "checked=\"checked\"").Count);
                AddAdmin(site, tag, "pw", role: roleid);
            }
            using (var editor = Admin(tag, "pw"))
            {
                // Each menu entry is a link targeting the main frame. Group 1 is its label.
                var menu = Regex.Matches(editor.Get("manager/left.aspx"), "target=\"main\">([^<]*)<");
                Assert.Equal(new[] { "友情链接", "投票列表" }, new[] { menu[0].Groups[1].Value, menu[1].Groups[1].Value });
                // Checking both order and count shows the menu is built from the role's rights
                // alone.
                Assert.Equal(2, menu.Count);
            }
            using (var site = Admin())
            {
                site.Get("manager/ModifyRole.aspx?roleid=" + roleid);
                site.PostBack(null, new Dictionary<string, string> { { "TxtNewname", tag + "r" } }, "Button1");
                Assert.Contains(">" + tag + "r<", site.Get("manager/RoleAdmin.aspx"));
                site.Get("manager/ModifyRole.aspx?roleid=" + roleid);
                site.PostBack(null, null, "RemoveRoleButton");
                Assert.Equal("/manager/RoleAdmin.aspx", site.Url.AbsolutePath);
                Assert.DoesNotContain(tag, site.Html);
            }
        }

        /// <summary>The name of ModifyRole's check box for the right labelled so.</summary>
        static string Right(SiteClient site, string label)
        {
            // Matches an input's name attribute directly followed by its label with that text. If
            // nothing matches, Groups[1].Value is the empty string.
            return Regex.Match(site.Html, "name=\"([^\"]+)\" /><label for=\"[^\"]+\">" + label + "<").Groups[1].Value;
        }

        [Fact]
        public void TheTicketCarriesTheNameAndRoleThePagesRead()
        {
            // The account gets role "2" so its ticket carries a role different from the full
            // administrator's.
            using (var site = Admin()) AddAdmin(site, tag, "pw", role: "2");
            using (var site = Admin(tag, "pw"))
            {
                // the list shows administrators whose role is at least the ticket's role
                Assert.DoesNotContain(">admin<", Search(site, "admin"));
                Assert.Contains(">" + tag + "<", Search(site, tag));
                // SetPass shows the name taken from the ticket.
                Assert.Contains(">" + tag + "<", site.Get("manager/SetPass.aspx"));
            }
            using (var site = Admin()) Assert.Contains(">admin<", Search(site, "admin"));
        }
    }
}
