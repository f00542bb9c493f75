namespace sybevan
{
    public partial class _Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblUser;
        protected global::System.Web.UI.WebControls.LinkButton linkLogout;
        protected global::System.Web.UI.WebControls.HiddenField strULBCode;
        protected global::System.Web.UI.WebControls.HiddenField strULBName;
        protected global::System.Web.UI.WebControls.HiddenField strRole;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA99;
    }
}
