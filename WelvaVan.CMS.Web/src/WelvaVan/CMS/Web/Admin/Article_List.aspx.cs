/*
 * Lists articles for administration in pages of ten, filtered by four flag checkboxes and a title
 * prefix. Every refresh goes through BindData(QueryStr()). QueryStr builds a WHERE clause from the
 * current filter controls. BindData passes that clause and the pager's current page to
 * sCommon.GetListPage, which fills RecordCount and PageCount by reference before the count is
 * handed to AspNetPager1. Row commands and the batch drop-down find each article through the row's
 * hfid hidden field and rebind afterwards. Generating a static page reads the content.htm
 * template, fills it through Engine.replaceContent, writes html/<classdir><year><month>/<id>.htm
 * and stores that relative path with UpdateFileName.
 */
using System;
using System.Text;
using System.IO;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.Template;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Model;
using Wuqi.Webdiyer;
using FrameWork.Common;

namespace WelvaVan.CMS.Web.Admin
{
    /// <summary>
    /// Article_List页面类
    /// </summary>
    public partial class Article_List : System.Web.UI.Page
    {
        /// <summary>
        /// Used as the page size sent to GetListPage and, on first load, as the pager's page size,
        /// so changing it here keeps the two in step.
        /// </summary>
        private int PageSize = 10;// 每页显示的记录数
        /// <summary>
        /// Filled by reference in BindData from GetListPage, then copied to the pager.
        /// </summary>
        private int RecordCount;// 记录总数;
        private int PageCount;// 分页总数
        private int UserID;// 用户ID
        private string UserName = "";
        /// <summary>
        /// Article table access, used for lookups, deletes, review flags and the stored file path.
        /// </summary>
        WelvaVan.CMS.SqlServerTask.st_article dal = new WelvaVan.CMS.SqlServerTask.st_article();
        /// <summary>
        /// Class table access, used here only to find the classdir folder for static pages.
        /// </summary>
        WelvaVan.CMS.SqlServerTask.st_class classDal = new WelvaVan.CMS.SqlServerTask.st_class();

        log4net.ILog logger = log4net.LogManager.GetLogger("loginfo");
        protected void Page_Load(object sender, EventArgs e)
        {
            // UserName stays empty for anonymous requests.
            if (System.Web.HttpContext.Current.User.Identity.Name != null && System.Web.HttpContext.Current.User.Identity.Name != String.Empty)
            {
                UserName = System.Web.HttpContext.Current.User.Identity.Name;
            }
            logger.Info("okoko");
            if (!this.Page.IsPostBack)
            {
                // BindData runs before the pager settings below, so the first query takes its page
                // size from the PageSize field rather than from the pager.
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



        private void BindData(string sql)//获取数据库类表数据
        {

            sCommon common = new sCommon();
            // The filter is appended to the table name, so with only Commend checked the source
            // argument becomes "t_article  where 1=1 and commend=1". Rows are ordered newest
            // addtime first.
            DataSet ds = common.GetListPage("id", "*", "t_article " + sql, "order by addtime desc", PageSize, AspNetPager1.CurrentPageIndex, ref RecordCount, ref PageCount);//用这个方法来分页
            Repeater_Article.DataSource = ds;
            Repeater_Article.DataBind();

            //获取DataSet中遍历的条数
            int rowCount = ds.Tables[0].Rows.Count;

            // The pager needs the total row count to work out how many page links to show.
            AspNetPager1.RecordCount = RecordCount;

        }
        protected void Repeater_Article_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Footer)
            {
            }
        }

        protected void Repeater_Article_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // Writes an alert script into the response, and processing still continues through the
            // checks below.
            if (e.CommandName == "Move")
            {
                Response.Write("<script language='javascript'>alert('参数错误');</script>");
            }

            //更改位置		
            if ((e.Item.ItemIndex != -1) && (e.CommandName == "up"))
            {
                System.Data.DataRowView dr = (System.Data.DataRowView)e.Item.DataItem;		//获取当前这条记录
                // The article id comes from the row's hfid hidden field and is spliced into the
                // filter. Rows[0] is read without a count check, so a missing article throws.
                DataSet dsCurr = dal.GetList("id=" + ((HiddenField)e.Item.FindControl("hfid")).Value);//获取当前项记录
                int currentOrderId = System.Convert.ToInt32(dsCurr.Tables[0].Rows[0]["orderid"].ToString());//当前项的OrderID
                BindData(QueryStr());//数据绑定
            }
            //更改位置						
            if ((e.Item.ItemIndex != -1) && (e.CommandName == "down"))
            {
                System.Data.DataRowView dr = (System.Data.DataRowView)e.Item.DataItem;		//获取当前这条记录
                DataSet dsCurr = dal.GetList("id=" + ((HiddenField)e.Item.FindControl("hfid")).Value);//获取当前项记录
                int currentOrderId = System.Convert.ToInt32(dsCurr.Tables[0].Rows[0]["orderid"].ToString());//当前项的OrderID
                BindData(QueryStr());//数据绑定
            }

