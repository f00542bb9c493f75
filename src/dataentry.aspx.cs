/*
 * Handles a single data-entry form that saves one row per submission into the conservancy_plan
 * table. Page_Load turns away requests with no signed-in name in session and opens the shared
 * database helper. On first load it fills the ULB drop-down, pins it to the signed-in user's ULB,
 * and resets the form fields. btnSave_Click validates the input, computes the next zero-padded
 * serial under a static lock, builds and runs the insert, then reports the result with a browser
 * alert. Three helper methods reshape slash-separated date strings.
 */
#region ================  USING DIRECTORIVE  ================

using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Linq;
using System.Data.SqlClient;
#endregion


namespace sybevan
{
    #region ================   PUBLIC - PARTIAL-CLASS dataentry   ================

    public partial class dataentry : System.Web.UI.Page
    {

        #region ================   VARIABLES  ================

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
        /// One helper per page instance, so a new one exists for each request; Page_Load calls
        /// createDbConnections on it before any other method runs a query.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Static, so every request served by this page class in this process shares it;
        /// btnSave_Click holds it from reading the current maximum serial until its insert
        /// finishes.
        /// </summary>
        private static readonly object objSlnoLock = new object();
        #endregion

        #region ================   PAGE EVENTS  ================


        /// <summary>
        /// Runs on every request, including postbacks: it checks the session, opens connections and
        /// shows the user name, and it sets up the form only on the first load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            #region ================   TO CHECK FOR SESSION EXPIRATION  ================
            // Session["name"] is the key that marks a signed-in user, and LockControls also
            // matches it against ULB names.
            if (Session["name"] == null)
            {
                // Passing true ends the request here, so none of the code below runs for an
                // expired session.
                Response.Redirect("~/Account/Login.aspx", true);
            }

            #endregion


            #region ================ TO PRINT USER ON SCREEN FROM SESSION  ================
            else
            {
                //Login user display on webpag

                objDataTransaction.createDbConnections();

                   lblUser.Text = Session["name"].ToString();
            }
            #endregion

            // Postbacks skip this block, so the selected ULB, its locked state and any typed
            // values keep their view-state values.
            if (!IsPostBack)
            {

                HttpContext context = HttpContext.Current;

                // Reset to 1 on each first load of this page.
                clsContant.intTempSlNo = 1;


                //===  DROP DOWN SHOULD BE FILLED FIRST AND LOCK CONTROL ===
                LoadULB();
                // Must follow LoadULB, because it selects by searching the items that LoadULB has
                // just added.
                LockControls();
                // Gives a new form today's date and zeros in the ward and trip boxes.
                SetZero();


                if (Session["role"].ToString() == "Administrator" || Session["role"].ToString() == "CVC" || Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB" || Session["role"].ToString() == "CVCDISTRICT")
                {
                   
                }
            }
        }
        #endregion

        #region ================   FUNCTION  ================

        #region ================   LOCK CONTROLS  ================


        /// <summary>
        /// Fills ddlULB with one item per ulb_master row, in name order: ulb_name becomes the text
        /// and ulb_code becomes the value that the insert stores.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dtSchoolMaster = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");


                List<ListItem> lstSchoolMaster = new List<ListItem>();

                // With zero rows the existing items stay untouched. On an exception the error is
                // logged and the page keeps loading.
                if (dtSchoolMaster.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtSchoolMaster.Rows.Count; i++)
                    {
                        lstSchoolMaster.Add(new ListItem(dtSchoolMaster.Rows[i]["ulb_name"].ToString(), dtSchoolMaster.Rows[i]["ulb_code"].ToString()));
                    }

                    ddlULB.Items.AddRange(lstSchoolMaster.ToArray());

                    // Selects the first ULB alphabetically, which acts as the default until
                    // LockControls runs.
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

        }

