/*
 * Edits the settings of one site record from a single form. Page_Load fills the text boxes and the
 * check box from the site table on first load only, so a postback keeps what the user typed.
 * btSave_Click builds a mt_website entity from the controls and updates the existing record, or
 * inserts one when the table is empty, then redirects back to this page. The st_WebSite instance
 * in dal serves both the reads and the writes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Model;

namespace WelvaVan.CMS.Web.manager
{
    public class WebSite : System.Web.UI.Page
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtSiteName;
        protected global::System.Web.UI.WebControls.TextBox txtSiteTitle;
        protected global::System.Web.UI.WebControls.TextBox txtSiteUrl;
        protected global::System.Web.UI.WebControls.TextBox txtSiteDomain;
        protected global::System.Web.UI.WebControls.TextBox txtSiteKeyword;
        protected global::System.Web.UI.WebControls.TextBox txtSiteCopyright;
        protected global::System.Web.UI.WebControls.TextBox txtSiteEmail;
        protected global::System.Web.UI.WebControls.CheckBox ckischeck;
        protected global::System.Web.UI.WebControls.Button btSave;

        /// <summary>
        /// A new instance is created with each page instance, and both BindData and btSave_Click
        /// use it.
        /// </summary>
        st_WebSite dal = new st_WebSite();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindData();
            }
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindData()
        {
            // An empty filter reads every row. Each loop pass overwrites the fields, so when
            // several rows exist the form shows the last one.
            DataSet ds = dal.GetList("");
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                txtSiteName.Text = dr["site_name"].ToString();
                txtSiteTitle.Text = dr["site_title"].ToString();
                txtSiteDomain.Text = dr["site_domain"].ToString();
                txtSiteUrl.Text = dr["site_url"].ToString();
                txtSiteKeyword.Text = dr["site_keyword"].ToString();
                txtSiteCopyright.Text = dr["site_copyright"].ToString();
                txtSiteEmail.Text = dr["site_email"].ToString();
                // Only a stored 1 checks the box; 0 or any other number leaves it unchecked.
                ckischeck.Checked = Convert.ToInt32(dr["ischeck"]) == 1 ? true : false;
            }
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

        protected void btSave_Click(object sender, EventArgs e)
        {
            mt_website ModelEntity = new mt_website();
            ModelEntity.site_name = txtSiteName.Text;
            ModelEntity.site_title = txtSiteTitle.Text;
            ModelEntity.site_domain = txtSiteDomain.Text;
            ModelEntity.site_url = txtSiteUrl.Text;
            ModelEntity.site_keyword = txtSiteKeyword.Text;
            ModelEntity.site_copyright = txtSiteCopyright.Text;
            ModelEntity.site_email = txtSiteEmail.Text;
            // Checked saves 1 and unchecked saves 0, which matches the test in BindData.
            ModelEntity.ischeck = ckischeck.Checked ? 1 : 0;

            try
            {
                // The record to update is not taken from a posted id. The table is read again and
                // the first row's id is used, so with rows of id 3 and 7, id 3 is updated.
                if (dal.GetList("").Tables[0].Rows.Count>0)
                {
                    ModelEntity.id = Convert.ToInt32(dal.GetList("").Tables[0].Rows[0]["id"]);
                    dal.Update(ModelEntity);
                }
                else
                {
                    // With no rows yet, the form contents become the first record.
                    dal.Add(ModelEntity);
                }
                Response.Redirect("website.aspx");
            }
            catch (Exception ex)
            {
                // JavaScriptStringEncode escapes quotes and line breaks in the message so that it
                // stays inside the alert's string literal.
                Response.Write("<script language='javascript'>alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');</script>");
            }
        }
    }
}
