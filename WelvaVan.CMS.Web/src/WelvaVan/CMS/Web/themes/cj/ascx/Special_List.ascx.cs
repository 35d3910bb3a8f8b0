/*
 * Shows a list of special topics, each followed by some of its articles. BindData binds the first
 * page of t_special to repspecial, ordered by specialid from highest to lowest. As each row is
 * bound, repspecial_ItemDataBound fills that row's nested reparticle repeater with up to three
 * articles of that topic. Binding runs only on the first load, while Page.DataBind runs on every
 * request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.SqlServerTask;

namespace WelvaVan.CMS.Web.themes.cj.ascx
{
	/// <summary>
	///		Special_List 的摘要说明。
	/// </summary>
	public class Special_List : System.Web.UI.UserControl
	{
		public string basepath="";
		private int RecordCount=0;
		private int PageCount=0;
		private int PageSize=20;
		public string specialid="";
		public string specialname="";
		private string show="";
		protected System.Web.UI.WebControls.Repeater repspecial;
		protected WelvaVan.CMS.Controls.Article Article1;
		protected WelvaVan.CMS.Controls.Article Article4;
		protected WelvaVan.CMS.Controls.Article Article5;
		protected WelvaVan.CMS.Controls.Article Article2;
		protected WelvaVan.CMS.Controls.Article Article3;
		
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(Request["specialid"]!=null)
			{
				specialid=Request["specialid"].ToString();
			}
			if(Request["show"]!=null)
			{
				show=Request["show"].ToString();
			}
			if(!this.Page.IsPostBack)
			{
				basepath=WelvaVan.CMS.Config.SysConfig.BasePath;
				BindData(specialid);
			}
			this.Page.DataBind();	
		}
		private void BindData(string specialid)
		{
			st_article bll=new st_article();
			string strWhere=" where 1=1";
			
			sCommon common=new sCommon();
			// The page index is fixed at 1 and the where clause has no filter, so at most PageSize
			// (20) topics appear.
			DataSet ds=common.GetListPage("specialid","*","t_special " + strWhere," order by specialid desc",PageSize,1,ref RecordCount,ref PageCount);

			repspecial.DataSource=ds;
			repspecial.DataBind();
		}

		protected void AspNetPager1_PageChanged(object sender, System.EventArgs e)
		{
			BindData(specialid);
		}

		protected void repspecial_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
		{
			st_article bll=new st_article();
			// Header, footer and separator items carry no data row, so only item and
			// alternating-item rows are handled. Each one runs its own article query, so 20 topics
			// mean 20 extra queries.
			if ((e.Item.ItemType == ListItemType.AlternatingItem) ||(e.Item.ItemType == ListItemType.Item))
			{
				DataRowView drv=(DataRowView)e.Item.DataItem;
				string strspecialid=drv["specialid"].ToString();
				Repeater reparticle = (Repeater)e.Item.FindControl("reparticle");
				if(reparticle!=null)
				{
					DataSet articles= bll.GetListByTop("specialid="+strspecialid,3);
					reparticle.DataSource=articles;
					reparticle.DataBind();
				}
			}
		}
	}
}