        /// <summary>
        /// ======USAGE===  * Assign signed-in user school and lock the drop down
        ///  * CALLED IN   * PAGE LOAD
        /// </summary>
        private void LockControls()
        {
            
                // A user whose name is exactly "Administrator" returns early, so the drop-down
                // stays enabled and any ULB can be chosen.
                try
                {
                    ddlULB.Enabled = true;

                    if (Session["name"].ToString() == "Administrator")
                    {
                        return;
                    }

                    // Looks up the ULB whose name equals the session name. Backslashes are doubled
                    // and single quotes are doubled so the value stays inside the SQL string
                    // literal.
                    DataTable dtSchoolMaster = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + Session["name"].ToString().Trim().Replace("\\", "\\\\").Replace("'", "''") + "'");


                    if (dtSchoolMaster.Rows.Count > 0)
                    {
                        // Matches on the visible text, because LoadULB used ulb_name as the item
                        // text.
                        ListItem schoolId = ddlULB.Items.FindByText(dtSchoolMaster.Rows[0]["ulb_name"].ToString().Trim());
                        if (schoolId != null)
                        {
                            ddlULB.ClearSelection();
                            schoolId.Selected = true;
                        }
                        // Disabled whenever a matching ulb_master row exists, even if no item was
                        // found to select. With no matching row the drop-down stays enabled.
                        ddlULB.Enabled = false;
                    }

                }

