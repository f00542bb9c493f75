/*
 * Lets a signed-in user view and download final-bill records from the
 * ancillary_status_financial_finalbill table, either for one ULB or for every ULB. Page_Load opens
 * the database connections on each request, and on the first load fills the ULB dropdown from
 * ulb_master and then narrows what the user may pick. The Show, Excel export and CSV download
 * handlers each choose between the all-ULB query (only when chkAllULB is visible and checked) and
 * a query filtered on the selected ULB name. They then render the rows as HTML table rows, as an
 * EPPlus worksheet, or as CSV text. All queries go through the shared objDataTransaction, and
 * every handler relies on the ddlULB selection set by LockControls.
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
using System.Drawing;
using System.Text;
using System.Net.Mail;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using OfficeOpenXml.DataValidation;
using OfficeOpenXml.DataValidation.Contracts;
using System.Data.Odbc;
using MySql.Data.MySqlClient;


namespace sybevan
{
    public partial class ancillaryfinalbillreport : System.Web.UI.Page
    {

        public string strCurVaccin = string.Empty;
        public string strCurCode = string.Empty;

        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;

        int intFlag = 0;

        /// <summary>
        /// One data-access object per page instance; createDbConnections in Page_Load must run
        /// before any SelectDataTable call made by the handlers below.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a session name the redirect with endResponse true ends the request, so the
            // Session["name"].ToString() below is never reached for an anonymous visitor.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            // The dropdown is filled and locked only on the first load; on postbacks its items and
            // selection come back from view state, so re-running LoadULB would reset the user's
            // choice to the first item.
            if (!IsPostBack)
            {
                var context = HttpContext.Current;
                // Sets the static clsContant.intTempSlNo to 1 on each first load of this page.
                clsContant.intTempSlNo = 1;
                // LoadULB must run before LockControls, because LockControls searches ddlULB.Items
                // for the user's ULB and finds nothing in an empty list.
                LoadULB();
                LockControls();
                if (Session["role"].ToString() == "Administrator" ||
                   Session["role"].ToString() == "CVC" ||
                   Session["role"].ToString() == "ULBUPHC" ||
                   Session["role"].ToString() == "ULB" ||
                   Session["role"].ToString() == "CVCDISTRICT")
                {
                    
                }

            }
        }

        /// <summary>
        /// MySqlHelper.EscapeString escapes quote and backslash characters so the value can sit
        /// inside the single-quoted literals built by the queries in this page.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return MySqlHelper.EscapeString(value);
        }

        /// <summary>
        /// Fills ddlULB with every ulb_master row sorted by name, showing ulb_name and carrying
        /// ulb_code as the item value, and selects the first entry.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable DtSt = new DataTable();

                DtSt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");


                List<ListItem> Li = new List<ListItem>();
                // With no rows the existing items are left as they are; with rows the list is
                // cleared first so a repeated call does not duplicate entries.
                if (DtSt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < DtSt.Rows.Count; i++)
                    {
                        Li.Add(new ListItem(DtSt.Rows[i]["ulb_name"].ToString(), DtSt.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(Li.ToArray());
                    ddlULB.SelectedIndex = 0;
                   
                }

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Decides what the current user may choose: everything is first reset to an enabled
        /// dropdown with the all-ULB option hidden, then the option is shown for the Administrator
        /// name, or the dropdown is pinned to the user's own ULB.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
             
                lblAllULB.Visible = false;
                chkAllULB.Visible = false;
              
                // The test is on the session name, not the role; only a user whose name is exactly
                // "Administrator" sees the all-ULB checkbox, and the early return keeps the
                // dropdown enabled.
                if (Session["name"].ToString() == "Administrator")
                {
                    lblAllULB.Visible = true;
                    chkAllULB.Visible = true;
                    return;
                }
                else
                {
                    // A non-administrator's session name is looked up as a ulb_name; when no ULB
                    // matches, none of the branch runs and the dropdown stays enabled with its
                    // first item selected.
                    DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "'");
                    if (dt.Rows.Count > 0)
                    {
                        // The match is on the trimmed display text, so the ulb_master name and the
                        // dropdown text must agree after trimming; if no item matches, the current
                        // selection is kept but the dropdown is still disabled.
                        ListItem item = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                        if (item != null)
                        {
                            ddlULB.ClearSelection();
                            item.Selected = true;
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

        protected void linkLogout_Click(object sender, EventArgs e)
        {
            // Signs out of forms authentication, clears the three session keys read elsewhere,
            // abandons the session and sends the browser to the login page.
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
                var context = HttpContext.Current;
                // endResponse is false, so the rest of the page life cycle still runs after the
                // redirect header is set.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }



       


        /// <summary>
        /// Reads every column with select * rather than the seven named columns used by Show,
        /// because ExportToExcel picks its values by column position in the full table row.
        /// </summary>
        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable dt = null;
            

           
            DataTable dtCheckULBMapping = null;
            int slnoFlag = 0;

            string strSql = "";
            string strCond = "";

            // Every body is exported only when the all-ULB box is shown and checked, as in Show.
            if (chkAllULB.Visible == true && chkAllULB.Checked == true)
            {
                strSql = "select * from ancillary_status_financial_finalbill order by ulb_code,slno";
            }
            else
            {
                // Filters on the dropdown's display text, matching the ulb_name column, not on the
                // ulb_code item value.
                strSql = "select * from  ancillary_status_financial_finalbill where ulb_name='" + EscapeSql(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";
            }


            dt = objDataTransaction.SelectDataTableLong(strSql);

            // When the query returns no rows nothing is sent and the user gets no message, unlike
            // Show.
            if (dt.Rows.Count > 0)
            {
                // slnoFlag is always 0 at this call.
                ExportToExcel(dt, slnoFlag);
            }
        }

        /// <summary>
        /// Reorders a dd/MM/yyyy style string by fixed positions into yyyy/MM/dd, taking characters
        /// 6-9, 3-4 and 0-1; input shorter than ten characters throws inside the try, which is
        /// logged and the original string returned.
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
        /// Splits on '/', pads the first two parts to two digits, keeps only the first four
        /// characters of the third part (dropping any time text) and swaps the first two parts, so
        /// "d/M/yyyy hh:mm" becomes "MM/dd/yyyy".
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {

            try
            {
                string localDateTime = strDateTime.ToString();
                string[] strDtArr = localDateTime.Split('/');

                if (strDtArr[0].Length == 1)
                {
                    strDtArr[0] = "0" + strDtArr[0];
                }
                if (strDtArr[1].Length == 1)
                {
                    strDtArr[1] = "0" + strDtArr[1];
                }

                strDtArr[2] = strDtArr[2].Substring(0, 4);

                localDateTime =  strDtArr[1] + "/" + strDtArr[0]  + "/" + strDtArr[2];

                return localDateTime;
            }
            catch (Exception ex)
            {
                return strDateTime.ToString();
            }

        }



        /// <summary>
        /// Same splitting and padding as LocalDateTime, but the result is year-first with dashes:
        /// the third part's four characters, then the first part, then the second, so "M/d/yyyy"
        /// becomes "yyyy-MM-dd".
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {

            try
            {
                string localDateTime = strDateTime.ToString();
                string[] strDtArr = localDateTime.Split('/');

                if (strDtArr[0].Length == 1)
                {
                    strDtArr[0] = "0" + strDtArr[0];
                }
                if (strDtArr[1].Length == 1)
                {
                    strDtArr[1] = "0" + strDtArr[1];
                }

                strDtArr[2] = strDtArr[2].Substring(0, 4);

           

                localDateTime =  strDtArr[2] + "-" + strDtArr[0]  + "-" +strDtArr[1];

                return localDateTime;
            }
            catch (Exception ex)
            {
                return strDateTime.ToString();
            }

        }






      

        /// <summary>
        /// Appends one HTML row per record to tableReport, in the seven-column order of the select
        /// list, which must match the page's header cells.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            try
            {
                string strSql = "";
                if (chkAllULB.Visible == true && chkAllULB.Checked == true)
                {
                    strSql = "select ulb_name,dumpsite_location,nameofthe_work,workorder_no,finalbill_ref_no,finalbill_dt,finalbill_amt from ancillary_status_financial_finalbill order by ulb_code,slno";
                }
                else
                {
                    strSql = "select ulb_name,dumpsite_location,nameofthe_work,workorder_no,finalbill_ref_no,finalbill_dt,finalbill_amt from ancillary_status_financial_finalbill where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";
                }
              

                
                DataTable dt = objDataTransaction.SelectDataTable(strSql);
                // An empty result shows a browser alert and returns before any rows are added.
                if (!(dt.Rows.Count > 0))
                {
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('No Recor exist')", true);
                    return;
                }


                // flag alternates 0,1,0,1 by row, so the second, fourth and later even-numbered
                // rows get the active-row class for striping.
                int flag = 0;



                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    HtmlTableRow htmlTr = new HtmlTableRow();

                    if (flag == 1)
                        htmlTr.Attributes.Add("class", "active-row");

                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        HtmlTableCell htmlTd = new HtmlTableCell();
                        // Index 5 of this column list is finalbill_dt, the only column that is
                        // reformatted for display; a NULL date leaves the cell empty.
                        if (j == 5 && dt.Rows[i][j] != DBNull.Value)
                        {
                            htmlTd.InnerText = clsContant.convertDate2(dt.Rows[i][j].ToString());
                        }
                        else
                        {
                            htmlTd.InnerText = dt.Rows[i][j].ToString();
                        }

                        htmlTr.Cells.Add(htmlTd);
                    }


                    tableReport.Rows.Add(htmlTr);
                    if (flag == 0)
                        flag = 1;
                    else
                        flag = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Builds a one-sheet workbook: a merged title in row 1, seven headings in row 2, then one
        /// row per record from row 3, and streams it to the browser as an xlsx attachment.
        /// </summary>
        public void ExportToExcel(DataTable dtExelData, int intTableFlag)
        {
            try
            {
              
                using (ExcelPackage ExcelPkg = new ExcelPackage())
                {
                    ExcelWorksheet worksheet = ExcelPkg.Workbook.Worksheets.Add("Final Bill");


                    TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    var strSysTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy HH:mm:ss");
                    string strSysTimeVal = strSysTime.Trim().Substring(10);
                    strSysTime = strSysTime.Trim().Substring(0, 10);

                    int rowStart = 1;
                    int colStart = 1;
                    worksheet.Column(1).Width = 20;
                    worksheet.Column(2).Width = 24;
                    worksheet.Column(3).Width = 23;
                    worksheet.Column(4).Width = 23;
                    worksheet.Column(5).Width = 35;
                    worksheet.Column(6).Width = 15;
                    worksheet.Column(7).Width = 22;
                  


                    // Everything from the title to the data borders sits inside this check; for an
                    // empty table only the widths and font are applied and an empty sheet is still
                    // sent.
                    if (dtExelData.Rows.Count > 0)
                    {
                        worksheet.Cells[rowStart, colStart].Value = "Final Bill";
                        // The title cell is merged across columns A to G, the seven columns sized
                        // above.
                        using (var cells = worksheet.Cells[rowStart, colStart, rowStart, 7])
                        {
                            cells.Style.Font.Bold = true;
                            cells.Merge = true;
                            cells.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            cells.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            cells.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));
                            cells.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            cells.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            cells.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            cells.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            cells.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            cells.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            cells.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            cells.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);

                        }

                        


                        rowStart += 1;

                        worksheet.Cells[rowStart, 1].Value = "ULB";
                        worksheet.Cells[rowStart, 2].Value = "Dumpsite" ;
                        worksheet.Cells[rowStart, 3].Value = "Name of the Work" ;
                        worksheet.Cells[rowStart, 4].Value = "Workorder No.";
                        worksheet.Cells[rowStart, 5].Value = "Final Bill Memo No.";
                        worksheet.Cells[rowStart, 6].Value = "Final Bill Date";
                        worksheet.Cells[rowStart, 7].Value = "Final Bill Amount";
                       
                  

                    // rowStart is 2 here, so this styles the heading row.
                    using (var cells = worksheet.Cells[rowStart, 1, rowStart, 7])
                    {
                        cells.Style.Font.Bold = true;
                        cells.Style.WrapText = true;
                        cells.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        cells.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        cells.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        cells.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(133, 255, 174));

                        cells.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                        cells.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                        cells.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                        cells.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                        cells.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                        cells.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                        cells.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                        cells.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                    }

                    rowStart += 1;


                    // tempRowStart remembers the first data row (3) so the border range below
                    // covers exactly the data rows.
                    int tempRowStart = rowStart;

                    for (int i = 0; i < dtExelData.Rows.Count; i++)
                    {
                        colStart = 1;
                        // Only full-table positions 2, 4, 6, 8, 9, 10 and 11 are written, in that
                        // order, to worksheet columns 1 to 7 beneath the seven headings; other
                        // positions fall to default and leave colStart unchanged. The loop stops
                        // before Columns.Count-2, so a 14-column table runs j from 2 to 11 and
                        // reaches every case.
                        for (int j = 2; j < dtExelData.Columns.Count-2; j++)
                        {
                            switch(j)
                            {
                                case 2:
                                case 4:
                                case 6:
                                case 8:
                                case 9:
                                    // A DBNull value leaves its cell empty; colStart still moves
                                    // on so later values stay under their headings.
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                    {
                                        worksheet.Cells[rowStart, colStart].Value = dtExelData.Rows[i][j].ToString();
                                    }
                                    colStart += 1;
                                    break;
                                case 10:
                                    // Position 10 is passed through clsContant.convertDate before
                                    // it is written.
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                    {
                                        worksheet.Cells[rowStart, colStart].Value = clsContant.convertDate( dtExelData.Rows[i][j].ToString());
                                    }
                                    colStart += 1;
                                    break;
                                case 11:
                                    // Position 11 is stored as a number so the sheet can sum it;
                                    // double.Parse uses the current culture, and a value it cannot
                                    // parse throws, is logged by the outer catch, and no file is
                                    // sent.
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                    {
                                        worksheet.Cells[rowStart, colStart].Value = double.Parse(dtExelData.Rows[i][j].ToString());
                                    }
                                    colStart += 1;
                                    break;
                                default:
                                    break;
                            }


                           
                        }
                        rowStart += 1;
                    }

                    // After the loop rowStart is one past the last data row; e.g. with 4 records
                    // the data fills rows 3 to 6, rowStart is 7 and the range is rows 3 to 6.
                    using (var cells = worksheet.Cells[tempRowStart, 1, rowStart - 1, 7])
                    {
                        cells.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                        cells.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                        cells.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                        cells.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                        cells.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                        cells.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                        cells.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                        cells.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                        cells.Style.WrapText = true;
                        cells.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        cells.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    }
                }
                    // The font is set over columns 1 to 13 and down to rowStart, one row past the
                    // data.
                    using (ExcelRange col = worksheet.Cells[1, 1, rowStart, 13])
                    {
                        col.Style.Font.SetFromFont(new System.Drawing.Font("Times New Roman", 12));
                    }

                    
                    worksheet.Protection.IsProtected = false;
                    worksheet.Protection.AllowSelectLockedCells = false;

                    Response.Clear();

                    // The file name always uses the dropdown's selected text, also when every ULB
                    // is exported.
                    Response.AddHeader("content-disposition", "attachment;  filename=" + ddlULB.SelectedItem.Text + "_Final Bill Report.xlsx");
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    // The whole package is rendered to bytes and written; Response.End then stops
                    // the request so no page markup follows the file.
                    Response.BinaryWrite(ExcelPkg.GetAsByteArray());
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
        /// Writes a header line of column names, each followed by a comma, then one line per row
        /// with every value wrapped in double quotes and inner quotes doubled, each followed by a
        /// comma; lines end with CRLF. A value He said "hi" becomes "He said ""hi""",.
        /// </summary>
        public static string ToCSV(DataTable dataTable)
        {
            var result = new StringBuilder();

            // A table with no columns yields an empty string; a table with columns but no rows
            // yields only the header line.
            if (dataTable.Columns.Count != 0)
            {

                foreach (DataColumn column in dataTable.Columns)
                {
                    result.Append(column.ColumnName + ',');
                }

                result.Append("\r\n");


                foreach (DataRow row in dataTable.Rows)
                {
                    foreach (DataColumn column in dataTable.Columns)
                    {
                        result.Append("\"" + row[column].ToString().Replace("\"", "\"\"") + "\",");
                    }

                    result.Append("\r\n");
                }
            }
            return result.ToString();
        }


        /// <summary>
        /// Uses the same seven-column queries as Show but writes the values as text, so
        /// finalbill_dt goes out as its raw ToString form rather than through
        /// clsContant.convertDate2.
        /// </summary>
        protected void linkDownload_Click(object sender, EventArgs e)
        {
            try
            {
                string strSql = "";
                if (chkAllULB.Visible == true && chkAllULB.Checked == true)
                {
                    strSql = "select ulb_name,dumpsite_location,nameofthe_work,workorder_no,finalbill_ref_no,finalbill_dt,finalbill_amt from ancillary_status_financial_finalbill order by ulb_code,slno";
                }
                else
                {
                    strSql = "select ulb_name,dumpsite_location,nameofthe_work,workorder_no,finalbill_ref_no,finalbill_dt,finalbill_amt from ancillary_status_financial_finalbill where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";
                }
             
                DataTable dt = objDataTransaction.SelectDataTable(strSql);
                // A null table or an empty result sends nothing and shows no message.
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        Response.Clear();
                        Response.ClearHeaders();
                        Response.ClearContent();
                        Response.ContentType = "text/CSV";
                        // The CSV always downloads under one fixed file name, whichever ULB was
                        // chosen.
                        Response.AddHeader("content-disposition", "attachment; filename=FINAL BILL" + ".csv");
                        Response.Write(ancillaryfinalbillreport.ToCSV(dt));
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
