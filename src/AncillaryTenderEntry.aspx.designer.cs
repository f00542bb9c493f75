namespace sybevan
{
    public partial class ancillarytenderentry
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager_1;
        protected global::System.Web.UI.WebControls.Label lblUser;
        protected global::System.Web.UI.WebControls.DropDownList ddlULB;
        protected global::System.Web.UI.WebControls.DropDownList ddlDumpsite;
        protected global::System.Web.UI.WebControls.DropDownList ddlNamoftheWork;
        protected global::System.Web.UI.WebControls.DropDownList ddlaafsmemono;
        protected global::System.Web.UI.WebControls.TextBox txtVettedAmt;
        protected global::System.Web.UI.WebControls.TextBox txtaafsmemodate;
        protected global::System.Web.UI.WebControls.TextBox txtaafsamt;
        protected global::System.Web.UI.WebControls.TextBox txtaafsslno;
        protected global::System.Web.UI.WebControls.DropDownList ddltenderinvited;
        protected global::System.Web.UI.WebControls.DropDownList ddlTenderCall;
        protected global::System.Web.UI.WebControls.TextBox txtTenderID;
        protected global::System.Web.UI.WebControls.TextBox txtTenderNITNo;
        protected global::System.Web.UI.WebControls.TextBox txtTenderNITDate;
        protected global::System.Web.UI.WebControls.TextBox txtBiddersPartcptd;
        protected global::System.Web.UI.WebControls.DropDownList ddlTenderFinlzd;
        protected global::System.Web.UI.WebControls.TextBox txtl1bidderNm;
        protected global::System.Web.UI.WebControls.TextBox txtTenderAmt;
        protected global::System.Web.UI.WebControls.Button btnSave;
    }
}
