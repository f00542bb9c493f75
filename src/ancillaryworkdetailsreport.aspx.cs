/*
 * Lets a signed-in user view and export rows of the ancillary_workdetails table, either for one
 * ULB or, when the all-ULB checkbox is shown and ticked, for every ULB. Page_Load sends requests
 * with no session name to the login page and opens the database connections. On the first request
 * it fills the ULB dropdown and then locks it to the user's own ULB. LoadULB must run before
 * LockControls, because the lock looks up an item by text in the list that LoadULB builds. Three
 * click handlers pick rows the same way and share objDataTransaction: btnShow_Click adds HTML
 * table rows, btnExprotExcel_Click sends an .xlsx built by ExportToExcel, and linkDownload_Click
 * sends CSV text from ToCSV.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using MySql.Data.MySqlClient;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Drawing;

namespace sybevan
{
public class ancillaryworkdetailsreport : System.Web.UI.Page
{

    public string strCurVaccin = "";
    public string strCurCode = "";
    int intFlag = 0;
    public string strGpId;
    public string strFileNm;

    public string strChildId;
    public string strChldCatg;

    public string strCategory;
    public string strChildNew;

    protected HtmlHead Head1;
    protected HtmlForm form1;
    protected ScriptManager ScriptManager_1;
    protected HtmlGenericControl Span1;
    protected HtmlGenericControl Span2;
    protected Label lblUser;
    protected LinkButton linkLogout;
    protected HtmlAnchor A17;
    protected HtmlAnchor A38;
    protected HtmlAnchor A39;
    protected HtmlAnchor A48;
    protected HtmlGenericControl Li45;
    protected HtmlAnchor A3001;
    protected HtmlAnchor A3003;
    protected HtmlGenericControl Li1;
    protected HtmlAnchor A555;
    protected HtmlAnchor A556;
    protected HtmlAnchor A557;
    protected HtmlAnchor A558;
    protected HtmlAnchor A559;
    protected HtmlAnchor A560;
    protected HtmlAnchor A561;
    protected HtmlAnchor A562;
    protected HtmlAnchor A563;
    protected HtmlAnchor A564;
    protected HtmlAnchor A565;
    protected HtmlAnchor A566;
    protected HtmlAnchor A567;
    protected HtmlAnchor A568;
    protected HtmlAnchor A569;
    protected HtmlAnchor A570;
    protected HtmlAnchor A571;
    protected HtmlAnchor A572;
    protected HtmlAnchor A573;
    protected HtmlAnchor A574;
    protected HtmlAnchor A575;
    protected HtmlAnchor A576;
    protected HtmlAnchor A577;
    protected HtmlAnchor A578;
    protected HtmlAnchor A1;
    protected HtmlAnchor A708;
    protected HtmlAnchor A14;
    protected HtmlAnchor A2;
    protected HtmlAnchor A19;
    protected HtmlAnchor A7;
    protected HtmlAnchor A5;
    protected HtmlAnchor A20;
    protected HtmlAnchor A8;
    protected HtmlAnchor A3;
    protected HtmlAnchor A21;
    protected HtmlAnchor A10;
    protected HtmlAnchor A4;
    protected HtmlAnchor A22;
    protected HtmlAnchor A11;
    protected HtmlAnchor A6;
    protected HtmlAnchor A23;
    protected HtmlAnchor A13;
    protected HtmlAnchor A9;
    protected HtmlAnchor A24;
    protected HtmlAnchor A15;
    protected HtmlAnchor A12;
    protected HtmlAnchor A25;
    protected HtmlAnchor A16;
    protected HtmlAnchor A18;
    protected HtmlAnchor A26;
    protected HtmlAnchor A27;
    protected HtmlAnchor A28;
    protected HtmlAnchor A29;
    protected HtmlAnchor A30;
    protected HtmlAnchor AA31;
    protected HtmlAnchor AA32;
    protected HtmlAnchor AB51;
    protected HtmlAnchor AB52;
    protected HtmlAnchor AA33;
    protected HtmlAnchor AA34;
    protected HtmlAnchor AA35;
    protected HtmlAnchor AA36;
    protected HtmlAnchor AA37;
    protected HtmlAnchor AA38;
    protected HtmlAnchor AA39;
    protected HtmlAnchor AA40;
    protected HtmlAnchor AA41;
    protected HtmlAnchor AA99;
    protected HtmlAnchor AA42;
    protected HtmlAnchor AA43;
    protected HtmlAnchor AB53;
    protected HtmlAnchor AA45;
    protected HtmlAnchor AA46;
    protected HtmlAnchor AA47;
    protected HtmlAnchor AA48;
    protected HtmlAnchor AA49;
    protected HtmlAnchor A921;
    protected HtmlAnchor A922;
    protected HtmlAnchor A923;
    protected DropDownList ddlULB;
    protected Label lblAllULB;
    protected CheckBox chkAllULB;
    protected Button btnShow;
    protected LinkButton Linkdownload;
    protected ImageButton btnExprotExcel;
    protected HtmlTable tableReport;
    protected HtmlInputHidden Hidden1;
    protected HtmlInputHidden Hidden2;
    protected HtmlInputHidden Hidden3;
    protected HtmlInputHidden Hidden4;

    /// <summary>
    /// ASP.NET creates a page object for each request, so each request gets its own instance here.
    /// Page_Load opens its connections before any click handler runs.
    /// </summary>
    DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["name"] == null)
        {
            Response.Redirect("~/Account/Login.aspx", true);
            return;
        }
        // The connections are opened on postbacks too, because the click handlers run after
        // Page_Load and query through this same object.
        objDataTransaction.createDbConnections();
        lblUser.Text = Session["name"].ToString();
        // LoadULB clears the items and selects index 0. Running it on a postback would throw away
        // the ULB that the click handlers read later in the same request, so it runs only on the
        // first load.
        if (!IsPostBack)
        {
            HttpContext appContext = HttpContext.Current;
            clsContant.intTempSlNo = 1;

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
            else if(Session["role"].ToString()== "CVCDISTRICT")
            {
            }
        }
    }

    /// <summary>
    /// Each ulb_master row becomes one dropdown item, with ulb_name as its text and ulb_code as its
    /// value. Rows come in name order. Any exception is logged and the page goes on with whatever
    /// items the list already had.
    /// </summary>
    private void LoadULB()
    {
        try
        {
            DataTable dtULB = new DataTable();
            dtULB = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
            List<ListItem> lstDstc = new List<ListItem>();
            // When ulb_master returns no rows, the existing items stay as they are and nothing is
            // selected here.
            if (dtULB.Rows.Count > 0)
            {
                this.ddlULB.Items.Clear();
                for (int i = 0; i < dtULB.Rows.Count; i++)
                {
                    lstDstc.Add(new ListItem(dtULB.Rows[i]["ulb_name"].ToString(), dtULB.Rows[i]["ulb_code"].ToString()));
                }
                this.ddlULB.Items.AddRange(lstDstc.ToArray());
                // Index 0 is the alphabetically first ULB name, so that ULB is the default until
                // LockControls or the user changes it.
                this.ddlULB.SelectedIndex = 0;
            }
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
        }
    }

    /// <summary>
    /// Starts from an enabled dropdown with the all-ULB controls hidden. It shows those controls
    /// only for the Administrator name. For any other user it selects the matching ULB and disables
    /// the dropdown. If no ulb_master row matches the session name, the dropdown stays enabled and
    /// the all-ULB box stays hidden.
    /// </summary>
    private void LockControls()
    {
        try
        {
            this.ddlULB.Enabled = true;
            lblAllULB.Visible = false;
            chkAllULB.Visible = false;
            // The test is on the session name, not on Session["role"].
            if (Session["name"].ToString() == "Administrator")
            {
                lblAllULB.Visible = true;
                chkAllULB.Visible = true;
            }
            else
            {
                DataTable dtULB = new DataTable();
                // EscapeString escapes quote characters, so a quote inside the session name cannot
                // close the single-quoted literal.
                dtULB = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                if (dtULB.Rows.Count > 0)
                {
                    // FindByText needs an item whose text exactly equals the trimmed ulb_name from
                    // the database.
                    var item = this.ddlULB.Items.FindByText(dtULB.Rows[0]["ulb_name"].ToString().Trim());
                    if (item != null)
                    {
                        // A DropDownList allows only one selected item and raises an error at
                        // render when two are selected, so the current selection is cleared before
                        // the match is marked.
                        ddlULB.ClearSelection();
                        item.Selected = true;
                    }
                    this.ddlULB.Enabled = false;
                }
            }
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
        }
    }

    /// <summary>
    /// Clears the forms ticket and the session keys before abandoning the session, so the
    /// Session["name"] check in Page_Load sends the next request to the login page.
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
            HttpContext appContext = HttpContext.Current;
            // Passing false sets the redirect without ending the request at once, so the rest of
            // the page lifecycle still runs.
            Response.Redirect("~/default.aspx", false);
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
        }
    }

   
  
   
    /// <summary>
    /// Uses select * instead of the nine-column list used by the other handlers, because
    /// ExportToExcel picks its columns by position in the full table row.
    /// </summary>
    protected void btnExprotExcel_Click(object sender, EventArgs e)
    {
        DataTable dtReport = null;
        DataTable dtData = null;
        int intTableFlag = 0;
        string strQry = "";
        string strExcelTitle = "";
        // Every ULB is exported only when the all-ULB box is shown and checked; otherwise only
        // the ULB shown in the dropdown is.
        if (chkAllULB.Visible && chkAllULB.Checked)
        {
            // Ordering by ulb_code and then slno keeps each ULB's rows together in the sheet.
            strQry = "select * from ancillary_workdetails order by ulb_code,slno";
        }
        else
        {
            // The ULB is matched by its displayed name, not by the ulb_code value stored in the
            // item.
            strQry = "select * from  ancillary_workdetails where ulb_name='" + MySqlHelper.EscapeString(this.ddlULB.SelectedItem.Text.Trim()) + "' order by slno";
        }
        // When no rows match, no file is sent and the page simply renders again, without the alert
        // that btnShow_Click shows.
        dtReport = objDataTransaction.SelectDataTableLong(strQry);
        if (dtReport.Rows.Count > 0)
        {
            ExportToExcel(dtReport, intTableFlag);
        }

    }

    public string ConvertDateValue_MM_DD_YYYY(string strValue)
    {
        // Reads fixed positions: characters 6–9 as the year, 3–4 as the month and 0–1 as the day.
        // For example, "25/12/2023" becomes "2023/12/25". A string shorter than ten characters,
        // such as "5/1/2023", makes Substring throw; the error is logged and the input is returned
        // unchanged.
        try
        {
            //Convert database DD/MM/YYYY TO  YYYY/MM/DD
            strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
            return strValue;
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
            return strValue;
        }
    }


    //Convert string to local date time
    protected string LocalDateTime(object strDateTime)
    {
        // A null argument throws on this ToString before the try block, so that exception reaches
        // the caller.
        string strCurTimeStamp = strDateTime.ToString();
        try
        {
            string strDate = strCurTimeStamp;
            string[] DatePart = null;

            // Splits on '/' and pads the first two parts to two digits. It keeps only the first
            // four characters of the third part, which drops any time. It then swaps the first two
            // parts. For example, "3/7/2021 10:15:00" becomes "07/03/2021".
            DatePart = strDate.Split('/');
            if (DatePart[0].Length == 1)
            {
                DatePart[0] = "0" + DatePart[0];
            }
            if (DatePart[1].Length == 1)
            {
                DatePart[1] = "0" + DatePart[1];
            }
            DatePart[2] = DatePart[2].Substring(0, 4);

            strCurTimeStamp = DatePart[1] + "/" + DatePart[0] + "/" + DatePart[2];
            return strCurTimeStamp;
        }
        catch (Exception ex)
        {
            // Fewer than three parts, or a third part shorter than four characters, throws inside
            // the try; the original text is returned without logging.
            return strCurTimeStamp;
        }
    }

    //Convert string to database date time
    protected string DatabaseDateTime(object strDateTime)
    {
        // A null argument throws here, outside the try, and the exception reaches the caller.
        string strCurTimeStamp = strDateTime.ToString();
        try
        {
            string strDate = strCurTimeStamp;
            string[] DatePart = null;

            DatePart = strDate.Split('/');
            if (DatePart[0].Length == 1)
            {
                DatePart[0] = "0" + DatePart[0];
            }
            if (DatePart[1].Length == 1)
            {
                DatePart[1] = "0" + DatePart[1];
            }
            DatePart[2] = DatePart[2].Substring(0, 4);
            // Reorders the padded parts as third-first-second. For example, "3/7/2021 10:15:00"
            // becomes "2021-03-07", so the first part ends up in the month position.
            strCurTimeStamp = DatePart[2] + "-" + DatePart[0] + "-" + DatePart[1];
            return strCurTimeStamp;
        }
        catch (Exception ex)
        {
            return strCurTimeStamp;
        }
    }



   
    /// <summary>
    /// Adds one HTML row per database row to tableReport. The nine cells follow the select list
    /// order, so they line up with the nine headers used in the Excel export.
    /// </summary>
    protected void btnShow_Click(object sender, EventArgs e)
    {
        try
        {
            string strQry = "";
            if (chkAllULB.Visible && chkAllULB.Checked)
            {
                strQry = "select ulb_name,dumpsite_location,category_work,work_type,nameofthe_work,vetted_amt,shpc_approval_mmetingno,shpc_approval_mmetingdt,impl_agency from ancillary_workdetails order by ulb_code,slno";
            }
            else
            {
                // ListItem.ToString returns the item's Text, which is the ULB name, so this
                // matches the same column as the Excel export.
                strQry = "select ulb_name,dumpsite_location,category_work,work_type,nameofthe_work,vetted_amt,shpc_approval_mmetingno,shpc_approval_mmetingdt,impl_agency from ancillary_workdetails where ulb_name='" + MySqlHelper.EscapeString(this.ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";
            }
            DataTable dtData = objDataTransaction.SelectDataTable(strQry);
           
            if (!(dtData.Rows.Count > 0))
            {
                // With addScriptTags true, the alert is wrapped in script tags and runs when the
                // returned page loads. No rows are added to the table.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('No Recor exist')", true);
                return;
            }
           
            int intFlag = 0;
            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                
                HtmlTableRow rowCat = new HtmlTableRow();
                // intFlag starts at 0, so the first row gets no class, the second gets active-row,
                // the third gets none, and so on.
                if (intFlag == 1)
                {
                    rowCat.Attributes.Add("class", "active-row");
                }

              
                for (int j = 0; j < dtData.Columns.Count; j++)
                {
                   
                    HtmlTableCell cell = new HtmlTableCell();
                    // A DBNull value still gets an empty cell, so later values stay in their own
                    // columns.
                    if (dtData.Rows[i][j] != DBNull.Value)
                    {
                        // Index 3 is work_type in the select list. Its '^' separators are shown as
                        // commas, so "Road^Drain" is displayed as "Road,Drain".
                        if(j==3)
                        {
                            cell.InnerText = dtData.Rows[i][j].ToString().Replace("^", ",");
                        }
                        else
                        {
                            cell.InnerText = dtData.Rows[i][j].ToString();
                        }
                        
                    }
                   
                    rowCat.Cells.Add(cell);
                }
                tableReport.Rows.Add(rowCat);
               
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
        catch(Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
        }
    }

    /// <summary>
    /// Builds one worksheet: row 1 is a merged title, row 2 holds nine headers, and data starts at
    /// row 3. The whole package is then written to the response as an attachment. Any exception,
    /// including a parse error in one cell, is logged and no file is sent.
    /// </summary>
    public void ExportToExcel(DataTable dtExelData, int intTableFlag)
    {
        try
        {
            using (ExcelPackage excel = new ExcelPackage())
            {
                //Create Excel EPPlus.dll
                excel.Workbook.Worksheets.Add("Ancillary Works Details");

                //Set Current Date and time as Based on ist Time zone
                TimeZoneInfo tzi = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // The timestamp is formatted as "dd/MM/yyyy HH:mm:ss", for example "25/12/2023
                // 14:05:09". The first ten characters are the date "25/12/2023". Substring(10)
                // gives " 14:05:09" with a leading space.
                string strCurTimeStamp = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tzi).ToString("dd/MM/yyyy HH:mm:ss");
                string strCurTime = strCurTimeStamp.Trim().Substring(10);
                strCurTimeStamp = strCurTimeStamp.Trim().Substring(0, 10);

                //Header part start
                int row = 1;
                int col = 1;

                // Sets widths for ten columns, but the title and headers span only columns 1 to 9.
                excel.Workbook.Worksheets[1].Column(1).Width = 20;
                excel.Workbook.Worksheets[1].Column(2).Width = 24;
                excel.Workbook.Worksheets[1].Column(3).Width = 23;
                excel.Workbook.Worksheets[1].Column(4).Width = 23;
                excel.Workbook.Worksheets[1].Column(5).Width = 35;
                excel.Workbook.Worksheets[1].Column(6).Width = 15;
                excel.Workbook.Worksheets[1].Column(7).Width = 22;
                excel.Workbook.Worksheets[1].Column(8).Width = 22;
                excel.Workbook.Worksheets[1].Column(9).Width = 40;
                excel.Workbook.Worksheets[1].Column(10).Width = 15;

                if (dtExelData.Rows.Count > 0)
                {

                    excel.Workbook.Worksheets[1].Cells[row, col].Value = "Ancillary Work/Composit Unit - Work Details Report";
                    // Merging row 1 across columns 1 to 9 centres the title over all nine data
                    // columns.
                    using (ExcelRange rng = excel.Workbook.Worksheets[1].Cells[row, col, row, 9])
                    {
                        rng.Style.Font.Bold = true;
                        rng.Merge = true; //Merge columns start and end range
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


                    //Reset Row and col
                    row = row + 1;
                    // Headers go in row 2, in the same order as the data column positions visited
                    // by the loop below.
                    excel.Workbook.Worksheets[1].Cells[row, 1].Value = "ULB";
                    excel.Workbook.Worksheets[1].Cells[row, 2].Value = "Dumpsite Location";
                    excel.Workbook.Worksheets[1].Cells[row, 3].Value = "Category";
                    excel.Workbook.Worksheets[1].Cells[row, 4].Value = "Type";
                    excel.Workbook.Worksheets[1].Cells[row, 5].Value = "Name of the Work";
                    excel.Workbook.Worksheets[1].Cells[row, 6].Value = "Vetted Amount";
                    excel.Workbook.Worksheets[1].Cells[row, 7].Value = "SHPC Approval Meeting No.";
                    excel.Workbook.Worksheets[1].Cells[row, 8].Value = "SHPC Approval Meeting Date";
                    excel.Workbook.Worksheets[1].Cells[row, 9].Value = "Implementing Agency";

                    using (ExcelRange rng = excel.Workbook.Worksheets[1].Cells[row, 1, row, 9])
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

                    //Reset row and col
                    row = row + 1;
                    int intStartRowForHeader = 0;
                    // Records the first data row, which is 3, as the top of the bordered range
                    // drawn after the loop.
                    intStartRowForHeader = row;

                    for (int k = 0; k < dtExelData.Rows.Count; k++)
                    {
                        col = 1;
                       
                        // The loop visits positions 2, 4, 6, 8, 9, 10, 11, 12 and 13, in that
                        // order, and writes them to columns 1 to 9. Positions 1, 3, 5 and 7 are
                        // skipped. Because the loop stops below Columns.Count - 2, the table needs
                        // at least 16 columns for position 13 to be written.
                        for (int p = 2; p < dtExelData.Columns.Count - 2; p++)//Skip First Column Serial No column
                        {
                            if (p == 2 || p == 4 || p == 6 || p == 9 || p == 11 || p == 13)
                            {
                                // A DBNull value writes nothing but still advances col, so every
                                // value stays under its header.
                                if (dtExelData.Rows[k][p] != DBNull.Value)
                                {
                                    excel.Workbook.Worksheets[1].Cells[row, col].Value = dtExelData.Rows[k][p].ToString();
                                }
                                col = col + 1;
                            }
                            else if(p==8)
                            {
                                if (dtExelData.Rows[k][p] != DBNull.Value)
                                {
                                    // Turns '^' into ',' and drops the last character, so
                                    // "Road^Drain^" becomes "Road,Drain". An empty, non-null value
                                    // makes Substring(0, -1) throw, and the outer catch then stops
                                    // the whole export.
                                    excel.Workbook.Worksheets[1].Cells[row, col].Value = dtExelData.Rows[k][p].ToString().Replace("^", ",").Substring(0, dtExelData.Rows[k][p].ToString().Replace("^", ",").Length - 1);
                                }
                                col = col + 1;

                            }
                            else if (p == 12 )
                            {
                                if (dtExelData.Rows[k][p] != DBNull.Value)
                                {
                                    excel.Workbook.Worksheets[1].Cells[row, col].Value = clsContant.convertDate2(dtExelData.Rows[k][p].ToString());
                                }
                                col = col + 1;
                            }
                            else if (p == 10)
                            {
                                if (dtExelData.Rows[k][p] != DBNull.Value)
                                {
                                    // The value is stored as a number rather than text.
                                    // Double.Parse uses the current culture, and text that does
                                    // not parse throws, which ends the export through the catch.
                                    excel.Workbook.Worksheets[1].Cells[row, col].Value = Double.Parse(dtExelData.Rows[k][p].ToString());
                                }
                                col = col + 1;
                            }
                        }
                        // After the last record, row points one past the last data row. With five
                        // records, data fills rows 3 to 7 and row ends at 8, so the border range
                        // below covers rows 3 to 7.
                        row = row + 1;
                    }

                    using (ExcelRange rng = excel.Workbook.Worksheets[1].Cells[intStartRowForHeader, 1, row - 1, 9])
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
                }


                // row is one past the last data row here, so the Times New Roman font range also
                // covers one empty row below the data.
                ExcelRange Rng = excel.Workbook.Worksheets[1].Cells[1, 1, row, 9];
                ExcelFont exFont = Rng.Style.Font;
                exFont.SetFromFont(new System.Drawing.Font("Times New Roman", 12));
                excel.Workbook.Worksheets[1].Protection.IsProtected = false;
                excel.Workbook.Worksheets[1].Protection.AllowSelectLockedCells = false;

                //Write it back to the client
                Response.Clear();
                // The file name comes from the dropdown text even when the all-ULB box exported
                // every ULB.
                Response.AddHeader("content-disposition", "attachment;  filename="+this.ddlULB.SelectedItem.Text + "_"+ "Work Details Report.xlsx");
                Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                // GetAsByteArray serialises the workbook. Response.End then stops the page, so no
                // page markup is added after the file bytes.
                Response.BinaryWrite(excel.GetAsByteArray());
                Response.End();
            }
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
        }
    }

    /// <summary>
    /// Writes the column names as a header line, then one line per row, each ending in CRLF. Every
    /// field ends with a comma, so each line has a trailing comma. Data values are wrapped in
    /// double quotes. A DBNull value becomes "", and a table with no columns gives an empty string.
    /// </summary>
    public static string ToCSV(DataTable dataTable)
    {
        var sb = new StringBuilder();

        if (dataTable.Columns.Count != 0)
        {
            foreach (DataColumn column in dataTable.Columns)
            {
                sb.Append(column.ColumnName + ',');
            }

            sb.Append("\r\n");
            foreach (DataRow row in dataTable.Rows)
            {
                foreach (DataColumn column in dataTable.Columns)
                {
                    // For example, a row holding A and 10 is written as "A","10", followed by the
                    // line break.
                    sb.Append("\"" + row[column.ColumnName].ToString() + "\",");
                }
                sb.Append("\r\n");
            }
        }

        return sb.ToString();
    }
    /// <summary>
    /// Uses the same nine-column query as btnShow_Click, so the CSV header is the raw column names.
    /// The download is sent only when the query returns a non-null table with at least one row.
    /// </summary>
    protected void linkDownload_Click(object sender, EventArgs e)
    {
        try
        {
            string strQry = "";
            if (chkAllULB.Visible && chkAllULB.Checked)
            {
                strQry = "select ulb_name,dumpsite_location,category_work,work_type,nameofthe_work,vetted_amt,shpc_approval_mmetingno,shpc_approval_mmetingdt,impl_agency from ancillary_workdetails order by ulb_code,slno";
            }
            else
            {
                strQry = "select ulb_name,dumpsite_location,category_work,work_type,nameofthe_work,vetted_amt,shpc_approval_mmetingno,shpc_approval_mmetingdt,impl_agency from ancillary_workdetails where ulb_name='" + MySqlHelper.EscapeString(this.ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";
            }
            DataTable dtResult = objDataTransaction.SelectDataTable(strQry);
            if (dtResult != null)
            {
                if (dtResult.Rows.Count > 0)
                {
                    string attachment = "attachment; filename=WORK DETAILS.csv";
                    Response.Clear();
                    // Clearing the buffered output and headers first keeps the page's own markup
                    // and headers out of the CSV. Response.End below stops the page from rendering
                    // after the text is written.
                    Response.ClearHeaders();
                    Response.ClearContent();
                    Response.ContentType = "text/CSV";
                    Response.AddHeader("content-disposition", attachment);
                    Response.Write(ToCSV(dtResult));
                    Response.End();
                }
            }
        }
        catch(Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
        }
    }
}
}
