/*
 * Records the physical progress of an ancillary work order, optionally with up to three photos,
 * after the user picks it through a chain of dependent dropdowns. ULB, then dumpsite location,
 * then name of work, then work order number are each filled from ancillary_workorder, filtered by
 * the choices above them. Each loader refreshes the next level, so a change at any level cascades
 * down to the work order list. A user whose session name is not "Administrator" is tied to the ULB
 * whose name equals that session name, and the ULB dropdown is locked. Saving validates the input,
 * takes the next serial number under a lock, inserts one row, stores any photos on disk and writes
 * their file names back to that row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using MySql.Data;
using MySql.Data.MySqlClient;

namespace sybevan
{
    public partial class ancillaryphysicalstatusentry : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        private int intFlag = 0;
        /// <summary>
        /// One helper per page instance; Page_Load opens its connections before any loader or the
        /// save handler queries through it.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Static, so it is shared by every request in this application domain; the save handler
        /// holds it from reading the highest serial number until the row and its photo names are
        /// written, so two saves in the same process cannot take the same number.
        /// </summary>
        private static readonly object objSlnoLock = new object();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with one argument ends the response, so an anonymous request never
            // reaches the Session["name"].ToString() call below.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx");
            }
            // Runs on every request, including postbacks, because the event handlers query through
            // the same helper.
            objDataTransaction.createDbConnections();

            lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;
                // Resets a static value on clsContant at every first load of this page.
                clsContant.intTempSlNo = 1;
                // Load order matters: each loader reads the selection that the previous one set,
                // and LockControls then reselects the user's ULB and reloads the three lists below
                // it.
                LoadULB();
                LoadDumpsite();
                LoadNameofthework();
                LoadWorkOrder();
                LockControls();
                SetZero();
                if (Session["role"].ToString() == "Administrator")
                {
                    
                }
                else
                {
                    if (Session["role"].ToString() == "CVC") { }
                    else if (Session["role"].ToString() == "ULBUPHC") { }
                    else if (Session["role"].ToString() == "ULB") { }
                    else if (Session["role"].ToString() == "CVCDISTRICT") { }
                }
            }
        }

        private void LoadULB()
        {
            try
            {
                // Items are shown by ulb_name and carry ulb_code as their value; the insert stores
                // both.
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> items = new List<ListItem>();
                // With no rows the dropdown is neither cleared nor refilled.
                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        items.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));

                    }
                    ddlULB.Items.AddRange(items.ToArray());
                    ddlULB.SelectedIndex = 0;

                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        private void LoadDumpsite()
        {
            try
            {
                DataTable dt;
                // This branch tests the session name, not the role: only the "Administrator" name
                // filters by the selected ULB; every other user filters by their own session name,
                // which is expected to equal a ulb_name.
                if (Session["name"].ToString() == "Administrator")
                {
                    dt = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by dumpsite_location_slno");
                }
                else
                {
                    dt = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' order by dumpsite_location_slno");
                }
                if (dt.Rows.Count > 0)
                {
                    List<ListItem> items = new List<ListItem>();
                    List<ListItem> items1 = new List<ListItem>();
                    if (dt.Rows.Count > 0)
                    {
                        ddlDumpsite.Items.Clear();
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            // Text is the location name and the value is its serial number; the
                            // name-of-work and work-order queries filter on the text, and the
                            // insert stores both.
                            items.Add(new ListItem(dt.Rows[i]["dumpsite_location"].ToString(), dt.Rows[i]["dumpsite_location_slno"].ToString()));

                        }
                        ddlDumpsite.Items.AddRange(items.ToArray());
                        ddlDumpsite.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Leaves the ULB list open for the "Administrator" session name. For anyone else it looks
        /// up the ulb_master row whose name equals the session name, selects that item, disables
        /// the list and reloads the cascade for it. If no row matches, the list stays enabled and
        /// the earlier selection stands.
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

                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                if (dt.Rows.Count > 0)
                {
                    // Matched by display text, because the session holds the ULB name rather than
                    // its code.
                    ListItem listItem = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                    if (listItem != null)
                    {
                        // ClearSelection comes first because a DropDownList allows only one
                        // selected item.
                        ddlULB.ClearSelection();
                        listItem.Selected = true;
                    }
                    ddlULB.Enabled = false;
                    LoadDumpsite();
                    LoadNameofthework();
                    LoadWorkOrder();
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        protected void ddlULB_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ddlDumpsite.Items.Clear();
                DataTable dt;
                // Only the "Administrator" session name can reach this handler with a new ULB,
                // since the list is disabled for everyone else.
                if (Session["name"].ToString() == "Administrator")
                {
                    dt = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by dumpsite_location_slno");
                }
                else
                {
                    // Returning from inside the try also skips the LoadNameofthework call after
                    // the catch, so for other users nothing below ULB is reloaded.
                    return;
                }
                if (dt.Rows.Count > 0)
                {
                    List<ListItem> items = new List<ListItem>();
                    List<ListItem> items1 = new List<ListItem>();
                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            items.Add(new ListItem(dt.Rows[i]["dumpsite_location"].ToString(), dt.Rows[i]["dumpsite_location_slno"].ToString()));
                        }
                        ddlDumpsite.Items.AddRange(items.ToArray());
                        ddlDumpsite.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            // Runs even if the dumpsite query failed and was logged; LoadNameofthework guards
            // against an empty dumpsite list and then reloads the work orders.
            LoadNameofthework();
        }

        private void LoadNameofthework()
        {
            try
            {
                // Cleared first, so a dumpsite with no works leaves this list empty instead of
                // showing the previous dumpsite's works.
                ddlNamoftheWork.Items.Clear();
                // The guard keeps the SelectedItem reads below from running against an empty
                // dumpsite list.
                if (ddlDumpsite.Items.Count > 0)
                {
                    DataTable dt;
                    if (Session["name"].ToString() == "Administrator")
                    {
                        dt = objDataTransaction.SelectDataTable("select distinct nameofthe_work,nameofthe_work_slno from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' order by nameofthe_work");
                    }
                    else
                    {
                        dt = objDataTransaction.SelectDataTable("select distinct nameofthe_work,nameofthe_work_slno from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' order by nameofthe_work");
                    }
                    if (dt.Rows.Count > 0)
                    {
                        List<ListItem> items = new List<ListItem>();
                        List<ListItem> items1 = new List<ListItem>();
                        if (dt.Rows.Count > 0)
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                items.Add(new ListItem(dt.Rows[i]["nameofthe_work"].ToString(), dt.Rows[i]["nameofthe_work_slno"].ToString()));
                            }
                            ddlNamoftheWork.Items.AddRange(items.ToArray());
                            ddlNamoftheWork.SelectedIndex = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            // Called outside the try, so the work order list is rebuilt even when this query
            // fails; with no works it ends up empty.
            LoadWorkOrder();
        }

        protected void ddlDumpsite_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadNameofthework();
        }

        private void LoadWorkOrder()
        {
            try
            {
                ddlWorkOrderNo.Items.Clear();
                if (ddlNamoftheWork.Items.Count > 0)
                {
                    DataTable dt;
                    if (Session["name"].ToString() == "Administrator")
                    {
                        // Filters on the work's serial number from SelectedValue, not its text,
                        // and orders by tender_id. Items show workorder_no and carry the row's
                        // slno as value.
                        dt = objDataTransaction.SelectDataTable("select workorder_no,slno from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno='" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' order by tender_id");
                    }
                    else
                    {
                        dt = objDataTransaction.SelectDataTable("select workorder_no,slno from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno='" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' order by tender_id");
                    }
                    if (dt.Rows.Count > 0)
                    {
                        List<ListItem> items = new List<ListItem>();
                        List<ListItem> items1 = new List<ListItem>();
                        if (dt.Rows.Count > 0)
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                items.Add(new ListItem(dt.Rows[i]["workorder_no"].ToString(), dt.Rows[i]["slno"].ToString()));
                            }
                            ddlWorkOrderNo.Items.AddRange(items.ToArray());
                            ddlWorkOrderNo.SelectedIndex = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        protected void ddlNamoftheWork_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadWorkOrder();
        }

        /// <summary>
        /// Resets the entry fields to their defaults: both dropdowns to their first item, the date
        /// boxes to empty and the progress percentage to "0". It runs on first load and after a
        /// save that gets past validation.
        /// </summary>
        private void SetZero()
        {
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string strDateTimeISTTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy");
            ddlWorkStarted.SelectedIndex = 0;
            txtCommencementDate.Text = "";
            txtWorkProgressDate.Text = "";
            txtPerWorkProgress.Text = "0";
            ddlWorkCompltd.SelectedIndex = 0;
            txtTntvTimelineWrkCompltdDt.Text = "";
            txtActualDateWrkCompltdDt.Text = "";
            FileUploadPreImage.Dispose();
            FileUploadDuringImage.Dispose();
            FileUploadPostImage.Dispose();
        }

        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // Signs out of forms authentication and clears the three session keys before
                // abandoning the session, so nothing later in this request can still read them.
                System.Web.Security.FormsAuthentication.SignOut();
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();
                Response.Redirect("~/Account/Login.aspx");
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
                // Passing false lets the response finish normally instead of ending the request
                // with an exception.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Reads a dd/MM/yyyy string by fixed character positions: year from positions 6 to 9,
        /// month from 3 to 4, day from 0 to 1, and returns yyyy/MM/dd. A string shorter than ten
        /// characters throws inside Substring; that is logged and the input is returned unchanged.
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
        /// Splits on '/', pads the first two parts to two digits, cuts the third to its first four
        /// characters, which drops any time after the year, and then swaps the first two parts. So
        /// M/d/yyyy h:mm:ss comes back as dd/MM/yyyy. With fewer than three parts the exception is
        /// swallowed and the original text is returned. A null argument throws before the try.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string str = strDateTime.ToString();
            try
            {
                string[] arr = str.Split('/');

                if (arr[0].Length == 1)
                { arr[0] = "0" + arr[0]; }
                if (arr[1].Length == 1)
                { arr[1] = "0" + arr[1]; }

                arr[2] = arr[2].Substring(0, 4);
                str = arr[1] + "/" + arr[0] + "/" + arr[2];
                return str;
            }
            catch (Exception ex)
            {
                return str;
            }
        }

        /// <summary>
        /// Same parsing as LocalDateTime, but it returns year-first with dashes: the first part
        /// becomes the month and the second the day, so M/d/yyyy becomes yyyy-MM-dd. Failures
        /// inside the try return the original text.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string str = strDateTime.ToString();
            try
            {
                string[] arr = str.Split('/');

                if (arr[0].Length == 1)
                { arr[0] = "0" + arr[0]; }
                if (arr[1].Length == 1)
                { arr[1] = "0" + arr[1]; }

                arr[2] = arr[2].Substring(0, 4);

                str = arr[2] + "-" + arr[0] + "-" + arr[1];
                return str;
            }
            catch (Exception ex)
            {
                return str;
            }
        }
        
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Each photo is limited to 61440 bytes, which the message shows as 60KB. The first
                // oversized file stops the save before any database work.
                if (FileUploadPreImage.HasFile)
                {
                    Int32 length = FileUploadPreImage.PostedFile.ContentLength;
                    if (length > 61440)
                    {
                        System.Web.UI.ScriptManager.RegisterClientScriptBlock(
                        this, this.GetType(), "alertMessage",
                        "alert('Pre-work Image File size can not be more than 60KB')", true);
                        return;
                    }
                }
                if (FileUploadDuringImage.HasFile)
                {
                    Int32 length = FileUploadDuringImage.PostedFile.ContentLength;
                    if (length > 61440)
                    {
                        System.Web.UI.ScriptManager.RegisterClientScriptBlock(
                        this, this.GetType(), "alertMessage",
                        "alert('During-work Image File size can not be more than 60KB')", true);
                        return;
                    }
                }
                if (FileUploadPostImage.HasFile)
                {
                    Int32 length = FileUploadPostImage.PostedFile.ContentLength;
                    if (length > 61440)
                    {
                        System.Web.UI.ScriptManager.RegisterClientScriptBlock(
                        this, this.GetType(), "alertMessage",
                        "alert('Post-work Image File size can not be more than 60KB')", true);
                        return;
                    }
                }
                
                string strwrkorder;
                // Matched on the work order's display text. One status row per work order number
                // is allowed. If the work order list is empty, SelectedItem is null, and the outer
                // catch reports "Record not saved".
                strwrkorder = "select * from ancillary_status_physicalwork where workorder_no='" + MySqlHelper.EscapeString(ddlWorkOrderNo.SelectedItem.Text.Trim()) + "'";
                DataTable dtwrkorder = objDataTransaction.SelectDataTable(strwrkorder);
                if (dtwrkorder.Rows.Count > 0)
                {
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(
                        this, this.GetType(), "alertMessage",
                        "alert('Work Order already exist')", true);
                    return;
                }
                
                // Progress percentage, progress date and commencement date are required. The
                // remaining fields are optional and are stored as NULL when blank.
                if (txtPerWorkProgress.Text.Trim() == "" || txtPerWorkProgress.Text.Trim() == "" || txtWorkProgressDate.Text.Trim() == "" || txtCommencementDate.Text.Trim() == "")
                {
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(
                        this, this.GetType(), "alertMessage",
                        "alert('Fields are mandetory')", true);
                    return;
                }

                DataTable dt = new DataTable();
                string strSlno = "";
                lock (objSlnoLock)
                {
                // CAST makes MAX compare serial numbers as numbers rather than as the stored text.
                dt = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM ancillary_status_physicalwork");
                if (dt != null)
                {
                    // On an empty table MAX returns NULL, which reads as "", so numbering starts
                    // from 0 and the first row gets "0000000001".
                    if (dt.Rows[0]["totrec"].ToString() == "") { dt.Rows[0]["totrec"] = 0;}
                    strSlno = (int.Parse(dt.Rows[0]["totrec"].ToString()) + 1).ToString();
                    // Left-pads to ten digits: a maximum of 41 gives "42", which becomes
                    // "0000000042". A number longer than ten digits would give Substring a
                    // negative length; that exception reaches the outer catch and reports "Record
                    // not saved".
                    strSlno = "0000000000".Substring(0, "0000000000".Length - strSlno.Length) + strSlno;
                }
                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // One India Standard Time timestamp serves as the row's ins_dt and, with
                // separators replaced, as part of every photo file name for this save.
                String strDateTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");
                string strQuery;
                // Seventeen columns. The values appended below must keep exactly this order, each
                // one ending in a comma except ins_dt, which closes the list.
                strQuery = "Insert into ancillary_status_physicalwork(slno,ulb_code,ulb_name,dumpsite_location_slno,dumpsite_location,nameofthe_work_slno,nameofthe_work,workorder_no_slno,workorder_no,work_started,commencement_dt,progress_work_date,progress_work,work_completed,tentdt_workcompl,actualdt_workcompl,ins_dt) values(";
                strQuery = strQuery + "'" + strSlno.Trim() + "',";
                strQuery = strQuery + "'" + MySqlHelper.EscapeString(ddlULB.SelectedValue.ToString().Trim()) + "',";
                // Display texts have single quotes stripped before escaping, so a stored name can
                // differ from its source row by those characters.
                strQuery = strQuery + "'" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                strQuery = strQuery + "'" + MySqlHelper.EscapeString(ddlDumpsite.SelectedValue.ToString().Trim()) + "',";
                strQuery = strQuery + "'" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                strQuery = strQuery + "'" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "',";
                strQuery = strQuery + "'" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                strQuery = strQuery + "'" + MySqlHelper.EscapeString(ddlWorkOrderNo.SelectedValue.ToString().Trim()) + "',";
                strQuery = strQuery + "'" + MySqlHelper.EscapeString(ddlWorkOrderNo.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                strQuery += ddlWorkStarted.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddlWorkStarted.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                // A date box that is empty or still holds the "dd/mm/yyyy" placeholder becomes SQL
                // NULL. Otherwise clsContant.convDate_yyymmdd converts it, and a null result from
                // that call is stored as an empty string.
                strQuery += (!txtCommencementDate.Text.Equals("") && !(txtCommencementDate.Text == "dd/mm/yyyy")) ?
                 "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtCommencementDate.Text) ?? "") + "'," : "NULL,";
                strQuery += (!txtWorkProgressDate.Text.Equals("") && !(txtWorkProgressDate.Text == "dd/mm/yyyy")) ?
                 "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtWorkProgressDate.Text) ?? "") + "'," : "NULL,";
                // Stored as quoted text after its single quotes are removed. This is not checked
                // to be a number.
                strQuery += txtPerWorkProgress.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtPerWorkProgress.Text.Replace("'", "").Trim()) + "',";
                strQuery += ddlWorkCompltd.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddlWorkCompltd.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strQuery += (!txtTntvTimelineWrkCompltdDt.Text.Equals("") && !(txtTntvTimelineWrkCompltdDt.Text == "dd/mm/yyyy")) ?
                 "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtTntvTimelineWrkCompltdDt.Text) ?? "") + "'," : "NULL,";
                strQuery += (!txtActualDateWrkCompltdDt.Text.Equals("") && !(txtActualDateWrkCompltdDt.Text == "dd/mm/yyyy")) ?
                 "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtActualDateWrkCompltdDt.Text) ?? "") + "'," : "NULL,";
                strQuery = strQuery + "'" + strDateTime.ToString() + "')";
                
                int intPhy = objDataTransaction.executeNonSelectSQL(strQuery);
                // Photos are written only after the row exists, because each one is attached by
                // updating the row with this slno.
                if (intPhy > 0)
                {
                    string strPreFileName = "";
                    string strImageFileName = "";
                    if (FileUploadPreImage.HasFile)
                    {
                        try
                        {
                            string strFileNmChngDateTime = strDateTime.ToString();
                            // Space, colon and dash become underscores, so the yyyy-MM-dd HH:mm:ss
                            // timestamp becomes yyyy_MM_dd_HH_mm_ss for use in a file name.
                            strFileNmChngDateTime = strFileNmChngDateTime.Replace(" ", "_");
                            
                            strFileNmChngDateTime = strFileNmChngDateTime.Replace(":", "_");
                            
                            strFileNmChngDateTime = strFileNmChngDateTime.Replace("-", "_");
                            
                            HttpPostedFile myfile = FileUploadPreImage.PostedFile;
                            int nFileLen = myfile.ContentLength;
                            string strFileName = myfile.FileName;
                            // The path is ~/uploadfile/{ulb code}_{ulb
                            // name}_preimage_work_{slno}_{timestamp}.jpeg. The name always ends in
                            // .jpeg whatever was uploaded.
                            myfile.SaveAs(Server.MapPath("~/uploadfile") + "\\" + ddlULB.SelectedValue.ToString() +
                              "_" + ddlULB.SelectedItem.ToString() + "_preimage_work_" + strSlno.Trim() + "_" + strFileNmChngDateTime + ".jpeg");
                            strPreFileName = myfile.FileName.ToString().Trim();
                            strImageFileName = ddlULB.SelectedValue.ToString() +
                              "_" + ddlULB.SelectedItem.ToString() + "_preimage_work_" + strSlno.Trim() + "_" + strFileNmChngDateTime + ".jpeg";
                            // Only the generated file name is stored in prework_photo, not the
                            // client's file name or the folder.
                            string strUpdate = "update ancillary_status_physicalwork set prework_photo='" + MySqlHelper.EscapeString(strImageFileName) + "' where slno='" + MySqlHelper.EscapeString(strSlno.Trim()) + "'";
                            int intUpdate = objDataTransaction.executeNonSelectSQL(strUpdate);
                        }
                        catch (Exception ex)
                        {
                            clsLogWriter.writeEx(ex, this);
                        }
                    }
                
                    if (FileUploadDuringImage.HasFile)
                    {
                        try
                        {
                            string strFileNmChngDateTime = strDateTime.ToString();
                            strFileNmChngDateTime = strFileNmChngDateTime.Replace(" ", "_");
                            
                            strFileNmChngDateTime = strFileNmChngDateTime.Replace(":", "_");
                            
                            strFileNmChngDateTime = strFileNmChngDateTime.Replace("-", "_");
                            
                            HttpPostedFile myfile = FileUploadDuringImage.PostedFile;
                            int nFileLen = myfile.ContentLength;
                            string strFileName = myfile.FileName;
                            
                            // Same naming as the pre-work photo, with "duringimage" as the marker;
                            // the shared timestamp and slno tie all three files to this row.
                            myfile.SaveAs(Server.MapPath("~/uploadfile") + "\\" + ddlULB.SelectedValue.ToString() +
                              "_" + ddlULB.SelectedItem.ToString() + "_duringimage_work_" + strSlno.Trim() + "_" + strFileNmChngDateTime + ".jpeg");
                            strImageFileName = myfile.FileName.ToString().Trim();
                            strImageFileName = ddlULB.SelectedValue.ToString() +
                              "_" + ddlULB.SelectedItem.ToString() + "_duringimage_work_" + strSlno.Trim() + "_" + strFileNmChngDateTime + ".jpeg";
                            // Fills during_photo for the row just inserted.
                            string strUpdate = "update ancillary_status_physicalwork set during_photo='" + MySqlHelper.EscapeString(strImageFileName) + "' where slno='" + MySqlHelper.EscapeString(strSlno.Trim()) + "'";
                            int intUpdate = objDataTransaction.executeNonSelectSQL(strUpdate);
                        }
                        catch (Exception ex)
                        {
                            clsLogWriter.writeEx(ex, this);
                        }
                    }
                    if (FileUploadPostImage.HasFile)
                    {
                        try
                        {
                            string strFileNmChngDateTime = strDateTime.ToString();
                            strFileNmChngDateTime = strFileNmChngDateTime.Replace(" ", "_");
                            
                            strFileNmChngDateTime = strFileNmChngDateTime.Replace(":", "_");
                           
                            strFileNmChngDateTime = strFileNmChngDateTime.Replace("-", "_");
                           
                            HttpPostedFile myfile = FileUploadPostImage.PostedFile;
                            int nFileLen = myfile.ContentLength;
                            string strFileName = myfile.FileName;
                            
                            // Same naming again, with "postimage" as the marker.
                            myfile.SaveAs(Server.MapPath("~/uploadfile") + "\\" + ddlULB.SelectedValue.ToString() +
                              "_" + ddlULB.SelectedItem.ToString() + "_postimage_work_" + strSlno.Trim() + "_" + strFileNmChngDateTime + ".jpeg");
                            strImageFileName = myfile.FileName.ToString().Trim();
                            strImageFileName = ddlULB.SelectedValue.ToString() +
                              "_" + ddlULB.SelectedItem.ToString() + "_postimage_work_" + strSlno.Trim() + "_" + strFileNmChngDateTime + ".jpeg";
                            // Fills postwork_photo for the row just inserted.
                            string strUpdate = "update ancillary_status_physicalwork set postwork_photo='" + MySqlHelper.EscapeString(strImageFileName) + "' where slno='" + MySqlHelper.EscapeString(strSlno.Trim()) + "'";
                            int intUpdate = objDataTransaction.executeNonSelectSQL(strUpdate);
                        }
                        catch (Exception ex)
                        {
                            clsLogWriter.writeEx(ex, this);
                        }
                    }

                    // Shown when the insert affected at least one row, whether or not any photo
                    // step failed.
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(
                        this, this.GetType(), "alertMessage",
                        "alert('Record saved Successfully')", true);
                }
                else
                {
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(
                        this, this.GetType(), "alertMessage",
                        "alert('Record not saved')", true);
                }
                
                }
            }
            catch (Exception ex)
            {
                // Any exception that escapes the steps above ends here. The row may or may not
                // have been inserted, depending on where it was thrown. Returning here skips the
                // form reset, so the user's entries stay on screen.
                clsLogWriter.writeEx(ex, this);
                System.Web.UI.ScriptManager.RegisterClientScriptBlock(
                    this, this.GetType(), "alertMessage",
                    "alert('Record not saved')", true);
                return;
            }
            // This runs after every save attempt that gets past validation and does not throw,
            // whether it succeeded or failed, and clears the date, percentage and dropdown fields.
            SetZero();
        }
       
    }
}
