/*
 * Adds a slide from a title, link, order number and an uploaded JPEG. btAdd_Click checks and saves
 * every posted file under files\{year}\{month} beside the site root and keeps the relative path of
 * the last one saved. It then stores the slide through st_slide before returning to the slide
 * list. A rejected file stops the whole add with an alert.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FrameWork.Common;
using System.Text;
using obvirio.manager;
using WelvaVan.CMS.Model;
using WelvaVan.CMS.SqlServerTask;

namespace evlatra.manager
{
	public class m_slide_modify : System.Web.UI.Page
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
			if (!Page.IsPostBack)
			{
			}
		}

		private void BindData()
		{
			
		}

		#region Web 窗体设计器生成的代码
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

		protected void btAdd_Click(object sender, System.EventArgs e)
		{
			mblog_slide slide = new mblog_slide();
			
			slide.title=txtTitle.Text.Trim();
			slide.linkurl=txtLinkurl.Text.Trim();
			int orderid;
			// A blank or non-numeric order value leaves orderid at 0.
			int.TryParse(txtOrderid.Text, out orderid);
			slide.orderid=orderid;
            //图片上传

            HttpFileCollection myfiles = System.Web.HttpContext.Current.Request.Files;

            StringBuilder info = new StringBuilder();
            info.Append("上传的文件分别是：<hr color=red>");

			string myfilename="";
			string fname="";
			string savepath="";
			string saveFile="";
			try
			{
				
                // Each file must be non-empty, end in .jpg or .jpeg in any letter case, and be at
                // most 1048576 bytes. The first file failing a check ends the request, but files
                // saved before it stay on disk.
                for (int i = 0; i < myfiles.Count; i++)
                {
                    HttpPostedFile myfile = myfiles[i];
                    string fileExtension= System.IO.Path.GetExtension(myfile.FileName);
                    // The saved name is the current time to the millisecond plus the original
                    // extension; the uploaded file's own name is not kept.
                    myfilename = System.DateTime.Now.ToString("yyyyMMddHHmmssfff")+fileExtension;

                    if (myfile.ContentLength > 0)
                    {
                        if (fileExtension.ToLower() != ".jpg" & fileExtension.ToLower() != ".jpeg")
                        {
                            Response.Write("<script language>alert(\"文件类型必须是jpg,jpeg\");</script>");
                            return;
                        }

                        if (myfile.ContentLength >1048576)
                        {
                            Response.Write("<script language>alert(\"文件大小的范围是1M以内，请重新选择\");</script>");
                            return;
                        }
                        info.Append(@"" + myfilename + "<br>");

                        //上传的路径文件夹
                        string rootdir = Server.MapPath("../");

                        //保存的路径
                        savepath = "files\\" + DateTime.Now.Year.ToString() + "\\" + DateTime.Now.Month.ToString();
                        //保存的文件物理路径
                        saveFile = rootdir + savepath;
                        // The month is not zero-padded, so month 3 goes to folder 3; the folder is
                        // created before the file is saved into it.
                        FrameWork.Common.MyFile.CreateDirectory(saveFile);

                        myfile.SaveAs(saveFile + "\\" + myfilename);

                        // fname is overwritten for each file, so with several files only the last
                        // path reaches picurl. With no files at all it stays empty and the slide
                        // is added with no picture.
                        fname = savepath + "\\" + myfilename;
                    }
                    else
                    {
                        Response.Write("<script language>alert(\"请选择一个363*157的图片\");</script>");
                        return;
                    }
                }
			}catch(Exception ex)
			{
				labMsg.Text=ex.Message;
				return;
			}

			slide.picurl=fname;

            st_slide dal = new st_slide();
			try
			{
				dal.Add(slide);
				// The redirect happens only after Add returns; an exception from Add is shown in
				// red in labMsg.
				Response.Redirect("m_slide_t.aspx");
			}
			catch(Exception ex)
			{
				labMsg.Attributes["style"]="color:red";
				labMsg.Text=ex.Message;
			}
		}
	}
}
