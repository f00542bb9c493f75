/*
 * Lets a logged-in user download the fresh-waste scale-up plan for programme coordinators as an
 * .xlsx workbook, either for one ULB or for every ULB. Page_Load checks the session and opens the
 * database connections on every request. On the first load it fills the ULB dropdown from
 * ulb_master and then fixes it to the user's own ULB when the session name matches a ULB name. The
 * export button builds a query from the all-ULB checkbox or the selected ULB, and when rows come
 * back ExportToExcel lays them out with EPPlus and streams the bytes as an attachment. Most
 * handlers log exceptions through clsLogWriter instead of showing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.DataVisualization.Charting;
using System.Drawing;
using System.Data;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Net.Sockets;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace sybevan
{
    public partial class reportscaleupplanfreshwaste_pc : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        public string strGpId; 
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        private int intFlag = 0; 
        /// <summary>
        /// Created with each page instance, but it can only query after Page_Load calls
        /// createDbConnections. ASP.NET runs Page_Load before postback events, so the export
        /// handler can rely on it.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before anything reads Session["name"], so the ToString call below never sees
            // null. Redirect with true ends the request here.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;
                // Resets clsContant.intTempSlNo to 1 on each first, non-postback load of this
                // page.
                clsContant.intTempSlNo = 1;
                // LoadULB must run before LockControls, because LockControls searches the dropdown
                // items by text.
                LoadULB();
                LockControls();
                // A missing role value throws here, and this method does not catch it. Only the
                // KMDA role changes the page: it hides dd1 to dd11, while the other listed roles
                // leave them as they are.
                if (Session["role"].ToString() == "Administrator")
                {
                }
                else if (Session["role"].ToString() == "KMDA")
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
                else if (Session["role"].ToString() == "ULB" || Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "CVCDISTRICT")
                {

                }
            }
        }

        private string EscapeSqlValue(string strValue)
        {
            // Backslashes are doubled first, then single quotes. For example, a\b'c becomes
            // a\\b''c, so the value stays inside its quoted SQL literal.
            return strValue.Replace("\\", "\\\\").Replace("'", "''");
        }

        private void LoadULB()
        {
            try
            {
                System.Data.DataTable DtULB = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> lstitem = new List<ListItem>();
                // The list is cleared and refilled only when at least one row comes back. An empty
                // ulb_master leaves whatever items the control already had.
                if (DtULB.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < DtULB.Rows.Count; i++)
                    {
                        // Each item's text is the ULB name and its value is the code. The export
                        // and LockControls match on the text, not the value.
                        lstitem.Add(new ListItem(DtULB.Rows[i]["ulb_name"].ToString(), DtULB.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(lstitem.ToArray<ListItem>());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                lblAllULB.Visible = false;
                chkAllULB.Visible = false;
                // Compares the user name, not the role, so the all-ULB checkbox appears only for a
                // session named exactly Administrator.
                if (Session["name"].ToString() == "Administrator")
                {
                    lblAllULB.Visible = true;
                    chkAllULB.Visible = true;
                }
                else
                {
                    // Looks for a ULB whose name equals the trimmed user name. A ULB account whose
                    // name matches gets its own ULB preselected.
                    System.Data.DataTable datatableForLockCntrol = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + EscapeSqlValue(Session["name"].ToString().Trim()) + "'");
                    if (datatableForLockCntrol.Rows.Count > 0)
                    {
                        // This is an exact text match. If no item matches, the first ULB stays
                        // selected, but the dropdown is still disabled below.
                        ListItem lstitem = ddlULB.Items.FindByText(datatableForLockCntrol.Rows[0]["ulb_name"].ToString().Trim());
                        if (lstitem != null)
                        {
                            // A DropDownList cannot render with two selected items, so the
                            // previous selection is cleared before the match is selected.
                            ddlULB.ClearSelection();
                            lstitem.Selected = true;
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
            try
            {
                // Signs out of forms authentication and blanks the known session keys before
                // abandoning the session. The redirect then sends the user to the login page.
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
                HttpContext context = HttpContext.Current;
                // Redirect with false lets the rest of the page lifecycle finish instead of ending
                // the request at once.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable DtMain = null;
            DataTable DtMainDtl = null;
            int intTableFlag = 0;
            string strQuery="";
            string strQuery1 = "";
            // The checkbox only counts while it is shown. Users who cannot see it always get the
            // single-ULB filter.
            if ((chkAllULB.Visible == true) && (chkAllULB.Checked==true))
            {
                strQuery = "select * from scaleup_plan_frshwste_master_pc order by ulb_code,slno";
                strQuery1 = "select * from scaleup_plan_frshwste_master_pc order by ulb_code,slno";
            }
            else
            {
                // Filters by the selected ULB name, not its code, so every row stored under that
                // name is included.
                strQuery = "select * from  scaleup_plan_frshwste_master_pc where ulb_name='" + EscapeSqlValue(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";
                strQuery1 = "select * from scaleup_plan_frshwste_master_pc where ulb_name='" + EscapeSqlValue((ddlULB.SelectedItem).ToString().Trim()) + "' order by slno";
            }
           
            DtMain = objDataTransaction.SelectDataTable(strQuery);
            DtMainDtl = objDataTransaction.SelectDataTable(strQuery1);
            // With no matching rows nothing is written to the response, and the page just posts
            // back unchanged.
            if (DtMain.Rows.Count > 0)
            {
                ExportToExcel(DtMain, DtMainDtl, intTableFlag);
            }
        }

        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                // Reorders a dd/MM/yyyy string by position, so DD/MM/YYYY becomes YYYY/MM/DD.
                // Input shorter than ten characters throws, and the catch returns the input
                // unchanged.
                strValue = strValue.Substring(6, 4) + "/" +
                                strValue.Substring(3, 2) + "/" +
                                strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
                return strValue;
            }
        }

        protected string LocalDateTime(object strDateTime)
        {
            // A null argument throws here, before the try block, so the caller sees the exception.
            string data = strDateTime.ToString();
            string[] decodedata;
            try
            {
                decodedata = data.Split('/');
                // Single-digit day and month parts get a leading zero. The year part is cut to
                // four characters, which drops any time that follows.
                if (decodedata[0].Length == 1)
                {
                    decodedata[0] = "0" + decodedata[0];
                }
                if (decodedata[1].Length == 1)
                {
                    decodedata[1] = "0" + decodedata[1];
                }
                decodedata[2] = decodedata[2].Substring(0, 4);
                // The first two parts swap places. For example, 3/7/YYYY hh:mm:ss becomes
                // 07/03/YYYY. Fewer than three parts, or a year part under four characters,
                // throws, and the original text is returned.
                data = decodedata[1] + "/" + decodedata[0] + "/" + decodedata[2];
                return data;

            }
            catch (Exception )
            {
                return data;
            }

        }
        protected string DatabaseDateTime(object strDateTime)
        {
            string data = strDateTime.ToString();
            string[] decodedata;
            try
            {
                decodedata = data.Split('/');
                if (decodedata[0].Length == 1)
                {
                    decodedata[0] = "0" + decodedata[0];
                }
                if (decodedata[1].Length == 1)
                {
                    decodedata[1] = "0" + decodedata[1];
                }
                decodedata[2] = decodedata[2].Substring(0, 4);
                // Builds a hyphenated form with the year first and the parts in their input order.
                // For example, 3/7/YYYY becomes YYYY-03-07.
                data = decodedata[2] + "-" + decodedata[0] + "-" + decodedata[1];
                return data;
            }
            catch (Exception )
            {
                return data;
            }
        }

        protected void btnShow_Click(object sender, EventArgs e)
        {
        }

        public void ExportToExcel(System.Data.DataTable dtExelData, System.Data.DataTable dtExcelDataDtl, int intTableFlag)
        {
            try
            {
                using (ExcelPackage pck = new ExcelPackage())
                {
                    //Create the worksheet
                    ExcelWorksheet ws = pck.Workbook.Worksheets.Add("Scale Up Plan - Legacy Waste");
                    // Looks up the Windows time-zone ID. If the host lacks it, the catch block
                    // logs the exception and no file is sent.
                    TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    string strCurrentTime = TimeZoneInfo.ConvertTimeFromUtc(System.DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy HH:mm:ss");
                    // The formatted time is 19 characters long. The first 10 are the date, and
                    // Substring(10) keeps the time with its leading space.
                    string strRptTime = strCurrentTime.Trim().Substring(10);
                    strCurrentTime = strCurrentTime.Trim().Substring(0, 10);

                    int intcurrentrow = 1;
                    int intcurrentcolumn = 1;
                    // The four widths match the four headings written in row 2.
                    ws.Column(1).Width = 30;
                    ws.Column(2).Width = 40;
                    ws.Column(3).Width = 23;
                    ws.Column(4).Width = 60;

                    if (dtExelData.Rows.Count > 0)
                    {
                        // Row 1 holds the title, merged across columns A to D.
                        ws.Cells[intcurrentrow, intcurrentcolumn].Value = "Scale Up Plan - Fresh Waste - Programme Coordinator";
                        using (ExcelRange rg = ws.Cells[intcurrentrow, intcurrentcolumn, intcurrentrow, 4])
                        {
                            rg.Style.Font.Bold = true;
                            // Merge cells
                            rg.Merge = true;
                            rg.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            // Set color
                            rg.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            rg.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));

                            //border color
                            rg.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            rg.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            rg.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            rg.Style.Border.Right.Style = ExcelBorderStyle.Thin;

                            rg.Style.Border.Top.Color.SetColor(Color.Black);
                            rg.Style.Border.Bottom.Color.SetColor(Color.Black);
                            rg.Style.Border.Left.Color.SetColor(Color.Black);
                            rg.Style.Border.Right.Color.SetColor(Color.Black);
                        }
                        intcurrentrow++;
                        ws.Cells[intcurrentrow, 1].Value = "ULB";
                        ws.Cells[intcurrentrow, 2].Value = "Programme Coordinator Name";
                        ws.Cells[intcurrentrow, 3].Value = "Contact No";
                        ws.Cells[intcurrentrow, 4].Value = "Wards assigned";

                        using (ExcelRange rg2 = ws.Cells[intcurrentrow, 1, intcurrentrow, 4])
                        {
                            rg2.Style.Font.Bold = true;
                            rg2.Style.WrapText = true;
                            rg2.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            rg2.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            rg2.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            rg2.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(133, 255, 174));

                            //border color
                            rg2.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            rg2.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            rg2.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            rg2.Style.Border.Right.Style = ExcelBorderStyle.Thin;

                            rg2.Style.Border.Top.Color.SetColor(Color.Black);
                            rg2.Style.Border.Bottom.Color.SetColor(Color.Black);
                            rg2.Style.Border.Left.Color.SetColor(Color.Black);
                            rg2.Style.Border.Right.Color.SetColor(Color.Black);
                        }
                            // Data starts on row 3, the row after the headings. intStrtRow
                            // remembers it for the border range.
                            intcurrentrow = intcurrentrow + 1;
                    int intStrtRow = intcurrentrow;
                       
                      for (int i = 0; i < dtExelData.Rows.Count; i++)
                        {
                             intcurrentcolumn = 1;
                             // The first two and the last two table columns are skipped. With an
                             // eight-column table, j runs from 2 to 5 and fills sheet columns 1 to
                             // 4.
                             for (int j = 2; j < dtExelData.Columns.Count - 2; j++)
                             {
                                 // A null leaves the cell blank, but the column counter still
                                 // advances below, so later values stay under their headings.
                                 if (dtExelData.Rows[i][j] != DBNull.Value)
                                 {
                                     // The match is on the CLR type name of the column, so typed
                                     // numbers land in Excel as numbers rather than text.
                                     if (dtExelData.Columns[j].DataType.Name.ToString() == "String")
                                     {
                                         ws.Cells[intcurrentrow, intcurrentcolumn].Value = (dtExelData.Rows[i][j]).ToString();

                                     }
                                     else if (dtExelData.Columns[j].DataType.Name.ToString() == "Date" || dtExelData.Columns[j].DataType.Name.ToString() == "DateTime")
                                     {
                                         ws.Cells[intcurrentrow, intcurrentcolumn].Value = clsContant.convertDate((dtExelData.Rows[i][j].ToString()));
                                     }
                                     else if (dtExelData.Columns[j].DataType.Name.ToString() == "Integer" || dtExelData.Columns[j].DataType.Name.ToString() == "Int32" || dtExelData.Columns[j].DataType.Name.ToString() == "Int64")
                                     {
                                         // Integer values go through their text into a long, so
                                         // Int32 and Int64 columns both become numeric cells.
                                         ws.Cells[intcurrentrow, intcurrentcolumn].Value = long.Parse(dtExelData.Rows[i][j].ToString());
                                     }
                                     else if (dtExelData.Columns[j].DataType.Name.ToString() == "Double")
                                     {
                                         ws.Cells[intcurrentrow, intcurrentcolumn].Value = double.Parse(dtExelData.Rows[i][j].ToString());
                                     }
                                     else
                                     {
                                         // Any other type, for example Decimal or Boolean, is
                                         // written as its text.
                                         ws.Cells[intcurrentrow, intcurrentcolumn].Value = (dtExelData.Rows[i][j]).ToString();
                                     }
                                 }
                                 intcurrentcolumn++;

                             }
                            intcurrentrow = intcurrentrow + 1;
                        }
                        // Borders, wrapping and centring cover columns 1 to 4 from the first data
                        // row to the last data row written.
                        using (ExcelRange rg3 = ws.Cells[intStrtRow, 1, intcurrentrow - 1, 4])
                        {

                            rg3.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            rg3.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            rg3.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            rg3.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            rg3.Style.Border.Top.Color.SetColor(Color.Black);
                            rg3.Style.Border.Bottom.Color.SetColor(Color.Black);
                            rg3.Style.Border.Left.Color.SetColor(Color.Black);
                            rg3.Style.Border.Right.Color.SetColor(Color.Black);
                            rg3.Style.WrapText = true;
                            rg3.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            rg3.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        }
                    }
                    // intcurrentrow already points one row past the last data row, so the font
                    // range includes that empty row.
                    ExcelRange wsDefault = ws.Cells[1,1, intcurrentrow, 4];

                    ExcelFont fnt = wsDefault.Style.Font;
                    fnt.SetFromFont(new Font("Times New Roman", 12));
                    ws.Protection.IsProtected = false;
                    ws.Protection.AllowSelectLockedCells = false;
                    // Clears the buffered page output so that the download holds only the workbook
                    // bytes.
                    Response.Clear();
                    if ((chkAllULB.Visible == true) && (chkAllULB.Checked == true))
                    {
                        // With all ULBs selected, the file gets a fixed name.
                        Response.AddHeader("content-disposition",
                        "attachment;  filename=All ULB_Scalup Plan-Fresh Waste-Prgoramme Coordinator-Report.xlsx");

                    }
                    else
                    {
                        // For a single ULB, the selected ULB name becomes the start of the file
                        // name.
                        Response.AddHeader("content-disposition",
                        "attachment;  filename=" + ddlULB.SelectedItem.Text + "_Scalup Plan-Fresh Waste-Prgoramme Coordinator-Report.xlsx");

                    }
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.BinaryWrite(pck.GetAsByteArray());
                    // Ends the response so that no page HTML is appended after the workbook.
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
