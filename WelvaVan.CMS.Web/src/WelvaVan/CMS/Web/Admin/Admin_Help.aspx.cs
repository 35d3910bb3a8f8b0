/*
 * Shows a help page that reports whether the server can create three named COM objects, and
 * redirects to a url query value when it resolves to the current host.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Admin
{
	public class Admin_Help : System.Web.UI.Page
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				this.Page.DataBind();
			}
			
			if (Request.QueryString["url"]==null)
			{
				return;
			}
			else
			{
				// The url is resolved against the current request URL. A relative value keeps this
				// host and is followed, while an absolute URL naming another host is ignored and
				// the page renders instead.
				if(Request.QueryString["url"].ToString()!="" && new Uri(Request.Url, Request.QueryString["url"].ToString()).Host==Request.Url.Host)
				{
					this.Response.Redirect(Request.QueryString["url"].ToString());
				}
			}
		}

        /// <summary>
        /// Reports whether Server.CreateObject can build the named ProgID; any exception counts as
        /// unsupported.
        /// </summary>
        private bool chkobj(string obj)
        {
            try
            {
                Object o = Server.CreateObject(obj);
				return true;
            }
            catch
            {
                return false;
            }
        }

		
		public string AcessOp()
		{
			if (chkobj("ADODB.RecordSet"))
				return "支持";
			else 
				return "不支持";
		}
			

		public string FsoOp()
		{
			if (chkobj("Scripting.FileSystemObject"))
				return "支持";
			else
				return "不支持";
		}

		public string CDONTSEmailOP()
		{
			if (chkobj("CDONTS.NewMail"))
				return "支持";
			else
				return "不支持";
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion
	}
}
