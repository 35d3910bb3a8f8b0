using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using WelvaVan.CMS.Config;
using WelvaVan.CMS.Model;
using WelvaVan.CMS.User;
using Xunit;

namespace WelvaVan.CMS.Tests
{
    /// <summary>Admin login, frame and menu, administrators and roles: the jobs over HTTP on the running site,
    /// and the login ticket by a direct call to UserLogin.Action.</summary>
    public class AdminUserTests
    {
        static AdminUserTests()
        {
            // the data layer reads SQLConnString from appSettings: point it at the database the site uses
            var settings = ConfigurationManager.AppSettings;
            typeof(NameObjectCollectionBase).GetField("_readOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, false);
            settings["SQLConnString"] = Environment.GetEnvironmentVariable("CMS_SQL")
                ?? "Data Source=127.0.0.1,1433;Initial Catalog=welvavan;User ID=sa;Password=sa;Pooling=false";
        }

        readonly string tag = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);

        static SiteClient Admin(string user = "admin", string password = "admin888")
        {
            var site = new SiteClient();
            site.Login(user, password);
            return site;
        }

        static string AddAdmin(SiteClient site, string name, string password, string again = null, string role = "1")
        {
            site.Get("manager/Add.aspx");
            return site.PostBack(null, new Dictionary<string, string> { { "txtUserName", name }, { "txtPassword", password },
                { "txtPassword1", again ?? password }, { "ddldepart", "技术部" }, { "ddlRoles", role } }, "btnAdd");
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
            using (var site = Admin())
            {
                Assert.Equal("/manager/default.aspx", site.Url.AbsolutePath);
                Assert.Contains("src=\"left.aspx\"", site.Html);
                Assert.Contains("href='UserAdmin.aspx'", site.Get("manager/left.aspx"));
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
            using (var site = Admin("admin", "wrong"))
            {
                Assert.Contains("你的用户名或者密码不对", site.Html);
                site.Get("manager/default.aspx");
                Assert.Equal("/manager/login.aspx", site.Url.AbsolutePath);

                site.Get("ValidateCode.aspx");
                site.Get("manager/login.aspx");
                // the code is drawn from 2-9 and letters: "1111" never matches
                site.PostBack(null, new Dictionary<string, string> { { "txtusername", "admin" }, { "txtpwd", "admin888" }, { "code", "1111" } }, "Button1");
                Assert.Contains("验证码不正确", site.Html);
                site.Get("manager/default.aspx");
                Assert.Equal("/manager/login.aspx", site.Url.AbsolutePath);
            }
        }

        [Fact]
        public void LogoutClosesTheAdminPages()
        {
            using (var site = Admin())
            {
                Assert.Contains("login.aspx", site.Get("manager/manager_logout.aspx"));
                site.Get("manager/default.aspx");
                Assert.Equal("/manager/login.aspx", site.Url.AbsolutePath);

                site.Login("admin", "admin888");
                site.Get("logout.aspx");
                site.Get("manager/UserAdmin.aspx");
                Assert.Equal("/manager/login.aspx", site.Url.AbsolutePath);
            }
        }

        [Fact]
        public void AddAnAdministratorOnceWithMatchingPasswords()
        {
            using (var site = Admin())
            {
                AddAdmin(site, tag + "x", "a", "b");
                Assert.DoesNotContain(tag + "x", site.Get("manager/UserAdmin.aspx"));
                AddAdmin(site, tag, "pw1");
                Assert.Equal("/manager/UserAdmin.aspx", site.Url.AbsolutePath);
                Assert.Contains(">" + tag + "<", site.Html);
                Assert.Contains("该用户名已存在", AddAdmin(site, tag, "pw2"));
            }
        }

        [Fact]
        public void SearchTheAdministrators()
        {
            using (var site = Admin())
            {
                AddAdmin(site, tag + "a", "pw");
                AddAdmin(site, tag + "b", "pw");
                site.PostBack(null, new Dictionary<string, string> { { "TextBox1", tag + "a" } }, "BtnSearch");
                Assert.Contains(">" + tag + "a<", site.Html);
                Assert.DoesNotContain(tag + "b", site.Html);
            }
        }

        [Fact]
        public void ChangeTheRoleAndDepartmentOfAnAdministrator()
        {
            using (var site = Admin())
            {
                AddAdmin(site, tag, "pw");
                site.PostBack(null, null, site.InRow(">" + tag + "<", "BtnEdit"));
                Assert.Equal("/manager/userupdate.aspx", site.Url.AbsolutePath);
                site.PostBack(null, new Dictionary<string, string> { { "ddldepart", "市场部" }, { "ddlRoles", "3" } }, "btnAdd");
                Assert.Equal("/manager/UserAdmin.aspx", site.Url.AbsolutePath);
                Assert.Matches(">" + tag + "</td>\\s*<td>市场部</td>\\s*<td>3</td>", site.Html);
            }
        }

        [Fact]
        public void DeleteAnAdministrator()
        {
            using (var site = Admin())
            {
                AddAdmin(site, tag, "pw");
                site.PostBack(null, null, site.InRow(">" + tag + "<", "BtnDel"));
                Assert.DoesNotContain(tag, site.Html);
                Assert.DoesNotContain(tag, site.Get("manager/UserAdmin.aspx"));
            }
        }

        [Fact]
        public void SetAndChangeOnesOwnPasswordThenLogInWithIt()
        {
            using (var site = Admin()) AddAdmin(site, tag, "pw1");
            using (var site = Admin(tag, "pw1"))
            {
                site.Get("manager/SetPass.aspx");
                site.PostBack(null, new Dictionary<string, string> { { "txtPassword", "pw2" }, { "txtPassword1", "pw2" } }, "btnUpdate");
                Assert.Contains("用户信息更新成功", site.Html);
            }
            using (var site = Admin(tag, "pw2"))
            {
                Assert.Equal("/manager/default.aspx", site.Url.AbsolutePath);
                site.Get("manager/userPass.aspx");
                site.PostBack(null, new Dictionary<string, string> { { "txtOldPassword", "pw1" }, { "txtPassword", "pw3" }, { "txtPassword1", "pw3" } }, "btnAdd");
                Assert.Contains("原密码输入错误", site.Html);
                site.PostBack(null, new Dictionary<string, string> { { "txtOldPassword", "pw2" }, { "txtPassword", "pw3" }, { "txtPassword1", "pw3" } }, "btnAdd");
                Assert.Contains("用户信息更新成功", site.Html);
            }
            using (var site = Admin(tag, "pw3")) Assert.Equal("/manager/default.aspx", site.Url.AbsolutePath);
        }

        [Fact]
        public void ListTheRolesAndAddOne()
        {
            using (var site = Admin())
            {
                Assert.Contains("超级管理员", site.Get("manager/RoleAdmin.aspx"));
                site.PostBack(null, new Dictionary<string, string> { { "TextBox1", tag } }, "BtnAdd");
                Assert.Contains(">" + tag + "<", site.Get("manager/RoleAdmin.aspx"));
            }
        }

        static HttpContext NewContext()
        {
            var context = new HttpContext(new HttpRequest("login.aspx", "http://127.0.0.1/login.aspx", ""), new HttpResponse(TextWriter.Null));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("s", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            return context;
        }

        [Fact]
        public void TheTicketCarriesIdNameDepartmentAndRole()
        {
            int id = Convert.ToInt32(SiteClient.Sql("insert into t_admin (username, password, depart, roleid) values (@p0, @p1, @p2, 2); select @@IDENTITY",
                tag, FormsAuthentication.HashPasswordForStoringInConfigFile("pw", "MD5"), "技术 部"));
            HttpContext.Current = NewContext();
            try
            {
                Assert.Equal(EnumUser.EnumLoginState.Succeed, UserLogin.Action(tag, "pw"));
                var ticket = FormsAuthentication.Decrypt(HttpContext.Current.Response.Cookies[FormsAuthentication.FormsCookieName].Value);
                Assert.Equal(tag, ticket.Name);
                string[] parts = ticket.UserData.Split('|');
                Assert.Equal(new[] { id.ToString(), tag, "技术 部", "2" }, new[] { parts[0], parts[1], HttpUtility.UrlDecode(parts[2]), parts[3] });
                Assert.Equal(id, ((mt_admin)HttpContext.Current.Session["mUserInfo"]).id);
            }
            finally { HttpContext.Current = null; }
        }

        [Fact]
        public void AWrongPasswordIssuesNoTicket()
        {
            HttpContext.Current = NewContext();
            try
            {
                Assert.Equal(EnumUser.EnumLoginState.ErrorNameOrPwdError, UserLogin.Action("admin", "admin889"));
                Assert.Equal(EnumUser.EnumLoginState.ErrorNameOrPwdError, UserLogin.Action("nobody" + tag, "admin888"));
                Assert.Null(HttpContext.Current.Response.Cookies.Get(FormsAuthentication.FormsCookieName));
                Assert.Null(HttpContext.Current.Session["mUserInfo"]);
            }
            finally { HttpContext.Current = null; }
        }
    }
}