            if ((e.Item.ItemIndex != -1) && (e.CommandName == "build"))
            {
                System.Data.DataRowView dr = (System.Data.DataRowView)e.Item.DataItem;		//获取当前这条记录
                string articleId = ((HiddenField)e.Item.FindControl("hfid")).Value;

                DataSet ds1 = dal.GetList("id=" + articleId);//获取当前项记录
                // The article's classid selects the class row whose classdir names the output
                // subfolder.
                int classId = System.Convert.ToInt32(ds1.Tables[0].Rows[0]["classid"]);

                DataSet ds = classDal.GetList("classid=" + classId);//获取当前项记录

                // With no matching class, classdir is empty and the page lands directly under
                // html/<year><month>/.
                string classdir = ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0]["classdir"].ToString() : "";
                //模板内容页

                string templatePath = Server.MapPath("../themes/test/html/content.htm");

                //生成内容页
                string htmlDir = Server.MapPath("../html/" + classdir + DateTime.Now.Year + "" + DateTime.Now.Month + "/");
                // Year and month are joined without a separator or zero padding, and classdir is
                // joined straight onto the year. A classdir of "news/" in month 3 gives
                // html/news/<year>3/. The folder is created before the file is written.
                MyFile.CreateDirectory(htmlDir);
                // For article id 42 the file is 42.htm inside that folder.
                string htmlFile = htmlDir + articleId + ".htm";

                string content = MyFile.ReadFile(templatePath);
                // Both ids are passed as strings, and Engine.replaceContent fills the template
                // with them.
                content = Engine.replaceContent(content, "" + articleId + "", "" + classId + "");
                // The stored path is updated only when WriteFile reports success, so a failed
                // write leaves the previous file name in the database.
                if (MyFile.WriteFile(htmlFile, content))
                {
                    // Same location as htmlFile, but relative to the site root without the leading
                    // "../", which is the form kept in the database.
                    string html = "html/" + classdir + DateTime.Now.Year + "" + DateTime.Now.Month + "/" + articleId + ".htm";
                    dal.UpdateFileName(articleId, html);
                }

