/*
 * Adds or edits a photo album entry. On first load it fills the class dropdown and, for
 * action=modify, loads the album given by albumsid into the form. btUpload saves an uploaded image
 * and keeps its folder, file name and thumbnail path in view state. Button1 builds a model from
 * the form and that view state, adds or updates it through st_photoAlbums and redirects to the
 * photo list. Image fields are taken only from view state, so a new album carries an image only if
 * an upload happened first.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WelvaVan.CMS.IDbTask;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Model;
using WelvaVan.CMS.DALFactory;
using System.IO;
using FrameWork.Common;
using WelvaVan.CMS.Config;
namespace WelvaVan.CMS.Web
{
    public partial class photoAlbums_add : System.Web.UI.Page
    {
        /// <summary>
        /// Stays 0 in the shown code and is copied into every saved model.
        /// </summary>
        private int UserID = 0;
        private string UserName = "";
        private st_photoAlbums dal = new st_photoAlbums();
        /// <summary>
        /// Filled only by BindData; Button1 declares its own local model, so the two never mix.
        /// </summary>
        mt_photoAlbums model = new mt_photoAlbums();
        private log4net.ILog logger = log4net.LogManager.GetLogger("loginfo");
        protected void Page_Load(object sender, EventArgs e)
        {
            // UserName is set only for an authenticated name; anonymous requests keep the empty
            // default.
            if (HttpContext.Current.User.Identity.Name != null && HttpContext.Current.User.Identity.Name != string.Empty)
            {
                UserName = HttpContext.Current.User.Identity.Name;
            }
            if (!Page.IsPostBack)
            {
                BindDropDown();

                if (Request["action"] != null)
                {
                    if (Request["action"].ToString() == "modify")
                    {
                        // For modify, albumsid must be present and numeric, or ToString or
                        // Convert.ToInt32 throws.
                        int albumsid = Convert.ToInt32(Request["albumsid"].ToString());
                        BindData(albumsid);
                    
                    }
                }
            }
        }

        private void BindData(int albumsid)
        {
            model = dal.GetModel(albumsid);
            ddlClassID.SelectedValue = model.ClassID.ToString();
            txtTitle.Text = model.Title;
            // Commend and Flash count as on only when stored as 1; any other value leaves the box
            // unchecked.
            cbCommend.Checked = model.Commend == 1  ?  true : false;
            cbFlash.Checked = model.Flash == 1 ? true : false;
            // Image URL is base path, stored folder and file name joined by slashes.
            Image1.ImageUrl = SysConfig.BasePath + "/" + model.filepath + "/" + model.fname;
            txtAuthor.Text = model.Author.ToString();
            txtSource.Text = model.Author.ToString();
            // Keeping folder and file name in view state lets a later save without a new upload
            // keep the existing image.
            this.ViewState["url"] = model.filepath;
            this.ViewState["pic_name"] = model.fname;


        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            mt_photoAlbums model = new mt_photoAlbums();


            model.Title = txtTitle.Text;
            model.ClassID = Convert.ToInt32(ddlClassID.SelectedValue);
            model.classname = ddlClassID.SelectedItem.Text;
            model.catagoryid = 0;
            model.catagoryname = "";
            model.UserID = UserID;
            model.Author = txtAuthor.Text;
            model.IpAddress = Request.UserHostAddress;
            model.IsHide = 0;
            model.IsTop = 0;
            model.type = 2;
            model.IsComment = 0;
            model.IsCheck = 0;
            int returnValue;
            //流区分取路径保存在磁体上，方便删除是找到路径
            if (this.ViewState["url"] != null)
            {
                model.filepath = this.ViewState["url"].ToString();
            }
            if (this.ViewState["pic_name"] != null)
            {
                model.fname = this.ViewState["pic_name"].ToString();
            }

            if (this.ViewState["file"] != null)
            {
                // Content is set only after an upload in this page's life, as an img tag pointing
                // at the thumbnail path.
                model.Content = "<img src=\"" + this.ViewState["file"].ToString() + "\" border=0 >";
            }


            model.Flash = (cbFlash.Checked) == true ? 1 : 0;
            model.Commend = (cbCommend.Checked) == true ? 1 : 0;

            try
            {
                // A missing action makes ToString throw, and the catch shows that message in
                // labmsg.
                if (Request["action"].ToString() == "add")
                {

                    returnValue = dal.Add(model);
                  
                }
                else if (Request["action"].ToString() == "modify")
                {
                    // Request lookups ignore key case, so AlbumsID here matches the albumsid read
                    // on load.
                    model.ID = Convert.ToInt32(Request["AlbumsID"].ToString());
                    // Folder and file name are re-read from view state without null checks, so a
                    // modify save needs a loaded or uploaded image.
                    model.filepath = this.ViewState["url"].ToString();
                    model.fname = this.ViewState["pic_name"].ToString();
                    dal.Update(model);
                }
                labmsg.Attributes["color"] = "red";
                labmsg.Text = "你的照片已经发表成功!";
                // Redirect ends the request, so the success text above is not rendered; the
                // browser goes to the photo list of channel 2.
                Response.Redirect("photo_list.aspx?ChannelID=2");
            }
            catch (Exception ex)
            {

                labmsg.Attributes["color"] = "red";
                labmsg.Text = ex.Message;
            }

        }


        //绑定DropDownList
        private void BindDropDown()
        {

            // Class list for type 2 comes from the factory-created object; this local dal hides
            // the field of the same name.
            Iblog_class dal = blog_class.Create();
            ddlClassID.DataSource = dal.BindClassToDropList(2);
            ddlClassID.DataTextField = "ClassName";
            ddlClassID.DataValueField = "ClassID";

            ddlClassID.DataBind();
            //新建一个ListItem包括提示语：请选择类别，值： 0
            ddlClassID.Items.Insert(0, new ListItem("请选择类别", "0"));
        }


      
      
        protected void btUpload_Click(object sender, EventArgs e)
        {
            FrameWork.Common.File_Upload upload = new File_Upload();
            // Files go to a year/month folder with the month unpadded, e.g. March gives
            // files/<year>/3/.
            upload.UploadDir = "files/" + System.DateTime.Now.Year + "/" + System.DateTime.Now.Month + "/";
            upload.UploadFileExt = "gif|jpg|jpeg";
            // Allowed extensions are gif, jpg and jpeg, with a size limit of 512, which the inline
            // note gives in K.
            upload.UploadFileSize = 512;//K
            upload.IsUseRandFileName = true;
            upload.Upload(this.Page, "file1");
            this.ViewState["url"] = upload.UploadDir;
            // The random name the uploader chose is kept so that save and delete can rebuild the
            // full path.
            this.ViewState["pic_name"] = upload.UploadName;
            labmsg.Text = upload.UploadResult;
            Image1.ImageUrl = SysConfig.BasePath + "/" + upload.UploadDir + upload.UploadThumbName;
            // Thumbnail path relative to the base path; Button1 wraps it in the Content img tag.
            this.ViewState["file"] = upload.UploadDir + upload.UploadThumbName;
        }
    }
}
