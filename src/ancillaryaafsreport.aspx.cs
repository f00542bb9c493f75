/*
 * Builds a report of the ancillary_aafs rows for local bodies (ULBs) and delivers it three ways:
 * as an HTML table on the page, as an Excel workbook built with OfficeOpenXml, or as a CSV
 * download. Every request first checks for a signed-in session name and opens the pooled database
 * connection in Page_Load, so the click handlers can query straight away. On the first load the
 * ULB list is filled and LockControls then narrows it to the user's own body or shows the all-ULB
 * box. Each output handler queries every body only when that box is visible and checked, and
 * otherwise only the body selected in ddlULB. Values from the list or the session are put into SQL
 * text only after passing through EscapeSql.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace sybevan
{
    public partial class ancillaryaafsreport : System.Web.UI.Page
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
        /// One helper serves every query on this page. Page_Load calls createDbConnections on it
        /// for each request, before any event handler runs a query.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        protected void Page_Load(object sender, EventArgs e)
        {
            // A request without a signed-in name is sent to the login page. Passing true ends the
            // response, so nothing below runs for that request.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            objDataTransaction.createDbConnections();

            lblUser.Text = Session["name"].ToString();

            if (!IsPostBack)
            {

                HttpContext _context = HttpContext.Current;
                clsContant.intTempSlNo = 1;
                // LoadULB must run before LockControls, because LockControls finds the user's body
                // among the list items that LoadULB adds.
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
        /// Doubles each single quote so the value can sit inside a quoted SQL literal. For example,
        /// a'b becomes a''b. A null value becomes an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            if (value == null)
            {
                return "";
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Fills ddlULB with one item per ulb_master row, using ulb_name as the text and ulb_code
        /// as the value, sorted by name.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> ListItems = new List<ListItem>();
                // The list is cleared only when rows come back, so an empty table or a failed
                // query leaves the existing items in place. Errors are logged and not rethrown.
                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();                    
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        ListItems.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));

                    }
                    ddlULB.Items.AddRange(ListItems.ToArray());
                    // The first body by name is preselected. The report handlers use it unless
                    // LockControls or the user changes the selection.
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
        }
        /// <summary>
        /// Decides who can pick a body. The all-ULB box appears only when the session name is
        /// exactly "Administrator". Any other user whose name matches a ulb_master ulb_name gets
        /// that body selected and the list disabled.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                lblAllULB.Visible = false;
                chkAllULB.Visible = false;
                
                if (Session["name"].ToString()== "Administrator")
                {
                    lblAllULB.Visible = true;
                    chkAllULB.Visible = true;
                }
                else
                {                     
                    // The session name is trimmed and escaped before it is compared with ulb_name.
                    // If no row matches, the list stays enabled on the first body and the all-ULB
                    // box stays hidden.
                    DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "'");
                    if (dt.Rows.Count > 0)
                    {
                        // FindByText needs the exact trimmed name as it appears in the list. If
                        // nothing matches, the list is still disabled, but the current selection
                        // is kept.
                        ListItem li = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                        if (li != null)
                        {
                            ddlULB.ClearSelection();
                            li.Selected = true;
                        }
                        ddlULB.Enabled = false;
                    }
                }
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
        }


        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears the forms ticket and the session keys before the redirect. After that,
                // Page_Load sends any later request to the login page.
                FormsAuthentication.SignOut();
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();
                Response.Redirect("~/Account/Login.aspx", true);


            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);

            }

        }
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext HC = HttpContext.Current;
                // Passing false lets the current page finish its lifecycle instead of ending the
                // response at once.
                Response.Redirect("~/default.aspx", false);

            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);

            }
        }
       
        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable dtExel = null;
            DataTable dtExe = null ;
            int intTableFlag = 0;
            string strSetFilter = "";
            string qry = "";
            // Every local body is exported only when the all-ULB box is shown and checked.
            if (chkAllULB.Visible == true && chkAllULB.Checked == true)
            {
                // With every body included, rows are grouped by ulb_code and then ordered by slno
                // within each body.
                qry = "select * from ancillary_aafs order by ulb_code,slno";
            }
            else
            {
                // Otherwise only the local body shown in ddlULB is exported. LockControls pins that
                // list to a ULB user's own body when their name matches a ulb_master row.
                qry = "select * from  ancillary_aafs where ulb_name='" + EscapeSql(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";
            }            
            // This uses the long-running select variant, unlike the other handlers. When no rows
            // come back, nothing is sent and the page simply posts back.
            dtExel = objDataTransaction.SelectDataTableLong(qry);
            if (dtExel.Rows.Count > 0)
            {
                // intTableFlag is always 0 here.
                ExportToExcel(dtExel, intTableFlag);                
            }
        }
        /// <summary>
        /// Rearranges characters by position: 6–9 come first, then '/', then 3–4, then '/', then
        /// 0–1. So "dd/mm/yyyy" becomes "yyyy/mm/dd". Input shorter than ten characters throws; the
        /// error is logged and the original string is returned unchanged.
        /// </summary>
        public String ConvertDateValue_MM_DD_YYYY(String strValue)
        {
            try
            {
                strValue = strValue.Substring(6, 4) + '/' + strValue.Substring(3, 2) + '/' + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
                return strValue;
            }
        }
        /// <summary>
        /// Splits on '/', pads the first two parts to two digits, keeps only the first four
        /// characters of the third part (dropping any time), and swaps the first two parts. For
        /// example, "3/7/yyyy hh:mm" gives "07/03/yyyy".
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string dtFromNd = strDateTime.ToString();
            try
            {
                string[] DtSpilt = dtFromNd.Split('/');
                if (DtSpilt[0].Length == 1) { DtSpilt[0] = "0" + DtSpilt[0]; }
                if (DtSpilt[1].Length == 1) { DtSpilt[1] = "0" + DtSpilt[1]; }
                DtSpilt[2] = DtSpilt[2].Substring(0, 4);
                dtFromNd = DtSpilt[1] + "/" + DtSpilt[0] + "/" + DtSpilt[2];
                return dtFromNd;
            }
            catch (Exception)
            {
                // Fewer than three parts, or a third part shorter than four characters, lands
                // here, and the input is returned as its plain string form.
                return dtFromNd;
            }
        }
        /// <summary>
        /// Uses the same split and padding as LocalDateTime, but puts the year first with dashes.
        /// For example, "3/7/yyyy hh:mm" gives "yyyy-03-07".
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string dtFromNd = strDateTime.ToString();
            try
            {
                string[] DtSpilt = dtFromNd.Split('/');
                if (DtSpilt[0].Length == 1) { DtSpilt[0] = "0" + DtSpilt[0]; }
                if (DtSpilt[1].Length == 1) { DtSpilt[1] = "0" + DtSpilt[1]; }
                DtSpilt[2] = DtSpilt[2].Substring(0, 4);
                dtFromNd = DtSpilt[2] + "-" + DtSpilt[0] + "-" + DtSpilt[1];
                return dtFromNd;
            }
            catch (Exception)
            {
                return dtFromNd;
            }
        }
           
        /// <summary>
        /// Adds one HtmlTableRow per result row to tableReport. The cells follow the eight selected
        /// columns in order, and null values leave a cell empty.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            try
            {
                string strUser = "";
                if (chkAllULB.Visible == true && chkAllULB.Checked == true)
                {
                    strUser = "select ulb_name,dumpsite_location,nameofthe_work,estmt_vetted_amt,aafs_issued,aafs_no,aafs_dt,aafs_amt from ancillary_aafs order by ulb_code,slno";
                }
                else
                {                    
                    strUser = "select ulb_name,dumpsite_location,nameofthe_work,estmt_vetted_amt,aafs_issued,aafs_no,aafs_dt,aafs_amt from ancillary_aafs where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";


                }
                DataTable dt = objDataTransaction.SelectDataTable(strUser);
                if (dt.Rows.Count > 0)
                {
                    // This local flag alternates the rows. The first row has no class, the second
                    // gets "active-row", and so on.
                    int intFlag = 0;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        HtmlTableRow tRow = new HtmlTableRow();
                        if (intFlag == 1)
                        {
                            tRow.Attributes.Add("class", "active-row");
                        }

                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            HtmlTableCell tcell = new HtmlTableCell();
                            if (dt.Rows[i][j] != DBNull.Value)
                            {
                                tcell.InnerText = dt.Rows[i][j].ToString();
                            }
                            tRow.Cells.Add(tcell);
                            
                        }
                        tableReport.Rows.Add(tRow);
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
                    // With no matching rows, a browser alert is registered and the table is left
                    // as it is.
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('No Recor exist')", true);
                }
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
        }

        /// <summary>
        /// Builds a single-sheet workbook and writes it straight to the response. Row 1 holds the
        /// merged title, row 2 the eight headers, and each source row follows from row 3. Any
        /// exception, including a failed number parse, is logged, and no file is sent.
        /// </summary>
        public void ExportToExcel(DataTable dtExelData, int intTableFlag)
        {
            try
            {
                using (ExcelPackage pck = new ExcelPackage())
                {
                    //Create the worksheet
                    ExcelWorksheet ws = pck.Workbook.Worksheets.Add("AA&FS Report");
                    TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    // The timestamp is taken in India Standard Time and formatted "dd/MM/yyyy
                    // HH:mm:ss". Its first ten characters are the date and the rest, starting with
                    // a space, is the time.
                    string fileName = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy HH:mm:ss");
                    string createTime = fileName.Trim().Substring(10);
                    fileName = fileName.Trim().Substring(0, 10);

                    int iRow = 1;
                    int iCol = 1;

                    ws.Column(1).Width = 20;
                    ws.Column(2).Width = 24;
                    ws.Column(3).Width = 23;
                    ws.Column(4).Width = 23;
                    ws.Column(5).Width = 35;
                    ws.Column(6).Width = 15;
                    ws.Column(7).Width = 22;
                    ws.Column(8).Width = 22;
                    ws.Column(9).Width = 40;
                    ws.Column(10).Width = 15;

                    if (dtExelData.Rows.Count > 0)
                    {
                        ws.Cells[iRow, iCol].Value = "AA&FS Report";
                        // The title is merged across columns 1 to 8, the same width as the header
                        // row below it.
                        using (ExcelRange rng = ws.Cells[iRow, iCol, iRow, 8])
                        {
                            rng.Style.Font.Bold = true;
                            rng.Merge = true;
                            rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            rng.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));
                            rng.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Top.Color.SetColor(Color.Black);
                            rng.Style.Border.Bottom.Color.SetColor(Color.Black);
                            rng.Style.Border.Left.Color.SetColor(Color.Black);
                            rng.Style.Border.Right.Color.SetColor(Color.Black);
                        }

                        iRow = iRow + 1;


                        ws.Cells[iRow, 1].Value = "ULB";
                        ws.Cells[iRow, 2].Value = "Dumpsite Location";
                        ws.Cells[iRow, 3].Value = "Name of the Work";
                        ws.Cells[iRow, 4].Value = "Vetted Estimated Amount";
                        ws.Cells[iRow, 5].Value = "AA&FS issued";
                        ws.Cells[iRow, 6].Value = "AA&FS Memo No.";
                        ws.Cells[iRow, 7].Value = "AA&FS Memo Date";
                        ws.Cells[iRow, 8].Value = "AA&FS Amount";
                        using (ExcelRange rng = ws.Cells[iRow, 1, iRow, 8])
                        {
                            rng.Style.Font.Bold = true;
                            rng.Style.WrapText = true;
                            rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            rng.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(133, 255, 174));
                            rng.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Top.Color.SetColor(Color.Black);
                            rng.Style.Border.Bottom.Color.SetColor(Color.Black);
                            rng.Style.Border.Left.Color.SetColor(Color.Black);
                            rng.Style.Border.Right.Color.SetColor(Color.Black);
                        }

                        iRow = iRow + 1;

                        // initRow remembers the first data row, so the data borders below can
                        // cover initRow through the last row written.
                        int initRow = iRow;
                        for (int i = 0; i < dtExelData.Rows.Count; i++)
                        {
                            iCol = 1;
                            // The loop covers source indices 2 to Columns.Count-3, but only 2, 4,
                            // 6, 7, 8, 9, 10 and 11 are written. In that order they fill header
                            // columns 1 to 8, so the table needs at least fourteen columns.
                            // Indices 3 and 5, and any others, are skipped without moving iCol.
                            for (int j = 2; j < dtExelData.Columns.Count - 2; j++)
                            {
                                // Text columns are written as strings. A DBNull leaves the cell
                                // empty and still advances iCol, so every value stays under its
                                // header.
                                if (j == 2 || j == 4 || j == 6 || j == 8 || j == 9)
                                {
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                    {
                                        ws.Cells[iRow, iCol].Value = dtExelData.Rows[i][j].ToString();
                                    }
                                    iCol = iCol + 1;
                                }
                                else if (j == 10)
                                {
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                    {
                                        // Index 10 lands under "AA&FS Memo Date" and goes through
                                        // clsContant.convertDate before being stored.
                                        ws.Cells[iRow, iCol].Value = clsContant.convertDate(dtExelData.Rows[i][j].ToString());
                                    }
                                    iCol = iCol + 1;
                                }
                                else if (j == 7 || j == 11)
                                {
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                    {
                                        // Indices 7 and 11 are stored as numbers under the two
                                        // amount headers. A value that Double.Parse rejects
                                        // throws, and the whole export stops in the catch block.
                                        ws.Cells[iRow, iCol].Value = Double.Parse(dtExelData.Rows[i][j].ToString());
                                    }
                                    iCol = iCol + 1;
                                }

                            }
                            // After the loop, iRow points one row past the last data row. That is
                            // why the border range ends at iRow - 1.
                            iRow = iRow + 1;
                        }

                        using (ExcelRange rng = ws.Cells[initRow, 1, iRow - 1, 8])
                        {
                            rng.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Top.Color.SetColor(Color.Black);
                            rng.Style.Border.Bottom.Color.SetColor(Color.Black);
                            rng.Style.Border.Left.Color.SetColor(Color.Black);
                            rng.Style.Border.Right.Color.SetColor(Color.Black);
                            rng.Style.WrapText = true;
                            rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        }
                    }
                    // The Times New Roman 12 font is applied from row 1 through iRow, which
                    // includes the empty row just after the data.
                    ExcelRange Rng = ws.Cells[1, 1, iRow, 8];
                    ExcelFont xlfont = Rng.Style.Font;
                    System.Drawing.Font drawFont = new System.Drawing.Font("Times New Roman", 12);
                    xlfont.SetFromFont(drawFont);
                    ws.Protection.IsProtected = false;
                    ws.Protection.AllowSelectLockedCells = false;
                    Response.Clear();
                    // The file name uses the selected list text even for the all-ULB box's
                    // all-bodies export.
                    Response.AddHeader("content-disposition", "attachment;  filename=" + ddlULB.SelectedItem.Text + "_AA&FS Report.xlsx");
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    // The workbook is serialized once and written as the whole response body.
                    // Response.End then stops any further page output.
                    Response.BinaryWrite(pck.GetAsByteArray());
                    Response.End();
                }
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }

        }

        /// <summary>
        /// Writes one header line of column names, each followed by a comma, then one line per row
        /// with each value in double quotes followed by a comma. Lines end in CRLF. A table with no
        /// columns gives an empty string.
        /// </summary>
        public static string ToCSV(DataTable dataTable)
        {
            StringBuilder sb = new StringBuilder();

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
                        sb.Append("\"" + dr[column].ToString() + "\",");
                    }

                    sb.Append("\r\n");
                }
            }
            return sb.ToString();
        }

        protected void linkDownload_Click(object sender, EventArgs e)
        {
            try
            {
                string strUser = "";
                if (chkAllULB.Visible == true && chkAllULB.Checked == true)
                {
                    strUser = "select ulb_name,dumpsite_location,nameofthe_work,estmt_vetted_amt,aafs_issued,aafs_no,aafs_dt,aafs_amt from ancillary_aafs order by ulb_code,slno";
                }
                else
                {
                    // The same eight columns and filters as btnShow_Click, so the CSV matches the
                    // on-screen table.
                    strUser = "select ulb_name,dumpsite_location,nameofthe_work,estmt_vetted_amt,aafs_issued,aafs_no,aafs_dt,aafs_amt from ancillary_aafs where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";               
                }
                DataTable dt = objDataTransaction.SelectDataTable(strUser);

                if (dt != null)
                {
                    // The file is sent only when rows exist. Otherwise the postback ends with no
                    // download and no alert.
                    if (dt.Rows.Count > 0)
                    {
                       
                            Response.Clear();
                            Response.ClearHeaders();
                            Response.ClearContent();
                            Response.ContentType = "text/CSV";
                            // The download name is fixed and does not include the selected body.
                            Response.AddHeader("content-disposition", "attachment; filename=AA&FS.csv");
                            Response.Write(ToCSV(dt));                            
                            Response.End();                       
                    }
                }

            }
            catch (Exception Ex)
            {   
                clsLogWriter.writeEx(Ex, this);
            }

        }
    }
}
