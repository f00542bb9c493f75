/*
 * Loads, shows and updates one row of scaleup_plan_legacywst_master, picked by ULB and dumpsite,
 * through an ASP.NET Web Forms page. On first load it requires a logged-in session, fills the ULB
 * dropdown, pins it to the user's own ULB when the session name matches a ulb_master row, fills
 * the dumpsite list for that ULB and blanks the form. The Show button reads the row for the chosen
 * ULB code and dumpsite slno into the controls, keeps that key pair in ViewState and reveals the
 * data panel and Save button. Save turns the controls into one UPDATE aimed at the key pair kept
 * in ViewState, reports the result with a browser alert and resets the form. Every query goes
 * through one DbTransactionUsingPooling instance per request, and caught exceptions are passed to
 * clsLogWriter.
 */
using System.Web.Security;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Globalization;
using MySql.Data.MySqlClient;
namespace sybevan
{
    /// <summary>
    /// The protected fields are the server controls declared in the page markup; ASP.NET assigns
    /// them before Page_Load, so every method below can use them directly.
    /// </summary>
    public class dataentrysclplanlegacywaste_masteredit : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected ScriptManager ScriptManager_1;
        protected HtmlGenericControl Span1;
        protected HtmlGenericControl Span2;
        protected Label lblUser;
        protected LinkButton linkLogout;
        protected HtmlAnchor A17;
        protected HtmlAnchor A38;
        protected HtmlAnchor A39;
        protected HtmlAnchor A48;
        protected HtmlGenericControl dd91;
        protected HtmlGenericControl dd92;
        protected HtmlGenericControl Li45;
        protected HtmlAnchor A3001;
        protected HtmlAnchor A3003;
        protected HtmlGenericControl Li1;
        protected HtmlAnchor A555;
        protected HtmlAnchor A556;
        protected HtmlAnchor A557;
        protected HtmlAnchor A558;
        protected HtmlAnchor A559;
        protected HtmlAnchor A560;
        protected HtmlAnchor A561;
        protected HtmlAnchor A562;
        protected HtmlAnchor A563;
        protected HtmlAnchor A564;
        protected HtmlAnchor A565;
        protected HtmlAnchor A566;
        protected HtmlAnchor A567;
        protected HtmlAnchor A568;
        protected HtmlAnchor A569;
        protected HtmlAnchor A570;
        protected HtmlAnchor A571;
        protected HtmlAnchor A572;
        protected HtmlAnchor A573;
        protected HtmlAnchor A574;
        protected HtmlAnchor A575;
        protected HtmlAnchor A576;
        protected HtmlAnchor A577;
        protected HtmlAnchor A578;
        protected HtmlGenericControl dd1;
        protected HtmlAnchor A1;
        protected HtmlAnchor A102;
        protected HtmlAnchor A14;
        protected HtmlGenericControl dd2;
        protected HtmlAnchor A2;
        protected HtmlAnchor A19;
        protected HtmlAnchor A7;
        protected HtmlGenericControl dd3;
        protected HtmlAnchor A5;
        protected HtmlAnchor A20;
        protected HtmlAnchor A8;
        protected HtmlGenericControl dd4;
        protected HtmlAnchor A3;
        protected HtmlAnchor A21;
        protected HtmlAnchor A10;
        protected HtmlGenericControl dd5;
        protected HtmlAnchor A4;
        protected HtmlAnchor A22;
        protected HtmlAnchor A11;
        protected HtmlGenericControl dd6;
        protected HtmlAnchor A6;
        protected HtmlAnchor A23;
        protected HtmlAnchor A13;
        protected HtmlGenericControl dd7;
        protected HtmlAnchor A9;
        protected HtmlAnchor A24;
        protected HtmlAnchor A15;
        protected HtmlGenericControl dd8;
        protected HtmlAnchor A12;
        protected HtmlAnchor A25;
        protected HtmlAnchor A16;
        protected HtmlGenericControl dd9;
        protected HtmlAnchor A18;
        protected HtmlAnchor A26;
        protected HtmlAnchor A27;
        protected HtmlGenericControl dd10;
        protected HtmlAnchor A28;
        protected HtmlAnchor A29;
        protected HtmlAnchor A30;
        protected HtmlGenericControl dd11;
        protected HtmlAnchor AA31;
        protected HtmlAnchor AA32;
        protected HtmlAnchor AB51;
        protected HtmlAnchor AB52;
        protected HtmlAnchor AA33;
        protected HtmlAnchor AA34;
        protected HtmlAnchor AA35;
        protected HtmlAnchor AA36;
        protected HtmlAnchor AA37;
        protected HtmlAnchor AA38;
        protected HtmlAnchor AA39;
        protected HtmlAnchor AA40;
        protected HtmlAnchor AA41;
        protected HtmlAnchor AA99;
        protected HtmlAnchor AA42;
        protected HtmlAnchor AA43;
        protected HtmlAnchor AB53;
        protected HtmlGenericControl dd12;
        protected HtmlAnchor AA45;
        protected HtmlAnchor AA46;
        protected HtmlAnchor AA47;
        protected HtmlAnchor AA48;
        protected HtmlAnchor AA49;
        protected HtmlAnchor A921;
        protected HtmlAnchor A922;
        protected HtmlAnchor A923;
        protected UpdatePanel UpdatePanel4;
        /// <summary>
        /// Items carry ulb_name as text and ulb_code as value; LockControls and LoadDumpsites read
        /// the text, while btnShow_Click reads the value.
        /// </summary>
        protected DropDownList ddlULB;
        /// <summary>
        /// Items carry dumpsite_name as text and the row's slno as value, and btnShow_Click uses
        /// that slno as part of the record key.
        /// </summary>
        protected DropDownList ddlDumpSiteNm;
        protected Button btnShow;
        /// <summary>
        /// Hidden by SetZero and shown only after btnShow_Click finds a row, so the edit fields
        /// stay hidden until a record has been loaded.
        /// </summary>
        protected HtmlGenericControl disclupfrwstData;
        protected UpdatePanel UpdatePanel1;
        protected TextBox txtdumpsite_area;
        protected CompareValidator CompareValidator4;
        protected TextBox txtdumpsite_loc;
        protected TextBox txtagncy_nm;
        protected TextBox txttotalestmdqnty;
        protected CompareValidator CompareValidator1;
        protected TextBox txtqntyprocdtilldt;
        protected CompareValidator CompareValidator3;
        protected TextBox txttrgywklyrdfdisposal;
        protected CompareValidator CompareValidator8;
        protected TextBox txtdailyestmdqnty;
        protected CompareValidator CompareValidator2;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender6;
        protected AjaxControlToolkit.TextBoxWatermarkExtender TextBoxWatermarkExtender6;
        protected TextBox txttrgdtcompl;
        protected ImageButton ImageButton6;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender1;
        protected AjaxControlToolkit.TextBoxWatermarkExtender TextBoxWatermarkExtender1;
        protected TextBox txttrgdtcomplextnd;
        protected ImageButton ImageButton24;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender7;
        protected AjaxControlToolkit.TextBoxWatermarkExtender TextBoxWatermarkExtender7;
        protected TextBox txtactdtcompl;
        protected ImageButton ImageButton506;
        protected TextBox txtest_qnty_leg_wst_initial;
        protected CompareValidator CompareValidator5;
        protected TextBox txttender_qnty_leg_wst;
        protected CompareValidator CompareValidator6;
        protected TextBox txtrev_qnty_leg_wst;
        protected CompareValidator CompareValidator54;
        protected DropDownList ddlimpl_agency;
        protected TextBox txtaafs_memono;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender2;
        protected AjaxControlToolkit.TextBoxWatermarkExtender TextBoxWatermarkExtender2;
        protected TextBox txtaafs_date;
        protected ImageButton ImageButton2;
        protected TextBox txtaafs_amt;
        protected CompareValidator CompareValidator49;
        protected DropDownList ddltender_finalz;
        protected DropDownList ddlwkord_issued;
        protected DropDownList ddlwk_started;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender3;
        protected AjaxControlToolkit.TextBoxWatermarkExtender TextBoxWatermarkExtender3;
        protected TextBox txtdate_pros_started;
        protected ImageButton ImageButton3;
        protected TextBox txtprg_per;
        protected CompareValidator CompareValidator45;
        protected DropDownList ddlwk_completed;
        /// <summary>
        /// Shown or hidden by SetVisible from the work-completed dropdown.
        /// </summary>
        protected HtmlGenericControl divadditional;
        protected HtmlTableCell i2;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender4;
        protected AjaxControlToolkit.TextBoxWatermarkExtender TextBoxWatermarkExtender4;
        protected TextBox txtdate_tent_compl_procss;
        protected ImageButton ImageButton4;
        protected TextBox txtqty_proc_month;
        protected CompareValidator CompareValidator39;
        protected TextBox txtqty_proc_cum;
        protected CompareValidator CompareValidator7;
        protected TextBox txtqty_disposed;
        protected CompareValidator CompareValidator42;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender5;
        protected AjaxControlToolkit.TextBoxWatermarkExtender TextBoxWatermarkExtender5;
        protected TextBox txtdate_qty_disposed;
        protected ImageButton ImageButton5;
        protected DropDownList ddlweigh_bridge_installed;
        protected DropDownList ddlrealtm_mon_installed;
        protected DropDownList ddllegwst_proc_site_or_transport;
        protected DropDownList ddlenv_compl_done;
        protected DropDownList ddlair_qlty_chkd;
        protected DropDownList ddlgrnd_wtr_chkd;
        protected TextBox txtgrnd_wtr_chkd_dtl;
        protected DropDownList ddlwst_plastic_chkd;
        protected DropDownList ddlgood_hlth_chkd;
        protected DropDownList ddlleachate_chkd;
        protected TextBox txtfund_allotd;
        protected CompareValidator CompareValidator58;
        protected TextBox txtpaymnt_made;
        protected CompareValidator CompareValidator59;
        protected DropDownList ddlnodal_auth;
        protected TextBox txtcon_nodal_engg;
        protected TextBox txtcon_nodal_engg_cntno;
        protected TextBox txtissue;
        protected HtmlInputHidden Hidden1;
        protected HtmlInputHidden Hidden2;
        protected HtmlInputHidden Hidden3;
        protected HtmlInputHidden Hidden4;
        /// <summary>
        /// Hidden by SetZero and shown with the data panel, so Save can only be clicked after a
        /// successful Show has filled ViewState with a key pair.
        /// </summary>
        protected Button btnSave;

        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;

