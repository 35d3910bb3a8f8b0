/*
 * Lists special-topic records from t_special a page at a time in a DataList, with a pager, a
 * name-prefix search box, and per-row and batch delete. Every rebinding goes through BindData with
 * the WHERE text from QueryStr, so the keyword filter applies to the first page, to page changes
 * and to each refresh after a delete. BindData reads the pager's current page index and writes
 * back the total record count, which the pager uses to size its page links. Row commands find the
 * clicked row's SpecialID through DataList1.DataKeys. Delete links get a client-side confirm as
 * each row is created.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using log4net;
using WelvaVan.CMS.SqlServerTask;

namespace WelvaVan.CMS.Web
{
    public partial class SpecialList : Page
    {
        #region 私有变量

        /// <summary>
        /// Rows per page, used both for the paged query and for the pager's page size.
        /// </summary>
        private int PageSize = 10;
        private string UserName = "";
        /// <summary>
        /// Filled by reference from GetListPage in BindData; RecordCount is then handed to the
        /// pager.
        /// </summary>
        private int RecordCount;
        private int PageCount;
        private int UserID;

        sT_Special dal = new sT_Special();
        st_class classDal = new st_class();

        ILog logger = LogManager.GetLogger("loginfo");

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            //取当前登录用户
            if (HttpContext.Current.User.Identity.Name != null && HttpContext.Current.User.Identity.Name != String.Empty)
            {
                UserName = HttpContext.Current.User.Identity.Name;
            }

            logger.Info("okoko");

            // Runs only on the first request; on postbacks, the event handlers that change the
            // data or the page do the rebinding.
            if (!Page.IsPostBack)
            {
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
                HyperLink1.NavigateUrl = "Admin/Special_Add.aspx?action=add";
                HyperLink1.Text = "添加专题";
            }
        }

        /// <summary>
        /// 初始化模板
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.DataList1.ItemCommand += new System.Web.UI.WebControls.DataListCommandEventHandler(this.DataList1_ItemCommand);
            this.DataList1.ItemDataBound += new System.Web.UI.WebControls.DataListItemEventHandler(this.DataList1_ItemDataBound);
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData(string sql)
        {
            sCommon Common = new sCommon();
            // Paged query keyed on SpecialID, newest first. The table text is followed by the
            // WHERE clause, e.g. "t_special  where 1=1 and specialname like 'abc%'".
            DataSet ds = Common.GetListPage("SpecialID", "*", "t_special " + sql, "order by SpecialID desc", PageSize, AspNetPager1.CurrentPageIndex, ref RecordCount, ref PageCount);
            DataList1.DataSource = ds;
            DataList1.DataBind();
            int r = ds.Tables[0].Rows.Count;
            // The pager derives its page count from this total and PageSize, e.g. 23 records at 10
            // a page give 3 pages.
            AspNetPager1.RecordCount = RecordCount;
        }

        /// <summary>
        /// 绑定一行数据
        /// </summary>
        protected void DataList1_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Footer)
            {
            }
        }

        /// <summary>
        /// 绑定DataList事件
        /// </summary>
        protected void DataList1_ItemCommand(object source, System.Web.UI.WebControls.DataListCommandEventArgs e)
        {
            // "up" and "down" look up the row's stored orders value by SpecialID and rebind the
            // list. An ItemIndex of -1 marks header and footer items, which have no data key.
            if (e.CommandName == "Move")
            {
                Response.Write("<script language='javascript'>alert('参数错误');</script>");
            }
            else if (e.Item.ItemIndex != -1 && e.CommandName == "up")
            {
                //重要!!!
                int ID = (int)DataList1.DataKeys[e.Item.ItemIndex];
                System.Data.DataRowView mydata = (System.Data.DataRowView)e.Item.DataItem;
                DataSet tmpDS = dal.GetList("SpecialID=" + ID);
                int order_id = Convert.ToInt32(tmpDS.Tables[0].Rows[0]["orders"].ToString());
                BindData(QueryStr());
            }
            else if (e.Item.ItemIndex != -1 && e.CommandName == "down")
            {
                //重要!!!
                int ID = (int)DataList1.DataKeys[e.Item.ItemIndex];
                System.Data.DataRowView mydata = (System.Data.DataRowView)e.Item.DataItem;
                DataSet tmpDS = dal.GetList("SpecialID=" + ID);
                int order_id = Convert.ToInt32(tmpDS.Tables[0].Rows[0]["orders"].ToString());
                BindData(QueryStr());
            }
            else if (e.Item.ItemIndex != -1 && e.CommandName == "build")
            {

            }
        }

        /// <summary>
        /// 获取当前记录是否通过审核的状态,并显示为文字
        /// </summary>
        public string GetPassed(string Passed)
        {
            // Only the text "0" maps to 已审核; any other value, such as "1", shows 未审核.
            return Passed == "0" ? "已审核" : "未审核";
        }

        /// <summary>
        /// 删除事件
        /// </summary>
        protected void DataList1_DeleteCommand(object source, DataListCommandEventArgs e)
        {
            // DataKeys is indexed by the item's position on the current page, so this is the
            // SpecialID of the clicked row.
            int ID = (int)DataList1.DataKeys[e.Item.ItemIndex];
            dal.Delete(ID);
            BindData(QueryStr());
        }

        /// <summary>
        /// 动态添加删除确认框
        /// </summary>
        protected void DataList1_ItemCreated(Object sender, DataListItemEventArgs e)
        {
            // Only item and alternating-item rows are expected to carry the lkDel link, so header,
            // footer and separator items are skipped before the cast.
            switch (e.Item.ItemType)
            {
                case ListItemType.Item:
                case ListItemType.AlternatingItem:

                    //在删除前添加弹出式确认框
                    LinkButton linkbt = (LinkButton)e.Item.FindControl("lkDel");
                    linkbt.Attributes.Add("onclick", "return confirm('确定要删除该专题吗？')");
                    break;

            }
        }

        /// <summary>
        /// 分页事件
        /// </summary>
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            // The pager has already moved CurrentPageIndex when this fires, so BindData fetches
            // the new page.
            BindData(QueryStr());
        }

        protected void DataList1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        protected void btnQuery_Click(object sender, EventArgs e)
        {
            BindData(QueryStr());
        }

        /// <summary>
        /// 条件查询事件
        /// </summary>
        private string QueryStr()
        {
            StringBuilder strWhere = new StringBuilder();
            // "1=1" lets each added condition begin with " and" whether or not another condition
            // came before it.
            strWhere.Append(" where 1=1");
            if (txtKeyWord.Text.Trim() != "")
            {
                // Prefix match on the trimmed keyword. Single quotes are doubled so the text stays
                // inside the SQL literal, e.g. O'Neil becomes 'O''Neil%'.
                strWhere.Append(" and specialname like '" + txtKeyWord.Text.Trim().Replace("'", "''") + "%'");
            }
            return strWhere.ToString();
        }
        /// <summary>
        /// 操作事件
        /// </summary>
        protected void btOK_Click(object sender, EventArgs e)
        {
            // "0" and "2" return without changes; "1" deletes every checked row on the current
            // page.
            if (ddloperation.SelectedValue == "0")
            {
                return;
            }
            if (ddloperation.SelectedValue == "1")
            {
                // Keys are gathered first and deleted afterwards, and the list is rebound once at
                // the end. The array has room for 50 keys.
                string[] strDels = new string[50];
                int IDCount = 0;
                foreach (DataListItem item in DataList1.Items)
                {
                    CheckBox cb = (CheckBox)(item.FindControl("WillBeDeleted"));
                    if (cb.Checked)
                    {
                        strDels[IDCount++] = DataList1.DataKeys[item.ItemIndex].ToString();
                    }
                }

                for (int i = 0; i < IDCount; i++)
                {
                    dal.Delete(Convert.ToInt32(strDels[i]));
                }
                BindData(QueryStr());
            }
            else if (ddloperation.SelectedValue == "2")
            {
                return;
            }
            else if (ddloperation.SelectedValue == "3")
            {

            }
            else if (ddloperation.SelectedValue == "4")
            {

            }

        }
    }
}