                catch (Exception ex)
                {
                    clsLogWriter.writeEx(ex, this);
                }
            
        }

        /// <summary>
        /// Clears the form after a save and on first load.
        /// </summary>
        private void SetZero()
        {
            // This is the Windows time-zone id, so the server's current time is shown in Indian
            // local time, for example 25/12/2024.
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            DateTime indianTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE);
            string lastInspecDate = indianTime.ToString("dd/MM/yyyy");
            txtDateof.Text = lastInspecDate;
            // "0" in ward and trip fails the mandatory check in btnSave_Click, so the user must
            // type real values.
            txtWard.Text = "0";
            txtNirmalBandhu.Text = "";
            txtNirmalBandhuContactNo.Text = "";
            txtTripNo.Text = "0";
            txtTimetoStartColl.Text = "";
            ddlWasteType.SelectedIndex = 0;
            txtFromHousehold.Text = "";
            txtToHousehold.Text = "";
            txtNoHseCovrd.Text = "0";
            ddlTypeOfVehicle.SelectedIndex = 0;
            ddlSTpntLoc.SelectedIndex = 0;
            txtNirmalSathi.Text = "";
            txtNirmalSathiCntNo.Text = "";
            txtDriverNm.Text = "";
            txtDriverCnt.Text = "";
            txtSuperVisorNm.Text = "";
            txtSuperVisorCnt.Text = "";
        }

        #endregion

        #region ================  LOGOUT  ================

        /// <summary>
        /// LOGOUT HYPERLINK
        /// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // Signs out of forms authentication, clears the three session keys and abandons
                // the session before redirecting, so the Page_Load check fails on the next
                // request.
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
        #endregion

        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext context = HttpContext.Current;
                // Passing false lets the rest of the page lifecycle run instead of ending the
                // request at once.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }


        #region ================   REPORT GENERATION  ================

        /// <summary>
        /// report VIEW button
        /// </summary>
        protected void btnReport_Click(object sender, EventArgs e)
        {

        }




        #endregion

        #region ================ DATETIME CONVERSION  ================


        /// <summary>
        /// Reorders a dd/MM/yyyy string by fixed positions. For example, "25/12/2024" becomes
        /// "2024/12/25".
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

                // An input shorter than ten characters throws before the assignment, so the error
                // is logged and the input is returned unchanged.
                return strValue;
            }
        }

        /// <summary>
        /// Swaps the first two slash-separated parts, pads each to two digits and keeps four
        /// characters of the third part. For example, "5/3/2024 10:00:00" becomes "03/05/2024".
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            // Runs outside the try, so the argument must be non-null.
            string strFormatedDateTime = strDateTime.ToString();

            try
            {
                string[] DateTime_split = strFormatedDateTime.Split('/');
                if (DateTime_split[0].Length == 1)
                    DateTime_split[0] = "0" + DateTime_split[0];
                if (DateTime_split[1].Length == 1)
                    DateTime_split[1] = "0" + DateTime_split[1];
                // Removes any time portion that follows the year in the same part.
                DateTime_split[2] = DateTime_split[2].Substring(0, 4);
                strFormatedDateTime = DateTime_split[1] + "/" + DateTime_split[0] + "/" + DateTime_split[2];

                return strFormatedDateTime;
            }
            catch (Exception)
            {
                // An input with fewer than three parts, or a third part shorter than four
                // characters, is returned as its plain string.
                return strFormatedDateTime;
            }
        }

        /// <summary>
        /// Uses the same splitting and padding as LocalDateTime, but emits year-first0-first1
        /// joined with hyphens. For example, "5/3/2024 10:00:00" becomes "2024-05-03".
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strFormatedDateTime = strDateTime.ToString();

            try
            {

                string[] DateTime_split = strFormatedDateTime.Split('/');
                if (DateTime_split[0].Length == 1)
                    DateTime_split[0] = "0" + DateTime_split[0];
                if (DateTime_split[1].Length == 1)
                    DateTime_split[1] = "0" + DateTime_split[1];
                DateTime_split[2] = DateTime_split[2].Substring(0, 4);
                strFormatedDateTime = DateTime_split[2] + "-" + DateTime_split[0] + "-" + DateTime_split[1];


                return strFormatedDateTime;
            }
            catch (Exception)
            {
                return strFormatedDateTime;
            }
        }
        #endregion
        /// <summary>
        /// Validates the form, then reads the current maximum serial and inserts the new row while
        /// holding objSlnoLock. The form is reset only if the insert ran without an exception.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {

            try
            {

                // Ward and trip must be present and not "0", and the date, Nirmal Bandhu and start
                // time must be non-blank. Failing this keeps the typed values, because SetZero is
                // skipped.
                if (txtDateof.Text.Trim() == "" || txtWard.Text.Trim() == "" || txtWard.Text.Trim() == "0" || txtNirmalBandhu.Text.Trim() == "" || txtTripNo.Text.Trim() == "" || txtTripNo.Text.Trim() == "0" || txtTimetoStartColl.Text.Trim() == "")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }

                int intNumber;
                // Each parse result only decides validity. Houses covered may be blank, but if it
                // is filled it must be an integer, just like ward and trip.
                if (!int.TryParse(txtWard.Text.Trim(), out intNumber) || !int.TryParse(txtTripNo.Text.Trim(), out intNumber) || (txtNoHseCovrd.Text.Trim() != "" && !int.TryParse(txtNoHseCovrd.Text.Trim(), out intNumber)))
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Enter valid numbers')", true);
                    return;
                }

                DataTable dt = new DataTable();

                string strSlno = "";

                lock (objSlnoLock)
                {
                // The cast lets the text serials compare as numbers, so "0000000010" ranks above
                // "0000000009".
                dt = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM conservancy_plan");
                if (dt != null)
                {
                    // An empty table gives a NULL maximum, which prints as "", so it is treated as
                    // 0 and the first serial becomes 1.
                    if (dt.Rows[0]["totrec"].ToString() == "")
                    {
                        dt.Rows[0]["totrec"] = 0;
                    }

                    strSlno = (int.Parse(dt.Rows[0]["totrec"].ToString()) + 1).ToString();
                    // Left-pads the serial to ten digits, for example 41 becomes "0000000041". A
                    // number longer than ten digits makes Substring throw, which the catch reports
                    // as not saved.
                    strSlno = "0000000000".Substring(0, 10 - strSlno.Length) + strSlno;

                }

                //=== INSERTION START ===
                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // ins_dt records the Indian local time of the insert, in a year-first format.
                DateTime indianTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE);
                string currentDateTime = indianTime.ToString("yyyy-MM-dd HH:mm:ss");

                string strSQL = @"Insert into conservancy_plan(slno,ulb_code,ulb_name,entrdt,ward_no,nirmal_bandhu_assigned,contact_no,trip_no,time_start_collection,type_of_waste,from_hh_name,to_hh_name,houses_tobe_covered,vehicle_used,spec_trnsf_point_loc,nirmal_sathi_assigned,contact_no_ns,driver_name,driver_contact_no,supervisor_name,supervisor_contact_no,active,ins_dt) values(";
                strSQL = strSQL + "'" + strSlno.Trim() + "',";
                strSQL = strSQL + "'" + ddlULB.SelectedValue.ToString().Trim() + "',";
                strSQL = strSQL + "'" + ddlULB.SelectedItem.ToString().Trim().Replace("'", "") + "',";
                // The date box is passed through clsContant.convDate_yyymmdd before it is quoted.
                strSQL = strSQL + ((txtDateof.Text.Equals("") ? "NULL," : "'" + clsContant.convDate_yyymmdd(txtDateof.Text) + "',"));
                // Ward, trip and houses covered are written unquoted as numeric literals. The
                // TryParse checks above guarantee they are integers, or that houses covered is
                // blank and becomes NULL.
                strSQL = strSQL + ((txtWard.Text.Equals("") ? "NULL," : txtWard.Text.Replace("'", "").Trim() + ","));
                // Free-text fields have single quotes and backslashes removed, not escaped. For
                // example, O'Neil is stored as ONeil.
                strSQL = strSQL + ((txtNirmalBandhu.Text.Equals("") ? "NULL," : "'" + txtNirmalBandhu.Text.Replace("'", "").Replace("\\", "").Trim() + "',"));
                strSQL = strSQL + ((txtNirmalBandhuContactNo.Text.Equals("") ? "NULL," : "'" + txtNirmalBandhuContactNo.Text.Replace("'", "").Replace("\\", "").Trim() + "',"));
                strSQL = strSQL + ((txtTripNo.Text.Equals("") ? "NULL," : txtTripNo.Text.Replace("'", "").Trim() + ","));
                strSQL = strSQL + ((txtTimetoStartColl.Text.Equals("") ? "NULL," : "'" + txtTimetoStartColl.Text.Replace("'", "").Replace("\\", "").Trim() + "',"));
                // For drop-downs, the selected item's text is stored, not its value.
                strSQL = strSQL + ((ddlWasteType.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + ddlWasteType.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "',"));
                strSQL = strSQL + ((txtFromHousehold.Text.Equals("") ? "NULL," : "'" + txtFromHousehold.Text.Replace("'", "").Replace("\\", "").Trim() + "',"));
                strSQL = strSQL + ((txtToHousehold.Text.Equals("") ? "NULL," : "'" + txtToHousehold.Text.Replace("'", "").Replace("\\", "").Trim() + "',"));
                strSQL = strSQL + ((txtNoHseCovrd.Text.Equals("") ? "NULL," : txtNoHseCovrd.Text.Replace("'", "").Trim() + ","));
                strSQL = strSQL + ((ddlTypeOfVehicle.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + ddlTypeOfVehicle.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "',"));
                strSQL = strSQL + ((ddlSTpntLoc.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + ddlSTpntLoc.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "',"));
                strSQL = strSQL + ((txtNirmalSathi.Text.Equals("") ? "NULL," : "'" + txtNirmalSathi.Text.Replace("'", "").Replace("\\", "").Trim() + "',"));
                strSQL = strSQL + ((txtNirmalSathiCntNo.Text.Equals("") ? "NULL," : "'" + txtNirmalSathiCntNo.Text.Replace("'", "").Replace("\\", "").Trim() + "',"));
                strSQL = strSQL + ((txtDriverNm.Text.Equals("") ? "NULL," : "'" + txtDriverNm.Text.Replace("'", "").Replace("\\", "").Trim() + "',"));
                strSQL = strSQL + ((txtDriverCnt.Text.Equals("") ? "NULL," : "'" + txtDriverCnt.Text.Replace("'", "").Replace("\\", "").Trim() + "',"));
                strSQL = strSQL + ((txtSuperVisorNm.Text.Equals("") ? "NULL," : "'" + txtSuperVisorNm.Text.Replace("'", "").Replace("\\", "").Trim() + "',"));
                strSQL = strSQL + ((txtSuperVisorCnt.Text.Equals("") ? "NULL," : "'" + txtSuperVisorCnt.Text.Replace("'", "").Replace("\\", "").Trim() + "',"));
                // Every new row is written with active set to 'T'.
                strSQL = strSQL + "'T',";
                strSQL = strSQL + "'" + currentDateTime.ToString() + "')";

                int execute = objDataTransaction.executeNonSelectSQL(strSQL);
                // A positive count means at least one row was inserted. Otherwise the user sees
                // "Record not saved", and the form is still cleared below.
                if (execute > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record saved Successfully')", true);
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }
                //=== INSERTION END ===

                }
            }
            catch (Exception ex)
            {
                // The exception is logged and an alert is shown, and the return keeps the user's
                // input by skipping SetZero.
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            // Reached after either the saved or the not-saved alert, but not after a validation
            // failure or an exception.
            SetZero();
        }

        protected void setCalculation(object sender, EventArgs e)
        {

        }

        #endregion

    }

    #endregion
}
