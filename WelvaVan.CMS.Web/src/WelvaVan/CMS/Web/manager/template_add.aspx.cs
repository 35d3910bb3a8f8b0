/*
 * Lets a manager pick one of five cj theme templates, load its .ascx text into an editor box and
 * write the edited text back to disk. Selecting in ddlTemplate fills txtpath with a relative path
 * and content5 with that file's text. Button1 maps txtpath to a physical path and writes content5
 * only when that path resolves inside the themes folder.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WelvaVan.CMS.IDbTask;
using WelvaVan.CMS.SqlServerTask;
using FrameWork.Common;
namespace WelvaVan.CMS.Web.manager
{
    public partial class template_add : System.Web.UI.Page
    {
        private int ChannelID = -1;
        private int ClassID = -1;

        private int ParentID;
        WelvaVan.CMS.SqlServerTask.st_class Class =
            new WelvaVan.CMS.SqlServerTask.st_class(); 
        protected void Page_Load(object sender, EventArgs e)
        {
            // An empty ChannelID ends the load early; a missing one passes, because
            // Convert.ToInt32 turns a null string into 0.
            if (Request.QueryString["ChannelID"] == "") return;
            this.ChannelID = Convert.ToInt32(Request.QueryString["ChannelID"]);

            
            this.ChannelID = Convert.ToInt32(Request.QueryString["ChannelID"]);


          
            if (!this.Page.IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // txtpath is read back from the posted form, so whatever path is in the box at click
            // time is the one checked and written.
            string temPath = Server.MapPath(txtpath.Text);
            // The folder check runs first, and with && a path outside themes never reaches
            // WriteFile.
            if (IsInThemeFolder(temPath) && MyFile.WriteFile(temPath, content5.Text))
            {
               
            }
        }

        private bool IsInThemeFolder(string fullPath)
        {
            // One separator is appended to the normalized root so that a sibling folder such as
            // themes2 cannot pass the prefix test.
            string root = System.IO.Path.GetFullPath(Server.MapPath("..\\themes"))
                .TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            // GetFullPath collapses .. segments before the comparison, so a path that climbs out
            // of themes fails; case is ignored.
            return System.IO.Path.GetFullPath(fullPath).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        protected void ddlTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            string path = "";
            if (ddlTemplate.SelectedValue == "首页模版")
            {
                path = "..\\themes\\cj\\ascx\\index.ascx";
            }
            else if (ddlTemplate.SelectedValue == "头部模版")
            {
                path = "..\\themes\\cj\\ascx\\head.ascx";
            }
            else if (ddlTemplate.SelectedValue == "栏目页面")
            {
                path = "..\\themes\\cj\\ascx\\list.ascx";
            }
            else if (ddlTemplate.SelectedValue == "专题页面")
            {
                path = "..\\themes\\cj\\ascx\\special.ascx";
            }
            else if (ddlTemplate.SelectedValue == "内容页面")
            {
                path = "..\\themes\\cj\\ascx\\showarticle.ascx";
            }



            
            // The path shown here is the same one Button1 later maps and checks, so editing the
            // box changes where the save goes.
            txtpath.Text = path;


            string temPath = Server.MapPath(txtpath.Text);
            content5.Text = MyFile.ReadFile(temPath);
        }

    }
}