                BindData(QueryStr());//数据绑定
            }
            // Unlike the commands above, this does not check ItemIndex and runs for any item that
            // raises Delete.
            if (e.CommandName == "Delete")
            {
                dal.Delete(Convert.ToInt32(((HiddenField)e.Item.FindControl("hfid")).Value));
                BindData(QueryStr());
            }


        }

        protected void Repeater_Article_ItemCreated(object sender, RepeaterItemEventArgs e)
        {
            ListItemType e_type = e.Item.ItemType;
            if (e_type == ListItemType.Item || e_type == ListItemType.AlternatingItem)
            {
                LinkButton lk = (LinkButton)e.Item.FindControl("lkDel");
                // Only data rows are handled, so header and footer rows are skipped. When the user
                // declines, the confirm returns false and cancels the postback.
                lk.Attributes.Add("onclick", "return confirm('确定要删除这篇文章吗？')");//状态栏相应删除记录的连接按钮删除操作前的提示对话框

            }
        }

        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            // The pager has already moved to the new page index, so BindData fetches that page
            // with the same filter.
            BindData(QueryStr());
        }

        protected void btnQuery_Click(object sender, EventArgs e)
        {
            // Applies the new filter but keeps the pager's current page index.
            BindData(QueryStr());
        }

        private string QueryStr()
        {

            StringBuilder strSql = new StringBuilder();
            // "where 1=1" lets every optional condition start with " and", even when none is
            // added.
            strSql.Append(" where 1=1");
            if (cbCommend.Checked == true)
            {
                // Each checked box adds an equality on its flag column, and checked boxes combine
                // with AND.
                strSql.Append(" and commend=1");
            }

            if (cbFlash.Checked == true)
            {
                strSql.Append(" and flash=1");
            }

            if (cbIsTop.Checked == true)
            {
                strSql.Append(" and istop=1");
            }

            if (cbHead.Checked == true)
            {
                strSql.Append(" and head=1");
            }


            if (txtKeyWord.Text.Trim() != "")
            {
                // Prefix match on title. Single quotes are doubled so the keyword stays inside the
                // quoted literal, for example it's becomes it''s.
                strSql.Append(" and title like '" + txtKeyWord.Text.Trim().Replace("'", "''") + "%'");
            }

            return strSql.ToString();

        }
        /// <summary>
        /// Applies the drop-down operation to the rows on the current page whose WillBeDeleted box
        /// is checked. The values mean: 0 does nothing, 1 deletes, 2 sets the review flag to 1, 3
        /// sets it to 0, and 4 generates static pages.
        /// </summary>
        protected void btOK_Click(object sender, EventArgs e)
        {
            if (ddloperation.SelectedValue == "0")
            {
                return;
            }
            //删除记录
            if (ddloperation.SelectedValue == "1")
            {
                String[] strDel = new String[50];
                int i = 0;
                //遍历数据项集合每一项

                foreach (RepeaterItem item in Repeater_Article.Items)
                {
                    //查找当前项的CheckBox控件
                    CheckBox cb = (CheckBox)item.FindControl("WillBeDeleted");

                    //查找当前项的隐藏域（包含ID值）（htm文件名）
                    HiddenField hf = (HiddenField)item.FindControl("hfid");


                    // Only checked rows are touched, and unchecked rows keep their data.
                    if (cb.Checked)
                    {
                        int articleId = System.Convert.ToInt32(hf.Value);
                        dal.Delete(articleId);//删除记录
                    }

                }
                // Rebinding after the loop redraws the page without the deleted rows.
                BindData(QueryStr());
            }

            //批量审核
            if (ddloperation.SelectedValue == "2")
            {
                String[] strDel = new String[50];
                int i = 0;
                //遍历数据项集合每一项

                foreach (RepeaterItem item in Repeater_Article.Items)
                {
                    //查找当前项的CheckBox控件
                    CheckBox cb = (CheckBox)item.FindControl("WillBeDeleted");

                    //查找当前项的隐藏域（包含ID值）（htm文件名）
                    HiddenField hf = (HiddenField)item.FindControl("hfid");

                    if (cb.Checked)
                    {
                        int articleId = System.Convert.ToInt32(hf.Value);
                        // Marks the article as reviewed.
                        dal.UpdateCheck(articleId, 1);//修改审核状态
                    }

                }
                BindData(QueryStr());
            }

            //批量未审核
            if (ddloperation.SelectedValue == "3")
            {
                String[] strDel = new String[50];
                int i = 0;
                //遍历数据项集合每一项

                foreach (RepeaterItem item in Repeater_Article.Items)
                {
                    //查找当前项的CheckBox控件
                    CheckBox cb = (CheckBox)item.FindControl("WillBeDeleted");

                    //查找当前项的隐藏域（包含ID值）（htm文件名）
                    HiddenField hf = (HiddenField)item.FindControl("hfid");


                    if (cb.Checked)
                    {
                        int articleId = System.Convert.ToInt32(hf.Value);
                        // Clears the review flag.
                        dal.UpdateCheck(articleId, 0);//批量修改审核状态
                    }

                }

                BindData(QueryStr());
            }

            //批量生成静态页面
            if (ddloperation.SelectedValue == "4")
            {
                String[] strDel = new String[50];
                int i = 0;
                //遍历数据项集合每一项

                foreach (RepeaterItem item in Repeater_Article.Items)
                {
                    //查找当前项的CheckBox控件
                    CheckBox cb = (CheckBox)item.FindControl("WillBeDeleted");

                    //查找当前项的隐藏域（包含ID值）（htm文件名）
                    HiddenField hf = (HiddenField)item.FindControl("hfid");
                    int articleId = 0;
                    if (cb.Checked)
                    {

                        // From here the steps match the single-row build command: look up the
                        // class folder, fill the template, write the file and store its path.
                        articleId = System.Convert.ToInt32(hf.Value);

                        DataSet ds1 = dal.GetList("id=" + articleId);//获取当前项记录
                        int classId = System.Convert.ToInt32(ds1.Tables[0].Rows[0]["classid"]);

                        DataSet ds = classDal.GetList("classid=" + classId);//获取当前项记录



                        string classdir = ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0]["classdir"].ToString() : "";
                        //模板内容页

                        string templatePath = Server.MapPath("../themes/test/html/content.htm");

                        //生成内容页
                        string htmlDir = Server.MapPath("../html/" + classdir + DateTime.Now.Year + "" + DateTime.Now.Month + "/");
                        MyFile.CreateDirectory(htmlDir);
                        string htmlFile = htmlDir + articleId + ".htm";

                        string content = MyFile.ReadFile(templatePath);
                        content = Engine.replaceContent(content, "" + articleId + "", "" + classId + "");
                        if (MyFile.WriteFile(htmlFile, content))
                        {
                            string html = "html/" + classdir + DateTime.Now.Year + "" + DateTime.Now.Month + "/" + articleId + ".htm";
                            dal.UpdateFileName("" + articleId + "", html);
                        }

                    }

                }

            }
        }
    }
}
