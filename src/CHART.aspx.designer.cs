namespace sybevan
{
    public partial class CHART
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.DataVisualization.Charting.Chart Chart1;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    }
}
