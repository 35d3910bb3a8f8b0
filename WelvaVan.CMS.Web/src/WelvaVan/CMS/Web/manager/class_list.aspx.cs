/*
 * Manager page that lists the classes of one channel, chosen by the "ChannelID" query value, with
 * a caption per channel, an add link, a pager and row commands. Page_Load binds once on the first
 * request and sets up the pager. Each row command changes data and then calls BindData again to
 * refresh the list. "delete" removes a class using the id shown in the row's ClassID label.
 * "build" copies a template list.htm into an html folder named by the class's classdir.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS;
using WelvaVan.CMS.SqlServerTask;
using Wuqi.Webdiyer;
using FrameWork.Common;
using System.Text;
namespace obvirio.manager
{
    public class class_list : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected HyperLink HyperLink2;
        protected Label labclass;
        protected DataList DataList1;
        protected AspNetPager AspNetPager1;
        private st_class dal = new st_class();
        private int PageSize;
        private StringBuilder ShowClass;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Set on every request, before the first-load block copies it into the pager.
            this.PageSize = 20;
            if (!Page.IsPostBack)
            {
                // BindData sets the pager's RecordCount to the full row count of the channel's
                // classes.
                BindData();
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
        private void BindData()
        {
            // A missing value gives 0, which matches no branch below, so the caption keeps
            // whatever the markup gives it.
            int ChannelID = Convert.ToInt32(Request.QueryString["ChannelID"]);
            if (ChannelID == 1)
            {
                this.labclass.Text = "新闻分类";
            }
            else if (ChannelID == 2)
            {
                this.labclass.Text = "相册分类";

            }
            else if (ChannelID == 3)
            {
                this.labclass.Text = "博客分类";
            }
            else if (ChannelID == 4)
            {
                this.labclass.Text = "音乐分类";
            }
            else if (ChannelID == 5)
            {
                this.labclass.Text = "视频分类";
            }
            ViewState["ChannelID"] = ChannelID;
            this.HyperLink2.Text = "添加系统分类";
            // For example, ChannelID 2 gives "class_add.aspx?ChannelID=2&ParentID=0".
            this.HyperLink2.NavigateUrl = "class_add.aspx?ChannelID=" + ChannelID + "&ParentID=" + 0;
            //绑定数据
            DataTable dt = this.dal.BindClassToDropList( ChannelID);
            // The whole class table is bound to the DataList, and its row count becomes the
            // pager's record count.
            int recordcount = dt.Rows.Count;
            this.DataList1.DataSource = dt;
            this.DataList1.DataBind();
            this.AspNetPager1.RecordCount = recordcount;
        }

        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
        }

        protected void DataList1_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            this.ShowClass = new StringBuilder();
            // Only data rows carry a DataRowView; header, footer and separator items are skipped.
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                DataRowView ddv = (DataRowView)e.Item.DataItem;
                Label ClassName_Label = (Label)e.Item.FindControl("ClassName");
                ClassName_Label.Text = ddv["classname"].ToString(); //绑定信息 
                Label ClassID_Label = (Label)e.Item.FindControl("ClassID");
                ClassID_Label.Text = ddv["ClassID"].ToString();
                LinkButton btdel = (LinkButton)e.Item.FindControl("Link_delete");
                // The browser confirm runs before the postback; choosing cancel returns false and
                // stops the delete command from posting.
                btdel.Attributes.Add("onclick", "return confirm('你确定要删除该分类吗？')");
            }
        }
        protected void DataList1_ItemCommand(object source, DataListCommandEventArgs e)
        {
            // The class id is read from the row's label text, which is restored from ViewState on
            // postback, and the list is rebound so the deleted row disappears.
            if (e.CommandName == "delete")
            {
                Label ClassID_Label = (Label)e.Item.FindControl("ClassID");
                this.dal.DelClass(Convert.ToInt32(ClassID_Label.Text));
                this.BindData();
                // Response.Write puts the alert script ahead of the page's rendered markup.
                Response.Write("<script language='javascript'>alert('删除成功！');</script>");
            }
            else if (e.Item.ItemIndex != -1 && e.CommandName == "build")
            {
                string classId = DataList1.DataKeys[e.Item.ItemIndex].ToString();
                DataRowView ddv = (DataRowView)e.Item.DataItem;
                // Reads classdir from the first matching row. If the class id matches no row,
                // Rows[0] throws.
                DataSet ds = this.dal.GetList("classid=" + classId);
                string ClassDir = ds.Tables[0].Rows[0]["classdir"].ToString();
                string oldpath = Server.MapPath("../themes/test/html/list.htm");
                // Paths are relative to this page. A classdir of "news" turns the template
                // ../themes/test/html/list.htm into ../html/news/list.htm with unchanged content.
                string newpath = Server.MapPath("../html/" + ClassDir);
                MyFile.CreateDirectory(newpath);
                string newfilepath = newpath + "/list.htm";
                string fileContent = MyFile.ReadFile(oldpath);
                MyFile.WriteFile(newfilepath, fileContent);
                this.BindData();
            }
        }
    }
}
