/*
 * Runs a data-entry page that saves one header row to htoh_plan_master and its household rows to
 * htoh_plan_detail. On the first request, Page_Load checks that a user is logged in, fills and
 * locks the ULB list, clears the header fields and loads an empty grid. Footer "insert" commands
 * add household rows to the DataTable kept in Session["dtTR"], and edit events rebind the grid
 * from that same table, so nothing reaches the database until Save. btnSave_Click works out the
 * next serial under a static lock and inserts the header row. Only if that insert affects a row
 * does SaveTRDetails write the session rows under the same serial, after which the form and grid
 * are reset.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.OleDb;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Xml.Serialization;
using MySql.Data.MySqlClient;
using AjaxControlToolkit;

namespace sybevan
{
    public partial class dataentrytr : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        //Begin Global Variables
        public string strGpId, strFileNm, strChildId, strChldCatg, strCategory, strChildNew;
        int intFlag = 0;
        /// <summary>
        /// A new instance is made for each page object; Page_Load calls createDbConnections on it
        /// before any query in this class runs.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Static, so one lock is shared by every request in the application domain; btnSave_Click
        /// holds it while it reads the highest serial and inserts rows under the next one.
        /// </summary>
        private static readonly object objSlnoLock = new object();
        //End Global Variables

        #region " PageLoad event "

        protected void Page_Load(object sender, EventArgs e)
        {
            // Check if user is not logged in then redirect to Login page
            if (Session["name"] == null)
            {
                // Passing true ends the response here, so the session-dependent code below does
                // not run for anonymous users.
                Response.Redirect("~/Account/Login.aspx", true);
            }

            objDataTransaction.createDbConnections();

            lblUser.Text = Session["name"].ToString();
            // Initial setup runs only on the first GET; postbacks keep the dropdowns, text boxes
            // and grid from view state.
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;
                // Resets a shared counter on clsContant; its use lies outside this class.
                clsContant.intTempSlNo = 1;
                // LoadULB must run before LockControls, because LockControls looks for the user's
                // ULB among the items this call adds.
                LoadULB();
                SetZero();
                grdVwTRData.Visible = true;
                loadTRData();
                LockControls();
            }
        }

        #endregion

        #region " Function LoadULB"

        private void LoadULB()
        {
            try
            {
                // The list shows ulb_name as its text and uses ulb_code as its value;
                // btnSave_Click stores both.
                DataTable dtULB = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> LItemsULB = new List<ListItem>();
                // The existing items are cleared only when the query returns rows, so an empty
                // result leaves the list as it was.
                if (dtULB.Rows.Count > 0)
                {
                    this.ddlULB.Items.Clear();
                    for (int i = 0; i < dtULB.Rows.Count; i++)
                    {
                        LItemsULB.Add(new ListItem(dtULB.Rows[i]["ulb_name"].ToString(), dtULB.Rows[i]["ulb_code"].ToString()));
                    }

                    this.ddlULB.Items.AddRange(LItemsULB.ToArray());
                    // Defaults to the first ULB in name order; LockControls may then select a
                    // different one.
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }


        #endregion

        #region " Function LockControls()"
        private void LockControls()
        {
            try
            {
                // The list is enabled first, so an early return or a missing match leaves the user
                // free to pick any ULB.
                this.ddlULB.Enabled = true;
                // The Administrator account keeps an unrestricted, enabled list.
                if (this.Session["name"].ToString() == "Administrator")
                 {
                    return;
                }
                // A user is tied to a ULB when the session name equals that ULB's name; the name
                // is trimmed and escaped before it is placed in the query.
                DataTable dtUserULB = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                 if (dtUserULB.Rows.Count > 0)
                 {
                    // The item is found by its display text, because the match was made on
                    // ulb_name rather than on the code.
                    ListItem lstULB = ddlULB.Items.FindByText(dtUserULB.Rows[0]["ulb_name"].ToString().Trim());
                    if (lstULB != null)
                    {
                        ddlULB.ClearSelection();
                        lstULB.Selected = true;
                    }
                    // The list is disabled only when a ULB matched, which fixes the header to the
                    // user's own ULB.
                    this.ddlULB.Enabled = false;
                }
            }
            catch (Exception exception2)
            {
                clsLogWriter.writeEx(exception2, this);
            }
        }
        #endregion

        #region " SetZero and SetOne "

        private void SetZero()
        {
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string istTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy");
            // Ward is reset to "0", and btnSave_Click rejects "0", so the user has to enter a ward
            // before saving.
            txtWard.Text = "0";
            txtFromHouse.Text = "";
            txtToHouse.Text = "";
            txtTotNoHouseholds.Text = "0";
            txtNirmalSathi.Text = "";
            txtNirmalBandhu.Text = "";
            // Month and year go back to their first items; btnSave_Click stores the selected text
            // of each.
            ddlMonth.SelectedIndex = 0;
            ddlYear.SelectedIndex = 0;
        }

        #endregion

        #region " TR Data "

        private void loadTRData()
        {
            try
            {
                // Loads the rows for serial '0000000000' so the grid gets the table's column
                // layout. The table is stored in Session["dtTR"], and later footer inserts append
                // to it.
                DataTable dtTR = objDataTransaction.SelectDataTable("select * from htoh_plan_detail where slno='0000000000'");
                Session["dtTR"] = dtTR;
                grdVwTRData.DataSource = dtTR;
                grdVwTRData.DataBind();
                // The first two grid columns are hidden; RowCommand fills them with "1" for each
                // new row, and SaveTRDetails writes its own serial and row position in their
                // place.
                grdVwTRData.Columns[0].Visible = false;
                grdVwTRData.Columns[1].Visible = false;
                // Row 0 is hidden as a placeholder. Every event that rebinds hides it again, and
                // SaveTRDetails starts at index 1, so it is never saved.
                grdVwTRData.Rows[0].Visible = false;
            }
            catch (Exception ex1)
            {
                clsLogWriter.writeEx(ex1, this);
            }
        }

        protected void grdVwTRData_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            try
            {
               
                if (e.Row.RowType == DataControlRowType.Footer)
                 {
                    
                 }

                // For the row being edited, the hidden labels hold the stored text, and the
                // matching item in each edit dropdown is selected. If no item has that value,
                // FindByValue returns null, and the exception is caught and logged.
                if (e.Row.RowState == DataControlRowState.Edit)
                {

                    Label lblvaccine = (Label)e.Row.FindControl("lblwastegiven");
                    string vaccineSelVal = lblvaccine.Text;
                    DropDownList ddlvaccine = (DropDownList)e.Row.FindControl("ddlwastegivenedit");
                    ddlvaccine.Items.FindByValue(vaccineSelVal).Selected = true;

                    Label lblvaccinesm = (Label)e.Row.FindControl("lblwastegivensm");
                    string vaccineselvalsm = lblvaccinesm.Text;
                    DropDownList ddlvaccinesm = (DropDownList)e.Row.FindControl("ddlwastegivensmedit");
                    ddlvaccinesm.Items.FindByValue(vaccineselvalsm).Selected = true;

                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        protected void grdVwTRData_RowEditing(Object sender, GridViewEditEventArgs e)
        {
            try
            {
                // Rebinding from the session table, rather than the database, keeps rows that were
                // added but not yet saved.
                grdVwTRData.EditIndex = e.NewEditIndex;
                grdVwTRData.DataSource = (DataTable)Session["dtTR"];
                grdVwTRData.DataBind();
                // DataBind recreates the rows, so the placeholder row has to be hidden again after
                // each bind.
                grdVwTRData.Rows[0].Visible = false;

                // Selects the stored values in the edit dropdowns for the row given by
                // NewEditIndex, which is the same as EditIndex set above.
                Label lblvaccine = (Label)grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("lblwastegiven");
                DropDownList ddlvaccine = (DropDownList)grdVwTRData.Rows[e.NewEditIndex].FindControl("ddlwastegivenedit");
                ddlvaccine.Items.FindByValue(lblvaccine.Text.ToString()).Selected = true;

                Label lblsm = (Label)grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("lblwastegivensm");
                DropDownList ddlvaccinesm = (DropDownList)grdVwTRData.Rows[e.NewEditIndex].FindControl("ddlwastegivensmedit");
                ddlvaccinesm.Items.FindByValue(lblsm.Text.ToString()).Selected = true;

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        protected void grdVwTRData_RowCancelingEdit(Object sender, GridViewCancelEditEventArgs e)
        {
            try
            {
                // Leaves edit mode without rebinding or changing the session table.
                grdVwTRData.EditIndex = -1;
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        protected void grdVwTRData_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // Handles the footer's "insert" command: it reads the footer inputs, appends a
                // DataRow to the session table and rebinds. The "edit" branch does nothing here,
                // because RowEditing does that work.
                if (e.CommandName.Equals("insert"))
                {
                    // The add button is hidden while the row is built, and shown again after the
                    // rebind further down.
                    Button btn1 = (Button)grdVwTRData.FooterRow.FindControl("btnAdd");
                    btn1.Visible = false;

                    TextBox txthouseholdname = (TextBox)grdVwTRData.FooterRow.FindControl("txthouseholdname");
                    TextBox txtholdingno = (TextBox)grdVwTRData.FooterRow.FindControl("txtholdingno");
                    TextBox txtroad = (TextBox)grdVwTRData.FooterRow.FindControl("txtroad");
                    TextBox txtnamewgu = (TextBox)grdVwTRData.FooterRow.FindControl("txtnamewgu");
                    TextBox txtdateof = (TextBox)grdVwTRData.FooterRow.FindControl("txtdateof");
                    DropDownList ddlwastegiven = (DropDownList)grdVwTRData.FooterRow.FindControl("ddlwastegiven");
                    DropDownList ddlwastegivenSm = (DropDownList)grdVwTRData.FooterRow.FindControl("ddlwastegivensm");

                    // Session["dtTR"] holds a reference to this table, so adding the row updates
                    // the copy in session with no need to store it again.
                    DataTable dtTR = (DataTable)Session["dtTR"];
                    DataRow drError = dtTR.NewRow();

                    // Columns 0 and 1 are set to "1" for every new row; SaveTRDetails writes its
                    // own serial and position in their place.
                    drError[0] = "1";

                    drError[1] = "1";

                    // Each empty text input leaves its column as DBNull, which SaveTRDetails
                    // writes as NULL. Other values have apostrophes removed and are trimmed.
                    if (txthouseholdname.Text == "")
                    {
                    }
                    else
                    {
                        drError[2] = txthouseholdname.Text.Replace("'", "").Trim();
                    }
                    if (txtholdingno.Text == "")
                    {
                    }
                    else
                    {
                        drError[3] = txtholdingno.Text.Replace("'", "").Trim();
                    }
                    if (txtroad.Text == "")
                    {
                    }
                    else
                    {
                        drError[4] = txtroad.Text.Replace("'", "").Trim();
                    }

                    if (txtnamewgu.Text == "")
                    {
                    }
                    else
                    {
                        drError[5] = txtnamewgu.Text.Replace("'", "").Trim();
                    }

                    // The date is skipped when it is empty or still shows the "dd/mm/yyyy"
                    // placeholder. Otherwise clsContant.convDate_yyymmdd2 converts it, and the
                    // result is stored as a MySqlDateTime.
                    if ((txtdateof.Text == "") || (txtdateof.Text == "dd/mm/yyyy"))
                    {
                    }
                    else
                    {
                        MySql.Data.Types.MySqlDateTime DtTemp = new MySql.Data.Types.MySqlDateTime(clsContant.convDate_yyymmdd2(txtdateof.Text));
                        drError[6] = DtTemp;
                    }

                    // The selected item's display text is stored, not its value; RowDataBound and
                    // RowEditing later use that text as a value to look up in the edit dropdowns.
                    if (ddlwastegiven.SelectedItem.Text == "")
                    {
                    }
                    else
                    {
                        drError[7] = ddlwastegiven.SelectedItem.Text;
                    }

                    if (ddlwastegivenSm.SelectedItem.Text == "")
                    {
                    }
                    else
                    {
                        drError[8] = ddlwastegivenSm.SelectedItem.Text;
                    }

                    dtTR.Rows.Add(drError);
                    grdVwTRData.DataSource = dtTR;
                    grdVwTRData.DataBind();
                    grdVwTRData.Columns[0].Visible = false;
                    grdVwTRData.Columns[1].Visible = false;
                    // Rebinding recreates the rows, so the hidden columns and the placeholder row
                    // are set again.
                    grdVwTRData.Rows[0].Visible = false;
                    btn1.Visible = true;

                }
                else if (e.CommandName.Equals("edit"))
                {
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        protected void grdVwTRData_RowUpdating(Object sender, GridViewUpdateEventArgs e)
        {
            string strSlNo = "000";
        }
        #endregion

        #region " ConvertDateValue_MM_DD_YYYY "

        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                //dd/mm/yyyy to yyyy/mm/dd
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                return strValue;
            }
        }

        #endregion

        #region " properties"
        private string ChildId
        {
            get
            {
                // An unset key returns an empty string instead of null.
                return this.ViewState["child_id"] != null ? this.ViewState["child_id"].ToString() : string.Empty;
            }
            set
            {
                this.ViewState["child_id"] = value;
            }
        }
        #endregion " END of properties"

        #region " linkPreviousPage_Click "

        protected void linkPreviousPage_Click(Object sender, EventArgs e)
        {
            try
            {
                HttpContext context;
                context = HttpContext.Current;
                // Passing false lets the rest of the page lifecycle finish instead of ending the
                // response at once.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        #endregion

        #region " linkLogout_Click "

        protected void linkLogout_Click(Object sender, EventArgs e)
        {
            try
            {

                // Clears the forms-authentication cookie and the three session keys, then abandons
                // the session, so Page_Load sends any later request to the login page.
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

        #region "Save and Load Eg2Form"
        /// <summary>
        /// Called by btnSave_Click only after the header insert succeeds, with the serial given to
        /// that header; each grid row is inserted under it.
        /// </summary>
        private void SaveTRDetails(string strNwSlNo)
        {
            try
            {
                string strTRScript;
               
                DataTable dtTR = (DataTable)Session["dtTR"];
                // Starts at 1 to skip the placeholder row that loadTRData loaded. slid is the
                // row's position, so three added rows are saved as slid 1, 2 and 3.
                for (int i = 1; i < dtTR.Rows.Count; i++)
                {
                    strTRScript = "Insert into htoh_plan_detail(slno,slid,hhname,holdno,road,sgv,date_col,wstcoll,wstcollsm) values(";
                    strTRScript = strTRScript + "'" + MySqlHelper.EscapeString(strNwSlNo) + "',";
                    strTRScript = strTRScript + "'" + i.ToString() + "',";
                    // DBNull columns become SQL NULL. Other values have apostrophes removed, are
                    // trimmed, escaped and quoted.
                    strTRScript += (dtTR.Rows[i]["hhname"].Equals(DBNull.Value)) ? "NULL," : "'" + MySqlHelper.EscapeString(dtTR.Rows[i]["hhname"].ToString().Replace("'", "").Trim()) + "',";
                    strTRScript += (dtTR.Rows[i]["holdno"].Equals(DBNull.Value)) ? "NULL," : "'" + MySqlHelper.EscapeString(dtTR.Rows[i]["holdno"].ToString().Replace("'", "").Trim()) + "',";
                    strTRScript += (dtTR.Rows[i]["road"].Equals(DBNull.Value)) ? "NULL," : "'" + MySqlHelper.EscapeString(dtTR.Rows[i]["road"].ToString().Replace("'", "").Trim()) + "',";
                    strTRScript += (dtTR.Rows[i]["sgv"].Equals(DBNull.Value)) ? "NULL," : "'" + MySqlHelper.EscapeString(dtTR.Rows[i]["sgv"].ToString().Replace("'", "").Trim()) + "',";
                    // The stored date is turned into text, and DatabaseDateTime rearranges its
                    // slash-separated parts into dash-separated form.
                    strTRScript += (dtTR.Rows[i]["date_col"].Equals(DBNull.Value)) ? "NULL," : "'" + MySqlHelper.EscapeString(DatabaseDateTime(dtTR.Rows[i]["date_col"].ToString())) + "',";
                    strTRScript += (dtTR.Rows[i]["wstcoll"].Equals(DBNull.Value)) ? "NULL," : "'" + MySqlHelper.EscapeString(dtTR.Rows[i]["wstcoll"].ToString()) + "',";
                    strTRScript += (dtTR.Rows[i]["wstcollsm"].Equals(DBNull.Value)) ? "NULL)" : "'" + MySqlHelper.EscapeString(dtTR.Rows[i]["wstcollsm"].ToString()) + "')";
                    // Each row is a separate statement. If one throws, the loop stops, the error
                    // is logged, and rows inserted before it stay in the table.
                    int response = objDataTransaction.executeNonSelectSQL(strTRScript);
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
       

        /// <summary>
        /// Splits on '/', pads the first two parts to two digits, cuts the third to four characters
        /// so any time part is dropped, then swaps the first two parts. For example, "5/9/YYYY
        /// hh:mm" gives "09/05/YYYY". On any failure the input text is returned.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strDate = strDateTime.ToString();
            try
            {
                strDate = strDateTime.ToString();
                string[] strDatArr = strDate.Split('/');
                if (strDatArr[0].Length == 1) strDatArr[0] = "0" + strDatArr[0];
                if (strDatArr[1].Length == 1) strDatArr[1] = "0" + strDatArr[1];
                strDatArr[2] = strDatArr[2].Substring(0, 4);
                strDate = strDatArr[1] + "/" + strDatArr[0] + "/" + strDatArr[2];
                return strDate;
            }
            catch (Exception ex)
            {
                return strDate;
            }
        }

        /// <summary>
        /// Does the same splitting and padding as LocalDateTime, but puts the year first and joins
        /// with '-'. For example, "5/9/YYYY hh:mm" gives "YYYY-05-09". Text with fewer than three
        /// parts throws, and the input text is returned.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strDate = strDateTime.ToString();
            try
            {
                strDate = strDateTime.ToString();
                string[] strDatArr = strDate.Split('/');
                if (strDatArr[0].Length == 1) strDatArr[0] = "0" + strDatArr[0];
                if (strDatArr[1].Length == 1) strDatArr[1] = "0" + strDatArr[1];
                strDatArr[2] = strDatArr[2].Substring(0, 4);
                strDate = strDatArr[2] + "-" + strDatArr[0] + "-" + strDatArr[1];
                return strDate;
            }
            catch (Exception ex)
            {
                return strDate;
            }
        }
        #endregion


        #region " Save Data "
        protected void btnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Rejects an empty or "0" ward, a "0" from-house, and an empty to-house or
                // household total. An empty from-house passes this check and is stored as NULL
                // below.
                if (txtWard.Text.Trim() == "" || txtWard.Text.Trim() == "0" || txtFromHouse .Text.Trim() == "0"  || txtToHouse.Text.Trim() == ""  || txtTotNoHouseholds.Text.Trim()=="")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }                    

                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // ins_dt records the current Indian Standard Time in MySQL datetime text form,
                // whatever the server's own time zone.
                string istTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");
                string strEX12PREP = "";
                int response = -1;
                int response1 = -1;
                string tRecords = "";
                		    			    		
					DataTable dt3 = new DataTable();
					// The lock covers reading the highest serial, the header insert and the detail
					// inserts. Concurrent saves in this application therefore cannot take the same
					// serial.
					lock (objSlnoLock)
					{
					// Casting to UNSIGNED gives the highest serial by number rather than by text.
					dt3 = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM htoh_plan_master");
					if (dt3 != null)
						{
							// An empty table gives a NULL maximum, which reads as an empty string
							// and is treated as 0, so the first serial is 1.
							if (dt3.Rows[0]["totrec"].ToString() == "")
							{
							dt3.Rows[0]["totrec"] = 0;
							}
							tRecords = (int.Parse(dt3.Rows[0]["totrec"].ToString()) + 1).ToString();
							// Left-pads the number with zeros to ten characters. For example, a
							// maximum of 41 gives 42, which becomes "0000000042".
							tRecords = "0000000000".Substring(0, "0000000000".Length - tRecords.Length) + tRecords;
					}

                strEX12PREP = "Insert into htoh_plan_master(slno,ulb_code,ulb_name,ward_no,fromhouse,tohouse, total_household,microplanorg,nirmal_sathi,nirmal_bandhu,month,year,ins_dt) values(";
                strEX12PREP = strEX12PREP + "'" + tRecords + "',";
                // Stores both the ULB code (the list value) and the ULB name (the list text) from
                // the same selection.
                strEX12PREP = strEX12PREP + "'" + MySqlHelper.EscapeString(ddlULB.SelectedValue.ToString().Trim()) + "',";
                strEX12PREP = strEX12PREP + "'" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                // Empty fields are stored as NULL. Other fields have apostrophes removed, are
                // trimmed, escaped and quoted.
                if (txtWard.Text == "") { strEX12PREP = strEX12PREP + "NULL,"; } else { strEX12PREP = strEX12PREP + "'" + MySqlHelper.EscapeString(txtWard.Text.Replace("'", "").Trim()) + "',"; }
                if (txtFromHouse.Text == "") { strEX12PREP = strEX12PREP + "NULL,"; } else { strEX12PREP = strEX12PREP + "'" + MySqlHelper.EscapeString(txtFromHouse.Text.Replace("'", "").Trim()) + "',"; }
                if (txtToHouse.Text == "") { strEX12PREP = strEX12PREP + "NULL,"; } else { strEX12PREP = strEX12PREP + "'" + MySqlHelper.EscapeString(txtToHouse.Text.Replace("'", "").Trim()) + "',"; }
                if (txtTotNoHouseholds.Text == "") { strEX12PREP = strEX12PREP + "NULL,"; } else { strEX12PREP = strEX12PREP + "'" + MySqlHelper.EscapeString(txtTotNoHouseholds.Text.Replace("'", "").Trim()) + "',"; }
                if (txtMicPlanOrg.Text == "") { strEX12PREP = strEX12PREP + "NULL,"; } else { strEX12PREP = strEX12PREP + "'" + MySqlHelper.EscapeString(txtMicPlanOrg.Text.Replace("'", "").Trim()) + "',"; }
                if (txtNirmalSathi.Text == "") { strEX12PREP = strEX12PREP + "NULL,"; } else { strEX12PREP = strEX12PREP + "'" + MySqlHelper.EscapeString(txtNirmalSathi.Text.Replace("'", "").Trim()) + "',"; }
                if (txtNirmalBandhu.Text == "") { strEX12PREP = strEX12PREP + "NULL,"; } else { strEX12PREP = strEX12PREP + "'" + MySqlHelper.EscapeString(txtNirmalBandhu.Text.Replace("'", "").Trim()) + "',"; }
                strEX12PREP = strEX12PREP + "'" + MySqlHelper.EscapeString(ddlMonth.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                strEX12PREP = strEX12PREP + "'" + MySqlHelper.EscapeString(ddlYear.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                strEX12PREP = strEX12PREP + "'" + istTime + "')";

                response1 = objDataTransaction.executeNonSelectSQL(strEX12PREP);

                // The detail rows are written only when the header insert reports affected rows,
                // so they always have a header with the same serial.
                if (response1 > 0)
                {
                    SaveTRDetails(tRecords);
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record saved Successfully')", true);
                    SetZero();
                    // Reloading replaces Session["dtTR"] with a fresh table, so rows already saved
                    // cannot be saved a second time.
                    loadTRData();
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }

					}
            }
            catch (Exception ex)
            {
                // The error is logged, and the user sees no alert on this path.
                clsLogWriter.writeEx(ex, this);
                string strErrVal = "Data not saved!";
            }
        }

        #endregion
        protected void btnUploadBarChart_Click(object sender, EventArgs e)
        {
        }

        protected void btnUploadPreWork_Click(object sender, EventArgs e)
        {
        }

        protected void btnUploadDurExec_Click(object sender, EventArgs e)
        {
        }

        protected void btnUploadAfterCompl_Click(object sender, EventArgs e)
        {
        }
    }
}
