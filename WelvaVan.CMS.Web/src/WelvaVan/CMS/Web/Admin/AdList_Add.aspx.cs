/*
 * Admin page that adds or edits one advertisement record and then writes a one-line JavaScript
 * file that renders the ad image inside its link. On first load it fills the placement list and,
 * when the action query value is modify, loads the record named by the id query value into the
 * form. An upload puts the stored image path in ViewState["file"], and the save handler reads that
 * value back as the picture. After saving, the placement row for the chosen board gives the file
 * name of the script written under adjs, and the page then redirects to the ad list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.Model;
using log4net;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Config;

namespace WelvaVan.CMS.Web.Admin
{
    /// <summary>
    /// AdList_Add 的摘要说明。
    /// </summary>
    public class AdList_Add : System.Web.UI.Page
    {
        protected HtmlForm form2;
        protected DropDownList ddlAdPlace;
        protected DropDownList ddlType;
        protected RadioButton rbpic;
        protected TextBox txtTitle;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txturl;
        protected Label Label1;
        protected System.Web.UI.WebControls.Image Image1;
        protected Button btUpoad;
        protected Label labmsg;
        protected Button btDel;
        protected TextBox LogoUrl;
        protected TextBox LogoPicName;
        protected TextBox txtWidth;
        protected TextBox txtHeight;
        protected CheckBox cbCheck;
        protected Button Button1;
        protected Label labinfo;

        private int UserID;
        private string UserName = "";
        private int departid = 0;

        private st_class blog_class = new st_class();
        private st_article blog_post = new st_article();
        private ILog logger = LogManager.GetLogger("loginfo");
        /// <summary>
        /// Data access object and record used by BindData; Button1_Click declares locals with the
        /// same names, which hide these fields inside that handler.
        /// </summary>
        private ST_Adlist dal = new ST_Adlist();
        private MT_Adlist model = new MT_Adlist();

        #region 登录验证
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Binding only on the first request lets postbacks keep the posted list selection and
            // text, which rebinding here would overwrite.
            if (!Page.IsPostBack)
            {
                BindDropDown();
                // For action add the form stays empty; only modify loads an existing record, by
                // its numeric id query value.
                if (Request["action"].ToString() == "modify")
                {
                    int id = Convert.ToInt32(Request["id"].ToString());
                    this.BindData(id);
                }
            }
        }
        #endregion

        #region 绑定投放位置
        private void BindDropDown()
        {
            sT_AdPlace bll = new sT_AdPlace();
            int flag = 1;
            DataTable dt = bll.GetList("").Tables[0];
            FrameWork.Common.Controls.BindCtrl("0", "请选择...", "boardid", "boardname", dt, ddlAdPlace);
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData(int id)
        {
            this.model = dal.GetModel(id);

            // BindDropDown has already run in Page_Load, so the list holds the placements; the
            // stored board id must match one of their values, because ASP.NET rejects a
            // SelectedValue that is not in the list.
            ddlAdPlace.SelectedValue = model.boardid.ToString();


            txtTitle.Text = model.title;

            txturl.Text = model.url;

            // The preview URL is the configured base path, a slash, then the stored relative
            // picture path.
            Image1.ImageUrl = SysConfig.BasePath + "/" + model.picurl;
            txtWidth.Text = model.width.ToString();
            txtHeight.Text = model.height.ToString();
            // Keeps the existing picture path across postbacks, so saving without a new upload
            // writes back the same image.
            ViewState["file"] = model.picurl;
        }
        #endregion

        protected void ddlIsHide_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        #region 编辑信息
        protected void Button1_Click(object sender, EventArgs e)
        {
            // New locals rather than the page fields, so nothing loaded in BindData carries over
            // and every value is rebuilt from the form.
            MT_Adlist model = new MT_Adlist();
            ST_Adlist dal = new ST_Adlist();
            model.boardid = Convert.ToInt32(ddlAdPlace.SelectedValue);
            model.Type = Convert.ToInt32(ddlType.SelectedValue);
            model.isFlash = 0;
            model.title = txtTitle.Text;
            model.url = txturl.Text;
            int width, height;
            // Empty or non-numeric size text stores null instead of throwing: "300" gives 300, and
            // "" gives null.
            model.width = int.TryParse(txtWidth.Text, out width) ? width : (int?)null;
            model.height = int.TryParse(txtHeight.Text, out height) ? height : (int?)null;

            // Set by BindData or btUpoad_Click; when neither has run, picurl is left unset on add.
            if (ViewState["file"] != null)
            {
                model.picurl = ViewState["file"].ToString();
            }
            int HtmlCount = 0;
            try
            {
                if (Request["action"].ToString() == "add")
                {
                    dal.Add(model);
                    FrameWork.Common.message.Show(this, "信息添加成功！");
                }
                else if (Request["action"].ToString() == "modify")
                {

                    // On modify the record id comes from the query string again, and the picture
                    // path from ViewState, which BindData filled on the first load.
                    model.id = Convert.ToInt32(Request["id"].ToString());
                    model.picurl = ViewState["file"].ToString();
                    dal.Update(model);
                    FrameWork.Common.message.Show(this, "信息修改成功！");
                }
                sT_AdPlace dalplace = new sT_AdPlace();
                // Looks up the placement row of the saved board to get the script file name; the
                // first returned row is used.
                DataTable dt = dalplace.GetList(" boardid=" + model.boardid).Tables[0];
                string filename = dt.Rows[0]["filename"].ToString() ;
                // Scripts go in the adjs folder one level above this page, and that folder is
                // created before the file is written.
                string path = Server.MapPath("../adjs/");
                FrameWork.Common.MyFile.CreateDirectory(path);
                string filepath = path + filename;
                // Attributes use single quotes so the markup fits inside the double-quoted
                // document.writeln string; base path /cms with picurl files/a.jpg gives
                // src='/cms/files/a.jpg', and a null width gives width=''.
                string configstr = "<a href='" + model.url + "' target='_blank'><img src='" + SysConfig.BasePath + "/" + model.picurl + "' width='" + model.width + "' height='" + model.height + "' border='0' alt=''></a>";

                // The whole file is one document.writeln call, so any page that includes the
                // script writes the link and image at that spot.
                string jsconfig = "document.writeln(\""+configstr+"\")";
                FrameWork.Common.MyFile.WriteFile(filepath, jsconfig);
                
                Response.Redirect("Adlist.aspx");
            }
            catch (Exception ex)
            {
                // A failure in any step above shows its message in red in labinfo.
                labinfo.Attributes["color"] = "red";
                labinfo.Text = ex.Message;
            }
        }
        #endregion

        /// <summary>
        /// Stores the image under files/year/month/ with a random name, accepting only gif, jpg and
        /// jpeg, and shows it as the preview.
        /// </summary>
        protected void btUpoad_Click(object sender, EventArgs e)
        {
            FrameWork.Common.File_Upload f = new FrameWork.Common.File_Upload();
            // The month is not zero-padded, so month 5 gives a folder ending in /5/.
            f.UploadDir = "files/" + DateTime.Now.Year + "/" + DateTime.Now.Month +"/";
            f.UploadFileExt = "gif|jpg|jpeg";//允许上传的文件类型
            f.UploadFileSize = 2048;//文件大小，单位子节
            f.IsUseRandFileName = true;//是否随机命名
            f.Upload(this.Page, "file1");
            //.File_Upload上传后返回
            this.ViewState["url"] = f.UploadDir;
            this.ViewState["pic_name"] = f.UploadName;
            LogoUrl.Text = f.UploadDir;
            LogoPicName.Text = f.UploadName;
            labmsg.Text = f.UploadResult; //输出上传后返回的信息
            
            Image1.ImageUrl = SysConfig.ImgShowUrl + f.UploadPath;
            // This value, not LogoUrl or the url and pic_name ViewState entries, is what
            // Button1_Click saves as picurl.
            ViewState["file"] = f.UploadPath;
        }

        protected void btDel_Click(object sender, EventArgs e)
        {

        }
    }
}
