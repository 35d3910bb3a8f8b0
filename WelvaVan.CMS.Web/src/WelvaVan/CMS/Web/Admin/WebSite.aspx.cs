/*
 * Admin page that edits one site's settings record, chosen by the siteid request value. On the
 * first load the record is read through the st_WebSite data object and copied into the text boxes.
 * On Save the boxes are copied into an mt_website model, written back with Update, and the browser
 * returns to this page with the same siteid. The siteid field is filled on every request,
 * postbacks included, because the save handler reads it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WelvaVan.CMS.Web.Admin
{
    /// <summary>
    /// WebSite 的摘要说明
    /// </summary>
    public class WebSite : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form2;
        protected System.Web.UI.WebControls.TextBox txtSiteName;
        protected System.Web.UI.WebControls.TextBox txtSiteTitle;
        protected System.Web.UI.WebControls.TextBox txtSiteUrl;
        protected System.Web.UI.WebControls.TextBox txtSiteDomain;
        protected System.Web.UI.WebControls.TextBox txtSiteDir;
        protected System.Web.UI.WebControls.TextBox txtSiteKeyword;
        protected System.Web.UI.WebControls.TextBox txtSiteCopyright;
        protected System.Web.UI.WebControls.TextBox txtSiteEmail;
        protected System.Web.UI.WebControls.CheckBox cbCheck;
        protected System.Web.UI.WebControls.Button btSave;
        protected System.Web.UI.WebControls.Label labinfo;

        /// <summary>
        /// Data object used by both BindData and btSave_Click; a new one is created with each page
        /// instance.
        /// </summary>
        WelvaVan.CMS.SqlServerTask.st_WebSite dal = new SqlServerTask.st_WebSite();

        /// <summary>
        /// Stays empty when the request has no siteid, which both BindData and the save handler
        /// turn into id 0.
        /// </summary>
        string siteid = "";
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (Request["siteid"] != null)
            {
                siteid = Request["siteid"].ToString();
            }
            if (!this.Page.IsPostBack)
            {
                BindData(siteid);
            }
        }
        private void BindData(string siteid)
        {
            int siteidValue;
            // Only a parsed int reaches the filter: siteid=5 gives " id=5", while siteid=abc or no
            // siteid gives " id=0".
            DataSet ds = dal.GetList(" id=" + (int.TryParse(siteid, out siteidValue) ? siteidValue : 0));
            // If several rows match, the boxes end up holding the last row; with no match they are
            // left as they were.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                txtSiteName.Text = dr["site_name"].ToString();
                txtSiteTitle.Text = dr["site_title"].ToString();
                txtSiteDomain.Text = dr["site_domain"].ToString();
                txtSiteUrl.Text = dr["site_url"].ToString();
                txtSiteKeyword.Text = dr["site_keyword"].ToString();
                txtSiteCopyright.Text = dr["site_copyright"].ToString();
                txtSiteEmail.Text = dr["site_email"].ToString();
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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


        protected void btSave_Click(object sender, EventArgs e)
        {
            WelvaVan.CMS.Model.mt_website blog_website = new WelvaVan.CMS.Model.mt_website();

            blog_website.site_name = txtSiteName.Text;
            blog_website.site_title = txtSiteTitle.Text;
            blog_website.site_domain = txtSiteDomain.Text;
            blog_website.site_url = txtSiteUrl.Text;
            blog_website.site_keyword = txtSiteKeyword.Text;
            blog_website.site_copyright = txtSiteCopyright.Text;
            blog_website.site_email = txtSiteEmail.Text;
            // Every save writes ischeck as 0.
            blog_website.ischeck = 0;
            // A siteid that is missing or not numeric, or names no site, saves nothing and says so.
            int siteidValue;
            blog_website.id = int.TryParse(siteid, out siteidValue) ? siteidValue : 0;
            if (dal.GetList(" id=" + blog_website.id).Tables[0].Rows.Count == 0)
            {
                labinfo.Text = "网站不存在，未保存！";
                return;
            }
            try
            {
                dal.Update(blog_website);
                // Reloading with the same siteid lets BindData show the values just saved.
                Response.Redirect("website.aspx?siteid=" + siteid);
            }
            catch (Exception ex)
            {
                // A failure from Update reaches the user as a browser alert carrying the exception
                // message.
                Response.Write("<script language='javascript'>alert('" + ex.Message + "');</script>");
            }
        }
    }
}
