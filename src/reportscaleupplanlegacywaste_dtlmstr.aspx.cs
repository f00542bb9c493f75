/*
 * Serves a report page for legacy-waste scale-up plans. On first load it fills the ULB drop-down
 * from ulb_master and, unless the session name matches one of two administrator names, pins the
 * list to the ULB whose name equals that session name. The Show and Export buttons query
 * scaleup_plan_legacywst_master for the selected ULB, or for all ULBs when the all-ULB box is
 * visible and ticked, and pass the rows to ExportToHtmlTable or ExportToExcel. Both writers run
 * one aggregate query per master row against scaleup_plan_legacywst_dtl, add the summed quantities
 * to the master's own processed figure, and colour a percentage cell by the same 80 and 99
 * thresholds. Page_Load opens connections through objDataTransaction on every request before any
 * handler uses it, and errors in the helpers are logged through clsLogWriter rather than shown.
 */
using System;
using System.Net.Mail;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;

using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace sybevan
{
    public partial class reportscaleupplanlegacywaste_dtlmstr: System.Web.UI.Page
    {

        /// <summary>
        /// Opened by createDbConnections in Page_Load on every request. Every query on this page
        /// goes through it, so the handlers rely on Page_Load having run first.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        public string strGpId;
        public string strCurVaccin = "";
        public string strCurCode = "";
       
        public string strFileNm;
        int intFlag = 0;

        public string strChildId;
        public string strChldCatg, strCategory, strChildNew;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a logged-in name, Redirect with true ends the response here, so the
            // Session["name"].ToString() below is never reached with null.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }

            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();

            // Setup runs only on the first request, not on postbacks from the Show or Export
            // buttons.
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;

                clsContant.intTempSlNo = 1;

                // LoadULB must come before LockControls, which looks for the session's ULB among
                // the items LoadULB adds.
                LoadULB();
                LockControls();
                // The role decides which extra controls show. The two BRIVELOR roles hide dd1 to
                // dd11, while Administrator and the ULB-level roles keep the markup defaults.
                if (Session["role"].ToString() == "Administrator")
                {

                }
                else if (Session["role"].ToString() == "BRIVELOR" || Session["role"].ToString() == "BRIVELOR Administrator")
                {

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
                {

                }
            }
        }

        /// <summary>
        /// Doubles each backslash and single quote so a value can sit inside a quoted SQL literal.
        /// For example, a'b becomes a''b and a\b becomes a\\b. Null comes back unchanged, and
        /// callers then concatenate it as an empty string.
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
        /// Fills ddlULB with one item per ulb_master row, using ulb_name as the text and ulb_code
        /// as the value, in name order. Items are cleared only when the query returns rows, so an
        /// empty table leaves the list as it was. A failure is logged instead of thrown.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dtgetData = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> lstItems = new List<ListItem>();
                if (dtgetData.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtgetData.Rows.Count; i++)
                    {
                        lstItems.Add(new ListItem(dtgetData.Rows[i]["ulb_name"].ToString(), dtgetData.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(lstItems.ToArray());
                    // Selecting the first item gives the Show and Export handlers a selection even
                    // before the user picks one.
                    ddlULB.SelectedIndex = 0;
                }

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Starts from an unlocked list with the all-ULB option hidden. The two names checked below
        /// are compared against Session["name"], not the role. A match shows the all-ULB checkbox
        /// and leaves the list free. Any other name is looked up in ulb_master, and when a ULB of
        /// that exact name exists, its item is selected and the list disabled.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                lblAllULB.Visible = false;
                chkAllULB.Visible = false;

                if (Session["name"].ToString() == "Administrator" || Session["name"].ToString() == "BRIVELOR Administrator")
                {
                    lblAllULB.Visible = true;
                    chkAllULB.Visible = true;
                    return;
                }

                // The session name itself is searched for as a ULB name, escaped for the quoted
                // literal.
                DataTable dtGetdata = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + EscapeSqlValue(Session["name"].ToString().Trim()) + "'");
                if (dtGetdata.Rows.Count > 0)
                {
                    // FindByText needs an exact match with the item text, which LoadULB stored
                    // untrimmed. When nothing matches, the first item stays selected, but the list
                    // is still disabled below.
                    ListItem item = ddlULB.Items.FindByText(dtGetdata.Rows[0]["ulb_name"].ToString().Trim());
                    if (item != null)
                    {
                        ddlULB.ClearSelection();
                        item.Selected = true;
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
        /// Signs out of forms authentication, clears the three session keys and abandons the
        /// session before sending the user to the login page.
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

                

                // Passing false lets the rest of the page lifecycle run instead of ending the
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
            DataTable dtGetData = null;
            DataTable dtGetCount = null;
            int intCnt = 0;
            string strWardCode = "";
            string strSql = "";
            // The all-ULB query is used only if LockControls made the checkbox visible; everyone
            // else gets the ULB chosen or pinned in ddlULB. All-ULB rows come ordered by ulb_code
            // and then slno, single-ULB rows by slno alone.
            if(chkAllULB.Visible && chkAllULB.Checked)
            {
                strSql = "select * from scaleup_plan_legacywst_master order by ulb_code,slno";
            }
            else
            {
                // The filter matches on the displayed name, not on the item's ulb_code value.
                strSql = "select * from  scaleup_plan_legacywst_master where ulb_name='" + EscapeSqlValue(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";

            }
            dtGetData = objDataTransaction.SelectDataTable(strSql);
            // With no matching rows, nothing is written and the page simply re-renders.
            if (dtGetData.Rows.Count > 0)
            {
                ExportToExcel(dtGetData);
            }
        }

        /// <summary>
        /// Rearranges a string laid out as DD/MM/YYYY into YYYY/MM/DD by fixed character positions,
        /// without parsing. Input shorter than ten characters, or null, throws inside the try; the
        /// error is logged and the input returned as given.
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
        /// Swaps the first two slash-separated parts, zero-pads them and keeps only the first four
        /// characters of the third part, so 3/7/YYYY hh:mm:ss becomes 07/03/YYYY. The argument must
        /// not be null, since ToString runs before the try. Other malformed input, such as fewer
        /// than three parts, comes back unchanged.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strDate = strDateTime.ToString();

            try
            {
             

                string[] strLocalDate = strDate.Split('/');
                if (strLocalDate[0].Length == 1)
                {
                    strLocalDate[0] = "0" + strLocalDate[0];
                }
                if (strLocalDate[1].Length == 1)
                {
                    strLocalDate[1] = "0" + strLocalDate[1];
                }

                // Cuts off any time that follows the year in the same part.
                strLocalDate[2] = strLocalDate[2].Substring(0, 4);

                strDate = strLocalDate[1] + "/" + strLocalDate[0] + "/" + strLocalDate[2];

                return strDate;
            }
            catch (Exception)
            {
                return strDate;
            }
        }

        /// <summary>
        /// Turns a slash-separated value into dash-separated, year-first order without swapping the
        /// first two parts, so 3/7/YYYY hh:mm becomes YYYY-03-07. As with LocalDateTime, null
        /// throws to the caller, and any other malformed input comes back unchanged.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strDate = strDateTime.ToString();

            try
            {

                string[] strDatabaseDate = strDate.Split('/');
                if (strDatabaseDate[0].Length == 1)
                {
                    strDatabaseDate[0] = "0" + strDatabaseDate[0];
                }
                if (strDatabaseDate[1].Length == 1)
                {
                    strDatabaseDate[1] = "0" + strDatabaseDate[1];
                }

                strDatabaseDate[2] = strDatabaseDate[2].Substring(0, 4);

                strDate = strDatabaseDate[2] + "-" + strDatabaseDate[0] + "-" + strDatabaseDate[1];

                return strDate;
            }
            catch (Exception)
            {
                return strDate;
            }
        }

        /// <summary>
        /// Uses the same query choice as the Excel export, but the rows go into the on-page table
        /// tableReport instead of a download.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            DataTable dtGetData = null;
            DataTable dtGetCount = null;
            int intCnt = 0;
            string strWardCode = "";
            string strSql = "";
            if (chkAllULB.Visible && chkAllULB.Checked)
            {
                strSql = "select * from scaleup_plan_legacywst_master order by ulb_code,slno";
            }
            else
            {
                strSql = "select * from  scaleup_plan_legacywst_master where ulb_name='" + EscapeSqlValue(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";

            }

            dtGetData = objDataTransaction.SelectDataTable(strSql);
                if (dtGetData.Rows.Count > 0)
                {
                    ExportToHtmlTable(dtGetData);
                }
            }


        /// <summary>
        /// Builds one worksheet with a merged title row, a 14-column header row and one row per
        /// master record, then streams it as an .xlsx attachment and ends the response. Each record
        /// triggers its own aggregate query. The file is written only after every row is filled, so
        /// any exception, such as a non-numeric value reaching double.Parse, is logged and no file
        /// is sent at all.
        /// </summary>
        public void ExportToExcel(DataTable dtExelData)
        {
            try
            {
                using (var pck = new ExcelPackage())
                {

                    // The worksheet name is fixed; the ULB appears only in the download's file
                    // name.
                    ExcelWorksheet ws = pck.Workbook.Worksheets.Add("Legacy Waste - Progress Report");


                    // If the host does not know this time-zone id, FindSystemTimeZoneById throws
                    // and the catch logs it, so no file is produced.
                    TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    string indianTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy HH:mm:ss");
                    // With the dd/MM/yyyy HH:mm:ss format, the first ten characters are the date
                    // and the rest is a space followed by the time.
                    string strTime = indianTime.Trim().Substring(10);
                    indianTime = indianTime.Trim().Substring(0, 10);

                    int intRowCnt;
                    int intColCnt;
                    intRowCnt = 1;
                    intColCnt = 1;

                    // Widths are set for the first nine columns only; columns 10 to 14 keep the
                    // default width.
                    ws.Column(1).Width = 40;
                    ws.Column(2).Width = 40;
                    ws.Column(3).Width = 13;
                    ws.Column(4).Width = 18;
                    ws.Column(5).Width = 18;
                    ws.Column(6).Width = 18;
                    ws.Column(7).Width = 18;
                    ws.Column(8).Width = 40;
                    ws.Column(9).Width = 15;




                    if (dtExelData.Rows.Count > 0)
                    {
                        
                        ws.Cells[intRowCnt, intColCnt].Value = "Scale Up Plan - Legacy Waste - Progress Report";
                        // The title spans all 14 report columns in row 1.
                        using (ExcelRange r = ws.Cells[intRowCnt, intColCnt, intRowCnt, 14])
                        {
                            r.Style.Font.Bold = true;
                            r.Merge = true;

                            r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            r.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            r.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(184, 204, 228));

                            r.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            r.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            r.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            r.Style.Border.Right.Style = ExcelBorderStyle.Thin;

                            r.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            r.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            r.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            r.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                        }


                        intRowCnt++;

                        
                        ws.Cells[intRowCnt, 1].Value = "Name of ULB";
                        ws.Cells[intRowCnt, 2].Value = "Name of Dumpsite";
                        ws.Cells[intRowCnt, 3].Value = "Name of the Agency";
                        ws.Cells[intRowCnt, 4].Value = "Area of Dumpsite (in Acre)";
                        ws.Cells[intRowCnt, 5].Value = "Tendered Quantity (in MT)";
                        ws.Cells[intRowCnt, 6].Value = "Quantity Processed till date (in MT)";
                        ws.Cells[intRowCnt, 7].Value = "% of Quantity Processed till date (in MT)";
                        ws.Cells[intRowCnt, 8].Value = "Target for Weekly RDF Disposal";
                        ws.Cells[intRowCnt, 9].Value = "Target Date of completion as per Tender";
                        ws.Cells[intRowCnt, 10].Value = "Target Date of completion as extended";
                        ws.Cells[intRowCnt, 11].Value = "Actual Date of completion";
                        ws.Cells[intRowCnt, 12].Value = "Total Inert Disposed (in MT)";
                        ws.Cells[intRowCnt, 13].Value = "Total Good Earth Disposed (in MT)";
                        ws.Cells[intRowCnt, 14].Value = "Total RDF Disposed (in MT)";
                        

                        using (ExcelRange r = ws.Cells[intRowCnt, 1, intRowCnt, 14])
                        {
                            r.Style.Font.Bold = true;
                            r.Style.WrapText = true;
                            r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            
                            r.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            r.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(133,255,174));

                            r.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            r.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            r.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            r.Style.Border.Right.Style = ExcelBorderStyle.Thin;

                            r.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            r.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            r.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            r.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                        }


                        intRowCnt++;
                        // Remembers the first data row so the border block after the loop covers
                        // exactly the data rows.
                        int intColor = intRowCnt; 
                        for (int i = 0; i < dtExelData.Rows.Count; i++)
                        {
                            double dbldailyprocqnty = 0;
                            double dblqntyprocess = 0;
                            double dblqntyprocesstilldt = 0;
                            double dblestmqnttobeProc = 0;
                            double dblpercentvale = 0;
                            double dblRDFQnty = 0;
                            double dblqntyprocess_inert = 0;
                            double dblqntyprocess_good = 0;

                            // The master's own qntyprocdtilldt is the starting figure; a null
                            // counts as zero.
                            if (dtExelData.Rows[i]["qntyprocdtilldt"] !=DBNull.Value)
                            {
                                dbldailyprocqnty = double.Parse(dtExelData.Rows[i]["qntyprocdtilldt"].ToString());
                            }
                            

                            // Columns 2 and 3 of the master row serve as the ULB and dumpsite
                            // names used to match detail rows. Grouping by the single filtered
                            // dumpsite gives at most one row, whose columns 1 to 4 are the sums of
                            // processed inert, disposed inert, disposed good earth and disposed
                            // RDF. If no detail row matches, all four stay zero.
                            DataTable dttotqnty = objDataTransaction.SelectDataTable("select dumpsite_name,sum(qnty_prcd_ontheday_inert),sum(qnty_disposd_ontheday_inert),sum(qnty_disposd_ontheday_goodearth),sum(qnty_disposd_ontheday_rdf) from scaleup_plan_legacywst_dtl where ulb_name='" + EscapeSqlValue(dtExelData.Rows[i][2].ToString()) + "' and dumpsite_name='" + EscapeSqlValue(dtExelData.Rows[i][3].ToString()) + "' group by dumpsite_name");
                            if (dttotqnty.Rows.Count > 0)
                            {
                                if (dttotqnty.Rows[0][1] != DBNull.Value)
                                {
                                    dblqntyprocess = double.Parse(dttotqnty.Rows[0][1].ToString());
                                }
                                if (dttotqnty.Rows[0][2] != DBNull.Value)
                                {
                                    dblqntyprocess_inert = double.Parse(dttotqnty.Rows[0][2].ToString());
                                }
                                if (dttotqnty.Rows[0][3] != DBNull.Value)
                                {
                                    dblqntyprocess_good = double.Parse(dttotqnty.Rows[0][3].ToString());
                                }
                                if (dttotqnty.Rows[0][4] != DBNull.Value)
                                {
                                    dblRDFQnty = double.Parse(dttotqnty.Rows[0][4].ToString());
                                }

                            }
                            // Processed till date is the master figure plus the detail sum; for
                            // example, 300 in the master and 150 across detail rows give 450.
                            dblqntyprocesstilldt = dbldailyprocqnty + dblqntyprocess;

                            if (dtExelData.Rows[i]["estm_qnty_tobe_processed"] != DBNull.Value)
                            {
                                dblestmqnttobeProc = double.Parse(dtExelData.Rows[i]["estm_qnty_tobe_processed"].ToString());
                            }

                            // Example: 450 against an estimate of 1200 gives 37.5. A zero or null
                            // estimate makes this floating-point division yield Infinity, or NaN
                            // when nothing is processed, rather than throw. Infinity then counts
                            // as above 99, while NaN matches none of the colour branches.
                            dblpercentvale = (dblqntyprocesstilldt / dblestmqnttobeProc) * 100;
                            // Rounding to two places applies only to positive values. So 99.004
                            // becomes 99 and falls in the 80 to 99 band, while 99.006 rounds to
                            // 99.01 and counts as above 99.
                            if (dblpercentvale > 0)
                            {
                                dblpercentvale = Math.Round(dblpercentvale, 2);
                            }
                            
                            ws.Cells[intRowCnt, 6].Value = dblqntyprocesstilldt;
                            // The percentage goes in as text with a % sign, so the sheet holds it
                            // as a string, not a number.
                            ws.Cells[intRowCnt, 7].Value = dblpercentvale + "%";
                            ws.Cells[intRowCnt, 12].Value = dblqntyprocess_inert;
                            ws.Cells[intRowCnt, 13].Value = dblqntyprocess_good;
                            ws.Cells[intRowCnt, 14].Value = dblRDFQnty;

                            // Walks source columns from index 2 up to Columns.Count minus 3 and
                            // maps selected ones to sheet columns: 2 and 3 to ULB and dumpsite, 39
                            // to agency, 5 to area, 40 to tendered quantity, 43 to the weekly RDF
                            // target, and 44, 45 and 47 to the three dates. A mapped index is
                            // reached only if it is below Columns.Count minus 2, so column 47
                            // needs at least 50 source columns. Unmapped indexes are skipped.
                            for (int i1 = 2; i1 < dtExelData.Columns.Count - 2; i1++)
                            {

                                if (i1 == 2)
                                {
                                    if (dtExelData.Rows[i][i1] != DBNull.Value)
                                    {
                                        ws.Cells[intRowCnt, 1].Value = dtExelData.Rows[i][i1].ToString();
                                    }
                                }
                                else if (i1 == 3)
                                {
                                    if (dtExelData.Rows[i][i1] != DBNull.Value)
                                    {
                                        ws.Cells[intRowCnt, 2].Value = dtExelData.Rows[i][i1].ToString();
                                    }
                                }
                                else if (i1 == 39)
                                {
                                    if (dtExelData.Rows[i][i1] != DBNull.Value)
                                    {
                                        ws.Cells[intRowCnt, 3].Value = dtExelData.Rows[i][i1].ToString();
                                    }
                                }

                                else if (i1 == 5)
                                {
                                    if (dtExelData.Rows[i][i1] != DBNull.Value)
                                    {
                                        // Numeric columns are parsed to double so the sheet stores
                                        // numbers rather than text.
                                        ws.Cells[intRowCnt, 4].Value = double.Parse(dtExelData.Rows[i][i1].ToString());
                                    }
                                }
                                else if (i1 == 40)
                                {
                                    if (dtExelData.Rows[i][i1] != DBNull.Value)
                                    {
                                        ws.Cells[intRowCnt, 5].Value = double.Parse(dtExelData.Rows[i][i1].ToString());
                                    }
                                }
                                else if (i1 == 41)
                                {
                                }
                                else if (i1 == 43)
                                {
                                    if (dtExelData.Rows[i][i1] != DBNull.Value)
                                    {
                                        ws.Cells[intRowCnt, 8].Value = double.Parse(dtExelData.Rows[i][i1].ToString());
                                    }
                                }
                                else if (i1 == 44)
                                {
                                    if (dtExelData.Rows[i][i1] != DBNull.Value)
                                    {
                                        // Dates pass through clsContant.convertDate2 and are
                                        // stored as whatever it returns.
                                        ws.Cells[intRowCnt, 9].Value = clsContant.convertDate2(dtExelData.Rows[i][i1].ToString());
                                    }
                                }
                                else if (i1 == 45)
                                {
                                    if (dtExelData.Rows[i][i1] != DBNull.Value)
                                    {
                                        ws.Cells[intRowCnt, 10].Value = clsContant.convertDate2(dtExelData.Rows[i][i1].ToString());
                                    }
                                }
                                else if (i1 == 47)
                                {
                                    if (dtExelData.Rows[i][i1] != DBNull.Value)
                                    {
                                        ws.Cells[intRowCnt, 11].Value = clsContant.convertDate2(dtExelData.Rows[i][i1].ToString());
                                    }
                                }
                                
                            }



                            // Colours only the percentage cell: above 99 green, 80 to 99 yellow,
                            // below 80 light red.
                            if (dblpercentvale > 99)
                            {
                                using (ExcelRange r = ws.Cells[intRowCnt, 7, intRowCnt, 7])
                                {
                                    r.Style.Font.Bold = true;
                                    r.Style.WrapText = true;
                                    r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                                    r.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                    r.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(102, 255, 102));
                                }
                            }
                            else  if (dblpercentvale >= 80 && dblpercentvale <= 99)
                            {
                                using (ExcelRange r = ws.Cells[intRowCnt, 7, intRowCnt, 7])
                                {
                                    r.Style.Font.Bold = true;
                                    r.Style.WrapText = true;
                                    r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                                    r.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                    r.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(255, 255,51));
                                }
                            }
                            else if (dblpercentvale < 80)
                            {
                                using (ExcelRange r = ws.Cells[intRowCnt, 7, intRowCnt, 7])
                                {
                                    r.Style.Font.Bold = true;
                                    r.Style.WrapText = true;
                                    r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                                    r.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                    r.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(255, 153, 153));
                                }
                            }
                            intRowCnt++;
                        }

                        // Applies borders, wrapping and centring to the whole data block, from the
                        // first data row to the last one written.
                        using (ExcelRange r = ws.Cells[intColor, 1, intRowCnt - 1, 14])
                        {
                           

                            r.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            r.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            r.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            r.Style.Border.Right.Style = ExcelBorderStyle.Thin;

                            r.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            r.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            r.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            r.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);

                            r.Style.WrapText = true;
                            r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        }


                    }

                    // intRowCnt is one past the last data row here, so the font range also covers
                    // one empty row below the table.
                    using (ExcelRange col = ws.Cells[1, 1, intRowCnt, 14])
                    {
                        var ct = col.Style.Font;
                        ct.SetFromFont(new System.Drawing.Font("Times New Roman", 12));

                    }


                    ws.Protection.IsProtected = false;
                    ws.Protection.AllowSelectLockedCells = false;
                    // Anything already buffered is cleared so the response body holds only the
                    // workbook bytes.
                    Response.Clear();
                    if(chkAllULB.Visible && chkAllULB.Checked)
                    {
                        Response.AddHeader("content-disposition", "attachment;  filename=All ULB_Scalup Plan-Legacy Waste-Progress Report.xlsx");
                    }
                    else
                    {
                        // The file name starts with the ULB's display name as shown in ddlULB.
                        Response.AddHeader("content-disposition", "attachment;  filename=" +ddlULB.SelectedItem.Text + "_Scalup Plan-Legacy Waste-Progress Report.xlsx");

                    }
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.BinaryWrite(pck.GetAsByteArray());
                    // Response.End stops the rest of the page lifecycle, so no page markup follows
                    // the file.
                    Response.End();
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Fills the server table tableReport with a 14-cell header row and one row per master
        /// record, using the same per-record aggregate query and percentage rule as ExportToExcel.
        /// Values are set through InnerText, which HTML-encodes them. Unlike the spreadsheet loop,
        /// cells are read by fixed column index, so a source table with fewer than 48 columns
        /// throws at the first record. The error is logged, and only the header row remains.
        /// </summary>
        public void ExportToHtmlTable(DataTable dtExelData)
        {
            try
            {
            
                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                string indianTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy HH:mm:ss");
                string strTime = indianTime.Trim().Substring(10);
                indianTime = indianTime.Trim().Substring(0, 10);

                int intRowCnt;
                int intColCnt;
                intRowCnt = 1;
                intColCnt = 1;


                

                

                if (dtExelData.Rows.Count > 0)
                {

                    intRowCnt++;

                    HtmlTable objHTML = new HtmlTable();
                    var headerRow = new HtmlTableRow();
                    var headerCell = new HtmlTableCell();


                    headerCell.InnerText = "Name of ULB";

                    var headerCell1 = new HtmlTableCell();
                    headerCell1.InnerText = "Name of Dumpsite";

                    var headerCell2 = new HtmlTableCell();
                    headerCell2.InnerText = "Name of the Agency";

                    var headerCell3 = new HtmlTableCell();
                    headerCell3.InnerText = "Area of Dumpsite (in Acre)";

                    var headerCell4 = new HtmlTableCell();
                    headerCell4.InnerText = "Tendered Quantity (in MT)";

                    var headerCell5 = new HtmlTableCell();
                    headerCell5.InnerText = "Quantity Processed till date (in MT)";

                    var headerCell6 = new HtmlTableCell();
                    headerCell6.InnerText = "% of Quantity Processed till date (in MT)";

                    var headerCell7 = new HtmlTableCell();
                    headerCell7.InnerText = "Target for Weekly RDF Disposal";

                    var headerCell8 = new HtmlTableCell();
                    headerCell8.InnerText = "Target Date of completion as per Tender";

                    var headerCell9 = new HtmlTableCell();
                    headerCell9.InnerText = "Target Date of completion as extended";

                    var headerCell10 = new HtmlTableCell();
                    headerCell10.InnerText = "Actual Date of completion";


                    var headerCell11 = new HtmlTableCell();
                    headerCell11.InnerText = "Total Inert Disposed (in MT)";

                    var headerCell12 = new HtmlTableCell();
                    headerCell12.InnerText = "Total Good Earth Disposed (in MT)";

                    var headerCell13 = new HtmlTableCell();
                    headerCell13.InnerText = "Total RDF Disposed (in MT)";
                    
                    // Cells are added in header order, and the body cells below follow the same
                    // order to line up under them.
                    headerRow.Cells.Add(headerCell);
                    headerRow.Cells.Add(headerCell1);
                    headerRow.Cells.Add(headerCell2);
                    headerRow.Cells.Add(headerCell3);
                    headerRow.Cells.Add(headerCell4);

                    headerRow.Cells.Add(headerCell5);
                    headerRow.Cells.Add(headerCell6);
                    headerRow.Cells.Add(headerCell7);
                    headerRow.Cells.Add(headerCell8);
                    headerRow.Cells.Add(headerCell9);

                    headerRow.Cells.Add(headerCell10);
                    headerRow.Cells.Add(headerCell11);
                    headerRow.Cells.Add(headerCell12);
                    headerRow.Cells.Add(headerCell13);

                    tableReport.Rows.Add(headerRow);


                    intRowCnt++;
                    int intColor = intRowCnt;
                    for (int i = 0; i < dtExelData.Rows.Count; i++)
                    {
                        // Same derivation as in ExportToExcel: the master figure plus the detail
                        // sums, then that total as a share of the estimate.
                        double dbldailyprocqnty = 0;
                        double dblqntyprocess = 0;
                        double dblqntyprocesstilldt = 0;
                        double dblestmqnttobeProc = 0;
                        double dblpercentvale = 0;
                        double dblRDFQnty = 0;
                        double dblqntyprocess_inert = 0;
                        double dblqntyprocess_good = 0;

                        if (dtExelData.Rows[i]["qntyprocdtilldt"] != DBNull.Value)
                        {
                            dbldailyprocqnty = double.Parse(dtExelData.Rows[i]["qntyprocdtilldt"].ToString());
                        }


                        DataTable dttotqnty = objDataTransaction.SelectDataTable("select dumpsite_name,sum(qnty_prcd_ontheday_inert),sum(qnty_disposd_ontheday_inert),sum(qnty_disposd_ontheday_goodearth),sum(qnty_disposd_ontheday_rdf) from scaleup_plan_legacywst_dtl where ulb_name='" + EscapeSqlValue(dtExelData.Rows[i][2].ToString()) + "' and dumpsite_name='" + EscapeSqlValue(dtExelData.Rows[i][3].ToString()) + "' group by dumpsite_name");
                        if (dttotqnty.Rows.Count > 0)
                        {
                            if (dttotqnty.Rows[0][1] != DBNull.Value)
                            {
                                dblqntyprocess = double.Parse(dttotqnty.Rows[0][1].ToString());
                            }
                            if (dttotqnty.Rows[0][2] != DBNull.Value)
                            {
                                dblqntyprocess_inert = double.Parse(dttotqnty.Rows[0][2].ToString());
                            }
                            if (dttotqnty.Rows[0][3] != DBNull.Value)
                            {
                                dblqntyprocess_good = double.Parse(dttotqnty.Rows[0][3].ToString());
                            }
                            if (dttotqnty.Rows[0][4] != DBNull.Value)
                            {
                                dblRDFQnty = double.Parse(dttotqnty.Rows[0][4].ToString());
                            }

                        }
                        dblqntyprocesstilldt = dbldailyprocqnty + dblqntyprocess;

                        if (dtExelData.Rows[i]["estm_qnty_tobe_processed"] != DBNull.Value)
                        {
                            dblestmqnttobeProc = double.Parse(dtExelData.Rows[i]["estm_qnty_tobe_processed"].ToString());
                        }

                        dblpercentvale = (dblqntyprocesstilldt / dblestmqnttobeProc) * 100;
                        if (dblpercentvale > 0)
                        {
                            dblpercentvale = Math.Round(dblpercentvale, 2);
                        }


                        var bodyRow = new HtmlTableRow();




                        // A null agency, area, quantity or date gets an empty cell, so every later
                        // cell stays under its header, as the blank cell does in the spreadsheet.
                        if (dtExelData.Rows[i][2] != DBNull.Value)
                        {
                            var bodyCell3 = new HtmlTableCell();
                            bodyCell3.InnerText = dtExelData.Rows[i][2].ToString();
                            bodyRow.Cells.Add(bodyCell3);
                        }
                        if (dtExelData.Rows[i][3] != DBNull.Value)
                        {
                            var bodyCell4 = new HtmlTableCell();
                            bodyCell4.InnerText = dtExelData.Rows[i][3].ToString();
                            bodyRow.Cells.Add(bodyCell4);
                        }



                        if (dtExelData.Rows[i][39] != DBNull.Value)
                        {
                            var bodyCell5 = new HtmlTableCell();
                            bodyCell5.InnerText = dtExelData.Rows[i][39].ToString();
                            bodyRow.Cells.Add(bodyCell5);
                        }
                        else
                        {
                            bodyRow.Cells.Add(new HtmlTableCell());
                        }
                        // Area is shown as the stored text, whereas the spreadsheet parses it to a
                        // number.
                        if (dtExelData.Rows[i][5] != DBNull.Value)
                        {
                            var bodyCell6 = new HtmlTableCell();
                            bodyCell6.InnerText = dtExelData.Rows[i][5].ToString();
                            bodyRow.Cells.Add(bodyCell6);
                        }
                        else
                        {
                            bodyRow.Cells.Add(new HtmlTableCell());
                        }

                        // Tendered quantity is bold, like the processed-till-date cell that
                        // follows it.
                        if (dtExelData.Rows[i][40] != DBNull.Value)
                        {
                            var bodyCell9 = new HtmlTableCell();
                            bodyCell9.InnerText = dtExelData.Rows[i][40].ToString();
                            bodyCell9.Style.Add("font-weight", "bold");
                            bodyRow.Cells.Add(bodyCell9);
                        }
                        else
                        {
                            bodyRow.Cells.Add(new HtmlTableCell());
                        }

                        var bodyCell11 = new HtmlTableCell();
                        // Uses default double formatting for the current culture, so 450 shows as
                        // 450, not 450.00.
                        bodyCell11.InnerText = dblqntyprocesstilldt.ToString();
                        bodyCell11.Style.Add("font-weight", "bold");
                        bodyRow.Cells.Add(bodyCell11);

                        var bodyCell12 = new HtmlTableCell();
                        bodyCell12.InnerText = dblpercentvale.ToString()+ "%";
                        // Same thresholds as the spreadsheet, but with named CSS colours; a NaN
                        // percentage gets no style.
                        if (dblpercentvale > 99)
                        {
                            bodyCell12.Style.Add("background-color", "Green");
                            bodyCell12.Style.Add("font-weight", "bold");

                        }
                        else if (dblpercentvale >= 80 && dblpercentvale <= 99)
                        {
                            bodyCell12.Style.Add("background-color", "Yellow");
                            bodyCell12.Style.Add("font-weight", "bold");
                        }
                        else if (dblpercentvale < 80)
                        {
                            bodyCell12.Style.Add("background-color", "Red");
                            bodyCell12.Style.Add("font-weight", "bold");
                        }
                        bodyRow.Cells.Add(bodyCell12);

                        if (dtExelData.Rows[i][43] != DBNull.Value)
                        {
                            var bodyCell13 = new HtmlTableCell();
                            // Parsing and reformatting normalises the stored text, so 12.50 shows
                            // as 12.5. A non-numeric value throws and stops the table build at
                            // this record.
                            bodyCell13.InnerText = (double.Parse(dtExelData.Rows[i][43].ToString())).ToString();
                            bodyRow.Cells.Add(bodyCell13);
                        }
                        else
                        {
                            bodyRow.Cells.Add(new HtmlTableCell());
                        }
                        // The three dates go through clsContant.convertDate2, as in the
                        // spreadsheet.
                        if (dtExelData.Rows[i][44] != DBNull.Value)
                        {
                            var bodyCell14 = new HtmlTableCell();
                            bodyCell14.InnerText = clsContant.convertDate2(dtExelData.Rows[i][44].ToString());
                            bodyRow.Cells.Add(bodyCell14);
                        }
                        else
                        {
                            bodyRow.Cells.Add(new HtmlTableCell());
                        }
                        if (dtExelData.Rows[i][45] != DBNull.Value)
                        {
                            var bodyCell15 = new HtmlTableCell();
                            bodyCell15.InnerText = clsContant.convertDate2(dtExelData.Rows[i][45].ToString());
                            bodyRow.Cells.Add(bodyCell15);
                        }
                        else
                        {
                            bodyRow.Cells.Add(new HtmlTableCell());
                        }
                        if (dtExelData.Rows[i][47] != DBNull.Value)
                        {
                            var bodyCell16 = new HtmlTableCell();
                            bodyCell16.InnerText = clsContant.convertDate2(dtExelData.Rows[i][47].ToString());
                            bodyRow.Cells.Add(bodyCell16);
                        }
                        else
                        {
                            bodyRow.Cells.Add(new HtmlTableCell());
                        }


                        // The three disposal totals come from the detail sums and are zero when no
                        // detail rows match.
                        var bodyCell19 = new HtmlTableCell();
                        bodyCell19.InnerText =  (dblqntyprocess_inert).ToString(); ;
                        bodyRow.Cells.Add(bodyCell19);

                        var bodyCell20 = new HtmlTableCell();
                        bodyCell20.InnerText =  (dblqntyprocess_good).ToString(); ;
                        bodyRow.Cells.Add(bodyCell20);

                        var bodyCell21 = new HtmlTableCell();
                        bodyCell21.InnerText =  (dblRDFQnty).ToString();
                        bodyRow.Cells.Add(bodyCell21);

                        tableReport.Rows.Add(bodyRow);
                        intRowCnt++;

                    }





                }


            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Looks up the master row for one ULB and dumpsite and returns the given daily quantity as
        /// a percentage of its estm_qnty_tobe_processed_perday; 25 against 200 gives 12.5. Only the
        /// first matching row counts. With no row, or when the estimate fails to parse (which is
        /// logged), it returns 0. A zero estimate gives Infinity or NaN instead.
        /// </summary>
        private double CalculatePercentage(string strULB, string strDumpsiteNm, double dbldailyprocqnty)
        {
            double dblestmqntytobe = 0;
            double dblpercentval = 0;
            try
            {
                DataTable dtGetEstmQnty = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_name='" + EscapeSqlValue(strULB) + "' and dumpsite_name='" + EscapeSqlValue(strDumpsiteNm) + "'");
                if (dtGetEstmQnty.Rows.Count > 0)
                {
                    dblestmqntytobe = double.Parse(dtGetEstmQnty.Rows[0]["estm_qnty_tobe_processed_perday"].ToString().Trim());
                    dblpercentval = (dbldailyprocqnty / dblestmqntytobe) * 100;
                }
            }
            catch(Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            return dblpercentval;
        }

        protected void setCalculation(object sender, EventArgs e)
        {

        }



    }
}
