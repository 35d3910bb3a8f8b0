/*
 * Reads ChannelID from the query string. On first load it hooks ddlTemplate so that a selection
 * maps to one of three template files under themes/test/html.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.BLL;
using WelvaVan.CMS.SqlServerTask;

namespace WelvaVan.CMS.Web.manager
{
    public partial class Label_list : System.Web.UI.Page
    {
        /// <summary>
        /// Stays -1 until Page_Load reads the query string.
        /// </summary>
        int ChannelID = -1;
        int ClassID = -1;
        int ParentID;
        WelvaVan.CMS.SqlServerTask.st_class Class = new WelvaVan.CMS.SqlServerTask.st_class();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only an empty ChannelID returns early. An absent one is null, passes this check, and
            // Convert.ToInt32(null) gives 0.
            if (Request.QueryString["ChannelID"] == "") return;
            ChannelID = Convert.ToInt32(Request.QueryString["ChannelID"]);


            ChannelID = Convert.ToInt32(Request.QueryString["ChannelID"]);


            if (!this.Page.IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            ddlTemplate.SelectedIndexChanged += new EventHandler(ddlTemplate_SelectedIndexChanged);
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            
        }

        protected void ddlTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index stays the default when the selection matches none of the three names.
            string FileName = "..\\themes\\test\\html\\index.htm";
            if (ddlTemplate.SelectedValue == "首页模版")
            {
                FileName = "..\\themes\\test\\html\\index.htm";
            }
            else  if (ddlTemplate.SelectedValue == "栏目页面")
            {
                FileName = "..\\themes\\test\\html\\list.htm";
            }
            else  if (ddlTemplate.SelectedValue == "内容页面")
            {
                FileName = "..\\themes\\test\\html\\content.htm";
            }
          
        }
    }
}
