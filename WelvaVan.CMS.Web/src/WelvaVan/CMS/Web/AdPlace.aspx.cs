/*
 * Lists rows of t_adplace a page at a time in a DataList with a pager, and lets the user add,
 * edit, delete and bulk-process them. Every handler ends by calling BindData with the filter from
 * QueryStr, so the list and pager follow the current page index and keyword. Row commands and the
 * bulk dropdown also reach the article and class tables through dal and classDal: they set a check
 * flag, or fill a content template and save it as a static page in a per-class, per-month folder
 * under ../html/. After a page is written, its relative path is stored back on the article. Before
 * any directory is created or file written, IsInsideHtmlFolder checks that the target resolves
 * inside the html root.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.IO;
using WelvaVan.CMS.Model;
using WelvaVan.CMS.SqlServerTask;

using WelvaVan.CMS.Template;

using FrameWork.Common;
using log4net;
using log4net.Config;

namespace WelvaVan.CMS.Web
{
    public partial class AdPlace : System.Web.UI.Page
    {
        /// <summary>
        /// Used both as the row count per query in BindData and as the pager's PageSize, so the
        /// pager's page links stay in step with the rows returned.
        /// </summary>
        int PageSize = 10;
        string UserName = "";
        /// <summary>
        /// RecordCount and PageCount are filled by ref from GetListPage on each bind; only
        /// RecordCount is passed on to the pager.
        /// </summary>
        int RecordCount;
        int PageCount;
        int UserID;
        /// <summary>
        /// dal serves article lookups, check flags and stored file names, and classDal resolves a
        /// class id to its classdir; ad-place rows themselves go through new sT_AdPlace instances.
        /// </summary>
        st_article dal = new st_article();
        st_class classDal = new st_class();
        private ILog logger = LogManager.GetLogger("loginfo");
        protected void Page_Load(object sender, EventArgs e)
        {
            // Anonymous requests leave UserName as the empty string.
            if (System.Web.HttpContext.Current.User.Identity.Name != null && System.Web.HttpContext.Current.User.Identity.Name != string.Empty)
            {
                UserName = System.Web.HttpContext.Current.User.Identity.Name;
            }
            logger.Info("okoko");
            // Binding here happens only on the first request; on postbacks each event handler
            // rebinds after doing its work, so the list is not queried twice.
            if (!this.Page.IsPostBack)
            {
                // BindData runs before the pager's PageSize and CurrentPageIndex are assigned
                // below, so this first query uses the pager's values as they are at this point.
                BindData(QueryStr());
                AspNetPager1.PageSize = PageSize;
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
            this.DataList1.ItemCommand += new System.Web.UI.WebControls.DataListCommandEventHandler(this.DataList1_ItemCommand);
            this.DataList1.ItemDataBound += new DataListItemEventHandler(DataList1_ItemDataBound);
        }
        #endregion
        private void BindData(string sql)
        {
            sCommon sc = new sCommon();
            // Asks sCommon for one page keyed on boardid, all columns, from t_adplace plus the
            // where clause, newest boardid first; for example page index 3 with PageSize 10
            // requests the third block of ten rows.
            DataSet ds = sc.GetListPage("boardid", "*", "t_adplace " + sql, "order by boardid desc", PageSize, AspNetPager1.CurrentPageIndex, ref RecordCount, ref PageCount);
            DataList1.DataSource = ds;
            DataList1.DataBind();
            int count = ds.Tables[0].Rows.Count;
            // The pager builds its page links from RecordCount and PageSize, so 23 records at 10
            // per page give 3 pages.
            AspNetPager1.RecordCount = RecordCount;
        }

        #region DataList事件
        /*--------------------DataList1_ItemDataBound--------------------
         *
         * 此事件用来动态绑定新闻类目名称
         * 
         * -------增加样式-----------*/
        protected void DataList1_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            //判断数据项是否是数据行，DataList分项类型
            if ((e.Item.ItemType == ListItemType.Footer))
            {

            }
        }
        //使用dr的ID作为查询字段
        protected void DataList1_ItemCommand(object source, DataListCommandEventArgs e)
        {
            // "Move" is tested before the ItemIndex guard, so it also reacts to header or footer
            // items; it only writes an alert script into the response.
            if (e.CommandName == "Move")
            {
                Response.Write("<script language='javascript'>alert('参数错误');</script>");
            }
            else if ((e.Item.ItemIndex != -1) && (e.CommandName == "up"))
            {
                // Header and footer items have ItemIndex -1, so the guard above keeps them away
                // from DataKeys; the cast needs the list's key field to be an int column.
                int Id = (int)DataList1.DataKeys[e.Item.ItemIndex];
                DataRowView dr = (DataRowView)e.Item.DataItem;
                // Rows[0] throws when no article has this id.
                DataSet ds = dal.GetList("id=" + Id);
                int orderid = Convert.ToInt32(ds.Tables[0].Rows[0]["orderid"].ToString());
                BindData(QueryStr());

            }
            else if (e.Item.ItemIndex != -1 && e.CommandName == "modify")
            {
                // The row's key becomes the boardid to update, and the new values come from the
                // text boxes inside that same row's template.
                int boardid = (int)DataList1.DataKeys[e.Item.ItemIndex];
                DataRowView dr = (DataRowView)e.Item.DataItem;
                // FindControl returns null if the row template lacks these ids, and reading .Text
                // below would then throw.
                TextBox txtBoardName = (TextBox)e.Item.FindControl("txtBoardName");
                TextBox txtFileName = (TextBox)e.Item.FindControl("txtFileName");
                mT_AdPlace m = new mT_AdPlace();
                m.boardid = boardid;
                m.BoardName = txtBoardName.Text;
                m.FileName = txtFileName.Text;
                sT_AdPlace s = new sT_AdPlace();
                s.Update(m);
                BindData(QueryStr());
            }
            else if ((e.Item.ItemIndex != -1) && (e.CommandName == "build"))
            {
                // Builds one static page: article id gives classid, classid gives classdir, and
                // the template is filled and written under ../html/.
                int Id = (int)DataList1.DataKeys[e.Item.ItemIndex];
                DataRowView dr = (DataRowView)e.Item.DataItem;
                DataSet ds = dal.GetList("id=" + Id);
                int classid = Convert.ToInt32(ds.Tables[0].Rows[0]["classid"]);
                 ds = classDal.GetList("classid=" + classid);
                string classdir = ds.Tables[0].Rows[0]["classdir"].ToString();
                string path = Server.MapPath("../themes/test/html/content.htm");
                // Year and month are appended with no separator or zero padding, so classdir
                // "news/" in month 3 gives "news/" followed by the four year digits and then "3".
                string savepath = Server.MapPath("../html/" + classdir + DateTime.Now.Year + DateTime.Now.Month + "/");
                // If classdir makes the path resolve outside the html root, no folder or file is
                // written, but the list is still rebound.
                if (IsInsideHtmlFolder(savepath))
                {
                    MyFile.CreateDirectory(savepath);
                    string filename = savepath + Id + ".htm";
                    string strContent = MyFile.ReadFile(path);
                    // Engine.replaceContent receives the template text with the article id and
                    // class id, and its result is what gets written.
                    strContent = Engine.replaceContent(strContent, Id.ToString(), classid.ToString());
                    // The path is stored only when WriteFile reports success; it is relative to
                    // the site root, without the leading "../".
                    if (MyFile.WriteFile(filename, strContent))
                    {
                        string filename1 = "html/" + classdir + DateTime.Now.Year + DateTime.Now.Month + "/" + Id + ".htm";
                        dal.UpdateFileName(Id.ToString(),filename1);
                    }
                }
                BindData(QueryStr());
            }
        }

        /*---------------GetPassed------------
         * 
         * 
         * 获取是否已审核----
         * 
         * -----------------------------*/
        public string GetPassed(string Passed)
        {
            // Only the string "0" maps to 已审核; every other value, null included, maps to 未审核.
            return Passed == "0" ? "已审核" : "未审核";
        }

        private bool IsInsideHtmlFolder(string dir)
        {
            // A trailing separator is forced onto the root so a sibling folder sharing the prefix,
            // such as "htmlx", does not pass the StartsWith test.
            string root = Path.GetFullPath(Server.MapPath("../html/"));
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            // GetFullPath collapses ".." segments first, so "../html/../x/" resolves outside the
            // root and returns false; the comparison ignores case.
            string full = Path.GetFullPath(dir);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
       
        /*--------------DataList1_DeleteCommand------------
         *
         * 删除指定的文章
         * 
         *----------*/
        protected void DataList1_DeleteCommand(object source, DataListCommandEventArgs e)
        {
            // There is no ItemIndex guard here, so this handler expects to be raised from a data
            // row.
            int Id = (int)DataList1.DataKeys[e.Item.ItemIndex];
            new sT_AdPlace().Delete(Id);//删除
            BindData(QueryStr());
        }

        /*----------------DataList1_ItemCreated-------------
         *
         * 增加删除提示
         * 
         *----------*/
        protected void DataList1_ItemCreated(object sender, DataListItemEventArgs e)
        {
            switch (e.Item.ItemType)
            {
                case ListItemType.Item:
                case ListItemType.AlternatingItem:

                    LinkButton delb = (LinkButton)e.Item.FindControl("lkDel");
                    // The browser's confirm returns false when the user cancels, which stops the
                    // delete postback.
                    delb.Attributes.Add("onclick", "return confirm('确定要删除这篇文章吗？')");

                    break;
            }
        }
        #endregion

        #region AspNetPager1绑定
        /*-------------AspNetPager1变更页面时的处理事件----------
         * 
         * 绑定AspNetPager1分页控件
         * 
         *-----------------*/
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            // The pager has already moved to the new CurrentPageIndex when this runs, so rebinding
            // fetches that page.
            BindData(QueryStr());
        }
        #endregion

        protected void DataList1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        #region[搜索]
        protected void btnQuery_Click(object sender, EventArgs e)
        {
            //根据条件重新绑定新闻
            BindData(QueryStr());
        }
        /*---------------query-------------
     * 
     * 生成sql查询语句---
     * 
     *------------------*/
        private string QueryStr()
        {
            StringBuilder sb = new StringBuilder();
            // "1=1" lets every later condition be appended with " and".
            sb.Append(" where 1=1");
            //按标题查询
                    if (txtKeyWord.Text.Trim() != "")
                    {
                        // Single quotes are doubled so the keyword stays inside the SQL string
                        // literal; it is a prefix match, so "abc" becomes title like 'abc%'.
                        sb.Append(" and title like '" + txtKeyWord.Text.Trim().Replace("'", "''") + "%'");
                    }

            return sb.ToString();
        }
        #endregion
        //operations
        protected void btOK_Click(object sender, EventArgs e)
        {
                // Each operation value picks a branch, and value "0" does nothing.
                if (ddloperation.SelectedValue == "0")
                {
                    
                }
                else if (ddloperation.SelectedValue == "1")
                {
                    // At most 50 keys fit, so a 51st checked row throws IndexOutOfRangeException
                    // before anything is deleted.
                    string[] StrData = new string[50];
                    int nCount = 0;

                    foreach (DataListItem item in DataList1.Items)
                    {
                        CheckBox myCheckBox;
                        myCheckBox = (CheckBox)item.FindControl("WillBeDeleted");


                        // Keys of checked rows are all collected first and acted on afterwards.
                        if (myCheckBox.Checked)
                            StrData[nCount++] = DataList1.DataKeys[item.ItemIndex].ToString();
                    }
                    for (int i = 0; i < nCount; i++)
                    {
                        new sT_AdPlace().Delete(Convert.ToInt32(StrData[i]));//删除
                    }

                    BindData(QueryStr());

                }
                else if (ddloperation.SelectedValue == "2")
                {
                    string[] StrData = new string[50];
                    int nCount = 0;
                    //gridview多选按钮被选择状态
                    foreach (DataListItem item in DataList1.Items)
                    {
                        CheckBox myCheckBox;
                        myCheckBox = (CheckBox)item.FindControl("WillBeDeleted");
                        if (myCheckBox.Checked)
                            StrData[nCount++] = DataList1.DataKeys[item.ItemIndex].ToString();
                    }
                    for (int i = 0; i < nCount; i++)
                    {
                        // Value "2" sets the check flag to 1 for each checked id.
                        dal.UpdateCheck(Convert.ToInt32(StrData[i]),1);
                    }
                    BindData(QueryStr());
                }
                else if (ddloperation.SelectedValue == "3")
                {
                    string[] StrData = new string[50];
                    int nCount = 0;
                    //gridview多选按钮被选择状态
                    foreach (DataListItem item in DataList1.Items)
                    {
                        CheckBox myCheckBox;
                        myCheckBox = (CheckBox)item.FindControl("WillBeDeleted");
                        if (myCheckBox.Checked)
                            StrData[nCount++] = DataList1.DataKeys[item.ItemIndex].ToString();
                    }
                    for (int i = 0; i < nCount; i++)
                    {
                        // Value "3" sets the same flag to 0.
                        dal.UpdateCheck(Convert.ToInt32(StrData[i]),0);
                    }
                    BindData(QueryStr());
                }
                else if (ddloperation.SelectedValue == "4")
                {
                    // Value "4" repeats the single-row "build" steps for every checked id; this
                    // branch does not rebind the list afterwards.
                    string[] StrData = new string[50];
                    int nCount = 0;
                    //gridview多选按钮被选择状态
                    foreach (DataListItem item in DataList1.Items)
                    {
                        CheckBox myCheckBox;
                        myCheckBox = (CheckBox)item.FindControl("WillBeDeleted");
                        if (myCheckBox.Checked)
                            StrData[nCount++] = DataList1.DataKeys[item.ItemIndex].ToString();
                    }
                    for (int i = 0; i < nCount; i++)
                    {
                        int id = Convert.ToInt32(StrData[i].ToString());
                        DataSet ds = dal.GetList("id=" + id);
                        int classid = Convert.ToInt32(ds.Tables[0].Rows[0]["classid"]);
                        ds = classDal.GetList("classid=" + classid);
                        string classdir = ds.Tables[0].Rows[0]["classdir"].ToString();
                        string path = Server.MapPath("../themes/test/html/content.htm");
                        string savepath = Server.MapPath("../html/" + classdir + DateTime.Now.Year + DateTime.Now.Month + "/");
                        if (!IsInsideHtmlFolder(savepath))
                        {
                            // An id whose folder would fall outside the html root is skipped, and
                            // the loop goes on to the next one.
                            continue;
                        }
                        MyFile.CreateDirectory(savepath);
                        string filename = savepath + id + ".htm";
                        string strContent = MyFile.ReadFile(path);
                        strContent = Engine.replaceContent(strContent, id.ToString(), classid.ToString());

                        if (MyFile.WriteFile(filename, strContent))
                        {
                            string filename1 = "html/" + classdir + DateTime.Now.Year + DateTime.Now.Month + "/" + id + ".htm";
                            dal.UpdateFileName(id.ToString(),filename1);
                        }

                    }

                }
        }

        //add
        protected void btAdd_Click(object sender, EventArgs e)
        {
            // New rows get fixed defaults: empty Readme, AdRate 0, Maxads 1 and useup 0; boardid
            // is left unset.
            mT_AdPlace m = new mT_AdPlace();
            m.BoardName = txtBoardNameAdd.Text;
            m.FileName = txtFileNameAdd.Text;
            m.Readme = "";
            m.AdRate = 0;
            m.Maxads = 1;
            m.useup = 0;
            sT_AdPlace s = new sT_AdPlace();
            s.Add(m);
            BindData(QueryStr());
        }
    } 
 
}
