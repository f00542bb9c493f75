/*
 * Records a final bill against an ancillary work order on a MySQL-backed ASP.NET page. The page
 * fills four cascading drop-downs from ancillary_workorder: ULB, then dumpsite, then name of work,
 * then work order. Each loader clears its list and ends by reloading the next level, so changing
 * one level refreshes everything below it. Users other than "Administrator" are tied to the ULB
 * whose name matches their session name, and that drop-down is locked for them. Saving rejects
 * duplicate work orders and memo numbers, checks the required fields, then inserts a row with the
 * next zero-padded serial number and a timestamp in India Standard Time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

namespace sybevan
{
    public partial class ancillaryfinalbillentry : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        /// <summary>
        /// Created once per page instance, so each request opens its own connections in Page_Load
        /// before any query runs.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Static, so one lock object is shared by every request to this page in the same
        /// application process; it makes the max-serial read and the insert in btnSave_Click run
        /// one request at a time, but only within that process.
        /// </summary>
        private static readonly object objSlnoLock = new object();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with one argument ends the request, so the
            // Session["name"].ToString() calls below are never reached with a null name.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx");
            }

            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {
                // This is reset to 1 on every first, non-postback load of the page.
                clsContant.intTempSlNo = 1;
                LoadULB();
                LoadDumpsite();
                LoadNameofthework();
                LoadWorkOrder();
                // This runs after the first loads, so a non-administrator's lists are rebuilt once
                // more after their own ULB has been selected.
                LockControls();
                SetZero();
            }
        }
        /// <summary>
        /// MySqlHelper.EscapeString escapes quotes and backslashes so a value can sit inside the
        /// single-quoted literals of the MySQL queries built here.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return MySql.Data.MySqlClient.MySqlHelper.EscapeString(value);
        }
        /// <summary>
        /// Each item shows ulb_name and carries ulb_code as its value. The list is cleared only
        /// when rows come back, so an empty result leaves the previous items in place.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> Source = new List<ListItem>();
                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        Source.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(Source.ToArray());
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
                ddlDumpsite.Items.Clear();
                DataTable dt;
                // The Administrator filters by the ULB chosen in the drop-down; any other user
                // filters by their own session name, whatever the drop-down shows.
                if (Session["name"].ToString() == "Administrator")
                {
                    // If ddlULB has no items, SelectedItem is null; the resulting exception is
                    // logged and the dumpsite list stays empty.
                    dt = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_workorder where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "' order by dumpsite_location_slno");
                }
                else
                {
                    dt = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_workorder where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "' order by dumpsite_location_slno");
                }
                if (dt.Rows.Count > 0)
                {
                    List<ListItem> Source = new List<ListItem>();
                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            Source.Add(new ListItem(dt.Rows[i]["dumpsite_location"].ToString(), dt.Rows[i]["dumpsite_location_slno"].ToString()));
                        }
                        ddlDumpsite.Items.AddRange(Source.ToArray());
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
        /// The Administrator leaves with the ULB list enabled. Any other user gets the ulb_master
        /// row named like their session, that ULB is selected by its text, the list is disabled and
        /// the cascade is reloaded. With no matching row, the list stays enabled on its first
        /// entry.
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

                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "'");
                if (dt.Rows.Count > 0)
                {
                    ListItem selectedListItem = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                    if (selectedListItem != null)
                    {
                        ddlULB.ClearSelection();
                        selectedListItem.Selected = true;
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
        /// <summary>
        /// This reloads the dumpsites only for the Administrator, then reloads the levels below
        /// through LoadNameofthework.
        /// </summary>
        protected void ddlULB_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ddlDumpsite.Items.Clear();
                DataTable dt;
                if (Session["name"].ToString() == "Administrator")
                {
                    dt = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_workorder where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "' order by dumpsite_location_slno");
                }
                else
                {
                    // Returning here also skips LoadNameofthework below, so a non-administrator's
                    // lists are left as they are.
                    return;
                }
                if (dt.Rows.Count > 0)
                {
                    List<ListItem> Source = new List<ListItem>();
                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            Source.Add(new ListItem(dt.Rows[i]["dumpsite_location"].ToString(), dt.Rows[i]["dumpsite_location_slno"].ToString()));
                        }
                        ddlDumpsite.Items.AddRange(Source.ToArray());
                        ddlDumpsite.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            LoadNameofthework();
        }
        /// <summary>
        /// Nothing is queried when there are no dumpsites, but LoadWorkOrder still runs at the end,
        /// so the work-order list is cleared as well.
        /// </summary>
        private void LoadNameofthework()
        {
            try
            {
                ddlNamoftheWork.Items.Clear();
                if (ddlDumpsite.Items.Count > 0)
                {
                    DataTable dt;
                    if (Session["name"].ToString() == "Administrator")
                    {
                        // Dumpsites are matched on their displayed text, while LoadWorkOrder
                        // matches the name of work on its slno value.
                        dt = objDataTransaction.SelectDataTable("select distinct nameofthe_work,nameofthe_work_slno from ancillary_workorder where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + EscapeSql(ddlDumpsite.SelectedItem.ToString().Trim()) + "' order by nameofthe_work");
                    }
                    else
                    {
                        dt = objDataTransaction.SelectDataTable("select distinct nameofthe_work,nameofthe_work_slno from ancillary_workorder where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + EscapeSql(ddlDumpsite.SelectedItem.ToString().Trim()) + "' order by nameofthe_work");
                    }
                    if (dt.Rows.Count > 0)
                    {
                        List<ListItem> Source = new List<ListItem>();
                        if (dt.Rows.Count > 0)
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                Source.Add(new ListItem(dt.Rows[i]["nameofthe_work"].ToString(), dt.Rows[i]["nameofthe_work_slno"].ToString()));
                            }
                            ddlNamoftheWork.Items.AddRange(Source.ToArray());
                            ddlNamoftheWork.SelectedIndex = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            // This is outside the try block, so the work-order list is rebuilt even after a failed
            // query here.
            LoadWorkOrder();
        }
        protected void ddlDumpsite_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadNameofthework();
        }
        /// <summary>
        /// The list shows workorder_no and carries the row's slno as its value. btnSave_Click
        /// stores the value as workorder_no_slno and the text as workorder_no.
        /// </summary>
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
                        dt = objDataTransaction.SelectDataTable("select workorder_no,slno from ancillary_workorder where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + EscapeSql(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno='" + EscapeSql(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' order by tender_id");
                    }
                    else
                    {
                        dt = objDataTransaction.SelectDataTable("select workorder_no,slno from ancillary_workorder where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + EscapeSql(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno='" + EscapeSql(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' order by tender_id");
                    }
                    if (dt.Rows.Count > 0)
                    {
                        List<ListItem> Source = new List<ListItem>();
                        if (dt.Rows.Count > 0)
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                Source.Add(new ListItem(dt.Rows[i]["workorder_no"].ToString(), dt.Rows[i]["slno"].ToString()));
                            }
                            ddlWorkOrderNo.Items.AddRange(Source.ToArray());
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
        /// Amount "0" is the blank state; btnSave_Click treats "0" as a missing amount.
        /// </summary>
        private void SetZero()
        {
            txtFinalBillMemoNo.Text = "";
            txtFinalBillDate.Text = "";
            txtFinalBillAmt.Text = "0";
          
        }
        /// <summary>
        /// Clears the forms-authentication cookie and the three session keys, then abandons the
        /// session, so the next Page_Load check sends the user to the login page.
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
                // Passing false lets the current request finish instead of ending it at once.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Rearranges a dd/MM/yyyy string into yyyy/MM/dd using characters 6–9, 3–4 and 0–1. A
        /// string shorter than 10 characters throws; the error is logged and the input is returned
        /// unchanged.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                strValue = strValue.Substring(6, 4)
                            + "/" + strValue.Substring(3, 2)
                            + "/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                return strValue;
            }
        }
        /// <summary>
        /// Splits on '/', pads the first two fields to two digits, keeps only the first four
        /// characters of the third field, which drops any time part, and swaps the first two
        /// fields. A month-first value therefore comes out day-first. Fewer than three fields, or a
        /// third field under four characters, returns the original string. A null argument throws
        /// before the try block.
        /// </summary>
        protected string LocalDateTime(Object strDateTime)
        {
            string strDttm = strDateTime.ToString();
            try
            {
                String[] parts = strDttm.Split('/');
                if (parts[0].Length == 1)
                {
                    parts[0] = "0" + parts[0];
                }
                if (parts[1].Length == 1)
                {
                    parts[1] = "0" + parts[1];
                }
                parts[2] = parts[2].Substring(0, 4);
                strDttm = parts[1] + "/" + parts[0] + "/" + parts[2];
                return strDttm;
            }
            catch (Exception)
            {
                return strDttm;
            }
        }
        /// <summary>
        /// Applies the same split, padding and trimming as LocalDateTime, but writes the year
        /// first, then the first field, then the second. A month-first input therefore gives
        /// yyyy-MM-dd, and a malformed one comes back unchanged.
        /// </summary>
        protected string DatabaseDateTime(Object strDateTime)
        {
            string strDttm = strDateTime.ToString();
            try
            {
                String[] parts = strDttm.Split('/');

                if (parts[0].Length == 1)
                {
                    parts[0] = "0" + parts[0];
                }
                if (parts[1].Length == 1)
                {
                    parts[1] = "0" + parts[1];
                }
                parts[2] = parts[2].Substring(0, 4);
                strDttm = parts[2] + "-" + parts[0] + "-" + parts[1];
                return strDttm;
            }
            catch (Exception)
            {
                return strDttm;
            }
        }
        public string strGpId, strFileNm, strChildId, strChldCatg, strCategory, strChildNew;
        /// <summary>
        /// The checks run in this order: an existing final bill for the work order, then an
        /// existing memo number, then the required fields. Each check stops with its own alert
        /// before any serial number is taken.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                //Check Work Order Entry Available or Not
                string strSQL = "select * from ancillary_status_financial_finalbill where workorder_no='" + EscapeSql(ddlWorkOrderNo.SelectedItem.Text.Trim()) + "'";
                DataTable dt = objDataTransaction.SelectDataTable(strSQL);
                // A work order can carry only one final bill; it is matched on the work order's
                // displayed number.
                if (dt.Rows.Count > 0)
                {
                    ScriptManager.RegisterClientScriptBlock((Page)this, this.GetType(), "alertMessage", "alert('Work Order already exist')", true);
                    return;
                }
                //Check Final Bill Entry Available or Not
                string strSQL_1 = "select * from ancillary_status_financial_finalbill where finalbill_ref_no='" + EscapeSql(txtFinalBillMemoNo.Text.Trim()) + "'";
                DataTable dt_1 = objDataTransaction.SelectDataTable(strSQL_1);
                if (dt_1.Rows.Count > 0)
                {
                    ScriptManager.RegisterClientScriptBlock((Page)this, this.GetType(), "alertMessage", "alert('Final Bill already exist')", true);
                    return;
                }

                // An amount of "0", the value SetZero leaves, is treated as missing, like a blank
                // field.
                if (txtFinalBillMemoNo.Text.Trim() == "" || txtFinalBillDate.Text.Trim() == "" || txtFinalBillAmt.Text.Trim() == "" || txtFinalBillAmt.Text.Trim() == "0")
                {
                    ScriptManager.RegisterClientScriptBlock((Page)this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }

                DataTable dt1 = new System.Data.DataTable();
                string intSlno = "";
                lock (objSlnoLock)
                {
                // MAX over an empty table returns a single row with NULL. It reads as "", is
                // replaced by 0, and the next serial number becomes 1.
                dt1 = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM ancillary_status_financial_finalbill");
                if (dt1 != null)
                {
                    if (dt1.Rows[0]["totrec"].ToString() == "")
                    {
                        dt1.Rows[0]["totrec"] = 0;
                    }
                    // The next number is padded with zeros to 10 characters; for example, a max of
                    // 41 gives "42" and then "0000000042". A number longer than 10 digits makes
                    // Substring throw, which ends in the "Record not saved" alert.
                    intSlno = (int.Parse(dt1.Rows[0]["totrec"].ToString()) + 1).ToString();
                    intSlno = "0000000000".Substring(0, ("0000000000".Length - intSlno.Length)) + intSlno;
                }

                // "India Standard Time" is the Windows time zone ID; the converted time is stored
                // as ins_dt in yyyy-MM-dd HH:mm:ss form.
                TimeZoneInfo indiaTime = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                String DTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, indiaTime).ToString("yyyy-MM-dd HH:mm:ss");
                
                string strSQLED = "Insert into ancillary_status_financial_finalbill(slno,ulb_code,ulb_name,dumpsite_location_slno,dumpsite_location,nameofthe_work_slno,nameofthe_work,workorder_no_slno,workorder_no,finalbill_ref_no,finalbill_dt,finalbill_amt,ins_dt) values(";
                strSQLED = strSQLED + "'" + intSlno.Trim() + "',";
                strSQLED = strSQLED + "'" + EscapeSql(ddlULB.SelectedValue.ToString().Trim()) + "',";
                // For each drop-down, the value column stores the selected value and the name
                // column stores the text with single quotes removed before escaping.
                strSQLED = strSQLED + "'" + EscapeSql(ddlULB.SelectedItem.ToString().Trim().Replace("'","")) + "',";
                strSQLED = strSQLED + "'" + EscapeSql(ddlDumpsite.SelectedValue.ToString().Trim()) + "',";
                strSQLED = strSQLED + "'" + EscapeSql(ddlDumpsite.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                strSQLED = strSQLED + "'" + EscapeSql(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "',";
                strSQLED = strSQLED + "'" + EscapeSql(ddlNamoftheWork.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                strSQLED = strSQLED + "'" + EscapeSql(ddlWorkOrderNo.SelectedValue.ToString().Trim()) + "',";
                strSQLED = strSQLED + "'" + EscapeSql(ddlWorkOrderNo.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                // The empty checks here only matter for untrimmed input, because blank trimmed
                // fields were already rejected above.
                strSQLED += ((txtFinalBillMemoNo.Text.Equals("")) ? "NULL," : "'" + EscapeSql(txtFinalBillMemoNo.Text.Replace("'", "").Trim()) + "',");
                // The date stays NULL when empty or still showing the "dd/mm/yyyy" placeholder;
                // otherwise it passes through clsContant.convDate_yyymmdd before escaping.
                strSQLED += ((txtFinalBillDate.Text.Equals("") || txtFinalBillDate.Text == "dd/mm/yyyy") ? "NULL," : "'" + EscapeSql(clsContant.convDate_yyymmdd(txtFinalBillDate.Text)) + "',");
                strSQLED += ((txtFinalBillAmt.Text.Equals("")) ? "NULL," : "'" + EscapeSql(txtFinalBillAmt.Text.Replace("'", "").Trim()) + "',");
                strSQLED = strSQLED + "'" + DTime.ToString() + "')"; 
                int intOutput = objDataTransaction.executeNonSelectSQL(strSQLED);
                // Success is judged by the affected-row count from executeNonSelectSQL; zero rows
                // gives the "Record not saved" alert.
                if (intOutput > 0)
                {
                    ScriptManager.RegisterClientScriptBlock((Page)this, this.GetType(), "alertMessage", "alert('Record saved Successfully')", true);
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock((Page)this, this.GetType(), "alertMessage", "alert('Record not saved')", true);

                }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the checks, serial number or insert is logged, shows "Record not
                // saved" and returns before SetZero.
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock((Page)this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            // This runs after a save attempt that reaches the insert. The early returns above and
            // an exception skip it, so the user keeps what they typed.
            SetZero();
        }
    }
}
