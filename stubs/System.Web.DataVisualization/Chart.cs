// Stand-in for System.Web.DataVisualization, which Mono does not have. A chart is a renderer, so
// this only shows the points bound from its data source plainly: a table per series, one row a
// point (the X value and its Y values).
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace System.Web.UI.DataVisualization.Charting
{
    public class Chart : DataBoundControl
    {
        readonly SeriesCollection series = new SeriesCollection();
        readonly ChartAreaCollection chartAreas = new ChartAreaCollection();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public SeriesCollection Series { get { return series; } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ChartAreaCollection ChartAreas { get { return chartAreas; } }

        protected override void PerformDataBinding(IEnumerable data)
        {
            foreach (Series s in series)
            {
                s.Points.Clear();
                if (data == null) continue;
                foreach (object row in data)
                {
                    var point = new List<string> { Convert.ToString(DataBinder.GetPropertyValue(row, s.XValueMember)) };
                    foreach (string y in s.YValueMembers.Split(','))
                        point.Add(Convert.ToString(DataBinder.GetPropertyValue(row, y.Trim())));
                    s.Points.Add(point);
                }
            }
        }

        /// <summary>
        /// The real Chart renders an image of the chart, but this stub writes one HTML table per
        /// series with the raw bound values and never uses ChartAreas.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            foreach (Series s in series)
            {
                writer.Write("<table id=\"" + ClientID + "_" + s.Name + "\"><caption>" + HttpUtility.HtmlEncode(s.Name) + "</caption>");
                foreach (List<string> point in s.Points)
                {
                    writer.Write("<tr>");
                    foreach (string value in point)
                        writer.Write("<td>" + HttpUtility.HtmlEncode(value) + "</td>");
                    writer.Write("</tr>");
                }
                writer.Write("</table>");
            }
        }
    }

    public class Series
    {
        /// <summary>
        /// The real Series exposes a DataPointCollection of DataPoint objects, but here the points
        /// are string lists with the X value first.
        /// </summary>
        internal readonly List<List<string>> Points = new List<List<string>>();
        public string Name { get; set; }
        public string XValueMember { get; set; }
        public string YValueMembers { get; set; }
    }

    public class ChartArea
    {
        public string Name { get; set; }
    }

    public class SeriesCollection : Collection<Series>
    {
    }

    public class ChartAreaCollection : Collection<ChartArea>
    {
    }
}
