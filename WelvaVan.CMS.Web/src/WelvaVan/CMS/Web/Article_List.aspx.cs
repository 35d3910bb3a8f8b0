/*
 * Admin list page for articles: it turns the category dropdown, flag checkboxes and title keyword
 * into a SQL WHERE fragment, then shows one page of matching t_article rows, newest first, in a
 * DataList driven by a pager. Most actions (query, page change, single delete, row commands and
 * most batch operations) finish by rebuilding the filter with QueryStr and rebinding through
 * BindData, so the list follows the current form state. Static HTML generation reads the article
 * and then its class row to find the class directory. It fills a template through the template
 * engine, writes the result under html/ and stores the relative path back on the article.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;
using System.IO;

using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Model;
using WelvaVan.CMS.Config;
using FrameWork.Common;

namespace WelvaVan.CMS.Web
{
    /// <summary>
    /// Date:2008-12-12
    /// Desc:列出所有信息
    /// </summary>
    public class Article_List : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected HyperLink HyperLink1;
        protected DropDownList ddlClassID;
        protected CheckBox cbFlash;
        protected CheckBox cbIsTop;
        protected CheckBox cbHead;
        protected CheckBox cbCommend;
        protected TextBox txtKeyWord;
        protected Button btnQuery;
        protected Label lblMSG;
        protected DataList DataList1;
        protected DropDownList ddloperation;
        protected Button btOK;
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
        
        /// <summary>
        /// Rows per page, given to both the paging query and the pager. ASP.NET creates a new page
        /// object for every request, so these fields start fresh each time.
        /// </summary>
        private int PageSize = 10;
        string UserName = "";
        /// <summary>
        /// Total matching rows. It is passed by ref to the paging query and then handed to the
        /// pager, which uses it to size its page links.
        /// </summary>
        int RecordCount;
        int PageCount;
        int UserID;
        /// <summary>
        /// Data access for articles and categories, used for lookups, deletes, check-state updates
        /// and saving the static file path.
        /// </summary>
        st_article dal = new st_article();
        st_class classDal = new st_class();

        log4net.ILog logger = log4net.LogManager.GetLogger("loginfo");
        /// <summary>
        /// 绑定数据，分页控件事件
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //取得当前操作用户
            if (HttpContext.Current.User.Identity.Name != null && HttpContext.Current.User.Identity.Name != string.Empty)
            {
                this.UserName = HttpContext.Current.User.Identity.Name;
            }
            logger.Info("okoko");

            // Controls keep their values in view state across postbacks, so the dropdown, the
            // first bind and the pager captions are set only on the first request. Rebinding the
            // dropdown on every load would lose the selected category.
            if (!this.Page.IsPostBack)
            {
                //给分类赋值
                BindDropDown();
                //绑定数据
                BindData(QueryStr());
                //赋值分页控件				
                AspNetPager1.PageSize = this.PageSize;
                AspNetPager1.GroupingText = "";
                AspNetPager1.PrevPageText = "上一页";
                AspNetPager1.NextPageText = "下一页";
                AspNetPager1.FirstPageText = "首页";
                AspNetPager1.LastPageText = "尾页";
                AspNetPager1.ShowInputBox = Wuqi.Webdiyer.ShowInputBox.Always;
                AspNetPager1.CurrentPageIndex = 1;
                AspNetPager1.AlwaysShow = true;

                this.HyperLink1.NavigateUrl = "Admin/Airticle_Add.aspx";
                this.HyperLink1.Text = "添加文章";
            }
        }
        /// <summary>
        /// 创建菜单
        /// </summary>
        private void BindDropDown()
        {
            //显示一级类目
            int classid = 1;
            // Classes under channel 1 fill the dropdown; its value field is ClassID, which
            // QueryStr reads back.
            ddlClassID.DataSource = classDal.BindClassToDropList(classid);
            ddlClassID.DataTextField = "ClassName";
            ddlClassID.DataValueField = "ClassID";
            ddlClassID.DataBind();
            // The "0" placeholder is inserted after binding so it stays first; QueryStr treats "0"
            // as no category filter.
            ddlClassID.Items.Insert(0, new ListItem("请选择分类", "0"));
        }

        /// <summary>
        /// 绑定数据列表
        /// </summary>
        /// <param name="sql"></param>
        private void BindData(string sql)
        {
            WelvaVan.CMS.SqlServerTask.sCommon Common = new sCommon();
            // The table argument is the table name with QueryStr's WHERE text appended, e.g.
            // "t_article  where 1=1 and flash=1". The page index comes from the pager, so a page
            // change only needs a rebind.
            DataSet ds = Common.GetListPage("id", "*", "t_article " + sql, "order by addtime desc", this.PageSize, AspNetPager1.CurrentPageIndex, ref RecordCount, ref PageCount);
            this.DataList1.DataSource = ds;
            this.DataList1.DataBind();
            int count = ds.Tables[0].Rows.Count;
            // The pager gets the new total after every bind, so its page count matches the current
            // filter.
            this.AspNetPager1.RecordCount = RecordCount;
        }
        protected void DataList1_ItemDataBound(object sender, DataListItemEventArgs e)
        {
                if (e.Item.ItemType == ListItemType.Footer)
                {
                }
        }

        protected void DataList1_ItemCommand(object source, DataListCommandEventArgs e)
        {
            // A "Move" command only writes an alert script into the response and does not rebind.
            if (e.CommandName == "Move")
            {
                Response.Write("<script language='javascript'>alert('参数错误');</script>");
            }
            else if (e.Item.ItemIndex != -1 && e.CommandName == "up")
            {
                //向上移动
                //获得当前的ID
                int ID = (int)DataList1.DataKeys[e.Item.ItemIndex];
                DataRowView newsItem = (DataRowView)e.Item.DataItem;
             
               DataSet dss = dal.GetList("id="+"" + ID + "");
               // Rows[0] assumes the id still exists; if no row matches, this throws before the
               // rebind.
               int orderid = Convert.ToInt32(dss.Tables[0].Rows[0]["orderid"].ToString());
               
                BindData(QueryStr());
            }
            else if (e.Item.ItemIndex != -1 && e.CommandName == "down")
            {
                //向下移动
                int ID = (int)DataList1.DataKeys[e.Item.ItemIndex];
                DataRowView newsItem = (DataRowView)e.Item.DataItem;
                DataSet dss = dal.GetList("id=" + "" + ID + "");
                int orderid = Convert.ToInt32(dss.Tables[0].Rows[0]["orderid"].ToString());
               
                BindData(QueryStr());
            }

            else if (e.Item.ItemIndex != -1 && e.CommandName == "build")
            {
                //生成静态页
                int ID = (int)DataList1.DataKeys[e.Item.ItemIndex];
                DataRowView newsItem = (DataRowView)e.Item.DataItem;
              

                //1、读出信息
                DataSet dss = dal.GetList("id=" + "" + ID + "");
                // The article's classid leads to its class row, whose classdir names the output
                // folder. An empty result from either query throws on Rows[0].
                int classId = Convert.ToInt32(dss.Tables[0].Rows[0]["classid"]);
                DataSet dss2 = classDal.GetList("classid=" + "" + classId + "");
                string classDir = dss2.Tables[0].Rows[0]["classdir"].ToString();
                //静态页路径
                string fileurl = Server.MapPath("themes/test/html/content.htm");

                // Year and month are appended to the class directory with no separator or padding,
                // so month 3 adds "3" while month 11 adds "11". MapPath resolves the path relative
                // to this page's folder.
                string tarPath = Server.MapPath("html/" + classDir + System.DateTime.Now.Year + System.DateTime.Now.Month + "/");
                //如果目录不存在，则创建
                FrameWork.Common.MyFile.CreateDirectory(tarPath);
                // The output file is named after the article id, e.g. id 42 gives 42.htm in that
                // folder.
                string tarFileUrl = tarPath + ID + ".htm";  //目标文件路径

                //读取文件
                string content = MyFile.ReadFile(fileurl);
                //替换内容
                content = WelvaVan.CMS.Template.Engine.replaceContent(content, ID.ToString(), classId.ToString());
                // The article's stored path changes only when WriteFile reports success.
                if (FrameWork.Common.MyFile.WriteFile(tarFileUrl, content))
                {
                    // Rebuilds tarPath in site-relative form. This string, not the physical path,
                    // is what gets saved on the article.
                    string html = "html/" + classDir + System.DateTime.Now.Year + System.DateTime.Now.Month + "/" + ID + ".htm";

                    this.dal.UpdateFileName(ID.ToString(), html);
                }
                BindData(QueryStr());
            }

        }
        /// <summary>
        /// 绑定是否显示的状态
        /// </summary>
        /// <param name="Passed">是否显示的状态值</param>
        /// <returns>返回显示字符串</returns>
        public string GetPassed(string Passed)
        {
            // "1" maps to the approved caption; any other value, including null or empty, maps to
            // the not-approved caption.
            return (Passed == "1" ? "已审核" : "未审核");
        }



        protected void DataList1_DeleteCommand(object source, DataListCommandEventArgs e)
        {
            // The DataKeys entry is unboxed with a direct (int) cast, so the key column must be a
            // SQL int. The batch code uses Convert.ToInt32 instead, which also accepts other
            // numeric types.
            int ID = (int)DataList1.DataKeys[e.Item.ItemIndex];
            dal.Delete(ID);
            BindData(QueryStr());
        }

        protected void DataList1_ItemCreated(object sender, DataListItemEventArgs e)
        {
            ListItemType lit = e.Item.ItemType;
            if (lit == ListItemType.Item || lit == ListItemType.AlternatingItem)
            {
                LinkButton btn = (LinkButton)e.Item.FindControl("lkDel");
                // If the user cancels the confirm dialog, the handler returns false and the link's
                // postback is cancelled, so DeleteCommand fires only after the user accepts.
                btn.Attributes.Add("onclick", "return confirm('确定要删除这篇文章吗？')");
            }
        }

        #region 分页控件触发事件
        /// <summary>
        /// 分页控件地址改变触发事件，重新绑定事件内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            // BindData reads the pager's CurrentPageIndex, so rebinding with the same filter
            // fetches the page the pager now points at.
            BindData(QueryStr());
        }

        #endregion


        protected void DataList1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }



        /// <summary>
        /// 列表查询点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnQuery_Click(object sender, EventArgs e)
        {
            // A new query keeps the pager's current page index; BindData does not reset it to 1.
            BindData(QueryStr());
        }
        /// <summary>
        /// 生成查询语句
        /// </summary>
        /// <returns></returns>
        private string QueryStr()
        {
            StringBuilder strWhere = new StringBuilder();
            // Starting with an always-true condition lets each optional filter be appended with a
            // leading " and", whichever filters are present. With no filters the result is just "
            // where 1=1".
            strWhere.Append(" where 1=1");

            if (ddlClassID.SelectedValue != "0")
            {
                // Converting to int and back means only digits reach the SQL text; a non-numeric
                // value throws FormatException.
                string classid = Convert.ToInt32(ddlClassID.SelectedValue).ToString();

                // Matches the class itself or any class whose parentpath contains it. Wrapping
                // parentpath in commas makes the match exact per id: for classid 3, parentpath
                // "1,3" becomes ",1,3," and matches '%,3,%', while "1,13" becomes ",1,13," and
                // does not.
                strWhere.Append(" and ( classid=" + classid + " or classid in (SELECT classid FROM t_class WHERE ',' + parentpath + ',' LIKE '%," + classid + ",%') )");
         
            }

            // Each checked flag adds its own AND, so checking two flags keeps only articles that
            // have both set.
            if (cbCommend.Checked)
            {
                strWhere.Append(" and commend=1");
            }
            if (cbFlash.Checked)
            {
                strWhere.Append(" and flash=1");
            }
            if (cbIsTop.Checked)
            {
                strWhere.Append(" and istop=1");
            }
            if (cbHead.Checked)
            {
                strWhere.Append(" and head=1");
            }
          
            if (txtKeyWord.Text.Trim() != "")
            {      
                // Prefix match on title: only a trailing % follows the trimmed keyword. Single
                // quotes are doubled so an apostrophe stays inside the literal, e.g. O'Neil
                // becomes 'O''Neil%'.
                strWhere.Append(" and title like '"+ txtKeyWord.Text.Trim().Replace("'", "''") + "%'");
            }
            return strWhere.ToString();
        }



        protected void btOK_Click(object sender, EventArgs e)
        {
            
            // Every operation acts on the rows whose "WillBeDeleted" checkbox is ticked on the
            // current page, not only the delete operation.
            switch (ddloperation.SelectedValue)
            {
                //操作值为“请选择操作”
                case "0":
                    break;
                //操作值为"删除"
                case "1":
                    // The array holds up to 50 ids; the list is bound ten rows per page.
                    int[] values = new int[50];
                    int j = 0;
                    //判断checkbox是否选中
                    foreach (DataListItem di in this.DataList1.Items)
                    {
                        CheckBox cb = (CheckBox)di.FindControl("WillBeDeleted");
                        if (cb.Checked)
                        {
                            values[j++] = Convert.ToInt32(this.DataList1.DataKeys[di.ItemIndex]);
                        }
                    }
                    // Only the first j slots were filled, so the loop stops at j rather than at
                    // the array length.
                    for (int i = 0; i < j; i++)
                    {
                        dal.Delete(values[i]);
                    }
                    BindData(QueryStr());
                    break;
                //操作值为"审核"
                case "2":
                    int[] values2 = new int[50];
                    int m = 0;
                    //判断checkbox是否选中
                    foreach (DataListItem di in this.DataList1.Items)
                    {
                        CheckBox cb = (CheckBox)di.FindControl("WillBeDeleted");
                        if (cb.Checked)
                        {
                            values2[m++] = Convert.ToInt32(this.DataList1.DataKeys[di.ItemIndex]);
                        }
                    }
                    for (int i = 0; i < m; i++)
                    {
                        // The second argument is the check state: 1 here, and 0 in the cancel
                        // branch below.
                        dal.UpdateCheck(values2[i], 1);
                    }
                    BindData(QueryStr());
                    break;
                //操作值为"取消审核"
                case "3":
                    int[] values3 = new int[50];
                    int n = 0;

                    //判断checkbox是否选中
                    foreach (DataListItem di in this.DataList1.Items)
                    {
                        CheckBox cb = (CheckBox)di.FindControl("WillBeDeleted");
                        if (cb.Checked)
                        {
                            values3[n++] = Convert.ToInt32(this.DataList1.DataKeys[di.ItemIndex]);
                        }
                    }
                    for (int i = 0; i < n; i++)
                    {
                        dal.UpdateCheck(values3[i], 0);
                    }
                    BindData(QueryStr());
                    break;

                //操作值为"生成html"
                case "4":
                    int[] values4 = new int[50];
                    int k = 0;
                    //判断checkbox是否选中
                    foreach (DataListItem di in this.DataList1.Items)
                    {
                        CheckBox cb = (CheckBox)di.FindControl("WillBeDeleted");
                        if (cb.Checked)
                        {
                            values4[k++] = Convert.ToInt32(this.DataList1.DataKeys[di.ItemIndex]);
                        }
                    }

                    // Runs the same static generation as the single "build" command for each
                    // checked id. No rebind follows, so the list keeps its previous data until the
                    // next bind.
                    for (int i = 0; i < k; i++)
                    {
                        int ID = values4[i];

                        //1、读出信息
                        DataSet dss = dal.GetList("id=" + "" + ID + "");
                        int classId = Convert.ToInt32(dss.Tables[0].Rows[0]["classid"]);
                        DataSet dss2 = classDal.GetList("classid=" + "" + classId + "");
                        string classDir = dss2.Tables[0].Rows[0]["classdir"].ToString();
                        //静态页路径
                        string fileurl = Server.MapPath("themes/test/html/content.htm");
                        string tarPath = Server.MapPath("html/" + classDir + System.DateTime.Now.Year + System.DateTime.Now.Month + "/");
                        //如果目录不存在，则创建
                        FrameWork.Common.MyFile.CreateDirectory(tarPath);
                        string tarFileUrl = tarPath + ID + ".htm";  //目标文件路径

                        //读取文件
                        string content = MyFile.ReadFile(fileurl);
                        //替换内容
                        content = WelvaVan.CMS.Template.Engine.replaceContent(content, ID.ToString(), classId.ToString());
                        if (FrameWork.Common.MyFile.WriteFile(tarFileUrl, content))
                        {
                            string html = "html/" + classDir + System.DateTime.Now.Year + System.DateTime.Now.Month + "/" + ID + ".htm";

                            this.dal.UpdateFileName(ID.ToString(), html);
                        }

                    }
                    break;
            }
        }


    }
}
