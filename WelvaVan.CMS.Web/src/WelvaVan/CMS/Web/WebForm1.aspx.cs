/*
 * Button1 sends TextBox1's text as-is to sCommon.GetSql and writes the row count of the first
 * returned table straight into the response. Loading the page does nothing.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WelvaVan.CMS.SqlServerTask;
namespace WelvaVan.CMS.Web
{
    public partial class WebForm1 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            sCommon com = new sCommon();
            DataSet ds = com.GetSql(TextBox1.Text);
            Response.Write(ds.Tables[0].Rows.Count);

        }
        
    }
}
