/*
 * Creates a channel from the form. The fields are copied into an mt_Channel, st_Channel.Add stores
 * it, and the browser is sent to the channel list; any exception is shown in red in labinfo
 * instead.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.Model;
using WelvaVan.CMS.SqlServerTask;

namespace WelvaVan.CMS.Web.Admin
{
	public class Channel_Add : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form2;
		protected System.Web.UI.WebControls.TextBox txtChannelName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txtChannelDir;
		protected System.Web.UI.WebControls.CheckBox ckBindDomain;
		protected System.Web.UI.WebControls.TextBox txtDomainName;
		protected System.Web.UI.WebControls.TextBox txtDomainPath;
		protected System.Web.UI.WebControls.TextBox txtListPageNames;
		protected System.Web.UI.WebControls.TextBox txtContentPageNames;
		protected System.Web.UI.WebControls.TextBox txtSpecialPageNames;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label labinfo;

		st_Channel dal = new st_Channel();

		protected void Page_Load(object sender, System.EventArgs e)
		{
			
		}

		protected void Button1_Click(object sender, System.EventArgs e)
		{
			mt_Channel model = new mt_Channel();

			model.ChannelName = txtChannelName.Text;
			model.ChannelDir = txtChannelDir.Text;
			// Domain name and path are copied only when binding a domain is ticked; otherwise this
			// code leaves them unset on the model.
			if(ckBindDomain.Checked)
			{
				model.DomainName = txtDomainName.Text;
				model.DomainPath = txtDomainPath.Text;
			}
			
			model.ListPageNames = txtListPageNames.Text;
			model.ContentPageNames = txtContentPageNames.Text;
			model.SpecialPageNames = txtSpecialPageNames.Text;


			try
			{
				int ChannelID = dal.Add(model);

				// Response.Redirect ends the current response, so the success message call must
				// come before it, and nothing after the redirect runs.
				FrameWork.Common.message.Show(this, "频道设置成功！");
				Response.Redirect("Channel_List.aspx");

			}
			catch(Exception ex)
			{
				labinfo.Attributes["color"]="red";
				labinfo.Text = ex.Message;
			}
		}
	}
}
