/*
 * Admin form that adds a photo album record, optionally with an uploaded cover image. On the first
 * request, Page_Load fills the class drop-down (channel 2) and the special drop-down and shows a
 * placeholder image. btUpoad_Click must run before saving for the image fields to be filled. It
 * stores the upload folder, file name and thumbnail path in ViewState, so they survive until the
 * later postback of Button1_Click. Button1_Click copies the form fields and any of those ViewState
 * values into an mt_photoAlbums, saves it through st_photoAlbums.Add and redirects to the photo
 * list.
 */
namespace WelvaVan.CMS.Web.Admin.Photo
{
    using WelvaVan.CMS.Model;
    using WelvaVan.CMS.SqlServerTask;
    using FrameWork.Common;
    using log4net;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class PhotoAlbums_Add : Page
    {
        private st_class blog_class = new st_class();
        protected Button btDel;
        protected Button btUpoad;
        protected CheckBox cbCheck;
        protected CheckBox cbCommend;
        protected CheckBox cbFlash;
        protected CheckBox cbHead;
        protected CheckBox cbTop;
        protected DropDownList ddlClassID;
        protected DropDownList ddlforecolor;
        protected DropDownList ddlSpecial;
        private st_photoAlbums dal = new st_photoAlbums();
        protected Button Button1;
        protected System.Web.UI.WebControls.Image Image1;
        protected Label Label1;
        protected Label labinfo;
        protected Label labmsg;
        protected TextBox LogoPicName;
        protected TextBox LogoUrl;
        private ILog logger = LogManager.GetLogger("loginfo");
        protected HtmlForm form2;
        private int UserID;
        private int departid = 0;
        protected RequiredFieldValidator RequiredFieldValidator1;
        private string UserName = "";
        protected TextBox txtAuthor;
        protected TextBox txtContent;
        protected TextBox txtKeyWord;
        protected TextBox txtLink;
        protected TextBox txtSource;
        protected TextBox txtTitle;

        private void BindDropDown()
        {
            int channelID = 2;
            this.ddlClassID.DataSource = this.blog_class.BindClassToDropList( channelID);
            this.ddlClassID.DataTextField = "ClassName";
            this.ddlClassID.DataValueField = "ClassID";
            this.ddlClassID.DataBind();
            // Inserted after DataBind so binding does not clear it. If it stays selected,
            // Button1_Click stores ClassID 0.
            this.ddlClassID.Items.Insert(0, new ListItem("请选择分类", "0"));
        }
        private void BindSpecial()
        {
            sT_Special sp = new sT_Special();
            int channelID = 1;
            DataTable ds = sp.GetList("").Tables[0];
            FrameWork.Common.Controls.BindCtrl("0", "不指定专题", "specialid", "specialname", ds, this.ddlSpecial);
        }

        protected void btDel_Click(object sender, EventArgs e)
        {
        }

        protected void btUpoad_Click(object sender, EventArgs e)
        {
            FrameWork.Common.File_Upload fileUp = new FrameWork.Common.File_Upload();
            // Files go into a folder per year and month with no zero padding, so month 3 gives a
            // path ending in "/3/".
            fileUp.UploadDir = "sites/elravel/upload/" + DateTime.Now.Year + "/" + DateTime.Now.Month + "/";//设置上传文件位置为/upload下
            fileUp.UploadFileExt = "gif|jpg|jpeg";
            fileUp.UploadFileSize = 2048;
            // With random file names, UploadName is only known after Upload returns, which is why
            // the following lines read it back instead of using the client's file name.
            fileUp.IsUseRandFileName = true;

            fileUp.Upload(this.Page, "file1");
            // These ViewState keys carry the upload across to the save postback, where
            // Button1_Click reads "url" and "pic_name".
            ViewState["url"] = fileUp.UploadDir;
            ViewState["pic_name"] = fileUp.UploadName;
            this.LogoUrl.Text = fileUp.UploadDir;
            this.LogoPicName.Text = fileUp.UploadName;
            // The steps below run whatever UploadResult reports.
            labmsg.Text = fileUp.UploadResult;

            // The thumbnail sits beside the original with an "s_" prefix: for an upload named
            // abc.jpg in the month folder, the thumbnail is s_abc.jpg in that same folder.
            string rootPath= HttpContext.Current.Server.MapPath(HttpContext.Current.Request.ApplicationPath) ;
            string originalImagePath=rootPath+"/"+fileUp.UploadDir + fileUp.UploadName;
            string thumbnailPath = rootPath+"/"+fileUp.UploadDir + "s_" + fileUp.UploadName;
           
            FrameWork.Common.Image.MakeThumbnail(originalImagePath, thumbnailPath, 140, 120, "HW");
            this.Image1.ImageUrl = "~/" + fileUp.UploadPath;
            // Button1_Click tests this key to decide whether to fill the image fields, and copies
            // its value into both FileName and ImgFile.
            this.ViewState["file"] = fileUp.UploadDir+fileUp.UploadThumbName;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.BindDropDown();
                this.BindSpecial();
                // Only the first request shows the placeholder; after an upload, btUpoad_Click
                // points Image1 at the uploaded file.
                this.Image1.ImageUrl = "~/images/noimages.jpeg";
            }
        }

        protected void Button1_Click(object sender, System.EventArgs e)
        {
            mt_photoAlbums model = new mt_photoAlbums();
            model.Title = this.txtTitle.Text;
            
            // Check boxes are stored as 1 for checked and 0 for unchecked; the same pattern is
            // used for Commend, IsCheck and IsTop below.
            model.Flash = this.cbFlash.Checked ? 1 : 0;
            model.Commend = this.cbCommend.Checked == true ? 1 : 0;
            // Throws a FormatException only if the selected value is not numeric; the placeholder
            // gives 0.
            model.ClassID = System.Convert.ToInt32(this.ddlClassID.SelectedValue);
            model.Author = this.txtAuthor.Text;
            model.Source = this.txtSource.Text;
            model.KeyWord = this.txtKeyWord.Text.Trim();
            model.IpAddress = Request.UserHostAddress;
            model.IsComment = 0;
            model.IsCheck = this.cbCheck.Checked == true ? 1 : 0;
            model.SpecialID = System.Convert.ToInt32(ddlSpecial.SelectedValue);
            model.IsHide = 0;
            model.IsTop = this.cbTop.Checked == true ? 1 : 0;
            model.TotalViews = 0;
            model.CommentHits = 0;
            // Single quotes are stripped from the body, so "it's" is stored as "its".
            model.Content = this.txtContent.Text.Replace("'", "");
            // Set only when an upload happened earlier in this page's ViewState. "url" and
            // "pic_name" are written in the same handler, so they are present whenever "file" is.
            if (this.ViewState["file"] != null)
            {
                model.FileName = this.ViewState["file"].ToString(); 
                model.ImgFile = this.ViewState["file"].ToString();
                model.sImgFile = "";
                model.filepath = this.ViewState["url"].ToString();
                model.fname = this.ViewState["pic_name"].ToString();
            }
            int resultid = 0;
            try
            {
                // Response.Redirect(url) ends the request by raising a ThreadAbortException. The
                // catch below receives it too, but the runtime rethrows it at the end of the
                // catch, so the redirect still takes place.
                resultid = this.dal.Add(model);
                message.Show(this, "信息添加成功！");
                Response.Redirect("../../photo_list.aspx?ChannelID=2");
            }
            catch (Exception ex)
            {
                // Adds a color attribute to the rendered label so the error text shows in red.
                this.labinfo.Attributes["color"] = "red";
                this.labinfo.Text = ex.Message;
            }
        }
    }
}
