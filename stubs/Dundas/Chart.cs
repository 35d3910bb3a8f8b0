// Stand-in for the chart control Dundas.Charting.WebControl.Chart, which cannot be had here: only the members
// this project's pages use; it renders the bound points (label, value, link) as a plain HTML table.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dundas.Charting.WebControl
{
    public class Chart : System.Web.UI.WebControls.WebControl
    {
        public Chart() : base(HtmlTextWriterTag.Div) { }

        public string Title { get; set; }

        public SeriesCollection Series { get; } = new SeriesCollection();

        /// <summary>
        /// Dundas Chart draws series as a chart image. This stub writes only the title and a
        /// label/value table per series, so ChartType, ShadowOffset, BorderColor, the tooltips and
        /// LegendHref change nothing. A point's Exploded=true only bolds its label.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<h3>" + HttpUtility.HtmlEncode(Title) + "</h3>");
            foreach (Series series in Series)
            {
                writer.Write("<table>");
                for (int i = 0; i < series.Points.Count; i++)
                {
                    DataPoint point = series.Points[i];
                    string label = HttpUtility.HtmlEncode(Convert.ToString(point.XValue));
                    if ((point.CustomAttributes ?? "").Contains("Exploded=true"))
                        label = "<strong>" + label + "</strong>";
                    if (!string.IsNullOrEmpty(series.Href))
                        label = "<a href=\"" + HttpUtility.HtmlAttributeEncode(series.Href.Replace("#INDEX", i.ToString())) + "\">" + label + "</a>";
                    writer.Write("<tr><td>" + label + "</td><td>" + point.YValues[0] + "</td></tr>");
                }
                writer.Write("</table>");
            }
        }
    }

    public class SeriesCollection : List<Series>
    {
        public Series Add(string name)
        {
            Series series = new Series { Name = name };
            Add(series);
            return series;
        }
    }

    public class Series
    {
        public string Name { get; set; }
        public string ChartType { get; set; }
        public int ShadowOffset { get; set; }
        public Color BorderColor { get; set; }
        public string CustomAttributes { get; set; }
        public string ToolTip { get; set; }
        public string LegendToolTip { get; set; }
        public string Href { get; set; }
        public string LegendHref { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class DataPointCollection : List<DataPoint>
    {
        /// <summary>One point per x value, its y values taken in order from each y list.</summary>
        public void DataBindXY(IEnumerable xValue, params IEnumerable[] yValues)
        {
            Clear();
            foreach (object x in xValue)
                Add(new DataPoint { XValue = x, YValues = new double[yValues.Length] });
            for (int j = 0; j < yValues.Length; j++)
            {
                int i = 0;
                foreach (object y in yValues[j])
                {
                    if (i >= Count) break;
                    this[i].YValues[j] = Convert.ToDouble(y);
                    i++;
                }
            }
        }
    }

    public class DataPoint
    {
        public object XValue { get; set; }
        public double[] YValues { get; set; }
        public string CustomAttributes { get; set; }
    }
}
