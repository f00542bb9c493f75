#region "MODULE HEADER"
// **********************************************************************************************
// Module Name: City/ULB upload Wise Scheme Based Monitoring at IEC materials stage
// Module Description: This module is used to monitor IEC material wise scheme based entry data at city/ULB level
// **********************************************************************************************
#endregion "END OF HEADER"
#region "GLOBAL DATA STORE"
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
using System.Net.Mail;

namespace sybevan
{
#endregion "END OF STORE"
    public partial class dataentrysclplanfrshwaste_iecplanedit : System.Web.UI.Page
    {

        #region "GLOBAL DATE DECLARE"
        public string strCurVaccin = "";

        private int intFlag = 0;


        public string strCurCode = "";

        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        /// <summary>
        /// Filled only by btnShow_Click in the current request; page fields are not kept between
        /// postbacks, which is why btnSave_Click reads the shown keys from view state.
        /// </summary>
        DataTable dtscaleuplaniec;

        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        #endregion "END OF DATE"

        #region "PAGE EVENTS"

        #region "PAGE LOAD EVENT"
        // This event handler checks the login session, shows the user name and on first load fills the ULB list and resets the entry fields.
        protected void Page_Load(object sender, EventArgs e)
        {
            // This (if) condition is used to check the login session not to be NULL
            if (Session["name"] == null)
            {
                // Passing true ends the current response, so a request without a logged-in name
                // never reaches the lines below that read the session.
                Response.Redirect("~/Account/Login.aspx", true);
            }
            // Connections are opened on every request, postbacks included, because the Show and
            // Save handlers both query through this object.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();

            if (!this.IsPostBack)
            {
                HttpContext hc = HttpContext.Current;
                clsContant.intTempSlNo = 1;
                // Order matters: the list must be filled before LockControls can find and select
                // the user's ULB in it, and SetZero then hides the edit area until a record is
                // shown.
                LoadULB();
                LockControls();
                SetZero();
                if (Session["role"].ToString() == "Administrator")
                {
                }
                else if ((Session["role"].ToString() == "CVC") || (Session["role"].ToString() == "ULBUPHC") || (Session["role"].ToString() == "ULB")|| (Session["role"].ToString() == "CVCDISTRICT"))
                {
                }
            }
        }
        #endregion "END OF PAGE LOAD"
        private void LoadULB()
        {
            try
            {
                DataTable dttable = new DataTable();
                dttable = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> litems = new List<ListItem>();
                // The list is cleared only when the query returns rows, so an empty table leaves
                // any existing items in place; each item shows ulb_name and carries ulb_code as
                // its value.
                if (dttable.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dttable.Rows.Count; i++)
                    {
                        litems.Add(
                            new System.Web.UI.WebControls.ListItem(dttable.Rows[i]["ulb_name"].ToString(), dttable.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(litems.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, leaving the drop-down as it was.
                clsLogWriter.writeEx(ex, this);
            }
        }
        private void LockControls()
        {
            try
            {
                // Re-enabled first so that a user whose name matches no ULB keeps a usable list
                // after an earlier lock.
                ddlULB.Enabled = true;
                // The check is on the logged-in name, not the role, so only the name Administrator
                // skips the lock.
                if (Session["name"].ToString() == "Administrator")
                    return;
                DataTable dttable = new DataTable();
                // The session name is matched against ulb_name, and the value is passed through
                // SqlText so that a quote in it is doubled inside the literal.
                dttable = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + SqlText(Session["name"].ToString().Trim()) + "'");
                if (dttable.Rows.Count > 0)
                {
                    // The match is by display text; if the item is missing, the current selection
                    // stays but the list is still disabled.
                    ListItem liss = ddlULB.Items.FindByText(dttable.Rows[0]["ulb_name"].ToString().Trim());
                    if (liss != null)
                    {
                        ddlULB.ClearSelection();
                        liss.Selected = true;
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
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            DateTime indianTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE);
            string strupdateDate = indianTime.ToString("dd/MM/yyyy");
            // Both counts go back to "0", and the edit area and Save button are hidden, so Save
            // can only be pressed after btnShow_Click has found a record.
            txtiecplanned.Text = "0";
            txtiecinstalled.Text = "0";
            disclupfrwstData.Visible = false;
            btnSave.Visible = false;
        }

        #region "LINK BUTTON LOGOUT CLICK EVENT"
        // This event handler is used to end the login session and log out from the application. Again it redirect to the login page.
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                FormsAuthentication.SignOut();
                // The keys are cleared before Abandon so that nothing later in this request still
                // sees the user as logged in.
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;

                Session.Abandon();
                // With true the response ends here, and the catch below logs the resulting abort
                // as well.
                Response.Redirect("~/Account/Login.aspx", true);

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        #endregion "END OF LINK BUTTON LOGOUT"
        #region "LINK BUTTON PREVIOUS CLICK EVENT"
        // This event handler is used to redirect to the previous page.
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext ctx = HttpContext.Current;
                // This statement is used to redirect to the default page
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        #endregion "END OF LINK BUTTON PREVIOUS CLICK EVENT"
        #endregion "END OF PAGE EVENTS      

        #region "BUTTON EVENTS"

        #region "REPORT BUTTON EVENT"
        protected void btnReport_Click(object sender, EventArgs e)
        {
        }
        #endregion "END OF REPORT BUTTON EVENT"


        #endregion "BUTTON EVENTS"

        #region "CUSTOM FUNCTIONS"
        ///<summary>
        ///This method is used to convert a dd/mm/yyyy value to yyyy/mm/dd
        ///<para>It returns the string type value</para>
        ///</summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                /// To convert ur date into format 
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);

                return strValue;
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                return strValue;
            }
        }
        #endregion "END OF CUSTOM"

        #region "LOCAL FUNCTIONS"
        ///<summary>
        ///Set calculated value
        ///<para>This function is used to convert dd/mm/yyyy to mm/dd/yyyy.</para>
        ///<para>It returns the sting type value</para>
        ///</summary>
        /// 
        #region "DataBase Date Time"
        protected string LocalDateTime(object strDateTime)
        {
            string strDate = strDateTime.ToString();
            try
            {
                // The value is split on '/' and expected to have at least three parts; fewer parts
                // throw and the original string is returned unchanged.
                string[] strDatetime = strDate.Split('/');

                if (strDatetime[0].Length == 1)
                {
                    // Single-digit day and month parts are padded, so parts "3" and "7" become
                    // "03" and "07".
                    strDatetime[0] = "0" + strDatetime[0];
                }
                if (strDatetime[1].Length == 1)
                {
                    strDatetime[1] = "0" + strDatetime[1];
                }
                // Keeps only the first four characters of the third part, which drops any time
                // text after the year; a part shorter than four characters throws and the input is
                // returned as it came.
                strDatetime[2] = strDatetime[2].Substring(0, 4);

                // The first two parts are swapped: parts "3", "7" and a year give "07/03/"
                // followed by the year.
                strDate = strDatetime[1] + '/' + strDatetime[0] + '/' + strDatetime[2];
                return strDate;

            }
            catch (Exception)
            {
                return strDate;
            }
        }

        #endregion

        #region "DataBase Date Time"
        ///<summary>
        ///Set calculated value
        ///<para>This function is used to convert mm/dd/yyyy to yyyy-mm-dd.</para>
        ///<para>It returns the sting type value</para>
        ///</summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strDate = strDateTime.ToString();
            try
            {
                string[] strDatetime = strDate.Split('/');

                if (strDatetime[0].Length == 1)
                {
                    strDatetime[0] = "0" + strDatetime[0];
                }
                if (strDatetime[1].Length == 1)
                {
                    strDatetime[1] = "0" + strDatetime[1];
                }
                strDatetime[2] = strDatetime[2].Substring(0, 4);

                // The year is put first with hyphens and the first part stays ahead of the second,
                // so parts "7", "3" and a year give the year followed by "-07-03".
                strDate = strDatetime[2] + '-' + strDatetime[0] + '-' + strDatetime[1] ;
                return strDate;

            }
            catch (Exception)
            {
                return strDate;
            }
        }
        #endregion

        ///<summary>
        ///Escapes a value for use inside a quoted SQL string literal.
        ///</summary>
        private static string SqlText(string strValue)
        {
            if (strValue == null)
                return "";
            // Backslashes are doubled first, then single quotes, so a value like O'Neil becomes
            // O''Neil; a null value becomes an empty string.
            return strValue.Replace("\\", "\\\\").Replace("'", "''");
        }

        ///<summary>
        ///Returns the value when it is a plain number, otherwise NULL.
        ///</summary>
        private static string SqlNumber(string strValue)
        {
            decimal decValue;
            // Only a sign and a decimal point are allowed, so "12" and "-4.5" pass through
            // unchanged, while "1,000", " 5" or "abc" become the SQL keyword NULL; callers trim
            // first because surrounding spaces would fail.
            if (strValue != null && decimal.TryParse(strValue, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decValue))
                return strValue;
            return "NULL";
        }

        #endregion "END OF LOCAL"

        #region "BUTTON SAVE CLICK EVENT"
        ///<summary>
        ///This method is used to process the action of SAVE button
        ///<para>This event handler updates the planned and installed IEC material counts of the shown ULB, ward and IEC material.</para>
        ///</summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dtUpdate = new DataTable();


                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                DateTime indianTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE);

