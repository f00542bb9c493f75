/*
 * Serves an attendance report over the attendance_master table. On first load it fills department,
 * employee, month and year dropdowns from that table; three postback handlers then turn the chosen
 * values into one SQL query. Each handler builds the same period clause and department or employee
 * filter, then renders rows into tableReport, streams an EPPlus workbook from ExportToExcel, or
 * streams comma-separated text from ToCSV. All queries go through objDataTransaction, whose
 * connections Page_Load opens on each request. Month items carry month_code as value, employee
 * items carry emp_code, and the text All means no filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;
using MySql.Data.MySqlClient;
using System.Web.UI.HtmlControls;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Drawing;

namespace sybevan
{
    public partial class attendancereport : System.Web.UI.Page
    {
        public string strGpId = null;
        public string strFileNm = null;
        public string strChildId = null;
        public string strChldCatg = null;
        public string strCategory = null, strChildNew = null;
        public string strCurVaccin = "", strCurCode = "";
        int intFlag = 0;
        /// <summary>
        /// One helper per page instance, and every query on this page runs through it. Page_Load
        /// calls createDbConnections on it before any click handler runs, so a handler that queries
        /// before Page_Load has run has no opened connection to use.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Runs on every request, postbacks included. It blocks anonymous access, opens the
        /// database connections and shows the user name. Only on the first GET does it adjust the
        /// menu for the session role and fill the filter dropdowns.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with true ends the response. So for a session without a name,
            // neither the ToString on the next lines nor any click handler is reached.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            // Done before the IsPostBack check because the click handlers run later in the same
            // request and query through this object.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            // On postbacks the dropdowns keep their items and selections through view state.
            // Refilling them here would reset each SelectedIndex to 0 before btnShow_Click or the
            // export handlers read them, so the report would ignore what the user picked.
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;
                clsContant.intTempSlNo = 1;
                // For the two role names tested here, the controls dd1 to dd11 are hidden. A
                // WebForms control with Visible false is not rendered at all, so nothing of it
                // reaches the browser.
                if (Session["role"].ToString() == "BRIVELOR" || Session["role"].ToString() == "BRIVELOR Administrator")
                {
                    dd1.Visible = false;
                    dd2.Visible = false;
                    dd3.Visible = false;
                    dd4.Visible = false;
                    dd5.Visible = false;
                    dd6.Visible = false;
                    dd7.Visible = false;
                    dd8.Visible = false;
                    dd9.Visible = false;
                    dd10.Visible = false;
                    dd11.Visible = false;
                }
                // This role gets its own menu: a few entries are switched on and a long list is
                // switched off. This test is separate from the one above, so a role that matches
                // neither leaves each control at its markup default.
                if (Session["role"].ToString() == "ALLAREL Administrator")
                {
                    dd92.Visible = false;
                    Li2.Visible = true;
                    A931.Visible = true;
                    A932.Visible = true;
                    A933.Visible = true;
                    A934.Visible = true;
                    A935.Visible = true;
                    A936.Visible = true;
                    A937.Visible = true;
                    Li3.Visible = true;
                    A1001.Visible = true;
                    A1002.Visible = true;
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
                    A708.Visible = false;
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
                    A921.Visible = false;
                    A922.Visible = false;
                    A923.Visible = false;
                }
                // The order matters. LoadEmployee reads ddlDept.SelectedItem, which only holds All
                // after LoadDepartment has filled the list. The month and year loads are
                // independent of both.
                LoadDepartment();
                LoadEmployee();
                LoadMonthYear();
            }
        }
        /// <summary>
        /// Fills ddlDept with All followed by each distinct department in alphabetical order. The
        /// value of each item equals its text, and the handlers compare the text against All.
        /// </summary>
        private void LoadDepartment()
        {
            try
            {
                DataTable dtDepartment = objDataTransaction.SelectDataTable("select distinct department from attendance_master order by department");
                List<ListItem> department = new List<ListItem>();
                // When the table has no rows, ddlDept is left exactly as the markup declared it.
                // It is not cleared, so any items from the markup stay.
                if (dtDepartment.Rows.Count > 0)
                {
                    ddlDept.Items.Clear();
                    // The All entry uses All as its value too. Every check on this page looks at
                    // SelectedItem.Text, so a real department literally named All would be treated
                    // as no filter.
                    department.Add(new ListItem("All", "All"));
                    for (int i = 0; i < dtDepartment.Rows.Count; i++)
                    {
                        department.Add(new ListItem(dtDepartment.Rows[i]["department"].ToString(), dtDepartment.Rows[i]["department"].ToString()));
                    }
                    ddlDept.Items.AddRange(department.ToArray());
                    ddlDept.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged. The page still renders, with whatever items the
                // dropdown already had.
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Wired to the department dropdown, so choosing a department rebuilds the employee list
        /// from the database and drops the previous employee selection back to All.
        /// </summary>
        protected void LoadDepartment_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadEmployee();
        }
        /// <summary>
        /// Rebuilds ddlEmpName for the current department. The item text is emp_name and the value
        /// is emp_code, and the handlers send that code to the database when a single employee is
        /// chosen.
        /// </summary>
        private void LoadEmployee()
        {
            try
            {
                DataTable dtEmployee = null;
                // With All, the query also selects department so that it can sort by department
                // first. Because DISTINCT then covers the (name, code, department) triple, an
                // employee whose rows span two departments appears twice in the list.
                if (ddlDept.SelectedItem.Text.Trim() == "All")
                {
                    dtEmployee = objDataTransaction.SelectDataTable("select distinct emp_name,emp_code,department from attendance_master order by department,emp_name");
                }
                else
                {
                    // The department text is passed through MySqlHelper.EscapeString before it is
                    // placed inside the quoted literal, so a quote character in a department name
                    // does not end the string early.
                    dtEmployee = objDataTransaction.SelectDataTable("select distinct emp_name,emp_code from attendance_master where department='" + MySqlHelper.EscapeString(ddlDept.SelectedItem.Text.Trim()) + "' order by emp_name");
                }
                List<ListItem> employee = new List<ListItem>();
                // If the query returns no rows, the list is not cleared, and the employees of the
                // previously chosen department stay selectable.
                if (dtEmployee.Rows.Count > 0)
                {
                    ddlEmpName.Items.Clear();
                    // Value 0 marks All. The handlers test the Text All, though, and only read
                    // SelectedValue once a named employee is chosen.
                    employee.Add(new ListItem("All", "0"));
                    for (int i = 0; i < dtEmployee.Rows.Count; i++)
                    {
                        // The value is emp_code. If the same code occurs with two spellings of the
                        // name, DISTINCT keeps both pairs, so two items carry one code.
                        employee.Add(new ListItem(dtEmployee.Rows[i]["emp_name"].ToString(), dtEmployee.Rows[i]["emp_code"].ToString()));
                    }
                    ddlEmpName.Items.AddRange(employee.ToArray());
                    ddlEmpName.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Fills both month dropdowns with the same month items and both year dropdowns with the
        /// same year items. It selects the first of each, so the default period is the earliest
        /// month_code of the earliest year.
        /// </summary>
        private void LoadMonthYear()
        {
            try
            {
                // DISTINCT covers the (mnth, month_code) pair. If one month_code appears with two
                // different mnth texts, both become items with the same value.
                DataTable dtMonth = objDataTransaction.SelectDataTable("select distinct mnth,month_code from attendance_master order by month_code");
                List<ListItem> month = new List<ListItem>();
                if (dtMonth.Rows.Count > 0)
                {
                    ddlMonthFrom.Items.Clear();
                    ddlMonthTo.Items.Clear();
                    for (int i = 0; i < dtMonth.Rows.Count; i++)
                    {
                        // The text shows mnth, while the value month_code is the number the
                        // handlers parse and compare. For example, an item with value 4 and value
                        // 2 in the same year fails the range check.
                        month.Add(new ListItem(dtMonth.Rows[i]["mnth"].ToString(), dtMonth.Rows[i]["month_code"].ToString()));
                    }
                    // The same ListItem instances go into both lists. The From and To lists
                    // therefore offer identical choices in identical order.
                    ddlMonthFrom.Items.AddRange(month.ToArray());
                    ddlMonthTo.Items.AddRange(month.ToArray());
                    ddlMonthFrom.SelectedIndex = 0;
                    ddlMonthTo.SelectedIndex = 0;
                }
                // Years are sorted with ORDER BY on yr. Text and value are both the year as
                // stored, and the handlers parse the text with int.Parse, so a non-numeric yr
                // would make those handlers throw.
                DataTable dtYear = objDataTransaction.SelectDataTable("select distinct yr from attendance_master order by yr");
                List<ListItem> year = new List<ListItem>();
                if (dtYear.Rows.Count > 0)
                {
                    ddlYearFrom.Items.Clear();
                    ddlYearTo.Items.Clear();
                    for (int i = 0; i < dtYear.Rows.Count; i++)
                    {
                        year.Add(new ListItem(dtYear.Rows[i]["yr"].ToString(), dtYear.Rows[i]["yr"].ToString()));
                    }
                    ddlYearFrom.Items.AddRange(year.ToArray());
                    ddlYearTo.Items.AddRange(year.ToArray());
                    // Both year lists start on the same first year. By default the handlers
                    // therefore take the same-year branch, with both months at the first
                    // month_code, which is a one-month period.
                    ddlYearFrom.SelectedIndex = 0;
                    ddlYearTo.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Signs out of forms authentication, clears the three session keys this page and Page_Load
        /// rely on, abandons the session and goes to the login page. Any exception is logged.
        /// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                FormsAuthentication.SignOut();
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                // The keys are nulled before Abandon, so anything that reads them later in this
                // same request already sees null. Abandon itself only takes effect once the
                // request ends.
                Session.Abandon();
                Response.Redirect("~/Account/Login.aspx", true);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

        }
        /// <summary>
        /// Redirects with false, which does not end the response at once. The rest of the page
        /// lifecycle still runs, and the browser then follows the redirect to the default page.
        /// </summary>
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext context = HttpContext.Current;
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

        }

        /// <summary>
        /// Builds the same period and employee filter as btnShow_Click and passes the rows to
        /// ExportToExcel. For zero rows nothing happens and no message is shown. Parsing and query
        /// errors are not caught inside this method.
        /// </summary>
        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable dt = null;
            DataTable dtMasterData = null;
            int intTableFlag = 0;
            string strReportQyery = "", strMonthYearQry = "";
            // The years are compared as trimmed display text. When both texts match, only a month
            // range within that one year is needed.
            if (ddlYearFrom.SelectedItem.Text.Trim() == ddlYearTo.SelectedItem.Text.Trim())
            {
                int intMonthFrom = 0;
                int intMonthTo = 0;
                intMonthFrom = int.Parse(ddlMonthFrom.SelectedValue.ToString());
                intMonthTo = int.Parse(ddlMonthTo.SelectedValue.ToString());
                // Month values are month_codes. For example, From 6 and To 3 in the same year
                // registers a client alert and returns before any query runs.
                if (intMonthTo < intMonthFrom)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Invalid Period Range selected')", true);
                    return;
                }
                // ListItem.ToString returns the item Text, so this parses the displayed year. For
                // year 2023 with months 4 to 6 it yields " yr=2023 and (month_code>=4 and
                // month_code<=6)".
                strMonthYearQry = " yr=" + int.Parse(ddlYearTo.SelectedItem.ToString()) + " and (month_code>=" + intMonthFrom + " and month_code<=" + intMonthTo + ")";
            }
            else if (ddlYearFrom.SelectedItem.Text.Trim() != ddlYearTo.SelectedItem.Text.Trim())
            {
                int intYearFrom = 0;
                int intYearTo = 0;
                intYearFrom = int.Parse(ddlYearFrom.SelectedItem.ToString());
                intYearTo = int.Parse(ddlYearTo.SelectedItem.ToString());
                // A later From year than To year is rejected the same way as a reversed month
                // range.
                if (intYearTo < intYearFrom)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Invalid Period Range selected')", true);
                    return;
                }
                else if (intYearTo == intYearFrom)
                {
                    strMonthYearQry = " yr=" + intYearTo + " and (month_code>=" + int.Parse(ddlMonthFrom.SelectedValue.ToString().Trim()) + " and month_code<=" + int.Parse(ddlMonthTo.SelectedValue.ToString().Trim()) + ")";
                }
                else if (intYearTo > intYearFrom)
                {
                    // The loop runs once per year from From to To inclusive and joins one clause
                    // per year with or. For From 2021, month 4 and To 2023, month 3 it gives:
                    // (yr=2021 and months 4 to 12) or (yr=2022 and months 1 to 12) or (yr=2023 and
                    // months 1 to 3).
                    int intDiff = intYearTo - intYearFrom;
                    int intYrLoop = intYearFrom;
                    for (int i = 1; i <= (intDiff + 1); i++)
                    {
                        // The first year's clause assigns rather than appends. This drops any
                        // earlier value and makes sure the string starts without a leading or.
                        if (intYrLoop == intYearFrom)
                        {
                            strMonthYearQry = " (yr=" + intYrLoop + " and (month_code>=" + int.Parse(ddlMonthFrom.SelectedValue.ToString().Trim()) + " and month_code<=12))";
                        }
                        else if (intYrLoop != intYearFrom && intYrLoop != intYearTo)
                        {
                            strMonthYearQry = strMonthYearQry + " or (yr=" + intYrLoop + " and (month_code>=1 and month_code<=12))";
                        }
                        else if (intYrLoop == intYearTo)
                        {
                            strMonthYearQry = strMonthYearQry + " or (yr=" + intYrLoop + " and (month_code>=1 and month_code<=" + int.Parse(ddlMonthTo.SelectedValue.ToString().Trim()) + "))";
                        }
                        intYrLoop = intYrLoop + 1;
                    }
                }
            }
            // Three filter cases are checked in order. Department All with employee All uses the
            // period only. A named department with employee All adds the department. A named
            // employee filters by emp_code alone, whatever department is selected.
            if (ddlDept.SelectedItem.Text.Trim() == "All" && ddlEmpName.SelectedItem.Text.Trim() == "All")
            {
                if (strMonthYearQry == "")
                {
                    strReportQyery = "select department,emp_code,emp_name,yr,mnth,present,absent,holidays,holidays_present,workout,workout_present,casual_leave,paid_leave,seek_leave,other_leave,total_ot,total_late,total_early from attendance_master order by department,emp_name,yr,month_code";
                }
                else
                {
                    // Here the period string is the only condition, so an or chain from the
                    // multi-year loop needs no extra parentheses.
                    strReportQyery = "select department,emp_code,emp_name,yr,mnth,present,absent,holidays,holidays_present,workout,workout_present,casual_leave,paid_leave,seek_leave,other_leave,total_ot,total_late,total_early from attendance_master where " + strMonthYearQry + " order by department,emp_name,yr,month_code";
                }
            }
            else if (ddlDept.SelectedItem.Text.Trim() != "All" && ddlEmpName.SelectedItem.Text.Trim() == "All")
            {
                // The period is wrapped as and (...). Without the parentheses, AND would bind more
                // tightly than the or chain, and years after the first would escape the department
                // filter. This branch selects every column, and ExportToExcel reads the columns by
                // name.
                strReportQyery = "select * from attendance_master where (department='" + MySqlHelper.EscapeString(ddlDept.SelectedItem.Text.Trim()) + "')" + (strMonthYearQry == "" ? "" : " and (" + strMonthYearQry + ")") + " order by emp_name,yr,month_code";
            }
            else if (ddlEmpName.SelectedItem.Text.Trim() != "All")
            {
                // The filter uses SelectedValue, the emp_code, rather than the displayed name. An
                // employee listed under more than one name is therefore reported in full.
                strReportQyery = "select * from attendance_master where emp_code='" + MySqlHelper.EscapeString(ddlEmpName.SelectedValue.ToString().Trim()) + "'" + (strMonthYearQry == "" ? "" : " and (" + strMonthYearQry + ")") + " order by yr,month_code";
            }
            // If there are no rows, no workbook is sent and the page simply posts back.
            dt = objDataTransaction.SelectDataTableLong(strReportQyery);
            if (dt.Rows.Count > 0)
            {
                ExportToExcel(dt, intTableFlag);
            }
        }

        /// <summary>
        /// Reorders a string of at least ten characters by position. Characters 6 to 9, then 3 to
        /// 4, then 0 to 1 are joined with slashes, so "25/12/2023" becomes "2023/12/25". A shorter
        /// input makes Substring throw, which is logged, and the input is returned unchanged.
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
        /// Splits on slashes, pads the first two parts to two digits and swaps them. It keeps four
        /// characters of the third part, so "3/7/2023 10:15:00 AM" becomes "07/03/2023". With fewer
        /// than three parts, or a third part shorter than four characters, the exception is
        /// swallowed and the original text is returned.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string newDate = strDateTime.ToString();
            try
            {

                string[] dateToStr = newDate.Split('/');
                if (dateToStr[0].Length == 1)
                {
                    dateToStr[0] = "0" + dateToStr[0];
                }
                if (dateToStr[1].Length == 1)
                {
                    dateToStr[1] = "0" + dateToStr[1];
                }
                // Keeps only the first four characters, which drops any time portion that ToString
                // added after the year.
                dateToStr[2] = dateToStr[2].Substring(0, 4);
                newDate = dateToStr[1] + "/" + dateToStr[0] + "/" + dateToStr[2];
                return newDate;
            }
            catch (Exception)
            {
                return newDate;
            }
        }
        /// <summary>
        /// Uses the same splitting and padding as LocalDateTime, but emits third-first-second with
        /// hyphens. So "3/7/2023 10:15:00 AM" becomes "2023-03-07". Malformed input is returned
        /// unchanged.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string newDate = strDateTime.ToString();
            try
            {

                string[] dateToStr = newDate.Split('/');
                if (dateToStr[0].Length == 1)
                {
                    dateToStr[0] = "0" + dateToStr[0];
                }
                if (dateToStr[1].Length == 1)
                {
                    dateToStr[1] = "0" + dateToStr[1];
                }
                dateToStr[2] = dateToStr[2].Substring(0, 4);
                newDate = dateToStr[2] + "-" + dateToStr[0] + "-" + dateToStr[1];
                return newDate;
            }
            catch (Exception)
            {
                return newDate;
            }
        }






        /// <summary>
        /// Uses the same period and employee filter logic as the export handler, but every branch
        /// selects the same 18 named columns. One HTML row is appended to tableReport per result
        /// row, with cells in that column order.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = null;
                string strReportQyery = "", strMonthYearQry = "";
                if (ddlYearFrom.SelectedItem.Text.Trim() == ddlYearTo.SelectedItem.Text.Trim())
                {
                    int intMonthFrom = 0;
                    int intMonthTo = 0;
                    intMonthFrom = int.Parse(ddlMonthFrom.SelectedValue.ToString());
                    intMonthTo = int.Parse(ddlMonthTo.SelectedValue.ToString());
                    if (intMonthTo < intMonthFrom)
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Invalid Period Range selected')", true);
                        return;
                    }
                    strMonthYearQry = " yr=" + int.Parse(ddlYearTo.SelectedItem.ToString()) + " and (month_code>=" + intMonthFrom + " and month_code<=" + intMonthTo + ")";
                }
                else if (ddlYearFrom.SelectedItem.Text.Trim() != ddlYearTo.SelectedItem.Text.Trim())
                {
                    int intYearFrom = 0;
                    int intYearTo = 0;
                    intYearFrom = int.Parse(ddlYearFrom.SelectedItem.ToString());
                    intYearTo = int.Parse(ddlYearTo.SelectedItem.ToString());
                    if (intYearTo < intYearFrom)
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Invalid Period Range selected')", true);
                        return;
                    }
                    else if (intYearTo == intYearFrom)
                    {
                        strMonthYearQry = " yr=" + intYearTo + " and (month_code>=" + int.Parse(ddlMonthFrom.SelectedValue.ToString().Trim()) + " and month_code<=" + int.Parse(ddlMonthTo.SelectedValue.ToString().Trim()) + ")";
                    }
                    else if (intYearTo > intYearFrom)
                    {
                        int intDiff = intYearTo - intYearFrom;
                        int intYrLoop = intYearFrom;
                        for (int i = 1; i <= (intDiff + 1); i++)
                        {
                            if (intYrLoop == intYearFrom)
                            {
                                strMonthYearQry = " (yr=" + intYrLoop + " and (month_code>=" + int.Parse(ddlMonthFrom.SelectedValue.ToString().Trim()) + " and month_code<=12))";
                            }
                            else if (intYrLoop != intYearFrom && intYrLoop != intYearTo)
                            {
                                strMonthYearQry = strMonthYearQry + " or (yr=" + intYrLoop + " and (month_code>=1 and month_code<=12))";
                            }
                            else if (intYrLoop == intYearTo)
                            {
                                strMonthYearQry = strMonthYearQry + " or (yr=" + intYrLoop + " and (month_code>=1 and month_code<=" + int.Parse(ddlMonthTo.SelectedValue.ToString().Trim()) + "))";
                            }
                            intYrLoop = intYrLoop + 1;
                        }
                    }
                }

                if (ddlDept.SelectedItem.Text.Trim() == "All" && ddlEmpName.SelectedItem.Text.Trim() == "All")
                {
                    if (strMonthYearQry == "")
                    {
                        strReportQyery = "select department,emp_code,emp_name,yr,mnth,present,absent,holidays,holidays_present,workout,workout_present,casual_leave,paid_leave,seek_leave,other_leave,total_ot,total_late,total_early from attendance_master order by department,emp_name,yr,month_code";
                    }
                    else
                    {
                        strReportQyery = "select department,emp_code,emp_name,yr,mnth,present,absent,holidays,holidays_present,workout,workout_present,casual_leave,paid_leave,seek_leave,other_leave,total_ot,total_late,total_early from attendance_master where " + strMonthYearQry + " order by department,emp_name,yr,month_code";
                    }
                }
                else if (ddlDept.SelectedItem.Text.Trim() != "All" && ddlEmpName.SelectedItem.Text.Trim() == "All")
                {
                    // Unlike the Excel handler, this branch names the columns explicitly, so the
                    // HTML table has exactly 18 cells per row whatever else attendance_master
                    // holds.
                    strReportQyery = "select department,emp_code,emp_name,yr,mnth,present,absent,holidays,holidays_present,workout,workout_present,casual_leave,paid_leave,seek_leave,other_leave,total_ot,total_late,total_early from attendance_master where (department='" + MySqlHelper.EscapeString(ddlDept.SelectedItem.Text.Trim()) + "')" + (strMonthYearQry == "" ? "" : " and (" + strMonthYearQry + ")") + " order by emp_name,yr,month_code";
                }
                else if (ddlEmpName.SelectedItem.Text.Trim() != "All")
                {
                    strReportQyery = "select department,emp_code,emp_name,yr,mnth,present,absent,holidays,holidays_present,workout,workout_present,casual_leave,paid_leave,seek_leave,other_leave,total_ot,total_late,total_early from attendance_master where emp_code='" + MySqlHelper.EscapeString(ddlEmpName.SelectedValue.ToString().Trim()) + "'" + (strMonthYearQry == "" ? "" : " and (" + strMonthYearQry + ")") + " order by yr,month_code";
                }

                // Any exception from parsing, the query or rendering is caught below and logged,
                // and the user sees no alert.
                dt = objDataTransaction.SelectDataTableLong(strReportQyery);
                if (dt.Rows.Count > 0)
                {
                    // Toggles between 0 and 1 after each row, so rows 1, 3, 5 and so on (counting
                    // from 0) get the active-row class. For example, rows 0, 1 and 2 render as
                    // plain, classed, plain.
                    int intReportFlag = 0;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        HtmlTableRow tableRow = new HtmlTableRow();
                        if (intReportFlag == 1)
                        {
                            tableRow.Attributes.Add("class", "active-row");
                        }
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            HtmlTableCell tableCell = new HtmlTableCell();
                            // NULL columns leave the cell empty rather than printing DBNull's
                            // text, so the column count stays aligned.
                            if (dt.Rows[i][j] != DBNull.Value)
                            {
                                tableCell.InnerText = dt.Rows[i][j].ToString();
                            }
                            tableRow.Cells.Add(tableCell);
                        }
                        tableReport.Rows.Add(tableRow);

                        if (intReportFlag == 0)
                        {
                            intReportFlag = 1;
                        }
                        else
                        {
                            intReportFlag = 0;
                        }
                    }
                }
                else
                {
                    // The same alertMessage key is used as for the range errors, and it is
                    // registered only once per request, because each of these paths returns.
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('No Recor exist')", true);
                    return;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Writes one worksheet. It has a title row, then for each department a heading, and for
        /// each employee a heading, a three-row column header, one row per month and a TOTAL row.
        /// The result goes to the response as an xlsx attachment. Rows are grouped by detecting a
        /// change in department and emp_code, so the caller's ORDER BY must keep each employee's
        /// months together.
        /// </summary>
        public void ExportToExcel(DataTable dtExelData, int intTableFlag)
        {
            try
            {
                using (ExcelPackage xlPackage = new ExcelPackage())
                {
                    ExcelWorksheet worksheet = xlPackage.Workbook.Worksheets.Add
                    ("Attendance Report");
                    // FindSystemTimeZoneById throws if the server does not know this time zone id.
                    // The catch below then logs the error and no file is sent.
                    TimeZoneInfo TZ = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");

                    string strMaxDate = System.TimeZoneInfo.ConvertTimeFromUtc(System.DateTime.UtcNow,
                          TZ).ToString("dd/MM/yyyy HH:mm:ss");
                    string strMaxTime = strMaxDate.Trim().Substring(10);
                    strMaxDate = strMaxDate.Trim().Substring(0, 10);
                    int iRow = 1;
                    int iCol = 1;

                    // These width settings cover columns 1 to 12, the full width every header,
                    // data and TOTAL row uses.
                    worksheet.Column(1).Width = 11.00;
                    worksheet.Column(2).Width = 12.00;
                    worksheet.Column(3).Width = 9.00;
                    worksheet.Column(4).Width = 9.00;
                    worksheet.Column(5).Width = 15.00;
                    worksheet.Column(6).Width = 12.00;

                    worksheet.Column(7).Width = 8.00;
                    worksheet.Column(8).Width = 8.00;
                    worksheet.Column(9).Width = 8.00;
                    worksheet.Column(10).Width = 8.00;
                    worksheet.Column(11).Width = 8.00;
                    worksheet.Column(12).Width = 8.00;

                    // Running totals for the current employee. They are written to a TOTAL row and
                    // reset to zero whenever emp_code changes, and once more after the last row.
                    double wtotalDay = 0.00;
                    double wtotalPresent = 0.00;
                    double wtotalTotalAbsent = 0.00;
                    double wtotalAbsent = 0.00;
                    double wtotalCLApplied = 0.00;
                    double wtotalELApplied = 0.00;
                    double wtotalSLApplied = 0.00;
                    double wtotalOtherApplied = 0.00;
                    double wtotalLate = 0.00;
                    double wtotalLatetoEarly = 0.00;

                    // With an empty table this block is skipped. The font and response steps below
                    // still run, so a workbook with a blank sheet would be sent.
                    if (dtExelData.Rows.Count > 0)
                    {
                        worksheet.Cells[iRow, iCol].Value = "Attendance Report";
                        // The title spans columns 1 to 12 in one merged cell. Row 1 is taken, so
                        // the loop starts from row 2.
                        using (var range = worksheet.Cells[iRow, iCol, iRow, 12])
                        {
                            range.Style.Font.Bold = true;
                            range.Merge = true;
                            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            range.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));
                            range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            range.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            range.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            range.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                        }
                        iRow = iRow + 1;
                        // iRow is 2 here. The first department heading therefore lands on row 3,
                        // which leaves row 2 blank below the title.
                        int intReportFlag = iRow;
                        string strCurDept = "", strCurEmp = "", strCurEmpNm = "";
                        for (int i = 0; i < dtExelData.Rows.Count; i++)
                        {
                            iCol = 1;
                            // The department heading is checked before the employee change. When
                            // both change at once, the previous employee's TOTAL row is written
                            // below the new department heading.
                            if (dtExelData.Rows[i]["department"].ToString().Trim() != strCurDept)
                            {
                                iRow = iRow + 1;
                                strCurDept = dtExelData.Rows[i]["department"].ToString().Trim();
                                worksheet.Cells[iRow, 1].Value = "Department:";
                                worksheet.Cells[iRow, 2].Value = "" + strCurDept.Trim() + "";
                                using (var range = worksheet.Cells[iRow, 1, iRow, 12])
                                {
                                    range.Style.Font.Bold = true;
                                    range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                    range.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(207, 198, 220));
                                }
                                iRow = iRow + 1;
                            }
                            // A new emp_code starts a new block. The test for i not 0 prevents an
                            // empty TOTAL row before the first employee.
                            if (dtExelData.Rows[i]["emp_code"].ToString().Trim() != strCurEmp)
                            {
                                if (i != 0)
                                {
                                    // The TOTAL row lands at the current iRow, directly below the
                                    // previous employee's last month row. Columns 3 to 12 mirror
                                    // the per-row columns.
                                    worksheet.Cells[iRow, 1].Value = "TOTAL";
                                    worksheet.Cells[iRow, 3].Value = wtotalDay;
                                    worksheet.Cells[iRow, 4].Value = wtotalPresent;
                                    worksheet.Cells[iRow, 5].Value = wtotalTotalAbsent;
                                    worksheet.Cells[iRow, 6].Value = wtotalAbsent;
                                    worksheet.Cells[iRow, 7].Value = wtotalCLApplied;
                                    worksheet.Cells[iRow, 8].Value = wtotalELApplied;
                                    worksheet.Cells[iRow, 9].Value = wtotalSLApplied;
                                    worksheet.Cells[iRow, 10].Value = wtotalOtherApplied;
                                    worksheet.Cells[iRow, 11].Value = wtotalLate;
                                    worksheet.Cells[iRow, 12].Value = wtotalLatetoEarly;
                                    wtotalDay = 0.00;
                                    wtotalPresent = 0.00;
                                    wtotalTotalAbsent = 0.00;
                                    wtotalAbsent = 0.00;
                                    wtotalCLApplied = 0.00;
                                    wtotalELApplied = 0.00;
                                    wtotalSLApplied = 0.00;
                                    wtotalOtherApplied = 0.00;
                                    wtotalLate = 0.00;
                                    wtotalLatetoEarly = 0.00;
                                    using (var range = worksheet.Cells[iRow, 1, iRow, 12])
                                    {
                                        range.Style.Font.Bold = true;
                                        range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                        range.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(143, 187, 241));
                                        range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                                        range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                                        range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                                        range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                                        range.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                                        range.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                                        range.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                                        range.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                                        range.Style.WrapText = true;
                                        range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                        range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                    }
                                }
                                // Skipping two rows leaves one blank row between the previous
                                // block and this employee heading.
                                iRow = iRow + 2;
                                strCurEmp = dtExelData.Rows[i]["emp_code"].ToString().Trim();
                                strCurEmpNm = dtExelData.Rows[i]["emp_name"].ToString().Trim();
                                worksheet.Cells[iRow, 1].Value = "Employee Code : " + strCurEmp.Trim() + "";
                                worksheet.Cells[iRow, 6].Value = "" + strCurEmpNm + "";
                                using (var range = worksheet.Cells[iRow, 1, iRow, 12])
                                {
                                    range.Style.Font.Bold = true;
                                    range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                    range.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(150, 218, 156));
                                }
                                // The header uses two rows. Columns 1 to 6 are each merged
                                // vertically, and columns 7 to 12 share one merged caption above
                                // the six leave headings on the second row.
                                iRow = iRow + 1;
                                worksheet.Cells[iRow, 1].Value = "Year";
                                worksheet.Cells[iRow, 2].Value = "Month";
                                worksheet.Cells[iRow, 3].Value = "Working Day";
                                worksheet.Cells[iRow, 4].Value = "Total Present";
                                // The numbers in the label refer to the (n) labels written three
                                // rows below. (5) to (9) sit on columns 6 to 10: absent, C.L.,
                                // E.L., S.L. and other leave, which are exactly the terms summed
                                // into curTotalTotalAbsent.
                                worksheet.Cells[iRow, 5].Value = "Total Absent (5+6+7+8+9)";
                                worksheet.Cells[iRow, 6].Value = "Absent (Without Application)";
                                worksheet.Cells[iRow, 7].Value = "Absent with Applied";
                                
                                using (var range = worksheet.Cells[iRow, 7, iRow, 12])
                                {
                                    range.Style.Font.Bold = true;
                                    range.Merge = true;
                                    range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                                }
                                iRow = iRow + 1;
                                worksheet.Cells[iRow, 7].Value = "C.L. Applied";
                                worksheet.Cells[iRow, 8].Value = "E.L. Applied";
                                worksheet.Cells[iRow, 9].Value = "S.L. Applied";
                                worksheet.Cells[iRow, 10].Value = "Other Leave Applied";
                                worksheet.Cells[iRow, 11].Value = "Late";
                                worksheet.Cells[iRow, 12].Value = "Leave (against Late)";
                                // iRow now points to the second header row. The ranges from iRow
                                // minus 1 to iRow merge each of columns 1 to 6 across both header
                                // rows.
                                using (var range = worksheet.Cells[iRow - 1, 1, iRow, 1])
                                {
                                    range.Style.Font.Bold = true;
                                    range.Merge = true;
                                    range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                                }
                                using (var range = worksheet.Cells[iRow - 1, 2, iRow, 2])
                                {
                                    range.Style.Font.Bold = true;
                                    range.Merge = true;
                                    range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                                }
                                using (var range = worksheet.Cells[iRow - 1, 3, iRow, 3])
                                {
                                    range.Style.Font.Bold = true;
                                    range.Merge = true;
                                    range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                                }
                                using (var range = worksheet.Cells[iRow - 1, 4, iRow, 4])
                                {
                                    range.Style.Font.Bold = true;
                                    range.Merge = true;
                                    range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                                }
                                using (var range = worksheet.Cells[iRow - 1, 5, iRow, 5])
                                {
                                    range.Style.Font.Bold = true;
                                    range.Merge = true;
                                    range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                                }
                                using (var range = worksheet.Cells[iRow - 1, 6, iRow, 6])
                                {
                                    range.Style.Font.Bold = true;
                                    range.Merge = true;
                                    range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                                }
                                // Adds a third header row of column numbers (0) to (11), which the
                                // Total Absent caption refers to.
                                iRow = iRow + 1;
                                worksheet.Cells[iRow, 1].Value = "(0)";
                                worksheet.Cells[iRow, 2].Value = "(1)";
                                worksheet.Cells[iRow, 3].Value = "(2)";
                                worksheet.Cells[iRow, 4].Value = "(3)";
                                worksheet.Cells[iRow, 5].Value = "(4)";
                                worksheet.Cells[iRow, 6].Value = "(5)";
                                worksheet.Cells[iRow, 7].Value = "(6)";
                                worksheet.Cells[iRow, 8].Value = "(7)";
                                worksheet.Cells[iRow, 9].Value = "(8)";
                                worksheet.Cells[iRow, 10].Value = "(9)";
                                worksheet.Cells[iRow, 11].Value = "(10)";
                                worksheet.Cells[iRow, 12].Value = "(11)";
                                // Colors and borders all three header rows, from iRow minus 2 to
                                // iRow, in one pass. Afterwards iRow moves to the first data row.
                                using (var range = worksheet.Cells[iRow - 2, 1, iRow, 12])
                                {
                                    range.Style.Font.Bold = true;
                                    range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                    range.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(143, 187, 241));
                                    range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.WrapText = true;
                                    range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                }
                                iRow = iRow + 1;
                            }

                            // These values are declared inside the loop. If total_late is NULL,
                            // Late and Leave (against Late) stay 0 for this row.
                            double curTotalDay = 0.00;
                            double curTotalPresent = 0.00;
                            double curTotalTotalAbsent = 0.00;
                            double curTotalLate = 0.00;
                            double curTotalLatetoEarly = 0.00;
                            // Writes one log entry per data row. The row index is prepended to the
                            // employee name with no separator, so row 3 logs "3" followed by the
                            // name.
                            clsLogWriter.writeExMsg(i + dtExelData.Rows[i]["emp_name"].ToString(), this);
                            // These columns are parsed without a NULL check. A NULL turns into an
                            // empty string, double.Parse throws, and the outer catch logs the
                            // error, so no file is sent.
                            double curPresent = double.Parse(dtExelData.Rows[i]["present"].ToString().Trim());
                            double curAbsent = double.Parse(dtExelData.Rows[i]["absent"].ToString().Trim());
                            double curHolPresent = double.Parse(dtExelData.Rows[i]["holidays_present"].ToString().Trim());
                            double curWOPresent = double.Parse(dtExelData.Rows[i]["workout_present"].ToString().Trim());
                            double curCL = double.Parse(dtExelData.Rows[i]["casual_leave"].ToString().Trim());
                            double curEL = double.Parse(dtExelData.Rows[i]["paid_leave"].ToString().Trim());
                            double curSL = double.Parse(dtExelData.Rows[i]["seek_leave"].ToString().Trim());
                            double curOther = double.Parse(dtExelData.Rows[i]["other_leave"].ToString().Trim());
                            if (dtExelData.Rows[i]["total_late"] != DBNull.Value)
                            {
                                // The value is parsed as an int, so a fractional value in
                                // total_late throws. The division is done in double, so 7 late
                                // marks give 7 / 3 = 2.333 in Leave (against Late).
                                curTotalLate = int.Parse(dtExelData.Rows[i]["total_late"].ToString().Trim());
                                curTotalLatetoEarly = (curTotalLate / 3);
                            }

                            // For present 24, absent 2, CL 1, EL 0, SL 1, other 0, holiday present
                            // 2 and WO present 1: working day = 24 + 2 + 1 + 0 + 1 + 0 - 3 = 25,
                            // total present = 24 - 3 = 21, total absent = 2 + 1 + 0 + 1 + 0 = 4.
                            curTotalDay = curPresent + curAbsent + curCL + curEL + curSL + curOther - (curHolPresent + curWOPresent);
                            curTotalPresent = curPresent - (curHolPresent + curWOPresent);
                            curTotalTotalAbsent = (curAbsent + curCL + curEL + curSL + curOther);
                            // Year and month are written as text, so Excel treats those two cells
                            // as strings. The computed columns 3 to 12 are numbers.
                            worksheet.Cells[iRow, 1].Value = dtExelData.Rows[i]["yr"].ToString();
                            worksheet.Cells[iRow, 2].Value = dtExelData.Rows[i]["mnth"].ToString();
                            worksheet.Cells[iRow, 3].Value = curTotalDay;
                            worksheet.Cells[iRow, 4].Value = curTotalPresent;
                            worksheet.Cells[iRow, 5].Value = curTotalTotalAbsent;
                            worksheet.Cells[iRow, 6].Value = curAbsent;
                            worksheet.Cells[iRow, 7].Value = curCL;
                            worksheet.Cells[iRow, 8].Value = curEL;
                            worksheet.Cells[iRow, 9].Value = curSL;
                            worksheet.Cells[iRow, 10].Value = curOther;
                            worksheet.Cells[iRow, 11].Value = curTotalLate;
                            worksheet.Cells[iRow, 12].Value = curTotalLatetoEarly;
                            // Each figure shown on the row is added to its employee total, so
                            // every TOTAL cell is the sum of the month rows above it in that
                            // block.
                            wtotalDay = wtotalDay + curTotalDay;
                            wtotalPresent = wtotalPresent + curTotalPresent;
                            wtotalTotalAbsent = wtotalTotalAbsent + curTotalTotalAbsent;
                            wtotalAbsent = wtotalAbsent + curAbsent;
                            wtotalCLApplied = wtotalCLApplied + curCL;
                            wtotalELApplied = wtotalELApplied + curEL;
                            wtotalSLApplied = wtotalSLApplied + curSL;
                            wtotalOtherApplied = wtotalOtherApplied + curOther;
                            wtotalLate = wtotalLate + curTotalLate;
                            wtotalLatetoEarly = wtotalLatetoEarly + curTotalLatetoEarly;
                            using (var range = worksheet.Cells[iRow, 1, iRow, 12])
                            {
                                range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                                range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                                range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                                range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                                range.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                                range.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                                range.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                                range.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                                range.Style.WrapText = true;
                                range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            }
                            iRow = iRow + 1;
                        }
                        // The last employee gets no emp_code change inside the loop, so the TOTAL
                        // row for that employee is written here, at the row after the last month
                        // row.
                        worksheet.Cells[iRow, 1].Value = "TOTAL";
                        worksheet.Cells[iRow, 3].Value = wtotalDay;
                        worksheet.Cells[iRow, 4].Value = wtotalPresent;
                        worksheet.Cells[iRow, 5].Value = wtotalTotalAbsent;
                        worksheet.Cells[iRow, 6].Value = wtotalAbsent;
                        worksheet.Cells[iRow, 7].Value = wtotalCLApplied;
                        worksheet.Cells[iRow, 8].Value = wtotalELApplied;
                        worksheet.Cells[iRow, 9].Value = wtotalSLApplied;
                        worksheet.Cells[iRow, 10].Value = wtotalOtherApplied;
                        worksheet.Cells[iRow, 11].Value = wtotalLate;
                        worksheet.Cells[iRow, 12].Value = wtotalLatetoEarly;
                        wtotalDay = 0.00;
                        wtotalPresent = 0.00;
                        wtotalTotalAbsent = 0.00;
                        wtotalAbsent = 0.00;
                        wtotalCLApplied = 0.00;
                        wtotalELApplied = 0.00;
                        wtotalSLApplied = 0.00;
                        wtotalOtherApplied = 0.00;
                        wtotalLate = 0.00;
                        wtotalLatetoEarly = 0.00;
                        using (var range = worksheet.Cells[iRow, 1, iRow, 12])
                        {
                            range.Style.Font.Bold = true;
                            range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            range.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(143, 187, 241));
                            range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            range.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            range.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            range.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                            range.Style.WrapText = true;
                            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        }
                    }
                    // The font is applied last, so it covers every row written, from 1 to the
                    // final iRow, across the 12 columns, without changing the fills or borders set
                    // earlier.
                    using (var range = worksheet.Cells[1, 1, iRow, 12])
                    {
                        var font = range.Style.Font;
                        font.SetFromFont(new Font("Times New Roman", 12));
                    }
                    worksheet.Protection.IsProtected = false;
                    worksheet.Protection.AllowSelectLockedCells = false;
                    // Clears any buffered page output so that the body holds only the workbook
                    // bytes. Response.End then stops the page from rendering its HTML after them.
                    Response.Clear();
                    Response.AddHeader("content-disposition", "attachment;  filename=Attendance Report.xlsx");
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.BinaryWrite(xlPackage.GetAsByteArray());
                    Response.End();

                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        protected void setCalculation(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Header line: each column name followed by a comma. Each data row: each value in double
        /// quotes followed by a comma, so every line ends with a trailing comma and CRLF. For
        /// columns A and B and a row (1, x), the output is A,B, then "1","x",. A table without
        /// columns yields an empty string.
        /// </summary>
        public static string ToCSV(DataTable dataTable)
        {
            StringBuilder sbData = new StringBuilder();

            if (dataTable.Columns.Count != 0)
            {
                foreach (DataColumn col in dataTable.Columns)
                {
                    sbData.Append(col.ColumnName + ",");
                }

                sbData.Append("\r\n");

                foreach (DataRow dr in dataTable.Rows)
                {
                    foreach (DataColumn column in dataTable.Columns)
                    {
                        // Values are wrapped in quotes, so commas inside a value stay within one
                        // field. DBNull becomes an empty quoted field.
                        sbData.Append("\"" + dr[column].ToString() + "\",");
                    }

                    sbData.Append("\r\n");
                }
            }

            return sbData.ToString();
        }
        /// <summary>
        /// Uses the same filter logic as btnShow_Click. It renames the 18 selected columns to
        /// readable headings and streams the result of ToCSV as a CSV attachment. If there are no
        /// rows, nothing is sent.
        /// </summary>
        protected void linkDownload_Click(object sender, EventArgs e)
        {
            try
            {
                string strCurMon = "";
                DataTable dt = null;
                string strReportQyery = "", strMonthYearQry = "";
                if (ddlYearFrom.SelectedItem.Text.Trim() == ddlYearTo.SelectedItem.Text.Trim())
                {
                    int intMonthFrom = 0;
                    int intMonthTo = 0;
                    intMonthFrom = int.Parse(ddlMonthFrom.SelectedValue.ToString());
                    intMonthTo = int.Parse(ddlMonthTo.SelectedValue.ToString());
                    if (intMonthTo < intMonthFrom)
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Invalid Period Range selected')", true);
                        return;
                    }
                    strMonthYearQry = " yr=" + int.Parse(ddlYearTo.SelectedItem.ToString()) + " and (month_code>=" + intMonthFrom + " and month_code<=" + intMonthTo + ")";
                }
                else if (ddlYearFrom.SelectedItem.Text.Trim() != ddlYearTo.SelectedItem.Text.Trim())
                {
                    int intYearFrom = 0;
                    int intYearTo = 0;
                    intYearFrom = int.Parse(ddlYearFrom.SelectedItem.ToString());
                    intYearTo = int.Parse(ddlYearTo.SelectedItem.ToString());
                    if (intYearTo < intYearFrom)
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Invalid Period Range selected')", true);
                        return;
                    }
                    else if (intYearTo == intYearFrom)
                    {
                        strMonthYearQry = " yr=" + intYearTo + " and (month_code>=" + int.Parse(ddlMonthFrom.SelectedValue.ToString().Trim()) + " and month_code<=" + int.Parse(ddlMonthTo.SelectedValue.ToString().Trim()) + ")";
                    }
                    else if (intYearTo > intYearFrom)
                    {
                        int intDiff = intYearTo - intYearFrom;
                        int intYrLoop = intYearFrom;
                        for (int i = 1; i <= (intDiff + 1); i++)
                        {
                            if (intYrLoop == intYearFrom)
                            {
                                strMonthYearQry = " (yr=" + intYrLoop + " and (month_code>=" + int.Parse(ddlMonthFrom.SelectedValue.ToString().Trim()) + " and month_code<=12))";
                            }
                            else if (intYrLoop != intYearFrom && intYrLoop != intYearTo)
                            {
                                strMonthYearQry = strMonthYearQry + " or (yr=" + intYrLoop + " and (month_code>=1 and month_code<=12))";
                            }
                            else if (intYrLoop == intYearTo)
                            {
                                strMonthYearQry = strMonthYearQry + " or (yr=" + intYrLoop + " and (month_code>=1 and month_code<=" + int.Parse(ddlMonthTo.SelectedValue.ToString().Trim()) + "))";
                            }
                            intYrLoop = intYrLoop + 1;
                        }
                    }
                }

                if (ddlDept.SelectedItem.Text.Trim() == "All" && ddlEmpName.SelectedItem.Text.Trim() == "All")
                {
                    if (strMonthYearQry == "")
                    {
                        strReportQyery = "select department,emp_code,emp_name,yr,mnth,present,absent,holidays,holidays_present,workout,workout_present,casual_leave,paid_leave,seek_leave,other_leave,total_ot,total_late,total_early from attendance_master order by department,emp_name,yr,month_code";
                    }
                    else
                    {
                        strReportQyery = "select department,emp_code,emp_name,yr,mnth,present,absent,holidays,holidays_present,workout,workout_present,casual_leave,paid_leave,seek_leave,other_leave,total_ot,total_late,total_early from attendance_master where " + strMonthYearQry + " order by department,emp_name,yr,month_code";
                    }
                }
                else if (ddlDept.SelectedItem.Text.Trim() != "All" && ddlEmpName.SelectedItem.Text.Trim() == "All")
                {
                    strReportQyery = "select department,emp_code,emp_name,yr,mnth,present,absent,holidays,holidays_present,workout,workout_present,casual_leave,paid_leave,seek_leave,other_leave,total_ot,total_late,total_early from attendance_master where (department='" + MySqlHelper.EscapeString(ddlDept.SelectedItem.Text.Trim()) + "')" + (strMonthYearQry == "" ? "" : " and (" + strMonthYearQry + ")") + " order by emp_name,yr,month_code";
                }
                else if (ddlEmpName.SelectedItem.Text.Trim() != "All")
                {
                    strReportQyery = "select department,emp_code,emp_name,yr,mnth,present,absent,holidays,holidays_present,workout,workout_present,casual_leave,paid_leave,seek_leave,other_leave,total_ot,total_late,total_early from attendance_master where emp_code='" + MySqlHelper.EscapeString(ddlEmpName.SelectedValue.ToString().Trim()) + "'" + (strMonthYearQry == "" ? "" : " and (" + strMonthYearQry + ")") + " order by yr,month_code";
                }

                // The renames below work by position, so they depend on all three queries listing
                // the same 18 columns in this order. Adding or reordering a column in any query
                // would shift every heading after it.
                dt = objDataTransaction.SelectDataTable(strReportQyery);
                dt.Columns[0].ColumnName = "Department";
                dt.Columns[1].ColumnName = "Employee Code";
                dt.Columns[2].ColumnName = "Employee Name";
                dt.Columns[3].ColumnName = "Year";
                dt.Columns[4].ColumnName = "Month";
                dt.Columns[5].ColumnName = "Present";
                dt.Columns[6].ColumnName = "Absent";
                dt.Columns[7].ColumnName = "Holidays";
                dt.Columns[8].ColumnName = "Holiday Present";
                dt.Columns[9].ColumnName = "WO";
                dt.Columns[10].ColumnName = "WO Present";
                dt.Columns[11].ColumnName = "Casual Leave";
                dt.Columns[12].ColumnName = "Paid Leave";
                dt.Columns[13].ColumnName = "Seek Leave";
                dt.Columns[14].ColumnName = "Other Leave";
                dt.Columns[15].ColumnName = "Total OT";
                dt.Columns[16].ColumnName = "Total Late";
                dt.Columns[17].ColumnName = "Total Early";
                if (dt != null)
                {
                    // With zero rows the response is left alone and the page renders normally,
                    // without a message.
                    if (dt.Rows.Count > 0)
                    {
                        Response.Clear();
                        Response.ClearHeaders();
                        Response.ClearContent();
                        // Clears all buffered headers and content first, so that the attachment
                        // holds only the CSV text. Response.End then keeps the page HTML from
                        // being appended after it.
                        Response.ContentType = "text/CSV";
                        Response.AddHeader("content-disposition", "attachment; filename=ATTENDANCE REPORT.csv");
                        Response.Write(ToCSV(dt));
                        Response.End();
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
    }
}
