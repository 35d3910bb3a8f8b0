/*
 * Edits an existing announcement. The id query value is read on every request so that both the
 * first load and the submit can use it. The first load fills the title and content boxes from
 * st_placard. The submit saves the edited text with the current time as AddTime, then goes back to
 * placard_list.aspx, or writes the exception message to the response if saving fails.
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
using System.Data.SqlClient;
using WelvaVan.CMS.Model;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Config;
using FrameWork.Common;
using log4net;
using WelvaVan.CMS.Template;
using WelvaVan.CMS.User;
using WelvaVan.CMS.IDbTask;

namespace WelvaVan.CMS.Web.manager
{
    /// <summary>
    /// 模式功能：修改公告
    /// </summary>
    public class placard_modify : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form2;
        protected System.Web.UI.WebControls.TextBox txtTitle;
        protected System.Web.UI.WebControls.TextBox txtContent;
        protected System.Web.UI.WebControls.Button btCommit;
        protected System.Web.UI.WebControls.Label labMsg;

        string id = "";
        st_placard dal = new SqlServerTask.st_placard();
        protected void Page_Load(object sender, EventArgs e)
        {
            // The id must be in the query string on postbacks too; without it ToString on null
            // throws.
            id = Request["id"].ToString();
            if (!this.IsPostBack)
            {
                //绑定数据
                System.Data.DataSet data= dal.GetList("id=" + Convert.ToInt32(id));               
                // Rows[0] needs a matching row; an unknown id throws instead of showing empty
                // boxes.
                txtTitle.Text = data.Tables[0].Rows[0]["title"].ToString();
                txtContent.Text = data.Tables[0].Rows[0]["content"].ToString();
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

        protected void btCommit_Click(object sender, EventArgs e)
        {          
            mt_placard info = new mt_placard();
            info.ID = Convert.ToInt32(id);
            info.Title =  txtTitle.Text ;
            info.Content =  txtContent.Text;
            // The time is stored as text in the server culture's default format.
            info.AddTime = DateTime.Now.ToString();
            try
            {
                    dal.Update(info);
                // Runs only when Update returns without throwing.
                Response.Redirect("placard_list.aspx");
            }
            catch (Exception ex)
            {
                Response.Write(ex.Message);
            }

        }

    }
}
