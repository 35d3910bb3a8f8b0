/*
 * Checks an administrator's name and password against t_admin. On success it records the login in
 * that row, issues a forms-authentication cookie and keeps the admin model in Session. An unknown
 * name and a wrong password give the same result.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using FrameWork.Common;
using WelvaVan.CMS.Config;
using WelvaVan.CMS.Model;
using WelvaVan.CMS.SqlServerTask;

namespace WelvaVan.CMS.User
{
	/// <summary>
	/// 管理员登录
	/// </summary>
	public class UserLogin
	{
		/// <summary>
		/// 核对用户名和密码；成功时写入身份验证票据（UserData 为 uid|username|usertype|roleid）、
		/// Session["mUserInfo"] 和最后登录信息
		/// </summary>
		public static EnumUser.EnumLoginState Action(string username, string password)
		{
			st_admin dal = new st_admin();
			DataTable dt = SqlHelper.ExecuteDataset(st_admin.sqlConnectionString, CommandType.Text, "select * from t_admin where username=@username", new SqlParameter("@username", username)).Tables[0];
			if (dt.Rows.Count == 0 || dt.Rows[0]["password"].ToString() != Tools.md5(password))
			{
				return EnumUser.EnumLoginState.ErrorNameOrPwdError;
			}
			DataRow dr = dt.Rows[0];
			HttpContext context = HttpContext.Current;
			mt_admin model = new mt_admin();
			model.id = Convert.ToInt32(dr["id"]);
			model.username = dr["username"].ToString();
			model.password = dr["password"].ToString();
			model.depart = dr["depart"].ToString();
			model.roleid = Convert.ToInt32(dr["roleid"]);
			model.lastloginip = context.Request.UserHostAddress;
			model.lastlogintime = DateTime.Now;
			// A NULL login count starts from 0, so the first login stores 1 and a count of 4
			// becomes 5.
			model.logintimes = (dr["logintimes"] == DBNull.Value ? 0 : Convert.ToInt32(dr["logintimes"])) + 1;
			dal.Update(model);

			// The fields are id|username|department|roleid. The department is URL-encoded so a '|'
			// inside it cannot add a field when UserData is split on '|'.
			string userData = model.id + "|" + model.username + "|" + HttpUtility.UrlEncode(model.depart) + "|" + model.roleid;
			FormsAuthentication.Initialize(); // Mono 只在 Initialize 中读取 forms 配置：应用首次调用它之前 Timeout 为 0，票据即刻过期
			// The ticket is not persistent and the cookie gets no Expires, so it is a
			// browser-session cookie whose ticket carries an expiry of Timeout after login.
			FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, model.username, DateTime.Now, DateTime.Now.Add(FormsAuthentication.Timeout), false, userData);
			HttpCookie cookie = new HttpCookie(FormsAuthentication.FormsCookieName, FormsAuthentication.Encrypt(ticket));
			cookie.Path = FormsAuthentication.FormsCookiePath;
			context.Response.Cookies.Add(cookie);
			context.Session["mUserInfo"] = model;
			return EnumUser.EnumLoginState.Succeed;
		}
	}
}