                // The update stamp uses India Standard Time in a 24-hour, year-first format.
                string strupdateDate = indianTime.ToString("yyyy-MM-dd HH:mm:ss");
                string strupdate;
                int intSave;
                /// This statement is used to update the existing record in the table for an existing ULB upload and specific IEC material
                strupdate = "update scaleup_plan_frshwste_iec_dtl set planned="+
                (txtiecplanned.Text.Equals("") ? "NULL" : SqlNumber(txtiecplanned.Text.Replace("'", "").Trim())) 
                + ",installed=" +
                (txtiecinstalled.Text.Equals("") ? "NULL" : SqlNumber(txtiecinstalled.Text.Replace("'", "").Trim()))
                + ",upd_dt='" + strupdateDate + "' where ulb_code='" + SqlText(Convert.ToString(ViewState["iecShownUlb"]).Trim()) + "' and ward_no=" + SqlNumber(Convert.ToString(ViewState["iecShownWard"]).Trim()) + " and cmpnm='" + SqlText(Convert.ToString(ViewState["iecShownMaterial"]).Trim()) + "'" ;
                intSave = objDataTransaction.executeNonSelectSQL(strupdate);

                // The result is the affected row count, so zero means no row matched the shown
                // ULB, ward and material.
                if (intSave > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record updated successfully')", true);
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                // Returning here skips the reset below, so after a failure the entered values and
                // the Save button stay on screen.
                return;
            }
            // After any completed update attempt the ULB lock is reapplied and the edit area is
            // hidden, so another edit needs a fresh Show.
            LockControls();
            SetZero();
        }
        #endregion "END OF BUTTON SAVE"


