/*
 * Lets a logged-in user pick a ULB and a date range, reads the daily legacy-waste rows from
 * scaleup_plan_legacywst_dtl, and either renders them into the tableReport HTML table or streams
 * them as an .xlsx download. Both outputs walk the rows by fixed column index. For each row they
 * call CalculateTarget, which reads the matching master row and sums inert quantities to get a
 * per-day target. CalculatePercentage then compares the row's processed quantity to that target,
 * and the result is banded at 80 and 99. ASP.NET runs Page_Load before the click handlers, so the
 * connections it opens on objDataTransaction are ready for every query. On first load the ULB list
 * is filled before LockControls narrows it, and that order matters because LockControls searches
 * the list's items.
 */
namespace sybevan
{
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Collections.Generic;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using OfficeOpenXml;
    using OfficeOpenXml.Style;
    using System.Drawing;
    using MySql.Data.MySqlClient;

    public partial class reportscaleupplanlegacywaste_dtl : System.Web.UI.Page
    {
        public String strGpId;
        public String strFileNm;
        public String strChildId;
        public String strChldCatg;
        public String strCategory;
        public String strChildNew;
        public String strCurVaccin = "";
        public String strCurCode = "";
        int intFlag = 0;
        /// <summary>
        /// One data helper per page instance. Every query on the page goes through it, and
        /// Page_Load opens its connections on each request before any handler runs.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Runs on every request, postbacks included. The ULB list, the lock-down step and the
        /// role-based visibility run only on the first load, and their state is kept by the
        /// controls across postbacks.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing session name means the user is not logged in. The code after this line
            // reads Session["name"] and would fail without it.
            if (Session["name"] == null)
            {
                // Passing true ends the response here, so the ToString call below is never reached
                // with a null session name.
                Response.Redirect("~/Account/Login.aspx", true);
            }
            // Opened on every request, not only the first, because the Show and Export handlers
            // query through this same object on postbacks.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {
                System.Web.HttpContext Context = System.Web.HttpContext.Current;
                // intTempSlNo is reached through the type name, so the value is shared by the
                // whole application rather than held by this page.
                clsContant.intTempSlNo = 1;

                // LoadULB must run before LockControls, which searches these list items by text to
                // pin a ULB user to their own entry; on an empty list that search finds nothing.
                LoadULB();
                LockControls();
                // Session["role"] is read here without a null check, unlike Session["name"] above.
                // The Administrator and ULB-type branches leave every control as built.
                if (Session["role"].ToString() == "Administrator")
                { }
                else if (Session["role"].ToString() == "KMDA" || Session["role"].ToString() == "KMDA Administrator")
                {
                    // Only the two KMDA roles reach this branch, and it hides all eleven dd
                    // controls together.
                    dd1.Visible = false;
                    dd2.Visible = false;
                    dd3.Visible = false;
                    dd4.Visible = false;
                    dd5.Visible = false;
                    dd6.Visible = false;
                    dd7.Visible = false;
                    dd8.Visible = false;
                    dd9.Visible = false;
                    dd10.Visible = false;
                    dd11.Visible = false;
                }
                else if (Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB" || Session["role"].ToString() == "CVCDISTRICT")
                { }
            }
        }

        /// <summary>
        /// Escapes the characters that could end a single-quoted MySQL literal, because every query
        /// on the page is built by string concatenation. A null input stays null, and concatenating
        /// null into a string gives an empty string, so the literal becomes ''.
        /// </summary>
        private static string EscapeSql(string strValue)
        {
            if (strValue == null)
            {
                return null;
            }
            return MySqlHelper.EscapeString(strValue);
        }

        /// <summary>
        /// Fills ddlULB from ulb_master sorted by name, with ulb_name as each item's text and
        /// ulb_code as its value. Any error is logged and the list is left as it was.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dTULB = new DataTable();

                dTULB = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");

                List<ListItem> lstItem = new List<ListItem>();
                // The list is cleared only when rows came back. An empty result keeps whatever
                // items the list already held.
                if (dTULB.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dTULB.Rows.Count; i++)
                    {
                        // Items are built with the untrimmed ulb_name. LockControls later matches
                        // against a trimmed name, so both values must agree exactly for a match.
                        lstItem.Add(new ListItem(dTULB.Rows[i]["ulb_name"].ToString(), dTULB.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(lstItem.ToArray());
                    // Selecting the first item means SelectedItem is set once any ULB exists. The
                    // Show and Export handlers read SelectedItem.Text with no null check.
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);

            }
        }
        /// <summary>
        /// Starts from the most limited state: dropdown enabled and the all-ULB checkbox hidden. It
        /// then either reveals the checkbox for the two admin names, or pins the dropdown to the
        /// ULB whose name equals the session name.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                lblAllULB.Visible = false;
                chkAllULB.Visible = false;
                // This compares Session["name"], not Session["role"]. The early return keeps the
                // dropdown enabled, and it is the only path that makes chkAllULB visible.
                if (Session["name"].ToString() == "Administrator" || Session["name"].ToString() == "KMDA Administrator")
                {
                    lblAllULB.Visible = true;
                    chkAllULB.Visible = true;
                    return;
                }

