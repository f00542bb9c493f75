/*
 * Imports workbook uploads of staff attendance into the attendance_master table and guards the
 * page behind a session login. Page_Load sends users without a session name to the login page,
 * prepares the database object and, on the first request only, hides menu controls by role. The
 * first button reads a workbook of per-employee, per-month day counts and leave figures into a
 * DataTable, then SaveRowToDatabase updates the matching row or inserts one with the next serial
 * number. The second button reads a totals workbook for a single month, and SaveRowToDatabase2
 * only updates rows that already match on department, code, name, month and year, so it has an
 * effect only after the first import has created those rows. The remaining helpers map month
 * names, reorder date strings and turn cell values into SQL literal text.
 */
using System;
using System.Web;
using System.Data;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using OfficeOpenXml;
using System.IO;

namespace sybevan
{
public class attendanceupload : System.Web.UI.Page
{
    /// <summary>
    /// Controls bound by name from the page markup. Of these, Page_Load only changes the Visible
    /// flags of the menu groups and anchors, and only on the first request; on postbacks it does
    /// not set them again.
    /// </summary>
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
    protected HtmlGenericControl dd91;
    protected HtmlGenericControl dd92;
    protected HtmlGenericControl Li2;
    protected HtmlAnchor A931;
    protected HtmlAnchor A932;
    protected HtmlAnchor A937;
    protected HtmlAnchor A933;
    protected HtmlAnchor A934;
    protected HtmlAnchor A935;
    protected HtmlAnchor A936;
    protected HtmlGenericControl Li3;
    protected HtmlAnchor A1001;
    protected HtmlAnchor A1002;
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
    protected HtmlGenericControl dd1;
    protected HtmlAnchor A1;
    protected HtmlAnchor A3001;
    protected HtmlAnchor A14;
    protected HtmlGenericControl dd2;
    protected HtmlAnchor A2;
    protected HtmlAnchor A19;
    protected HtmlAnchor A7;
    protected HtmlGenericControl dd3;
    protected HtmlAnchor A5;
    protected HtmlAnchor A20;
    protected HtmlAnchor A8;
    protected HtmlGenericControl dd4;
    protected HtmlAnchor A3;
    protected HtmlAnchor A21;
    protected HtmlAnchor A10;
    protected HtmlGenericControl dd5;
    protected HtmlAnchor A4;
    protected HtmlAnchor A22;
    protected HtmlAnchor A11;
    protected HtmlGenericControl dd6;
    protected HtmlAnchor A6;
    protected HtmlAnchor A23;
    protected HtmlAnchor A13;
    protected HtmlGenericControl dd7;
    protected HtmlAnchor A9;
    protected HtmlAnchor A24;
    protected HtmlAnchor A15;
    protected HtmlGenericControl dd8;
    protected HtmlAnchor A12;
    protected HtmlAnchor A25;
    protected HtmlAnchor A16;
    protected HtmlGenericControl dd9;
    protected HtmlAnchor A18;
    protected HtmlAnchor A26;
    protected HtmlAnchor A27;
    protected HtmlGenericControl dd10;
    protected HtmlAnchor A28;
    protected HtmlAnchor A29;
    protected HtmlAnchor A30;
    protected HtmlGenericControl dd11;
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
    protected HtmlGenericControl dd12;
    protected HtmlAnchor AA45;
    protected HtmlAnchor AA46;
    protected HtmlAnchor AA47;
    protected HtmlAnchor AA48;
    protected HtmlAnchor AA49;
    protected HtmlAnchor A921;
    protected HtmlAnchor A922;
    protected HtmlAnchor A923;
    /// <summary>
    /// Two separate upload forms: FileUploadDocument with btnReport drives the first import, and
    /// FileUploadDocument2 with btnReport2 drives the second.
    /// </summary>
    protected UpdatePanel UpdatePanel4;
    protected FileUpload FileUploadDocument;
    protected Button btnReport;
    protected UpdatePanel UpdatePanel1;
    protected FileUpload FileUploadDocument2;
    protected Button btnReport2;
    protected HtmlInputHidden Hidden1;
    protected HtmlInputHidden Hidden2;
    protected HtmlInputHidden Hidden3;
    protected HtmlInputHidden Hidden4;

