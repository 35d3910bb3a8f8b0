using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using Dundas.Charting.WebControl;
using System.Drawing;
using WelvaVan.CMS;
using System.Web.Security;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;

namespace evlatra
{
    public class voteview : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Label Label1;
        protected Dundas.Charting.WebControl.Chart Chart1;

        protected void Page_Load(object sender, EventArgs e)
        {
            WelvaVan.CMS.SqlServerTask.st_vote v = new WelvaVan.CMS.SqlServerTask.st_vote();
            DataSet data = v.GetList("");

            string votes = data.Tables[0].Rows[0]["vote"].ToString();
            string votenumstr = data.Tables[0].Rows[0]["votenum"].ToString();
            //数据
            string[] votelist = votes.Split('|');
            string[] votenumlist = votenumstr.Split('|');

            double[] voteCounts = new double[votelist.Length];     
            string[] labels = new string[votelist.Length];//指标

            for (int i = 0; i < votelist.Length; i++)
            {
                voteCounts[i] = Convert.ToInt64(votenumlist[i]);             
                labels[i] = votelist[i];
            }

             Series S1 = Chart1.Series.Add("My series");
             S1.ChartType = "Pie";
             
             S1.ShadowOffset = 2;
             S1.BorderColor = Color.DarkGray;
             // Use custom attribute to set label style to Outside
             S1.CustomAttributes = "LabelStyle=Outside";
             //Use data point tooltip, synchronous with data point label
             S1.ToolTip = "#VALX: #VAL{} 人投票";//VAL->transval
             //Use data point legend tooltip, synchronous with data point label
             S1.LegendToolTip = "#PERCENT";

             S1.Href = "voteview.aspx?pointIndex=#INDEX";
             S1.LegendHref = "voteview.aspx?pointIndex=#INDEX";
            Chart1.Title = data.Tables[0].Rows[0]["votetitle"].ToString();
            // Bind the double array to the Y axis points of the series.
            S1.Points.DataBindXY(labels, new System.Collections.IEnumerable[] { voteCounts });
             
            if (this.Page.Request["pointIndex"] != null)
            {
                int pointIndex = int.Parse(this.Page.Request["pointIndex"]);

                if (pointIndex >= 0 && pointIndex < S1.Points.Count)
                {
                    // Set the point as explode from the Pie
                    S1.Points[pointIndex].CustomAttributes += "Exploded=true";
                }
            }
        }
    }
}
