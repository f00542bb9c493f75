/*
 * Lets a logged-in user pick one ULB, or all ULBs when that option is shown, and download that
 * ULB's house-to-house collection scale-up plan rows as an .xlsx workbook. Page_Load checks the
 * session and opens the database connections on every request. On the first load it fills the ULB
 * dropdown and then may fix it to the user's own ULB. The export button builds a query from the
 * dropdown or the all-ULB checkbox, and ExportToExcel writes a title, headings and data rows with
 * OfficeOpenXml, then streams the file as the response. The date helpers rearrange slash-separated
 * date strings.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace sybevan
{
    public partial class reportscaleupplanhtohcollection : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";

        public string strGpId = "";
        public string strFileNm = "";
        public string strChildId = "";
        public string strChldCatg = "";

        public string strCategory = "";
        public string strChildNew = "";

        private int intFlag = 0;
        /// <summary>
        /// One data-access object per page instance; every query below runs through it, so
        /// createDbConnections in Page_Load must run before any query is issued.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

        protected void Page_Load(object sender, EventArgs e)
        {
            // With no "name" in session the user is sent to the login page, and the redirect ends
            // the request before any database work or control access.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
                return;
            }
            objDataTransaction.createDbConnections();

            lblUser.Text = Session["name"].ToString();

            // Dropdown filling and locking run only on the first GET; on postbacks the dropdown
            // keeps its items and selection from view state, which the export button relies on.
            if (!IsPostBack)
            {
                clsContant.intTempSlNo = 1;
                // LoadULB must come before LockControls, because LockControls looks up the user's
                // ULB among the dropdown items by text.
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

        #region Button and Dropdown Events

        /// <summary>
        /// Fills ddlULB with every ULB row ordered by name, showing ulb_name and carrying ulb_code
        /// as the value, and selects the first entry.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dtUlbs = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");

                List<ListItem> ulbList = new List<ListItem>();

                // With no ULB rows the dropdown is not cleared and keeps whatever items it already
                // had.
                if (dtUlbs.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtUlbs.Rows.Count; i++)
                    {
                        ulbList.Add(new ListItem(dtUlbs.Rows[i]["ulb_name"].ToString(), dtUlbs.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(ulbList.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Sets who may choose the ULB: by default the dropdown is open and the all-ULB checkbox is
        /// hidden.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                lblAllULB.Visible = false;
                chkAllULB.Visible = false;

                // The test is on the session's user name, not its role; only the name
                // "Administrator" gets the all-ULB checkbox, and the dropdown stays free for that
                // user.
                if (Session["name"].ToString() == "Administrator")
                {
                    lblAllULB.Visible = true;
                    chkAllULB.Visible = true;
                    return;
                }

                // A user whose name equals a ulb_name is tied to that ULB; for example name
                // "Alpha" finds the "Alpha" row, selects "Alpha" in the list and disables the list
                // so the export is limited to it.
                DataTable dtUsers = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + EscapeSqlValue(Session["name"].ToString().Trim()) + "'");

                if (dtUsers.Rows.Count > 0)
                {
                    ListItem li = ddlULB.Items.FindByText(dtUsers.Rows[0]["ulb_name"].ToString().Trim());
                    if (li != null)
                    {
                        ddlULB.ClearSelection();
                        li.Selected = true;
                    }
                    ddlULB.Enabled = false;
                }
                else
                {
                    // A user whose name matches no ULB keeps an enabled dropdown with the first
                    // ULB selected.
                    return;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Makes a value usable inside a single-quoted SQL literal by doubling backslashes and then
        /// single quotes; for example O'Neil becomes O''Neil and a\b becomes a\\b.
        /// </summary>
        private static string EscapeSqlValue(string strValue)
        {
            return strValue.Replace("\\", "\\\\").Replace("'", "''");
        }

        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // Signs the forms ticket out and clears the session keys this page reads before
                // abandoning the session, so a later request fails the Page_Load check.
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
                // Passing false lets the rest of the page lifecycle finish instead of ending the
                // response at once.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable dtReport = null;

            int intTableFlag = 0;

            string strQry = "";

            // Both conditions are needed: the checkbox is only visible for the Administrator name,
            // so a checked but hidden box cannot widen the export to every ULB.
            if (chkAllULB.Visible == true && chkAllULB.Checked == true)
            {
                strQry = "select * from scaleup_plan_htohcollection order by ulb_code,slno";
            }
            else
            {
                // Filters by the dropdown's display text, not its ulb_code value, and orders by
                // slno so rows keep their plan order within the ULB.
                strQry = "select * from  scaleup_plan_htohcollection where ulb_name='" + EscapeSqlValue((ddlULB.SelectedItem.Text).Trim()) + "' order by slno";
            }

            dtReport = objDataTransaction.SelectDataTable(strQry);

            // With no matching rows nothing is written to the response and the page simply renders
            // again.
            if (dtReport.Rows.Count > 0)
            {
                ExportToExcel(dtReport, intTableFlag);
            }

        }
        #endregion

        /// <summary>
        /// Rebuilds a string laid out as dd/MM/yyyy from fixed positions into yyyy/MM/dd, e.g.
        /// "25/12/2020" becomes "2020/12/25"; a string shorter than ten characters throws inside
        /// the try, is logged and is returned unchanged.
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
        /// of the third part to drop any time, then swaps the first two parts: "3/7/2020 10:00:00"
        /// gives "07/03/2020".
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string des = strDateTime.ToString();

            try
            {
                string[] strDate;
                strDate = des.Split('/');

                if (strDate[0].Length == 1)
                {
                    strDate[0] = "0" + strDate[0];
                }

                if (strDate[1].Length == 1)
                {
                    strDate[1] = "0" + strDate[1];
                }

                strDate[2] = strDate[2].Substring(0, 4);

                des = strDate[1] + "/" + strDate[0] + "/" + strDate[2];
                return des;
            }
            catch (Exception)
            {
                // Fewer than three parts, or a third part shorter than four characters, lands here
                // and the original text is returned.
                return des;
            }
        }

        /// <summary>
        /// Uses the same split and padding as LocalDateTime but outputs part3-part1-part2, so
        /// "3/7/2020 10:00:00" gives "2020-03-07".
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string des = strDateTime.ToString();

            try
            {
                string[] strDate;
                strDate = des.Split('/');

                if (strDate[0].Length == 1)
                {
                    strDate[0] = "0" + strDate[0];
                }

                if (strDate[1].Length == 1)
                {
                    strDate[1] = "0" + strDate[1];
                }

                strDate[2] = strDate[2].Substring(0, 4);

                des = strDate[2] + "-" + strDate[0] + "-" + strDate[1];

                return des;
            }
            catch (Exception)
            {
                return des;
            }
        }

        #region ReportShows

        protected void btnShow_Click(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        #endregion

        #region ExportToExcel
        /// <summary>
        /// Builds one worksheet laid out as row 1 title, row 2 headings, data rows from row 3, then
        /// sends it as the whole HTTP response; intTableFlag does not change the layout.
        /// </summary>
        public void ExportToExcel(DataTable dtExelData, int intTableFlag)
        {
            try
            {
                using (ExcelPackage pck = new ExcelPackage())
                {
                    ExcelWorksheet ws = pck.Workbook.Worksheets.Add("Scale Up Plan - House to House Collection");

                    TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");

                    // The timestamp is taken in India Standard Time whatever the server's own zone
                    // is; the lookup throws if that zone id is not installed, and the catch below
                    // logs it.
                    string strDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy HH:mm:ss");
                    // 06/07/2017  15:47:49
                    string strTime = strDate.Trim().Substring(10);
                    // The format puts the date in the first ten characters, so strTime keeps
                    // everything after it, including the leading space.
                    strDate = strDate.Trim().Substring(0, 10);

                    int i, j, k;

                    int intRow = 1, intCol = 1;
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
                        ws.Cells[intRow, intCol].Value = "Scale Up Plan - House To House Collection";
                        // The title is merged across columns 1 to 9, the same width as the nine
                        // headings and data columns.
                        using (ExcelRange Rng = ws.Cells[intRow, intCol, intRow, 9])
                        {
                            Rng.Style.Font.Bold = true;
                            Rng.Merge = true;
                            Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            Rng.Style.Fill.PatternType = ExcelFillStyle.Solid;                      //Set Pattern for the background to Solid
                            Rng.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));   //Setting Excel Sheet Back Color
                            Rng.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            Rng.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            Rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            Rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            Rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                        }

                        intRow = intRow + 1;
                       
                        ws.Cells[intRow, 1].Value = "ULB";
                        ws.Cells[intRow, 2].Value = "Month";
                        ws.Cells[intRow, 3].Value = "Year";
                        ws.Cells[intRow, 4].Value = "Ward No";
                        ws.Cells[intRow, 5].Value = "Total Household of the Ward";
                        ws.Cells[intRow, 6].Value = "100% Door to Door Collection of waste - Household covered - For the Month";
                        ws.Cells[intRow, 7].Value = "100% Door to Door Collection of waste - Household covered - Cumulative";
                        ws.Cells[intRow, 8].Value = "100% Collection of segregated waste - Household covered - For the Month";
                        ws.Cells[intRow, 9].Value = "100% Collection of segregated waste - Household covered - Cumulative";

                        using (ExcelRange Rng = ws.Cells[intRow, 1, intRow, 9])
                        {
                            Rng.Style.Font.Bold = true;
                            Rng.Style.WrapText = true;
                            Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            Rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            Rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            Rng.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(133, 255, 174));
                            Rng.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            Rng.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            Rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            Rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            Rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                        }

                        intRow = intRow + 1;

                        // Remembers the first data row so the border block below covers exactly
                        // the written data rows.
                        int iRowNo = intRow;

                        for (i = 0; i < dtExelData.Rows.Count; i++)
                        {
                            intCol = 1;
                            // The first two and the last two table columns are skipped, so the
                            // query must return nine report columns between them in heading order;
                            // for example a 13-column table gives j = 2..10, nine values into
                            // sheet columns 1..9.
                            for (j = 2; j < dtExelData.Columns.Count - 2; j++)
                            {
                                // A null cell stays blank, but intCol still advances below so
                                // later values stay under their headings.
                                if (dtExelData.Rows[i][j] != System.DBNull.Value)
                                {
                                    // The type is matched by its short name, so only String,
                                    // Date/DateTime, Integer/Int32/Int64 and Double get special
                                    // handling. Any other type, including Decimal, falls
                                    // through and is written as text.
                                    if ((dtExelData.Columns[j].DataType).Name.ToString() == "String")
                                    {
                                        ws.Cells[intRow, intCol].Value = dtExelData.Rows[i][j].ToString();
                                    }
                                    else if ((dtExelData.Columns[j].DataType).Name.ToString() == "Date" || (dtExelData.Columns[j].DataType).Name.ToString() == "DateTime")
                                    {
                                        ws.Cells[intRow, intCol].Value = clsContant.convertDate(dtExelData.Rows[i][j].ToString());
                                    }
                                    else if ((dtExelData.Columns[j].DataType).Name.ToString() == "Integer" || (dtExelData.Columns[j].DataType).Name.ToString() == "Int32" || (dtExelData.Columns[j].DataType).Name.ToString() == "Int64")
                                    {
                                        // Parsing the cell's text as long gives one numeric path
                                        // for both 32- and 64-bit columns, so Excel stores a
                                        // number rather than text.
                                        ws.Cells[intRow, intCol].Value = long.Parse(dtExelData.Rows[i][j].ToString());
                                    }
                                    else if ((dtExelData.Columns[j].DataType).Name.ToString() == "Double")
                                    {
                                        ws.Cells[intRow, intCol].Value = double.Parse(dtExelData.Rows[i][j].ToString());
                                    }
                                    else
                                    {
                                        ws.Cells[intRow, intCol].Value = dtExelData.Rows[i][j].ToString();
                                    }
                                }
                                intCol = intCol + 1;
                            }
                            intRow = intRow + 1;
                        }
                        // intRow is now one past the last data row, so intRow - 1 is the last
                        // written row; with three data rows this covers rows 3 to 5.
                        using (ExcelRange Rng = ws.Cells[iRowNo, 1, intRow - 1, 9])
                        {
                            Rng.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            Rng.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            Rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            Rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            Rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);

                            Rng.Style.WrapText = true;
                            Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            Rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        }
                    }
                    // This range runs to intRow, which is one row below the data, so that empty
                    // row also gets the font.
                    ExcelRange objRange = ws.Cells[1, 1, intRow, 9];
                    objRange.Style.Font.SetFromFont(new Font("Times New Roman", 12));

                    ws.Protection.IsProtected = false;
                    ws.Protection.AllowSelectLockedCells = false;

                    // Clearing first drops any page markup already buffered, so the response body
                    // holds only the workbook bytes.
                    Response.Clear();

                    // Uses the same checkbox test as the export query, so the file name agrees
                    // with the rows exported; one ULB "Alpha" gives "Alpha_Scalup Plan-House To
                    // House Collection-Report.xlsx".
                    if (chkAllULB.Visible == true && chkAllULB.Checked == true)
                    {
                        Response.AddHeader("content-disposition", "attachment;  filename=All ULB" + "_" + "Scalup Plan-House To House Collection" + "-" + "Report" + ".xlsx");
                    }
                    else
                    {
                        Response.AddHeader("content-disposition", "attachment;  filename=" + ddlULB.SelectedItem.Text + "_" + "Scalup Plan-House To House Collection" + "-" + "Report" + ".xlsx");
                    }

                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.BinaryWrite(pck.GetAsByteArray());
                    // Ends the response so no page markup follows the binary workbook.
                    Response.End();
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        #endregion


        protected void setCalculation(object sender, EventArgs e)
        {
        }
    }
}
