/*
 * Collects one scale-up plan record per ULB (staffing, bins and vehicles, wet and dry waste
 * processing, land, project progress and fund use) and inserts it as one row into
 * scaleup_plan_frshwste_master. Page_Load turns away requests without a session user and opens the
 * database connections. On the first load it fills the ULB list, pins it to the user's own ULB
 * where the user name matches a ULB name, and then resets every field through SetZero.
 * btnSave_Click rejects a second record for the same ULB name, takes the next serial number while
 * holding a static lock, and builds a literal INSERT from the controls using SqlText and
 * SqlNumber. It reports the outcome with a script alert and clears the form only after an insert
 * attempt that raised no exception.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Globalization;
using System.Web.UI.DataVisualization.Charting;
using MySql.Data.MySqlClient;
using System.Data.Sql;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace sybevan
{
    /// <summary>
    /// Code-behind for the data-entry page. Each control field below is bound to the markup control
    /// with the same ID, so renaming a field means renaming that control's ID as well. The page
    /// works against the database only through objDataTransaction.
    /// </summary>
    public class dataentrysclplanfrshwaste_master : System.Web.UI.Page
    {
        /// <summary>
        /// Page-level controls. The ScriptManager is what lets
        /// ScriptManager.RegisterClientScriptBlock alerts run during partial postbacks from the
        /// UpdatePanel.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager ScriptManager_1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Span1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Span2;

        /// <summary>
        /// Shows the logged-in name. Page_Load refills it from Session["name"] on every request,
        /// postbacks included.
        /// </summary>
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

        protected global::System.Web.UI.HtmlControls.HtmlAnchor A18;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor A26;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor A27;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor A28;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor A29;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor A30;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA31;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA32;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor AB51;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor AB52;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA33;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA34;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA35;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA36;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA37;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA38;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA39;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA40;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA41;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA99;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA42;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA43;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor AB53;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA45;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA46;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA47;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA48;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA49;


        protected global::System.Web.UI.HtmlControls.HtmlAnchor A921;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor A922;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor A923;

        /// <summary>
        /// Wraps the entry form, so saves can post back partially; that is why messages go through
        /// ScriptManager rather than Response.Write.
        /// </summary>
        protected global::System.Web.UI.UpdatePanel UpdatePanel4;

        /// <summary>
        /// Filled by LoadULB with ulb_name as the display text and ulb_code as the value. On save,
        /// the text drives the duplicate check and the ulb_name column, while the value goes into
        /// ulb_code.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlULB;
        /// <summary>
        /// Ward count. SetZero starts it at "0"; on save it goes through SqlNumber, so only text
        /// that parses as a decimal is stored, and anything else is stored as NULL.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txttotal_wards;
        /// <summary>
        /// Three free-text people fields. Each is stored quoted after SqlText removes apostrophes,
        /// and stored as NULL only when the box is left completely empty.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtmcplnrnm;
        protected global::System.Web.UI.WebControls.TextBox txtprgcordnm;
        protected global::System.Web.UI.WebControls.TextBox txtprgcordcntno;
        /// <summary>
        /// From here to txtfotgap, each numeric box is followed by its own CompareValidator. Each
        /// box starts at "0" and is written unquoted through SqlNumber. The required, trained,
        /// untrained and gap boxes are four separate inputs, and this class computes none of them
        /// from the others.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtnsrqrd;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator54;
        protected global::System.Web.UI.WebControls.TextBox txtnsinpostrnd;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator53;
        protected global::System.Web.UI.WebControls.TextBox txtnsinposuntrnd;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator52;
        protected global::System.Web.UI.WebControls.TextBox txtnsgap;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator51;
        protected global::System.Web.UI.WebControls.TextBox txtnbrqrd;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator50;
        protected global::System.Web.UI.WebControls.TextBox txtnbinpostrnd;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator49;
        protected global::System.Web.UI.WebControls.TextBox txtnbinposuntrnd;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator48;
        protected global::System.Web.UI.WebControls.TextBox txtnbgap;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator47;
        protected global::System.Web.UI.WebControls.TextBox txtpcrqrd;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator46;
        protected global::System.Web.UI.WebControls.TextBox txtpcinpostrnd;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator45;
        protected global::System.Web.UI.WebControls.TextBox txtpcinposuntrnd;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator44;
        protected global::System.Web.UI.WebControls.TextBox txtpcgap;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator43;
        /// <summary>
        /// Ward coverage counts (full, partial, not covered). They are stored as three independent
        /// numbers; nothing here checks that they add up to txttotal_wards.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtnoofwards_fullseg;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator42;
        protected global::System.Web.UI.WebControls.TextBox txtnoofwards_partseg;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator41;
        protected global::System.Web.UI.WebControls.TextBox txtnoofwards_notcovered;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator39;
        /// <summary>
        /// Required, available and gap triples for five kinds of equipment. As above, the gap value
        /// is whatever the user typed, not a difference computed here.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txthbreq;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator55;
        protected global::System.Web.UI.WebControls.TextBox txthbavl;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator56;
        protected global::System.Web.UI.WebControls.TextBox txthbgap;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator57;
        protected global::System.Web.UI.WebControls.TextBox txtcbreq;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator58;
        protected global::System.Web.UI.WebControls.TextBox txtcbavl;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator59;
        protected global::System.Web.UI.WebControls.TextBox txtcbgap;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator60;
        protected global::System.Web.UI.WebControls.TextBox txtptcreq;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator61;
        protected global::System.Web.UI.WebControls.TextBox txtptcavl;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator62;
        protected global::System.Web.UI.WebControls.TextBox txtptcgap;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator63;
        protected global::System.Web.UI.WebControls.TextBox txtbotreq;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator64;
        protected global::System.Web.UI.WebControls.TextBox txtbotavl;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator65;
        protected global::System.Web.UI.WebControls.TextBox txtbotgap;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator66;
        protected global::System.Web.UI.WebControls.TextBox txtfotreq;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator67;
        protected global::System.Web.UI.WebControls.TextBox txtfotavl;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator68;
        protected global::System.Web.UI.WebControls.TextBox txtfotgap;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator69;
        /// <summary>
        /// Choice lists for waste processing. On save, each list stores its selected item's trimmed
        /// text, not its value, and an item with blank text becomes NULL.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlalrdstupwtwstpu;
        protected global::System.Web.UI.WebControls.DropDownList ddlwtwstprtfull;
        protected global::System.Web.UI.WebControls.DropDownList ddltchglyused;
        protected global::System.Web.UI.WebControls.TextBox txtcapplant;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator70;
        protected global::System.Web.UI.WebControls.DropDownList ddlalrdstupdrywstpu;
        protected global::System.Web.UI.WebControls.DropDownList ddldrywstprtfull;
        /// <summary>
        /// Free text describing dry-waste disposal; empty becomes NULL and anything else is quoted
        /// after SqlText.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txthwdrywstbngdisposed;
        protected global::System.Web.UI.WebControls.TextBox txtcapmrf;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator71;
        protected global::System.Web.UI.WebControls.DropDownList ddllndfrwstproavl;
        protected global::System.Web.UI.WebControls.TextBox txtqntylnd;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator72;
        /// <summary>
        /// Free-text land status, followed by a date box with a calendar popup. SetZero fills the
        /// date box with today's India date as dd/MM/yyyy, and on save it passes through
        /// clsContant.convDate_yyymmdd before being quoted.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtprsstuslndidproidt;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender15;
        protected global::AjaxControlToolkit.TextBoxWatermarkExtender TextBoxWatermarkExtender15;
        protected global::System.Web.UI.WebControls.TextBox txtdexpecteddatetkposslnd;
        protected global::System.Web.UI.WebControls.ImageButton imgCalender11;
        protected global::System.Web.UI.WebControls.TextBox txtarlndtogetposs;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator74;
        /// <summary>
        /// Controls stored in the sipu_* columns: sanction number and date, amounts, tender and
        /// work-order choices, work dates, progress, capacities and remarks. The insert writes them
        /// in the order the column list names them, which differs from the order they are declared
        /// here.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtsipu_sanc_no;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender234;
        protected global::AjaxControlToolkit.TextBoxWatermarkExtender TextBoxWatermarkExtender234;
        protected global::System.Web.UI.WebControls.TextBox txtsipu_sanc_date;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton234;
        /// <summary>
        /// Sanction amount and funds received. Both are numeric and pass through SqlNumber, so a
        /// value such as "1,250.50" is stored as 1250.50.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtsoipu_sancamt;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator73;
        protected global::System.Web.UI.WebControls.TextBox txtsoipu_fundrcvd;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator75;
        protected global::System.Web.UI.WebControls.DropDownList ddlsoipu_tndrfinlzd;
        protected global::System.Web.UI.WebControls.DropDownList ddlsoipu_wkordissued;
        protected global::System.Web.UI.WebControls.DropDownList ddlsoipu_wkstarted;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender235;
        protected global::AjaxControlToolkit.TextBoxWatermarkExtender TextBoxWatermarkExtender235;
        protected global::System.Web.UI.WebControls.TextBox txtsipu_work_startdt;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton235;
        protected global::System.Web.UI.WebControls.TextBox txtsoipu_progress;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator76;
        protected global::System.Web.UI.WebControls.DropDownList ddlsoipu_wrkcompltd;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender236;
        protected global::AjaxControlToolkit.TextBoxWatermarkExtender TextBoxWatermarkExtender236;
        protected global::System.Web.UI.WebControls.TextBox txtsipu_work_enddt;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton236;
        protected global::System.Web.UI.WebControls.TextBox txtsoipu_compcap;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected global::System.Web.UI.WebControls.TextBox txtsoipu_prsntcomp;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator3;
        protected global::System.Web.UI.WebControls.TextBox txtsoipu_mrfcap;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator2;
        protected global::System.Web.UI.WebControls.TextBox txtsipu_remarks;
        /// <summary>
        /// Controls stored in the sfwpp_* columns. Every date box among them defaults to today and
        /// is converted by clsContant.convDate_yyymmdd on save.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlsofwpp_tndrfnlzd;
        protected global::System.Web.UI.WebControls.TextBox txtsofwpp_aafsmemono;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;
        protected global::AjaxControlToolkit.TextBoxWatermarkExtender TextBoxWatermarkExtender1;
        protected global::System.Web.UI.WebControls.TextBox txtsofwpp_aafsdate;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
        protected global::System.Web.UI.WebControls.TextBox txtsofwpp_aafsamt;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator77;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender237;
        protected global::AjaxControlToolkit.TextBoxWatermarkExtender TextBoxWatermarkExtender237;
        protected global::System.Web.UI.WebControls.TextBox txtsfwpp_tndrinvtdt;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton237;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender238;
        protected global::AjaxControlToolkit.TextBoxWatermarkExtender TextBoxWatermarkExtender238;
        protected global::System.Web.UI.WebControls.TextBox txtsfwpp_tndrenddt;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton238;
        protected global::System.Web.UI.WebControls.DropDownList ddlsofwpp_wkordissued;
        protected global::System.Web.UI.WebControls.TextBox txtsfwpp_wo_no;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender239;
        protected global::AjaxControlToolkit.TextBoxWatermarkExtender TextBoxWatermarkExtender239;
        protected global::System.Web.UI.WebControls.TextBox txtsfwpp_wo_dt;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton239;
        protected global::System.Web.UI.WebControls.DropDownList ddlsfwpp_agrmnt_finlz;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender240;
        protected global::AjaxControlToolkit.TextBoxWatermarkExtender TextBoxWatermarkExtender240;
        protected global::System.Web.UI.WebControls.TextBox txtsfwpp_agrmnt_finlzdt;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton240;
        protected global::System.Web.UI.WebControls.DropDownList ddlsofwpp_wkstarted;
        protected global::System.Web.UI.WebControls.TextBox txtsofwpp_progress;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator78;
        protected global::System.Web.UI.WebControls.DropDownList ddlsofwpp_wrkcompl;
        protected global::System.Web.UI.WebControls.TextBox txtsofwpp_compocap;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator79;
        protected global::System.Web.UI.WebControls.TextBox txtsofwpp_mrfcap;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator80;
        /// <summary>
        /// Estimated wet and dry quantities per day, stored as decimals. Each is paired with a
        /// choice list recording whether processing has started.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtsfwpp_wet_est_qnty_perday;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator81;
        protected global::System.Web.UI.WebControls.DropDownList ddlsfwpp_wet_prc_started;
        protected global::System.Web.UI.WebControls.TextBox txtsfwpp_dry_est_qnty_perday;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator4;
        protected global::System.Web.UI.WebControls.DropDownList ddlsfwpp_dry_prc_started;
        protected global::System.Web.UI.WebControls.DropDownList ddlsofwpp_ppporipp;
        protected global::System.Web.UI.WebControls.DropDownList ddlsofwpp_nodalauth;
        protected global::System.Web.UI.WebControls.TextBox txtsofwpp_agencyengd;
        /// <summary>
        /// Five allocated, submitted and pending amount triples, stored in the *_allocamt_cumm,
        /// *_ucamt_cumm and *_pndamt_cumm columns. Each is an independent input, and pending is not
        /// derived from allocated minus submitted.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtiecallcamt;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator82;
        protected global::System.Web.UI.WebControls.TextBox txtiecucsubmtamt;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator83;
        protected global::System.Web.UI.WebControls.TextBox txtiecucpendamt;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator84;
        protected global::System.Web.UI.WebControls.TextBox txtcballcamt;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator85;
        protected global::System.Web.UI.WebControls.TextBox txtcbucsubmtamt;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator86;
        protected global::System.Web.UI.WebControls.TextBox txtcbucpendamt;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator87;
        protected global::System.Web.UI.WebControls.TextBox txtnsallcamt;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator88;
        protected global::System.Web.UI.WebControls.TextBox txtnsucsubmtamt;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator89;
        protected global::System.Web.UI.WebControls.TextBox txtnsucpendamt;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator90;
        protected global::System.Web.UI.WebControls.TextBox txtnballcamt;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator91;
        protected global::System.Web.UI.WebControls.TextBox txtnbucsubmtamt;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator92;
        protected global::System.Web.UI.WebControls.TextBox txtnbucpendamt;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator93;
        protected global::System.Web.UI.WebControls.TextBox txtmpallcamt;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator94;
        protected global::System.Web.UI.WebControls.TextBox txtmpucsubmtamt;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator95;
        protected global::System.Web.UI.WebControls.TextBox txtmpucpendamt;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator96;
        /// <summary>
        /// Free-text plan summary, stored in the scaleupplan column as the last user value before
        /// ins_dt.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtovrallscaleupplan;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden2;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden3;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden4;
        /// <summary>
        /// Triggers btnSave_Click, which writes every control above into a single INSERT.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btnSave;

        public string strCurVaccin = "";
        public string strCurCode = "";
        private int intFlag = 0;
        /// <summary>
        /// Per-request data access helper, created fresh with each page instance. Page_Load must
        /// call createDbConnections on it before LoadULB, LockControls or btnSave_Click issue
        /// queries.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Static, so one monitor object is shared by every request this application process
        /// serves. btnSave_Click holds it while reading the highest slno and inserting, so two
        /// saves in the same process cannot compute the same next number.
        /// </summary>
        private static readonly object objSlnoLock = new object();
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;


        /************************************************** Page Load ***********************************************/

        #region-----------------          Page Load           ----------------------

        protected void Page_Load(object sender, EventArgs e)
        {
            // With endResponse set to true, Redirect stops the request, so nothing below runs for
            // a visitor without a session name, including the ToString on the next lines.
            if (Session["name"] == null)
            {

                Response.Redirect("~/Account/Login.aspx", true);

            }

            // Runs on every request, postbacks included, because the save handler on a postback
            // also needs open connections.
            objDataTransaction.createDbConnections();

            lblUser.Text = Session["name"].ToString();

            

            // Only the first GET fills and resets the form. On postbacks the controls keep their
            // posted and view-state values, so a save sees what the user typed rather than the
            // defaults.
            if (!IsPostBack)
            {
                System.Web.HttpContext context = System.Web.HttpContext.Current;
               
                clsContant.intTempSlNo = 1;

                // The order matters. LockControls searches the items LoadULB has just added, and
                // SetZero then sets the other fields without touching the ULB list.
                LoadULB();

                LockControls();

                SetZero();

               
                if (Session["role"].ToString() == "Administrator")
                {

                }
               else if (Session["role"].ToString() == "CVC" || Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB" || Session["role"].ToString() == "CVCDISTRICT")
                {
                }
                else
                {


                }



            }



        }

        #endregion


        /************************************************** Methods ***********************************************/


        private void LoadULB()
        {
            // Any query or binding error is logged through clsLogWriter and swallowed, leaving the
            // list as it was; the page still renders.
            try
            {

                // Sorting by ulb_name makes the list alphabetical, so the first ULB in name order
                // becomes the default selection below.
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> items = new List<ListItem>();
                // With zero rows the existing items are kept, because Clear only runs inside this
                // branch.
                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();


                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Items are collected first and added in one AddRange call. Text is the
                        // name and value is the code, which btnSave_Click reads back separately.
                        items.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                    }


                    ddlULB.Items.AddRange(items.ToArray());
                    // The default selection; LockControls may move it to the user's own ULB right
                    // after.
                    ddlULB.SelectedIndex = 0;

                }


            }

            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        private void LockControls()
        {
            try
            {
                // The list starts enabled and is disabled only when the user name matches a ULB
                // below.
                ddlULB.Enabled = true;

                // This compares the login name, not the role, with "Administrator". Only that
                // exact name skips the lookup; every other user is checked against ulb_master.
                if (Session["name"].ToString() == "Administrator")
                {

                }
                else
                {

                    // Looks for a ULB whose name equals the trimmed session name. EscapeString
                    // escapes quotes and backslashes in the name before it is placed inside the
                    // literal.
                    DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                    if (dt.Rows.Count > 0)
                    {
                        // FindByText needs an exact, case-sensitive match with an item's text. If
                        // none matches, the selection stays on the first item, but the list is
                        // still disabled below.
                        ListItem li = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                        if (li != null)
                        {
                            // DropDownList allows only one selected item and throws at render if
                            // two are marked. The previous default must therefore be cleared
                            // before the match is marked.
                            ddlULB.ClearSelection();
                            li.Selected = true;
                        }
                        // Disabling keeps a ULB user from choosing another ULB. The server-side
                        // selection still carries into the postback through view state.
                        ddlULB.Enabled = false;
                    }
                }


            }

            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Prepares free text for a quoted SQL literal. Null becomes an empty string. Apostrophes
        /// are removed rather than escaped, the result is trimmed, and EscapeString handles what
        /// remains, such as backslashes and double quotes. Example: " O'Brien " becomes "OBrien".
        /// Callers add the surrounding quotes themselves.
        /// </summary>
        private string SqlText(string value)
        {
            if (value == null)
            {
                return "";
            }
            return MySqlHelper.EscapeString(value.Replace("'", "").Trim());
        }

        /// <summary>
        /// Turns user text into an unquoted numeric literal or the word NULL. Apostrophes are
        /// removed and the rest is trimmed, then parsed with the invariant culture, which accepts a
        /// sign, a decimal point and thousands separators. Examples: " 42 " gives "42", "1,250.50"
        /// gives "1250.50", "1,5" gives "15" because the comma is read as a grouping separator, and
        /// "12abc" or null gives "NULL".
        /// </summary>
        private string SqlNumber(string value)
        {
            decimal number;
            if (value != null && decimal.TryParse(value.Replace("'", "").Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out number))
            {
                return number.ToString(CultureInfo.InvariantCulture);
            }
            return "NULL";
        }

        private void SetZero()
        {

            // The lookup uses the Windows time zone ID and throws if the host does not know it.
            // SetZero has no catch, so that error would reach the caller: Page_Load, or the end of
            // btnSave_Click.
            TimeZoneInfo indianTime = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            // Today in India time, formatted day-first. This is the text format every date box
            // holds and that convDate_yyymmdd receives on save.
            string dt = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, indianTime).ToString("dd/MM/yyyy");

            // Defaults: numeric boxes get "0", text boxes get "", date boxes get today and lists
            // go to their first item. Because "0" is not empty, an untouched numeric box saves as
            // 0 rather than NULL. The ULB list is not reset here, so it keeps its selection after
            // a save.
            txttotal_wards.Text = "0";
            txtmcplnrnm.Text = "";
            txtprgcordnm.Text = "";
            txtprgcordcntno.Text = "";
            txtnsrqrd.Text = "0";
            txtnsinpostrnd.Text = "0";
            txtnsinposuntrnd.Text = "0";
            txtnsgap.Text = "0";
            txtnbrqrd.Text = "0";
            txtnbinpostrnd.Text = "0";
            txtnbinposuntrnd.Text = "0";
            txtnbgap.Text = "0";
            txtpcrqrd.Text = "0";
            txtpcinpostrnd.Text = "0";
            txtpcinposuntrnd.Text = "0";
            txtpcgap.Text = "0";
            txtnoofwards_fullseg.Text = "0";
            txtnoofwards_partseg.Text = "0";
            txtnoofwards_notcovered.Text = "0";
            txthbreq.Text = "0";
            txthbavl.Text = "0";
            txthbgap.Text = "0";
            txtcbreq.Text = "0";
            txtcbavl.Text = "0";
            txtcbgap.Text = "0";
            txtptcreq.Text = "0";
            txtptcavl.Text = "0";
            txtptcgap.Text = "0";
            txtbotreq.Text = "0";
            txtbotavl.Text = "0";
            txtbotgap.Text = "0";
            txtfotreq.Text = "0";
            txtfotavl.Text = "0";
            txtfotgap.Text = "0";
            // Setting SelectedIndex to 0 assumes each list has at least one item; these lists are
            // filled in markup, not by this class.
            ddlalrdstupwtwstpu.SelectedIndex = 0;
            ddlwtwstprtfull.SelectedIndex = 0;
            ddltchglyused.SelectedIndex = 0;
            txtcapplant.Text = "0";
            ddlalrdstupdrywstpu.SelectedIndex = 0;
            ddldrywstprtfull.SelectedIndex = 0;
            txthwdrywstbngdisposed.Text = "";
            txtcapmrf.Text = "0";
            ddllndfrwstproavl.SelectedIndex = 0;
            txtqntylnd.Text = "0";
            txtprsstuslndidproidt.Text = "";
            // This and every other date box default to today, so a date the user never touches is
            // saved as the current date rather than NULL.
            txtdexpecteddatetkposslnd.Text = dt;
            txtarlndtogetposs.Text = "0";
            txtsipu_sanc_no.Text = "";
            txtsipu_sanc_date.Text = dt;
            txtsipu_work_startdt.Text = dt;
            txtsipu_work_enddt.Text = dt;
            txtsipu_remarks.Text = "";
            txtsfwpp_tndrinvtdt.Text = dt;
            txtsfwpp_tndrenddt.Text = dt;
            txtsfwpp_wo_no.Text = "";
            txtsfwpp_wo_dt.Text = dt;
            ddlsfwpp_agrmnt_finlz.SelectedIndex = 0;
            txtsfwpp_agrmnt_finlzdt.Text = dt;
            txtsfwpp_wet_est_qnty_perday.Text = "0";
            ddlsfwpp_wet_prc_started.SelectedIndex = 0;
            txtsfwpp_dry_est_qnty_perday.Text = "0";
            ddlsfwpp_dry_prc_started.SelectedIndex = 0;
            txtsoipu_sancamt.Text = "0";
            txtsoipu_fundrcvd.Text = "0";
            ddlsoipu_tndrfinlzd.SelectedIndex = 0;
            ddlsoipu_wkordissued.SelectedIndex = 0;
            ddlsoipu_wkstarted.SelectedIndex = 0;
            txtsoipu_progress.Text = "0";
            ddlsoipu_wrkcompltd.SelectedIndex = 0;
            txtsoipu_compcap.Text = "0";
            txtsoipu_prsntcomp.Text = "0";
            txtsoipu_mrfcap.Text = "0";
            ddlsofwpp_tndrfnlzd.SelectedIndex = 0;
            txtsofwpp_aafsmemono.Text = "";
            txtsofwpp_aafsamt.Text = "0";
            txtsofwpp_aafsdate.Text = dt;
            ddlsofwpp_wkordissued.SelectedIndex = 0;
            ddlsofwpp_wkstarted.SelectedIndex = 0;
            txtsofwpp_progress.Text = "0";
            ddlsofwpp_wrkcompl.SelectedIndex = 0;
            txtsofwpp_compocap.Text = "0";
            txtsofwpp_mrfcap.Text = "0";
            ddlsofwpp_ppporipp.SelectedIndex = 0;
            ddlsofwpp_nodalauth.SelectedIndex = 0;
            txtsofwpp_agencyengd.Text = "";
            txtiecallcamt.Text = "0";
            txtiecucsubmtamt.Text = "0";
            txtiecucpendamt.Text = "0";
            txtcballcamt.Text = "0";
            txtcbucsubmtamt.Text = "0";
            txtcbucpendamt.Text = "0";
            txtnsallcamt.Text = "0";
            txtnsucsubmtamt.Text = "0";
            txtnsucpendamt.Text = "0";
            txtnballcamt.Text = "0";
            txtnbucsubmtamt.Text = "0";
            txtnbucpendamt.Text = "0";
            txtmpallcamt.Text = "0";
            txtmpucsubmtamt.Text = "0";
            txtmpucpendamt.Text = "0";
            txtovrallscaleupplan.Text = "";
        }


        /************************************************** Buttons ***********************************************/
        #region Buttons
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            // Forms authentication is signed out and the session keys are cleared before the
            // session is abandoned, so nothing in this request can still read the old user.
            try
            {
                FormsAuthentication.SignOut();

                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;

                Session.Abandon();

                // Redirecting with true ends the request by raising ThreadAbortException. The
                // catch below logs that exception too, and the runtime rethrows it after the
                // catch, so the redirect still happens.
                Response.Redirect("~/Account/Login.aspx", true);
            }
            catch (Exception exc)
            {
                clsLogWriter.writeEx(exc, this);
            }
        }

        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                System.Web.HttpContext context = System.Web.HttpContext.Current;
                // Passing false lets the request finish normally instead of aborting the thread,
                // so the catch is not triggered by the redirect itself.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        protected void btnReport_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Rearranges a day-first string by fixed positions. Characters 0 to 1 are taken as the
        /// day, 3 to 4 as the month and 6 to 9 as the year, so DD/MM/YYYY returns YYYY/MM/DD.
        /// Whatever characters sit at positions 2 and 5 are ignored. Input shorter than ten
        /// characters, or null, is logged and returned unchanged.
        /// </summary>
        public String ConvertDateValue_MM_DD_YYYY(String strValue)
        {
            try
            {
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                return strValue;
            }
        }
        /// <summary>
        /// Splits on '/', pads the first two parts to two digits and keeps only the first four
        /// characters of the third, which drops any time part. The first two parts are swapped in
        /// the output. Example: "3/9/" plus a four-digit year and a time returns "09/03/" plus that
        /// year. Null input throws before the try, because the ToString call sits outside it.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strNewDateTime = strDateTime.ToString();

            try
            {
                string[] strArrDayMonthYear;
                strArrDayMonthYear = strDateTime.ToString().Split('/');
                // Padding only handles one-digit parts. A value with fewer than three parts, or a
                // year part shorter than four characters, throws inside the try and falls back to
                // the original text.
                if (strArrDayMonthYear[0].Length == 1)
                {
                    strArrDayMonthYear[0] = "0" + strArrDayMonthYear[0];
                }
                if (strArrDayMonthYear[1].Length == 1)
                {
                    strArrDayMonthYear[1] = "0" + strArrDayMonthYear[1];
                }
                strArrDayMonthYear[2] = strArrDayMonthYear[2].Substring(0, 4);
                strNewDateTime = strArrDayMonthYear[1] + "/" + strArrDayMonthYear[0] + "/" + strArrDayMonthYear[2];
                return strNewDateTime;
            }
            catch (Exception)
            {
                return strNewDateTime;

            }
        }

        /// <summary>
        /// Applies the same split and padding as LocalDateTime, but builds year-first output with
        /// hyphens and does not swap the first two parts. The first part is placed as the month.
        /// Example: "3/9/" plus a year and a time gives the year followed by "-03-09". Bad input
        /// returns the original text, and null input throws before the try.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strNewDateTime = strDateTime.ToString();

            try
            {
                string[] strArrDayMonthYear;
                strArrDayMonthYear = strDateTime.ToString().Split('/');
                if (strArrDayMonthYear[0].Length == 1)
                {
                    strArrDayMonthYear[0] = "0" + strArrDayMonthYear[0];
                }
                if (strArrDayMonthYear[1].Length == 1)
                {
                    strArrDayMonthYear[1] = "0" + strArrDayMonthYear[1];
                }
                strArrDayMonthYear[2] = strArrDayMonthYear[2].Substring(0, 4);
                strNewDateTime = strArrDayMonthYear[2] + "-" + strArrDayMonthYear[0] + "-" + strArrDayMonthYear[1];
                return strNewDateTime;
            }
            catch (Exception)
            {
                return strNewDateTime;

            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {

                // Duplicates are detected by ULB display name, not by code. Each ULB therefore
                // gets one row, and a second save for it only shows an alert.
                string dtSTR = "select * from scaleup_plan_frshwste_master where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "'";

                DataTable dt = objDataTransaction.SelectDataTable(dtSTR);
                if (dt.Rows.Count > 0)
                {
                    //Show alert message
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record already exist')", true);
                    // Returning inside the try leaves the method entirely, so SetZero at the end
                    // is skipped and the user's entries stay on screen.
                    return;

                }

                DataTable dtMax = new DataTable();
                String slno = "";

                // Everything from reading the highest serial number to executing the insert runs
                // under the shared lock, so a concurrent save in this process waits until this row
                // exists.
                lock (objSlnoLock)
                {
                // slno is cast to an unsigned number before MAX, so zero-padded strings compare by
                // value. For example, "0000000010" beats "0000000009".
                dtMax = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM scaleup_plan_frshwste_master");

                if (dtMax != null)
                {
                    // On an empty table MAX returns one row holding NULL, which reads as an empty
                    // string. It is replaced with 0 so the first record gets number 1.
                    if (dtMax.Rows[0]["totrec"].ToString() == "")
                    { dtMax.Rows[0]["totrec"] = 0; }
                    slno = (int.Parse(dtMax.Rows[0]["totrec"].ToString()) + 1).ToString();

                    // Left-pads the number with zeros to ten characters; for example, a highest
                    // slno of 41 gives "0000000042". The padding works for numbers of up to ten
                    // digits. If the query returns no table, slno stays empty.
                    slno = "0000000000".Substring(0, 10 - slno.Length) + slno;

                }

                TimeZoneInfo indianTime = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // Insert timestamp in India time, formatted as a MySQL DATETIME literal.
                string insdate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, indianTime).ToString("yyyy-MM-dd HH:mm:ss");


                // The values appended below must follow this column list one for one. Adding,
                // removing or reordering a column means changing the matching append line at the
                // same position, or values land in the wrong columns.
                String strResult = "Insert into scaleup_plan_frshwste_master(slno,ulb_code,ulb_name,total_wards,microplnr_name,progcoord_name,progcoord_contact,ns_req,ns_trnd,ns_untrnd,ns_gap,nb_req,nb_trnd,nb_untrnd,nb_gap,pgc_req,pgc_trnd,pgc_untrnd,pgc_gap,wards_100per_segre,wards_pert_segre,wards_not_covrd,hb_req,hb_avl,hb_gap,cb_req,cb_avl,cb_gap,ptc_req,ptc_avl,ptc_gap,bot_req,bot_avl,bot_gap,fot_req,fot_avl,fot_gap,ulb_setup_wet_prcwst,wet_prcwst_part_full,techn_used,capacity_plant,ulb_setup_dry_prcwst,dry_prcwst_part_full,drywst_disposed,capacity_mrf,lnd_avail_frstwst,qnty_land,prst_status_prc_idt,exp_dt_prc_land,area_land_to_pocession,sipu_sanc_no,sipu_sanc_date,sipu_sanc_amt,sipu_fund_rcvd,sipu_tndr_final,sipu_wo_issued,sipu_wo_started,sipu_work_startdt,sipu_progress,sipu_work_cmpltd,sipu_work_enddt,sipu_cmpst_capacity,sipu_prsnt_cmpst,sipu_mrf_capacity,sipu_remarks,sfwpp_tender_finl,sfwpp_aafs_memono,sfwpp_aafs_dt,sfwpp_aafs_amt,sfwpp_tndrinvtdt,sfwpp_tndrenddt,sfwpp_wo_issued,sfwpp_wo_no,sfwpp_wo_dt,sfwpp_agrmnt_finlz,sfwpp_agrmnt_finlzdt,sfwpp_wrk_started,sfwpp_progress,sfwpp_work_cmpltd,sfwpp_cmpst_capacity,sfwpp_mrf_capacity,sfwpp_wet_est_qnty_perday,sfwpp_wet_prc_started,sfwpp_dry_est_qnty_perday,sfwpp_dry_prc_started,per_or_interim,nodal_authrty,agncy_engd,iec_allocamt_cumm,iec_ucamt_cumm,iec_pndamt_cumm,cb_allocamt_cumm,cb_ucamt_cumm,cb_pndamt_cumm,ns_allocamt_cumm,ns_ucamt_cumm,ns_pndamt_cumm,nb_allocamt_cumm,nb_ucamt_cumm,nb_pndamt_cumm,mp_allocamt_cumm,mp_ucamt_cumm,mp_pndamt_cumm,scaleupplan,ins_dt)" +
                                            " values(";
                // The serial number is written quoted, as text, which is why the MAX query above
                // casts it.
                strResult = strResult + "'" + slno.Trim() + "',";
                strResult = strResult + "'" + MySqlHelper.EscapeString(ddlULB.SelectedValue.ToString().Trim()) + "',";
                // Apostrophes are removed before escaping, so the stored name may differ slightly
                // from the display text, for any name that contains one, used in the duplicate
                // check above.
                strResult = strResult + "'" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                // Numeric pattern used from here on. An empty box writes NULL directly; otherwise
                // SqlNumber writes an unquoted number, or NULL if the text does not parse. Each
                // piece ends with a comma because another value always follows.
                strResult += txttotal_wards.Text.Equals("") ? "NULL," : SqlNumber(txttotal_wards.Text) + ",";
                // Text pattern. The empty test uses the raw text, so a box holding only spaces
                // passes it and is stored as an empty quoted string rather than NULL.
                strResult += txtmcplnrnm.Text.Equals("") ? "NULL," : "'" + SqlText(txtmcplnrnm.Text) + "',";
                strResult += txtprgcordnm.Text.Equals("") ? "NULL," : "'" + SqlText(txtprgcordnm.Text) + "',";
                strResult += txtprgcordcntno.Text.Equals("") ? "NULL," : "'" + SqlText(txtprgcordcntno.Text) + "',";
                strResult += txtnsrqrd.Text.Equals("") ? "NULL," : SqlNumber(txtnsrqrd.Text) + ",";
                strResult += txtnsinpostrnd.Text.Equals("") ? "NULL," : SqlNumber(txtnsinpostrnd.Text) + ",";
                strResult += txtnsinposuntrnd.Text.Equals("") ? "NULL," : SqlNumber(txtnsinposuntrnd.Text) + ",";
                strResult += txtnsgap.Text.Equals("") ? "NULL," : SqlNumber(txtnsgap.Text) + ",";
                strResult += txtnbrqrd.Text.Equals("") ? "NULL," : SqlNumber(txtnbrqrd.Text) + ",";
                strResult += txtnbinpostrnd.Text.Equals("") ? "NULL," : SqlNumber(txtnbinpostrnd.Text) + ",";
                strResult += txtnbinposuntrnd.Text.Equals("") ? "NULL," : SqlNumber(txtnbinposuntrnd.Text) + ",";
                strResult += txtnbgap.Text.Equals("") ? "NULL," : SqlNumber(txtnbgap.Text) + ",";
                strResult += txtpcrqrd.Text.Equals("") ? "NULL," : SqlNumber(txtpcrqrd.Text) + ",";
                strResult += txtpcinpostrnd.Text.Equals("") ? "NULL," : SqlNumber(txtpcinpostrnd.Text) + ",";
                strResult += txtpcinposuntrnd.Text.Equals("") ? "NULL," : SqlNumber(txtpcinposuntrnd.Text) + ",";
                strResult += txtpcgap.Text.Equals("") ? "NULL," : SqlNumber(txtpcgap.Text) + ",";
                strResult += txtnoofwards_fullseg.Text.Equals("") ? "NULL," : SqlNumber(txtnoofwards_fullseg.Text) + ",";
                strResult += txtnoofwards_partseg.Text.Equals("") ? "NULL," : SqlNumber(txtnoofwards_partseg.Text) + ",";
                strResult += txtnoofwards_notcovered.Text.Equals("") ? "NULL," : SqlNumber(txtnoofwards_notcovered.Text) + ",";
                strResult += txthbreq.Text.Equals("") ? "NULL," : SqlNumber(txthbreq.Text) + ",";
                strResult += txthbavl.Text.Equals("") ? "NULL," : SqlNumber(txthbavl.Text) + ",";
                strResult += txthbgap.Text.Equals("") ? "NULL," : SqlNumber(txthbgap.Text) + ",";
                strResult += txtcbreq.Text.Equals("") ? "NULL," : SqlNumber(txtcbreq.Text) + ",";
                strResult += txtcbavl.Text.Equals("") ? "NULL," : SqlNumber(txtcbavl.Text) + ",";
                strResult += txtcbgap.Text.Equals("") ? "NULL," : SqlNumber(txtcbgap.Text) + ",";
                strResult += txtptcreq.Text.Equals("") ? "NULL," : SqlNumber(txtptcreq.Text) + ",";
                strResult += txtptcavl.Text.Equals("") ? "NULL," : SqlNumber(txtptcavl.Text) + ",";
                strResult += txtptcgap.Text.Equals("") ? "NULL," : SqlNumber(txtptcgap.Text) + ",";
                strResult += txtbotreq.Text.Equals("") ? "NULL," : SqlNumber(txtbotreq.Text) + ",";
                strResult += txtbotavl.Text.Equals("") ? "NULL," : SqlNumber(txtbotavl.Text) + ",";
                strResult += txtbotgap.Text.Equals("") ? "NULL," : SqlNumber(txtbotgap.Text) + ",";
                strResult += txtfotreq.Text.Equals("") ? "NULL," : SqlNumber(txtfotreq.Text) + ",";
                strResult += txtfotavl.Text.Equals("") ? "NULL," : SqlNumber(txtfotavl.Text) + ",";
                strResult += txtfotgap.Text.Equals("") ? "NULL," : SqlNumber(txtfotgap.Text) + ",";

                // Lists store their visible item text, trimmed, inside quotes. A list whose
                // selected item has blank text stores NULL.
                strResult += ddlalrdstupwtwstpu.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + SqlText(ddlalrdstupwtwstpu.SelectedItem.ToString().Trim()) + "',";
                strResult += ddlwtwstprtfull.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + SqlText(ddlwtwstprtfull.SelectedItem.ToString().Trim()) + "',";
                strResult += ddltchglyused.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + SqlText(ddltchglyused.SelectedItem.ToString().Trim()) + "',";
                strResult += txtcapplant.Text.Equals("") ? "NULL," : SqlNumber(txtcapplant.Text) + ",";
                strResult += ddlalrdstupdrywstpu.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + SqlText(ddlalrdstupdrywstpu.SelectedItem.ToString().Trim()) + "',";
                strResult += ddldrywstprtfull.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + SqlText(ddldrywstprtfull.SelectedItem.ToString().Trim()) + "',";
                strResult += txthwdrywstbngdisposed.Text.Equals("") ? "NULL," : "'" + SqlText(txthwdrywstbngdisposed.Text) + "',";
                strResult += txtcapmrf.Text.Equals("") ? "NULL," : SqlNumber(txtcapmrf.Text) + ",";
                strResult += ddllndfrwstproavl.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + SqlText(ddllndfrwstproavl.SelectedItem.ToString().Trim()) + "',";
                strResult += txtqntylnd.Text.Equals("") ? "NULL," : SqlNumber(txtqntylnd.Text) + ",";
                strResult += txtprsstuslndidproidt.Text.Equals("") ? "NULL," : "'" + SqlText(txtprsstuslndidproidt.Text) + "',";
                // Dates pass through clsContant.convDate_yyymmdd, then SqlText, and are quoted.
                // The conversion receives the day-first text that SetZero or the calendar put in
                // the box.
                strResult += txtdexpecteddatetkposslnd.Text.Equals("") ? "NULL," : "'" + SqlText(clsContant.convDate_yyymmdd(txtdexpecteddatetkposslnd.Text)) + "',";

                // Land area follows the numeric pattern, so a non-numeric entry becomes NULL
                // without any message to the user.
                strResult += txtarlndtogetposs.Text.Equals("") ? "NULL," : SqlNumber(txtarlndtogetposs.Text) + ",";
                strResult += txtsipu_sanc_no.Text.Equals("") ? "NULL," : "'" + SqlText(txtsipu_sanc_no.Text) + "',";
                strResult += txtsipu_sanc_date.Text.Equals("") ? "NULL," : "'" + SqlText(clsContant.convDate_yyymmdd(txtsipu_sanc_date.Text)) + "',";
                strResult += txtsoipu_sancamt.Text.Equals("") ? "NULL," : SqlNumber(txtsoipu_sancamt.Text) + ",";
                strResult += txtsoipu_fundrcvd.Text.Equals("") ? "NULL," : SqlNumber(txtsoipu_fundrcvd.Text) + ",";
                strResult += ddlsoipu_tndrfinlzd.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + SqlText(ddlsoipu_tndrfinlzd.SelectedItem.ToString().Trim()) + "',";
                strResult += ddlsoipu_wkordissued.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + SqlText(ddlsoipu_wkordissued.SelectedItem.ToString().Trim()) + "',";
                strResult += ddlsoipu_wkstarted.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + SqlText(ddlsoipu_wkstarted.SelectedItem.ToString().Trim()) + "',";
                strResult += txtsipu_work_startdt.Text.Equals("") ? "NULL," : "'" + SqlText(clsContant.convDate_yyymmdd(txtsipu_work_startdt.Text)) + "',";
                strResult += txtsoipu_progress.Text.Equals("") ? "NULL," : SqlNumber(txtsoipu_progress.Text) + ",";
                strResult += ddlsoipu_wrkcompltd.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + SqlText(ddlsoipu_wrkcompltd.SelectedItem.ToString().Trim()) + "',";
                strResult += txtsipu_work_enddt.Text.Equals("") ? "NULL," : "'" + SqlText(clsContant.convDate_yyymmdd(txtsipu_work_enddt.Text)) + "',";
                strResult += txtsoipu_compcap.Text.Equals("") ? "NULL," : SqlNumber(txtsoipu_compcap.Text) + ",";
                strResult += txtsoipu_prsntcomp.Text.Equals("") ? "NULL," : SqlNumber(txtsoipu_prsntcomp.Text) + ",";
                strResult += txtsoipu_mrfcap.Text.Equals("") ? "NULL," : SqlNumber(txtsoipu_mrfcap.Text) + ",";
                strResult += txtsipu_remarks.Text.Equals("") ? "NULL," : "'" + SqlText(txtsipu_remarks.Text) + "',";

                // The sfwpp_* values start here, in the order of their columns in the list above.
                strResult += ddlsofwpp_tndrfnlzd.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + SqlText(ddlsofwpp_tndrfnlzd.SelectedItem.ToString().Trim()) + "',";
                strResult += txtsofwpp_aafsmemono.Text.Equals("") ? "NULL," : "'" + SqlText(txtsofwpp_aafsmemono.Text) + "',";
                strResult += txtsofwpp_aafsdate.Text.Equals("") ? "NULL," : "'" + SqlText(clsContant.convDate_yyymmdd(txtsofwpp_aafsdate.Text)) + "',";
                strResult += txtsofwpp_aafsamt.Text.Equals("") ? "NULL," : SqlNumber(txtsofwpp_aafsamt.Text) + ",";
                strResult += txtsfwpp_tndrinvtdt.Text.Equals("") ? "NULL," : "'" + SqlText(clsContant.convDate_yyymmdd(txtsfwpp_tndrinvtdt.Text)) + "',";
                strResult += txtsfwpp_tndrenddt.Text.Equals("") ? "NULL," : "'" + SqlText(clsContant.convDate_yyymmdd(txtsfwpp_tndrenddt.Text)) + "',";
                strResult += ddlsofwpp_wkordissued.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + SqlText(ddlsofwpp_wkordissued.SelectedItem.ToString().Trim()) + "',";
                strResult += txtsfwpp_wo_no.Text.Equals("") ? "NULL," : "'" + SqlText(txtsfwpp_wo_no.Text) + "',";
                strResult += txtsfwpp_wo_dt.Text.Equals("") ? "NULL," : "'" + SqlText(clsContant.convDate_yyymmdd(txtsfwpp_wo_dt.Text)) + "',";
                strResult += ddlsfwpp_agrmnt_finlz.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + SqlText(ddlsfwpp_agrmnt_finlz.SelectedItem.ToString().Trim()) + "',";
                strResult += txtsfwpp_agrmnt_finlzdt.Text.Equals("") ? "NULL," : "'" + SqlText(clsContant.convDate_yyymmdd(txtsfwpp_agrmnt_finlzdt.Text)) + "',";
                strResult += ddlsofwpp_wkstarted.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + SqlText(ddlsofwpp_wkstarted.SelectedItem.ToString().Trim()) + "',";
                strResult += txtsofwpp_progress.Text.Equals("") ? "NULL," : SqlNumber(txtsofwpp_progress.Text) + ",";
                strResult += ddlsofwpp_wrkcompl.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + SqlText(ddlsofwpp_wrkcompl.SelectedItem.ToString().Trim()) + "',";
                strResult += txtsofwpp_compocap.Text.Equals("") ? "NULL," : SqlNumber(txtsofwpp_compocap.Text) + ",";
                strResult += txtsofwpp_mrfcap.Text.Equals("") ? "NULL," : SqlNumber(txtsofwpp_mrfcap.Text) + ",";
                strResult += txtsfwpp_wet_est_qnty_perday.Text.Equals("") ? "NULL," : SqlNumber(txtsfwpp_wet_est_qnty_perday.Text) + ",";
                strResult += ddlsfwpp_wet_prc_started.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + SqlText(ddlsfwpp_wet_prc_started.SelectedItem.ToString().Trim()) + "',";
                strResult += txtsfwpp_dry_est_qnty_perday.Text.Equals("") ? "NULL," : SqlNumber(txtsfwpp_dry_est_qnty_perday.Text) + ",";
                strResult += ddlsfwpp_dry_prc_started.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + SqlText(ddlsfwpp_dry_prc_started.SelectedItem.ToString().Trim()) + "',";
                strResult += ddlsofwpp_ppporipp.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + SqlText(ddlsofwpp_ppporipp.SelectedItem.ToString().Trim()) + "',";
                strResult += ddlsofwpp_nodalauth.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + SqlText(ddlsofwpp_nodalauth.SelectedItem.ToString().Trim()) + "',";
                strResult += txtsofwpp_agencyengd.Text.Equals("") ? "NULL," : "'" + SqlText(txtsofwpp_agencyengd.Text) + "',";

                // Fifteen amount values, in allocated, submitted and pending order for each group,
                // matching the *_cumm columns.
                strResult += txtiecallcamt.Text.Equals("") ? "NULL," : SqlNumber(txtiecallcamt.Text) + ",";
                strResult += txtiecucsubmtamt.Text.Equals("") ? "NULL," : SqlNumber(txtiecucsubmtamt.Text) + ",";
                strResult += txtiecucpendamt.Text.Equals("") ? "NULL," : SqlNumber(txtiecucpendamt.Text) + ",";
                strResult += txtcballcamt.Text.Equals("") ? "NULL," : SqlNumber(txtcballcamt.Text) + ",";
                strResult += txtcbucsubmtamt.Text.Equals("") ? "NULL," : SqlNumber(txtcbucsubmtamt.Text) + ",";
                strResult += txtcbucpendamt.Text.Equals("") ? "NULL," : SqlNumber(txtcbucpendamt.Text) + ",";
                strResult += txtnsallcamt.Text.Equals("") ? "NULL," : SqlNumber(txtnsallcamt.Text) + ",";
                strResult += txtnsucsubmtamt.Text.Equals("") ? "NULL," : SqlNumber(txtnsucsubmtamt.Text) + ",";
                strResult += txtnsucpendamt.Text.Equals("") ? "NULL," : SqlNumber(txtnsucpendamt.Text) + ",";
                strResult += txtnballcamt.Text.Equals("") ? "NULL," : SqlNumber(txtnballcamt.Text) + ",";
                strResult += txtnbucsubmtamt.Text.Equals("") ? "NULL," : SqlNumber(txtnbucsubmtamt.Text) + ",";
                strResult += txtnbucpendamt.Text.Equals("") ? "NULL," : SqlNumber(txtnbucpendamt.Text) + ",";
                strResult += txtmpallcamt.Text.Equals("") ? "NULL," : SqlNumber(txtmpallcamt.Text) + ",";
                strResult += txtmpucsubmtamt.Text.Equals("") ? "NULL," : SqlNumber(txtmpucsubmtamt.Text) + ",";
                strResult += txtmpucpendamt.Text.Equals("") ? "NULL," : SqlNumber(txtmpucpendamt.Text) + ",";
                // The last user value still ends with a comma, because ins_dt completes the row.
                strResult += txtovrallscaleupplan.Text.Equals("") ? "NULL," : "'" + SqlText(txtovrallscaleupplan.Text) + "',";
                // Closes the VALUES list with the India-time timestamp taken above.
                strResult = strResult + "'" + insdate.ToString() + "')";

                // The helper's return value is read as the number of affected rows. Anything above
                // zero counts as saved, and zero shows the failure alert.
                int result = objDataTransaction.executeNonSelectSQL(strResult);
                if (result > 0)
                {
                    //Show alert message
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record saved Successfully')", true);

                }
                else
                {
                    //Show alert message
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);

                }

                }
            }

            catch (Exception exc)
            {
                // Query or conversion errors are logged and reported with the same "not saved"
                // alert. The return keeps the user's entries so they can correct them and save
                // again.
                clsLogWriter.writeEx(exc, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }

            // Reached only after an insert attempt that threw nothing, whether or not a row was
            // written. It resets every field except the ULB list for the next entry.
            SetZero();
        }
        #endregion

        protected void setCalculation(object sender, EventArgs e)
        {
        }
    }
}
