/*
 * Records an RA bill against a work order. Signed-in users pick a ULB, dumpsite location, name of
 * work and work order from cascading drop-downs, then enter the bill number, memo number, date and
 * amount, which btnSave_Click inserts as one row of ancillary_status_financial. Each list is
 * filled by its own loader from ancillary_workorder, and LoadNameofthework ends by calling
 * LoadWorkOrder, so changing one selection clears and refills the lists below it. For any session
 * name other than Administrator, the session name itself is used as the ULB name in queries and
 * the ULB list is locked to it. All SQL is built as strings, with text passed through
 * MySqlHelper.EscapeString and unquoted numbers through NumericLiteral, and run on
 * objDataTransaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;

using System.Threading;            // for ThreadStart delegate
using System.Net;                  // DNS, IpHostEntry, Ipaddress
using System.Net.Sockets;          // Socket
using MySql.Data.MySqlClient;
namespace sybevan
{
    public partial class ancillaryrabillentry : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        private int intFlag = 0;
        /// <summary>
        /// Per-request database helper. Page_Load calls createDbConnections on it before any loader
        /// runs, and every query on this page goes through it.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Static, so one lock is shared by every request for this page in the same application
        /// domain. btnSave_Click holds it while it reads the highest slno and inserts the next one,
        /// so two saves in that process cannot compute the same number. Requests served by other
        /// processes are not covered by it.
        /// </summary>
        private static readonly object objSlnoLock = new object();

        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;


        /// <summary>
        /// Runs on every request. A missing Session["name"] ends the request with a redirect to the
        /// login page, so the code below can rely on the session name. The drop-downs are filled
        /// only on the first load; on postbacks they keep their view-state contents and the
        /// selected-index handlers refill them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }


            objDataTransaction.createDbConnections();

            lblUser.Text = Session["name"].ToString();


            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;

                // Written through clsContant itself rather than an instance, and reset to 1 on
                // each first load of the page.
                clsContant.intTempSlNo = 1;


                // Order matters: each loader reads the selection of the list filled before it.
                // LoadNameofthework also calls LoadWorkOrder itself, so the work-order list is
                // filled twice here. LockControls may then change the ULB selection and run the
                // chain again.
                LoadULB();
                LoadDumpsite();
                LoadNameofthework();
                LoadWorkOrder();
                LockControls();
                SetZero();

                if (Session["role"].ToString() == "Administrator" || Session["role"].ToString() == "CVC" || Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB" || Session["role"].ToString() == "CVCDISTRICT")
                {
                }
            }

        }



        /// <summary>
        /// Fills ddlULB from every row of ulb_master, ordered by name, with ulb_name as text and
        /// ulb_code as value, and selects the first item. When the table is empty the list is not
        /// cleared and keeps its old items; any error is only logged.
        /// </summary>
        private void LoadULB()
        {
            {

                try
                {
                    DataTable dtTable = (DataTable)objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");

                    List<ListItem> items = new List<ListItem>();

                    if (dtTable.Rows.Count > 0)
                    {
                        ddlULB.Items.Clear();
                        for (int i = 0; i < dtTable.Rows.Count; i++)
                        {

                            items.Add(new ListItem(dtTable.Rows[i]["ulb_name"].ToString(), dtTable.Rows[i]["ulb_code"].ToString()));

                        }

                        ddlULB.Items.AddRange(items.ToArray());
                        ddlULB.SelectedIndex = 0;
                    }
                }
                catch (Exception er)
                {
                    clsLogWriter.writeEx(er, this);
                }
            }  

        } 


        /// <summary>
        /// Refills ddlDumpsite with the distinct dumpsite locations in ancillary_workorder for the
        /// current ULB, valued by dumpsite_location_slno. For the Administrator session name the
        /// ULB comes from the ddlULB text; for any other name the session name is taken as the ULB
        /// name. With no matching rows the list is left empty and nothing is selected.
        /// </summary>
        private void LoadDumpsite()
        {
            {

                try
                {
                    ddlDumpsite.Items.Clear();
                    DataTable dtTable;

                    if (Session["name"].ToString() == "Administrator")
                    {
                    dtTable = (DataTable)objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by dumpsite_location_slno");
                } 
                    else
                    {
                    dtTable = (DataTable)objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' order by dumpsite_location_slno");
                }

                    if (dtTable.Rows.Count > 0)
                    {

                        List<ListItem> items = new List<ListItem>();
                        List<ListItem> itemsNew = new List<ListItem>();

                        if (dtTable.Rows.Count > 0)
                        {

                            for (int i = 0; i < dtTable.Rows.Count; i++)
                            {
                                items.Add(new ListItem(dtTable.Rows[i]["dumpsite_location"].ToString(), dtTable.Rows[i]["dumpsite_location_slno"].ToString()));


                                 

                            }

                            ddlDumpsite.Items.AddRange(items.ToArray());
                            ddlDumpsite.SelectedIndex = 0;
                    }
                    }
                }
                catch (Exception er)
                {
                    clsLogWriter.writeEx(er, this);
                }
            }

        }

        /// <summary>
        /// Ties a non-Administrator user to their own ULB. If ulb_master has a row whose name
        /// equals the session name, that item is selected in ddlULB, the list is disabled and the
        /// dumpsite, name-of-work and work-order lists are reloaded for it. If no row matches,
        /// ddlULB stays enabled; the Administrator name leaves it enabled too.
        /// </summary>
        private void LockControls()
        {

            try
            {
                ddlULB.Enabled = true;


                if (Session["name"].ToString() != "Administrator")
                {

                    DataTable dt_sel = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");

                    if (dt_sel.Rows.Count > 0)
                    {

                        ListItem item = ddlULB.Items.FindByText(dt_sel.Rows[0]["ulb_name"].ToString().Trim());

                        // FindByText returns null when no item has that exact text; the current
                        // selection is then kept, though the list is still disabled below.
                        if (item != null)
                        {
                            ddlULB.ClearSelection();
                            item.Selected = true;
                        }

                        ddlULB.Enabled = false;

                        LoadDumpsite();
                        LoadNameofthework();
                        LoadWorkOrder();
                    }
                }
            }
            catch (Exception er)
            {
                clsLogWriter.writeEx(er, this);
            }

            return;

        }
        /// <summary>
        /// Refills the dumpsite list for the newly chosen ULB, then the lists that depend on it.
        /// Only the Administrator path reloads. For any other session name the method returns right
        /// after clearing ddlDumpsite, so LoadNameofthework is not reached and the lower lists keep
        /// their old contents.
        /// </summary>
        protected void ddlULB_SelectedIndexChanged(object sender, EventArgs e)
        {

            {

                try
                {
                    ddlDumpsite.Items.Clear();
                    DataTable dtTable;

                    if (Session["name"].ToString() == "Administrator")
                        dtTable = (DataTable)objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by dumpsite_location_slno");
                    else
                        return;

                    if (dtTable.Rows.Count > 0)
                    {

                        List<ListItem> items = new List<ListItem>();
                        List<ListItem> itemsDummy = new List<ListItem>();

                        if (dtTable.Rows.Count > 0)
                        {
                            for (int i = 0; i < dtTable.Rows.Count; i++)
                            {
                                items.Add(new ListItem(dtTable.Rows[i]["dumpsite_location"].ToString(), dtTable.Rows[i]["dumpsite_location_slno"].ToString()));


                            }

                            ddlDumpsite.Items.AddRange(items.ToArray());
                            ddlDumpsite.SelectedIndex = 0;
                    }
                }
                }
                catch (Exception er)
                {
                    clsLogWriter.writeEx(er, this);
                }
            }

            // Reached only when the try did not return; LoadNameofthework in turn calls
            // LoadWorkOrder.
            LoadNameofthework();
        }


        /// <summary>
        /// Refills ddlNamoftheWork with the distinct works for the selected ULB and dumpsite text,
        /// valued by nameofthe_work_slno. When the dumpsite list is empty the name list stays
        /// cleared. LoadWorkOrder is called after the try, so even after a logged error the
        /// work-order list is rebuilt from whatever ddlNamoftheWork holds.
        /// </summary>
        private void LoadNameofthework()
        {
            {

                try
                {
                    ddlNamoftheWork.Items.Clear();

                    if (ddlDumpsite.Items.Count > 0)
                    {
                        DataTable dtTable;

                        if (Session["name"].ToString() == "Administrator")
                            dtTable = (DataTable)objDataTransaction.SelectDataTable("select distinct nameofthe_work,nameofthe_work_slno from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' order by nameofthe_work");
                    
                        else
                            dtTable = (DataTable)objDataTransaction.SelectDataTable("select distinct nameofthe_work,nameofthe_work_slno from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' order by nameofthe_work");

                        if (dtTable.Rows.Count > 0)
                        {

                            List<ListItem> items = new List<ListItem>();
                            List<ListItem> itemsDummy = new List<ListItem>();

                            if (dtTable.Rows.Count > 0)
                            {
                                for (int i = 0; i < dtTable.Rows.Count; i++)
                                {
                                    items.Add(new ListItem(dtTable.Rows[i]["nameofthe_work"].ToString(), dtTable.Rows[i]["nameofthe_work_slno"].ToString()));

                                }

                                ddlNamoftheWork.Items.AddRange(items.ToArray());
                                ddlNamoftheWork.SelectedIndex = 0;
                        }
                        }
                    }
                }
                catch (Exception er)
                {
                    clsLogWriter.writeEx(er, this);
                }
            }

            LoadWorkOrder();
        }

        /// <summary>
        /// Cascades from the dumpsite down through the name-of-work and work-order lists.
        /// </summary>
        protected void ddlDumpsite_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadNameofthework();
        }

        /// <summary>
        /// Refills ddlWorkOrderNo with the work orders matching the ULB, the dumpsite text and the
        /// selected work's serial number, ordered by tender_id. Each item has workorder_no as text
        /// and slno as value. An empty name-of-work list leaves this list empty.
        /// </summary>
        private void LoadWorkOrder()
        {
            {

                try
                {
                    ddlWorkOrderNo.Items.Clear();

                    if (ddlNamoftheWork.Items.Count > 0)
                    {
                        DataTable dtTable;

                        // nameofthe_work_slno is compared unquoted, so the selected value goes
                        // through NumericLiteral. A non-numeric value throws, and the list stays
                        // cleared.
                        if (Session["name"].ToString() == "Administrator")
                            dtTable = (DataTable)objDataTransaction.SelectDataTable("select workorder_no,slno from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno=" + NumericLiteral(ddlNamoftheWork.SelectedValue.ToString()) + " order by tender_id" );
                        
                        else
                            dtTable = (DataTable)objDataTransaction.SelectDataTable("select workorder_no,slno from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno=" + NumericLiteral(ddlNamoftheWork.SelectedValue.ToString()) + " order by tender_id");

                        if (dtTable.Rows.Count > 0)
                        {

                            List<ListItem> items = new List<ListItem>();
                            List<ListItem> itemsDummy = new List<ListItem>();

                            if (dtTable.Rows.Count > 0)
                            {
                                for (int i = 0; i < dtTable.Rows.Count; i++)
                                {
                                    items.Add(new ListItem(dtTable.Rows[i]["workorder_no"].ToString(), dtTable.Rows[i]["slno"].ToString()));

                                }

                                ddlWorkOrderNo.Items.AddRange(items.ToArray());
                                ddlWorkOrderNo.SelectedIndex = 0;
                            }
                        }
                    }
                }
                catch (Exception er)
                {
                    clsLogWriter.writeEx(er, this);
                }
            }

        }

        protected void ddlNamoftheWork_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadWorkOrder();
        }

        /// <summary>
        /// Turns text into a number literal that can be placed unquoted in SQL. It trims the text,
        /// allows only an optional leading sign and a decimal point under invariant culture, and
        /// writes the decimal back with invariant culture. For example " 12 " gives "12", and
        /// "-3.50" gives "-3.50" because the decimal keeps its scale. "1,000", an empty string or
        /// letters throw FormatException, which the callers leave to their catch blocks.
        /// </summary>
        private static string NumericLiteral(string strValue)
        {
            return decimal.Parse(strValue.Trim(), System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// Resets the entry fields: the RA bill number returns to its first item, and the memo
        /// number and date are emptied. The amount is set to "0", which btnSave_Click treats as
        /// missing, so the user must type a new amount before the next save.
        /// </summary>
        private void SetZero()
        {
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            DateTime INST_TIME = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE);

            string strSystemDate;
            strSystemDate = INST_TIME.ToString("dd/MM/yyyy");

            ddlrabillno.SelectedIndex = 0;
            txtRABillMemoNo.Text = "";
            txtRABillDate.Text = "";
            txtRABillAmt.Text = "0";
        }

        protected void linkLogout_Click(object sender, EventArgs e)
        {
            {
                try
                {
                    // Signs out of forms authentication, clears the three session keys and
                    // abandons the session before redirecting with the response ended.
                    System.Web.Security.FormsAuthentication.SignOut();
                    Session["user_id"] = null;
                    Session["name"] = null;
                    Session["role"] = null;

                    Session.Abandon();

                    Response.Redirect("~/Account/Login.aspx", true);

                }
                catch (Exception er)
                {
                    clsLogWriter.writeEx(er, this);
                }
            }

        }

        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            {
                try
                {
                    HttpContext context = HttpContext.Current;
                    // endResponse is false, so the current request keeps running its page life
                    // cycle after the redirect is set.
                    Response.Redirect("~/default.aspx", false);

                }
                catch (Exception er)
                {
                    clsLogWriter.writeEx(er, this);
                }
            }
        }


        /// <summary>
        /// Reorders a dd/MM/yyyy string by fixed positions into yyyy/MM/dd. Characters 6 to 9
        /// become the year, 3 and 4 the month, and 0 and 1 the day; the separators are not checked.
        /// A string shorter than ten characters makes Substring throw; the error is logged and the
        /// input is returned unchanged.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            {

                try
                {
                    strValue = strValue.Substring(6, 4) + '/' + strValue.Substring(3, 2) + '/' + strValue.Substring(0, 2);

                    return strValue;

                }
                catch (Exception er)
                {
                    clsLogWriter.writeEx(er, this);
                    return strValue;
                }
            }

        }

        /// <summary>
        /// Splits on '/', pads the first two parts to two digits, cuts the third to its first four
        /// characters (dropping any time text after the year) and swaps the first two parts, so
        /// "3/7/yyyy 10:15:00" becomes "07/03/yyyy". Fewer than three parts, or a third part
        /// shorter than four characters, throws inside the try, and the original text is returned.
        /// A null argument throws before the try.
        /// </summary>
        protected String LocalDateTime(object strDateTime)
        {
            string strD = strDateTime.ToString();

            try
            {
                string[] strDT = strD.Split('/');

                if (strDT[0].Length == 1)
                {
                    strDT[0] = "0" + strDT[0];
                }

                if (strDT[1].Length == 1)
                {
                    strDT[1] = "0" + strDT[1];
                }

                strDT[2] = strDT[2].Substring(0, 4);

                strD = strDT[1] + '/' + strDT[0] + '/' + strDT[2];

                return strD;
            }
            catch (Exception er)
            {

                return strD;
            }
        }


        /// <summary>
        /// Splits and pads the same way as LocalDateTime, but joins the parts as year, first,
        /// second with dashes, so "3/7/yyyy 10:15:00" becomes "yyyy-03-07". Bad input returns the
        /// original text, and a null argument throws before the try.
        /// </summary>
        protected String DatabaseDateTime(object strDateTime)
        {
            string strD = strDateTime.ToString();

            try
            {
                string[] strDT = strD.Split('/');

                if (strDT[0].Length == 1)
                {
                    strDT[0] = "0" + strDT[0];
                }

                if (strDT[1].Length == 1)
                {
                    strDT[1] = "0" + strDT[1];
                }

                strDT[2] = strDT[2].Substring(0, 4);

                strD = strDT[2] + '-' + strDT[0] + '-' + strDT[1];

                return strD;
            }
            catch (Exception er)
            {

                return strD;
            }
        }
        /// <summary>
        /// Saves one RA bill row. It first rejects a work order and RA bill number that are already
        /// recorded, then rejects missing fields, and only then, under objSlnoLock, takes the next
        /// slno and inserts. Any exception, including a non-numeric RA bill number in the duplicate
        /// check, is logged and reported as 'Record not saved'.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            {

                try
                {

                // The duplicate check matches on the work-order text, not its slno, together with
                // the RA bill number.
                string strsql = "select * from ancillary_status_financial where workorder_no='" + MySqlHelper.EscapeString(ddlWorkOrderNo.SelectedItem.Text.Trim()) + "' and rabill_no=" + NumericLiteral(ddlrabillno.SelectedItem.Text);
                DataTable dtTable = objDataTransaction.SelectDataTable(strsql);

                if(dtTable.Rows.Count > 0 )
                    {
                        ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "alertMessage", "alert('Workorder and RA Bill already exist')", true);
                        return;
                    }



                // An amount of "0" counts as missing; that is the value SetZero leaves.
                if( txtRABillMemoNo.Text.Trim()==""  || txtRABillDate.Text.Trim()=="" || txtRABillAmt.Text.Trim()=="" || txtRABillAmt.Text.Trim()=="0")
                {
                        ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                        return ;
                }


                DataTable dt_max_slno = new DataTable();
                string strSlNo = "";

                // The maximum is read and the row inserted inside the lock, so no other save in
                // this process can take the same number in between.
                lock (objSlnoLock)
                {
                // slno is compared as an unsigned number, not as text. On an empty table MAX
                // returns NULL, which reads back as an empty string and is replaced by 0 below.
                dt_max_slno = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM ancillary_status_financial");
                if (dt_max_slno != null)
                {
                    if (dt_max_slno.Rows[0]["totrec"].ToString() == "")
                    {
                        dt_max_slno.Rows[0]["totrec"] = 0;
                    }
                    // Next number, left-padded to ten digits: a maximum of 41 gives "42" and then
                    // "0000000042". A maximum beyond the int range makes int.Parse throw into the
                    // catch. If SelectDataTable returns null, strSlNo stays empty and the row is
                    // inserted with an empty slno.
                    strSlNo = (int.Parse(dt_max_slno.Rows[0]["totrec"].ToString()) + 1).ToString();
                    strSlNo = "0000000000".Substring(0, "0000000000".Length - strSlNo.Length) + strSlNo;
                }

               string strCurrentSystemDateTime;

                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // The insert time is India Standard Time converted from UTC, formatted as a MySQL
                // datetime literal.
                DateTime INST_TIME = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE);

                strCurrentSystemDateTime = INST_TIME.ToString("yyyy-MM-dd HH:mm:ss");

                string strSQL = "Insert into ancillary_status_financial(slno,ulb_code,ulb_name,dumpsite_location_slno,dumpsite_location,nameofthe_work_slno,nameofthe_work,workorder_no_slno,workorder_no,rabill_no,rabill_ref_no,rabill_dt,rabill_amt,ins_dt) values(";

                strSQL = strSQL + "'" + strSlNo.Trim() + "',";
                // ulb_code goes in unquoted, so it must pass NumericLiteral; the other
                // serial-number values are inserted as quoted strings.
                strSQL = strSQL + NumericLiteral(ddlULB.SelectedValue.ToString()) + ",";
                // Single quotes are stripped from the names before escaping, so a name containing
                // an apostrophe is stored without it.
                strSQL = strSQL + "'" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                strSQL = strSQL + "'" + MySqlHelper.EscapeString(ddlDumpsite.SelectedValue.ToString().Trim()) + "',";
                strSQL = strSQL + "'" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim().Replace("'","")) + "',";
                strSQL = strSQL + "'" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "',";
                strSQL = strSQL + "'" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                strSQL = strSQL + "'" + MySqlHelper.EscapeString(ddlWorkOrderNo.SelectedValue.ToString().Trim()) + "',";
                strSQL = strSQL + "'" + MySqlHelper.EscapeString(ddlWorkOrderNo.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                // The RA bill number is parsed as a plain decimal with an optional sign and
                // decimal point only; anything else throws, and the save ends in the catch with
                // an alert.
                strSQL = strSQL + NumericLiteral(ddlrabillno.SelectedItem.ToString()) + ",";
                strSQL = strSQL  + (txtRABillMemoNo.Text.Equals("")  ? "NULL," : "'" + MySqlHelper.EscapeString(txtRABillMemoNo.Text.Replace("'", "").Trim()) + "',");
                // The date goes through clsContant.convDate_yyymmdd, and a null result is inserted
                // as an empty quoted string. The literal text "dd/mm/yyyy" is stored as NULL.
                strSQL = strSQL  + (txtRABillDate.Text.Equals("") || txtRABillDate.Text == "dd/mm/yyyy" ? "NULL," : "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtRABillDate.Text) ?? "") + "',") ;
                // The amount is stored as quoted text with its quotes removed; it is not checked
                // to be a number here.
                strSQL = strSQL  + (txtRABillAmt.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtRABillAmt.Text.Replace("'", "").Trim()) + "',");
            strSQL = strSQL  + "'" + strCurrentSystemDateTime.ToString()  + "')";

                // The affected-row count returned by executeNonSelectSQL decides which alert is
                // shown.
                int iRowAffected = objDataTransaction.executeNonSelectSQL(strSQL);

                if (iRowAffected > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "alertMessage", "alert('Record saved Successfully')", true);

                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }
                }
                }
                catch (Exception er)
                {
                    clsLogWriter.writeEx(er, this);
                    ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                    return;
                }

            }

            // The form is reset after every save attempt that reaches the insert, including a
            // failed insert, but not after an exception or the duplicate or missing-field returns,
            // which keep what the user typed.
            SetZero();
        }
    }
}
