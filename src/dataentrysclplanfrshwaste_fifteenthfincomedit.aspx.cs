/*
 * An ASP.NET page where a signed-in user picks an urban local body, financial year, installment
 * and activity, loads the matching row of scaleup_plan_frshwste_fund_15fcg_dtl, edits its six
 * amount fields and writes them back. On the first request, Page_Load fills the ULB list, locks it
 * to the user's own ULB unless the user is the administrator, and resets the inputs. btnShow_Click
 * reads the row and stores its key in ViewState. btnSave_Click updates the row by that stored key
 * rather than by the current dropdowns. Save stays hidden until Show finds a row, so Show must
 * come first.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.DataVisualization.Charting;
using System.Security.AccessControl;
using MySql.Data.MySqlClient;

namespace sybevan
{
    public partial class dataentrysclplanfrshwaste_fifteenthfincomedit : System.Web.UI.Page
    {
        public string strGpId, strFileNm, strChildId, strChldCatg, strCategory, strChildNew;
        /// <summary>
        /// Holds only the result of the Show query. A new page object is built on every request, so
        /// this table does not carry over to btnSave_Click; the row key travels in ViewState
        /// instead.
        /// </summary>
        private DataTable dtscaleuplan15thfincom;
        public string strCurVaccin = "";
        public string strCurCode = "";
        private int intFlag = 0;
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirecting with true ends the response, so the code below never runs without a
            // session name.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            // This runs on every request, postbacks included, because both button handlers query
            // through this object.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {
                HttpContext objHttpContext = HttpContext.Current;
                clsContant.intTempSlNo = 1;
                // The order matters: LockControls selects an item in the list that LoadULB fills,
                // and SetZero then hides the data panel until Show finds a row.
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
        /// Escapes the value for use inside a single-quoted SQL literal. Callers add the
        /// surrounding quotes themselves.
        /// </summary>
        private static string SqlText(string strValue)
        {
            return MySqlHelper.EscapeString(strValue);
        }

        /// <summary>
        /// Strips single quotes and outer spaces, then parses with invariant culture and
        /// NumberStyles.Float, which allows a sign, a decimal point and an exponent but not
        /// thousands separators. For example, "'12.50'" becomes "12.50", while "1,000" throws a
        /// FormatException that the caller catches.
        /// </summary>
        private static string SqlNumber(string strValue)
        {
            return decimal.Parse(strValue.Replace("'", "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Each list item shows ulb_name and carries ulb_code as its value. The list is cleared
        /// only when the query returns rows, so an empty table leaves any existing items in place.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> objListItem = new List<ListItem>();
                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        objListItem.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(objListItem.ToArray());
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
                // This compares the session user name, not the role, against "Administrator". That
                // user keeps an enabled list with the first ULB preselected.
                if (Session["name"].ToString() == "Administrator")
                    return;
                else
                {
                    // Looks up a ULB whose name equals the signed-in user name. If a row is found,
                    // the matching item is selected by its text and the list is disabled, so the
                    // user can load only that ULB. If no row is found, the list stays enabled. If
                    // a row is found but no item matches its text, the list is still disabled and
                    // keeps its first item.
                    DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + SqlText(Session["name"].ToString().Trim()) + "'");
                    if (dt.Rows.Count > 0)
                    {
                        ListItem objListItem = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                        if (objListItem != null)
                        {
                            ddlULB.ClearSelection();
                            objListItem.Selected = true;
                        }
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
        /// Puts "0" into all six amount boxes and hides the data panel and the Save button. Show
        /// and Save both rely on this to return the page to its pre-Show state.
        /// </summary>
        private void SetZero()
        {
            TimeZoneInfo sourceZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string indianDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, sourceZone).ToString("dd/MM/yyyy");
            txtfifteenfincomtiedgrant.Text = "0";
            txtfifteenfincomucamt.Text = "0";
            txtplanned_fin.Text = "0";
            txtplanned_phy.Text = "0";
            txtimplemented_fin.Text = "0";
            txtimplemented_phy.Text = "0";
            disclupfrwstData.Visible = false;
            btnSave.Visible = false;
        }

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
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext objHttpContext = HttpContext.Current;
                // Redirecting with false lets the current page finish its lifecycle instead of
                // ending the response at once.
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
        /// Reads fixed positions from a dd/MM/yyyy string and returns year/month/day, so
        /// "25/03/2024" becomes "2024/03/25". A string shorter than ten characters makes Substring
        /// throw; the error is logged and the input is returned unchanged.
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
        //Convert datetime to local format
        protected string LocalDateTime(object strDateTime)
        {
            // The ToString call sits outside the try, so a null argument throws to the caller
            // instead of falling back.
            string strRetunValue = strDateTime.ToString();
            try
            {
                // Splits on '/', pads the first two parts to two digits, keeps the first four
                // characters of the third part to drop any time, then swaps the first two parts.
                // For example, "3/7/2024 10:00:00" becomes "07/03/2024". Input with fewer than
                // three parts is returned as it came.
                string[] tempDate = strRetunValue.Split('/');
                if (tempDate[0].Length == 1)
                {
                    tempDate[0] = "0" + tempDate[0];
                }
                if (tempDate[1].Length == 1)
                {
                    tempDate[1] = "0" + tempDate[1];
                }
                tempDate[2] = tempDate[2].Substring(0, 4);
                strRetunValue = tempDate[1] + "/" + tempDate[0] + "/" + tempDate[2];
                return strRetunValue;
            }
            catch (Exception)
            {
                return strRetunValue;
            }
        }
        protected string DatabaseDateTime(object strDateTime)
        {
            string strRetunValue = strDateTime.ToString();
            try
            {
                // Uses the same parsing as LocalDateTime but emits an ISO-style date with the
                // first part as the month. For example, "3/7/2024 10:00:00" becomes "2024-03-07".
                string[] tempDate = strRetunValue.Split('/');
                if (tempDate[0].Length == 1)
                {
                    tempDate[0] = "0" + tempDate[0];
                }
                if (tempDate[1].Length == 1)
                {
                    tempDate[1] = "0" + tempDate[1];
                }
                tempDate[2] = tempDate[2].Substring(0, 4);
                strRetunValue = tempDate[2] + "-" + tempDate[0] + "-" + tempDate[1];
                return strRetunValue;
            }
            catch (Exception)
            {
                return strRetunValue;
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dtScaleupFrshWsteFundDtl = new DataTable();
                TimeZoneInfo sourceZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // This is the India time stamp written to upd_dt, in MySQL's datetime literal
                // layout.
                string indianDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, sourceZone).ToString("yyyy-MM-dd HH:mm:ss");

                // Builds one UPDATE for the row keyed by ULB code, financial year, installment and
                // activity. An empty box writes NULL, not zero. Text that is neither empty nor a
                // number makes SqlNumber throw, so nothing is saved, the exception is logged and
                // an alert is shown.
                string strSql = "update scaleup_plan_frshwste_fund_15fcg_dtl set tied_grant_amt=" + (txtfifteenfincomtiedgrant.Text.Equals("") ? "NULL" : SqlNumber(txtfifteenfincomtiedgrant.Text))
                        + ",uc_amt=" + (txtfifteenfincomucamt.Text.Equals("") ? "NULL" : SqlNumber(txtfifteenfincomucamt.Text))
                        + ",planned_phy=" + (txtplanned_phy.Text.Equals("") ? "NULL" : SqlNumber(txtplanned_phy.Text))
                        + ",planned_fin=" + (txtplanned_fin.Text.Equals("") ? "NULL" : SqlNumber(txtplanned_fin.Text))
                        + ",implemented_phy=" + (txtimplemented_phy.Text.Equals("") ? "NULL" : SqlNumber(txtimplemented_phy.Text))
                        + ",implemented_fin=" + (txtimplemented_fin.Text.Equals("") ? "NULL" : SqlNumber(txtimplemented_fin.Text))
                        + ",upd_dt='" + indianDate + "'"
                        + " where ulb_code='" + SqlText(Convert.ToString(ViewState["fundShownUlb"]).Trim()) + "' and fin_year='" + SqlText(Convert.ToString(ViewState["fundShownYear"]))
                        + "' and installment='" + SqlText(Convert.ToString(ViewState["fundShownInstallment"]))
                        + "' and activity='" + SqlText(Convert.ToString(ViewState["fundShownActivity"]).Trim()) + "'";
                // A count of zero, for example when no row matches the stored key, produces the
                // "not saved" alert rather than an exception.
                int count = objDataTransaction.executeNonSelectSQL(strSql);
                if (count > 0)
                {
                    // Every alert on this page registers under the same key, so at most one alert
                    // is emitted per request.
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Record updated successfully')", true);
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Record not saved')", true);
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Record not saved')", true);
                // Returning here leaves the panel visible with the user's typed values, so the bad
                // entry can be corrected and saved again.
                return;
            }
            // These run even after a failed update, but not after an exception. SetZero hides the
            // data panel and the Save button, so the user has to press Show again before editing
            // further.
            LockControls();
            SetZero();
        }

        protected void setCalculation(object sender, EventArgs e)
        {

        }

        protected void btnShow_Click(object sender, EventArgs e)
        {
            dtscaleuplan15thfincom = objDataTransaction.SelectDataTable("select * from scaleup_plan_frshwste_fund_15fcg_dtl where ulb_code='" + SqlText(ddlULB.SelectedValue.ToString().Trim()) + "' and fin_year='" + SqlText(ddlfin_year.SelectedItem.ToString())
                + "' and installment='" + SqlText(ddlinstallment.SelectedItem.ToString())
                + "' and activity='" + SqlText(ddlactivity.SelectedItem.ToString().Trim()) + "'");
            // If no row matches, SetZero hides the panel and the Save button.
            if (dtscaleuplan15thfincom.Rows.Count > 0)
            {
                // SetZero runs before filling the boxes, so a column that is NULL in the database
                // shows "0". Saving without touching that box then writes 0, not NULL. SetZero
                // also hides the panel, which is shown again once the key is stored.
                SetZero();
                if (dtscaleuplan15thfincom.Rows[0]["tied_grant_amt"] != DBNull.Value)
                {
                    txtfifteenfincomtiedgrant.Text = dtscaleuplan15thfincom.Rows[0]["tied_grant_amt"].ToString();
                }
                if (dtscaleuplan15thfincom.Rows[0]["uc_amt"] != DBNull.Value)
                {
                    txtfifteenfincomucamt.Text = dtscaleuplan15thfincom.Rows[0]["uc_amt"].ToString();
                }
                if (dtscaleuplan15thfincom.Rows[0]["planned_phy"] != DBNull.Value)
                {
                    txtplanned_phy.Text = dtscaleuplan15thfincom.Rows[0]["planned_phy"].ToString();
                }
                if (dtscaleuplan15thfincom.Rows[0]["planned_fin"] != DBNull.Value)
                {
                    txtplanned_fin.Text = dtscaleuplan15thfincom.Rows[0]["planned_fin"].ToString();
                }
                if (dtscaleuplan15thfincom.Rows[0]["implemented_phy"] != DBNull.Value)
                {
                    txtimplemented_phy.Text = dtscaleuplan15thfincom.Rows[0]["implemented_phy"].ToString();
                }
                if (dtscaleuplan15thfincom.Rows[0]["implemented_fin"] != DBNull.Value)
                {
                    txtimplemented_fin.Text = dtscaleuplan15thfincom.Rows[0]["implemented_fin"].ToString();
                }
                // These values are the exact key used by the query above, with the same trimming.
                // btnSave_Click updates this row even if the dropdowns change before Save is
                // pressed.
                ViewState["fundShownUlb"] = ddlULB.SelectedValue.ToString().Trim();
                ViewState["fundShownYear"] = ddlfin_year.SelectedItem.ToString();
                ViewState["fundShownInstallment"] = ddlinstallment.SelectedItem.ToString();
                ViewState["fundShownActivity"] = ddlactivity.SelectedItem.ToString().Trim();
                disclupfrwstData.Visible = true;
                btnSave.Visible = true;
            }            
            else
            {
                // No matching row leaves the panel and Save hidden, and no key is stored for this
                // selection.
                SetZero();
            }
        }
}
}