        public String strCurVaccin = "";
        public String strCurCode = "";
        int intFlag = 0;
        /// <summary>
        /// Created with the page object, which lives for one request; createDbConnections in
        /// Page_Load runs before any SelectDataTable or executeNonSelectSQL call made by the
        /// handlers.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Filled only in btnShow_Click. The page object is rebuilt on each request, so this table
        /// does not survive into the Save postback, and the shown record's key is kept in ViewState
        /// instead.
        /// </summary>
        DataTable dtscaleuplanlegacywst;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect with true ends the response, so the code below runs only when
            // Session["name"] is set, and the ToString call on it is reached only in that case.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            // Runs on the first GET only. On postbacks the dropdown lists and text boxes are
            // restored from view state, and running these calls again would wipe the user's
            // selections and entries.
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;
                clsContant.intTempSlNo = 1;
                // The order matters: LockControls selects within the items that LoadULB has just
                // added, LoadDumpsites reads whichever ULB is then selected, and SetZero then
                // blanks the form and hides the panel and Save button.
                LoadULB();
                LockControls();
                LoadDumpsites();
                SetZero();
                if (Session["role"].ToString() == "Administrator")
                {
                }
                else if (Session["role"].ToString() == "BRIVELOR" || Session["role"].ToString() == "BRIVELOR Administrator")
                {
                    dd1.Visible = false;
                    dd2.Visible = false;
                    dd3.Visible = false;
                    dd4.Visible = false;
                    dd5.Visible = false;
                    dd6.Visible = false;
                    dd7.Visible = false;
                    dd8.Visible = false;
                    dd9.Visible = false;
                    dd10.Visible = false;
                    dd11.Visible = false;
                }
                else if (Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB")
                {

                }
                else if (Session["role"].ToString() == "CVCDISTRICT")
                {
                }

            }
        }
        /// <summary>
        /// Fills ddlULB from every ulb_master row, sorted by name, and selects the first item. When
        /// the query returns no rows, the existing items are left as they were.
        /// </summary>
        private void LoadULB()
        {
            try
            {

                DataTable dtblulb = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");

                // Items are collected first and added in one AddRange call after the old items
                // have been cleared.
                List<ListItem> lsULB = new List<ListItem>();

                if (dtblulb.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtblulb.Rows.Count; i++)
                    {
                        lsULB.Add(new ListItem(dtblulb.Rows[i]["ulb_name"].ToString(), dtblulb.Rows[i]["ulb_code"].ToString()));
                    }

                    ddlULB.Items.AddRange(lsULB.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // A failed query is logged and the page goes on with whatever ddlULB already held.
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Restricts the ULB choice for users whose session name is a ULB name, then loads that
        /// ULB's dumpsites. Example: session name "X" matching a ulb_master row named "X" selects
        /// item "X" and disables the dropdown, and the dumpsite list is filled for "X".
        /// </summary>
        private void LockControls()
        {
            try
            {
                // Re-enables the dropdown first, so a call after Save starts from an enabled list
                // and disables it again only if the name lookup succeeds.
                ddlULB.Enabled = true;
                // This compares the session name, not the role. When the name is one of these two
                // strings the method returns before the dumpsite list is touched, and the caller's
                // later LoadDumpsites fills it.
                if (Session["name"].ToString() == "Administrator" || Session["name"].ToString() == "BRIVELOR Administrator")
                {
                    return;
                }

                DataTable dtblulb = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                if (dtblulb.Rows.Count > 0)
                {
                    // FindByText matches the whole item text exactly. Both sides are trimmed
                    // values of ulb_name, so a row found here matches an item as long as LoadULB
                    // loaded the same table.
                    ListItem li = ddlULB.Items.FindByText(dtblulb.Rows[0]["ulb_name"].ToString().Trim());
                    if (li != null)
                    {
                        // ClearSelection is needed because a single-select DropDownList throws
                        // when more than one item is marked Selected.
                        ddlULB.ClearSelection();
                        li.Selected = true;
                    }
                    // Disabled even when no matching item was found, in which case the first item
                    // loaded by LoadULB stays selected and locked.
                    ddlULB.Enabled = false;
                }
                // Dumpsites are filtered by ULB name, taken from the selected item's text, and not
                // by ulb_code. If ddlULB has no items, SelectedItem is null and the exception is
                // logged by the catch below.
                DataTable dtblDumpsite = objDataTransaction.SelectDataTable("select distinct dumpsite_name,slno from scaleup_plan_legacywst_master where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "'  order by dumpsite_name");
                List<ListItem> lsdmp = new List<ListItem>();
                // With no rows the old dumpsite items stay, unlike LoadDumpsites, which clears the
                // list before querying.
                if (dtblDumpsite.Rows.Count > 0)
                {
                    ddlDumpSiteNm.Items.Clear();
                    for (int i = 0; i < dtblDumpsite.Rows.Count; i++)
                    {
                        lsdmp.Add(new ListItem(dtblDumpsite.Rows[i]["dumpsite_name"].ToString(), dtblDumpsite.Rows[i]["slno"].ToString()));
                    }

                    ddlDumpSiteNm.Items.AddRange(lsdmp.ToArray());
                    ddlDumpSiteNm.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Resets every edit control to a starting value and hides the data panel and Save button.
        /// Text boxes become empty or "0", date boxes become today's date and dropdowns go to their
        /// first item; btnShow_Click relies on this to drop values left from a previously shown
        /// record.
        /// </summary>
        private void SetZero()
        {
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");

            // The date is taken in the "India Standard Time" zone and formatted day first, for
            // example UTC 2021-03-04 20:00 becomes 05/03/2021 because that zone is ahead of UTC.
            string istTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy");

            txtdumpsite_loc.Text = "";
            txtdumpsite_area.Text = "0";
            txtest_qnty_leg_wst_initial.Text = "0";
            txttender_qnty_leg_wst.Text = "0";
            txtrev_qnty_leg_wst.Text = "0";
            // Setting SelectedIndex to 0 picks the first item from the markup, which is also what
            // Save writes when the user leaves a dropdown alone.
            ddlimpl_agency.SelectedIndex = 0;
            ddltender_finalz.SelectedIndex = 0;
            txtaafs_memono.Text = "";
            txtaafs_date.Text =istTime;
            txtaafs_amt.Text = "0";
            ddlwkord_issued.SelectedIndex = 0;
            ddlwk_started.SelectedIndex = 0;
            txtdate_pros_started.Text = istTime;
            txtprg_per.Text = "0";
            ddlwk_completed.SelectedIndex = 0;
            txtdate_tent_compl_procss.Text =istTime;
            txtqty_proc_month.Text = "0";
            txtqty_proc_cum.Text = "0";
            txtqty_disposed.Text = "0";
            txtdate_qty_disposed.Text =istTime;
            ddlweigh_bridge_installed.SelectedIndex = 0;
            ddlrealtm_mon_installed.SelectedIndex = 0;
            ddllegwst_proc_site_or_transport.SelectedIndex = 0;
            ddlenv_compl_done.SelectedIndex = 0;
            ddlair_qlty_chkd.SelectedIndex = 0;
            ddlgrnd_wtr_chkd.SelectedIndex = 0;
            ddlwst_plastic_chkd.SelectedIndex = 0;
            ddlgood_hlth_chkd.SelectedIndex = 0;
            ddlleachate_chkd.SelectedIndex = 0;
            txtfund_allotd.Text = "0";
            txtpaymnt_made.Text = "0";
            ddlnodal_auth.SelectedIndex = 0;
            txtcon_nodal_engg.Text = "";
            txtcon_nodal_engg_cntno.Text = "";
            txtissue.Text = "";

            txtagncy_nm.Text = "";
            txtqntyprocdtilldt.Text = "0";
            txttrgywklyrdfdisposal.Text = "0";
            txttrgdtcompl.Text = istTime;
            txttrgdtcomplextnd.Text = istTime;
            txtgrnd_wtr_chkd_dtl.Text = "";
            txtactdtcompl.Text = istTime;
            // Hiding these forces another Show before the next Save, so the ViewState key pair in
            // use always comes from a record that has just been loaded.
            disclupfrwstData.Visible = false;
            btnSave.Visible = false;
        }


        /// <summary>
        /// Signs out of forms authentication, clears the three session keys and abandons the
        /// session, so a later request fails the Session["name"] check in Page_Load.
        /// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                FormsAuthentication.SignOut();
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();
                // With true the response ends here, and the rest of the page lifecycle does not
                // run.
                Response.Redirect("~/Account/Login.aspx", true);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }


        /// <summary>
        /// Redirect with false does not end the request; the rest of the lifecycle still runs and
        /// the browser then follows the redirect.
        /// </summary>
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext context = HttpContext.Current;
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
        /// Reorders a day-first string by fixed character positions. Example: "25/12/2023" gives
        /// "2023" + "/" + "12" + "/" + "25" = "2023/12/25". A string shorter than 10 characters
        /// makes Substring throw; that is logged and the input is returned unchanged.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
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
        /// Pads the first two slash-separated parts to two digits, cuts the third to its first four
        /// characters and swaps the first two. Example: "5/3/2021 10:00:00" gives "05", "03",
        /// "2021" and returns "03/05/2021". With fewer than three parts, or a third part shorter
        /// than four characters, the catch returns the original text.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strFormated;
            // ToString runs before the try, so a null argument throws a NullReferenceException to
            // the caller instead of taking the fallback return.
            strFormated = strDateTime.ToString();
            try
            {
                string[] strdmy = strFormated.Split('/');
                if (strdmy[0].Length == 1)
                {
                    strdmy[0] = "0" + strdmy[0];
                }
                if (strdmy[1].Length == 1)
                {
                    strdmy[1] = "0" + strdmy[1];
                }
                // Keeps only the year from a third part such as "2021 10:00:00".
                strdmy[2] = strdmy[2].Substring(0, 4);
                strFormated = strdmy[1] + "/" + strdmy[0] + "/" + strdmy[2];
                return strFormated;
            }
            catch (Exception)
            {
            }
                return strFormated;
        }

        /// <summary>
        /// Same padding and trimming as LocalDateTime, but emits year-month-day with dashes using
        /// the first part as month. Example: "5/3/2021 10:00:00" gives "2021-05-03". Input that
        /// cannot be split into three usable parts comes back unchanged from the catch.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strFormated;
            strFormated = strDateTime.ToString();
            try
            {
                string[] strdmy = strFormated.Split('/');
                if (strdmy[0].Length == 1)
                {
                    strdmy[0] = "0" + strdmy[0];
                }
                if (strdmy[1].Length == 1)
                {
                    strdmy[1] = "0" + strdmy[1];
                }
                strdmy[2] = strdmy[2].Substring(0, 4);
                // The order is third part, first part, second part, so the result is
                // year-month-day only when the input lists the month first.
                strFormated = strdmy[2] + "-" + strdmy[0] + "-" + strdmy[1];
                return strFormated;
            }
            catch (Exception)
            {

                return strFormated;
            }
        }

        /// <summary>
        /// Turns user text into a numeric SQL literal. Apostrophes are stripped, then the text is
        /// parsed with the invariant culture, so "1,234.50" gives 1234.50 and is written back as
        /// "1234.50", and "1e3" gives "1000". Text that is not a number throws a FormatException,
        /// which btnSave_Click's catch reports as "Record not saved".
        /// </summary>
        private static string NumericSqlValue(string text)
        {
            decimal number = decimal.Parse(text.Replace("'", "").Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
            // Writing with the invariant culture keeps a dot as decimal separator and no group
            // separators, whatever culture the server runs under.
            return number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Drops apostrophes and outer spaces, then lets MySqlHelper.EscapeString escape the
        /// remaining characters MySQL treats specially, so the result can sit between single quotes
        /// in the statement.
        /// </summary>
        private static string TextSqlValue(string text)
        {
            return MySqlHelper.EscapeString(text.Replace("'", "").Trim());
        }

        /// <summary>
        /// Checks the required fields, builds a single UPDATE from every edit control, runs it and
        /// shows the outcome as an alert. It then reloads the dumpsite list and resets the form;
        /// when an exception is caught it returns early and the user's input stays on screen.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Dump site area and total estimated quantity are checked as text: a blank or the
                // exact string "0" is refused, while "0.0" or " 0" passes. The agency name must
                // not be blank.
                if (txtdumpsite_area.Text.Trim() == "0" || txtdumpsite_area.Text.Trim() == "" || txtagncy_nm.Text.Trim() == "" || txttotalestmdqnty.Text.Trim() == "" || txttotalestmdqnty.Text.Trim() == "0")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }
                // The actual completion date must be filled; the literal "dd/MM/YYYY" is rejected
                // as well as an empty box.
                if (txtactdtcompl.Text.Trim() == "" || txtactdtcompl.Text.Trim() == "dd/MM/YYYY")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }

                DataTable dt = new DataTable();


                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");

                // The update timestamp uses the same zone as SetZero but in yyyy-MM-dd HH:mm:ss
                // form, for example "2021-03-05 01:30:00".
                string istTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");

                // Each text box becomes NULL only when its text is exactly empty; otherwise
                // numeric boxes go through NumericSqlValue and free text through TextSqlValue.
                // Dropdowns write the selected item's display text, with apostrophes removed, not
                // its value. Dates go through clsContant.convDate_yyymmdd. The WHERE clause uses
                // the ulb_code and slno stored in ViewState by btnShow_Click, not the current
                // dropdown selections, so changing the dropdowns after Show still updates the
                // record that was shown.
                string strRecordInsertManualEnt = "update scaleup_plan_legacywst_master set dumpsite_loc=" + (txtdumpsite_loc.Text.Equals("") ? "NULL" : "'" + TextSqlValue(txtdumpsite_loc.Text) + "'")
           + ",dumpsite_area=" + (txtdumpsite_area.Text.Equals("") ? "NULL" : NumericSqlValue(txtdumpsite_area.Text))
           + ",est_qnty_leg_wst_initial=" + (txtest_qnty_leg_wst_initial.Text.Equals("") ? "NULL" : NumericSqlValue(txtest_qnty_leg_wst_initial.Text))
           + ",tender_qnty_leg_wst=" + (txttender_qnty_leg_wst.Text.Equals("") ? "NULL" : NumericSqlValue(txttender_qnty_leg_wst.Text))
           + ",rev_qnty_leg_wst=" + (txtrev_qnty_leg_wst.Text.Equals("") ? "NULL" : NumericSqlValue(txtrev_qnty_leg_wst.Text))
           + ",impl_agency=" + (ddlimpl_agency.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlimpl_agency.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'")
           + ",tender_finalz=" + (ddltender_finalz.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddltender_finalz.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'")
           + ",aafs_memono=" + (txtaafs_memono.Text.Equals("") ? "NULL" : "'" + TextSqlValue(txtaafs_memono.Text) + "'")
           + ",aafs_date=" + (txtaafs_date.Text.Equals("") ? "NULL" : "'" + clsContant.convDate_yyymmdd(txtaafs_date.Text) + "'")
          + ",aafs_amt=" + (txtaafs_amt.Text.Equals("") ? "NULL" : NumericSqlValue(txtaafs_amt.Text))
          + ",wkord_issued=" + (ddlwkord_issued.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlwkord_issued.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'")
          + ",wk_started=" + (ddlwk_started.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlwk_started.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'")
          + ",date_pros_started=" + (txtdate_pros_started.Text.Equals("") ? "NULL" : "'" + clsContant.convDate_yyymmdd(txtdate_pros_started.Text) + "'")
          + ",prg_per=" + (txtprg_per.Text.Equals("") ? "NULL" : NumericSqlValue(txtprg_per.Text))
          + ",wk_completed=" + (ddlwk_completed.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlwk_completed.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'")
          + ",date_tent_compl_procss=" + (txtdate_tent_compl_procss.Text.Equals("") ? "NULL" : "'" + clsContant.convDate_yyymmdd(txtdate_tent_compl_procss.Text) + "'")
          + ",qty_proc_month=" + (txtqty_proc_month.Text.Equals("") ? "NULL" : NumericSqlValue(txtqty_proc_month.Text))
          + ",qty_proc_cum=" + (txtqty_proc_cum.Text.Equals("") ? "NULL" : NumericSqlValue(txtqty_proc_cum.Text))
          + ",qty_disposed=" + (txtqty_disposed.Text.Equals("") ? "NULL" : NumericSqlValue(txtqty_disposed.Text))
          + ",date_qty_disposed=" + (txtdate_qty_disposed.Text.Equals("") ? "NULL" : "'" + clsContant.convDate_yyymmdd(txtdate_qty_disposed.Text) + "'")
          + ",weigh_bridge_installed=" + (ddlweigh_bridge_installed.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlweigh_bridge_installed.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'")
          + ",realtm_mon_installed=" + (ddlrealtm_mon_installed.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlrealtm_mon_installed.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'")
          + ",legwst_proc_site_or_transport=" + (ddllegwst_proc_site_or_transport.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddllegwst_proc_site_or_transport.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'")
          + ",env_compl_done=" + (ddlenv_compl_done.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlenv_compl_done.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'")
          + ",air_qlty_chkd=" + (ddlair_qlty_chkd.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlair_qlty_chkd.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'")
          + ",grnd_wtr_chkd=" + (ddlgrnd_wtr_chkd.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlgrnd_wtr_chkd.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'")
          + ",wst_plastic_chkd=" + (ddlwst_plastic_chkd.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlwst_plastic_chkd.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'")
          + ",good_hlth_chkd=" + (ddlgood_hlth_chkd.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlgood_hlth_chkd.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'")
          + ",leachate_chkd=" + (ddlleachate_chkd.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlleachate_chkd.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'")
          + ",fund_allotd=" + (txtfund_allotd.Text.Equals("") ? "NULL" : NumericSqlValue(txtfund_allotd.Text))
          + ",paymnt_made=" + (txtpaymnt_made.Text.Equals("") ? "NULL" : NumericSqlValue(txtpaymnt_made.Text))
          + ",nodal_auth=" + (ddlnodal_auth.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlnodal_auth.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'")
          + ",con_nodal_engg=" + (txtcon_nodal_engg.Text.Equals("") ? "NULL" : "'" + TextSqlValue(txtcon_nodal_engg.Text) + "'")
          + ",con_nodal_engg_cntno=" + (txtcon_nodal_engg_cntno.Text.Equals("") ? "NULL" : "'" + TextSqlValue(txtcon_nodal_engg_cntno.Text) + "'")
          + ",issue=" + (txtissue.Text.Equals("") ? "NULL" : "'" + TextSqlValue(txtissue.Text) + "'")
          + ",agncy_nm=" + (txtagncy_nm.Text.Equals("") ? "NULL" : "'" + TextSqlValue(txtagncy_nm.Text) + "'")
          + ",estm_qnty_tobe_processed=" + (txttotalestmdqnty.Text.Equals("") ? "NULL" : NumericSqlValue(txttotalestmdqnty.Text))
          + ",estm_qnty_tobe_processed_perday=" + (txtdailyestmdqnty.Text.Equals("") ? "NULL" : NumericSqlValue(txtdailyestmdqnty.Text))
          + ",qntyprocdtilldt=" + (txtqntyprocdtilldt.Text.Equals("") ? "NULL" : NumericSqlValue(txtqntyprocdtilldt.Text))
          + ",trgywklyrdfdisposal=" + (txttrgywklyrdfdisposal.Text.Equals("") ? "NULL" : NumericSqlValue(txttrgywklyrdfdisposal.Text))
          + ",trgdtcompl=" + (txttrgdtcompl.Text.Equals("") ? "NULL" : "'" + clsContant.convDate_yyymmdd(txttrgdtcompl.Text) + "'")
          + ",trgdtcomplextnd=" + (txttrgdtcomplextnd.Text.Equals("") ? "NULL" : "'" + clsContant.convDate_yyymmdd(txttrgdtcomplextnd.Text) + "'")
          + ",grnd_wtr_chkd_dtl=" + (txtgrnd_wtr_chkd_dtl.Text.Equals("") ? "NULL" : "'" + TextSqlValue(txtgrnd_wtr_chkd_dtl.Text) + "'")
          + ",actdtcompl=" + (txtactdtcompl.Text.Equals("") ? "NULL" : "'" + clsContant.convDate_yyymmdd(txtactdtcompl.Text) + "'")
          + ",upd_dt='" + istTime + "' where ulb_code='" + Convert.ToString(ViewState["legacywasteShownUlb"]).Trim()
          + "' and slno='" + Convert.ToString(ViewState["legacywasteShownSlno"]).Trim() + "'";
                // The return value is the count of affected rows; zero means the ULB and slno pair
                // matched no row, which gives the "not saved" alert.
                int intRes = objDataTransaction.executeNonSelectSQL(strRecordInsertManualEnt);
                if (intRes > 0)
                {
                    // Every alert on this page uses the key "alertMessage"; each request registers
                    // at most one of them, so the keys never collide.
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record updated successfully')", true);
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }
            }
            catch (Exception ex)
            {
                // Catches parse failures from NumericSqlValue, failures from the date conversion
                // and database errors alike, and gives them the same alert as an update that
                // changed no rows.
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                // Returning here skips the reset below, so the form keeps what the user typed and
                // they can correct it and save again.
                return;
            }
            // Reached after both the success alert and the zero-rows alert. LockControls
            // re-applies the ULB lock and reloads the dumpsite items, and SetZero hides the panel,
            // so the next edit needs a new Show.
            LockControls();
                SetZero();
        }
       
        protected void setCalculation(object sender, System.EventArgs e)
        {

        }

        protected void btnShow_Click(object sender, EventArgs e)
        {
            // Looks the record up by the selected ULB's code and the selected dumpsite's slno.
            // With an empty dumpsite list SelectedValue is an empty string and the method returns
            // with no row found.
            dtscaleuplanlegacywst = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_code='" + MySqlHelper.EscapeString(ddlULB.SelectedValue.ToString().Trim()) + "' and slno='" + MySqlHelper.EscapeString(ddlDumpSiteNm.SelectedValue.ToString().Trim()) + "'");
            // When no row matches, nothing on the page changes: the fields, the panel visibility
            // and the ViewState key pair stay as they were.
            if (dtscaleuplanlegacywst.Rows.Count > 0)
            {
                // Clears the form before copying so that columns that are NULL in this row show
                // the SetZero defaults rather than values from the record shown before.
                // txttotalestmdqnty and txtdailyestmdqnty are not reset by SetZero, so they keep
                // their old text when those columns are NULL.
                SetZero();
                // Every column follows the same pattern: a DBNull keeps the default and anything
                // else is copied as its ToString text.
                if (!(dtscaleuplanlegacywst.Rows[0]["dumpsite_loc"] == DBNull.Value))
                {
                    txtdumpsite_loc.Text = dtscaleuplanlegacywst.Rows[0]["dumpsite_loc"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["dumpsite_area"] == DBNull.Value))
                {
                    txtdumpsite_area.Text = dtscaleuplanlegacywst.Rows[0]["dumpsite_area"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["est_qnty_leg_wst_initial"] == DBNull.Value))
                {
                    txtest_qnty_leg_wst_initial.Text = dtscaleuplanlegacywst.Rows[0]["est_qnty_leg_wst_initial"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["tender_qnty_leg_wst"] == DBNull.Value))
                {
                    txttender_qnty_leg_wst.Text = dtscaleuplanlegacywst.Rows[0]["tender_qnty_leg_wst"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["rev_qnty_leg_wst"] == DBNull.Value))
                {
                    txtrev_qnty_leg_wst.Text = dtscaleuplanlegacywst.Rows[0]["rev_qnty_leg_wst"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["impl_agency"] == DBNull.Value))
                {
                    // A DropDownList's Text setter selects the item whose value equals the stored
                    // string. A stored value with no matching item makes it throw, and this
                    // handler has no catch, so the exception leaves the method.
                    ddlimpl_agency.Text = dtscaleuplanlegacywst.Rows[0]["impl_agency"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["tender_finalz"] == DBNull.Value))
                {
                    ddltender_finalz.Text = dtscaleuplanlegacywst.Rows[0]["tender_finalz"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["aafs_memono"] == DBNull.Value))
                {
                    txtaafs_memono.Text = dtscaleuplanlegacywst.Rows[0]["aafs_memono"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["aafs_date"] == DBNull.Value))
                {
                    // Stored dates go through clsContant.convertDate2, the counterpart of the
                    // convDate_yyymmdd call used when saving.
                    txtaafs_date.Text = clsContant.convertDate2(dtscaleuplanlegacywst.Rows[0]["aafs_date"].ToString());
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["aafs_amt"] == DBNull.Value))
                {
                    txtaafs_amt.Text = dtscaleuplanlegacywst.Rows[0]["aafs_amt"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["wkord_issued"] == DBNull.Value))
                {
                    ddlwkord_issued.Text = dtscaleuplanlegacywst.Rows[0]["wkord_issued"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["wk_started"] == DBNull.Value))
                {
                    ddlwk_started.Text = dtscaleuplanlegacywst.Rows[0]["wk_started"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["date_pros_started"] == DBNull.Value))
                {
                    txtdate_pros_started.Text = clsContant.convertDate2(dtscaleuplanlegacywst.Rows[0]["date_pros_started"].ToString());
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["prg_per"] == DBNull.Value))
                {
                    txtprg_per.Text = dtscaleuplanlegacywst.Rows[0]["prg_per"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["wk_completed"] == DBNull.Value))
                {
                    ddlwk_completed.Text = dtscaleuplanlegacywst.Rows[0]["wk_completed"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["date_tent_compl_procss"] == DBNull.Value))
                {
                    txtdate_tent_compl_procss.Text = clsContant.convertDate2(dtscaleuplanlegacywst.Rows[0]["date_tent_compl_procss"].ToString());
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["qty_proc_month"] == DBNull.Value))
                {
                    txtqty_proc_month.Text = dtscaleuplanlegacywst.Rows[0]["qty_proc_month"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["qty_proc_cum"] == DBNull.Value))
                {
                    txtqty_proc_cum.Text = dtscaleuplanlegacywst.Rows[0]["qty_proc_cum"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["qty_disposed"] == DBNull.Value))
                {
                    txtqty_disposed.Text = dtscaleuplanlegacywst.Rows[0]["qty_disposed"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["date_qty_disposed"] == DBNull.Value))
                {
                    txtdate_qty_disposed.Text = clsContant.convertDate2(dtscaleuplanlegacywst.Rows[0]["date_qty_disposed"].ToString());
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["weigh_bridge_installed"] == DBNull.Value))
                {
                    ddlweigh_bridge_installed.Text = dtscaleuplanlegacywst.Rows[0]["weigh_bridge_installed"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["realtm_mon_installed"] == DBNull.Value))
                {
                    ddlrealtm_mon_installed.Text = dtscaleuplanlegacywst.Rows[0]["realtm_mon_installed"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["legwst_proc_site_or_transport"] == DBNull.Value))
                {
                    ddllegwst_proc_site_or_transport.Text = dtscaleuplanlegacywst.Rows[0]["legwst_proc_site_or_transport"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["env_compl_done"] == DBNull.Value))
                {
                    ddlenv_compl_done.Text = dtscaleuplanlegacywst.Rows[0]["env_compl_done"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["air_qlty_chkd"] == DBNull.Value))
                {
                    ddlair_qlty_chkd.Text = dtscaleuplanlegacywst.Rows[0]["air_qlty_chkd"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["grnd_wtr_chkd"] == DBNull.Value))
                {
                    ddlgrnd_wtr_chkd.Text = dtscaleuplanlegacywst.Rows[0]["grnd_wtr_chkd"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["wst_plastic_chkd"] == DBNull.Value))
                {
                    ddlwst_plastic_chkd.Text = dtscaleuplanlegacywst.Rows[0]["wst_plastic_chkd"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["good_hlth_chkd"] == DBNull.Value))
                {
                    ddlgood_hlth_chkd.Text = dtscaleuplanlegacywst.Rows[0]["good_hlth_chkd"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["leachate_chkd"] == DBNull.Value))
                {
                    ddlleachate_chkd.Text = dtscaleuplanlegacywst.Rows[0]["leachate_chkd"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["fund_allotd"] == DBNull.Value))
                {
                    txtfund_allotd.Text = dtscaleuplanlegacywst.Rows[0]["fund_allotd"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["paymnt_made"] == DBNull.Value))
                {
                    txtpaymnt_made.Text = dtscaleuplanlegacywst.Rows[0]["paymnt_made"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["nodal_auth"] == DBNull.Value))
                {
                    ddlnodal_auth.Text = dtscaleuplanlegacywst.Rows[0]["nodal_auth"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["con_nodal_engg"] == DBNull.Value))
                {
                    txtcon_nodal_engg.Text = dtscaleuplanlegacywst.Rows[0]["con_nodal_engg"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["con_nodal_engg_cntno"] == DBNull.Value))
                {
                    txtcon_nodal_engg_cntno.Text = dtscaleuplanlegacywst.Rows[0]["con_nodal_engg_cntno"].ToString();
                }

                if (!(dtscaleuplanlegacywst.Rows[0]["issue"] == DBNull.Value))
                {
                    txtissue.Text = dtscaleuplanlegacywst.Rows[0]["issue"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["agncy_nm"] == DBNull.Value))
                {
                    txtagncy_nm.Text = dtscaleuplanlegacywst.Rows[0]["agncy_nm"].ToString();
                }
                // The total estimated quantity goes into the box that btnSave_Click requires to be
                // non-blank and not "0".
                if (!(dtscaleuplanlegacywst.Rows[0]["estm_qnty_tobe_processed"] == DBNull.Value))
                {
                    txttotalestmdqnty.Text = dtscaleuplanlegacywst.Rows[0]["estm_qnty_tobe_processed"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["estm_qnty_tobe_processed_perday"] == DBNull.Value))
                {
                    txtdailyestmdqnty.Text = dtscaleuplanlegacywst.Rows[0]["estm_qnty_tobe_processed_perday"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["qntyprocdtilldt"] == DBNull.Value))
                {
                    txtqntyprocdtilldt.Text = dtscaleuplanlegacywst.Rows[0]["qntyprocdtilldt"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["trgywklyrdfdisposal"] == DBNull.Value))
                {
                    txttrgywklyrdfdisposal.Text = dtscaleuplanlegacywst.Rows[0]["trgywklyrdfdisposal"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["trgdtcompl"] == DBNull.Value))
                {
                    txttrgdtcompl.Text = clsContant.convertDate2(dtscaleuplanlegacywst.Rows[0]["trgdtcompl"].ToString());
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["trgdtcomplextnd"] == DBNull.Value))
                {
                    txttrgdtcomplextnd.Text = clsContant.convertDate2(dtscaleuplanlegacywst.Rows[0]["trgdtcomplextnd"].ToString());
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["grnd_wtr_chkd_dtl"] == DBNull.Value))
                {
                    txtgrnd_wtr_chkd_dtl.Text = dtscaleuplanlegacywst.Rows[0]["grnd_wtr_chkd_dtl"].ToString();
                }
                if (!(dtscaleuplanlegacywst.Rows[0]["actdtcompl"] == DBNull.Value))
                {
                    txtactdtcompl.Text = clsContant.convertDate2(dtscaleuplanlegacywst.Rows[0]["actdtcompl"].ToString());
                }

                // These two ViewState entries are the only link between this Show and the later
                // Save. They are written only after a row has been found, so Save targets a record
                // that existed when it was shown.
                ViewState["legacywasteShownUlb"] = ddlULB.SelectedValue.ToString().Trim();
                ViewState["legacywasteShownSlno"] = ddlDumpSiteNm.SelectedValue.ToString().Trim();
                // Revealing the panel and Save button last means the user sees them only once
                // every field holds this record's values.
                disclupfrwstData.Visible = true;
                btnSave.Visible = true;
            }
        }
        /// <summary>
        /// Rebuilds the dumpsite list for the ULB whose display text is selected and selects the
        /// first dumpsite. The list is cleared first, so a ULB with no dumpsites leaves it empty
        /// and a later Show finds no row.
        /// </summary>
        private void LoadDumpsites()
        {
            try
            {
                ddlDumpSiteNm.Items.Clear();

                // Filters by ulb_name, taken from the selected item's text, to match the query in
                // LockControls, while btnShow_Click filters by ulb_code.
                DataTable dtblDumpsite = objDataTransaction.SelectDataTable("select distinct dumpsite_name,slno from scaleup_plan_legacywst_master where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "'  order by dumpsite_name");
                List<ListItem> lsdmp = new List<ListItem>();
                if (dtblDumpsite.Rows.Count > 0)
                {
                    for (int i = 0; i < dtblDumpsite.Rows.Count; i++)
                    {
                        lsdmp.Add(new ListItem(dtblDumpsite.Rows[i]["dumpsite_name"].ToString(), dtblDumpsite.Rows[i]["slno"].ToString()));
                    }

                    ddlDumpSiteNm.Items.AddRange(lsdmp.ToArray());
                    ddlDumpSiteNm.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // Includes the case where ddlULB has no items and SelectedItem is null; the
                // dumpsite list is then left cleared.
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Only reloads the dumpsite list. The edit fields, the panel and the ViewState key pair
        /// stay as they were, so Save still targets the record that was last shown.
        /// </summary>
        protected void ddlULB_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                LoadDumpsites();
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Shows the additional section when the work-completed dropdown reads "No" and hides it
        /// for "Yes". Any other text leaves the section as it is. If no item is selected, the null
        /// SelectedItem raises an exception that the catch logs.
        /// </summary>
        private void SetVisible()
        {
            try
            {

                // The comparison is on the display text and is case-sensitive, so an item labelled
                // "yes" would match neither branch.
                if (ddlwk_completed.SelectedItem.Text == "Yes")
                {
                    divadditional.Visible = false;
                }
                else if (ddlwk_completed.SelectedItem.Text == "No")
                {
                    divadditional.Visible = true;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Postback handler for the work-completed dropdown; it only calls SetVisible, which
        /// already catches and logs its own errors.
        /// </summary>
        protected void ddlwk_completed_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                SetVisible();
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
    }
}
