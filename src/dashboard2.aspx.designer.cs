namespace sybevan
{

    public partial class dashboard2
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager_1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Span1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Span2;
        protected global::System.Web.UI.WebControls.Label lblUser;
        protected global::System.Web.UI.WebControls.LinkButton linkLogout;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A17;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A38;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A39;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A48;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li45;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A3001;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A3003;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A555;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A556;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A557;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A558;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A559;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A560;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A561;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A562;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A563;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A564;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A565;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A566;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A567;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A568;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A569;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A570;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A571;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A572;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A573;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A574;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A575;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A576;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A577;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A578;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A708;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A14;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A2;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A19;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A7;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A5;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A20;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A8;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A3;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A21;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A10;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A4;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A22;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A11;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A6;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A23;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A13;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A9;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A24;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A15;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A12;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A25;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A16;
    }
}
