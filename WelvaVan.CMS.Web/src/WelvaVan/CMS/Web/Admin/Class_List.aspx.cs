/*
 * Lists a channel's categories and lets an admin delete one or copy the list template into a
 * folder for it. BindData reads ChannelID from the query string on every call, sets the heading
 * and the add link, and binds the table from st_class.BindClassToDropList to DataList1.
 * ItemDataBound fills each row's name and id labels, which ItemCommand later reads back. Delete
 * and build both finish by calling BindData again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using WelvaVan.CMS.Config;
using WelvaVan.CMS.IDbTask;
using WelvaVan.CMS.SqlServerTask;
using Wuqi.Webdiyer;
using System.Text;
using FrameWork.Common;

namespace WelvaVan.CMS.Web.Admin
{
    public class Class_List : System.Web.UI.Page
    {

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.HyperLink HyperLink2;
        protected System.Web.UI.WebControls.Label labclass;
		protected System.Web.UI.WebControls.DataList DataList1;
		protected  Wuqi.Webdiyer.AspNetPager AspNetPager1;
        private st_class dal = new st_class();
        private int PageSize;
        private StringBuilder ShowClass;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// PageSize is set on every request, before the first-load branch hands it to the
			// pager.
			PageSize=20;
			if (!this.Page.IsPostBack)
			{
				BindData();
				//分页
				AspNetPager1.PageSize = PageSize;
				AspNetPager1.GroupingText = "";
				AspNetPager1.PrevPageText = "上一页";
				AspNetPager1.NextPageText = "下一页";
				AspNetPager1.FirstPageText = "首页";
				AspNetPager1.LastPageText = "尾页";
				AspNetPager1.ShowInputBox = ShowInputBox.Always;
				AspNetPager1.CurrentPageIndex = 1;
				AspNetPager1.AlwaysShow = true;
			}
		}

		#region 数据绑定
		/// <summary>
		/// ChannelIDs 1 to 5 select the heading for news, album, blog, music and video categories.
		/// Any other value, including 0 from a missing parameter, leaves the label as the markup
		/// sets it. All rows are bound at once; the pager receives only their count.
		/// </summary>
		private void BindData()
		{
            
            int ChannelID = Convert.ToInt32(Request.QueryString["ChannelID"]);
            if (ChannelID == 1)
            {
                labclass.Text = "新闻分类";
            }
            else if (ChannelID == 2)
            {
                labclass.Text = "相册分类";
            }
            else if (ChannelID == 3)
            {
                labclass.Text = "博客分类";
            }
            else if (ChannelID == 4)
            {
                labclass.Text = "音乐分类";
            }
            else if (ChannelID == 5)
            {
                labclass.Text = "视频分类";
            }

            this.ViewState["ChannelID"] = ChannelID;

            HyperLink2.Text = "添加系统分类";
            HyperLink2.NavigateUrl = "class_add.aspx?ChannelID=" + ChannelID + "&ParentID=0";

            DataTable dt = dal.BindClassToDropList(ChannelID);
			
            int RecordCount = dt.Rows.Count;
            DataList1.DataSource = dt;
            DataList1.DataBind();
			AspNetPager1.RecordCount = RecordCount;
			
		}
		#endregion

		/// <summary>
		/// Same containment test as on the add page: the resolved path must equal the base folder
		/// or start with it plus a separator, ignoring case.
		/// </summary>
		private static bool IsUnderFolder(string path, string baseFolder)
		{
			string full = System.IO.Path.GetFullPath(path).TrimEnd('\\', '/');
			string root = System.IO.Path.GetFullPath(baseFolder).TrimEnd('\\', '/');
			return full.Equals(root, StringComparison.OrdinalIgnoreCase)
				|| full.StartsWith(root + System.IO.Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
		}

		protected void AspNetPager1_PageChanged(object sender, EventArgs e)
		{
			
		}

		protected void DataList1_ItemDataBound(object sender, DataListItemEventArgs e)
		{
            ShowClass = new StringBuilder();

            // Only data rows are filled; the delete link gets a confirm prompt whose negative
            // answer cancels its postback.
            if ((e.Item.ItemType == ListItemType.Item | e.Item.ItemType == ListItemType.AlternatingItem))
            {
                System.Data.DataRowView drv = (System.Data.DataRowView)e.Item.DataItem;

                Label ClassName = (Label)e.Item.FindControl("ClassName");
                ClassName.Text = drv["classname"].ToString();

                Label ClassID = (Label)e.Item.FindControl("ClassID");
                ClassID.Text = drv["ClassID"].ToString();

                LinkButton Link_delete = (LinkButton)e.Item.FindControl("Link_delete");
                Link_delete.Attributes.Add("onclick", "return confirm('你确定要删除该分类吗？')");

            }
		}

        #region 栏目命令
        protected void DataList1_ItemCommand(object source, DataListCommandEventArgs e)
        {

            //删除该分类下的所有子分类
            if (e.CommandName == "delete")
            {
                // The id comes from the label set in ItemDataBound, whose text view state carries
                // across the postback.
                Label ClassID = (Label)e.Item.FindControl("ClassID");
                dal.DelClass(Convert.ToInt32(ClassID.Text));
                BindData();
                Response.Write("<script language='javascript'>alert('删除成功！');</script>");
            }
            else if (e.Item.ItemIndex != -1 && e.CommandName=="build")
            {
                // For build, the key comes from DataKeys and the folder name from the category
                // row; Rows[0] assumes the id still exists.
                string id = DataList1.DataKeys[e.Item.ItemIndex].ToString();
                System.Data.DataRowView drv = (System.Data.DataRowView)e.Item.DataItem;

                DataSet ds= dal.GetList("classid="+id);
                string ClassDir=ds.Tables[0].Rows[0]["classdir"].ToString();


                // Copies the list template into html/{classdir}/list.htm; a folder that resolves
                // outside html only rebinds and writes nothing. An empty classdir resolves to html
                // itself, which passes the check, so the file lands directly in html.
                string tempfile = Server.MapPath("../themes/test/html/list.htm");
                string newFile = Server.MapPath("../html/" + ClassDir);
                if (!IsUnderFolder(newFile, Server.MapPath("../html/")))
                {
                    BindData();
                    return;
                }
                MyFile.CreateDirectory(newFile);
                string newFilepath=newFile+"/list.htm";
                string info=MyFile.ReadFile(tempfile);
                MyFile.WriteFile(newFilepath,info);

                BindData();
            }
        }
        #endregion
    }
}