    public string strGpId;
    public string strFileNm;
    public string strChildId;
    public string strChldCatg;
    public string strCategory;
    public string strChildNew;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Response.Redirect with true ends the response by aborting the thread, so the lines below
        // run only when Session["name"] is set.
        if (Session["name"] == null)
        {
            Response.Redirect("~/Account/Login.aspx", true);
        }
        // This runs on every request, postbacks included, and page lifecycle order puts Page_Load
        // before the button click handlers that use objDataTransaction.
        objDataTransaction.createDbConnections();
        lblUser.Text = Session["name"].ToString();
        // Menu visibility is set only on the first GET. Session["role"] must be non-null here, or
        // ToString throws a NullReferenceException that Page_Load does not catch.
        if (!IsPostBack)
        {
            HttpContext context = System.Web.HttpContext.Current;
            clsContant.intTempSlNo = 1;
            // Roles are compared as exact, case-sensitive strings. A role that matches no branch,
            // or one whose branch is empty like the first and last here, leaves every menu control
            // as the markup declares it.
            if (Session["role"].ToString() == "Administrator")
            {
                // default dropdown view
            }
            else if (Session["role"].ToString() == "BRIVELOR" || Session["role"].ToString() == "BRIVELOR Administrator" )
            {
                // BRIVELOR roles lose only the dd1 to dd11 groups. Their child links are left as
                // they are.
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
            else if (Session["role"].ToString() == "ALLAREL Administrator")
            {
                // ALLAREL
                dd92.Visible = false; Li2.Visible = true; A931.Visible = true; A932.Visible = true; A933.Visible = true;
                A934.Visible = true; A935.Visible = true; A936.Visible = true; A937.Visible = true;
                // The two groups switched on above, Li2 and Li3, and their anchors are the only
                // menu entries this role is given explicitly.
                Li3.Visible = true; A1001.Visible = true; A1002.Visible = true;

                // Everything from Li1 through A923 is hidden for this role. AA34, AA35 and dd91
                // are not set in this branch, so they keep their markup visibility.
                Li1.Visible = false; A555.Visible = false; A556.Visible = false; A557.Visible = false; A558.Visible = false;
                A559.Visible = false; A560.Visible = false; A561.Visible = false; A562.Visible = false; A563.Visible = false;
                A564.Visible = false; A565.Visible = false; A566.Visible = false; A567.Visible = false; A568.Visible = false;
                A569.Visible = false; A570.Visible = false; A571.Visible = false; A572.Visible = false; A573.Visible = false;
                A574.Visible = false; A575.Visible = false; A576.Visible = false; A577.Visible = false; A578.Visible = false;

                dd1.Visible = false; A1.Visible = false; A3001.Visible = false; A14.Visible = false;
                dd2.Visible = false; A2.Visible = false; A19.Visible = false; A7.Visible = false;
                dd3.Visible = false; A5.Visible = false; A20.Visible = false; A8.Visible = false;
                dd4.Visible = false; A3.Visible = false; A21.Visible = false; A10.Visible = false;
                dd5.Visible = false; A4.Visible = false; A22.Visible = false; A11.Visible = false;
                dd6.Visible = false; A6.Visible = false; A23.Visible = false; A13.Visible = false;
                dd7.Visible = false; A9.Visible = false; A24.Visible = false; A15.Visible = false;
                dd8.Visible = false; A12.Visible = false; A25.Visible = false; A16.Visible = false;
                dd9.Visible = false; A18.Visible = false; A26.Visible = false; A27.Visible = false;
                dd10.Visible = false; A28.Visible = false; A29.Visible = false; A30.Visible = false;
                dd11.Visible = false; AA31.Visible = false; AA32.Visible = false; AB51.Visible = false; AB52.Visible = false;
                AA33.Visible = false; AA36.Visible = false; AA37.Visible = false; AA38.Visible = false; AA39.Visible = false; AA40.Visible = false; AA41.Visible = false; AA99.Visible = false; AA42.Visible = false;
                AA43.Visible = false; AB53.Visible = false;
                dd12.Visible = false; AA45.Visible = false; AA46.Visible = false; AA47.Visible = false; AA48.Visible = false; AA49.Visible = false;
                A921.Visible = false; A922.Visible = false; A923.Visible = false;
            }
            else if (Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB" || Session["role"].ToString() == "CVCDISTRICT")
            {
                // phc
            }
        }
    }// end of page load

/// <summary>
/// Maps an English full month name to 1 to 12 by exact, case-sensitive match. Any other text, such
/// as "march" or "Mar", leaves the default of 0. btnReport_Click passes it the month text from each
/// data row, so "March" is stored as month_code 3.
/// </summary>
public int GenerateMonthCode(string strMonth)
{
    int intMonthCode = 0;
    switch (strMonth)
    {
        case "January":
            intMonthCode = 1;
            break;
        case "February":
            intMonthCode = 2;
            break;
        case "March":
            intMonthCode = 3;
            break;
        case "April":
            intMonthCode = 4;
            break;
        case "May":
            intMonthCode = 5;
            break;
        case "June":
            intMonthCode = 6;
            break;
        case "July":
            intMonthCode = 7;
            break;
        case "August":
            intMonthCode = 8;
            break;
        case "September":
            intMonthCode = 9;
            break;
        case "October":
            intMonthCode = 10;
            break;
        case "November":
            intMonthCode = 11;
            break;
        case "December":
            intMonthCode = 12;
            break;
    }

    return intMonthCode;
}

    /// <summary>
    /// Expands a three-letter month abbreviation by exact, case-sensitive match, for example "Sep"
    /// to "September". Unknown text returns an empty string. btnReport2_Click relies on this to
    /// compare two slices of cell B3.
    /// </summary>
    public string GenerateFullMonthName(string strMonth)
{
    string strFullMonth = "";
    switch (strMonth)
    {
        case "Jan":
            strFullMonth = "January";
            break;
        case "Feb":
            strFullMonth = "February";
            break;
        case "Mar":
            strFullMonth = "March";
            break;
        case "Apr":
            strFullMonth = "April";
            break;
        case "May":
            strFullMonth = "May";
            break;
        case "Jun":
            strFullMonth = "June";
            break;
        case "Jul":
            strFullMonth = "July";
            break;
        case "Aug":
            strFullMonth = "August";
            break;
        case "Sep":
            strFullMonth = "September";
            break;
        case "Oct":
            strFullMonth = "October";
            break;
        case "Nov":
            strFullMonth = "November";
            break;
        case "Dec":
            strFullMonth = "December";
            break;
    }
    return strFullMonth;
}
    #region reports attendance upload

    /// <summary>
    /// Handles the first upload. It saves the posted .xlsx under a timestamp name, walks column B
    /// of the sheet for section labels, collects one DataTable row per month line of each employee,
    /// and then passes the whole table to SaveRowToDatabase. Nothing is written to the database
    /// until every row has parsed.
    /// </summary>
    protected void btnReport_Click(object sender, EventArgs e)
{
    try
    {
        // Columns added without a type hold strings, so the doubles assigned later are stored as
        // text. SaveRowToDatabase reads these columns by position 0 to 17, so the order of the Add
        // calls must stay in step with the indexes used there.
        DataTable objDtAttn = new DataTable();
        // Column Attributes
        objDtAttn.Columns.Add("company");
        objDtAttn.Columns.Add("department");
        objDtAttn.Columns.Add("emp_code");
        objDtAttn.Columns.Add("emp_name");
        objDtAttn.Columns.Add("mnth");
        objDtAttn.Columns.Add("month_code");
        
        objDtAttn.Columns.Add("yr");
        objDtAttn.Columns.Add("present");
        objDtAttn.Columns.Add("absent");

        objDtAttn.Columns.Add("holidays");
        objDtAttn.Columns.Add("holidays_present");

        objDtAttn.Columns.Add("workout");
        objDtAttn.Columns.Add("workout_present");

        objDtAttn.Columns.Add("casual_leave");
        objDtAttn.Columns.Add("paid_leave");
        objDtAttn.Columns.Add("seek_leave");
        objDtAttn.Columns.Add("other_leave");
        objDtAttn.Columns.Add("total_leave");

        decimal d = 0;
        // With no posted file, control skips straight to the alert at the end of the try block.
        if (FileUploadDocument.HasFile)
        {
            clsLogWriter.writeExMsg("File attached", this);
            System.Web.HttpPostedFile file = FileUploadDocument.PostedFile;
            int s = file.ContentLength;
            string FC = file.FileName;
            if (FC != string.Empty)
            {
                // The current time in the "India Standard Time" zone, converted from UTC, provides
                // both the saved file name and nothing else in this handler.
                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                DateTime indianTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE);
                string tmt = indianTime.ToString("yyyy-MM-dd HH:mm:ss");
                string xtension = Path.GetExtension(FC).ToLower();
                if (xtension == ".xlsx")
                {
                    // The three replacements turn the "yyyy-MM-dd HH:mm:ss" text into
                    // "yyyy_MM_dd_HH_mm_ss", so the upload is stored as digits and underscores
                    // followed by .xlsx.
                    string cb = tmt.ToString().Replace(" ", "_");
                    cb = cb.Replace(":", "_");
                    cb = cb.Replace("-", "_");
                // The posted stream is written to the uploadfile folder first, and EPPlus then
                // opens that saved copy from disk.
                file.SaveAs(Server.MapPath("~/uploadfile") + "\\" + cb + ".xlsx");
                FileInfo newFile = new FileInfo(Server.MapPath("~/uploadfile") + "\\" + cb + ".xlsx");



                using (ExcelPackage xlPackage = new ExcelPackage(newFile))
                {
                    // Only the worksheet at index 1 is read. On a sheet with no cells Dimension is
                    // null, and the exception goes to the catch below.
                    ExcelWorksheet worksheet = xlPackage.Workbook.Worksheets[1];

                    int totalCols = worksheet.Dimension.End.Column; // -------- columns
                    int totalRows = worksheet.Dimension.End.Row; // -------- rows
                    totalCols = totalCols - 1;
                        string strdepartment = "";
                        string empname = "";
                        string empcode = "";
                        string yr = "";
                        // The year is taken as the last four characters of the trimmed text in B3.
                        // If B3 is empty or shorter than four characters, this throws, and the
                        // upload ends in the catch with no alert shown.
                        yr = ((worksheet.Cells[3, 2]).Value).ToString().Trim().Substring(((worksheet.Cells[3, 2]).Value).ToString().Trim().Length - 4, 4);
                        // Rows are scanned from 2 downward. The labels in column B set department,
                        // code and name, and these values persist until the next label, so each
                        // employee takes the last Department: value seen above them.
                        for (int k = 2; k <= totalRows; k++)
                        {

                            if (((worksheet.Cells[k, 2]).Value) != null)
                        {

                        // In this layout the department value sits in column D, next to the label
                        // in column B.
                        if (((worksheet.Cells[k, 2]).Value).ToString().Trim() == "Department:")
                        {
                                    strdepartment = ((worksheet.Cells[k, 4]).Value).ToString().Trim();
                        }
                        else if (((worksheet.Cells[k, 2]).Value).ToString().Trim() == "Employee Code :")
                        {
                                    empcode = ((worksheet.Cells[k, 4]).Value).ToString().Trim();
                                    // The name is read from column N only when column J holds
                                    // exactly "Employee Name :". Otherwise empname keeps the
                                    // previous employee's name. An empty J cell throws here.
                                    if (((worksheet.Cells[k, 10]).Value).ToString().Trim() == "Employee Name :")
                                    {
                                          empname = ((worksheet.Cells[k, 14]).Value).ToString().Trim();
                                    }
                                    int j = 0;
                                   
                                    // Data rows start two rows below the code label, so the row in
                                    // between is never read.
                                    j = k + 2;
                           while (((worksheet.Cells[j, 2]).Value) != null)
                           {
                               // add Row
                             string attndate="";
                             double present=0;
                            double absent=0;
                            double holidays = 0;
                            double holidays_present = 0;
                            double workout=0;
                            double workout_present=0;
                            double de1=0;
                            double de2=0;
                            double de3=0;
                            double de4=0;
                            double de5=0;
                            // Column B of a data line holds the month text. It is stored as mnth
                            // and also converted to month_code, so text such as "Sept" gives
                            // month_code 0.
                            attndate = ((worksheet.Cells[j, 2]).Value).ToString().Trim();
                            clsLogWriter.writeExMsg(j.ToString(), this);

                            // double.Parse uses the current culture. An empty or non-numeric cell
                            // throws, which abandons the whole upload before SaveRowToDatabase is
                            // called, so no row from the file is saved.
                            present = double.Parse(((worksheet.Cells[j, 4]).Value).ToString().Trim());
                            absent = double.Parse(((worksheet.Cells[j, 5]).Value).ToString().Trim());
                            holidays = double.Parse(((worksheet.Cells[j, 6]).Value).ToString().Trim());
                            holidays_present = double.Parse(((worksheet.Cells[j, 7]).Value).ToString().Trim());

                            workout = double.Parse(((worksheet.Cells[j, 9]).Value).ToString().Trim());
                            workout_present = double.Parse(((worksheet.Cells[j, 10]).Value).ToString().Trim());

                          de1 = double.Parse(((worksheet.Cells[j, 12]).Value).ToString().Trim());
                            de2 = double.Parse(((worksheet.Cells[j, 13]).Value).ToString().Trim());
                            de3 = double.Parse(((worksheet.Cells[j, 14]).Value).ToString().Trim());
                            de4 = double.Parse(((worksheet.Cells[j, 15]).Value).ToString().Trim());
                            de5 = double.Parse(((worksheet.Cells[j, 16]).Value).ToString().Trim());

             

                            DataRow rows3 = null;
                            rows3 = objDtAttn.NewRow();
                            // assign col value for every row
                            rows3[0] = "ALLAREL"; // company
                            rows3[1] = strdepartment;  // dept
                            rows3[2] = empcode; // empcode
                            rows3[3] = empname; // empname
                            rows3[4] = attndate; // month
                            rows3[5] = GenerateMonthCode(attndate); // month code
                            
                            rows3[6] = yr;  // year
                            rows3[7] = present; // present
                            rows3[8] = absent; // absent_days

                            rows3[9] = holidays; // holidays
                            rows3[10] = holidays_present; // holidays_present

                            rows3[11] = workout; // workout
                            rows3[12] = workout_present; // workout_present

                            rows3[13] = de1;  // casual
                            rows3[14] = de2; // paid
                            rows3[15] = de3; // seek
                            rows3[16] = de4; // other
                            rows3[17] = de5; // total_le

                            objDtAttn.Rows.Add(rows3);
                            // end of add row
                            j = j + 1;
                           }
                           // j now points at the empty row that ended the block, and the for
                           // loop's k++ moves past it. For example, a code label on row 10 with
                           // lines on rows 12 to 23 leaves j at 24, so scanning resumes at row 25.
                           k = j;
                        }

                         }
                        }
                     /* End of Full Form Data */
                    string th= SaveRowToDatabase(objDtAttn);
                    // This alert appears whenever parsing and saving finish. It does not depend on the
                    // insert and update counts returned in th.
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Data imported successfully')", true);
                    xlPackage.Dispose();
                    // Returning here keeps the fallback alerts below from also being registered
                    // after a successful import.
                    return;
                }


                }
                // Reached only when the lower-cased extension is not .xlsx, so ".XLSX" is still
                // accepted above.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('File should be .xlsx format')", true);
                return;
            }
            // Reached when the posted file name is empty. Execution then continues to the next
            // line, which registers a script block under the same type and key again.
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Please upload a .xlsx file')", true);
        }
        // Reached when no file was posted at all, and also after the empty-name case above.
        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Please upload a .xlsx file')", true);


    }
    catch (Exception ex)// try loop close
    {
        // Failures in parsing, saving the file or writing to the database all end here. They are
        // logged, and the user gets no alert.
        clsLogWriter.writeEx(ex, this);
    }
}
    // insert to database
    private string SaveRowToDatabase(DataTable dtAtdnMstr)
    {

        string strMessage = "";
        int intInsertRecord = 0;
                int intUpdateRecord = 0;
        try
        {
            DataTable dtpatientid = null;
            // Each row makes its own select, then either an update or an insert, so the database
            // work grows linearly with the number of month lines in the file.
            for (int i = 0; i < dtAtdnMstr.Rows.Count; i++)
            {
                    // The timestamp is taken for each row and written as upd_dt when the row is
                    // updated.
                    TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    DateTime indianTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE);
                    string tmt = indianTime.ToString("yyyy-MM-dd HH:mm:ss");
                    // emp_code and yr go through SqlSafeNumber. A non-numeric value throws
                    // FormatException, which the catch below logs and rethrows to btnReport_Click,
                    // where it is logged again.
                    dtpatientid = objDataTransaction.SelectDataTable("select * from attendance_master where department='" + SqlSafeText(dtAtdnMstr.Rows[i][1]) + "'" + " and emp_code=" + SqlSafeNumber(dtAtdnMstr.Rows[i][2]) + " and emp_name='" + SqlSafeText(dtAtdnMstr.Rows[i][3]) + "' and mnth='" + SqlSafeText(dtAtdnMstr.Rows[i][4]) + "'" + " and yr=" + SqlSafeNumber(dtAtdnMstr.Rows[i][6]));
                    // Any match at all leads to the update branch. Its WHERE clause uses the same
                    // five keys, so when duplicates already exist every one of them is overwritten
                    // and counted.
                    if (dtpatientid.Rows.Count > 0)
                    {
                        // Each column becomes NULL when its trimmed text is empty. Text columns
                        // are quoted through SqlSafeText, and numeric columns are written unquoted
                        // after apostrophes are removed. For example, present "1.5" is written as
                        // present=1.5, and an empty emp_name as emp_name=NULL.
                        string strUpdateQuery = "update attendance_master set company=" + (dtAtdnMstr.Rows[i][0].ToString().Trim().Equals("") ? "NULL" : "'" + SqlSafeText(dtAtdnMstr.Rows[i][0]) + "'")
                        + ",department=" + (dtAtdnMstr.Rows[i][1].ToString().Trim().Equals("") ? "NULL" : "'" + SqlSafeText(dtAtdnMstr.Rows[i][1]) + "'")
                        + ",emp_code=" + (dtAtdnMstr.Rows[i][2].ToString().Trim().Equals("") ? "NULL" : SqlSafeNumber(dtAtdnMstr.Rows[i][2]))
                        + ",emp_name=" + (dtAtdnMstr.Rows[i][3].ToString().Trim().Equals("") ? "NULL" : "'" + SqlSafeText(dtAtdnMstr.Rows[i][3]) + "'")
                            + ",mnth=" + (dtAtdnMstr.Rows[i][4].ToString().Trim().Equals("") ? "NULL" : "'" + SqlSafeText(dtAtdnMstr.Rows[i][4]) + "'")
                            + ",month_code=" + (dtAtdnMstr.Rows[i][5].ToString().Trim().Equals("") ? "NULL" : dtAtdnMstr.Rows[i][5].ToString().Trim().Replace("'", "").Trim())
                            + ",yr=" + (dtAtdnMstr.Rows[i][6].ToString().Trim().Equals("") ? "NULL" : SqlSafeNumber(dtAtdnMstr.Rows[i][6]))
                            + ",present=" + (dtAtdnMstr.Rows[i][7].ToString().Trim().Equals("") ? "NULL" : dtAtdnMstr.Rows[i][7].ToString().Trim().Replace("'", "").Trim())
                            + ",absent=" + (dtAtdnMstr.Rows[i][8].ToString().Trim().Equals("") ? "NULL" : dtAtdnMstr.Rows[i][8].ToString().Trim().Replace("'", "").Trim())
                            + ",holidays=" + (dtAtdnMstr.Rows[i][9].ToString().Trim().Equals("") ? "NULL" : dtAtdnMstr.Rows[i][9].ToString().Trim().Replace("'", "").Trim())
                            + ",holidays_present=" + (dtAtdnMstr.Rows[i][10].ToString().Trim().Equals("") ? "NULL" : dtAtdnMstr.Rows[i][10].ToString().Trim().Replace("'", "").Trim())
                            + ",workout=" + (dtAtdnMstr.Rows[i][11].ToString().Trim().Equals("") ? "NULL" : dtAtdnMstr.Rows[i][11].ToString().Trim().Replace("'", "").Trim())
                            + ",workout_present=" + (dtAtdnMstr.Rows[i][12].ToString().Trim().Equals("") ? "NULL" : dtAtdnMstr.Rows[i][12].ToString().Trim().Replace("'", "").Trim())
                            + ",casual_leave=" + (dtAtdnMstr.Rows[i][13].ToString().Trim().Equals("") ? "NULL" : dtAtdnMstr.Rows[i][13].ToString().Trim().Replace("'", "").Trim())
                            + ",paid_leave=" + (dtAtdnMstr.Rows[i][14].ToString().Trim().Equals("") ? "NULL" : dtAtdnMstr.Rows[i][14].ToString().Trim().Replace("'", "").Trim())
                            + ",seek_leave=" + (dtAtdnMstr.Rows[i][15].ToString().Trim().Equals("") ? "NULL" : dtAtdnMstr.Rows[i][15].ToString().Trim().Replace("'", "").Trim())
                            + ",other_leave=" + (dtAtdnMstr.Rows[i][16].ToString().Trim().Equals("") ? "NULL" : dtAtdnMstr.Rows[i][16].ToString().Trim().Replace("'", "").Trim())
                            + ",total_leave=" + (dtAtdnMstr.Rows[i][17].ToString().Trim().Equals("") ? "NULL" : dtAtdnMstr.Rows[i][17].ToString().Trim().Replace("'", "").Trim())
                                + ",upd_dt='" + tmt + "' where department='" + SqlSafeText(dtAtdnMstr.Rows[i][1]) + "'" + " and emp_code=" + SqlSafeNumber(dtAtdnMstr.Rows[i][2]) + " and emp_name='" + SqlSafeText(dtAtdnMstr.Rows[i][3]) + "' and mnth='" + SqlSafeText(dtAtdnMstr.Rows[i][4]) + "'" + " and yr=" + SqlSafeNumber(dtAtdnMstr.Rows[i][6]);
                            // executeNonSelectSQL's return value is added only when positive, so
                            // statements reporting 0 affected rows leave the update count
                            // unchanged.
                            int int1 = objDataTransaction.executeNonSelectSQL(strUpdateQuery);
                        if (int1 > 0)
                        {
                        
                            intUpdateRecord += int1;
                        }
                    }
                    else
                        {
                            // new insert

                            DataTable slno = new DataTable();
                            string sl_no = "";
                            // The static lock makes reading MAX(slno) and inserting with the next
                            // number one request at a time within this application domain, so two
                            // uploads in this process do not compute the same slno.
                            lock (objSlnoLock)
                            {
                            // slno is cast to an unsigned number so that the maximum is numeric
                            // rather than the largest text.
                            slno = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM attendance_master");
                            // If SelectDataTable returns null, sl_no stays empty and the row is
                            // inserted with slno ''.
                            if (slno != null)
                            {
                                // On an empty table MAX returns NULL, which reads back as an empty
                                // string. It is replaced by 0, so the first row inserted gets
                                // "0000000001".
                                if (slno.Rows[0]["totrec"].ToString() == "")
                                {
                                    slno.Rows[0]["totrec"] = 0;
                                }
                                // The next number is left-padded with zeros to ten characters. For
                                // example, a maximum of 41 gives "42" and then "0000000042". An
                                // eleven-digit number would make the Substring length negative and
                                // throw ArgumentOutOfRangeException.
                                sl_no = (int.Parse(slno.Rows[0]["totrec"].ToString()) + 1).ToString();
                                sl_no = ("0000000000").Substring(0, ("0000000000").Length - sl_no.Length) + sl_no;
                            }
                            // A fresh timestamp is taken inside the lock and becomes ins_dt.
                            INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                            indianTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE);
                            tmt = indianTime.ToString("yyyy-MM-dd HH:mm:ss");

                            string strInsert = "";

                            // Unlike the update, the insert quotes text columns even when they are
                            // empty rather than writing NULL. month_code and the counts are
                            // written as their raw text, which comes from int and double values.
                            strInsert = "Insert into attendance_master(slno,company,department,emp_code,emp_name,mnth,month_code,yr,present,absent,holidays,holidays_present,workout,workout_present,casual_leave,paid_leave,seek_leave,other_leave,total_leave,ins_dt) values(";
                            strInsert = strInsert + "'" + sl_no.Trim() + "',";
                            strInsert = strInsert + "'" + SqlSafeText(dtAtdnMstr.Rows[i][0]) + "',";
                            strInsert = strInsert + "'" + SqlSafeText(dtAtdnMstr.Rows[i][1]) + "',";
                            strInsert = strInsert + "" + SqlSafeNumber(dtAtdnMstr.Rows[i][2]) + ",";
                            strInsert = strInsert + "'" + SqlSafeText(dtAtdnMstr.Rows[i][3]) + "',";
                            strInsert = strInsert + "'" + SqlSafeText(dtAtdnMstr.Rows[i][4]) + "',";
                            strInsert = strInsert + "" + dtAtdnMstr.Rows[i][5].ToString().Trim() + ",";
                            strInsert = strInsert + "" + SqlSafeNumber(dtAtdnMstr.Rows[i][6]) + ",";
                            strInsert = strInsert + "" + dtAtdnMstr.Rows[i][7].ToString().Trim() + ",";
                            strInsert = strInsert + "" + dtAtdnMstr.Rows[i][8].ToString().Trim() + ",";
                            strInsert = strInsert + "" + dtAtdnMstr.Rows[i][9].ToString().Trim() + ",";
                            strInsert = strInsert + "" + dtAtdnMstr.Rows[i][10].ToString().Trim() + ",";
                            strInsert = strInsert + "" + dtAtdnMstr.Rows[i][11].ToString().Trim() + ",";
                            strInsert = strInsert + "" + dtAtdnMstr.Rows[i][12].ToString().Trim() + ",";
                            strInsert = strInsert + "" + dtAtdnMstr.Rows[i][13].ToString().Trim() + ",";
                            strInsert = strInsert + "" + dtAtdnMstr.Rows[i][14].ToString().Trim() + ",";
                            strInsert = strInsert + "" + dtAtdnMstr.Rows[i][15].ToString().Trim() + ",";
                            strInsert = strInsert + "" + dtAtdnMstr.Rows[i][16].ToString().Trim() + ",";
                            strInsert = strInsert + "" + dtAtdnMstr.Rows[i][17].ToString().Trim() + ",";
                            strInsert = strInsert + "'" + tmt.ToString() + "')";
                            // Only a positive affected count is added to the insert total.
                            int int1 = objDataTransaction.executeNonSelectSQL(strInsert);
                        if (int1 > 0)
                        {
                            intInsertRecord += int1;
                            }
                      
                            }
                    }


            } // end of for loop

