namespace sybevan
{
    public partial class dataentryehedit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager_1;
        protected global::System.Web.UI.WebControls.Label lblUser;
        protected global::System.Web.UI.WebControls.DropDownList ddlULB;
        protected global::System.Web.UI.WebControls.DropDownList ddlDate;
        protected global::System.Web.UI.WebControls.DropDownList ddlWard;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divehData;
        protected global::System.Web.UI.WebControls.TextBox txtDateof;
        protected global::System.Web.UI.WebControls.TextBox txtWard;
        protected global::System.Web.UI.WebControls.TextBox txtoccupanthousehold;
        protected global::System.Web.UI.WebControls.TextBox txttypeoccupant;
        protected global::System.Web.UI.WebControls.DropDownList ddlOwnTent;
        protected global::System.Web.UI.WebControls.TextBox txtAddLoc;
        protected global::System.Web.UI.WebControls.TextBox txtMobNo;
        protected global::System.Web.UI.WebControls.TextBox txtNoExistPers;
        protected global::System.Web.UI.WebControls.TextBox txtNirmalBandhu;
        protected global::System.Web.UI.WebControls.DropDownList ddlhouseholdbins;
        protected global::System.Web.UI.WebControls.Button btnSave;
    }
}
