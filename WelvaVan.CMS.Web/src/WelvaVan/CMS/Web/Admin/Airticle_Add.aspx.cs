/*
 * Adds one article from an admin form and, when the static option is chosen, also writes the
 * article out as an HTML page. On the first request the page fills the category and special-topic
 * lists. btUpoad_Click saves an uploaded image, makes a thumbnail and keeps the stored path in
 * view state. Button1_Click then copies the form into an mt_article, saves it through
 * st_article.Add, and for static articles merges the content template with the new id into a file
 * under a per-category, per-month folder before recording that file's path. An image is only
 * included if the upload happens before the save.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using log4net; //加入logger功能需加入该命名空间
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Config;
using WelvaVan.CMS.Template;   

using FrameWork.Common;

namespace WelvaVan.CMS.Web.Admin
{
    public class Airticle_Add : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form2;
        protected System.Web.UI.WebControls.TextBox txtTitle;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.DropDownList ddlforecolor;
        protected System.Web.UI.WebControls.CheckBox cbFlash;
        protected System.Web.UI.WebControls.CheckBox cbTop;
        protected System.Web.UI.WebControls.CheckBox cbHead;
        protected System.Web.UI.WebControls.CheckBox cbCommend;
        protected System.Web.UI.WebControls.DropDownList ddlClassID;
        protected System.Web.UI.WebControls.DropDownList ddlSpecial;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Image Image1;
        protected System.Web.UI.WebControls.Button btUpoad;
        protected System.Web.UI.WebControls.Label labmsg;
        protected System.Web.UI.WebControls.Button btDel;
        protected System.Web.UI.WebControls.TextBox LogoUrl;
        protected System.Web.UI.WebControls.TextBox LogoPicName;
        protected System.Web.UI.WebControls.TextBox txtAuthor;
        protected System.Web.UI.WebControls.TextBox txtSource;
        protected System.Web.UI.WebControls.TextBox txtLink;
        protected System.Web.UI.WebControls.TextBox txtKeyWord;
        protected System.Web.UI.WebControls.TextBox content5;
        protected System.Web.UI.WebControls.RadioButton rbHtml;
        protected System.Web.UI.WebControls.RadioButton rbAspx;
        protected System.Web.UI.WebControls.CheckBox cbCheck;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Label labinfo;

        private int UserID;
        string UserName = "";
        int departid = 0;
        /// <summary>
        /// Shared data-access objects: blog_class serves both the category list and the
        /// category-folder lookup during saving, and blog_post serves both the insert and the later
        /// file-path update.
        /// </summary>
        private st_class blog_class = new st_class();
        private st_article blog_post = new st_article();


        /// <summary>
        /// Button1_Click writes the target HTML path to this logger before each static file write.
        /// </summary>
        private ILog logger = LogManager.GetLogger("loginfo");

        /// <summary>
        /// UserName is set only when the request carries a non-empty identity name; otherwise it
        /// keeps its initial value.
        /// </summary>
        protected void Page_Init(object sender, EventArgs e)
        {
            if (HttpContext.Current.User.Identity.Name != null && HttpContext.Current.User.Identity.Name != String.Empty)
            {
                this.UserName = HttpContext.Current.User.Identity.Name;
                st_admin adminDal = new st_admin();
                DataSet ds = adminDal.GetList("username='" + this.UserName.Replace("'", "''") + "'");
               
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The lists and the placeholder image are set only on the first request; on postbacks
            // the controls keep their items and selections through view state, so rebinding here
            // would reset what the user picked.
            if (!this.Page.IsPostBack)
            {
               
                this.BindDropDown();
                BindSpecial();
                Image1.ImageUrl = "~/images/noimages.jpeg";
            }
        }

        private void BindDropDown()
        {
           int modeid=1;  //对于文章来说，modeid 为1
            //取分类信息
            this.ddlClassID.DataSource = blog_class.BindClassToDropList(modeid);
            this.ddlClassID.DataTextField = "ClassName";
            this.ddlClassID.DataValueField = "ClassID";
            this.ddlClassID.DataBind();
            // The prompt item goes in at index 0 with value "0", so submitting without choosing a
            // category gives ClassID 0 in Button1_Click.
            this.ddlClassID.Items.Insert(0, new ListItem("请选择分类", "0"));
           
        }

        private void BindSpecial()
        {
            sT_Special SpecialTask = new sT_Special();
            int modeid = 1;  //对于文章来说，modeid 为1
            DataTable dt = SpecialTask.GetList("").Tables[0];
            // ddlSpecial gets its items from the first table returned by SpecialTask.GetList;
            // Button1_Click parses its selected value with Convert.ToInt32, so every value it
            // holds must be an integer string.
            FrameWork.Common.Controls.BindCtrl("0", "不指定文章专题", "specialid", "specialname", dt, ddlSpecial);
        }

        protected void ddlIsHide_SelectedIndexChanged(object sender, EventArgs e) //是否隐藏文章
        {
        }
        //发表文章
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Fields not taken from the form are fixed here: no catagory, comments off, not
            // hidden, type 1, zero views and comment hits, and ShowWord and IsPic both 0.
            CMS.Model.mt_article mb = new Model.mt_article();
            mb.Title = this.txtTitle.Text;
            mb.ForeColor = this.ddlforecolor.SelectedValue;
            mb.Flash = this.cbFlash.Checked ? 1 : 0;
            mb.Commend = this.cbCommend.Checked ? 1 : 0;
            mb.Head = this.cbHead.Checked ? 1 : 0;
            mb.ClassID = Convert.ToInt32(this.ddlClassID.SelectedValue);
            // Every "|--" and every space is removed from the category text, so an item shown as "
            // |-- Local News" is stored as "LocalNews".
            mb.ClassName = this.ddlClassID.SelectedItem.Text.Replace("|--", "").Replace(" ", "");
            mb.CatagoryID =0;
            mb.CatagoryName ="";
            mb.Author = this.txtAuthor.Text;
            mb.Source = this.txtSource.Text;
            mb.Link = this.txtLink.Text;
            mb.KeyWord = this.txtKeyWord.Text.Trim();
            mb.IpAddress = Request.UserHostAddress;
            mb.IsComment = 0;
            mb.IsCheck = this.cbCheck.Checked ? 1 : 0;
            mb.SpecialID = Convert.ToInt32(this.ddlSpecial.SelectedValue);
            mb.IsHide = 0;
            mb.IsTop = this.cbTop.Checked ? 1 : 0;
            mb.Type = 1;
            mb.TotalViews = 0;
            mb.CommentHits = 0;
            // Content is HTML-encoded first and then any remaining apostrophe is stripped, so the
            // stored text holds no single quote characters.
            mb.Content=Server.HtmlEncode(this.content5.Text).Replace("'","");
            mb.ShowWord = 0;
            mb.IsPic = 0;
            // ViewState["file"] exists only after btUpoad_Click has run during this page's life;
            // without an upload, FileName and ImgFile are not assigned here.
            if (this.ViewState["file"] != null)
            {
                mb.FileName = this.ViewState["file"].ToString();
                mb.ImgFile = this.ViewState["file"].ToString();
            }

            //如果是静态文章
            if (this.rbHtml.Checked)
            {
                mb.Html = 1;
            }
            else
            {
                // If neither radio button is checked, Html is not assigned here, and only the
                // value 1 triggers the static page below.
                if (this.rbAspx.Checked)
                {
                    mb.Html = 0;
                }
            }
 
            //保存新闻
            int articleid = 0;
            try
            {
                // Add returns the new article's id, which names the HTML file and keys the later
                // file-path update.
                articleid = blog_post.Add(mb);
                
                //本篇文章改为静态
                if (mb.Html== 1)
                {
                    //取分类目录
                    DataSet ds = blog_class.GetList("classid=" + mb.ClassID);
                    string classdir = "";
                    // With no matching category row, classdir stays empty and the page lands
                    // directly under ../html/ in the month folder.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        classdir = ds.Tables[0].Rows[0]["classdir"].ToString();
                    }

                    //读取内容页模板
                    string temppath = Server.MapPath("../themes/test/html/content.htm");

                    //存放HTML新闻的目录
                    string htmldir = Server.MapPath("../html/" + classdir + System.DateTime.Now.Year + System.DateTime.Now.Month + "/");
                    // The folder name is classdir followed by the four-digit year and the unpadded
                    // month with no separator: month 3 adds one digit after the year and month 11
                    // adds two. The folder is created before the file is written into it.
                    FrameWork.Common.MyFile.CreateDirectory(htmldir);
                    //生成的文件名

                    string htmlfile = htmldir + articleid + ".htm";
                    // The content template is read fresh on each save, so edits to content.htm
                    // apply to the next article saved.
                    String str = FrameWork.Common.MyFile.ReadFile(temppath);

                    // The page text comes from the template merged with the new article id and the
                    // category id.
                    str = Template.Engine.replaceContent(str, articleid.ToString(), mb.ClassID.ToString());

                        logger.Info(htmlfile);
                        // The relative path is saved only when WriteFile reports success; a failed
                        // write leaves the article without a stored page path and still reaches
                        // the success message.
                        if (FrameWork.Common.MyFile.WriteFile(htmlfile, str))
                            {
                                //更新.html文件路径 存放于make字段
                                string pubfile = "html/" + classdir + System.DateTime.Now.Year + System.DateTime.Now.Month + "/" + articleid + ".htm";
                                blog_post.UpdateFileName(articleid.ToString(), pubfile);

                            }

                        }

                FrameWork.Common.message.Show(this, "信息添加成功！");
                Response.Redirect("Article_list.aspx");
               
                }
                catch (Exception err)
                    {
                        // An exception from a step after Add, such as the template read or the
                        // file write, leaves the inserted article in place while the label shows
                        // the error in red.
                        labinfo.Attributes["color"] = "red";
                        labinfo.Text = err.Message;
                    }
                }

        protected void btUpoad_Click(object sender, System.EventArgs e)
        {
            File_Upload file_Upload = new File_Upload();
            // Uploads go into a files/year/month/ folder with an unpadded month and a random file
            // name, and UploadFileExt limits them to the pipe-separated gif, jpg and jpeg
            // extensions.
            file_Upload.UploadDir = "files/" + DateTime.Now.Year + "/" + DateTime.Now.Month + "/";
            file_Upload.UploadFileExt = "gif|jpg|jpeg";
            file_Upload.UploadFileSize = 2 * 1024;//2M
            file_Upload.IsUseRandFileName = true;
            file_Upload.Upload(this.Page, "file1"); //第二个参数取自于input标签中的name

            // The folder and file name are kept both in view state and in the LogoUrl and
            // LogoPicName boxes, so they survive the postback that saves the article.
            ViewState["url"] = file_Upload.UploadDir;
            ViewState["pic_name"] = file_Upload.UploadName;
            LogoUrl.Text = file_Upload.UploadDir;
            LogoPicName.Text = file_Upload.UploadName;
            //生成缩略图  利用缩略图路径在内容页标签和列表页标签中获取显示图片 可更改
            this.labmsg.Text = file_Upload.UploadResult;
           // sMap is the physical folder one level above this page, and UploadDir is relative to
           // it.
           string sMap = HttpContext.Current.Server.MapPath("../");

            //服务端绝对路径
           string originalImagePath = sMap + file_Upload.UploadDir + file_Upload.UploadName;
           // The thumbnail sits next to the original with an "s_" prefix, for example
           // files/Y/M/abc.jpg and files/Y/M/s_abc.jpg, and is scaled to 140 by 120 in "HW" mode.
           string thumbnailPath = sMap + file_Upload.UploadDir + "s_" + file_Upload.UploadName;

            //生成缩略图,默认路径为服务区绝对路径
            FrameWork.Common.Image.MakeThumbnail(originalImagePath, thumbnailPath, 140, 120, "HW");

            //客户端相对路径
            this.Image1.ImageUrl = SysConfig.ImgShowUrl + file_Upload.UploadDir + file_Upload.UploadName;
            // The preview shows the full-size original, while ViewState["file"] keeps the
            // directory plus UploadThumbName, which Button1_Click stores as both FileName and
            // ImgFile.
            ViewState["file"] = file_Upload.UploadDir + file_Upload.UploadThumbName;
 }

        protected void btDel_Click(object sender, System.EventArgs e)
        {
           
  }
        }
        }
