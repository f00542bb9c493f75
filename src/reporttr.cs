/*
 * Serves a report page for household waste collection plans, grouped by ULB and read from the
 * htoh_plan_master table and its htoh_plan_detail rows. Every request first requires a logged-in
 * session and opens the shared database helper, so both button handlers can query it. On the first
 * load the ULB dropdown is filled, then LockControls narrows it: the name "Administrator" may
 * choose any ULB or all of them, and any other user is pinned to the ULB whose name equals their
 * session name. The Show button renders the chosen master rows as HTML table rows. The export
 * button writes each master row, followed by its detail rows, into an EPPlus workbook and streams
 * it back as an .xlsx download.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Mail;
using System.Web.Configuration;
using System.Web.SessionState;
using MySql.Data.MySqlClient;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using OfficeOpenXml.Drawing;


namespace sybevan
{
    public partial class reporttr : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;

        int intFlag = 0;

        /// <summary>
        /// One helper per page instance; every query on this page goes through it, and Page_Load
        /// calls createDbConnections on it before any event handler runs.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

        protected void Page_Load(object sender, System.EventArgs e)
        {

            // Passing true ends the response here, so an unauthenticated request never reaches the
            // Session["name"].ToString() call below.
            if (Session["name"] == null) { Response.Redirect("~/Account/Login.aspx", true); }
            // Called on every request, postbacks included, because the button handlers query
            // through this helper after Page_Load has run.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();

            

            // Dropdown contents and lock state are set up only on the first GET; on postbacks the
            // controls keep the values they already hold.
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;

                clsContant.intTempSlNo = 1;
                // LoadULB must run before LockControls, because LockControls picks the user's ULB
                // from the items this call adds.
                LoadULB();
              
                LockControls();
                
                if (Session["role"].ToString() == "Administrator" || Session["role"].ToString() == "CVC" || Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB" || Session["role"].ToString() == "CVCDISTRICT")
                {
                }
                else
                {
                }

            }

        }

       
        /// <summary>
        /// Fills ddlULB from ulb_master in ulb_name order, with the name as each item's text and
        /// ulb_code as its value, then selects the first item. When the table has no rows the
        /// dropdown is left as it was. Any exception is logged and swallowed, so the page still
        /// renders.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dtblULB = this.objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> myList = new List<ListItem>();
                if (dtblULB.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtblULB.Rows.Count; i++)
                    {
                        myList.Add(new ListItem(dtblULB.Rows[i]["ulb_name"].ToString(), dtblULB.Rows[i]["ulb_code"].ToString()));
                    }
                    this.ddlULB.Items.AddRange(myList.ToArray());
                    // Sets a known default so SelectedItem is not null when the report buttons
                    // read it.
                    ddlULB.SelectedIndex = 0;
                }
               

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx((Exception)ex, (object)this);

            }
        }

        /// <summary>
        /// Decides who may change ULB. The all-ULB checkbox is hidden by default and shown only
        /// when the session name is exactly "Administrator". For any other user, the ulb_master row
        /// whose name equals the trimmed session name is looked up, and the matching dropdown item
        /// is selected. The dropdown is then disabled, which leaves that user on their own ULB. If
        /// no row matches, the dropdown stays enabled on the first item.
        /// </summary>
        private void LockControls()
        {
            try
            {
                this.ddlULB.Enabled = true;

                lblAllULB.Visible = false;
                chkAllULB.Visible = false;

                // The comparison is made against the session name, not the role.
                if (Session["name"].ToString() == "Administrator")
                {
                    lblAllULB.Visible = true;
                    chkAllULB.Visible = true;
                    
                }
                else
                {
                    DataTable dtblULBName = this.objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                    if (dtblULBName.Rows.Count > 0)
                    {
                        ListItem liULb = this.ddlULB.Items.FindByText(dtblULBName.Rows[0]["ulb_name"].ToString().Trim());
                        if (liULb != null)
                        {
                            this.ddlULB.ClearSelection();
                            liULb.Selected = true;
                        }
                        // The dropdown is disabled whenever the lookup returned a row, even when
                        // FindByText found no matching item.
                        ddlULB.Enabled = false;
                    }
                }

            
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx((Exception)ex, (object)this);

            }
        }


       /// <summary>
       /// Signs out of forms authentication and clears the three session keys before abandoning the
       /// session. Passing true to Redirect ends the response, so nothing after the redirect runs.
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
                clsLogWriter.writeEx((Exception)ex, (object)this);
            }
        }

        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext context = HttpContext.Current;
                // Passing false lets the current request finish its page lifecycle instead of
                // ending the response immediately.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx((Exception)ex, (object)this);
            }
        }

        /// <summary>
        /// Chooses which master rows to export and hands them to ExportToExcel. Requiring both
        /// Visible and Checked means a non-administrator, who never sees the checkbox, always gets
        /// only the selected ULB. When the query returns no rows, no file is sent and the page
        /// simply posts back.
        /// </summary>
        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {

            DataTable DtblReportData = null;

            DataTable dtblOfficerName = null;

            int intTableFlag = 0;

            string strSqlQuery = "";
            string strSqlQuery1 = "";

            if (chkAllULB.Visible == true && chkAllULB.Checked == true)
            {
                // In all-ULB mode the rows are grouped by ULB name, then by slno inside each ULB.
                strSqlQuery = "select * from  htoh_plan_master order by ulb_name,slno";

            }
            else
            {
                // The selected item's text (the ULB name) is escaped before being placed in the
                // quoted SQL literal, because ulb_name is the filter column.
                strSqlQuery = "select * from  htoh_plan_master where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";
            }

            DtblReportData = objDataTransaction.SelectDataTable(strSqlQuery);
            if (DtblReportData.Rows.Count > 0)
            {
                ExportToExcel(DtblReportData, intTableFlag);
            }

        }

        /// <summary>
        /// Rearranges a string whose first ten characters have the layout dd?MM?yyyy into
        /// yyyy/MM/dd using fixed offsets, for example "ab/cd/efgh" becomes "efgh/cd/ab". An input
        /// shorter than ten characters throws inside the try; the error is logged and the input is
        /// returned unchanged.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);

                return strValue;
            }
            catch (System.Exception ex)
            {
                clsLogWriter.writeEx((Exception)ex, (object)this);
                return strValue;
            }

        }

        /// <summary>
        /// Splits on '/', pads the first two parts to two digits, and keeps only the first four
        /// characters of the third part, which drops any trailing time. It then returns the first
        /// two fields swapped, for example "p/q/yyyy hh:mm" becomes "0q/0p/yyyy". A value with
        /// fewer than three parts, or a third part shorter than four characters, falls into the
        /// catch and comes back unchanged. A null argument throws before the try.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strDateTimeValue = strDateTime.ToString();
            try
            {
                string[] strDateTimeSplit = strDateTimeValue.Split('/');
                if (strDateTimeSplit[0].Length == 1)
                    strDateTimeSplit[0] = "0" + strDateTimeSplit[0];

                if (strDateTimeSplit[1].Length == 1)
                    strDateTimeSplit[1] = "0" + strDateTimeSplit[1];


                strDateTimeSplit[2] = strDateTimeSplit[2].Substring(0, 4);


                strDateTimeValue = strDateTimeSplit[1] + "/" + strDateTimeSplit[0] + "/" + strDateTimeSplit[2];
                return strDateTimeValue;
            }
            catch (Exception)
            {
                return strDateTimeValue;
            }
        }

        /// <summary>
        /// Uses the same split, padding and year truncation as LocalDateTime, but joins the result
        /// as year-first-second with dashes, for example "p/q/yyyy hh:mm" becomes "yyyy-0p-0q".
        /// Malformed input is returned unchanged by the catch.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strDateTimeValue = strDateTime.ToString();
            try
            {
                string[] strDateTimeSplit = strDateTimeValue.Split('/');
                if (strDateTimeSplit[0].Length == 1)
                    strDateTimeSplit[0] = "0" + strDateTimeSplit[0];

                if (strDateTimeSplit[1].Length == 1)
                    strDateTimeSplit[1] = "0" + strDateTimeSplit[1];

                strDateTimeSplit[2] = strDateTimeSplit[2].Substring(0, 4);

                strDateTimeValue = strDateTimeSplit[2] + "-" + strDateTimeSplit[0] + "-" + strDateTimeSplit[1];
                return strDateTimeValue;
            }
            catch (Exception)
            {
                return strDateTimeValue;
            }
        }

        /// <summary>
        /// Builds one HtmlTableRow per master record and appends it to tableReport. The row
        /// selection here matches the export handler, but all-ULB mode sorts by ulb_code rather
        /// than ulb_name. When nothing matches, a client alert is registered and the table is left
        /// untouched.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            try
            {
                string strSqlQuery = "";

                if (chkAllULB.Visible == true && chkAllULB.Checked == true)
                {
                    strSqlQuery = "select * from htoh_plan_master order by ulb_code,slno";

                }
                else
                {
                    // ListItem.ToString returns the item's Text, so this filters on the ULB name
                    // just like the export handler.
                    strSqlQuery = "select * from htoh_plan_master where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";
                }

                DataTable DtblReportData = objDataTransaction.SelectDataTable(strSqlQuery);
                if (DtblReportData.Rows.Count <= 0)
                {
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('No Recor exist')", true);
                    return;
                }

                HtmlTableCell tblCell;
                HtmlTableRow tblRow;

                // intSlno toggles between 0 and 1 after each row, so every second row (the 2nd,
                // 4th, and so on) gets the "active-row" class.
                int intSlno = 0;
                for (int i = 0; i < DtblReportData.Rows.Count; i++)
                {
                    tblRow = new HtmlTableRow();
                    if (intSlno == 1)
                        tblRow.Attributes.Add("class", "active-row");
                    

                    // Skips the first two and the last two columns. With 14 columns, for example,
                    // indexes 2 to 11 produce 10 cells.
                    for (int j = 2; j < DtblReportData.Columns.Count - 2; j++)
                    {

                        tblCell = new HtmlTableCell();
                        // A cell is still added for a DBNull value, left empty, so later values
                        // stay under the right headers. InnerText HTML-encodes the value.
                        if (DtblReportData.Rows[i][j] != System.DBNull.Value)
                        {
                            tblCell.InnerText = DtblReportData.Rows[i][j].ToString();
                        }
                        tblRow.Cells.Add(tblCell);
                    }

                    this.tableReport.Rows.Add(tblRow);

                    if (intSlno == 0)
                    {
                        intSlno = 1;
                    }
                    else
                    {
                        intSlno = 0;
                    }

                }




            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx((Exception)ex, (object)this);
            }

        }

        /// <summary>
        /// Builds a single-sheet workbook. Row 1 holds a merged title across columns 1 to 10. Each
        /// master row then gets a ten-caption header row and its data row. When the master row has
        /// detail records, an eight-caption header follows, with one row per detail record.
        /// rowIndex always points at the next row to write. Any exception, including a failed
        /// int.Parse, is logged and no file is sent.
        /// </summary>
        public void ExportToExcel(DataTable dtExelData, int intTableFlag)
        {
            try
            {
                using (ExcelPackage pck = new ExcelPackage())
                {

                    ExcelWorksheet ws = pck.Workbook.Worksheets.Add("Household Waste Collection Tracking Register-Report");
                    TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    // The current UTC time is converted to the "India Standard Time" zone and
                    // formatted as "dd/MM/yyyy HH:mm:ss". Below, the first ten characters give the
                    // date, and Substring(10) gives the space and time that follow.
                    string strDateTime = System.TimeZoneInfo.ConvertTimeFromUtc(System.DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy HH:mm:ss");
                    string strTime = strDateTime.Trim().Substring(10);
                    strDateTime = strDateTime.Trim().Substring(0, 10);

                    int rowIndex = 1;
                    int colIndex = 1;

                    ws.Column(1).Width = 20;
                    ws.Column(2).Width = 24;
                    ws.Column(3).Width = 23;
                    ws.Column(4).Width = 23;
                    ws.Column(5).Width = 17;
                    ws.Column(6).Width = 24;
                    ws.Column(7).Width = 22;
                    ws.Column(8).Width = 22;
                    ws.Column(9).Width = 9;
                    ws.Column(10).Width = 9;
                   
                    

                    ws.Cells[rowIndex, colIndex].Value = "Household Waste Collection Tracking Register";
                    using (ExcelRange range = ws.Cells[rowIndex, colIndex, rowIndex, 10])
                    {
                        range.Style.Font.Bold = true;
                        range.Merge = true;
                        range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        range.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(184, 204, 228));
                        range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                        range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                        range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                        range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                        range.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                        range.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                        range.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                        range.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                    }


                  

                    rowIndex++;
                    // Marks the first row under the title, which is where the border range below
                    // always starts.
                    int intFirstRow = rowIndex;

                    for (int i = 0; i < dtExelData.Rows.Count; i++)
                    {
                        colIndex = 1;

                        // The master header captions are written again above every master record,
                        // not once for the whole sheet.
                        ws.Cells[rowIndex, 1].Value = "ULB";
                        ws.Cells[rowIndex, 2].Value = "Ward No.";
                        ws.Cells[rowIndex, 3].Value = "From House";
                        ws.Cells[rowIndex, 4].Value = "To House";
                        ws.Cells[rowIndex, 5].Value = "Total Household";
                        ws.Cells[rowIndex, 6].Value = "Micro Planning Organization";
                        ws.Cells[rowIndex, 7].Value = "Name of Nirmal Sathi";
                        ws.Cells[rowIndex, 8].Value = "Name of Nirmal Bandhu";
                        ws.Cells[rowIndex, 9].Value = "Month";
                        ws.Cells[rowIndex, 10].Value = "Year";
                        
                       
                        using (ExcelRange range = ws.Cells[rowIndex, colIndex, rowIndex, 10])
                        {
                            range.Style.Font.Bold = true;
                            range.Style.WrapText = true;
                            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            range.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(133, 255, 174));
                            range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            range.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            range.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            range.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);

                        }
                        
                        rowIndex++;
                        

                        // Copies the same column window as btnShow_Click (the first two and last
                        // two columns are skipped). colIndex is j-1, so j=2 lands in the "ULB"
                        // column.
                        for (int j = 2; j < dtExelData.Columns.Count - 2; j++)
                        {
                           
                            // Columns 3 and 6 fall under "Ward No." and "Total Household". They
                            // are stored as numbers so that Excel treats them numerically.
                            // Non-integer text makes int.Parse throw and abandons the whole
                            // export.
                            if (j == 3 || j == 6)
                            {
                                if (dtExelData.Rows[i][j] != System.DBNull.Value)
                                {
                                    ws.Cells[rowIndex, colIndex].Value = int.Parse(dtExelData.Rows[i][j].ToString());
                                }
                            }
                            else
                            {
                                if (dtExelData.Rows[i][j] != System.DBNull.Value)
                                {
                                    ws.Cells[rowIndex, colIndex].Value = dtExelData.Rows[i][j].ToString();
                                }

                            }

                            colIndex++;
                        }

                       

                        // This range runs from the first data row down to the current row. It is
                        // reapplied on every iteration, so it also covers rows already written for
                        // earlier master records, including columns 9 and 10 next to the detail
                        // tables.
                        using (ExcelRange range3 = ws.Cells[intFirstRow, 1, rowIndex, 10])
                        {

                            range3.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            range3.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            range3.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            range3.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            range3.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            range3.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            range3.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            range3.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                            range3.Style.WrapText = true;
                            range3.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            range3.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        }


                        

                      // The detail rows are linked to the master through the master's first
                      // column. ABS(slid) makes MySQL order slid numerically, so that, for
                      // example, 2 sorts before 10.
                      string strSql1query = "select * from htoh_plan_detail where slno='" + MySqlHelper.EscapeString(dtExelData.Rows[i][0].ToString()) + "' order by ABS(slid)";
                        DataTable dtbl1Data = objDataTransaction.SelectDataTable(strSql1query);

                        if (dtbl1Data.Rows.Count > 0)
                        {
                            // Moves below the master data row so the detail header does not
                            // overwrite it.
                            rowIndex++;

                            ws.Cells[rowIndex, 1].Value = "Sl. No.";
                            ws.Cells[rowIndex, 2].Value = "Name of the Household";
                            ws.Cells[rowIndex, 3].Value = "Holding Number";
                            ws.Cells[rowIndex, 4].Value = "Name of the Road/Lane";
                            ws.Cells[rowIndex, 5].Value = "Name of the W.G.U. (HH,Institution,Shop,Mall,Factory)";
                            ws.Cells[rowIndex, 6].Value = "Date";
                            ws.Cells[rowIndex, 7].Value = "Waste Given";
                            ws.Cells[rowIndex, 8].Value = "Waste Given in Segregated Manner";
                                                       
                            using (ExcelRange range = ws.Cells[rowIndex, 1, rowIndex, 8])
                            {
                                range.Style.Font.Bold = true;
                                range.Style.WrapText = true;
                                range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                range.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(129, 213, 251));
                                range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                                range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                                range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                                range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                                range.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                                range.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                                range.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                                range.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                            }
                            
                            rowIndex++;
                            // Marks where the detail rows begin, for the border range applied
                            // after them.
                            int intFirstRow3 = rowIndex;

                            for (int x = 0; x < dtbl1Data.Rows.Count; x++)
                            {

                                colIndex = 1;

                                // Starts at column 1, so a detail record's column 0 is not
                                // exported. colIndex is y, so y=6 lands under the "Date" caption.
                                for (int y = 1; y < dtbl1Data.Columns.Count; y++)
                                {
                                    if (y == 6)
                                    {
                                        if (dtbl1Data.Rows[x][y] != System.DBNull.Value)
                                        {
                                            // Only the sixth column goes through
                                            // clsContant.convertDate. Every other column is
                                            // written as plain text.
                                            ws.Cells[rowIndex, colIndex].Value = clsContant.convertDate(dtbl1Data.Rows[x][y].ToString());
                                        }
                                    }
                                    else
                                    {
                                        if (dtbl1Data.Rows[x][y] != System.DBNull.Value)
                                        {
                                            ws.Cells[rowIndex, colIndex].Value = dtbl1Data.Rows[x][y].ToString();
                                        }
                                    }

                                    colIndex++;
                                }

                                // After this loop rowIndex sits on the first empty row, which is
                                // why the border range below ends at rowIndex - 1.
                                rowIndex++;
                            }

                            using (ExcelRange range2 = ws.Cells[intFirstRow3, 1, rowIndex - 1, 8])
                            {

                                range2.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                                range2.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                                range2.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                                range2.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                                range2.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                                range2.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                                range2.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                                range2.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                                range2.Style.WrapText = true;
                                range2.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                range2.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            }
                        }

                    }

                    // Applied last so that the font covers every written row, from the title down
                    // to rowIndex.
                    ws.Cells[1, 1, rowIndex, 10].Style.Font.SetFromFont(new System.Drawing.Font("Times New Roman", 12));
                    ws.Protection.IsProtected = false;
                    ws.Protection.AllowSelectLockedCells = false;

                    // The response is cleared first so that only the workbook bytes are sent, with
                    // no page markup in front of them.
                    Response.Clear();
                    // The file name uses the dropdown's selected ULB name, in all-ULB mode too.
                    Response.AddHeader("content-disposition", "attachment;  filename=" + this.ddlULB.SelectedItem.Text + "_Household Waste Collection Tracking Register.xlsx");
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";

                    Response.BinaryWrite(pck.GetAsByteArray());
                    // Ends the response right after the bytes are written, so the page's HTML is
                    // not rendered into the download.
                    Response.End();
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx((Exception)ex, (object)this);
            }
        }

        protected void setCalculation(object sender, EventArgs e)
        {
            

           
        }

       

    }
}
