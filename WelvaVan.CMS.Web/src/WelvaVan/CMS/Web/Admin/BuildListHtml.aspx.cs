/*
 * Generates static list pages for site categories. On first load the list box is filled with
 * categories from st_class. One button rebuilds every category through Engine.BuildListHtml, and
 * another rebuilds only the selected category. The first two handlers catch exceptions and report
 * the outcome through message.Show, including ex.Message on failure.
 */
namespace WelvaVan.CMS.Web.Admin {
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

    /// <summary>
    /// 生成栏目和列表页的界面
    /// </summary>
    public class BuildListHtml : System.Web.UI.Page {
        protected System.Web.UI.HtmlControls.HtmlForm form2;
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.WebControls.ListBox lbClassID;
        protected System.Web.UI.WebControls.Button btAll;
        protected System.Web.UI.WebControls.Button btSel;
        protected System.Web.UI.WebControls.Label labinfo;

        int UserID;
        private string UserName = "";
        private int departid = 0;
        st_class dal = new st_class();
        ILog logger = log4net.LogManager.GetLogger("loginfo");
        protected void Page_Load(object sender, EventArgs e) {
            if (!this.IsPostBack) {
                //绑定栏目             
                BindClass();
            }
        }

        //绑定下拉栏目
        private void BindClass() {
            // Each item's value is the classid column and its text is the classname column, so
            // SelectedValue later yields a classid.
            DataTable dt = dal.BindClassToDropList(1);
            FrameWork.Common.Controls.BindCtrl("classid", "classname", dt, lbClassID);
        }
        protected void Button1_Click(object sender, EventArgs e) {

        }

        //批量生成所有栏目页
        protected void btAll_Click(object sender, EventArgs e) {
            try {
                // Exceptions from the engine are caught below, so a failed build reports its
                // message instead of producing an error page.
                Engine.BuildListHtml(500);
                message.Show(this, "栏目页全部生成成功！");
            }
            catch (Exception ex) {
                message.Show(this, "栏目页全部生成失败，原因" + ex.Message);
            }
        }

        //选择栏目后生成
        protected void btSel_Click(object sender, EventArgs e) {
            // SelectedIndex is -1 when nothing is selected, so the build is refused before any
            // engine call.
            if (lbClassID.SelectedIndex < 0) {
                message.Show(this, "请选择一个栏目！");
                return;
            }
            //选中栏目
            string classid = lbClassID.SelectedValue;
            //所有栏目页（无下级栏目）
            try {
                // Builds pages only for the chosen classid, passing the same numeric argument as
                // the single-category path below.
                Engine.BuildListHtml(classid, 100);
                message.Show(this, "栏目页生成成功！");
            }
            catch (Exception ex) {
                message.Show(this, "栏目页生成失败，原因" + ex.Message);
            }
        }

        //按文章ID选择
        protected void btArticle_Click(object sender, EventArgs e) {
            // Follows the same steps as btSel_Click but without the try/catch or the success
            // message, so any engine exception goes up to the page.
            if (lbClassID.SelectedIndex < 0) {
                message.Show(this, "请选择一个栏目！");
                return;
            }
            //选中栏目
            string classid = lbClassID.SelectedValue;
            Engine.BuildListHtml(classid, 100);
        }
    }
}
