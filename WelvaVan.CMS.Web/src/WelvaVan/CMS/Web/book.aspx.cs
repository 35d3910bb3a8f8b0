/*
 * Shows the public guestbook and accepts new entries. bind loads every row with qx=1, newest
 * first, and pages it in memory with a PagedDataSource set from AspNetPager1, then fills the links
 * list. Button1 checks the title, the content and the captcha held in Session["CheckCode"] before
 * inserting the entry. It then shows a message and reloads the page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using WelvaVan.CMS.Config;
using WelvaVan.CMS.SqlServerTask;

namespace WelvaVan.CMS.Web
{
    public partial class book : System.Web.UI.Page
    {
        private WelvaVan.CMS.SqlServerTask.sCommon common = new WelvaVan.CMS.SqlServerTask.sCommon();
        log4net.ILog logger = log4net.LogManager.GetLogger("loginfo");
        /// <summary>
        /// Public so the markup can read it, and set on every request, postbacks included.
        /// </summary>
        public string basepath = "";

        protected void Page_Load(object sender, System.EventArgs e)
        {
            basepath = WelvaVan.CMS.Config.SysConfig.BasePath;
            if (!IsPostBack)
            {
                bind();
            }
        }


        private void bind()
        {
            // All approved rows are read each time, though only one page of them is shown.
            DataSet ds = common.GetSql("select * from book where qx=1 order by id desc");
            DataView dv = ds.Tables[0].DefaultView;

            PagedDataSource ps = new PagedDataSource();
            this.AspNetPager1.RecordCount = dv.Count;
            ps.DataSource = dv;
            ps.AllowPaging = true;
            // The pager counts pages from 1 and PagedDataSource from 0, so pager page 1 maps to
            // index 0.
            ps.CurrentPageIndex = this.AspNetPager1.CurrentPageIndex - 1;
            ps.PageSize = this.AspNetPager1.PageSize;

            this.Repeater1.DataSource = ps;
            this.Repeater1.DataBind();

            WelvaVan.CMS.SqlServerTask.st_links lin = new WelvaVan.CMS.SqlServerTask.st_links();
            this.dllink.DataSource = lin.GetList("");
            this.dllink.DataBind();
        }




        protected void Button1_Click1(object sender, EventArgs e)
        {
            string errorMessage = "";
            if (TextBox1.Text == "")
            {
                // Both messages can accumulate. The doubled backslash keeps a literal \n in the
                // text passed to message.Show.
                errorMessage += "留言标题不能为空！\\n";
            }
            if (TextBox2.Text == "")
            {
                errorMessage += "留言内容不能为空！\\n";
            }
            if (errorMessage != "")
            {
                FrameWork.Common.message.Show(this, errorMessage);
                return;
            }

            string inputCode = TextBox3.Text.ToLower();
            // Compared case-insensitively, and a missing session code counts as wrong.
            if (Session["CheckCode"] == null || inputCode.CompareTo(Session["CheckCode"].ToString().ToLower()) != 0)
            {
                FrameWork.Common.message.Show(this, "您输入的验证码不正确，请重新输入！");
                return;
            }


            // Single quotes are doubled because the values are placed inside quoted SQL literals.
            string liuyantitle = TextBox1.Text.Replace("'", "''");
            string liuyancontent = TextBox2.Text.Replace("'", "''");
            DateTime liuyantime = DateTime.Now;
            // The insert sets no qx value, while bind lists only rows with qx=1.
            string insertSql = "insert into book (liuyantitle,liuyangcontent,liuyantitme) values('" + liuyantitle + "','" + liuyancontent + "','" + liuyantime + "')";
            logger.Info(insertSql);
            DataSet ds = common.GetSql(insertSql);
            FrameWork.Common.message.ShowAndRedirect(this, "提交成功！请等待审核", "book.aspx");//提示并跳转
        }

        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            bind();
        }
    }
}
