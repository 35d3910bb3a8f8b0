/*
 * Adds a category under a channel. On first load the parent drop-down is filled with a top-level
 * option plus the channel's categories as an indented tree, and the ParentID from the query string
 * is preselected when it is present. Saving builds an mt_class from the form and creates the
 * category's folder under sites/{sitedir}/Article. Only after that does it insert the row and
 * return to the category list. The content-format drop-down shows a sample address for the chosen
 * pattern.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.Model;
using WelvaVan.CMS.SqlServerTask;
using FrameWork.Common;

namespace WelvaVan.CMS.Web.Admin
{
	public class Class_Add : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.DropDownList ddlClassID;
		protected System.Web.UI.WebControls.TextBox txtClassName;
		protected System.Web.UI.WebControls.TextBox txtClassDir;
		protected System.Web.UI.WebControls.TextBox txtLinkUrl;
		protected System.Web.UI.WebControls.TextBox txtListPageTemplate;
		protected System.Web.UI.WebControls.TextBox txtContentPageTemplate;
		protected System.Web.UI.WebControls.DropDownList ddlContentPageFormat;
		protected System.Web.UI.WebControls.Label labContentPageFormat;
		protected System.Web.UI.WebControls.TextBox txtReadme;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Label labmsg;
		private int ParentID;
		/// <summary>
		/// ChannelID is read from the query string on every request, so it holds on postbacks
		/// without view state.
		/// </summary>
		private int ChannelID = -1;
		private int ClassID = -1;
		private st_class Class = new st_class();

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Only an empty ChannelID stops the load; a missing one passes this check, and
			// Convert.ToInt32 turns null into 0.
			if (Request.QueryString["ChannelID"] == "") return;
			ChannelID = Convert.ToInt32(Request.QueryString["ChannelID"]);

			ChannelID = Convert.ToInt32(Request.QueryString["ChannelID"]);		//频道ID
			ParentID = Convert.ToInt32(Request["ParentID"].ToString());
			if (!Page.IsPostBack)
			{
				BindData();
				this.ViewState["ClassType"] = (int)st_class.LinkType.LocalLink;
			}
		}

		#region 数据绑定
		/// <summary>
		/// Rows with ParentID 0 are the top level. Each one is added, followed by its whole subtree
		/// from BindChildData, so the list reads in tree order. Value "0" means making a top-level
		/// category and is selected when ParentID is not among the values. With no categories at
		/// all, nothing is preselected here.
		/// </summary>
		private void BindData()
		{
			ddlClassID.Items.Add(new ListItem("设置为一级分类", "0"));
			DataTable classes = Class.GetClass(ChannelID);
			if (classes.Rows.Count > 0)
			{
				foreach (DataRow dr in classes.Rows)
				{
					if (dr["ParentID"].ToString().Trim() == "0")
					{
						ddlClassID.Items.Add(new ListItem(dr["ClassName"].ToString(), dr["ClassID"].ToString()));
						BindChildData(classes, dr["ClassID"].ToString(), 1);
					}
				}
				ListItem li = ddlClassID.Items.FindByValue(ParentID.ToString());
				if (li == null)
				{
					ddlClassID.Items.FindByValue("0").Selected = true;
				}
				else
				{
					li.Selected = true;
				}
			}
		}

		/// <summary>
		/// Adds the children of ClassID sorted by ClassID, each indented for depth n and followed
		/// by its own children at n + 1, so a grandchild of a top-level row is listed at depth 2.
		/// </summary>
		private void BindChildData(DataTable dt, string ClassID, int n)
		{
			DataRow[] drs = dt.Select("ParentID=" + ClassID + "", "ClassID");
			for (int i = 0; i < drs.Length; i++)
			{
				ddlClassID.Items.Add(new ListItem(SpaceLength(n) + drs[i]["ClassName"].ToString(), drs[i]["ClassID"].ToString()));
				BindChildData(dt, drs[i]["ClassID"].ToString(), n + 1);
			}
		}

		/// <summary>
		/// True when path, made absolute and stripped of trailing slashes, is the base folder
		/// itself or lies inside it, compared without case. A path like base\..\other resolves
		/// outside and fails. The separator added to root keeps base2 from matching base.
		/// </summary>
		private static bool IsUnderFolder(string path, string baseFolder)
		{
			string full = System.IO.Path.GetFullPath(path).TrimEnd('\\', '/');
			string root = System.IO.Path.GetFullPath(baseFolder).TrimEnd('\\', '/');
			return full.Equals(root, StringComparison.OrdinalIgnoreCase)
				|| full.StartsWith(root + System.IO.Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Builds the tree prefix from i full-width spaces and a corner mark, so depth 2 yields two
		/// spaces and the mark.
		/// </summary>
		private string SpaceLength(int i)
		{
			string s = "";
			for (int n = 0; n < i; n++)
			{
				s += "\u3000";
			}
			return s + "└";
		}
		#endregion

		protected void Button1_Click(object sender, System.EventArgs e)
		{
			mt_class model = new mt_class();
			model.ClassName = txtClassName.Text.Trim();
			model.ParentID = Convert.ToInt32(ddlClassID.SelectedValue);
			model.Readme = txtReadme.Text;
			model.ChannelID = ChannelID;
			model.Child = 0;
			model.NextID = 0;
			model.ClassDir = txtClassDir.Text;
			model.ClassType = (int)st_class.LinkType.LocalLink;
			model.LinkUrl = txtLinkUrl.Text;
			model.ListPageTemplate = txtListPageTemplate.Text;
			model.ContentPageTemplate = txtContentPageTemplate.Text;
			model.ContentPageFormat = ddlContentPageFormat.SelectedValue;

			try
			{
				// The folder is built from the sitedir setting and the fixed Article folder; a
				// missing sitedir setting throws here and is reported through labmsg.
				string sitedir = ConfigurationManager.AppSettings["sitedir"].ToString();
				string channeldir = "Article";
				string dir = "sites/{SiteDir}/{ChannelDir}/".Replace("{SiteDir}", sitedir).Replace("{ChannelDir}", channeldir);
				string classpath = Server.MapPath("../" + dir + txtClassDir.Text);
				// Rejects a folder name that climbs out of the channel folder, for example with ..
				// segments, before anything is written.
				if (!IsUnderFolder(classpath, Server.MapPath("../" + dir)))
				{
					message.Show(this.Page, "目录名称无效，请重新输入！！！");
					return;
				}
				if (MyFile.PathExist(classpath))
				{
					message.Show(this.Page, "已经存在该目录，请重新输入！！！");
					return;
				}
				// The folder is created before the insert, so if Insert throws, the folder stays
				// and resubmitting the same name is refused by the existence check above.
				MyFile.CreateDirectory(classpath);

				int newClassID = Class.Insert(model);
				message.Show(this.Page, "栏目设置成功");
				Response.Redirect("class_list.aspx?ChannelID=" + ChannelID + "");
			}
			catch (Exception ex)
			{
				labmsg.Style["color"] = "red";
				labmsg.Text = "发生了错误，错误信息:" + ex.Message;
			}
		}

		/// <summary>
		/// Shows an example page address for the chosen format. It combines the current host, the
		/// port only when it is not 80, the fixed site path and the folder typed so far. These are
		/// followed by a sample date and id 1234 laid out as the pattern says. An unmatched format
		/// leaves the label unchanged.
		/// </summary>
		protected void ddlContentPageFormat_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string port = "";
			if (Request.Url.Port != 80)
			{
				port = ":" + Request.Url.Port;
			}

			string prefix = "http://" + Request.Url.Host + port + "/sites/elravel/article/" + txtClassDir.Text;
			if (ddlContentPageFormat.SelectedValue == "{yyyy}-{MM}/{dd}/{ID}")
			{
				labContentPageFormat.Text = prefix + "/2011-08/25/1234.html";
			}
			else if (ddlContentPageFormat.SelectedValue == "{yyyy}-{MM}-{dd}/{ID}")
			{
				labContentPageFormat.Text = prefix + "/2011-08-25/1234.html";
			}
			else if (ddlContentPageFormat.SelectedValue == "{yyyy}-{MM}/{ID}")
			{
				labContentPageFormat.Text = prefix + "/2011-08/1234.html";
			}
			else if (ddlContentPageFormat.SelectedValue == "{ID}")
			{
				labContentPageFormat.Text = prefix + "/1234.html";
			}
		}
	}
}
