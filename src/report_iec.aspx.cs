/*
 * Shows and downloads rows of the iec_plan table, either for one ULB picked from a drop-down or
 * for every ULB at once. Page_Load sends users with no session name to the login page and opens
 * the data connections. On the first load it fills the ULB list from ulb_master, and LockControls
 * then ties non-administrator users to their own ULB. btnShow_Click draws the chosen rows into an
 * HTML table. btnExprotExcel_Click runs a matching query and passes the rows to ExportToExcel,
 * which builds an EPPlus workbook and streams it back as a download. Both handlers read the same
 * drop-down and all-ULB checkbox, and both skip the first two and the last three columns of each
 * row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using OfficeOpenXml;
using System.Drawing;
using OfficeOpenXml.Style;
using System.Security.Cryptography;
using System.Data.OleDb;
using System.Data;
using static sybevan.clsContant;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;
using System.Data.Common;

namespace sybevan
{
    public class reportiec : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        int intFlag = 0;
        public string strCurCode = "";
        /// <summary>
        /// One data-access object per page instance; every query here goes through it, and
        /// Page_Load calls createDbConnections on it before any handler or helper queries.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;

        /// <summary>
        /// Protected fields whose names match control IDs in the markup, which ASP.NET binds when
        /// the page is built. The code below uses only lblUser, ddlULB, lblAllULB, chkAllULB and
        /// tableReport.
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
        protected DropDownList ddlULB;
        protected Label lblAllULB;
        protected CheckBox chkAllULB;
        protected Button btnShow;
        protected ImageButton btnExprotExcel;
        protected HtmlTable tableReport;
        protected HtmlInputHidden Hidden1;
        protected HtmlInputHidden Hidden2;
        protected HtmlInputHidden Hidden3;
        protected HtmlInputHidden Hidden4;




        protected void Page_Load(object sender, EventArgs e)
        {
            // With no "name" in session, the user is sent to login; passing true ends the
            // response, so nothing below runs for that request.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            else
            {
                // This runs on every request, postbacks included, because the button handlers
                // query through the same object after Page_Load.
                objDataTransaction.createDbConnections();
                // After the null check above, ToString cannot fail here.
                lblUser.Text = Session["name"].ToString();
                
                if (!IsPostBack)
                {
                    HttpContext ctx = HttpContext.Current;
                    // clsContant is reached by class name, so this is a static member and the
                    // reset is shared by every request in the process.
                    clsContant.intTempSlNo = 1;
                    // LoadULB has to run before LockControls, which looks up the user's ULB by
                    // text among the items LoadULB adds.
                    LoadULB();
                    LockControls();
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
        }
        private void LoadULB()
        {
            try
            {
                DataTable dt = new DataTable();
                // Each ulb_master row becomes one item, with ulb_name as the shown text and
                // ulb_code as the value, sorted by name.
                dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");

                List<ListItem> items = new List<ListItem>();
                // If the table is empty, the drop-down is neither cleared nor changed and keeps
                // the items it already had.
                if (dt.Rows.Count > 0)
                {
                    // Clearing first stops a second call from adding every ULB twice.
                    ddlULB.Items.Clear();
                    for (int iCount = 0; iCount < dt.Rows.Count; iCount++)
                    {
                        items.Add(new ListItem(dt.Rows[iCount]["ulb_name"].ToString(), dt.Rows[iCount]["ulb_code"].ToString()));
                    }

                    ddlULB.Items.AddRange(items.ToArray());
                    // The first ULB alphabetically starts out selected; LockControls may change
                    // this later.
                    ddlULB.SelectedIndex = 0;

                }

            }
            catch (Exception exp)
            {
                // Failures are only logged, so the page still renders, possibly with an empty
                // drop-down.
                clsLogWriter.writeEx(exp, this);
            }
        }
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
               
          
                // The all-ULB checkbox and its label start hidden and are shown only on the
                // administrator path; both button handlers honour the checkbox only while it is
                // visible.
                lblAllULB.Visible = false;
                chkAllULB.Visible = false;
                // The comparison is on the session's "name" value, not its "role". Only a user
                // whose name is exactly "Administrator" gets the all-ULB option, and the drop-down
                // stays enabled for them.
                if (Session["name"].ToString() == "Administrator")
                {
                    lblAllULB.Visible = true;
                    chkAllULB.Visible = true;
                    return;
                }
                else
                {

                    DataTable dt = new DataTable();
                    // The session name is used as a ULB name; doubling single quotes keeps a name
                    // such as O'Neil from ending the SQL string literal early.
                    dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + Session["name"].ToString().Trim().Replace("'", "''") + "'");
                    if (dt.Rows.Count > 0)
                    {
                        ListItem li = new ListItem();
                        // FindByText needs exact text, so the trimmed database name has to match
                        // an item added by LoadULB.
                        li = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                        if (li != null)
                        {
                            ddlULB.ClearSelection();
                            li.Selected = true;
                        }
                        // The drop-down is disabled whenever a matching ulb_master row exists,
                        // even if no item matched. If no row exists, the list stays enabled with
                        // its first item selected.
                        ddlULB.Enabled = false;

                    }
                }

            }
            catch (Exception exp)
            {
                clsLogWriter.writeEx(exp, this);
            }
        }

        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // The forms ticket is removed and the three session keys are cleared before
                // Abandon, so code that runs later in this request no longer sees the user.
                System.Web.Security.FormsAuthentication.SignOut();
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();
                Response.Redirect("~/Account/Login.aspx", true);
            }
            catch (Exception exp)
            {
                clsLogWriter.writeEx(exp, this);
            }
        }
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext ctx = HttpContext.Current;
                // Passing false does not end the response, so the rest of the page lifecycle still
                // runs after the redirect is set.
                Response.Redirect("~/default.aspx", false);

            }
            catch (Exception exp)
            {
                clsLogWriter.writeEx(exp, this);
            }
        }







        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            DataTable dt_slnw = new DataTable();
            int intTableFlag = 0;
            string strsql = "";
            string strsql_vials = "";
            // The all-ULB query runs only when the checkbox is both visible and ticked. It sorts
            // by ulb_name and then slno, while btnShow_Click sorts the same case by ulb_code.
            if (chkAllULB.Visible == true && chkAllULB.Checked == true)
            {
                strsql = "select * from  iec_plan order by ulb_name,slno";
                

            }
            else
            {
                // The ULB is matched by the drop-down's display text, not its ulb_code value, so
                // only the rows for the selected ULB are exported.
                strsql = "select * from  iec_plan where ulb_name='" + ddlULB.SelectedItem.Text.Trim().Replace("'", "''") + "' order by slno";
           
            }
            dt = objDataTransaction.SelectDataTable(strsql);
            // When no rows match, nothing is written and the page simply posts back without a
            // download or a message.
            if (dt.Rows.Count > 0)
            {
                // intTableFlag is always 0 at this point.
                ExportToExcel(dt, intTableFlag);
            }


        }

        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {

                // Turns a dd/MM/yyyy string into yyyy/MM/dd by fixed positions. For example,
                // "07/03/2024" gives "2024" + "/" + "03" + "/" + "07" = "2024/03/07".
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;

            }
            catch (Exception exp)
            {
                clsLogWriter.writeEx(exp, this);
                // A string shorter than ten characters makes Substring throw before the
                // assignment, so the input comes back unchanged after being logged.
                return strValue;
            }
        }

        protected string LocalDateTime(object strDateTime)
        {
            String strDateTimeNew = strDateTime.ToString();

            try
            {
                String[] s;
                // Expects at least three slash-separated parts, such as "3/7/2024 10:00:00", which
                // splits into "3", "7" and "2024 10:00:00".
                s = (strDateTime.ToString()).Split('/');
                if (s[0].Length == 1)
                {
                    s[0] = "0" + s[0];
                }
                if (s[1].Length == 1)
                {
                    s[1] = "0" + s[1];
                }
                // Keeping the first four characters of the third part drops any time after the
                // year.
                s[2] = s[2].Substring(0, 4);
                // The first two parts swap places. For "3/7/2024 10:00:00" the padded parts are
                // "03" and "07", so the result is "07/03/2024".
                strDateTimeNew = s[1] + "/" + s[0] + "/" + s[2];

                return strDateTimeNew;
            }
            catch (Exception exp)
            {
                // Too few parts, or a year part under four characters, throws, and the original
                // text is returned as is without logging.
                return strDateTimeNew;
            }
        }
        protected string DatabaseDateTime(object strDateTime)
        {
            String strDateTimeNew = strDateTime.ToString();
            try
            {
                String[] s;

                s = (strDateTime.ToString()).Split('/');
                if (s[0].Length == 1)
                {
                    s[0] = "0" + s[0];
                }

                if (s[1].Length == 1)
                {
                    s[1] = "0" + s[1];
                }

                s[2] = s[2].Substring(0, 4);
                // Rebuilds the same split as a dash-separated year-first string. "3/7/2024
                // 10:00:00" becomes "2024-03-07", with the first part used as the month and the
                // second as the day.
                strDateTimeNew = s[2] + "-" + s[0] + "-" + s[1];

                return strDateTimeNew;
            }
            catch (Exception exp)
            {
                return strDateTimeNew;
            }
        }
        protected void btnShow_Click(object sender, EventArgs e)
        {
            try
            {
                
                string strsql="";
                // This is the same visible-and-ticked rule as the export, so a user who never sees
                // the checkbox always gets just the selected ULB.
                if (chkAllULB.Visible == true && chkAllULB.Checked == true)
                {
                    strsql = "select * from iec_plan order by ulb_code,slno";


                }
                else
                {
                    // ListItem.ToString returns the item's Text, so this filters on the displayed
                    // ULB name like the export query does.
                    strsql = "select * from iec_plan where ulb_name='" + ddlULB.SelectedItem.ToString().Trim().Replace("'", "''") + "' order by slno";
                }
                DataTable dt = objDataTransaction.SelectDataTable(strsql);

                if (dt.Rows.Count > 0)
                {
                    // Toggles between 0 and 1 for each row, so the second, fourth and later
                    // even-numbered rows get the "active-row" class, giving banded rows.
                    int count = 0;
                    for (int iCount = 0; iCount < dt.Rows.Count; iCount++)
                    {
                        HtmlTableRow newRow = new HtmlTableRow();
                        if (count == 1)
                        {
                            newRow.Attributes.Add("class", "active-row");
                        }
                        // Copies the columns from index 2 up to Count-4, skipping the first two
                        // and the last three. A 12-column table gives j = 2 to 8, which is seven
                        // cells, matching the seven headings in the export.
                        for (int j = 2; j < dt.Columns.Count - 3; j++)
                        {


                            HtmlTableCell cell = new HtmlTableCell();

                            // NULL values leave the cell empty but still add it, so the columns
                            // stay lined up.
                            if (dt.Rows[iCount][j] != DBNull.Value)
                            {
                                cell.InnerText = dt.Rows[iCount][j].ToString();
                            }
                            newRow.Cells.Add(cell);
                        }
                        // The rows are added to the server-side table during this postback only,
                        // so they show for this response and are rebuilt on the next click.
                        tableReport.Rows.Add(newRow);
                        if (count == 0)
                        {
                            count = 1;

                        }
                        else
                        {
                            count = 0;
                        }

                    }

                }
                else
                {
                    // The alert is sent as a client script block, so the message pops up in the
                    // browser once the page reloads.
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('No Recor exist')", true);
                }
            }
            catch (Exception exp)
            {
                clsLogWriter.writeEx(exp, this);
            }
        }

        public void ExportToExcel(DataTable dtExelData, int intTableFlag)
        {
            try
            {
                using (OfficeOpenXml.ExcelPackage excelPkg = new ExcelPackage())
                {
                    #region Set-Up
                    excelPkg.Workbook.Worksheets.Add("IEC Plan-Report");

                    //time zone
                    TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    // Takes the current time in India Standard Time, for example "07/03/2024
                    // 14:05:09". If that zone id is not found on the server, the outer catch logs
                    // it and no file is sent.
                    string strCurrDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy HH:mm:ss");
                    // Substring(10) keeps everything after the ten-character date, including the
                    // leading space (" 14:05:09"), while the next line keeps "07/03/2024".
                    string strCurrTime = strCurrDate.Trim().Substring(10);
                    strCurrDate = strCurrDate.Trim().Substring(0, 10);



                    int rowIndex = 1;
                    int colIndex = 1;

                    //1st heading
                    excelPkg.Workbook.Worksheets[1].Cells[rowIndex, colIndex].Value = "IEC Plan Template";
                    // The title in row 1 is merged across columns 1 to 7 so it sits centred over
                    // the seven data columns.
                    using (ExcelRange r = excelPkg.Workbook.Worksheets[1].Cells[rowIndex, colIndex, rowIndex, 7])
                    {

                        r.Style.Font.Bold = true;
                        r.Merge = true;

                        r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        r.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        r.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));
                        r.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                        r.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                        r.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                        r.Style.Border.Right.Style = ExcelBorderStyle.Thin;

                        r.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                        r.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                        r.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                        r.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                    }

                    //Empty line
                    rowIndex += 1;

                    //2nd Heading
                    excelPkg.Workbook.Worksheets[1].Cells[3, 1].Value = "ULB";
                    // The headings are written to row 3 by fixed row numbers. rowIndex is 2 here
                    // and only reaches 4 after the += 2 below, which is the first data row,
                    // leaving row 2 blank.
                    excelPkg.Workbook.Worksheets[1].Cells[3, 2].Value = "Date";

                    excelPkg.Workbook.Worksheets[1].Cells[3, 3].Value = "IEC Materials";
                    excelPkg.Workbook.Worksheets[1].Cells[3, 4].Value = "Strategic Location(complete list to be attached)";
                    excelPkg.Workbook.Worksheets[1].Cells[3, 5].Value = "Required Number of IEC Materials";
                    excelPkg.Workbook.Worksheets[1].Cells[3, 6].Value = "Size of IEC Materials";
                    excelPkg.Workbook.Worksheets[1].Cells[3, 7].Value = "Total Quanity Required";





                    //Apply style on 2nd heading
                    using (ExcelRange r = excelPkg.Workbook.Worksheets[1].Cells[3, colIndex, 3, 7])
                    {
                        r.Style.Font.Bold = true;
                        // Wrapping lets the long heading texts fit across several lines instead of
                        // widening the columns.
                        r.Style.WrapText = true;
                        r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        r.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        r.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(129, 213, 251));
                        r.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                        r.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                        r.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                        r.Style.Border.Right.Style = ExcelBorderStyle.Thin;

                        r.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                        r.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                        r.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                        r.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);


                    }

                    //Empty line
                    rowIndex += 2;

                    #endregion

                    #region Export
                    for (int iCount = 0; iCount < dtExelData.Rows.Count; iCount++)
                    {
                        // Each data row restarts at column 1, so source column j lands in sheet
                        // column j - 1.
                        colIndex = 1;

                        for (int j = 2; j < dtExelData.Columns.Count-3; j++)
                        {
                            // Column 3 of the data lands in sheet column 2, under "Date", and goes
                            // through clsContant.convertDate instead of being written as raw text.
                            if(j == 3)
                            {
                                if (dtExelData.Rows[iCount][j] != DBNull.Value)
                                {
                                    excelPkg.Workbook.Worksheets[1].Cells[rowIndex, colIndex].Value = clsContant.convertDate(dtExelData.Rows[iCount][j].ToString());
                                }
                            }
                            else if(j == 8)
                            {
                                if (dtExelData.Rows[iCount][j] != DBNull.Value)
                                {
                                    excelPkg.Workbook.Worksheets[1].Cells[rowIndex, colIndex].Value = int.Parse(dtExelData.Rows[iCount][j].ToString());
                                }
                            }
                            else
                            {
                                if (dtExelData.Rows[iCount][j] != DBNull.Value)
                                {
                                    excelPkg.Workbook.Worksheets[1].Cells[rowIndex, colIndex].Value = dtExelData.Rows[iCount][j].ToString();
                                }
                            }
                            colIndex += 1;
                        }

                        rowIndex += 1;
                    }
                    #endregion

                    #region Table Border Llines
                    // The borders cover rows 4 to rowIndex - 1, which is exactly the data rows.
                    // With no rows this range would run from 4 up to 3, but the caller only
                    // exports when rows exist.
                    using (ExcelRange r = excelPkg.Workbook.Worksheets[1].Cells[4, 1, rowIndex - 1, 7])
                    {
                        r.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                        r.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                        r.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                        r.Style.Border.Right.Style = ExcelBorderStyle.Thin;

                        r.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                        r.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                        r.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                        r.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                        r.Style.WrapText = true;

                        r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                       

                    }
                    #endregion

                    #region Sheet-Protection
                    // The Times New Roman 12 font covers rows 1 through rowIndex, which is one row
                    // past the last data row, and overrides the bold set earlier only where
                    // SetFromFont replaces it.
                    ExcelRange cell = excelPkg.Workbook.Worksheets[1].Cells[1, 1, rowIndex, 7];
                    ExcelFont fontObj = cell.Style.Font;
                    Font fontTest = new Font("Times New Roman", 12);

                    fontObj.SetFromFont(fontTest);
                    // The sheet protection flag is left off.
                    excelPkg.Workbook.Worksheets[1].Protection.IsProtected = false;
                    excelPkg.Workbook.Worksheets[1].Protection.AllowSelectLockedCells = false;
                    #endregion

                    #region Generate-Excel
                    Response.Clear();

                    // The download name comes from the drop-down's selected text plus "_IEC
                    // Plan.xlsx", in the all-ULB case as well.
                    Response.AddHeader("content-disposition", "attachment;  filename=" + ddlULB.SelectedItem.Text + "_IEC Plan.xlsx");
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    // GetAsByteArray serialises the whole package in memory, and the bytes are
                    // written in place of the cleared page output.
                    Response.BinaryWrite(excelPkg.GetAsByteArray());
                    // Response.End stops the page after the file bytes, so no page HTML is added
                    // to the download.
                    Response.End();
                    #endregion
                }
            }
            catch (Exception exp)
            {
                clsLogWriter.writeEx(exp, this);
            }
        }
        protected void setCalculation(Object sender, EventArgs e)
        {

        }


    }//end-Class
}
