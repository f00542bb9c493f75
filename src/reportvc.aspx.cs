/*
 * Shows rows of the vehiclecal_plan table for one ULB, or for all ULBs, either as an HTML table on
 * the page or as a downloaded xlsx workbook built with EPPlus (OfficeOpenXml). Page_Load sends
 * users without a session name back to the login page and opens the pooled database connection
 * that every later query depends on. On the first request it fills ddlULB from ulb_master, and
 * LockControls then narrows or locks that choice. btnShow_Click and btnExprotExcel_Click pick the
 * same rows: all ULBs when the all-ULB checkbox is visible and checked, otherwise only the ULB
 * whose name is selected. Both skip the first two and last two columns. The date helpers stand
 * apart and only reshape strings.
 */
using System;
using System.Web;
using OfficeOpenXml;
using System.Linq;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using System.Drawing.Imaging;
using MySql.Data.MySqlClient;
using OfficeOpenXml.Table;
namespace sybevan
{
public partial class reportvc : System.Web.UI.Page
{
    //Variable declaration section
    public string strCurVaccin = "";
    public string strCurCode = "";
    public string strGpId, strFileNm, strChildId, strChldCatg, strCategory, strChildNew;
    int intFlag = 0;
    /// <summary>
    /// One instance per page object, and so per request; its connections are only created in
    /// Page_Load, so queries must not run before that.
    /// </summary>
    DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
    //Page Load Event for initial load
    protected void Page_Load(object sender, EventArgs e)
    {

        // Redirect with endResponse true ends the request here, so the Session["name"].ToString()
        // calls below never see a null name.
        if (Session["name"] == null)
        {
            Response.Redirect("~/Account/Login.aspx", true);
        }
        // Runs on postbacks too, because the button handlers run after Page_Load and query through
        // this object.
        objDataTransaction.createDbConnections();   // create objDataTransaction
        lblUser.Text = Session["name"].ToString();  // show user name
 
        // First request only; a reload would reset ddlULB to its first item and lose the user's
        // choice.
        if (!IsPostBack)
        {
            HttpContext context = HttpContext.Current;
          

            clsContant.intTempSlNo = 1; //Change a global variable to 1
            // LoadULB must run before LockControls, which searches the items LoadULB adds to
            // select the user's own ULB.
            LoadULB(); // Load only ULB allow to access to the user
            LockControls(); //Lock control if the user is Privilege to change
           
            if (Session["role"].ToString() == "Administrator" || Session["role"].ToString() == "CVC" || Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB" || Session["role"].ToString() == "CVCDISTRICT")
            {
            }
          
        }

    }
    
    //Load Data to DropDownList ddlULB
    private void LoadULB()
    {
        // Each item shows ulb_name and carries ulb_code as its value, sorted by name, with the
        // first item selected. When ulb_master is empty the list is not cleared, and any exception
        // is logged rather than thrown.
        try
        {
            DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
            List<ListItem> optionsList = new List<ListItem>();
            if (dt.Rows.Count > 0)
            {
                //Change the Value and Text for Display save data on DropDownList
                ddlULB.Items.Clear();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    optionsList.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                }
                ddlULB.Items.AddRange(optionsList.ToArray());
                ddlULB.SelectedIndex = 0;

            }

        
            
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
        }
    }

