/*
 * Serves a report page of ancillary work orders from the ancillary_workorder table, filtered to
 * one ULB or covering all of them. On the first request, Page_Load fills the ULB drop-down from
 * ulb_master. LockControls then either shows the all-ULB checkbox or pins the drop-down to the ULB
 * whose name matches the session name, and every later handler reads its filter from those two
 * controls. btnShow_Click renders the rows into an HTML table, btnExprotExcel_Click hands them to
 * ExportToExcel to stream an .xlsx workbook built with EPPlus, and linkDownload_Click streams them
 * as CSV through ToCSV. All queries go through the shared objDataTransaction, whose connections
 * Page_Load opens before any event handler runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Text;
using System.Drawing;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using MySql.Data.MySqlClient;

namespace sybevan
{
    public partial class ancillaryworkorderreport : System.Web.UI.Page
    {
        public string strCurVaccin ="", strCurCode = "";
        int intFlag = 0;
        public string strGpId,strFileNm,strChildId,strChldCatg,strCategory, strChildNew;
        /// <summary>
        /// The page's single data-access object; Page_Load calls createDbConnections on it before
        /// any of the handlers below run a query through it.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Users with no name in the session are sent to the login page; passing true ends the
            // response here, so the Session["name"].ToString() below is never reached with a null.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            // Runs on every request, postbacks included, because ASP.NET raises the button and
            // link handlers after Page_Load and they all query through this object.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            // The drop-down is filled and locked on the first request only; on postbacks the
            // handlers read whatever items and selection the control has restored.
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;
                clsContant.intTempSlNo = 1;
                // LoadULB must run before LockControls, which searches the items this call adds
                // for the user's own ULB.
                LoadULB();
                LockControls();
            
                if (Session["role"].ToString() == "Administrator")
                {
                }
                else if (Session["role"].ToString() == "CVC")
                { }
                else if (Session["role"].ToString() == "ULBUPHC")
                { }
                else if( Session["role"].ToString() == "ULB")
                {}
                else if (Session["role"].ToString() == "CVCDISTRICT")
                {}
           
            }

        }
        /// <summary>
        /// Fills ddlULB with one item per ulb_master row, in name order, with ulb_name as text and
        /// ulb_code as value, and selects the first. When the table is empty, the drop-down is
        /// neither cleared nor changed; a query error is logged and the list stays as it was.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dtm = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> items = new List<ListItem>();
                if (dtm.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int l = 0; l < dtm.Rows.Count; l++)
                    {
                        items.Add(new ListItem(dtm.Rows[l]["ulb_name"].ToString(), dtm.Rows[l]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(items.ToArray());
                    ddlULB.SelectedIndex = 0;
                }


            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Sets what the user may filter on. Everyone starts with an enabled drop-down and a hidden
        /// all-ULB checkbox. A session name of exactly "Administrator" shows the checkbox and
        /// leaves the drop-down free. Any other name is looked up, trimmed, as a ulb_name; on a
        /// match that ULB is selected and the drop-down disabled, so only that ULB can be reported.
        /// With no match, the drop-down stays enabled on the first ULB that LoadULB selected.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                lblAllULB.Visible = false;
                chkAllULB.Visible = false;

                if (Session["name"].ToString() == "Administrator")
                {
                    lblAllULB.Visible = true;
                    chkAllULB.Visible = true;
                    return;
                }
                else
                {
                    DataTable dtm = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                    if (dtm.Rows.Count > 0)
                    {
                        // Items are found by their exact display text; if none matches, the
                        // selection is left alone but the drop-down is still disabled below.
                        ListItem litem = ddlULB.Items.FindByText(dtm.Rows[0]["ulb_name"].ToString().Trim());
                        if (litem != null)
                        {
                            ddlULB.ClearSelection();
                            litem.Selected = true;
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
        /// Ends the forms-authentication ticket, clears the three session keys, abandons the
        /// session and sends the browser to the login page.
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
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext context = HttpContext.Current;
                // Passing false lets the page finish its lifecycle instead of ending the response
                // at this call.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

        }


        /// <summary>
        /// Exports every column of the matching ancillary_workorder rows to Excel. ExportToExcel
        /// picks cells by their position in this select *, so a change to the table's column order
        /// changes what lands under each header. When no row matches, the click does nothing and
        /// shows no message.
        /// </summary>
        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable dt = null,dt1=null;
            int intTableFlag = 0;
            string strSql="";
            string strSql1="";
            // All ULBs are exported only when the all-ULB box is shown and checked; otherwise the
            // ULB selected in the drop-down is, which LockControls fixes to a ULB user's own.
            if (chkAllULB.Visible && chkAllULB.Checked)
            {
                strSql = "select * from ancillary_workorder order by ulb_code,slno";
            }
            else
            {
                strSql = "select * from  ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";
               
            }

            dt = objDataTransaction.SelectDataTableLong(strSql);
            if (dt.Rows.Count > 0)
            {
                ExportToExcel(dt, intTableFlag);
            }
        }

        /// <summary>
        /// Rebuilds the string by position: characters 6 to 9, then 3 to 4, then 0 to 1, joined
        /// with slashes, so "DD/MM/YYYY" comes back as "YYYY/MM/DD" and anything after the tenth
        /// character is dropped. Input shorter than ten characters makes Substring throw; the error
        /// is logged and the input is returned unchanged, since strValue has not yet been
        /// reassigned.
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
        /// of the third part (dropping any time after the year) and swaps the first two parts:
        /// "3/9/YYYY hh:mm:ss" becomes "09/03/YYYY". Any failure, such as fewer than three parts or
        /// a third part under four characters, returns the plain ToString() text; a null argument
        /// throws before the try.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strDateTimeLocal = strDateTime.ToString();
            try
            {
                string[] strValues;
                strValues = strDateTimeLocal.Split('/');
                if (strValues[0].Length == 1)
                {
                    strValues[0] = "0" + strValues[0];
                }
                if (strValues[1].Length == 1)
                {
                    strValues[1] = "0" + strValues[1];
                }
                strValues[2] = strValues[2].Substring(0, 4);
                strDateTimeLocal = strValues[1] + "/" + strValues[0] + "/" + strValues[2];
                return strDateTimeLocal;
            }
            catch (Exception)
            {
                return strDateTimeLocal;
            }
        }
        /// <summary>
        /// Splits and pads the same way as LocalDateTime, but returns the year first with dashes
        /// and keeps the first two parts in their given order: "3/9/YYYY hh:mm:ss" becomes
        /// "YYYY-03-09". It fails the same way.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strDateTimeLocal = strDateTime.ToString();
            try
            {
                string[] strValues;
                strValues = strDateTimeLocal.Split('/');
                if (strValues[0].Length == 1)
                {
                    strValues[0] = "0" + strValues[0];
                }
                if (strValues[1].Length == 1)
                {
                    strValues[1] = "0" + strValues[1];
                }
                strValues[2] = strValues[2].Substring(0, 4);
                strDateTimeLocal = strValues[2] + "-" + strValues[0] + "-" + strValues[1];
                return strDateTimeLocal;
            }
            catch (Exception)
            {
                return strDateTimeLocal;
            }
        }
      
        /// <summary>
        /// Shows the twelve report columns for the chosen ULB, or for all ULBs ordered by ulb_code
        /// then slno, as rows appended to tableReport; an empty result raises a browser alert
        /// instead.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {

            try
            {
                string strSql = "";
                if (chkAllULB.Visible && chkAllULB.Checked)
                {
                    strSql = "select ulb_name,dumpsite_location,nameofthe_work,tender_id,tender_nit_no,tender_nit_date,tender_amt,workorder_issued,workorder_no,workorder_dt,workorder_amt,timeline_workcmpltd from ancillary_workorder order by ulb_code,slno";
                }
                else
                {
                    // ListItem.ToString() returns the item's text, so this filters on the same ULB
                    // name as the Excel export.
                    strSql = "select ulb_name,dumpsite_location,nameofthe_work,tender_id,tender_nit_no,tender_nit_date,tender_amt,workorder_issued,workorder_no,workorder_dt,workorder_amt,timeline_workcmpltd from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";

                }

                DataTable dtUser = objDataTransaction.SelectDataTable(strSql);
                if (dtUser.Rows.Count > 0)
                {
                    // Alternates the row class: rows at index 1, 3, 5 and so on get "active-row",
                    // while rows 0, 2, 4 and so on get none.
                    int intFlag = 0;
                    for (int i = 0; i < dtUser.Rows.Count; i++)
                    {

                        HtmlTableRow tRow = new HtmlTableRow();
                        if (intFlag == 1)
                        {
                            tRow.Attributes.Add("class", "active-row");
                        }

                        for (int j = 0; j < dtUser.Columns.Count; j++)
                        {
                            HtmlTableCell tCell = new HtmlTableCell();
                            // A null value still adds an empty cell, which keeps every later value
                            // under its own column.
                            if (dtUser.Rows[i][j] != DBNull.Value)
                            {
                                // Indexes 5, 9 and 11 are tender_nit_date, workorder_dt and
                                // timeline_workcmpltd in the select list above, the three date
                                // columns passed through clsContant.convertDate2.
                                if ((j == 5) || (j == 9) || (j == 11))
                                {
                                    tCell.InnerText = clsContant.convertDate2(dtUser.Rows[i][j].ToString());
                                }
                                else
                                {
                                    tCell.InnerText = dtUser.Rows[i][j].ToString();
                                }
                            }
                            tRow.Cells.Add(tCell);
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
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('No Recor exist')", true);
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

        }

        /// <summary>
        /// Builds a one-sheet workbook with a merged title in row 1, twelve header labels in row 2
        /// and one row per data row from row 3 on, then writes it to the response as an attachment.
        /// It expects dtExelData laid out as ancillary_workorder's select *, because cells are
        /// taken by column index. An exception while building the sheet, such as a non-numeric
        /// amount, is logged and nothing is written to the response.
        /// </summary>
        public void ExportToExcel(DataTable dtExelData, int intTableFlag)
        {
            try
            {
                using (ExcelPackage pck = new OfficeOpenXml.ExcelPackage())
                {
                    ExcelWorksheet ws = pck.Workbook.Worksheets.Add("Work Order");
                    TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    string strDatetime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy HH:mm:ss");
                    string strTime = strDatetime.Trim().Substring(10);
                    strDatetime = strDatetime.Trim().Substring(0, 10);



                    int rowIndex = 1, colIndex = 1;

                    // Widths for the twelve output columns, A to L, in header order.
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
                    ws.Column(11).Width = 22;
                    ws.Column(12).Width = 22;
                    if (dtExelData.Rows.Count > 0)
                    {
                        ws.Cells[rowIndex, colIndex].Value = "Work Order";
                    
                        // The title spans columns 1 to 12, the same width as the header row and
                        // the data.
                        using (ExcelRange rng = ws.Cells[rowIndex, colIndex, rowIndex, 12])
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
                            rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                        }

                        rowIndex++;


                        ws.Cells[rowIndex, 1].Value = "ULB";
                        ws.Cells[rowIndex, 2].Value = "Dumpsite Location";
                        ws.Cells[rowIndex, 3].Value = "Name of the Work";
                        ws.Cells[rowIndex, 4].Value = "Tender ID";
                        ws.Cells[rowIndex, 5].Value = "Tender NIT No.";
                        ws.Cells[rowIndex, 6].Value = "Tender NIT Date";
                        ws.Cells[rowIndex, 7].Value = "Tender /amount";
                        ws.Cells[rowIndex, 8].Value = "Workorder issued";
                        ws.Cells[rowIndex, 9].Value = "Workorder No.";
                        ws.Cells[rowIndex, 10].Value = "Workorder Date";
                        ws.Cells[rowIndex, 11].Value = "Workorder Amount";
                        ws.Cells[rowIndex, 12].Value = "Timeline for work completed";
                        using (ExcelRange rng = ws.Cells[rowIndex, 1, rowIndex, 12])
                        {
                            rng.Style.Font.Bold = true;
                            rng.Style.WrapText = true;
                            rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(133, 255, 174));
                            rng.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);

                        }

                        rowIndex++;
                        int tRiw0 = rowIndex;
                        for (int i = 0; i < dtExelData.Rows.Count; i++)
                        {
                            colIndex = 1;
                            // Only indexes 2 to Columns.Count - 3 are read, and only the listed
                            // ones are written, each moving colIndex one column right: 2, 4, 6, 8
                            // and 9 as text go to columns 1 to 5; 10 as a date to 6; 11 as a
                            // number to 7; 12 and 13 as text to 8 and 9; 14 as a date to 10; 15 as
                            // a number to 11; 16 as a date to 12. The table therefore needs at
                            // least 19 columns for index 16 to be reached; indexes 3, 5 and 7 are
                            // skipped without taking a column.
                            for (int j = 2; j < dtExelData.Columns.Count - 2; j++)
                            {
                                if ((j == 2) || (j == 4) || (j == 6) || (j == 8) || (j == 9) || (j == 12) || (j == 13))
                                {
                                    // A null value leaves its cell empty; colIndex still
                                    // advances so later values stay under their headers.
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                    {

                                        ws.Cells[rowIndex, colIndex].Value = dtExelData.Rows[i][j].ToString();

                                    }
                                    colIndex++;
                                }

                                else  if ((j == 10) || (j == 14) || (j == 16) )
                                {
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                    {
                                        ws.Cells[rowIndex, colIndex].Value = clsContant.convertDate2(dtExelData.Rows[i][j].ToString());
                                    }
                                    colIndex++;
                                }

                                else if ((j == 11) || (j == 15)   )
                                {
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                    {
                                        // Amounts are written as doubles rather than text; a value
                                        // double.Parse cannot read throws and ends the export in
                                        // the catch below.
                                        ws.Cells[rowIndex, colIndex].Value = double.Parse(dtExelData.Rows[i][j].ToString());
                                    }
                                    colIndex++;
                                }
                                
                            }


                            rowIndex++;
                        }

                        // tRiw0 is the first data row and rowIndex - 1 the last: five data rows
                        // fill rows 3 to 7 and leave rowIndex at 8.
                        using (ExcelRange rng = ws.Cells[tRiw0, 1, rowIndex - 1, 12])
                        {
                            rng.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.WrapText = true;
                            rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                        }

                    }


                    // The range runs to rowIndex, one row past the last data row, so Times New
                    // Roman 12 covers the title, the headers and the data.
                    ExcelRange Rng = ws.Cells[1, 1, rowIndex, 12];
                    ExcelFont fnt = Rng.Style.Font;
                    fnt.SetFromFont(new Font("Times New Roman", 12));
                    ws.Protection.IsProtected = false;
                    ws.Protection.AllowSelectLockedCells = false;

                    Response.Clear();
                    // The file name comes from the selected ULB text even when the all-ULB
                    // export covers every ULB.
                    Response.AddHeader("content-disposition", "attachment;  filename=" + ddlULB.SelectedItem.Text + "_Work Order Report.xlsx");
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    // GetAsByteArray serialises the package, and Response.End then stops the page
                    // so nothing else is appended to the file.
                    Response.BinaryWrite(pck.GetAsByteArray());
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
        /// Writes the column names, each followed by a comma, as the first line, then one line per
        /// row with every value in double quotes and followed by a comma, each line ended by CRLF.
        /// Columns a and b with one row of 1 and x give "a,b,\r\n\"1\",\"x\",\r\n". A table with no
        /// columns yields an empty string; one with no rows yields the header line only.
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
        /// <summary>
        /// Sends the same twelve columns as btnShow_Click as "WORK ORDER.csv". Dates go out as the
        /// DataRow's ToString() text, not through convertDate2, and when no row matches nothing is
        /// sent and no alert is raised.
        /// </summary>
        protected void linkDownload_Click(object sender, EventArgs e)
        {
            try
            {
                string strSql = "";
                if (chkAllULB.Visible && chkAllULB.Checked)
                {
                    strSql = "select ulb_name,dumpsite_location,nameofthe_work,tender_id,tender_nit_no,tender_nit_date,tender_amt,workorder_issued,workorder_no,workorder_dt,workorder_amt,timeline_workcmpltd from ancillary_workorder order by ulb_code,slno";
                }
                else
                {
                    strSql = "select ulb_name,dumpsite_location,nameofthe_work,tender_id,tender_nit_no,tender_nit_date,tender_amt,workorder_issued,workorder_no,workorder_dt,workorder_amt,timeline_workcmpltd from ancillary_workorder where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";

                }
                DataTable dtReport = objDataTransaction.SelectDataTable(strSql);
                if (dtReport != null)
                {
                    if (dtReport.Rows.Count > 0)
                    {
                        // Clearing headers and content first keeps the page's own markup out of
                        // the downloaded file.
                        Response.Clear(); Response.ClearHeaders();
                        Response.ClearContent();
                        Response.ContentType = "text/CSV";
                        Response.AddHeader("content-disposition", "attachment; filename=WORK ORDER.csv");
                        Response.Write(ToCSV(dtReport));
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
