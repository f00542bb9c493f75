/*
 * Shows and exports RA bill rows from the ancillary_status_financial table. The scope is one ULB,
 * or every ULB when the all-ULB checkbox is visible and checked. Page_Load turns away requests
 * without a session name and opens the shared connection object on every request. On first load it
 * fills the ULB dropdown and then fixes that dropdown to the user's own ULB. The Show, Excel and
 * CSV handlers each run their own query. They read the same dropdown and checkbox state, so
 * whatever LockControls sets decides what each user can see or download.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Text;
using MySql.Data.MySqlClient;

namespace sybevan
{
    public partial class ancillaryrabillreport : Page
    {
        /// <summary>
        /// One instance per page request. Its createDbConnections call in Page_Load comes before
        /// any query in this class.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        public string strCurVaccin = "", strCurCode = "";
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory, strChildNew;
        int intFlag = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a session name the user is not logged in. Redirect with true ends the
            // response, so the Session["name"].ToString() call below is never reached with a null
            // value.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            // This runs on postbacks too, so the button handlers always find the connections
            // already created.
            objDataTransaction.createDbConnections(); //first time connection

            lblUser.Text = Session["name"].ToString();

            if (!IsPostBack)
            {
                // intTempSlNo is reached through the class name, so it is static and shared by
                // every request in the application, not only this page.
                clsContant.intTempSlNo = 1; 
                // LoadULB has to run before LockControls, because LockControls searches the items
                // that LoadULB adds. Both run only on first load, because LoadULB clears the list
                // and selects index 0, which would undo the user's choice on every postback.
                LoadULB();
                LockControls();
            }
        }

        /// <summary>
        /// Fills ddlULB from ulb_master in name order, with ulb_name as the text and ulb_code as
        /// the value. If there are no rows, the dropdown keeps whatever items it already had. A
        /// query failure is logged, and the page still renders.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dtULB = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> list = new List<ListItem>();

                if (dtULB.Rows.Count > 0)
                {
                    // Clearing first means the database rows replace any existing items instead of
                    // being added after them.
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtULB.Rows.Count; i++)
                    {
                        list.Add(new ListItem(dtULB.Rows[i]["ulb_name"].ToString(), dtULB.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(list.ToArray());
                    // The first ULB by name is selected until LockControls or the user changes it.
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// The session name "Administrator" reveals the all-ULB checkbox and leaves the dropdown
        /// free. Any other session name is treated as a ULB name. If ulb_master has a row with that
        /// exact name, the dropdown is set to it and disabled. If there is no such row, the
        /// dropdown stays enabled at its first item.
        /// </summary>
        private void LockControls()
        {
            try
            {
                //Get Current ULB details
                ddlULB.Enabled = true;
                lblAllULB.Visible = false;
                chkAllULB.Visible = false;
                if (Session["name"].ToString() == "Administrator")
                {
                    lblAllULB.Visible = true;
                    chkAllULB.Visible = true;
                }
                else
                {
                    // The session name is placed inside single quotes in the SQL text, so it is
                    // passed through MySqlHelper.EscapeString first.
                    DataTable dtItem = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");

                    if (dtItem.Rows.Count > 0)
                    {
                        // FindByText needs an exact text match with the dropdown item. If the
                        // match fails, the selection stays on the first item, but the dropdown is
                        // still disabled below.
                        ListItem selectedListItem = ddlULB.Items.FindByText(dtItem.Rows[0]["ulb_name"].ToString().Trim());
                        if (selectedListItem != null)
                        {
                            // A DropDownList allows only one selected item. Clearing the selection
                            // before marking the new one avoids a render error about multiple
                            // selected items.
                            ddlULB.ClearSelection();
                            selectedListItem.Selected = true;
                        }
                        ddlULB.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Signs out of forms authentication, nulls the three session keys and abandons the session
        /// before sending the user to the login page.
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
                // Passing false lets the handler return normally instead of ending the response at
                // once.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Queries with select * because ExportToExcel picks columns by position in the table, not
        /// by name. When no rows match, nothing is sent and the page simply posts back without a
        /// message.
        /// </summary>
        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable dtResult = null;
            int intTableFlag = 0;
            string strSql = "";
            // Every ULB is exported only when the all-ULB box is shown and checked. Otherwise
            // only the ULB shown in the dropdown is.
            if (chkAllULB.Visible && chkAllULB.Checked)
            {
                strSql = "select * from ancillary_status_financial order by ulb_code,slno";
            }
            else
            {
                // The filter uses the ULB name shown in the dropdown, not the ulb_code held as the
                // item value.
                strSql = "select * from  ancillary_status_financial where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";
            }
            dtResult = objDataTransaction.SelectDataTableLong(strSql);

            if (dtResult.Rows.Count > 0)
            {
                ExportToExcel(dtResult, intTableFlag);
            }
        }

        /// <summary>
        /// Reads fixed character positions and returns year/middle/first. For example, "25/12/2023"
        /// becomes "2023/12/25". An input shorter than ten characters throws inside the try, the
        /// error is logged, and the input is returned unchanged.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                strValue = strValue.Substring(6,4) + "/" + strValue.Substring(3,2) + "/" + strValue.Substring(0,2);
                return strValue;
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                return strValue;
            }
        }

        /// <summary>
        /// Splits on '/' and pads the first two parts to two digits. It keeps only the first four
        /// characters of the third part, which drops any time, and swaps the first two parts.
        /// "3/7/2023 10:15:00 AM" becomes "07/03/2023". Input with fewer than three parts is
        /// returned as it is. A null argument throws at ToString, which is outside the try.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strDateTimeConvert = strDateTime.ToString();
            try
            {
                string[] parts = strDateTimeConvert.Split('/');

                if (parts[0].Length == 1)
                    parts[0] = "0" + parts[0];

                if (parts[1].Length == 1)
                    parts[1] = "0" + parts[1];

                parts[2] = parts[2].Substring(0, 4);

                strDateTimeConvert = parts[1]
                                    + "/" + parts[0]
                                    + "/" + parts[2];

                return strDateTimeConvert;
            }
            catch (Exception)
            {
                return strDateTimeConvert;
            }
        }

        /// <summary>
        /// Parses the same way as LocalDateTime but returns year-first-second. "3/7/2023 10:15:00
        /// AM" becomes "2023-03-07". Failed parsing returns the original text, and a null argument
        /// throws at ToString before the try.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strDateTimeConvert = strDateTime.ToString();
            try
            {
                string[] parts = strDateTimeConvert.Split('/');

                if (parts[0].Length == 1)
                    parts[0] = "0" + parts[0];

                if (parts[1].Length == 1)
                    parts[1] = "0" + parts[1];

                parts[2] = parts[2].Substring(0, 4);

                strDateTimeConvert = parts[2]
                                    + "-" + parts[0]
                                    + "-" + parts[1];
                return strDateTimeConvert;
                
            }
            catch (Exception)
            {
                return strDateTimeConvert;
            }
        }

        /// <summary>
        /// Adds one table row per database row to tableReport. Each row has eight cells in the
        /// order of the select list below.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            try
            {
                string strSqls = "";
                if (chkAllULB.Visible && chkAllULB.Checked)
                {
                    strSqls = "select ulb_name,dumpsite_location,nameofthe_work,workorder_no,rabill_no,rabill_ref_no,rabill_dt,rabill_amt from ancillary_status_financial order by ulb_code,slno";
                }
                else
                {
                    strSqls = "select ulb_name,dumpsite_location,nameofthe_work,workorder_no,rabill_no,rabill_ref_no,rabill_dt,rabill_amt from ancillary_status_financial where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";
                }
                DataTable dtUser = objDataTransaction.SelectDataTable(strSqls);
                if (dtUser.Rows.Count > 0)
                {
                    int intRowCount = 0;
                    for (int i = 0; i < dtUser.Rows.Count; i++)
                    {
                        HtmlTableRow htRow = new HtmlTableRow();

                        // intRowCount flips between 0 and 1 after every row, starting at 0. So
                        // with four rows, the second and fourth get the active-row class.
                        if (intRowCount == 1)
                            htRow.Attributes.Add("class", "active-row");

                        for (int j = 0; j < dtUser.Columns.Count; j++)
                        {
                            HtmlTableCell htCell = new HtmlTableCell();
                            // Index 6 is rabill_dt in the select list above. Reordering those
                            // columns changes which cell gets date formatting; a NULL date
                            // leaves the cell empty.
                            if (j == 6 && dtUser.Rows[i][j] != DBNull.Value)
                            {
                                htCell.InnerText = clsContant.convertDate2(dtUser.Rows[i][j].ToString());
                            }
                            else
                            {
                                htCell.InnerText = dtUser.Rows[i][j].ToString();
                            }

                            htRow.Cells.Add(htCell);
                        }

                        tableReport.Rows.Add(htRow);

                        //for active row background color
                        if (intRowCount == 0) { intRowCount = 1; }
                        else { intRowCount = 0; }
                    }
                }
                else
                {
                    // With no matching rows, a browser alert is registered and no rows are added
                    // to the table.
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('No Recor exist')", true);
                    return;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        // end function
        public void ExportToExcel(DataTable dtExelData, int intTableFlag)
        {
            try
            {
                // Builds a single in-memory EPPlus workbook. Row 1 holds the merged title across A
                // to H, row 2 holds the eight headings, and data starts on row 3. The bytes are
                // then written straight into the HTTP response. Any exception is logged, and then
                // no file is sent.
                using (OfficeOpenXml.ExcelPackage xp = new OfficeOpenXml.ExcelPackage())
                {
                    //worksheet is for sheet in excel file where data is to be written
                    // new sheet is created 
                    OfficeOpenXml.ExcelWorksheet worksheet =
                     xp.Workbook.Worksheets.Add("RA Bill");
                    // "India Standard Time" is a Windows time zone id. If the host does not know
                    // it, FindSystemTimeZoneById throws and the export stops in the catch below.
                    TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    string currentDateString = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy HH:mm:ss");
                    // With the format "dd/MM/yyyy HH:mm:ss", a value such as "25/12/2023 14:05:09"
                    // splits into " 14:05:09" (note the leading space) and "25/12/2023".
                    string strTime = currentDateString.Trim().Substring(10);
                    currentDateString = currentDateString.Trim().Substring(0, 10);
                    int row = 1, col = 1;
                    // The eight widths line up with the eight headings in columns A to H.
                    worksheet.Column(1).Width = 20.00;
                    worksheet.Column(2).Width = 24.00;
                    worksheet.Column(3).Width = 23.00;
                    worksheet.Column(4).Width = 23.00;
                    worksheet.Column(5).Width = 35.00;
                    worksheet.Column(6).Width = 15.00;
                    worksheet.Column(7).Width = 22.00;
                    worksheet.Column(8).Width = 22.00;
                    // When the table has no rows, only the widths and font are set, and a workbook
                    // with no cell values is sent.
                    if (dtExelData.Rows.Count > 0)
                    {
                        worksheet.Cells[row, col].Value = "RA Bill";
                        using (OfficeOpenXml.ExcelRange rng = worksheet.Cells[row, col, row, 8])
                        {
                            rng.Style.Font.Bold = true;
                            rng.Merge = true;//Merge columns start and end range
                            rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                            rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                            rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(184, 204, 228));
                            rng.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            rng.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            rng.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            rng.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;

                            rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                        }
                        row = row + 1;

                        worksheet.Cells[row, 1].Value = "ULB";
                        worksheet.Cells[row, 2].Value = "Dumpsite";
                        worksheet.Cells[row, 3].Value = "Name of the Work";
                        worksheet.Cells[row, 4].Value = "Workorder No.";
                        worksheet.Cells[row, 5].Value = "RA Bill no.";
                        worksheet.Cells[row, 6].Value = "RA Bill Memo No.";
                        worksheet.Cells[row, 7].Value = "RA Bill Date";
                        worksheet.Cells[row, 8].Value = "RA Bill Amount";

                        using (OfficeOpenXml.ExcelRange rng = worksheet.Cells[row, 1, row, 8])
                        {
                            rng.Style.Font.Bold = true;
                            rng.Style.WrapText = true;
                            rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                            rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                            rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                            rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(133, 255, 174));
                            rng.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            rng.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            rng.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            rng.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;

                            rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                        }

                        row = row + 1;

                        // This is the first data row (row 3), and the data border range below
                        // starts here.
                        int intRowMergeStart = row;
                        for (int i = 0; i < dtExelData.Rows.Count; i++)
                        {
                            col = 1;
                            // The column walk relies on the table's column positions. Index j runs
                            // from 2 to Columns.Count - 3, so a 15-column table reaches index 12.
                            // Indexes 3, 5 and 7 are skipped without moving col. The rest fill A
                            // to H in order: 2, 4, 6, 8, 9, 10, 11, 12. Index 9 becomes an
                            // integer, 11 a converted date, 12 a double, and the others text. A
                            // table with fewer than 15 columns leaves the last headings empty.
                            for (int j = 2; j < dtExelData.Columns.Count - 2; j++)
                            {
                                if (j == 2 || j == 4 || j == 6 || j == 8 || j==10)
                                {
                                    // A DBNull cell writes nothing, but col still moves on, so
                                    // later values stay under their headings.
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                    {
                                        worksheet.Cells[row, col].Value = dtExelData.Rows[i][j].ToString();
                                    }
                                    col = col + 1;
                                }
                                else if (j == 11)
                                {
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                    {
                                        worksheet.Cells[row, col].Value = clsContant.convertDate(dtExelData.Rows[i][j].ToString());
                                    }
                                    col = col + 1;
                                }
                                else if (j == 9)
                                {
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                    {
                                        // int.Parse throws on text that is not a whole number,
                                        // such as "12A". The outer catch then logs it, and the
                                        // whole export sends nothing.
                                        worksheet.Cells[row, col].Value = int.Parse(dtExelData.Rows[i][j].ToString());
                                    }
                                    col = col + 1;
                                }
                                else if (j == 12)
                                {
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                    {
                                        // double.Parse uses the server's current culture to read
                                        // the decimal separator.
                                        worksheet.Cells[row, col].Value = double.Parse(dtExelData.Rows[i][j].ToString());
                                    }
                                    col = col + 1;
                                }
                            }
                            // After the loop, row is one past the last data row. With N data rows
                            // it equals 3 + N, so the border range below ends at row - 1.
                            row = row + 1;
                        }

                        //Border to small table data's
                        using (OfficeOpenXml.ExcelRange rng = worksheet.Cells[intRowMergeStart, 1, row - 1, 8])
                        {
                            rng.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            rng.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            rng.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            rng.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;

                            rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);

                            rng.Style.WrapText = true;
                            rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                            rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                        }
                    }

                    // This range reaches row, one past the data, so the font is also set on one
                    // blank row below the table.
                    OfficeOpenXml.ExcelRange rngAll = worksheet.Cells[1, 1, row, 8];
                    OfficeOpenXml.Style.ExcelFont excelFont = rngAll.Style.Font;
                    excelFont.SetFromFont(new System.Drawing.Font("Times New Roman", 12));

                    worksheet.Protection.IsProtected = false;
                    worksheet.Protection.AllowSelectLockedCells = false;


                    //Write it back to the client
                    Response.Clear();
                    // The file name uses the dropdown's text even when the all-ULB box exports
                    // every ULB. It is used as given, so a ULB name with spaces yields a name like
                    // "X Y_RA Bill Report.xlsx".
                    Response.AddHeader("content-disposition", "attachment;  filename=" + ddlULB.SelectedItem.Text + "_RA Bill Report.xlsx");
                    // Response.End stops the page, so no page markup is appended after the
                    // workbook bytes.
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.BinaryWrite(xp.GetAsByteArray());
                    Response.End();
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Writes the column names unquoted, each followed by a comma. Each data value is wrapped
        /// in double quotes with inner quotes doubled, so He said "hi" becomes "He said ""hi""",.
        /// Every line ends with a trailing comma and CRLF. A table with no columns gives an empty
        /// string, and one with no rows gives only the header line.
        /// </summary>
        public static string ToCSV(DataTable dataTable)
        {
            StringBuilder sbData = new StringBuilder();

            // Header Row 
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
                        sbData.Append("\"" + dr[column].ToString().Replace("\"", "\"\"") + "\",");
                    }

                    sbData.Append("\r\n");
                }
            }
            return sbData.ToString();
        }

        /// <summary>
        /// Uses the same eight-column query as btnShow_Click, but the values are written as stored.
        /// For example, rabill_dt is not passed through clsContant.convertDate2. With no rows,
        /// nothing is sent.
        /// </summary>
        protected void linkDownload_Click(object sender, EventArgs e)
        {
            try
            {
                string strSqls = "";
                if (chkAllULB.Visible && chkAllULB.Checked)
                {
                    strSqls = "select ulb_name,dumpsite_location,nameofthe_work,workorder_no,rabill_no,rabill_ref_no,rabill_dt,rabill_amt from ancillary_status_financial order by ulb_code,slno";
                }
                else
                {
                    strSqls = "select ulb_name,dumpsite_location,nameofthe_work,workorder_no,rabill_no,rabill_ref_no,rabill_dt,rabill_amt from ancillary_status_financial where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";
                }
                DataTable dtResult = objDataTransaction.SelectDataTable(strSqls);

                if (dtResult != null)
                {
                    if (dtResult.Rows.Count > 0)
                    {
                        Response.Clear();
                        // Headers and buffered content are both cleared, so only the CSV headers
                        // and text reach the client.
                        Response.ClearHeaders();
                        Response.ClearContent();
                        Response.ContentType = "text/CSV";
                        Response.AddHeader("content-disposition", "attachment; filename=RA BILL.csv");

                        Response.Write(ToCSV(dtResult));
                        // Ending the response keeps the page's HTML from being appended to the CSV
                        // file.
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
