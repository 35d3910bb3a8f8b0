/*
 * Form for creating or editing a special, chosen by the action query value: "modify" with an id
 * loads that record into the fields, and "add" starts empty. An image upload stores its relative
 * path in ViewState["file"], which survives postbacks and is what Button1_Click writes into
 * PicUrl. Button1_Click fills the model from the text boxes, adds or updates it through
 * sT_Special, then redirects to the admin list. Any exception is shown in labinfo instead.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WelvaVan.CMS.SqlServerTask;
using FrameWork.Common;
using WelvaVan.CMS.Model;
using log4net;

namespace WelvaVan.CMS.Web.manager
{
    public partial class Special_Add : System.Web.UI.Page
    {
        string UserName = "";
        int departid=0;
        sT_Special dal = new sT_Special();
        /// <summary>
        /// The model is created anew on every request, so values loaded by BindData do not carry
        /// over to a postback. Button1_Click rebuilds it from the fields and from ViewState.
        /// </summary>
        mT_Special model = new mT_Special();
        ILog logger = LogManager.GetLogger("loginfo");
        int UserID;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)        //第一次浏览此页
            {
                
                BindDropDown();
                // "modify" needs a numeric id, since Convert.ToInt32 throws otherwise.
                if (Request["action"] != null)
                {
                    if (Request["action"].ToString() == "modify")
                    {
                        int id = Convert.ToInt32(Request["id"].ToString());
                        BindData(id);
                    }
                }
             

              
            }
        }

        void BindData(int id) 
        {
            model = dal.GetModel(id);
            txtSpecialName.Text = model.SpecialName;
            txtSpecialDir.Text = model.SpecialDir;
            Image1.ImageUrl = WelvaVan.CMS.Config.SysConfig.BasePath + "/" + model.PicUrl;
            // Keeping the stored path in view state lets a save without a new upload keep the
            // existing picture.
            ViewState["file"] = model.PicUrl;
        
        
        }
        void BindDropDown() 
        {

        }
        protected void ddlIsHide_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            model.SpecialName = txtSpecialName.Text;
            model.SpecialDir = txtSpecialDir.Text;
            // ChannelID and orders are fixed at 1 and 0 on every save, for adds and modifies
            // alike.
            model.ChannelID = 1;
            model.orders = 0;
            
            if (ViewState["file"] != null)
            {
                model.PicUrl = ViewState["file"].ToString();
            }
            try
            {

                // If action is missing, ToString throws; the catch below then shows that message.
                // An action other than add or modify saves nothing but still redirects.
                if (Request["action"].ToString() == "add")
                {
                    dal.Add(model);

                    message.Show(this, "专题添加成功！");
                }
                else if (Request["action"].ToString() == "modify")
                {
                    // Convert.ToString turns a missing view state entry into an empty string, so
                    // modifying a special that never had a picture stores an empty PicUrl.
                    model.PicUrl = Convert.ToString(ViewState["file"]);
                    model.SpecialID = Convert.ToInt32(Request["id"].ToString());
                    dal.Update(model);

                    message.Show(this, "专题修改成功！");
                }
                Response.Redirect("../Admin/SpecialList.aspx");
            }
            catch (Exception ee)
            {
                // A failed save leaves the user on the form, with the exception message in red.
                labinfo.Attributes["color"] = "red";
                labinfo.Text = ee.Message;
            }
        }

      
        /// <summary>
        /// Uploads the file from input file1 into files/{year}/{month}/. The month is not
        /// zero-padded, so March gives a folder named 3. Only gif, jpg, jpeg and swf extensions are
        /// accepted, with the limit 2048 and a random file name. UploadPath goes into
        /// ViewState["file"] so that the next save picks it up.
        /// </summary>
        protected void btUpoad_Click(object sender, EventArgs e)
        {
            File_Upload upload = new File_Upload();
            upload.UploadDir = "files/" + DateTime.Now.Year + "/" + DateTime.Now.Month + "/";
            upload.UploadFileExt = "gif|jpg|jpeg|swf";
            upload.UploadFileSize = 2048;
            upload.IsUseRandFileName = true;
            upload.Upload(this.Page, "file1");
            ViewState["url"] = upload.UploadDir;
            ViewState["pic_name"] = upload.UploadName;
            LogoUrl.Text = upload.UploadDir;
            LogoPicName.Text = upload.UploadName;
            labmsg.Text = upload.UploadResult;
            // The preview is built from ImgShowUrl plus UploadPath, while BindData builds it from
            // BasePath, "/" and PicUrl.
            Image1.ImageUrl = WelvaVan.CMS.Config.SysConfig.ImgShowUrl+ upload.UploadPath;
            ViewState["file"] = upload.UploadPath;
        }

        protected void btDel_Click(object sender, EventArgs e)
        {
        }
    }
}
