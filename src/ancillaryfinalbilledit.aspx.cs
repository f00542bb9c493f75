/*
 * Serves a web page for editing the date and amount of an ancillary final bill held in the
 * ancillary_status_financial_finalbill table of a MySQL database. A chain of five dropdowns
 * narrows the choice: body, dumpsite, name of work, work order and bill memo. Each list is
 * filtered by the selections above it, and the loaders from name of work down each call the next
 * one, so one change refreshes everything below it. Show reads the chosen row into two text boxes
 * and keeps its slno in view state, and Save writes the edited values back to that row. The
 * session user name sets the scope: "Administrator" may pick any body, while any other user is
 * held to the body whose name equals the user name, in the lists and in the read and update
 * filters.
 */
namespace sybevan
{
    using AjaxControlToolkit;
    using MySql.Data.MySqlClient;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    /// A new instance serves each request, so fields such as dtfinalbill do not outlive a postback.
    /// The one value carried from Show to Save therefore travels through ViewState.
    /// </summary>
    public class ancillaryfinalbilledit : Page
    {
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        private DataTable dtfinalbill;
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
        protected HtmlGenericControl Li45;
        protected HtmlAnchor A3001;
        protected HtmlAnchor A3003;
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
        protected HtmlAnchor A1;
        protected HtmlAnchor A708;
        protected HtmlAnchor A14;
        protected HtmlAnchor A2;
        protected HtmlAnchor A19;
        protected HtmlAnchor A7;
        protected HtmlAnchor A5;
        protected HtmlAnchor A20;
        protected HtmlAnchor A8;
        protected HtmlAnchor A3;
        protected HtmlAnchor A21;
        protected HtmlAnchor A10;
        protected HtmlAnchor A4;
        protected HtmlAnchor A22;
        protected HtmlAnchor A11;
        protected HtmlAnchor A6;
        protected HtmlAnchor A23;
        protected HtmlAnchor A13;
        protected HtmlAnchor A9;
        protected HtmlAnchor A24;
        protected HtmlAnchor A15;
        protected HtmlAnchor A12;
        protected HtmlAnchor A25;
        protected HtmlAnchor A16;
        protected HtmlAnchor A18;
        protected HtmlAnchor A26;
        protected HtmlAnchor A27;
        protected HtmlAnchor A28;
        protected HtmlAnchor A29;
        protected HtmlAnchor A30;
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
        protected HtmlAnchor AA45;
        protected HtmlAnchor AA46;
        protected HtmlAnchor AA47;
        protected HtmlAnchor AA48;
        protected HtmlAnchor AA49;
        protected HtmlAnchor A921;
        protected HtmlAnchor A922;
        protected HtmlAnchor A923;
        protected UpdatePanel UpdatePanel4;
        protected DropDownList ddlULB;
        protected DropDownList ddlDumpsite;
        protected DropDownList ddlNamoftheWork;
        protected DropDownList ddlWorkOrderNo;
        protected DropDownList ddlFinalBillMemoNo;
        protected Button btnShow;
        protected HtmlGenericControl divConsvData;
        protected UpdatePanel UpdatePanel1;
        protected HtmlGenericControl div3;
        protected CalendarExtender CalendarExtender13;
        protected TextBox txtFinalBillDate;
        protected ImageButton ImageButton13;
        protected TextBox txtFinalBillAmt;
        protected CompareValidator CompareValidator4;
        protected HtmlInputHidden Hidden1;
        protected HtmlInputHidden Hidden2;
        protected HtmlInputHidden Hidden3;
        protected HtmlInputHidden Hidden4;
        protected Button btnSave;
        public string strCurVaccin = "";
        public string strCurCode = "";
        private int intFlag = 0;
        /// <summary>
        /// Database helper created with each page instance. Page_Load opens its connections before
        /// any loader or handler runs, and every query below relies on that call having happened.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

