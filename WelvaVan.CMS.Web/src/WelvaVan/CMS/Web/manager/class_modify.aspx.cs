/*
 * Edits an existing category within a channel. The query string carries ChannelID, ParentID,
 * ClassID, ClassName, classdir and linkurl, and these are parsed on every request, postbacks
 * included. On first load BindData fills the parent dropdown with the channel's categories as an
 * indented tree. The text boxes are filled from the query string, and the Readme comes from the
 * stored record. Button1_Click loads the stored record by ClassID and overwrites its fields from
 * the form. It saves through st_class.Update and redirects to class_list.aspx, or shows the
 * exception message in labmsg.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.Config;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Model;


namespace WelvaVan.CMS.Web.manager
{
    public class class_modify : System.Web.UI.Page
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.HyperLink HyperLink1;
        protected global::System.Web.UI.WebControls.DropDownList ddlClassID;
        protected global::System.Web.UI.WebControls.TextBox txtClassName;
        protected global::System.Web.UI.WebControls.TextBox txtClassDir;
        protected global::System.Web.UI.WebControls.TextBox txtLinkUrl;
        protected global::System.Web.UI.WebControls.TextBox Textbox1;
        protected global::System.Web.UI.WebControls.TextBox txtReadme;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.Label labmsg;

        /// <summary>
        /// These reset to -1 or "" on each request. Button1_Click relies on Page_Load setting them
        /// again from the query string carried by the postback.
        /// </summary>
        int ChannelID = -1;//当前栏目
        int ClassID = -1;
        int ParentID = -1;
        string ClassName = "";

        protected void Page_Load(object sender, EventArgs e)
        {


            // Only an empty ChannelID skips parsing; a missing one reaches the else branch, where
            // Convert.ToInt32(null) yields 0. ParentID, ClassID, ClassName, classdir and linkurl
            // must all be present, since ToString() is called on each.
            if (Request.QueryString["ChannelID"] == "")
            {
            }
            else
            {
                ChannelID = Convert.ToInt32(Request.QueryString["ChannelID"]);
                ChannelID = Convert.ToInt32(Request.QueryString["ChannelID"]);
                ParentID = Convert.ToInt32(Request["ParentID"].ToString());
                ClassID = Convert.ToInt32(Request["ClassID"].ToString());
                // ClassName is URL-decoded once more on top of the request's own decoding.
                ClassName = Server.UrlDecode(Request["ClassName"].ToString());
                if (!this.IsPostBack)
                {
                    BindData();
                    txtClassName.Text = ClassName;
                    txtClassDir.Text = Request["classdir"].ToString();
                    txtLinkUrl.Text = Request["linkurl"].ToString();
                    // Readme is taken from the database record, unlike the other fields, which
                    // come from the query string.
                    txtReadme.Text = new st_class().GetModel(ClassID).Readme;
                   
                    ViewState["ClassType"] = (int)WelvaVan.CMS.SqlServerTask.st_class.LinkType.LocalLink;
                }
            }
        }


        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            st_class st_classBLL = new st_class();
            // Value "0" is the root-level choice and also the fallback selection when ParentID is
            // not in the list.
            ddlClassID.Items.Add(new ListItem("设置为一级分类", "0"));
            DataTable dt = st_classBLL.GetClass(ChannelID);
            // If the channel has no categories, no item is selected explicitly and the dropdown
            // shows its first item, the root choice.
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Top-level categories have ParentID 0; each is followed directly by its
                    // descendants, starting at depth 1.
                    if (dr["ParentID"].ToString().Trim() == "0")
                    {
                        ddlClassID.Items.Add(new ListItem(dr["ClassName"].ToString(), dr["ClassID"].ToString()));
                        BindChildData(dt, dr["ClassID"].ToString(), 1);
                    }
                }
                //编辑自身栏目时则设置为本身，如果当前栏目不存在，则设置为一级栏目
                ListItem li = ddlClassID.Items.FindByValue(ParentID.ToString());
                if (li == null)
                {
                    ddlClassID.Items.FindByValue("0").Selected = true;
                }
                else
                {
                    ddlClassID.Items.FindByValue(ParentID.ToString()).Selected = true;
                }
            }
        }
        #region 递归得到多级菜单的绑定实现

        /// <summary>
        /// 子栏目绑定
        /// </summary>
        private void BindChildData(DataTable dt, string ClassID, int n)
        {
            // The DataTable filter picks direct children of ClassID, newest ClassID first.
            // Recursion then adds each child's subtree at depth n + 1, e.g. A, then A's children
            // at depth 1, then their children at depth 2.
            DataRow[] foundRows = dt.Select("ParentID=" + ClassID + "", "ClassID desc");
            for (int i = 0; i < foundRows.Length; i++)
            {
                ddlClassID.Items.Add(new ListItem(SpaceLength(n) + foundRows[i]["ClassName"].ToString(), foundRows[i]["ClassID"].ToString()));
                BindChildData(dt, foundRows[i]["ClassID"].ToString(), n + 1);
            }
        }
        /// <summary>
        /// 填充空格，
        /// </summary>
        private string SpaceLength(int i)
        {
            string s = "";
            for (int j = 0; j < i; j++)
            {
                s = s + "　"; //中文空格
            }
            return s + "└"; 
        }
     
      
 
        #endregion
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

        protected void Button1_Click(object sender, EventArgs e)
        {
            st_class st_classBLL = new st_class();
            mt_class ModelEntity = st_classBLL.GetModel(ClassID);//取实体记录
            // Strips "|--" and every ordinary space, including inner ones, so "News Items" is
            // saved as "NewsItems"; full-width spaces are kept.
            ModelEntity.ClassName = txtClassName.Text.Trim().Replace("|--", "").Replace(" ", "");
            // The new parent comes from the dropdown value, "0" for root level.
            ModelEntity.ParentID = Convert.ToInt32(ddlClassID.SelectedValue);
            ModelEntity.Readme = txtReadme.Text;
            ModelEntity.ChannelID = ChannelID;
            // Child and NextID are reset to 0, and RootID is set to the chosen parent's ID on
            // every save.
            ModelEntity.Child = 0;
            ModelEntity.NextID = 0;
            ModelEntity.RootID = ModelEntity.ParentID;
            ModelEntity.LinkUrl = txtLinkUrl.Text;
            ModelEntity.ClassType = (int)st_class.LinkType.LocalLink;           
            try
            {  
                // Update is keyed by ClassID from the query string, not by any form field.
                int n = st_classBLL.Update(ModelEntity,ClassID);
                Response.Redirect("class_list.aspx?ChannelID=" + ChannelID);
            }
            catch (Exception ex)
            {
                // The label turns red and shows only the exception's message.
                labmsg.Style["color"] = "red";
                labmsg.Text = "发生了错误，错误信息:" + ex.Message;
            }


        }
    }
}
