/*
 * Shows the ancillary_tenders records for one urban local body, or for all of them when the
 * signed-in name is Administrator, and exports them to Excel or CSV. Page_Load turns away requests
 * without a session name and opens the pooled connections that every handler's query uses. On the
 * first request only, it fills the ULB dropdown and locks it to the signed-in ULB. The show, Excel
 * and CSV handlers pick the all-ULB query only while the all-ULB checkbox is visible and checked;
 * otherwise they filter on the dropdown's text. The rows are then drawn as an HTML table, written
 * to a styled EPPlus workbook, or streamed as CSV text.
 */
using System;
using System.Net.Mail;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MySql.Data.MySqlClient;
using System.Drawing;
using System.Text;
using System.Web.UI.DataVisualization.Charting;
using AjaxControlToolkit;
using System.Security.Cryptography;
using OfficeOpenXml;
using System.Collections.Generic;
using OfficeOpenXml.Style;


namespace sybevan
{
    public partial class ancillarytenderreport : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        private int intFlag = 0;
        public string strChildNew;
        /// <summary>
        /// One helper per page instance. Page_Load calls createDbConnections on every request, and
        /// Page_Load runs before postback event handlers, so every query below runs after that
        /// call.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect with endResponse true ends the request here, so the
            // Session["name"].ToString() below is never reached with a null name.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }

            objDataTransaction.createDbConnections();

            lblUser.Text = Session["name"].ToString();

            // Filling and locking the dropdown only on the first request keeps the user's choice
            // on postbacks. Otherwise LoadULB would clear the items and reset the selection to
            // index 0 before the click handler reads it.
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;

                clsContant.intTempSlNo = 1;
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
        /// <summary>
        ///  This is used to load ULB
        /// </summary>
        private void LoadULB()
        {
            try
            {
               
                // Each ULB becomes an item with ulb_name as text and ulb_code as value; the report
                // queries later filter on the text, not the value.
                DataTable DT = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> items = new List<ListItem>();
                // With no rows the dropdown keeps whatever items it already has, because it is
                // cleared only when replacement items exist.
                if (DT.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < DT.Rows.Count; i++)
                    {
                        items.Add(new ListItem(DT.Rows[i]["ulb_name"].ToString(), DT.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(items.ToArray());
                    // Index 0 is only the starting selection; LockControls then moves it to the
                    // signed-in ULB where one matches.
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
        }


        /// <summary>
        ///  This is used to lock controls as per user login
        /// </summary>
        private void LockControls()
        {
            try
            {
                // Starts from the unlocked, checkbox-hidden state, so an exception in the lookup
                // below leaves the dropdown usable but never exposes the all-ULB option.
                ddlULB.Enabled = true;
                lblAllULB.Visible = false;
                chkAllULB.Visible = false;
                // The test is on the session name, not the role. Only this branch makes the
                // all-ULB checkbox visible, and the show and export handlers honour the checkbox
                // only while it is visible.
                if (Session["name"].ToString() == "Administrator")
                {
                   
                    lblAllULB.Visible = true;
                    chkAllULB.Visible = true;
                    return;
                }
                else
                {
                    // Any other login name is looked up as a ulb_name, escaped with
                    // MySqlHelper.EscapeString before it goes into the quoted literal.
                    DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                    if (dt.Rows.Count > 0)
                    {
                        // The match is by display text, so it needs the dropdown text to equal the
                        // trimmed ulb_name from this row.
                        ListItem ulb = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                        if (ulb != null)
                        {
                            ddlULB.ClearSelection();
                            ulb.Selected = true;
                        }
                        // Disabling fixes every report on the page to this ULB; if no ulb_master
                        // row matches, the dropdown stays enabled on its first item.
                        ddlULB.Enabled = false;
                    }
                }



            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }

        }

        /// <summary>
        ///  This is used to logout
        /// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                FormsAuthentication.SignOut();
                // The keys are nulled before Abandon, and a later request without a name is sent
                // back to login by Page_Load.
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


        /// <summary>
        /// This is used to navigtate to previous page from mid navigation control
        /// </summary>
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext context = HttpContext.Current;
                // endResponse false lets the request finish normally instead of stopping at the
                // redirect.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }


     
        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable dtExelData = null;
            DataTable dt = null;
            int intTableFlag = 0;


            string strQuery = "";
            string strLoc = "";
            if (chkAllULB.Visible && chkAllULB.Checked)
            {
                // The all-ULB export is ordered by ulb_code and then slno, so each ULB's
                // works stay together.
                strQuery ="select * from ancillary_tenders order by ulb_code,slno";
            }
            else
            {
               
                    // select * matters here: ExportToExcel reads cells by column ordinal, not by
                    // name, so the table's column order decides what lands under each header.
                    strQuery = @"select * from  ancillary_tenders where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";
            }

            dtExelData = objDataTransaction.SelectDataTableLong(strQuery);

            // An empty result produces no download and no message.
            if (dtExelData.Rows.Count > 0)
            {
                ExportToExcel(dtExelData, intTableFlag);
            }
        }



        /// <summary>
        /// This method is used to convert date from dd/MM/yyyy to yyyy/MM/dd
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                // Reads fixed positions: four characters from index 6, two from index 3 and two
                // from index 0, so "DD/MM/YYYY" becomes "YYYY/MM/DD". A shorter string makes
                // Substring throw.
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception Ex)
            {
                // On any failure, including a null or short input, the exception is logged and the
                // input comes back unchanged.
                clsLogWriter.writeEx(Ex, this);
                return strValue;
            }
        }

        /// <summary>
        /// This is used to convert datetime to dd/mm/yyyy format
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            // ToString runs before the try, so a null argument throws to the caller instead of
            // being returned.
            string strDt = strDateTime.ToString();
            try
            {
                // For "3/7/YYYY 10:15:00 AM" the parts are "3", "7" and "YYYY 10:15:00 AM". The
                // first two are padded to "03" and "07", and the third is cut to its first four
                // characters, dropping the time.
                string[] strArr = strDt.Split('/');
                if (strArr[0].Length == 1)
                {
                    strArr[0] = "0" + strArr[0];
                }
                if (strArr[1].Length == 1)
                {
                    strArr[1] = "0" + strArr[1];
                }
                strArr[2] = strArr[2].Substring(0, 4);
                // The first two fields swap places, so the example gives "07/03/YYYY".
                strDt = strArr[1] + "/" + strArr[0] + "/" + strArr[2];
                return strDt;
            }
            catch (Exception ex)
            {
                // Fewer than three parts, or a third part under four characters, returns the
                // original text unchanged and logs nothing.
                return strDt;
            }
        }

