/*
 * Lets a signed-in user find an existing ancillary work order through a chain of dropdowns (ULB,
 * dumpsite, name of work, tender ID, work order number), load that row into a form, edit the
 * issued flag, number, date, amount and completion timeline, and write the changes back. Each
 * loader clears its list, queries ancillary_workorder filtered by the selections above it, and
 * then calls the loader one level down, so one call refills every list below it. Sessions whose
 * name is not "Administrator" are filtered by their own session name as ulb_name and have the ULB
 * list locked. btnShow_Click fills the form from the row whose slno is the chosen work order's
 * value and shows the edit panel. btnSave_Click validates the input, updates that slno, and resets
 * the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using MySql.Data.MySqlClient;

namespace sybevan
{
    public partial class ancillaryworkorderedit : System.Web.UI.Page
    {

        #region Variable declaration

        //Global variables
        public String strGpId, strFileNm, strChildId, strChldCatg, strCategory;
        public String strCurVaccin = "", strCurCode = "";
        public String strChildNew;

        //Global variables
        private Int32 intFlag = 0;

        /// <summary>
        /// Every query on the page goes through this object. Page_Load calls createDbConnections on
        /// it before any loader or event handler runs, and the queries depend on that order.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

        /// <summary>
        /// Holds the row that btnShow_Click reads. A new page instance is built for each request,
        /// so the table lives only for that request. btnSave_Click reads the form controls, not
        /// this table.
        /// </summary>
        private DataTable dtworkorder;

        #endregion


        #region Page events

        //H All page events will be written below this line H/
        protected void Page_Load(object sender, EventArgs e)
        {
            // A Redirect with endResponse true stops the request, so no line below runs for a
            // session that has no name.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }

            // This runs on every request, including postbacks, because the dropdown and button
            // handlers run after Page_Load and query through the same object.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();

            // Only the first request builds the lists. On postbacks the lists keep their view
            // state, and the change handlers refill the levels below the changed one.
            if (!IsPostBack)
            {
                System.Web.HttpContext context = System.Web.HttpContext.Current;                
                clsContant.intTempSlNo = 1;

                // LoadULB must run first so that ddlULB has a selected item for the administrator
                // queries. LoadNameofthework and LoadTenderID already call the next loader, so the
                // lists below are refilled more than once here, and each refill ends with the same
                // result.
                LoadULB();
                LoadDumpsite();
                LoadNameofthework();
                LoadTenderID();
                LoadWorkOrderNo();

                // For non-administrators, this selects and locks the session's ULB and then runs
                // the whole chain of loaders again, filtered by that ULB.
                LockControls();
                SetZero();


                // Neither role branch has any statements, so the role does not change what the
                // page shows.
                if (Session["role"].ToString() == "Administrator")
                {

                }
                else if (Session["role"].ToString() == "CVC" || Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB" || Session["role"].ToString() == "CVCDISTRICT")
                {

                }               

                // The edit panel and the save button stay hidden until btnShow_Click has loaded a
                // row.
                divConsvData.Visible = false;
                btnSave.Visible = false;

            }
        }


        #endregion

        #region DropdownLoad

        /// <summary>
        /// Each item shows ulb_name and carries ulb_code as its value, and the first item is
        /// selected. With no rows, the list is left as it was. Any exception is logged, and the
        /// page still renders.
        /// </summary>
        private void LoadULB()
        {

            try
            {
                DataTable dtbl = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");

                List<ListItem> items = new List<ListItem>();

                if (dtbl.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();

                    for (Int32 i = 0; i < dtbl.Rows.Count; i++)
                    {
                        items.Add(new ListItem(dtbl.Rows[i]["ulb_name"].ToString(), dtbl.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(items.ToArray());
                    ddlULB.SelectedIndex = 0;

                }

            }
            catch (Exception exe)
            {
                clsLogWriter.writeEx(exe, this);
            }

        }

        /// <summary>
        /// Unlike the loaders below it, this method does not call the next loader, so every caller
        /// follows it with LoadNameofthework itself. Administrators are filtered by the text of the
        /// selected ULB. Everyone else is filtered by their session name, which is compared with
        /// ulb_name.
        /// </summary>
        private void LoadDumpsite()
        {

            try
            {

                DataTable dtbl;
                if (Session["name"].ToString() == "Administrator")
                {
                    dtbl = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by dumpsite_location_slno");
                }
                else
                {
                    dtbl = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' order by dumpsite_location_slno");
                }


                // When the query returns no rows, the list is not cleared, and any earlier
                // dumpsite entries remain.
                if (dtbl.Rows.Count > 0)
                {

                    List<ListItem> items = new List<ListItem>();
                    List<ListItem> items1 = new List<ListItem>();

                    if (dtbl.Rows.Count > 0)
                    {
                        ddlDumpsite.Items.Clear();

                        for (Int32 i = 0; i < dtbl.Rows.Count; i++)
                        {
                            // Each item's value is dumpsite_location_slno, but the queries further
                            // down filter on the dumpsite text, not on this value.
                            items.Add(new ListItem(dtbl.Rows[i]["dumpsite_location"].ToString(), dtbl.Rows[i]["dumpsite_location_slno"].ToString()));
                        }
                        ddlDumpsite.Items.AddRange(items.ToArray());
                        ddlDumpsite.SelectedIndex = 0;
                    }


                }

            }
            catch (Exception exe)
            {
                clsLogWriter.writeEx(exe, this);
            }

        }
               

        /// <summary>
        /// Administrators return at once, so the ULB list stays enabled and nothing is reloaded.
        /// Other users are matched to the ulb_master row whose ulb_name equals their session name.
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

                DataTable dtbls = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");

                if (dtbls.Rows.Count > 0)
                {
                    // FindByText needs an exact match with the trimmed ulb_name. If nothing
                    // matches, the current selection is kept, but the list is still disabled
                    // below.
                    ListItem cdst = ddlULB.Items.FindByText(dtbls.Rows[0]["ulb_name"].ToString().Trim());
                    if (cdst != null)
                    {
                        ddlULB.ClearSelection();
                        cdst.Selected = true;
                    }
                    ddlULB.Enabled = false;

                    // The ULB selection has just changed, so every dependent list is rebuilt from
                    // it.
                    LoadDumpsite();
                    LoadNameofthework();
                    LoadTenderID();
                    LoadWorkOrderNo();
                }

            }
            catch (Exception exe)
            {
                clsLogWriter.writeEx(exe, this);
            }
        }

        /// <summary>
        /// The dumpsite list is cleared before the query, so it ends up empty when the query fails
        /// or when a non-administrator reaches the early return.
        /// </summary>
        protected void ddlULB_SelectedIndexChanged(Object sender, System.EventArgs e)
        {
            try
            {
                ddlDumpsite.Items.Clear();
                DataTable dtbl;

                if (Session["name"].ToString() == "Administrator")
                {
                    dtbl = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by dumpsite_location_slno");
                }
                else
                {
                    // For non-administrators this returns straight away, leaving the dumpsite list
                    // empty and the lists below it unchanged. LockControls normally keeps the ULB
                    // list disabled for these users.
                    return;
                }


                if (dtbl.Rows.Count > 0)
                {

                    List<ListItem> items = new List<ListItem>();
                    List<ListItem> items1 = new List<ListItem>();

                    if (dtbl.Rows.Count > 0)
                    {

                        for (Int32 i = 0; i < dtbl.Rows.Count; i++)
                        {
                            items.Add(new ListItem(dtbl.Rows[i]["dumpsite_location"].ToString(), dtbl.Rows[i]["dumpsite_location_slno"].ToString()));
                        }
                        ddlDumpsite.Items.AddRange(items.ToArray());
                        ddlDumpsite.SelectedIndex = 0;
                    }

                }

            }
            catch (Exception exe)
            {
                clsLogWriter.writeEx(exe, this);
            }

            // This call sits outside the try block, so the lower lists are refilled even after a
            // logged exception. With an empty dumpsite list, they are all cleared.
            LoadNameofthework();
        }
        /// <summary>
        /// If there are no dumpsites, this list stays empty, and LoadTenderID then clears the
        /// tender and work order lists as well. Each item's value is nameofthe_work_slno, and the
        /// next two queries filter on that value.
        /// </summary>
        private void LoadNameofthework()
        {

            try
            {
                ddlNamoftheWork.Items.Clear();
                if (ddlDumpsite.Items.Count > 0)
                {
                    DataTable dtbl;

                    if (Session["name"].ToString() == "Administrator")
                    {
                        dtbl = objDataTransaction.SelectDataTable("select distinct nameofthe_work,nameofthe_work_slno from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' order by nameofthe_work");
                    }
                    else
                    {
                        dtbl = objDataTransaction.SelectDataTable("select distinct nameofthe_work,nameofthe_work_slno from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' order by nameofthe_work");
                    }

                    if (dtbl.Rows.Count > 0)
                    {

                        List<ListItem> items = new List<ListItem>();
                        List<ListItem> items1 = new List<ListItem>();

                        if (dtbl.Rows.Count > 0)
                        {

                            for (Int32 i = 0; i < dtbl.Rows.Count; i++)
                            {
                                items.Add(new ListItem(dtbl.Rows[i]["nameofthe_work"].ToString(), dtbl.Rows[i]["nameofthe_work_slno"].ToString()));
                            }
                            ddlNamoftheWork.Items.AddRange(items.ToArray());
                            ddlNamoftheWork.SelectedIndex = 0;


                        }

                    }
                }
            }
            catch (Exception exe)
            {
                clsLogWriter.writeEx(exe, this);
            }

            // Calling this continues the chain, so a single change of dumpsite refreshes the
            // tender IDs and work order numbers.
            LoadTenderID();
        }

        protected void ddlDumpsite_SelectedIndexChanged(Object sender, System.EventArgs e)
        {
            LoadNameofthework();
        }
        /// <summary>
        /// This query does not use distinct, so each matching row adds its own item, and the same
        /// tender_id can appear more than once with different tender_id_slno values.
        /// </summary>
        private void LoadTenderID()
        {

            try
            {
                ddlTenderID.Items.Clear();
                if (ddlNamoftheWork.Items.Count > 0)
                {
                    DataTable dtbl;

                    if (Session["name"].ToString() == "Administrator")
                    {
                        // The name of work is matched by the selected value (its slno), while the
                        // ULB and dumpsite are matched by their display text.
                        dtbl = objDataTransaction.SelectDataTable("select tender_id,tender_id_slno from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno='" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' order by tender_id");
                    }
                    else
                    {
                        dtbl = objDataTransaction.SelectDataTable("select tender_id,tender_id_slno from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno='" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' order by tender_id");
                    }


                    if (dtbl.Rows.Count > 0)
                    {

                        List<ListItem> items = new List<ListItem>();
                        List<ListItem> items1 = new List<ListItem>();

                        if (dtbl.Rows.Count > 0)
                        {

                            for (Int32 i = 0; i < dtbl.Rows.Count; i++)
                            {
                                items.Add(new ListItem(dtbl.Rows[i]["tender_id"].ToString(), dtbl.Rows[i]["tender_id_slno"].ToString()));
                            }
                            ddlTenderID.Items.AddRange(items.ToArray());
                            ddlTenderID.SelectedIndex = 0;


                        }

                    }
                }
            }
            catch (Exception exe)
            {
                clsLogWriter.writeEx(exe, this);
            }

            // Work order numbers are always reloaded, even when the tender list ends up empty, so
            // they never refer to an old tender.
            LoadWorkOrderNo();
        }

        protected void ddlNamoftheWork_SelectedIndexChanged(Object sender, System.EventArgs e)
        {
            LoadTenderID();
        }

        /// <summary>
        /// This is the last loader in the chain. Each item's value is the row's slno, which
        /// btnShow_Click looks up and btnSave_Click updates through txtSlno.
        /// </summary>
        private void LoadWorkOrderNo()
        {

            try
            {
                ddlworkorderno.Items.Clear();
                if (ddlTenderID.Items.Count > 0)
                {
                    DataTable dtbl;

                    if (Session["name"].ToString() == "Administrator")
                    {
                        // The tender is matched by its text, tender_id, not by the tender_id_slno
                        // value stored on the item.
                        dtbl = objDataTransaction.SelectDataTable("select workorder_no,slno from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno='" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' and tender_id='" + MySqlHelper.EscapeString(ddlTenderID.SelectedItem.Text.Trim()) + "' order by workorder_no");
                    }
                    else
                    {
                        dtbl = objDataTransaction.SelectDataTable("select workorder_no,slno from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno='" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' and tender_id='" + MySqlHelper.EscapeString(ddlTenderID.SelectedItem.Text.Trim()) + "' order by workorder_no");
                    }


                    if (dtbl.Rows.Count > 0)
                    {

                        List<ListItem> items = new List<ListItem>();
                        List<ListItem> items1 = new List<ListItem>();

                        if (dtbl.Rows.Count > 0)
                        {

                            for (Int32 i = 0; i < dtbl.Rows.Count; i++)
                            {
                                items.Add(new ListItem(dtbl.Rows[i]["workorder_no"].ToString(), dtbl.Rows[i]["slno"].ToString()));
                            }
                            ddlworkorderno.Items.AddRange(items.ToArray());
                            ddlworkorderno.SelectedIndex = 0;

                        }

                    }
                }
            }
            catch (Exception exe)
            {
                clsLogWriter.writeEx(exe, this);
            }

        }

        protected void ddlTenderID_SelectedIndexChanged(Object sender, EventArgs e)
        {
            LoadWorkOrderNo();
        }

        /// <summary>
        /// This resets the edit form to its defaults. The work order date defaults to today in
        /// India Standard Time, formatted as dd/MM/yyyy.
        /// </summary>
        private void SetZero()
        {
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            // UtcNow is converted with a fixed +5:30 offset, so 20:00 UTC becomes 01:30 IST on the
            // next day, and the default date moves forward one day.
            String strCurrentDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy");
            txtworkorderdate.Text = strCurrentDate;

            // btnSave_Click updates the row whose slno is in this box. Clearing it detaches the
            // form from the row loaded before.
            txtSlno.Text = "";
            ddlworkorderissued.SelectedIndex = 0;
            txtworkorderno.Text = "";
            // btnSave_Click treats "0" as a missing amount, so the user has to type a real amount
            // before a save is accepted.
            txtworkorderamt.Text = "0";
            txttimelineworkcmpldate.Text = "";

        }

        #endregion


        #region Logout

        //H All button events should run below this line. H/
        protected void linkLogout_Click(object sender, System.EventArgs e)
        {

            try
            {
                // SignOut removes the forms-authentication ticket. The session keys are cleared
                // before Abandon so that nothing later in this request can still read them.
                FormsAuthentication.SignOut();
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();
                // A redirect with true ends the response by raising ThreadAbortException. The
                // catch below also receives it and logs it, and the runtime then raises it again.
                Response.Redirect("~/Account/Login.aspx", true);
            }
            catch (Exception exe)
            {
                clsLogWriter.writeEx(exe, this);
            }

        }


        #endregion


        #region Previouspagelink


        protected void linkPreviousPage_Click(object sender, System.EventArgs e)
        {
            try
            {
                System.Web.HttpContext context = System.Web.HttpContext.Current;                
                // Passing false lets the request finish normally, so no ThreadAbortException
                // reaches the catch.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception exe)
            {
                clsLogWriter.writeEx(exe, this);
            }
        }



        #endregion


        #region Followup Functions


        /// <summary>
        /// This reads fixed positions: characters 6 to 9 as the year, 3 and 4 as the middle part, 0
        /// and 1 as the first part. "DD/MM/YYYY" becomes "YYYY/MM/DD". A string shorter than ten
        /// characters throws, the error is logged, and the input is returned unchanged.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {

                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception eX)
            {
                clsLogWriter.writeEx(eX, this);
                return strValue;
            }

        }



        /// <summary>
        /// The value is split on '/', the first two parts are padded to two digits, only the first
        /// four characters of the third part are kept (which drops any time), and the first two
        /// parts swap places. "3/7/YYYY 10:00:00" becomes "07/03/YYYY". With fewer than three
        /// parts, the original string is returned.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            // ToString runs before the try block, so a null argument raises an exception to the
            // caller instead of being caught.
            String strLocalDateTime = strDateTime.ToString();
            try
            {
                String[] b1 = strLocalDateTime.Split('/');
                if (b1[0].Length == 1)
                {
                    b1[0] = "0" + b1[0];
                }
                if (b1[1].Length == 1)
                {
                    b1[1] = "0" + b1[1];
                }
                b1[2] = b1[2].Substring(0, 4);
                strLocalDateTime = b1[1] + '/' + b1[0] + '/' + b1[2];


                return strLocalDateTime;
            }
            catch (Exception)
            {                
                return strLocalDateTime;
            }
        }

        /// <summary>
        /// The parsing matches LocalDateTime, but the output is year first, separated by hyphens,
        /// keeping the input's part order. "3/7/YYYY" becomes "YYYY-03-07", which treats the first
        /// part as the month.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            String strLocalDateTime = strDateTime.ToString();
            try
            {
                String[] b1 = strLocalDateTime.Split('/');
                if (b1[0].Length == 1)
                {
                    b1[0] = "0" + b1[0];
                }
                if (b1[1].Length == 1)
                {
                    b1[1] = "0" + b1[1];
                }
                b1[2] = b1[2].Substring(0, 4);
                strLocalDateTime = b1[2] + '-' + b1[0] + '-' + b1[1];


                return strLocalDateTime;
            }
            catch (Exception)
            {
                return strLocalDateTime;
            }
        }


        #endregion



        #region user defined functions

        /// <summary>
        /// The checks run in this order: duplicate number, then mandatory fields, then the update.
        /// Each check that fails shows an alert and returns before the reset at the end, so the
        /// user keeps what they typed.
        /// </summary>
        protected void btnSave_Click(object sender, System.EventArgs e)
        {
            try
            {

                // The duplicate check runs only when the number differs from the one shown in the
                // dropdown, so saving a row with its own number is allowed. The lookup covers
                // every row, whatever its ULB.
                if (ddlworkorderno.SelectedItem.Text.ToString().Trim() != txtworkorderno.Text.Trim())
                {
                    String strsqlstafftbl = "select * from ancillary_workorder where workorder_no='" + MySqlHelper.EscapeString(txtworkorderno.Text.Trim()) + "'";
                    DataTable table1 = objDataTransaction.SelectDataTable(strsqlstafftbl);

                    if (table1.Rows.Count > 0)
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Work Order No. already exist')", true);
                        return;
                    }
                }

                // An amount of exactly "0", which SetZero puts in the box, counts as missing, just
                // like an empty box.
                if (txtworkorderno.Text.Trim() == "" || txtworkorderamt.Text.Trim() == ""|| txtworkorderamt.Text.Trim() == "0"|| txtworkorderdate.Text.Trim() == "")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }
                
                DataTable dtable = new DataTable();
                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // upd_dt is stamped in India Standard Time, in the yyyy-MM-dd HH:mm:ss form.
                String INDIANTIME = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");

                // An empty field is written as NULL. A date box that still holds the "dd/mm/yyyy"
                // placeholder also counts as empty. Dates are converted with convDate_yyymmdd
                // before they are quoted. For non-administrators the WHERE clause also requires
                // their ULB name, so they can only change their own ULB's rows.
                String strsqlfacility = "update ancillary_workorder set workorder_issued=" + (ddlworkorderissued.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(ddlworkorderissued.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "'") + ","
                                                                   + "workorder_no=" + (txtworkorderno.Text.Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(txtworkorderno.Text.Replace("'", "").Trim()) + "'") + ","
                                                                   + "workorder_dt=" + ((txtworkorderdate.Text.Equals("") || txtworkorderdate.Text == "dd/mm/yyyy") ? "NULL" : "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtworkorderdate.Text)) + "'") + ","
                                                                   + "workorder_amt=" + (txtworkorderamt.Text.Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(txtworkorderamt.Text.Replace("'", "").Trim()) + "'") + ","
                                                                   + "timeline_workcmpltd=" + ((txttimelineworkcmpldate.Text.Equals("") || txttimelineworkcmpldate.Text == "dd/mm/yyyy") ? "NULL" : "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txttimelineworkcmpldate.Text)) + "'") + ","
                                                                   + "upd_dt='" + INDIANTIME
                                                                   + "' where slno='" + MySqlHelper.EscapeString(txtSlno.Text.ToString().Trim()) + "'"
                                                                   + (Session["name"].ToString() == "Administrator" ? "" : " and ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                


                // The result is the number of affected rows. It is 0 when txtSlno matches no row,
                // or when the row belongs to another ULB for a non-administrator session.
                Int32 intResult = objDataTransaction.executeNonSelectSQL(strsqlfacility);


                if (intResult > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record updated successfully')", true);
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }
                
            }
            catch (Exception exe)
            {
                // On an exception the method returns before the reset, so the form and the panel
                // stay as they were, together with the failure alert.
                clsLogWriter.writeEx(exe, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }

            // This runs after both the success alert and the "not saved" alert. For
            // non-administrators, LockControls reloads the lists so that a changed work order
            // number appears. For administrators it returns at once, and the lists are not
            // refilled.
            LockControls();
            SetZero();
            divConsvData.Visible = false;
            btnSave.Visible = false;                      

        }

        protected void setCalculation(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The row is read by the slno stored as the selected work order's value. When no row
        /// matches, the form and the panel keep their current state.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {

            dtworkorder = objDataTransaction.SelectDataTable("select * from ancillary_workorder where slno='" + MySqlHelper.EscapeString(ddlworkorderno.SelectedValue.ToString().Trim()) + "'");

            if (dtworkorder.Rows.Count > 0)
            {

                // Resetting first means that a column stored as NULL shows its default value
                // instead of a value left over from the row shown before.
                SetZero();

                if (dtworkorder.Rows[0]["slno"] != DBNull.Value)
                {
                    txtSlno.Text = dtworkorder.Rows[0]["slno"].ToString();
                }
                

                if (dtworkorder.Rows[0]["workorder_issued"] != DBNull.Value)
                {
                    // Setting Text on a DropDownList selects the item whose value equals the
                    // stored text. If no item has that value, an exception is raised.
                    ddlworkorderissued.Text = dtworkorder.Rows[0]["workorder_issued"].ToString();
                }

                if (dtworkorder.Rows[0]["workorder_no"] != DBNull.Value)
                {
                    txtworkorderno.Text = dtworkorder.Rows[0]["workorder_no"].ToString();
                }

                if (dtworkorder.Rows[0]["workorder_dt"] != DBNull.Value)
                {
                    // The stored date is converted for display by clsContant.convertDate2, and
                    // btnSave_Click converts it back with convDate_yyymmdd.
                    txtworkorderdate.Text = clsContant.convertDate2(dtworkorder.Rows[0]["workorder_dt"].ToString());
                }

                if (dtworkorder.Rows[0]["workorder_amt"] != DBNull.Value)
                {
                    txtworkorderamt.Text = dtworkorder.Rows[0]["workorder_amt"].ToString();
                }

                if (dtworkorder.Rows[0]["timeline_workcmpltd"] != DBNull.Value)
                {
                    txttimelineworkcmpldate.Text = clsContant.convertDate2(dtworkorder.Rows[0]["timeline_workcmpltd"].ToString());
                }        
                

                // The panel and the save button are shown only when a row was found, so a save
                // always follows a successful load in the same page state.
                divConsvData.Visible = true;
                btnSave.Visible = true;



            }

        }

        #endregion

    }
}
