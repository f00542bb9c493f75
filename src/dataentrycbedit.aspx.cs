/*
 * Edits one existing cb_plan row at a time, picked from three drop-down lists whose item values
 * are all the row's slno. Page_Load checks the session, opens the database connections and, on the
 * first request only, fills the ULB list, limits users to their own ULB and its plan rows, then
 * resets the edit form. The three selection handlers keep the lists pointing at the same slno and
 * hide the edit panel. btnShow_Click copies the chosen row into the edit fields and shows them;
 * btnSave_Click writes an UPDATE keyed by ddlDate's slno, then rebuilds the lists and resets the
 * form. SQL is built by string concatenation, with values passed through SqlText or SqlNumber.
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
using System.Web.Profile;
using System.Data.SqlTypes;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;

using EP=OfficeOpenXml;

namespace sybevan
{
    public partial class dataentrycbedit : System.Web.UI.Page
    {
        public String strGpId;
        public String strFileNm;
        public string strCurVaccin = "";
        public string strCurCode = "";
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        int intFlag = 0;
        /// <summary>
        /// Page_Load calls createDbConnections on this object before any query method below runs.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

        /// <summary>
        /// Holds the row read by btnShow_Click; it is set again on each Show click.
        /// </summary>
        private System.Data.DataTable dtcbplan;


        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect with true ends the response, so the Session["name"].ToString() below runs
            // only when a name is present.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            if (!(IsPostBack))
            {
                clsContant.intTempSlNo = 1;
                // LoadULB must run before LockControls, which picks the user's ULB out of the
                // items LoadULB added; SetZero then resets the form and hides the edit panel.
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
        /// Doubles each backslash and then each single quote, so O'Neil becomes O''Neil; used for
        /// values placed between single quotes in the SQL text.
        /// </summary>
        private static string SqlText(string value)
        {
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }
        /// <summary>
        /// Parses with the invariant culture, which allows surrounding spaces, a sign, a decimal
        /// point and thousands separators, and writes the number back, so " 1,250.50" becomes
        /// "1250.50". Text that is not a number throws FormatException.
        /// </summary>
        private static string SqlNumber(string value)
        {
            return decimal.Parse(value, NumberStyles.Number, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Item text is ulb_name and value is ulb_code, in name order; an exception is logged and
        /// leaves the list as it was.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dtulb = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> itemsulb = new List<ListItem>();
                // With no rows the list is neither cleared nor given a selection.
                if (dtulb.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtulb.Rows.Count; i++)
                    {
                        itemsulb.Add(new ListItem(dtulb.Rows[i]["ulb_name"].ToString(), dtulb.Rows[i]["ulb_code"].ToString()));


                    }
                    ddlULB.Items.AddRange(itemsulb.ToArray());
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
                // The test is on the session name, not the role, so every user whose name is not
                // exactly "Administrator" is limited to the ULB of the same name.
                if (Session["name"].ToString() != "Administrator")
                {
                    DataTable dtdata = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + SqlText(Session["name"].ToString().Trim()) + "'");
                    if (dtdata.Rows.Count > 0)
                    {
                        // Matched by displayed text, because the items' values are ULB codes while
                        // the session holds a name.
                        ListItem itemsunit = ddlULB.Items.FindByText(dtdata.Rows[0]["ulb_name"].ToString().Trim());
                        if (itemsunit != null)
                        {
                            ddlULB.ClearSelection();
                            itemsunit.Selected = true;
                        }
                        // The list is disabled whenever a ULB row was found, even if no list item
                        // had that text.
                        ddlULB.Enabled = false;
                        
                    }
                    // Every item in the three lists below takes slno as its value, so the lists
                    // can be kept in step by value. If no plan rows come back, the lists keep
                    // whatever items they held before.
                    DataTable dtulb = objDataTransaction.SelectDataTable("select distinct slno,entrdt,ward_no,category_stakeholder from cb_plan where ulb_name='" + SqlText(Session["name"].ToString().Trim()) + "' order by slno");
                        if (dtulb.Rows.Count > 0)
                        {
                            List<ListItem> itemsdate = new List<ListItem>();
                            List<ListItem> itemsward = new List<ListItem>();
                            List<ListItem> itemsCategoryStakeholders = new List<ListItem>();
                            if (dtulb.Rows.Count > 0)
                            {
                                ddlDate.Items.Clear();
                                ddlWard.Items.Clear();
                                ddlCategoryStakeholdersShow.Items.Clear();
                                for (int i = 0; i < dtulb.Rows.Count; i++)
                                {
                                    // The date text comes from clsContant.convertDate2, the same
                                    // call btnShow_Click uses to fill txtDateof.
                                    itemsdate.Add(new ListItem(clsContant.convertDate2(dtulb.Rows[i]["entrdt"].ToString()), dtulb.Rows[i]["slno"].ToString()));
                                    itemsward.Add(new ListItem(dtulb.Rows[i]["ward_no"].ToString(), dtulb.Rows[i]["slno"].ToString()));
                                    itemsCategoryStakeholders.Add(new ListItem(dtulb.Rows[i]["category_stakeholder"].ToString(), dtulb.Rows[i]["slno"].ToString()));
                                }
                                ddlDate.Items.AddRange(itemsdate.ToArray());
                                ddlWard.Items.AddRange(itemsward.ToArray());
                                ddlCategoryStakeholdersShow.Items.AddRange(itemsCategoryStakeholders.ToArray());
                                ddlDate.SelectedIndex = 0;
                                ddlWard.SelectedIndex = 0;
                                ddlCategoryStakeholdersShow.SelectedIndex = 0;
                            }

                        }
                }

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        private void SetZero()
        {
            // The time zone is found by its Windows id; today's date there goes into the date box
            // as dd/MM/yyyy.
            TimeZoneInfo tz = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            String strCurDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tz).ToString("dd/MM/yyyy");
            txtDateof.Text = strCurDate;
            ddlCategoryStakeholders.SelectedIndex = 0;
            txtTotPart.Text = "0";
            txtNoofMeeting.Text = "0";
            txtRemarks.Text = "";
            // The edit panel and Save button stay hidden until btnShow_Click loads a row. txtWard
            // is not reset here.
            divCBData.Visible = false;
            btnSave.Visible = false;
        }

        protected void linkLogout_Click(object sender, EventArgs e)
        {

            try
            {
                // Ends the forms ticket and clears the session keys before abandoning the session,
                // so later code in this request sees no user.
                System.Web.Security.FormsAuthentication.SignOut();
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
                // Passing false lets the current request finish normally instead of stopping at
                // the redirect.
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
        /// Reorders a dd/MM/yyyy string to yyyy/MM/dd by position, taking characters 6–9, then 3–4,
        /// then 0–1. Input shorter than ten characters throws; the error is logged and the input is
        /// returned unchanged.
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
        /// Splits on '/', pads the first two parts to two digits, keeps the first four characters
        /// of the third part (which drops a trailing time), and swaps the first two parts. For
        /// example, parts 3, 7 and "2021 10:15:00" give "07/03/2021". Input with fewer than three
        /// parts, or a third part under four characters, is returned unchanged.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            String str = strDateTime.ToString();
            try
            {
                String[] strTime = str.Split('/');
                if (strTime[0].Length == 1)
                {
                    strTime[0] = "0" + strTime[0];
                }
                if (strTime[1].Length == 1)
                {
                    strTime[1] = "0" + strTime[1];
                }
                strTime[2] = strTime[2].Substring(0, 4);
                str = strTime[1] + "/" + strTime[0] + "/" + strTime[2];
                return str;
            }
            catch (Exception)
            {
                return str;
            }
        }
        /// <summary>
        /// Uses the same padding as LocalDateTime but joins the parts as third-first-second with
        /// '-', so parts 3, 7 and "2021 10:15:00" give "2021-03-07".
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            String str = strDateTime.ToString();
            try
            {
                String[] strTime = str.Split('/');
                if (strTime[0].Length == 1)
                {
                    strTime[0] = "0" + strTime[0];
                }
                if (strTime[1].Length == 1)
                {
                    strTime[1] = "0" + strTime[1];
                }
                strTime[2] = strTime[2].Substring(0, 4);
                str = strTime[2] + "-" + strTime[0] + "-" + strTime[1];
                return str;
            }
            catch (Exception)
            {
                return str;
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The ward must be neither blank nor "0"; the other fields may be blank.
                if (txtDateof.Text.Trim() == "" || txtWard.Text.Trim() == "" || txtWard.Text.Trim() == "0")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;

                }


                TimeZoneInfo tz = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // The update timestamp uses India Standard Time in yyyy-MM-dd HH:mm:ss form.
                String strCurDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tz).ToString("yyyy-MM-dd HH:mm:ss");
                // A field is written as NULL only when its box is exactly empty. Text values have
                // single quotes removed and are passed through SqlText; numbers go through
                // SqlNumber, so a non-numeric entry throws and reaches the catch below. The WHERE
                // clause uses ddlDate's slno, which the change handlers keep equal to the other
                // two lists.
                String strChk = "update cb_plan set " +
               "entrdt=" + (txtDateof.Text.Equals("") ? "NULL" : ("'" + SqlText(clsContant.convDate_yyymmdd(txtDateof.Text)) + "'")) +
               ",ward_no=" + (txtWard.Text.Equals("") ? "NULL" : SqlNumber(txtWard.Text.Replace("'", "").Trim())) +
               ",category_stakeholder=" + (ddlCategoryStakeholders.SelectedItem.ToString().Trim().Equals("") ? "NULL" : ("'" + SqlText(ddlCategoryStakeholders.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "'")) +
               ",tot_participants=" + (txtTotPart.Text.Equals("") ? "NULL" : SqlNumber(txtTotPart.Text.Replace("'", "").Trim())) +
               ",no_of_meeting=" + (txtNoofMeeting.Text.Equals("") ? "NULL" : SqlNumber(txtNoofMeeting.Text.Replace("'", "").Trim())) +
               ",remarks=" + (txtRemarks.Text.Equals("") ? "NULL" : ("'" + SqlText(txtRemarks.Text.Replace("'", "").Trim()) + "'")) +
               ",upd_dt='" + strCurDate + "'" +
               " where slno='" + SqlText(ddlDate.SelectedValue.ToString().Trim()) + "'";
                int k = objDataTransaction.executeNonSelectSQL(strChk);
                // A count of zero means no row had that slno, and it is reported as not saved.
                if (k > 0)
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
                // Returning here skips the reset below, so the entered values stay on screen after
                // a failure.
                return;
            }
            // Rebuilds the three lists and resets the form after any run without an exception,
            // including one where no row was updated.
            LockControls();
            SetZero();
        }
        protected void setCalculation(object sender, EventArgs e)
        {

        }

        protected void btnShow_Click(object sender, EventArgs e)
        {
            // Reads the whole row for the slno selected in ddlDate; if none is found, the form is
            // left as it was.
            dtcbplan = objDataTransaction.SelectDataTable("select * from cb_plan where slno='" + SqlText(ddlDate.SelectedValue.ToString().Trim()) + "'");
            if (dtcbplan.Rows.Count > 0)
            {
                // SetZero runs first, so a NULL column shows its default. It also hides the panel,
                // which is shown again at the end.
                SetZero();
                if (!(dtcbplan.Rows[0]["entrdt"] == System.DBNull.Value))
                {
                    txtDateof.Text = clsContant.convertDate2(dtcbplan.Rows[0]["entrdt"].ToString());
                }
                if (!(dtcbplan.Rows[0]["ward_no"] == System.DBNull.Value))
                {
                    txtWard.Text = dtcbplan.Rows[0]["ward_no"].ToString();
                }
                if (!(dtcbplan.Rows[0]["category_stakeholder"] == System.DBNull.Value))
                {
                    // Setting Text on a list control selects the item with that value, so the
                    // stored category must match one of the list's item values.
                    ddlCategoryStakeholders.Text = dtcbplan.Rows[0]["category_stakeholder"].ToString();
                }
                if (!(dtcbplan.Rows[0]["tot_participants"] == System.DBNull.Value))
                {
                    txtTotPart.Text = dtcbplan.Rows[0]["tot_participants"].ToString();
                }
                if (!(dtcbplan.Rows[0]["no_of_meeting"] == System.DBNull.Value))
                {
                    txtNoofMeeting.Text = dtcbplan.Rows[0]["no_of_meeting"].ToString();
                }
                if (!(dtcbplan.Rows[0]["remarks"] == System.DBNull.Value))
                {
                    txtRemarks.Text = dtcbplan.Rows[0]["remarks"].ToString();
                }
                divCBData.Visible = true;
                btnSave.Visible = true;

            }
        }
        protected void ddlWard_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Hiding the edit panel stops a row that was loaded earlier from being saved under a
            // different selection; the other two lists are then moved to the same slno.
            SetZero();
            ddlDate.SelectedValue = ddlWard.SelectedValue;
            ddlCategoryStakeholdersShow.SelectedValue = ddlWard.SelectedValue;
        }
        protected void ddlDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // As in the ward handler, this clears the loaded row and moves the other two lists to
            // this slno.
            SetZero();
            ddlWard.SelectedValue = ddlDate.SelectedValue;
            ddlCategoryStakeholdersShow.SelectedValue = ddlDate.SelectedValue; 
        }
        protected void ddlCategoryStakeholdersShow_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The stakeholder list drives the other two in the same way.
            SetZero();
            ddlWard.SelectedValue = ddlCategoryStakeholdersShow.SelectedValue;
            ddlDate.SelectedValue = ddlCategoryStakeholdersShow.SelectedValue;
        }

    }
}