        /// <summary>
        /// Escapes quotes and other special characters with the MySQL connector's helper so that
        /// session and dropdown text can sit inside the single-quoted literals of the SQL strings
        /// built below.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return MySqlHelper.EscapeString(value);
        }

        /// <summary>
        /// Returns an extra WHERE clause that limits a query to the logged-in body's rows. For the
        /// Administrator it is an empty string, so the query is unrestricted. For a user named X it
        /// is " and ulb_name='X'". Show and Save both append it, so a non-admin reads and updates
        /// only rows of their own body, whatever slno is posted.
        /// </summary>
        private string UlbCondition()
        {
            if (Session["name"].ToString() == "Administrator")
            {
                return "";
            }
            return " and ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "'";
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a logged-in name the user is sent to the login page. Passing true ends the
            // response here, so nothing below runs with a null session name.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            // Runs on every request, postbacks included, because the helper is a fresh object each
            // time.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            // The lists are built only on the first visit. On postbacks the dropdowns keep their
            // items and selections through view state, and the change handlers rebuild only the
            // lists below the one that changed.
            if (!base.IsPostBack)
            {
                HttpContext current = HttpContext.Current;
                clsContant.intTempSlNo = 1;
                // Order matters here. The body list must exist before LockControls can select the
                // user's body in it, and each later list is filtered by the selection in the one
                // before. LoadNameofthework already calls LoadWorkOrder, which calls
                // LoadFinalBillNo, so the later calls repeat that work with the same result.
                LoadULB();
                LoadDumpsite();
                LoadNameofthework();
                LoadWorkOrder();
                LoadFinalBillNo();
                // For non-admin users this selects and disables their own body and rebuilds the
                // lower lists. The page then starts with blank fields and the edit panel hidden.
                LockControls();
                SetZero();
                divConsvData.Visible = false;
                btnSave.Visible = false;
            }
        }

