/*
 * Records legacy-waste dumpsite details for a ULB (from ulb_master) as one row in
 * scaleup_plan_legacywst_master, keyed by ULB name and dumpsite name. Each request needs a
 * logged-in session and opens the shared data-access object's connections before any event handler
 * uses it. On the first load the page fills the ULB list, pins it to the user's own ULB where the
 * login name matches one, and puts default values in every input. Save validates the form, takes
 * the next zero-padded serial number and inserts the row under one static lock, builds the INSERT
 * from the controls in a fixed column order, and then resets the form. Failures are logged through
 * clsLogWriter and shown to the user as a browser alert.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Web.Security;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Drawing.Imaging;
using System.Linq;
using System.Web;

using System.Timers;
using MySql.Data;
using MySql.Data.MySqlClient;
namespace sybevan
{
    public partial class dataentrysclplanlegacywaste_master : System.Web.UI.Page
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
        /// A new instance is created for each page request. Page_Load opens its connections, and
        /// every query in this class goes through it.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Static, so one lock object is shared by all page instances in the application domain.
        /// btnSave_Click holds it while it reads the current maximum serial number and inserts the
        /// new row, so two saves in this process cannot both compute the same next number.
        /// </summary>
        private static readonly object objSlnoLock = new object();


        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirecting with endResponse true stops the request here, so the code below can read
            // Session["name"] and Session["role"] without a null check for a logged-out user.
            if (Session["name"] == null)
                Response.Redirect("~/Account/Login.aspx", true);
            // Opened on every request, postbacks included. Event handlers such as btnSave_Click
            // run after Page_Load and rely on the connections being open.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;

                // Resets a static counter on clsContant that lives outside this page. Only the
                // first, non-postback load does this.
                clsContant.intTempSlNo = 1;
                // The order matters. LockControls searches ddlULB for the user's ULB name, so the
                // list must be filled before it runs. SetZero then sets the defaults for the rest
                // of the form.
                LoadULB();
                LockControls();
                SetZero();
                // Only the BRIVELOR roles change anything: they get dd1 through dd11 hidden.
                // Administrator, ULB, ULBUPHC and CVCDISTRICT see the page unchanged.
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

        private void LoadULB()
        {
            try
            {
                // Rows come back sorted by ulb_name, so index 0 is the first ULB alphabetically.
                // Each list item shows ulb_name and holds ulb_code as its value, which
                // btnSave_Click later stores in separate columns.
                DataTable dt_ulb = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                var reportslist = new List<ListItem>();
                // If the table has no rows, the existing items are not cleared, so the list keeps
                // whatever the page markup defines.
                if (dt_ulb.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dt_ulb.Rows.Count; i++)
                    {
                        reportslist.Add(new ListItem(dt_ulb.Rows[i]["ulb_name"].ToString(), dt_ulb.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(reportslist.ToArray());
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
                ddlULB.Enabled = true;
                // The check is on the login name in Session["name"], not on the role. For these
                // two names the ULB list stays enabled so any ULB can be chosen.
                if (Session["name"].ToString() == "Administrator" || Session["name"].ToString() == "BRIVELOR Administrator")
                    return;
                // Code for the login ID of each ULB
                DataTable dt_ip = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                if (dt_ip.Rows.Count > 0)
                {
                    // Matches on the item's display text, which LoadULB took from ulb_name. If no
                    // item matches, the current selection is kept but the list is still disabled
                    // below.
                    var b = ddlULB.Items.FindByText(dt_ip.Rows[0]["ulb_name"].ToString().Trim());
                    if (b != null)
                    {
                        ddlULB.ClearSelection();
                        b.Selected = true;
                    }
                    ddlULB.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        private void SetZero()
        {
            //// Set Current Date as default for date controls
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            // Today's date in India Standard Time, formatted dd/MM/yyyy, becomes the default for
            // every date box. On the server the zone id is looked up from the OS time-zone list.
            string strDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy");

            txtdumpsite_name.Text = "";
            txtdumpsite_loc.Text = "";
            // Numeric boxes start at "0" and free-text boxes at "". The area box is required:
            // btnSave_Click rejects "0" and "". The estimated-total and daily-estimate boxes are
            // not set here and keep their current values.
            txtdumpsite_area.Text = "0";
            txtest_qnty_leg_wst_initial.Text = "0";
            txttender_qnty_leg_wst.Text = "0";
            txtrev_qnty_leg_wst.Text = "0";

            // Index 0 of each dropdown is the default choice. btnSave_Click stores the selected
            // item's text, so that text is what gets saved unless the user changes it.
            ddlimpl_agency.SelectedIndex = 0;
            ddltender_finalz.SelectedIndex = 0;
            txtaafs_memono.Text = "";
            txtaafs_date.Text = strDate;
            txtaafs_amt.Text = "0";
            ddlwkord_issued.SelectedIndex = 0;
            ddlwk_started.SelectedIndex = 0;
            txtdate_pros_started.Text = strDate;
            txtprg_per.Text = "0";
            ddlwk_completed.SelectedIndex = 0;
            txtdate_tent_compl_procss.Text = strDate;
            txtqty_proc_month.Text = "0";
            txtqty_proc_cum.Text = "0";
            txtqty_disposed.Text = "0";
            txtdate_qty_disposed.Text = strDate;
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
            txttrgdtcompl.Text = strDate;
            txttrgdtcomplextnd.Text = strDate;
            txtgrnd_wtr_chkd_dtl.Text = "";
            txtactdtcompl.Text = strDate;
        }

        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears the forms-authentication ticket and the session keys that Page_Load
                // checks. The next request then finds Session["name"] empty and is sent back to
                // the login page.
                FormsAuthentication.SignOut();
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();
                Response.Redirect("~/Account/Login.aspx", true);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext context = HttpContext.Current;
                // Passing false lets the current request finish normally instead of ending it at
                // once.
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
        /// Expects dd/MM/yyyy and reorders it by fixed character positions: "25/12/2023" becomes
        /// "2023/12/25". A string shorter than ten characters makes Substring throw, which is
        /// logged, and the input comes back as it was.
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

        protected string LocalDateTime(object strDateTime)
        {
            // Converting to string happens outside the try, so a null argument throws to the
            // caller rather than reaching the catch.
            string strLocalDate = strDateTime.ToString();
            try
            {
                // Splits on '/', pads the first two parts to two digits, keeps the first four
                // characters of the third part (dropping any time after the year), and swaps the
                // first two parts. "3/7/2023 12:00:00 AM" becomes "07/03/2023". With fewer than
                // three parts the catch returns the input unchanged.
                string[] strArray = strLocalDate.Split('/');
                if (strArray[0].Length == 1)
                    strArray[0] = "0" + strArray[0];
                if (strArray[1].Length == 1)
                    strArray[1] = "0" + strArray[1];
                strArray[2] = strArray[2].Substring(0, 4);
                strLocalDate = strArray[1] + "/" + strArray[0] + "/" + strArray[2];
                return strLocalDate;
            }
            catch (Exception ex)
            {
                return strLocalDate;
            }
        }

        protected string DatabaseDateTime(object strDateTime)
        {
            string strLocalDate = strDateTime.ToString();
            try
            {
                // Uses the same split and padding as LocalDateTime but puts the year first with
                // '-' separators, in the order year, first part, second part. "3/7/2023 10:15:00"
                // becomes "2023-03-07". Malformed input comes back unchanged.
                string[] strArray = strLocalDate.Split('/');
                if (strArray[0].Length == 1)
                    strArray[0] = "0" + strArray[0];
                if (strArray[1].Length == 1)
                    strArray[1] = "0" + strArray[1];
                strArray[2] = strArray[2].Substring(0, 4);
                strLocalDate = strArray[2] + "-" + strArray[0] + "-" + strArray[1];
                return strLocalDate;
            }
            catch (Exception ex)
            {
                return strLocalDate;
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Duplicate check on the trimmed ULB name together with the trimmed dumpsite name.
                // The same dumpsite name is accepted under a different ULB.
                string strQuery = "select * from scaleup_plan_legacywst_master where  ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(txtdumpsite_name.Text.ToString().Trim()) + "'";
                DataTable dt = objDataTransaction.SelectDataTable(strQuery);
                if (dt.Rows.Count > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record already exist')", true);
                    return;
                }

                // The required fields are dumpsite name, a dumpsite area that is neither empty nor
                // "0", agency name, and a total estimated quantity that is neither empty nor "0".
                // Each check compares trimmed text, so "0.0" or " 0 " with other digits passes.
                if (txtdumpsite_name.Text.Trim() == "" || txtdumpsite_area.Text.Trim() == "0" || txtdumpsite_area.Text.Trim() == "" || txtagncy_nm.Text.Trim() == "" || txttotalestmdqnty.Text.Trim() == "" || txttotalestmdqnty.Text.Trim() == "0")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('" + "Fields are mandetory" + "')", true);
                    return;
                }

                // "dd/MM/YYYY" is rejected along with empty text, so a date box still showing that
                // literal pattern counts as unfilled.
                if (txtactdtcompl.Text.Trim() == "" || txtactdtcompl.Text.Trim() =="dd/MM/YYYY" )
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('" + "Fields are mandetory" + "')", true);
                    return;
                }

                DataTable dtFindSlNo = new DataTable();
                string slno = "";
                // The serial-number read and the insert stay inside one lock so the maximum read
                // here is still the maximum when the row is written. The lock covers only this
                // application domain.
                lock (objSlnoLock)
                {
                // slno is compared as a number after CAST, so "0000000010" ranks above
                // "0000000009" whatever the string order.
                dtFindSlNo = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM scaleup_plan_legacywst_master");
                if (dtFindSlNo != null)
                {
                    // MAX over an empty table gives NULL, which becomes an empty string. Setting
                    // it to 0 makes the first serial 1, stored as "0000000001".
                    if (dtFindSlNo.Rows[0]["totrec"].ToString() == "")
                        dtFindSlNo.Rows[0]["totrec"] = 0;
                    slno = (Int32.Parse(dtFindSlNo.Rows[0]["totrec"].ToString()) + 1).ToString();
                    // Left-pads to ten characters: a maximum of 41 gives "42" and then
                    // "0000000042". A value of more than ten digits, or too large for Int32.Parse,
                    // throws, and the catch reports "Record not saved".
                    slno = "0000000000".Substring(0, "0000000000".Length - slno.Length) + slno;
                }

                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                string strTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");

                // The values appended below must follow this column list one for one. Adding or
                // moving a column means adding or moving its value at the same position. ins_dt
                // comes last and gets the India Standard Time timestamp built above.
                string strInsertQuery = "Insert into scaleup_plan_legacywst_master(slno,ulb_code,ulb_name,dumpsite_name,dumpsite_loc,dumpsite_area,est_qnty_leg_wst_initial,tender_qnty_leg_wst,rev_qnty_leg_wst,impl_agency,tender_finalz,aafs_memono,aafs_date,aafs_amt,wkord_issued,wk_started,date_pros_started,prg_per,wk_completed,date_tent_compl_procss,qty_proc_month,qty_proc_cum,qty_disposed,date_qty_disposed,weigh_bridge_installed,realtm_mon_installed,legwst_proc_site_or_transport,env_compl_done,air_qlty_chkd,grnd_wtr_chkd,wst_plastic_chkd,good_hlth_chkd,leachate_chkd,fund_allotd,paymnt_made,nodal_auth,con_nodal_engg,con_nodal_engg_cntno,issue,agncy_nm,estm_qnty_tobe_processed,estm_qnty_tobe_processed_perday,qntyprocdtilldt,trgywklyrdfdisposal,trgdtcompl,trgdtcomplextnd,grnd_wtr_chkd_dtl,actdtcompl,ins_dt) values(";
                strInsertQuery += "'" + slno.Trim() + "',";
                // ulb_code comes from the selected item's value and ulb_name from its display
                // text, with single quotes removed before escaping.
                strInsertQuery += "'" + MySqlHelper.EscapeString(ddlULB.SelectedValue.ToString().Trim()) + "',";
                strInsertQuery += "'" + MySqlHelper.EscapeString((ddlULB.SelectedItem.ToString().Trim()).Replace("'", "")) + "',";

                // An empty box becomes SQL NULL, but the test is on the untrimmed text. A box
                // holding only spaces is stored as '' instead. Every value is quoted, numeric ones
                // included, with single quotes stripped before MySqlHelper.EscapeString.
                strInsertQuery += txtdumpsite_name.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtdumpsite_name.Text.Replace("'", "").Trim()) + "',";
                strInsertQuery += txtdumpsite_loc.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtdumpsite_loc.Text.Replace("'", "").Trim()) + "',";
                strInsertQuery += txtdumpsite_area.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtdumpsite_area.Text.Replace("'", "").Trim()) + "',";
                strInsertQuery += txtest_qnty_leg_wst_initial.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtest_qnty_leg_wst_initial.Text.Replace("'", "").Trim()) + "',";
                strInsertQuery += txttender_qnty_leg_wst.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txttender_qnty_leg_wst.Text.Replace("'", "").Trim()) + "',";
                strInsertQuery += txtrev_qnty_leg_wst.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtrev_qnty_leg_wst.Text.Replace("'", "").Trim()) + "',";


                // Dropdown columns store the selected item's display text, not its value. An item
                // whose text trims to empty becomes NULL.
                strInsertQuery += ddlimpl_agency.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddlimpl_agency.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strInsertQuery += ddltender_finalz.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddltender_finalz.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strInsertQuery += txtaafs_memono.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtaafs_memono.Text.Replace("'", "").Trim()) + "',";
                // Date boxes hold dd/MM/yyyy text. They are passed through
                // clsContant.convDate_yyymmdd before being quoted into the statement.
                strInsertQuery += txtaafs_date.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtaafs_date.Text)) + "',";
                strInsertQuery += txtaafs_amt.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtaafs_amt.Text.Replace("'", "").Trim()) + "',";
                strInsertQuery += ddlwkord_issued.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddlwkord_issued.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strInsertQuery += ddlwk_started.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddlwk_started.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strInsertQuery += txtdate_pros_started.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtdate_pros_started.Text)) + "',";
                strInsertQuery += txtprg_per.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtprg_per.Text.Replace("'", "").Trim()) + "',";
                strInsertQuery += ddlwk_completed.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddlwk_completed.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strInsertQuery += txtdate_tent_compl_procss.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtdate_tent_compl_procss.Text)) + "',";
                strInsertQuery += txtqty_proc_month.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtqty_proc_month.Text.Replace("'", "").Trim()) + "',";
                strInsertQuery += txtqty_proc_cum.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtqty_proc_cum.Text.Replace("'", "").Trim()) + "',";
                strInsertQuery += txtqty_disposed.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtqty_disposed.Text.Replace("'", "").Trim()) + "',";
                strInsertQuery += txtdate_qty_disposed.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtdate_qty_disposed.Text)) + "',";
                strInsertQuery += ddlweigh_bridge_installed.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddlweigh_bridge_installed.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strInsertQuery += ddlrealtm_mon_installed.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddlrealtm_mon_installed.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strInsertQuery += ddllegwst_proc_site_or_transport.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddllegwst_proc_site_or_transport.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strInsertQuery += ddlenv_compl_done.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddlenv_compl_done.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strInsertQuery += ddlair_qlty_chkd.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddlair_qlty_chkd.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strInsertQuery += ddlgrnd_wtr_chkd.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddlgrnd_wtr_chkd.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strInsertQuery += ddlwst_plastic_chkd.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddlwst_plastic_chkd.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strInsertQuery += ddlgood_hlth_chkd.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddlgood_hlth_chkd.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strInsertQuery += ddlleachate_chkd.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddlleachate_chkd.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strInsertQuery += txtfund_allotd.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtfund_allotd.Text.Replace("'", "").Trim()) + "',";
                strInsertQuery += txtpaymnt_made.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtpaymnt_made.Text.Replace("'", "").Trim()) + "',";
                strInsertQuery += ddlnodal_auth.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddlnodal_auth.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strInsertQuery += txtcon_nodal_engg.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtcon_nodal_engg.Text.Replace("'", "").Trim()) + "',";
                strInsertQuery += txtcon_nodal_engg_cntno.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtcon_nodal_engg_cntno.Text.Replace("'", "").Trim()) + "',";
                strInsertQuery += txtissue.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtissue.Text.Replace("'", "").Trim()) + "',";
                strInsertQuery += txtagncy_nm.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtagncy_nm.Text.Replace("'", "").Trim()) + "',";
                strInsertQuery += txttotalestmdqnty.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txttotalestmdqnty.Text.Replace("'", "").Trim()) + "'," ;
                strInsertQuery += txtdailyestmdqnty.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtdailyestmdqnty.Text.Replace("'", "").Trim()) + "',";
                strInsertQuery += txtqntyprocdtilldt.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtqntyprocdtilldt.Text.Replace("'", "").Trim()) + "',";
                strInsertQuery += txttrgywklyrdfdisposal.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txttrgywklyrdfdisposal.Text.Replace("'", "").Trim()) + "',";
                strInsertQuery += txttrgdtcompl.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txttrgdtcompl.Text)) + "',";
                strInsertQuery += txttrgdtcomplextnd.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txttrgdtcomplextnd.Text)) + "',";
                strInsertQuery += txtgrnd_wtr_chkd_dtl.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtgrnd_wtr_chkd_dtl.Text.Replace("'", "").Trim()) + "',";

                strInsertQuery += txtactdtcompl.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtactdtcompl.Text)) + "',";

                // Closes the value list. Every column above appends its own trailing comma, so
                // this timestamp has none.
                strInsertQuery += "'" + strTime.ToString() + "')";

                int iRes = objDataTransaction.executeNonSelectSQL(strInsertQuery);
                // A positive affected-row count is taken as success. Anything else still reaches
                // SetZero below, so the form is cleared in both cases.
                if (iRes > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record saved Successfully')", true);
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            // The form is reset after a save attempt that reaches the insert, whether or not a row
            // was added. The duplicate and mandatory checks return early and a logged exception
            // returns from the catch, so in those cases the entered values stay on the form.
            SetZero();
        }



        private void SetVisible()
        {
            try
            {
                // Compares display text. "Yes" hides divadditional and "No" shows it; any other
                // item text leaves its visibility as it was. SetZero resets the dropdown without
                // calling this, so the panel keeps its last state.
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
        /// Runs on a postback when the work-completed choice changes, which keeps divadditional in
        /// step with the selection.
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


        protected void setCalculation(object sender, EventArgs e)
        {
        }

   
        }
}