        protected void setCalculation(object sender, EventArgs e)
        {
        }

        protected void btnShow_Click(object sender, EventArgs e)
        {
            // The record is looked up by the selected ULB code, the typed ward number and the
            // material's display text; this handler has no try block, so a query failure is not
            // caught here.
            dtscaleuplaniec = objDataTransaction.SelectDataTable("select * from scaleup_plan_frshwste_iec_dtl where ulb_code='" + SqlText(ddlULB.SelectedValue.ToString().Trim()) + "' and ward_no=" + SqlNumber(txtward_no.Text.Trim()) + " and cmpnm='" + SqlText(ddlIECMaterial.SelectedItem.ToString().Trim()) + "'");
            if (dtscaleuplaniec.Rows.Count > 0)
            {
                // SetZero runs first so a column holding DBNull leaves its box at "0" while
                // non-null values overwrite it; only the first matching row is shown.
                SetZero();
                if (!dtscaleuplaniec.Rows[0]["planned"].Equals(System.DBNull.Value))
                {
                    txtiecplanned.Text = dtscaleuplaniec.Rows[0]["planned"].ToString();
                }
                if (!dtscaleuplaniec.Rows[0]["installed"].Equals(System.DBNull.Value))
                {
                    txtiecinstalled.Text = dtscaleuplaniec.Rows[0]["installed"].ToString();
                }

                // The exact keys used for the lookup are kept here for btnSave_Click, which builds
                // its WHERE clause from them.
                ViewState["iecShownUlb"] = ddlULB.SelectedValue.ToString().Trim();
                ViewState["iecShownWard"] = txtward_no.Text.Trim();
                ViewState["iecShownMaterial"] = ddlIECMaterial.SelectedItem.ToString().Trim();
                disclupfrwstData.Visible = true;
                btnSave.Visible = true;
            }
            else
            {
                // When no row matches, the edit area and Save button are hidden again and both
                // counts reset.
                SetZero();
            }
        }
    }
}
