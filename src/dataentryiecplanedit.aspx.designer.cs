namespace sybevan
{
    public partial class dataentryiecplanedit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager_1;
        protected global::System.Web.UI.WebControls.Label lblUser;
        protected global::System.Web.UI.WebControls.DropDownList ddlULB;
        protected global::System.Web.UI.WebControls.DropDownList ddlDate;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diviecplanData;
        protected global::System.Web.UI.WebControls.TextBox txtDateof;
        protected global::System.Web.UI.WebControls.DropDownList ddlIECMaterial;
        protected global::System.Web.UI.WebControls.DropDownList ddlIECMaterialShow;
        protected global::System.Web.UI.WebControls.TextBox txtStrategicLoc;
        protected global::System.Web.UI.WebControls.TextBox txtReqNoIECMt;
        protected global::System.Web.UI.WebControls.TextBox txtSizeIECMt;
        protected global::System.Web.UI.WebControls.TextBox txttotQntyReq;
        protected global::System.Web.UI.WebControls.Button btnSave;
    }
}
