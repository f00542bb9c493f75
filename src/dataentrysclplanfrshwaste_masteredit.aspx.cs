/*
 * Edits one existing row of scaleup_plan_frshwste_master, chosen by ulb_code, on an ASP.NET Web
 * Forms page. On first load it fills the dropdown from ulb_master and pins it to the row matching
 * the login name unless that name is Administrator. It then resets every input to defaults and
 * hides the edit panel. Show reads the row for the selected code, copies each non-null column into
 * its control, keeps the code in view state and reveals the panel and Save. Save turns the
 * controls back into one UPDATE keyed on that kept code, then resets the form so Show must be
 * pressed again. All queries use one DbTransactionUsingPooling object, on which Page_Load calls
 * createDbConnections every request.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;

namespace sybevan
{
    public partial class dataentrysclplanfrshwaste_masteredit : System.Web.UI.Page
    {
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        public string strCurVaccin = "";
        public string strCurCode = "";
        private int intFlag = 0;
        /// <summary>
        /// A new instance comes with each page object, so every request gets its own. It is used by
        /// LoadULB, LockControls, btnShow_Click and btnSave_Click, and each of them relies on
        /// Page_Load having called createDbConnections on it first.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Holds the rows read by btnShow_Click for that request only. btnSave_Click does not read
        /// it; it builds its statement from the controls and the view state key instead.
        /// </summary>
        private DataTable dtscaleuplanfrshwst;


        /// <summary>
        /// Runs on every request, before any click handler. The session check comes first because
        /// the statements after it call ToString on Session["name"].
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            
            if (Session["name"] == null)
            {
                // Passing true ends the response here, so a request without a session never
                // reaches the ToString call on Session["name"] below.
                Response.Redirect("~/Account/Login.aspx", true);
            }
            // Called on postbacks too, because click events such as btnShow_Click and
            // btnSave_Click fire after Page_Load and query through this same object.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            // False only on the first request for the page. On postbacks the dropdown items, the
            // selection and the box contents come back through view state, so the setup below must
            // not run again and overwrite the user's input.
            if (!IsPostBack)
            {
                HttpContext hc = System.Web.HttpContext.Current;
                // intTempSlNo is reached through the clsContant type name, so it is a static
                // member shared by every request in the application, not by this page alone.
                clsContant.intTempSlNo = 1;
                // Order matters: the dropdown must be filled before LockControls searches it by
                // text, and SetZero runs last so the page always opens with the panel and Save
                // hidden.
                LoadULB();
                LockControls();
                SetZero();
                if (Session["role"].ToString() == "Administrator")
                {                    
                }
                else if (Session["role"].ToString() == "CVC" || Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB" || Session["role"].ToString() == "CVCDISTRICT")
                {
                }
            }
        }
        /// <summary>
        /// Fills ddlULB with one item per ulb_master row, showing ulb_name and carrying ulb_code as
        /// the value that btnShow_Click queries by.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dt = new DataTable();
                // Sorted by name, so the item selected at index 0 below is the alphabetically
                // first ulb_name.
                dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> items = new List<ListItem>();
                // With zero rows the dropdown is left exactly as it was; it is not cleared.
                if (dt.Rows.Count > 0)
                {
                    // Cleared right before adding so that calling this method again would not
                    // duplicate entries.
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        items.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                    }
                    // Added in one AddRange after the loop, keeping the query's name order.
                    ddlULB.Items.AddRange(items.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception err)
            {
                // A database or column error is logged and swallowed, leaving the dropdown as it
                // stood; Page_Load still goes on to LockControls and SetZero.
                clsLogWriter.writeEx(err, this);
            }
        }
        /// <summary>
        /// Limits the dropdown for ordinary users. The test is on the login name held in
        /// Session["name"], not on Session["role"], so only a user whose name is exactly
        /// Administrator keeps a free choice of code.
        /// </summary>
        private void LockControls()
        {
            try
            {
                // Set first so every path leaves a known state: the dropdown stays enabled unless
                // a ulb_master row with the login name is found below.
                ddlULB.Enabled = true;
                if (Session["name"].ToString() == "Administrator")
                {
                    return;
                }
                DataTable dtULB = new DataTable();
                // Finds the ulb_master row whose ulb_name equals the trimmed login name. Single
                // quotes in the name are doubled so the name forms one SQL string literal.
                dtULB = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + Session["name"].ToString().Trim().Replace("'", "''") + "'");
                // When no row has the login name as its ulb_name, the dropdown stays enabled with
                // its current selection.
                if (dtULB.Rows.Count > 0)
                {
                    // FindByText compares with the display text LoadULB built from ulb_name, so a
                    // match needs the same trimmed name in the table and in the list.
                    ListItem selectedListItem = ddlULB.Items.FindByText(dtULB.Rows[0]["ulb_name"].ToString().Trim());

                    // If no item has that text the selection is left unchanged, yet the dropdown
                    // is still disabled below.
                    if (selectedListItem != null)
                    {
                        // A DropDownList may render only one selected item, so the old selection
                        // is cleared before the new one is marked; two marked items would raise an
                        // error at render time.
                        ddlULB.ClearSelection();
                        selectedListItem.Selected = true;
                    }
                    // Disabled so this user cannot pick another code; btnShow_Click then queries
                    // the preselected value.
                    ddlULB.Enabled = false;
                }
                
            }
            catch (Exception err)
            {
                // Any failure is logged only; the dropdown keeps whatever enabled state and
                // selection it had reached.
                clsLogWriter.writeEx(err, this);
            }
        }

        /// <summary>
        /// Puts every input back to its blank state: numeric boxes to 0, free-text boxes to empty,
        /// date boxes to today's date and dropdowns to their first item. btnShow_Click calls it
        /// before copying a row, so NULL columns show these defaults and not values left from a
        /// code shown earlier.
        /// </summary>
        private void SetZero()
        {
            // If the host has no time zone with this id, FindSystemTimeZoneById throws, and
            // because SetZero has no try block the exception leaves whichever handler called it.
            TimeZoneInfo istTimeZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            // Today's date is taken in India Standard Time (UTC+05:30), not server local time. For
            // example, at 20:00 UTC it is 01:30 the next day in India, so the date boxes show the
            // next day. The day-first dd/MM/yyyy text is what Save later passes to
            // clsContant.convDate_yyymmdd.
            string istTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, istTimeZone).ToString("dd/MM/yyyy");

            // Numeric boxes start at 0 instead of empty, so a numeric field the user never touches
            // is saved as 0, not NULL.
            txttotal_wards.Text = "0";
            // Free-text boxes start empty, and Save writes NULL for any of them the user leaves
            // empty.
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
            // Index 0 is the first item as declared in the page markup. Save writes that item's
            // display text, or NULL when that text is blank after trimming.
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
            // Date boxes never start empty, so a save without edits writes today's date into each
            // date column rather than NULL, and a row with a NULL date column shows today after
            // Show.
            txtdexpecteddatetkposslnd.Text = istTime;
            txtarlndtogetposs.Text = "0";
            txtsipu_sanc_no.Text = "";
            txtsipu_sanc_date.Text = istTime;
            txtsipu_work_startdt.Text = istTime;
            txtsipu_work_enddt.Text = istTime;
            txtsipu_remarks.Text = "";
            txtsfwpp_tndrinvtdt.Text = istTime;
            txtsfwpp_tndrenddt.Text = istTime;
            txtsfwpp_wo_no.Text = "";
            txtsfwpp_wo_dt.Text = istTime;
            ddlsfwpp_agrmnt_finlz.SelectedIndex = 0;
            txtsfwpp_agrmnt_finlzdt.Text = istTime;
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
            txtsofwpp_aafsdate.Text = istTime;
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

            // Hidden so Save cannot be pressed until btnShow_Click has found a row and stored its
            // code in view state.
            disclupfrwstData.Visible = false;
            btnSave.Visible = false;
        }

        /// <summary>
        /// Signs the user out of forms authentication, clears the user_id, name and role session
        /// keys, abandons the session and sends the browser to the login page.
        /// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                FormsAuthentication.SignOut();
                // The keys are set to null explicitly because Session.Abandon only takes effect
                // when the request ends; until then the values would still be readable.
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();
                // Passing true ends the response at this call, so nothing after it runs.
                Response.Redirect("~/Account/Login.aspx", true);
            }
            catch (Exception err)
            {
                clsLogWriter.writeEx(err, this);
            }
        }
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext hc = System.Web.HttpContext.Current;
                // Passing false lets this page finish its life cycle before the browser follows
                // the redirect, unlike the ending redirects used for logout and the session check.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception err)
            {
                clsLogWriter.writeEx(err, this);
            }
        }
        protected void btnReport_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Reorders a day-first string by fixed character positions, with no parsing: characters 6
        /// to 9, then 3 to 4, then 0 to 1, joined by slashes. A DD/MM/YYYY input therefore becomes
        /// YYYY/MM/DD.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                // Every part must sit at its exact position. A one-digit day in D/MM/YYYY shifts
                // each field by one, and text shorter than 10 characters makes Substring(6, 4) run
                // past the end and throw.
                strValue = (strValue.Substring(6, 4) + "/") + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception err)
            {
                // After logging, the parameter is returned as received, because the reassignment
                // in the try block did not complete.
                clsLogWriter.writeEx(err, this);
                return strValue;
            }
        }

        /// <summary>
        /// Swaps the first two slash-separated parts, pads each to two digits and keeps only the
        /// first four characters of the third. An input shaped like 3/7/YYYY hh:mm:ss gives 03, 07
        /// and YYYY and returns 07/03/YYYY, so a month-first value comes out day-first.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strValue;
            // ToString runs before the try block, so only the splitting and reordering fall back
            // to the original text on failure.
            strValue = strDateTime.ToString();
            try
            {
                // Splits on every slash; any time of day stays attached to the third element,
                // which is why that element is cut to four characters below.
                string[] arrValues = strValue.Split(char.Parse("/"));

                // Only one-character parts are padded, so 3 becomes 03 while 12 is left as it is.
                if (arrValues[0].Length == 1)
                {
                    arrValues[0] = "0" + arrValues[0];
                }

                if (arrValues[1].Length == 1)
                {
                    arrValues[1] = "0" + arrValues[1];
                }

                // Drops whatever follows the year, such as a time of day. A third part shorter
                // than four characters throws, and the raw text is returned.
                arrValues[2] = arrValues[2].Substring(0, 4);

                // The first and second parts trade places here; DatabaseDateTime keeps them in
                // input order.
                strValue = arrValues[1] + "/" + arrValues[0] + "/" + arrValues[2];

                return strValue;
            }
            catch (Exception)
            {
                // Reached when there are fewer than three parts or the year part is too short; the
                // unmodified ToString text comes back.
                return strValue;
            }
        }
        /// <summary>
        /// Uses the same splitting, padding and four-character year as LocalDateTime, but joins
        /// year, first part and second part with dashes. An input shaped like 3/7/YYYY hh:mm:ss
        /// becomes YYYY-03-07, so a month-first value becomes year-month-day.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strValue;
            strValue = strDateTime.ToString();
            try
            {
                string[] arrValues = strValue.Split(char.Parse("/"));

                if (arrValues[0].Length == 1)
                {
                    arrValues[0] = "0" + arrValues[0];
                }

                if (arrValues[1].Length == 1)
                {
                    arrValues[1] = "0" + arrValues[1];
                }

                arrValues[2] = arrValues[2].Substring(0, 4);

                // The year leads, followed by the first two parts in their input order.
                strValue = arrValues[2] + "-" + arrValues[0] + "-" + arrValues[1];

                return strValue;
            }
            catch (Exception)
            {
                // Any failure returns the raw text, as in LocalDateTime.
                return strValue;
            }
        }
        /// <summary>
        /// Checks that a box holds a number and returns text to splice into the UPDATE.
        /// decimal.Parse is called only for its exception; its result is discarded, so the returned
        /// string is the user's own text without quotes, not a normalised number.
        /// </summary>
        private static string SqlNumber(string strValue)
        {
            // A box holding only spaces gets past the caller's empty-text check, is trimmed here
            // to nothing and makes decimal.Parse throw, so the whole save fails with the not-saved
            // alert.
            string strNumber = strValue.Replace("'", "").Trim();
            // NumberStyles.Float with the invariant culture accepts a sign, a dot decimal point,
            // an exponent and surrounding spaces, but no thousands separator: 12.5 and -3e2 pass,
            // while 1,000 throws FormatException and a value beyond the decimal range throws
            // OverflowException. Either exception ends btnSave_Click before anything is written.
            decimal.Parse(strNumber, NumberStyles.Float, CultureInfo.InvariantCulture);
            return strNumber;
        }
        /// <summary>
        /// Writes every field back to the one existing row for the shown city code. It only
        /// updates; if no row exists for that code, nothing is inserted and the "not saved" alert
        /// is shown.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Every step that can fail sits inside this try, including each SqlNumber check and
            // any dropdown with no items, whose SelectedItem is null. An exception before
            // executeNonSelectSQL means no statement is sent and the reset after the try is
            // skipped.
            try
            {
                DataTable dtEntryExist = new DataTable();
                
                TimeZoneInfo istTimeZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // Uses the same India Standard Time conversion as SetZero, but formatted as
                // yyyy-MM-dd HH:mm:ss so it can go into the statement as a quoted literal for
                // upd_dt.
                string istTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, istTimeZone).ToString("yyyy-MM-dd HH:mm:ss");

                // The empty checks compare the untrimmed text. A text box holding only spaces is
                // therefore written as an empty quoted string rather than NULL, while a numeric
                // box holding only spaces makes SqlNumber throw.
                string strSQL;
                // One UPDATE covers every column. Each field follows one of four patterns: an
                // empty box becomes NULL; a numeric box goes through SqlNumber and is inserted
                // unquoted; a text box loses its single quotes and backslashes, is trimmed and is
                // quoted; a dropdown gives its selected item's display text, trimmed and without
                // quotes. Date boxes go through clsContant.convDate_yyymmdd before quoting.
                strSQL = @"update scaleup_plan_frshwste_master set total_wards=" +
                        (txttotal_wards.Text.Equals("") ? "NULL" : SqlNumber(txttotal_wards.Text)) +
                        ",microplnr_name=" + (txtmcplnrnm.Text.Equals("") ? "NULL" : "'" + txtmcplnrnm.Text.Replace("'", "").Replace("\\", "").Trim() + "'") +
                        ",progcoord_name=" + (txtprgcordnm.Text.Equals("") ? "NULL" : "'" + txtprgcordnm.Text.Replace("'", "").Replace("\\", "").Trim() + "'") +
                        ",progcoord_contact=" + (txtprgcordcntno.Text.Equals("") ? "NULL" : "'" + txtprgcordcntno.Text.Replace("'", "").Replace("\\", "").Trim() + "'") +
                        ",ns_req=" + (txtnsrqrd.Text.Equals("") ? "NULL" : SqlNumber(txtnsrqrd.Text)) +
                        ",ns_trnd=" + (txtnsinpostrnd.Text.Equals("") ? "NULL" : SqlNumber(txtnsinpostrnd.Text)) +
                        ",ns_untrnd=" + (txtnsinposuntrnd.Text.Equals("") ? "NULL" : SqlNumber(txtnsinposuntrnd.Text)) +
                        ",ns_gap=" + (txtnsgap.Text.Equals("") ? "NULL" : SqlNumber(txtnsgap.Text)) +
                        ",nb_req=" + (txtnbrqrd.Text.Equals("") ? "NULL" : SqlNumber(txtnbrqrd.Text)) +
                        ",nb_trnd=" + (txtnbinpostrnd.Text.Equals("") ? "NULL" : SqlNumber(txtnbinpostrnd.Text)) +
                        ",nb_untrnd=" + (txtnbinposuntrnd.Text.Equals("") ? "NULL" : SqlNumber(txtnbinposuntrnd.Text)) +
                        ",nb_gap=" + (txtnbgap.Text.Equals("") ? "NULL" : SqlNumber(txtnbgap.Text)) +
                        ",pgc_req=" + (txtpcrqrd.Text.Equals("") ? "NULL" : SqlNumber(txtpcrqrd.Text)) +
                        ",pgc_trnd=" + (txtpcinpostrnd.Text.Equals("") ? "NULL" : SqlNumber(txtpcinpostrnd.Text)) +
                        ",pgc_untrnd=" + (txtpcinposuntrnd.Text.Equals("") ? "NULL" : SqlNumber(txtpcinposuntrnd.Text)) +
                        ",pgc_gap=" + (txtpcgap.Text.Equals("") ? "NULL" : SqlNumber(txtpcgap.Text)) +
                        ",wards_100per_segre=" + (txtnoofwards_fullseg.Text.Equals("") ? "NULL" : SqlNumber(txtnoofwards_fullseg.Text)) +
                        ",wards_pert_segre=" + (txtnoofwards_partseg.Text.Equals("") ? "NULL" : SqlNumber(txtnoofwards_partseg.Text)) +
                        ",wards_not_covrd=" + (txtnoofwards_notcovered.Text.Equals("") ? "NULL" : SqlNumber(txtnoofwards_notcovered.Text)) +
                        ",hb_req=" + (txthbreq.Text.Equals("") ? "NULL" : SqlNumber(txthbreq.Text)) +
                        ",hb_avl=" + (txthbavl.Text.Equals("") ? "NULL" : SqlNumber(txthbavl.Text)) +
                        ",hb_gap=" + (txthbgap.Text.Equals("") ? "NULL" : SqlNumber(txthbgap.Text)) +
                        ",cb_req=" + (txtcbreq.Text.Equals("") ? "NULL" : SqlNumber(txtcbreq.Text)) +
                        ",cb_avl=" + (txtcbavl.Text.Equals("") ? "NULL" : SqlNumber(txtcbavl.Text)) +
                        ",cb_gap=" + (txtcbgap.Text.Equals("") ? "NULL" : SqlNumber(txtcbgap.Text)) +
                        ",ptc_req=" + (txtptcreq.Text.Equals("") ? "NULL" : SqlNumber(txtptcreq.Text)) +
                        ",ptc_avl=" + (txtptcavl.Text.Equals("") ? "NULL" : SqlNumber(txtptcavl.Text)) +
                        ",ptc_gap=" + (txtptcgap.Text.Equals("") ? "NULL" : SqlNumber(txtptcgap.Text)) +
                        ",bot_req=" + (txtbotreq.Text.Equals("") ? "NULL" : SqlNumber(txtbotreq.Text)) +
                        ",bot_avl=" + (txtbotavl.Text.Equals("") ? "NULL" : SqlNumber(txtbotavl.Text)) +
                        ",bot_gap=" + (txtbotgap.Text.Equals("") ? "NULL" : SqlNumber(txtbotgap.Text)) +
                        ",fot_req=" + (txtfotreq.Text.Equals("") ? "NULL" : SqlNumber(txtfotreq.Text)) +
                        ",fot_avl=" + (txtfotavl.Text.Equals("") ? "NULL" : SqlNumber(txtfotavl.Text)) +
                        ",fot_gap=" + (txtfotgap.Text.Equals("") ? "NULL" : SqlNumber(txtfotgap.Text)) +
                        ",ulb_setup_wet_prcwst=" + (ddlalrdstupwtwstpu.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlalrdstupwtwstpu.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'") +
                        ",wet_prcwst_part_full=" + (ddlwtwstprtfull.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlwtwstprtfull.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'") +
                        ",techn_used=" + (ddltchglyused.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddltchglyused.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'") +
                        ",capacity_plant=" + (txtcapplant.Text.Equals("") ? "NULL" : SqlNumber(txtcapplant.Text)) +
                        ",ulb_setup_dry_prcwst=" + (ddlalrdstupdrywstpu.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlalrdstupdrywstpu.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'") +
                        ",dry_prcwst_part_full=" + (ddldrywstprtfull.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddldrywstprtfull.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'") +
                        ",drywst_disposed=" + (txthwdrywstbngdisposed.Text.Equals("") ? "NULL" : "'" + txthwdrywstbngdisposed.Text.Replace("'", "").Replace("\\", "").Trim() + "'") +
                        ",capacity_mrf=" + (txtcapmrf.Text.Equals("") ? "NULL" : SqlNumber(txtcapmrf.Text)) +
                        ",lnd_avail_frstwst=" + (ddllndfrwstproavl.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddllndfrwstproavl.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'") +
                        ",qnty_land=" + (txtqntylnd.Text.Equals("") ? "NULL" : SqlNumber(txtqntylnd.Text)) +
                        ",prst_status_prc_idt=" + (txtprsstuslndidproidt.Text.Equals("") ? "NULL" : "'" + txtprsstuslndidproidt.Text.Replace("'", "").Replace("\\", "").Trim() + "'") +
                        ",exp_dt_prc_land=" + (txtdexpecteddatetkposslnd.Text.Equals("") ? "NULL" : "'" + (clsContant.convDate_yyymmdd(txtdexpecteddatetkposslnd.Text.Replace("'", "").Replace("\\", ""))) + "'") +
                        ",area_land_to_pocession=" + (txtarlndtogetposs.Text.Equals("") ? "NULL" : SqlNumber(txtarlndtogetposs.Text)) +
                        ",sipu_sanc_no=" + (txtsipu_sanc_no.Text.Equals("") ? "NULL" : "'" + txtsipu_sanc_no.Text.Replace("'", "").Replace("\\", "").Trim() + "'") +
                        ",sipu_sanc_date=" + (txtsipu_sanc_date.Text.Equals("") ? "NULL" : "'" + (clsContant.convDate_yyymmdd(txtsipu_sanc_date.Text.Replace("'", "").Replace("\\", ""))) + "'") +
                        ",sipu_sanc_amt=" + (txtsoipu_sancamt.Text.Equals("") ? "NULL" : SqlNumber(txtsoipu_sancamt.Text)) +
                        ",sipu_fund_rcvd=" + (txtsoipu_fundrcvd.Text.Equals("") ? "NULL" : SqlNumber(txtsoipu_fundrcvd.Text)) +
                        ",sipu_tndr_final=" + (ddlsoipu_tndrfinlzd.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlsoipu_tndrfinlzd.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'") +
                        ",sipu_wo_issued=" + (ddlsoipu_wkordissued.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlsoipu_wkordissued.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'") +
                        ",sipu_wo_started=" + (ddlsoipu_wkstarted.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlsoipu_wkstarted.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'") +
                        ",sipu_work_startdt=" + (txtsipu_work_startdt.Text.Equals("") ? "NULL" : "'" + (clsContant.convDate_yyymmdd(txtsipu_work_startdt.Text.Replace("'", "").Replace("\\", ""))) + "'") +
                        ",sipu_progress=" + (txtsoipu_progress.Text.Equals("") ? "NULL" : SqlNumber(txtsoipu_progress.Text)) +
                        ",sipu_work_cmpltd=" + (ddlsoipu_wrkcompltd.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlsoipu_wrkcompltd.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'") +
                        ",sipu_work_enddt=" + (txtsipu_work_enddt.Text.Equals("") ? "NULL" : "'" + (clsContant.convDate_yyymmdd(txtsipu_work_enddt.Text.Replace("'", "").Replace("\\", ""))) + "'") +
                        ",sipu_cmpst_capacity=" + (txtsoipu_compcap.Text.Equals("") ? "NULL" : SqlNumber(txtsoipu_compcap.Text)) +
                        ",sipu_prsnt_cmpst=" + (txtsoipu_prsntcomp.Text.Equals("") ? "NULL" : SqlNumber(txtsoipu_prsntcomp.Text)) +
                        ",sipu_mrf_capacity=" + (txtsoipu_mrfcap.Text.Equals("") ? "NULL" : SqlNumber(txtsoipu_mrfcap.Text)) +
                        ",sipu_remarks=" + (txtsipu_remarks.Text.Equals("") ? "NULL" : "'" + txtsipu_remarks.Text.Replace("'", "").Replace("\\", "").Trim() + "'") +
                        ",sfwpp_tender_finl=" + (ddlsofwpp_tndrfnlzd.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlsofwpp_tndrfnlzd.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'") +
                        ",sfwpp_aafs_memono=" + (txtsofwpp_aafsmemono.Text.Equals("") ? "NULL" : "'" + txtsofwpp_aafsmemono.Text.Replace("'", "").Replace("\\", "").Trim() + "'") +
                        ",sfwpp_aafs_dt=" + (txtsofwpp_aafsdate.Text.Equals("") ? "NULL" : "'" + (clsContant.convDate_yyymmdd(txtsofwpp_aafsdate.Text.Replace("'", "").Replace("\\", ""))) + "'") +
                        ",sfwpp_aafs_amt=" + (txtsofwpp_aafsamt.Text.Equals("") ? "NULL" : SqlNumber(txtsofwpp_aafsamt.Text)) +
                        ",sfwpp_tndrinvtdt=" + (txtsfwpp_tndrinvtdt.Text.Equals("") ? "NULL" : "'" + (clsContant.convDate_yyymmdd(txtsfwpp_tndrinvtdt.Text.Replace("'", "").Replace("\\", ""))) + "'") +
                        ",sfwpp_tndrenddt=" + (txtsfwpp_tndrenddt.Text.Equals("") ? "NULL" : "'" + (clsContant.convDate_yyymmdd(txtsfwpp_tndrenddt.Text.Replace("'", "").Replace("\\", ""))) + "'") +
                        ",sfwpp_wo_issued=" + (ddlsofwpp_wkordissued.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlsofwpp_wkordissued.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'") +
                        ",sfwpp_wo_no=" + (txtsfwpp_wo_no.Text.Equals("") ? "NULL" : "'" + txtsfwpp_wo_no.Text.Replace("'", "").Replace("\\", "").Trim() + "'") +
                        ",sfwpp_wo_dt=" + (txtsfwpp_wo_dt.Text.Equals("") ? "NULL" : "'" + (clsContant.convDate_yyymmdd(txtsfwpp_wo_dt.Text.Replace("'", "").Replace("\\", ""))) + "'") +
                        ",sfwpp_agrmnt_finlz=" + (ddlsfwpp_agrmnt_finlz.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlsfwpp_agrmnt_finlz.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'") +
                        ",sfwpp_agrmnt_finlzdt=" + (txtsfwpp_agrmnt_finlzdt.Text.Equals("") ? "NULL" : "'" + (clsContant.convDate_yyymmdd(txtsfwpp_agrmnt_finlzdt.Text.Replace("'", "").Replace("\\", ""))) + "'") +
                        ",sfwpp_wrk_started=" + (ddlsofwpp_wkstarted.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlsofwpp_wkstarted.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'") +
                        ",sfwpp_progress=" + (txtsofwpp_progress.Text.Equals("") ? "NULL" : SqlNumber(txtsofwpp_progress.Text)) +
                        ",sfwpp_work_cmpltd=" + (ddlsofwpp_wrkcompl.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlsofwpp_wrkcompl.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'") +
                        ",sfwpp_cmpst_capacity=" + (txtsofwpp_compocap.Text.Equals("") ? "NULL" : SqlNumber(txtsofwpp_compocap.Text)) +
                        ",sfwpp_mrf_capacity=" + (txtsofwpp_mrfcap.Text.Equals("") ? "NULL" : SqlNumber(txtsofwpp_mrfcap.Text)) +
                        ",sfwpp_wet_est_qnty_perday=" + (txtsfwpp_wet_est_qnty_perday.Text.Equals("") ? "NULL" : SqlNumber(txtsfwpp_wet_est_qnty_perday.Text)) +
                        ",sfwpp_wet_prc_started=" + (ddlsfwpp_wet_prc_started.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlsfwpp_wet_prc_started.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'") +
                        ",sfwpp_dry_est_qnty_perday=" + (txtsfwpp_dry_est_qnty_perday.Text.Equals("") ? "NULL" : SqlNumber(txtsfwpp_dry_est_qnty_perday.Text)) +
                        ",sfwpp_dry_prc_started=" + (ddlsfwpp_dry_prc_started.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlsfwpp_dry_prc_started.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'") +
                        ",per_or_interim=" + (ddlsofwpp_ppporipp.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlsofwpp_ppporipp.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'") +
                        ",nodal_authrty=" + (ddlsofwpp_nodalauth.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlsofwpp_nodalauth.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'") +
                        ",agncy_engd=" + (txtsofwpp_agencyengd.Text.Equals("") ? "NULL" : "'" + txtsofwpp_agencyengd.Text.Replace("'", "").Replace("\\", "").Trim() + "'") +
                        ",iec_allocamt_cumm=" + (txtiecallcamt.Text.Equals("") ? "NULL" : SqlNumber(txtiecallcamt.Text)) +
                        ",iec_ucamt_cumm=" + (txtiecucsubmtamt.Text.Equals("") ? "NULL" : SqlNumber(txtiecucsubmtamt.Text)) +
                        ",iec_pndamt_cumm=" + (txtiecucpendamt.Text.Equals("") ? "NULL" : SqlNumber(txtiecucpendamt.Text)) +
                        ",cb_allocamt_cumm=" + (txtcballcamt.Text.Equals("") ? "NULL" : SqlNumber(txtcballcamt.Text)) +
                        ",cb_ucamt_cumm=" + (txtcbucsubmtamt.Text.Equals("") ? "NULL" : SqlNumber(txtcbucsubmtamt.Text)) +
                        ",cb_pndamt_cumm=" + (txtcbucpendamt.Text.Equals("") ? "NULL" : SqlNumber(txtcbucpendamt.Text)) +
                        ",ns_allocamt_cumm=" + (txtnsallcamt.Text.Equals("") ? "NULL" : SqlNumber(txtnsallcamt.Text)) +
                        ",ns_ucamt_cumm=" + (txtnsucsubmtamt.Text.Equals("") ? "NULL" : SqlNumber(txtnsucsubmtamt.Text)) +
                        ",ns_pndamt_cumm=" + (txtnsucpendamt.Text.Equals("") ? "NULL" : SqlNumber(txtnsucpendamt.Text)) +
                        ",nb_allocamt_cumm=" + (txtnballcamt.Text.Equals("") ? "NULL" : SqlNumber(txtnballcamt.Text)) +
                        ",nb_ucamt_cumm=" + (txtnbucsubmtamt.Text.Equals("") ? "NULL" : SqlNumber(txtnbucsubmtamt.Text)) +
                        ",nb_pndamt_cumm=" + (txtnbucpendamt.Text.Equals("") ? "NULL" : SqlNumber(txtnbucpendamt.Text)) +
                        ",mp_allocamt_cumm=" + (txtmpallcamt.Text.Equals("") ? "NULL" : SqlNumber(txtmpallcamt.Text)) +
                        ",mp_ucamt_cumm=" + (txtmpucsubmtamt.Text.Equals("") ? "NULL" : SqlNumber(txtmpucsubmtamt.Text)) +
                        ",mp_pndamt_cumm=" + (txtmpucpendamt.Text.Equals("") ? "NULL" : SqlNumber(txtmpucpendamt.Text)) +                       
                        ",scaleupplan=" + (txtovrallscaleupplan.Text.Equals("") ? "NULL" : "'" + txtovrallscaleupplan.Text.Replace("'", "").Replace("\\", "").Trim() + "'") + 
                        ",upd_dt='" + istTime + "' where ulb_code='" + Convert.ToString(ViewState["masterShownUlb"]).Trim().Replace("'", "''") + "'";
                // The WHERE clause uses the code btnShow_Click stored in view state, not the
                // dropdown's current value, so changing the dropdown after Show without pressing
                // Show again still updates the row that was shown. A returned number above zero is
                // taken as success.
                int i = objDataTransaction.executeNonSelectSQL(strSQL);
                if (i > 0)
                {
                    // Both alerts use the key alertMessage with the same type, and only one script
                    // block per type and key is registered in a request, so at most one alert
                    // reaches the browser.
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record updated successfully')", true);
                }
                else
                {
                    // Reached when the returned number is zero or less, which includes no row
                    // existing for the stored code.
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }
            }
            catch (Exception err)
            {
                clsLogWriter.writeEx(err, this);
                // Shows the same alert as a zero-row update; the exception details go only to
                // clsLogWriter.writeEx.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            // Runs after success and after failure, but not after a caught exception, which keeps
            // the user's input. The form is reset and the panel hidden, so the user must press
            // Show again to see the saved values.
            LockControls();
            SetZero();
        }
        protected void setCalculation(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Loads the row for the dropdown's current value. It has no try block, so a query error,
        /// an absent column or a dropdown value with no matching item leaves the handler unlogged.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            // Quotes in the selected value are doubled so it forms one string literal. If several
            // rows share the code, only the first is shown, while Save's UPDATE changes every row
            // with that code.
            dtscaleuplanfrshwst = objDataTransaction.SelectDataTable("select * from scaleup_plan_frshwste_master where ulb_code='" + ddlULB.SelectedValue.ToString().Trim().Replace("'", "''") + "'");
            if (dtscaleuplanfrshwst.Rows.Count > 0)
            {
                // Reset before copying so NULL columns keep the defaults rather than the values of
                // a code shown earlier. SetZero also hides the panel, which is shown again only
                // once the copy has finished.
                SetZero();

                // Each column is copied only when non-null, so NULL keeps the SetZero default.
                // Numbers are displayed with ToString, which formats them in the current culture.
                if (dtscaleuplanfrshwst.Rows[0]["total_wards"] != DBNull.Value)
                {
                    txttotal_wards.Text = dtscaleuplanfrshwst.Rows[0]["total_wards"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["microplnr_name"] != DBNull.Value)
                {
                    txtmcplnrnm.Text = dtscaleuplanfrshwst.Rows[0]["microplnr_name"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["progcoord_name"] != DBNull.Value)
                {
                    txtprgcordnm.Text = dtscaleuplanfrshwst.Rows[0]["progcoord_name"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["progcoord_contact"] != DBNull.Value)
                {
                    txtprgcordcntno.Text = dtscaleuplanfrshwst.Rows[0]["progcoord_contact"].ToString();
                }
                // The req, trnd, untrnd and gap columns for ns, nb and pgc are shown exactly as
                // stored; this page computes no gap from the other three, and Save writes each as
                // entered.
                if (dtscaleuplanfrshwst.Rows[0]["ns_req"] != DBNull.Value)
                {
                    txtnsrqrd.Text = dtscaleuplanfrshwst.Rows[0]["ns_req"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["ns_trnd"] != DBNull.Value)
                {
                    txtnsinpostrnd.Text = dtscaleuplanfrshwst.Rows[0]["ns_trnd"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["ns_untrnd"] != DBNull.Value)
                {
                    txtnsinposuntrnd.Text = dtscaleuplanfrshwst.Rows[0]["ns_untrnd"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["ns_gap"] != DBNull.Value)
                {
                    txtnsgap.Text = dtscaleuplanfrshwst.Rows[0]["ns_gap"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["nb_req"] != DBNull.Value)
                {
                    txtnbrqrd.Text = dtscaleuplanfrshwst.Rows[0]["nb_req"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["nb_trnd"] != DBNull.Value)
                {
                    txtnbinpostrnd.Text = dtscaleuplanfrshwst.Rows[0]["nb_trnd"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["nb_untrnd"] != DBNull.Value)
                {
                    txtnbinposuntrnd.Text = dtscaleuplanfrshwst.Rows[0]["nb_untrnd"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["nb_gap"] != DBNull.Value)
                {
                    txtnbgap.Text = dtscaleuplanfrshwst.Rows[0]["nb_gap"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["pgc_req"] != DBNull.Value)
                {
                    txtpcrqrd.Text = dtscaleuplanfrshwst.Rows[0]["pgc_req"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["pgc_trnd"] != DBNull.Value)
                {
                    txtpcinpostrnd.Text = dtscaleuplanfrshwst.Rows[0]["pgc_trnd"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["pgc_untrnd"] != DBNull.Value)
                {
                    txtpcinposuntrnd.Text = dtscaleuplanfrshwst.Rows[0]["pgc_untrnd"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["pgc_gap"] != DBNull.Value)
                {
                    txtpcgap.Text = dtscaleuplanfrshwst.Rows[0]["pgc_gap"].ToString();
                }
                // The three ward counts and total_wards are copied and saved independently of one
                // another.
                if (dtscaleuplanfrshwst.Rows[0]["wards_100per_segre"] != DBNull.Value)
                {
                    txtnoofwards_fullseg.Text = dtscaleuplanfrshwst.Rows[0]["wards_100per_segre"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["wards_pert_segre"] != DBNull.Value)
                {
                    txtnoofwards_partseg.Text = dtscaleuplanfrshwst.Rows[0]["wards_pert_segre"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["wards_not_covrd"] != DBNull.Value)
                {
                    txtnoofwards_notcovered.Text = dtscaleuplanfrshwst.Rows[0]["wards_not_covrd"].ToString();
                }
                // The req, avl and gap triples for hb, cb, ptc, bot and fot are likewise copied as
                // stored, with no value derived from another.
                if (dtscaleuplanfrshwst.Rows[0]["hb_req"] != DBNull.Value)
                {
                    txthbreq.Text = dtscaleuplanfrshwst.Rows[0]["hb_req"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["hb_avl"] != DBNull.Value)
                {
                    txthbavl.Text = dtscaleuplanfrshwst.Rows[0]["hb_avl"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["hb_gap"] != DBNull.Value)
                {
                    txthbgap.Text = dtscaleuplanfrshwst.Rows[0]["hb_gap"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["cb_req"] != DBNull.Value)
                {
                    txtcbreq.Text = dtscaleuplanfrshwst.Rows[0]["cb_req"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["cb_avl"] != DBNull.Value)
                {
                    txtcbavl.Text = dtscaleuplanfrshwst.Rows[0]["cb_avl"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["cb_gap"] != DBNull.Value)
                {
                    txtcbgap.Text = dtscaleuplanfrshwst.Rows[0]["cb_gap"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["ptc_req"] != DBNull.Value)
                {
                    txtptcreq.Text = dtscaleuplanfrshwst.Rows[0]["ptc_req"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["ptc_avl"] != DBNull.Value)
                {
                    txtptcavl.Text = dtscaleuplanfrshwst.Rows[0]["ptc_avl"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["ptc_gap"] != DBNull.Value)
                {
                    txtptcgap.Text = dtscaleuplanfrshwst.Rows[0]["ptc_gap"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["bot_req"] != DBNull.Value)
                {
                    txtbotreq.Text = dtscaleuplanfrshwst.Rows[0]["bot_req"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["bot_avl"] != DBNull.Value)
                {
                    txtbotavl.Text = dtscaleuplanfrshwst.Rows[0]["bot_avl"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["bot_gap"] != DBNull.Value)
                {
                    txtbotgap.Text = dtscaleuplanfrshwst.Rows[0]["bot_gap"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["fot_req"] != DBNull.Value)
                {
                    txtfotreq.Text = dtscaleuplanfrshwst.Rows[0]["fot_req"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["fot_avl"] != DBNull.Value)
                {
                    txtfotavl.Text = dtscaleuplanfrshwst.Rows[0]["fot_avl"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["fot_gap"] != DBNull.Value)
                {
                    txtfotgap.Text = dtscaleuplanfrshwst.Rows[0]["fot_gap"].ToString();
                }
                // Setting Text on a dropdown selects the item whose Value equals the stored string
                // and throws ArgumentOutOfRangeException if none matches. Save writes the item's
                // display text, so a saved choice reselects correctly only where each item's value
                // equals its text.
                if (dtscaleuplanfrshwst.Rows[0]["ulb_setup_wet_prcwst"] != DBNull.Value)
                {
                    ddlalrdstupwtwstpu.Text = dtscaleuplanfrshwst.Rows[0]["ulb_setup_wet_prcwst"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["wet_prcwst_part_full"] != DBNull.Value)
                {
                    ddlwtwstprtfull.Text = dtscaleuplanfrshwst.Rows[0]["wet_prcwst_part_full"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["techn_used"] != DBNull.Value)
                {
                    ddltchglyused.Text = dtscaleuplanfrshwst.Rows[0]["techn_used"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["capacity_plant"] != DBNull.Value)
                {
                    txtcapplant.Text = dtscaleuplanfrshwst.Rows[0]["capacity_plant"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["ulb_setup_dry_prcwst"] != DBNull.Value)
                {
                    ddlalrdstupdrywstpu.Text = dtscaleuplanfrshwst.Rows[0]["ulb_setup_dry_prcwst"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["dry_prcwst_part_full"] != DBNull.Value)
                {
                    ddldrywstprtfull.Text = dtscaleuplanfrshwst.Rows[0]["dry_prcwst_part_full"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["drywst_disposed"] != DBNull.Value)
                {
                    txthwdrywstbngdisposed.Text = dtscaleuplanfrshwst.Rows[0]["drywst_disposed"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["capacity_mrf"] != DBNull.Value)
                {
                    txtcapmrf.Text = dtscaleuplanfrshwst.Rows[0]["capacity_mrf"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["lnd_avail_frstwst"] != DBNull.Value)
                {
                    ddllndfrwstproavl.Text = dtscaleuplanfrshwst.Rows[0]["lnd_avail_frstwst"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["qnty_land"] != DBNull.Value)
                {
                    txtqntylnd.Text = dtscaleuplanfrshwst.Rows[0]["qnty_land"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["prst_status_prc_idt"] != DBNull.Value)
                {
                    txtprsstuslndidproidt.Text = dtscaleuplanfrshwst.Rows[0]["prst_status_prc_idt"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["exp_dt_prc_land"] != DBNull.Value)
                {
                    // Date columns pass through clsContant.convertDate2 before display. Save hands
                    // the same box text to clsContant.convDate_yyymmdd, so what convertDate2
                    // produces must be what convDate_yyymmdd reads.
                    txtdexpecteddatetkposslnd.Text = clsContant.convertDate2(dtscaleuplanfrshwst.Rows[0]["exp_dt_prc_land"].ToString());
                }
                if (dtscaleuplanfrshwst.Rows[0]["area_land_to_pocession"] != DBNull.Value)
                {
                    txtarlndtogetposs.Text = dtscaleuplanfrshwst.Rows[0]["area_land_to_pocession"].ToString();
                }
                // The sipu_ columns are split across txtsipu_, txtsoipu_ and ddlsoipu_ controls;
                // for example sipu_sanc_amt is shown in and saved from txtsoipu_sancamt. Save
                // pairs each column with the same control used here.
                if (dtscaleuplanfrshwst.Rows[0]["sipu_sanc_no"] != DBNull.Value)
                {
                    txtsipu_sanc_no.Text = dtscaleuplanfrshwst.Rows[0]["sipu_sanc_no"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sipu_sanc_date"] != DBNull.Value)
                {
                    txtsipu_sanc_date.Text = clsContant.convertDate2(dtscaleuplanfrshwst.Rows[0]["sipu_sanc_date"].ToString());
                }
                if (dtscaleuplanfrshwst.Rows[0]["sipu_sanc_amt"] != DBNull.Value)
                {
                    txtsoipu_sancamt.Text = dtscaleuplanfrshwst.Rows[0]["sipu_sanc_amt"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sipu_fund_rcvd"] != DBNull.Value)
                {
                    txtsoipu_fundrcvd.Text = dtscaleuplanfrshwst.Rows[0]["sipu_fund_rcvd"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sipu_tndr_final"] != DBNull.Value)
                {
                    ddlsoipu_tndrfinlzd.Text = dtscaleuplanfrshwst.Rows[0]["sipu_tndr_final"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sipu_wo_issued"] != DBNull.Value)
                {
                    ddlsoipu_wkordissued.Text = dtscaleuplanfrshwst.Rows[0]["sipu_wo_issued"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sipu_wo_started"] != DBNull.Value)
                {
                    ddlsoipu_wkstarted.Text = dtscaleuplanfrshwst.Rows[0]["sipu_wo_started"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sipu_work_startdt"] != DBNull.Value)
                {
                    txtsipu_work_startdt.Text = clsContant.convertDate2(dtscaleuplanfrshwst.Rows[0]["sipu_work_startdt"].ToString());
                }
                if (dtscaleuplanfrshwst.Rows[0]["sipu_progress"] != DBNull.Value)
                {
                    txtsoipu_progress.Text = dtscaleuplanfrshwst.Rows[0]["sipu_progress"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sipu_work_cmpltd"] != DBNull.Value)
                {
                    ddlsoipu_wrkcompltd.Text = dtscaleuplanfrshwst.Rows[0]["sipu_work_cmpltd"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sipu_work_enddt"] != DBNull.Value)
                {
                    txtsipu_work_enddt.Text = clsContant.convertDate2(dtscaleuplanfrshwst.Rows[0]["sipu_work_enddt"].ToString());
                }
                if (dtscaleuplanfrshwst.Rows[0]["sipu_cmpst_capacity"] != DBNull.Value)
                {
                    txtsoipu_compcap.Text = dtscaleuplanfrshwst.Rows[0]["sipu_cmpst_capacity"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sipu_prsnt_cmpst"] != DBNull.Value)
                {
                    txtsoipu_prsntcomp.Text = dtscaleuplanfrshwst.Rows[0]["sipu_prsnt_cmpst"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sipu_mrf_capacity"] != DBNull.Value)
                {
                    txtsoipu_mrfcap.Text = dtscaleuplanfrshwst.Rows[0]["sipu_mrf_capacity"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sipu_remarks"] != DBNull.Value)
                {
                    txtsipu_remarks.Text = dtscaleuplanfrshwst.Rows[0]["sipu_remarks"].ToString();
                }

                // The sfwpp_ columns likewise use both txtsfwpp_ and txtsofwpp_ or ddlsofwpp_
                // controls, and per_or_interim, nodal_authrty and agncy_engd are also held by
                // ddlsofwpp_ and txtsofwpp_ controls.
                if (dtscaleuplanfrshwst.Rows[0]["sfwpp_tender_finl"] != DBNull.Value)
                {
                    ddlsofwpp_tndrfnlzd.Text = dtscaleuplanfrshwst.Rows[0]["sfwpp_tender_finl"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sfwpp_aafs_memono"] != DBNull.Value)
                {
                    txtsofwpp_aafsmemono.Text = dtscaleuplanfrshwst.Rows[0]["sfwpp_aafs_memono"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sfwpp_aafs_dt"] != DBNull.Value)
                {
                    txtsofwpp_aafsdate.Text = clsContant.convertDate2(dtscaleuplanfrshwst.Rows[0]["sfwpp_aafs_dt"].ToString());
                }
                if (dtscaleuplanfrshwst.Rows[0]["sfwpp_aafs_amt"] != DBNull.Value)
                {
                    txtsofwpp_aafsamt.Text = dtscaleuplanfrshwst.Rows[0]["sfwpp_aafs_amt"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sfwpp_tndrinvtdt"] != DBNull.Value)
                {
                    txtsfwpp_tndrinvtdt.Text = clsContant.convertDate2(dtscaleuplanfrshwst.Rows[0]["sfwpp_tndrinvtdt"].ToString());
                }
                if (dtscaleuplanfrshwst.Rows[0]["sfwpp_tndrenddt"] != DBNull.Value)
                {
                    txtsfwpp_tndrenddt.Text = clsContant.convertDate2(dtscaleuplanfrshwst.Rows[0]["sfwpp_tndrenddt"].ToString());
                }
                if (dtscaleuplanfrshwst.Rows[0]["sfwpp_wo_issued"] != DBNull.Value)
                {
                    ddlsofwpp_wkordissued.Text = dtscaleuplanfrshwst.Rows[0]["sfwpp_wo_issued"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sfwpp_wo_no"] != DBNull.Value)
                {
                    txtsfwpp_wo_no.Text = dtscaleuplanfrshwst.Rows[0]["sfwpp_wo_no"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sfwpp_wo_dt"] != DBNull.Value)
                {
                    txtsfwpp_wo_dt.Text = clsContant.convertDate2(dtscaleuplanfrshwst.Rows[0]["sfwpp_wo_dt"].ToString());
                }
                if (dtscaleuplanfrshwst.Rows[0]["sfwpp_agrmnt_finlz"] != DBNull.Value)
                {
                    ddlsfwpp_agrmnt_finlz.Text = dtscaleuplanfrshwst.Rows[0]["sfwpp_agrmnt_finlz"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sfwpp_agrmnt_finlzdt"] != DBNull.Value)
                {
                    txtsfwpp_agrmnt_finlzdt.Text = clsContant.convertDate2(dtscaleuplanfrshwst.Rows[0]["sfwpp_agrmnt_finlzdt"].ToString());
                }
                if (dtscaleuplanfrshwst.Rows[0]["sfwpp_wrk_started"] != DBNull.Value)
                {
                    ddlsofwpp_wkstarted.Text = dtscaleuplanfrshwst.Rows[0]["sfwpp_wrk_started"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sfwpp_progress"] != DBNull.Value)
                {
                    txtsofwpp_progress.Text = dtscaleuplanfrshwst.Rows[0]["sfwpp_progress"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sfwpp_work_cmpltd"] != DBNull.Value)
                {
                    ddlsofwpp_wrkcompl.Text = dtscaleuplanfrshwst.Rows[0]["sfwpp_work_cmpltd"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sfwpp_cmpst_capacity"] != DBNull.Value)
                {
                    txtsofwpp_compocap.Text = dtscaleuplanfrshwst.Rows[0]["sfwpp_cmpst_capacity"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sfwpp_mrf_capacity"] != DBNull.Value)
                {
                    txtsofwpp_mrfcap.Text = dtscaleuplanfrshwst.Rows[0]["sfwpp_mrf_capacity"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sfwpp_wet_est_qnty_perday"] != DBNull.Value)
                {
                    txtsfwpp_wet_est_qnty_perday.Text = dtscaleuplanfrshwst.Rows[0]["sfwpp_wet_est_qnty_perday"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sfwpp_wet_prc_started"] != DBNull.Value)
                {
                    ddlsfwpp_wet_prc_started.Text = dtscaleuplanfrshwst.Rows[0]["sfwpp_wet_prc_started"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sfwpp_dry_est_qnty_perday"] != DBNull.Value)
                {
                    txtsfwpp_dry_est_qnty_perday.Text = dtscaleuplanfrshwst.Rows[0]["sfwpp_dry_est_qnty_perday"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["sfwpp_dry_prc_started"] != DBNull.Value)
                {
                    ddlsfwpp_dry_prc_started.Text = dtscaleuplanfrshwst.Rows[0]["sfwpp_dry_prc_started"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["per_or_interim"] != DBNull.Value)
                {
                    ddlsofwpp_ppporipp.Text = dtscaleuplanfrshwst.Rows[0]["per_or_interim"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["nodal_authrty"] != DBNull.Value)
                {
                    ddlsofwpp_nodalauth.Text = dtscaleuplanfrshwst.Rows[0]["nodal_authrty"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["agncy_engd"] != DBNull.Value)
                {
                    txtsofwpp_agencyengd.Text = dtscaleuplanfrshwst.Rows[0]["agncy_engd"].ToString();
                }
                // The cumulative amounts come in triples of allocated, uc and pending for iec, cb,
                // ns, nb and mp. Each is copied on its own; no total or difference is computed.
                if (dtscaleuplanfrshwst.Rows[0]["iec_allocamt_cumm"] != DBNull.Value)
                {
                    txtiecallcamt.Text = dtscaleuplanfrshwst.Rows[0]["iec_allocamt_cumm"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["iec_ucamt_cumm"] != DBNull.Value)
                {
                    txtiecucsubmtamt.Text = dtscaleuplanfrshwst.Rows[0]["iec_ucamt_cumm"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["iec_pndamt_cumm"] != DBNull.Value)
                {
                    txtiecucpendamt.Text = dtscaleuplanfrshwst.Rows[0]["iec_pndamt_cumm"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["cb_allocamt_cumm"] != DBNull.Value)
                {
                    txtcballcamt.Text = dtscaleuplanfrshwst.Rows[0]["cb_allocamt_cumm"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["cb_ucamt_cumm"] != DBNull.Value)
                {
                    txtcbucsubmtamt.Text = dtscaleuplanfrshwst.Rows[0]["cb_ucamt_cumm"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["cb_pndamt_cumm"] != DBNull.Value)
                {
                    txtcbucpendamt.Text = dtscaleuplanfrshwst.Rows[0]["cb_pndamt_cumm"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["ns_allocamt_cumm"] != DBNull.Value)
                {
                    txtnsallcamt.Text = dtscaleuplanfrshwst.Rows[0]["ns_allocamt_cumm"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["ns_ucamt_cumm"] != DBNull.Value)
                {
                    txtnsucsubmtamt.Text = dtscaleuplanfrshwst.Rows[0]["ns_ucamt_cumm"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["ns_pndamt_cumm"] != DBNull.Value)
                {
                    txtnsucpendamt.Text = dtscaleuplanfrshwst.Rows[0]["ns_pndamt_cumm"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["nb_allocamt_cumm"] != DBNull.Value)
                {
                    txtnballcamt.Text = dtscaleuplanfrshwst.Rows[0]["nb_allocamt_cumm"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["nb_ucamt_cumm"] != DBNull.Value)
                {
                    txtnbucsubmtamt.Text = dtscaleuplanfrshwst.Rows[0]["nb_ucamt_cumm"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["nb_pndamt_cumm"] != DBNull.Value)
                {
                    txtnbucpendamt.Text = dtscaleuplanfrshwst.Rows[0]["nb_pndamt_cumm"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["mp_allocamt_cumm"] != DBNull.Value)
                {
                    txtmpallcamt.Text = dtscaleuplanfrshwst.Rows[0]["mp_allocamt_cumm"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["mp_ucamt_cumm"] != DBNull.Value)
                {
                    txtmpucsubmtamt.Text = dtscaleuplanfrshwst.Rows[0]["mp_ucamt_cumm"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["mp_pndamt_cumm"] != DBNull.Value)
                {
                    txtmpucpendamt.Text = dtscaleuplanfrshwst.Rows[0]["mp_pndamt_cumm"].ToString();
                }
                if (dtscaleuplanfrshwst.Rows[0]["scaleupplan"] != DBNull.Value)
                {
                    txtovrallscaleupplan.Text = dtscaleuplanfrshwst.Rows[0]["scaleupplan"].ToString();
                }


                // Stored only here and only when a row was found; btnSave_Click keys its UPDATE on
                // it. The trimmed value is stored, and Save trims it again and doubles its quotes.
                ViewState["masterShownUlb"] = ddlULB.SelectedValue.ToString().Trim();
                // The panel and Save appear together, so Save can only be clicked after a Show
                // that found a row.
                disclupfrwstData.Visible = true;
                btnSave.Visible = true;
            }
            else
            {
                // With no matching row the form is reset and hidden. masterShownUlb keeps any
                // earlier value, but Save stays hidden until another Show finds a row.
                SetZero();
            }
        }
    }
}