        /// <summary>
        /// Fills the body dropdown from ulb_master, using the name as the text and the code as the
        /// value. Later queries filter on the text, not the code. If the table is empty, the
        /// existing items stay in place. A database error is logged and leaves the list as it was.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    List<ListItem> list = new List<ListItem>();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        list.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(list.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception exception)
            {
                clsLogWriter.writeEx(exception, this);
            }
        }

        /// <summary>
        /// Fills the dumpsite list with the distinct locations found in final bill rows for the
        /// current body, using each location's serial number as the value. Admins get the body
        /// selected in the dropdown, and other users get their session name, so for them the
        /// dropdown selection plays no part. With no matching rows the list stays empty, and
        /// LoadNameofthework then leaves its own list empty too. Unlike the loaders below it, this
        /// one does not call the next loader itself.
        /// </summary>
        private void LoadDumpsite()
        {
            try
            {
                ddlDumpsite.Items.Clear();
                DataTable dt;
                if (Session["name"].ToString() == "Administrator")
                {
                    dt = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_status_financial_finalbill where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "' order by dumpsite_location_slno");
                }
                else
                {
                    dt = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_status_financial_finalbill where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "' order by dumpsite_location_slno");
                }
                if (dt.Rows.Count > 0)
                {
                    List<ListItem> item = new List<ListItem>();
                    List<ListItem> list2 = new List<ListItem>();
                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            item.Add(new ListItem(dt.Rows[i]["dumpsite_location"].ToString(), dt.Rows[i]["dumpsite_location_slno"].ToString()));
                        }
                        ddlDumpsite.Items.AddRange(item.ToArray());
                        ddlDumpsite.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception exception)
            {
                clsLogWriter.writeEx(exception, this);
            }
        }

        /// <summary>
        /// Holds non-admin users to their own body. It looks the session name up in ulb_master,
        /// selects the dropdown item with that text, disables the dropdown and rebuilds the four
        /// lower lists to match. If no ulb_master row matches, the dropdown stays enabled and
        /// nothing is rebuilt here. For the Administrator it only enables the dropdown. Save calls
        /// this again after each completed save, which reloads the lists and resets them to their
        /// first entries.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                if (Session["name"].ToString() != "Administrator")
                {
                    ListItem item;
                    DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "'");
                    if (dt.Rows.Count > 0)
                    {
                        // Matching is by display text. If the text is not in the list, the current
                        // selection stays, but the dropdown is still disabled below.
                        item = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                        if (item != null)
                        {
                            ddlULB.ClearSelection();
                            item.Selected = true;
                        }
                        ddlULB.Enabled = false;
                        LoadDumpsite();
                        LoadNameofthework();
                        LoadWorkOrder();
                        LoadFinalBillNo();
                    }
                }
            }
            catch (Exception exception)
            {
                clsLogWriter.writeEx(exception, this);
            }
        }

        /// <summary>
        /// For the Administrator, rebuilds the dumpsite list for the newly picked body and then the
        /// lists below it. For other users the return leaves the method at once, so the
        /// LoadNameofthework call after the try is skipped as well.
        /// </summary>
        protected void ddlULB_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ddlDumpsite.Items.Clear();
                DataTable dt;
                if (Session["name"].ToString() == "Administrator")
                {
                    dt = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_status_financial_finalbill where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "' order by dumpsite_location_slno");
                }
                else
                {
                    return;
                }
                if (dt.Rows.Count > 0)
                {
                    List<ListItem> item = new List<ListItem>();
                    List<ListItem> list2 = new List<ListItem>();
                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            item.Add(new ListItem(dt.Rows[i]["dumpsite_location"].ToString(), dt.Rows[i]["dumpsite_location_slno"].ToString()));
                        }
                        ddlDumpsite.Items.AddRange(item.ToArray());
                        ddlDumpsite.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception exception)
            {
                clsLogWriter.writeEx(exception, this);
            }
            // Sits after the try so that the lower lists are refreshed, or emptied when no
            // dumpsite came back, even if the dumpsite query failed.
            LoadNameofthework();
        }

        /// <summary>
        /// Fills the name-of-work list for the current body and dumpsite, using the name as the
        /// text and its serial number as the value. That value is what LoadWorkOrder and
        /// LoadFinalBillNo filter on. The list is cleared first and stays empty when there is no
        /// dumpsite or no matching row. It always ends by calling LoadWorkOrder outside the try, so
        /// the chain reaches the bill memo list even after an error.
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
                        dt = objDataTransaction.SelectDataTable("select distinct nameofthe_work,nameofthe_work_slno from ancillary_status_financial_finalbill where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + EscapeSql(ddlDumpsite.SelectedItem.ToString().Trim()) + "' order by nameofthe_work");
                    }
                    else
                    {
                        dt = objDataTransaction.SelectDataTable("select distinct nameofthe_work,nameofthe_work_slno from ancillary_status_financial_finalbill where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + EscapeSql(ddlDumpsite.SelectedItem.ToString().Trim()) + "' order by nameofthe_work");
                    }
                    if (dt.Rows.Count > 0)
                    {
                        List<ListItem> item = new List<ListItem>();
                        List<ListItem> list2 = new List<ListItem>();
                        if (dt.Rows.Count > 0)
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                item.Add(new ListItem(dt.Rows[i]["nameofthe_work"].ToString(), dt.Rows[i]["nameofthe_work_slno"].ToString()));
                            }
                            ddlNamoftheWork.Items.AddRange(item.ToArray());
                            ddlNamoftheWork.SelectedIndex = 0;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                clsLogWriter.writeEx(exception, this);
            }
            LoadWorkOrder();
        }
        /// <summary>
        /// Only the lists below the dumpsite are rebuilt; the body selection stays as it is.
        /// </summary>
        protected void ddlDumpsite_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadNameofthework();
        }
        /// <summary>
        /// Fills the work order list for the chosen body, dumpsite and name-of-work serial number,
        /// ordered by the work order's serial number. An empty name-of-work list leaves it empty.
        /// It then calls LoadFinalBillNo, again outside the try, so the memo list always follows.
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
                        dt = objDataTransaction.SelectDataTable("select distinct workorder_no,workorder_no_slno from ancillary_status_financial_finalbill where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + EscapeSql(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno='" + EscapeSql(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' order by workorder_no_slno");
                    }
                    else
                    {
                        dt = objDataTransaction.SelectDataTable("select distinct workorder_no,workorder_no_slno from ancillary_status_financial_finalbill where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + EscapeSql(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno='" + EscapeSql(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' order by workorder_no_slno");
                    }
                    if (dt.Rows.Count > 0)
                    {
                        List<ListItem> item = new List<ListItem>();
                        List<ListItem> list2 = new List<ListItem>();
                        if (dt.Rows.Count > 0)
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                item.Add(new ListItem(dt.Rows[i]["workorder_no"].ToString(), dt.Rows[i]["workorder_no_slno"].ToString()));
                            }
                            ddlWorkOrderNo.Items.AddRange(item.ToArray());
                            ddlWorkOrderNo.SelectedIndex = 0;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                clsLogWriter.writeEx(exception, this);
            }
            LoadFinalBillNo();
        }
        protected void ddlNamoftheWork_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadWorkOrder();
        }
        /// <summary>
        /// Fills the bill memo list with each matching bill's reference number as the text and its
        /// slno as the value, ordered by slno. Show later reads that slno. It first blanks the
        /// fields and hides the panel and the Save button, so any change higher in the chain makes
        /// the user press Show again before editing. Unlike name of work, the work order is matched
        /// by its text, not its value.
        /// </summary>
        private void LoadFinalBillNo()
        {
            try
            {
                ddlFinalBillMemoNo.Items.Clear();
                SetZero();
                divConsvData.Visible = false;
                btnSave.Visible = false;
                if (ddlWorkOrderNo.Items.Count > 0)
                {
                    DataTable dt;
                    if (Session["name"].ToString() == "Administrator")
                    {
                        dt = objDataTransaction.SelectDataTable("select distinct finalbill_ref_no,slno from ancillary_status_financial_finalbill where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + EscapeSql(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno='" + EscapeSql(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' and workorder_no='" + EscapeSql(ddlWorkOrderNo.SelectedItem.Text.Trim()) + "' order by slno");
                    }
                    else
                    {
                        dt = objDataTransaction.SelectDataTable("select distinct finalbill_ref_no,slno from ancillary_status_financial_finalbill where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + EscapeSql(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno='" + EscapeSql(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' and workorder_no='" + EscapeSql(ddlWorkOrderNo.SelectedItem.Text.Trim()) + "' order by slno");
                    }
                    if (dt.Rows.Count > 0)
                    {
                        List<ListItem> item = new List<ListItem>();
                        List<ListItem> list2 = new List<ListItem>();
                        if (dt.Rows.Count > 0)
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                item.Add(new ListItem(dt.Rows[i]["finalbill_ref_no"].ToString(), dt.Rows[i]["slno"].ToString()));
                            }
                            ddlFinalBillMemoNo.Items.AddRange(item.ToArray());
                            ddlFinalBillMemoNo.SelectedIndex = 0;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                clsLogWriter.writeEx(exception, this);
            }
        }
        protected void ddlWorkOrderNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadFinalBillNo();
        }

        /// <summary>
        /// Clears the date box and puts "0" in the amount box. Save rejects both, so a bill has to
        /// be shown and given real values before it can be saved.
        /// </summary>
        private void SetZero()
        {
            TimeZoneInfo tst = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string CurrDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tst).ToString("dd/MM/yyyy");
            txtFinalBillDate.Text = "";
            txtFinalBillAmt.Text = "0";
        }

        /// <summary>
        /// Signs out of forms authentication, clears the three session keys and abandons the
        /// session, then sends the user to the login page.
        /// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                FormsAuthentication.SignOut();
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();
                // Passing true ends the response by raising ThreadAbortException. The catch below
                // sees it and logs it before the runtime raises it again.
                Response.Redirect("~/Account/Login.aspx", true);
            }
            catch (Exception exception)
            {
                clsLogWriter.writeEx(exception, this);
            }
        }
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext current = HttpContext.Current;
                // Passing false lets the rest of the page lifecycle run instead of ending the
                // response at once.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception exception)
            {
                clsLogWriter.writeEx(exception, this);
            }
        }

        //changing date format fromd DD/MM/YYYY to YYYY/MM/DD
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            // Reads fixed positions, so the input must start with a two-digit day, a slash, a
            // two-digit month, a slash and a four-digit year. Characters 6 to 9 become the year, 3
            // and 4 the month, and 0 and 1 the day. A shorter string throws, is logged and is
            // returned unchanged. A longer one keeps only those pieces, which drops any time part.
            try
            {
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception exception)
            {
                clsLogWriter.writeEx(exception, this);
                return strValue;
            }
        }

        /// <summary>
        /// Swaps the first two slash-separated parts, pads each to two digits and keeps only the
        /// first four characters of the third part, dropping any trailing time. For example,
        /// "3/14/" followed by a year and a time becomes "14/03/" and the year. On an error, such
        /// as fewer than three parts or a third part under four characters, it returns the text
        /// unchanged. A null argument throws before the try is reached.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string str = strDateTime.ToString();
            try
            {
                string[] strArray = str.Split('/');
                if (strArray[0].Length == 1)
                {
                    strArray[0] = "0" + strArray[0];
                }
                if (strArray[1].Length == 1)
                {
                    strArray[1] = "0" + strArray[1];
                }
                strArray[2] = strArray[2].Substring(0, 4);
                return (strArray[1] + "/" + strArray[0] + "/" + strArray[2]);
            }
            catch (Exception)
            {
                return str;
            }
        }
        /// <summary>
        /// Pads the first two slash-separated parts in the same way but orders them year, first,
        /// second with dashes. So "3/14/" plus a year becomes the year followed by "-03-14". It
        /// also keeps only the first four characters of the third part and returns the raw text on
        /// any error.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string str = strDateTime.ToString();
            try
            {
                char[] separator = new char[] { '/' };
                string[] strArray = str.Split(separator);
                if (strArray[0].Length == 1)
                {
                    strArray[0] = "0" + strArray[0];
                }
                if (strArray[1].Length == 1)
                {
                    strArray[1] = "0" + strArray[1];
                }
                strArray[2] = strArray[2].Substring(0, 4);
                return (strArray[2] + "-" + strArray[0] + "-" + strArray[1]);
            }
            catch (Exception)
            {
                return str;
            }
        }

        /// <summary>
        /// Writes the edited date and amount back to the bill Show last displayed, not to the memo
        /// selected now, because the key comes from view state. The update time is stamped in India
        /// Standard Time.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                decimal finalBillAmt;
                // The date only has to be non-empty here. The amount must be present, must not be
                // the literal "0", and must parse as a decimal in invariant form once any
                // apostrophes are removed. NumberStyles.Number accepts a sign, a dot decimal point
                // and comma group separators, so "1,250.50" parses as 1250.50.
                if (txtFinalBillDate.Text.Trim() == "" || txtFinalBillAmt.Text.Trim() == "" || txtFinalBillAmt.Text.Trim() == "0" || !decimal.TryParse(txtFinalBillAmt.Text.Replace("'", "").Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out finalBillAmt))
                {
                    // When any check fails, an alert is shown and the method returns before the
                    // database is touched, so the panel stays open for correction.
                    ScriptManager.RegisterClientScriptBlock(this, base.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }
                else
                {
                    DataTable dtPumpSioRecord = new DataTable();
                    TimeZoneInfo tst = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    // Stamp for upd_dt, in the yyyy-MM-dd HH:mm:ss text layout that MySQL reads as
                    // a datetime.
                    string CurrDatetime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tst).ToString("yyyy-MM-dd HH:mm:ss");
                    // The date is written as NULL when the box is empty or still shows the
                    // "dd/mm/yyyy" placeholder. The amount is written from the parsed decimal in
                    // invariant form, so it always uses a dot decimal point. The update is keyed
                    // by the shown bill's slno plus the ULB restriction.
                    string StrLocalCMD = "update ancillary_status_financial_finalbill set finalbill_dt=" + ((txtFinalBillDate.Text.Equals("") || (txtFinalBillDate.Text == "dd/mm/yyyy")) ? "NULL" : ("'" + EscapeSql(clsContant.convDate_yyymmdd(this.txtFinalBillDate.Text)) + "'")) + ",finalbill_amt=" + (txtFinalBillAmt.Text.Equals("") ? "NULL" : finalBillAmt.ToString(CultureInfo.InvariantCulture)) + ",upd_dt='" + CurrDatetime + "' where slno='" + EscapeSql(Convert.ToString(ViewState["finalbillShownSlno"]).Trim()) + "'" + UlbCondition();
                    // Returns the number of affected rows, which decides the message below.
                    int iResult = objDataTransaction.executeNonSelectSQL(StrLocalCMD);
                    // Zero rows means either no bill was shown or the row belongs to another
                    // body, so the user is told nothing was saved.
                    if (iResult > 0)
                    {
                        ScriptManager.RegisterClientScriptBlock(this, base.GetType(), "alertMessage", "alert('Record updated successfully')", true);
                    }
                    else
                    {
                        ScriptManager.RegisterClientScriptBlock(this, base.GetType(), "alertMessage", "alert('Record not saved')", true);
                    }
                }
            }
            catch (Exception exception)
            {
                clsLogWriter.writeEx(exception, this);
                ScriptManager.RegisterClientScriptBlock(this, base.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }

            // Runs whether the save succeeded or failed, but not after it threw. It resets the
            // lock and the fields and hides the panel, so the user must press Show again to edit.
            LockControls();
            SetZero();
            divConsvData.Visible = false;
            btnSave.Visible = false;
        }

        /// <summary>
        /// Loads the bill selected in the memo list by its slno, restricted by UlbCondition, into
        /// the edit boxes, then shows the panel and the Save button. Unlike the other handlers it
        /// has no try block. When no row matches, the page is left as it was, so Save stays hidden
        /// if it was hidden.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            dtfinalbill = objDataTransaction.SelectDataTable("select * from ancillary_status_financial_finalbill where slno='" + EscapeSql(ddlFinalBillMemoNo.SelectedValue.ToString().Trim()) + "'" + UlbCondition());
            if (dtfinalbill.Rows.Count > 0)
            {
                // Resets first so that a null column shows a blank date or an amount of "0" rather
                // than values left from an earlier bill.
                SetZero();
                if (!(dtfinalbill.Rows[0]["finalbill_dt"] == DBNull.Value))
                {
                    txtFinalBillDate.Text = clsContant.convertDate2(dtfinalbill.Rows[0]["finalbill_dt"].ToString());

                }
                if (!(dtfinalbill.Rows[0]["finalbill_amt"] == DBNull.Value))
                {
                    txtFinalBillAmt.Text = dtfinalbill.Rows[0]["finalbill_amt"].ToString();
                }
                // Holds the key Save uses. Changing any dropdown afterwards reloads the memo list
                // and hides the panel, so Save cannot run against a different selection without a
                // new Show.
                ViewState["finalbillShownSlno"] = ddlFinalBillMemoNo.SelectedValue.ToString().Trim();
                divConsvData.Visible = true;
                btnSave.Visible = true;
            }
        }
    }
}