                DataTable dTable = new DataTable();
                // The session name is trimmed and escaped before it goes into the literal, so the
                // lookup works on the login name matched against ulb_name.
                dTable = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "'");
                if (dTable.Rows.Count > 0)
                {
                    // FindByText needs the trimmed master name to equal an item's text exactly.
                    // When no item matches, the current selection, which is the first item, is
                    // kept.
                    ListItem list = ddlULB.Items.FindByText(dTable.Rows[0]["ulb_name"].ToString().Trim());
                    if (list != null)
                    {
                        ddlULB.ClearSelection();
                        list.Selected = true;
                    }
                    // The list is disabled whenever a master row matched, even if no item could be
                    // selected above. A user whose name matches no row keeps a usable dropdown but
                    // gets no all-ULB option.
                    ddlULB.Enabled = false;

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
                System.Web.Security.FormsAuthentication.SignOut();
                // Each key is nulled before Abandon because Abandon only takes effect at the end
                // of the request. Until then the same request would still read the old values.
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();
                // Passing true ends the response straight after the redirect, so nothing after
                // this line runs.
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
                System.Web.HttpContext Context = System.Web.HttpContext.Current;
                // Passing false lets the page finish its normal lifecycle instead of ending the
                // response here.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);

            }
        }
        /// <summary>
        /// Builds the SQL from the filter controls, runs it, and hands the rows to ExportToExcel.
        /// When no rows match, nothing is downloaded and the page simply posts back.
        /// </summary>
        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable tableExcelData = null;
            DataTable tableExcelDatadtl = null;
            int intTableFlag = 0;
            string strQuery = "";
            string strDumpsiteNmQry = "";
            // All-ULB mode needs the checkbox to be both visible and checked. A checked box that
            // LockControls kept hidden is ignored, and the query falls back to the selected ULB.
            if (chkAllULB.Visible == true && chkAllULB.Checked == true)
            {
                // Both date bounds are inclusive and go through clsContant.convDate_yyymmdd, so
                // the text boxes must hold whatever format that helper expects. Sorting by
                // ulb_code first keeps each ULB's rows together.
                strQuery = "select * from scaleup_plan_legacywst_dtl where date_ref_challan>='" + EscapeSql(clsContant.convDate_yyymmdd(txtfromdate.Text)) + "'  AND date_ref_challan<='" + EscapeSql(clsContant.convDate_yyymmdd(txttodate.Text)) + "' order by ulb_code,slno";
                strDumpsiteNmQry = "select * from scaleup_plan_legacywst_dtl where date_ref_challan>='" + EscapeSql(clsContant.convDate_yyymmdd(txtfromdate.Text)) + "'  AND date_ref_challan<='" + EscapeSql(clsContant.convDate_yyymmdd(txttodate.Text)) + "' order by ulb_code,slno";
            }
            else
            {
                // Filters on the selected item's display text against ulb_name, not on its
                // ulb_code value.
                strQuery = "select * from  scaleup_plan_legacywst_dtl where ulb_name='" + EscapeSql(ddlULB.SelectedItem.Text.Trim()) + "' and (date_ref_challan>='" + EscapeSql(clsContant.convDate_yyymmdd(txtfromdate.Text)) + "'  AND date_ref_challan<='" + EscapeSql(clsContant.convDate_yyymmdd(txttodate.Text)) + "') order by slno";
                // ListItem.ToString returns the item's text, so this SQL is the same as
                // strQuery's. Both branches build the same text twice.
                strDumpsiteNmQry = "select * from scaleup_plan_legacywst_dtl where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "' and (date_ref_challan>='" + EscapeSql(clsContant.convDate_yyymmdd(txtfromdate.Text)) + "'  AND date_ref_challan<='" + EscapeSql(clsContant.convDate_yyymmdd(txttodate.Text)) + "') order by slno";

            }
            // Two separate round trips return the same rows. Only the first table decides whether
            // anything is exported.
            tableExcelData = objDataTransaction.SelectDataTable(strQuery);
            tableExcelDatadtl = objDataTransaction.SelectDataTable(strDumpsiteNmQry);
            if (tableExcelData.Rows.Count > 0)
            {
                ExportToExcel(tableExcelData, tableExcelDatadtl, intTableFlag);
            }
        }
        /// <summary>
        /// Reads the input by fixed positions: characters 0–1 as day, 3–4 as month and 6–9 as year.
        /// It returns them joined as yyyy/MM/dd. An input shorter than ten characters throws; the
        /// error is logged and the input is returned unchanged.
        /// </summary>
        public String ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                String strDate;
                string Year = strValue.Substring(6, 4);
                string Month = strValue.Substring(3, 2);
                string Date = strValue.Substring(0, 2);
                strDate = Year + "/" + Month + "/" + Date;
                strValue = strDate;
                return strValue;
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                return strValue;
            }
        }
        /// <summary>
        /// Splits on '/', pads the first two parts to two digits, and keeps only the first four
        /// characters of the third part, which drops any trailing time. It then swaps the first two
        /// parts. Fewer than three parts, or a third part shorter than four characters, throws, and
        /// the input comes back unchanged.
        /// </summary>
        protected String LocalDateTime(object strDateTime)
        {
            string strDateOfBirth = strDateTime.ToString();
            try
            {
                string[] strDate = strDateOfBirth.Split('/');

                if (strDate[0].Length == 1)
                {
                    // Padding turns a one-digit part such as "3" into "03", so the output always
                    // has two-digit day and month fields.
                    strDate[0] = "0" + strDate[0];
                }
                if (strDate[1].Length == 1)
                {
                    strDate[1] = "0" + strDate[1];
                }
                strDate[2] = strDate[2].Substring(0, 4);
                strDateOfBirth = strDate[1] + "/" + strDate[0] + "/" + strDate[2];
                return strDateOfBirth;
            }
            catch (Exception ex)
            {
                return strDateOfBirth;
            }
        }
        /// <summary>
        /// Uses the same split and padding as LocalDateTime, but writes year-first with dashes:
        /// third part, first part, second part. An input read as M/d/yyyy followed by a time
        /// therefore becomes yyyy-MM-dd. Any parsing failure returns the input unchanged.
        /// </summary>
        protected String DatabaseDateTime(object strDateTime)
        {
            string strDateOfBirth = strDateTime.ToString();
            try
            {
                string[] strDate = strDateOfBirth.Split('/');

                if (strDate[0].Length == 1)
                {
                    strDate[0] = "0" + strDate[0];
                }
                if (strDate[1].Length == 1)
                {
                    strDate[1] = "0" + strDate[1];
                }
                strDate[2] = strDate[2].Substring(0, 4);
                strDateOfBirth = strDate[2] + "-" + strDate[0] + "-" + strDate[1];
                return strDateOfBirth;
            }
            catch (Exception ex)
            {
                return strDateOfBirth;
            }
        }
        /// <summary>
        /// Uses the same query choice as the export handler, but renders the rows into tableReport
        /// on the page instead of building a file. With no matching rows the table gets no rows at
        /// all, not even the header.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            DataTable tableExcelData = null;
            DataTable tableExcelDatadtl = null;
            int intTableFlag = 0;
            string strQuery = "";
            string strDumpsiteNmQry = "";
            if (chkAllULB.Visible == true && chkAllULB.Checked == true)
            {
                strQuery = "select * from scaleup_plan_legacywst_dtl where date_ref_challan>='" + EscapeSql(clsContant.convDate_yyymmdd(txtfromdate.Text)) + "'  AND date_ref_challan<='" + EscapeSql(clsContant.convDate_yyymmdd(txttodate.Text)) + "' order by ulb_code,slno";
                strDumpsiteNmQry = "select * from scaleup_plan_legacywst_dtl where date_ref_challan>='" + EscapeSql(clsContant.convDate_yyymmdd(txtfromdate.Text)) + "'  AND date_ref_challan<='" + EscapeSql(clsContant.convDate_yyymmdd(txttodate.Text)) + "' order by ulb_code,slno";
            }
            else
            {
                strQuery = "select * from  scaleup_plan_legacywst_dtl where ulb_name='" + EscapeSql(ddlULB.SelectedItem.Text.Trim()) + "' and (date_ref_challan>='" + EscapeSql(clsContant.convDate_yyymmdd(txtfromdate.Text)) + "'  AND date_ref_challan<='" + EscapeSql(clsContant.convDate_yyymmdd(txttodate.Text)) + "') order by slno";
                strDumpsiteNmQry = "select * from scaleup_plan_legacywst_dtl where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "' and (date_ref_challan>='" + EscapeSql(clsContant.convDate_yyymmdd(txtfromdate.Text)) + "'  AND date_ref_challan<='" + EscapeSql(clsContant.convDate_yyymmdd(txttodate.Text)) + "') order by slno";
            }
            tableExcelData = objDataTransaction.SelectDataTable(strQuery);
            tableExcelDatadtl = objDataTransaction.SelectDataTable(strDumpsiteNmQry);
            if (tableExcelData.Rows.Count > 0)
            {
                ExportToHtmlTable(tableExcelData, tableExcelDatadtl, intTableFlag);
            }
        }
        /// <summary>
        /// Builds one worksheet. It writes a merged title on row 1 and the headers on row 2, then
        /// one row per data row from row 3 on. It then styles the data block and sets the font, and
        /// writes the package to the response as an attachment. Any exception is logged and no file
        /// is sent.
        /// </summary>
        public void ExportToExcel(System.Data.DataTable dtExelData, System.Data.DataTable dtExcelDataDtl, int intTableFlag)
        {
            try
            {
                using (ExcelPackage pck = new ExcelPackage())
                {
                    OfficeOpenXml.ExcelWorksheet ws = pck.Workbook.Worksheets.Add("Legacy Waste - Daily Progress Report");
                    // Looks up the Windows time zone id. A host without that id throws here, and
                    // the catch abandons the export.
                    TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");

                    // The format is nineteen characters long. The first ten are the date, and
                    // everything from index 10 on is the time with its leading space.
                    string cstTIme = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy HH:mm:ss");
                    string strTime = cstTIme.Trim().Substring(10);
                    cstTIme = cstTIme.Trim().Substring(0, 10);

                    int intRow = 1;
                    int intColumn = 1;

                    // Widths are set for columns 1–9 only. Column 10, Remarks, keeps the default
                    // width.
                    ws.Column(1).Width = 40;
                    ws.Column(2).Width = 40;
                    ws.Column(3).Width = 13;
                    ws.Column(4).Width = 18;
                    ws.Column(5).Width = 18;
                    ws.Column(6).Width = 18;
                    ws.Column(7).Width = 18;
                    ws.Column(8).Width = 20;
                    ws.Column(9).Width = 15;

                    if (dtExelData.Rows.Count > 0)
                    {
                        ws.Cells[intRow, intColumn].Value = "Scale Up Plan - Legacy Waste - Daily Progress Report";
                        // The title spans columns 1 through 10, matching the ten header cells
                        // written below.
                        using (ExcelRange Rng = ws.Cells[intRow, intColumn, intRow, 10])
                        {
                            Rng.Style.Font.Bold = true;
                            Rng.Merge = true;
                            Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            Rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                            Rng.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));
                            Rng.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Top.Color.SetColor(Color.Black);
                            Rng.Style.Border.Bottom.Color.SetColor(Color.Black);
                            Rng.Style.Border.Left.Color.SetColor(Color.Black);
                            Rng.Style.Border.Right.Color.SetColor(Color.Black);
                        }

                        intRow++;
                        ws.Cells[intRow, 1].Value = "Name of ULB";
                        ws.Cells[intRow, 2].Value = "Name of Dumpsite";
                        ws.Cells[intRow, 3].Value = "Date";
                        ws.Cells[intRow, 4].Value = "Target Quantity Processed on Today (in MT)";
                        ws.Cells[intRow, 5].Value = "Total Quantity Processed on Today (in MT)";
                        ws.Cells[intRow, 6].Value = "% of Processing achieved";
                        ws.Cells[intRow, 7].Value = "Quantity of Inert Disposed";
                        ws.Cells[intRow, 8].Value = "Quanity of Good Earth Disposed";
                        ws.Cells[intRow, 9].Value = "Quanity of RDF Disposed";
                        ws.Cells[intRow, 10].Value = "Remarks";
                        using (ExcelRange Rng = ws.Cells[intRow, 1, intRow, 10])
                        {
                            Rng.Style.Font.Bold = true;
                            Rng.Style.WrapText = true;
                            Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            Rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            Rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                            Rng.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(133, 255, 174));
                            Rng.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Top.Color.SetColor(Color.Black);
                            Rng.Style.Border.Bottom.Color.SetColor(Color.Black);
                            Rng.Style.Border.Left.Color.SetColor(Color.Black);
                            Rng.Style.Border.Right.Color.SetColor(Color.Black);
                        }
                        intRow++;
                        // Holds the first data row, so the border block at the end covers data
                        // rows only and not the title or header rows.
                        int intmerge = intRow;
                        for (int i = 0; i < dtExelData.Rows.Count; i++)
                        {
                            intColumn = 1;
                            // The loop runs from index 2 to Columns.Count − 3, so the last two
                            // columns are never read. select * returns columns in table order, and
                            // this mapping depends on that order. Index 16 is reached only when
                            // the table has at least 19 columns. Indexes 6, 7 and 9 to 13 are
                            // skipped.
                            for (int j = 2; j < dtExelData.Columns.Count - 2; j++)
                            {
                                if (j == 2)
                                {
                                    // DBNull values are skipped, so the cell stays empty rather
                                    // than holding a placeholder.
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                    {
                                        ws.Cells[intRow, 1].Value = dtExelData.Rows[i][j].ToString();
                                    }
                                }
                                else if (j == 3)
                                {
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                    {
                                        ws.Cells[intRow, 2].Value = dtExelData.Rows[i][j].ToString();
                                    }
                                }
                                else if (j == 4)
                                {
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                    {
                                        // Index 4 goes to the last sheet column, Remarks, even
                                        // though it is read early in the row.
                                        ws.Cells[intRow, 10].Value = dtExelData.Rows[i][j].ToString();
                                    }
                                }
                                else if (j == 5)
                                {
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                    {
                                        // The entry date is stored as the string from
                                        // convertDate2, not as an Excel date.
                                        ws.Cells[intRow, 3].Value = clsContant.convertDate2(dtExelData.Rows[i][j].ToString());
                                    }
                                }
                                else if (j == 8)
                                {
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                    {
                                        // Double.Parse uses the current culture. A value that does
                                        // not parse throws out of the loop, and the catch drops
                                        // the whole export.
                                        ws.Cells[intRow, 5].Value = Double.Parse(dtExelData.Rows[i][j].ToString());
                                    }
                                }
                                else if (j == 14)
                                {
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                    {
                                        ws.Cells[intRow, 7].Value = Double.Parse(dtExelData.Rows[i][j].ToString());
                                    }
                                }
                                else if (j == 15)
                                {
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                    {
                                        ws.Cells[intRow, 8].Value = Double.Parse(dtExelData.Rows[i][j].ToString());
                                    }
                                }
                                else if (j == 16)
                                {
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                    {
                                        ws.Cells[intRow, 9].Value = Double.Parse(dtExelData.Rows[i][j].ToString());
                                    }
                                }

                            }
                            // Columns 2, 3, 8 and 5 are the ULB name, dumpsite name, processed
                            // quantity and entry date, matching the cells filled above. A null
                            // column 8 counts as 0.
                            double dblprocqnty = (dtExelData.Rows[i][8] != DBNull.Value ? Double.Parse(dtExelData.Rows[i][8].ToString()) : 0);
                            double dblTOTAL = CalculateTarget(dtExelData.Rows[i][2].ToString(), dtExelData.Rows[i][3].ToString(), dblprocqnty,dtExelData.Rows[i][5].ToString());
                            // A target of 0 or a negative target fails this test and is shown as a
                            // text error instead of a number.
                            if (dblTOTAL > 0)
                            {
                                // Only a positive target is rounded and written as a number.
                                // Column 4 therefore holds numbers and error text mixed together.
                                dblTOTAL = System.Math.Round(dblTOTAL, 2);
                                ws.Cells[intRow, 4].Value = dblTOTAL;
                            }
                            else
                            {
                                ws.Cells[intRow, 4].Value = "Data Validation Error";
                            }

                            // A failed target is still passed on. For a target of 0,
                            // CalculatePercentage returns 0, so the row shows "0%" in the lowest
                            // band. A negative target gives a negative percentage, which also
                            // falls in the lowest band.
                            double dblpercentage = CalculatePercentage(dblTOTAL, dblprocqnty);
                            // Both branches round the same way, so every percentage reaching the
                            // cell has at most two decimals.
                            if (dblpercentage > 0)
                            {
                                dblpercentage = System.Math.Round(dblpercentage, 2);
                            }
                            else
                            {
                                dblpercentage = System.Math.Round(dblpercentage, 2);
                            }

                            ws.Cells[intRow, 6].Value = dblpercentage;
                            // This overwrites the numeric value set just above. The cell ends up
                            // holding text such as "85%" rather than a number.
                            ws.Cells[intRow, 6].Value = dblpercentage.ToString() + "%";
                            // The three tests cover every value exactly once: above 99, 80 to 99
                            // inclusive, and below 80. For example, 99.5 takes the first band and
                            // 80 takes the second.
                            if (dblpercentage > 99)
                            {
                                using (ExcelRange Rng = ws.Cells[intRow, 6, intRow, 6])
                                {
                                    Rng.Style.Font.Bold = true;
                                    Rng.Style.WrapText = true;
                                    Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    Rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                    Rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                    Rng.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(102, 255, 102));
                                }
                            }
                            else if (dblpercentage >= 80 && dblpercentage <= 99)
                            {
                                using (ExcelRange Rng = ws.Cells[intRow, 6, intRow, 6])
                                {
                                    Rng.Style.Font.Bold = true;
                                    Rng.Style.WrapText = true;
                                    Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    Rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                    Rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                    Rng.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(255, 255, 51));
                                }
                            }
                            else if (dblpercentage < 80)
                            {
                                using (ExcelRange Rng = ws.Cells[intRow, 6, intRow, 6])
                                {
                                    Rng.Style.Font.Bold = true;
                                    Rng.Style.WrapText = true;
                                    Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    Rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                    Rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                    Rng.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(255, 153, 153));
                                }
                            }
                            intRow++;

                        }
                        // intRow has already moved one past the last data row, so intRow − 1 is
                        // the last row written.
                        using (ExcelRange Rng = ws.Cells[intmerge, 1, intRow - 1, 10])
                        {
                            Rng.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Top.Color.SetColor(Color.Black);
                            Rng.Style.Border.Bottom.Color.SetColor(Color.Black);
                            Rng.Style.Border.Left.Color.SetColor(Color.Black);
                            Rng.Style.Border.Right.Color.SetColor(Color.Black);
                            Rng.Style.WrapText = true;
                            Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            Rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        }

                    }
                    // This range runs to intRow, one row past the last data row, so the font is
                    // also set on an empty row.
                    var range = ws.Cells[1, 1, intRow, 10];
                    var stylefont = range.Style.Font;
                    stylefont.SetFromFont(new System.Drawing.Font("Times New Roman", 12));
                    ws.Protection.IsProtected = false;
                    ws.Protection.AllowSelectLockedCells = false;

                    Response.Clear();
                    // The same visible-and-checked test as the query decides the file name.
                    // Otherwise the name starts with the selected ULB's display text.
                    if (chkAllULB.Visible == true && chkAllULB.Checked == true)
                    {
                        Response.AddHeader("content-disposition", "attachment;  filename=All ULB_Scalup Plan-Legacy Waste-Daily Progress Report.xlsx");
                    }
                    else
                    {
                        Response.AddHeader("content-disposition", "attachment;  filename=" + ddlULB.SelectedItem.Text + "_Scalup Plan-Legacy Waste-Daily Progress Report.xlsx");
                    }
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    // GetAsByteArray serialises the whole package. Response.End then stops the
                    // page, so no page HTML is added to the file bytes.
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
        /// Adds a header row to tableReport, then one row per data row. The cells are appended in
        /// the same order as the ten headers, and null values become empty or placeholder cells.
        /// Any exception is logged, and the rows added before it stay in the table.
        /// </summary>
        public void ExportToHtmlTable(System.Data.DataTable dtExelData, System.Data.DataTable dtExcelDataDtl, int intTableFlag)
        {
            try
            {
                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");

                string cstTIme = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy HH:mm:ss");
                string strTime = cstTIme.Trim().Substring(10);
                cstTIme = cstTIme.Trim().Substring(0, 10);

                int intRow = 1;
                int intColumn = 1;


                if (dtExelData.Rows.Count > 0)
                {
                    intRow++;
                    //***********Header Part*************//
                    HtmlTable table = new HtmlTable();
                    HtmlTableRow row = new HtmlTableRow();
                    HtmlTableCell cell = new HtmlTableCell();

                    HtmlTableCell cell1 = new HtmlTableCell();
                    HtmlTableCell cell2 = new HtmlTableCell();

                    HtmlTableCell cell3 = new HtmlTableCell();
                    HtmlTableCell cell4 = new HtmlTableCell();
                    HtmlTableCell cell5 = new HtmlTableCell();

                    HtmlTableCell cell6 = new HtmlTableCell();
                    HtmlTableCell cell7 = new HtmlTableCell();
                    HtmlTableCell cell8 = new HtmlTableCell();
                    HtmlTableCell cell9 = new HtmlTableCell();

                    // The header order here is the order in which each data row's cells are
                    // appended below. Changing one means changing the other.
                    cell.InnerText = "Name of ULB";
                    cell.Style.Add("background-color", "Olive");

                    cell1.InnerText = "Name of Dumpsite";
                    cell1.Style.Add("background-color", "Olive");

                    cell2.InnerText = "Date";
                    cell2.Style.Add("background-color", "Olive");

                    cell3.InnerText = "Target Quantity Processed on the day (in MT)";
                    cell3.Style.Add("font-weight", "bold");
                    cell3.Style.Add("background-color", "Olive");

                    cell4.InnerText = "Total Quantity Processed on the day (in MT)";
                    cell4.Style.Add("font-weight", "bold");
                    cell4.Style.Add("background-color", "Olive");

                    cell5.InnerText = "% of Processing achieved";
                    cell5.Style.Add("background-color", "Olive");
                    cell5.Style.Add("font-weight", "bold");

                    cell6.InnerText = "Quantity of Inert Disposed";
                    cell6.Style.Add("background-color", "Olive");

                    cell7.InnerText = "Quanity of Good Earth Disposed";
                    cell7.Style.Add("background-color", "Olive");

                    cell8.InnerText = "Quanity of RDF Disposed";
                    cell8.Style.Add("background-color", "Olive");

                    cell9.InnerText = "Remarks";
                    cell9.Style.Add("background-color", "Olive");

                    row.Cells.Add(cell);
                    row.Cells.Add(cell1);
                    row.Cells.Add(cell2);
                    row.Cells.Add(cell3);
                    row.Cells.Add(cell4);
                    row.Cells.Add(cell5);
                    row.Cells.Add(cell6);
                    row.Cells.Add(cell7);
                    row.Cells.Add(cell8);
                    row.Cells.Add(cell9);
                    

                    // The header goes into tableReport, the page's own table. The local table
                    // created above is not added to the page.
                    tableReport.Rows.Add(row);
                    intRow++;
                    int intmerge = intRow;
                    for (int i = 0; i < dtExelData.Rows.Count; i++)
                    {
                        intColumn = 1;
                        HtmlTableRow row1 = new HtmlTableRow();
                        // Only indexes 2, 3 and 5 are handled inside this loop. All the other
                        // displayed values are appended after it in a fixed order, so the Remarks
                        // cell comes last, not in index order.
                        for (int j = 2; j < dtExelData.Columns.Count - 2; j++)
                        {
                            if (j == 2)
                            {
                                if (dtExelData.Rows[i][j] != DBNull.Value)
                                {
                                    HtmlTableCell cell10 = new HtmlTableCell();
                                    cell10.InnerText = dtExelData.Rows[i][j].ToString();
                                    row1.Cells.Add(cell10);
                                }
                            }
                            else if (j == 3)
                            {
                                if (dtExelData.Rows[i][j] != DBNull.Value)
                                {
                                    HtmlTableCell cell10 = new HtmlTableCell();
                                    cell10.InnerText = dtExelData.Rows[i][j].ToString();
                                    row1.Cells.Add(cell10);
                                }
                            }
                            else if (j == 5)
                            {
                                if (dtExelData.Rows[i][j] != DBNull.Value)
                                {
                                    HtmlTableCell cell10 = new HtmlTableCell();
                                    cell10.InnerText = clsContant.convertDate2(dtExelData.Rows[i][j].ToString());
                                    row1.Cells.Add(cell10);
                                }
                                else
                                {
                                    row1.Cells.Add(new HtmlTableCell());
                                }
                            }

                        }
                        // The same target logic as the spreadsheet export. A null entry date or
                        // quantity gets an empty cell, so the later cells stay under their
                        // headers. A null column 8 counts as 0.
                        double dblprocqnty = (dtExelData.Rows[i][8] != DBNull.Value ? Double.Parse(dtExelData.Rows[i][8].ToString()) : 0);
                        double dblTOTAL = CalculateTarget(dtExelData.Rows[i][2].ToString(), dtExelData.Rows[i][3].ToString(), dblprocqnty, dtExelData.Rows[i][5].ToString());
                            
                        // The target cell is always added, either as the rounded number or as the
                        // error text, so the column count stays fixed.
                        if (dblTOTAL > 0)
                        {
                            dblTOTAL = System.Math.Round(dblTOTAL, 2);
                            HtmlTableCell cell10 = new HtmlTableCell();
                            cell10.InnerText = dblTOTAL.ToString();
                            cell10.Style.Add("font-weight", "bold");
                            row1.Cells.Add(cell10);
                        }
                        else
                        {
                            HtmlTableCell cell10 = new HtmlTableCell();
                            cell10.InnerText = "Data Validation Error";
                            cell10.Style.Add("font-weight", "bold");
                            row1.Cells.Add(cell10);
                        }


                        // A null processed quantity leaves this cell empty.
                        if (dtExelData.Rows[i][8] != DBNull.Value)
                        {
                            HtmlTableCell cell10 = new HtmlTableCell();
                            cell10.InnerText = Double.Parse(dtExelData.Rows[i][8].ToString()).ToString();
                            cell10.Style.Add("font-weight", "bold");
                            row1.Cells.Add(cell10);
                        }
                        else
                        {
                            row1.Cells.Add(new HtmlTableCell());
                        }


                        // Uses dblprocqnty, where a null column 8 counts as 0. A row with an empty
                        // processed cell can still show a percentage: 0% against a positive
                        // target.
                        double dblpercentage = CalculatePercentage(dblTOTAL, dblprocqnty);
                            


                        if (dblpercentage > 0)
                        {
                            
                            dblpercentage = System.Math.Round(dblpercentage, 2);
                            
                        }
                        else
                        {
                            dblpercentage = System.Math.Round(dblpercentage, 2);
                            
                        }

                        HtmlTableCell cell101 = new HtmlTableCell();
                        // The number is rounded to at most two decimals before "%" is appended,
                        // for example "85.5%".
                        cell101.InnerText = dblpercentage.ToString()+"%";
                        // The thresholds are the same as in the spreadsheet export, but here the
                        // colours are named CSS values on the cell's style.
                        if (dblpercentage > 99)
                        {

                            cell101.Style.Add("background-color", "Green");
                            cell101.Style.Add("font-weight", "bold");
                        }
                        else if (dblpercentage >= 80 && dblpercentage <= 99)
                        {

                            cell101.Style.Add("background-color", "Yellow");
                            cell101.Style.Add("font-weight", "bold");
                        }
                        else if (dblpercentage < 80)
                        {

                            cell101.Style.Add("background-color", "Red");
                            cell101.Style.Add("font-weight", "bold");
                        }
                        row1.Cells.Add(cell101);

                        // Each null quantity adds an empty cell, so later cells in the row stay
                        // under their headers.
                        if (dtExelData.Rows[i][14] != DBNull.Value)
                        {
                            HtmlTableCell cell10 = new HtmlTableCell();
                            cell10.InnerText = Double.Parse(dtExelData.Rows[i][14].ToString()).ToString();
                            row1.Cells.Add(cell10);
                        }
                        else
                        {
                            row1.Cells.Add(new HtmlTableCell());
                        }
                        if (dtExelData.Rows[i][15] != DBNull.Value)
                        {
                            HtmlTableCell cell10 = new HtmlTableCell();
                            cell10.InnerText = Double.Parse(dtExelData.Rows[i][15].ToString()).ToString();
                            row1.Cells.Add(cell10);
                        }
                        else
                        {
                            row1.Cells.Add(new HtmlTableCell());
                        }
                        if (dtExelData.Rows[i][16] != DBNull.Value)
                        {
                            HtmlTableCell cell10 = new HtmlTableCell();
                            cell10.InnerText = Double.Parse(dtExelData.Rows[i][16].ToString()).ToString();
                            row1.Cells.Add(cell10);
                        }
                        else
                        {
                            row1.Cells.Add(new HtmlTableCell());
                        }
                        // Remarks come last to match the final header. A null value shows a dash
                        // placeholder rather than an empty cell.
                        if (dtExelData.Rows[i][4] != DBNull.Value)
                        {
                            HtmlTableCell cell10 = new HtmlTableCell();
                            cell10.InnerText = dtExelData.Rows[i][4].ToString();
                            row1.Cells.Add(cell10);
                        }
                        else
                        {
                            HtmlTableCell cell10 = new HtmlTableCell();
                            cell10.InnerText = "-----";
                            row1.Cells.Add(cell10);
                        }
                        
                        // tableReport grows by one row per data row, in query order.
                        tableReport.Rows.Add(row1);
                        intRow++;

                    }

                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Works out the per-day target for one dumpsite as the quantity still to process divided
        /// by the days left until the actual completion date. Example: estimate 10000, processed
        /// till date 2000, summed daily inert 3000, 50 days left gives (10000 - 5000) / 50 = 100
        /// per day. Returns 0 when no master row matches the ULB and dumpsite, when no days are
        /// left, or when any step throws.
        /// </summary>
        private double CalculateTarget(String strULB,String strDumpsiteNm,double dbldailyprocqnty,String strEntryDt)
        {
            // Every accumulator starts at 0, so a missing master row, a null field or an early
            // exception leaves the return value at 0.
            double dblqntyprocdtilldt = 0.0;
            double dblestm_qnty_tobe_processed = 0.0;
            double dblqnty_prcd_ontheday_inert = 0.0;
            double dblActualDayQty = 0.0;
            double dblRemaining = 0.0;
            double dblNumberofDays = 0.0;
            try
            {
                DataTable dtTempTable = new DataTable();
                // Only the first matching master row is used if several share the ULB and dumpsite
                // names.
                dtTempTable = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_name='" + EscapeSql(strULB) + "' and dumpsite_name='" + EscapeSql(strDumpsiteNm) + "'");
                if (dtTempTable.Rows.Count > 0)
                {
                    if (dtTempTable.Rows[0]["qntyprocdtilldt"] != DBNull.Value)
                    {
                        dblqntyprocdtilldt = double.Parse(dtTempTable.Rows[0]["qntyprocdtilldt"].ToString().Trim());
                    }
                    // A null estimate stays 0. The remaining quantity then turns negative, and the
                    // row shows the error text.
                    if (dtTempTable.Rows[0]["estm_qnty_tobe_processed"] != DBNull.Value)
                    {
                        dblestm_qnty_tobe_processed = double.Parse(dtTempTable.Rows[0]["estm_qnty_tobe_processed"].ToString().Trim());
                    }
                    DataTable dtTemptquantity = new DataTable();
                    // Grouping by dumpsite_name, with both names fixed, gives at most one row. The
                    // sum covers every detail row for this dumpsite, not just those in the chosen
                    // date range or before the entry date.
                    dtTemptquantity = objDataTransaction.SelectDataTable("select dumpsite_name,sum(qnty_prcd_ontheday_inert) from scaleup_plan_legacywst_dtl where ulb_name='" + EscapeSql(strULB) + "' and dumpsite_name='" + EscapeSql(strDumpsiteNm) + "' group by dumpsite_name");
                    if (dtTemptquantity.Rows.Count > 0)
                    {
                        for (int i = 0; i < dtTemptquantity.Rows.Count; i++)
                        {
                            if (dtTemptquantity.Rows[i][1] != DBNull.Value)
                            {
                                dblqnty_prcd_ontheday_inert = dblqnty_prcd_ontheday_inert + double.Parse(dtTemptquantity.Rows[i][1].ToString());
                            }
                        }
                    }
                    // This can go negative once the amounts processed exceed the estimate. A
                    // negative quantity over positive days gives a negative target.
                    dblActualDayQty = dblestm_qnty_tobe_processed - (dblqntyprocdtilldt + dblqnty_prcd_ontheday_inert);
                    if (dtTempTable.Rows[0]["actdtcompl"] != DBNull.Value)
                    {
                        string strCurrentDate = clsContant.convertDate(dtTempTable.Rows[0]["actdtcompl"].ToString());
                        string strCalculationDate = clsContant.convertDate(strEntryDt);
                        
                        // Both dates read back month first (MM/dd/yyyy), whatever the page's culture.
                        DateTime EndDate = DateTime.Parse(strCalculationDate, System.Globalization.CultureInfo.InvariantCulture);
                        DateTime StartDate = DateTime.Parse(strCurrentDate, System.Globalization.CultureInfo.InvariantCulture);
                        // This is the completion date minus the entry date. For example, an entry
                        // 50 days before completion gives 50, and an entry after completion gives
                        // a negative count.
                        TimeSpan Difference_In_Days = StartDate - EndDate;
                        dblNumberofDays = Difference_In_Days.TotalDays;
                        // Only a positive count is rounded. A whole-day count is unchanged by
                        // rounding, so this matters only when the parsed strings carry a time.
                        if (dblNumberofDays > 0)
                        {
                            dblNumberofDays = System.Math.Round(dblNumberofDays, 2);
                        }
                    }
                    // When actdtcompl is null, or the entry falls on it, the day count is 0 and
                    // the target stays 0, which the callers show as "Data Validation Error".
                    if (dblNumberofDays != 0)
                    {
                        dblRemaining = dblActualDayQty / dblNumberofDays;
                    }
                    if (dblRemaining > 0)
                    {
                        dblRemaining = System.Math.Round(dblRemaining, 2);
                    }

                    // Each row of a report runs this method, so every computed target is written
                    // to the log, along with two queries per row.
                    clsLogWriter.writeExMsg(dblRemaining.ToString(), this);
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            return dblRemaining;

        }
        /// <summary>
        /// Percent of the target achieved: actual / target * 100. Example: target 100, actual 85
        /// gives 85. A zero target gives 0.
        /// </summary>
        private double CalculatePercentage(double dblonthedayTarget, double dbldailyprocqnty)
        {
            double doubletarget = 0;
            try
            {
                // A zero target would divide by zero, so the result is left at 0.
                if (dblonthedayTarget != 0)
                {
                    doubletarget = (dbldailyprocqnty / dblonthedayTarget) * 100;
                }
                // Only a positive result is rounded here. A negative result comes back unrounded,
                // and the callers round it themselves.
                if (doubletarget > 0)
                {
                    doubletarget = System.Math.Round(doubletarget, 2);
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            return doubletarget;
        }
        /// <summary>
        /// The body is empty, so any event wired to this handler has no effect.
        /// </summary>
        protected void setCalculation(object sender, EventArgs e)
        {

        }
    }
}
