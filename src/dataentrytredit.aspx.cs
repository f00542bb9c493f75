/*
 * Edits a stored house-to-house plan: the user picks a plan by date or ward, loads its header into
 * form fields and its detail rows into a grid, changes the rows in memory, and writes everything
 * back on save. The first request checks the session, fills the ULB, date and ward lists from the
 * database and clears the form. Show then reads the plan whose slno is selected and remembers that
 * slno in ViewState. Grid insert, edit and cancel events only change a DataTable kept in ViewState
 * under "HtoHTable", so nothing reaches htoh_plan_detail until Save updates the header row and
 * SaveTRDetails upserts the detail rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Web.Security;
using System.Web.UI.HtmlControls;



namespace sybevan
{
    public partial class dataentrytredit : System.Web.UI.Page
    {

        #region Variables

        public string strGpId, strFileNm, strChildId, strChldCatg, strCategory, strChildNew;
        public string strCurVaccin = "", strCurCode = "";

        int intFlag = 0;
        /// <summary>
        /// Shared by every handler in this request; Page_Load opens its connections before any
        /// handler queries through it, on first load and postbacks alike.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Filled only by btnShow_Click and used within that request; page fields are rebuilt on
        /// each postback, so anything that must last between clicks is kept in ViewState instead.
        /// </summary>
        private DataTable dttrplan;
        private DataTable dttrplandtl;
        #endregion

        #region Page LOad Event

        protected void Page_Load(object sender, EventArgs e)
        {
             // Without a session name the user is sent to login; passing true ends the response,
             // so the Session["name"].ToString() calls below are not reached with a null.
             if (Session["name"]==null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }

            objDataTransaction.createDbConnections();

            lblUser.Text = Session["name"].ToString();

            // Lists and defaults are built only on the first request; on postbacks the controls
            // restore their items and selections from view state, and the click handlers depend on
            // that.
            if (!IsPostBack)
            {
                System.Web.HttpContext _objcontext = System.Web.HttpContext.Current;

                // Set through the class name, so the value is shared across all requests in the
                // application rather than kept per user.
                clsContant.intTempSlNo = 1;

                // LoadULB must run before LockControls, which picks and locks an item by its text
                // in the list LoadULB has just filled.
                LoadULB();
                LockControls();

                // Clears the form and hides the grid section and Save button until Show loads a
                // plan.
                SetZero();

                #region for Colors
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


                #endregion

            }

        }

        #endregion

        #region Functions

        /// <summary>
        /// Fills the ULB list with ulb_name as text and ulb_code as value, sorted by name, and
        /// selects the first item. When the query returns no rows the list keeps whatever items it
        /// already had. Errors are only logged, so the page still renders with the list as it was.
        /// </summary>
        private void LoadULB()
        {

            try
            {
                DataTable dttemp = new DataTable();


                dttemp = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> fList = new List<ListItem>();

                if (dttemp.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int j = 0; j < dttemp.Rows.Count; j++)
                    {
                        fList.Add(new ListItem(dttemp.Rows[j]["ulb_name"].ToString(), dttemp.Rows[j]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(fList.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception er)
            {
                clsLogWriter.writeEx(er, this);
            }
        }

        /// <summary>
        /// Limits the page to the signed-in user's own data by matching the session name against
        /// ulb_name: the ULB list is set to that match and disabled, and the date and ward lists
        /// are filled with that ULB's plans. A session name of exactly "Administrator" returns
        /// early, leaving the ULB list enabled and the date and ward lists untouched. Exceptions
        /// are logged and not rethrown, so a failed query leaves the lists as they were.
        /// </summary>
        private void LockControls()
        {
            try
            {
                // Re-enabled first because this also runs after a save, when an earlier call may
                // have disabled the list.
                ddlULB.Enabled = true;

                if (Session["name"].ToString()== "Administrator")
                { return; }


                #region for ULB
                // Single quotes are stripped and the name trimmed so it fits inside the quoted SQL
                // literal; a name with no matching row leaves the ULB list enabled.
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + Session["name"].ToString().Replace("'", "").Trim() + "'");

                if (dt.Rows.Count > 0)
                {
                    // FindByText matches the trimmed database name against item texts; when no
                    // item matches, the current selection is kept but the list is still disabled.
                    ListItem list = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                    if (list != null)
                    {
                        ddlULB.ClearSelection();
                        list.Selected = true;
                    }
                    ddlULB.Enabled = false;
                }
                #endregion

                #region for date
                // One row per plan of this ULB in slno order; DATE(ins_dt) drops the time part, so
                // the date list shows only the insert day.
                DataTable dt1 = objDataTransaction.SelectDataTable("select distinct slno,DATE(ins_dt) as entrdt,ward_no from htoh_plan_master where ulb_name='" + Session["name"].ToString().Replace("'", "").Trim() + "' order by slno");

                #region for datakey
                // With no plans, the date and ward lists keep their previous items.
                if (dt1.Rows.Count > 0)
                {
                    List<ListItem> iList = new List<ListItem>();
                    List<ListItem> iList1 = new List<ListItem>();
                    if (dt1.Rows.Count > 0)
                    {
                        ddlDate.Items.Clear();
                        ddlWard.Items.Clear();
                        for (int j = 0; j < dt1.Rows.Count; j++)
                        {
                            // Both lists get items in the same order with slno as the value, so
                            // item j in the date list and item j in the ward list point to the
                            // same plan; the two SelectedIndexChanged handlers rely on this to
                            // keep them in step.
                            iList.Add(new ListItem(clsContant.convertDate2(dt1.Rows[j]["entrdt"].ToString()), dt1.Rows[j]["slno"].ToString()));
                            iList1.Add(new ListItem(dt1.Rows[j]["ward_no"].ToString(), dt1.Rows[j]["slno"].ToString()));
                        }
                        ddlDate.Items.AddRange(iList.ToArray());
                        ddlWard.Items.AddRange(iList1.ToArray());
                        ddlDate.SelectedIndex = 0;
                        ddlWard.SelectedIndex = 0;
                    }
                }

                #endregion

                #endregion
            }
            catch (Exception er)
            {
                clsLogWriter.writeEx(er, this);
            }
        }

        /// <summary>
        /// Puts the header fields back to their defaults and hides the detail section and Save
        /// button, so saving is only possible after btnShow_Click shows them again. The ward is
        /// reset to "0", which btnSave_Click rejects as not entered.
        /// </summary>
        private void SetZero()
        {
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            String istTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy");

            txtWard.Text = "0";
            txtFromHouse.Text = "";
            txtToHouse.Text = "";
            txtTotNoHouseholds.Text = "0";
            txtNirmalSathi.Text = "";
            txtNirmalBandhu.Text = "";
            // Month and year fall back to their first list item.
            ddlMonth.SelectedIndex = 0;
            ddlYear.SelectedIndex = 0;
           

            divtrData.Visible = false;
            
            btnSave.Visible = false;
        }

        #endregion

        #region Events

        /// <summary>
        /// Signs the user out of forms authentication, clears the three session keys, abandons the
        /// session and sends the browser to the login page.
        /// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                FormsAuthentication.SignOut();

                Session["user_id"] = null; Session["name"] = null; Session["role"] = null; Session.Abandon();
                Response.Redirect("~/Account/Login.aspx", true);
            }
            catch (System.Exception _objException)
            {
                clsLogWriter.writeEx(_objException, this);
            }
        }

        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                System.Web.HttpContext _objcontext = System.Web.HttpContext.Current;
                // Passing false lets the rest of the page lifecycle finish instead of ending the
                // response at once.
                Response.Redirect("~/default.aspx", false);
            }
            catch (System.Exception _objException)
            {
                clsLogWriter.writeEx(_objException, this);
            }
        }

        protected void btnReport_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reorders a day-first string by fixed positions into year/month/day; for example
        /// "AB/CD/EFGH" becomes "EFGH/CD/AB". Input shorter than ten characters makes Substring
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

        /// <summary>
        /// Swaps the first two slash-separated parts, padding each to two digits, and keeps only
        /// the first four characters of the third part, which drops any time that follows the year.
        /// For example "7/5/YYYY hh:mm:ss" gives "05/07/YYYY". Input with fewer than three parts,
        /// or with a third part under four characters, is returned unchanged, but a null argument
        /// throws before the try block.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strNewDateTime = strDateTime.ToString();

            try
            {
                String[] strDatetime = strNewDateTime.Split('/');

                if (strDatetime[0].Length == 1)
                {
                    strDatetime[0] = "0" + strDatetime[0];
                }
                if (strDatetime[1].Length == 1)
                {
                    strDatetime[1] = "0" + strDatetime[1];
                }
                strDatetime[2] = strDatetime[2].Substring(0, 4);

                strNewDateTime = strDatetime[1] + "/" + strDatetime[0] + "/" + strDatetime[2];
                return strNewDateTime;
            }
            catch
            {
                return strNewDateTime;
            }
        }

        /// <summary>
        /// Builds a dash-separated, year-first string from a slash date with the same padding as
        /// LocalDateTime, keeping the first two parts in their order: "7/5/YYYY hh:mm:ss" gives
        /// "YYYY-07-05". The result reads as year-month-day only when the input puts the month
        /// first. SaveTRDetails uses it for date_col, and input that fails to split is returned and
        /// written unchanged.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strNewDateTime = strDateTime.ToString();

            try
            {
                String[] strDatetime = strNewDateTime.Split('/');

                if (strDatetime[0].Length == 1)
                {
                    strDatetime[0] = "0" + strDatetime[0];
                }
                if (strDatetime[1].Length == 1)
                {
                    strDatetime[1] = "0" + strDatetime[1];
                }
                strDatetime[2] = strDatetime[2].Substring(0, 4);

                strNewDateTime = strDatetime[2] + "-" + strDatetime[0] + "-" + strDatetime[1];
                return strNewDateTime;
            }
            catch
            {
                return strNewDateTime;
            }
        }

        /// <summary>
        /// Writes the header fields back to htoh_plan_master for the plan shown last, then, if a
        /// row changed, saves the grid rows through SaveTRDetails. Any exception is logged,
        /// reported as not saved, and returns before the lists are rebuilt, so the user's input
        /// stays on screen. That includes one rethrown by SaveTRDetails after the header update has
        /// already run.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // A ward of "0" is the default SetZero writes, so it counts as missing just like
                // an empty ward.
                if (txtWard.Text.Trim() == "" || txtWard.Text.Trim()=="0" || txtNirmalBandhu.Text.Trim() == "")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }

                DataTable dtinsert = new DataTable();
                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                DateTime indianTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE);
                // upd_dt gets the current India Standard Time as a yyyy-MM-dd HH:mm:ss string.
                String istTime = indianTime.ToString("yyyy-MM-dd HH:mm:ss");
                // The plan written is the one Show loaded, whatever the date list holds now.
                string strShownSlno = Convert.ToString(ViewState["trShownSlno"]).Trim();

                // Empty text becomes SQL NULL. Numeric fields go through NumericSqlValue, so
                // non-numeric text throws before any SQL runs and ends in the not-saved alert.
                // Text fields lose single quotes, are trimmed and are wrapped in quotes. Month and
                // year take the selected item's text, not its value. If Show never stored an slno,
                // Convert.ToString gives an empty string and the where clause targets slno=''.
                string sqlInsert = "update htoh_plan_master set ward_no=" + (txtWard.Text.Equals("") ? "NULL" : NumericSqlValue(txtWard.Text)) +
                                    ",fromhouse=" + (txtFromHouse.Text.Equals("") ? "NULL" : "'" + txtFromHouse.Text.Replace("'", "").Trim() + "'") +
                                    ",tohouse=" + (txtToHouse.Text.Equals("") ? "NULL" : "'" + txtToHouse.Text.Replace("'", "").Trim() + "'") +
                                    ",total_household=" + (txtTotNoHouseholds.Text.Equals("") ? "NULL" : NumericSqlValue(txtTotNoHouseholds.Text)) +
                                    ",microplanorg=" + (txtMicPlanOrg.Text.Equals("") ? "NULL" : "'" + txtMicPlanOrg.Text.Replace("'", "").Trim() + "'") +
                                    ",nirmal_sathi=" + (txtNirmalSathi.Text.Equals("") ? "NULL" : "'" + txtNirmalSathi.Text.Replace("'", "").Trim() + "'") +
                                    ",nirmal_bandhu=" + (txtNirmalBandhu.Text.Equals("") ? "NULL" : "'" + txtNirmalBandhu.Text.Replace("'", "").Trim() + "'") +
                                    ",month=" + (ddlMonth.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlMonth.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'") +
                                    ",year=" + (ddlYear.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlYear.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'") +
                                    ",upd_dt='" + istTime + "' where slno='" + strShownSlno + "'";

                // The result is treated as the count of changed rows; zero skips the detail save
                // and shows the not-saved alert.
                int intRsModule = objDataTransaction.executeNonSelectSQL(sqlInsert);

                if (intRsModule > 0)
                {
                    SaveTRDetails(strShownSlno);
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record updated successfully')", true);
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }

            }
            catch (Exception er)
            {
                clsLogWriter.writeEx(er, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }

            // Reached after a completed save or a zero-row update; rebuilds the date and ward
            // lists and clears the form, which hides the grid until Show is pressed again.
            LockControls();
            SetZero();
           
        }

        protected void setCalculation(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Parses with invariant culture and NumberStyles.Float, which allows surrounding spaces, a
        /// sign, a decimal point and an exponent but no thousands separators, then prints the
        /// decimal back in invariant form. For example " 12.50 " gives "12.50" and "1e3" gives
        /// "1000". "1,5" throws FormatException, which the caller's catch handles.
        /// </summary>
        private static string NumericSqlValue(string strValue)
        {
            decimal decValue = decimal.Parse(strValue.Replace("'", "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
            return decValue.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Loads the plan whose slno is selected in the date list: it clears the form, copies each
        /// non-null column into its control, loads the detail grid, records the slno in ViewState
        /// for btnSave_Click, and shows the grid and Save button. When no row matches, nothing on
        /// the form changes. This handler has no try block, so a failing query is not caught here.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            dttrplan = objDataTransaction.SelectDataTable("select * from htoh_plan_master where slno='" + ddlDate.SelectedValue.ToString().Trim() + "'");

            if (dttrplan.Rows.Count > 0)
            {
                // Clearing first means a NULL column shows the default rather than the previous
                // plan's value.
                SetZero();

                #region fill controls
                if (dttrplan.Rows[0]["ward_no"] != DBNull.Value)
                {
                    txtWard.Text = dttrplan.Rows[0]["ward_no"].ToString();
                }
                if (dttrplan.Rows[0]["fromhouse"] != DBNull.Value)
                {
                    txtFromHouse.Text = dttrplan.Rows[0]["fromhouse"].ToString();
                }
                if (dttrplan.Rows[0]["tohouse"] != DBNull.Value)
                {
                    txtToHouse.Text = dttrplan.Rows[0]["tohouse"].ToString();
                }
                if (dttrplan.Rows[0]["total_household"] != DBNull.Value)
                {
                    txtTotNoHouseholds.Text = dttrplan.Rows[0]["total_household"].ToString();
                }
                if (dttrplan.Rows[0]["microplanorg"] != DBNull.Value)
                {
                    txtMicPlanOrg.Text = dttrplan.Rows[0]["microplanorg"].ToString();
                }
                if (dttrplan.Rows[0]["nirmal_sathi"] != DBNull.Value)
                {
                    txtNirmalSathi.Text = dttrplan.Rows[0]["nirmal_sathi"].ToString();
                }
                if (dttrplan.Rows[0]["nirmal_bandhu"] != DBNull.Value)
                {
                    txtNirmalBandhu.Text = dttrplan.Rows[0]["nirmal_bandhu"].ToString();
                }
                if (dttrplan.Rows[0]["month"] != DBNull.Value)
                {
                    // Setting Text on a list control selects the item whose value equals the
                    // stored month; the year below works the same way.
                    ddlMonth.Text =dttrplan.Rows[0]["month"].ToString();
                }
                if (dttrplan.Rows[0]["year"] != DBNull.Value)
                {
                    ddlYear.Text = dttrplan.Rows[0]["year"].ToString();
                }
                #endregion

                // Reads the same ddlDate selection, so the grid rows belong to the header just
                // loaded.
                loadHtoHDetails();

                // Stored only after a row was found; btnSave_Click updates this slno even if the
                // date list changes later.
                ViewState["trShownSlno"] = ddlDate.SelectedValue.ToString().Trim();
                divtrData.Visible = true;
                
                btnSave.Visible = true;

            }
        }

        protected void ddlWard_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both lists carry the same slno values, so selecting a ward moves the date list to
            // the same plan.
            ddlDate.SelectedValue = ddlWard.SelectedValue;
        }

        protected void ddlDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The reverse sync: choosing a date selects the ward item with the same slno.
            ddlWard.SelectedValue = ddlDate.SelectedValue;
        }

        /// <summary>
        /// Loads the detail rows of the selected plan plus any rows whose slno is '0000000000',
        /// ordered by slno and then by the numeric value of slid. The table is kept in ViewState
        /// under "HtoHTable", so grid events on later postbacks edit this same copy and
        /// SaveTRDetails writes it. The first two grid columns and the first data row are hidden.
        /// With no rows at all, Rows[0] throws after binding and the error is only logged.
        /// </summary>
        private void loadHtoHDetails()
        {
            try
            {
                DataTable dttremp = null;

                dttremp = objDataTransaction.SelectDataTable("select * from htoh_plan_detail where slno='" + ddlDate.SelectedValue.ToString().Trim() + "' or slno='0000000000' order by slno,ABS(slid)");

                ViewState["HtoHTable"] = dttremp;
                grdVwTRData.DataSource = dttremp;
                grdVwTRData.DataBind();

                grdVwTRData.Columns[0].Visible = false;
                grdVwTRData.Columns[1].Visible = false;
                grdVwTRData.Rows[0].Visible = false;
            }
            catch (Exception er)
            {
                clsLogWriter.writeEx(er, this);
            }

        }

        
        /// <summary>
        /// For a row bound in edit mode, either plain or alternating, selects the edit dropdown
        /// items whose values equal the text of the row's read-only labels. A label value missing
        /// from a dropdown makes FindByValue return null and the next line throw; the error is
        /// logged and the other rows still bind.
        /// </summary>
        protected void grdVwTRData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowState == (DataControlRowState.Edit | DataControlRowState.Alternate) || e.Row.RowState == DataControlRowState.Edit)
                {
                    Label lblwastegiven = (e.Row.FindControl("lblwastegiven") as Label);
                    string strwastegiven = lblwastegiven.Text;
                    DropDownList ddlwastegivenedit = (e.Row.FindControl("ddlwastegivenedit") as DropDownList);
                    ddlwastegivenedit.Items.FindByValue(strwastegiven).Selected = true;

                    Label lblwastegivensm = (e.Row.FindControl("lblwastegivensm") as Label);
                    string strwastegivensm = lblwastegivensm.Text;
                    DropDownList ddlwastegivensmedit = (e.Row.FindControl("ddlwastegivensmedit") as DropDownList);
                    ddlwastegivensmedit.Items.FindByValue(strwastegivensm).Selected = true;

                }
                if (e.Row.RowType == DataControlRowType.Footer)
                {
                    DataTable dttremp1 = objDataTransaction.SelectDataTable("select * from tender_call_master order by tender_call_code");

                }
            }
            catch (Exception er)
            {
                clsLogWriter.writeEx(er, this);
            }
        }

        /// <summary>
        /// Puts the clicked row into edit mode, rebinds from the ViewState table, then sets the
        /// edit dropdowns from the labels and rewrites the date box. The date text has its first
        /// two parts swapped by position, so "AB/CD/EFGH" becomes "CD/AB/EFGH". Text shorter than
        /// ten characters throws and is only logged, leaving the row in edit mode with its original
        /// text.
        /// </summary>
        protected void grdVwTRData_RowEditing(object sender, GridViewEditEventArgs e)
        {
            try
            {
                grdVwTRData.EditIndex = e.NewEditIndex;
                grdVwTRData.Rows[grdVwTRData.EditIndex].RowState = DataControlRowState.Edit;
                DataTable dttremp = null;

                dttremp = (DataTable)ViewState["HtoHTable"];

                grdVwTRData.DataSource = dttremp;
                grdVwTRData.DataBind();
                // Hiding must be repeated after every DataBind because binding recreates the rows.
                grdVwTRData.Rows[0].Visible = false;

                Label lblwastegiven = (grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("lblwastegiven") as Label);
                string strwastegiven = lblwastegiven.Text;
                DropDownList ddlwastegivenedit = (grdVwTRData.Rows[e.NewEditIndex].FindControl("ddlwastegivenedit") as DropDownList);
                ddlwastegivenedit.Items.FindByValue(strwastegiven.ToString()).Selected = true;

                Label lblwastegivensm = (grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("lblwastegivensm") as Label);
                string strwastegivensm = lblwastegivensm.Text;
                DropDownList ddlwastegivensmedit = (grdVwTRData.Rows[e.NewEditIndex].FindControl("ddlwastegivensmedit") as DropDownList);
                ddlwastegivensmedit.Items.FindByValue(strwastegivensm.ToString()).Selected = true;


                TextBox txtdateofedit = (grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("txtdateofedit") as TextBox);

                txtdateofedit.Text = txtdateofedit.Text.Substring(3, 2) + "/" + txtdateofedit.Text.Substring(0, 2) + "/" + txtdateofedit.Text.Substring(6, 4);
            }
            catch (Exception er)
            {
                clsLogWriter.writeEx(er, this);
            }
        }

        protected void grdVwTRData_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            try
            {
                // Discards edits by leaving edit mode and rebinding from the unchanged ViewState
                // table.
                grdVwTRData.EditIndex = -1;
                DataTable dttremp = null;

                dttremp = (DataTable)ViewState["HtoHTable"];

                grdVwTRData.DataSource = dttremp;
                grdVwTRData.DataBind();
                grdVwTRData.Rows[0].Visible = false;
            }
            catch (Exception er)
            {
                clsLogWriter.writeEx(er, this);
            }
        }

        /// <summary>
        /// For the "insert" command, builds a new row from the footer inputs and appends it only to
        /// the ViewState table; the database is written on Save. Any other command name changes
        /// nothing here.
        /// </summary>
        protected void grdVwTRData_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            DataTable dttremp = null;

            try
            {
                if (e.CommandName.Equals("insert"))
                {
                    Button btnAdd = (Button)grdVwTRData.FooterRow.FindControl("btnAdd");
                    // The add button is hidden while the row is built and shown again at the end;
                    // if an exception interrupts this, it stays hidden for this response.
                    btnAdd.Visible = false;
                    TextBox txthouseholdname = (TextBox)grdVwTRData.FooterRow.FindControl("txthouseholdname");
                    TextBox txtholdingno = (TextBox)grdVwTRData.FooterRow.FindControl("txtholdingno");
                    TextBox txtroad = (TextBox)grdVwTRData.FooterRow.FindControl("txtroad");
                    TextBox txtnamewgu = (TextBox)grdVwTRData.FooterRow.FindControl("txtnamewgu");
                    TextBox txtdateof = (TextBox)grdVwTRData.FooterRow.FindControl("txtdateof");
                    DropDownList ddlwastegiven = (DropDownList)grdVwTRData.FooterRow.FindControl("ddlwastegiven");
                    DropDownList ddlwastegivensm = (DropDownList)grdVwTRData.FooterRow.FindControl("ddlwastegivensm");

                    dttremp = (DataTable)ViewState["HtoHTable"];
                    DataRow totalrow = dttremp.NewRow();

                    // Positions 0 and 1 get placeholder values, "1" and the current row count
                    // (five rows give "5"); SaveTRDetails overwrites both for every row before
                    // saving.
                    totalrow[0] = "1";
                    totalrow[1] = dttremp.Rows.Count.ToString();
                    // Cells are set by position, so indexes 2 to 8 must follow the table's column
                    // order; an empty input leaves the cell DBNull, which SaveTRDetails writes as
                    // NULL.
                    if (txthouseholdname.Text == "")
                    {
                    }
                    else
                    {
                        totalrow[2] = (txthouseholdname.Text.Replace("'", "").Trim());
                    }
                    if (txtholdingno.Text == "")
                    {
                    }
                    else
                    {
                        totalrow[3] = (txtholdingno.Text.Replace("'", "").Trim());
                    }
                    if (txtroad.Text == "")
                    {

                    }
                    else
                    {
                        totalrow[4] = (txtroad.Text.Replace("'", "").Trim());
                    }
                    if (txtnamewgu.Text == "")
                    {

                    }
                    else
                    {
                        totalrow[5] = (txtnamewgu.Text.Replace("'", "").Trim());
                    }
                    // The placeholder text "dd/mm/yyyy" counts as no date; any other text is
                    // passed through clsContant.convDate_yyymmdd2 and stored as a MySqlDateTime.
                    if ((txtdateof.Text != "") && (txtdateof.Text != "dd/mm/yyyy"))
                    {
                        MySql.Data.Types.MySqlDateTime __strDateValue = new MySql.Data.Types.MySqlDateTime(clsContant.convDate_yyymmdd2(txtdateof.Text));

                        totalrow[6] = __strDateValue;
                    }
                    if (ddlwastegiven.SelectedItem.Text == "")
                    {

                    }
                    else
                    {
                        // The dropdown's item text, not its value, is stored.
                        totalrow[7] = ddlwastegiven.SelectedItem.Text;
                    }
                    if (ddlwastegivensm.SelectedItem.Text == "")
                    {

                    }
                    else
                    {
                        totalrow[8] = ddlwastegivensm.SelectedItem.Text;
                    }

                    dttremp.Rows.Add(totalrow);

                    grdVwTRData.DataSource = dttremp;
                    // Putting the table back into ViewState lets the new row survive the next
                    // postback.
                    ViewState["HtoHTable"] = dttremp;

                    grdVwTRData.DataBind();
                    grdVwTRData.Columns[0].Visible = false;
                    grdVwTRData.Columns[1].Visible = false;
                    grdVwTRData.Rows[0].Visible = false;


                    btnAdd.Visible = true;
                }
                else if (e.CommandName.Equals("edit"))
                {

                }
            }
            catch (Exception er)
            {
                clsLogWriter.writeEx(er, this);
            }

        }

        /// <summary>
        /// Copies the edit row's inputs into the ViewState table row found by the slid in
        /// lblslidedit, then leaves edit mode and rebinds. Only non-empty inputs overwrite cells,
        /// so a field cannot be cleared through this form. If several rows share the slid, only the
        /// first changes. With no matching slid, row[0] throws, and this handler has no try block.
        /// </summary>
        protected void grdVwTRData_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            string strceno = "000";

            TextBox txthouseholdnameedit = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txthouseholdnameedit");
            TextBox txtholdingnoedit = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtholdingnoedit");
            TextBox txtroadedit = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtroadedit");
            TextBox txtnamewguedit = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtnamewguedit");
            TextBox txtdateofedit = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtdateofedit");
            DropDownList ddlwastegivenedit = (DropDownList)grdVwTRData.Rows[e.RowIndex].FindControl("ddlwastegivenedit");
            DropDownList ddlwastegivensmedit = (DropDownList)grdVwTRData.Rows[e.RowIndex].FindControl("ddlwastegivensmedit");

            Label lblslidedit = (Label)grdVwTRData.Rows[e.RowIndex].FindControl("lblslidedit");

            DataTable dttremp = null;
            dttremp = (DataTable)ViewState["HtoHTable"];

            DataRow[] row;

            row = dttremp.Select("slid='" + lblslidedit.Text.ToString().Trim() + "'");


            if (txthouseholdnameedit.Text == "")
            {
            }
            else
            {
                row[0][2] = txthouseholdnameedit.Text.Replace("'", "").Trim();
            }
            if (txtholdingnoedit.Text == "")
            {
            }
            else
            {
                row[0][3] = txtholdingnoedit.Text.Replace("'", "").Trim();
            }
            if (txtroadedit.Text == "")
            {

            }
            else
            {
                row[0][4] = txtroadedit.Text.Replace("'", "").Trim();
            }
            if (txtnamewguedit.Text == "")
            {

            }
            else
            {
                row[0][5] = txtnamewguedit.Text.Replace("'", "").Trim();
            }
            // The same date rule as the footer insert: the placeholder text is ignored, and
            // anything else becomes a MySqlDateTime.
            if ((txtdateofedit.Text != "") && (txtdateofedit.Text != "dd/mm/yyyy"))
            {
                MySql.Data.Types.MySqlDateTime __strDateValue = new MySql.Data.Types.MySqlDateTime(clsContant.convDate_yyymmdd2(txtdateofedit.Text));

                row[0][6] = __strDateValue;
            }
            if (ddlwastegivenedit.SelectedItem.Text == "")
            {

            }
            else
            {
                row[0][7] = ddlwastegivenedit.SelectedItem.Text;
            }
            if (ddlwastegivensmedit.SelectedItem.Text == "")
            {

            }
            else
            {
                row[0][8] = ddlwastegivensmedit.SelectedItem.Text;
            }


            // Leaving edit mode before DataBind makes the row render read-only again; the table
            // goes back into ViewState so the change reaches SaveTRDetails.
            grdVwTRData.EditIndex = -1;
            ViewState["HtoHTable"] = dttremp;

            grdVwTRData.DataSource = dttremp;
            grdVwTRData.DataBind();
            grdVwTRData.Columns[0].Visible = false;
            grdVwTRData.Columns[1].Visible = false;
            grdVwTRData.Rows[0].Visible = false;
        }

        /// <summary>
        /// Writes the ViewState rows to htoh_plan_detail under the given plan slno. First, every
        /// row in memory gets the plan's slno and a 1-based position. Then each row from index 1 on
        /// is looked up by slno and slid, updated when found and inserted otherwise. Row 0 is never
        /// written, and database rows whose slid is beyond the current row count are left as they
        /// are. Errors are logged and rethrown.
        /// </summary>
        private void SaveTRDetails(string strNwSlNo)
        {
            try
            {

                DataTable dtTR = (DataTable)ViewState["HtoHTable"];

                int inti = 0;

                // Renumbering in memory: with four rows, column 1 becomes "1", "2", "3" and "4".
                for (inti = 0; inti < dtTR.Rows.Count; inti++)
                {
                    dtTR.Rows[inti][0] = strNwSlNo;

                    dtTR.Rows[inti][1] = (inti+1).ToString();
                }

                int intRsTRDtl;

                DataTable dtttrdata;
                string strInsertTRData;

                int intIns = 0;

                // The SQL uses the loop index as slid, so with four rows the rows at indexes 1 to
                // 3 are stored as slid 1 to 3.
                for (inti = 1; inti < dtTR.Rows.Count; inti++)
                {
                    // One existence check per row decides between update and insert, so saving the
                    // same plan twice updates its rows rather than adding them again.
                    dtttrdata = objDataTransaction.SelectDataTable("select * from htoh_plan_detail where slno='" + strNwSlNo + "' and slid='" + inti + "'");

                    if (dtttrdata.Rows.Count > 0)
                    {
                        // NULL cells are written as SQL NULL; text loses single quotes, and
                        // date_col goes through DatabaseDateTime.
                        strInsertTRData = "update htoh_plan_detail set hhname=" + (dtTR.Rows[inti]["hhname"].Equals(DBNull.Value) ? "NULL" : "'" + dtTR.Rows[inti]["hhname"].ToString().Replace("'", "") + "'") +
                                            ",holdno=" +  (dtTR.Rows[inti]["holdno"].Equals(DBNull.Value) ? "NULL" : "'" + dtTR.Rows[inti]["holdno"].ToString().Replace("'", "") + "'") +
                            ",road=" + (dtTR.Rows[inti]["road"].Equals(DBNull.Value) ? "NULL" : "'" + dtTR.Rows[inti]["road"].ToString().Replace("'", "") + "'") +
                            ",sgv=" +  (dtTR.Rows[inti]["sgv"].Equals(DBNull.Value) ? "NULL" : "'" + dtTR.Rows[inti]["sgv"].ToString().Replace("'", "") + "'") +
                            ",date_col=" + (dtTR.Rows[inti]["date_col"].Equals(DBNull.Value) ? "NULL" : "'" + DatabaseDateTime(dtTR.Rows[inti]["date_col"].ToString()) + "'") +
                            ",wstcoll=" + (dtTR.Rows[inti]["wstcoll"].Equals(DBNull.Value) ? "NULL" : "'" + dtTR.Rows[inti]["wstcoll"].ToString().Replace("'", "") + "'") +
                            ",wstcollsm=" + (dtTR.Rows[inti]["wstcollsm"].Equals(DBNull.Value) ? "NULL" : "'" + dtTR.Rows[inti]["wstcollsm"].ToString().Replace("'", "") + "'") +
                            " where slno='" + strNwSlNo + "' and slid='" + inti + "'";

                        intRsTRDtl = objDataTransaction.executeNonSelectSQL(strInsertTRData);

                        intIns = intIns + intRsTRDtl;
                    }
                    else
                    {
                    // The insert names its columns explicitly, so this statement does not depend
                    // on the table's column order, unlike the positional cells filled by the grid
                    // handlers.
                    strInsertTRData = "Insert into htoh_plan_detail(slno,slid,hhname,holdno,road,sgv,date_col,wstcoll,wstcollsm) values(";
                    strInsertTRData = strInsertTRData + "'" + strNwSlNo + "',";
                    strInsertTRData = strInsertTRData + "'" + inti + "',";
                    strInsertTRData += dtTR.Rows[inti]["hhname"].Equals(DBNull.Value) ? "NULL," : "'" + dtTR.Rows[inti]["hhname"].ToString().Replace("'", "").Trim() + "',";
                    strInsertTRData += dtTR.Rows[inti]["holdno"].Equals(DBNull.Value) ? "NULL," : "'" + dtTR.Rows[inti]["holdno"].ToString().Replace("'", "").Trim() + "',";
                    strInsertTRData += dtTR.Rows[inti]["road"].Equals(DBNull.Value) ? "NULL," : "'" + dtTR.Rows[inti]["road"].ToString().Replace("'", "").Trim() + "',";
                    strInsertTRData += dtTR.Rows[inti]["sgv"].Equals(DBNull.Value) ? "NULL," : "'" + dtTR.Rows[inti]["sgv"].ToString().Replace("'", "").Trim() + "',";
                    strInsertTRData += dtTR.Rows[inti]["date_col"].Equals(DBNull.Value) ? "NULL," : "'" + DatabaseDateTime(dtTR.Rows[inti]["date_col"].ToString()) + "',";
                    strInsertTRData += dtTR.Rows[inti]["wstcoll"].Equals(DBNull.Value) ? "NULL," : "'" + dtTR.Rows[inti]["wstcoll"].ToString() + "',";
                    strInsertTRData += dtTR.Rows[inti]["wstcollsm"].Equals(DBNull.Value) ? "NULL)" : "'" + dtTR.Rows[inti]["wstcollsm"].ToString() + "')";

                    intRsTRDtl = objDataTransaction.executeNonSelectSQL(strInsertTRData);

                    intIns = intIns + intRsTRDtl;
                  }
                }
                
            }
            catch (Exception er)
            {
                clsLogWriter.writeEx(er, this);
                // Rethrown so btnSave_Click shows the not-saved alert instead of the success one.
                throw;
            }
        }

        #endregion

    }
}
