/*
 * Adds an announcement. On submit, btCommit_Click builds an mt_placard from the title and content
 * boxes, with the current server time as text. It adds the entry through st_placard and redirects
 * to placard_list.aspx. If that throws, the exception message is written straight into the
 * response.
 */
using System;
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
    public class placard : System.Web.UI.Page
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form2;
        protected global::System.Web.UI.WebControls.TextBox txtTitle;
        protected global::System.Web.UI.WebControls.TextBox txtContent;
        protected global::System.Web.UI.WebControls.Button btCommit;
        protected global::System.Web.UI.WebControls.Label labMsg;

        #region Web 窗体设计器生成的代码
        protected void Page_Init(object sender, EventArgs e)
        {
        }


        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {

        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent has no body, so this only raises the base Init event.
        /// </summary>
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

        protected void btCommit_Click(object sender, EventArgs e)
        {
            mt_placard ModelEntity = new mt_placard();
            ModelEntity.Title = txtTitle.Text;
            ModelEntity.Content = txtContent.Text;
            // AddTime is stored as text from DateTime.Now.ToString(), so its format follows the
            // server thread's current culture.
            ModelEntity.AddTime = DateTime.Now.ToString();
            st_placard BLL = new st_placard();
            try
            {                
                BLL.Add(ModelEntity);
                Response.Redirect("placard_list.aspx");
            }
            catch (Exception ex)
            {
                // The message is written ahead of the page's normal output and the form is
                // rendered again below it.
                Response.Write(ex.Message);
            }
        }
    }
}
