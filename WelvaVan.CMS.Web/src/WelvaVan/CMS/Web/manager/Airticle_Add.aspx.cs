/*
 * Article entry form. On first load it fills the category and topic dropdowns; it lets the user
 * upload an image, which is thumbnailed. On submit it copies the form into an article model, saves
 * it, and, when the HTML option is chosen, writes a static page from a template. The upload
 * handler leaves the thumbnail path in ViewState["file"], and the submit handler reads it back as
 * the article's file and image, so the article carries a picture only if an upload happens before
 * saving. Paths start with "../" because the page sits one folder below the site root.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;
using FrameWork.Common;
using WelvaVan.CMS.Config;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Model;

namespace WelvaVan.CMS.Web.manager
{
    /// <summary>
    /// Date:2008-3-27
    /// Desc:文章添加
    /// </summary>
    public class Airticle_Add : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected TextBox txtTitle;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected DropDownList ddlforecolor;
        protected DropDownList ddlClassID;
        protected CheckBox cbFlash;
        protected CheckBox cbTop;
        protected CheckBox cbHead;
        protected CheckBox cbCommend;
        protected DropDownList ddlSpecial;
        protected Label Label1;
        protected System.Web.UI.WebControls.Image Image1;
        protected Button btUpoad;
        protected Label labmsg;
        protected Button btDel;
        protected TextBox LogoUrl;
        protected TextBox LogoPicName;
        protected TextBox txtAuthor;
        protected TextBox txtSource;
        protected TextBox txtLink;
        protected TextBox txtKeyWord;
        protected Label Label15;
        protected TextBox content5;
        protected RadioButton rbHtml;
        protected RadioButton rbAspx;
        protected CheckBox cbCheck;
        protected Button Button1;
        protected Label labinfo;

        int UserID;
        string UserName = "";
        int departid = 0;
        st_class blog_class = new st_class();
        st_article blog_post = new st_article();
        log4net.ILog logger = log4net.LogManager.GetLogger("loginfo");

        protected void Page_Init(object sender, EventArgs e)
        {
            //取得当前操作用户
            if (HttpContext.Current.User.Identity.Name != null && HttpContext.Current.User.Identity.Name != string.Empty)
            {
                this.UserName = HttpContext.Current.User.Identity.Name;
                st_admin bsadmin = new st_admin();
                // Looks up the admin row for the signed-in name, doubling single quotes so the
                // name stays inside the SQL literal.
                DataSet ds = bsadmin.GetList("username='" + this.UserName.Replace("'", "''") + "'");
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Dropdowns are bound only on the first request, so the user's choices survive the
            // postbacks from upload and submit.
            if (!this.Page.IsPostBack)
            {
                BindDropDown();
                BindSpecial();
                Image1.ImageUrl = "~/images/noimages.jpeg";
            }
        }
        private void BindDropDown()
        {
            //显示一级类目
            int channelId = 1;
            ddlClassID.DataSource = blog_class.BindClassToDropList(channelId);
            ddlClassID.DataTextField = "ClassName";
            ddlClassID.DataValueField = "ClassID";
            ddlClassID.DataBind();
            ddlClassID.Items.Insert(0, new ListItem("请选择分类", "0"));
        }
        private void BindSpecial()
        {
            sT_Special dal_special = new sT_Special();
            int classid = 1;
            DataTable dt = dal_special.GetList("").Tables[0];
            FrameWork.Common.Controls.BindCtrl("0", "不指定文章专题", "specialid", "specialname", dt, this.ddlSpecial);
        }
        protected void ddlIsHide_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
           
            mt_article Model = new mt_article();
            Model.Title = txtTitle.Text;
            Model.ForeColor = ddlforecolor.SelectedValue;
            Model.Flash = cbFlash.Checked ? 1 : 0;
            Model.Commend = cbCommend.Checked ? 1 : 0;
            Model.Head = cbHead.Checked ? 1 : 0;
            // The placeholder value "0" converts to ClassID 0 when no category is chosen.
            Model.ClassID =Convert.ToInt32(ddlClassID.SelectedValue);
            // Removes the "|--" markers and every space from the displayed text, e.g. "|-- Local
            // News" becomes "LocalNews".
            Model.ClassName = ddlClassID.SelectedItem.Text.Replace("|--", "").Replace(" ", "");
            Model.CatagoryID = 0;
            Model.CatagoryName = ""; 
            Model.Author = txtAuthor.Text;
            Model.Source = txtSource.Text;
            Model.Link = txtLink.Text ;
            Model.KeyWord = txtKeyWord.Text.Trim();
            Model.IpAddress = Request.UserHostAddress;
            Model.IsComment = 0;
            Model.IsCheck = cbCheck.Checked ? 1 : 0;
            Model.SpecialID = Convert.ToInt32(ddlSpecial.SelectedValue);
            Model.IsHide = 0;
            Model.IsTop = cbTop.Checked ? 1 : 0;
            Model.Type = 1;
            Model.TotalViews = 0;
            Model.CommentHits = 0;
            // The body is HTML-encoded, and any single quotes left after encoding are then
            // removed.
            Model.Content = Server.HtmlEncode(content5.Text).Replace("'", "");
            Model.ShowWord=0;
            Model.IsPic = 0;
            
            // Only btUpoad_Click sets ViewState["file"], so without an upload both fields keep the
            // model's defaults.
            if (this.ViewState["file"] != null)
            {
                Model.FileName = this.ViewState["file"].ToString();
                Model.ImgFile = this.ViewState["file"].ToString();
            }
           // If neither radio button is checked, Html keeps the model's default, and the static
           // page step below depends on that value.
           if(rbHtml.Checked)
           {
               Model.Html = 1;
           }
         else if(rbAspx.Checked)
           {
               Model.Html = 0;
           }
            int artID = 0;
           try
           {
               // Add returns the new article id, which names the static file and identifies the
               // row for the path update.
               artID = blog_post.Add(Model);
              
               #region 生成静态页面
               //生成静态页面
               if (Model.Html == 1)
               {
                   //获取类别目录
                 DataSet ds = blog_class.GetList("classid=" + Model.ClassID + "");
                   string dir = "";
                   // If the class row is missing, dir stays empty and the page is written directly
                   // under html/ plus the year and month.
                   if (ds.Tables[0].Rows.Count > 0)
                   {
                       dir = ds.Tables[0].Rows[0]["classdir"].ToString();  //获得该文章网站栏目文件目录
                   }
                   //静态页面路径
                     string fileurl = Server.MapPath("../themes/test/html/content.htm");

                   // As in the list page, year and month are appended with no separator or
                   // padding.
                   string tarPath = Server.MapPath("../html/" + dir  + System.DateTime.Now.Year  + System.DateTime.Now.Month + "/");
                   //如果目录不存在，则创建
                   FrameWork.Common.MyFile.CreateDirectory(tarPath);
                   string tarFileUrl = tarPath + artID + ".htm";

                   //读取文件
                   string content = FrameWork.Common.MyFile.ReadFile(fileurl);
                   //替换内容
                   content = WelvaVan.CMS.Template.Engine.replaceContent(content, artID.ToString(), Model.ClassID.ToString());
                   logger.Info(tarFileUrl);
                   // The relative path is stored on the article only when the write succeeds.
                   if (FrameWork.Common.MyFile.WriteFile(tarFileUrl, content))
                   {
                       string html = "html/" + dir  + System.DateTime.Now.Year + System.DateTime.Now.Month + "/" + artID + ".htm";
                     
                       this.blog_post.UpdateFileName(artID.ToString(), html);
                   }
               }
            #endregion
               FrameWork.Common.message.Show(this, "信息添加成功！");
               
               Response.Redirect("../Admin/Article_list.aspx");
           }
           catch (Exception ex)
           {
               // Any exception from saving or from the file work shows its message in red. An
               // exception after Add leaves the article saved but without a stored static path.
               this.labinfo.Attributes["color"] = "red";
               this.labinfo.Text = ex.Message;
           }


        }
        protected void btUpoad_Click(object sender, EventArgs e)
        {
            FrameWork.Common.File_Upload objUpload = new FrameWork.Common.File_Upload();


            // Uploads go to files/year/month/; the month is not zero-padded.
            objUpload.UploadDir = "files/" + System.DateTime.Now.Year + "/"
                + System.DateTime.Now.Month + "/";
            objUpload.UploadFileExt = "gif|jpg|jpeg";
            //限制不能上传大于2M的文件附件
            objUpload.UploadFileSize = (1024 * 2);
            // A random file name is used instead of the client's file name.
            objUpload.IsUseRandFileName = true;
            objUpload.Upload(this.Page, "file1");
            this.ViewState["url"] = objUpload.UploadDir;
            this.ViewState["pic_name"] = objUpload.UploadName;
            this.LogoUrl.Text = "" + objUpload.UploadDir;
            this.LogoPicName.Text = "" + objUpload.UploadName;
            this.labmsg.Text = objUpload.UploadResult;


            //生成缩略图

            string path = System.Web.HttpContext.Current.Server.MapPath("../");

            // The physical path is the site root (one folder up) plus the upload directory and
            // file name; the thumbnail goes beside it with an "s_" prefix.
            String filePath_old = path + objUpload.UploadDir + objUpload.UploadName;

            String filePath_new = path + objUpload.UploadDir + "s_" + objUpload.UploadName;

            // 140 and 120 are the thumbnail dimensions passed to the image helper.
            FrameWork.Common.Image.MakeThumbnail(filePath_old, filePath_new, 140, 120, "HW");

            Image1.ImageUrl = SysConfig.ImgShowUrl + objUpload.UploadPath;

            // Stores the thumbnail name under the upload directory; Button1_Click later copies it
            // into FileName and ImgFile.
            this.ViewState["file"] = "" + objUpload.UploadDir + objUpload.UploadThumbName;

            // Appends an img tag for the full-size image to the body, so the picture shows in the
            // content as well as in the preview.
            this.content5.Text = this.content5.Text + "<img src=" + SysConfig.ImgShowUrl + objUpload.UploadPath + " />";
        }
        protected void btDel_Click(object sender, EventArgs e)
        {
           
        }

    }
}
