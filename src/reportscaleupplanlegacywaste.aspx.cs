/*
 * Shows a legacy-waste scale-up plan page and exports it as an Excel workbook. Page_Load runs on
 * every request: it requires a session name, then opens the connection in objDataTransaction,
 * which every query here uses. On the first load it fills the ULB list with LoadULB and then calls
 * LockControls, which needs that list already filled. LockControls either shows the all-ULB
 * checkbox or pins the list to the user's own ULB. The export button runs a master and a detail
 * query, and ExportToExcel writes both blocks into one EPPlus worksheet sent as an .xlsx
 * attachment; the checkbox's visible and checked state chooses both the queries and the file name.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Drawing;
using System.Collections.Generic;

namespace sybevan
{
    public partial class reportscaleupplanlegacywaste : System.Web.UI.Page
    {
       
        public string strCurVaccin = "";
        public string strCurCode = "";
        private int intFlag = 0;
        public string strGpId;
        public string strFileNm;
        public  string strChildId;
        public  string strChldCatg;
        public  string strCategory;
        public  string strChildNew;
        /// <summary>
        /// One instance per page object, and ASP.NET builds a new page for each request. The
        /// connection must be set up in Page_Load before LoadULB, LockControls or the export
        /// handler query through it.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Passing true to Redirect ends the request here, so the ToString call on
            // Session["name"] below is never reached with a null value.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            // Runs on postbacks too, so the export click handler, which fires after Page_Load,
            // finds the connection already set up.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString(); //-- Display User
            if (!IsPostBack)
            {
                HttpContext contxt = HttpContext.Current;

                // Assigned through the class name, so this value belongs to clsContant's static
                // state and is shared beyond this page instance.
                clsContant.intTempSlNo = 1;
                // LoadULB must run first, because LockControls selects an entry by finding its
                // text among the items LoadULB adds.
                LoadULB();
                LockControls();
                // The role checks read Session["role"], while LockControls decides access from
                // Session["name"]. Administrator, ULB and CVCDISTRICT change nothing here. The
                // BRIVELOR roles only hide menu groups dd1 to dd11.
                if (Session["role"].ToString() == "Administrator")
                {
                   
                }
                else if (Session["role"].ToString() == "BRIVELOR" || Session["role"].ToString() == "BRIVELOR Administrator" )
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
                else if (Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB"  )
                {
                    
                }
                else if (Session["role"].ToString() == "CVCDISTRICT" )
                {
                    
                }
         
            }


        }

        /// <summary>
        /// Doubles each backslash and each single quote so the value can sit inside a quoted SQL
        /// literal. For example, O'Neil\x becomes O''Neil\\x. Backslashes are replaced before
        /// quotes, so the quotes added by the second step are not processed again. A null argument
        /// throws.
        /// </summary>
        private static string EscapeSqlValue(string strValue)
        {
            return strValue.Replace("\\", "\\\\").Replace("'", "''");
        }
        
        /// <summary>
        /// Fills ddlULB with one item per ulb_master row, showing ulb_name as the text and ulb_code
        /// as the value, in name order. Any exception is logged and the page keeps whatever items
        /// the list already had.
        /// </summary>
        private void LoadULB()
        {
            try
            {

                DataTable dtULB = new DataTable();
                dtULB = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");

                List<ListItem> list = new List<ListItem>();

                 // The list is cleared only when the query returns rows. With zero rows, any items
                 // declared in the markup stay in place.
                 if (dtULB.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtULB.Rows.Count; i++)
                    {
                        list.Add(new ListItem(dtULB.Rows[i]["ulb_name"].ToString(), dtULB.Rows[i]["ulb_code"].ToString()));
                    }
                    // The items are collected first and then added in one AddRange call.
                    ddlULB.Items.AddRange(list.ToArray());
                    // Selects the first name. LockControls may change this selection for users
                    // tied to one ULB.
                    ddlULB.SelectedIndex = 0;
                }

              

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            finally
            {

            }
        }

   

        /// <summary>
        /// Sets what the ULB controls allow for the current user. The all-ULB checkbox is hidden by
        /// default. For the two administrator names it is shown and the list stays free. For any
        /// other name that matches a ulb_master row, the list is fixed on that ULB and disabled.
        /// For a name with no match, the list stays enabled and the checkbox stays hidden.
        /// Exceptions are only logged.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                lblAllULB.Visible = false;
                chkAllULB.Visible = false;

                // The early return keeps the list enabled, on LoadULB's first entry, so these
                // users can pick any ULB or tick the checkbox.
                if ((Session["name"].ToString() == "Administrator") || Session["name"].ToString() == "BRIVELOR Administrator")
                {
                    lblAllULB.Visible = true;
                    chkAllULB.Visible = true;
                    return;
                }

                DataTable dt = new DataTable();
                // The trimmed session name is escaped and compared with ulb_name for an exact
                // match.
                dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + EscapeSqlValue(Session["name"].ToString().Trim()) + "'");
         

                if (dt.Rows.Count > 0)
                {
                    // FindByText needs the whole text to match. LoadULB adds the names untrimmed,
                    // while this lookup is trimmed.
                    ListItem item = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                    if (item != null)
                    {
                        // ClearSelection is needed first: a DropDownList allows only one selected
                        // item, so marking a second item without clearing would fail.
                        ddlULB.ClearSelection();
                        item.Selected = true;
                    }

                    // The list is disabled whenever a matching row exists, even if no list item
                    // matched, in which case the first entry stays selected.
                    ddlULB.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            finally
            {

            }
        }

   
        /// <summary>
        /// Removes the forms-authentication ticket, clears the three session keys, abandons the
        /// session, then sends the user to the login page. Passing true ends the request at the
        /// redirect.
        /// </summary>
        protected void linkLogout_Click(object sender, System.EventArgs e)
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
            finally
            {

            }
        }

        /// <summary>
        /// Passing false lets the rest of the page lifecycle run. The client still receives the
        /// redirect to the default page.
        /// </summary>
        protected void linkPreviousPage_Click(object sender, System.EventArgs e)
        {
            try
            {
                HttpContext context = HttpContext.Current;
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            finally
            {

            }
        }


       
        /// <summary>
        /// Builds the master and detail queries from the checkbox or the selected ULB, runs both,
        /// and exports only when the master query returns rows. If only the detail table has rows
        /// for the ULB, no file is sent and the page simply reloads. This handler has no try/catch
        /// of its own, so an exception from either query leaves it.
        /// </summary>
        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable dtULB = new DataTable();
            DataTable dtULBDtl = new DataTable();
            int intTableFlag = 0;

            string strSQL = "";
            string strSQLDtl = "";
            // The all-records query runs only while the checkbox is visible. LockControls shows it
            // only when Session["name"] is "Administrator" or "BRIVELOR Administrator", so a
            // posted checked value alone does not select every local body.
            if ((chkAllULB.Visible == true) && chkAllULB.Checked)
            {
               
                    strSQL = "select * from scaleup_plan_legacywst_master order by ulb_code,slno";
                    strSQLDtl = "select * from scaleup_plan_legacywst_dtl order by ulb_code,slno";
             

            }
            else
            {
               
                    // The filter uses ulb_name taken from the item's text, not the ulb_code stored
                    // as the item's value.
                    strSQL = "select * from  scaleup_plan_legacywst_master where ulb_name='" + EscapeSqlValue(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";
                    // ListItem.ToString returns the item's Text, so this filters on the same name
                    // as the master query.
                    strSQLDtl = "select * from scaleup_plan_legacywst_dtl where ulb_name='" + EscapeSqlValue(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";
                 

            }


            dtULB = objDataTransaction.SelectDataTable(strSQL);
            dtULBDtl = objDataTransaction.SelectDataTable(strSQLDtl);

            if (dtULB.Rows.Count > 0)
            {
                // intTableFlag is still 0 here; nothing in this handler changes it.
                ExportToExcel(dtULB, dtULBDtl, intTableFlag);
            }
        }

       
        
        /// <summary>
        /// Reorders a string shaped like dd/MM/yyyy into year/middle/first order by fixed
        /// positions. For example, 25/12/2023 becomes 2023/12/25. Each separator is replaced with a
        /// slash whatever it was. Input shorter than 10 characters makes Substring throw; the error
        /// is logged and the input is returned unchanged.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                // strValue is reassigned only after the whole expression succeeds, so the catch
                // block still holds the original text.
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
 
                 return strValue;
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                return strValue;
            }

            finally
            {

            }
        }

        /// <summary>
        /// Splits on slashes, pads the first two parts to two digits, keeps the first four
        /// characters of the third part (dropping any time), and swaps the first two parts. For
        /// example, 3/7/2023 10:00:00 gives 07/03/2023. Fewer than three parts or a short third
        /// part lands in the catch, which returns the original text. A null argument throws before
        /// the try block.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strValue = strDateTime.ToString();
            try
            {
                string[] strDate = strValue.ToString().Split('/');
                if (strDate[0].Length == 1)
                {
                    strDate[0] = "0" + strDate[0];
                }
                if (strDate[1].Length == 1)
                {
                    strDate[1] = "0" + strDate[1];
                }
                strDate[2] = strDate[2].Substring(0, 4);
                strValue = strDate[1] + "/" + strDate[0] + "/" + strDate[2];
                return strValue;
            }
            catch (Exception)
            {
                return strValue;
            }
        }

        /// <summary>
        /// Uses the same parsing as LocalDateTime but outputs third-first-second with dashes. For
        /// example, 3/7/2023 10:00:00 gives 2023-03-07. It fails the same way on malformed or null
        /// input.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strValue = strDateTime.ToString();
            try
            {
                string[] strDate = strValue.ToString().Split('/');
                if (strDate[0].Length == 1)
                {
                    strDate[0] = "0" + strDate[0];
                }
                if (strDate[1].Length == 1)
                {
                    strDate[1] = "0" + strDate[1];
                }
                strDate[2] = strDate[2].Substring(0, 4);
                strValue = strDate[2] + "-" + strDate[0] + "-" + strDate[1];
                return strValue;
            }
            catch (Exception)
            {
                return strValue;
            }
            finally
            {

            }
        }

        /// <summary>
        /// Has an empty body, so a click only causes a postback, and Page_Load skips its first-load
        /// branch.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Writes one worksheet: first a title, a header row and the master rows, then, right below
        /// them, a title, a header row and the detail rows. It then replaces the page response with
        /// the workbook bytes. Any exception, including a parse failure on a single cell, is logged
        /// and no file is sent. intTableFlag is not read.
        /// </summary>
        public void ExportToExcel(DataTable dtExelData, DataTable dtExcelDataDtl, int intTableFlag)
        {
            
            try
            {

                using (ExcelPackage pck = new ExcelPackage())
                {

                    ExcelWorksheet ws = pck.Workbook.Worksheets.Add("Scale Up Plan - Detail Report");
                    // This is a Windows time-zone ID. If the server does not have it, the method
                    // throws and the export goes to the catch.
                    TimeZoneInfo timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    string strGeneratedDate = TimeZoneInfo.ConvertTimeFromUtc(System.DateTime.UtcNow, timeZoneInfo).ToString("dd/MM/yyyy HH:mm:ss");
                    // The format gives 19 characters: characters 0–9 are the date, and
                    // Substring(10) keeps the time with its leading space. In a custom format, a
                    // slash becomes the culture's date separator, which keeps the length at one
                    // character.
                    string strGeneratedTime = strGeneratedDate.Trim().Substring(10);
                    strGeneratedDate = strGeneratedDate.Trim().Substring(0, 10);

                    int intRow = 1;
                    int intColumn = 1;
                    // Only sheet columns 1 to 10 get set widths. Columns 11 to 46 in the master
                    // block keep the default width.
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


                    // The caller exports only when the master table has rows. Starting the detail
                    // block on the next row depends on intRow advancing here.
                    if (dtExelData.Rows.Count > 0)
                    {
                        ws.Cells[intRow, intColumn].Value = "Scale Up Plan - Legacy Waste - Detail Report";
                        // Row 1 holds the title, merged across the 46 master columns.
                        using (ExcelRange col = ws.Cells[intRow, intColumn, intRow, 46])
                        {
                            col.Style.Font.Bold = true;
                            col.Merge = true;

                            col.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            col.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            col.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));
                            col.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            col.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            col.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            col.Style.Border.Right.Style = ExcelBorderStyle.Thin;

                            col.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            col.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            col.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            col.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                        }

                        intRow = intRow + 1;

                        // Row 2 holds 46 headers, at offsets 0 to 45 from column 1.
                        ws.Cells[intRow, intColumn].Value = "ULB";
                        ws.Cells[intRow, intColumn + 1].Value = "Dumpiste Name";
                        ws.Cells[intRow, intColumn + 2].Value = "Dumpiste Location";
                        ws.Cells[intRow, intColumn + 3].Value = "Dumpsite Area";
                        ws.Cells[intRow, intColumn + 4].Value = "Estimated quantity of legacy waste (Initial)(In MT)";
                        ws.Cells[intRow, intColumn + 5].Value = "Tendered quantity of Legacy Waste (in MT)";
                        ws.Cells[intRow, intColumn + 6].Value = "As per Site (Revised) Quantity of Legacy Waste (in MT)";
                        ws.Cells[intRow, intColumn + 7].Value = "Implementing Agency";
                        ws.Cells[intRow, intColumn + 8].Value = "Tender Finalized";
                        ws.Cells[intRow, intColumn + 9].Value = "AA&FS Memo No";
                        ws.Cells[intRow, intColumn + 10].Value = "AA&FS Date";
                        ws.Cells[intRow, intColumn + 11].Value = "AA&FS Amount";
                        ws.Cells[intRow, intColumn + 12].Value = "Work Order Issued";
                        ws.Cells[intRow, intColumn + 13].Value = "Work started";
                        ws.Cells[intRow, intColumn + 14].Value = "Date of commencement of processing";
                        ws.Cells[intRow, intColumn + 15].Value = "Progress";
                        ws.Cells[intRow, intColumn + 16].Value = "Work completed";
                        ws.Cells[intRow, intColumn + 17].Value = "Tentative date of completion of processing";
                        ws.Cells[intRow, intColumn + 18].Value = "Qty already processed during this month (in Ton)";
                        ws.Cells[intRow, intColumn + 19].Value = "Qty already processed cumulative (in Ton)";
                        ws.Cells[intRow, intColumn + 20].Value = "Qty already disposed from site";
                        ws.Cells[intRow, intColumn + 21].Value = "Qty already disposed from site up to which (Date)";
                        ws.Cells[intRow, intColumn + 22].Value = "Whether Weigh Bridge installed or not";
                        ws.Cells[intRow, intColumn + 23].Value = "Whether Real Time Monitoring instsalled at site?Y/N";

                        ws.Cells[intRow, intColumn + 24].Value = "Whether Legacy processed at site or Transported other site";
                        ws.Cells[intRow, intColumn + 25].Value = "Whether Enviormental Compliance done? Y/N";
                        ws.Cells[intRow, intColumn + 26].Value = "Air Quality Checked ?";
                        ws.Cells[intRow, intColumn + 27].Value = "Ground Water Checked ?";
                        ws.Cells[intRow, intColumn + 28].Value = "Waste Plastic Checked ?";
                        ws.Cells[intRow, intColumn + 29].Value = "Good Earth Checked ?";
                        ws.Cells[intRow, intColumn + 30].Value = "Leachate Checked ?";
                        ws.Cells[intRow, intColumn + 31].Value = "Fund Alloted (Rs. in Lakh)";
                        ws.Cells[intRow, intColumn + 32].Value = "Payment made (Rs. in Lakh)";
                        ws.Cells[intRow, intColumn + 33].Value = "Nodal Authority for implementation";
                        ws.Cells[intRow, intColumn + 34].Value = "Concerned Nodal/Executive Engineer BRIVELOR - Name";
                        ws.Cells[intRow, intColumn + 35].Value = "Concerned Nodal/Executive Engineer BRIVELOR - Mobile No.";
                        ws.Cells[intRow, intColumn + 36].Value = "Issue";
                        ws.Cells[intRow, intColumn + 37].Value = "Agency Name";
                        ws.Cells[intRow, intColumn + 38].Value = "Total Estimated quantity to be processed (in MT) - Target";
                        ws.Cells[intRow, intColumn + 39].Value = "Per Day Estimated quantity to be processed (in MT) - Target";
                        ws.Cells[intRow, intColumn + 40].Value = "Openining Quantity Disposed Till Date (in MT)";
                        ws.Cells[intRow, intColumn + 41].Value = "Target for Weekly RDF Disposal (in MT)";
                        ws.Cells[intRow, intColumn + 42].Value = "Target Date of completion as per Tender";
                        ws.Cells[intRow, intColumn + 43].Value = "Target Date of completion as extended";
                        ws.Cells[intRow, intColumn + 44].Value = "Ground Water Checked In detail";
                        ws.Cells[intRow, intColumn + 45].Value = "Actual Date of completion";


                        using (ExcelRange col = ws.Cells[intRow, 1, intRow, 46])
                        {
                            col.Style.Font.Bold = true;
                            col.Style.WrapText = true;
                            col.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            col.Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                            col.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            col.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(133, 255, 174));
                            col.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            col.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            col.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            col.Style.Border.Right.Style = ExcelBorderStyle.Thin;

                            col.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            col.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            col.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            col.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);

                        }

                        // The master data starts on row 3, and intStartRowIndex keeps that row for
                        // the border range.
                        intRow = intRow + 1;
                        int intStartRowIndex = intRow;
                        for (int i = 0; i < dtExelData.Rows.Count; i++)
                        {
                            intColumn = 1;
                            // Skips the first two and last two result columns, so each row fills
                            // Columns.Count − 4 sheet columns. With 50 columns, indexes 2 to 47
                            // land in sheet columns 1 to 46, one under each header. Any other
                            // count moves the data out of line with the headers.
                            for (int intCol = 2; intCol < dtExelData.Columns.Count - 2; intCol++)
                            {
                                // A null cell is left empty, but intColumn still moves on below,
                                // so later values stay in their columns.
                                if (dtExelData.Rows[i][intCol] != System.DBNull.Value)
                                {
                                    // The branch is chosen by the .NET type name of the
                                    // DataColumn. A type such as Decimal or Boolean falls
                                    // to the last branch and is written as text.
                                    if (dtExelData.Columns[intCol].DataType.Name.ToString() == "String")
                                    {
                                        ws.Cells[intRow, intColumn].Value = dtExelData.Rows[i][intCol].ToString();
                                    }
                                    else if ((dtExelData.Columns[intCol].DataType.Name.ToString() == "Date") || (dtExelData.Columns[intCol].DataType.Name.ToString() == "DateTime"))
                                    {
                                        ws.Cells[intRow, intColumn].Value = clsContant.convertDate(dtExelData.Rows[i][intCol].ToString());
                                    }
                                    else if (dtExelData.Columns[intCol].DataType.Name.ToString() == "Integer" || dtExelData.Columns[intCol].DataType.Name.ToString() == "Int32" || dtExelData.Columns[intCol].DataType.Name.ToString() == "Int64")
                                    {
                                        // A non-null value that is not a whole number makes
                                        // long.Parse throw. The exception reaches the outer catch,
                                        // which only logs it, so no file is sent at all.
                                        ws.Cells[intRow, intColumn].Value = long.Parse(dtExelData.Rows[i][intCol].ToString());
                                    }
                                    else if (dtExelData.Columns[intCol].DataType.Name.ToString() == "Double")
                                    {
                                        // Converts to text and back with the current culture, so
                                        // the cell gets a number rather than text.
                                        ws.Cells[intRow, intColumn].Value = double.Parse(dtExelData.Rows[i][intCol].ToString());
                                    }
                                    else
                                    {
                                        ws.Cells[intRow, intColumn].Value = dtExelData.Rows[i][intCol].ToString();
                                    }
                                }
                                intColumn = intColumn + 1;
                            }
                            intRow = intRow + 1;
                        }

                        // intRow is already one past the last data row, so intRow − 1 closes the
                        // range on the last written row.
                        using (ExcelRange col = ws.Cells[intStartRowIndex, 1, intRow - 1, 46])
                        {
                            col.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            col.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            col.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            col.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            col.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            col.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            col.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            col.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                            col.Style.WrapText = true;
                            col.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            col.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        }


                    }
                    // Assigned and read only inside the detail branch, so no initial value is
                    // needed.
                    int intStartRowIndexDtl;
                    // The detail block begins on the row right after the master data, with no
                    // blank row between them.
                    if (dtExcelDataDtl.Rows.Count > 0)
                    {
                        // Title of the detail block, merged across its 10 columns.
                        ws.Cells[intRow, 1].Value = "Disposal of fractions (In MT)";
                        
                        using (ExcelRange col = ws.Cells[intRow, 1, intRow, 10])
                        {
                            col.Style.Font.Bold = true;
                            col.Merge = true;

                            col.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            col.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            col.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));
                            col.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            col.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            col.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            col.Style.Border.Right.Style = ExcelBorderStyle.Thin;

                            col.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            col.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            col.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            col.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                        }

                        intRow = intRow + 1;

                        ws.Cells[intRow, 1].Value = "ULB";
                        ws.Cells[intRow, 2].Value = "Dumpiste Name";
                        ws.Cells[intRow, 3].Value = "Date";
                        ws.Cells[intRow, 4].Value = "Tendered quantity of legacy waste to be processed (In MT)";
                        ws.Cells[intRow, 5].Value = "Quantity of legacy waste to be processed Daily (In MT)";
                        ws.Cells[intRow, 6].Value = "Quantity processed on the day (In MT)";
                        ws.Cells[intRow, 7].Value = "Inert - Quantity Disposed on the Day (In MT)";
                        ws.Cells[intRow, 8].Value = "Good Earth - Quantity Disposed on the Day  (In MT)";
                        ws.Cells[intRow, 9].Value = "RDF - Quantity Disposed on the Day  (In MT)";
                        ws.Cells[intRow, 10].Value = "Remarks";
                        

                        using (ExcelRange col = ws.Cells[intRow, 1, intRow, 10])
                        {
                            col.Style.Font.Bold = true;
                            col.Style.WrapText = true;
                            col.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            col.Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                            col.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            col.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(133, 255, 174));
                            col.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            col.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            col.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            col.Style.Border.Right.Style = ExcelBorderStyle.Thin;

                            col.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            col.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            col.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            col.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);

                        }

                        intRow = intRow + 1;
                        intStartRowIndexDtl = intRow;
                        for (int i = 0; i < dtExcelDataDtl.Rows.Count; i++)
                        {
                            intColumn = 1;
                            // The detail columns go to fixed sheet columns, not to the running
                            // intColumn. Index 2 goes to ULB, 3 to dumpsite name, 4 to Remarks in
                            // column 10, 5 to Date, 6–8 to columns 4–6, and 14–16 to columns 7–9.
                            // All other indexes are ignored. Reaching index 16 needs at least 19
                            // result columns, because the loop stops before Count − 2.
                            for (int intCol = 2; intCol < dtExcelDataDtl.Columns.Count - 2; intCol++)
                            {
                               if (intCol == 2)
                                {
                                    if (dtExcelDataDtl.Rows[i][intCol] != System.DBNull.Value)
                                    {
                                        ws.Cells[intRow, 1].Value = dtExcelDataDtl.Rows[i][intCol].ToString();
                                    }
                                }
                               else if (intCol == 3)
                                {
                                    if (dtExcelDataDtl.Rows[i][intCol] != System.DBNull.Value)
                                    {
                                        ws.Cells[intRow, 2].Value = dtExcelDataDtl.Rows[i][intCol].ToString();
                                    }
                                }
                               else if (intCol == 4)
                                {
                                    if (dtExcelDataDtl.Rows[i][intCol] != System.DBNull.Value)
                                    {
                                        ws.Cells[intRow, 10].Value = dtExcelDataDtl.Rows[i][intCol].ToString();
                                    }
                                }
                               else if (intCol == 5)
                                {
                                    if (dtExcelDataDtl.Rows[i][intCol] != System.DBNull.Value)
                                    {
                                        // Only this detail column goes through convertDate2, and
                                        // the result becomes the cell value.
                                        ws.Cells[intRow, 3].Value = clsContant.convertDate2(  dtExcelDataDtl.Rows[i][intCol].ToString());
                                    }
                                }
                               else if (intCol == 6)
                                {
                                    if (dtExcelDataDtl.Rows[i][intCol] != System.DBNull.Value)
                                    {
                                        // Each numeric detail value is parsed with double.Parse.
                                        // One non-numeric entry throws, and the whole export stops
                                        // in the outer catch.
                                        ws.Cells[intRow, 4].Value = double.Parse(dtExcelDataDtl.Rows[i][intCol].ToString());
                                    }
                                }
                               else if (intCol == 7)
                                {
                                    if (dtExcelDataDtl.Rows[i][intCol] != System.DBNull.Value)
                                    {
                                        ws.Cells[intRow, 5].Value = double.Parse(dtExcelDataDtl.Rows[i][intCol].ToString());
                                    }
                                }
                               else if (intCol == 8)
                                {
                                    if (dtExcelDataDtl.Rows[i][intCol] != System.DBNull.Value)
                                    {
                                        ws.Cells[intRow, 6].Value = double.Parse(dtExcelDataDtl.Rows[i][intCol].ToString());
                                    }
                                }
                               else if (intCol == 14)
                                {
                                    if (dtExcelDataDtl.Rows[i][intCol] != System.DBNull.Value)
                                    {
                                        ws.Cells[intRow, 7].Value = double.Parse(dtExcelDataDtl.Rows[i][intCol].ToString());
                                    }
                                }
                               else if (intCol == 15)
                                {
                                    if (dtExcelDataDtl.Rows[i][intCol] != System.DBNull.Value)
                                    {
                                        ws.Cells[intRow, 8].Value = double.Parse(dtExcelDataDtl.Rows[i][intCol].ToString());
                                    }
                                }
                               else if (intCol == 16)
                                {
                                    if (dtExcelDataDtl.Rows[i][intCol] != System.DBNull.Value)
                                    {
                                        ws.Cells[intRow, 9].Value = double.Parse(dtExcelDataDtl.Rows[i][intCol].ToString());
                                    }
                                }

                                intColumn = intColumn + 1;
                            }
                            intRow = intRow + 1;
                        }

                        // Borders and centring cover only the detail data rows, from the first one
                        // to intRow − 1.
                        using (ExcelRange col = ws.Cells[intStartRowIndexDtl, 1, intRow - 1, 10])
                        {
                            col.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            col.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            col.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            col.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            col.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            col.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            col.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            col.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                            col.Style.WrapText = true;
                            col.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            col.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        }

                    }

                    // The font is applied to columns 1 to 10 only, from row 1 to intRow, which is
                    // one past the last written row. Master columns 11 to 46 keep the default
                    // font.
                    ExcelRange all = ws.Cells[1, 1, intRow, 10];
                    all.Style.Font.SetFromFont(new Font("Times New Roman", 12));

                    ws.Protection.IsProtected = false;
                    ws.Protection.AllowSelectLockedCells = false;
                    // Drops any page output already buffered, so the body holds only the workbook
                    // bytes.
                    Response.Clear();

                    // Repeats the visible-and-checked test used to choose the queries, so the file
                    // name matches the data that was exported.
                    if ((chkAllULB.Visible == true) && chkAllULB.Checked)
                    {
                        Response.AddHeader("content-disposition", "attachment;  filename=All ULB_Scalup Plan-Legacy Waste-Detail Report.xlsx");
                    }
                    else
                    {
                        // The selected ULB's text goes into the header unchanged as the start of
                        // the file name.
                        Response.AddHeader("content-disposition", "attachment;  filename=" +  ddlULB.SelectedItem.Text + "_Scalup Plan-Legacy Waste-Detail Report.xlsx");
                    }
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    // GetAsByteArray writes the whole package into memory, then sends it in one
                    // write.
                    Response.BinaryWrite(pck.GetAsByteArray());
                    // Ends the response so that no page HTML is added after the workbook bytes.
                    Response.End();

                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            finally
            {

            }

        }

        /// <summary>
        /// Has an empty body; invoking it changes nothing on the page.
        /// </summary>
        protected void setCalculation(object sender, EventArgs e)
        {
            
          
        }
       

    }
}
