/*
 * Builds an asset register report page that reads every row of the assets_master table and shows
 * it in three ways: as rows appended to an HTML table, as a styled Excel workbook, or as a CSV
 * download. Page_Load runs first on every request, sends visitors with no session name to the
 * login page, opens the pooled database connections and, on first load only, adjusts which
 * controls are visible by role. The click handlers then query through the shared
 * objDataTransaction and either fill tableReport or write a file straight into the response. The
 * grid and the Excel export share one column rule: they skip column 0 and the last three columns,
 * and format positions 13, 14, 16, 17, 19, 20 and 22 as dates.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

using System.Text;
using OfficeOpenXml;
using System.Drawing;
using System.Web.UI.DataVisualization.Charting;

namespace sybevan
{
    public partial class assetregisterreport : System.Web.UI.Page
    {

        public string strCurVaccin = "";
        public string strCurCode = "";
        public string strGpId;
        public String strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;

        private int intFlag = 0;

        /// <summary>
        /// One data access object per page instance; every query in this page goes through it, so
        /// createDbConnections in Page_Load must run before any handler uses it.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();


        protected void Page_Load(object sender, EventArgs e)
        {


            // Redirecting with endResponse true stops the request here, so the lines below, which
            // call ToString on Session["name"], only run when a name is in the session.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }

            // Opened on every request, postbacks included, because the click handlers run after
            // Page_Load and query through this object.
            objDataTransaction.createDbConnections();


            lblUser.Text = Session["name"].ToString();

         

            // Role-based visibility is set only on the first load; on postbacks the controls keep
            // their state from view state.
            if (!IsPostBack)
            {


                HttpContext context = HttpContext.Current;

                // The value is reached through the class name, so it is static and shared by every
                // request in the application, and each first load of this page sets it back to 1.
                clsContant.intTempSlNo = 1;

                // Only the "ALLAREL Administrator" branch changes anything. Administrator, CVC,
                // ULBUPHC, ULB and CVCDISTRICT, and any other role, leave the controls as the
                // markup declares them.
                if (Session["role"].ToString() == "Administrator")
                {
                }
                else if (Session["role"].ToString() == "ALLAREL Administrator")
                {

                    // For this role, dd92 is hidden and Li2 and A931 to A937 are shown.
                    dd92.Visible = false;
                    Li2.Visible = true;
                    A931.Visible = true;
                    A932.Visible = true;
                    A933.Visible = true;
                    A934.Visible = true;
                    A935.Visible = true;
                    A936.Visible = true;
                    A937.Visible = true;



                    // Every control below in this branch is hidden. Adding a control to the markup
                    // that this role must not see means adding a line here.
                    Li1.Visible = false;
                    A555.Visible = false;
                    A556.Visible = false;
                    A557.Visible = false;
                    A558.Visible = false;
                    A559.Visible = false;
                    A560.Visible = false;
                    A561.Visible = false;
                    A562.Visible = false;
                    A563.Visible = false;
                    A564.Visible = false;
                    A565.Visible = false;
                    A566.Visible = false;
                    A567.Visible = false;
                    A568.Visible = false;
                    A569.Visible = false;
                    A570.Visible = false;
                    A571.Visible = false;
                    A572.Visible = false;
                    A573.Visible = false;
                    A574.Visible = false;
                    A575.Visible = false;
                    A576.Visible = false;
                    A577.Visible = false;
                    A578.Visible = false;

                    dd1.Visible = false;
                    A1.Visible = false;
                    A17.Visible = false;
                    A14.Visible = false;

                    dd2.Visible = false;
                    A2.Visible = false;
                    A19.Visible = false;
                    A7.Visible = false;

                    dd3.Visible = false;
                    A5.Visible = false;
                    A20.Visible = false;
                    A8.Visible = false;

                    dd4.Visible = false;
                    A3.Visible = false;
                    A21.Visible = false;
                    A10.Visible = false;

                    dd5.Visible = false;
                    A4.Visible = false;
                    A22.Visible = false;
                    A11.Visible = false;

                    dd6.Visible = false;
                    A6.Visible = false;
                    A23.Visible = false;
                    A13.Visible = false;

                    dd7.Visible = false;
                    A9.Visible = false;
                    A24.Visible = false;
                    A15.Visible = false;

                    dd8.Visible = false;
                    A12.Visible = false;
                    A25.Visible = false;
                    A16.Visible = false;

                    dd9.Visible = false;
                    A18.Visible = false;
                    A26.Visible = false;
                    A27.Visible = false;

                    dd10.Visible = false;
                    A28.Visible = false;
                    A29.Visible = false;
                    A30.Visible = false;

                    dd11.Visible = false;
                    AA31.Visible = false;
                    AA32.Visible = false;
                    AB51.Visible = false;
                    AB52.Visible = false;
                    AA33.Visible = false;
                    AA36.Visible = false;
                    AA37.Visible = false;
                    AA38.Visible = false;
                    AA39.Visible = false;
                    AA40.Visible = false;
                    AA41.Visible = false;
                    AA99.Visible = false;
                    AA42.Visible = false;
                    AA43.Visible = false;
                    AB53.Visible = false;


                    dd12.Visible = false;
                    AA45.Visible = false;
                    AA46.Visible = false;
                    AA47.Visible = false;
                    AA48.Visible = false;
                    AA49.Visible = false;

                    A921.Visible = false;
                    A922.Visible = false;
                    A923.Visible = false;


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



        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // Signs out of forms authentication, clears the three session keys, then abandons
                // the session, so a later Page_Load finds no name and goes to login.
                FormsAuthentication.SignOut();
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();
                // endResponse true ends the request here, so no more of the page lifecycle runs
                // after logout.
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

               
                // endResponse false lets the current request finish its lifecycle instead of
                // stopping at once; the browser still gets the redirect.
                Response.Redirect("~/default.aspx", false);

            }
            catch (Exception ex)
            {

                clsLogWriter.writeEx(ex, this);

            }
        }


        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            string strQuery = "";
            DataTable dtTask = null;
            DataTable dtActivity = null;
            int j = 0;
            string strMnth = "";


            // Both branches build the same query, so every user gets all rows ordered by slno.
            if (Session["name"].ToString() == "Administrator")
            {
                strQuery = "select * from assets_master order by slno";
            }
            else
            {
                strQuery = "select * from assets_master order by slno";
            }


            // Reads through SelectDataTableLong, unlike the grid and CSV handlers, which use
            // SelectDataTable.
            dtTask = objDataTransaction.SelectDataTableLong(strQuery);

            // With no rows nothing is sent and the user gets no message; the page simply posts
            // back.
            if (dtTask.Rows.Count > 0)
            {
                // j is still 0 here and is passed as the table flag.
                ExportToExcel(dtTask, j);
            }
        }




        /// <summary>
        /// Reorders a fixed-width date string by position, reading the year from characters 6 to 9,
        /// then the month, then the day; "25/12/yyyy" gives "yyyy/12/25". Characters 2 and 5 are
        /// never checked, so any separator works.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                // An input shorter than 10 characters makes Substring throw before the assignment,
                // so the catch logs the error and returns the input unchanged; a null input is
                // also logged and null is returned.
                strValue = (strValue.Substring(6, 4)) + "/" + (strValue.Substring(3, 2)) + "/" + (strValue.Substring(0, 2));
                return strValue;
            }
            catch (Exception ex) { clsLogWriter.writeEx(ex, this); return strValue; }
        }










        /// <summary>
        /// Swaps the first two slash-separated parts and pads each to two digits. "3/7/yyyy
        /// hh:mm:ss" gives "07/03/yyyy", because the third part is cut to its first four
        /// characters, which drops any time.
        /// </summary>
        protected String LocalDateTime(Object strDateTime)
        {
            // ToString runs outside the try, so a null argument throws to the caller instead of
            // being caught.
            String strValue = strDateTime.ToString();
            try
            {

                string[] strC = strValue.Split('/');
                if (strC[0].Length == 1)
                {
                    strC[0] = "0" + strC[0];
                }
                if (strC[1].Length == 1)
                {
                    strC[1] = "0" + strC[1];
                }
                strC[2] = strC[2].Substring(0, 4);
                strValue = strC[1] + "/" + strC[0] + "/" + strC[2];
                return strValue;
            }
            catch (Exception ex)
            {
                // Input with fewer than three parts, or a third part shorter than four characters,
                // lands here and is returned exactly as received, without logging.
                return strValue;
            }

        }

        /// <summary>
        /// Same parsing as LocalDateTime, but output is year-month-day with dashes and the parts
        /// are not swapped: "3/7/yyyy hh:mm:ss" gives "yyyy-03-07". It assumes the first part is
        /// the month.
        /// </summary>
        protected String DatabaseDateTime(Object strDateTime)
        {
            String strValue = strDateTime.ToString();
            try
            {

                string[] strC = strValue.Split('/');
                if (strC[0].Length == 1)
                {
                    strC[0] = "0" + strC[0];
                }
                if (strC[1].Length == 1)
                {
                    strC[1] = "0" + strC[1];
                }
                strC[2] = strC[2].Substring(0, 4);
                strValue = strC[2] + "-" + strC[0] + "-" + strC[1];
                return strValue;
            }
            catch (Exception ex)
            {
                // Malformed input is returned unchanged and not logged, so callers may get back a
                // string in the original format.
                return strValue;
            }

        }

        /// <summary>
        /// Appends one HTML row per database row to tableReport. Rows added here are not in view
        /// state, so they must be rebuilt on each postback that needs them.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            try
            {
                string strQuery = "";


                strQuery = "select * from assets_master order by slno";
                DataTable dtActVal = objDataTransaction.SelectDataTable(strQuery);



                if (dtActVal.Rows.Count > 0)
                {
                    // k flips between 0 and 1 after each row, so rows 1, 3, 5 and so on get the
                    // "active-row" class, which gives alternating row styling.
                    int k = 0;
                    for (int i = 0; i < dtActVal.Rows.Count; i++)
                    {

                        HtmlTableRow r = new HtmlTableRow();

                        

                        if (k == 1)
                            r.Attributes.Add("class", "active-row");

                        // Starts at 1 to skip the first column and stops before the last three;
                        // with 27 columns, j runs from 1 to 23, which gives 23 cells per row.
                        for (int j = 1; j < dtActVal.Columns.Count-3; j++)
                        {

                            HtmlTableCell c = new HtmlTableCell();



                            // A null value still adds an empty cell, so later values stay under
                            // the right headers.
                            if (dtActVal.Rows[i][j] != DBNull.Value)
                            {
                                // These positions hold dates and go through
                                // clsContant.convertDate2; every other value is shown as its plain
                                // ToString text.
                                if (j == 13 || j ==14 || j==16 || j ==17 || j==19 || j == 20 || j ==22)
                                {
                                    c.InnerText = clsContant.convertDate2(dtActVal.Rows[i][j].ToString());
                                }
                                else
                                {
                                    c.InnerText = dtActVal.Rows[i][j].ToString();
                                }
                               
                            }



                            r.Cells.Add(c);

                        }

                        tableReport.Rows.Add(r);
                        if (k == 0)
                        { k = 1; }
                        else
                        {
                            k = 0;
                        }
                    }


                }
                else
                {
                    // Only an empty result reaches this alert. A query failure goes to the catch
                    // below and is logged with no message to the user.
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('No Recor exist')", true);
                    return;
                }

            }
            catch (Exception ex) { clsLogWriter.writeEx(ex, this); }
        }







        /// <summary>
        /// Builds a one-sheet workbook in memory with a merged title row, a header row of 23 fixed
        /// titles and then the data rows, and streams it as an .xlsx attachment. Any failure,
        /// including a price that will not parse, is logged and no file is sent.
        /// </summary>
        public void ExportToExcel(DataTable dtExelData, int intTableFlag)
        {
            try
            {
                using (ExcelPackage pck = new OfficeOpenXml.ExcelPackage())
                {
                    ExcelWorksheet ws = pck.Workbook.Worksheets.Add("Asset Register");

                        // FindSystemTimeZoneById throws if the server has no zone with this id,
                        // which sends control to the catch and stops the export.
                        System.TimeZoneInfo INDIAN_ZONE = System.TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                        string strDateTime = System.TimeZoneInfo.ConvertTimeFromUtc(System.DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy HH:mm:ss");

                        // "dd/MM/yyyy HH:mm:ss" is always 19 characters, so the first 10 are the
                        // date and Substring(10) keeps the leading space and the time.
                        string strTime = strDateTime.Trim().Substring(10);
                        strDateTime = strDateTime.Trim().Substring(0, 10);





                    // intRowPos is the next sheet row to write and goes up after each block;
                    // intColPos is reset for every data row.
                    int intRowPos = 1;
                    int intColPos = 1;

                    // Only the first 12 columns get set widths; columns 13 to 23 keep the sheet
                    // default.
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

                    if (dtExelData.Rows.Count != 0)
                    {
                        ws.Cells[intRowPos, intColPos].Value = "Asset Register";
                        // The title is merged across columns 1 to 23 to match the 23 header titles
                        // written below.
                        using (ExcelRange Rng = ws.Cells[intRowPos, intColPos, intRowPos, 23])
                        {
                            Rng.Style.Font.Bold = true;

                            Rng.Merge = true;
                            Rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;


                            Rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                            Rng.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));
                            Rng.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;

                            Rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                        }

                        intRowPos++;




                        // The titles are positional. Sheet column n holds source column n, because
                        // j and intColPos both start at 1 and both go up once per pass, so these
                        // titles must follow the column order of assets_master.
                        ws.Cells[intRowPos, 1].Value = "Item Type";
                        ws.Cells[intRowPos, 2].Value = "Item Name";
                        ws.Cells[intRowPos, 3].Value = "Item Description";
                        ws.Cells[intRowPos, 4].Value = "Item Serial No (Unique)";
                        ws.Cells[intRowPos, 5].Value = "Make/Company/Brand";
                        ws.Cells[intRowPos, 6].Value = "Installed at Building";
                        ws.Cells[intRowPos, 7].Value = "Floor";
                        ws.Cells[intRowPos, 8].Value = "Cell";
                        ws.Cells[intRowPos, 9].Value = "Room No.";
                        ws.Cells[intRowPos, 10].Value = "Assigned To - Name";
                        ws.Cells[intRowPos, 11].Value = "Assigned To - Designation";
                        ws.Cells[intRowPos, 12].Value = "Purchase Price";
                        ws.Cells[intRowPos, 13].Value = "Purchase Date";
                        ws.Cells[intRowPos, 14].Value = "Installation Date";
                        ws.Cells[intRowPos, 15].Value = "Under Warranty";
                        ws.Cells[intRowPos, 16].Value = "Warranty Start Date";
                        ws.Cells[intRowPos, 17].Value = "Warranty End Date";
                        ws.Cells[intRowPos, 18].Value = "Under AMC";
                        ws.Cells[intRowPos, 19].Value = "AMC Start Date";
                        ws.Cells[intRowPos, 20].Value = "AMC End Date";
                        ws.Cells[intRowPos, 21].Value = "Last Service Done Through";
                        ws.Cells[intRowPos, 22].Value = "Last Service Date";
                        ws.Cells[intRowPos, 23].Value = "Functional/Non Functional";


                        using (ExcelRange Rng = ws.Cells[intRowPos, 1, intRowPos, 23])
                        {
                            Rng.Style.Font.Bold = true;
                            Rng.Style.WrapText = true;


                            Rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                            Rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;

                            Rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                            Rng.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(133, 255, 174));
                            Rng.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;

                            Rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                        }
                        intRowPos++;


                        // The first data row is kept so the data border range below covers only
                        // the data rows, from row 3 onward.
                        int intRowStart = intRowPos;



                        for (int i = 0; i < dtExelData.Rows.Count; i++)
                        {

                            intColPos = 1;
                            // Uses the same bounds as the HTML grid: source column 0 and the last
                            // three are left out.
                            for (int j = 1; j < dtExelData.Columns.Count - 3; j++)
                            {
                                // These positions are written as text, so Excel keeps leading
                                // zeros and will not read them as numbers.
                                if (j == 1 || j == 2 || j == 3 || j == 4 || j == 5 || j == 6 || j == 7 || j == 8 || j == 9 || j == 10 || j == 11 || j == 15 || j == 18 || j == 21 || j == 23)
                                {
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                    {
                                        (ws.Cells[intRowPos, intColPos]).Value = dtExelData.Rows[i][j].ToString();
                                    }
                                }
                                else
                                {
                                    // Date positions are written as the string returned by
                                    // convertDate2, not as Excel date values.
                                    if (j == 13 || j == 14 || j == 16 || j == 17 || j == 19 || j == 20 || j == 22)
                                    {
                                        if (dtExelData.Rows[i][j] != DBNull.Value)
                                        {
                                            (ws.Cells[intRowPos, intColPos]).Value = clsContant.convertDate2(dtExelData.Rows[i][j].ToString());
                                        }
                                    }
                                    else if (j == 12)
                                    {
                                        // Position 12 is parsed as a Double so the price becomes a
                                        // numeric cell. A non-numeric value throws, and the outer
                                        // catch then drops the whole export.
                                        if (dtExelData.Rows[i][j] != DBNull.Value)
                                        {
                                            (ws.Cells[intRowPos, intColPos]).Value = Double.Parse(dtExelData.Rows[i][j].ToString());
                                        }
                                    }

                                }


                                // Moves on for every j, including null and unhandled positions, so
                                // columns stay aligned. If the table has more columns, any
                                // position past 23 writes nothing.
                                intColPos = intColPos + 1;
                            }



                            intRowPos = intRowPos + 1;

                        }

                        // intRowPos has already moved past the last data row, so intRowPos - 1 is
                        // the last row written.
                        using (ExcelRange Rng = ws.Cells[intRowStart, 1, intRowPos - 1, 23])
                        {
                            Rng.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;

                            Rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.WrapText = true;
                            Rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                            Rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                        }
                    }
                  

                    // Covers rows 1 to intRowPos, which is one row past the last data row, and
                    // columns 1 to 23, and sets the font for the whole block.
                    ExcelRange rg1 = ws.Cells[1, 1, intRowPos, 23];
                    var font = rg1.Style.Font;
                    font.SetFromFont(new System.Drawing.Font("Times New Roman", 12));
                    ws.Protection.IsProtected = false;
                    ws.Protection.AllowSelectLockedCells = false;

                    // Clearing first removes any page markup already buffered, so the response
                    // holds only the workbook bytes.
                    Response.Clear();
                    Response.AddHeader("content-disposition", "attachment;  filename=Asset Register.xlsx");
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    // GetAsByteArray creates the whole file in memory before it is written.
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
        /// Builds CSV text with a header row of unquoted column names, then one line per data row
        /// with each value quoted and any inner quote doubled, so He said "hi" becomes "He said
        /// ""hi""". Every field, header names included, is followed by a comma, so each line ends
        /// with a trailing comma before CRLF. A table with no columns gives an empty string.
        /// </summary>
        public static string ToCSV(DataTable dataTable)
        {
            StringBuilder sbData = new StringBuilder();

            if (dataTable.Columns.Count != 0)
            {
                foreach (DataColumn col in dataTable.Columns)
                {
                    sbData.Append(col.ColumnName + ",");
                }
                sbData.Append("\r\n");

                foreach (DataRow dr in dataTable.Rows)
                {
                    foreach (DataColumn column in dataTable.Columns)
                    {
                        sbData.Append("\"" + dr[column].ToString().Replace("\"", "\"\"") + "\",");
                    }
                    sbData.Append("\r\n");
                }
            }
            return sbData.ToString();
        }

        protected void linkDownload_Click(object sender, EventArgs e)
        {
            try
            {
                string strQuery = "";
                // Lists 23 columns by name, in the same order as the Excel headers, so the output
                // does not depend on how the table itself orders its columns.
                strQuery = "select item_type,item_name,item_description,item_slno,item_make,building,floor,cell,room_no,assigned_to_name,assigned_to_desig,item_purchase_price,item_purchase_date,item_install_date,under_warranty,warranty_start_date,warranty_end_date,under_amc,amc_start_date,amc_end_date,last_service_done_through,last_service_done_date,functional_status from assets_master order by slno";


              DataTable   dtOutput = objDataTransaction.SelectDataTable(strQuery);

                // Renaming is done by position, so these names are correct only while the select
                // list keeps this order and count.
                dtOutput.Columns[0].ColumnName = "Item Type";
                dtOutput.Columns[1].ColumnName = "Item Name";
                dtOutput.Columns[2].ColumnName = "Item Description";
                dtOutput.Columns[3].ColumnName = "Item Serial No (Unique)";
                dtOutput.Columns[4].ColumnName = "Make/Company/Brand";
                dtOutput.Columns[5].ColumnName = "Installed at Building";
                dtOutput.Columns[6].ColumnName = "Floor";
                dtOutput.Columns[7].ColumnName = "Cell";
                dtOutput.Columns[8].ColumnName = "Room No";
                dtOutput.Columns[9].ColumnName = "Assigned To - Name";
                dtOutput.Columns[10].ColumnName = "Assigned To - Designation";
                dtOutput.Columns[11].ColumnName = "Purchase Price";
                dtOutput.Columns[12].ColumnName = "Purchase Date";
                dtOutput.Columns[13].ColumnName = "Installation Date";
                dtOutput.Columns[14].ColumnName = "Under Warranty";
                dtOutput.Columns[15].ColumnName = "Warranty Start Date";
                dtOutput.Columns[16].ColumnName = "Warranty End Date";
                dtOutput.Columns[17].ColumnName = "Under AMC";
                dtOutput.Columns[18].ColumnName = "AMC Start Date";
                dtOutput.Columns[19].ColumnName = "AMC End Date";
                dtOutput.Columns[20].ColumnName = "Last Service Done Through";
                dtOutput.Columns[21].ColumnName = "Last Service Date";
                dtOutput.Columns[22].ColumnName = "Functional/Non Functional";

                if (dtOutput != null)
                {
                    // With no rows nothing is written and the user gets no message.
                    if (dtOutput.Rows.Count > 0)
                    {
                        Response.Clear();
                        // Clears headers and content so only the CSV header and body are sent,
                        // then Response.End stops the rest of the page from rendering into the
                        // download.
                        Response.ClearHeaders();
                        Response.ClearContent();
                        Response.ContentType = "text/CSV";
                        Response.AddHeader("content-disposition", "attachment; filename=ASSET REGISTER.csv");
                        Response.Write(ToCSV(dtOutput));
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
