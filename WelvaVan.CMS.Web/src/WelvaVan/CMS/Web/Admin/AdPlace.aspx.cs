/*
 * Runs the admin page for ad places, which are rows of table t_adplace keyed by boardid. Every
 * path ends by calling BindData(QueryStr()), so a query, a page change, a row edit, a bulk delete
 * or an add always redraws the list with the current keyword filter and the pager's current page.
 * QueryStr builds the WHERE text from the keyword box. BindData hands that text to
 * sCommon.GetListPage, which fills the repeater and reports the total row count back to the pager.
 * Row edits go through the repeater's item commands, bulk deletes through the operation dropdown,
 * and new places through the add text boxes.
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
using System.Text;
using System.Data.SqlClient;
using WelvaVan.CMS.Model;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Config;
using FrameWork.Common;
using Wuqi.Webdiyer;
using log4net;
using WelvaVan.CMS.Template;
using WelvaVan.CMS.User;
using WelvaVan.CMS.IDbTask;

namespace WelvaVan.CMS.Web.Admin
{
    public class AdPlace : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox txtKeyWord;
        protected System.Web.UI.WebControls.Button btnQuery;
        protected System.Web.UI.WebControls.Label lblMSG;
        protected System.Web.UI.WebControls.Repeater Repeater1;
        protected System.Web.UI.WebControls.DropDownList ddloperation;
        protected System.Web.UI.WebControls.Button btOK;
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
        protected System.Web.UI.WebControls.TextBox txtBoardNameAdd;
        protected System.Web.UI.WebControls.TextBox txtFileNameAdd;
        protected System.Web.UI.WebControls.Button btAdd;

        /// <summary>
        /// Rows per page; also copied into the pager on first load so that its page links match the
        /// query.
        /// </summary>
        private int PageSize = 10;
        /// <summary>
        /// Filled by reference by GetListPage and then handed to the pager, which uses it to work
        /// out how many page links to draw.
        /// </summary>
        private int RecordCount;
        private int PageCount;

        private string UserName = "";
        st_class classDal = new st_class();
        ILog logger = log4net.LogManager.GetLogger("loginfo");

        private int UserID;
        private ST_Adlist dal = new SqlServerTask.ST_Adlist();

        protected void Page_Load(object sender, EventArgs e)
        {
            // UserName is left as "" for anonymous requests, where the identity name is empty.
            if (System.Web.HttpContext.Current.User.Identity.Name != null &&
                System.Web.HttpContext.Current.User.Identity.Name != string.Empty)
            {
                UserName = System.Web.HttpContext.Current.User.Identity.Name;
            }
            logger.Info("okoko");
            // The pager is configured only on the first request. On postbacks each event handler
            // calls BindData itself.
            if (!this.IsPostBack)
            {
                BindData(QueryStr());
                AspNetPager1.PageSize = PageSize;
                AspNetPager1.GroupingText = "";
                AspNetPager1.PrevPageText = "上一页";
                AspNetPager1.NextPageText = "下一页";
                AspNetPager1.FirstPageText = "首页";
                AspNetPager1.LastPageText = "尾页";
                AspNetPager1.ShowInputBox = ShowInputBox.Always;
                AspNetPager1.CurrentPageIndex = 1;
                AspNetPager1.AlwaysShow = true;
            }
        }

        /// <param name="sql">查询条件</param>
        private void BindData(string sql)
        {    
            sCommon s = new sCommon();
            // Arguments in order: key column, column list, table plus WHERE clause, ORDER BY text,
            // page size and 1-based page index; the total and page counts come back through the
            // ref parameters.
            DataSet data = s.GetListPage("boardid", "*", "t_adplace " + sql,
                "order by boardid desc", PageSize, AspNetPager1.CurrentPageIndex, ref RecordCount, ref PageCount);

            Repeater1.DataSource = data;
            Repeater1.DataBind();

            int rows = data.Tables[0].Rows.Count;
            // Without this the pager would not know the total. For example, 23 matching rows at 10
            // per page give 3 page links.
            AspNetPager1.RecordCount = RecordCount;
        }

        protected void Repeater1_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // This branch only writes an alert script; it does not return, so the checks below
            // still run against the same command name.
            if (e.CommandName == "Move")//取消图片
            {
                Response.Write("<script language='javascript'>alert('参数错误');</script>");
            }

            // ItemIndex is -1 for header and footer items, so only data rows reach this branch. It
            // looks up the row by its ID and reads orderid before rebinding.
            if (e.Item.ItemIndex != -1 && e.CommandName == "up")//推难怪前移
            {
                DataRowView rd = (DataRowView)e.Item.DataItem;
               string id= rd["ID"].ToString();
                DataSet data = dal.GetList("id="+id);
                int orderid= Convert.ToInt32(data.Tables[0].Rows[0]["orderid"].ToString()) ;
                
                BindData(QueryStr());
            }
            if (e.Item.ItemIndex != -1 && e.CommandName == "modify")//修改
            {
                DataRowView rd = (DataRowView)e.Item.DataItem;
                // The board id comes from the row's hidden field hfid, and the new name and file
                // name come from that row's own text boxes.
                int boardid = Convert.ToInt32(((HiddenField)e.Item.FindControl("hfid")).Value);
              System.Web.UI.WebControls.TextBox txtBoardName=  (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtBoardName");
              System.Web.UI.WebControls.TextBox txtFileName = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtFileName");

              mT_AdPlace info = new mT_AdPlace();
                info.boardid = boardid;
                info.BoardName = txtBoardName.Text;
                info.FileName = txtFileName.Text;
              sT_AdPlace placeDal = new sT_AdPlace();
              placeDal.Update(info);
                BindData(QueryStr());
            }

            if (e.Item.ItemIndex != -1 && e.CommandName == "build")//生成列表页
            {          
            }
        }

        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            BindData(QueryStr());
        }

        protected void btnQuery_Click(object sender, EventArgs e)
        {
            BindData(QueryStr());
        }

        private string QueryStr()
        {
            StringBuilder sb = new StringBuilder();
            // The always-true condition lets the keyword test be appended with " and " whether or
            // not there is a keyword.
            sb.Append(" where 1=1");

            if (txtKeyWord.Text.Trim() != "")
            {
                // Single quotes are doubled and a trailing % turns the match into "starts with".
                // For example, O'Neil gives " where 1=1 and title like 'O''Neil%'".
                sb.Append(" and title like '" + txtKeyWord.Text.Trim().Replace("'", "''") + "%'");
            }
            return sb.ToString();
        }

        protected void btOK_Click(object sender, EventArgs e)
        {
            // Only value "1" (bulk delete) does anything. Values "0", "2", "3", "4" and any other
            // value return without changing data.
            if (ddloperation.SelectedValue == "0")
            {
                return;
            }
            if (ddloperation.SelectedValue == "1")
            {
                foreach (RepeaterItem ri in Repeater1.Items)
                {
                    CheckBox c = (CheckBox)ri.FindControl("WillBeDeleted");
                    HiddenField h= (HiddenField )ri.FindControl("hfid");
                    // Each checked row is deleted by the id in its hfid hidden field, one call per
                    // row, before a single rebind.
                    if (c.Checked)
                    {
                        int id= Convert.ToInt32(h.Value);
                        new sT_AdPlace().Delete(id);//删除
                    }
                }
                BindData(QueryStr());
                return;
            }
            if (ddloperation.SelectedValue == "2")
            {
                return;
            }
            if (ddloperation.SelectedValue == "3")
            {
                return;
            }
            if (ddloperation.SelectedValue == "4")
            {
                return;
            }
        }

        protected void btAdd_Click(object sender, EventArgs e)
        {
            // A new place starts with an empty Readme, AdRate 0, Maxads 1 and useup 0; only the
            // name and file name come from the form.
            mT_AdPlace m = new mT_AdPlace();
            m.BoardName = txtBoardNameAdd.Text;
            m.FileName = txtFileNameAdd.Text;
            m.Readme = "";
            m.AdRate= 0;
            m.Maxads = 1;
            m.useup = 0;
            sT_AdPlace d = new sT_AdPlace();
            d.Add(m);
            BindData(QueryStr());
        }
    }
}
