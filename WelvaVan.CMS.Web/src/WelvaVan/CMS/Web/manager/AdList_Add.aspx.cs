/*
 * Adds or edits one advertisement and writes the script file that displays it. The action query
 * value ("add" or "modify") picks the mode, and id names the ad when modifying. The upload button
 * stores the uploaded file's path in ViewState["file"]. The save button reads that path back into
 * picurl, saves through ST_Adlist, then looks up the ad place's file name and writes a
 * document.writeln script with image or Flash markup into ../adjs/. Any exception during saving or
 * writing is shown in labinfo instead of redirecting.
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
    public class AdList_Add : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DropDownList ddlAdPlace;
        protected System.Web.UI.WebControls.DropDownList ddlType;
        protected System.Web.UI.WebControls.RadioButton rbpic;
        protected System.Web.UI.WebControls.RadioButton rbflash;
        protected System.Web.UI.WebControls.TextBox txtTitle;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox txturl;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Image Image1;
        protected System.Web.UI.WebControls.Button btUpoad;
        protected System.Web.UI.WebControls.Label labmsg;
        protected System.Web.UI.WebControls.Button btDel;
        protected System.Web.UI.WebControls.TextBox LogoUrl;
        protected System.Web.UI.WebControls.TextBox LogoPicName;
        protected System.Web.UI.WebControls.TextBox txtWidth;
        protected System.Web.UI.WebControls.TextBox txtHeight;
        protected System.Web.UI.WebControls.CheckBox cbCheck;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Label labinfo;

        int UserID;
        private string UserName="";
        private int departid=0;
        st_class blog_class = new st_class();
        st_article blog_post = new st_article();
        ILog logger = log4net.LogManager.GetLogger("loginfo");
        private ST_Adlist dal = new SqlServerTask.ST_Adlist();
        /// <summary>
        /// Filled by BindData when modifying; Button1_Click builds its own MT_Adlist instead of
        /// using this field.
        /// </summary>
        private MT_Adlist model = new MT_Adlist();

         protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        { 
            //绑定下列框
           BindDropDown();
            // The action parameter must be present: Request["action"] is null without it and
            // ToString throws.
            if(Request["action"].ToString() == "modify")
            {
                int id = Convert.ToInt32(Request["id"].ToString());
                BindData(id);
            }
        }
    }



    /// <summary>
    /// 绑定广告位
    /// </summary>
         private void BindDropDown()
        {
            sT_AdPlace adPlaceDal = new sT_AdPlace();
            int boardid = 1;
            System.Data.DataTable data = adPlaceDal.GetList("").Tables[0];
            // Adds a leading prompt item with value "0" before the places, with boardid as the
            // value and boardname as the text.
            FrameWork.Common.Controls.BindCtrl("0", "请选择...", "boardid", "boardname",
                data, ddlAdPlace);
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="id"></param>
        private void BindData(int id)
        {
            model = dal.GetModel(id);           
            // Setting SelectedValue needs the place to exist in the dropdown filled just above, so
            // BindDropDown must run first.
            ddlAdPlace.SelectedValue = model.boardid.ToString();
            txtTitle.Text = model.title;
            txturl.Text = model.url;
            Image1.ImageUrl = SysConfig.BasePath + "/" + model.picurl;
            txtWidth.Text = model.width.ToString();
            txtHeight.Text = model.height.ToString();
            // Keeps the stored picture path across postbacks; Button1_Click reads it back as
            // picurl.
            ViewState["file"] =model.picurl;
            
        }
    protected void ddlIsHide_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        MT_Adlist info = new MT_Adlist();
        ST_Adlist ad=new ST_Adlist();
        // The prompt item's value "0" converts to boardid 0; ddlType's value must also be numeric.
        info.boardid = Convert.ToInt32(ddlAdPlace.SelectedValue);
        info.Type = Convert.ToInt32(ddlType.SelectedValue);
        // If neither radio button is checked, isFlash keeps the model's default.
        if (rbpic.Checked == true)
        {
            info.isFlash = 0;
        }
        else
        {
            if (rbflash.Checked == true)
            {
                info.isFlash = 1;
            }
        }
        info.title = txtTitle.Text;
        info.url = txturl.Text;
        int width, height;
        // Blank or non-numeric input becomes null. For example, "300" gives 300 but "" gives null,
        // which prints as an empty width='' in the generated markup.
        info.width = int.TryParse(txtWidth.Text, out width) ? width : (int?)null;
        info.height = int.TryParse(txtHeight.Text, out height) ? height : (int?)null;
        if (ViewState["file"] != null)
        {
            info.picurl =ViewState["file"].ToString();
        }
        int retvalue = 0;
        try
        {
            if(Request["action"].ToString()=="add")
            {
            ad.Add(info);
           message.Show(this, "信息添加成功！");
            }
            else if(Request["action"].ToString()=="modify")
            {
            info.id = int.Parse(Request["id"].ToString());
             // In modify mode the path is taken from ViewState without a null check, so it depends
             // on BindData or an upload having set it.
             info.picurl = ViewState["file"].ToString();            
            ad.Update(info);
           message.Show(this, "信息修改成功！");  
            }
             //硬编码写入广告文件
                         sT_AdPlace adPlaceDal=new sT_AdPlace();
                        // Reads the target script file name from the selected place's row; Rows[0]
                        // needs the place to exist.
                        System.Data.DataTable data= adPlaceDal.GetList(" boardid=" + info.boardid).Tables[0];
                        //得到文件名
                        string filename= data.Rows[0]["filename"].ToString();
                        //广告js路径
                        string adJsDir = Server.MapPath("../adjs/");
                        // Makes sure the ../adjs/ folder exists before the write below.
                        FrameWork.Common.MyFile.CreateDirectory(adJsDir);
                        string strFileName = adJsDir + filename;
                        string fileContent="";
                         if (rbpic.Checked == true)
        {                           
            // Attributes use single quotes because the whole string is later placed inside a
            // double-quoted document.writeln call.
            fileContent = "<a href='" + info.url + "' target='_blank'><img src='" + info.picurl + "' width='" + info.width + "' height='" + info.height + "' border='0' alt=''></a>";           
        }
        else
        {
            if (rbflash.Checked == true)
            {             
                  fileContent = "<embed src='" + info.picurl + "' quality='high' pluginspage='http://www.macromedia.com/go/getflashplayer' type='application/x-shockwave-flash' width='" + info.width + "' height='" + info.height + "'></embed>";
             
            }
        }
        // Produces a script that, when included on a page, writes the ad markup in place.
        string _fileContent = "document.writeln(\"" + fileContent + "\")";
        MyFile.WriteFile(strFileName, _fileContent);

        // Reached only after a successful save and file write.
        Response.Redirect("Adlist.aspx");
           
        }
        catch (Exception ex)
        {
            labinfo.Attributes["color"] = "red";
            labinfo.Text = ex.Message;
        }

    }
    protected void btUpoad_Click(object sender, EventArgs e)
    {
        FrameWork.Common.File_Upload upFile = new FrameWork.Common.File_Upload();
        // Files go into a folder per year and month, and the month is not zero-padded (month 5
        // gives "5").
        upFile.UploadDir = "files/" + DateTime.Now.Year + "/" + DateTime.Now.Month + "/";
        // The allowed extensions are separated by "|", and swf is allowed for Flash ads.
        upFile.UploadFileExt = "gif|jpg|jpeg|swf";
        upFile.UploadFileSize = 2048;
        //随机文件名
        upFile.IsUseRandFileName = true;

        // "file1" is the name of the posted file input that File_Upload reads.
        upFile.Upload(this.Page, "file1");
        ViewState["url"] = upFile.UploadDir;
        ViewState["pic_name"] = upFile.UploadName;
        LogoUrl.Text = upFile.UploadDir;
        LogoPicName.Text = upFile.UploadName;
        labmsg.Text = upFile.UploadResult;
        Image1.ImageUrl = SysConfig.ImgShowUrl + upFile.UploadPath;
        // This path is what the save button stores as the ad's picurl.
        ViewState["file"] = upFile.UploadPath;

    }

    //删除图片
       protected void btDel_Click(object sender, EventArgs e)
        {
          
        }
    }
}
