namespace sybevan
{
    public partial class ancillaryrabillreport
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager_1;
        protected global::System.Web.UI.WebControls.Label lblUser;
        protected global::System.Web.UI.WebControls.DropDownList ddlULB;
        protected global::System.Web.UI.WebControls.Label lblAllULB;
        protected global::System.Web.UI.WebControls.CheckBox chkAllULB;
        protected global::System.Web.UI.HtmlControls.HtmlTable tableReport;
    }
}
