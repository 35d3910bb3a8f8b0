/*
 * Adds a slide record made of a title, a link URL, an order number and an uploaded JPEG.
 * btAdd_Click checks the order number and each posted file, saves accepted files under
 * files\<year>\<month> in the folder above this page, and puts the relative path of the last saved
 * file into the model's picurl. The model is then inserted with st_slide.Add and the browser goes
 * to the slide list m_slide_t.aspx. A rejected file ends the handler before the insert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using System.IO;

namespace evlatra.manager
{
    public class m_slide_add : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.HyperLink HyperLink1;
        protected System.Web.UI.WebControls.TextBox txtTitle;
        protected System.Web.UI.WebControls.TextBox txtLinkurl;
        protected System.Web.UI.WebControls.TextBox txtOrderid;
        protected System.Web.UI.WebControls.Button btAdd;
        protected System.Web.UI.WebControls.Label labMsg;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {

            }
        }

        private void BindData()
        {


        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
        #region btAdd_Click Action
        protected void btAdd_Click(object sender, System.EventArgs e)
        {
            WelvaVan.CMS.Model.mblog_slide blog_slide = new WelvaVan.CMS.Model.mblog_slide();
            blog_slide.title = txtTitle.Text.Trim();
            blog_slide.linkurl = txtLinkurl.Text.Trim();
            //upload  image

            // 获得上传的文件
            HttpFileCollection files = HttpContext.Current.Request.Files;
            // 可以同时上传多个文件
            System.Text.StringBuilder strB = new System.Text.StringBuilder();
            strB.Append("上传的文件分别是：" + "<hr color=red>");

            string fileName = "";
            string filepath = "";
            string fileMine = "";
            string fileext = "";


            try
            {
                // Convert.ToInt32 throws on empty or non-numeric input; the catch below shows it.
                blog_slide.orderid = Convert.ToInt32(txtOrderid.Text);
                // Files are checked in turn; the first one that is empty, not .jpg/.jpeg or over 1
                // MB shows an alert and returns without inserting anything, while files saved by
                // earlier passes stay on disk.
                for (int i = 0; i < files.Count; i++)
                {


                    HttpPostedFile file = files[i];
                    string fileExtension = Path.GetExtension(file.FileName);
                    // The file name is built from the current time, to the millisecond.
                    fileName = System.DateTime.Now.ToString("yyyyMMddHHmmssfff") + fileExtension;
                    // An empty file input still appears in Request.Files with ContentLength 0, so
                    // submitting without a picture lands in the else branch.
                    if (file.ContentLength > 0)
                    {
                        // ToLower makes the check case-insensitive, so a .JPG file passes.
                        if (fileExtension.ToLower() != ".jpg" && fileExtension.ToLower() != ".jpeg")
                        {
                            Response.Write("<script language>alert(\"文件类型必须是jpg,jpeg\");</script>");
                            return;
                        }
                        // 1024 * 1024 is 1,048,576 bytes; a file of exactly that size passes, one
                        // byte more is refused.
                        if (file.ContentLength > 1024 * 1024)
                        {
                            Response.Write("<script language>alert(\"文件大小的范围是1M以内，请重新选择\");</script>");
                            return;
                        }

                        strB.Append(fileName + "<br>");
                        string mapdir = Server.MapPath("../");
                        // The month is not zero-padded, so month 3 gives a folder named 3, not 03.
                        string pathdir = "files\\" + DateTime.Now.Year.ToString() + "\\" + DateTime.Now.Month.ToString();
                        string savepath = mapdir + pathdir;    //将文件保存到虚拟服务器目录
                        // The year and month folders are made before SaveAs writes into them.
                        FrameWork.Common.MyFile.CreateDirectory(savepath);
                        file.SaveAs(savepath + "\\" + fileName);
                        // filepath is replaced by each saved file, so with several uploads only
                        // the last one's path reaches picurl.
                        filepath = pathdir + "\\" + fileName;
                    }
                    else
                    {
                        Response.Write("<script language>alert(\"请选择一个363*157的图片\");</script>");
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the order number or from saving a file are shown in labMsg and end
                // the handler before the insert.
                labMsg.Text = ex.Message;
                return;
            }





            blog_slide.picurl = filepath;


            WelvaVan.CMS.SqlServerTask.st_slide dal = new WelvaVan.CMS.SqlServerTask.st_slide();
            try
            {
                dal.Add(blog_slide);
                Response.Redirect("m_slide_t.aspx");
            }
            catch (Exception ex)
            {
                labMsg.Attributes["style"] = "red";
                labMsg.Text = ex.Message;

            }
        }
        #endregion
    }
}
