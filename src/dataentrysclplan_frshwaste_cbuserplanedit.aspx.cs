/*
 * An ASP.NET Web Forms page lets a logged-in user view and edit the planned and installed counts
 * for one ULB and component in scaleup_plan_frshwste_cb_dtl. Page_Load sends users without a
 * session name to login, opens the database connection and, on first load, fills the ULB list,
 * locks it to the user's own ULB where one matches, and resets the fields. btnShow_Click reads the
 * row, fills the boxes, keeps the shown ULB and component in ViewState and reveals the edit panel.
 * btnSave_Click updates the row named by those ViewState keys, then relocks and resets. All SQL is
 * built by string concatenation, with values passed through SqlText or SqlNumber.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Threading;
using System.Globalization;

namespace sybevan
{
    public partial class dataentrysclplanfrshwaste_cbplanedit : System.Web.UI.Page
    {
        #region "Declaration Portion"
        public string strCurVaccin = "";
        public string strCurCode = "";
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        /// <summary>
        /// Filled only by btnShow_Click; as a plain field it starts empty on every request because
        /// each postback builds a new page instance.
        /// </summary>
        private DataTable dtscaleuplancb;

        private int intFlag = 0;

        /// <summary>
        /// Page_Load calls createDbConnections on every request before any handler runs, so
        /// handlers can use this object directly.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

        #endregion
        #region "Page Load & Dispose"
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["name"] == null)
            {
                // Passing true ends the response here, so a request without a session name never
                // reaches the lines below.
                Response.Redirect("~/Account/Login.aspx", true);
            }
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {
                clsContant.intTempSlNo = 1;
                // LoadULB must run before LockControls, because LockControls searches ddlULB's
                // items for the user's ULB.
                LoadULB();
                LockControls();
                SetZero();

                if (Session["role"].ToString() == "Administrator" || Session["role"].ToString() == "CVC" || Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB" || Session["role"].ToString() == "CVCDISTRICT")
                {

                }
                else
                {
                }
            }
        }

        private void LoadULB()
        {
            try
            {
                // Item text is ulb_name and item value is ulb_code; if the query returns no rows,
                // the list keeps whatever items it already had.
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> listDdl = new List<ListItem>();
                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        listDdl.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(listDdl.ToArray());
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
                // Lock controls
                ddlULB.Enabled = true;

                // The test is on the session name, not the role; only that exact name keeps the
                // list enabled with its first item selected.
                if (Session["name"].ToString() == "Administrator")
                {
                    return;
                }

                // Looks for a ULB whose name equals the logged-in name; when one is found, that
                // item is selected and the list is disabled, otherwise the list stays free.
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + SqlText(Session["name"].ToString().Trim()) + "'");

                if (dt.Rows.Count > 0)
                {
                    ListItem li = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                    if (li != null)
                    {
                        ddlULB.ClearSelection();
                        li.Selected = true;
                    }
                    ddlULB.Enabled = false;
                }

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Hiding the panel and Save button means Save can only be reached after a Show that found
        /// a row.
        /// </summary>
        private void SetZero()
        {
            txtcbplanned.Text = "0";
            txtcbconducted.Text = "0";

            disclupfrwstData.Visible = false;
            btnSave.Visible = false;
        }

        #endregion
        #region "Log Out & Previous Page"
        //start sign out and return to login page        
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // Clear session (both server and client state) - forms and session authentication methods
                // In the code below, cookies refer to client-side state (in the browser) and
                // session refer to server-side state.
                FormsAuthentication.SignOut();
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();

                // Now redirect to login page
                Response.Redirect("~/Account/Login.aspx", true);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        //end
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        #endregion

        #region "Miscellaneous Methods"

        protected void btnReport_Click(object sender, EventArgs e)
        {
        }

        
        #endregion
        #region "Generic Methods"

        /// <summary>
        /// Reads fixed positions from a dd/MM/yyyy string and returns yyyy/MM/dd; a string shorter
        /// than ten characters makes Substring throw, the error is logged, and the input comes back
        /// unchanged.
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
            // A null argument throws here, outside the try block.
            string strFormatedDateValue = strDateTime.ToString();
            try
            {
                string strDateValue = strFormatedDateValue;
                // Splits on '/', pads the first two parts to two digits and keeps only four
                // characters of the third, which drops any time, then swaps the first two parts:
                // "3/7/yyyy 10:15" becomes "07/03/yyyy".
                string[] strFinal = strDateValue.Split('/');
                if (strFinal[0].Length == 1)
                {
                    strFinal[0] = "0" + strFinal[0];
                }
                if (strFinal[1].Length == 1)
                {
                    strFinal[1] = "0" + strFinal[1];
                }
                //We are making sure its date only, please refer aspx where the db function to_date
                strFinal[2] = strFinal[2].Substring(0, 4);
                strFormatedDateValue = strFinal[1] + "/" + strFinal[0] + "/" + strFinal[2];
                return strFormatedDateValue;
            }
            catch (Exception)
            {
                // With fewer than three parts or a year shorter than four characters, the
                // unformatted text is returned.
                return strFormatedDateValue;
            }
        }

        protected string DatabaseDateTime(object strDateTime)
        {
            string strFormatedDateValue = strDateTime.ToString();
            try
            {
                string strDateValue = strFormatedDateValue;
                // Same padding as LocalDateTime but returns year first with dashes: "3/7/yyyy
                // 10:15" becomes "yyyy-03-07".
                string[] strFinal = strDateValue.Split('/');
                if (strFinal[0].Length == 1)
                {
                    strFinal[0] = "0" + strFinal[0];
                }
                if (strFinal[1].Length == 1)
                {
                    strFinal[1] = "0" + strFinal[1];
                }
                //We are making sure its date only, please refer aspx where the db function to_date
                strFinal[2] = strFinal[2].Substring(0, 4);
                strFormatedDateValue = strFinal[2] + "-" + strFinal[0] + "-" + strFinal[1];
                return strFormatedDateValue;
            }
            catch (Exception)
            {
                return strFormatedDateValue;
            }
        }

        private static string SqlText(string strValue)
        {
            // Doubles each backslash and single quote so the value fits inside a '...' literal, so
            // a'b becomes a''b; null becomes an empty string.
            return strValue == null ? "" : strValue.Replace("\\", "\\\\").Replace("'", "''");
        }

        private static string SqlNumber(string strValue)
        {
            // Strips quotes, then parses with invariant culture and NumberStyles.Number, which
            // allows a sign, a decimal point and thousands separators: " 1,250 " gives "1250".
            // Unparsable text gives null, and a null argument throws.
            string strText = strValue.Replace("'", "").Trim();
            decimal decValue;
            if (decimal.TryParse(strText, NumberStyles.Number, CultureInfo.InvariantCulture, out decValue))
            {
                return decValue.ToString(CultureInfo.InvariantCulture);
            }
            return null;
        }
        #endregion


        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // upd_dt is written as text in India Standard Time, converted from UTC, so the
                // server's own time zone does not matter.
                string cur_date = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");
                string strSql;
                int intRowAffected = 0;
                // A blank box becomes SQL NULL; non-numeric text gives null, which skips the
                // update so intRowAffected stays 0 and "Record not saved" is shown.
                string strPlanned = txtcbplanned.Text.Equals("") ? "NULL" : SqlNumber(txtcbplanned.Text);
                string strConducted = txtcbconducted.Text.Equals("") ? "NULL" : SqlNumber(txtcbconducted.Text);
                if (strPlanned != null && strConducted != null)
                {
                    // The WHERE clause uses the keys stored by the last Show, not the current
                    // dropdowns, so changing a dropdown after Show still updates the row that was
                    // shown.
                    strSql = "update scaleup_plan_frshwste_cb_dtl set planned=" + strPlanned + ",installed=" + strConducted + ",upd_dt='" + cur_date + "'" +
                         " where ulb_code='" + SqlText(Convert.ToString(ViewState["cbplanShownUlb"]).Trim()) + "' and cmpnm='" + SqlText(Convert.ToString(ViewState["cbplanShownCmp"]).Trim()) + "'";

                    intRowAffected = objDataTransaction.executeNonSelectSQL(strSql);
                }
                // Any positive count is reported as success, including when the keys match more
                // than one row.
                if (intRowAffected > 0)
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
                // Returning here skips the reset, so after an exception the entered values stay on
                // screen for another try.
                return;
            }
            // After a save attempt that did not throw, the list is relocked and the panel hidden,
            // so the user must press Show again before another edit.
            LockControls();

            SetZero();

        }

        protected void setCalculation(object sender, EventArgs e)
        {
        }

        protected void btnShow_Click(object sender, EventArgs e)
        {
            // Matches ulb_code against the selected value and cmpnm against the component's
            // display text; only the first returned row is used.
            dtscaleuplancb = objDataTransaction.SelectDataTable("select * from scaleup_plan_frshwste_cb_dtl where ulb_code='" + SqlText(ddlULB.SelectedValue.ToString().Trim()) + "' and cmpnm='" + SqlText(ddlcbcomponent.SelectedItem.ToString().Trim()) + "'");
            if (dtscaleuplancb.Rows.Count > 0)
            {
                // Resetting first makes a NULL column show "0" rather than the value from an
                // earlier row.
                SetZero();
                if (dtscaleuplancb.Rows[0]["planned"] != DBNull.Value)
                {
                    txtcbplanned.Text = dtscaleuplancb.Rows[0]["planned"].ToString();
                }
                if (dtscaleuplancb.Rows[0]["installed"] != DBNull.Value)
                {
                    txtcbconducted.Text = dtscaleuplancb.Rows[0]["installed"].ToString();
                }
                // These ViewState keys carry the shown row's identity across the postback to
                // btnSave_Click.
                ViewState["cbplanShownUlb"] = ddlULB.SelectedValue.ToString().Trim();
                ViewState["cbplanShownCmp"] = ddlcbcomponent.SelectedItem.ToString().Trim();
                disclupfrwstData.Visible = true;
                btnSave.Visible = true;
            }
            else
            {
                // No matching row leaves the panel hidden and Save unavailable.
                SetZero();
            }
        }
    }
}
