/*
 * Adds photos to one album in two steps and lists the album's existing photos. Each btUpload click
 * saves one image and appends a row of title, content, folder and file name to a DataTable kept in
 * Session["dt"]. Button1 then inserts one t_photo record per row for the request's albumsid,
 * clears the session table and redirects back. BindData shows the newest 30 photos of the album in
 * dl1, and deleting one removes its file from disk before its record. The session table is shared
 * by every page the same user opens in that session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WelvaVan.CMS.IDbTask;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Model;
using FrameWork.Common;
using WelvaVan.CMS.Config;
namespace WelvaVan.CMS.Web
{
    public partial class photo_add : System.Web.UI.Page
    {
        public string UserName = "";
        public string basepath = "";
       private  st_photo dal=new st_photo();
       /// <summary>
       /// Read from the request on every load, postbacks included, because BindData and the delete
       /// handler both need it.
       /// </summary>
       public string albumsid = "";
        private int RecordCount = 0;
        private int PageCount = 0;
        /// <summary>
        /// BindData always asks for page 1, so at most 30 photos are listed.
        /// </summary>
        int PageSize = 30;
        protected void Page_Load(object sender, EventArgs e)
        {
            basepath = SysConfig.BasePath;
            if (HttpContext.Current.User.Identity.Name != null && HttpContext.Current.User.Identity.Name != string.Empty)
            {
                UserName = HttpContext.Current.User.Identity.Name;
            }
            // Title is prefilled once and HTML-decoded, since the redirect after saving passes it
            // back in the query string.
            if (!Page.IsPostBack && Request["title"] != null)
            {
                txtTitle.Text = Server.HtmlDecode(Request["title"].ToString());

            }
            if (Request["albumsid"] != null)
            {
                albumsid = Request["albumsid"].ToString();
            }
            if (!Page.IsPostBack)
            {
            
                BindData(albumsid);
                
            }
        }

        protected override void OnInit(EventArgs e)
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


        protected void Button1_Click(object sender, EventArgs e)
        {
            mt_photo model = new mt_photo();

            model.IpAddress = Request.UserHostAddress;
            model.type = 2;
            // albumsid must be numeric here; a missing value makes ToString throw before any row
            // is saved.
            model.AlbumsID = Convert.ToInt32(Request["albumsid"].ToString());
            // The cast gives null when no upload has happened in this session, and the loop is
            // then skipped.
            DataTable dtTable = (DataTable)Session["dt"];

            // One model object is reused for every row; each pass overwrites its four row fields
            // before Add, so each record gets its row's values plus the shared IP, type and album
            // id.
            if (dtTable != null)
            foreach (DataRow dr in dtTable.Rows)
            {
                model.Title = dr["title"].ToString();
                model.Content = dr["content"].ToString();
                model.fname = dr["pic_name"].ToString();
                model.filepath = dr["url"].ToString();
                int img =dal.Add(model);
            }
            // Clearing the table after saving keeps the next batch from repeating these rows.
            Session["dt"] = null;
            labmsg.Attributes["color"] = "red";
            labmsg.Text = "你的照片已经发表成功!";

            // Redirect ends the request, so the label text just set is not shown; the query
            // carries the album id and title into the next round.
            Response.Redirect("photo_add.aspx?AlbumsID=" + model.AlbumsID + "&title=" + Request["title"] + "");
        }
       
        private void BindData(string albumsid)
        {

            st_photo bll = new st_photo();
          
            int aid;
            // A missing or non-numeric albumsid parses to 0, and only the parsed integer reaches
            // the SQL text.
            int.TryParse(albumsid, out aid);
            string tagWhere = " where albumsid=" + aid;
            sCommon scom = new sCommon();


            // Asks sCommon for page 1 of size 30 ordered by id descending; RecordCount and
            // PageCount come back by ref.
            DataSet dt = scom.GetListPage("id", "*", "t_photo " + tagWhere, " order by id desc", PageSize, 1, ref RecordCount, ref PageCount);




            dl1.DataSource = dt;
            dl1.DataBind();

            st_photoAlbums bll1=new st_photoAlbums();
            DataSet ds = bll1.GetList("id="+aid+"");
            if (ds.Tables[0].Rows.Count>0)
            {
                
            }

        }





        protected void btUpload_Click(object sender, EventArgs e)
        {
            FrameWork.Common.File_Upload upload = new File_Upload();
            // Same year/month folder scheme as the album page, e.g. March gives files/<year>/3/.
            upload.UploadDir = "files/" + System.DateTime.Now.Year + "/" + System.DateTime.Now.Month + "/";
            upload.UploadFileExt = "gif|jpg|jpeg";
            upload.UploadFileSize = 512;//K
            upload.IsUseRandFileName = true;
            upload.Upload(this.Page, "file1");
            this.ViewState["url"] = upload.UploadDir;
            this.ViewState["pic_name"] = upload.UploadName;;
            this.ViewState["content"]=txtContent.Text;
            labmsg.Text = upload.UploadResult;

            string file1 = SysConfig.ImgShowUrl + upload.UploadDir + upload.UploadThumbName;


            // Title and content are taken from the text boxes at upload time, so each photo keeps
            // what was typed before its own upload.
            BuildDT(txtTitle.Text,txtContent.Text,upload.UploadDir, upload.UploadName);
            DataTable dtTable = (DataTable)Session["dt"];
            // The preview list shows every row queued in the session so far, not only this upload.
            dlPhotoList.DataSource = dtTable;
            dlPhotoList.DataBind();

            
        }


        /// <summary>
        /// Appends one row to the session table, creating it with four text columns on first use,
        /// and returns the table now held in session; e.g. the third upload of a batch leaves a
        /// table of three rows.
        /// </summary>
        private DataTable BuildDT(string title, string content,string url, string pic_name)
        {
            DataRow dr;
            DataTable dtTable;

            if (Session["dt"] != null)
            {
                dtTable = (DataTable)Session["dt"];
                dr = dtTable.NewRow();
                dr["title"] = title;
                dr["content"] = content;
                dr["url"] = url;
                dr["pic_name"] = pic_name;
                dtTable.Rows.Add(dr);
                Session["dt"] = dtTable;
            }
            else
            {
                dtTable = new System.Data.DataTable("newtable");
                dtTable.Columns.Add("title");
                dtTable.Columns.Add("content");
                dtTable.Columns.Add("url");
                dtTable.Columns.Add("pic_name");
                dr = dtTable.NewRow();
                dr["title"] = title;
                dr["content"] = content;
                dr["url"] = url;
                dr["pic_name"] = pic_name;
                dtTable.Rows.Add(dr);
                Session["dt"] = dtTable;
            }

            return (DataTable)Session["dt"];

        }

       


        /// <summary>
        /// Runs for every created item and adds a delete confirm to data items only.
        /// </summary>
        protected void dl1_ItemCreated(object sender, DataListItemEventArgs e)
        {
            switch (e.Item.ItemType)
            {
                //像普通项和交替项添加删除确认
                case (ListItemType.Item):
                case (ListItemType.AlternatingItem):
                    LinkButton delbtn = (LinkButton)e.Item.FindControl("lkDel");
                    delbtn.Attributes.Add("onclick", "return confirm('确定要删除该照片吗？')");
                    break;
            }
        }

        protected void dl1_DeleteCommand(object source, DataListCommandEventArgs e)
        {
            st_photo bll = new st_photo();
           
            // The clicked item's DataKey must unbox to int, which holds when the key column is an
            // integer id.
            int id = (int)dl1.DataKeys[e.Item.ItemIndex];
            DataSet ds = bll.GetList("id=" + id + "");
            // Needs the id to still have a row; an empty result makes Rows[0] throw before
            // anything is deleted.
            if (ds.Tables[0].Rows[0]["fname"].ToString()!="")
            {
                // Physical path is application root, stored folder and file name joined by
                // slashes; only rows with a file name touch the disk.
                string filePath =
                Server.MapPath(Request.ApplicationPath) + "/" + ds.Tables[0].Rows[0]["filepath"].ToString() + "/" + ds.Tables[0].Rows[0]["fname"].ToString();
                MyFile.FileDelete(filePath);
                }
            //删除图片数据库记录
            bll.DeletePhoto(id);
            // Rebinds with the albumsid read in Page_Load.
            BindData(albumsid);
        }

    }
}
