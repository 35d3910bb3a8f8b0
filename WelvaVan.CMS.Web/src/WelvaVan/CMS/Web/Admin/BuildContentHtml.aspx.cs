/*
 * Admin page that starts static HTML generation through Engine, either list pages for a chosen
 * class or content pages for a chosen date. On the first request, Page_Load fills the class list
 * box from st_class (channel 1) and fills the year, month and day drop-downs set to today. Later
 * postbacks keep those selections, and the click handlers read them. btArticle_Click and
 * btSel_Click both call Engine.BuildListHtml with the selected class id. Only btSel_Click reports
 * success or the exception text.
 */
namespace WelvaVan.CMS.Web.Admin
{
    using WelvaVan.CMS.SqlServerTask;
    using WelvaVan.CMS.Template;
    using FrameWork.Common;
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class BuildContentHtml : Page
    {
        private st_class dal = new st_class();
        protected Button btArticle;
        protected Button btbuild;
        protected Button btbuildDate;
        protected DropDownList ddlday;
        protected DropDownList ddlmonth;
        protected DropDownList ddlyear;
        protected HtmlForm form2;
        protected Label labinfo;
        protected ListBox lbClassID;
        private ILog logger = LogManager.GetLogger("loginfo");
        protected Panel Panel1;
        protected RadioButtonList RadioButtonList1;
        private int UserID;
        private int departid = 0;
        private string UserName = "";

        protected void btArticle_Click(object sender, EventArgs e)
        {
            // Rejects -1 (nothing selected) and index 0, the first list entry, so the first entry
            // bound by BindClass is never passed to the engine.
            if (this.lbClassID.SelectedIndex <= 0)
            {
                message.Show(this, "请选择一个栏目！");
            }
            else
            {
                string classid = this.lbClassID.SelectedValue;
                // No try/catch here, unlike btSel_Click, so an exception from BuildListHtml is not
                // turned into a message.
                Engine.BuildListHtml(classid, 100);
            }
        }

        protected void btbuildDate_Click(object sender, EventArgs e)
        {
            // Builds text such as "2019-3-5" from the three drop-downs. The day list offers 1–31
            // for every month, so a pick like 2019-2-30 makes Convert.ToDateTime throw a
            // FormatException, which is not caught here.
            DateTime date = Convert.ToDateTime(this.ddlyear.SelectedValue + "-" + this.ddlmonth.SelectedValue + "-" + this.ddlday.SelectedValue);
            Engine.BuildContentHtml(date,500);
        }

        private void BindClass()
        {
         
            DataTable dropclasslist = this.dal.BindClassToDropList(1);
            FrameWork.Common.Controls.BindCtrl("0", "所有栏目", "classid", "classname", dropclasslist, this.lbClassID);
        }

        private void BindDate()
        {
            List<int> list = new List<int>();
            for (int i = 2001; i <= Math.Max(2019, DateTime.Now.Year); i++)
            {
                list.Add(i);
            }
            this.ddlyear.DataSource = list;
            this.ddlyear.DataBind();
            // DataBind has already turned the integers into ListItems, so the same list can be
            // cleared and reused for the next drop-down.
            list.Clear();
            for (int j = 1; j <= 12; j++)
            {
                list.Add(j);
            }
            this.ddlmonth.DataSource = list;
            this.ddlmonth.DataBind();
            list.Clear();
            for (int k = 1; k <= 31; k++)
            {
                list.Add(k);
            }
            this.ddlday.DataSource = list;
            this.ddlday.DataBind();
            list.Clear();
            // The int items bind as text without leading zeros, and Month/Day.ToString() give the
            // same form (March is "3"), so these values match existing items.
            this.ddlyear.SelectedValue = DateTime.Now.Year.ToString();
            this.ddlmonth.SelectedValue = DateTime.Now.Month.ToString();
            this.ddlday.SelectedValue = DateTime.Now.Day.ToString();
        }
        protected void btAll_Click(object sender, EventArgs e)
        {

        }

        protected void btSel_Click(object sender, EventArgs e)
        {
            if (this.lbClassID.SelectedIndex <= 0)
            {
                message.Show(this, "请选择一个栏目！");
            }
            else
            {
                string classid = this.lbClassID.SelectedValue;
                try
                {
                     // Any exception from the build is caught below and its message is shown in
                     // place of the success prompt.
                     Engine.BuildListHtml(classid, 100);
                    message.Show(this, "栏目页生成成功！");
                }
                catch (Exception ex)
                {
                    message.Show(this, "栏目页生成失败，原因是" + ex.Message);
                }
            }

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request keeps the user's class and date selections on
            // postbacks; rebinding would reset them to the first class and today.
            if (!IsPostBack)
            {
                this.BindClass();
                this.BindDate();
            }
        }
    }
}
