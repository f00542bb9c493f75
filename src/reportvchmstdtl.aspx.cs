/*
 * Lists, shows and exports vehicle master and vehicle service records for one ULB or for all of
 * them. Page_Load requires a logged-in session and opens the shared database connection. On first
 * load it fills the ULB dropdown, then either locks it to the user's own ULB or, for the
 * Administrator name, shows the all-ULB checkbox. The Show, Excel and CSV handlers each read that
 * checkbox and the dropdown to choose between an unfiltered query and one filtered on the escaped
 * ULB name. Most handlers catch exceptions and pass them to clsLogWriter.writeEx rather than
 * rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using MySql.Data.MySqlClient;
using System.Drawing;
using System.Text;
using OfficeOpenXml;

namespace sybevan
{
    public partial class reportvchmstdtl : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        private int intFlag = 0;
        /// <summary>
        /// One connection wrapper per page instance, used by every handler; Page_Load calls
        /// createDbConnections on each request, postbacks included, before any handler queries
        /// through it.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;        
        public string strChildNew;

        #region "Page Load"
        protected void Page_Load(object sender, EventArgs e)
        {            
            // Redirect with endResponse true stops the request here, so the
            // Session["name"].ToString() call below never runs on a null session value.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            
            objDataTransaction.createDbConnections();

            lblUser.Text = Session["name"].ToString();

            // Only on the first GET. LoadULB must run before LockControls, because LockControls
            // searches the already filled dropdown for the user's ULB item.
            if (!IsPostBack)
            {
                HttpContext objContext = HttpContext.Current;

                // Resets the static counter on clsContant to 1 each time the page is first opened.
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
        #endregion

        /// <summary>
        /// Fills ddlULB with one item per ulb_master row, with ulb_name as the text and ulb_code as
        /// the value, sorted by name. If the query returns no rows, the existing items are left as
        /// they are. Any exception is logged and leaves the dropdown unchanged.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dtActiveGrp = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> lstItems = new List<ListItem>();
                if (dtActiveGrp.Rows.Count > 0)
                {
                    // The list is cleared only when rows exist, so an empty result never wipes the
                    // items already loaded.
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtActiveGrp.Rows.Count; i++)
                    {
                        lstItems.Add(new ListItem(dtActiveGrp.Rows[i]["ulb_name"].ToString(), dtActiveGrp.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(lstItems.ToArray());
                    // Selects the first name in alphabetical order as the default. LockControls
                    // may override this choice.
                    ddlULB.SelectedIndex = 0;

                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Starts from an enabled dropdown with the all-ULB label and checkbox hidden. A session
        /// name of "Administrator" shows the checkbox and leaves the dropdown free. Any other name
        /// is looked up in ulb_master. A match selects that ULB and disables the dropdown, and no
        /// match leaves the dropdown enabled without the checkbox.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                lblAllULB.Visible = false;
                chkAllULB.Visible = false;
                // Compares the session name, not Session["role"], so only a user whose name is
                // exactly "Administrator" can export every ULB.
                if (Session["name"].ToString() == "Administrator")
                {
                    lblAllULB.Visible = true;
                    chkAllULB.Visible = true;
                    return;
                }
                // Input from the session is passed through MySqlHelper.EscapeString before it is
                // placed in the quoted literal.
                DataTable dtActiveGrp = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                if (dtActiveGrp.Rows.Count > 0)
                {
                    // FindByText needs an exact text match. The item text comes untrimmed from
                    // LoadULB while this value is trimmed, so a stored name with surrounding
                    // spaces finds no item.
                    ListItem lstItem = ddlULB.Items.FindByText(dtActiveGrp.Rows[0]["ulb_name"].ToString().Trim());
                    if (lstItem != null)
                    {
                        ddlULB.ClearSelection();
                        lstItem.Selected = true;
                    }
                    // Outside the null check, so the dropdown is disabled whenever the ULB row
                    // exists, even if no item matched. In that case the selection stays on the
                    // first entry.
                    ddlULB.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        #region "Logout"
        /// <summary>
        /// Signs out of forms authentication, nulls the three session keys, abandons the session
        /// and sends the browser to the login page, where Page_Load's null check would redirect
        /// again anyway.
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

                Response.Redirect("~/Account/Login.aspx", true);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        #endregion

        #region "PreviousPage"
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext objContext = HttpContext.Current;

                // Passing false lets the page finish its lifecycle instead of aborting the thread,
                // so the catch block does not see a ThreadAbortException here.
                Response.Redirect("~/default.aspx", false);               
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        #endregion

        #region "Export to MS-Excel"
        /// <summary>
        /// Reads the master and service tables with the same all-or-one-ULB rule and hands both to
        /// ExportToExcel.
        /// </summary>
        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable dt = null;
            DataTable dtll = null;
            int intTableFlag = 0;

            string strQry = "";
            string strQry1 = "";
            // Every body's rows are exported only when the all-ULB box is shown and checked.
            if (chkAllULB.Visible && chkAllULB.Checked)
            {
                // All bodies: rows are grouped by ulb_code and then ordered by slno within each
                // group.
                strQry = "select * from vehicle_master order by ulb_code,slno";
                strQry1 = "select * from vehicle_service_dtl order by ulb_code,slno";
            }
            else
            {
                // One body: both tables are filtered on the selected item's display text, escaped.
                strQry = "select * from  vehicle_master where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";
                strQry1 = "select * from vehicle_service_dtl where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";
            }
            dt = objDataTransaction.SelectDataTableLong(strQry);
            dtll = objDataTransaction.SelectDataTableLong(strQry1);
            // Only the master row count gates the export. With no master rows nothing is sent even
            // if service rows exist. With master rows but no service rows, the sheet holds only
            // the master block.
            if (dt.Rows.Count > 0)
            {
               ExportToExcel(dt,dtll, intTableFlag);
            }
        }

        /// <summary>
        /// Rearranges a fixed-position day/month/year string by character offsets. For example,
        /// DD/MM/YYYY becomes YYYY/MM/DD: characters 6 to 9 come first, then 3 and 4, then 0 and 1.
        /// Input shorter than ten characters throws inside Substring, which is logged, and the
        /// input is returned unchanged.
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
        /// Turns a "month/day/year time" style string into zero-padded "day/month/year". For
        /// example, "3/7/YYYY 10:15:00" splits into "3", "7" and "YYYY 10:15:00", is padded to "03"
        /// and "07", is cut to "YYYY", and comes back as "07/03/YYYY".
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            // Runs before the try block, so a null argument throws to the caller instead of being
            // returned.
            string strvalue = strDateTime.ToString();

            try
            {
                string[] dss = strvalue.Split('/');
                if (dss[0].Length == 1)
                {
                    dss[0] = "0" + dss[0];
                }
                if (dss[1].Length == 1)
                {
                    dss[1] = "0" + dss[1];
                }
                // Keeps only the four year characters, dropping any time part that follows in the
                // third segment. A third segment shorter than four characters throws, and the
                // catch then returns the original string.
                dss[2] = dss[2].Substring(0, 4);
                strvalue = dss[1] + "/" + dss[0] + "/" + dss[2];
                return strvalue;
            }
            catch (Exception)
            {
                // Fewer than three '/'-separated parts, or a short year, lands here, and the
                // untouched input is returned.
                return strvalue;
            }
        }

        /// <summary>
        /// Same split and padding as LocalDateTime, but joins the parts as year-first-second with
        /// dashes. For example, "3/7/YYYY 10:15:00" becomes "YYYY-03-07", which is ISO order when
        /// the input is month/day/year.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strvalue = strDateTime.ToString();

            try
            {
                string[] dss = strvalue.Split('/');
                if (dss[0].Length == 1)
                {
                    dss[0] = "0" + dss[0];
                }
                if (dss[1].Length == 1)
                {
                    dss[1] = "0" + dss[1];
                }
                dss[2] = dss[2].Substring(0, 4);
                strvalue =dss[2]+ "-" + dss[0] +"-" + dss[1];
                return strvalue;
            }
            catch (Exception)
            {
                return strvalue;
            }
        }
        #endregion

        /// <summary>
        /// Appends one HTML row per vehicle_master row to tableReport, using the same
        /// all-or-one-ULB filter as the exports, and alerts when nothing is found.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            try
            {
                
                string strQry = "";
                if (chkAllULB.Visible && chkAllULB.Checked)
                {
                    strQry = "select * from vehicle_master order by ulb_code,slno";
                }
                else
                {
                    strQry = "select * from vehicle_master where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";
                }
                
                DataTable dt = objDataTransaction.SelectDataTable(strQry);
                if (dt.Rows.Count > 0)
                {
                    int intflg = 0;
                    for (int intcount = 0; intcount < dt.Rows.Count; intcount++)
                    {
                        HtmlTableRow tRow = new HtmlTableRow();
                        // intflg flips after every row, so the second, fourth and later
                        // even-numbered rows get the "active-row" class for striping.
                        if (intflg == 1)
                        {
                            tRow.Attributes.Add("class", "active-row");
                        }
                        // Skips the first two and the last two columns of the select * result.
                        // With 23 columns, indexes 2 to 20 give 19 cells, matching the 19 master
                        // headers in ExportToExcel.
                        for (int colcount = 2; colcount < dt.Columns.Count - 2; colcount++)
                        {
                            HtmlTableCell hCell = new HtmlTableCell();
                            // A DBNull value still adds an empty cell, so the columns stay aligned
                            // across rows.
                            if (dt.Rows[intcount][colcount] != DBNull.Value)
                            {
                                hCell.InnerText = dt.Rows[intcount][colcount].ToString();
                            }
                            tRow.Cells.Add(hCell);
                        }
                        tableReport.Rows.Add(tRow);

                        if (intflg == 0)
                        {
                            intflg = 1;
                        }
                        else
                        {
                            intflg = 0;
                        }

                    }
                }
                else
                {
                    // Zero rows produces a browser alert instead of table rows.
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('No Recor exist')", true);
                }

                
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Builds one EPPlus worksheet with the master block first: a merged title row over columns
        /// 1 to 19, a header row, then the data rows. The service block is stacked directly beneath
        /// it with a title and headers over columns 1 to 13. The finished workbook is streamed as
        /// the response, and any exception is logged without sending a file.
        /// </summary>
        public void ExportToExcel(DataTable dtExelData,DataTable dtExcelDataDtl, int intTableFlag)
        {
            try
            {              
                using (ExcelPackage excel = new ExcelPackage())
                {
                    var workSheet = excel.Workbook.Worksheets.Add("Vehicle Master and Service Details");
                    // Uses a Windows time zone id. If the host does not know it, the lookup
                    // throws, the catch logs it, and no file is produced.
                    TimeZoneInfo indianZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    string strSysDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, indianZone).ToString("dd/MM/yyyy HH:mm:ss");
                    // The formatted value is "dd/MM/yyyy HH:mm:ss". From index 10 comes the time
                    // with its leading space, for example " 14:05:09", and the first ten
                    // characters are the date part.
                    string strSysTime = strSysDate.Trim().Substring(10);
                    strSysDate = strSysDate.Trim().Substring(0, 10);
                    // intStartRow is the worksheet row cursor, shared by both blocks so the
                    // service block starts right after the master data.
                    int intStartRow = 1;                    

                    // intStRow is used as the column cursor. Each data row resets it to 1.
                    int intStRow = 1;
                    
                    // Fixed widths are set for the first ten columns only; the others keep the
                    // default width.
                    workSheet.Column(1).Width = 20;
                    workSheet.Column(2).Width = 24;
                    workSheet.Column(3).Width = 23;
                    workSheet.Column(4).Width = 23;
                    workSheet.Column(5).Width = 35;
                    workSheet.Column(6).Width = 15;
                    workSheet.Column(7).Width = 22;
                    workSheet.Column(8).Width = 22;
                    workSheet.Column(9).Width = 40;
                    workSheet.Column(10).Width = 15;

                    if (dtExelData.Rows.Count > 0)
                    {
                        workSheet.Cells[intStartRow, intStRow].Value = "Vehicle Master";
                        using (ExcelRange ExcelCell = workSheet.Cells[intStartRow, intStRow, intStartRow, 19])
                        {
                            ExcelCell.Style.Font.Bold = true;
                            ExcelCell.Merge = true;
                            ExcelCell.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                            ExcelCell.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                            ExcelCell.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));
                            ExcelCell.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Top.Color.SetColor(Color.Black);
                            ExcelCell.Style.Border.Bottom.Color.SetColor(Color.Black);
                            ExcelCell.Style.Border.Left.Color.SetColor(Color.Black);
                            ExcelCell.Style.Border.Right.Color.SetColor(Color.Black);
                        }
                        intStartRow = intStartRow + 1;
                        workSheet.Cells[intStartRow, 1].Value = "ULB";
                        workSheet.Cells[intStartRow, 2].Value = "Date";
                        workSheet.Cells[intStartRow, 3].Value = "Vehicle Type";
                        workSheet.Cells[intStartRow, 4].Value = "Company Make";
                        workSheet.Cells[intStartRow, 5].Value = "Registration No.";
                        workSheet.Cells[intStartRow, 6].Value = "Capacity";
                        workSheet.Cells[intStartRow, 7].Value = "Purchase Price";
                        workSheet.Cells[intStartRow, 8].Value = "Purchase Date";
                        workSheet.Cells[intStartRow, 9].Value = "Receiver's Name";
                        workSheet.Cells[intStartRow, 10].Value = "Receipt Date";
                        workSheet.Cells[intStartRow, 11].Value = "Commissioning Date";
                        workSheet.Cells[intStartRow, 12].Value = "Chasis No.";
                        workSheet.Cells[intStartRow, 13].Value = "Engine No.";
                        workSheet.Cells[intStartRow, 14].Value = "Onroad Operation Date";
                        workSheet.Cells[intStartRow, 15].Value = "No.of Services as per contract";
                        workSheet.Cells[intStartRow, 16].Value = "No. of Services Done";
                        workSheet.Cells[intStartRow, 17].Value = "ULB Vehicle Incharge";
                        workSheet.Cells[intStartRow, 18].Value = "Contact No.";
                        workSheet.Cells[intStartRow, 19].Value = "Functional/Non Functional";


                        using (ExcelRange ExcelCell = workSheet.Cells[intStartRow, 1, intStartRow, 19])
                        {
                            ExcelCell.Style.Font.Bold = true;
                            ExcelCell.Style.WrapText = true;
                            ExcelCell.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                            ExcelCell.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                            ExcelCell.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                            ExcelCell.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(133, 255, 174));
                            ExcelCell.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Top.Color.SetColor(Color.Black);
                            ExcelCell.Style.Border.Bottom.Color.SetColor(Color.Black);
                            ExcelCell.Style.Border.Left.Color.SetColor(Color.Black);
                            ExcelCell.Style.Border.Right.Color.SetColor(Color.Black);
                        }
                        intStartRow = intStartRow + 1;

                        int intRecstartRow = intStartRow;

                        // Each DataTable row becomes one sheet row, and intStartRow ends one past
                        // the last data row.
                        for (int intRow = 0; intRow < dtExelData.Rows.Count; intRow++)
                        {
                            intStRow = 1;
                            // Column index intCol is written to sheet column intCol - 1, because
                            // the cursor advances on every index even when no branch writes. Index
                            // 2 goes to column 1 (ULB), and index 20 goes to column 19.
                            for (int intCol = 2; intCol < dtExelData.Columns.Count - 2; intCol++)
                            {
                                // These indexes are written as plain text.
                                if (intCol == 2 || intCol== 4 || intCol == 5 || intCol == 6 || intCol == 7 || intCol==10 || intCol==13 || intCol ==14 || intCol ==18 || intCol==19 || intCol==20)
                                {
                                    if (dtExelData.Rows[intRow][intCol] != DBNull.Value)
                                    {
                                        workSheet.Cells[intStartRow, intStRow].Value = dtExelData.Rows[intRow][intCol].ToString();
                                    }
                                }
                                else if (intCol == 3 || intCol == 9 || intCol == 11 || intCol == 12 || intCol == 15)
                                {
                                    if (dtExelData.Rows[intRow][intCol] != DBNull.Value)
                                    {
                                        workSheet.Cells[intStartRow, intStRow].Value = clsContant.convertDate(dtExelData.Rows[intRow][intCol].ToString());
                                    }
                                }
                                else if (intCol == 16 || intCol == 17)
                                {
                                    if (dtExelData.Rows[intRow][intCol] != DBNull.Value)
                                    {
                                        workSheet.Cells[intStartRow, intStRow].Value = int.Parse(dtExelData.Rows[intRow][intCol].ToString());
                                    }
                                }
                                else if (intCol ==8)
                                {
                                    if (dtExelData.Rows[intRow][intCol] != DBNull.Value)
                                    {
                                        workSheet.Cells[intStartRow, intStRow].Value = double.Parse(dtExelData.Rows[intRow][intCol].ToString());
                                    }
                                }
                                intStRow = intStRow + 1;
                            }
                            intStartRow = intStartRow + 1;
                        }
                        // Borders cover the data rows only. For example, with five rows the data
                        // occupies rows 3 to 7, the cursor stops at 8, and intStartRow - 1 gives
                        // 7.
                        using (ExcelRange ExcelCell = workSheet.Cells[intRecstartRow, 1, intStartRow - 1, 19])
                        {
                            ExcelCell.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Top.Color.SetColor(Color.Black);
                            ExcelCell.Style.Border.Bottom.Color.SetColor(Color.Black);
                            ExcelCell.Style.Border.Left.Color.SetColor(Color.Black);
                            ExcelCell.Style.Border.Right.Color.SetColor(Color.Black);
                             ExcelCell.Style.WrapText = true;
                            ExcelCell.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                            ExcelCell.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;                            
                        }
                    }                   

                    // Starts on the row right after the master data with no blank row between the
                    // blocks, or on row 1 if the master block was skipped.
                    if (dtExcelDataDtl.Rows.Count > 0)
                    {
                        workSheet.Cells[intStartRow, 1].Value = "Vehicle Service Detail";
                        using (ExcelRange ExcelCell = workSheet.Cells[intStartRow, 1, intStartRow, 13])
                        {
                            ExcelCell.Style.Font.Bold = true;
                            ExcelCell.Merge = true;
                            ExcelCell.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                            ExcelCell.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                            ExcelCell.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));
                            ExcelCell.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Top.Color.SetColor(Color.Black);
                            ExcelCell.Style.Border.Bottom.Color.SetColor(Color.Black);
                            ExcelCell.Style.Border.Left.Color.SetColor(Color.Black);
                            ExcelCell.Style.Border.Right.Color.SetColor(Color.Black);
                        }
                        intStartRow = intStartRow + 1;

                        workSheet.Cells[intStartRow, 1].Value = "ULB";
                        workSheet.Cells[intStartRow, 2].Value = "Vehicle Registration No.";
                        workSheet.Cells[intStartRow, 3].Value = "Service No.";
                        workSheet.Cells[intStartRow, 4].Value = "Service Date";
                        workSheet.Cells[intStartRow, 5].Value = "Service Provider Name";
                        workSheet.Cells[intStartRow, 6].Value = "Service Provider Contact No.";
                        workSheet.Cells[intStartRow, 7].Value = "Warranty Date";
                        workSheet.Cells[intStartRow, 8].Value = "Category";
                        workSheet.Cells[intStartRow, 9].Value = "Consumables/Spares Name";
                        workSheet.Cells[intStartRow, 10].Value = "Unit";
                        workSheet.Cells[intStartRow, 11].Value = "Unit Price";
                        workSheet.Cells[intStartRow, 12].Value = "Quantity";
                        workSheet.Cells[intStartRow, 13].Value = "Price";

                        using (ExcelRange ExcelCell = workSheet.Cells[intStartRow, 1, intStartRow, 13])
                        {
                            ExcelCell.Style.Font.Bold = true;
                            ExcelCell.Style.WrapText = true;
                            ExcelCell.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                            ExcelCell.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                            ExcelCell.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                            ExcelCell.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(133, 255, 174));
                            ExcelCell.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Top.Color.SetColor(Color.Black);
                            ExcelCell.Style.Border.Bottom.Color.SetColor(Color.Black);
                            ExcelCell.Style.Border.Left.Color.SetColor(Color.Black);
                            ExcelCell.Style.Border.Right.Color.SetColor(Color.Black);
                        }

                        intStartRow = intStartRow + 1;

                        // Separate block scope, so this intRecstartRow does not clash with the one
                        // in the master block.
                        int intRecstartRow = intStartRow;

                        for (int intRow = 0; intRow < dtExcelDataDtl.Rows.Count; intRow++)
                        {
                            intStRow = 1;
                            // Same index-to-column shift as the master block. Indexes 2 to 14 fill
                            // columns 1 to 13, so the service table needs at least 17 columns for
                            // the last one to be reached.
                            for (int intCol = 2; intCol < dtExcelDataDtl.Columns.Count - 2; intCol++)
                            {
                                if (intCol == 2 || intCol == 3 || intCol == 4 || intCol == 6 || intCol == 7 || intCol == 9 || intCol == 10 || intCol==11)
                                {
                                    if (dtExcelDataDtl.Rows[intRow][intCol] != DBNull.Value)
                                    {
                                        workSheet.Cells[intStartRow, intStRow].Value = dtExcelDataDtl.Rows[intRow][intCol].ToString();
                                    }
                                }
                                else if (intCol == 5 || intCol == 8)
                                {
                                    if (dtExcelDataDtl.Rows[intRow][intCol] != DBNull.Value)
                                    {
                                        workSheet.Cells[intStartRow, intStRow].Value = clsContant.convertDate(dtExcelDataDtl.Rows[intRow][intCol].ToString());
                                    }
                                }
                                else if (intCol == 12 || intCol == 13 || intCol == 14)
                                {
                                    if (dtExcelDataDtl.Rows[intRow][intCol] != DBNull.Value)
                                    {
                                        workSheet.Cells[intStartRow, intStRow].Value = double.Parse(dtExcelDataDtl.Rows[intRow][intCol].ToString());
                                    }
                                }
                                intStRow = intStRow + 1;
                            }
                            intStartRow = intStartRow + 1;
                        }
                        // Gives the service data rows the same borders, wrapping and centering as
                        // the master data.
                        using (ExcelRange ExcelCell = workSheet.Cells[intRecstartRow, 1, intStartRow - 1, 13])
                        {
                            ExcelCell.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            ExcelCell.Style.Border.Top.Color.SetColor(Color.Black);
                            ExcelCell.Style.Border.Bottom.Color.SetColor(Color.Black);
                            ExcelCell.Style.Border.Left.Color.SetColor(Color.Black);
                            ExcelCell.Style.Border.Right.Color.SetColor(Color.Black);
                            ExcelCell.Style.WrapText = true;
                            ExcelCell.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                            ExcelCell.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                        }
                     }
                        
                    // Applies the font to rows 1 through the cursor row, which is one past the
                    // last written row, and to columns 1 to 13 only.
                    workSheet.Cells[1, 1, intStartRow, 13].Style.Font.SetFromFont(new Font("Times New Roman", 12));

                    workSheet.Protection.IsProtected = false;
                    workSheet.Protection.AllowSelectLockedCells = false;
                    // Drops any page output already buffered, so the response body holds only the
                    // workbook bytes.
                    Response.Clear();
                    // The file name uses the dropdown's selected text, even when the all-ULB box
                    // puts every body's rows in the workbook.
                    Response.AddHeader("content-disposition", "attachment;  filename="+ddlULB.SelectedItem.Text+"_Vehicle Master & Service Detail Report.xlsx");
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";

                    // GetAsByteArray serializes the whole package in memory before it is written.
                    Response.BinaryWrite(excel.GetAsByteArray());
                    // Ends the request so no page markup is appended after the workbook bytes.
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

        #region "CSV"
        /// <summary>
        /// Builds CSV text. The header line has each column name followed by a comma, and each data
        /// line has every value wrapped in double quotes and followed by a comma; all lines end in
        /// CRLF. For example, columns a and b with a row of 1 and x give "a,b," and "\"1\",\"x\",".
        /// A table with no columns yields an empty string, and DBNull values become "".
        /// </summary>
        public static string ToCSV(DataTable dataTable)
        {
            StringBuilder sb = new StringBuilder();

            if (dataTable.Columns.Count > 0)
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
                        sb.Append("\"" + dr[column].ToString() + "\",");
                    }
                    sb.Append("\r\n");
                }
            }
            return sb.ToString();
        }

        #endregion

        /// <summary>
        /// Streams vehicle_master as a CSV download, using the same all-or-one-ULB rule as the
        /// other handlers.
        /// </summary>
        protected void linkDownload_Click(object sender, EventArgs e)
        {
            try
            {
                string strQry = "";
                if (chkAllULB.Visible && chkAllULB.Checked)
                {
                    // Names the 19 exported columns explicitly and uses DATE_FORMAT to turn each
                    // date into day/month/year text, so the CSV does not depend on how the server
                    // formats DateTime values.
                    strQry = "select ulb_name,DATE_FORMAT(entrdt,'%d/%m/%Y') as entrdt,vch_type,cmp_make,reg_no,capacity,purch_price,DATE_FORMAT(purch_dt,'%d/%m/%Y') as purch_dt,rcvr_nm,DATE_FORMAT(rcv_dt,'%d/%m/%Y') as rcv_dt,DATE_FORMAT(comming_dt,'%d/%m/%Y') as comming_dt,chasis_no,engine_no,DATE_FORMAT(onroad_opr_dt,'%d/%m/%Y') as onroad_opr_dt,noserv_aspercontr,noserv_done,ulbinchrg_nm,ulbinchrg_contactno,func_nonfunc from vehicle_master order by ulb_code,slno";
                }
                else
                {
                    strQry = "select ulb_name,DATE_FORMAT(entrdt,'%d/%m/%Y') as entrdt,vch_type,cmp_make,reg_no,capacity,purch_price,DATE_FORMAT(purch_dt,'%d/%m/%Y') as purch_dt,rcvr_nm,DATE_FORMAT(rcv_dt,'%d/%m/%Y') as rcv_dt,DATE_FORMAT(comming_dt,'%d/%m/%Y') as comming_dt,chasis_no,engine_no,DATE_FORMAT(onroad_opr_dt,'%d/%m/%Y') as onroad_opr_dt,noserv_aspercontr,noserv_done,ulbinchrg_nm,ulbinchrg_contactno,func_nonfunc from vehicle_master where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";
                }

               DataTable dtexport = objDataTransaction.SelectDataTable(strQry);

                // A null or empty result sends nothing, and the postback renders the page as
                // usual.
                if (dtexport != null)
                {
                    if (dtexport.Rows.Count > 0)
                    {
                        // Clears buffered output, headers and content so only the CSV text and the
                        // headers below reach the client.
                        Response.Clear();
                        Response.ClearHeaders();
                        Response.ClearContent();
                        Response.ContentType = "text/CSV";
                        // Uses a fixed file name whichever ULB is selected.
                        Response.AddHeader("content-disposition", "attachment; filename=Vehicle Master.csv");
                        Response.Write(ToCSV(dtexport));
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