        /// <summary>
        /// Pads and trims the parts as LocalDateTime does, but joins them year first with hyphens
        /// and keeps the first two fields in their input order.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strDt = strDateTime.ToString();
            try
            {
                string[] strArr = strDt.Split('/');
                if (strArr[0].Length == 1)
                {
                    strArr[0] = "0" + strArr[0];
                }
                if (strArr[1].Length == 1)
                {
                    strArr[1] = "0" + strArr[1];
                }
                strArr[2] = strArr[2].Substring(0, 4);
                // For "3/7/YYYY 10:15:00 AM" this gives "YYYY-03-07".
                strDt = strArr[2] + "-" + strArr[0] + "-" + strArr[1];
                return strDt;
            }
            catch (Exception ex)
            {
                return strDt;
            }
        }


        protected void btnShow_Click(object sender, EventArgs e)
        {
            try
            {
                string strQuery = "";
                if (chkAllULB.Visible && chkAllULB.Checked)
                {
                    strQuery = @"select ulb_name,dumpsite_location,nameofthe_work,vetted_amt,aafs_no,aafs_dt,aafs_amt,tender_invtd,tender_amt,tender_call,tender_id,tender_nit_no,tender_nit_date,no_bidders_partcptd,tender_finlzd,l1bidder_nm from ancillary_tenders order by ulb_code,slno";
                }
                else
                {
                    // ListItem.ToString returns its Text, so this filters on the same dropdown
                    // text as the Excel export.
                    strQuery = @"select ulb_name,dumpsite_location,nameofthe_work,vetted_amt,aafs_no,aafs_dt,aafs_amt,tender_invtd,tender_amt,tender_call,tender_id,tender_nit_no,tender_nit_date,no_bidders_partcptd,tender_finlzd,l1bidder_nm from ancillary_tenders where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";
                }


                DataTable DT = objDataTransaction.SelectDataTable(strQuery);
                if (DT.Rows.Count > 0)
                {
                    // This local shadows the class field intFlag, which is left untouched;
                    // starting at 0 leaves the first row without the class.
                    int intFlag = 0;
                    for (int i = 0; i < DT.Rows.Count; i++)
                    {
                        HtmlTableRow tblRow = new HtmlTableRow();

                        // Rows alternate, so the second, fourth and later even rows get the
                        // active-row class.
                        if (intFlag == 1)
                        {
                            tblRow.Attributes.Add("class", "active-row");
                        }

                        for (int j = 0; j < DT.Columns.Count; j++)
                        {
                            HtmlTableCell tblCell = new HtmlTableCell();

                            // A DBNull value leaves the cell empty, but the cell is still added so
                            // later columns stay aligned.
                            if (DT.Rows[i][j] != DBNull.Value)
                            {
                                tblCell.InnerText = DT.Rows[i][j].ToString();
                            }

                            tblRow.Cells.Add(tblCell);
                        }

                        // Rows are appended to whatever tableReport already holds.
                        tableReport.Rows.Add(tblRow);

                        if (intFlag == 0)
                        {
                            intFlag = 1;
                        }
                        else
                        {
                            intFlag = 0;
                        }
                    }
                }
                else
                {
                    // With no matching rows, the user gets a browser alert instead of an empty
                    // table.
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('No Recor exist')", true);
                }
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
        }

        /// <summary>
        /// Lays out row 1 as a merged title, row 2 as 16 header labels and the data from row 3
        /// onward. It expects a select * result from ancillary_tenders, because cells are chosen by
        /// ordinal.
        /// </summary>
        public void ExportToExcel(DataTable dtExelData, int intTableFlag)
        {
            try
            {
                using (ExcelPackage excel = new ExcelPackage())
                {
                    var worksheet = excel.Workbook.Worksheets.Add("Tender Report");

                    TimeZoneInfo cstZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    string strdate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, cstZone).ToString("dd/MM/yyyy HH:mm:ss");
                    string strtimee = strdate.Trim().Substring(10);
                    strdate = strdate.Trim().Substring(0, 10);

                    int startrow = 1;
                    int startcol = 1;

                    // Only the first ten columns get a set width; columns 11 to 16 keep the
                    // default.
                    worksheet.Column(1).Width = 20;
                    worksheet.Column(2).Width = 24;
                    worksheet.Column(3).Width = 23;
                    worksheet.Column(4).Width = 23;
                    worksheet.Column(5).Width = 35;
                    worksheet.Column(6).Width = 15;
                    worksheet.Column(7).Width = 22;
                    worksheet.Column(8).Width = 22;
                    worksheet.Column(9).Width = 40;
                    worksheet.Column(10).Width = 15;

                    if (dtExelData.Rows.Count > 0)
                    {
                        worksheet.Cells[startrow, startcol].Value = "Tender Report";
                        // The title is merged across columns 1 to 16, matching the width of the
                        // header row.
                        using (var cell2 = worksheet.Cells[startrow, startcol, startrow, 16])
                        {
                            cell2.Style.Font.Bold = true;
                            cell2.Merge = true;
                            cell2.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            cell2.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            cell2.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));

                            cell2.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            cell2.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            cell2.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            cell2.Style.Border.Right.Style = ExcelBorderStyle.Thin;

                            cell2.Style.Border.Top.Color.SetColor(Color.Black);
                            cell2.Style.Border.Bottom.Color.SetColor(Color.Black);
                            cell2.Style.Border.Left.Color.SetColor(Color.Black);
                            cell2.Style.Border.Right.Color.SetColor(Color.Black);
                        }

                        startrow++;

                        worksheet.Cells[startrow, 1].Value = "ULB";

                        worksheet.Cells[startrow, 2].Value = "Dumpsite Location";

                        worksheet.Cells[startrow, 3].Value = "Name of the Work";

                        worksheet.Cells[startrow, 4].Value = "Vetted Estimated Amount";

                        worksheet.Cells[startrow, 5].Value = "AA&FS Memo No.";

                        worksheet.Cells[startrow, 6].Value = "AA&FS Amount";

                        worksheet.Cells[startrow, 7].Value = "AA&FS Memo Date";

                        worksheet.Cells[startrow, 8].Value = "Tender invited";

                        worksheet.Cells[startrow, 9].Value = "Tender Amount";

                        worksheet.Cells[startrow, 10].Value = "Tender Call";

                        worksheet.Cells[startrow, 11].Value = "Tender ID";

                        worksheet.Cells[startrow, 12].Value = "Tender NIT No.";

                        worksheet.Cells[startrow, 13].Value = "Tender NIT Date";

                        worksheet.Cells[startrow, 14].Value = "No. of Bidders participated";

                        worksheet.Cells[startrow, 15].Value = "Tender Finalized";

                        worksheet.Cells[startrow, 16].Value = "L1 Bidder";
                        
                        using (var cell3 = worksheet.Cells[startrow, 1, startrow, 16])
                        {
                            cell3.Style.Font.Bold = true;
                            cell3.Style.WrapText = true;
                            cell3.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            cell3.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            cell3.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            cell3.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(133, 255, 174));
                            cell3.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            cell3.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            cell3.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            cell3.Style.Border.Right.Style = ExcelBorderStyle.Thin;

                            cell3.Style.Border.Top.Color.SetColor(Color.Black);
                            cell3.Style.Border.Bottom.Color.SetColor(Color.Black);
                            cell3.Style.Border.Left.Color.SetColor(Color.Black);
                            cell3.Style.Border.Right.Color.SetColor(Color.Black);
                        }

                        startrow++;
                        // Remembers the first data row so the border range below covers only data
                        // rows.
                        int intTempStartRow = startrow;

                        for (int excelrowcount = 0; excelrowcount < dtExelData.Rows.Count; excelrowcount++)
                        {
                            startcol = 1;
                            // Ordinals 0 and 1 and the last two columns are never read. Ordinals
                            // 3, 5 and 8 match no branch and do not advance startcol. The
                            // remaining 16 ordinals from 2 to 20, in ascending order, fill sheet
                            // columns 1 to 16, but only when the table has at least 23 columns.
                            for (int excelcolcount = 2; excelcolcount < dtExelData.Columns.Count - 2; excelcolcount++)
                            {
                                // These ordinals are written as text. For example, ordinal 2 goes
                                // under "ULB" and ordinal 20 under "L1 Bidder".
                                if (excelcolcount == 2 || excelcolcount == 4 || excelcolcount == 6 || excelcolcount == 9 || excelcolcount == 12 || excelcolcount == 15 || excelcolcount == 16 || excelcolcount == 19 || excelcolcount == 20)
                                {
                                    if (dtExelData.Rows[excelrowcount][excelcolcount] != DBNull.Value)
                                    {
                                        worksheet.Cells[startrow, startcol].Value = dtExelData.Rows[excelrowcount][excelcolcount].ToString();
                                    }
                                    // startcol advances even for a null, keeping the next value
                                    // under its own header.
                                    startcol++;

                                }
                                else
                                {
                                    // Ordinals 11 and 17 land under "AA&FS Memo Date" and "Tender
                                    // NIT Date" and pass through clsContant.convertDate2 before
                                    // being written.
                                    if (excelcolcount == 11 || excelcolcount == 17)
                                    {
                                        if (dtExelData.Rows[excelrowcount][excelcolcount] != DBNull.Value)
                                        {
                                            worksheet.Cells[startrow, startcol].Value = clsContant.convertDate2(dtExelData.Rows[excelrowcount][excelcolcount].ToString());
                                        }
                                        startcol++;

                                    }
                                    else if (excelcolcount == 14 || excelcolcount ==18)
                                    {
                                        // Ordinals 14 and 18, under "Tender Call" and "No. of
                                        // Bidders participated", are stored as integers.
                                        if (dtExelData.Rows[excelrowcount][excelcolcount] != DBNull.Value)
                                        {
                                            // A value that int.Parse cannot read throws to the
                                            // outer catch. The error is logged and no file is
                                            // sent, because the response has not yet been cleared.
                                            worksheet.Cells[startrow, startcol].Value = int.Parse(dtExelData.Rows[excelrowcount][excelcolcount].ToString());
                                        }
                                        startcol++;

                                    }
                                    else
                                    {
                                        // Ordinals 7, 10 and 13 are the three amount columns and
                                        // are stored as doubles; a non-numeric value fails the
                                        // same way as int.Parse.
                                        if (excelcolcount == 7 || excelcolcount == 10 || excelcolcount == 13)
                                        {
                                            if (dtExelData.Rows[excelrowcount][excelcolcount] != DBNull.Value)
                                            {
                                                worksheet.Cells[startrow, startcol].Value = double.Parse(dtExelData.Rows[excelrowcount][excelcolcount].ToString());
                                            }
                                            startcol++;

                                        }
                                    }

                                }

                            }

                            startrow++;
                        }


                        // startrow now sits one past the last data row, so with 5 records the
                        // bordered block covers rows 3 to 7.
                        using (var cell4 = worksheet.Cells[intTempStartRow, 1, startrow - 1, 16])
                        {
                            cell4.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            cell4.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            cell4.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            cell4.Style.Border.Right.Style = ExcelBorderStyle.Thin;


                            cell4.Style.Border.Top.Color.SetColor(Color.Black);
                            cell4.Style.Border.Bottom.Color.SetColor(Color.Black);
                            cell4.Style.Border.Left.Color.SetColor(Color.Black);
                            cell4.Style.Border.Right.Color.SetColor(Color.Black);
                            cell4.Style.WrapText = true;
                            cell4.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            cell4.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        }
                    }

                    // The font range runs to startrow, one row below the last data row.
                    var cellSource = worksheet.Cells[1, 1, startrow, 16];
                    var font = cellSource.Style.Font;
                    font.SetFromFont(new Font("Times New Roman", 12));

                    worksheet.Protection.IsProtected = false;

                    worksheet.Protection.AllowSelectLockedCells = false;

                    // Clearing first leaves the workbook bytes as the only response body.
                    Response.Clear();
                    // The file name always comes from the dropdown's selected text, including for
                    // the all-ULB export.
                    Response.AddHeader("content-disposition", "attachment;  filename=" + ddlULB.SelectedItem.Text + "_Tender Report.xlsx");
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.BinaryWrite(excel.GetAsByteArray());
                    Response.End();

                }
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
        }


        /// <summary>
        /// Builds the CSV text as one header line of column names, then one line per row with every
        /// value wrapped in double quotes. Each field is followed by a comma and each line ends
        /// with CRLF, so columns a, b and a row x, y give "a,b," then "\"x\",\"y\",".
        /// </summary>
        public static string ToCSV(DataTable dataTable)
        {

            StringBuilder sb = new StringBuilder();

            // A table with no columns returns an empty string, even if it has rows.
            if (dataTable.Columns.Count != 0)
            {


                foreach (DataColumn col in dataTable.Columns)
                {
                    sb.Append(col.ColumnName + ',');
                }
                sb.Append("\r\n");
                foreach (DataRow dr in dataTable.Rows)
                {
                    foreach (DataColumn column in dataTable.Columns)
                    {
                        // A DBNull value becomes an empty quoted field.
                        sb.Append("\"" + dr[column].ToString() + "\",");
                    }
                    sb.Append("\r\n");
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Runs the same 16-column query as btnShow_Click and sends it as TENDER.csv, with the
        /// database column names as the header line.
        /// </summary>
        protected void linkDownload_Click(object sender, EventArgs e)
        {
            try
            {
                string strQuery = "";
                if (chkAllULB.Visible && chkAllULB.Checked)
                {
                    strQuery = @"select ulb_name,dumpsite_location,nameofthe_work,vetted_amt,aafs_no,aafs_dt,aafs_amt,tender_invtd,tender_amt,tender_call,tender_id,tender_nit_no,tender_nit_date,no_bidders_partcptd,tender_finlzd,l1bidder_nm from ancillary_tenders order by ulb_code,slno";
                }
                else
                {
                    strQuery = @"select ulb_name,dumpsite_location,nameofthe_work,vetted_amt,aafs_no,aafs_dt,aafs_amt,tender_invtd,tender_amt,tender_call,tender_id,tender_nit_no,tender_nit_date,no_bidders_partcptd,tender_finlzd,l1bidder_nm from ancillary_tenders where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";
                }



                DataTable dt = objDataTransaction.SelectDataTable(strQuery);
                // No rows means no download and, unlike btnShow_Click, no alert.
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {

                        // Headers and content are cleared as well as the buffer, so only the CSV
                        // text and the headers set below are sent.
                        Response.Clear();

                        Response.ClearHeaders();
                        Response.ClearContent();
                        Response.ContentType = "text/CSV";
                        Response.AddHeader("content-disposition", "attachment; filename=TENDER.csv");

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
