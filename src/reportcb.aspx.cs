/*
 * Serves a capacity-building plan report for urban local bodies (ULBs), read from the cb_plan
 * table. On each request Page_Load checks the session and opens the database connections; on the
 * first load only, it fills the ULB dropdown and then locks it to the user's own ULB unless the
 * user is the administrator. Later postbacks either render the rows into an HTML table or stream
 * them as an .xlsx workbook built with EPPlus. Both outputs read the same column window of
 * cb_plan, from index 2 up to three columns before the end. They depend on the dropdown selection
 * and the administrator-only "all ULBs" checkbox.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AjaxControlToolkit;
using MySql.Data.MySqlClient;
using System.Drawing;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace sybevan
{
    public partial class reportcb : System.Web.UI.Page
    {
       public string strGpId, strFileNm, strChildId, strChldCatg, strCategory, strChildNew;
       public string strCurVaccin = "", strCurCode = "";
       private int intFlag = 0;

        /// <summary>
        /// Each request gets its own instance of this helper, and Page_Load opens its connections
        /// before any handler runs. Postback click handlers fire after Page_Load, so their queries
        /// find the connections already open.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        protected void Page_Load(object sender, EventArgs e)
        {


            // A missing "name" key means no logged-in session. The redirect passes true, which
            // ends the response, so the Session["name"].ToString() call below never runs on a null
            // value.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            
            objDataTransaction.createDbConnections();

            lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {
                var context = HttpContext.Current;

                // Resets a shared serial counter to 1, but only on the first GET of the page, not
                // on postbacks.
                clsContant.intTempSlNo = 1;
                // LoadULB must run before LockControls, because LockControls selects the user's
                // ULB by finding its text among the items loaded here.
                LoadULB();

                LockControls();

                if (Session["role"].ToString() == "Administrator" || Session["role"].ToString() == "CVC" || Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB"|| Session["role"].ToString() == "CVCDISTRICT")
                {
                }
            }
        }
         /// <summary>
         /// Rebuilds the dropdown from ulb_master, sorted by name, with ulb_name as the visible
         /// text and ulb_code as the value. If the table returns no rows, the existing items are
         /// left as they are. Any exception is logged and the dropdown is left partly or wholly
         /// unfilled.
         /// </summary>
         private void LoadULB()
         {
             try
             {
                  DataTable dtData = new DataTable();
                dtData = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> items = new List<ListItem>();
                if (dtData.Rows.Count > 0)
                {

                    // Clears the items before adding, so a repeated call does not duplicate
                    // entries.
                    ddlULB.Items.Clear();
                    for (int count = 0; count < dtData.Rows.Count; count++)
                    {
                        items.Add(new ListItem(dtData.Rows[count]["ulb_name"].ToString(), dtData.Rows[count]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(items.ToArray());
                    // Defaults to the first (alphabetically lowest) ULB. LockControls may override
                    // this choice for non-administrators.
                    ddlULB.SelectedIndex = 0;

                }

             }
             catch (Exception ex)
             {
                 clsLogWriter.writeEx(ex, this);
             }
         }
         /// <summary>
         /// Decides how much of the ULB choice the user may change. The all-ULB checkbox and its
         /// label are shown only when the session name is exactly "Administrator". Any other user
         /// is looked up in ulb_master by name. If a row matches, their ULB is preselected and the
         /// dropdown is disabled. If no row matches, the dropdown stays enabled with its default
         /// selection.
         /// </summary>
         private void LockControls()
         {
             try
             {
                 ddlULB.Enabled = true;

                 lblAllULB.Visible = false;
                 chkAllULB.Visible = false;

                 // Compares the session's name, not its role, against "Administrator".
                 if (Session["name"].ToString() == "Administrator")
                 {
                     lblAllULB.Visible = true;
                     chkAllULB.Visible = true;
                     
                 }
                 else
                 {
                     DataTable dtData = new DataTable();
                     // The name is escaped with MySqlHelper.EscapeString before being put inside
                     // the quoted literal.
                     dtData = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                     if (dtData.Rows.Count > 0)
                     {
                         // Matches by display text, so this works only if the ulb_name in the
                         // lookup row matches a dropdown item's text once trimmed.
                         System.Web.UI.WebControls.ListItem list = ddlULB.Items.FindByText(dtData.Rows[0]["ulb_name"].ToString().Trim());
                         if (list != null)
                         {
                             ddlULB.ClearSelection();
                             list.Selected = true;
                         }
                         // Disabled only when a matching ULB row exists, even if FindByText
                         // returned null and nothing was selected.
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
            
            try
            {
                // Clears the forms-authentication cookie, blanks the three session keys, then
                // abandons the session. The next request then fails the "name" check in Page_Load.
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
                {
                    // Passing false lets the page lifecycle continue instead of aborting the
                    // thread, so the catch below is not entered just because of the redirect.
                    Response.Redirect("~/default.aspx", false);
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Exports cb_plan rows for the selected ULB, or for every ULB when the administrator-only
        /// checkbox is both visible and ticked. Nothing is sent when the query returns no rows. The
        /// page then simply posts back with no file and no message.
        /// </summary>
        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable dtData = null;
            DataTable dt = null;
            int flag = 0;

            string strQry = "";

            string strMonth = "";
            if ((chkAllULB.Visible == true)&&(chkAllULB.Checked == true))
            {
                // All-ULB export groups rows by ulb_name, while btnShow_Click orders the same
                // choice by ulb_code.
                strQry = "select * from  cb_plan order by ulb_name,slno";
            }
            else
            {
                // Uses the selected item's text, since cb_plan is filtered by ulb_name rather than
                // by code.
                strQry = "select * from  cb_plan where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";
            }

            dtData = objDataTransaction.SelectDataTable(strQry);
            if (dtData.Rows.Count > 0)
            {

                ExportToExcel(dtData, flag);

            }
        }
        /// <summary>
        /// Reorders a dd/MM/yyyy-style string into yyyy/MM/dd by fixed positions: year from offset
        /// 6 (4 chars), month from 3, day from 0. Any input shorter than 10 characters throws in
        /// Substring. That exception is logged and the input is returned unchanged.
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
        /// Splits on '/', zero-pads the first two parts, and keeps only the first four characters
        /// of the third part. This drops any time portion. It then swaps the first two parts, so
        /// "M/D/YYYY hh:mm:ss" becomes "DD/MM/YYYY". Input with fewer than three parts, or a third
        /// part under four characters, throws. The original string is then returned without
        /// logging.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strConvertedDateTime = strDateTime.ToString();
            try
            {
                string[] strTempDate = strConvertedDateTime.Split('/');
                if (strTempDate[0].Length == 1)
                {
                    strTempDate[0] = "0" + strTempDate[0];
                }
                if (strTempDate[1].Length == 1)
                {
                    strTempDate[1] = "0" + strTempDate[1];
                }
                strTempDate[2] = strTempDate[2].Substring(0, 4);
                strConvertedDateTime = strTempDate[1] + "/" + strTempDate[0] + "/" + strTempDate[2];
                return strConvertedDateTime;
            }
            catch (Exception ex)
            {
                return strConvertedDateTime;
            }
        }

        /// <summary>
        /// Same parsing as LocalDateTime, but it outputs "YYYY-first-second" with dashes. A
        /// "M/D/YYYY ..." value becomes "YYYY-MM-DD", the form MySQL accepts for dates. Malformed
        /// input falls back to the original string.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strConvertedDateTime = strDateTime.ToString();
            try
            {
                string[] strTempDate = strConvertedDateTime.Split('/');
                if (strTempDate[0].Length == 1)
                {
                    strTempDate[0] = "0" + strTempDate[0];
                }
                if (strTempDate[1].Length == 1)
                {
                    strTempDate[1] = "0" + strTempDate[1];
                }
                strTempDate[2] = strTempDate[2].Substring(0, 4);
                strConvertedDateTime = strTempDate[2] + "-" + strTempDate[0] + "-" + strTempDate[1];
                return strConvertedDateTime;
            }
            catch (Exception ex)
            {
                return strConvertedDateTime;
            }
        }
        /// <summary>
        /// Appends one HtmlTableRow per cb_plan row to tableReport. It uses the same ULB filter as
        /// the export, and shows an alert when the query returns nothing.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            DataTable dt=null;
            HtmlTableRow htmlTR;
            HtmlTableCell htmlTC;
            int flag=0;
            string strQry = "";
            try
            {
                if ((chkAllULB.Visible == true) && (chkAllULB.Checked == true))
                {
                    strQry = "select * from cb_plan order by ulb_code,slno";
                }
                else
                {
                    strQry = "select * from cb_plan where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";
                }

                dt = objDataTransaction.SelectDataTable(strQry);
                if (dt.Rows.Count > 0)
                {
                    flag = 0;

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        htmlTR = new HtmlTableRow();

                        // flag toggles after every row, so rows at index 1, 3, 5 and so on get the
                        // "active-row" class, giving striped rows.
                        if (flag == 1)
                        {
                            htmlTR.Attributes.Add("class", "active-row");
                        }

                        // Skips the first two columns and the last three. For a 12-column table
                        // this renders indices 2 through 8, which is seven cells per row.
                        for (int j = 2; j < (dt.Columns.Count - 3); j++)
                        {
                            htmlTC = new HtmlTableCell();
                            // DBNull values leave the cell empty, but the cell is still added so
                            // columns stay aligned.
                            if (dt.Rows[i][j] != DBNull.Value)
                            {
                                htmlTC.InnerText = dt.Rows[i][j].ToString();
                            }
                            htmlTR.Cells.Add(htmlTC);
                        }
                        tableReport.Rows.Add(htmlTR);
                        if (flag == 0)
                        {
                            flag = 1;
                        }
                        else
                        {
                            flag = 0;
                        }

                    }
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('No Recor exist')", true);
                }


            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Builds a single-sheet workbook with a merged title in row 1, blank row 2, headings in
        /// row 3 and data from row 4. The package is written straight into the HTTP response.
        /// intTableFlag is accepted but not read. Any exception, including a failed number parse,
        /// is logged and no file is sent.
        /// </summary>
        public void ExportToExcel(DataTable dtExelData, int intTableFlag)
        {
            try
            {
                using (ExcelPackage excelPackage = new ExcelPackage())
                {
                    ExcelWorksheet excelWorksheet;

                    excelWorksheet = excelPackage.Workbook.Worksheets.Add("Capacity Building-Report");

                    //---------by performing date time changes-----

                    DateTimeOffset indianTime =
                    TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow,
                     TimeZoneInfo.FindSystemTimeZoneById("India Standard Time"));

                    // Formats current India Standard Time as "dd/MM/yyyy HH:mm:ss". The
                    // fixed-length date part makes the two substrings below predictable.
                    string strDateTime = indianTime.ToString("dd/MM/yyyy HH:mm:ss");

                    // Substring(10) keeps the time with its leading space, for example "
                    // 14:05:09".
                    string strCurrDate = strDateTime.Trim().Substring(10);

                    // The first ten characters are the dd/MM/yyyy date.
                    strDateTime = strDateTime.Trim().Substring(0, 10);
                    //--------------------------------

                    int i = 1, j = 1;
                    #region "Column Headers and its styling"
                    excelWorksheet.Cells[i, j].Value = "Capacity Building / Orientation Programme Template";

                    // Merges A1:G1 so the title spans the same seven columns as the headings in
                    // row 3.
                    using (ExcelRange excelRangeHeading = excelWorksheet.Cells[i, j, i, 7])
                    {
                        {
                            excelRangeHeading.Style.Font.Bold = true;
                            excelRangeHeading.Merge = true;
                            excelRangeHeading.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            excelRangeHeading.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            excelRangeHeading.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));
                            excelRangeHeading.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            excelRangeHeading.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            excelRangeHeading.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            excelRangeHeading.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            excelRangeHeading.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            excelRangeHeading.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            excelRangeHeading.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            excelRangeHeading.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                        }
                    }
                    // i becomes 2 here and 4 after the later +2, so data starts on row 4 and row 2
                    // stays blank.
                    i = i + 1;

                    excelWorksheet.Cells[3, 1].Value = "ULB";
                    excelWorksheet.Cells[3, 2].Value = "Date";
                    excelWorksheet.Cells[3, 3].Value = "Ward No.";
                    excelWorksheet.Cells[3, 4].Value = "Category of Stakeholders";
                    excelWorksheet.Cells[3, 5].Value = "Total number of participants to be trained / oriented";
                    excelWorksheet.Cells[3, 6].Value = "Number of meetings / trainings to be conducted (Maximum 40 persons per meeting)";
                    excelWorksheet.Cells[3, 7].Value = "Remarks";

                    using (ExcelRange excelRange = excelWorksheet.Cells[3, j, 3, 7])
                    {
                        {
                            excelRange.Style.Font.Bold = true;
                            excelRange.Style.WrapText = true;
                            excelRange.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            excelRange.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            excelRange.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            excelRange.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(129, 213, 251));
                            excelRange.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            excelRange.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            excelRange.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            excelRange.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            excelRange.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            excelRange.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            excelRange.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            excelRange.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                        }
                    }
                    i=i+2;
                    for (int k = 0; k < dtExelData.Rows.Count; k++)
                    {
                        j = 1;
                        // Walks the same source window as btnShow_Click (index 2 to Count-4),
                        // writing to sheet columns 1 onward. The seven headings line up only when
                        // the window yields seven columns.
                        for (int m = 2; m < (dtExelData.Columns.Count - 3); m++)
                        {
                            // Source column 3 is treated as a date and reformatted through
                            // clsContant.convertDate before writing.
                            if (m == 3)
                            {
                                if (dtExelData.Rows[k][m] != DBNull.Value)
                                {
                                    excelWorksheet.Cells[i, j].Value = clsContant.convertDate(dtExelData.Rows[k][m].ToString());
                                }
                            }
                            else
                            {
                                // Columns 4, 6 and 7 are written as integers so the spreadsheet
                                // sees numbers. A non-integer value throws FormatException, which
                                // aborts the whole export into the catch.
                                if ((m== 4)||(m == 6)||(m == 7))
                                {
                                    if (dtExelData.Rows[k][m] != DBNull.Value)
                                    {
                                        excelWorksheet.Cells[i, j].Value = Int32.Parse(dtExelData.Rows[k][m].ToString());
                                    }
                                }
                                else
                                {
                                    if (dtExelData.Rows[k][m] != DBNull.Value)
                                    {
                                        excelWorksheet.Cells[i, j].Value = dtExelData.Rows[k][m].ToString();
                                    }
                                }
                               
                            }
                            // j advances even for null cells, which stay blank, so later values
                            // keep their column.
                            j = j + 1;
                        }
                        i = i + 1;
                    }
                    #endregion
                    // After the loop, i is one past the last data row, so i-1 is the last data
                    // row. With one data row this range is A4:G4.
                    using (ExcelRange excelRangeStd = excelWorksheet.Cells[4, 1, (i - 1), 7])
                    {
                        {

                            excelRangeStd.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            excelRangeStd.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            excelRangeStd.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            excelRangeStd.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            excelRangeStd.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            excelRangeStd.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            excelRangeStd.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            excelRangeStd.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                            excelRangeStd.Style.WrapText = true;
                            excelRangeStd.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            excelRangeStd.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        }
                    }
                    //---for Styling...
                    ExcelRange excelRangeFont = excelWorksheet.Cells[1, 1, i, 7];
                    // The font range runs to row i, one row past the data, and applies Times New
                    // Roman 12 across the title, headings and data.
                    ExcelFont excelFont = excelRangeFont.Style.Font;
                    excelFont.SetFromFont(new Font("Times New Roman", 12));

                    excelWorksheet.Protection.IsProtected = false;
                    excelWorksheet.Protection.AllowSelectLockedCells = false;

                    //-----------------------------

                    Response.Clear();
                    // The file name always uses the dropdown's selected text, including when the
                    // all-ULB export was chosen.
                    Response.AddHeader("content-disposition", "attachment;  filename=" + ddlULB.SelectedItem.Text + "_Capacity Building Plan.xlsx");
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    // GetAsByteArray serialises the package before the using block disposes it.
                    // Response.End then stops further page output from being appended to the file.
                    Response.BinaryWrite(excelPackage.GetAsByteArray());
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

    }
}