    //To load ULA allow to acess the user
    private void LockControls()
    {
        // Only a session name that is exactly "Administrator" gets the all-ULB checkbox. For any
        // other name, a ulb_master row whose ulb_name equals that name locks the dropdown to it.
        // If no such row exists, the dropdown stays enabled with whatever LoadULB selected.
        try
        {
            //First of all visible true all DropDownList
            ddlULB.Enabled = true;
            lblAllULB.Visible = false;
            chkAllULB.Visible = false;
            //If the user privilages are Administrator then they are open the all DropDownList
            if (Session["name"].ToString() == "Administrator")
            {
                lblAllULB.Visible = true;
                chkAllULB.Visible = true;
            }
            else //The other user only view it where the user privilages are Administrator
            {
                //Checking this user privilages
                DataTable dtulb = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                if (dtulb.Rows.Count > 0)
                {
                    // The lookup is by display text, so it relies on ddlULB texts being the same
                    // ulb_name values. If no item matches, the current selection stays but the
                    // dropdown is still disabled.
                    System.Web.UI.WebControls.ListItem li = ddlULB.Items.FindByText(dtulb.Rows[0]["ulb_name"].ToString().Trim());
                    if (li != null)
                    {
                        ddlULB.ClearSelection();
                        li.Selected = true;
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
   
    //user logout
    protected void linkLogout_Click(object sender, EventArgs e)
    {
        // Clears the session keys this page reads, abandons the session, then sends the user to
        // the login page.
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
    //Navigate home page 
    protected void linkPreviousPage_Click(object sender, EventArgs e)
    {
        try
        {
            HttpContext context = HttpContext.Current;
            // endResponse is false, so the rest of the page lifecycle still runs before the
            // redirect reaches the browser.
            Response.Redirect("~/default.aspx", false);
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
        }
    }
    //Excel data export
    protected void btnExprotExcel_Click(object sender, EventArgs e)
    {





        DataTable dtWard = null, dtUlb = null;
        int intTableFlag = 0;
        string strqry = "";
        string swhere = "";

        // Requiring Visible as well as Checked means the all-ULB query only runs when LockControls
        // showed the checkbox. All ULBs are ordered by ulb_name then slno; a single ULB is ordered
        // by slno.
        if (chkAllULB.Visible && chkAllULB.Checked)
        {
            strqry = "select * from  vehiclecal_plan order by ulb_name,slno";
        }
        else
        {
            // Filters by the selected item's text, which is ulb_name, not by its ulb_code value,
            // and escapes it before it goes into the SQL string.
            strqry = "select * from  vehiclecal_plan where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";
            
        }
		dtWard = objDataTransaction.SelectDataTable(strqry);
	
		// With no rows nothing is sent back: no file and no message. This handler has no
		// try/catch, so a failed query is not logged here.
		if (dtWard.Rows.Count > 0)
		{
			ExportToExcel(dtWard, intTableFlag);
		
		}

    }

    //format Date in dd/MM/yyyy to Month/Date/Year(MM/dd/yyyy)
    public string ConvertDateValue_MM_DD_YYYY(string strValue)
    {
        try
        {
            // Reads fixed positions of a "dd/MM/yyyy" string, so "25/12/2021" becomes
            // "2021/12/25". A string shorter than ten characters throws, and the error is logged
            // and the input returned unchanged.
            strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
            return strValue;
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
            return strValue;
        }
    }
    //Changing Date Format UI
    protected string LocalDateTime(object strDateTime)
    {
        // A null argument throws here, before the try. The parts are split on '/', the first two
        // are padded to two digits, the third is cut to four characters to drop any time, and the
        // first two are swapped: "5/3/2021 10:00:00" gives "03/05/2021". Fewer than three parts,
        // or a third part under four characters, returns the original text.
        string saResult = strDateTime.ToString();
        try
        {
            string[] sa = strDateTime.ToString().Split('/');
            if (sa[0].Length == 1)
            {
                sa[0] = "0" + sa[0];
            }
            if (sa[1].Length == 1)
            {
                sa[1] = "0" + sa[1];
            }

            sa[2] = sa[2].Substring(0, 4);
            saResult = sa[1] + "/" + sa[0] + "/" + sa[2];

            return saResult;
        }
        catch (Exception)
        {

            return saResult;
        }
    }

    //Method to change date DD/MM/YYYY to YYYY/MM/DD
    protected string DatabaseDateTime(object strDateTime)
    {
        //DD/MM/YYYY to YYYY-MM-DD
        string saResult = strDateTime.ToString();
        try
        {
            // Same splitting, padding and cutting as LocalDateTime, but joined as
            // third-first-second with dashes: "5/3/2021" gives "2021-05-03". Malformed input
            // returns the original text.
            string[] sa = strDateTime.ToString().Split('/');
            if (sa[0].Length == 1)
            {
                sa[0] = "0" + sa[0];
            }
            if (sa[1].Length == 1)
            {
                sa[1] = "0" + sa[1];
            }

            sa[2] = sa[2].Substring(0, 4);
            saResult = sa[2] + "-" + sa[0] + "-" + sa[1];

            return saResult;
        }
        catch (Exception)
        {

            return saResult;
        }

    }

    /// <summary>
    /// Rebuilds tableReport from the query on each click. Unlike the export, the all-ULB case here
    /// is ordered by ulb_code rather than ulb_name.
    /// </summary>
    protected void btnShow_Click(object sender, EventArgs e)
    {
	
		 try
         {
             
                   string strqry = "";
					if (chkAllULB.Visible && chkAllULB.Checked)
					{
						strqry = "select * from vehiclecal_plan order by ulb_code,slno";
					}
					else
					{
					    // ListItem.ToString returns the item's text, so this filters by ulb_name
					    // as the export does.
					    strqry= "select * from vehiclecal_plan where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";
						
					}

					DataTable dtVaccn = objDataTransaction.SelectDataTable(strqry);
					if (dtVaccn.Rows.Count > 0)
					{
						// Toggles after each row, so the second, fourth and later even rows get
						// the "active-row" class.
						int flagColor = 0;
						 
						 
						 for (int rCount = 0; rCount < dtVaccn.Rows.Count; rCount++)
						 {
						 
						 
                            HtmlTableRow tRow = new HtmlTableRow();

                            if (flagColor == 1)
                                tRow.Attributes.Add("class", "active-row");

                            // Keeps column indexes 2 to Count-3; with 25 columns that is indexes
                            // 2..22, i.e. 21 cells, matching the 21 headings in the export.
                            for (int cCount = 2; cCount < dtVaccn.Columns.Count - 2; cCount++)
                            {

                                HtmlTableCell tCell = new HtmlTableCell();
                                // A DBNull cell stays empty but is still added, so later values
                                // stay under the right column.
                                if (!(dtVaccn.Rows[rCount][cCount] == DBNull.Value))
                                {
                                    tCell.InnerText = dtVaccn.Rows[rCount][cCount].ToString();
                                }
                                tRow.Cells.Add(tCell);
                            }
                            tableReport.Rows.Add(tRow);
						 
						    if (flagColor == 0)
                                flagColor = 1;
                            else
                                flagColor = 0;
						 }
					
					}
					else
					{
						// Registered as a client script block, so the browser shows the alert once
						// the page loads.
						ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('No Recor exist')", true);
					
					}
              
         }
		catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
        }

    }
    #region "Export to excel"

    /// <summary>
    /// Sheet layout: row 1 is a merged title over columns 1–21, row 2 is empty, row 3 holds the
    /// headings and data starts at row 4. intTableFlag is not read.
    /// </summary>
    public void ExportToExcel(DataTable dtExelData, int intTableFlag)
    {
        try
        {
            using (ExcelPackage pck = new ExcelPackage())
            {
                ExcelWorksheet ws = pck.Workbook.Worksheets.Add("Details of Vehicles Calculations-Report");

                // This is a Windows time zone id; if the server cannot find it, an exception is
                // thrown, logged, and no file is sent.
                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // The "dd/MM/yyyy HH:mm:ss" text is split at index 10 into the date part and the "
                // HH:mm:ss" remainder.
                string dateTimeStart = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy HH:mm:ss");

                string timeIOSString = dateTimeStart.Trim().Substring(10);
                dateTimeStart = dateTimeStart.Trim().Substring(0, 10);

                int intRow = 1, intColumn = 1;
                //Data title
                ws.Cells[intRow, intColumn].Value = "Details of Vehicles Calculations";
                using (var range = ws.Cells[intRow, intColumn, intRow, 21])
                {
                    range.Style.Font.Bold = true;
                    range.Merge = true;
                    range.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    range.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                    range.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));
                    //Border Style
                    range.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;

                    range.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                    range.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                    range.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                    range.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                }
				
				
                //Heading
                intRow++;

                // The headings are written to row 3 directly, not through intRow, which is 2 at
                // this point.
                ws.Cells[3, 1].Value = "ULB";
                ws.Cells[3, 2].Value = "Date";
				ws.Cells[3, 3].Value = "Ward No";
                ws.Cells[3, 4].Value = "Present Household";
                ws.Cells[3, 5].Value = "Present Population";
                ws.Cells[3, 6].Value = "Waste Generation in gpcd (As considered)";
				ws.Cells[3, 7].Value = "Waste Generation in the year 2021 in TPD";
                ws.Cells[3, 8].Value = "Dry Waste (in MT) @40% of the waste";
                ws.Cells[3, 9].Value = "Wet Waste (in MT) @60% of the waste";
                ws.Cells[3, 10].Value = "Pedal Tri Cycle Van (2 Trips) @61 Kg/trip/day for Dry waste";
				ws.Cells[3, 11].Value = "Pedal Tri Cycle Van @81 Kg/trip/day for Wet waste";
				ws.Cells[3, 12].Value = "Total Pedal Tri Cycle Van(Maximum Vehicle of Dry Waste & Wet Waste)";
				ws.Cells[3, 13].Value = "Total Pedal Tri Cycle including 20% Stand by";
				ws.Cells[3, 14].Value = "Pedal Tri Cycle Needed (2021) (Considering 70% of the Total Requirement of PTC as PTC)";
				ws.Cells[3, 15].Value = "Battery Operated Tipper (assuming 30% of the Total Requirement of PTC as BOT) (2021)";
				ws.Cells[3, 16].Value = "Fuel Operated Tipper 4 Wheeler (2 Tips) @672 Kg/trip/day of Dry Waste";
				ws.Cells[3, 17].Value = "Fuel Operated Tipper 4 Wheeler (2 Tips) @896 Kg/trip/day of Wet Waste";
				ws.Cells[3, 18].Value = "Total Fuel Operated Tripper";
				ws.Cells[3, 19].Value = "Total Fuel Operated Tripper including 20% Stand by";
				ws.Cells[3, 20].Value = "Fuel Operated Tripper Needed (2021) 4 Wheeler (Considering 60% of the total FOT to be carried by 4 Wheeler)";
				ws.Cells[3, 21].Value = "Fuel Operated Tripper Needed (2021) 3 Wheeler (Considering 40% of the total FOT to be carried by 3 Wheeler)";
				
				
				
				
				
				

                using (var range = ws.Cells[3, intColumn, 3, 21])
                {
                    range.Style.Font.Bold = true;
                    range.Style.WrapText = true;
                    range.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    range.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                    range.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                    range.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(129, 213, 251));
                    //Border Style
                    range.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;

                    range.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                    range.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                    range.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                    range.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                }

                // intRow goes from 2 to 4, the first data row, just under the headings.
                intRow = intRow + 2;

                for (int rowCount = 0; rowCount < dtExelData.Rows.Count; rowCount++)
                {
                    intColumn = 1;
                    // Same column slice as btnShow_Click. Every value is written as a string, so
                    // numbers land in the sheet as text.
                    for (int colCount = 2; colCount < dtExelData.Columns.Count - 2; colCount++)
                    {

                        if (!(dtExelData.Rows[rowCount][colCount] == DBNull.Value))
                        {
                            ws.Cells[intRow, intColumn].Value = dtExelData.Rows[rowCount][colCount].ToString();
                        }

                        intColumn++;
                    }
                    intRow++;
                }

                // intRow is one past the last data row, so with 3 data rows it ends at 7 and this
                // range covers rows 4–6. Callers only export non-empty tables, so the range is
                // never inverted.
                using (var range = ws.Cells[4, 1, intRow - 1, 21])
                {
                    range.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    range.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;

                    range.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                    range.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                    range.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                    range.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);

                    range.Style.WrapText = true;
                    range.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    range.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                }
                // The font range reaches row intRow, one row below the last data row.
                using (var range = ws.Cells[1, 1, intRow, 21])
                {

                    OfficeOpenXml.Style.ExcelFont font = range.Style.Font;
                    font.SetFromFont(new Font("Times New Roman", 12));
                }
                ws.Protection.IsProtected = false;
                ws.Protection.AllowSelectLockedCells = false;

                Response.Clear();
                // The file name takes the selected ULB's text even when all ULBs were exported.
                Response.AddHeader("content-disposition", "attachment;  filename=" + ddlULB.SelectedItem.Text + "_Details of Vehicles Calculations.xlsx");
                Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";

                // Response.End stops the page after the bytes are written, so no page HTML is
                // added to the workbook.
                Response.BinaryWrite(pck.GetAsByteArray());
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
