/*
 * Lets an admin create or edit a special record. On the first request with action=modify, the
 * existing record is loaded into the text boxes and the image preview, and its picture path is
 * kept in ViewState["file"]. The upload button stores a new image and replaces that ViewState
 * path. The save button builds the model from the form and the saved path, calls Add or Update
 * according to the action query value, and then redirects to SpecialList.aspx.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FrameWork.Common;

namespace WelvaVan.CMS.Web.Admin
{
	/// <summary>
	/// Special_Add 的摘要说明。
	/// </summary>
	public class Special_Add : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form2;
		protected System.Web.UI.WebControls.TextBox txtSpecialName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.TextBox txtSpecialDir;
		protected System.Web.UI.WebControls.TextBox txtSpecialTemplate;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Button btUpoad;
		protected System.Web.UI.WebControls.Label labmsg;
		protected System.Web.UI.WebControls.Button btDel;
		protected System.Web.UI.WebControls.TextBox LogoUrl;
		protected System.Web.UI.WebControls.TextBox LogoPicName;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label labinfo;

		public Special_Add()
		{
		}
		
		private int UserID;
		private string UserName="";
		private int departid=0;
		/// <summary>
		/// A new data object and a new model are created on every request, so on a postback the
		/// model starts empty until Button1_Click fills it from the form.
		/// </summary>
		private WelvaVan.CMS.SqlServerTask.sT_Special dal=new WelvaVan.CMS.SqlServerTask.sT_Special();
		private WelvaVan.CMS.Model.mT_Special model=new WelvaVan.CMS.Model.mT_Special();
		private log4net.ILog logger =log4net.LogManager.GetLogger("loginfo");

		protected void Page_Init(object sender, System.EventArgs e)
		{
			// UserName is set only when the signed-in identity has a non-empty name; otherwise it
			// keeps its empty default.
			if(System.Web.HttpContext.Current.User.Identity.Name!=null && System.Web.HttpContext.Current.User.Identity.Name!=string.Empty)
			{
				UserName=System.Web.HttpContext.Current.User.Identity.Name;
			}
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{

			// Binding happens only on the first request; on postbacks the text boxes keep their
			// posted values.
			if(!this.Page.IsPostBack)
			{
				BindDropDown();
				if(Request["action"]!=null)
				{
					if(Request["action"].ToString()=="modify")
					{
						// A missing id throws on ToString, and a non-numeric id throws in
						// Convert.ToInt32, before BindData runs.
						int id=Convert.ToInt32(Request["id"].ToString());
						BindData(id);
					}
				}
			}
		}

		private void BindData(int id)
		{
			model=dal.GetModel(id);
			txtSpecialName.Text=model.SpecialName;
			txtSpecialDir.Text=model.SpecialDir;
			txtSpecialTemplate.Text=model.SpecialTemplate;

			// The preview URL joins BasePath, a slash and the stored relative path; for example,
			// "/cms" and "pic.jpg" give "/cms/pic.jpg".
			Image1.ImageUrl=WelvaVan.CMS.Config.SysConfig.BasePath+"/"+model.PicUrl;
			// The picture path is carried across postbacks in ViewState so that saving keeps it
			// even when no new file is uploaded.
			this.ViewState["file"]=model.PicUrl;
		}

		private void BindDropDown()
		{
		}

		protected void ddlIsHide_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		protected void Button1_Click(object sender, System.EventArgs e)
		{
			model.SpecialName=txtSpecialName.Text;
			model.SpecialDir=txtSpecialDir.Text;
			// ChannelID and orders are fixed at 1 and 0 for every save from this page.
			model.ChannelID=1;
			model.orders=0;
			model.SpecialTemplate=txtSpecialTemplate.Text;
			if(this.ViewState["file"]!=null)
			{
				model.PicUrl=this.ViewState["file"].ToString();
			}

			try
			{
				// The action query value chooses the operation: "add" inserts and "modify" updates
				// the row named by id. Any other value saves nothing but still redirects.
				if(Request["action"].ToString()=="add")
				{
					dal.Add(model);
					FrameWork.Common.message.Show(this,"专题添加成功！");
				}
				else if(Request["action"].ToString()=="modify")
				{
					// Convert.ToString turns a missing ViewState entry into an empty string, so
					// modifying without a picture stores an empty PicUrl.
					model.PicUrl=Convert.ToString(this.ViewState["file"]);
					model.SpecialID=Convert.ToInt32(Request["id"].ToString());
					dal.Update(model);
					FrameWork.Common.message.Show(this,"专题修改成功！");
				}
				Response.Redirect("SpecialList.aspx");
			}
			catch(Exception ex)
			{
				// Errors from the data layer or from reading the query string are shown in red in
				// labinfo instead of redirecting.
				labinfo.Attributes["color"]="red";
				labinfo.Text=ex.Message;
			}
		}

		protected void btUpoad_Click(object sender, System.EventArgs e)
		{
			File_Upload upload= new File_Upload();
			// Files go into a folder per year and month, and the numbers are not zero-padded, so
			// month five gives a folder named 5.
			upload.UploadDir="files/" +DateTime.Now.Year+"/"+DateTime.Now.Month+"/";
			// Allowed extensions are separated by "|". Random file names keep uploads with the
			// same name from colliding in one folder.
			upload.UploadFileExt="gif|jpg|jpeg|swf";
			upload.UploadFileSize=2048;
			upload.IsUseRandFileName = true;
			// The posted file is read from the form input named "file1".
			upload.Upload(this.Page,"file1");
			this.ViewState["url"]=upload.UploadDir;
			this.ViewState["pic_name"]=upload.UploadName;

			LogoUrl.Text=upload.UploadDir;
			LogoPicName.Text=upload.UploadName;
			labmsg.Text=upload.UploadResult;

			// The preview here uses ImgShowUrl, while BindData uses BasePath. Storing UploadPath
			// in ViewState["file"] makes the next save write this path.
			Image1.ImageUrl=WelvaVan.CMS.Config.SysConfig.ImgShowUrl+upload.UploadPath;
			this.ViewState["file"]=upload.UploadPath;
		}
		protected void btDel_Click(object sender, System.EventArgs e)
		{
		}		
	}
}
