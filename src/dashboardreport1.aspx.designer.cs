namespace sybevan
{
    public partial class dashboardreport1
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager ScriptManager_1;

        protected global::System.Web.UI.WebControls.Panel Panel1;
    }
}
