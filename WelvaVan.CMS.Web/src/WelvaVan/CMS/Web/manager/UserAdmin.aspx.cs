/*
 * Lists administrators in DataGrid1, restricted to role ids at or above the current user's RoleID
 * taken from the BPage ticket data. InitializeComponent, called from OnInit, wires the search,
 * paging, item and command events. Search adds a username filter, edit redirects to
 * userupdate.aspx, and delete removes the row before the list is rebound without a search filter.
 */
using System;
using System.Data;

using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.Web.function;

namespace m_UserAdmin
{
	/// <summary>
	/// UserAdmin 的摘要说明。
	/// </summary>
	public partial class UserAdmin : BasePage
	{
		 WelvaVan.CMS.SqlServerTask.st_admin dal = new WelvaVan.CMS.SqlServerTask.st_admin();
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{ 
				dataBind("");
			}
		}

		/// <summary>
		/// dataBind() 将管理员数据绑定到数据网格
		/// </summary>
		private void dataBind(string key)
		{
			// RoleID is a string from the ticket, so a roleid of 2 gives "roleid>=2". key is
			// appended directly and must start with " and".
			string scmd=" 1=1 and roleid>="+RoleID;
			DataSet ds=dal.GetList(scmd+key);

			DataGrid1.DataSource=ds;
			DataGrid1.DataBind();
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
			this.BtnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.BtnSearch_Click);
			this.DataGrid1.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemCreated);
			this.DataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
			this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
            this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);//数据项绑定到数据源时发生

		}

        //给一个按钮加上属性
        private void DataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            switch(e.Item.ItemType)
            {
                case ListItemType.Item:
                case ListItemType.AlternatingItem:
                    ImageButton ib = (ImageButton)e.Item.FindControl("BtnDel");
                    ib.Attributes.Add("onclick","return confirm('你是否确定删除这条记录？');");
                    break;
            }
        }
         private void DataGrid1_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			string commandName=e.CommandName;
			switch(commandName)
			{
				case "BtnEdit":
					// The admin id is the trimmed text of the fifth cell, and int.Parse throws if
					// it is not a number.
					int editid=int.Parse(e.Item.Cells[4].Text.Trim());
					// Redirect ends the response, so the rebind below runs only for the other
					// commands.
					Response.Redirect("userupdate.aspx?userid="+editid+""); 
					break;
				case "BtnDel":
					int deleteId=int.Parse(e.Item.Cells[4].Text.Trim());
					dal.Delete(deleteId);
					break;
			 
			}
			dataBind("");// 重新绑定管理员列表
		}
        
		/// <summary>
		/// SearchButton_Click() 搜索按钮单击事件
		/// </summary>
        private void BtnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Substring match on username. Single quotes are doubled to stay inside the literal.
			dataBind(" and username like '%" + this.TextBox1.Text.Trim().Replace("'", "''") + "%'");
		}

        private void DataGrid1_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // DataGrid paging needs the new index set before the full data set is rebound.
            this.DataGrid1.CurrentPageIndex = e.NewPageIndex;
            this.dataBind("");
        }
		#endregion
       // 定义分页样式

        private void DataGrid1_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // The numeric pager renders the current page number as a Label, so the first Label
            // found is shown in bold red.
            if (e.Item.ItemType == ListItemType.Pager)
            {
                foreach (Control ctl in e.Item.Cells[0].Controls)
                {
                    if (ctl is Label)
                    {
                        Label l = (Label)ctl;
                        l.ForeColor = System.Drawing.ColorTranslator.FromHtml("#FF0000");
                        l.Font.Bold = true;
                        break;
                    }
                }
            }
        }
	}
}
