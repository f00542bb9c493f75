/*
 * Lets a signed-in user view and export the enumeration_plan rows for one ULB, or for every ULB
 * when the all-ULB checkbox is shown and ticked. Page_Load sends users without a session name to
 * the login page, opens the database connections, and on first load fills the ULB dropdown and
 * then locks it to the user's own ULB. btnShow_Click renders the selected rows as an HTML table,
 * and btnExprotExcel_Click runs the same kind of query and hands the DataTable to ExportToExcel,
 * which streams an EPPlus workbook as a download. Both buttons skip the first two and last two
 * columns of the query result.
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
using System.Data.SqlClient;
using System.Drawing;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace sybevan
{
    public partial class reporteh : System.Web.UI.Page
    {
        /// <summary>
        /// One data-access object per page instance; Page_Load calls createDbConnections on it on
        /// every request, before any handler runs a query.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        public string strCurVaccin = "";
        public string strCurCode = "";
        private int intFlag = 0;
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect with endResponse true stops the request here, so the
            // Session["name"].ToString() calls below only run for a signed-in user.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }

            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();

            if (!IsPostBack)
            {
                // Resets the static counter on clsContant on the first load of this page.
                clsContant.intTempSlNo = 1;
                // LoadULB must run before LockControls, because LockControls looks up the user's
                // ULB among the dropdown items that LoadULB has just added.
                LoadULB();
                LockControls();

                switch (Session["role"].ToString())
                {
                    case "Administrator":
                        break;

                    case "CVC":
                        break;

                    case "ULBUPHC":
                        break;

                    case "ULB":
                        break;

                    case "CVCDISTRICT":
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Doubles each backslash and each single quote so a value can sit inside a quoted SQL
        /// literal. A null input comes back as null.
        /// </summary>
        private static string EscapeSqlValue(string strValue)
        {
            if (strValue == null)
            {
                return strValue;
            }
            return strValue.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Fills ddlULB with ulb_name as the visible text and ulb_code as the item value, in name
        /// order, and selects the first item.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<System.Web.UI.WebControls.ListItem> listItems = new List<System.Web.UI.WebControls.ListItem>();

                // On an empty result the existing items are left as they are, because Clear only
                // runs when rows exist.
                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        listItems.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                    }

                    ddlULB.Items.AddRange(listItems.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Shows the all-ULB checkbox only when the session name is exactly "Administrator". For
        /// any other user, a ulb_master row whose ulb_name equals the trimmed session name is
        /// looked up; if found, that ULB is selected and the dropdown is disabled.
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
                }
                else
                {
                    // The session name is treated as a ULB name here, so a user whose name matches
                    // no ULB keeps an enabled dropdown on its first item.
                    DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + EscapeSqlValue(Session["name"].ToString().Trim()) + "'");

                    if (dt.Rows.Count > 0)
                    {
                        // FindByText compares the trimmed database name with the item text, so a
                        // match depends on the dropdown text having no extra spaces.
                        System.Web.UI.WebControls.ListItem listItem = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                        if (listItem != null)
                        {
                            ddlULB.ClearSelection();
                            listItem.Selected = true;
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
        /// Signs out of forms authentication, nulls the three session keys, abandons the session
        /// and returns to the login page.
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
                // endResponse false lets the rest of the page lifecycle run after the redirect
                // header is set.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Queries the rows for the chosen scope and exports them only when at least one row
        /// exists; an empty result produces no download and no message.
        /// </summary>
        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable dt = null;
            int intTableFlag = 0;

            string strSQL = "";

            // Visible is checked as well as Checked, so the all-ULB query is reached only when
            // LockControls has shown the checkbox.
            if (chkAllULB.Visible == true && chkAllULB.Checked)
            {
                strSQL = "select * from  enumeration_plan order by ulb_name,slno";
            }
            else
            {
                // The filter uses the selected item's text (the ULB name), not its value (the
                // code).
                strSQL = "select * from  enumeration_plan where ulb_name='" + EscapeSqlValue(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";
            }

            dt = objDataTransaction.SelectDataTable(strSQL);
            if (dt.Rows.Count > 0)
            {
                ExportToExcel(dt, intTableFlag);
            }
        }

        /// <summary>
        /// Rebuilds a string by character position, assuming a "dd?mm?yyyy" layout: characters 6-9,
        /// then 3-4, then 0-1, giving "yyyy/mm/dd". Input shorter than 10 characters or null raises
        /// an exception that is logged, and the input is returned unchanged.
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
        /// Splits on '/', left-pads the first two parts to two digits and keeps only the first four
        /// characters of the third part, which drops any trailing time. It returns the first two
        /// parts swapped, e.g. "p/qq/yyyy 00:00:00" becomes "qq/0p/yyyy".
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strWorkDateTime;
            // ToString runs outside the try, so a null argument throws to the caller instead of
            // being returned.
            strWorkDateTime = strDateTime.ToString();
            try
            {
                string[] strWorkDate = strWorkDateTime.Split('/');
                if (strWorkDate[0].Length == 1)
                {
                    strWorkDate[0] = "0" + strWorkDate[0];
                }
                if (strWorkDate[1].Length == 1)
                {
                    strWorkDate[1] = "0" + strWorkDate[1];
                }
                // Substring(0, 4) throws when the third part has fewer than four characters; the
                // catch then returns the original string.
                strWorkDate[2] = strWorkDate[2].Substring(0, 4);
                strWorkDateTime = strWorkDate[1] + "/" + strWorkDate[0] + "/" + strWorkDate[2];
                return strWorkDateTime;
            }
            catch (Exception)
            {
                return strWorkDateTime;
            }
        }

        /// <summary>
        /// Uses the same splitting and padding as LocalDateTime, but joins the parts as
        /// third-first-second with dashes, e.g. "p/qq/yyyy 00:00:00" becomes "yyyy-0p-qq". Input
        /// with fewer than three '/' parts is returned unchanged through the catch.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strWorkDateTime;
            strWorkDateTime = strDateTime.ToString();
            try
            {
                string[] strWorkDate = strWorkDateTime.Split('/');
                if (strWorkDate[0].Length == 1)
                {
                    strWorkDate[0] = "0" + strWorkDate[0];
                }
                if (strWorkDate[1].Length == 1)
                {
                    strWorkDate[1] = "0" + strWorkDate[1];
                }
                strWorkDate[2] = strWorkDate[2].Substring(0, 4);
                strWorkDateTime = strWorkDate[2] + "-" + strWorkDate[0] + "-" + strWorkDate[1];
                return strWorkDateTime;
            }
            catch (Exception)
            {
                return strWorkDateTime;
            }
        }


        /// <summary>
        /// Appends one HtmlTableRow per result row to tableReport, or shows a browser alert when
        /// the query returns nothing.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            try
            {
                string strSQL = "";

                // All-ULB output here is ordered by ulb_code, while the Excel export orders by
                // ulb_name.
                if (chkAllULB.Visible == true && chkAllULB.Checked)
                {
                    strSQL = "select * from enumeration_plan order by ulb_code,slno";
                }
                else {
                    // ListItem.ToString returns the item text, so this filters by ULB name just
                    // like the export.
                    strSQL = "select * from enumeration_plan where ulb_name='" + EscapeSqlValue(ddlULB.SelectedItem.ToString().Trim())
                      + "' order by slno";
                }

                DataTable dtbl = objDataTransaction.SelectDataTable(strSQL);
                if (dtbl.Rows.Count > 0)
                {

                    // Alternates 0 and 1 per row, so the second, fourth and later even-numbered
                    // rows get the "active-row" class for striping.
                    int strTR = 0;
                    for (int i = 0; i < dtbl.Rows.Count; i++)
                    {
                        HtmlTableRow r = new HtmlTableRow();
                        if (strTR == 1)
                        {
                            r.Attributes.Add("class", "active-row");
                        }
                        // Columns 0-1 and the last two columns are skipped. For example, a
                        // 15-column result gives cells from indexes 2 to 12, which is 11 cells.
                        for (int j = 2; j < dtbl.Columns.Count - 2; j++)
                        {

                            HtmlTableCell c = new HtmlTableCell();
                            // A DBNull value leaves an empty cell, so every row keeps the same
                            // number of cells.
                            if (dtbl.Rows[i][j] != System.DBNull.Value)
                            {
                                c.InnerText = dtbl.Rows[i][j].ToString();
                            }

                            r.Cells.Add(c);

                        }

                        tableReport.Rows.Add(r);

                        if (strTR == 0)
                        {
                            strTR = 1;
                        }
                        else
                        {
                            strTR = 0;
                        }


                    }
                }
                else {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('No Recor exist')", true);
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }


        /// <summary>
        /// Row 1 holds a merged, shaded title across columns 1-11, row 3 holds the eleven header
        /// labels, and data starts at row 4. The intTableFlag argument is not read.
        /// </summary>
        public void ExportToExcel(System.Data.DataTable dtExelData, int intTableFlag)
        {
            try
            {
                using (ExcelPackage pck = new ExcelPackage())
                {

                    //Create the worksheet
                    ExcelWorksheet ws = pck.Workbook.Worksheets.Add("Details of Enumeration of Households-Report");
                    // The current time is taken in India Standard Time and formatted as
                    // "dd/MM/yyyy HH:mm:ss". Substring(10) keeps the space plus the time part, and
                    // Substring(0, 10) keeps the date part.
                    TimeZoneInfo cstZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    string strCurrentDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, cstZone).ToString("dd/MM/yyyy HH:mm:ss");
                    string strCurrentTime = strCurrentDate.Trim().Substring(10);
                    strCurrentDate = strCurrentDate.Trim().Substring(0, 10);

                    int rowIndex = 1;
                    int colIndex = 1;

                    ws.Cells[rowIndex, colIndex].Value = "Details of Enumeration of Households";
                    // The title range is merged before styling, so fill and borders apply to the
                    // merged area.
                    using (var cell1 = ws.Cells[rowIndex, colIndex, rowIndex, 11])
                    {
                        cell1.Style.Font.Bold = true;
                        cell1.Merge = true;
                        cell1.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;

                        cell1.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        cell1.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));
                        cell1.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                        cell1.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                        cell1.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                        cell1.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                        cell1.Style.Border.Top.Color.SetColor(Color.Black);
                        cell1.Style.Border.Bottom.Color.SetColor(Color.Black);
                        cell1.Style.Border.Left.Color.SetColor(Color.Black);
                        cell1.Style.Border.Right.Color.SetColor(Color.Black);
                    }



                    // rowIndex becomes 2 here, and row 2 stays empty; the header row is written at
                    // the fixed row 3.
                    rowIndex++;

                    ws.Cells[3, 1].Value = "ULB";
                    ws.Cells[3, 2].Value = "Date";
                    ws.Cells[3, 3].Value = "Ward No.";
                    ws.Cells[3, 4].Value = "Name of the occupant of Household/Commercial/Establishment";
                    ws.Cells[3, 5].Value = "Type of occupant";
                    ws.Cells[3, 6].Value = "Owner/Tenant";
                    ws.Cells[3, 7].Value = "Address/Location";
                    ws.Cells[3, 8].Value = "Mobile No.";
                    ws.Cells[3, 9].Value = "No. of the Existing Persons";
                    ws.Cells[3, 10].Value = "Name of the Assigned Nirmal Bandhu (if any)";
                    ws.Cells[3, 11].Value = "Household Bins provided or not";


                    using (var cell1 = ws.Cells[3, colIndex, 3, 11])
                    {
                        cell1.Style.Font.Bold = true;
                        cell1.Style.WrapText = true;
                        cell1.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        cell1.Style.VerticalAlignment = ExcelVerticalAlignment.Top;
                        cell1.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        cell1.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(129, 213, 251));
                        cell1.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                        cell1.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                        cell1.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                        cell1.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                        cell1.Style.Border.Top.Color.SetColor(Color.Black);
                        cell1.Style.Border.Bottom.Color.SetColor(Color.Black);
                        cell1.Style.Border.Left.Color.SetColor(Color.Black);
                        cell1.Style.Border.Right.Color.SetColor(Color.Black);
                    }

                    // 2 + 2 = 4, so the first data row lands just below the header at row 3.
                    rowIndex = rowIndex + 2;
                    for (int i = 0; i < dtExelData.Rows.Count; i++)
                    {
                        colIndex = 1;
                        // Uses the same column window as btnShow_Click. The DataTable index j maps
                        // to Excel column j - 1, so j 3 goes to "Date" and j 4 goes to "Ward No.".
                        for (int j = 2; j < dtExelData.Columns.Count - 2; j++)

                        {
                            if (j == 3)
                            {
                                if (dtExelData.Rows[i][j] != System.DBNull.Value)
                                {
                                    // The date column goes through clsContant.convertDate instead
                                    // of being written as raw text.
                                    ws.Cells[rowIndex, colIndex].Value = clsContant.convertDate(dtExelData.Rows[i][j].ToString());
                                }
                            }
                            else if (j == 4)
                            {
                                if (dtExelData.Rows[i][j] != System.DBNull.Value)
                                {
                                    // Ward numbers are written as integers. A non-numeric value
                                    // makes int.Parse throw, which goes to the outer catch and is
                                    // logged, and no file is sent.
                                    ws.Cells[rowIndex, colIndex].Value = int.Parse(dtExelData.Rows[i][j].ToString());
                                }
                            }
                            else {
                                if (dtExelData.Rows[i][j] != System.DBNull.Value)
                                {
                                    ws.Cells[rowIndex, colIndex].Value = dtExelData.Rows[i][j].ToString();
                                }
                            }
                            colIndex++;
                        }

                        rowIndex++;
                    }

                    // After the loop rowIndex is 4 + row count, so rowIndex - 1 is the last data
                    // row.
                    using (var cell1 = ws.Cells[4, 1, rowIndex - 1, 11])
                    {
                        cell1.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                        cell1.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                        cell1.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                        cell1.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                        cell1.Style.Border.Top.Color.SetColor(Color.Black);
                        cell1.Style.Border.Bottom.Color.SetColor(Color.Black);
                        cell1.Style.Border.Left.Color.SetColor(Color.Black);
                        cell1.Style.Border.Right.Color.SetColor(Color.Black);
                        cell1.Style.WrapText = true;
                        cell1.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        cell1.Style.VerticalAlignment = ExcelVerticalAlignment.Top;
                    }

                      

                    //format the excel
                    ExcelRange col = ws.Cells[1, 1, rowIndex, 11];
                    // The font is applied to rows 1 through rowIndex, which reaches one row past
                    // the last data row.
                    var font = col.Style.Font;
                    font.SetFromFont(new Font("Times New Roman", 12));


                    ws.Protection.IsProtected = false;
                    ws.Protection.AllowSelectLockedCells = false;

                    Response.Clear();
                    // The file name always uses the dropdown's selected ULB text, even when the
                    // all-ULB option produced the data.
                    Response.AddHeader("content-disposition", "attachment;  filename=" + ddlULB.SelectedItem.Text + "_Details of Enumeration of Households" + ".xlsx");
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    // The whole workbook is built in memory by GetAsByteArray and written in one
                    // call; Response.End then ends the response.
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
    }
}
