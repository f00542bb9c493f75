/*
 * Builds a downloadable Excel workbook of fresh-waste scale-up plan data, either for one urban
 * local body (ULB) or, for the Administrator account, for all ULBs at once. On first load the page
 * fills the ULB dropdown from ulb_master. For a non-administrator whose session name matches a
 * ULB, it then pins the dropdown to that ULB and disables it. The export button runs five SELECT
 * statements, one on a master table and four on detail tables, with the chosen ULB name escaped
 * into each, and hands the DataTables to ExportToExcel. ExportToExcel stacks the non-empty tables
 * as titled, bordered sections on a single EPPlus worksheet, all sharing one row cursor, and
 * writes the package bytes to the HTTP response as an .xlsx attachment.
 */
using System;
using System.Data;
using System.Net.Mail;
using System.Web.Security;
using System.Configuration;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Drawing;
using OfficeOpenXml;
using OfficeOpenXml.Style;


namespace sybevan
{
    public partial class reportscaleupplanfreshwaste : System.Web.UI.Page
    {

        public string strCurVaccin = "";
        public string strCurCode = "";
        int intFlag = 0;
        /// <summary>
        /// One connection helper per page instance, used by every query in this class. Page_Load
        /// calls createDbConnections on every request, postbacks included, before any handler such
        /// as the export button runs its queries.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

        /// <summary>
        /// Runs on every request. It blocks anonymous users, opens the database connection and
        /// shows the logged-in name. Only on the first, non-postback request does it populate and
        /// lock the ULB dropdown, so the user's selection survives postbacks through view state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            // Session["name"] is the login marker used throughout the page. Both LockControls and
            // the export filename logic depend on it.
            if (Session["name"] == null)
            {
                // Passing true ends the response at once, so the rest of Page_Load does not run
                // with a null session name.
                Response.Redirect("~/Account/Login.aspx", true);
            }
            //Database Connection
            objDataTransaction.createDbConnections();
            // Logged In Name
            lblUser.Text = Session["name"].ToString();
            // End Logged In Name
            if (!IsPostBack)
            {
                HttpContext _context = HttpContext.Current;
                // Resets a static field on clsContant to 1. A static field is shared by every
                // request in the application domain, not just this user's.
                clsContant.intTempSlNo = 1;
                // LoadULB must run before LockControls, because LockControls selects an existing
                // item in ddlULB by its text and would find nothing in an empty list.
                LoadULB();
                // Decides whether the dropdown stays editable and whether the all-ULB checkbox is
                // shown. The export handler later reads both of these states.
                LockControls();


                switch (Session["role"].ToString())
                {
                    case "Administrator":

                        break;
                    case "CVC":
                    case "ULBUPHC":                    
                    case "ULB":
                    case "CVCDISTRICT":

                        break;


                }
            }

        }

