/*
 * Lets a signed-in user pick a building and floor, list the active assets on that floor in an
 * editable grid, change rows in place and write every listed row back to assets_master. Page_Load
 * checks the session and opens the database connections on each request, and on the first request
 * fills the building and floor lists and hides the grid. Show queries the rows and keeps them as a
 * DataTable in ViewState under "assetmastertable". Row editing, cancelling and updating all rebind
 * from that cached copy, and updating changes only the cache. Save then checks serial numbers and
 * issues one UPDATE per cached row, so Show must come before any edit and updates must come before
 * Save.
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
using System.Data.Sql;
using System.Data.SqlClient;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using sybevan;

namespace sybevan
{
    public partial class assetregisteredit : System.Web.UI.Page
    {
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        public string strCurVaccin = "";
        public string strCurCode = "";
        int intFlag = 0;
        /// <summary>
        /// Data-access helper shared by every query and update on the page; Page_Load calls
        /// createDbConnections on it each request before any event handler runs.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        private DataTable dttrplan;
        private DataTable dttrplandtl;

        /// <summary>
        /// Runs before every control event handler, so the session check and connection setup here
        /// cover all postbacks too.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // With endResponse true the redirect ends the request at once, so nothing below runs
            // for a user without "name" in the session.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx",true);
            }
            // Opened on every request, postbacks included, because the grid and save handlers
            // query through this object later in the same request.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();

            // List filling and hiding happen only on the first GET; on postbacks the dropdowns
            // keep their view-state items and the user's current selection.
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;
                clsContant.intTempSlNo = 1;
                // Order matters: LoadBuilding selects the first building, and populatefloor reads
                // that selection to fetch its floors.
                LoadBuilding();
                populatefloor();
                LockControls();
                // Keeps the grid area and the save button hidden until Show has loaded rows into
                // the cache that Save reads.
                SetZero();
                // Only the "SUDA Administrator" branch changes anything; every other role, and any
                // role not listed, keeps the visibility set in the markup.
                if (Session["role"].ToString() == "Administrator")
                {
                    
                }
                else if (Session["role"].ToString() == "SUDA Administrator")
                {
                    // For this role the block below switches Li2 and the A931 to A937 controls on
                    // and sets every other listed control to hidden.
                    dd92.Visible = false;
                    #region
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
                    #endregion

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
        
        /// <summary>
        /// Fills the building dropdown with the distinct building values from assets_master,
        /// sorted, using the same text for item text and value.
        /// </summary>
        private void LoadBuilding()
        {
            try
            {
                DataTable dtpgmainfo = objDataTransaction.SelectDataTable("select distinct building from assets_master order by building");
                List<ListItem> lstdata = new List<ListItem>();
                // When the query returns no rows the existing items are left as they are and no
                // selection is forced.
                if (dtpgmainfo.Rows.Count > 0)
                {
                    ddlBldgInstalled.Items.Clear();
                    for (int i = 0; i < dtpgmainfo.Rows.Count; i++)
                    {
                        lstdata.Add(new ListItem(dtpgmainfo.Rows[i]["building"].ToString(), dtpgmainfo.Rows[i]["building"].ToString()));
                    }
                    ddlBldgInstalled.Items.AddRange(lstdata.ToArray());
                    // Selecting index 0 gives populatefloor a SelectedItem to read straight after
                    // this call.
                    ddlBldgInstalled.SelectedIndex = 0;
                }

            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the page still renders, possibly with an
                // empty building list.
                clsLogWriter.writeEx(ex, this);
            }
            
        }

        /// <summary>
        /// Refreshes the floor list so that it only offers floors of the newly chosen building.
        /// </summary>
        protected void ddlBldgInstalled_SelectedIndexChanged(object sender, EventArgs e)
        {
            populatefloor();
        }

        /// <summary>
        /// Rebuilds the floor dropdown from the distinct floors of the selected building, sorted.
        /// The building text is escaped with MySqlHelper.EscapeString before it is put into the
        /// quoted SQL literal.
        /// </summary>
        private void populatefloor()
        {
            try
            {
                // Cleared first so that a building with no floors leaves the list empty rather
                // than showing the previous building's floors.
                ddlFloorInstalled.Items.Clear();
                // If the building list has no items, SelectedItem is null and this throws; the
                // catch logs it and the floor list stays empty.
                DataTable dtpgmainfo = objDataTransaction.SelectDataTable("select distinct floor from assets_master where building='"+MySqlHelper.EscapeString(ddlBldgInstalled.SelectedItem.ToString().Trim())+"' order by floor");
                #region new

                if (dtpgmainfo.Rows.Count > 0)
                {
                    List<ListItem> lstFundType = new List<ListItem>();
                    List<ListItem> lstdata = new List<ListItem>();
                    if (dtpgmainfo.Rows.Count > 0)
                    {
                        for (int i = 0; i < dtpgmainfo.Rows.Count; i++)
                        {
                            lstdata.Add(new ListItem(dtpgmainfo.Rows[i]["floor"].ToString(), dtpgmainfo.Rows[i]["floor"].ToString()));
                        }

                        ddlFloorInstalled.Items.AddRange(lstdata.ToArray());
                        // Selecting the first floor gives loadAssetMaster a floor to filter on,
                        // even if the user never touches this list.
                        ddlFloorInstalled.SelectedIndex = 0;

                    }
                }
                #endregion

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
        /// Puts the page into its starting state of no grid and no save button, for the first
        /// request only.
        /// </summary>
        private void SetZero()
        {
            // "India Standard Time" is a Windows time zone id; FindSystemTimeZoneById throws if
            // the host does not know it, and there is no catch here.
            TimeZoneInfo indianZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");

            string cur_date= TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, indianZone).ToString("dd/MM/yyyy");

            // The grid container and the save button are shown again only by btnShow_Click.
            divtrData.Visible = false;
            btnSave.Visible = false;
        }

        /// <summary>
        /// Ends the forms-authentication login, clears the three session keys, abandons the session
        /// and sends the user to the login page.
        /// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                FormsAuthentication.SignOut();
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                // Abandon discards the whole session at the end of the request; the three keys
                // above are nulled first so that they read as null for the rest of this request.
                Session.Abandon();
                Response.Redirect("~/Account/Login.aspx",true);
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
                HttpContext context = HttpContext.Current;
                // Passing false lets the current request run to its normal end instead of aborting
                // the thread.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

        }       

        /// <summary>
        /// Rearranges a fixed-position date string: characters 6 to 9 come first, then 3 to 4, then
        /// 0 to 1, joined by '/'. For example "25/12/2023" becomes "2023/12/25". Input shorter than
        /// 10 characters makes Substring throw; the error is logged and the input is returned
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

        /// <summary>
        /// Splits on '/', left-pads the first two parts to two digits, keeps the first four
        /// characters of the third part (which drops any time text) and swaps the first two parts.
        /// For example "3/7/2023 10:15:00 AM" gives "07/03/2023".
        /// </summary>
        protected string LocalDateTime(Object strDateTime)
        {
            string strDate;
            strDate = strDateTime.ToString();
            try
            {
                // Fewer than three parts, or a third part under four characters, throws inside the
                // try, and the original text is returned as is.
                string[] parts = strDate.Split('/');
                if (parts[0].Length == 1)
                {
                    parts[0] = "0" + parts[0];
                }
                if (parts[1].Length == 1)
                {
                    parts[1] = "0" + parts[1];
                }
                parts[2] = parts[2].Substring(0, 4);
                strDate = parts[1] + '/' + parts[0] + '/' + parts[2];
                return strDate;
            }
            catch (Exception)
            {
                return strDate;
            }
        }

        /// <summary>
        /// Same padding and truncation as LocalDateTime, but emits third-first-second joined by
        /// '-'. For example "3/7/2023 10:15:00 AM" becomes "2023-03-07", which is year-month-day
        /// only when the input is month/day/year.
        /// </summary>
        protected string DatabaseDateTime(Object strDateTime)
        {
            string strDate;
            // A null argument throws here, before the try, so the caller gets the exception.
            strDate = strDateTime.ToString();
            try
            {
                string[] parts = strDate.Split('/');
                if (parts[0].Length == 1)
                {
                    parts[0] = "0" + parts[0];
                }
                if (parts[1].Length == 1)
                {
                    parts[1] = "0" + parts[1];
                }
                parts[2] = parts[2].Substring(0, 4);
                strDate = parts[2] + '-' + parts[0] + '-' + parts[1];
                return strDate;
            }
            catch (Exception)
            {
                return strDate;
            }
        }

        /// <summary>
        /// Same logic as DatabaseDateTime. SaveAssetRegister uses it to turn the text of cached
        /// date values into quoted SQL date literals, and any input it cannot split comes back
        /// unchanged and is quoted as it is.
        /// </summary>
        protected string DatabaseDateTime2(Object strDateTime)
        {
            string strDate;
            strDate = strDateTime.ToString();
            try
            {
                string[] parts = strDate.Split('/');
                if (parts[0].Length == 1)
                {
                    parts[0] = "0" + parts[0];
                }
                if (parts[1].Length == 1)
                {
                    parts[1] = "0" + parts[1];
                }
                parts[2] = parts[2].Substring(0, 4);
                strDate = parts[2] + '-' + parts[0] + '-' + parts[1];
                return strDate;
            }
            catch (Exception)
            {
                return strDate;
            }
        }

        /// <summary>
        /// Saves every row of the cached table, not just the edited ones.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            SaveAssetRegister("");
        }

        /// <summary>
        /// Loads the active assets for the chosen building and floor, then shows the grid and the
        /// save button that SetZero hid.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            loadAssetMaster();
            divtrData.Visible = true;
            btnSave.Visible = true;
        }

        //----------------------------------------------grdVwTRData datagrid events

        private void loadAssetMaster()
        {
            try
            {
                // Selects only rows with current_status 'Y' for the selected building and floor.
                // The sort order decides the grid row order and so the order in which Save later
                // updates rows.
                DataTable dttrData = null;
                dttrData = objDataTransaction.SelectDataTable("select * from assets_master where building='"+MySqlHelper.EscapeString(ddlBldgInstalled.SelectedItem.ToString().Trim())+"' and floor='"+MySqlHelper.EscapeString(ddlFloorInstalled.SelectedItem.Text.Trim())+"' and current_status='Y' order by building,floor,cell,room_no,slno");
                // The DataTable is stored in ViewState so that later postbacks edit and save this
                // same snapshot without querying again. Changes made in the database by others
                // after this point are not seen until Show is pressed again.
                ViewState["assetmastertable"] = dttrData;
                grdVwTRData.DataSource = dttrData;
                grdVwTRData.DataBind();
                // Hidden after each DataBind; every rebind in this page repeats this step to keep
                // the first column hidden.
                grdVwTRData.Columns[0].Visible = false;
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

        }

        /// <summary>
        /// For a row being bound in edit mode, sets each edit dropdown's selection to the text of
        /// its matching label, so the editor opens on the stored value.
        /// </summary>
        protected void grdVwTRData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                string strSavedData = "CC";

                // An exact compare: only rows whose state is plain Edit or exactly Alternate|Edit
                // pass, and other state combinations are skipped.
                if (e.Row.RowState == (DataControlRowState.Alternate | DataControlRowState.Edit)
                    || e.Row.RowState == DataControlRowState.Edit)
                {
                    //item type
                    Label lblitemtype = (Label)e.Row.FindControl("lblitem_typeedit");
                    string selecteditem_type = lblitemtype.Text;
                    DropDownList ddlitem_typeedit = (DropDownList)e.Row.FindControl("ddlitem_typeedit");

                    // FindByText returns null when the label text is not one of the dropdown
                    // items. The NullReferenceException is then logged by the catch, and the
                    // dropdowns after this one in the block are left unset.
                    ddlitem_typeedit.Items.FindByText(selecteditem_type).Selected = true;
                    //building
                    Label lblbuilding = (Label)e.Row.FindControl("lblbuildingedit");
                    string selectedbuilding = lblbuilding.Text;
                    DropDownList ddlbuilding = (DropDownList)e.Row.FindControl("ddlbuildingedit");

                    ddlbuilding.Items.FindByText(selectedbuilding).Selected = true;
                    //floor
                    Label lblfloor = (Label)e.Row.FindControl("lblflooredit");
                    string selectedfloor = lblfloor.Text;
                    DropDownList ddlfloor = (DropDownList)e.Row.FindControl("ddlflooredit");

                    ddlfloor.Items.FindByText(selectedfloor).Selected = true;
                    //cell
                    Label lblcell = (Label)e.Row.FindControl("lblcelledit");
                    string selectedcell = lblcell.Text;
                    DropDownList ddlcell = (DropDownList)e.Row.FindControl("ddlcelledit");

                    ddlcell.Items.FindByText(selectedcell).Selected = true;
                    //Under warranty
                    Label lblunderwarranty = (Label)e.Row.FindControl("lblunderwarrantyedit");
                    string selectedunderwarranty = lblunderwarranty.Text;
                    DropDownList ddlunderwarranty = (DropDownList)e.Row.FindControl("ddlunderwarrantyedit");

                    ddlunderwarranty.Items.FindByText(selectedunderwarranty).Selected = true;

                    //Under amc
                    Label lblunderamc = (Label)e.Row.FindControl("lblunder_amcedit");
                    string selectedunderamc = lblunderamc.Text;
                    DropDownList ddlunderamc = (DropDownList)e.Row.FindControl("ddlunder_amcedit");

                    ddlunderamc.Items.FindByText(selectedunderamc).Selected = true;

                    //last service done through
                    Label lbllastservicedonethrough = (Label)e.Row.FindControl("lbllast_service_done_throughedit");
                    string selectedlastservicedonethrough = lbllastservicedonethrough.Text;
                    DropDownList ddllastservicedonethrough = (DropDownList)e.Row.FindControl("ddllast_service_done_throughedit");

                    ddllastservicedonethrough.Items.FindByText(selectedlastservicedonethrough).Selected = true;
                    //functional status
                    Label lblfunctionalstatus = (Label)e.Row.FindControl("lblfunctional_statusedit");
                    string selectedfunctionalstatus = lblfunctionalstatus.Text;
                    DropDownList ddlfunctionalstatus = (DropDownList)e.Row.FindControl("ddlfunctional_statusedit");

                    ddlfunctionalstatus.Items.FindByText(selectedfunctionalstatus).Selected = true;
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
        /// Puts the clicked row into edit mode by rebinding from the cached table, then repeats the
        /// dropdown selection and rewrites the date boxes for the new edit row.
        /// </summary>
        protected void grdVwTRData_RowEditing(object sender, GridViewEditEventArgs e)
        {

            try
            {
                // EditIndex must be set before DataBind so that the grid renders this row with its
                // edit template.
                grdVwTRData.EditIndex = e.NewEditIndex;
                grdVwTRData.Rows[grdVwTRData.EditIndex].RowState = DataControlRowState.Edit;

                DataTable dttrData = null;

                // The grid has no data source between postbacks, so it is rebound from the
                // ViewState copy; before Show has run this is null and the bind gives an empty
                // grid.
                dttrData = (DataTable)ViewState["assetmastertable"];
                grdVwTRData.DataSource = dttrData;
                grdVwTRData.DataBind(); grdVwTRData.Columns[0].Visible = false;

                //item_type
                Label lblitem_typeedit = grdVwTRData.Rows[e.NewEditIndex].FindControl("lblitem_typeedit") as Label;
                DropDownList ddlitem_typeedit = grdVwTRData.Rows[e.NewEditIndex].FindControl("ddlitem_typeedit") as DropDownList;
                // Same label-to-dropdown matching as RowDataBound; an unknown text makes
                // FindByText return null, and the exception skips the rest of this method.
                ddlitem_typeedit.Items.FindByText(lblitem_typeedit.Text.ToString()).Selected = true;


                Label lblbuildingedit = grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("lblbuildingedit") as Label;
                DropDownList ddlbuildingedit = grdVwTRData.Rows[e.NewEditIndex].FindControl("ddlbuildingedit") as DropDownList;
                ddlbuildingedit.Items.FindByText(lblbuildingedit.Text.ToString()).Selected = true;

                Label lblfloor = grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("lblflooredit") as Label;
                DropDownList ddlfloor = grdVwTRData.Rows[e.NewEditIndex].FindControl("ddlflooredit") as DropDownList;
                ddlfloor.Items.FindByText(lblfloor.Text.ToString()).Selected = true;

                Label lblcell = grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("lblcelledit") as Label;
                DropDownList ddlcell = grdVwTRData.Rows[e.NewEditIndex].FindControl("ddlcelledit") as DropDownList;
                ddlcell.Items.FindByText(lblcell.Text.ToString()).Selected = true;

                Label lblunderwarranty = grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("lblunderwarrantyedit") as Label;
                DropDownList ddlunderwarranty = grdVwTRData.Rows[e.NewEditIndex].FindControl("ddlunderwarrantyedit") as DropDownList;
                ddlunderwarranty.Items.FindByText(lblunderwarranty.Text.ToString()).Selected = true;

                Label lblunderamc = grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("lblunder_amcedit") as Label;
                DropDownList ddlunderamc = grdVwTRData.Rows[e.NewEditIndex].FindControl("ddlunder_amcedit") as DropDownList;
                ddlunderamc.Items.FindByText(lblunderamc.Text.ToString()).Selected = true;

                Label lbllastservicethrough = grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("lbllast_service_done_throughedit") as Label;
                DropDownList ddllastservicethrough = grdVwTRData.Rows[e.NewEditIndex].FindControl("ddllast_service_done_throughedit") as DropDownList;
                ddllastservicethrough.Items.FindByText(lbllastservicethrough.Text.ToString()).Selected = true;

                Label lblfunctionalstatus = grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("lblfunctional_statusedit") as Label;
                DropDownList ddlfuctionalstatus = grdVwTRData.Rows[e.NewEditIndex].FindControl("ddlfunctional_statusedit") as DropDownList;
                ddlfuctionalstatus.Items.FindByText(lblfunctionalstatus.Text.ToString()).Selected = true;



                // Each non-empty date box is passed through clsContant.convertDatenew so the
                // editor shows the converted text. Empty boxes are left empty, and Update later
                // treats them as "keep the old value".
                TextBox txtitem_purchase_date = grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("txtitem_purchase_dateedit") as TextBox;
                if (txtitem_purchase_date.Text != "")
                {
                    txtitem_purchase_date.Text = clsContant.convertDatenew(txtitem_purchase_date.Text.Trim());
                }


                TextBox txtitem_install_date = grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("txtitem_install_dateedit") as TextBox;
                if (txtitem_install_date.Text != "")
                {
                    txtitem_install_date.Text = clsContant.convertDatenew(txtitem_install_date.Text.Trim());
                }


                TextBox txtwarranty_start_date = grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("txtwarranty_start_datedit") as TextBox;
                if (txtwarranty_start_date.Text != "")
                {
                    txtwarranty_start_date.Text = clsContant.convertDatenew(txtwarranty_start_date.Text.Trim());
                }


                TextBox txtwarranty_end_date = grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("txtwarranty_end_dateedit") as TextBox;
                if (txtwarranty_end_date.Text != "")
                {
                    txtwarranty_end_date.Text = clsContant.convertDatenew(txtwarranty_end_date.Text.Trim());
                }

                TextBox txtamc_start_date = grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("txamc_start_datedit") as TextBox;
                if (txtamc_start_date.Text != "")
                {
                    txtamc_start_date.Text = clsContant.convertDatenew(txtamc_start_date.Text.Trim());
                }


                TextBox txtamc_end_date = grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("txtamc_end_dateedit") as TextBox;
                if (txtamc_end_date.Text != "")
                {
                    txtamc_end_date.Text = clsContant.convertDatenew(txtamc_end_date.Text.Trim());
                }


                TextBox txtlast_service_done_date = grdVwTRData.Rows[grdVwTRData.EditIndex].FindControl("txtlast_service_done_dateedit") as TextBox;
                if (txtlast_service_done_date.Text != "")
                {
                    txtlast_service_done_date.Text = clsContant.convertDatenew(txtlast_service_done_date.Text.Trim());
                }

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

        }
        /// <summary>
        /// Leaves edit mode and rebinds from the cached table, so anything typed in the edit row is
        /// dropped and the cache is unchanged.
        /// </summary>
        protected void grdVwTRData_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            try
            {
                grdVwTRData.EditIndex = -1;
                DataTable dttrData = null;

                dttrData = (DataTable)ViewState["assetmastertable"];
                grdVwTRData.DataSource = dttrData;
                grdVwTRData.DataBind();
                grdVwTRData.Columns[0].Visible = false;

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

        }
        /// <summary>
        /// Handles the footer "insert" command by adding a row built from the footer controls to
        /// the table cached under "HtoHTable", then rebinding the grid to that table.
        /// </summary>
        protected void grdVwTRData_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {

                if (e.CommandName.Equals("insert"))
                {

                    Button btnAdd = (Button)grdVwTRData.FooterRow.FindControl("btnAdd");
                    // The add button is hidden while the row is built and shown again only after a
                    // successful rebind.
                    btnAdd.Visible = false;

                    TextBox txthouseholdname = (TextBox)grdVwTRData.FooterRow.FindControl("txthouseholdname");
                    TextBox txtholdingno = (TextBox)grdVwTRData.FooterRow.FindControl("txtholdingno");
                    TextBox txtroad = (TextBox)grdVwTRData.FooterRow.FindControl("txtroad");
                    TextBox txtnamewgu = (TextBox)grdVwTRData.FooterRow.FindControl("txtnamewgu");
                    TextBox txtdateof = (TextBox)grdVwTRData.FooterRow.FindControl("txtdateof");

                    DropDownList ddlwastegiven = (DropDownList)grdVwTRData.FooterRow.FindControl("ddlwastegiven");
                    DropDownList ddlwastegivensm = (DropDownList)grdVwTRData.FooterRow.FindControl("ddlwastegivensm");

                    DataTable dtTRPlanInfo = null;
                    // This reads the "HtoHTable" key, not "assetmastertable". When that key holds
                    // nothing, NewRow throws and the catch logs it, leaving the grid as it was.
                    dtTRPlanInfo = (DataTable)ViewState["HtoHTable"];
                    DataRow newRowPlan = dtTRPlanInfo.NewRow();

                    // The first two columns get the fixed text "1"; the remaining columns are
                    // filled by position, in the table's column order.
                    newRowPlan[0] = "1";
                    newRowPlan[1] = "1";
                    if (txthouseholdname .Text == "")
                    {
                    }
                    else
                    {
                        // Apostrophes are stripped and the text trimmed. A blank box leaves the
                        // column as DBNull in the new row.
                        newRowPlan[2] = txthouseholdname.Text.Replace("'", "").Trim();
                    }
                    if (txtholdingno.Text == "")
                    {
                    }
                    else
                    {
                        newRowPlan[3] = txtholdingno.Text.Replace("'", "").Trim();
                    }
                    if (txtroad.Text == "")
                    {
                    }
                    else
                    {
                        newRowPlan[4] = txtroad.Text.Replace("'", "").Trim();
                    }
                    if (txtnamewgu.Text == "")
                    {
                    }
                    else
                    {
                        newRowPlan[5] = txtnamewgu.Text.Replace("'", "").Trim();
                    }
                    // Both an empty box and the placeholder text "dd/mm/yyyy" count as no date.
                    // Other text goes through clsContant.convDate_yyymmdd2 into a MySqlDateTime.
                    if (txtdateof.Text == ""||txtdateof.Text=="dd/mm/yyyy")
                    {
                    }
                    else
                    {
                        MySql.Data.Types.MySqlDateTime objdateTime = new MySql.Data.Types.MySqlDateTime(clsContant.convDate_yyymmdd2(txtdateof.Text));
                        newRowPlan[6] = objdateTime;
                    }
                    if (ddlwastegiven.SelectedItem.Text == "")
                    {
                    }
                    else
                    {
                        newRowPlan[7] = ddlwastegiven.SelectedItem.Text;
                    }
                    if (ddlwastegivensm.SelectedItem.Text == "")
                    {
                    }
                    else
                    {
                        newRowPlan[8] = ddlwastegivensm.SelectedItem.Text;
                    }

                    dtTRPlanInfo.Rows.Add(newRowPlan);

                    grdVwTRData.DataSource = dtTRPlanInfo;
                    // The table is stored back so that the added row survives the next postback.
                    ViewState["HtoHTable"] = dtTRPlanInfo;

                    grdVwTRData.DataBind();
                    grdVwTRData.Columns[0].Visible = false;
                    grdVwTRData.Columns[1].Visible = false;
                    // After the rebind the first data row is hidden along with the first two
                    // columns.
                    grdVwTRData.Rows[0].Visible = false;
                    btnAdd.Visible = true;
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

        /// <summary>
        /// Copies the edit row's values into the matching cached row by column position and leaves
        /// edit mode. The database is not touched; only Save writes it.
        /// </summary>
        protected void grdVwTRData_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            try
            {
                string strPreviousYrBalAmt = "000";
                DropDownList ddlitem_typeedit = (DropDownList)grdVwTRData.Rows[e.RowIndex].FindControl("ddlitem_typeedit");
                TextBox txtitem_nameedit = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtitem_nameedit");
                TextBox txtitem_description = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtitem_descriptionedit");
                TextBox txtitem_slnoedit = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtitem_slnoedit");
                TextBox txtitem_makeedit = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtitem_makeedit");

                DropDownList ddlbuildingedit = (DropDownList)grdVwTRData.Rows[e.RowIndex].FindControl("ddlbuildingedit");
                DropDownList ddlfloor = (DropDownList)grdVwTRData.Rows[e.RowIndex].FindControl("ddlflooredit");
                DropDownList ddlcell = (DropDownList)grdVwTRData.Rows[e.RowIndex].FindControl("ddlcelledit");
                TextBox txroom_noedit = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtroom_noedit");
                TextBox txtassigned_to_nameedit = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtassigned_to_nameedit");
                TextBox txtassigned_to_desig = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtassigned_to_desigedit");
                TextBox txt = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtitem_purchase_priceedit");
                TextBox txtitem_purchase_date = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtitem_purchase_dateedit");
                TextBox txtitem_install_date = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtitem_install_dateedit");

                DropDownList ddlunderwarrantyedit = (DropDownList)grdVwTRData.Rows[e.RowIndex].FindControl("ddlunderwarrantyedit");
                TextBox txtwarranty_start_datee = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtwarranty_start_datedit");
                TextBox txtwarranty_end_dateedit = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtwarranty_end_dateedit");
                DropDownList ddlunder_amcedit = (DropDownList)grdVwTRData.Rows[e.RowIndex].FindControl("ddlunder_amcedit");

                TextBox txamc_start_date = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txamc_start_datedit");
                TextBox txtamc_end_date = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtamc_end_dateedit");

                DropDownList ddllast_service_done_throughedit = (DropDownList)grdVwTRData.Rows[e.RowIndex].FindControl("ddllast_service_done_throughedit");
                TextBox txt_last_service_done_dateedit = (TextBox)grdVwTRData.Rows[e.RowIndex].FindControl("txtlast_service_done_dateedit");
                DropDownList ddlfunctional_statusedit = (DropDownList)grdVwTRData.Rows[e.RowIndex].FindControl("ddlfunctional_statusedit");



                // The hidden slno label identifies the row; DataTable.Select finds the cached row
                // whose slno equals this text.
                Label lblslidedit = (Label)grdVwTRData.Rows[e.RowIndex].FindControl("lblslidedit");
                DataTable dtBankAccuntInfo = null;
                dtBankAccuntInfo = (DataTable)ViewState["assetmastertable"];

                // If no cached row matches, delRow is empty. The first write below then throws,
                // the catch logs it, and the grid stays in edit mode.
                DataRow[] delRow = dtBankAccuntInfo.Select("slno='" + lblslidedit.Text.ToString().Trim() + "'");

                // Every field follows one rule: a blank value (or the date placeholder) leaves the
                // cached value as it was, so this editor cannot clear a field to empty.
                if (ddlitem_typeedit.SelectedItem.Text == "")
                {
                }
                else
                {
                    // Positions 1 to 23 assume the column order that "select *" returned from
                    // assets_master; any change to that order would write values into the wrong
                    // columns.
                    delRow[0][1] = ddlitem_typeedit.SelectedItem.Text;
                }

                if (txtitem_nameedit.Text == "")
                {
                }
                else
                {
                    // Apostrophes are removed from free text before it is cached, and Save escapes
                    // it again when building SQL.
                    delRow[0][2] = txtitem_nameedit.Text.Replace("'", "").Trim();
                }
                if (txtitem_description.Text == "")
                {
                }
                else
                {
                    delRow[0][3] = txtitem_description.Text.Replace("'", "").Trim();
                }
                if (txtitem_slnoedit.Text == "")
                {
                }
                else
                {
                    delRow[0][4] = txtitem_slnoedit.Text.Replace("'", "").Trim();
                }
                if (txtitem_makeedit.Text == "")
                {
                }
                else
                {
                    delRow[0][5] = txtitem_makeedit.Text.Replace("'", "").Trim();
                }
                if (ddlbuildingedit.SelectedItem.Text == "")
                {
                }
                else
                {
                    delRow[0][6] = ddlbuildingedit.SelectedItem.Text;
                }
                if (ddlfloor.SelectedItem.Text == "")
                {
                }
                else
                {
                    delRow[0][7] = ddlfloor.SelectedItem.Text;
                }
                if (ddlcell.SelectedItem.Text == "")
                {
                }
                else
                {
                    delRow[0][8] = ddlcell.SelectedItem.Text;
                }
                if (txroom_noedit.Text == "")
                {
                }
                else
                {
                    delRow[0][9] = txroom_noedit.Text.Replace("'", "").Trim();
                }
                if (txtassigned_to_nameedit.Text == "")
                {
                }
                else
                {
                    delRow[0][10] = txtassigned_to_nameedit.Text.Replace("'", "").Trim();
                }
                if (txtassigned_to_desig.Text == "")
                {
                }
                else
                {
                    delRow[0][11] = txtassigned_to_desig.Text.Replace("'", "").Trim();
                }
                if (txt.Text == "")
                {
                }
                else
                {
                    delRow[0][12] = txt.Text.Replace("'", "").Trim();
                }
                // Dates are converted by clsContant.convDate_yyymmdd2 into MySqlDateTime before
                // caching, and SaveAssetRegister later turns their text back into a SQL literal
                // with DatabaseDateTime2.
                if (txtitem_purchase_date.Text == ""||txtitem_purchase_date.Text=="dd/mm/yyyy")
                {
                }
                else
                {
                    MySql.Data.Types.MySqlDateTime objdateTime = new MySql.Data.Types.MySqlDateTime(clsContant.convDate_yyymmdd2(txtitem_purchase_date.Text));
                    delRow[0][13] = objdateTime;
                }
                if (txtitem_install_date.Text == ""||txtitem_install_date.Text=="dd/mm/yyyy")
                {
                }
                else
                {
                    MySql.Data.Types.MySqlDateTime objdateTime = new MySql.Data.Types.MySqlDateTime(clsContant.convDate_yyymmdd2(txtitem_install_date.Text));
                    delRow[0][14] = objdateTime;
                }
                if (ddlunderwarrantyedit.SelectedItem.Text == "")
                {
                }
                else
                {
                    delRow[0][15] = ddlunderwarrantyedit.SelectedItem.Text;
                }
                if (txtwarranty_start_datee.Text == ""||txtwarranty_start_datee.Text=="dd/mm/yyyy")
                {
                }
                else
                {
                    MySql.Data.Types.MySqlDateTime objdateTime = new MySql.Data.Types.MySqlDateTime(clsContant.convDate_yyymmdd2(txtwarranty_start_datee.Text));
                    delRow[0][16] = objdateTime;
                }
                if (txtwarranty_end_dateedit.Text == "" ||txtwarranty_end_dateedit.Text=="dd/mm/yyyy")
                {
                }
                else
                {
                    MySql.Data.Types.MySqlDateTime objdateTime = new MySql.Data.Types.MySqlDateTime(clsContant.convDate_yyymmdd2(txtwarranty_end_dateedit.Text));
                    delRow[0][17] = objdateTime;
                }
                if (ddlunder_amcedit.SelectedItem.Text == "")
                {
                }
                else
                {
                    delRow[0][18] = ddlunder_amcedit.SelectedItem.Text;
                }
                if (txamc_start_date.Text == "" ||txamc_start_date.Text=="dd/mm/yyyy")
                {
                }
                else
                {
                    MySql.Data.Types.MySqlDateTime objdateTime = new MySql.Data.Types.MySqlDateTime(clsContant.convDate_yyymmdd2(txamc_start_date.Text));
                    delRow[0][19] = objdateTime;
                }
                if (txtamc_end_date.Text == ""||txtamc_end_date.Text=="dd/mm/yyyy")
                {
                }
                else
                {
                    MySql.Data.Types.MySqlDateTime objdateTime = new MySql.Data.Types.MySqlDateTime(clsContant.convDate_yyymmdd2(txtamc_end_date.Text));
                    delRow[0][20] = objdateTime;
                }
                if (ddllast_service_done_throughedit.SelectedItem.Text == "")
                {
                }
                else
                {
                    delRow[0][21] = ddllast_service_done_throughedit.SelectedItem.Text;
                }
                if (txt_last_service_done_dateedit.Text == "" || txt_last_service_done_dateedit.Text == "dd/mm/yyyy")
                {
                }
                else
                {
                    MySql.Data.Types.MySqlDateTime objdateTime = new MySql.Data.Types.MySqlDateTime(clsContant.convDate_yyymmdd2(txt_last_service_done_dateedit.Text));
                    delRow[0][22] = objdateTime;
                }
                if (ddlfunctional_statusedit.SelectedItem.Text == "")
                {
                }
                else
                {
                    delRow[0][23] = ddlfunctional_statusedit.SelectedItem.Text;
                }


                
                // Edit mode is cleared and the changed table is put back into ViewState, so later
                // edits and Save see the change.
                grdVwTRData.EditIndex = -1;
                ViewState["assetmastertable"] = dtBankAccuntInfo;
                grdVwTRData.DataSource = dtBankAccuntInfo;
                grdVwTRData.DataBind();
                grdVwTRData.Columns[0].Visible = false;


            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

        }

        /// <summary>
        /// Writes each cached row back to assets_master, keyed by slno. Each row is sent as one
        /// UPDATE that sets all 23 editable columns, whether or not the user changed them.
        /// </summary>
        private void SaveAssetRegister(string strNwSlNo)
        {
            try
            {
                // Before Show has run, this ViewState entry is null; reading Rows then throws, the
                // error is logged and nothing is saved.
                DataTable dtTR = (DataTable)ViewState["assetmastertable"];
                int intid = 0;
                for (int i = 0; i < dtTR.Rows.Count; i++)
                {

                    //check if slno already registered
                    DataTable dtchk = objDataTransaction.SelectDataTable("select * from assets_master where item_slno='"+MySqlHelper.EscapeString(dtTR.Rows[i]["item_slno"].ToString())+"' and current_status='Y' and slno!='"+MySqlHelper.EscapeString(dtTR.Rows[i]["slno"].ToString())+"'");
                    // Stops at the first row whose item_slno is already used by another active row
                    // with a different slno. Rows earlier in the loop have already been passed to
                    // executeNonSelectSQL, and later rows are not sent.
                    if (dtchk.Rows.Count > 0)
                    {
                        // Both alerts use the key "alertMessage"; the return here means that only
                        // one of them is ever registered in a request.
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Asset already registered with the same serial no')", true);
                        return;
                    }

                    // Each column becomes NULL when the cached value is DBNull and a quoted
                    // literal otherwise. Text columns are escaped with MySqlHelper.EscapeString,
                    // and date columns are rebuilt as third-first-second text by
                    // DatabaseDateTime2.
                    string strsql = "update assets_master set item_type=" +
                                    ((dtTR.Rows[i]["item_type"].Equals(DBNull.Value)) ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[i]["item_type"].ToString()) + "'")
                                    + ",item_name=" + ((dtTR.Rows[i]["item_name"].Equals(DBNull.Value)) ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[i]["item_name"].ToString()) + "'")
                                    + ",item_description=" + ((dtTR.Rows[i]["item_description"].Equals(DBNull.Value)) ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[i]["item_description"].ToString()) + "'")
                                    + ",item_slno=" + ((dtTR.Rows[i]["item_slno"].Equals(DBNull.Value)) ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[i]["item_slno"].ToString()) + "'")
                                    + ",item_make=" + ((dtTR.Rows[i]["item_make"].Equals(DBNull.Value)) ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[i]["item_make"].ToString()) + "'")
                                    + ",building=" + ((dtTR.Rows[i]["building"].Equals(DBNull.Value)) ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[i]["building"].ToString()) + "'")
                                    + ",floor=" + ((dtTR.Rows[i]["floor"].Equals(DBNull.Value)) ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[i]["floor"].ToString()) + "'")
                                    + ",cell=" + ((dtTR.Rows[i]["cell"].Equals(DBNull.Value)) ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[i]["cell"].ToString()) + "'")
                                    + ",room_no=" + ((dtTR.Rows[i]["room_no"].Equals(DBNull.Value)) ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[i]["room_no"].ToString()) + "'")
                                    + ",assigned_to_name=" + ((dtTR.Rows[i]["assigned_to_name"].Equals(DBNull.Value)) ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[i]["assigned_to_name"].ToString()) + "'")
                                    + ",assigned_to_desig=" + ((dtTR.Rows[i]["assigned_to_desig"].Equals(DBNull.Value)) ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[i]["assigned_to_desig"].ToString()) + "'")
                                    + ",item_purchase_price=" + ((dtTR.Rows[i]["item_purchase_price"].Equals(DBNull.Value)) ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[i]["item_purchase_price"].ToString()) + "'")
                                    + ",item_purchase_date=" + ((dtTR.Rows[i]["item_purchase_date"].Equals(DBNull.Value)) ? "NULL" : "'" + DatabaseDateTime2(dtTR.Rows[i]["item_purchase_date"].ToString()) + "'")
                                    + ",item_install_date=" + ((dtTR.Rows[i]["item_install_date"].Equals(DBNull.Value)) ? "NULL" : "'" + DatabaseDateTime2(dtTR.Rows[i]["item_install_date"].ToString()) + "'")
                                    + ",under_warranty=" + ((dtTR.Rows[i]["under_warranty"].Equals(DBNull.Value)) ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[i]["under_warranty"].ToString()) + "'")
                                    + ",warranty_start_date=" + ((dtTR.Rows[i]["warranty_start_date"].Equals(DBNull.Value)) ? "NULL" : "'" + DatabaseDateTime2(dtTR.Rows[i]["warranty_start_date"].ToString()) + "'")
                                    + ",warranty_end_date=" + ((dtTR.Rows[i]["warranty_end_date"].Equals(DBNull.Value)) ? "NULL" : "'" + DatabaseDateTime2(dtTR.Rows[i]["warranty_end_date"].ToString()) + "'")
                                    + ",under_amc=" + ((dtTR.Rows[i]["under_amc"].Equals(DBNull.Value)) ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[i]["under_amc"].ToString()) + "'")
                                    + ",amc_start_date=" + ((dtTR.Rows[i]["amc_start_date"].Equals(DBNull.Value)) ? "NULL" : "'" + DatabaseDateTime2(dtTR.Rows[i]["amc_start_date"].ToString()) + "'")
                                    + ",amc_end_date=" + ((dtTR.Rows[i]["amc_end_date"].Equals(DBNull.Value)) ? "NULL" : "'" + DatabaseDateTime2(dtTR.Rows[i]["amc_end_date"].ToString()) + "'")
                                    + ",last_service_done_through=" + ((dtTR.Rows[i]["last_service_done_through"].Equals(DBNull.Value)) ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[i]["last_service_done_through"].ToString()) + "'")
                                    + ",last_service_done_date=" + ((dtTR.Rows[i]["last_service_done_date"].Equals(DBNull.Value)) ? "NULL" : "'" + DatabaseDateTime2(dtTR.Rows[i]["last_service_done_date"].ToString()) + "'")
                                    + ",functional_status=" + ((dtTR.Rows[i]["functional_status"].Equals(DBNull.Value)) ? "NULL" : "'" + MySqlHelper.EscapeString(dtTR.Rows[i]["functional_status"].ToString()) + "'")
                                   + " where slno='" + MySqlHelper.EscapeString(dtTR.Rows[i]["slno"].ToString()) + "'";
                    // Adds the number of affected rows reported by executeNonSelectSQL to intid
                    // for each row.
                    int Iresp = objDataTransaction.executeNonSelectSQL(strsql);
                    intid = intid + Iresp;

                }

                // Registered after the loop whatever the counts were. An exception inside the loop
                // skips it, and the catch only logs the error.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record saved Successfully')", true);

                
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        
    }
}
