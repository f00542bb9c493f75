/*
 * Lets a signed-in user choose one conservancy_plan row by its entry date or ward, load the row
 * into the form, edit it, and write it back with an UPDATE. On the first request Page_Load fills
 * the ULB list, LockControls fills the date and ward lists with the rows whose ulb_name equals the
 * session name, and SetZero clears and hides the editing area. btnShow_Click reads the row whose
 * slno is the selected date value and shows the editing area and save button. btnSave_Click
 * validates the fields, updates that same slno, then reruns LockControls and SetZero. The date and
 * ward lists both use slno as the item value, so a change in one moves the other to the same row.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Globalization;
using AjaxControlToolkit;


namespace sybevan
{
    /// <summary>
    /// Web Forms code-behind; the protected control fields are wired to the markup controls that
    /// have the same IDs, so renaming one side breaks the page.
    /// </summary>
    public class dataentryedit : System.Web.UI.Page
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
        protected HtmlAnchor A1;
        protected HtmlAnchor A708;
        protected HtmlAnchor A14;
        protected HtmlAnchor A2;
        protected HtmlAnchor A19;
        protected HtmlAnchor A7;
        protected HtmlAnchor A5;
        protected HtmlAnchor A20;
        protected HtmlAnchor A8;
        protected HtmlAnchor A3;
        protected HtmlAnchor A21;
        protected HtmlAnchor A10;
        protected HtmlAnchor A4;
        protected HtmlAnchor A22;
        protected HtmlAnchor A11;
        protected HtmlAnchor A6;
        protected HtmlAnchor A23;
        protected HtmlAnchor A13;
        protected HtmlAnchor A9;
        protected HtmlAnchor A24;
        protected HtmlAnchor A15;
        protected HtmlAnchor A12;
        protected HtmlAnchor A25;
        protected HtmlAnchor A16;
        protected HtmlAnchor A18;
        protected HtmlAnchor A26;
        protected HtmlAnchor A27;
        protected HtmlAnchor A28;
        protected HtmlAnchor A29;
        protected HtmlAnchor A30;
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
        protected HtmlAnchor AA45;
        protected HtmlAnchor AA46;
        protected HtmlAnchor AA47;
        protected HtmlAnchor AA48;
        protected HtmlAnchor AA49;
        protected HtmlAnchor A921;
        protected HtmlAnchor A922;
        protected HtmlAnchor A923;
        protected UpdatePanel UpdatePanel4;
        protected DropDownList ddlULB;
        protected DropDownList ddlDate;
        protected DropDownList ddlWard;
        protected Button btnShow;
        protected HtmlGenericControl divConsvData;
        protected UpdatePanel UpdatePanel1;
        protected HtmlGenericControl div3;
        protected CalendarExtender CalendarExtender1;
        protected TextBox txtDateof;
        protected ImageButton ImageButtonDateof;
        protected TextBox txtWard;
        protected TextBox txtNirmalBandhu;
        protected TextBox txtNirmalBandhuContactNo;
        protected TextBox txtTripNo;
        protected CompareValidator CompareValidator1011;
        protected TextBox txtTimetoStartColl;
        protected DropDownList ddlWasteType;
        protected TextBox txtFromHousehold;
        protected TextBox txtToHousehold;
        protected TextBox txtNoHseCovrd;
        protected CompareValidator CompareValidator36;
        protected DropDownList ddlTypeOfVehicle;
        protected DropDownList ddlSTpntLoc;
        protected TextBox txtNirmalSathi;
        protected TextBox txtNirmalSathiCntNo;
        protected TextBox txtDriverNm;
        protected TextBox txtDriverCnt;
        protected TextBox txtSuperVisorNm;
        protected TextBox txtSuperVisorCnt;
        protected HtmlInputHidden Hidden1;
        protected HtmlInputHidden Hidden2;
        protected HtmlInputHidden Hidden3;
        protected HtmlInputHidden Hidden4;
        protected Button btnSave;

        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        public string strCurVaccin = "";
        public string strCurCode = "";
        private int intFlag=0;

        /// <summary>
        /// A new page instance is built on every request, so this object lives for one request
        /// only; Page_Load calls createDbConnections on it before any event handler runs.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Filled only inside btnShow_Click and not kept across postbacks, so other handlers must
        /// read the form controls rather than this table.
        /// </summary>
        DataTable dtcnsvplan;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Session["name"] is dereferenced just below, so this check has to come first;
            // Redirect with true ends the response and nothing after it runs.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }

            // Runs on every request, including postbacks, because the click and selection handlers
            // fire after Page_Load and use this connection.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            // On postbacks the lists and text boxes keep their values through view state;
            // reloading them here would reset ddlDate before btnShow_Click or btnSave_Click read
            // its selected slno.
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;
                clsContant.intTempSlNo = 1;
                LoadULB();
                LockControls();
                SetZero();
                if (Session["role"].ToString() == "Administrator")
                {
                }
                else if (Session["role"].ToString() == "CVC")
                {
                }
                else if (Session["role"].ToString() == "ULBUPHC")
                {
                }
                else if (Session["role"].ToString() == "ULB")
                {
                }
                else if (Session["role"].ToString() == "CVCDISTRICT")
                {
                }
            }
        }

       
        /// <summary>
        /// Fills ddlULB from ulb_master sorted by ulb_name, with ulb_name as text and ulb_code as
        /// value. It must run before LockControls, which finds the user's ULB by its text in this
        /// list. If the table is empty, the list keeps its existing items; errors are logged and
        /// the list is left as it was.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dt3 = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> items = new List<ListItem>();
                if (dt3.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dt3.Rows.Count; i++)
                    {
                        items.Add(new ListItem(dt3.Rows[i]["ulb_name"].ToString(), dt3.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(items.ToArray());
                    // The first item, which is the first ULB by name, stays selected unless
                    // LockControls picks another one.
                    ddlULB.SelectedIndex = 0;
                }

            }
            catch (Exception Ex) { clsLogWriter.writeEx(Ex, this); }
        }

        /// <summary>
        /// When the session name is exactly "Administrator", the ULB list stays enabled and the
        /// date and ward lists are not filled here. For any other name, the session name is used as
        /// a ulb_name: the matching ULB is selected and locked, and the lists are filled with that
        /// ULB's conservancy_plan rows.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;                
                
                if (Session["name"].ToString() == "Administrator")
                {
                }
                else
                {
                    // The trimmed session name is passed through MySqlHelper.EscapeString and then
                    // placed inside the quoted literal.
                    DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");                    
                    if (dt.Rows.Count > 0)
                    {
                        // The match is on the trimmed text. If no list item has it, the selection
                        // stays where LoadULB left it, but the list is still disabled below.
                        ListItem lstitem = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                        if (lstitem != null)
                        {
                            ddlULB.ClearSelection();
                            lstitem.Selected = true;
                        }
                        ddlULB.Enabled = false;
                    }

                    // Each returned row adds one item to both lists at the same index, and both
                    // items carry slno as their value. For example, rows (slno 5, ward 3) and
                    // (slno 7, ward 3) give two ward items with the text "3" and the values 5 and
                    // 7, so a ward item still points to exactly one row.
                    DataTable dt1 = objDataTransaction.SelectDataTable("select distinct slno,entrdt,ward_no from conservancy_plan where ulb_name='" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' order by slno");
                    if (dt1.Rows.Count > 0)
                    {
                        List<ListItem> items = new List<ListItem>();
                        List<ListItem> items1 = new List<ListItem>();
                        if (dt1.Rows.Count > 0)
                        {
                            // Clearing first stops duplicate items when btnSave_Click calls this
                            // method again. If the query returns no rows, this block is skipped
                            // and the lists keep their earlier items.
                            ddlDate.Items.Clear();
                            ddlWard.Items.Clear();

                            for (int i = 0; i < dt1.Rows.Count; i++)
                            {
                                // The item text comes from clsContant.convertDate2, which
                                // btnShow_Click also uses to show entrdt, so the list and the text
                                // box display the date the same way.
                                items.Add(new ListItem(clsContant.convertDate2(dt1.Rows[i]["entrdt"].ToString()), dt1.Rows[i]["slno"].ToString()));
                                items1.Add(new ListItem(dt1.Rows[i]["ward_no"].ToString(), dt1.Rows[i]["slno"].ToString()));
                            }

                            ddlDate.Items.AddRange(items.ToArray());
                            ddlWard.Items.AddRange(items1.ToArray());

                            // Index 0 in both lists points to the same row, the one with the
                            // lowest slno, so the two lists start in step.
                            ddlDate.SelectedIndex = 0;
                            ddlWard.SelectedIndex = 0;
                        }
                    }                    
                }

               
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
        }

        /// <summary>
        /// Puts every editing field back to its blank state: empty text, "0" for ward, trip and
        /// houses covered, and the first item in each drop-down. It also hides the editing area and
        /// the save button, so a save is only possible after a fresh Show. btnSave_Click treats the
        /// "0" in ward and trip as missing.
        /// </summary>
        private void SetZero()
        {
            TimeZoneInfo tm = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string strstartdate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tm).ToString("dd/MM/yyyy");
            txtWard.Text = "0";
            txtNirmalBandhu.Text = ""; 
            txtNirmalBandhuContactNo.Text= "";
            txtTripNo.Text = "0"; 
            txtTimetoStartColl.Text= "";
            ddlWasteType.SelectedIndex = 0;
            txtFromHousehold.Text = ""; 
            txtToHousehold.Text= "";
            txtNoHseCovrd.Text = "0";
            ddlTypeOfVehicle.SelectedIndex = 0; 
            ddlSTpntLoc.SelectedIndex= 0;
            txtNirmalSathi.Text = ""; 
            txtNirmalSathiCntNo.Text= "";
            txtDriverNm.Text = ""; 
            txtDriverCnt.Text= "";
            txtSuperVisorNm.Text = ""; 
            txtSuperVisorCnt.Text = "";
            divConsvData.Visible = false;
            btnSave.Visible= false;
        }
              
       
        /// <summary>
        /// SignOut drops the forms-authentication ticket. The session keys are nulled and the
        /// session is abandoned, so the Session["name"] check in Page_Load sends any later request
        /// to the login page.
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
                Response.Redirect("~/Account/Login.aspx", true);
            }
            catch (Exception Ex) { clsLogWriter.writeEx(Ex, this); }
        }

        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext context = HttpContext.Current;

                // Passing false lets the current request finish its lifecycle instead of ending it
                // at once.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception Ex) { clsLogWriter.writeEx(Ex, this); }
        }

        protected void btnReport_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reorders a string by fixed positions: characters 6–9, then 3–4, then 0–1, joined with
        /// '/'. So a "dd/MM/yyyy" text becomes "yyyy/MM/dd". Input shorter than ten characters
        /// throws; the error is logged and the input is returned unchanged.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;

            }
            catch (Exception Ex) { clsLogWriter.writeEx(Ex, this); return strValue;
            }
        }

        /// <summary>
        /// Splits on '/', pads the first two parts to two digits, and keeps only the first four
        /// characters of the third part, which drops any time that follows. It then swaps the first
        /// two parts, so "m/d/yyyy hh:mm:ss" becomes "0d/0m/yyyy". With fewer than three parts, or
        /// a third part shorter than four characters, it returns the original text.
        /// </summary>
        protected String LocalDateTime(object strDateTime)
        {
            String str = strDateTime.ToString();
            try
            {
                string[] arrTemp = str.Split('/');
                if (arrTemp[0].Length == 1)
                {
                    arrTemp[0] = "0" + arrTemp[0];
                }

                if (arrTemp[1].Length == 1)
                {
                    arrTemp[1] = "0" + arrTemp[1];
                }

                arrTemp[2] = arrTemp[2].Substring(0, 4);
                str = arrTemp[1] + "/" + arrTemp[0] + "/" + arrTemp[2];
                return str;
            }
            catch (Exception) { return str; }
        }

        /// <summary>
        /// Does the same splitting and padding as LocalDateTime, but joins the parts as
        /// third-first-second with '-'. So "m/d/yyyy hh:mm:ss" becomes "yyyy-0m-0d". Malformed
        /// input is returned unchanged.
        /// </summary>
        protected String DatabaseDateTime(object strDateTime)
        {
            String str = strDateTime.ToString();
            try
            {
                string[] arrTemp = str.Split('/');
                if (arrTemp[0].Length == 1)
                {
                    arrTemp[0] = "0" + arrTemp[0];
                }

                if (arrTemp[1].Length == 1)
                {
                    arrTemp[1] = "0" + arrTemp[1];
                }

                arrTemp[2] = arrTemp[2].Substring(0, 4);
                str = arrTemp[2] + "-" + arrTemp[0] + "-" + arrTemp[1];
                return str;
            }
            catch (Exception) { return str; }
        }      
   
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Ward and trip count as missing when they are "0" as well as when blank, because
                // "0" is the value SetZero leaves in them; an untouched form is therefore
                // rejected.
                if (txtDateof.Text.Trim() == "" || txtWard.Text.Trim() == "" || txtWard.Text.Trim() == "0" || 
                    txtNirmalBandhu.Text.Trim() == "" || txtTripNo.Text.Trim()=="" || txtTripNo.Text.Trim()=="0" || txtTimetoStartColl.Text.Trim()=="")
                {
                    // The alert is registered for the browser, and the method returns before any
                    // database work.
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }

                DataTable dt3 = new DataTable();

                TimeZoneInfo tm = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // The time is taken in India Standard Time whatever the server's zone is, and
                // upd_dt is written in MySQL's "yyyy-MM-dd HH:mm:ss" form.
                string strstartdate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tm).ToString("yyyy-MM-dd HH:mm:ss");
                
                // Each optional text field becomes NULL when its Text is exactly empty; otherwise
                // it is cleaned by ToSqlText and quoted. Numeric fields go through ToSqlNumber
                // unquoted, and a non-numeric entry throws FormatException, which ends up in the
                // catch below. Because the empty check does not trim, a field holding only spaces
                // is stored as '' rather than NULL. Drop-down columns store the selected item's
                // text. The row is chosen by ddlDate's current slno, which the ward list keeps in
                // step.
                string strquery = "update conservancy_plan set entrdt=" + (txtDateof.Text.Equals("") ? "NULL" : "'" + ToSqlText(clsContant.convDate_yyymmdd(txtDateof.Text)) + "'") 
                    + ",ward_no=" + (txtWard.Text.Equals("") ? "NULL" : ToSqlNumber(txtWard.Text)) 
                    + ",nirmal_bandhu_assigned=" + (txtNirmalBandhu.Text.Equals("") ? "NULL" : ("'" + ToSqlText(txtNirmalBandhu.Text)) + "'") 
                    + ",contact_no=" + (txtNirmalBandhuContactNo.Text.Equals("") ? "NULL" : "'" + ToSqlText(txtNirmalBandhuContactNo.Text) + "'")
                    + ",trip_no=" + (txtTripNo.Text.Equals("") ? "NULL" : ToSqlNumber(txtTripNo.Text)) 
                    + ",time_start_collection=" + (txtTimetoStartColl.Text.Equals("") ? "NULL" : "'" + ToSqlText(txtTimetoStartColl.Text) + "'")
                    + ",type_of_waste=" + (ddlWasteType.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ToSqlText(ddlWasteType.SelectedItem.ToString().Trim()) + "'")
                    + ",from_hh_name=" + (txtFromHousehold.Text.Equals("") ? "NULL" : "'" + ToSqlText(txtFromHousehold.Text) + "'")
                    + ",to_hh_name=" + (txtToHousehold.Text.Equals("") ? "NULL" : "'" + ToSqlText(txtToHousehold.Text) + "'")
                    + ",houses_tobe_covered=" + (txtNoHseCovrd.Text.Equals("") ? "NULL" : ToSqlNumber(txtNoHseCovrd.Text))
                    + ",vehicle_used=" + (ddlTypeOfVehicle.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ToSqlText(ddlTypeOfVehicle.SelectedItem.ToString().Trim()) + "'")
                    + ",spec_trnsf_point_loc=" + (ddlSTpntLoc.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ToSqlText(ddlSTpntLoc.SelectedItem.ToString().Trim()) + "'")
                    + ",nirmal_sathi_assigned=" + (txtNirmalSathi.Text.Equals("") ? "NULL" : "'" + ToSqlText(txtNirmalSathi.Text) + "'")
                    + ",contact_no_ns=" + (txtNirmalSathiCntNo.Text.Equals("") ? "NULL" : "'" + ToSqlText(txtNirmalSathiCntNo.Text) + "'")
                    + ",driver_name=" + (txtDriverNm.Text.Equals("") ? "NULL" : "'" + ToSqlText(txtDriverNm.Text) + "'")
                    + ",driver_contact_no=" + (txtDriverCnt.Text.Equals("") ? "NULL" : "'" + ToSqlText(txtDriverCnt.Text) + "'")
                    + ",supervisor_name=" + (txtSuperVisorNm.Text.Equals("") ? "NULL" : "'" + ToSqlText(txtSuperVisorNm.Text) + "'")
                    + ",supervisor_contact_no=" + (txtSuperVisorCnt.Text.Equals("") ? "NULL" : "'" + ToSqlText(txtSuperVisorCnt.Text) + "'")
                    + ",upd_dt='" + strstartdate + "' where slno='" + ddlDate.SelectedValue.ToString().Trim() + "'";

                // The result is read as an affected-row count: a positive value means the row was
                // updated, and zero means no row had that slno.
                int intSave = objDataTransaction.executeNonSelectSQL(strquery);
                if (intSave > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record updated successfully')", true);
                    
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }
            }
            catch (Exception Ex)
            {
                // Any failure is logged and reported, and the method returns before the reset
                // below, so the user's entries stay on screen to be corrected.
                clsLogWriter.writeEx(Ex, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }

            // Reached after both success and a zero count. The lists are rebuilt so an edited date
            // or ward shows, the selection returns to the first row, and the form is cleared and
            // hidden.
            LockControls();
            SetZero();

        }

        /// <summary>
        /// Removes single quotes, then parses with the invariant culture, allowing only a sign, a
        /// decimal point and surrounding spaces. Thousands separators and exponents throw, so
        /// "1,200" fails while " 12.50 " becomes "12.50", because decimal keeps its scale. The
        /// result contains only digits, an optional '-' and an optional '.'.
        /// </summary>
        private static string ToSqlNumber(string value)
        {
            decimal number = decimal.Parse(value.Replace("'", "").Trim(),
                NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                CultureInfo.InvariantCulture);
            return number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Every single quote is removed, so "it's" is stored as "its". Surrounding spaces are
        /// trimmed, and each backslash is doubled so MySQL reads it back as one backslash. Quotes
        /// are removed before trimming, so spaces that sat inside the quotes are trimmed too.
        /// </summary>
        private static string ToSqlText(string value)
        {
            return value.Replace("'", "").Trim().Replace("\\", "\\\\");
        }

        protected void setCalculation(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Loads the row whose slno is the selected date value. If there is no such row, nothing
        /// changes and the editing area keeps its current state. Otherwise SetZero runs first, so a
        /// NULL column leaves its field blank or "0" instead of showing the previous row's value.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            dtcnsvplan = objDataTransaction.SelectDataTable("select * from conservancy_plan where slno='" + ddlDate.SelectedValue.ToString().Trim() + "'");
            if (dtcnsvplan.Rows.Count > 0)
            {
                SetZero();

                if (dtcnsvplan.Rows[0]["entrdt"] != DBNull.Value)
                {
                    // Formatted with the same convertDate2 call as the date list, and
                    // btnSave_Click turns it back with clsContant.convDate_yyymmdd, so the two
                    // conversions must stay matched.
                    txtDateof.Text = clsContant.convertDate2(dtcnsvplan.Rows[0]["entrdt"].ToString());
                }
                if (dtcnsvplan.Rows[0]["ward_no"] != DBNull.Value)
                {
                    txtWard.Text = dtcnsvplan.Rows[0]["ward_no"].ToString();
                }

                if (dtcnsvplan.Rows[0]["nirmal_bandhu_assigned"] != DBNull.Value)
                {
                    txtNirmalBandhu.Text = dtcnsvplan.Rows[0]["nirmal_bandhu_assigned"].ToString();
                }
                if (dtcnsvplan.Rows[0]["contact_no"] != DBNull.Value)
                {
                    txtNirmalBandhuContactNo.Text = dtcnsvplan.Rows[0]["contact_no"].ToString();
                }
                if (dtcnsvplan.Rows[0]["trip_no"] != DBNull.Value)
                {
                    txtTripNo.Text = dtcnsvplan.Rows[0]["trip_no"].ToString();
                }
                if (dtcnsvplan.Rows[0]["time_start_collection"] != DBNull.Value)
                {
                    txtTimetoStartColl.Text = dtcnsvplan.Rows[0]["time_start_collection"].ToString();
                }
                if (dtcnsvplan.Rows[0]["type_of_waste"] != DBNull.Value)
                {
                    // Setting Text on a drop-down selects the item whose value equals the stored
                    // string. btnSave_Click saves the item's text, so this round trip needs each
                    // item's text and value to be the same.
                    ddlWasteType.Text = dtcnsvplan.Rows[0]["type_of_waste"].ToString();
                }
           if (dtcnsvplan.Rows[0]["from_hh_name"] != DBNull.Value)
                {
                    txtFromHousehold.Text = dtcnsvplan.Rows[0]["from_hh_name"].ToString();
                }
                if (dtcnsvplan.Rows[0]["to_hh_name"] != DBNull.Value)
                {
                    txtToHousehold.Text = dtcnsvplan.Rows[0]["to_hh_name"].ToString();
                }
                if (dtcnsvplan.Rows[0]["houses_tobe_covered"] != DBNull.Value)
                {
                    txtNoHseCovrd.Text = dtcnsvplan.Rows[0]["houses_tobe_covered"].ToString();
                }
                if (dtcnsvplan.Rows[0]["vehicle_used"] != DBNull.Value)
                {
                    ddlTypeOfVehicle.Text = dtcnsvplan.Rows[0]["vehicle_used"].ToString();
                }
                if (dtcnsvplan.Rows[0]["spec_trnsf_point_loc"] != DBNull.Value)
                {
                    ddlSTpntLoc.Text = dtcnsvplan.Rows[0]["spec_trnsf_point_loc"].ToString();
                }
                if (dtcnsvplan.Rows[0]["nirmal_sathi_assigned"] != DBNull.Value)
                {
                    txtNirmalSathi.Text = dtcnsvplan.Rows[0]["nirmal_sathi_assigned"].ToString();
                }
                if (dtcnsvplan.Rows[0]["contact_no_ns"] != DBNull.Value)
                {
                    txtNirmalSathiCntNo.Text = dtcnsvplan.Rows[0]["contact_no_ns"].ToString();
                }
                if (dtcnsvplan.Rows[0]["driver_name"] != DBNull.Value)
                {
                    txtDriverNm.Text = dtcnsvplan.Rows[0]["driver_name"].ToString();
                }
                if (dtcnsvplan.Rows[0]["driver_contact_no"] != DBNull.Value)
                {
                    txtDriverCnt.Text = dtcnsvplan.Rows[0]["driver_contact_no"].ToString();
                }
                if (dtcnsvplan.Rows[0]["supervisor_name"] != DBNull.Value)
                {
                    txtSuperVisorNm.Text = dtcnsvplan.Rows[0]["supervisor_name"].ToString();
                }
                if (dtcnsvplan.Rows[0]["supervisor_contact_no"] != DBNull.Value)
                {
                    txtSuperVisorCnt.Text = dtcnsvplan.Rows[0]["supervisor_contact_no"].ToString();
                }
                // The editing area and the save button appear only after a row is loaded, so the
                // slno used by the save is the one shown.
                divConsvData.Visible = true;
                btnSave.Visible = true;
            }
        }

        /// <summary>
        /// Hides and clears the editing area, then moves the date list to the item with the same
        /// slno. Both lists were built row by row, so this selects the matching row.
        /// </summary>
        protected void ddlWard_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetZero();
            ddlDate.SelectedValue = ddlWard.SelectedValue;
        }

        /// <summary>
        /// Same as ddlWard_SelectedIndexChanged in reverse: the ward list follows the chosen date's
        /// slno, and the form has to be shown again before it can be saved.
        /// </summary>
        protected void ddlDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetZero();
            ddlWard.SelectedValue = ddlDate.SelectedValue;
        }
    }
}
