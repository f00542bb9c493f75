/*
 * Lets a signed-in user unlock a deletion screen with a password kept in the assets_deletion_pwd
 * table, pick a building and floor, list the active assets_master rows there in a grid, and delete
 * a row from the database. Page_Load checks the session, opens the connection and fills the
 * building list and then the floor list. The password button reveals the filter and grid panels,
 * and Show loads the rows and caches them in ViewState under "assetmastertable". Edit, cancel and
 * update rebind from that cache, while delete runs SQL and reloads it; SaveAssetRegister turns
 * cached rows into UPDATE statements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using MySql.Data.Types;
using MySql.Data.MySqlClient;

namespace sybevan
{
    /// <summary>
    /// Code-behind for the asset deletion page. ASP.NET builds a new instance for each request, so
    /// the fields below last for one request only, and anything kept between postbacks goes through
    /// Session or ViewState.
    /// </summary>
    public class assetregisterdelete : System.Web.UI.Page
    {
        public  String strCurVaccin = "";
        public  String strCurCode = "";
        int intFlag = 0;
        public String strGpId, strFileNm, strChildId, strChldCatg, strCategory, strChildNew;
        DataTable dttrplan, dttrplandtl;
        /// <summary>
        /// Runs all SQL for this page. Page_Load calls createDbConnections on it before any handler
        /// queries, and because the field is created with the page, every postback starts with a
        /// fresh object.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

        /// <summary>
        /// Controls declared in the markup; ASP.NET binds each field to the server control with the
        /// same id. The anchors, list items and dd groups from here down to A923 make up the
        /// navigation menu that Page_Load shows or hides by role.
        /// </summary>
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
        protected HtmlAnchor dd92;
        protected HtmlGenericControl Li2;
        protected HtmlAnchor A931;
        protected HtmlAnchor A932;
        protected HtmlAnchor A937;
        protected HtmlAnchor A933;
        protected HtmlAnchor A934;
        protected HtmlAnchor A935;
        protected HtmlAnchor A936;
        protected HtmlGenericControl Li3;
        protected HtmlAnchor A1001;
        protected HtmlAnchor A1002;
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
        protected HtmlGenericControl dd1;
        protected HtmlAnchor A1;
        protected HtmlAnchor A708;
        protected HtmlAnchor A14;
        protected HtmlGenericControl dd2;
        protected HtmlAnchor A2;
        protected HtmlAnchor A19;
        protected HtmlAnchor A7;
        protected HtmlGenericControl dd3;
        protected HtmlAnchor A5;
        protected HtmlAnchor A20;
        protected HtmlAnchor A8;
        protected HtmlGenericControl dd4;
        protected HtmlAnchor A3;
        protected HtmlAnchor A21;
        protected HtmlAnchor A10;
        protected HtmlGenericControl dd5;
        protected HtmlAnchor A4;
        protected HtmlAnchor A22;
        protected HtmlAnchor A11;
        protected HtmlGenericControl dd6;
        protected HtmlAnchor A6;
        protected HtmlAnchor A23;
        protected HtmlAnchor A13;
        protected HtmlGenericControl dd7;
        protected HtmlAnchor A9;
        protected HtmlAnchor A24;
        protected HtmlAnchor A15;
        protected HtmlGenericControl dd8;
        protected HtmlAnchor A12;
        protected HtmlAnchor A25;
        protected HtmlAnchor A16;
        protected HtmlGenericControl dd9;
        protected HtmlAnchor A18;
        protected HtmlAnchor A26;
        protected HtmlAnchor A27;
        protected HtmlGenericControl dd10;
        protected HtmlAnchor A28;
        protected HtmlAnchor A29;
        protected HtmlAnchor A30;
        protected HtmlGenericControl dd11;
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
        protected HtmlGenericControl dd12;
        protected HtmlAnchor AA45;
        protected HtmlAnchor AA46;
        protected HtmlAnchor AA47;
        protected HtmlAnchor AA48;
        protected HtmlAnchor AA49;
        protected HtmlAnchor A921;
        protected HtmlAnchor A922;
        protected HtmlAnchor A923;
        /// <summary>
        /// Page sections: divpassword holds the password prompt, divfilter the building and floor
        /// lists, divshow the Show button, divtrData the grid and divfooter the footer. Page_Load
        /// shows only divpassword at first, and btnValidatePassword_Click and btnShow_Click reveal
        /// the rest.
        /// </summary>
        protected HtmlGenericControl divpassword;
        protected TextBox txtDeletePassword;
        protected Button btnValidatePassword;
        protected HtmlGenericControl divfilter;
        protected UpdatePanel UpdatePanel4;
        protected DropDownList ddlBldgInstalled;
        protected DropDownList ddlFloorInstalled;
        protected HtmlGenericControl divshow;
        protected Button btnShow;
        protected HtmlGenericControl divtrData;
        protected UpdatePanel UpdatePanel3;
        protected GridView grdVwTRData;
        protected Label lblSaveErrorMsg;
        protected HtmlInputHidden Hidden1;
        protected HtmlInputHidden Hidden2;
        protected HtmlInputHidden Hidden3;
        protected HtmlInputHidden Hidden4;
        protected HtmlGenericControl divfooter;

        /// <summary>
        /// Runs on every request before the button and grid handlers. It turns away users with no
        /// session name and opens the database connection for this request. On the first GET only,
        /// it sets up the panels, fills the lists and adjusts the menu. On postbacks the lists,
        /// selections and visibility come back from view state instead of being rebuilt, which is
        /// why the chosen building survives a click on Show.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Session["name"] is the sign-in marker this page uses. Redirect with endResponse true
            // stops this request, so the lblUser line below never reads a null session value.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            // Must run before LoadBuilding, populatefloor and every event handler, since each of
            // them queries through objDataTransaction during this same request.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {
                HttpContext cntx_WaterService_Br_Cbr_Add = HttpContext.Current;
                // Sets the value clsContant.intTempSlNo to 1 on each first load of this page.
                clsContant.intTempSlNo = 1;
                // Start state: only the password prompt shows. The filter, the Show button, the
                // grid and the footer stay hidden until the password matches.
                divpassword.Visible = true;
                divfilter.Visible = false;
                divshow.Visible = false;
                divtrData.Visible = false;
                divfooter.Visible = false;
                
                // Order matters here. LoadBuilding selects the first building, and populatefloor
                // reads ddlBldgInstalled.SelectedItem to choose floors. If the building list ends
                // up with no items, SelectedItem is null, populatefloor's query line throws, and
                // its catch logs the error, leaving the floor list empty.
                LoadBuilding();
                populatefloor();
                
                LockControls();
                SetZero();
                // Menu by role, first load only. Session["role"] must be set alongside
                // Session["name"], because ToString is called on it directly. Administrator, CVC,
                // ULBUPHC, ULB and CVCDISTRICT have empty branches, and any other role matches
                // none, so all of them keep the menu as the markup declares it. Only "SUDA
                // Administrator" changes it.
                if (Session["role"].ToString() == "Administrator")
                {
                }
                else if (Session["role"].ToString() == "SUDA Administrator")
                {

                    // For this role, dd92 is hidden, the Li2 group and its links A931 to A937 are
                    // shown, and Li1 is hidden along with the link groups below.
                    dd92.Visible = false;
                    Li2.Visible = true;
                    A931.Visible = true;
                    A932.Visible = true;
                    A933.Visible = true;
                    A934.Visible = true;
                    A935.Visible = true;
                    A936.Visible = true;
                    A937.Visible = true;
                    Li1.Visible = false;

                    A555.Visible = false;
                    A556.Visible = false;
                    A557.Visible = false;
                    A558.Visible = false;
                    A559.Visible = false;
                    A560.Visible = false;
                    A561.Visible = false;
                    A562.Visible = false;
                    A563.Visible = false;
                    A564.Visible = false;
                    A565.Visible = false;
                    A566.Visible = false;
                    A567.Visible = false;
                    A568.Visible = false;
                    A569.Visible = false;
                    A570.Visible = false;
                    A571.Visible = false;
                    A572.Visible = false;
                    A573.Visible = false;
                    A574.Visible = false;
                    A575.Visible = false;
                    A576.Visible = false;
                    A577.Visible = false;
                    A578.Visible = false;

                    dd1.Visible = false;
                    A1.Visible = false;
                    A17.Visible = false;
                    A14.Visible = false;

                    dd2.Visible = false; 
                    A2.Visible = false;
                    A19.Visible = false;
                    A7.Visible = false;

                    dd3.Visible = false;
                    A5.Visible = false;
                    A20.Visible = false;
                    A8.Visible = false;

                    dd4.Visible = false;
                    A3.Visible = false;
                    A21.Visible = false;
                    A10.Visible = false;

                    dd5.Visible = false;
                    A4.Visible = false;
                    A22.Visible = false;
                    A11.Visible = false;

                    dd6.Visible = false;
                    A6.Visible = false;
                    A23.Visible = false;
                    A13.Visible = false;

                    dd7.Visible = false;
                    A9.Visible = false;
                    A24.Visible = false;
                    A15.Visible = false;

                    dd8.Visible = false;
                    A12.Visible = false;
                    A25.Visible = false;
                    A16.Visible = false;

                    dd9.Visible = false;
                    A18.Visible = false;
                    A26.Visible = false;
                    A27.Visible = false;

                    dd10.Visible = false;
                    A28.Visible = false;
                    A29.Visible = false;
                    A30.Visible = false;

                    // AA34 and AA35 are not set in this block, so they keep whatever visibility
                    // the markup gives them.
                    dd11.Visible = false;
                    AA31.Visible = false;
                    AA32.Visible = false;
                    AB51.Visible = false;
                    AB52.Visible = false;
                    AA33.Visible = false;
                    AA36.Visible = false;
                    AA37.Visible = false;
                    AA38.Visible = false;
                    AA39.Visible = false;
                    AA40.Visible = false;
                    AA41.Visible = false;
                    AA99.Visible = false;
                    AA42.Visible = false;
                    AA43.Visible = false;
                    AB53.Visible = false;

                    dd12.Visible = false;
                    AA45.Visible = false;
                    AA46.Visible = false;
                    AA47.Visible = false;
                    AA48.Visible = false;
                    AA49.Visible = false;

                    // A921, A922 and A923 are hidden on their own, outside any dd group.
                    A921.Visible = false;
                    A922.Visible = false;
                    A923.Visible = false;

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
        
       
        #region LoadBuilding
        /// <summary>
        /// Fills ddlBldgInstalled with each distinct building in assets_master, sorted, using the
        /// building name as both text and value, and selects the first one. A query failure is
        /// logged by clsLogWriter and leaves the list as it was.
        /// </summary>
        private void LoadBuilding()
        {
            try
            {
                DataTable dtBld = objDataTransaction.SelectDataTable("select distinct building from assets_master order by building");
                List<ListItem> dt1_cond = new List<ListItem>();
                // With zero rows the list is not cleared, so any items it already holds stay. With
                // rows it is cleared first, so calling it again does not append duplicates.
                if (dtBld.Rows.Count > 0)
                {
                    ddlBldgInstalled.Items.Clear();
                    for (int lensrc = 0; lensrc < dtBld.Rows.Count; lensrc++)
                    {
                        dt1_cond.Add(new ListItem(dtBld.Rows[lensrc]["building"].ToString(), dtBld.Rows[lensrc]["building"].ToString()));
                    }
                    ddlBldgInstalled.Items.AddRange(dt1_cond.ToArray());
                    ddlBldgInstalled.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Refills the floors whenever the chosen building changes, so the floor list only offers
        /// floors that assets_master records for that building.
        /// </summary>
        protected void ddlBldgInstalled_SelectedIndexChanged(object sender, EventArgs e)
        {
            populatefloor();
        }
        #endregion
        /// <summary>
        /// Rebuilds ddlFloorInstalled from the distinct floors of the selected building and selects
        /// the first one. The list is cleared before the query, so an empty result or a failure
        /// leaves no floors rather than those of the previous building.
        /// </summary>
        private void populatefloor()
        {
            try
            {
                ddlFloorInstalled.Items.Clear();
                // ListItem.ToString returns the item text, which here is the building name.
                // MySqlHelper.EscapeString escapes quotes in it before it goes inside the quoted
                // SQL literal. A null SelectedItem throws on this line and the catch logs it.
                DataTable dtFloor = objDataTransaction.SelectDataTable("select distinct floor from assets_master where building='"+MySqlHelper.EscapeString(ddlBldgInstalled.SelectedItem.ToString().Trim())+"' order by floor");
                if (dtFloor.Rows.Count > 0)
                {
                    List<ListItem> dt2_src = new List<ListItem>();
                    List<ListItem> dt2_dst = new List<ListItem>();
                    if (dtFloor.Rows.Count > 0)
                    {
                        for (int lensrc = 0; lensrc < dtFloor.Rows.Count; lensrc++)
                        {
                            dt2_src.Add(new ListItem(dtFloor.Rows[lensrc]["floor"].ToString(), dtFloor.Rows[lensrc]["floor"].ToString()));
                        }

                        ddlFloorInstalled.Items.AddRange(dt2_src.ToArray());
                        
                        // Selecting index 0 means loadAssetMaster has a floor to read whenever at
                        // least one exists.
                        ddlFloorInstalled.SelectedIndex = 0;

                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        private void LockControls()
        {
        }
        /// <summary>
        /// Works out today's date as a dd/MM/yyyy string in India Standard Time and hides the grid
        /// panel. FindSystemTimeZoneById throws TimeZoneNotFoundException when the host has no zone
        /// with that id, and there is no catch for it here or in Page_Load.
        /// </summary>
        private void SetZero()
        {
            TimeZoneInfo indianZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            String dtindianTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, indianZone).ToString("dd/MM/yyyy");
            divtrData.Visible = false;
        }
        /// <summary>
        /// Ends the forms-authentication ticket, clears the three session keys this page reads,
        /// abandons the session and sends the user to the login page. After this, Page_Load
        /// redirects on any request, because Session["name"] is null.
        /// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                System.Web.Security.FormsAuthentication.SignOut();
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();
                // Redirect with true calls Response.End, which raises ThreadAbortException. The
                // catch below receives it and hands it to clsLogWriter, then the runtime raises it
                // again at the end of the catch, so the redirect still takes place.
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
                HttpContext cntx_WaterService_Br_Cbr_Add = HttpContext.Current;
                // endResponse false lets the rest of the page lifecycle run for this request. The
                // browser follows the redirect once the response is sent.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Reorders a date string by fixed positions: characters 6 to 9 become the first part, 3 to
        /// 4 the middle and 0 to 1 the last, joined by slashes. Input shaped DD/MM/YYYY therefore
        /// comes out as YYYY/MM/DD. A string shorter than 10 characters throws inside Substring, is
        /// logged, and is returned unchanged; a null input throws there too, and the catch returns
        /// null.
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
        /// Splits on '/', pads the first two parts to two digits and swaps them, and cuts the third
        /// part to its first four characters, which drops any time. For example, "3/7/YYYY
        /// 10:00:00" gives "07/03/YYYY". Input with fewer than three parts, or a third part shorter
        /// than four characters, throws inside the try and is returned as it came. A null argument
        /// throws on ToString before the try.
        /// </summary>
        protected String LocalDateTime(Object strDateTime)
        {
            String strAdapterTime = strDateTime.ToString();
            try
            {
                String[] myStrings = strAdapterTime.Split('/');
                if (myStrings[0].Length == 1)
                {
                    myStrings[0] = "0" + myStrings[0];
                }
                if (myStrings[1].Length == 1)
                {
                    myStrings[1] = "0" + myStrings[1];
                }
                myStrings[2] = myStrings[2].Substring(0, 4);
                strAdapterTime = myStrings[1] + "/" + myStrings[0] + "/" + myStrings[2];
                return strAdapterTime;
            }
            catch (Exception ex)
            {
                return strAdapterTime;
            }
        }
       
        /// <summary>
        /// Parses the same way as LocalDateTime, but joins the parts as third-first-second with
        /// dashes, the year-month-day order MySQL reads for a date literal. "3/7/YYYY 10:00:00"
        /// becomes "YYYY-03-07", so a source string that puts the day first ends up with day and
        /// month swapped. A parse failure returns the input unchanged, and SaveAssetRegister then
        /// quotes that text into the SQL as it is.
        /// </summary>
        protected String DatabaseDateTime(Object strDateTime)
        {
            String strAdapterTime = strDateTime.ToString();
            try
            {
                String[] myStrings = strAdapterTime.Split('/');
                if (myStrings[0].Length == 1)
                {
                    myStrings[0] = "0" + myStrings[0];
                }
                if (myStrings[1].Length == 1)
                {
                    myStrings[1] = "0" + myStrings[1];
                }
                myStrings[2] = myStrings[2].Substring(0, 4);
                strAdapterTime = myStrings[2] + "-" + myStrings[0] + "-" + myStrings[1];
                return strAdapterTime;
            }
            catch (Exception ex)
            {
                return strAdapterTime;
            }
        }
       
        protected void btnSave_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Unlocks the page. It reads every row of assets_deletion_pwd and compares the passwd
        /// column of the first row with the typed text, both trimmed. The visibility set here
        /// carries across postbacks through view state, since Page_Load only resets it on the first
        /// load. If the table has no rows, neither branch runs: the panels stay as they were and no
        /// message is shown.
        /// </summary>
        protected void btnValidatePassword_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dtpwd = objDataTransaction.SelectDataTable("select * from assets_deletion_pwd");
                if (dtpwd.Rows.Count > 0)
                {
                    if (dtpwd.Rows[0]["passwd"].ToString().Trim() == txtDeletePassword.Text.Trim())
                    {
                        divpassword.Visible = false;
                        divfilter.Visible = true;
                        divshow.Visible = true;
                        divtrData.Visible = true;

                    }
                    else
                    {
                        divpassword.Visible = true;
                        divfilter.Visible = false;
                        divshow.Visible = false;
                        divtrData.Visible = false;
                        // Registers a one-off alert script under the key "alertMessage". The
                        // return then leaves the handler with the password prompt still showing.
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Invalid Password')", true);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Loads the grid for the current building and floor, then shows the grid and footer
        /// panels. A load failure is logged inside loadAssetMaster, and the panels are still shown.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            loadAssetMaster();
            divtrData.Visible = true;
            divfooter.Visible = true;
        }

        /// <summary>
        /// Queries the active rows (current_status 'Y') for the selected building and floor, sorted
        /// by building, floor, cell, room_no and slno. It binds them and keeps the DataTable in
        /// ViewState under "assetmastertable". The edit, cancel and update handlers rebind from
        /// that cached copy rather than the database, so a Show click must set it before they run.
        /// </summary>
        private void loadAssetMaster()
        {
            try
            {
                DataTable dt = null;

                dt = objDataTransaction.SelectDataTable("select * from assets_master where building='"+MySqlHelper.EscapeString(ddlBldgInstalled.SelectedItem.ToString().Trim())+"' and floor='"+MySqlHelper.EscapeString(ddlFloorInstalled.SelectedItem.Text.Trim())+"' and current_status='Y' order by building,floor,cell,room_no,slno");
                // The whole table is stored in ViewState, so the page grows with the number of
                // rows on the chosen floor.
                ViewState["assetmastertable"] = dt;
                grdVwTRData.DataSource = dt;
                grdVwTRData.DataBind();
                // Every bind in this page is followed by this line, which keeps the first declared
                // grid column hidden. A new bind path should do the same.
                grdVwTRData.Columns[0].Visible = false;

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Fires for each row as the grid binds. For the row in edit mode (RowState Edit, or Edit
        /// combined with Alternate on alternating rows), it selects in each edit dropdown the item
        /// whose text equals the value in the matching label. FindByText returns null when that
        /// value is not among the dropdown's items. Dereferencing null throws, the catch logs it,
        /// and the dropdowns after that one keep their default selection.
        /// </summary>
        protected void grdVwTRData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            
            try
            {
                String strCellType = "CC";
                if (e.Row.RowState == (DataControlRowState.Alternate | DataControlRowState.Edit) || e.Row.RowState == DataControlRowState.Edit)
                {
                    Label lblitemtype = (Label)e.Row.FindControl("lblitem_typeedit");
                    string selected_value_itemtype = lblitemtype.Text;
                    DropDownList ddlitemtype = (DropDownList)e.Row.FindControl("ddlitem_typeedit");
                    ddlitemtype.Items.FindByText(selected_value_itemtype).Selected = true;

                    Label lblbuilding = (Label)e.Row.FindControl("lblbuildingedit");
                    string selected_value_building = lblbuilding.Text;
                    DropDownList ddlbuilding = (DropDownList)e.Row.FindControl("ddlbuildingedit");
                    ddlbuilding.Items.FindByText(selected_value_building).Selected = true;

                    Label lblfloor = (Label)e.Row.FindControl("lblflooredit");
                    string selected_value_floor = lblfloor.Text;
                    DropDownList ddlfloor = (DropDownList)e.Row.FindControl("ddlflooredit");
                    ddlfloor.Items.FindByText(selected_value_floor).Selected = true;

                    Label lblcell = (Label)e.Row.FindControl("lblcelledit");
                    string selected_value_cell = lblcell.Text;
                    DropDownList ddlcell = (DropDownList)e.Row.FindControl("ddlcelledit");
                    ddlcell.Items.FindByText(selected_value_cell).Selected = true;

                    Label lblunderwarranty = (Label)e.Row.FindControl("lblunderwarrantyedit");
                    string selected_value_underwarranty = lblunderwarranty.Text;
                    DropDownList ddlunderwarranty = (DropDownList)e.Row.FindControl("ddlunderwarrantyedit");
                    ddlunderwarranty.Items.FindByText(selected_value_underwarranty).Selected = true;

                    Label lblunder_amc = (Label)e.Row.FindControl("lblunder_amcedit");
                    string selected_value_underamc = lblunder_amc.Text;
                    DropDownList ddlunder_amc = (DropDownList)e.Row.FindControl("ddlunder_amcedit");
                    ddlunder_amc.Items.FindByText(selected_value_underamc).Selected = true;

                    Label lbllast_service_done_through = (Label)e.Row.FindControl("lbllast_service_done_throughedit");
                    string selected_value_lastservdonethrough = lbllast_service_done_through.Text;
                    DropDownList ddllast_service_done_through = (DropDownList)e.Row.FindControl("ddllast_service_done_throughedit");
                    ddllast_service_done_through.Items.FindByText(selected_value_lastservdonethrough).Selected = true;

                    Label lblfunctional_status = (Label)e.Row.FindControl("lblfunctional_statusedit");
                    string selected_value_functionalstatus = lblfunctional_status.Text;
                    DropDownList ddlfunctional_status = (DropDownList)e.Row.FindControl("ddlfunctional_statusedit");
                    ddlfunctional_status.Items.FindByText(selected_value_functionalstatus).Selected = true;

                }
                if (e.Row.RowType == DataControlRowType.Footer)
                {
                
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Puts the clicked row into edit mode by setting EditIndex and rebinding from the cached
        /// table, which also runs RowDataBound for that row. The dropdown selections are then set
        /// again here from the label text. Last, each date textbox in the edit row has its first
        /// two fields swapped.
        /// </summary>
        protected void grdVwTRData_RowEditing(object sender, GridViewEditEventArgs e)
        {
            try
            {
                grdVwTRData.EditIndex = e.NewEditIndex;
                grdVwTRData.Rows[grdVwTRData.EditIndex].RowState = DataControlRowState.Edit;
                DataTable dt = null;
                dt = (DataTable)ViewState["assetmastertable"];
                grdVwTRData.DataSource = dt;
                grdVwTRData.DataBind();
                grdVwTRData.Columns[0].Visible = false;

                Label lblitemtype = (Label)grdVwTRData.Rows[e.NewEditIndex].FindControl("lblitem_typeedit") as Label;
                DropDownList ddlitemtype = (DropDownList)grdVwTRData.Rows[e.NewEditIndex].FindControl("ddlitem_typeedit") as DropDownList;

                // When a label's text has no matching item, FindByText returns null and this line
                // throws. The catch logs it and skips every later dropdown and all the date
                // conversions below.
                ddlitemtype.Items.FindByText(lblitemtype.Text.ToString()).Selected = true;

                Label lblbuilding = (Label)grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("lblbuildingedit") as Label;
                DropDownList ddlbuilding = (DropDownList)grdVwTRData.Rows[e.NewEditIndex].FindControl("ddlbuildingedit") as DropDownList;
                ddlbuilding.Items.FindByText(lblbuilding.Text.ToString()).Selected = true;

                Label lblfloor = (Label)grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("lblflooredit") as Label;
                DropDownList ddlfloor = (DropDownList)grdVwTRData.Rows[e.NewEditIndex].FindControl("ddlflooredit") as DropDownList;
                ddlfloor.Items.FindByText(lblfloor.Text.ToString()).Selected = true;

                Label lblcell = (Label)grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("lblcelledit") as Label;
                DropDownList ddlcell = (DropDownList)grdVwTRData.Rows[e.NewEditIndex].FindControl("ddlcelledit") as DropDownList;
                ddlcell.Items.FindByText(lblcell.Text.ToString()).Selected = true;

                Label lblunderwarranty = (Label)grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("lblunderwarrantyedit") as Label;
                DropDownList ddlunderwarranty = (DropDownList)grdVwTRData.Rows[e.NewEditIndex].FindControl("ddlunderwarrantyedit") as DropDownList;
                ddlunderwarranty.Items.FindByText(lblunderwarranty.Text.ToString()).Selected = true;

                Label lblunder_amc = (Label)grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("lblunder_amcedit") as Label;
                DropDownList ddlunder_amc = (DropDownList)grdVwTRData.Rows[e.NewEditIndex].FindControl("ddlunder_amcedit") as DropDownList;
                ddlunder_amc.Items.FindByText(lblunder_amc.Text.ToString()).Selected = true;

                Label lbllast_service_done_through = (Label)grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("lbllast_service_done_throughedit") as Label;
                DropDownList ddllast_service_done_through = (DropDownList)grdVwTRData.Rows[e.NewEditIndex].FindControl("ddllast_service_done_throughedit") as DropDownList;
                ddllast_service_done_through.Items.FindByText(lbllast_service_done_through.Text.ToString()).Selected = true;

                Label lblfunctional_status = (Label)grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("lblfunctional_statusedit") as Label;
                DropDownList ddlfunctional_status = (DropDownList)grdVwTRData.Rows[e.NewEditIndex].FindControl("ddlfunctional_statusedit") as DropDownList;
                ddlfunctional_status.Items.FindByText(lblfunctional_status.Text.ToString()).Selected = true;


                // Date fields: text shaped AA/BB/CCCC becomes BB/AA/CCCC and keeps only characters
                // 6 to 9 of the last part, so "03/07/YYYY 00:00:00" gives "07/03/YYYY". Blank text
                // is left alone. Text shorter than 10 characters throws in Substring, and the
                // catch stops the conversions that follow.
                TextBox txtitem_purchase_date = (TextBox)grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("txtitem_purchase_dateedit") as TextBox;

                if (txtitem_purchase_date.Text != "")
                {
                    txtitem_purchase_date.Text = (txtitem_purchase_date.Text.Substring(3, 2) + "/" + txtitem_purchase_date.Text.Substring(0, 2) + "/" + txtitem_purchase_date.Text.Substring(6, 4));
                }

                TextBox txtitem_install_date = (TextBox)grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("txtitem_install_dateedit") as TextBox;
                if (txtitem_install_date.Text != "")
                {
                    txtitem_install_date.Text = (txtitem_install_date.Text.Substring(3, 2) + "/" + txtitem_install_date.Text.Substring(0, 2) + "/" + txtitem_install_date.Text.Substring(6, 4));
                }

                // The ids of the warranty and AMC start-date boxes end in "datedit", not
                // "dateedit". Lookups must use the exact markup ids, since FindControl returns
                // null for an id it doesn't find.
                TextBox txtwarranty_start_date = (TextBox)grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("txtwarranty_start_datedit") as TextBox;
                if (txtwarranty_start_date.Text != "")
                {
                    txtwarranty_start_date.Text = (txtwarranty_start_date.Text.Substring(3, 2) + "/" + txtwarranty_start_date.Text.Substring(0, 2) + "/" + txtwarranty_start_date.Text.Substring(6, 4));
                }
                TextBox txtwarranty_end_date = (TextBox)grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("txtwarranty_end_dateedit") as TextBox;
                if (txtwarranty_end_date.Text != "")
                {
                    txtwarranty_end_date.Text = (txtwarranty_end_date.Text.Substring(3, 2) + "/" + txtwarranty_end_date.Text.Substring(0, 2) + "/" + txtwarranty_end_date.Text.Substring(6, 4));
                }

                TextBox txamc_start_date = (TextBox)grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("txamc_start_datedit") as TextBox;
                if (txamc_start_date.Text != "")
                {
                    txamc_start_date.Text = (txamc_start_date.Text.Substring(3, 2) + "/" + txamc_start_date.Text.Substring(0, 2) + "/" + txamc_start_date.Text.Substring(6, 4));
                }
                TextBox txtamc_end_date = (TextBox)grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("txtamc_end_dateedit") as TextBox;
                if (txtamc_end_date.Text != "")
                {
                    txtamc_end_date.Text = (txtamc_end_date.Text.Substring(3, 2) + "/" + txtamc_end_date.Text.Substring(0, 2) + "/" + txtamc_end_date.Text.Substring(6, 4));
                }
                TextBox txtlast_service_done_date = (TextBox)grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("txtlast_service_done_dateedit") as TextBox;
                if (txtlast_service_done_date.Text != "")
                {
                    txtlast_service_done_date.Text = (txtlast_service_done_date.Text.Substring(3, 2) + "/" + txtlast_service_done_date.Text.Substring(0, 2) + "/" + txtlast_service_done_date.Text.Substring(6, 4));
                }


            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Leaves edit mode by setting EditIndex to -1 and rebinding from the cached table. Values
        /// typed into the edit row are dropped, and the cache is not touched.
        /// </summary>
        protected void grdVwTRData_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            try
            {
                grdVwTRData.EditIndex = -1;
                DataTable dt = null;
                dt = (DataTable)ViewState["assetmastertable"];
                grdVwTRData.DataSource = dt;
                grdVwTRData.DataBind();
                grdVwTRData.Columns[0].Visible = false;
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Handles custom grid commands. Equals is case-sensitive, so only names spelled exactly
        /// "insert" or "delete" reach these branches. The GridView's built-in Edit, Update, Cancel
        /// and Delete commands still raise their own events after this handler returns.
        /// </summary>
        protected void grdVwTRData_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // Insert path: builds a new row from the footer textboxes and dropdowns and
                // appends it to the DataTable kept in ViewState under "HtoHTable". That key is
                // separate from the "assetmastertable" cache used elsewhere on this page.
                if (e.CommandName.Equals("insert"))
                {
                    Button btnAdd = (Button)grdVwTRData.FooterRow.FindControl("btnAdd");
                    // btnAdd is hidden while the row is built and shown again only at the end. If
                    // anything in between throws, the catch logs it and the button stays hidden in
                    // this response.
                    btnAdd.Visible = false;

                    TextBox txthouseholdname = (TextBox)grdVwTRData.FooterRow.FindControl("txthouseholdname");
                    TextBox txtholdingno = (TextBox)grdVwTRData.FooterRow.FindControl("txtholdingno");
                    TextBox txtroad = (TextBox)grdVwTRData.FooterRow.FindControl("txtroad");
                    TextBox txtnamewgu = (TextBox)grdVwTRData.FooterRow.FindControl("txtnamewgu");
                    TextBox txtdateof = (TextBox)grdVwTRData.FooterRow.FindControl("txtdateof");
                    DropDownList ddlwastegiven = (DropDownList)grdVwTRData.FooterRow.FindControl("ddlwastegiven");
                    DropDownList ddlwastegivensm = (DropDownList)grdVwTRData.FooterRow.FindControl("ddlwastegivensm");

                    DataTable dt = null;
                    // If ViewState holds nothing under "HtoHTable", dt is null and NewRow throws;
                    // the catch logs it.
                    dt = (DataTable)ViewState["HtoHTable"];

                    DataRow dr = dt.NewRow();
                    // The first two columns get the fixed text "1". A blank input below leaves its
                    // column at the DataTable default, which is DBNull unless the column defines
                    // another default.
                    dr[0] = "1";
                    dr[1] = "1";
                    if (txthouseholdname.Text == "")
                    {
                    }
                    else
                    {
                        // Single quotes are stripped from text input, and the result is trimmed.
                        dr[2] = txthouseholdname.Text.Replace("'", "").Trim();
                    }
                    if (txtholdingno.Text == "")
                    {

                    }
                    else
                    {
                        dr[3] = txtholdingno.Text.Replace("'", "").Trim();
                    }
                    if (txtroad.Text == "")
                    {

                    }
                    else
                    {
                        dr[4] = txtroad.Text.Replace("'", "").Trim();
                    }
                    if (txtnamewgu.Text == "")
                    {

                    }
                    else
                    {
                        dr[5] = txtnamewgu.Text.Replace("'", "").Trim();
                    }
                    // Text equal to "dd/mm/yyyy" is treated like a blank. Any other text goes
                    // through clsContant.convDate_yyymmdd2 and is wrapped in a MySqlDateTime.
                    if (txtdateof.Text == "" || txtdateof.Text== "dd/mm/yyyy")
                    {

                    }
                    else
                    {
                        MySqlDateTime dt_nmo = new MySqlDateTime(clsContant.convDate_yyymmdd2(txtdateof.Text));
                        dr[6] = dt_nmo;
                    }
                    if (ddlwastegiven.SelectedItem.Text == "")
                    {

                    }
                    else
                    {
                        dr[7] =ddlwastegiven.SelectedItem.Text;
                    }
                    if (ddlwastegivensm.SelectedItem.Text == "")
                    {

                    }
                    else
                    {
                        dr[8] = ddlwastegivensm.SelectedItem.Text;
                    }

                    // The table is stored back in ViewState and rebound. Columns 0 and 1 and the
                    // first data row are then hidden in this response.
                    dt.Rows.Add(dr);
                    grdVwTRData.DataSource = dt;
                    ViewState["HtoHTable"] = dt;

                    grdVwTRData.DataBind();
                    grdVwTRData.Columns[0].Visible = false;
                    grdVwTRData.Columns[1].Visible = false;

                    grdVwTRData.Rows[0].Visible = false;

                    btnAdd.Visible = true;


                }
                else if (e.CommandName.Equals("delete"))
                {


                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

        }
        /// <summary>
        /// Copies the edit row's inputs into the matching row of the cached table, then leaves edit
        /// mode and rebinds. It makes no database call; SaveAssetRegister is the method here that
        /// turns cached rows into UPDATE statements. There is no try/catch, so any exception below
        /// reaches the page's error handling.
        /// </summary>
        protected void grdVwTRData_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            String strNwSlNo = "000";
            DropDownList ddlitemtype = (DropDownList)grdVwTRData.Rows[e.RowIndex].FindControl("ddlitem_typeedit");
            TextBox txtitem_name = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtitem_nameedit");
            TextBox txtitem_description = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtitem_descriptionedit");
            TextBox txtitem_slno = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtitem_slnoedit");
            TextBox txtitem_make = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtitem_makeedit");
            DropDownList ddlbuilding = (DropDownList)grdVwTRData.Rows[e.RowIndex].FindControl("ddlbuildingedit");
            DropDownList ddlfloor = (DropDownList)grdVwTRData.Rows[e.RowIndex].FindControl("ddlflooredit");
            DropDownList ddlcell = (DropDownList)grdVwTRData.Rows[e.RowIndex].FindControl("ddlcelledit");
            TextBox txtroom_no = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtroom_noedit");
            TextBox txtassigned_to_name = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtassigned_to_nameedit");
            TextBox txtassigned_to_desig = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtassigned_to_desigedit");
            TextBox txtitem_purchase_price = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtitem_purchase_priceedit");
            TextBox txtitem_purchase_date = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtitem_purchase_dateedit");
            TextBox txtitem_install_date = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtitem_install_dateedit");

            DropDownList ddlunderwarranty = (DropDownList)grdVwTRData.Rows[e.RowIndex].FindControl("ddlunderwarrantyedit");
            TextBox txtwarranty_start_date = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtwarranty_start_datedit");
            TextBox txtwarranty_end_date = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtwarranty_end_dateedit");

            DropDownList ddlunder_amc = (DropDownList)grdVwTRData.Rows[e.RowIndex].FindControl("ddlunder_amcedit");
            TextBox txamc_start_date = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txamc_start_datedit");
            TextBox txtamc_end_date = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtamc_end_dateedit");

            DropDownList ddllast_service_done_through = (DropDownList)grdVwTRData.Rows[e.RowIndex].FindControl("ddllast_service_done_throughedit");
            TextBox txtlast_service_done_date = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtlast_service_done_dateedit");

            DropDownList ddlfunctional_status = (DropDownList)grdVwTRData.Rows[e.RowIndex].FindControl("ddlfunctional_statusedit");

            // The row key comes from the label lblslidedit in the edit template, while RowDeleting
            // reads lblslno. Each id must exist in its template.
            Label lblslno = (Label)grdVwTRData.Rows[e.RowIndex].FindControl("lblslidedit");

           
            DataTable dtTRdata = null;

            dtTRdata = (DataTable)ViewState["assetmastertable"];
            
            DataRow[] foundRows;
            // DataTable.Select finds the cached rows whose slno equals the label text. One row
            // must match: with none, foundRows[0] throws IndexOutOfRangeException, and with
            // several, only the first is changed.
            foundRows = dtTRdata.Select("slno='" + lblslno.Text.ToString().Trim() + "'");
            

            // Cells are written by position, so the column order of select * on assets_master must
            // match this mapping: 1 item type, 2 name, 3 description, 4 item serial, 5 make, 6
            // building, 7 floor, 8 cell, 9 room, 10 and 11 assignee name and designation, 12
            // price, 13 and 14 purchase and install dates, 15 to 17 warranty flag and dates, 18 to
            // 20 AMC flag and dates, 21 and 22 last service through and date, 23 functional
            // status. A blank input leaves the old value, so no field can be cleared here.
            if (ddlitemtype.SelectedItem.Text == "")
            {
            }
            else
            {
                foundRows[0][1] = ddlitemtype.SelectedItem.Text;
            }

            if (txtitem_name.Text == "")
            {
            }
            else
            {
                foundRows[0][2] = txtitem_name.Text.Replace("'", "").Trim();
            }
            if (txtitem_description.Text == "")
            {
            }
            else
            {
                foundRows[0][3] = txtitem_description.Text.Replace("'", "").Trim();
            }
            if (txtitem_slno.Text == "")
            {
            }
            else
            {
                foundRows[0][4] = txtitem_slno.Text.Replace("'", "").Trim();
            }
            if (txtitem_make.Text == "")
            {
            }
            else
            {
                foundRows[0][5] = txtitem_make.Text.Replace("'", "").Trim();
            }
            if (ddlbuilding.SelectedItem.Text == "")
            {

            }
            else
            {
                foundRows[0][6] = ddlbuilding.SelectedItem.Text;
            }

            if (ddlfloor.SelectedItem.Text == "")
            {

            }
            else
            {
                foundRows[0][7] = ddlfloor.SelectedItem.Text;
            }


            if (ddlcell.SelectedItem.Text == "")
            {

            }
            else
            {
                foundRows[0][8] = ddlcell.SelectedItem.Text;
            }
            if (txtroom_no.Text == "")
            {
            }
            else
            {
                foundRows[0][9] = txtroom_no.Text.Replace("'", "").Trim();
            }
            if (txtassigned_to_name.Text == "")
            {
            }
            else
            {
                foundRows[0][10] = txtassigned_to_name.Text.Replace("'", "").Trim();
            }
            if (txtassigned_to_desig.Text == "")
            {
            }
            else
            {
                foundRows[0][11] = txtassigned_to_desig.Text.Replace("'", "").Trim();
            }
            if (txtitem_purchase_price.Text == "")
            {
            }
            else
            {
                // The price text is assigned as it is. The DataTable converts it to the column's
                // type and throws on text it can't convert.
                foundRows[0][12] = txtitem_purchase_price.Text.Replace("'", "").Trim();
            }
            if (txtitem_purchase_date.Text == "" || txtitem_purchase_date.Text == "dd/mm/yyyy")
            {

            }
            else
            {
                // Dates other than blank or "dd/mm/yyyy" are converted by
                // clsContant.convDate_yyymmdd2 and stored as MySqlDateTime. This text is what
                // RowEditing displayed after swapping the first two fields of the date.
                MySqlDateTime dt_nmo = new MySqlDateTime(clsContant.convDate_yyymmdd2(txtitem_purchase_date.Text));
                foundRows[0][13] = dt_nmo;
            }
            if (txtitem_install_date.Text == "" || txtitem_install_date.Text == "dd/mm/yyyy")
            {

            }
            else
            {
                MySqlDateTime dt_nmo = new MySqlDateTime(clsContant.convDate_yyymmdd2(txtitem_install_date.Text));
                foundRows[0][14] = dt_nmo;
            }
            if (ddlunderwarranty.SelectedItem.Text == "")
            {

            }
            else
            {
                foundRows[0][15] = ddlunderwarranty.SelectedItem.Text;
            }
            if (txtwarranty_start_date.Text == "" || txtwarranty_start_date.Text == "dd/mm/yyyy")
            {

            }
            else
            {
                MySqlDateTime dt_nmo = new MySqlDateTime(clsContant.convDate_yyymmdd2(txtwarranty_start_date.Text));
                foundRows[0][16] = dt_nmo;
            }
            if (txtwarranty_end_date.Text == "" || txtwarranty_end_date.Text == "dd/mm/yyyy")
            {

            }
            else
            {
                MySqlDateTime dt_nmo = new MySqlDateTime(clsContant.convDate_yyymmdd2(txtwarranty_end_date.Text));
                foundRows[0][17] = dt_nmo;
            }
            if (ddlunder_amc.SelectedItem.Text == "")
            {

            }
            else
            {
                foundRows[0][18] = ddlunder_amc.SelectedItem.Text;
            }
            if (txamc_start_date.Text == "" || txamc_start_date.Text == "dd/mm/yyyy")
            {

            }
            else
            {
                MySqlDateTime dt_nmo = new MySqlDateTime(clsContant.convDate_yyymmdd2(txamc_start_date.Text));
                foundRows[0][19] = dt_nmo;
            }
            if (txtamc_end_date.Text == "" || txtamc_end_date.Text == "dd/mm/yyyy")
            {

            }
            else
            {
                MySqlDateTime dt_nmo = new MySqlDateTime(clsContant.convDate_yyymmdd2(txtamc_end_date.Text));
                foundRows[0][20] = dt_nmo;
            }
            if (ddllast_service_done_through.SelectedItem.Text == "")
            {

            }
            else
            {
                foundRows[0][21] = ddllast_service_done_through.SelectedItem.Text;
            }
            if (txtlast_service_done_date.Text == "" || txtlast_service_done_date.Text == "dd/mm/yyyy")
            {

            }
            else
            {
                MySqlDateTime dt_nmo = new MySqlDateTime(clsContant.convDate_yyymmdd2(txtlast_service_done_date.Text));
                foundRows[0][22] = dt_nmo;
            }
            if (ddlfunctional_status.SelectedItem.Text == "")
            {

            }
            else
            {
                foundRows[0][23] = ddlfunctional_status.SelectedItem.Text;
            }


           

            // Ends edit mode and saves the changed table back to ViewState, so later edits and
            // SaveAssetRegister see the changes, then rebinds.
            grdVwTRData.EditIndex = -1;
            ViewState["assetmastertable"] = dtTRdata;
            grdVwTRData.DataSource = dtTRdata;
           
            grdVwTRData.DataBind();
            grdVwTRData.Columns[0].Visible = false;


        }
        

        
        /// <summary>
        /// Deletes the clicked row from assets_master by its slno, with a DELETE statement rather
        /// than a change to current_status, then reloads the grid. e.RowIndex indexes the grid rows
        /// as last bound, and the key is read from the label lblslno in that row.
        /// </summary>
        protected void grdVwTRData_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            try
            {
                Label lblslno = (Label)grdVwTRData.Rows[e.RowIndex].FindControl("lblslno");

                // Matches slno exactly, escaping it before it goes into the quoted literal. The
                // affected-row count returned by executeNonSelectSQL decides below whether
                // anything was removed.
                int intresult = objDataTransaction.executeNonSelectSQL("delete from assets_master where slno='"+MySqlHelper.EscapeString(lblslno.Text.Trim())+"'");
                // Zero affected rows, such as for a slno that is already gone, skips the refresh
                // and shows no message. Errors are logged by the catch.
                if (intresult > 0)
                {
                    /*Start refresh Datatable*/
                    DataTable dt = null;

                    // Same query as loadAssetMaster. The two must stay in step so the grid after a
                    // delete lists the same set as after Show. The ViewState cache is replaced, so
                    // later edits work on the reloaded rows.
                    dt = objDataTransaction.SelectDataTable("select * from assets_master where building='" + MySqlHelper.EscapeString(ddlBldgInstalled.SelectedItem.ToString().Trim()) + "' and floor='" + MySqlHelper.EscapeString(ddlFloorInstalled.SelectedItem.Text.Trim()) + "' and current_status='Y' order by building,floor,cell,room_no,slno");
                    ViewState["assetmastertable"] = dt;
                    grdVwTRData.DataSource = dt;
                    grdVwTRData.DataBind();
                    grdVwTRData.Columns[0].Visible = false;
                    /*End refresh Datatable*/
                    
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record deleted Successfully')", true);

                }

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Writes every row of the cached "assetmastertable" back to assets_master, one UPDATE per
        /// row keyed on slno. Before each row is written, it checks that no other active row uses
        /// the same item_slno.
        /// </summary>
        private void SaveAssetRegister(String strNwSlNo)
        {
            try
            {
                
                DataTable dtTR = (DataTable)ViewState["assetmastertable"];
                
                int totresult = 0;
                
                
                    // Each UPDATE runs as its own call, so stopping midway keeps the earlier
                    // updates. With three rows where the second clashes, row one is saved and rows
                    // two and three are not.
                    for (int ilen3 = 0; ilen3 < dtTR.Rows.Count; ilen3++)
                    {

                        DataTable dt_chk;
                        // Duplicate check: another active row with a different slno but the same
                        // item_slno stops the whole save with an alert. Inactive rows are ignored.
                        // A DBNull item_slno becomes an empty string here, so it clashes only with
                        // active rows whose item_slno is empty.
                        dt_chk = objDataTransaction.SelectDataTable("select * from assets_master where item_slno='" + MySqlHelper.EscapeString(dtTR.Rows[ilen3]["item_slno"].ToString()) + "' and current_status='Y' and slno!='" + MySqlHelper.EscapeString(dtTR.Rows[ilen3]["slno"].ToString()) + "'");
                        if (dt_chk.Rows.Count > 0)
                        {
                            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Asset already registered with the same serial no')", true);
                            return;
                        }


                        // Each column becomes NULL when the cell is DBNull and a quoted value
                        // otherwise: text goes through MySqlHelper.EscapeString and dates through
                        // DatabaseDateTime. item_purchase_price is written without quotes, so its
                        // ToString output goes into the SQL as a numeric literal.
                        String strTrregisterSql = "update assets_master set item_type=" + (dtTR.Rows[ilen3]["item_type"].Equals(DBNull.Value) == true ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[ilen3]["item_type"].ToString()) + "'") + ",item_name=" + (dtTR.Rows[ilen3]["item_name"].Equals(DBNull.Value) == true ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[ilen3]["item_name"].ToString()) + "'") + ",item_description=" + (dtTR.Rows[ilen3]["item_description"].Equals(DBNull.Value) == true ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[ilen3]["item_description"].ToString()) + "'") + ",item_slno=" + (dtTR.Rows[ilen3]["item_slno"].Equals(DBNull.Value) == true ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[ilen3]["item_slno"].ToString()) + "'") + ",item_make=" + (dtTR.Rows[ilen3]["item_make"].Equals(DBNull.Value) == true ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[ilen3]["item_make"].ToString()) + "'") + ",building=" + (dtTR.Rows[ilen3]["building"].Equals(DBNull.Value) == true ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[ilen3]["building"].ToString()) + "'") + ",floor=" + (dtTR.Rows[ilen3]["floor"].Equals(DBNull.Value) == true ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[ilen3]["floor"].ToString()) + "'") + ",cell=" + (dtTR.Rows[ilen3]["cell"].Equals(DBNull.Value) == true ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[ilen3]["cell"].ToString()) + "'") + ",room_no=" + (dtTR.Rows[ilen3]["room_no"].Equals(DBNull.Value) == true ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[ilen3]["room_no"].ToString()) + "'") + ",assigned_to_name=" + (dtTR.Rows[ilen3]["assigned_to_name"].Equals(DBNull.Value) == true ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[ilen3]["assigned_to_name"].ToString()) + "'") + ",assigned_to_desig=" + (dtTR.Rows[ilen3]["assigned_to_desig"].Equals(DBNull.Value) == true ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[ilen3]["assigned_to_desig"].ToString()) + "'") + ",item_purchase_price=" + (dtTR.Rows[ilen3]["item_purchase_price"].Equals(DBNull.Value) == true ? "NULL" : "" + dtTR.Rows[ilen3]["item_purchase_price"].ToString() + "") + ",item_purchase_date=" + (dtTR.Rows[ilen3]["item_purchase_date"].Equals(DBNull.Value) == true ? "NULL" : "'" + DatabaseDateTime(dtTR.Rows[ilen3]["item_purchase_date"].ToString()) + "'") + ",item_install_date=" + (dtTR.Rows[ilen3]["item_install_date"].Equals(DBNull.Value) == true ? "NULL" : "'" + DatabaseDateTime(dtTR.Rows[ilen3]["item_install_date"].ToString()) + "'") + ",under_warranty=" + (dtTR.Rows[ilen3]["under_warranty"].Equals(DBNull.Value) == true ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[ilen3]["under_warranty"].ToString()) + "'") + ",warranty_start_date=" + (dtTR.Rows[ilen3]["warranty_start_date"].Equals(DBNull.Value) == true ? "NULL" : "'" + DatabaseDateTime(dtTR.Rows[ilen3]["warranty_start_date"].ToString()) + "'") + ",warranty_end_date=" + (dtTR.Rows[ilen3]["warranty_end_date"].Equals(DBNull.Value) == true ? "NULL" : "'" + DatabaseDateTime(dtTR.Rows[ilen3]["warranty_end_date"].ToString()) + "'") + ",under_amc=" + (dtTR.Rows[ilen3]["under_amc"].Equals(DBNull.Value) == true ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[ilen3]["under_amc"].ToString()) + "'") + ",amc_start_date=" + (dtTR.Rows[ilen3]["amc_start_date"].Equals(DBNull.Value) == true ? "NULL" : "'" + DatabaseDateTime(dtTR.Rows[ilen3]["amc_start_date"].ToString()) + "'") + ",amc_end_date=" + (dtTR.Rows[ilen3]["amc_end_date"].Equals(DBNull.Value) == true ? "NULL" : "'" + DatabaseDateTime(dtTR.Rows[ilen3]["amc_end_date"].ToString()) + "'") + ",last_service_done_through=" + (dtTR.Rows[ilen3]["last_service_done_through"].Equals(DBNull.Value) == true ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[ilen3]["last_service_done_through"].ToString()) + "'") + ",last_service_done_date=" + (dtTR.Rows[ilen3]["last_service_done_date"].Equals(DBNull.Value) == true ? "NULL" : "'" + DatabaseDateTime(dtTR.Rows[ilen3]["last_service_done_date"].ToString()) + "'") + ",functional_status=" + (dtTR.Rows[ilen3]["functional_status"].Equals(DBNull.Value) == true ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[ilen3]["functional_status"].ToString()) + "'") + "" +
                                                    " where slno='" + MySqlHelper.EscapeString(dtTR.Rows[ilen3]["slno"].ToString()) + "'";

                        int intresult_trdata;

                        intresult_trdata = objDataTransaction.executeNonSelectSQL(strTrregisterSql);


                        // The affected-row counts are added up in totresult across the loop.
                        totresult = totresult + intresult_trdata;
                    }


                    // Reached after the loop whether or not any UPDATE changed a row, including
                    // when the cached table is empty. A null cache throws on Rows instead, and
                    // then only the log records it.
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record saved Successfully')", true);
                
                

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        
    }
};