        /// <summary>
        /// Makes a value safe to embed between single quotes in the string-built SQL used in this
        /// class. Backslashes are doubled and each single quote becomes two, and a null input is
        /// returned unchanged.
        /// </summary>
        private static string EscapeSqlValue(string strValue)
        {
            if (strValue == null)
            {
                return strValue;
            }
            // Worked example: the input O'Neil\North becomes O''Neil\\North. Replacing quotes
            // second cannot add backslashes, so the two replacements do not interfere with each
            // other.
            return strValue.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Fills ddlULB with every row of ulb_master, sorted by ulb_name. Each item shows the ULB
        /// name as its text and carries the ULB code as its value. Any exception is logged and
        /// leaves the dropdown as it was.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                // The query has no parameters, so the list is the same for every user. Per-user
                // restriction happens afterwards in LockControls.
                DataTable dtLoadLocation = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");

                List<ListItem> collectionULBLevel = new List<ListItem>();

                // The dropdown is cleared only when at least one row came back. With an empty
                // table, whatever items the dropdown already held (for example from markup) are
                // left untouched.
                if (dtLoadLocation.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtLoadLocation.Rows.Count; i++)
                    {
                        // Text is ulb_name and value is ulb_code. Later code matches and filters
                        // on the text, so the displayed name is what ties the dropdown to the
                        // report tables.
                        collectionULBLevel.Add(new ListItem(dtLoadLocation.Rows[i]["ulb_name"].ToString(), dtLoadLocation.Rows[i]["ulb_code"].ToString()));
                    }

                    // Adding the whole array in one call places the items in the query's ulb_name
                    // order.
                    ddlULB.Items.AddRange(collectionULBLevel.ToArray());
                    // Defaults the selection to the first ULB alphabetically. This is what a user
                    // outside ulb_master sees, and what the Administrator sees until changing it.
                    ddlULB.SelectedIndex = 0;

                }

            }
            catch (Exception _obj_user_ex)
            {
                // Errors are logged against this page and then swallowed, so a failed load shows
                // an empty or stale dropdown rather than an error page.
                clsLogWriter.writeEx(_obj_user_ex, this);
            }
        }

        /// <summary>
        /// Applies per-user restrictions to the ULB controls. The account whose session name is
        /// exactly Administrator gets an editable dropdown plus the all-ULB checkbox. An account
        /// whose name matches a ulb_master row is locked to that ULB. Any other account keeps an
        /// editable dropdown with no checkbox.
        /// </summary>
        private void LockControls()
        {
            try
            {
                // Sets the default state first: dropdown editable, all-ULB option hidden. The
                // branches below only add to or narrow this state.
                ddlULB.Enabled = true;

                // The export handler only honours the checkbox while it is visible. Hiding it here
                // is what keeps non-administrators to a single ULB per export.
                lblAllULB.Visible = false;
                chkAllULB.Visible = false;

                // The comparison uses the session's login name, not Session["role"], so only an
                // account literally named Administrator gets the all-ULB option.
                if (Session["name"].ToString() == "Administrator")
                {
                    lblAllULB.Visible = true;
                    chkAllULB.Visible = true;
                    // Returning here skips the ULB lookup, so the Administrator's dropdown stays
                    // enabled on the first ULB.
                    return;
                }


                // Looks up a ULB whose name equals the trimmed login name. ULB accounts are
                // recognised by their login name being identical to a ulb_name.
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + EscapeSqlValue(Session["name"].ToString().Trim()) + "'");

                if (dt.Rows.Count > 0)
                {
                    // FindByText is an exact, case-sensitive match against item text taken from
                    // ulb_name. The trimmed name must equal the stored name; otherwise no item is
                    // found and the selection stays on the first ULB.
                    ListItem selectedListItem = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                    if (selectedListItem != null)
                    {
                        // The selection is cleared before Selected is set, so the single-select
                        // dropdown never ends up with two items marked selected.
                        ddlULB.ClearSelection();
                        selectedListItem.Selected = true;
                    }
                    // Disabled only when a matching ulb_master row exists, which locks the ULB
                    // user to their own data for the export.
                    ddlULB.Enabled = false;
                }
            }
            catch (Exception _obj_user_ex)
            {
                // Logs and swallows any failure, such as a database error. The controls are then
                // left in whatever state had been reached before the failure.
                clsLogWriter.writeEx(_obj_user_ex, this);
            }
        }


        /// <summary>
        /// Signs the user out of forms authentication and tears down the session, then sends them
        /// to the login page.
        /// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                FormsAuthentication.SignOut();
                // The keys are nulled explicitly because Session.Abandon only takes effect once
                // the current request finishes. Until then, any code that runs would still see the
                // old values.
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();
                // Passing true stops further processing of this request after the redirect is
                // issued.
                Response.Redirect("~/Account/Login.aspx", true);
            }
            catch (Exception _obj_user_ex)
            {
                clsLogWriter.writeEx(_obj_user_ex, this);
            }
        }

        /// <summary>
        /// Sends the user back to the site's default page.
        /// </summary>
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext _context = HttpContext.Current;

                // Passing false lets the current page lifecycle finish instead of ending the
                // response at once.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception _obj_user_ex)
            {
                clsLogWriter.writeEx(_obj_user_ex, this);
            }
        }

        /// <summary>
        /// Export entry point. It chooses between the all-ULB queries and the single-ULB queries,
        /// loads the master table and the four detail tables, and builds the workbook only when the
        /// master table has at least one row.
        /// </summary>
        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable dtExcelData = null;
            DataTable dtExcelDataDtl = null;
            DataTable dtExcelDataDtl2 = null;
            DataTable dtExcelDataDtl3 = null;
            DataTable dtExcelDataDtl4 = null;

            // Always passed to ExportToExcel as 0.
            int intTableFlag = 0;
            string strQuery = "";
            string strQueryDetl = "";
            string strQueryDetl2 = "";
            string strQueryDetl3 = "";

            string strQueryDetl4 = "";

            // The all-ULB branch requires the checkbox to be both visible and checked. Because
            // LockControls shows it only for the Administrator account, any other user always
            // takes the filtered branch, even if a checked value were posted back.
            if ((chkAllULB.Visible && chkAllULB.Checked))
            {
                // The all-ULB queries sort by ulb_code and then slno, so each ULB's rows stay
                // together within every section of the sheet.
                strQuery = "select * from scaleup_plan_frshwste_master order by ulb_code,slno";
                strQueryDetl = "select * from scaleup_plan_frshwste_iec_dtl order by ulb_code,slno";
                strQueryDetl2 = "select * from scaleup_plan_frshwste_cb_dtl order by ulb_code,slno";
                strQueryDetl3 = "select * from scaleup_plan_frshwste_qnty_prcd_disposal order by ulb_code,slno";
                strQueryDetl4 = "select * from scaleup_plan_frshwste_fund_15fcg_dtl order by ulb_code,slno";

            }
            else
            {
                // The single-ULB queries filter on the selected item's displayed name, not its
                // value (the ULB code). They assume the report tables store ulb_name exactly as it
                // appears in ulb_master.
                strQuery = "select * from  scaleup_plan_frshwste_master where ulb_name='" + EscapeSqlValue(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";
                // ListItem.ToString returns the item's Text, so these four filters use the same
                // name as the master query above.
                strQueryDetl = "select * from scaleup_plan_frshwste_iec_dtl where ulb_name='" + EscapeSqlValue(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";
                strQueryDetl2 = "select * from scaleup_plan_frshwste_cb_dtl where ulb_name='" + EscapeSqlValue(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";
                strQueryDetl3 = "select * from scaleup_plan_frshwste_qnty_prcd_disposal where ulb_name='" + EscapeSqlValue(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";
                strQueryDetl4 = "select * from scaleup_plan_frshwste_fund_15fcg_dtl where ulb_name='" + EscapeSqlValue(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";

            }
            // The five queries run one after another on the shared connection, and any database
            // exception here is not caught in this handler.
            dtExcelData = objDataTransaction.SelectDataTable(strQuery);
            dtExcelDataDtl = objDataTransaction.SelectDataTable(strQueryDetl);
            dtExcelDataDtl2 = objDataTransaction.SelectDataTable(strQueryDetl2);
            dtExcelDataDtl3 = objDataTransaction.SelectDataTable(strQueryDetl3);
            dtExcelDataDtl4 = objDataTransaction.SelectDataTable(strQueryDetl4);

            // The master table acts as the gate. If it is empty, no file is produced and the page
            // simply re-renders, even when some detail tables have rows.
            if (dtExcelData.Rows.Count > 0)
            {
                ExportToExcel(dtExcelData, dtExcelDataDtl, dtExcelDataDtl2, dtExcelDataDtl3, dtExcelDataDtl4, intTableFlag);
            }
        }

        /// <summary>
        /// Rearranges a fixed-position date string by taking characters 6–9, then 3–4, then 0–1,
        /// joined with slashes. The input must be at least 10 characters long; a shorter input
        /// makes Substring throw, and the error is logged with the input returned unchanged.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {

                // Worked example: 25/12/2023 gives 2023 + "/" + 12 + "/" + 25, which is
                // 2023/12/25. Any time part after the tenth character is dropped.
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception _obj_user_ex)
            {
                // A null input also lands here, because calling Substring on null throws. In that
                // case the method returns null.
                clsLogWriter.writeEx(_obj_user_ex, this);
                return strValue;
            }

        }

        /* Frm-DD/MM/YYY - To-MM/DD/YYYY*/
        protected string LocalDateTime(object strDateTime)
        {
            // The argument must not be null: ToString is called before the try block, so a null
            // value is not caught. If reformatting fails, the plain ToString text is returned.
            var strRetRes = strDateTime.ToString();
            try
            {

                // Splits on slashes and expects at least three parts. With fewer, indexing part 1
                // or part 2 throws, and the catch returns the original text.
                string[] strDateFrm = strRetRes.Split('/');
                if (strDateFrm[0].Length == 1)
                {
                    strDateFrm[0] = "0" + strDateFrm[0];
                }
                if (strDateFrm[1].Length == 1)
                {
                    strDateFrm[1] = "0" + strDateFrm[1];
                }
                // Keeps only the first four characters of the third part, which drops a trailing
                // time such as " 00:00:00". The third part must have at least four characters, or
                // the catch returns the original text.
                strDateFrm[2] = strDateFrm[2].Substring(0, 4);
                // Swaps the first two parts. Worked example: 5/3/2023 00:00:00 is split and padded
                // to 05, 03, 2023 and comes out as 03/05/2023.
                strRetRes = strDateFrm[1] + "/" + strDateFrm[0] + "/" + strDateFrm[2];


                return strRetRes;

            }
            catch (Exception)
            {

                // Any parsing failure returns the unmodified ToString text, so callers cannot tell
                // whether the value was reformatted.
                return strRetRes;
            }
        }


        /// <summary>
        /// Same split, padding and year trimming as LocalDateTime, but the output is assembled as
        /// year-part0-part1 with dashes. The argument must not be null, since ToString runs outside
        /// the try block.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            var strRetRes = strDateTime.ToString();
            try
            {
                // Part 0 and part 1 are zero-padded below to two digits, so single-digit day or
                // month values still give a fixed-width result.
                string[] strDateFrm = strRetRes.Split('/');
                if (strDateFrm[0].Length == 1)
                {
                    strDateFrm[0] = "0" + strDateFrm[0];
                }
                if (strDateFrm[1].Length == 1)
                {
                    strDateFrm[1] = "0" + strDateFrm[1];
                }
                strDateFrm[2] = strDateFrm[2].Substring(0, 4);
                // Worked example: 5/3/2023 12:00:00 becomes 2023-05-03. Part 0 is placed in the
                // middle position, so the input's first number ends up in the second field of the
                // result.
                strRetRes = strDateFrm[2] + "-" + strDateFrm[0] + "-" + strDateFrm[1];

                return strRetRes;

            }
            catch (Exception)
            {

                // On malformed input (fewer than three parts, or a year part shorter than four
                // characters) the original text is returned unchanged.
                return strRetRes;
            }
        }

        protected void btnShow_Click(object sender, EventArgs e)
        {

        }

        public string strGpId;
        public string strFileNm;

        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        /// <summary>
        /// Writes up to five stacked sections to one worksheet: master plan data, IEC deployment,
        /// capacity building, quantity processed and disposed, and 15th Finance Commission funds.
        /// Empty detail tables are skipped. The workbook is streamed to the client as an
        /// attachment, and any exception is logged, in which case no file is sent.
        /// </summary>
        public void ExportToExcel(DataTable dtExelData, DataTable dtExcelDataDtl,DataTable dtExcelDataDtl2, DataTable dtExcelDataDtl3, DataTable dtExcelDataDtl4, int intTableFlag)
        {
            try
            {

                // The package is disposed when the using block ends, so GetAsByteArray must run
                // inside this block, as it does below.
                using (ExcelPackage ObjPckExcel = new ExcelPackage())
                {
                    // Every section goes on this single sheet. Later sections start on the row
                    // that iRow points to after the previous section, with no blank row in
                    // between.
                    ExcelWorksheet ObjWrkSheet = ObjPckExcel.Workbook.Worksheets.Add("Scale Up Plan - Fresh Waste");

                    // This lookup uses a system time zone id. If the host does not know it,
                    // FindSystemTimeZoneById throws, the catch logs the error, and no workbook is
                    // sent.
                    TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    // The current time is taken as UTC and converted to that zone, then formatted
                    // as dd/MM/yyyy HH:mm:ss. For example, 14:05:09 UTC on 25/12/2023 becomes
                    // 25/12/2023 19:35:09.
                    string strCurTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy HH:mm:ss").ToString();

                    // The formatted string's first 10 characters are the date. Substring(10) keeps
                    // the rest, including its leading space, so strUpTime holds a value like "
                    // 19:35:09" and strCurTime holds "25/12/2023".
                    string strUpTime = strCurTime.Trim().Substring(10);
                    strCurTime = strCurTime.Trim().Substring(0, 10);

                    //Formatting cells
                    int iRow = 1;
                    // iRow is the shared row cursor across all sections. jCol is reset to 1 at the
                    // start of every data row.
                    int jCol = 1;
                    // Explicit widths are set only for columns 1 to 10. The master section's later
                    // columns use the default width, and their headers rely on wrap text.
                    ObjWrkSheet.Column(1).Width = 20;
                    ObjWrkSheet.Column(2).Width = 24;
                    ObjWrkSheet.Column(3).Width = 23;
                    ObjWrkSheet.Column(4).Width = 23;
                    ObjWrkSheet.Column(5).Width = 35;
                    ObjWrkSheet.Column(6).Width = 15;
                    ObjWrkSheet.Column(7).Width = 22;
                    ObjWrkSheet.Column(8).Width = 22;
                    ObjWrkSheet.Column(9).Width = 40;
                    ObjWrkSheet.Column(10).Width = 15;
                    // end of formatting
                    int intFrstRw1 = 1;
                    // ExportToExcel is only called with a non-empty master table, so this branch
                    // always runs from the click handler. The check still lets the method be
                    // called directly with an empty master.
                    if (dtExelData.Rows.Count != 0)
                    {
                        ObjWrkSheet.Cells[iRow, jCol].Value = "Scale Up Plan - Fresh Waste";
                        // The title row is merged across columns 1 to 102, the same width as the
                        // master header row written below.
                        using (var _vcell = ObjWrkSheet.Cells[iRow, jCol, iRow, 102])
                        {
                            _vcell.Style.Font.Bold = true;
                            _vcell.Merge = true;
                            _vcell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            _vcell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            _vcell.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));
                            _vcell.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Bottom.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Left.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Right.Color.SetColor(Color.Black);
                        }
                        iRow += 1;


                        // Header row for the master section: 102 fixed labels in columns 1 to 102.
                        // Data cells are placed by position, not by column name, so these labels
                        // line up only if the table's column order matches.
                        ObjWrkSheet.Cells[iRow, 1].Value = "ULB";
                        ObjWrkSheet.Cells[iRow, 2].Value = "Total Wards";
                        ObjWrkSheet.Cells[iRow, 3].Value = "Micro Planner";
                        ObjWrkSheet.Cells[iRow, 4].Value = "Programme Coordinator";
                        ObjWrkSheet.Cells[iRow, 5].Value = "Programme Coordinator Contact No.";

                        ObjWrkSheet.Cells[iRow, 6].Value = "Nirmal Sathi-Required";
                        ObjWrkSheet.Cells[iRow, 7].Value = "Nirmal Sathi-In Position - Trainned";
                        ObjWrkSheet.Cells[iRow, 8].Value = "Nirmal Sathi-In Position - Untrainned";
                        ObjWrkSheet.Cells[iRow, 9].Value = "Nirmal Sathi-Gap";

                        ObjWrkSheet.Cells[iRow, 10].Value = "Nirmal Bandhu-Required";
                        ObjWrkSheet.Cells[iRow, 11].Value = "Nirmal Bandhu-In Position - Trainned";
                        ObjWrkSheet.Cells[iRow, 12].Value = "Nirmal Bandhu-In Position - Untrainned";
                        ObjWrkSheet.Cells[iRow, 13].Value = "Nirmal Bandhu-Gap";

                        ObjWrkSheet.Cells[iRow, 14].Value = "Programme Coordinator-Required";
                        ObjWrkSheet.Cells[iRow, 15].Value = "Programme Coordinator-In Position - Trainned";
                        ObjWrkSheet.Cells[iRow, 16].Value = "Programme Coordinator-In Position - Untrainned";
                        ObjWrkSheet.Cells[iRow, 17].Value = "Programme Coordinator-In Position - Gap";

                       
                        ObjWrkSheet.Cells[iRow, 18].Value = "Wards where 100% segregation has been achived";
                        ObjWrkSheet.Cells[iRow, 19].Value = "Wards where partial segregation has been initiated";
                        ObjWrkSheet.Cells[iRow, 20].Value = "Wards not covered at all";

                        ObjWrkSheet.Cells[iRow, 21].Value = "Household Bins-Required";
                        ObjWrkSheet.Cells[iRow, 22].Value = "Household Bins-Availabile";
                        ObjWrkSheet.Cells[iRow, 23].Value = "Household Bins-Gap";

                        ObjWrkSheet.Cells[iRow, 24].Value = "Community Bins-Required";
                        ObjWrkSheet.Cells[iRow, 25].Value = "Community Bins-Available";
                        ObjWrkSheet.Cells[iRow, 26].Value = "Community Bins-Gap";

                        ObjWrkSheet.Cells[iRow, 27].Value = "Pedal Tri Cycle-Requird";
                        ObjWrkSheet.Cells[iRow, 28].Value = "Pedal Tri Cycle-Available";
                        ObjWrkSheet.Cells[iRow, 29].Value = "Pedal Tri Cycle-Gap";

                        ObjWrkSheet.Cells[iRow, 30].Value = "BOT-Required";
                        ObjWrkSheet.Cells[iRow, 31].Value = "BOT-Available / Tractor Trailor";
                        ObjWrkSheet.Cells[iRow, 32].Value = "BOT-Gap";

                        ObjWrkSheet.Cells[iRow, 33].Value = "FOT-Required / Tractor Trailor";
                        ObjWrkSheet.Cells[iRow, 34].Value = "FOT-Available / Tractor Trailor";
                        ObjWrkSheet.Cells[iRow, 35].Value = "FOT-Gap / Tractor Trailor";





                        ObjWrkSheet.Cells[iRow, 36].Value = "[LAND] Whether ULB has already set up Wet Waste Processing Unit?";
                        ObjWrkSheet.Cells[iRow, 37].Value = "[LAND] If Yes,Wet Waste is being processed in Partial or Full Quantity?";
                        ObjWrkSheet.Cells[iRow, 38].Value = "[LAND] Technology being used for processing";
                        ObjWrkSheet.Cells[iRow, 39].Value = "[LAND] Capacity of the Plant (mention in TPD)";
                        ObjWrkSheet.Cells[iRow, 40].Value = "[LAND] Whether ULB has already set up Dry Waste Processing";
                        ObjWrkSheet.Cells[iRow, 41].Value = "[LAND] If Yes,Dry Waste is being processed in Partial or Full Quantity?";
                        ObjWrkSheet.Cells[iRow, 42].Value = "[LAND] How the Dry Waste is being disposed ?";
                        ObjWrkSheet.Cells[iRow, 43].Value = "[LAND] Capacity of the MRF (mention in TPD)";
                        ObjWrkSheet.Cells[iRow, 44].Value = "[LAND] Land for setting up Fresh Waste Processing Unit available?";
                        ObjWrkSheet.Cells[iRow, 45].Value = "[LAND] If Yes, please provide quantity of land (in Acre) ";
                        ObjWrkSheet.Cells[iRow, 46].Value = "[LAND] If No. please mention present status of land identification  for procurement or IDT.";
                        ObjWrkSheet.Cells[iRow, 47].Value = "[LAND] Expected date for taking possession of a land for SWM Processing";
                        ObjWrkSheet.Cells[iRow, 48].Value = "[LAND] Area of the land to get possession (in Acre)";
                        ObjWrkSheet.Cells[iRow, 49].Value = "Setting up of Interim Processing Unit-Sanction No";
                        ObjWrkSheet.Cells[iRow, 50].Value = "Setting up of Interim Processing Unit-Sanction Date";
                        ObjWrkSheet.Cells[iRow, 51].Value = "Setting up of Interim Processing Unit-Sanction Amount";
                        ObjWrkSheet.Cells[iRow, 52].Value = "Setting up of Interim Processing Unit-Fund Received";
                        ObjWrkSheet.Cells[iRow, 53].Value = "Setting up of Interim Processing Unit-Tender Finalized";
                        ObjWrkSheet.Cells[iRow, 54].Value = "Setting up of Interim Processing Unit-Work Order Issued";
                        ObjWrkSheet.Cells[iRow, 55].Value = "Setting up of Interim Processing Unit-Work started";
                        ObjWrkSheet.Cells[iRow, 56].Value = "Setting up of Interim Processing Unit-Work Start Date";
                        ObjWrkSheet.Cells[iRow, 57].Value = "Setting up of Interim Processing Unit-Progress (In %)";
                        ObjWrkSheet.Cells[iRow, 58].Value = "Setting up of Interim Processing Unit-Work completed";
                        ObjWrkSheet.Cells[iRow, 59].Value = "Setting up of Interim Processing Unit-Work End Date";
                        ObjWrkSheet.Cells[iRow, 60].Value = "Setting up of Interim Processing Unit-Composting - Capacity";
                        ObjWrkSheet.Cells[iRow, 61].Value = "Setting up of Interim Processing Unit-Present Composting";
                        ObjWrkSheet.Cells[iRow, 62].Value = "Setting up of Interim Processing Unit-MRF - Capacity";
                        ObjWrkSheet.Cells[iRow, 63].Value = "Setting up of Interim Processing Unit-Remarks";
                        ObjWrkSheet.Cells[iRow, 64].Value = "Setting up of Fresh Waste Processing Plant-Tender Finalized";
                        ObjWrkSheet.Cells[iRow, 65].Value = "Setting up of Fresh Waste Processing Plant-AA&FS Memo No";
                        ObjWrkSheet.Cells[iRow, 66].Value = "Setting up of Fresh Waste Processing Plant-AA&FS Date";
                        ObjWrkSheet.Cells[iRow, 67].Value = "Setting up of Fresh Waste Processing Plant-AA&FS Amount";
                        ObjWrkSheet.Cells[iRow, 68].Value = "Setting up of Fresh Waste Processing Plant-Tender Finaliation Date";
                        ObjWrkSheet.Cells[iRow, 69].Value = "Setting up of Fresh Waste Processing Plant-Tender Closed Date";
                        ObjWrkSheet.Cells[iRow, 70].Value = "Setting up of Fresh Waste Processing Plant-Work Order Issued";
                        ObjWrkSheet.Cells[iRow, 71].Value = "Setting up of Fresh Waste Processing Plant-Work Order No.";
                        ObjWrkSheet.Cells[iRow, 72].Value = "Setting up of Fresh Waste Processing Plant-Work Order Date";
                        ObjWrkSheet.Cells[iRow, 73].Value = "Setting up of Fresh Waste Processing Plant-Agreement Finalized";
                        ObjWrkSheet.Cells[iRow, 74].Value = "Setting up of Fresh Waste Processing Plant-Agreement Finalized Date";
                        ObjWrkSheet.Cells[iRow, 75].Value = "Setting up of Fresh Waste Processing Plant-Work started";
                        ObjWrkSheet.Cells[iRow, 76].Value = "Setting up of Fresh Waste Processing Plant-Progress (In %)";
                        ObjWrkSheet.Cells[iRow, 77].Value = "Setting up of Fresh Waste Processing Plant-Work completed";
                        ObjWrkSheet.Cells[iRow, 78].Value = "Setting up of Fresh Waste Processing Plant-Composting - Capacity";
                        ObjWrkSheet.Cells[iRow, 79].Value = "Setting up of Fresh Waste Processing Plant-MRF - Capacity";
                        ObjWrkSheet.Cells[iRow, 80].Value = "Setting up of Fresh Waste Processing Plant-Wet Waste generation (Estimated quantity) per day (TPD";
                        ObjWrkSheet.Cells[iRow, 81].Value = "Setting up of Fresh Waste Processing Plant-Wet Waste - Processing started";
                        ObjWrkSheet.Cells[iRow, 82].Value = "Setting up of Fresh Waste Processing Plant-Dry Waste generation (Estimated quantity) per day (TPD";
                        ObjWrkSheet.Cells[iRow, 83].Value = "Setting up of Fresh Waste Processing Plant-Dry Waste Processing started";
                        ObjWrkSheet.Cells[iRow, 84].Value = "Setting up of Fresh Waste Processing Plant-Established permanent processing plant or interim processing plant";
                        ObjWrkSheet.Cells[iRow, 85].Value = "Setting up of Fresh Waste Processing Plant-Nodal Authority";
                        ObjWrkSheet.Cells[iRow, 86].Value = "Setting up of Fresh Waste Processing Plant-Agency engaged";

                        ObjWrkSheet.Cells[iRow, 87].Value = "[Allocation of Fund (Rs. in Lakh)] -IEC-Allocation Amount";
                        ObjWrkSheet.Cells[iRow, 88].Value = "[Allocation of Fund (Rs. in Lakh)] -IEC-UC Submitted - Amount";
                        ObjWrkSheet.Cells[iRow, 89].Value = "[Allocation of Fund (Rs. in Lakh)] -IEC-UC Pending Amount";
                        ObjWrkSheet.Cells[iRow, 90].Value = "[Allocation of Fund (Rs. in Lakh)] -Capacity Building-Allocation Amount";
                        ObjWrkSheet.Cells[iRow, 91].Value = "[Allocation of Fund (Rs. in Lakh)] -Capacity Building-UC Submitted - Amount";
                        ObjWrkSheet.Cells[iRow, 92].Value = "[Allocation of Fund (Rs. in Lakh)] -Capacity Building-UC Pending Amount";
                        ObjWrkSheet.Cells[iRow, 93].Value = "[Allocation of Fund (Rs. in Lakh)] -Nimal Sathi Wages-Allocation Amount";
                        ObjWrkSheet.Cells[iRow, 94].Value = "[Allocation of Fund (Rs. in Lakh)] -Nimal Sathi Wages-UC Submitted - Amount";
                        ObjWrkSheet.Cells[iRow, 95].Value = "[Allocation of Fund (Rs. in Lakh)] -Nimal Sathi Wages-UC Pending Amount";
                        ObjWrkSheet.Cells[iRow, 96].Value = "[Allocation of Fund (Rs. in Lakh)] -Nirmal Bandhu Wages-Allocation Amount";
                        ObjWrkSheet.Cells[iRow, 97].Value = "[Allocation of Fund (Rs. in Lakh)] -Nirmal Bandhu Wages-UC Submitted - Amount";
                        ObjWrkSheet.Cells[iRow, 98].Value = "[Allocation of Fund (Rs. in Lakh)] -Nirmal Bandhu Wages-UC Pending Amount";
                        ObjWrkSheet.Cells[iRow, 99].Value = "[Allocation of Fund (Rs. in Lakh)] -Paymnet to Micro Planners-Contract Amount";
                        ObjWrkSheet.Cells[iRow, 100].Value = "[Allocation of Fund (Rs. in Lakh)] -Paymnet Wages to Micro Planners-Amount";
                        ObjWrkSheet.Cells[iRow, 101].Value = "[Allocation of Fund (Rs. in Lakh)] -Paymnet to Micro Planners-Due Amount";


                        ObjWrkSheet.Cells[iRow, 102].Value = "Scale Up Plan (Descriptive)";



                        // Styles the whole master header row with bold, wrapped, centred text on a
                        // solid fill with thin black borders.
                        using (var _vcell = ObjWrkSheet.Cells[iRow, 1, iRow, 102])
                        {
                            _vcell.Style.Font.Bold = true;
                            _vcell.Style.WrapText = true;
                            _vcell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            _vcell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            _vcell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            _vcell.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(133, 255, 174));
                            _vcell.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Bottom.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Left.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Right.Color.SetColor(Color.Black);
                        }
                        iRow += 1;
                        // Remembers the first data row so the border block after the loop can
                        // cover exactly this section's data rows.
                        intFrstRw1 = iRow;
                        int intcnt = 0;

                        // One sheet row per DataTable row, in the order the query returned (slno,
                        // or ulb_code then slno).
                        for (intcnt = 0; intcnt < dtExelData.Rows.Count; intcnt++)
                        {

                            jCol = 1;
                            // Skips the first two and the last two DataTable columns. Worked
                            // example: a master table with 106 columns writes indices 2 to 103,
                            // which is 102 values into sheet columns 1 to 102 and matches the 102
                            // headers exactly.
                            for (int _intCol = 2; _intCol < dtExelData.Columns.Count - 2; _intCol++)
                            {
                                // A DBNull cell is left empty, but jCol still advances below, so
                                // later values stay under their correct headers.
                                if (dtExelData.Rows[intcnt][_intCol] != System.DBNull.Value)
                                {
                                    // The cell value type is chosen from the .NET type name of the
                                    // DataTable column, so matching depends on names such as
                                    // String, DateTime, Int32, Int64 and Double.
                                    if (dtExelData.Columns[_intCol].DataType.Name.ToString() == "String")
                                    {
                                        ObjWrkSheet.Cells[iRow, jCol].Value = dtExelData.Rows[intcnt][_intCol].ToString();
                                    }
                                    else if (dtExelData.Columns[_intCol].DataType.Name.ToString() == "Date" || dtExelData.Columns[_intCol].DataType.Name.ToString() == "DateTime")
                                    {
                                        // Date columns are converted to text first, and
                                        // clsContant.convertDate's result is stored as is.
                                        ObjWrkSheet.Cells[iRow, jCol].Value = clsContant.convertDate(dtExelData.Rows[intcnt][_intCol].ToString());
                                    }
                                    else if (dtExelData.Columns[_intCol].DataType.Name.ToString() == "Integer" || dtExelData.Columns[_intCol].DataType.Name.ToString() == "Int32" || dtExelData.Columns[_intCol].DataType.Name.ToString() == "Int64")
                                    {
                                        // Integer columns are stored as a long through a round
                                        // trip via their text, so Excel receives a number rather
                                        // than a string.
                                        ObjWrkSheet.Cells[iRow, jCol].Value = long.Parse(dtExelData.Rows[intcnt][_intCol].ToString());
                                    }
                                    else if (dtExelData.Columns[_intCol].DataType.Name.ToString() == "Double")
                                    {
                                        ObjWrkSheet.Cells[iRow, jCol].Value = Convert.ToDouble(dtExelData.Rows[intcnt][_intCol].ToString());
                                    }
                                    else
                                    {
                                        // Any other type, such as Decimal or Boolean, is stored as
                                        // its ToString text, so Excel treats it as text rather
                                        // than a number.
                                        ObjWrkSheet.Cells[iRow, jCol].Value = dtExelData.Rows[intcnt][_intCol].ToString();
                                    }

                                }
                                // Advances for every source column, null or not, which keeps a
                                // fixed mapping from DataTable column to sheet column.
                                jCol += 1;
                            }
                            iRow += 1;
                        }


                        // Borders and centring cover the rows from the first data row to the last
                        // written row (iRow - 1) across all 102 columns, including cells left
                        // empty for nulls.
                        using (var _vcell = ObjWrkSheet.Cells[intFrstRw1, 1, iRow - 1, 102])
                        {
                            _vcell.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Bottom.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Left.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Right.Color.SetColor(Color.Black);
                            _vcell.Style.WrapText = true;
                            _vcell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            _vcell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        }
                    }

                    // The IEC section is written only when its table has rows. Otherwise nothing
                    // is emitted and iRow stays where it was for the next section.
                    if (dtExcelDataDtl.Rows.Count != 0)
                    {

                        // The section title goes on the row right after the previous section's
                        // last data row and is merged across this section's five columns.
                        ObjWrkSheet.Cells[iRow, 1].Value = "Resource Planning and Implementation / Deployment-IEC";
                        using (var _vcell = ObjWrkSheet.Cells[iRow, 1, iRow, 5])
                        {
                            _vcell.Style.Font.Bold = true;
                            _vcell.Merge = true;
                            _vcell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            _vcell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            _vcell.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));
                            _vcell.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Bottom.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Left.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Right.Color.SetColor(Color.Black);
                        }
                        iRow += 1;
                        // Five headers, so by the skip-two-and-last-two rule the IEC table needs 9
                        // columns for data to line up under them.
                        ObjWrkSheet.Cells[iRow, 1].Value = "ULB";
                        ObjWrkSheet.Cells[iRow, 2].Value = "Ward No.";
                        ObjWrkSheet.Cells[iRow, 3].Value = "Component";
                        ObjWrkSheet.Cells[iRow, 4].Value = "Planned";
                        ObjWrkSheet.Cells[iRow, 5].Value = "Installed / Distributed";

                        

                        using (var _vcell = ObjWrkSheet.Cells[iRow, 1, iRow, 5])
                        {
                            _vcell.Style.Font.Bold = true;
                            _vcell.Style.WrapText = true;
                            _vcell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            _vcell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            _vcell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            _vcell.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(133, 255, 174));
                            _vcell.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Bottom.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Left.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Right.Color.SetColor(Color.Black);
                        }
                        iRow += 1;
                        intFrstRw1 = iRow;
                        int intcnt = 0;
                        for (intcnt = 0; intcnt < dtExcelDataDtl.Rows.Count; intcnt++)
                        {
                            jCol = 1;
                            // Same column window as the master loop: indices 2 to Columns.Count -
                            // 3 go to sheet columns starting at 1.
                            for (int _intCol = 2; _intCol < dtExcelDataDtl.Columns.Count - 2; _intCol++)
                            {
                                if (dtExcelDataDtl.Rows[intcnt][_intCol] != System.DBNull.Value)
                                {
                                    if (dtExcelDataDtl.Columns[_intCol].DataType.Name.ToString() == "String")
                                    {
                                        ObjWrkSheet.Cells[iRow, jCol].Value = dtExcelDataDtl.Rows[intcnt][_intCol].ToString();
                                    }
                                    else if (dtExcelDataDtl.Columns[_intCol].DataType.Name.ToString() == "Date" || dtExcelDataDtl.Columns[_intCol].DataType.Name.ToString() == "DateTime")
                                    {
                                        ObjWrkSheet.Cells[iRow, jCol].Value = clsContant.convertDate(dtExcelDataDtl.Rows[intcnt][_intCol].ToString());
                                    }
                                    else if (dtExcelDataDtl.Columns[_intCol].DataType.Name.ToString() == "Integer" || dtExcelDataDtl.Columns[_intCol].DataType.Name.ToString() == "Int32" || dtExcelDataDtl.Columns[_intCol].DataType.Name.ToString() == "Int64")
                                    {
                                        ObjWrkSheet.Cells[iRow, jCol].Value = long.Parse(dtExcelDataDtl.Rows[intcnt][_intCol].ToString());
                                    }
                                    else if (dtExcelDataDtl.Columns[_intCol].DataType.Name.ToString() == "Double")
                                    {
                                        ObjWrkSheet.Cells[iRow, jCol].Value = Convert.ToDouble(dtExcelDataDtl.Rows[intcnt][_intCol].ToString());
                                    }
                                    else
                                    {
                                        ObjWrkSheet.Cells[iRow, jCol].Value = dtExcelDataDtl.Rows[intcnt][_intCol].ToString();
                                    }

                                }
                                jCol += 1;
                            }
                            iRow += 1;
                        }


                        // Borders cover only this section's five columns. Extra source columns
                        // would spill past them unbordered.
                        using (var _vcell = ObjWrkSheet.Cells[intFrstRw1, 1, iRow - 1, 5])
                        {
                            _vcell.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Bottom.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Left.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Right.Color.SetColor(Color.Black);
                            _vcell.Style.WrapText = true;
                            _vcell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            _vcell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        }
                    }

                    

                    // The capacity-building section follows the same pattern: skipped when empty,
                    // otherwise a title, a header row and data starting at the current iRow.
                    if (dtExcelDataDtl2.Rows.Count != 0)
                    {

                        ObjWrkSheet.Cells[iRow, 1].Value = "Resource Planning and Implementation / Deployment-Capacity Building";
                        using (var _vcell = ObjWrkSheet.Cells[iRow, 1, iRow, 4])
                        {
                            _vcell.Style.Font.Bold = true;
                            _vcell.Merge = true;
                            _vcell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            _vcell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            _vcell.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));
                            _vcell.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Bottom.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Left.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Right.Color.SetColor(Color.Black);
                        }
                        iRow += 1;
                        // Four headers, so the table needs 8 columns in total (4 plus the two
                        // skipped at each end) for its values to sit under them.
                        ObjWrkSheet.Cells[iRow, 1].Value = "ULB";
                        ObjWrkSheet.Cells[iRow, 2].Value = "Component";
                        ObjWrkSheet.Cells[iRow, 3].Value = "Planned";
                        ObjWrkSheet.Cells[iRow, 4].Value = "Conducted";
                        



                        using (var _vcell = ObjWrkSheet.Cells[iRow, 1, iRow, 4])
                        {
                            _vcell.Style.Font.Bold = true;
                            _vcell.Style.WrapText = true;
                            _vcell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            _vcell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            _vcell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            _vcell.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(133, 255, 174));
                            _vcell.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Bottom.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Left.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Right.Color.SetColor(Color.Black);
                        }
                        iRow += 1;
                        intFrstRw1 = iRow;
                        int intcnt = 0;
                        for (intcnt = 0; intcnt < dtExcelDataDtl2.Rows.Count; intcnt++)
                        {
                            jCol = 1;
                            // The data-writing loop is identical to the earlier sections except
                            // that it reads from dtExcelDataDtl2.
                            for (int _intCol = 2; _intCol < dtExcelDataDtl2.Columns.Count - 2; _intCol++)
                            {
                                if (dtExcelDataDtl2.Rows[intcnt][_intCol] != System.DBNull.Value)
                                {
                                    if (dtExcelDataDtl2.Columns[_intCol].DataType.Name.ToString() == "String")
                                    {
                                        ObjWrkSheet.Cells[iRow, jCol].Value = dtExcelDataDtl2.Rows[intcnt][_intCol].ToString();
                                    }
                                    else if (dtExcelDataDtl2.Columns[_intCol].DataType.Name.ToString() == "Date" || dtExcelDataDtl2.Columns[_intCol].DataType.Name.ToString() == "DateTime")
                                    {
                                        ObjWrkSheet.Cells[iRow, jCol].Value = clsContant.convertDate(dtExcelDataDtl2.Rows[intcnt][_intCol].ToString());
                                    }
                                    else if (dtExcelDataDtl2.Columns[_intCol].DataType.Name.ToString() == "Integer" || dtExcelDataDtl2.Columns[_intCol].DataType.Name.ToString() == "Int32" || dtExcelDataDtl2.Columns[_intCol].DataType.Name.ToString() == "Int64")
                                    {
                                        ObjWrkSheet.Cells[iRow, jCol].Value = long.Parse(dtExcelDataDtl2.Rows[intcnt][_intCol].ToString());
                                    }
                                    else if (dtExcelDataDtl2.Columns[_intCol].DataType.Name.ToString() == "Double")
                                    {
                                        ObjWrkSheet.Cells[iRow, jCol].Value = Convert.ToDouble(dtExcelDataDtl2.Rows[intcnt][_intCol].ToString());
                                    }
                                    else
                                    {
                                        ObjWrkSheet.Cells[iRow, jCol].Value = dtExcelDataDtl2.Rows[intcnt][_intCol].ToString();
                                    }

                                }
                                jCol += 1;
                            }
                            iRow += 1;
                        }


                        using (var _vcell = ObjWrkSheet.Cells[intFrstRw1, 1, iRow - 1, 4])
                        {
                            _vcell.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Bottom.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Left.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Right.Color.SetColor(Color.Black);
                            _vcell.Style.WrapText = true;
                            _vcell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            _vcell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        }
                    }
                    // The quantity-processed section is written only when it has rows and stacks
                    // directly below whatever was written last.
                    if (dtExcelDataDtl3.Rows.Count != 0)
                    {

                        ObjWrkSheet.Cells[iRow, 1].Value = "Quantity Processed & Disposed";
                        using (var _vcell = ObjWrkSheet.Cells[iRow, 1, iRow, 9])
                        {
                            _vcell.Style.Font.Bold = true;
                            _vcell.Merge = true;
                            _vcell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            _vcell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            _vcell.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));
                            _vcell.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Bottom.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Left.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Right.Color.SetColor(Color.Black);
                        }
                        iRow += 1;
                        // Nine headers, so the disposal table needs 13 columns in total for its
                        // values to align with them.
                        ObjWrkSheet.Cells[iRow, 1].Value = "ULB";
                        ObjWrkSheet.Cells[iRow, 2].Value = "Month";
                        ObjWrkSheet.Cells[iRow, 3].Value = "Year";
                        ObjWrkSheet.Cells[iRow, 4].Value = "Mode of Operation";
                        ObjWrkSheet.Cells[iRow, 5].Value = "Quantity processed during this month  (in Tons)";
                        ObjWrkSheet.Cells[iRow, 6].Value = "Quantity processed : cummulative  (in Tons)";
                        ObjWrkSheet.Cells[iRow, 7].Value = "Disposal of processed waste during this month (in Tons)";
                        ObjWrkSheet.Cells[iRow, 8].Value = "Disposal of processed waste cummulative (in Tons)";
                        ObjWrkSheet.Cells[iRow, 9].Value = "Issues";




                        using (var _vcell = ObjWrkSheet.Cells[iRow, 1, iRow, 9])
                        {
                            _vcell.Style.Font.Bold = true;
                            _vcell.Style.WrapText = true;
                            _vcell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            _vcell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            _vcell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            _vcell.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(133, 255, 174));
                            _vcell.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Bottom.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Left.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Right.Color.SetColor(Color.Black);
                        }
                        iRow += 1;
                        intFrstRw1 = iRow;
                        int intcnt = 0;
                        for (intcnt = 0; intcnt < dtExcelDataDtl3.Rows.Count; intcnt++)
                        {
                            jCol = 1;
                            // Rows are written in the query's slno order (or ulb_code, slno for
                            // all ULBs), with the same type handling as the other sections.
                            for (int _intCol = 2; _intCol < dtExcelDataDtl3.Columns.Count - 2; _intCol++)
                            {
                                if (dtExcelDataDtl3.Rows[intcnt][_intCol] != System.DBNull.Value)
                                {
                                    if (dtExcelDataDtl3.Columns[_intCol].DataType.Name.ToString() == "String")
                                    {
                                        ObjWrkSheet.Cells[iRow, jCol].Value = dtExcelDataDtl3.Rows[intcnt][_intCol].ToString();
                                    }
                                    else if (dtExcelDataDtl3.Columns[_intCol].DataType.Name.ToString() == "Date" || dtExcelDataDtl3.Columns[_intCol].DataType.Name.ToString() == "DateTime")
                                    {
                                        ObjWrkSheet.Cells[iRow, jCol].Value = clsContant.convertDate(dtExcelDataDtl3.Rows[intcnt][_intCol].ToString());
                                    }
                                    else if (dtExcelDataDtl3.Columns[_intCol].DataType.Name.ToString() == "Integer" || dtExcelDataDtl3.Columns[_intCol].DataType.Name.ToString() == "Int32" || dtExcelDataDtl3.Columns[_intCol].DataType.Name.ToString() == "Int64")
                                    {
                                        ObjWrkSheet.Cells[iRow, jCol].Value = long.Parse(dtExcelDataDtl3.Rows[intcnt][_intCol].ToString());
                                    }
                                    else if (dtExcelDataDtl3.Columns[_intCol].DataType.Name.ToString() == "Double")
                                    {
                                        ObjWrkSheet.Cells[iRow, jCol].Value = Convert.ToDouble(dtExcelDataDtl3.Rows[intcnt][_intCol].ToString());
                                    }
                                    else
                                    {
                                        ObjWrkSheet.Cells[iRow, jCol].Value = dtExcelDataDtl3.Rows[intcnt][_intCol].ToString();
                                    }

                                }
                                jCol += 1;
                            }
                            iRow += 1;
                        }


                        using (var _vcell = ObjWrkSheet.Cells[intFrstRw1, 1, iRow - 1, 9])
                        {
                            _vcell.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Bottom.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Left.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Right.Color.SetColor(Color.Black);
                            _vcell.Style.WrapText = true;
                            _vcell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            _vcell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        }
                    }
                    // The 15th Finance Commission fund section is last. It uses 10 columns, the
                    // widest of the detail sections, matching the ten explicitly sized columns
                    // above.
                    if (dtExcelDataDtl4.Rows.Count != 0)
                    {

                        ObjWrkSheet.Cells[iRow, 1].Value = "ULB Fund - 15 th Finance Commission";
                        using (var _vcell = ObjWrkSheet.Cells[iRow, 1, iRow, 10])
                        {
                            _vcell.Style.Font.Bold = true;
                            _vcell.Merge = true;
                            _vcell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            _vcell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            _vcell.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));
                            _vcell.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Bottom.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Left.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Right.Color.SetColor(Color.Black);
                        }
                        iRow += 1;
                        // Ten headers, so the fund table needs 14 columns in total for correct
                        // alignment.
                        ObjWrkSheet.Cells[iRow, 1].Value = "ULB";
                        ObjWrkSheet.Cells[iRow, 2].Value = "Financial Year";
                        ObjWrkSheet.Cells[iRow, 3].Value = "Installment";
                        ObjWrkSheet.Cells[iRow, 4].Value = "Activity";
                        ObjWrkSheet.Cells[iRow, 5].Value = "Tied Grant";
                        ObjWrkSheet.Cells[iRow, 6].Value = "UC Amount";
                        ObjWrkSheet.Cells[iRow, 7].Value = "Planned - Physical";
                        ObjWrkSheet.Cells[iRow, 8].Value = "Planned - Financial";
                        ObjWrkSheet.Cells[iRow, 9].Value = "Implemented - Physical";
                        ObjWrkSheet.Cells[iRow, 10].Value = "Implemented - Financial";







                        using (var _vcell = ObjWrkSheet.Cells[iRow, 1, iRow, 10])
                        {
                            _vcell.Style.Font.Bold = true;
                            _vcell.Style.WrapText = true;
                            _vcell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            _vcell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            _vcell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            _vcell.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(133, 255, 174));
                            _vcell.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Bottom.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Left.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Right.Color.SetColor(Color.Black);
                        }
                        iRow += 1;
                        intFrstRw1 = iRow;
                        int intcnt = 0;
                        for (intcnt = 0; intcnt < dtExcelDataDtl4.Rows.Count; intcnt++)
                        {
                            jCol = 1;
                            // Same window and type dispatch as the other sections. Columns 1 to 10
                            // receive values when the table has the expected 14 columns.
                            for (int _intCol = 2; _intCol < dtExcelDataDtl4.Columns.Count - 2; _intCol++)
                            {
                                if (dtExcelDataDtl4.Rows[intcnt][_intCol] != System.DBNull.Value)
                                {
                                    if (dtExcelDataDtl4.Columns[_intCol].DataType.Name.ToString() == "String")
                                    {
                                        ObjWrkSheet.Cells[iRow, jCol].Value = dtExcelDataDtl4.Rows[intcnt][_intCol].ToString();
                                    }
                                    else if (dtExcelDataDtl4.Columns[_intCol].DataType.Name.ToString() == "Date" || dtExcelDataDtl4.Columns[_intCol].DataType.Name.ToString() == "DateTime")
                                    {
                                        ObjWrkSheet.Cells[iRow, jCol].Value = clsContant.convertDate(dtExcelDataDtl4.Rows[intcnt][_intCol].ToString());
                                    }
                                    else if (dtExcelDataDtl4.Columns[_intCol].DataType.Name.ToString() == "Integer" || dtExcelDataDtl4.Columns[_intCol].DataType.Name.ToString() == "Int32" || dtExcelDataDtl4.Columns[_intCol].DataType.Name.ToString() == "Int64")
                                    {
                                        ObjWrkSheet.Cells[iRow, jCol].Value = long.Parse(dtExcelDataDtl4.Rows[intcnt][_intCol].ToString());
                                    }
                                    else if (dtExcelDataDtl4.Columns[_intCol].DataType.Name.ToString() == "Double")
                                    {
                                        ObjWrkSheet.Cells[iRow, jCol].Value = Convert.ToDouble(dtExcelDataDtl4.Rows[intcnt][_intCol].ToString());
                                    }
                                    else
                                    {
                                        ObjWrkSheet.Cells[iRow, jCol].Value = dtExcelDataDtl4.Rows[intcnt][_intCol].ToString();
                                    }

                                }
                                jCol += 1;
                            }
                            iRow += 1;
                        }


                        using (var _vcell = ObjWrkSheet.Cells[intFrstRw1, 1, iRow - 1, 10])
                        {
                            _vcell.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            _vcell.Style.Border.Top.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Bottom.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Left.Color.SetColor(Color.Black);
                            _vcell.Style.Border.Right.Color.SetColor(Color.Black);
                            _vcell.Style.WrapText = true;
                            _vcell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            _vcell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        }
                    }

                    // Applies a 12-point Times New Roman font to rows 1 through iRow and columns 1
                    // to 89. Master columns 90 to 102 keep the package default font.
                    var _vcell1 = ObjWrkSheet.Cells[1, 1, iRow, 89];
                    var _vfont = _vcell1.Style.Font;
                    _vfont.SetFromFont(new Font("Times New Roman", 12));


                    // The sheet is left unprotected. AllowSelectLockedCells only takes effect on a
                    // protected sheet.
                    ObjWrkSheet.Protection.IsProtected = false;
                    ObjWrkSheet.Protection.AllowSelectLockedCells = false;
                    // Clearing the buffer removes any page output already written, so the download
                    // contains only the workbook bytes.
                    Response.Clear();
                    if ((chkAllULB.Visible && chkAllULB.Checked))
                    {
                        // The all-ULB export uses a fixed filename, chosen by the same
                        // visible-and-checked test the click handler used to pick the queries.
                        Response.AddHeader("content-disposition", "attachment;  filename=All ULB_Scalup Plan-Fresh Waste-Report.xlsx");
                    }
                    else
                    {
                        // The single-ULB filename embeds the dropdown's displayed ULB name. Only
                        // this name in the filename changes between ULBs.
                        Response.AddHeader("content-disposition", "attachment;  filename=" + ddlULB.SelectedItem.Text + "_Scalup Plan-Fresh Waste-Report.xlsx");
                    }

                    // The Office Open XML spreadsheet MIME type tells the browser the attachment
                    // is an .xlsx file.
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";

                    // Serialises the package and writes the bytes into the response inside the
                    // using block, while the package is still alive.
                    Response.BinaryWrite(ObjPckExcel.GetAsByteArray());
                    // Ends the response so no page markup is appended after the workbook bytes.
                    Response.End();


                }

            }
            catch (Exception _obj_user_ex)
            {
                // Any failure, from a missing time zone to a parse error in a cell value, is
                // logged and swallowed. The user then gets no file and no error message.
                clsLogWriter.writeEx(_obj_user_ex, this);
            }
        }

        protected void setCalculation(object sender, EventArgs e)
        {

        }

    }
}
