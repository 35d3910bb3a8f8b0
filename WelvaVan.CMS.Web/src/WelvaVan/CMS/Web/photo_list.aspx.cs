/*
 * Admin list of photo albums: it pages t_photoAlbums rows twelve at a time into a DataList through
 * a pager. On request it deletes an album together with its image file. Each bind reads the
 * pager's current index, so the page-change and delete handlers simply call BindData again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.SqlServerTask;

namespace WelvaVan.CMS.Web
{
    /// <summary>
    /// Date:2008-3-29
    /// Desc:列出所有相册
    /// </summary>
    public class photo_list : System.Web.UI.Page
    {
        protected HtmlForm Form2;
        protected DataList DataList1;
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;

        string UserName = "";
        st_photoAlbums dal = new st_photoAlbums();
        st_photo dalphoto = new st_photo();

        sCommon Common = new sCommon();
        private int PageSize;
        private int RecordCount;
        protected void Page_Load(object sender, EventArgs e)
        {
            //取得当前操作用户
            if (HttpContext.Current.User.Identity.Name != null && HttpContext.Current.User.Identity.Name != string.Empty)
            {
                UserName = HttpContext.Current.User.Identity.Name;
            }
            // Set on every request, before the postback check, because the field starts at 0 on
            // each new page instance and BindData also needs it on postbacks.
            this.PageSize = 12;
            if (!this.Page.IsPostBack)
            {
                BindData();
                AspNetPager1.PageSize = this.PageSize;
                AspNetPager1.GroupingText = "";
                AspNetPager1.PrevPageText = "上一页";
                AspNetPager1.NextPageText = "下一页";
                AspNetPager1.FirstPageText = "首页";
                AspNetPager1.LastPageText = "尾页";
                AspNetPager1.ShowInputBox = Wuqi.Webdiyer.ShowInputBox.Always;
                AspNetPager1.CurrentPageIndex = 1;
                AspNetPager1.AlwaysShow = true;
            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            string strWhere = "1=1";
            // The always-true filter "1=1" fetches every album; RecordCount comes back by ref and
            // sizes the pager.
            DataSet ds = Common.GetListPage("t_photoAlbums", "id", "*", true, strWhere, ref RecordCount, PageSize, AspNetPager1.CurrentPageIndex);
            DataList1.DataSource = ds;
            DataList1.DataBind();
            AspNetPager1.RecordCount = RecordCount;
        }
        protected void DataList1_ItemDataBound(object sender, DataListItemEventArgs e)
        {

        }

        protected void DataList1_ItemCommand(object source, DataListCommandEventArgs e)
        {

        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent is empty, so this only forwards to the base page initialization.
        /// </summary>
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

        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            BindData();
        }




        protected void DataList1_DeleteCommand(object source, DataListCommandEventArgs e)
        {
            int ID = (int)DataList1.DataKeys[e.Item.ItemIndex];
            DataSet dss = dal.GetList("id=" + "" + ID + "");
            // The file is removed only when fname is non-empty. The path joins the application's
            // physical root, the row's filepath and fname, separated by slashes.
            if (dss.Tables[0].Rows[0]["fname"].ToString() != "")
            {
                string filePath;
                filePath = Server.MapPath(Request.ApplicationPath) + "/" + dss.Tables[0].Rows[0]["filepath"].ToString() + "/" + dss.Tables[0].Rows[0]["fname"].ToString();//删除图片
                FrameWork.Common.MyFile.FileDelete(filePath);
            }
            // Deletes the album row, then calls the photo store's Delete with the same album id,
            // then rebinds the list.
            dal.Delete(ID);
            dalphoto.Delete(ID);
            BindData();
        }

        protected void DataList1_ItemCreated(object sender, DataListItemEventArgs e)
        {
            ListItemType lit = e.Item.ItemType;
            if (lit == ListItemType.Item || lit == ListItemType.AlternatingItem)
            {
                LinkButton btn = (LinkButton)e.Item.FindControl("lkDel");
                // If the user cancels the confirm dialog, the link's postback is cancelled and
                // DeleteCommand does not run.
                btn.Attributes.Add("onclick", "return confirm('确定要删除此相册及其相册下的所有照片吗？')");
            }
        }
    }
}
