/*
 * Serves a report page for bulk waste generator plans (the bwg_plan table), shown either as an
 * HTML table or as an Excel download. Page_Load sends requests without a session name back to
 * login and opens the database connections. On first load it fills the ULB list, then either locks
 * the list to the user's own ULB or, for Administrator, shows the all-ULB checkbox. The show and
 * export buttons pick rows the same way: every row when that checkbox is visible and checked, else
 * rows whose ulb_name matches the selected item. Both skip the first two and last two result
 * columns and write the rest, either as table rows or through ExportToExcel as an EPPlus worksheet
 * streamed in the response. Most exceptions are logged through clsLogWriter rather than shown to
 * the user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.ComponentModel;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Drawing;
using System.Data.OleDb;
using System.Web.UI.DataVisualization.Charting;
using MySql.Data.MySqlClient;

namespace sybevan
{
    public partial class reportbwg : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        /// <summary>
        /// Every handler below queries through this object, so Page_Load must call
        /// createDbConnections on it before any of them runs.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect with endResponse true stops the request here, so the code below can assume
            // Session["name"] is set.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }

            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();

            if (!IsPostBack)
            {
                // Reset only on the first GET; postbacks keep whatever value the rest of the
                // application has left here.
                clsContant.intTempSlNo = 1;

                // LoadULB must run before LockControls, because LockControls finds the user's ULB
                // among the list items LoadULB adds.
                LoadULB();
                LockControls();
            }
        }

        /// <summary>
        /// Fills ddlULB with one item per ulb_master row, showing ulb_name and carrying ulb_code as
        /// the value, sorted by name. An empty table leaves the list as it was, and a query error
        /// is only logged, so the page still renders.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> DataTableDetails = new List<ListItem>();

                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();

                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataTableDetails.Add(new ListItem(dt.Rows[j]["ulb_name"].ToString(), dt.Rows[j]["ulb_code"].ToString()));
                    }

                    ddlULB.Items.AddRange(DataTableDetails.ToArray());
                    // Selects the first ULB by name so SelectedItem is not null for the report
                    // buttons when nothing else is chosen.
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

       

        /// <summary>
        /// Decides who may change the ULB. Only a session name of exactly "Administrator" sees the
        /// all-ULB checkbox and keeps the list enabled. Any other user whose name matches a
        /// ulb_master row has that ULB selected and the list disabled. A user with no matching row
        /// keeps an enabled list and no checkbox.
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
                    // The session name is escaped before it goes into the SQL text, and the
                    // comparison is against ulb_name, not ulb_code.
                    DataTable dtm = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                    if (dtm.Rows.Count > 0)
                    {
                        // FindByText can return null if the stored name differs from the list text
                        // after trimming; the list is still disabled in that case, leaving the
                        // default first item.
                        ListItem selectedListItem = ddlULB.Items.FindByText(dtm.Rows[0]["ulb_name"].ToString().Trim());
                        if (selectedListItem != null)
                        {
                            ddlULB.ClearSelection();
                            selectedListItem.Selected = true;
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

        #region USER-MENU

        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // The session keys are cleared before Abandon, so any code that still runs during
                // this request sees them as null.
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
                // endResponse false lets the rest of the page lifecycle finish instead of ending
                // the response at once.
                Response.Redirect("~/default.aspx", false);

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        #endregion

        #region REPORT-MENU
        
        /// <summary>
        /// Uses the same row choice as btnShow_Click, except that the all-ULB export is ordered by
        /// ulb_name instead of ulb_code. An empty result sends nothing and shows no message. This
        /// handler has no try block of its own.
        /// </summary>
        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {

            DataTable dtResult =null;
            int intTableFlag = 0;
            string strQuery = "";
            
                if (chkAllULB.Visible && chkAllULB.Checked)
                {
                    strQuery = "select * from  bwg_plan order by ulb_name,slno";
                }
                else
                {
                    // SelectedItem.Text is the ulb_name, which matches the filter column here.
                    strQuery = "select * from  bwg_plan where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";
                }
                dtResult = objDataTransaction.SelectDataTable(strQuery);
                if (dtResult.Rows.Count > 0)
                {
                    ExportToExcel(dtResult, intTableFlag);
                }
            
            
        }

        /// <summary>
        /// Moves characters by fixed position: "AB/CD/EFGH" becomes "EFGH/CD/AB". Input shorter
        /// than ten characters makes Substring throw, and the catch logs it and returns the input
        /// unchanged.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                strValue = strValue.Substring(6, 4) + @"/" + strValue.Substring(3, 2) + @"/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                return strValue;
            }
        }

        /// <summary>
        /// Pads the first two slash-separated parts to two digits, keeps only the first four
        /// characters of the third part (dropping any time after the year), and swaps the first two
        /// parts. For example, "1/2/YYYY hh:mm" gives "02/01/YYYY". Fewer than three parts or a
        /// third part under four characters returns the original string. The ToString call sits
        /// outside the try, so a null argument throws.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {

            string str = strDateTime.ToString();
            try
            {
                string[] split_date_val;
                split_date_val = str.Split('/');
                if (split_date_val[0].Length == 1)
                {
                    split_date_val[0] = "0" + split_date_val[0];
                }
                if (split_date_val[1].Length == 1)
                {
                    split_date_val[1] = "0" + split_date_val[1];
                }
                split_date_val[2] = split_date_val[2].Substring(0, 4);
                str = split_date_val[1] + "/" + split_date_val[0] + "/" + split_date_val[2];
                return str;
            }

            catch (Exception)
            {
                return str;
            }

        }

        /// <summary>
        /// Uses the same padding and trimming as LocalDateTime but outputs year-first with dashes,
        /// keeping the part order: "1/2/YYYY hh:mm" gives "YYYY-01-02".
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {

            string str = strDateTime.ToString();
            try
            {
                string[] split_date_val;
                split_date_val = str.Split('/');
                if (split_date_val[0].Length == 1)
                {
                    split_date_val[0] = "0" + split_date_val[0];
                }
                if (split_date_val[1].Length == 1)
                {
                    split_date_val[1] = "0" + split_date_val[1];
                }
                split_date_val[2] = split_date_val[2].Substring(0, 4);
                str = split_date_val[2] + "-" + split_date_val[0] + "-" + split_date_val[1];
                return str;
            }

            catch (Exception)
            {
                return str;
            }

        }


        /// <summary>
        /// Appends one row to tableReport for each bwg_plan row, using the same all-ULB or
        /// single-ULB choice as the export. When nothing matches, a client-side alert is registered
        /// and no rows are added.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {

            try
            {

               
                string strQuery = "";
                if (chkAllULB.Visible && chkAllULB.Checked)
                {
                    strQuery = "select * from bwg_plan order by ulb_code,slno";
                }
                else
                {
                    strQuery = "select * from bwg_plan where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";
                }
                DataTable dt = objDataTransaction.SelectDataTable(strQuery);
                if (!(dt.Rows.Count > 0))
                {
                    ScriptManager.RegisterClientScriptBlock((Page)this, this.GetType(), "alertMessage", "alert('No Recor exist')", true);
                    return;
                }

                // j toggles between 0 and 1 after each row, so rows 2, 4, 6… (1-based) carry the
                // active-row class and the others carry none.
                int j = 0;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    HtmlTableRow tr = new HtmlTableRow();
                    if (j == 1)
                    {
                        tr.Attributes.Add("class", "active-row");
                    }
                    // Columns 0 and 1 and the last two columns are skipped. With 18 result
                    // columns, indexes 2 to 15 give 14 cells, the same range the Excel export
                    // writes.
                    for (int kk = 2; kk < dt.Columns.Count - 2; kk++)
                    {
                        var cell = new HtmlTableCell();
                        // A database null leaves the cell empty, so each row keeps the same number
                        // of cells.
                        if (!(dt.Rows[i][kk] == System.DBNull.Value))
                        {

                            cell.InnerText = dt.Rows[i][kk].ToString();
                        }
                        tr.Cells.Add(cell);
                    }
                    tableReport.Rows.Add(tr);

                    if (j == 0)
                    {
                        j = 1;
                    }
                    else
                    {
                        j = 0;
                    }

                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }


        #endregion


        #region Export To Excel
        /// <summary>
        /// Builds the workbook layout row by row. Row 1 holds the title merged across columns 1 to
        /// 14, row 2 is left empty, row 3 holds the headers, and data starts at row 4. It then
        /// sends the file as an attachment. Result column k lands in sheet column k-1, so the k
        /// tests below pick sheet columns by header.
        /// </summary>
        public void ExportToExcel(DataTable dtExelData, int intTableFlag)
        {
            try
            {

                using (ExcelPackage xlPackage = new ExcelPackage())
                {
                    var ws = xlPackage.Workbook.Worksheets.Add("List of Bulk Waste Generators-Report");
                    int j = 1;
                    int i = 1;

                    ws.Cells[j, i].Value = "List of Bulk Waste Generators & Processing";
                    using (ExcelRange rng = ws.Cells[j, i, j, 14])
                    {
                        rng.Style.Font.Bold = true;
                        rng.Merge = true;
                        rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        rng.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));
                        rng.Style.Border.Bottom.Style = rng.Style.Border.Top.Style = rng.Style.Border.Left.Style = rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                        rng.Style.Border.Top.Color.SetColor(Color.Black);
                        rng.Style.Border.Bottom.Color.SetColor(Color.Black);
                        rng.Style.Border.Left.Color.SetColor(Color.Black);
                        rng.Style.Border.Right.Color.SetColor(Color.Black);
                        
                    }
                    
                    // j becomes 2 here and 4 after the headers; the headers themselves are written
                    // at a fixed row 3, not through j.
                    j = j + 1;

                    ws.Cells[3, 1].Value = "ULB";
                    ws.Cells[3, 2].Value = "Date";
                    ws.Cells[3, 3].Value = "Ward No.";
                    ws.Cells[3, 4].Value = "Category of BWG (RAW/Market/Association/Hotel/Restaurant etc.)";
                    ws.Cells[3, 5].Value = "Name and Location of the Bulk Waste Generator (BWG)";
                    ws.Cells[3, 6].Value = "Quantity of waste (In Kg)";
                    ws.Cells[3, 7].Value = "Wet waste(In Kg)";
                    ws.Cells[3, 8].Value = "Dry waste(In Kg)";
                    ws.Cells[3, 9].Value = "Contact Person Name";
                    ws.Cells[3, 10].Value = "Contact Person Phone No";
                    ws.Cells[3, 11].Value = "Mode of Processing";
                    ws.Cells[3, 12].Value = "If House, Processing Mode";
                    ws.Cells[3, 13].Value = "Processing Capacity per day (In Kg)";
                    ws.Cells[3, 14].Value = "If ULB, Monthly Service Charges Collected (Amount in Rs.)";
                    using (ExcelRange rng = ws.Cells[3, i, 3, 14])
                    {
                        rng.Style.Font.Bold = true;
                        rng.Style.WrapText = true;
                        rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        rng.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(129, 213, 251));
                        rng.Style.Border.Bottom.Style = rng.Style.Border.Top.Style = rng.Style.Border.Left.Style = rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                        rng.Style.Border.Top.Color.SetColor(Color.Black);
                        rng.Style.Border.Bottom.Color.SetColor(Color.Black);
                        rng.Style.Border.Left.Color.SetColor(Color.Black);
                        rng.Style.Border.Right.Color.SetColor(Color.Black);
                    }
                    
                    // j is now 4, the first data row. It then advances once per DataTable row, so
                    // it ends one past the last data row.
                    j = j + 2;
                    for (int sc = 0; sc < dtExelData.Rows.Count; sc++)
                    {
                        i = 1;
                        for (int k = 2; k < dtExelData.Columns.Count - 2; k++)
                        {
                            // k 3 is sheet column 2, "Date", and its text goes through
                            // clsContant.convertDate.
                            if (k == 3)
                            {
                                if (!(dtExelData.Rows[sc][k] == System.DBNull.Value))
                                {
                                    ws.Cells[j, i].Value = clsContant.convertDate(dtExelData.Rows[sc][k].ToString());
                                }
                            }
                           else if (k == 4 || k == 7 || k == 8 || k == 9)
                            {
                                if (!(dtExelData.Rows[sc][k] == System.DBNull.Value))
                                {
                                    ws.Cells[j, i].Value = int.Parse( dtExelData.Rows[sc][k].ToString());
                                }
                            }
                            else if (k == 14 || k == 15)
                            {
                                if (!(dtExelData.Rows[sc][k] == System.DBNull.Value))
                                {
                                    ws.Cells[j, i].Value = double.Parse( dtExelData.Rows[sc][k].ToString());
                                }
                            }
                            else
                            {
                                if (!(dtExelData.Rows[sc][k] == System.DBNull.Value))
                                {
                                    ws.Cells[j, i].Value = dtExelData.Rows[sc][k].ToString();
                                }
                            }
                            i = i + 1;
                        }

                        j++;
                    }

                    // Borders span rows 4 to j-1, exactly the data rows; the caller only calls
                    // this when there is at least one row, so the range is never inverted.
                    using (ExcelRange rng = ws.Cells[4, 1, j - 1, 14])
                    {
                        rng.Style.Border.Bottom.Style = rng.Style.Border.Top.Style = rng.Style.Border.Left.Style = rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                        rng.Style.Border.Top.Color.SetColor(Color.Black);
                        rng.Style.Border.Bottom.Color.SetColor(Color.Black);
                        rng.Style.Border.Left.Color.SetColor(Color.Black);
                        rng.Style.Border.Right.Color.SetColor(Color.Black);
                        rng.Style.WrapText = true;
                        rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;

                    }

                    // Applies the font through row j, one row past the last data row, covering the
                    // title and headers as well.
                    using (ExcelRange rg = ws.Cells[1, 1, j, 14])
                    {
                        System.Drawing.Font Txt = new System.Drawing.Font("Times New Roman", 12);
                        rg.Style.Font.SetFromFont(Txt);
                    }
                    ws.Protection.IsProtected = false;
                    ws.Protection.AllowSelectLockedCells = false;
                    Response.Clear();
                    // The file name always comes from the dropdown's selected ULB name, even when
                    // all ULBs were exported.
                    Response.AddHeader("content-disposition", "attachment;  filename=" + ddlULB.SelectedItem.Text + "_Bulk Waste Generators.xlsx");
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    // GetAsByteArray serializes the package, and Response.End then ends the
                    // request so no page markup follows the file bytes.
                    Response.BinaryWrite(xlPackage.GetAsByteArray());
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
