/*
 * Serves a page that lists dumpsite records from ancillary_dumpsitemaster for one ULB or, when the
 * session name is Administrator, for all ULBs, and offers them as an HTML table, an Excel workbook
 * or a CSV file. Page_Load requires a logged-in session, opens the data connections and, on first
 * load, fills the ULB drop-down and then locks it to the user's own ULB. The three output handlers
 * run later on postback and reuse that connection. Each builds its query from the checkbox and
 * drop-down state, passing the ULB name through SqlText before concatenating it. Excel output goes
 * from btnExprotExcel_Click to ExportToExcel and CSV from linkDownload_Click to ToCSV; both stream
 * an attachment and end the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.OleDb;







using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


using System.Data.SqlClient;
using System.Drawing;
using OfficeOpenXml;
using OfficeOpenXml.Style;



namespace sybevan
{
    public partial class ancillarydumpsitereport : System.Web.UI.Page
    {
      

        public string strCurVaccin = "";
        public string strCurCode = "";
        private int intFlag = 0;

        /// <summary>
        /// One data-access object per page instance; its connections are opened in Page_Load, and
        /// every query in this page goes through it.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

        public string strGpId = "";
        public string strFileNm = "";
        public string strChildId = "";
        public string strChldCatg = "";
        public string strCategory = "";
        public string strChildNew = "";

        #region Page_Events
        protected void Page_Load(object sender, EventArgs e)
        {

            // Redirect with endResponse true stops the request here, so the
            // Session["name"].ToString() calls below never see a null session value.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
           
            // Opened on every request, including postbacks, because the click handlers run after
            // Page_Load and query through this same object.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();

            // Drop-down items and lock state are built only on the first GET; on postback they
            // come back from view state, so the user's selection survives.
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;
                // Sets intTempSlNo on clsContant to 1, only on the first load of the page.
                clsContant.intTempSlNo = 1;

                // LoadULB must run before LockControls, which looks up the user's ULB among the
                // drop-down items by text and finds nothing if the list is still empty.
                LoadULB();

                LockControls();
            }
        }

        #endregion Page_Events

        #region User_Defined_Function

        /// <summary>
        /// Escapes a value for embedding inside a single-quoted SQL literal by doubling backslashes
        /// and then single quotes, e.g. a'b becomes a''b and a\b becomes a\\b; null is returned
        /// unchanged.
        /// </summary>
        private static string SqlText(string strValue)
        {
            if (strValue == null)
            {
                return strValue;
            }
            return strValue.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Fills ddlULB with one item per ulb_master row, text ulb_name and value ulb_code, in name
        /// order, and selects the first. An empty result leaves any existing items in place; a
        /// query failure is logged and the list is left as it was.
        /// </summary>
        private void LoadULB()
        {

            try
            {
                DataTable objCilent_DT = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");

                List<ListItem> listCategory = new List<ListItem>();
                if (objCilent_DT.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < objCilent_DT.Rows.Count; i++)
                    {
                        listCategory.Add(new ListItem(objCilent_DT.Rows[i]["ulb_name"].ToString(), objCilent_DT.Rows[i]["ulb_code"].ToString()));
                    }
                    // Items are gathered first and added in one AddRange after the Clear, so the
                    // list is replaced in a single step.
                    ddlULB.Items.AddRange(listCategory.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        #endregion User_Defined_Function

        #region Control_Function


        /// <summary>
        /// Decides what the user may choose. Administrator keeps an enabled drop-down and sees the
        /// all-ULB checkbox. Any other user whose session name matches a ulb_name row gets that ULB
        /// selected and the drop-down disabled. A user with no matching row keeps an enabled
        /// drop-down but no checkbox.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                lblAllULB.Visible = false;
                chkAllULB.Visible = false;

                // Exact, case-sensitive comparison against the session name; the early return
                // skips the ULB lookup for the administrator.
                if (Session["name"].ToString() == "Administrator")
                {
                    lblAllULB.Visible = true;
                    chkAllULB.Visible = true;
                    return;
                }

                DataTable objDT = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + SqlText(Session["name"].ToString().Trim()) + "'");
                if (objDT.Rows.Count > 0)
                {
                    // Matches by trimmed display text, the same form the report queries later read
                    // back from SelectedItem.Text.
                    ListItem Mentee = ddlULB.Items.FindByText(objDT.Rows[0]["ulb_name"].ToString().Trim());
                    if (Mentee != null)
                    {
                        // ClearSelection is needed first because a DropDownList throws if more
                        // than one item is marked selected.
                        ddlULB.ClearSelection();
                        Mentee.Selected = true;
                    }
                    ddlULB.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Ends the forms-authentication ticket, clears the session keys and abandons the session,
        /// so the next request fails the Page_Load session check until the user logs in again.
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
                HttpContext context = HttpContext.Current;
                // endResponse false lets the current request finish normally instead of aborting
                // the thread.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        #endregion Control_Function

        /// <summary>
        /// Builds the export query and hands the rows to ExportToExcel; an empty result produces no
        /// download and no message. This handler has no try block, so a query failure propagates
        /// out of it.
        /// </summary>
        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable dtExelData = null;
            DataTable dttblulbcode = null;
            Int32 intTableFlag = 0;
            string strQuery = "";
            string strAllName = "";
             // chkAllULB is visible only to Administrator, so checking Visible as well keeps other
             // users restricted to the selected ULB. Note this export sorts all ULBs by ulb_name,
             // whereas btnShow_Click sorts by ulb_code.
             if (chkAllULB.Visible && chkAllULB.Checked)
            {
                strQuery = "select * from ancillary_dumpsitemaster order by ulb_name,slno";
                

            }
             else
             {
                 strQuery = "select * from  ancillary_dumpsitemaster where ulb_name='" + SqlText(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";


             }

                dtExelData = objDataTransaction.SelectDataTableLong(strQuery);

               
                if (dtExelData.Rows.Count > 0)
                {
                    ExportToExcel(dtExelData, intTableFlag);
                }
          
        }

        /// <summary>
        /// Reorders a value laid out as dd/MM/yyyy by fixed character positions into yyyy/MM/dd,
        /// taking characters 6-9 as year, 3-4 as month and 0-1 as day. Input shorter than 10
        /// characters throws inside the try; the error is logged and the input is returned
        /// unchanged.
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
        /// Splits on '/', pads the first two parts to two digits, keeps the first four characters
        /// of the third part (dropping any time), then swaps the first two parts: "7/12/YYYY
        /// 10:00:00" gives "12/07/YYYY". Input without three parts, or with a year part under four
        /// characters, comes back unchanged; a null argument throws before the try.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strtime = strDateTime.ToString();
            try
            {
                string[] arrDB = strtime.Split('/');
                if (arrDB[0].Length == 1) { arrDB[0] = "0" + arrDB[0]; }
                if (arrDB[1].Length == 1) { arrDB[1] = "0" + arrDB[1]; }
                arrDB[2] = arrDB[2].Substring(0, 4);
                strtime = arrDB[1] + "/" + arrDB[0] + "/" + arrDB[2];
                return strtime;
            }
            catch (Exception)
            {
                return strtime;
            }
        }
        
        /// <summary>
        /// Same parsing as LocalDateTime but returns year-first with dashes and keeps the first two
        /// parts in their input order: "7/12/YYYY 10:00:00" gives "YYYY-07-12". Malformed input is
        /// returned as given.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strtime = strDateTime.ToString();
            try
            {
                string[] arrDB = strtime.Split('/');
                if (arrDB[0].Length == 1) { arrDB[0] = "0" + arrDB[0]; }
                if (arrDB[1].Length == 1) { arrDB[1] = "0" + arrDB[1]; }
                arrDB[2] =arrDB[2].Substring(0,4);
                strtime = arrDB[2] + "-" + arrDB[0] + "-" + arrDB[1] ;
                
                return strtime;
            }
            catch (Exception)
            {
                return strtime;
            }
        }
      

        /// <summary>
        /// Renders the selected rows into tableReport as plain HTML rows, alerting the user instead
        /// when no record matches.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {

            try
            {
                string strQuery = "";
                if (chkAllULB.Visible && chkAllULB.Checked)
                {
                    strQuery = "select * from ancillary_dumpsitemaster order by ulb_code,slno";
                     
                }
                else
                {
                    // SqlText escapes the ULB name before concatenation, because it is spliced
                    // directly into the SQL text.
                    strQuery = "select * from ancillary_dumpsitemaster where ulb_name='" + SqlText(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";

                    

                }
                DataTable Table_All = objDataTransaction.SelectDataTable(strQuery);

                if (Table_All.Rows.Count <= 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('No Recor exist')", true);
                    return;
                }


                // Toggles between 0 and 1 per row, so zero-based rows 1, 3, 5 and so on carry the
                // active-row class for striping.
                int intFlg = 0;
                for (int intRow = 0; intRow < Table_All.Rows.Count; intRow++)
                {
                    HtmlTableRow htmlRow = new HtmlTableRow();
                    if (intFlg == 1)
                    {
                        htmlRow.Attributes.Add("class", "active-row");
                    }


                    // Skips the first two and last two columns of the table: with 8 columns only
                    // indices 2 to 5 are shown. Null values produce an empty cell rather than a
                    // missing one, so columns stay aligned.
                    for (int intColumn = 2; intColumn < Table_All.Columns.Count-2; intColumn++)
                    {

                        HtmlTableCell htmlCell = new HtmlTableCell();

                        if (Table_All.Rows[intRow][intColumn] != DBNull.Value)
                        {
                            // InnerText HTML-encodes the value, so database text cannot inject
                            // markup into the page.
                            htmlCell.InnerText= Table_All.Rows[intRow][intColumn].ToString();
                        }
                      
                        
                        htmlRow.Cells.Add(htmlCell);
                    }
                    tableReport.Rows.Add(htmlRow);

                    if (intFlg == 0)
                    {
                        intFlg = 1;
                    }
                    else
                    {
                        intFlg = 0;
                    }
                    }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Builds a one-sheet workbook in memory with EPPlus: a merged title in row 1, three
        /// headers in row 2 and one row per record from row 3, then streams it as an .xlsx
        /// attachment. Any failure, such as a non-integer ward value, is logged and no file is
        /// sent.
        /// </summary>
        public void ExportToExcel(DataTable dtExelData, Int32 intTableFlag)
        {
            try
            {
                using (ExcelPackage pck = new ExcelPackage())
                {

                    //Create the worksheet
                    ExcelWorksheet ws = pck.Workbook.Worksheets.Add("Dumpsite Location");

                    // Looked up by Windows time-zone id; on a host without that id this throws and
                    // the export stops in the catch.
                    TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    string strdate = System.TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy HH:mm:ss");
                    // Format dd/MM/yyyy HH:mm:ss puts the date in the first 10 characters, so
                    // Substring(10) leaves the time with a leading space.
                    string strtime = strdate.Trim().Substring(10);
                    strdate = strdate.Trim().Substring(0, 10);


                    int rowStart = 1;
                    int colStart = 1;

                    // Widths are set for ten columns although only columns 1 to 3 receive values
                    // and styling.
                    ws.Column(1).Width = 20;
                    ws.Column(2).Width = 24;
                    ws.Column(3).Width = 23;
                    ws.Column(4).Width = 23;
                    ws.Column(5).Width = 35;
                    ws.Column(6).Width = 15;
                    ws.Column(7).Width = 22;
                    ws.Column(8).Width = 22;
                    ws.Column(9).Width = 40;
                    ws.Column(10).Width =15;


                    



                     if (dtExelData.Rows.Count > 0)
                     {


                          

                                    ws.Cells[rowStart, colStart].Value = "Ancillary Work/Composit Unit - Dumpsite";
                                    // The title is merged across A1:C1 to span the three data
                                    // columns written below.
                                    using (ExcelRange rng = ws.Cells[rowStart, colStart, rowStart, 3])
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

                                    
                                    rowStart++;


                                    ws.Cells[rowStart, 1].Value = "ULB";
                                    ws.Cells[rowStart, 2].Value = "Ward No.";
                                    ws.Cells[rowStart, 3].Value = "Dumpsite Location";
                                   


                                    using (ExcelRange rng = ws.Cells[rowStart, 1, rowStart, 3])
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

                                    rowStart++;
                                    // Remembers the first data row (3) so the border block after
                                    // the loop can cover exactly the record rows.
                                    var intRowFromLastRecords = rowStart;

                                    #region AccessCodeMaster

                                    for (int intRow = 0; intRow < dtExelData.Rows.Count; intRow++)
                                    {
                                        
                                        colStart = 1;
                                        // Uses the same column window as btnShow_Click, but source
                                        // columns 2, 3 and 4 land in sheet columns A, B and C;
                                        // later source columns still advance colStart, so their
                                        // sheet cells are left empty.
                                        for (int intColumn = 2; intColumn < dtExelData.Columns.Count - 2; intColumn++)
                                         {
                                             if (intColumn == 2 | intColumn == 4)
                                             {
                                                 if ((dtExelData.Rows[intRow][intColumn]) != DBNull.Value)
                                                 {
                                                     ws.Cells[rowStart, colStart].Value = dtExelData.Rows[intRow][intColumn].ToString();
                                                 }
                                             }


                                             else if (intColumn == 3)
                                             {
                                                 if ((dtExelData.Rows[intRow][intColumn]) != DBNull.Value)
                                                 {

                                                     // The ward column is written as a number, so Excel
                                                     // sorts it numerically; a non-integer value throws
                                                     // FormatException and abandons the whole export.
                                                     ws.Cells[rowStart, colStart].Value = Int32.Parse(dtExelData.Rows[intRow][intColumn].ToString());
                                                 }
                                             }



                                            
                                             colStart++;
                                         }
                                         rowStart++;
                                    }



                                 // rowStart is one past the last record here: with 5 records it
                                 // ends at 8, so the range is A3:C7.
                                 using (ExcelRange rng = ws.Cells[intRowFromLastRecords, 1, rowStart-1, 3])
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

                                    #endregion
                                   

                                
                            }
                   
                    

  


                    

                     // This range runs to rowStart, one row past the last record, and covers the
                     // title, header and data cells.
                     ExcelRange c = ws.Cells[1, 1, rowStart, 3];
                     ExcelFont fnt = c.Style.Font;
                     Font objFont = new Font("Times New Roman", 12);
                     fnt.SetFromFont(objFont);
    

                    ws.Protection.IsProtected = false;
                    ws.Protection.AllowSelectLockedCells = false;

                    //Write it back to the client
                    Response.Clear();
                    // The file name takes the drop-down's current text even when the all-ULB
                    // checkbox produced a multi-ULB export.
                    Response.AddHeader("content-disposition", "attachment;  filename=" + ddlULB.SelectedItem.Text + "_Ancillary Work Dumpsite Report.xlsx");
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    // GetAsByteArray serializes the package, which must happen inside the using
                    // block, before the package is disposed.
                    Response.BinaryWrite(pck.GetAsByteArray());
                    Response.End();
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Writes a header line of column names, each followed by a comma, then one line per row
        /// with every value in double quotes and followed by a comma, lines ending in CRLF. No
        /// columns gives an empty string; no rows gives just the header line.
        /// </summary>
        public static string ToCSV(DataTable dataTable)
        {
            StringBuilder sbData = new StringBuilder();

            // Collect Columns
            if (dataTable.Columns.Count == 0)
                return "";

            foreach (DataColumn col in dataTable.Columns)
            {
                sbData.Append(col.ColumnName + ',');
            }

            sbData.Append("\r\n");

            foreach (DataRow dr in dataTable.Rows)
            {
                foreach (DataColumn column in dataTable.Columns)
                {
                    sbData.Append("\"" + dr[column].ToString() + "\",");
                }

                sbData.Append("\r\n");
            }
            return sbData.ToString();
        }

        /// <summary>
        /// Exports every column of the selected rows as DUMPSITE.csv; nothing is sent when the
        /// query returns null or no rows.
        /// </summary>
        protected void linkDownload_Click(object sender, EventArgs e)
        {
            try
            {
                string strQuery = "";
                if (chkAllULB.Visible && chkAllULB.Checked)
                {
                    strQuery = "select * from ancillary_dumpsitemaster order by ulb_name,slno";
                }
                else
                {
                    strQuery = "select * from  ancillary_dumpsitemaster where ulb_name='" + SqlText(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";

                }
                DataTable dtCsv = objDataTransaction.SelectDataTable(strQuery);

                if (dtCsv != null)
                {
                    if (dtCsv.Rows.Count > 0)
                    {
                        // All three clears drop any buffered page output and headers, so the
                        // response body holds only the CSV text.
                        Response.Clear();
                        Response.ClearHeaders();
                        Response.ClearContent();
                        Response.ContentType = "text/CSV";
                        Response.AddHeader("content-disposition", "attachment; filename=DUMPSITE.csv");
                        Response.Write(ToCSV(dtCsv));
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
