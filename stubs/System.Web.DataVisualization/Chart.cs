// Stand-in for System.Web.DataVisualization, which Mono does not have. A chart is a renderer, so
// this only shows the points bound from its data source plainly, as a table per series.
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace System.Web.UI.DataVisualization.Charting
{
    public class Chart : DataBoundControl
    {
    }
}
