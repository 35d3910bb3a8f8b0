/*
 * Manager page that edits one existing article, chosen by the ID query value, and can also write
 * it out as a static HTML page. The first request reads the article row and fills the form and the
 * class and special lists; an image upload saves the file, makes a thumbnail and appends an img
 * tag to the content. The update handler rebuilds the whole record from the form and takes the
 * image path from ViewState, using the new upload's thumbnail if there is one and otherwise the
 * stored imgfile. When the HTML option is chosen it renders the content template and records the
 * static file path on the article.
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

namespace WelvaVan.CMS.Web.manager
{
    /// <summary>
    /// Article_Modify 的摘要说明。
    /// </summary>
    public class Article_Modify : System.Web.UI.Page
    {
        protected HtmlForm form1;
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
        protected Button Button1;
        protected Label labMsg1;

        private int UserID;
        /// <summary>
        /// Article id from the query string, set on every request in Page_Load and used by BindData
        /// and by the update.
        /// </summary>
        private int PostID;
        private string UserName;

        private st_article dal = new st_article();
        private ILog logger = LogManager.GetLogger("loginfo");
        private st_class blog_class = new st_class();

        #region 登录验证
        protected void Page_Load(object sender, System.EventArgs e)
        {
            #region 检查登录状态
            // UserName is set only for a signed-in user with a non-empty name; otherwise it stays
            // null.
            if (HttpContext.Current.User.Identity.Name != null && HttpContext.Current.User.Identity.Name != string.Empty)
            {
                UserName = HttpContext.Current.User.Identity.Name;
            }
            #endregion
            // Without ID an alert script is written and nothing is loaded, so the form shows
            // empty.
            if (Request.QueryString["ID"] == null)
            {
                Response.Write("<script language='javascript'>alert('无效参数');</script>");
            }
            else
            {
                // PostID is parsed on postbacks too, because the update handler runs after
                // Page_Load and needs it.
                this.PostID = Convert.ToInt32(Request.QueryString["ID"].ToString());
                // Binding only on first load keeps the user's edits on postback.
                if (!Page.IsPostBack)
                {
                    BindData();
                }
            }
        }
        #endregion

        #region 绑定专题
        private void BindSpecial(string specialid)
        {
            sT_Special bll = new sT_Special();
            int flag = 1;
            DataTable dt = bll.GetList("").Tables[0];
            // Passes the article's current special id, the fallback value 0 and its prompt text,
            // which means no special is set.
            FrameWork.Common.Controls.SetCtrl(specialid, "0", "不指定文章专题", "specialid", "specialname", dt, ddlSpecial);
        }
        #endregion

        #region 绑定类别
        private void BindClass(string classid)
        {
            DataTable dt = blog_class.BindClassToDropList(1);
            FrameWork.Common.Controls.SetCtrl(classid, "0", "请选择类别", "classid", "classname", dt, ddlClassID);
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            // Reads the row by id and takes the first row, so BindData expects the article to
            // exist.
            DataSet ds = dal.GetList(" id=" + this.PostID);
            DataRow dr = ds.Tables[0].Rows[0];

            txtTitle.Text = dr["title"].ToString();

            BindClass(dr["classid"].ToString());
            BindSpecial(dr["specialid"].ToString());

            // Content is stored HTML-encoded by Button1_Click, so it is decoded before going back
            // into the editor: &lt;p&gt; becomes <p>.
            content5.Text = Server.HtmlDecode(dr["content"].ToString());

            // Each flag is stored as 1 or 0; any value other than "1" leaves its box unchecked.
            cbCommend.Checked = dr["commend"].ToString() == "1" ? true : false;
            cbFlash.Checked = dr["flash"].ToString() == "1" ? true : false;
            cbTop.Checked = dr["istop"].ToString() == "1" ? true : false;
            cbHead.Checked = dr["head"].ToString() == "1" ? true : false;

            // The preview path joins the base path and imgfile with a backslash.
            Image1.ImageUrl = SysConfig.BasePath + "\\"+dr["imgfile"].ToString();
            this.txtKeyWord.Text = dr["keyword"].ToString();

            this.txtAuthor.Text = dr["author"].ToString();
            this.txtLink.Text = dr["link"].ToString();
            this.txtSource.Text = dr["source"].ToString();
            // Kept so an update without a new upload reuses the stored image path.
            ViewState["imgfile"] = dr["imgfile"].ToString();
        }
        #endregion

        #region web窗体设计器生成的代码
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

        #region 修改
        protected void Button1_Click(object sender, EventArgs e)
        {
            // A fresh model is filled from the form; fields with no control here get fixed values,
            // such as 0 views, 0 comment hits and check state 1.
            mt_article model = new mt_article();
            model.Title = txtTitle.Text;
            model.ClassID = Convert.ToInt32(ddlClassID.SelectedValue);
            model.ClassName = ddlClassID.SelectedItem.Text;
            model.CatagoryID = 0;
            model.CatagoryName = "";
            // Records the address the edit request came from.
            model.IpAddress = Request.UserHostAddress;
            model.IsComment = 0;
            model.IsCheck = 1;
            model.Flash = cbFlash.Checked ? 1 : 0;
            model.Commend = cbCommend.Checked ? 1 : 0;
            model.Head = cbHead.Checked ? 1 : 0;
            model.IsHide = 0;
            model.IsTop = cbTop.Checked ? 1 : 0;
            model.Type = 1;
            model.TotalViews = 0;
            model.CommentHits = 0;
            model.Author = txtAuthor.Text;
            model.Source = txtSource.Text;
            model.Link = txtLink.Text;
            model.ForeColor = ddlforecolor.SelectedValue;
            model.KeyWord = txtKeyWord.Text.Trim();
            // Content is HTML-encoded and any single quote left after encoding is removed; <b> is
            // stored as &lt;b&gt;.
            model.Content = Server.HtmlEncode(content5.Text).Replace("'","");
            model.ShowWord = 0;
            model.SpecialID = Convert.ToInt32(ddlSpecial.SelectedValue);
            // The HTML radio button decides whether the static page is generated below.
            model.Html = rbHtml.Checked ? 1 : 0;
            
            st_article fileDal = new st_article();

            // ViewState["file"] is set only by btUpoad_Click and holds the thumbnail path; without
            // an upload the imgfile kept by BindData is used.
            if (ViewState["file"] != null)
            {
                model.FileName = ViewState["file"].ToString();
                model.ImgFile = ViewState["file"].ToString();
 
            }
            else
            {
                model.FileName = ViewState["imgfile"].ToString();
                model.ImgFile = ViewState["imgfile"].ToString();
            }
            try
            {
                // The update runs first, so the article is saved even when static page generation
                // then fails; that failure still reaches the catch and shows its message.
                dal.Update(model, this.PostID);
                if (model.Html == 1) //生成静态页
                {
                    //获取生成的相关参数
                    DataSet ds1 = blog_class.GetList("classid=" + model.ClassID);
                    // The classdir of the article's class starts the output folder name.
                    string classdir = ds1.Tables[0].Rows[0]["classdir"].ToString();
                    string templatepath = Server.MapPath("../themes/test/html/content.htm");
                    // The folder is html/ plus classdir, the year and the unpadded month with no
                    // separators, so classdir news in month 5 gives html/news followed by the year
                    // and 5.
                    string createpath = Server.MapPath("../html/" + classdir + DateTime.Now.Year + DateTime.Now.Month + "/");
                    FrameWork.Common.MyFile.CreateDirectory(createpath);
                    string createfile = createpath + this.PostID + ".htm";
                    //读取模板
                    string temstr = FrameWork.Common.MyFile.ReadFile(templatepath);
                    // The template text is passed with the article id and class id to the template
                    // engine, and the returned text is what gets written.
                    temstr = Template.Engine.replaceContent(temstr, this.PostID.ToString(), model.ClassID.ToString());
                    logger.Info(createfile);
                    // Only a successful write stores the static path, which is relative to the
                    // site root, as in html/news plus year and month, then /12.htm for article 12.
                    if (FrameWork.Common.MyFile.WriteFile(createfile, temstr))
                    {
                        //获取生成的静态路径
                        string savepath = "html/" + classdir + DateTime.Now.Year + DateTime.Now.Month + "/" + this.PostID + ".htm"; 
                        // This replaces the FileName set above from the image path.
                        fileDal.UpdateFileName(this.PostID.ToString(), savepath);
                    }
                }
                FrameWork.Common.message.Show(this, "信息修改成功！");
                Response.Redirect("../Admin/Article_list.aspx");
            }
            catch (Exception ex)
            {
                // Errors from the update or the page generation show in red in labMsg1.
                labMsg1.Attributes["color"] = "red";
                labMsg1.Text = ex.Message;
            }
        }
        #endregion

        /// <summary>
        /// Saves the image, writes a 140 by 120 thumbnail beside it with an s_ prefix, and adds the
        /// full image to the content.
        /// </summary>
        protected void btUpoad_Click(object sender, EventArgs e)
        {
            FrameWork.Common.File_Upload f = new FrameWork.Common.File_Upload();
            f.UploadDir = "files/" + DateTime.Now.Year + "/" + DateTime.Now.Month + "/";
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
            // Source and thumbnail are physical paths under the folder one level above this page;
            // upload a.jpg in files/Y/M/ gives the thumbnail files/Y/M/s_a.jpg.
            string basepath = System.Web.HttpContext.Current.Server.MapPath("../");
            string sourcefile = basepath + f.UploadDir + f.UploadName;
            string savefile = basepath + f.UploadDir + "s_" + f.UploadName;
            FrameWork.Common.Image.MakeThumbnail(sourcefile, savefile, 140, 120, "HW");

            Image1.ImageUrl = SysConfig.ImgShowUrl + f.UploadPath;
            // Stores the UploadThumbName path, which Button1_Click then saves as both FileName and
            // ImgFile.
            this.ViewState["file"] = f.UploadDir + f.UploadThumbName;

            // The img tag goes at the end of the existing content, with src unquoted and pointing
            // to the full image rather than the thumbnail.
            content5.Text = content5.Text + "<img src=" + SysConfig.ImgShowUrl + f.UploadPath + " />";
        }

        protected void btDel_Click(object sender, EventArgs e)
        {
            
        }
    }
}
