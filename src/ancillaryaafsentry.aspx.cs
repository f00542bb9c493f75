/*
 * Renders a form that records an AAFS memo against a work item and inserts it into ancillary_aafs.
 * Page_Load sends a request with no session name to the login page, opens the database
 * connections, and on first load fills a chain of dropdowns: ULB, then dumpsite, then name of the
 * work, then the vetted amount. The session "name" value sets the scope: "Administrator" queries
 * by the ULB chosen in ddlULB, while any other user queries by their own session name used as
 * ulb_name. btnSave_Click checks for a duplicate and for empty fields, computes the next serial
 * number under a static lock, inserts a row built by string concatenation with SqlEscape, and then
 * resets the memo fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Web.Security;

namespace sybevan
{
    public partial class ancillaryaafsentry : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = ""; private int intFlag = 0;
        /// <summary>
        /// One connection helper per page instance; Page_Load calls createDbConnections on every
        /// request before any handler or loader runs a query.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Static, so it is shared by every request in the application domain; btnSave_Click holds
        /// it across reading the maximum slno and inserting, so two saves in this process cannot
        /// both read the same maximum before either inserts.
        /// </summary>
        private static readonly object objSlnoLock = new object();
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg, strCategory, strChildNew;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Every later step reads Session["name"], so the redirect must come first; with
            // endResponse true the rest of the request does not run.
            if (Session["name"] == null)
            {

                Response.Redirect("~/Account/Login.aspx", true);
            }
            // Runs on postbacks as well, because the dropdown and button handlers run after
            // Page_Load and use this connection.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {
                clsContant.intTempSlNo = 1; //program level variable sets to 1 for serial number
                LoadULB();
                LoadDumpsite();
                LoadNameofthework();
                LoadVettedAmount();
                LockControls();
                SetZero();
            }
        }
        /// <summary>
        /// Doubles each backslash and each single quote so a value can sit inside a quoted SQL
        /// literal, e.g. a'b\ becomes a''b\\. Backslashes are replaced first so the quotes added
        /// later are not doubled again. A null value throws.
        /// </summary>
        private static string SqlEscape(string strValue)
        {
            return strValue.Replace("\\", "\\\\").Replace("'", "''");
        }
        private void LoadULB()
        {
            try
            {
                DataTable dtbl;
                // Item text is ulb_name and the value is ulb_code. When the table has no rows, the
                // list keeps whatever items it already had.
                dtbl = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> ltms = new List<ListItem>();
                if (dtbl.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int t = 0; t < dtbl.Rows.Count; t++)
                    {
                        ltms.Add(new ListItem(dtbl.Rows[t]["ulb_name"].ToString(), dtbl.Rows[t]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(ltms.ToArray());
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
                DataTable dtbl;
                // Dumpsites are matched by the ULB name text, not by its code. An administrator
                // gets the ULB selected in ddlULB, and other users get the ULB whose name equals
                // their session name.
                if (Session["name"].ToString() == "Administrator")
                {
                    dtbl = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_workdetails WHERE ulb_name='" + SqlEscape(ddlULB.SelectedItem.ToString().Trim()) + "' ORDER BY dumpsite_location_slno");
                }
                else
                {
                    dtbl = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_workdetails WHERE ulb_name='" + SqlEscape(Session["name"].ToString().Trim()) + "' ORDER BY dumpsite_location_slno");
                }
                // With no rows, ddlDumpsite keeps its previous items and selection.
                if (dtbl.Rows.Count > 0)
                {
                    List<ListItem> ltms = new List<ListItem>();
                    if (dtbl.Rows.Count > 0)
                    {
                        ddlDumpsite.Items.Clear();
                        for (int t = 0; t < dtbl.Rows.Count; t++)
                        {
                            ltms.Add(new ListItem(dtbl.Rows[t]["dumpsite_location"].ToString(), dtbl.Rows[t]["dumpsite_location_slno"].ToString()));
                        }
                        ddlDumpsite.Items.AddRange(ltms.ToArray());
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
        /// For an administrator the ULB list stays enabled. For other users, the ulb_master row
        /// whose name equals the session name selects the matching item by text and disables the
        /// list. If there is no such row, the list stays enabled.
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
                DataTable dtblDetails = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + SqlEscape(Session["name"].ToString().Trim()) + "'");
                if (dtblDetails.Rows.Count > 0)
                {
                    // FindByText is an exact match on the trimmed name and returns null when no
                    // item matches, which leaves the current selection in place.
                    ListItem lstULB = ddlULB.Items.FindByText(dtblDetails.Rows[0]["ulb_name"].ToString().Trim());
                    if (lstULB != null)
                    {
                        ddlULB.ClearSelection(); lstULB.Selected = true;
                    }
                    ddlULB.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
        }
        /// <summary>
        /// Only an administrator can reload from a ULB change; other users return with nothing
        /// changed. The dependent lists and the vetted amount are cleared before the reload, so a
        /// ULB with no dumpsites leaves them empty.
        /// </summary>
        protected void ddlULB_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                DataTable dtbl;
                if (Session["name"].ToString() == "Administrator")
                {
                    dtbl = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_workdetails WHERE ulb_name='" + SqlEscape(ddlULB.SelectedItem.ToString().Trim()) + "' ORDER BY dumpsite_location_slno");
                }
                else
                {
                    return;
                }
                ddlDumpsite.Items.Clear();
                ddlNamoftheWork.Items.Clear();
                txtVettedAmt.Text = "";
                if (dtbl.Rows.Count > 0)
                {
                    List<ListItem> ltms = new List<ListItem>();
                    if (dtbl.Rows.Count > 0)
                    {
                        ddlDumpsite.Items.Clear();
                        for (int t = 0; t < dtbl.Rows.Count; t++)
                        {
                            ltms.Add(new ListItem(dtbl.Rows[t]["dumpsite_location"].ToString(), dtbl.Rows[t]["dumpsite_location_slno"].ToString()));
                        }
                        ddlDumpsite.Items.AddRange(ltms.ToArray());
                        ddlDumpsite.SelectedIndex = 0;
                        // Changing the body cascades down to the work list and then the vetted
                        // amount. If no dumpsites are found, the dependent lists stay empty.
                        LoadNameofthework();
                    }
                }
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
        }
        /// <summary>
        /// Works are filtered by ULB name and dumpsite name text, and each item's value is the
        /// row's slno, which LoadVettedAmount and the insert use later. If ddlDumpsite has no
        /// items, SelectedItem is null and the resulting exception is caught and logged.
        /// </summary>
        private void LoadNameofthework()
        {
            try
            {
                DataTable dtbl;
                if (Session["name"].ToString() == "Administrator")
                {
                    dtbl = objDataTransaction.SelectDataTable("select distinct nameofthe_work,slno from ancillary_workdetails where ulb_name='" + SqlEscape(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + SqlEscape(ddlDumpsite.SelectedItem.ToString().Trim()) + "' order by nameofthe_work");
                }
                else
                {
                    dtbl = objDataTransaction.SelectDataTable("select distinct nameofthe_work,slno from ancillary_workdetails where ulb_name='" + SqlEscape(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + SqlEscape(ddlDumpsite.SelectedItem.ToString().Trim()) + "' order by nameofthe_work");
                }
                if (dtbl.Rows.Count > 0)
                {
                    List<ListItem> ltms = new List<ListItem>();
                    if (dtbl.Rows.Count > 0)
                    {
                        ddlNamoftheWork.Items.Clear();
                        for (int t = 0; t < dtbl.Rows.Count; t++)
                        {
                            ltms.Add(new ListItem(dtbl.Rows[t]["nameofthe_work"].ToString(), dtbl.Rows[t]["slno"].ToString()));
                        }
                        ddlNamoftheWork.Items.AddRange(ltms.ToArray());
                        ddlNamoftheWork.SelectedIndex = 0;
                        // Keeps the vetted amount in step with the first work, which becomes
                        // selected whenever the list is rebuilt.
                        LoadVettedAmount();
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        protected void ddlDumpsite_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadNameofthework();
        }
        /// <summary>
        /// Looks up vetted_amt by ULB name and the selected work's slno, then takes only the first
        /// row.
        /// </summary>
        private void LoadVettedAmount()
        {
            try
            {
                DataTable dtbl;
                if (Session["name"].ToString() == "Administrator")
                {
                    dtbl = objDataTransaction.SelectDataTable("select vetted_amt from ancillary_workdetails where ulb_name='" + SqlEscape(ddlULB.SelectedItem.ToString().Trim()) + "' and slno='" + SqlEscape(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "'");
                }
                else
                {
                    dtbl = objDataTransaction.SelectDataTable("select vetted_amt from ancillary_workdetails where ulb_name='" + SqlEscape(Session["name"].ToString().Trim()) + "' and slno='" + SqlEscape(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "'");
                }
                // When no row matches, txtVettedAmt keeps its earlier text; only the ULB change
                // handler clears it.
                if (dtbl.Rows.Count > 0)
                {
                    txtVettedAmt.Text = dtbl.Rows[0]["vetted_amt"].ToString();
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        protected void ddlNamoftheWork_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadVettedAmount();
        }
        /// <summary>
        /// Resets the memo fields: the date becomes today's date in India Standard Time as
        /// dd/MM/yyyy, the issued list moves to its first item, and the amount becomes "0", which
        /// btnSave_Click rejects as missing.
        /// </summary>
        private void SetZero()
        {
            string istTime;
            // This is a Windows time zone id; on a host without it, FindSystemTimeZoneById throws,
            // and SetZero has no catch.
            TimeZoneInfo India0 = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time"); //India REgion
            istTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, India0).ToString("dd/MM/yyyy");
            txtaafsmemodate.Text = istTime;
            ddlaafsissued.SelectedIndex =0;
            txtaafsmemono.Text = "";
            txtaafsamt.Text = "0";
        }
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                FormsAuthentication.SignOut();
                // The keys are nulled as well as abandoned, because Abandon takes effect only when
                // the current request ends.
                Session["user_id"] = null; Session["name"] = null; Session["role"] = null;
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
                // With endResponse false, the current request keeps running after the redirect is
                // set.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Reads fixed positions of a dd/mm/yyyy string and returns yyyy/mm/dd, e.g. DD/MM/YYYY
        /// becomes YYYY/MM/DD. Input shorter than ten characters makes Substring throw; the error
        /// is logged and the input is returned unchanged.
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
        /// of the third part to drop any time, then swaps the first two parts; "3/7/2020 10:00:00"
        /// gives "07/03/2020". If there are fewer than three parts the exception is swallowed and
        /// the original text is returned. A null argument throws before the try.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strTmp = strDateTime.ToString();
            try
            {
                string[] strTmpArry = strTmp.Split('/');
                if (strTmpArry[0].Length == 1)
                {
                    strTmpArry[0] = "0" + strTmpArry[0];
                }
                if (strTmpArry[1].Length == 1)
                {
                    strTmpArry[1] = "0" + strTmpArry[1];
                }

                strTmpArry[2] = strTmpArry[2].Substring(0, 4);

                strTmp = strTmpArry[1] + "/" + strTmpArry[0] + "/" + strTmpArry[2];
                return strTmp;
            }
            catch (Exception)
            {
                return strTmp;
            }
        }
        /// <summary>
        /// Parses the same way as LocalDateTime but returns year-first, then the first part, then
        /// the second; "3/7/2020 10:00:00" gives "2020-03-07". This is yyyy-MM-dd only when the
        /// first part is the month.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strTmp = strDateTime.ToString();
            try
            {
                string[] strTmpArry = strTmp.Split('/');
                if (strTmpArry[0].Length == 1)
                {
                    strTmpArry[0] = "0" + strTmpArry[0];
                }
                if (strTmpArry[1].Length == 1)
                {
                    strTmpArry[1] = "0" + strTmpArry[1];
                }

                strTmpArry[2] = strTmpArry[2].Substring(0, 4);

                strTmp = strTmpArry[2] + "-" + strTmpArry[0] + "-" + strTmpArry[1];
                return strTmp;
            }
            catch (Exception)
            {
                return strTmp;
            }
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                string strQuery = "";
                // The duplicate check runs before the mandatory-field check and matches the work
                // name text together with the raw memo number. An empty memo number is therefore
                // checked as a duplicate before it is rejected as missing.
                strQuery = "select * from ancillary_aafs where nameofthe_work='" + SqlEscape(ddlNamoftheWork.SelectedItem.Text.Trim()) + "' and aafs_no='" + SqlEscape(txtaafsmemono.Text.ToString()) + "'";
                DataTable dtbl = objDataTransaction.SelectDataTable(strQuery);
                if (dtbl.Rows.Count > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Name of the Work & aafs no already exist')", true);
                    return;
                }
                // An amount of "0" counts as missing because SetZero puts "0" there; other zero
                // forms such as "0.00" pass.
                if ((txtaafsmemono.Text.Trim() == "") || (txtaafsmemodate.Text.Trim() == "") || (txtaafsamt.Text.Trim() == "") || (txtaafsamt.Text.Trim() == "0"))
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }
                DataTable dtblMaxSlno = new DataTable(); string MaxSlno = "";
                lock (objSlnoLock)
                {
                // CAST AS UNSIGNED makes slno sort as a number rather than as text, so
                // "0000000010" ranks above "0000000009".
                dtblMaxSlno = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM ancillary_aafs");
                if (dtblMaxSlno != null)
                {
                    // MAX over an empty table is NULL and reads as an empty string, so it is
                    // treated as 0 and the first serial number is 1.
                    if (dtblMaxSlno.Rows[0]["totrec"].ToString() == "")
                    {
                        dtblMaxSlno.Rows[0]["totrec"] = 0;
                    }
                    MaxSlno = (int.Parse(dtblMaxSlno.Rows[0]["totrec"].ToString()) + 1).ToString();
                    // Left-pads to ten digits: a maximum of 42 gives 43 and then "0000000043". A
                    // number longer than ten digits would give Substring a negative length and
                    // throw.
                    MaxSlno = "0000000000".Substring(0, "0000000000".Length - MaxSlno.Length) + MaxSlno;
                }
                string istTime;
                TimeZoneInfo India0 = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time"); //India REgion
                // The insert time is stored in India Standard Time in a sortable yyyy-MM-dd
                // HH:mm:ss form.
                istTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, India0).ToString("yyyy-MM-dd HH:mm:ss");

                strQuery = "Insert into ancillary_aafs(slno,ulb_code,ulb_name,dumpsite_location_slno,dumpsite_location,nameofthe_work_slno,nameofthe_work,estmt_vetted_amt,aafs_issued,aafs_no,aafs_dt,aafs_amt,ins_dt) values(";
                strQuery += "'" + MaxSlno.Trim() + "',";
                strQuery += "'" + SqlEscape(ddlULB.SelectedValue.ToString().Trim()) + "',";
                // Display names have their apostrophes removed before escaping, while the codes
                // and slno values on the other lines are only escaped.
                strQuery += "'" + SqlEscape(ddlULB.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                strQuery += "'" + SqlEscape(ddlDumpsite.SelectedValue.ToString().Trim()) + "',";
                strQuery += "'" + SqlEscape(ddlDumpsite.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                strQuery += "'" + SqlEscape(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "',";
                strQuery += "'" + SqlEscape(ddlNamoftheWork.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                // Each optional column sends SQL NULL when its box is empty instead of an empty
                // quoted string.
                strQuery += (txtVettedAmt.Text.Equals("")) ? "NULL," : "'" + SqlEscape(txtVettedAmt.Text.Replace("'", "").Trim()) + "',";
                strQuery += (ddlaafsissued.SelectedItem.ToString().Trim().Equals("")) ? "NULL," : "'" + SqlEscape(ddlaafsissued.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strQuery += (txtaafsmemono.Text.Equals("")) ? "NULL," : "'" + SqlEscape(txtaafsmemono.Text.Replace("'", "").Trim()) + "',";
                // The literal placeholder dd/mm/yyyy is treated as no date, so NULL is stored
                // rather than passing the placeholder to clsContant.convDate_yyymmdd.
                strQuery += ((txtaafsmemodate.Text.Equals("")) || (txtaafsmemodate.Text == "dd/mm/yyyy")) ? "NULL," : "'" + SqlEscape(clsContant.convDate_yyymmdd(txtaafsmemodate.Text)) + "',";
                strQuery += (txtaafsamt.Text.Equals("")) ? "NULL," : "'" + SqlEscape(txtaafsamt.Text.Replace("'", "").Trim()) + "',";
                strQuery += "'" + istTime.ToString() + "')";
                int intCnt = objDataTransaction.executeNonSelectSQL(strQuery);
                // A row count of zero shows the not-saved alert without throwing, so the form is
                // still reset afterwards.
                if (intCnt > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record saved Successfully')", true);
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }
                }
            }
            catch (Exception ex)
            {
                // A failure leaves the method here without resetting the form, so the user's
                // entries stay in place for another attempt.
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            // The form is reset only after a save attempt that gets past both checks without an
            // exception. The early returns leave the method before this line.
            SetZero();
        }
    }
}
