/*
 * Template user control for the garvevo theme. On every load it sets basepath from
 * SysConfig.BasePath and binds Repeater3 to the newest rows of the book table. The other declared
 * controls display their own content.
 */
namespace WelvaVan.CMS.Web.themes.garvevo.ascx {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using WelvaVan.CMS.Model;
    using FrameWork.Common;
    using WelvaVan.CMS.SqlServerTask;
    using Wuqi.Webdiyer;

    public class template : System.Web.UI.UserControl {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected head head1;
        protected System.Web.UI.WebControls.Repeater Repeater3;
        protected System.Web.UI.WebControls.ImageButton btnAdd;
        protected flash flash1;
        protected System.Web.UI.WebControls.DropDownList ddlSearch;
        protected System.Web.UI.WebControls.ImageButton ImageButton1;
        protected WelvaVan.CMS.Controls.Article repArticle;
        protected WelvaVan.CMS.Controls.Article Article1;
        protected WelvaVan.CMS.Controls.Photo Article4;
        protected WelvaVan.CMS.Controls.Article Article2;
        protected WelvaVan.CMS.Controls.Article Article3;
        protected WelvaVan.CMS.Controls.FriendLink FriendLink1;

        protected void Page_Load(object sender, EventArgs e) {
            //数据绑定
            basepath = WelvaVan.CMS.Config.SysConfig.BasePath;
            BindData();
        }

        //数据绑定
        private void BindData() {
            sCommon c = new sCommon();
            // Takes at most 8 rows whose qx is 1, newest id first. This runs on every request,
            // postbacks included.
            Repeater3.DataSource = c.GetSql("select top 8 * from book where qx=1 order by id desc ");
            Repeater3.DataBind();
        }
    public string basepath="";
    }
}
