/*
 * Manages the keyword list in t_keyword: a paged DataList of keywords, an add box, and a per-row
 * delete behind a confirm prompt. Databind is the single refresh path, called on first load, on
 * page change, after an add and after a delete. It fills AllRecCount by reference and passes it to
 * the pager.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.SqlServerTask;
using System.Xml.Serialization;
using WelvaVan.CMS.Model;
using log4net;

public partial class keyword : System.Web.UI.Page
{
    private int PageSize = 20;
    private int AllRecCount;
    sCommon Common = new sCommon();
    st_keyword dal = new st_keyword();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            Databind();
            AspNetPager1.PageSize = PageSize;
            AspNetPager1.GroupingText = "";
            AspNetPager1.PrevPageText = "上一页";
            AspNetPager1.NextPageText = "下一页";
            AspNetPager1.FirstPageText = "首页";
            AspNetPager1.LastPageText = "尾页";
            AspNetPager1.ShowInputBox = Wuqi.Webdiyer.ShowInputBox.Always;
            AspNetPager1.CurrentPageIndex = 1;
        }
    }

    /// <summary>
    /// 绑定关键字数据
    /// </summary>
    private void Databind()
    {
        // KeyID is the key column and "1=1" selects every row. The current pager index picks which
        // page of PageSize rows comes back.
        DataList1.DataSource = Common.GetListPage("t_keyword", "KeyID", "*", true, "1=1", ref AllRecCount, PageSize, AspNetPager1.CurrentPageIndex);
        // Set before DataBind so DataKeys holds each row's KeyID for the delete handler.
        DataList1.DataKeyField = "KeyID";
        DataList1.DataBind();
        AspNetPager1.RecordCount = AllRecCount;
    }

    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        Databind();
    }

    protected void DataList1_ItemCreated(Object sender, DataListItemEventArgs e)
    {
        switch (e.Item.ItemType)
        {
            case ListItemType.Item:
            case ListItemType.AlternatingItem:
                //在删除前添加弹出式确认框
                LinkButton linkbt = (LinkButton)e.Item.FindControl("Link_delete");
                linkbt.Attributes.Add("onclick", "return confirm('确定要删除此关键字吗？')");
                break;
        }
    }

    protected void btnAdd_Click(object sender, EventArgs e)
    {
        mt_keyword model = new mt_keyword();
        model.KeyWord = txtKewWord.Text;
        dal.Add(model);
        // The entered text is HTML-encoded so it shows as plain text in the label.
        lblMSG.Text = "添加成功：" + HttpUtility.HtmlEncode(txtKewWord.Text);
        Databind();
    }

    protected void DataList1_DeleteCommand(object source, DataListCommandEventArgs e)
    {
        int KeyID = (int)DataList1.DataKeys[e.Item.ItemIndex];
        dal.Delete(KeyID);
        Databind();
    }
}
