/*
 * Builds the markup for a Column control and shows it back as a live preview. btBuild_Click writes
 * the markup from the chosen type and item count, then redirects to this page with the markup
 * URL-encoded in info. Page_Load decodes it into TextBox1 and applies ClassID and DisplayItemCount
 * to column12. The Page.DataBind at the end of each load binds the page, column12 included.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WelvaVan.CMS.IDbTask;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Controls;

namespace WelvaVan.CMS.Web.manager
{
	public class Label2_list : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.DropDownList ddlTemplate;
		protected System.Web.UI.WebControls.DropDownList ddlType;
		protected System.Web.UI.WebControls.DropDownList ddlAction;
		protected System.Web.UI.WebControls.DropDownList ddlCount;
		protected System.Web.UI.WebControls.Button btBuild;
		protected System.Web.UI.WebControls.Button btpreview;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Literal litShow;
		protected Column column12;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
		protected System.Web.UI.WebControls.Label labmsg;
		int ChannelID=-1;
		private int ParentID;
		private st_class Class = new st_class();
		
		/// <summary>
		/// Public defaults, replaced in Page_Load by the query values of the same names.
		/// </summary>
		public string DisplayItemCount = "4";
		public string ClassID = "-1";
		

		protected void Page_Load(object sender, System.EventArgs e)
		{

			if(Request["DisplayItemCount"] != null)
			{
				DisplayItemCount = Request["DisplayItemCount"].ToString();
			}

			if(Request["ClassID"] != null)
			{
				ClassID = Request["ClassID"].ToString();
			}

			if(Request["info"] != null)
			{
				TextBox1.Text = Server.UrlDecode(Request["info"].ToString());
				column12.ClassID = ClassID;
				column12.DisplayItemCount = DisplayItemCount;
			}
			
			// Only an empty ChannelID skips the rest, including the final DataBind; a missing one
			// becomes 0 and the load continues.
			if(Request.QueryString["ChannelID"]=="") return;
			ChannelID=Convert.ToInt32(Request.QueryString["ChannelID"]);

			ChannelID=Convert.ToInt32(Request.QueryString["ChannelID"]);		//频道ID
			if (!Page.IsPostBack)
			{
				BindData();	
			}
			Page.DataBind();
		}
		
		/// <summary>
		/// Fills ddlType with two fixed entries whose values, Column and Article, are what
		/// btBuild_Click tests.
		/// </summary>
		private void BindData()
		{
			DataTable dt=new DataTable();
			dt.Columns.Add("分类名");
			dt.Columns.Add("分类值");

			DataRow dr=dt.NewRow();
			dr["分类名"]="栏目";
			dr["分类值"]="Column";
			dt.Rows.Add(dr);

			dr=dt.NewRow();
			dr["分类名"]="文章";
			dr["分类值"]="Article";
			dt.Rows.Add(dr);

			ddlType.DataSource=dt;
			ddlType.DataTextField="分类名";
			ddlType.DataValueField="分类值";
			ddlType.DataBind();
		}

        protected void Button1_Click(object sender, System.EventArgs e)
        {



        }

		/// <summary>
		/// Maps the template choice to a theme file path, falling back to the home page template
		/// for any other value.
		/// </summary>
		protected void ddlTemplate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string file="..\\themes\\test\\html\\index.htm";
			if(ddlTemplate.SelectedValue=="首页模版")
			{
				file="..\\themes\\test\\html\\index.htm";
			}else if(ddlTemplate.SelectedValue=="栏目页面")
			{
				file="..\\themes\\test\\html\\list.htm";
			}else if(ddlTemplate.SelectedValue=="内容页面"){
				file="..\\themes\\test\\html\\content.htm";
			}
		}

		/// <summary>
		/// Only the Column type produces markup, with the item count from ddlCount and ClassID
		/// fixed at 2; Article leaves it empty. The redirect carries the page's current
		/// DisplayItemCount rather than ddlCount. So choosing 6 on a page loaded with the default
		/// puts 6 in the markup but 4 on column12.
		/// </summary>
		protected void btBuild_Click(object sender, System.EventArgs e)
		{
			string info="";
			if(ddlType.SelectedValue=="Column")
			{
				info=info+"<LORVONIX:Column runat=server ID='column1' DisplayItemCount="+ddlCount.SelectedValue+" ClassID=2>";
				info+="<ItemTemplate>";
				info+="<A href=list.aspx?classid=<%# Eval(\"classid\")%> target='_self'><%# Eval(\"classname\")%></A>";
				info+="</ItemTemplate>";
				info+="</LORVONIX:Column>";
				
			}
			TextBox1.Text=info;

			Response.Redirect("Label2_list.aspx?ClassID=2&DisplayItemCount="+DisplayItemCount+"&info="+Server.UrlEncode(info));
			
		}

	}
}
