/*
 * Lets a logged-in user pick one saved vehiclecal_plan row by date or ward, load its columns into
 * text boxes, edit them and write them back with an SQL UPDATE keyed on slno. The first GET fills
 * the ULB list. For a non-Administrator name it then narrows that list and fills the date and ward
 * lists, and finally resets and hides the form. Show reads the row chosen in the date list, copies
 * its non-null columns into the boxes, keeps its slno in ViewState and reveals the form. Save
 * checks the boxes, updates that remembered row with an IST timestamp, then reloads the lists and
 * hides the form again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using MySql.Data.MySqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace sybevan
{
    public partial class dataentryvcedit : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        /// <summary>
        /// A new page instance, with this object, is built for every request. Page_Load calls
        /// createDbConnections on it before any button or list handler runs, since postback event
        /// handlers fire after Page_Load in the page lifecycle.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        private int intFlag = 0;
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;

        /// <summary>
        /// Only btnShow_Click fills this, and like any page field it is gone when the request ends.
        /// The shown slno reaches later postbacks through ViewState instead.
        /// </summary>
        DataTable dtvcplan;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing session name sends the user to the login page. Passing true ends the
            // response at the redirect, so nothing below runs without a name.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();

            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;
                clsContant.intTempSlNo = 1;

                // LoadULB must run before LockControls, which selects the user's ULB by its text
                // among the items LoadULB adds. SetZero comes last so the form starts hidden with
                // default values.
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
        #region Top buttons      
        /// <summary>
        /// Fills the ULB list from ulb_master in name order, with ulb_name as the text and ulb_code
        /// as the value, and selects the first entry. When the table has no rows the list keeps
        /// whatever it held, and any database error is only logged.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> q = new List<ListItem>();
                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        q.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                    }

                    ddlULB.Items.AddRange(q.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
        }
        /// <summary>
        /// Re-enables the ULB list, then returns at once when the session name equals
        /// Administrator, so that user gets no date or ward entries from here. Any other name is
        /// looked up in ulb_master. A match selects that ULB by its text and disables the list so
        /// the user can't change it. The date and ward lists are then rebuilt from the user's
        /// vehiclecal_plan rows. Errors are logged and leave the lists as they were.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                if (Session["name"].ToString() == "Administrator")
                {
                    return;
                }
                else
                {
                    DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                    if (dt.Rows.Count > 0)
                    {
                        ListItem item = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                        if (item != null)
                        {
                            // ClearSelection comes first because a DropDownList throws at render
                            // when more than one item is marked selected.
                            ddlULB.ClearSelection();
                            item.Selected = true;
                        }
                        ddlULB.Enabled = false;
                    }

                    // Both lists are built from the same rows in slno order, and each item's value
                    // is the row's slno. So item i in the date list and item i in the ward list
                    // name the same record, and the SelectedIndexChanged handlers below rely on
                    // this to keep the two in step.
                    DataTable dt1 = objDataTransaction.SelectDataTable("select distinct slno,entrdt,ward_no from vehiclecal_plan where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' order by slno");
                    // When the user has no plan rows, the lists are not cleared and keep their
                    // earlier items.
                    if (dt1.Rows.Count > 0)
                    {
                        List<ListItem> q = new List<ListItem>();
                        List<ListItem> q1 = new List<ListItem>();

                        if (dt1.Rows.Count > 0)
                        {
                            ddlDate.Items.Clear();
                            ddlWard.Items.Clear();
                            for (int i = 0; i < dt1.Rows.Count; i++)
                            {
                                q.Add(new ListItem(clsContant.convertDate2(dt1.Rows[i]["entrdt"].ToString()), dt1.Rows[i]["slno"].ToString()));
                                q1.Add(new ListItem(dt1.Rows[i]["ward_no"].ToString(), dt1.Rows[i]["slno"].ToString()));
                            }

                            ddlDate.Items.AddRange(q.ToArray());
                            ddlWard.Items.AddRange(q1.ToArray());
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
        /// Resets the form. The date box gets today's date in India Standard Time as dd/MM/yyyy,
        /// and most numeric boxes get "0". txtwetwastemtmt and txtpedaltricvdrywst are set empty
        /// instead, and btnSave_Click writes an empty box as NULL. The data panel and Save button
        /// are hidden, so a save is only possible after Show has loaded a record.
        /// </summary>
        private void SetZero()
        {
            DateTime utcTime = DateTime.UtcNow;
            TimeZoneInfo tzInfo = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            DateTime tzTime = TimeZoneInfo.ConvertTimeFromUtc(utcTime, tzInfo);
            string strDate = tzTime.ToString("dd/MM/yyyy");
            txtDateof.Text = strDate;

            txtWard.Text = "0"; txtPresenthousehold.Text = "0"; txtPresentPopulation.Text = "0"; txtwastegengpcd.Text = "0"; txtwastegen2021tpd.Text = "0"; txtdrywastemtmt.Text = "0"; txtwetwastemtmt.Text = "";
            txtpedaltricvdrywst.Text = ""; txtpedaltricvwetwst.Text = "0"; txtTotpedaltricvdrywet.Text = "0"; txtTotPedaltricycle20per.Text = "0";
            txtpedaltricneed2021.Text = "0"; txtBattOprtdTripper.Text = "0"; txtFuelOprtdTripperDryWst.Text = "0"; txtFuelOprtdTripperWetyWst.Text = "0";
            txtTotFuelOperatedTripper.Text = "0"; txtTotFuelOperatedTripper20stndby.Text = "0"; txtFuelOprtTripperNeed2021wh4.Text = "0"; txtFuelOprtTripperNeed2021wh3.Text = "0";

            divvcData.Visible = false;
            btnSave.Visible = false;
        }

        /// <summary>
        /// Signs out of forms authentication, clears the three session keys and abandons the
        /// session before redirecting. A later request therefore fails the name check in Page_Load.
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
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
        }
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext context = HttpContext.Current;
                // Passing false lets the current request finish its lifecycle instead of ending at
                // the redirect.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
        }
        #endregion
        protected void btnReport_Click(object sender, EventArgs e)
        {
        }
        #region convert time
        /// <summary>
        /// Rearranges a fixed-width string by position, so "ab/cd/efgh" becomes "efgh/cd/ab". Input
        /// shorter than ten characters makes Substring throw; the error is logged and the input is
        /// returned unchanged.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
                return strValue;
            }
        }
        /// <summary>
        /// Splits on '/', pads the first two parts to two digits and keeps the first four
        /// characters of the third, which drops any trailing time. It then swaps the first two
        /// parts, so "4/9/1234 10:15" becomes "09/04/1234". Fewer than three parts, or a third part
        /// shorter than four characters, throws and the original text is returned.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            String str;
            str = strDateTime.ToString();
            try
            {
                String[] strArr;
                char[] splitchar = { '/' };
                strArr = str.Split(splitchar);
                if (strArr[0].Length == 1)
                {
                    strArr[0] = "0" + strArr[0];
                }
                if (strArr[1].Length == 1)
                {
                    strArr[1] = "0" + strArr[1];
                }
                strArr[2] = strArr[2].Substring(0, 4);
                str = strArr[1] + "/" + strArr[0] + "/" + strArr[2];
                return str;
            }
            catch (Exception)
            {
                return str;
            }
        }

        /// <summary>
        /// Parses the same way but joins the parts as third-first-second with dashes, so "4/9/1234
        /// 10:15" becomes "1234-04-09".
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            String str;
            str = strDateTime.ToString();
            try
            {
                String[] strArr;
                char[] splitchar = { '/' };
                strArr = str.Split(splitchar);
                if (strArr[0].Length == 1)
                {
                    strArr[0] = "0" + strArr[0];
                }
                if (strArr[1].Length == 1)
                {
                    strArr[1] = "0" + strArr[1];
                }
                strArr[2] = strArr[2].Substring(0, 4);
                str = strArr[2] + "-" + strArr[0] + "-" + strArr[1];
                return str;
            }
            catch (Exception)
            {
                return str;
            }
        }
        #endregion
               
        /// <summary>
        /// Blocks the save when the date is blank, or the ward is blank or exactly "0" after
        /// trimming. "00" and "0.0" pass this check.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtDateof.Text.Trim() == "" || txtWard.Text.Trim() == "" || txtWard.Text.Trim() == "0")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }

                // Each of these nineteen boxes may be empty, which is saved as NULL. Otherwise its
                // text, with apostrophes removed and trimmed, must parse as a decimal allowing
                // only a leading sign and a dot under the invariant culture. So "-12.5" passes,
                // while "1,200", "1e3" or "12 kg" raise the alert and stop the save.
                // Whitespace-only text is not equal to "", trims to "" and fails the parse.
                TextBox[] numericFields = { txtWard, txtPresenthousehold, txtPresentPopulation, txtwastegengpcd, txtwastegen2021tpd, txtdrywastemtmt, txtwetwastemtmt,
                    txtpedaltricvdrywst, txtpedaltricvwetwst, txtTotpedaltricvdrywet, txtTotPedaltricycle20per, txtpedaltricneed2021, txtBattOprtdTripper,
                    txtFuelOprtdTripperDryWst, txtFuelOprtdTripperWetyWst, txtTotFuelOperatedTripper, txtTotFuelOperatedTripper20stndby, txtFuelOprtTripperNeed2021wh4, txtFuelOprtTripperNeed2021wh3 };
                foreach (TextBox txtField in numericFields)
                {
                    decimal decValue;
                    if (!txtField.Text.Equals("") && !decimal.TryParse(txtField.Text.Replace("'", "").Trim(), NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decValue))
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Enter numbers only')", true);
                        return;
                    }
                }

                DataTable dt = new DataTable();
                DateTime utcTime = DateTime.UtcNow;
                TimeZoneInfo tzInfo = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                DateTime tzTime = TimeZoneInfo.ConvertTimeFromUtc(utcTime, tzInfo);
                string strDate = tzTime.ToString("yyyy-MM-dd HH:mm:ss");
     
                // Each numeric value goes into the SQL unquoted, after the same apostrophe removal
                // and trim that passed the check above. upd_dt takes the IST timestamp just built.
                // The row key comes from ViewState, set by btnShow_Click, not from the current
                // date list selection, so changing the list after Show still saves the shown
                // record. With no shown record in ViewState, Convert.ToString of null gives "" and
                // the WHERE compares slno with an empty string.
                string strSql = "update vehiclecal_plan set entrdt="
                    + (txtDateof.Text.Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtDateof.Text)) + "'")
                    + ",ward_no=" + (txtWard.Text.Equals("") ? "NULL" : txtWard.Text.Replace("'", "").Trim())
                    + ",present_household=" + (txtPresenthousehold.Text.Equals("") ? "NULL" : txtPresenthousehold.Text.Replace("'", "").Trim())
                    + ",present_population=" + (txtPresentPopulation.Text.Equals("") ? "NULL" : txtPresentPopulation.Text.Replace("'", "").Trim())
                    + ",waste_gen_gpcd=" + (txtwastegengpcd.Text.Equals("") ? "NULL" : txtwastegengpcd.Text.Replace("'", "").Trim())
                    + ",waste_gen_2021=" + (txtwastegen2021tpd.Text.Equals("") ? "NULL" : txtwastegen2021tpd.Text.Replace("'", "").Trim())
                    + ",dry_waste=" + (txtdrywastemtmt.Text.Equals("") ? "NULL" : txtdrywastemtmt.Text.Replace("'", "").Trim())
                    + ",wet_waste=" + (txtwetwastemtmt.Text.Equals("") ? "NULL" : txtwetwastemtmt.Text.Replace("'", "").Trim())
                    + ",pedaltricycle_drywaste=" + (txtpedaltricvdrywst.Text.Equals("") ? "NULL" : txtpedaltricvdrywst.Text.Replace("'", "").Trim())
                    + ",pedaltricycle_wetwaste=" + (txtpedaltricvwetwst.Text.Equals("") ? "NULL" : txtpedaltricvwetwst.Text.Replace("'", "").Trim())
                    + ",tot_pedaltricycle_maximum=" + (txtTotpedaltricvdrywet.Text.Equals("") ? "NULL" : txtTotpedaltricvdrywet.Text.Replace("'", "").Trim())
                    + ",tot_pedaltricycle_inclue20per=" + (txtTotPedaltricycle20per.Text.Equals("") ? "NULL" : txtTotPedaltricycle20per.Text.Replace("'", "").Trim())
                    + ",pedaltricycle_need2021=" + (txtpedaltricneed2021.Text.Equals("") ? "NULL" : txtpedaltricneed2021.Text.Replace("'", "").Trim())
                    + ",battery_oprtd_tripper=" + (txtBattOprtdTripper.Text.Equals("") ? "NULL" : txtBattOprtdTripper.Text.Replace("'", "").Trim())
                    + ",fuel_oprtd_tripper_drywaste=" + (txtFuelOprtdTripperDryWst.Text.Equals("") ? "NULL" : txtFuelOprtdTripperDryWst.Text.Replace("'", "").Trim())
                    + ",fuel_oprtd_tripper_wetwaste=" + (txtFuelOprtdTripperWetyWst.Text.Equals("") ? "NULL" : txtFuelOprtdTripperWetyWst.Text.Replace("'", "").Trim())
                    + ",total_fuel_oprtd_tripper=" + (txtTotFuelOperatedTripper.Text.Equals("") ? "NULL" : txtTotFuelOperatedTripper.Text.Replace("'", "").Trim())
                    + ",total_fuel_oprtd_tripper_inclue20per=" + (txtTotFuelOperatedTripper20stndby.Text.Equals("") ? "NULL" : txtTotFuelOperatedTripper20stndby.Text.Replace("'", "").Trim())
                    + ",fuel_oprtd_tripper_need2021_4wh=" + (txtFuelOprtTripperNeed2021wh4.Text.Equals("") ? "NULL" : txtFuelOprtTripperNeed2021wh4.Text.Replace("'", "").Trim())
                    + ",fuel_oprtd_tripper_need2021_3wh=" + (txtFuelOprtTripperNeed2021wh3.Text.Equals("") ? "NULL" : txtFuelOprtTripperNeed2021wh3.Text.Replace("'", "").Trim())
                    + ",upd_dt='" + strDate + "'"
                    + " where slno='" + MySqlHelper.EscapeString(Convert.ToString(ViewState["vcShownSlno"]).Trim()) + "'";

                // A positive affected-row count counts as success; zero shows "Record not saved".
                int rtval = objDataTransaction.executeNonSelectSQL(strSql);
                if (rtval > 0)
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
                // After an exception the error is logged, the failure alert is shown and the
                // method returns before the list reload. The form stays open with the user's
                // input.
                clsLogWriter.writeEx(Ex, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }

            // These two calls run after a successful save and a failed save alike, but not after
            // an exception. The lists are reloaded, since a saved date or ward may have changed, and the
            // form is hidden until Show is pressed again.
            LockControls();
            SetZero();
        }
        protected void setCalculation(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Looks up the row whose slno is the date list's value. With no match, including an empty
        /// list giving "", the form is left untouched. SetZero runs before the copy, so a NULL
        /// column leaves that box at its reset value ("0", empty, or today's date) rather than the
        /// previous record's value.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            dtvcplan = objDataTransaction.SelectDataTable("select * from vehiclecal_plan where slno='" + MySqlHelper.EscapeString(ddlDate.SelectedValue.ToString().Trim()) + "'");
            if (dtvcplan.Rows.Count > 0)
            {
                SetZero();
                // Each column is copied only when it is not DBNull, as its ToString text, and that
                // text is what btnSave_Click later checks.
                if (!(dtvcplan.Rows[0]["entrdt"] == DBNull.Value))
                {
                    txtDateof.Text = clsContant.convertDate2(dtvcplan.Rows[0]["entrdt"].ToString());
                }
                if (!(dtvcplan.Rows[0]["ward_no"] == DBNull.Value))
                {
                    txtWard.Text = dtvcplan.Rows[0]["ward_no"].ToString();
                }
                if (!(dtvcplan.Rows[0]["present_household"] == DBNull.Value))
                {
                    txtPresenthousehold.Text = dtvcplan.Rows[0]["present_household"].ToString();
                }
                if (!(dtvcplan.Rows[0]["present_population"] == DBNull.Value))
                {
                    txtPresentPopulation.Text = dtvcplan.Rows[0]["present_population"].ToString();
                }
                if (!(dtvcplan.Rows[0]["waste_gen_gpcd"] == DBNull.Value))
                {
                    txtwastegengpcd.Text = dtvcplan.Rows[0]["waste_gen_gpcd"].ToString();
                }
                if (!(dtvcplan.Rows[0]["waste_gen_2021"] == DBNull.Value))
                {
                    txtwastegen2021tpd.Text = dtvcplan.Rows[0]["waste_gen_2021"].ToString();
                }
                if (!(dtvcplan.Rows[0]["dry_waste"] == DBNull.Value))
                {
                    txtdrywastemtmt.Text = dtvcplan.Rows[0]["dry_waste"].ToString();
                }
                if (!(dtvcplan.Rows[0]["wet_waste"] == DBNull.Value))
                {
                    txtwetwastemtmt.Text = dtvcplan.Rows[0]["wet_waste"].ToString();
                }
                if (!(dtvcplan.Rows[0]["pedaltricycle_drywaste"] == DBNull.Value))
                {
                    txtpedaltricvdrywst.Text = dtvcplan.Rows[0]["pedaltricycle_drywaste"].ToString();
                }
                if (!(dtvcplan.Rows[0]["pedaltricycle_wetwaste"] == DBNull.Value))
                {
                    txtpedaltricvwetwst.Text = dtvcplan.Rows[0]["pedaltricycle_wetwaste"].ToString();
                }
                if (!(dtvcplan.Rows[0]["tot_pedaltricycle_maximum"] == DBNull.Value))
                {
                    txtTotpedaltricvdrywet.Text = dtvcplan.Rows[0]["tot_pedaltricycle_maximum"].ToString();
                }
                if (!(dtvcplan.Rows[0]["tot_pedaltricycle_inclue20per"] == DBNull.Value))
                {
                    txtTotPedaltricycle20per.Text = dtvcplan.Rows[0]["tot_pedaltricycle_inclue20per"].ToString();
                }
                if (!(dtvcplan.Rows[0]["pedaltricycle_need2021"] == DBNull.Value))
                {
                    txtpedaltricneed2021.Text = dtvcplan.Rows[0]["pedaltricycle_need2021"].ToString();
                }
                if (!(dtvcplan.Rows[0]["battery_oprtd_tripper"] == DBNull.Value))
                {
                    txtBattOprtdTripper.Text = dtvcplan.Rows[0]["battery_oprtd_tripper"].ToString();
                }
                if (!(dtvcplan.Rows[0]["fuel_oprtd_tripper_drywaste"] == DBNull.Value))
                {
                    txtFuelOprtdTripperDryWst.Text = dtvcplan.Rows[0]["fuel_oprtd_tripper_drywaste"].ToString();
                }
                if (!(dtvcplan.Rows[0]["fuel_oprtd_tripper_wetwaste"] == DBNull.Value))
                {
                    txtFuelOprtdTripperWetyWst.Text = dtvcplan.Rows[0]["fuel_oprtd_tripper_wetwaste"].ToString();
                }
                if (!(dtvcplan.Rows[0]["total_fuel_oprtd_tripper"] == DBNull.Value))
                {
                    txtTotFuelOperatedTripper.Text = dtvcplan.Rows[0]["total_fuel_oprtd_tripper"].ToString();
                }
                if (!(dtvcplan.Rows[0]["total_fuel_oprtd_tripper_inclue20per"] == DBNull.Value))
                {
                    txtTotFuelOperatedTripper20stndby.Text = dtvcplan.Rows[0]["total_fuel_oprtd_tripper_inclue20per"].ToString();
                }
                if (!(dtvcplan.Rows[0]["fuel_oprtd_tripper_need2021_4wh"] == DBNull.Value))
                {
                    txtFuelOprtTripperNeed2021wh4.Text = dtvcplan.Rows[0]["fuel_oprtd_tripper_need2021_4wh"].ToString();
                }
                if (!(dtvcplan.Rows[0]["fuel_oprtd_tripper_need2021_3wh"] == DBNull.Value))
                {
                    txtFuelOprtTripperNeed2021wh3.Text = dtvcplan.Rows[0]["fuel_oprtd_tripper_need2021_3wh"].ToString();
                }
                // Keeping the slno in ViewState ties the next Save to this exact record across the
                // postback.
                ViewState["vcShownSlno"] = ddlDate.SelectedValue.ToString().Trim();
                divvcData.Visible = true;
                btnSave.Visible = true;
            }
        }
        /// <summary>
        /// Both lists carry the slno as each item's value, so copying the value selects the same
        /// record in the other list. Setting SelectedValue to a value missing from the list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        protected void ddlWard_SelectedIndexChanged(object sender, EventArgs e)
        {
            ddlDate.SelectedValue = ddlWard.SelectedValue;
        }
        /// <summary>
        /// Mirror of the ward handler: choosing a date selects the ward item with the same slno.
        /// </summary>
        protected void ddlDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            ddlWard.SelectedValue = ddlDate.SelectedValue;
        }
    }
}
