/*
 * Shows physical work progress records from ancillary_status_physicalwork as an HTML table. The
 * rows cover either the one ULB picked in a dropdown or, for the Administrator session, every ULB.
 * The same rows can also be downloaded as an Excel workbook or a CSV file. On the first request
 * Page_Load fills and locks the dropdown; on every postback it rebuilds the table, so the Download
 * and View link buttons created for each photo cell exist again before their click events are
 * raised. The queried DataTable is kept in ViewState under "datareport", and the click handlers
 * read the row index back out of the button ID to find the photo file name in that table.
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
using System.IO;
using System.Drawing;
using System.Web.UI.DataVisualization;
using System.Web.UI.DataVisualization.Charting;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Data.SqlClient;
using System.Web.Configuration;

namespace sybevan
{
    public partial class ancillaryphysicalstatusreport : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        /// <summary>
        /// Paired values for the three photo columns of the clicked row: strImgNm, strImgNm3 and
        /// strImgNm5 hold full server paths under ~/uploadfile, while strImgNm2, strImgNm4 and
        /// strImgNm6 hold the bare file names. Both click handlers overwrite all six on every
        /// click.
        /// </summary>
        public string strImgNm = "";
        public string strImgNm2 = "";
        public string strImgNm3 = "";
        public string strImgNm4 = "";
        public string strImgNm5 = "";
        public string strImgNm6 = "";

        int intFlag = 0;
        /// <summary>
        /// One connection helper shared by every query on the page; Page_Load calls
        /// createDbConnections on it before any method here runs a query.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing name means no signed-in session. Redirect with true ends the response, so
            // the Session["name"].ToString() calls below are never reached with null.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }

            // Has to run before LoadULB, LockControls or LoadReport query the database.
            objDataTransaction.createDbConnections();

            lblUser.Text = Session["name"].ToString();

            

            if (!IsPostBack)
            {
                HttpContext Context = HttpContext.Current;

                clsContant.intTempSlNo = 1;

                // LoadULB must come before LockControls, because LockControls searches the
                // dropdown items that LoadULB adds.
                LoadULB();
                LockControls();
                if (Session["role"].ToString() == "Administrator")
                {
                }
                else if(Session["role"].ToString() == "CVC" || Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB" || Session["role"].ToString() == "CVCDISTRICT")
                {
                   
                }


            }
            else
            {

                // Runs on every postback, before any click handler. The dynamic LinkButtons must
                // be recreated with the same IDs for their Click events to be raised. This call
                // also refreshes ViewState["datareport"], which those handlers read.
                LoadReport();
            }

        }

        /// <summary>
        /// Prepares a value for a single-quoted SQL literal by doubling backslashes and single
        /// quotes, e.g. O'Neil becomes O''Neil; null and empty strings come back unchanged.
        /// </summary>
        private static string SqlEscape(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Queries the work rows, stores the DataTable in ViewState and appends one HTML row per
        /// record to tableReport. Column positions follow the select list: 5, 6, 12 and 13 are
        /// dates passed through clsContant.convertDate2. Columns 8, 9 and 10 are the pre-, during-
        /// and post-work photo file names, each shown as an image with Download and View links. Any
        /// exception is logged, not shown.
        /// </summary>
        protected void LoadReport()
        {
            try
            {
                if (tableReport.Rows.Count > 0)
                {
                    for (int m = 1; m < tableReport.Rows.Count; m++)
                    {
                        tableReport.Rows.RemoveAt(m);
                    }
                }

                string strQuery = "";

                // The all-ULB query applies only when the checkbox is both visible and checked.
                // LockControls shows it only for the Administrator session, so any other user is
                // limited to the dropdown's ULB.
                if (chkAllULB.Visible == true && chkAllULB.Checked == true)
                {
                    strQuery = "select ulb_name,dumpsite_location,nameofthe_work,workorder_no,work_started,commencement_dt,"
                        + "progress_work_date,progress_work,prework_photo,during_photo,postwork_photo,work_completed,"
                        + "tentdt_workcompl,actualdt_workcompl from ancillary_status_physicalwork order by ulb_code,slno";
                }
                else
                {
                    // Filters on the dropdown's visible text, which is the ULB name, not on its
                    // ulb_code value.
                    strQuery = "select ulb_name,dumpsite_location,nameofthe_work,workorder_no,work_started,commencement_dt,"
                        + "progress_work_date,progress_work,prework_photo,during_photo,postwork_photo,work_completed,"
                        + "tentdt_workcompl,actualdt_workcompl from ancillary_status_physicalwork where ulb_name='"
                        + SqlEscape(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";
                }

                DataTable dtbl = objDataTransaction.SelectDataTable(strQuery);

                // Stored before the empty check, so the click handlers read the same rows just
                // drawn; row index j in the HTML table equals the row index in this DataTable.
                this.ViewState["datareport"] = dtbl;

                if (dtbl.Rows.Count > 0)
                {
                    // i toggles 0,1,0,1 across the records, so every second record (the 2nd, 4th,
                    // ...) gets the active-row class.
                    for (int i = 0, j = 0; j < dtbl.Rows.Count; j++)
                    {
                        HtmlTableRow dr = new HtmlTableRow();
                        if (i == 1)
                        {
                            dr.Attributes.Add("class", "active-row");
                        }
                        for (int k = 0; k < dtbl.Columns.Count; k++)
                        {
                            // For a photo column with a file name, the cell gets the image plus
                            // two LinkButtons whose IDs are a prefix plus the row index, e.g. row
                            // 3 gives btnpre3 and btnpreq3. A null file name leaves the cell empty
                            // but still added.
                            if (k == 8)
                            {
                                HtmlTableCell dcolheader0 = new HtmlTableCell();

                                if ((dtbl.Rows[j][k] != System.DBNull.Value))
                                {
                                    System.Web.UI.WebControls.Image img = new System.Web.UI.WebControls.Image();
                                    img.ImageUrl = "~/uploadfile/" + dtbl.Rows[j][k].ToString();

                                    LinkButton btnpre = new LinkButton();
                                    LinkButton btnpreQV = new LinkButton();

                                    // Handlers are attached on every rebuild because dynamically
                                    // added controls carry no event wiring from one request to the
                                    // next.
                                    btnpre.Click += new EventHandler(this.btn_Click);

                                    btnpreQV.Click += new EventHandler(this.Button1_Click);

                                    btnpre.ID = "btnpre" + j.ToString();

                                    btnpre.Text = "Download";

                                    btnpre.ForeColor = System.Drawing.Color.DarkBlue;

                                    btnpreQV.ID = "btnpreq" + j.ToString();

                                    btnpreQV.Text = "View";

                                    btnpreQV.ForeColor = System.Drawing.Color.Yellow;


                                    dcolheader0.Controls.Add(img);
                                    dcolheader0.Controls.Add(btnpre);
                                    dcolheader0.Controls.Add(btnpreQV);
                                }
                                dr.Cells.Add(dcolheader0);
                            }
                            else if (k == 9)
                            {
                                // Same pattern as column 8, with the btndur and btndurq prefixes
                                // for the during-work photo.
                                HtmlTableCell dcolheader0 = new HtmlTableCell();

                                if ((dtbl.Rows[j][k] != System.DBNull.Value))
                                {
                                    System.Web.UI.WebControls.Image img = new System.Web.UI.WebControls.Image();
                                    img.ImageUrl = "~/uploadfile/" + dtbl.Rows[j][k].ToString();

                                    LinkButton btndur = new LinkButton();
                                    LinkButton btndurQV = new LinkButton();

                                    btndurQV.Click += new EventHandler(this.Button1_Click);
                                    btndur.Click += new EventHandler(this.btn_Click);

                                    btndur.ID = "btndur" + j.ToString();

                                    btndur.Text = "Download";

                                    btndur.ForeColor = System.Drawing.Color.DarkBlue;

                                    btndurQV.ID = "btndurq" + j.ToString();

                                    btndurQV.Text = "View";

                                    btndurQV.ForeColor = System.Drawing.Color.Yellow;


                                    dcolheader0.Controls.Add(img);
                                    dcolheader0.Controls.Add(btndur);
                                    dcolheader0.Controls.Add(btndurQV);
                                }
                                dr.Cells.Add(dcolheader0);
                            }
                            else if (k == 10)
                            {
                                // Same pattern with btnpst and btnpstq for the post-work photo;
                                // btn_Click treats any prefix other than btnpre and btndur as this
                                // one.
                                HtmlTableCell dcolheader0 = new HtmlTableCell();

                                if ((dtbl.Rows[j][k] != System.DBNull.Value))
                                {
                                    System.Web.UI.WebControls.Image img = new System.Web.UI.WebControls.Image();
                                    img.ImageUrl = "~/uploadfile/" + dtbl.Rows[j][k].ToString();

                                    LinkButton btnpst = new LinkButton();
                                    LinkButton btnpstQV = new LinkButton();

                                    btnpstQV.Click += new EventHandler(this.Button1_Click);
                                    btnpst.Click += new EventHandler(this.btn_Click);

                                    btnpst.ID = "btnpst" + j.ToString();

                                    btnpst.Text = "Download";

                                    btnpst.ForeColor = System.Drawing.Color.DarkBlue;

                                    btnpstQV.ID = "btnpstq" + j.ToString();

                                    btnpstQV.Text = "View";

                                    btnpstQV.ForeColor = System.Drawing.Color.Yellow;


                                    dcolheader0.Controls.Add(img);
                                    dcolheader0.Controls.Add(btnpst);
                                    dcolheader0.Controls.Add(btnpstQV);
                                }
                                dr.Cells.Add(dcolheader0);
                            }
                            else
                            {
                                HtmlTableCell dcolheader0 = new HtmlTableCell();

                                // DBNull leaves the cell blank, but the cell is still added so
                                // later columns stay aligned.
                                if ((dtbl.Rows[j][k] != System.DBNull.Value))
                                {
                                    // Columns 5, 6, 12 and 13 are commencement_dt,
                                    // progress_work_date, tentdt_workcompl and actualdt_workcompl
                                    // in the select list.
                                    if ((k == 5) || (k == 6) || (k == 12) || (k == 13))
                                    {
                                        dcolheader0.InnerText = clsContant.convertDate2(dtbl.Rows[j][k].ToString());
                                    }
                                    else
                                    {
                                        dcolheader0.InnerText = dtbl.Rows[j][k].ToString();
                                    }
                                }
                                dr.Cells.Add(dcolheader0);
                            }

                        }
                        tableReport.Rows.Add(dr);

                        if (i == 0)
                        {
                            i = 1;
                        }
                        else
                        {
                            i = 0;
                        }
                    }

                }


                else
                {
                    // Reached when the query returns no rows; the table then holds only the rows
                    // it had before this call.
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('No Recor exist')", true);
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        
        /// <summary>
        /// Fills ddlULB from ulb_master sorted by name, using ulb_name as text and ulb_code as
        /// value, then selects the first item. With no rows the list is left as it was.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dtMiyyakula = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> Types = new List<ListItem>();
                if (dtMiyyakula.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();

                    for (int i = 0; i < dtMiyyakula.Rows.Count; i++)
                    {
                        Types.Add(new ListItem(dtMiyyakula.Rows[i]["ulb_name"].ToString(), dtMiyyakula.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(Types.ToArray());
                    ddlULB.SelectedIndex = 0;
                }

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Shows the all-ULB checkbox only when the session name is Administrator. For anyone else
        /// it looks up ulb_master by the session name; on a match the dropdown is set to that ULB
        /// and disabled. With no match the dropdown stays enabled.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                lblAllULB.Visible = false;
                chkAllULB.Visible = false;

                // Compares the session name, not the session role, with Administrator.
                if (Session["name"].ToString() == "Administrator")
                {
                    lblAllULB.Visible = true;
                    chkAllULB.Visible = true;
                }
                else
                {
                    DataTable dtMiyyakula = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + SqlEscape(Session["name"].ToString().Trim()) + "'");
                    if (dtMiyyakula.Rows.Count > 0)
                    {
                        // Matched by text because LoadULB uses ulb_name as the item text.
                        // ClearSelection comes first because a DropDownList may have only one
                        // selected item.
                        ListItem li = ddlULB.Items.FindByText(dtMiyyakula.Rows[0]["ulb_name"].ToString().Trim());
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
        /// <summary>
        /// Signs out the forms ticket, clears the session keys this page reads, abandons the
        /// session and returns to the login page.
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
                HttpContext Context = HttpContext.Current;
                // Passing false lets the current request finish instead of ending it at once.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Exports every column (select *) of the matching rows to Excel, using the same all-ULB
        /// rule as LoadReport. With no rows nothing is sent and the page simply re-renders.
        /// </summary>
        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable dtExelData = null;
            DataTable dt = null;
            int intTableFlag = 0;
            string strQuery = "";
            string tblname = "";
            if (chkAllULB.Visible == true && chkAllULB.Checked == true)
            {
                strQuery = "select * from ancillary_status_physicalwork order by ulb_code,slno";
            }
            else
            {
                strQuery = "select * from  ancillary_status_physicalwork where ulb_name='" + SqlEscape(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";
            }


            dtExelData = objDataTransaction.SelectDataTableLong(strQuery);
            if (dtExelData.Rows.Count > 0)
            {

                ExportToExcel(dtExelData, intTableFlag);
            }

        }       
       
        /// <summary>
        /// Reorders a dd/MM/yyyy string into yyyy/MM/dd by fixed positions, e.g. 25/12/2020 becomes
        /// 2020/12/25. A string shorter than ten characters throws inside, is logged and is
        /// returned unchanged.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/"
                    + strValue.Substring(0, 2);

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
        /// of the third part (dropping any time) and swaps the first two parts. For example,
        /// 5/3/2021 10:00:00 becomes 03/05/2021. Any failure, such as fewer than three parts,
        /// returns the input text unchanged.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string str_Date = strDateTime.ToString();
            try
            {
                string[] dateforDataBase;
                dateforDataBase = str_Date.Split('/');
                if (dateforDataBase[0].Length == 1)
                {
                    dateforDataBase[0] = "0" + dateforDataBase[0];
                }
                if (dateforDataBase[1].Length == 1)
                {
                    dateforDataBase[1] = "0" + dateforDataBase[1];
                }
                dateforDataBase[2] = dateforDataBase[2].Substring(0, 4);
                str_Date = dateforDataBase[1] + "/" + dateforDataBase[0] + "/" + dateforDataBase[2];
                return ((string)str_Date);
            }
            catch (Exception err)
            {
                return ((string)str_Date);
            }
        }
        /// <summary>
        /// Same parsing as LocalDateTime but returns year first with dashes, keeping the first part
        /// second, e.g. 5/3/2021 becomes 2021-05-03; failures return the input text.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string str_Date = strDateTime.ToString();
            try
            {
                string[] dateforDataBase;
                dateforDataBase = str_Date.Split('/');
                if (dateforDataBase[0].Length == 1)
                {
                    dateforDataBase[0] = "0" + dateforDataBase[0];
                }
                if (dateforDataBase[1].Length == 1)
                {
                    dateforDataBase[1] = "0" + dateforDataBase[1];
                }
                dateforDataBase[2] = dateforDataBase[2].Substring(0, 4);
                str_Date = dateforDataBase[2] + "-" + dateforDataBase[0] + "-" + dateforDataBase[1];
                return ((string)str_Date);
            }
            catch (Exception err)
            {
                return ((string)str_Date);
            }


          
        }
        #region EXPORT TO EXCEL
       
        #endregion
        /// <summary>
        /// Empty because Page_Load already calls LoadReport on every postback, including the one
        /// this button causes.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the Download links. The ID after the six-character prefix is the row index into
        /// ViewState["datareport"], and the prefix picks column 8, 9 or 10. When the file exists it
        /// is streamed as application/octet-stream; otherwise nothing is sent and the page
        /// re-renders.
        /// </summary>
        protected void btn_Click(object sender, EventArgs e)
        {
            try
            {

                LinkButton btn = (LinkButton)sender;
                string btnId = btn.ID;

               

                DataTable dtexel = (DataTable)this.ViewState["datareport"];

                // Length - 6 takes every character after the prefix, so indexes of any digit count
                // work, e.g. btnpre105 gives row 105.
                int i = int.Parse(btnId.Substring(6, (btnId.Trim().Length - 6)));

                strImgNm = this.Server.MapPath("~/uploadfile") + "\\" + dtexel.Rows[i][8].ToString();
                strImgNm2 = dtexel.Rows[i][8].ToString();

                strImgNm3 = this.Server.MapPath("~/uploadfile") + "\\" + dtexel.Rows[i][9].ToString();
                strImgNm4 = dtexel.Rows[i][9].ToString();

                strImgNm5 = this.Server.MapPath("~/uploadfile") + "\\" + dtexel.Rows[i][10].ToString();
                strImgNm6 = dtexel.Rows[i][10].ToString();

                // The first six characters tell which photo column the button was created for in
                // LoadReport.
                if (btnId.Substring(0, 6) == "btnpre")
                {

                    System.IO.FileInfo file = new System.IO.FileInfo(strImgNm);
                    if (file.Exists)//set appropriate headers
                    {
                        Response.Clear();
                        Response.ContentType = "application/octet-stream";
                        Response.AddHeader("Content-Disposition",
                        "filename=" + file.Name);
                        Response.TransmitFile(Server.MapPath("~/uploadfile/") + strImgNm2);
                        // Ends the response so no page markup follows the file bytes.
                        Response.End();
                    }


                }
                else if (btnId.Substring(0, 6) == "btndur")
                {
                    System.IO.FileInfo file = new System.IO.FileInfo(strImgNm3);
                    if (file.Exists)//set appropriate headers
                    {
                        Response.Clear();
                        Response.ContentType = "application/octet-stream";
                        Response.AddHeader("Content-Disposition",
                        "filename=" + file.Name);
                        Response.TransmitFile(Server.MapPath("~/uploadfile/") + strImgNm4);
                        Response.End();
                    }

                }
                else
                {
                    System.IO.FileInfo file = new System.IO.FileInfo(strImgNm5);
                    if (file.Exists)//set appropriate headers
                    {
                        Response.Clear();
                        Response.ContentType = "application/octet-stream";
                        Response.AddHeader("Content-Disposition",
                        "filename=" + file.Name);
                        Response.TransmitFile(Server.MapPath("~/uploadfile/") + strImgNm6);
                        Response.End();
                    }

                }
            }

            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

        }

        /// <summary>
        /// Handles the View links. Their IDs have a seven-character prefix (btnpreq, btndurq,
        /// btnpstq), so the index starts at position 7, e.g. btnpstq3 gives row 3. The chosen file
        /// name is URL-encoded into a viewimage.aspx query string, and a startup script calls the
        /// client function openNewWin with it.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            try
            {

                LinkButton btn = (LinkButton)sender;
                string btnId = btn.ID;

                

                DataTable dtexel = (DataTable)this.ViewState["datareport"];

                int i = int.Parse(btnId.Substring(7, (btnId.Trim().Length - 7)));

                strImgNm = this.Server.MapPath("~\\uploadfile") + "\\" + dtexel.Rows[i][8].ToString();
                strImgNm2 = dtexel.Rows[i][8].ToString();

                strImgNm3 = this.Server.MapPath("~\\uploadfile") + "\\" + dtexel.Rows[i][9].ToString();
                strImgNm4 = dtexel.Rows[i][9].ToString();

                strImgNm5 = this.Server.MapPath("~\\uploadfile") + "\\" + dtexel.Rows[i][10].ToString();
                strImgNm6 = dtexel.Rows[i][10].ToString();
                string strRedirect = "";

                if (btnId.Substring(0, 7) == "btnpreq")
                {

                    strRedirect = "viewimage.aspx?imgfilenm=" + HttpUtility.UrlEncode(strImgNm2);

                }
                else if (btnId.Substring(0, 7) == "btndurq")
                {

                    strRedirect = "viewimage.aspx?imgfilenm=" + HttpUtility.UrlEncode(strImgNm4);
                }
                else
                {

                    strRedirect = "viewimage.aspx?imgfilenm=" + HttpUtility.UrlEncode(strImgNm6);
                }
                // JavaScriptStringEncode keeps the URL from breaking out of the single-quoted
                // script string.
                ClientScript.RegisterStartupScript(this.GetType(), "OpenWin",
            "<script>openNewWin('" + HttpUtility.JavaScriptStringEncode(strRedirect) + "')</script>");

            }

            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

        }

        #region EXPORT TO EXCEL
        /// <summary>
        /// Builds a single-sheet workbook: row 1 is a merged title, row 2 holds eleven headers and
        /// data starts at row 3. It then sends the workbook as an .xlsx attachment named after the
        /// selected ULB text. Any exception, including a failed number parse, is logged and no file
        /// is sent.
        /// </summary>
        public void ExportToExcel(DataTable dtExelData, int intTableFlag)
        {
            try
            {

                using (ExcelPackage pck = new ExcelPackage())
                {
                    ExcelWorksheet ws;

                    ws = pck.Workbook.Worksheets.Add("Physical Progress");

                    // Current time in India Standard Time as dd/MM/yyyy HH:mm:ss; the next lines
                    // split it into the time part from position 10 (with its leading space) and
                    // the ten-character date part.
                    TimeZoneInfo tst = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");

                    string sDateTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tst).ToString("dd/MM/yyyy HH:mm:ss");


                    string stime = sDateTime.Trim().Substring(10);
                    sDateTime = sDateTime.Trim().Substring(0, 10);
                    int intRowCount = 1, intColCount = 1;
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


                    // With no rows only the widths and font are set before sending;
                    // btnExprotExcel_Click calls this only when rows exist.
                    if (dtExelData.Rows.Count > 0)
                    {
                        ws.Cells[intRowCount, intColCount].Value = "Physical Progress";

                        // The merge spans the eleven data columns so the title is centred over the
                        // table.
                        using (var rng = ws.Cells[intRowCount, intColCount, intRowCount, 11])
                        {
                            rng.Style.Font.Bold = true;
                            rng.Merge = true;
                            rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(184, 204, 228));
                            rng.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Top.Color.SetColor(Color.Black);
                            rng.Style.Border.Bottom.Color.SetColor(Color.Black);
                            rng.Style.Border.Left.Color.SetColor(Color.Black);
                            rng.Style.Border.Right.Color.SetColor(Color.Black);

                        }
                        intRowCount++;
                        ws.Cells[intRowCount, 1].Value = "ULB";
                        ws.Cells[intRowCount, 2].Value = "Dumpsite";
                        ws.Cells[intRowCount, 3].Value = "Name of the Work";
                        ws.Cells[intRowCount, 4].Value = "Work Order No.";

                        ws.Cells[intRowCount, 5].Value = "Work Started";
                        
                        ws.Cells[intRowCount, 6].Value = "Commencement Date";
                        ws.Cells[intRowCount, 7].Value = "Date - Work in progress";
                        ws.Cells[intRowCount, 8].Value = "% of Work in porgress till Date";
                        ws.Cells[intRowCount, 9].Value = "Work Completed";
                        ws.Cells[intRowCount, 10].Value = "If No, Tentative Timeline of work completion";
                        ws.Cells[intRowCount, 11].Value = "If yes, Actual Date of Completion";
                        using (var rng = ws.Cells[intRowCount, 1, intRowCount, 11])
                        {
                            rng.Style.Font.Bold = true;
                           rng.Style.WrapText = true;
                            rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(133, 255, 174));
                            rng.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Top.Color.SetColor(Color.Black);
                            rng.Style.Border.Bottom.Color.SetColor(Color.Black);
                            rng.Style.Border.Left.Color.SetColor(Color.Black);
                            rng.Style.Border.Right.Color.SetColor(Color.Black);

                        }
                        intRowCount++;

                        // First data row, kept so the border range below covers only the data
                        // block.
                        int iniTCol = intRowCount;
                        for (int j = 0; j < dtExelData.Rows.Count; j++)
                        {
                            intColCount = 1;
                            // Walks table columns from index 2 up to Columns.Count - 3. Only the
                            // listed indexes write a cell, and each index written moves one sheet
                            // column right. Sheet columns therefore follow the ascending order of
                            // those indexes in the table.
                            for (int i = 2; i < (dtExelData.Columns.Count - 2); i++)
                            {
                                if ((i == 2) || (i == 4) || (i == 6) || (i == 8) || (i==9) || (i == 10) || (i == 16))
                                {
                                    if (dtExelData.Rows[j][i] != System.DBNull.Value)
                                    {
                                        ws.Cells[intRowCount, intColCount].Value = dtExelData.Rows[j][i].ToString();
                                    }
                                    intColCount++;

                                }
                                else if((i == 10) || (i == 11) || (i == 17) || (i == 18))
                                {
                                    // Date values go through clsContant.convertDate before being
                                    // written; a null still advances the sheet column.
                                    if (dtExelData.Rows[j][i] != System.DBNull.Value)
                                    {
                                        ws.Cells[intRowCount, intColCount].Value = clsContant.convertDate(dtExelData.Rows[j][i].ToString());
                                    }
                                    intColCount++;
                                }
                                else if (i == 12)
                                {
                                    if (dtExelData.Rows[j][i] != System.DBNull.Value)
                                    {
                                        // Stored as a double so Excel treats it as a number; a
                                        // non-numeric value throws, and the catch below logs it.
                                        ws.Cells[intRowCount, intColCount].Value = Double.Parse(dtExelData.Rows[j][i].ToString());
                                    }
                                    intColCount++;

                                }

                            }

                            intRowCount++;
                        }
                        // Borders, wrapping and centring for the data block, from iniTCol to the
                        // last row written.
                        using (var rng = ws.Cells[iniTCol, 1, (intRowCount - 1), 11])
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

                    // Times New Roman 12 over rows 1 to intRowCount and columns 1 to 12, which
                    // covers everything written above.
                    ExcelRange Rng = ws.Cells[1, 1, (intRowCount), 12];
                    OfficeOpenXml.Style.ExcelFont XlFront = Rng.Style.Font;
                    XlFront.SetFromFont(new System.Drawing.Font("Times New Roman", 12));
                    ws.Protection.IsProtected = false;
                    ws.Protection.AllowSelectLockedCells = false;

                    Response.Clear();
                    // The file name uses the dropdown text even when all ULBs were exported.
                    Response.AddHeader("content-disposition", "attachment;  filename=" + ddlULB.SelectedItem.Text + "_Physical Progress Report.xlsx");
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    // Response.End stops the page from rendering after the workbook bytes.
                    Response.BinaryWrite(pck.GetAsByteArray()); Response.End();


                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

        }
              
        #endregion


        /// <summary>
        /// Writes the column names, each followed by a comma, then each row with every value in
        /// double quotes and a trailing comma, all lines ending in CRLF. For example, columns a and
        /// b with one row 1, 2 give a,b, then "1","2",. A table with no columns yields an empty
        /// string.
        /// </summary>
        public static string ToCSV(DataTable dataTable)
        {
            var sb = new StringBuilder();

            if (dataTable.Columns.Count > 0)
            {
                foreach (DataColumn column in dataTable.Columns)
                    sb.Append(column.ColumnName + ',');

                sb.Append("\r\n");

                foreach (DataRow row in dataTable.Rows)
                {
                    foreach (DataColumn column in dataTable.Columns)
                        sb.Append("\"" + row[column].ToString() + "\",");

                    sb.Append("\r\n");
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Sends the same fourteen columns that LoadReport shows as a CSV attachment, with the same
        /// all-ULB rule. When the query returns null or no rows, nothing is sent.
        /// </summary>
        protected void linkDownload_Click(object sender, EventArgs e)
        {
            try
            {

                string strQuery = "";

                if (chkAllULB.Visible == true && chkAllULB.Checked == true)
                {
                    strQuery = "select ulb_name,dumpsite_location,nameofthe_work,workorder_no,work_started,commencement_dt,"
                        + "progress_work_date,progress_work,prework_photo,during_photo,postwork_photo,work_completed,"
                        + "tentdt_workcompl,actualdt_workcompl from ancillary_status_physicalwork order by ulb_code,slno";
                }
                else
                {
                    strQuery = "select ulb_name,dumpsite_location,nameofthe_work,workorder_no,work_started,commencement_dt,"
                        + "progress_work_date,progress_work,prework_photo,during_photo,postwork_photo,work_completed,"
                        + "tentdt_workcompl,actualdt_workcompl from ancillary_status_physicalwork where ulb_name='"
                        + SqlEscape(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";
                }
                DataTable dtList;

                dtList = objDataTransaction.SelectDataTable(strQuery);

                if (dtList != null)
                {
                    if (dtList.Rows.Count > 0)
                    {
                        // Clearing the buffer, headers and content first keeps any page output
                        // from preceding the CSV text.
                        Response.Clear();
                        Response.ClearHeaders();
                        Response.ClearContent();
                        Response.ContentType = "text/CSV";


                        Response.AddHeader("content-disposition", "attachment; filename=PHYSICAL STATUS.csv");

                        Response.Write(ToCSV(dtList));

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