                        // A caret separates the two totals, with inserts first. btnReport_Click
                        // keeps the string in th.
                        strMessage = intInsertRecord.ToString() + "^" + intUpdateRecord.ToString()  ;


        }// end of try
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
            // After logging, the exception is rethrown with its stack intact, so the calling
            // handler's catch still runs.
            throw;
        }

        return strMessage;
    }

        /// <summary>
        /// Handles the second upload. It checks that cell B3 names one month, reads the rows under
        /// each "Emp. Code" label into a ten-column table, and passes that table to
        /// SaveRowToDatabase2, which only updates existing rows. Every row in a file shares one
        /// month and one year.
        /// </summary>
        protected void btnReport2_Click(object sender, EventArgs e)
        {
            try
            {
                // SaveRowToDatabase2 reads these columns by position 0 to 9, so their order must
                // match the indexes used there.
                DataTable objDtAttn = new DataTable();
                // Column Attributes
                objDtAttn.Columns.Add("department");
                objDtAttn.Columns.Add("emp_code");
                objDtAttn.Columns.Add("emp_name");
                objDtAttn.Columns.Add("mnth");
                objDtAttn.Columns.Add("yr");
                objDtAttn.Columns.Add("total_present");
                objDtAttn.Columns.Add("total_pay_days");
                objDtAttn.Columns.Add("total_ot");
                objDtAttn.Columns.Add("total_late");
                objDtAttn.Columns.Add("total_early");

                decimal d = 0;
                if (FileUploadDocument2.HasFile)
                {
                    clsLogWriter.writeExMsg("File attached", this);
                    System.Web.HttpPostedFile file = FileUploadDocument2.PostedFile;
                    int s = file.ContentLength;
                    string FC = file.FileName;
                    if (FC != string.Empty)
                    {
                        TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                        DateTime indianTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE);
                        string tmt = indianTime.ToString("yyyy-MM-dd HH:mm:ss");
                        string xtension = Path.GetExtension(FC).ToLower();
                        if (xtension == ".xlsx")
                        {
                            string cb = tmt.ToString().Replace(" ", "_");
                            cb = cb.Replace(":", "_");
                            cb = cb.Replace("-", "_");
                            file.SaveAs(Server.MapPath("~/uploadfile") + "\\" + cb + ".xlsx");
                            FileInfo newFile = new FileInfo(Server.MapPath("~/uploadfile") + "\\" + cb + ".xlsx");

                            using (ExcelPackage xlPackage = new ExcelPackage(newFile))
                            {

                                // Columns
                                ExcelWorksheet worksheet = xlPackage.Workbook.Worksheets[1];
                                int totalCols = worksheet.Dimension.End.Column; // -------- columns
                                int totalRows = worksheet.Dimension.End.Row; // -------- rows
                                totalCols = totalCols - 1;
                        string strdepartment = "";
                        string empname = "";
                        string empcode = "";
                        string yr = "", month = "";
                        
                               
                         // The year comes from the last four characters of B3, exactly as in the
                         // first import.
                         yr = ((worksheet.Cells[3, 2]).Value).ToString().Trim().Substring(((worksheet.Cells[3, 2]).Value).ToString().Trim().Length - 4, 4);
                                // The month check compares the first three characters of B3 with
                                // the three characters that start eleven characters from its end,
                                // each expanded by GenerateFullMonthName. A B3 shorter than eleven
                                // characters throws here.
                                string hrmsmonth = GenerateFullMonthName(((worksheet.Cells[3, 2]).Value).ToString().Trim().Substring(0,3));
                                string rumonth = GenerateFullMonthName(((worksheet.Cells[3, 2]).Value).ToString().Trim().Substring(((worksheet.Cells[3, 2]).Value).ToString().Trim().Length - 11, 3));
                                // If neither slice is a known abbreviation, both become an empty
                                // string and compare equal. month is then empty, and only rows
                                // whose mnth is '' can match later.
                                if (hrmsmonth == rumonth)
                                {
                                month = GenerateFullMonthName(((worksheet.Cells[3, 2]).Value).ToString().Trim().Substring(0, 3));
                                }
                                else
                                {
                                // Stops before any row is read, so a file whose two month slices
                                // differ changes nothing in the database.
                                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Please upload data for a single month')", true);
                                return;
                                }

                        for (int k = 2; k <= totalRows; k++)
                        {

                            if (((worksheet.Cells[k, 2]).Value) != null)
                        {

                        // In this layout the department value is in column C, not column D as in
                        // the first import.
                        if (((worksheet.Cells[k, 2]).Value).ToString().Trim() == "Department:")
                        {
                                    strdepartment = ((worksheet.Cells[k, 3]).Value).ToString().Trim();
                        }
                             else if (((worksheet.Cells[k, 2]).Value).ToString().Trim() == "Emp. Code")
                        {
                                    
                                  
                                    int j = 0;

                                    // Employee rows start directly below the "Emp. Code" label
                                    // row.
                                    j = k + 1;
                                    // Reading stops at the first empty cell in column B. Each row
                                    // needs non-empty numeric cells in Q, R, S, U and V.
                                    while (((worksheet.Cells[j, 2]).Value) != null)
                                    {
                                        // add Row
                                        double present = 0;
                                        double lop = 0;
                                        double ot = 0;
                                        double late_count = 0;
                                        double early_count = 0;
                                        string empcodeString = "";
                                        string empnameString = "";
                                        clsLogWriter.writeExMsg(j.ToString(), this);
                                        // Each data row carries its own code in column B and its
                                        // name in column C, so unlike the first import no value is
                                        // carried over from a previous label.
                                        empcodeString = ((worksheet.Cells[j, 2]).Value).ToString().Trim();
                                        empnameString = ((worksheet.Cells[j, 3]).Value).ToString().Trim();
                                        // Column Q is stored as present and column R as lop, which
                                        // SaveRowToDatabase2 writes to total_pay_days. Column T is
                                        // not read.
                                        present = double.Parse(((worksheet.Cells[j, 17]).Value).ToString().Trim());
                                        lop = double.Parse(((worksheet.Cells[j, 18]).Value).ToString().Trim());
                                        // The time-like text is reshaped before parsing. "12:30"
                                        // becomes "12.30", which parses as 12.3, and "08:00"
                                        // becomes "08.00" and then "08.0", which parses as 8.
                                        ot =  double.Parse(((worksheet.Cells[j, 19]).Value).ToString().Trim().Replace(":",".").Replace("00","0"));
                                        late_count = double.Parse(((worksheet.Cells[j, 21]).Value).ToString().Trim());
                                        early_count = double.Parse(((worksheet.Cells[j, 22]).Value).ToString().Trim());



                                        DataRow rows3 = null;
                                        rows3 = objDtAttn.NewRow();
                                        // assign col value for every row
                                        rows3[0] = strdepartment;  // dept
                                        rows3[1] = empcodeString; // empcode
                                        rows3[2] = empnameString; // empname
                                        // Every row takes the month and year derived once from B3.
                                        rows3[3] = month;  // month
                                        rows3[4] = yr; // year

                                        rows3[5] = present; // present
                                        rows3[6] = lop; // lop
                                        rows3[7] = ot; // ot
                                        rows3[8] = late_count;  // late
                                        rows3[9] = early_count; // early
                                     
                                        objDtAttn.Rows.Add(rows3);
                                        // end of add row
                                        j = j + 1;
                                    }
                                    // As in the first import, k is left on the empty row that
                                    // ended the block, and the loop's k++ moves past it.
                                    k = j;
                                }

                    }
                }
                /* End of Full Form Data */
                int th = SaveRowToDatabase2(objDtAttn);
                // This alert appears whenever parsing and saving finish, even when no existing rows
                // matched.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Data updated successfully')", true);
                xlPackage.Dispose();
                        } // end of using package
                    } // file name checking close
                    else
                    {
                        // Reached when the lower-cased extension is not .xlsx.
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('File should be .xlsx format')", true);
                    }
                }
                else
                {
                    // Reached when the posted file has an empty name.
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Please upload a .xlsx file')", true);
                }
            }
                else
                {
                // Reached when no file was posted.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Please upload a .xlsx file')", true);
                }

            } // End of the Submit button
        catch (Exception ex)// try loop close
            {
                // Any parse, file or database exception ends the handler here. It is logged, and
                // no alert is shown.
                clsLogWriter.writeEx(ex, this);
            }
        }


        /// <summary>
        /// Writes the monthly totals onto existing attendance_master rows that match on department,
        /// emp_code, emp_name, mnth and yr, and stamps upd_lt_dt on them. It never inserts. It
        /// returns the total number of rows affected.
        /// </summary>
        private int SaveRowToDatabase2(DataTable dtAtdnMstr)
            {

            int intMessage = 0;
            int intUpdateRecord = 0;
            try
            {
                DataTable dtpatientid = null;
                for (int i = 0; i < dtAtdnMstr.Rows.Count; i++)
                {
                        TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                        DateTime indianTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE);
                        string tmt = indianTime.ToString("yyyy-MM-dd HH:mm:ss");
                        // The key columns sit at indexes 0 to 4 in this table, whereas the first
                        // import's table keeps them at 1, 2, 3, 4 and 6.
                        dtpatientid = objDataTransaction.SelectDataTable("select * from attendance_master where department='" + SqlSafeText(dtAtdnMstr.Rows[i][0]) + "'" + " and emp_code=" + SqlSafeNumber(dtAtdnMstr.Rows[i][1]) + " and emp_name='" + SqlSafeText(dtAtdnMstr.Rows[i][2]) + "' and mnth='" + SqlSafeText(dtAtdnMstr.Rows[i][3]) + "'" + " and yr=" + SqlSafeNumber(dtAtdnMstr.Rows[i][4]));

                    // There is no else branch, so a row with no match is dropped without being
                    // counted or reported.
                    if (dtpatientid.Rows.Count > 0)
                    {
                        // An empty value becomes NULL, and other values are written unquoted with
                        // apostrophes removed. Index 6, read from column R, goes into
                        // total_pay_days.
                        string strUpdateQuery = "update attendance_master set total_present=" + (dtAtdnMstr.Rows[i][5].ToString().Trim().Equals("") ? "NULL" : dtAtdnMstr.Rows[i][5].ToString().Trim().Replace("'", "").Trim())
                                + ",total_pay_days=" + (dtAtdnMstr.Rows[i][6].ToString().Trim().Equals("") ? "NULL" : dtAtdnMstr.Rows[i][6].ToString().Trim().Replace("'", "").Trim())
                                + ",total_ot=" + (dtAtdnMstr.Rows[i][7].ToString().Trim().Equals("") ? "NULL" : dtAtdnMstr.Rows[i][7].ToString().Trim().Replace("'", "").Trim())
                                + ",total_late=" + (dtAtdnMstr.Rows[i][8].ToString().Trim().Equals("") ? "NULL" : dtAtdnMstr.Rows[i][8].ToString().Trim().Replace("'", "").Trim())
                                + ",total_early=" + (dtAtdnMstr.Rows[i][9].ToString().Trim().Equals("") ? "NULL" : dtAtdnMstr.Rows[i][9].ToString().Trim().Replace("'", "").Trim())
                                + ",upd_lt_dt='" + tmt + "' where department='" + SqlSafeText(dtAtdnMstr.Rows[i][0]) + "'" + " and emp_code=" + SqlSafeNumber(dtAtdnMstr.Rows[i][1]) + " and emp_name='" + SqlSafeText(dtAtdnMstr.Rows[i][2]) + "' and mnth='" + SqlSafeText(dtAtdnMstr.Rows[i][3]) + "'" + " and yr=" + SqlSafeNumber(dtAtdnMstr.Rows[i][4]);
                        int int1 = objDataTransaction.executeNonSelectSQL(strUpdateQuery);
                        if (int1 > 0)
                        {
                          
                            intUpdateRecord += int1;
                        }

                    }

                }// end of loop
                    // This is the sum of positive affected counts. btnReport2_Click keeps it in th
                    // but does not show it.
                    intMessage = intUpdateRecord;

            }// end of try
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                // The exception is rethrown after logging, so btnReport2_Click's catch logs it a
                // second time.
                throw;
            }
            return intMessage;
        }
        #endregion
      

        #region not to be changed commonfunctions
        /// <summary>
        /// Signs the user out of forms authentication, clears the session keys that Page_Load
        /// reads, abandons the session and returns to the login page.
        /// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
    {
        try
        {
            System.Web.Security.FormsAuthentication.SignOut();
            // The keys are cleared before Abandon so that they read as null for the rest of this
            // request as well.
            Session["user_id"] = null;
            Session["name"] = null;
            Session["role"] = null;
            Session.Abandon();
            // With true, the redirect aborts the thread. That ThreadAbortException passes through
            // the catch below, which logs it, and the runtime then raises it again.
            Response.Redirect("~/Account/Login.aspx", true);
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
        }

    }

    /// <summary>
    /// Returns to the default page.
    /// </summary>
    protected void linkPreviousPage_Click(object sender, EventArgs e)
    {
        try
        {
            HttpContext context = System.Web.HttpContext.Current;
            // With false, the redirect does not abort the thread, so the rest of the page
            // lifecycle still runs before the redirect response is sent.
            Response.Redirect("~/default.aspx", false);
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
        }
    }// end link button click


    /// <summary>
    /// Takes a fixed-position "ab/cd/efgh" string, reading characters 0 and 1, then 3 and 4, then 6
    /// to 9, and returns "efgh/cd/ab". Input shorter than ten characters throws inside the try,
    /// which is logged, and the original text comes back unchanged.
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
    /// Swaps the first two slash-separated parts, pads each to two digits and keeps four characters
    /// of the third. For example, "3/7/yyyy hh:mm" becomes "07/03/yyyy".
    /// </summary>
    protected string LocalDateTime(Object strDateTime)
    {
        // ToString is called before the try, so a null argument throws to the caller instead of
        // being caught.
        string DateTimenow = strDateTime.ToString();
        try
        {
            string[] getDataTime = DateTimenow.Split('/');
            if (getDataTime[0].Length == 1)
            {
                getDataTime[0] = "0" + getDataTime[0];
            }
            if (getDataTime[1].Length == 1)
            {
                getDataTime[1] = "0" + getDataTime[1];
            }
            // Keeping only four characters of the last part drops any time text that follows the
            // year.
            getDataTime[2] = getDataTime[2].Substring(0, 4);
            DateTimenow = getDataTime[1] + "/" + getDataTime[0] + "/" + getDataTime[2];
            return DateTimenow;
        }
        catch (Exception)
        {
            // Fewer than three parts, or a third part shorter than four characters, returns the
            // input text unchanged.
            return DateTimenow;
        }

    }

    /// <summary>
    /// Turns "m/d/yyyy..." into "yyyy-mm-dd" order, with the first part placed as the month and the
    /// second as the day. For example, "3/7/yyyy hh:mm" becomes "yyyy-03-07". Input that cannot be
    /// split this way comes back unchanged.
    /// </summary>
    protected string DatabaseDateTime(Object strDateTime)
    {
        string DateTimenow = strDateTime.ToString();
        try
        {
            string[] getDataTime = DateTimenow.Split('/');
            if (getDataTime[0].Length == 1)
            {
                getDataTime[0] = "0" + getDataTime[0];
            }
            if (getDataTime[1].Length == 1)
            {
                getDataTime[1] = "0" + getDataTime[1];
            }
            getDataTime[2] = getDataTime[2].Substring(0, 4);
            DateTimenow = getDataTime[2] + "-" + getDataTime[0] + "-" + getDataTime[1];
            return DateTimenow;
        }
        catch (Exception)
        {
            return DateTimenow;
        }

    }

    // escapes a text value for use inside a quoted SQL literal
    private string SqlSafeText(object objValue)
    {
        // Trims the text, then doubles each backslash and each apostrophe, so "a'b" becomes "a''b"
        // and "a\b" becomes "a\\b". A null value throws NullReferenceException.
        return objValue.ToString().Trim().Replace("\\", "\\\\").Replace("'", "''");
    }

    // accepts only a numeric value for use as an unquoted SQL literal
    private string SqlSafeNumber(object objValue)
    {
        string strValue = objValue.ToString().Trim();
        // The parsed value is discarded; the call only throws FormatException for non-numeric
        // text. Float style allows a sign, a decimal point, an exponent and surrounding spaces but
        // no thousands separator, so "1,200" throws.
        double.Parse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture);
        // The trimmed original text is returned, not a re-formatted number, so " 0042 " is written
        // as 0042.
        return strValue;
    }


/// <summary>
/// Because this lock object is static, every request handled by this page class in the application
/// domain shares it, which is what lets it serialise serial-number allocation in SaveRowToDatabase.
/// </summary>
private static readonly object objSlnoLock = new object();
    public string strCurVaccin = "", strCurCode = "";
    private int intFlag = 0;
    /// <summary>
    /// Each page instance gets its own database object. Page_Load calls createDbConnections on it
    /// before any handler issues queries.
    /// </summary>
    DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

    #endregion


}// end of page
}
