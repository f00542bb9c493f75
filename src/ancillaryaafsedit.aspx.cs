/*
 * Edits the approval fields (issued status, memo number, memo date and amount) of one existing row
 * in ancillary_aafs through a chain of dropdowns: ULB, then dumpsite location, then name of the
 * work, which in turn fills the vetted amount and the list of memo numbers. Each level queries
 * ancillary_aafs using the text selected at the levels above, so a change at one level must be
 * followed by reloading every level below it. When the session name is not "Administrator", the
 * session name is used as the ULB name, and the ULB dropdown is pinned to it and disabled. Show
 * copies the chosen row into a hidden edit panel. Save validates the edits, updates that row by
 * its slno and then resets the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MySql.Data.MySqlClient;
namespace sybevan
{
    public partial class ancillaryaafsedit : System.Web.UI.Page
    {
        /// <summary>
        /// One connection helper per page instance; Page_Load calls createDbConnections on it
        /// before any query runs.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        public String strCurVaccin = "";
        public String strCurCode = "";
        public String strGpId = "";
        public String strFileNm = "";
        public String strChildId = "";
        public String strChldCatg = "", strCategory = "";
        public String strChildNew = "";
        int intFlag = 0;
   



        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect with endResponse true stops the request here, so Session["name"] is never
            // null on the lines below.
            if (Session["name"] == null)
            {
                // redirect to the login page if there is no session
                Response.Redirect("~/Account/Login.aspx", true);
            }
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            // On postbacks the dropdowns keep their view state, and only the change handlers
            // reload the levels below a changed one.
            if (!IsPostBack)
            {
                clsContant.intTempSlNo = 1;
                // The order matters: each loader reads SelectedItem of the dropdowns filled before
                // it. LockControls may then reselect the ULB and reload the chain, and SetZero
                // hides the editor until Show is clicked.
                LoadULB();
                LoadDumpsite();
                LoadNameofthework();
                LoadVettedAmount();
                LoadWorkOrderMemoNo();
                LockControls();
                SetZero();
                if (Session["role"].ToString() == "Administrator")
                {
                   
                }
                else if (Session["role"].ToString() == "SUDAAdministrator" || Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB" || Session["role"].ToString() == "CVCDISTRICT")
                {
                    
                }
            }
    

        }

        private DataTable dtaafs;
        private void LoadULB()
        {
            try
            {


                // ulb_name is the item text and ulb_code the value; later queries filter
                // ancillary_aafs by the text, not the code.
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");

                List<System.Web.UI.WebControls.ListItem> items = new List<System.Web.UI.WebControls.ListItem>();

                // With no rows the dropdown keeps its existing items and selection.
                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(items.ToArray());
                    ddlULB.SelectedIndex = 0;
                   
                }



            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
        }

        private void LoadDumpsite()
        {
            try
            {


                DataTable dt;
                // This compares the session name, not the role, with "Administrator"; every other
                // name is taken as a ULB name in ancillary_aafs.
                if (Session["name"].ToString() == "Administrator")
                {
                    dt = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_aafs where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by dumpsite_location_slno");
                   
                }
                else
                {
                    dt = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_aafs where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' order by dumpsite_location_slno");
                
                }

                // The list is cleared only when rows were found, so an empty result leaves the
                // previous dumpsite items in place.
                if (dt.Rows.Count > 0)
                {


                    List<System.Web.UI.WebControls.ListItem> items = new List<System.Web.UI.WebControls.ListItem>();
                    List<System.Web.UI.WebControls.ListItem> itemsPhc = new List<System.Web.UI.WebControls.ListItem>();
                    if (dt.Rows.Count > 0)

                    {
                        ddlDumpsite.Items.Clear();
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            // The text is the location, which LoadNameofthework and
                            // LoadWorkOrderMemoNo filter on; the serial number is only the item
                            // value.
                            items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i]["dumpsite_location"].ToString(), dt.Rows[i]["dumpsite_location_slno"].ToString()));
                        }
                        ddlDumpsite.Items.AddRange(items.ToArray());
                        ddlDumpsite.SelectedIndex = 0;
                    }
                }



            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
        }

        private void LockControls()
        {
            try
            {
                // Re-enabled on every call so the Administrator keeps a selectable ULB list; other
                // names disable it below.
                ddlULB.Enabled = true;
                if (Session["name"].ToString() != "Administrator")
                {
                    // Looks up the ULB whose name equals the session name, so the page can
                    // preselect it in the list LoadULB filled.
                    DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                    if (dt.Rows.Count > 0)
                    {


                        // FindByText returns null if the ULB is not in the list; the selection is
                        // then left as it is, but the list is still disabled and the chain is
                        // still reloaded.
                        ListItem lItemop = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                        if (lItemop != null)
                        {
                            ddlULB.ClearSelection();
                            lItemop.Selected = true;
                        }

                        ddlULB.Enabled = false;
                        // The chain is reloaded because the ULB selection may have just changed,
                        // and lists loaded earlier would then belong to another ULB.
                        LoadDumpsite();
                        LoadNameofthework();
                        LoadVettedAmount();
                        LoadWorkOrderMemoNo();


                    }
                }
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
        }

        /// <summary>
        /// Reloads the dumpsite list for the newly chosen ULB, then the lower levels through
        /// LoadNameofthework.
        /// </summary>
        protected void ddlULB_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                DataTable dt;
                if (Session["name"].ToString() == "Administrator")
                {
                    dt = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_aafs where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by dumpsite_location_slno");
                    
                }

                else
                {
                    // For any other name the ULB is fixed by LockControls and the dropdown is
                    // disabled, so nothing is reloaded.
                    return;
                }
                // Unlike LoadDumpsite, the list is cleared before the row check, so a ULB with no
                // dumpsites ends with an empty list.
                ddlDumpsite.Items.Clear();
                if (dt.Rows.Count > 0)
                {


                    List<System.Web.UI.WebControls.ListItem> items = new List<System.Web.UI.WebControls.ListItem>();
                    List<System.Web.UI.WebControls.ListItem> itemsPhc = new List<System.Web.UI.WebControls.ListItem>();
                    if (dt.Rows.Count > 0)

                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i]["dumpsite_location"].ToString(), dt.Rows[i]["dumpsite_location_slno"].ToString()));
                        }
                        ddlDumpsite.Items.AddRange(items.ToArray());
                        ddlDumpsite.SelectedIndex = 0;
                    }
                }
                LoadNameofthework();
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }


        }

        /// <summary>
        /// Fills the work-name list for the selected ULB and dumpsite, then always refreshes the
        /// vetted amount and memo numbers that depend on it.
        /// </summary>
        private void LoadNameofthework()
        {
            try
            {


                // Cleared first, so an empty result or a failed query leaves no stale work names
                // behind.
                ddlNamoftheWork.Items.Clear();
                DataTable dt;
                if (Session["name"].ToString() == "Administrator")
                {
                    // An empty dumpsite list has no SelectedItem, so the exception from building
                    // this query is logged and the work list stays empty.
                    dt = objDataTransaction.SelectDataTable("select distinct nameofthe_work,nameofthe_work_slno from ancillary_aafs where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' order by nameofthe_work");
                }
                else
                {
                    dt = objDataTransaction.SelectDataTable("select distinct nameofthe_work,nameofthe_work_slno from ancillary_aafs where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' order by nameofthe_work");
                   
                }
                if (dt.Rows.Count > 0)
                {


                    List<System.Web.UI.WebControls.ListItem> items = new List<System.Web.UI.WebControls.ListItem>();
                    List<System.Web.UI.WebControls.ListItem> itemsPhc = new List<System.Web.UI.WebControls.ListItem>();
                    if (dt.Rows.Count > 0)

                    {

                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i]["nameofthe_work"].ToString(), dt.Rows[i]["nameofthe_work_slno"].ToString()));
                        }
                        ddlNamoftheWork.Items.AddRange(items.ToArray());
                        ddlNamoftheWork.SelectedIndex = 0;
                    }
                }



            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
            // These run after the try/catch, so they still run, and clear their own controls, even
            // when the work-name query fails.
            LoadVettedAmount();
            LoadWorkOrderMemoNo();
        }

        protected void ddlDumpsite_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadNameofthework();
        }

        /// <summary>
        /// Shows the estimated vetted amount for the selected ULB and work name as read-only
        /// context; it is never written back by Save.
        /// </summary>
        private void LoadVettedAmount()
        {
            try
            {
                // Cleared first so a work with no row shows an empty amount, not the previous
                // work's amount.
                txtVettedAmt.Text = "";

                DataTable dt;
                if (Session["name"].ToString() == "Administrator")
                {
                    dt = objDataTransaction.SelectDataTable("select estmt_vetted_amt from ancillary_aafs where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' and nameofthe_work='" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedItem.ToString().Trim()) + "'");
                    
                }
                else
                {
                    dt = objDataTransaction.SelectDataTable("select estmt_vetted_amt from ancillary_aafs where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' and nameofthe_work='" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedItem.ToString().Trim()) + "'");
                    
                }

                if (dt.Rows.Count > 0)
                {
                    // Only the first row is used when several rows share the same ULB and work
                    // name.
                    txtVettedAmt.Text = dt.Rows[0]["estmt_vetted_amt"].ToString();
                    
                }
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
        }
        /// <summary>
        /// Lists the memo numbers recorded for the selected ULB, dumpsite and work.
        /// </summary>
        private void LoadWorkOrderMemoNo()
        {
            try
            {
                ddlaafsmemono.Items.Clear();
                DataTable dt;
                if (Session["name"].ToString() == "Administrator")
                {
                    dt = objDataTransaction.SelectDataTable("select distinct aafs_no,slno from ancillary_aafs where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.Text.Trim()) + "' and nameofthe_work='" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedItem.ToString().Trim()) + "'");
                }
                else
                {
                    dt = objDataTransaction.SelectDataTable("select distinct aafs_no,slno from ancillary_aafs where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.Text.Trim()) + "' and nameofthe_work='" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedItem.ToString().Trim()) + "'");

                }
                if (dt.Rows.Count > 0)
                {


                    List<System.Web.UI.WebControls.ListItem> items = new List<System.Web.UI.WebControls.ListItem>();
                    List<System.Web.UI.WebControls.ListItem> itemsPhc = new List<System.Web.UI.WebControls.ListItem>();
                    if (dt.Rows.Count > 0)

                    {

                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            // The item value is the row's slno, which btnShow_Click uses as the
                            // key to load a single record.
                            items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i]["aafs_no"].ToString(), dt.Rows[i]["slno"].ToString()));
                        }
                        ddlaafsmemono.Items.AddRange(items.ToArray());
                        ddlaafsmemono.SelectedIndex = 0;
                    }
                }



            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
        }
        protected void ddlNamoftheWork_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadVettedAmount();
            LoadWorkOrderMemoNo();
        }

        /// <summary>
        /// Resets the editor to its defaults and hides it, so Save cannot be clicked until Show has
        /// loaded a record.
        /// </summary>
        private void SetZero()
        {
            // The default memo date is today's date in India Standard Time, formatted dd/MM/yyyy
            // to match what Save converts.
            TimeZoneInfo istZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string strTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, istZone).ToString("dd/MM/yyyy");
            txtaafsmemodate.Text = strTime;
            ddlaafsissued.SelectedIndex = 0;
            
            txtaafsmemono.Text = "";
            // An amount of "0" is rejected by btnSave_Click as missing, so a new value must be
            // entered before saving.
            txtaafsamt.Text = "0";
            // txtslno holds the key of the loaded row; Save's WHERE clause depends on it being
            // filled by Show.
            txtslno.Text = "";
            

            divConsvData.Visible = false;
            btnSave.Visible = false;
        }

        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                FormsAuthentication.SignOut();

                // The keys are cleared before Abandon so later code in this request already sees
                // no user.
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
               
                // endResponse false lets the request finish normally, so no ThreadAbortException
                // reaches the catch.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
        }

        /// <summary>
        /// Reorders a string laid out as dd/MM/yyyy by character position into yyyy/MM/dd, taking
        /// four characters from index 6, then two from 3, then two from 0.
        /// </summary>
        public String ConvertDateValue_MM_DD_YYYY(String strValue)
        {
            try
            {
                strValue = strValue.Substring(6, 4) + "/"
                        + strValue.Substring(3, 2) + "/"
                        + strValue.Substring(0, 2);

                return strValue;
            }
            catch (Exception exc)
            {
                // A string shorter than ten characters makes Substring throw; the error is logged
                // and the input comes back unchanged.
                clsLogWriter.writeEx(exc, this);
                return strValue;
            }

        }

        /// <summary>
        /// Turns a month-first value such as "3/7/yyyy hh:mm:ss" into day-first "07/03/yyyy": it
        /// splits on '/', pads the first two parts to two digits, keeps the first four characters
        /// of the year part to drop any time, then swaps the first two parts.
        /// </summary>
        protected String LocalDateTime(Object strDateTime)
        {
            String sDate;
            sDate = strDateTime.ToString();

            try
            {
                String[] strValue ;
                strValue = sDate.Split('/');

                if (strValue[0].Length == 1)
                {
                    strValue[0] = "0" + strValue[0];
                }
                if (strValue[1].Length == 1)
                {
                    strValue[1] = "0" + strValue[1];
                }
                strValue[2] = strValue[2].Substring(0, 4);
                sDate = strValue[1] + "/"
                    + strValue[0] + "/"
                    + strValue[2];
                return sDate;
            }
            catch (Exception)
            {
                // Input with fewer than three '/' parts, or a year part shorter than four
                // characters, throws inside the try and comes back as the original text.
                return sDate;
            }
        }
        /// <summary>
        /// Same split and padding as LocalDateTime, but reassembled as year-month-day with dashes,
        /// so "3/7/yyyy ..." becomes "yyyy-03-07".
        /// </summary>
        protected String DatabaseDateTime(Object strDateTime)
        {
            String sDate;
            sDate = strDateTime.ToString();
            try
            {
                String[] strValue;
                strValue = sDate.Split('/');

                if (strValue[0].Length == 1)
                {
                    strValue[0] = "0" + strValue[0];
                }
                if (strValue[1].Length == 1)
                {
                    strValue[1] = "0" + strValue[1];
                }
                strValue[2] = strValue[2].Substring(0, 4);
                sDate = strValue[2] + "-"
                    + strValue[0] + "-"
                    + strValue[1];
                return sDate;
            }
            catch (Exception)
            {
                return sDate;
            }
        }

    

        protected void btnSave_Click(object sender, EventArgs e)
        {
           
            

            
            try
            {

                string strSQL;
                DataTable dtvalid;

                // Blocks editing when a tender already references this work with the memo number
                // currently stored on the row, since the dropdown shows the stored number, not the
                // edited one.
                strSQL = "select * from ancillary_tenders where nameofthe_work='" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedItem.Text.Trim()) + "' and aafs_no='" + MySqlHelper.EscapeString(ddlaafsmemono.SelectedItem.Text.Trim()) + "'";
                dtvalid = objDataTransaction.SelectDataTable(strSQL);

                if (dtvalid.Rows.Count > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('AA&FS already exist in Tender')", true);
                    return;
                }

                // The duplicate check runs only when the memo number was changed; an unchanged
                // number would always match its own row.
                if (ddlaafsmemono.SelectedItem.Text.Trim() != txtaafsmemono.Text.Trim())
                {
                    strSQL = "select * from ancillary_aafs where nameofthe_work='" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedItem.Text.Trim()) + "' and aafs_no='" + MySqlHelper.EscapeString(txtaafsmemono.Text.Trim()) + "'";
                    dtvalid = objDataTransaction.SelectDataTable(strSQL);

                    if (dtvalid.Rows.Count > 0)
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Work already exist in AA&FS')", true);
                        return;

                    }
                }
                // These checks come after the database checks, and every early return skips the
                // reset below, so the user's entries stay on screen.
                if (txtaafsamt.Text.Trim() == "" || txtaafsamt.Text.Trim() == "0" || txtaafsmemono.Text.Trim()=="" || txtaafsmemodate.Text.Trim()=="")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }

                    DataTable dt = new DataTable();

                TimeZoneInfo istZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // The update timestamp uses India Standard Time in MySQL's datetime text format.
                string strTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, istZone).ToString("yyyy-MM-dd HH:mm:ss");


                        
                        

                        // Empty inputs are written as NULL, and the placeholder "dd/mm/yyyy" also
                        // counts as no date. Single quotes are stripped from the memo number and
                        // amount before escaping. The row is chosen by the slno that Show put in
                        // txtslno, and for any name but "Administrator" it must also belong to
                        // that ULB, so a row of another ULB matches nothing.
                        strSQL = "update ancillary_aafs set aafs_issued=" + (ddlaafsissued.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(ddlaafsissued.SelectedItem.ToString().Trim()) + "'") + ",aafs_no=" + ((txtaafsmemono.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(txtaafsmemono.Text.Replace("'", "").Trim()) + "'") + ",aafs_dt=" + ((txtaafsmemodate.Text.Equals("") || txtaafsmemodate.Text == "dd/mm/yyyy") ? "NULL" : "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtaafsmemodate.Text)) + "'") + ",aafs_amt=" + ((txtaafsamt.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(txtaafsamt.Text.Replace("'", "").Trim()) + "'") + ",upd_dt='" + strTime + "' where slno='" + MySqlHelper.EscapeString(txtslno.Text.ToString().Trim()) + "'"
                            + (Session["name"].ToString() == "Administrator" ? "" : " and ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");


                        int intRtn = objDataTransaction.executeNonSelectSQL(strSQL);

                        // Zero affected rows, for example when the slno no longer matches any row
                        // or the ULB filter excludes it, is reported as not saved.
                        if (intRtn > 0)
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
                // The return skips the reset below, so the form keeps the values that failed to
                // save.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;

            }
            // Reached after both the success and the zero-row message; for a non-Administrator
            // this reloads the chain, so an edited memo number appears in the list.
            LockControls();
            SetZero();

            divConsvData.Visible = false;


            btnSave.Visible = false;


        }

        /// <summary>
        /// Loads the row whose slno is the selected memo item's value into the edit panel and shows
        /// the panel and Save; with no matching row nothing changes.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
           
            {
                
                
                // dtaafs lives only for this request, because a new page instance is built on
                // every postback; Save reads the form fields, not this table.
                dtaafs = objDataTransaction.SelectDataTable("select * from ancillary_aafs where slno='" + MySqlHelper.EscapeString(ddlaafsmemono.SelectedValue.ToString().Trim())  + "'");
                if (dtaafs.Rows.Count > 0)
                {
                    // SetZero runs first so any column that is NULL in the row keeps its default,
                    // not a value from a previously shown record.
                    SetZero();
                    if (!(dtaafs.Rows[0]["slno"] == System.DBNull.Value))
                    {
                        txtslno.Text = dtaafs.Rows[0]["slno"].ToString();
                    }
                    
                    if (!(dtaafs.Rows[0]["aafs_issued"] == System.DBNull.Value))
                    {
                        // Setting Text on the dropdown selects the item whose value equals the
                        // stored status, and a value not in the list throws.
                        ddlaafsissued.Text = dtaafs.Rows[0]["aafs_issued"].ToString();
                    }
                    if (!(dtaafs.Rows[0]["aafs_no"] == System.DBNull.Value))
                    {
                        txtaafsmemono.Text = dtaafs.Rows[0]["aafs_no"].ToString();
                    }
                    if (!(dtaafs.Rows[0]["aafs_dt"] == System.DBNull.Value))
                    {
                        // The stored date is converted by clsContant.convertDate2 for display, and
                        // Save converts it back with convDate_yyymmdd.
                        txtaafsmemodate.Text = clsContant.convertDate2(dtaafs.Rows[0]["aafs_dt"].ToString());
                    }
                    if (!(dtaafs.Rows[0]["aafs_amt"] == System.DBNull.Value))
                    {
                        txtaafsamt.Text = dtaafs.Rows[0]["aafs_amt"].ToString();
                    }

                    // Shown only after the fields are filled, since SetZero above hid the panel
                    // and Save again.
                    divConsvData.Visible = true;


                    btnSave.Visible = true;
                }
            }
        }

    }
}
