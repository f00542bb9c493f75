/*
 * Lets a logged-in user pick a ULB, a dumpsite and a work recorded in ancillary_workdetails, load
 * that row into the form, edit its category, work types, name, vetted amount, approval meeting
 * details and implementing agency, and write the changes back with an UPDATE. The dropdowns
 * cascade: the ULB choice filters dumpsites, and ULB plus dumpsite filter the work names, whose
 * item values are the row slno. A session name of "Administrator" may choose any ULB, while every
 * other user is tied to the ULB whose name equals their session name and gets a locked ULB list.
 * btnShow_Click must run before btnSave_Click, since it stores the chosen slno in ViewState and
 * reveals the edit panel and save button that SetZero hides. Every query goes through one
 * data-access object opened in Page_Load, with string values passed through EscapeSqlText before
 * being concatenated into SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.UI.DataVisualization.Charting;
using System.Data;
using System.Data.Odbc;
using System.Net.Mail;
using System.IO.Compression;
using System.Web.Services;
namespace sybevan
{
    public partial class ancillaryworkdetailsedit : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        private int intFlag = 0;
        /// <summary>
        /// Single data-access object for the page; Page_Load calls createDbConnections on it before
        /// any loader or handler queries through it, and postback event handlers run after
        /// Page_Load, so the connection is set up first.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        /// <summary>
        /// Holds the row read by btnShow_Click only for the current request; btnSave_Click does not
        /// read it and instead finds the row again through the slno kept in ViewState.
        /// </summary>
        private DataTable dtancillaryworks;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Anonymous users are sent to the login page; passing true ends the response, so the
            // session name read below is not reached for them.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            // The initial fill happens only on the first GET; on postbacks the lists keep their
            // items and selections from view state, and the change handlers refresh the dependent
            // lists.
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;
                clsContant.intTempSlNo = 1;
                // Order matters: the dumpsite query reads ddlULB.SelectedItem for administrators,
                // the work-name query reads the selected dumpsite, and the work-type query reads
                // the selected category, so each list is filled before the one that depends on it.
                LoadULB();
                LoadDumpsite();
                LoadNameofthework();
                LoadCategory();  
                LoadType();
                // LockControls runs after the lists exist because for non-administrators it
                // reselects the ULB and reloads the dumpsite and work-name lists; SetZero then
                // clears the form and hides the edit panel until a work is shown.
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
        /// Doubles backslashes and single quotes so a value can sit inside a single-quoted SQL
        /// literal; for example it's becomes it''s and a\b becomes a\\b. Null is returned as null,
        /// which string concatenation then treats as empty.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }
        /// <summary>
        /// Fills ddlULB with ulb_name as text and ulb_code as value, sorted by name, and selects
        /// the first entry. The list is cleared only when the query returns rows, so an empty table
        /// leaves any existing items untouched; a failed query is logged and the list is left as it
        /// was.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dtData = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> listActive = new List<ListItem>();

                if (dtData.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int Counter = 0; Counter < dtData.Rows.Count; Counter++)
                    {
                        listActive.Add(new ListItem(dtData.Rows[Counter]["ulb_name"].ToString(), dtData.Rows[Counter]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(listActive.ToArray());
                    ddlULB.SelectedIndex = 0;
                }

            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }

        }
        private void LoadCategory()
        {
            try
            {
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }

        }
        /// <summary>
        /// Re-enables the ULB list, then, for any session name other than Administrator, looks up
        /// the ulb_master row whose ulb_name equals that session name. When found, that ULB is
        /// selected, the list is disabled so the user cannot switch ULB, and the dependent lists
        /// are reloaded; when no row matches, the list stays enabled with its current selection.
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
                DataTable dtDataulb = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + EscapeSqlText(Session["name"].ToString().Trim()) + "'");
                if (dtDataulb.Rows.Count > 0)
                {
                    ListItem listSearched = ddlULB.Items.FindByText(dtDataulb.Rows[0]["ulb_name"].ToString().Trim());
                    if (listSearched != null)
                    {
                        ddlULB.ClearSelection();
                        listSearched.Selected = true;
                    }
                    ddlULB.Enabled = false;

                    // The dumpsite and work-name lists are rebuilt because the ULB selection may
                    // have just changed.
                    LoadDumpsite();
                    LoadNameofthework();
                }
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
        }
        /// <summary>
        /// Fills ddlDumpsite with the distinct dumpsite location and serial number pairs found in
        /// ancillary_workdetails for one ULB, sorted by serial number, with the serial number as
        /// item value. Administrators are filtered by the ULB chosen in ddlULB, everyone else by
        /// their session name. As in LoadULB, the list is cleared only when rows come back, so a
        /// ULB without dumpsites keeps the previous entries.
        /// </summary>
        private void LoadDumpsite()
        {
            try
            {
                DataTable dtDatadump = null;

                if (Session["name"].ToString() == "Administrator")
                {
                    dtDatadump = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_workdetails where ulb_name='"+EscapeSqlText(ddlULB.SelectedItem.ToString().Trim())+ "' order by dumpsite_location_slno");
                }
                else
                {
                    dtDatadump = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_workdetails where ulb_name='" + EscapeSqlText(Session["name"].ToString().Trim()) + "' order by dumpsite_location_slno"); ;
                }
                if (dtDatadump.Rows.Count > 0)
                {
                    List<ListItem> listActivedump = new List<ListItem>();
                    List<ListItem> listALLdump = new List<ListItem>();
                    if (dtDatadump.Rows.Count > 0)
                    {
                        ddlDumpsite.Items.Clear();
                        for (int Counter = 0; Counter < dtDatadump.Rows.Count; Counter++)
                        {
                            listActivedump.Add(new ListItem(dtDatadump.Rows[Counter]["dumpsite_location"].ToString(), dtDatadump.Rows[Counter]["dumpsite_location_slno"].ToString()));
                        }
                        ddlDumpsite.Items.AddRange(listActivedump.ToArray());
                        ddlDumpsite.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }

        }
        /// <summary>
        /// Rebuilds the dumpsite list for the newly chosen ULB and then the work-name list.
        /// </summary>
        protected void ddlULB_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Unlike LoadDumpsite, the list is cleared first, so a ULB with no dumpsites ends
                // with an empty list and LoadNameofthework then leaves the work-name list empty
                // too.
                ddlDumpsite.Items.Clear();
                DataTable dtDatadump = null;
                if (Session["name"].ToString() == "Administrator")
                {
                    dtDatadump = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_workdetails where ulb_name='" + EscapeSqlText(ddlULB.SelectedItem.ToString().Trim()) + "' order by dumpsite_location_slno");
                }
                else
                {
                    // Non-administrators have their ULB fixed by LockControls, so nothing is
                    // queried; the return also skips the LoadNameofthework call after the catch,
                    // leaving the work-name list as it was.
                    return;
                                       
                }



                if (dtDatadump.Rows.Count > 0)
                {
                    List<ListItem> listActivedump = new List<ListItem>();
                    List<ListItem> listALLdump = new List<ListItem>();
                    if (dtDatadump.Rows.Count > 0)
                    {
                        for (int Counter = 0; Counter < dtDatadump.Rows.Count; Counter++)
                        {
                            listActivedump.Add(new ListItem(dtDatadump.Rows[Counter]["dumpsite_location"].ToString(), dtDatadump.Rows[Counter]["dumpsite_location_slno"].ToString()));
                        }
                        ddlDumpsite.Items.AddRange(listActivedump.ToArray());
                        ddlDumpsite.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
            // Runs after the catch, so the work-name list is refreshed even when the dumpsite
            // query failed and was logged.
            LoadNameofthework();
        }
        /// <summary>
        /// Rebuilds two parallel checkbox lists from ancillarycomposit_category for the selected
        /// category: chktype gets work_type texts and chktypeid gets work_type_id values, added row
        /// by row so index i in one list matches index i in the other. btnSave_Click and
        /// btnShow_Click rely on that pairing. If ddlCategory has no selected item the exception is
        /// logged and both lists remain empty.
        /// </summary>
        private void LoadType()
        {
            try
            {
                if (chktype.Items.Count > 0)
                {
                    chktype.Items.Clear();
                }
                if(chktypeid.Items.Count > 0)
                {
                    chktypeid.Items.Clear();
                }
                DataTable dtData = objDataTransaction.SelectDataTable("select distinct work_type_id,work_type from ancillarycomposit_category where category_work='" + EscapeSqlText(ddlCategory.SelectedItem.ToString().Trim()) + "' order by work_type");
                List<ListItem> listActive = new List<ListItem>();

                if (dtData.Rows.Count > 0)
                {
                    
                    for (int Counter = 0; Counter < dtData.Rows.Count; Counter++)
                    {
                        chktype.Items.Add(dtData.Rows[Counter]["work_type"].ToString());
                        chktypeid.Items.Add(dtData.Rows[Counter]["work_type_id"].ToString());
                    }

                }

            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }

        }

        /// <summary>
        /// Changing the category replaces the work-type checkboxes, dropping any ticks made for the
        /// previous category.
        /// </summary>
        protected void ddlCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadType();
        }
        /// <summary>
        /// Clears ddlNamoftheWork and, only when a dumpsite is available, fills it with the
        /// distinct work names recorded for the ULB and the selected dumpsite text, using slno as
        /// item value so btnShow_Click can fetch the exact row. Administrators filter by the chosen
        /// ULB, others by session name. With no dumpsites or no matching works the list ends empty
        /// and btnShow_Click does nothing.
        /// </summary>
        private void LoadNameofthework()
        {
            try
            {
                DataTable dtDataname = null;
                ddlNamoftheWork.Items.Clear();
                if (ddlDumpsite.Items.Count>0)
                {
                    if (Session["name"].ToString() == "Administrator")
                    {
                        dtDataname = objDataTransaction.SelectDataTable("select distinct nameofthe_work,slno from ancillary_workdetails where ulb_name='" + EscapeSqlText(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='"+EscapeSqlText(ddlDumpsite.SelectedItem.ToString().Trim())+"' order by nameofthe_work");
                        }
                    else
                    {
                        dtDataname = objDataTransaction.SelectDataTable("select distinct nameofthe_work,slno from ancillary_workdetails where ulb_name='" + EscapeSqlText(Session["name"].ToString().Trim()) + "' and dumpsite_location='"+EscapeSqlText(ddlDumpsite.SelectedItem.ToString().Trim())+"' order by nameofthe_work"); ;
                    }
                    if (dtDataname.Rows.Count > 0)
                    {
                        List<ListItem> listActivename = new List<ListItem>();
                        List<ListItem> listALLname = new List<ListItem>();
                        if (dtDataname.Rows.Count > 0)
                        {
                            

                            for (int Counter = 0; Counter < dtDataname.Rows.Count; Counter++)
                            {
                                listActivename.Add(new ListItem(dtDataname.Rows[Counter]["nameofthe_work"].ToString(), dtDataname.Rows[Counter]["slno"].ToString()));
                            }
                            ddlNamoftheWork.Items.AddRange(listActivename.ToArray());
                            ddlNamoftheWork.SelectedIndex = 0;
                        }
                    }
                   
                }
               
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
        }
        protected void ddlDumpsite_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadNameofthework();
        }
        /// <summary>
        /// Returns the edit form to its blank state: the meeting date is set to today in India
        /// Standard Time as dd/MM/yyyy, all work-type ticks are cleared in both lists, text fields
        /// are emptied with the vetted amount set to 0, the first implementing agency is selected,
        /// and the edit panel and save button are hidden.
        /// </summary>
        private void SetZero()
        {
            // FindSystemTimeZoneById throws when the host does not know this zone id; SetZero has
            // no try, so that exception reaches the caller.
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            String r2 = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy");
            txtshpcapprvmeetingdt.Text = r2;

            if (chktype.Items.Count > 0)
            {
                for (int Counter = 1; Counter <= chktype.Items.Count; Counter++)
                {
                    chktype.Items[(Counter - 1)].Selected = false;

                }
            }
            if (chktypeid.Items.Count > 0)
            {
                for (int Counter = 1; Counter <= chktypeid.Items.Count; Counter++)
                {
                    chktypeid.Items[(Counter - 1)].Selected = false;

                }
            }
            txtNameofthework.Text = "";
            txtVettedAmt.Text = "0";
            txtshpcapprvmeetingno.Text = "";
            ddlImplAgency.SelectedIndex = 0;
            Hidden4.Value ="";
            divConsvData.Visible = false;
            btnSave.Visible = false;
        }
        /// <summary>
        /// Signs out of forms authentication, clears the three session keys, abandons the session
        /// and sends the user to the login page.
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
                // Passing false lets the rest of the page lifecycle finish instead of ending the
                // response at this point.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
        }
        /// <summary>
        /// Reads the input as two-digit day, two-digit month and four-digit year at fixed positions
        /// 0, 3 and 6, and returns them in year/month/day order: "ab/cd/efgh" becomes "efgh/cd/ab".
        /// A null input or one shorter than ten characters makes Substring throw; that is logged
        /// and the input is returned unchanged.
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
        /// Splits on '/', left-pads the first two parts to two digits, keeps only the first four
        /// characters of the third part so a trailing time is dropped, and swaps the first two
        /// parts: "3/7/YYYY hh:mm" becomes "07/03/YYYY". Fewer than three parts or a third part
        /// shorter than four characters lands in the catch, and the original text is returned.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            // This conversion runs before the try, so a null argument is not caught here.
            String strDate = strDateTime.ToString();
            try
            {
                string[] arrayDate = strDate.Split('/');
                if (arrayDate[0].Length == 1)
                {
                    arrayDate[0] = "0" + arrayDate[0];
                }
                if (arrayDate[1].Length == 1)
                {
                    arrayDate[1] = "0" + arrayDate[1];
                }
                arrayDate[2] = arrayDate[2].Substring(0, 4);
                strDate = arrayDate[1] + "/" + arrayDate[0] + "/" + arrayDate[2];
                return strDate;
            }
            catch (Exception)
            {
                return strDate;
            }
        }
        /// <summary>
        /// Same splitting, padding and trimming as LocalDateTime, but rebuilds the value with
        /// dashes in third-first-second order: "3/7/YYYY hh:mm" becomes "YYYY-03-07". Malformed
        /// input is returned unchanged.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            String strDate = strDateTime.ToString();
            try
            {
                string[] arrayDate = strDate.Split('/');
                if (arrayDate[0].Length == 1)
                {
                    arrayDate[0] = "0" + arrayDate[0];
                }
                if (arrayDate[1].Length == 1)
                {
                    arrayDate[1] = "0" + arrayDate[1];
                }
                arrayDate[2] = arrayDate[2].Substring(0, 4);
                strDate = arrayDate[2] + "-" + arrayDate[0] + "-" + arrayDate[1];
                return strDate;
            }
            catch (Exception)
            {
                return strDate;
            }
        }
        /// <summary>
        /// Validates and writes the edited work back to the ancillary_workdetails row whose slno
        /// btnShow_Click stored in ViewState. Checks run in order: the work must not already be in
        /// ancillary_aafs, a renamed work must not clash with another work name, and the name and
        /// vetted amount must be filled. Each failed check alerts and returns without resetting the
        /// form, so the user's edits stay in place.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Looked up by the name currently selected in the dropdown, not by the edited
                // name, so a work already carried into ancillary_aafs cannot be changed from this
                // page.
                var exist = "select * from ancillary_aafs where nameofthe_work='" + EscapeSqlText(ddlNamoftheWork.SelectedItem.Text.Trim()) + "'";
                DataTable AAFSExist = objDataTransaction.SelectDataTable(exist);
                if (AAFSExist.Rows.Count > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Work already exist in AA&FS')", true);
                    return;
                }
                // The clash check runs only when the name was edited; keeping the same name would
                // otherwise find its own row and be rejected.
                if (ddlNamoftheWork.SelectedItem.Text.ToString().Trim() != txtNameofthework.Text.Trim())
                {
                    var existnew = "select * from ancillary_workdetails where nameofthe_work='" + EscapeSqlText(txtNameofthework.Text.Trim()) + "'";
                    DataTable nameExist = objDataTransaction.SelectDataTable(existnew);
                    if (nameExist.Rows.Count > 0)
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Work already exist')", true);
                        return;
                    }
                }
                // The zero test is a plain text comparison, so "0" is rejected while values such
                // as "0.00" pass.
                if (txtNameofthework.Text.Trim() == "" || txtVettedAmt.Text.Trim() == "" || txtVettedAmt.Text.Trim() == "0")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }
                DataTable dtDatausr_map = new DataTable();
                string strType = "";
                string strTypeId = "";
                // Builds caret-terminated lists from the ticked work types, taking the id from
                // chktypeid at the same index as each ticked chktype item; ticks on chktypeid
                // itself are ignored. With items one and three ticked out of types A, B, C with
                // ids 4, 5, 6, strType becomes "A^C^" and strTypeId "4^6^".
                if (chktype.Items.Count > 0)
                {
                    for (int Counter = 1; Counter <= chktype.Items.Count; Counter++)
                    {
                        if (chktype.Items[(Counter - 1)].Selected == true)
                        {
                            strType = strType + chktype.Items[(Counter - 1)].Value.ToString() + "^";
                            strTypeId = strTypeId + chktypeid.Items[(Counter - 1)].Value.ToString() + "^";
                        }

                    }
                }
                string CategoryWorkID = "";
                // Only the exact category text "Ancillary Work" maps to id 1; every other category
                // is stored as 2.
                if (ddlCategory.SelectedItem.ToString().Trim() == "Ancillary Work")
                {
                    CategoryWorkID = "1";
                }
                else
                {
                    CategoryWorkID = "2";
                }

                // Update timestamp in India Standard Time, formatted yyyy-MM-dd HH:mm:ss for the
                // upd_dt column.
                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                String r3 = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");
           
                // Each text column becomes NULL when empty and otherwise a quoted literal, with
                // apostrophes stripped before escaping for most fields; category_work_id goes in
                // unquoted because it can only be 1 or 2. The meeting date is also NULL when it
                // still shows the dd/mm/yyyy placeholder. The WHERE clause uses the slno from
                // ViewState, so saving depends on btnShow_Click having run in an earlier request.
                var strQuery = "update ancillary_workdetails set category_work_id=" + CategoryWorkID.Trim() + ",category_work="+(ddlCategory.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + EscapeSqlText(ddlCategory.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "'") + ",work_type_id=" + (strTypeId.Equals("") ? "NULL" : "'" + EscapeSqlText(strTypeId.Replace("'", "").Trim()) + "'") + ",work_type="+(strType.Equals("") ? "NULL" : "'" + EscapeSqlText(strType.Replace("'", "").Trim()) + "'")+",nameofthe_work="+ (txtNameofthework.Text.Equals("") ? "NULL" : "'" + EscapeSqlText(txtNameofthework.Text.Replace("'", "").Trim()) + "'")+",vetted_amt="+(txtVettedAmt.Text.Equals("") ? "NULL" : "'" + EscapeSqlText(txtVettedAmt.Text.Replace("'", "").Trim()) + "'")+",shpc_approval_mmetingno="+(txtshpcapprvmeetingno.Text.Equals("") ? "NULL" : "'" + EscapeSqlText(txtshpcapprvmeetingno.Text.Replace("'", "").Trim()) + "'")+ ",shpc_approval_mmetingdt=" + ((txtshpcapprvmeetingdt.Text.Equals("")||txtshpcapprvmeetingdt.Text== "dd/mm/yyyy") ? "NULL" : "'" + EscapeSqlText(clsContant.convDate_yyymmdd(txtshpcapprvmeetingdt.Text)) + "'") + ",impl_agency="+ (ddlImplAgency.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + EscapeSqlText(ddlImplAgency.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "'") +",upd_dt='"+r3+"' where slno='" + EscapeSqlText(Convert.ToString(ViewState["workdetailsShownSlno"]).Trim())+"'";
                // A count above zero means the row with that slno was found and changed; zero is
                // reported as not saved.
                int inta = objDataTransaction.executeNonSelectSQL(strQuery);
                if (inta > 0)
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
                // On an exception the method returns here, so the form keeps the user's input and
                // the edit panel stays open.
                clsLogWriter.writeEx(Ex, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            // After an update that did not throw, whether or not a row changed, the ULB lock and
            // lists are reapplied and the form is blanked, hiding the save button until another
            // work is shown.
            LockControls();
            SetZero();
            divConsvData.Visible = false;
            btnSave.Visible = false;
        }

        /// <summary>
        /// Loads the row for the work selected in ddlNamoftheWork and copies its values into the
        /// edit form; nothing happens when the list is empty or no row matches.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            if (ddlNamoftheWork.Items.Count > 0)
            {
                dtancillaryworks = objDataTransaction.SelectDataTable("select * from ancillary_workdetails where slno='" + EscapeSqlText(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "'");

                if (dtancillaryworks.Rows.Count>0)
                {
                    // Clears the previous work's values and ticks first, because the steps below
                    // only set fields whose columns are not null and would otherwise leave stale
                    // data.
                    SetZero();
                    if (!dtancillaryworks.Rows[0]["category_work"].Equals(DBNull.Value))
                    {
                        ListItem categoryItem = ddlCategory.Items.FindByText(dtancillaryworks.Rows[0]["category_work"].ToString());
                        if (categoryItem != null)
                        {
                            ddlCategory.ClearSelection();
                            categoryItem.Selected = true;
                        }
                        // The work-type checkboxes are rebuilt for the stored category before the
                        // stored types are ticked; with a null category the lists keep whatever
                        // category was already selected.
                        LoadType();
                    }
                    string typeWork = "";
                    if (!dtancillaryworks.Rows[0]["work_type"].Equals(DBNull.Value))
                    {
                        typeWork = dtancillaryworks.Rows[0]["work_type"].ToString();
                        // The stored value is caret-terminated, so the split yields a final empty
                        // piece that only matches an item with an empty value. Each piece ticks
                        // the first checkbox whose value equals it.
                        string[] split = typeWork.Split('^');

                        foreach (var s in split)
                        {
                            if (chktype.Items.Count > 0)
                            {
                                for (int Counter = 1; Counter <= chktype.Items.Count; Counter++)
                                {
                                    if (chktype.Items[(Counter - 1)].Value == s.ToString().Trim())
                                    {
                                        chktype.Items[(Counter - 1)].Selected = true;

                                        break;
                                    }


                                }
                            }
                        }
                    }
                    
                    string typeidWork = "";
                    if (!dtancillaryworks.Rows[0]["work_type_id"].Equals(DBNull.Value))
                    {
                        typeidWork = dtancillaryworks.Rows[0]["work_type_id"].ToString();
                        // Ids are restored the same way into chktypeid, independently of the type
                        // names ticked above.
                        string[] splitid = typeidWork.Split('^');

                        foreach (var s in splitid)
                        {
                            if (chktypeid.Items.Count > 0)
                            {
                                for (int Counter = 1; Counter <= chktypeid.Items.Count; Counter++)
                                {
                                    if (chktypeid.Items[(Counter - 1)].Value == s.ToString().Trim())
                                    {
                                        chktypeid.Items[(Counter - 1)].Selected = true;

                                        break;
                                    }


                                }
                            }
                        }
                    }
                    if (!dtancillaryworks.Rows[0]["nameofthe_work"].Equals(DBNull.Value))
                    {
                        txtNameofthework.Text = dtancillaryworks.Rows[0]["nameofthe_work"].ToString();
                    }
                    if (!dtancillaryworks.Rows[0]["vetted_amt"].Equals(DBNull.Value))
                    {
                        txtVettedAmt.Text = dtancillaryworks.Rows[0]["vetted_amt"].ToString();
                    }
                    if (!dtancillaryworks.Rows[0]["shpc_approval_mmetingno"].Equals(DBNull.Value))
                    {
                        txtshpcapprvmeetingno.Text = dtancillaryworks.Rows[0]["shpc_approval_mmetingno"].ToString();
                    }
                    if (!dtancillaryworks.Rows[0]["shpc_approval_mmetingdt"].Equals(DBNull.Value))
                    {
                        // The stored meeting date is passed through clsContant.convertDate2 for
                        // display; a null column keeps the current date set by SetZero.
                        txtshpcapprvmeetingdt.Text = clsContant.convertDate2(dtancillaryworks.Rows[0]["shpc_approval_mmetingdt"].ToString());
                    }
                    if (!dtancillaryworks.Rows[0]["impl_agency"].Equals(DBNull.Value))
                    {
                        // Setting Text on a list control selects the item whose value equals the
                        // stored agency.
                        ddlImplAgency.Text = dtancillaryworks.Rows[0]["impl_agency"].ToString();
                    }

                    // Keeps the slno across the postback so btnSave_Click updates this row even if
                    // the dropdown selection changes before saving.
                    ViewState["workdetailsShownSlno"] = ddlNamoftheWork.SelectedValue.ToString().Trim();
                    divConsvData.Visible = true;
                    btnSave.Visible = true;
                }
            }
        }
    }
}
