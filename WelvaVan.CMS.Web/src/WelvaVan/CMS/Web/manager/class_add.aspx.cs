/*
 * Form for adding a category to a channel. The first load fills ddlClassID with a top-level entry
 * followed by the channel's classes in tree order, each child indented by its depth, and
 * preselects the ParentID given in the request. Button1 builds the model from the inputs and
 * checks that the new dated folder stays under ../html/. It then inserts the class, creates the
 * folder and redirects to the class list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Model;

namespace WelvaVan.CMS.Web.manager
{
    public partial class blog_class : System.Web.UI.Page
    {
        int ChannelID = -1;
        int ParentID;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only an empty ChannelID returns early; a missing one is null, which Convert.ToInt32
            // turns into 0.
            if (Request.QueryString["ChannelID"] == "")
            {
                return;
            }
            ChannelID = Convert.ToInt32(Request.QueryString["ChannelID"]);

            ChannelID = Convert.ToInt32(Request.QueryString["ChannelID"]);
            // Request[] searches the query string, form, cookies and server variables; a missing
            // ParentID makes ToString throw.
            ParentID = Convert.ToInt32(Request["ParentID"].ToString());

            if (!this.Page.IsPostBack)
            {
                BindData();
                this.ViewState["ClassType"] = (int)st_class.LinkType.LocalLink;
            }
        }

        //绑定所属的父分类
        private void BindData()
        {
            //增加顶级分类
            ddlClassID.Items.Add(new ListItem("设置为一级分类", "0"));

            //绑定所有的父分类
            DataTable dt = Class.GetClass(ChannelID);
            // With no classes, only the top-level entry exists and nothing is selected explicitly.
            if (dt.Rows.Count > 0)
            {

                // Top-level rows (ParentID "0") are added in table order, each followed straight
                // away by its descendants, starting at depth 1.
                foreach (DataRow dr in dt.Rows)
                {
                    //对父分类进项遍历
                    if (dr["ParentID"].ToString().Trim() == "0")
                    {
                        //选择第一项
                        ddlClassID.Items.Add(new ListItem(dr["ClassName"].ToString(), dr["ClassID"].ToString()));
                        BindChildData(dt, dr["ClassID"].ToString(), 1);
                    }

                }
                //默认选择的是父栏目
                ListItem item = ddlClassID.Items.FindByValue(ParentID.ToString());
                // A ParentID that is not in the list falls back to the top-level entry.
                if (item == null)
                {
                    ddlClassID.Items.FindByValue("0").Selected = true;
                }
                else
                {
                    ddlClassID.Items.FindByValue(ParentID.ToString()).Selected = true;
                }
            }
        }

        //递归绑定子栏目
        private void BindChildData(DataTable dt, string ClassID, int n)
        {

            // Children are picked by the filter "ParentID=<id>" and sorted by ClassID.
            DataRow[] drArray = dt.Select("ParentID=" + ClassID + "", "ClassID");
            for (int i = 0; i < drArray.Length; i++)
            {
                // The indent depends on depth: n = 2 gives two full-width spaces followed by "└".
                ddlClassID.Items.Add(new ListItem(SpaceLength(n) + drArray[i]["ClassName"].ToString(), drArray[i]["ClassID"].ToString()));

                // Recursion goes one level deeper each time; it ends only where a class has no
                // children.
                BindChildData(dt, drArray[i]["ClassID"].ToString(), n + 1);
            }

        }

        //字串长度
        private string SpaceLength(int i)
        {
            string Str = "";
            for (int j = 0; j < i; j++)
            {
                // The full-width space keeps the indent visible in the dropdown, since runs of
                // ordinary spaces are collapsed when rendered.
                Str += "　";
            }
            return Str + "└";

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

        #region Form事件
        //添加分类
        protected void Button1_Click(object sender, EventArgs e)
        {
            mt_class m = new mt_class();
            m.ClassName=txtClassName.Text.Trim();
            // "0" here means the class is top-level.
            m.ParentID = Convert.ToInt32(ddlClassID.SelectedValue);
            m.Readme = txtReadme.Text;
            m.ChannelID = ChannelID;
            m.Child = 0;
            m.NextID =0;
            m.ClassDir = txtClassDir.Text;
            m.ClassType = (int)st_class.LinkType.LocalLink;
            m.LinkUrl = txtLinkUrl.Text;
            try
            {
                // The folder follows the same classdir + year + unpadded month pattern that page
                // builds use, so a class created in month 3 gets the folder ending in "3".
                string path = Server.MapPath("../html/" + txtClassDir.Text+DateTime.Now.Year +DateTime.Now.Month+ "/");
                if (!IsInsideHtmlFolder(path))
                {
                    // Throwing before Insert means nothing is saved, and the catch shows the
                    // message in labmsg.
                    throw new ArgumentException("分类目录无效");
                }
                // The row is inserted before the folder is created, so a failure in
                // CreateDirectory leaves the class saved without its folder.
                int n = Class.Insert(m);
                FrameWork.Common.MyFile.CreateDirectory(path);
                Response.Redirect("class_list.aspx?ChannelID=" + ChannelID + "");
            }
            catch (Exception ex)
            {
                labmsg.Style["color"] = "red";
                labmsg.Text = "发生了错误，错误信息:" + ex.Message;
            }
            
        }
        /// <summary>
        /// Created with the page, so BindData and Button1 share one st_class instance.
        /// </summary>
        st_class Class = new st_class();
        private int ClassID = -1;

        /// <summary>
        /// Same containment test as in AdPlace: the path must resolve, after ".." segments are
        /// collapsed, to somewhere under the html root with its trailing separator.
        /// </summary>
        private bool IsInsideHtmlFolder(string dir)
        {
            string root = Path.GetFullPath(Server.MapPath("../html/"));
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(dir);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        #endregion
    }
}
