/*
 * Produces a per-dumpsite report from scaleup_plan_legacywst_dtl. The records are split into
 * consecutive blocks of seven, ordered by slno, and each block is compared with the weekly target
 * in scaleup_plan_legacywst_master. Page_Load checks the session and opens the data connections.
 * It then fills the ULB dropdown and pins it to the signed-in ULB when one matches. The export
 * button streams an EPPlus workbook into the response, and the show button renders the same rows
 * into the tableReport HTML table, for every ULB or only the selected one. Each block becomes one
 * row with its date span, target, summed quantity and a colour-coded percentage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MySql.Data.MySqlClient;
using System.Data;

namespace sybevan
{
public partial class reportscaleupplanlegacywaste_dtlrdf : System.Web.UI.Page
{
       
   /// <summary>
   /// One data-access helper per page instance, and every query in this class goes through it.
   /// Page_Load calls createDbConnections on it before any query runs. The export and show handlers
   /// run on postbacks, after Page_Load has made that call earlier in the same request.
   /// </summary>
   DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

    private int intFlag = 0;
    public string strCurVaccin = "";
    public string strCurCode = "";   
    public string strGpId;
    public string strFileNm;
    public string strChildId;
    public string strChldCatg;
    public string strCategory;
    public string strChildNew;

    /// <summary>
    /// Runs on every request, postbacks included. The login check comes first because every later
    /// line reads Session values. The dropdown fill, the ULB lock and the role-based hiding run
    /// only on the first GET, so they do not reset the user's choices when a button posts back.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["name"] == null)
        {
            // Passing true for endResponse stops the request at this call. The
            // Session["name"].ToString() below is therefore never reached when the name is
            // missing.
            Response.Redirect("~/Account/Login.aspx", true);
        }

        // The connections must be created before lblUser is set and before the loaders below,
        // because LoadULB and LockControls query through objDataTransaction straight afterwards.
        objDataTransaction.createDbConnections();

        lblUser.Text = Session["name"].ToString();
        if (!IsPostBack)
        {
            HttpContext context = HttpContext.Current;
            // intTempSlNo is reached through the type name, so it is a static member. This reset
            // therefore touches state shared by every request in the application, not just this
            // page.
            clsContant.intTempSlNo = 1;
            // LoadULB has to run before LockControls. LockControls looks up the signed-in ULB by
            // text among the items LoadULB adds, and against an empty list it would find nothing
            // to select.
            LoadULB();
            LockControls();
            // Role strings are compared exactly, so case matters. Only the two BRIVELOR roles
            // change the page here; the Administrator branch and the ULB-type branch leave every
            // control as it is.
            if (Session["role"].ToString() == "Administrator")
            {
               
            }
            else if (Session["role"].ToString() == "BRIVELOR" || Session["role"].ToString() == "BRIVELOR Administrator")
            {

                // For both BRIVELOR roles the dd1 through dd11 controls are hidden together.
                // Nothing else on the page changes for these roles.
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

    #region Custom method

    //Custom Method
    private void LoadULB()
    {
        // Fills ddlULB from ulb_master sorted by ulb_name, with the name as the shown text and
        // ulb_code as the value. Later queries filter on ddlULB.SelectedItem.ToString(), which for
        // a ListItem returns its Text, so the name rather than the code reaches the SQL.
        try
        {
            DataTable dt_DO = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
            List<ListItem> items = new List<ListItem>();
            // Existing items are cleared only when the query returns at least one row. An empty
            // ulb_master leaves whatever items the markup declared.
            if (dt_DO.Rows.Count > 0)
            {
                ddlULB.Items.Clear();
                for (int i = 0; i < dt_DO.Rows.Count; i++)
                {
                    items.Add(new ListItem(dt_DO.Rows[i]["ulb_name"].ToString(), dt_DO.Rows[i]["ulb_code"].ToString()));
                }
                // The items are gathered in a list and added in a single AddRange call, after
                // Clear, so the dropdown never mixes new rows with old ones.
                ddlULB.Items.AddRange(items.ToArray());
                // Index 0 is the alphabetically first ULB. That becomes the default for users whom
                // LockControls does not pin to a ULB of their own.
                ddlULB.SelectedIndex = 0;
            }

        }
        catch (Exception ex)
        {
            // Any failure, such as a missing column, is logged through clsLogWriter. The page then
            // continues with the dropdown in whatever state it had reached.
            clsLogWriter.writeEx(ex, this);
        }
    }

    /// <summary>
    /// Decides whether the user may pick any ULB or is held to their own. The test reads
    /// Session["name"], not the role, and compares it with the two administrator strings.
    /// </summary>
    private void LockControls()
    {
        try
        {
            ddlULB.Enabled = true;

            // Both all-ULB controls start hidden. btnExprotExcel_Click and btnShow_Click take the
            // every-ULB path only when chkAllULB is both visible and checked, so keeping it hidden
            // holds the user to a single ULB.
            lblAllULB.Visible = false;
            chkAllULB.Visible = false;

            if (Session["name"].ToString() == "Administrator" || Session["name"].ToString() == "BRIVELOR Administrator")
            {
                // For the two listed names the checkbox and its label become visible and the
                // dropdown stays enabled. Such a user can report on every ULB or on any one ULB.
                lblAllULB.Visible = true;
                chkAllULB.Visible = true;
            }
            else
            {
                // For everyone else the session name is treated as a ULB name. It is trimmed and
                // passed through MySqlHelper.EscapeString before it is placed inside the quoted
                // literal of the query.
                DataTable dtULB = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                if (dtULB.Rows.Count > 0)
                {
                    // FindByText compares the whole item text exactly. A session name that differs
                    // from ulb_name in case or in inner spacing finds no item, even though the SQL
                    // comparison matched a row.
                    ListItem selectedListItem = ddlULB.Items.FindByText(dtULB.Rows[0]["ulb_name"].ToString().Trim());

                    if (selectedListItem != null)
                    {
                        // ClearSelection runs first because a DropDownList allows only one
                        // selected item. Flagging a second item while index 0 is still selected
                        // would leave two items marked.
                        ddlULB.ClearSelection();
                        selectedListItem.Selected = true;
                    }
                    // Disabling depends only on finding a ulb_master row, not on whether
                    // FindByText returned an item. When it returned null, the selection stays at
                    // index 0 and the user cannot change it.
                    ddlULB.Enabled = false;
                }
            }
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
        }
    }

    #endregion

    #region Events
    /// <summary>
    /// Signs out of forms authentication, blanks the three session keys, abandons the session and
    /// redirects to the login page. The keys are blanked explicitly because Session.Abandon takes
    /// effect only when the request finishes.
    /// </summary>
    protected void linkLogout_Click(object sender, EventArgs e)
    {
        try
        {
            System.Web.Security.FormsAuthentication.SignOut();
            //remove session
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
            // Passing false for endResponse lets the rest of the page lifecycle run for this
            // request. The browser follows the redirect once the response is sent.
            Response.Redirect("~/default.aspx", false);
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
        }
    }
    /// <summary>
    /// Chooses the workbook. ExportToExcel covers every ULB and is taken only when chkAllULB is
    /// both visible and checked; otherwise ExportToExcel2 reports on the ULB currently selected in
    /// ddlULB. Either method replaces the page response with the file.
    /// </summary>
    protected void btnExprotExcel_Click(object sender, EventArgs e)
    {
        DataTable dtULBNM = null;
        DataTable dtDSNM = null;
        int intCnt = 0;
        string strCondUlb = "";
        string strCondDS = "";
        if (chkAllULB.Visible == true && chkAllULB.Checked == true)
        {
         ExportToExcel();
        }
        else
        {

           ExportToExcel2();


        } 
    }
    
    /// <summary>
    /// Renders the every-ULB report into the tableReport server control instead of a file. Each
    /// call appends one heading row and then all the data rows to tableReport.Rows, on top of
    /// whatever the table already holds in this request.
    /// </summary>
    public void ExportToHtmlTable()
    {
        try
        {
            // FindSystemTimeZoneById takes the Windows zone ID here. On a host without that ID it
            // throws, and the catch logs the error before any row is built.
            TimeZoneInfo INDIA_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string strTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIA_ZONE).ToString("dd/MM/yyyy HH:mm:ss");
            // The time is formatted as dd/MM/yyyy HH:mm:ss. Substring(10) keeps everything from
            // the space onward, that is the time with a leading space, and Substring(0, 10) keeps
            // the ten-character date.
            string strReportTIme = strTime.Trim().Substring(10);
            strTime = strTime.Trim().Substring(0, 10);


            int intRowNo = 1;


            int intColNo = 1;



            intRowNo = intRowNo + 1;
           

          
            HtmlTable tableOB = new HtmlTable();
            HtmlTableRow rowHeading = new HtmlTableRow();
            HtmlTableCell cellHeading_ULBName = new HtmlTableCell();

            // Six heading cells are built in a fixed order. The data rows below add their cells in
            // the same order, so a column added or moved here must be matched in every
            // row-building block.
            cellHeading_ULBName.InnerText = "Name of ULB";
            cellHeading_ULBName.Style.Add("background-color", "Fuchsia");

            HtmlTableCell cellHeading_DumpsiteNM = new HtmlTableCell();
            cellHeading_DumpsiteNM.InnerText = "Name of Dumpsite";
            cellHeading_DumpsiteNM.Style.Add("background-color", "Fuchsia");
            HtmlTableCell cellHeading_Week = new HtmlTableCell();
            cellHeading_Week.InnerText = "Week";
            cellHeading_Week.Style.Add("background-color", "Fuchsia");

            HtmlTableCell cellHeading_TrgtWkRDF = new HtmlTableCell();
            cellHeading_TrgtWkRDF.InnerText = "Target for Weekly RDF Disposal";
            cellHeading_TrgtWkRDF.Style.Add("font-weight", "bold");
            cellHeading_TrgtWkRDF.Style.Add("background-color", "Fuchsia");


            HtmlTableCell cellHeading_QntyRDFd = new HtmlTableCell();
            cellHeading_QntyRDFd.InnerText = "Quantity of RDF Disposed";
            cellHeading_QntyRDFd.Style.Add("font-weight", "bold");
            cellHeading_QntyRDFd.Style.Add("background-color", "Fuchsia");


            HtmlTableCell cellHeading_Percent = new HtmlTableCell();
            cellHeading_Percent.InnerText = " % of RDF Disposed";
            cellHeading_Percent.Style.Add("background-color", "Fuchsia");
            cellHeading_Percent.Style.Add("font-weight", "bold");


            rowHeading.Cells.Add(cellHeading_ULBName);
            rowHeading.Cells.Add(cellHeading_DumpsiteNM);
            rowHeading.Cells.Add(cellHeading_Week);
            rowHeading.Cells.Add(cellHeading_TrgtWkRDF);
            rowHeading.Cells.Add(cellHeading_QntyRDFd);
            rowHeading.Cells.Add(cellHeading_Percent);


            // The heading row goes straight into tableReport, before any data query runs. A
            // failure later in the method therefore still leaves a heading on the page.
            tableReport.Rows.Add(rowHeading);

            intRowNo = intRowNo + 1;
            int intRowSpan = intRowNo;


         
            // Returns one row per ULB and dumpsite pair, with its record count. The loop reads the
            // columns by position, 0 for the ULB, 1 for the dumpsite and 2 for the count, so the
            // order of the select list matters.
            DataTable dtULBdls = objDataTransaction.SelectDataTable("select ulb_name, dumpsite_name,count(*) from scaleup_plan_legacywst_dtl group by ulb_name,dumpsite_name");
            if (dtULBdls.Rows.Count < 0)
            {
                return;
            }


            // Each pair is handled on its own, with a fresh block offset starting at zero. The
            // resulting rows appear in the order the grouped query returned the pairs.
            for (int i = 0; i < dtULBdls.Rows.Count; i++)
            {
                // The count arrives as a database value and is parsed from its string form. A pair
                // whose count is zero produces no rows.
                if (int.Parse(dtULBdls.Rows[i][2].ToString()) == 0)
                {
                    continue;
                }
                int ans = 0;
                int rem = 0;
                int skip = 0;
                // Splits a pair's records into blocks of seven: ans is the number of full blocks
                // and rem the leftover. A count of 17 gives ans 2 and rem 3, so the blocks start
                // at offsets 0, 7 and 14 with sizes 7, 7 and 3. A count of 14 gives two blocks and
                // no leftover.
                ans = int.Parse(dtULBdls.Rows[i][2].ToString()) / 7;
                rem = int.Parse(dtULBdls.Rows[i][2].ToString()) % 7;
                // With fewer than seven records there is a single partial block. It starts at
                // offset 0 because skip has not moved yet.
                if (ans == 0)
                {
                    if (rem != 0)
                    {
                        // Uses MySQL LIMIT offset,count with the rows ordered by slno. The
                        // separate block queries for one pair line up as consecutive,
                        // non-overlapping slices only because every one of them sorts on the same
                        // column.
                        DataTable dtpg = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][1].ToString()) + "' order by slno limit " + skip + "," + rem);


                        if (dtpg.Rows.Count > 0)
                        {
                            // The block total starts at zero for each query, so quantities never
                            // carry over from one block, or one pair, to the next.
                            double totalqntywtyn = 0;
                            for (int j = 0; j < dtpg.Rows.Count; j++)
                            {
                                // DBNull quantities count as zero. Any other value must parse as a
                                // double; otherwise the FormatException leaves the method through
                                // the catch, and the rows already appended stay in the table.
                                totalqntywtyn = totalqntywtyn + (dtpg.Rows[j]["qnty_disposd_ontheday_rdf"] != System.DBNull.Value ? double.Parse(dtpg.Rows[j]["qnty_disposd_ontheday_rdf"].ToString()) : 0);
                            }
                            string strdate = "";
                            // The Week text joins the first and last record's date_ref_challan,
                            // each passed through clsContant.convertDate2, with " -- ". It spans
                            // the first and last slno of the block, which need not be seven
                            // calendar days apart.
                            strdate = clsContant.convertDate2(dtpg.Rows[0]["date_ref_challan"].ToString()) + " -- " + clsContant.convertDate2(dtpg.Rows[dtpg.Rows.Count - 1]["date_ref_challan"].ToString());
                            double targetqnty = 0;
                            double perncnt = 0;

                            // The target comes from the first matching master row. If there is no
                            // row, or its target is DBNull, both the target and the percent stay
                            // at 0 and the row is coloured red.
                            DataTable dttrgt = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][1].ToString()) + "'");
                            if (dttrgt.Rows.Count > 0)
                            {
                                if (dttrgt.Rows[0]["trgywklyrdfdisposal"] != System.DBNull.Value)
                                {
                                    targetqnty = double.Parse(dttrgt.Rows[0]["trgywklyrdfdisposal"].ToString().Trim());
                                    // The percent is the total divided by the target, times 100. A
                                    // total of 45 against a target of 50 gives 90. A stored target
                                    // of 0 makes the double division give Infinity, or NaN when
                                    // the total is also 0; it does not throw.
                                    perncnt = (totalqntywtyn / targetqnty) * 100;
                                }
                                // Rounding to two places happens only for positive results. A zero
                                // percent stays 0, and NaN fails the test and is left as it is.
                                if (perncnt > 0)
                                {
                                    perncnt = Math.Round(perncnt, 2);
                                }
                            }
                            // Cells are added in heading order: ULB, dumpsite, week span, target,
                            // quantity, percent.
                            HtmlTableRow rowDets = new HtmlTableRow();

                            HtmlTableCell cell_ULBName = new HtmlTableCell();
                            cell_ULBName.InnerText = dtULBdls.Rows[i][0].ToString();
                            rowDets.Cells.Add(cell_ULBName);

                            HtmlTableCell cell_dsNM = new HtmlTableCell();
                            cell_dsNM.InnerText = dtULBdls.Rows[i][1].ToString();
                            rowDets.Cells.Add(cell_dsNM);

                            HtmlTableCell cell_WkNm = new HtmlTableCell();
                            cell_WkNm.InnerText = strdate;
                            rowDets.Cells.Add(cell_WkNm);

                            HtmlTableCell cell_TrgtWkRDF = new HtmlTableCell();
                            // The target and the quantity are shown with the default double
                            // formatting, so 50 shows as "50" and a fractional total shows all its
                            // significant digits.
                            cell_TrgtWkRDF.InnerText = targetqnty.ToString();
                            rowDets.Cells.Add(cell_TrgtWkRDF);

                            HtmlTableCell cell_QntyRDFd = new HtmlTableCell();
                            cell_QntyRDFd.InnerText =totalqntywtyn.ToString();
                            rowDets.Cells.Add(cell_QntyRDFd);

                            HtmlTableCell cell_Percent = new HtmlTableCell();
                            // The percent text uses the default double formatting of the current
                            // culture, followed by a literal percent sign.
                            cell_Percent.InnerText = perncnt.ToString() + "%";

                            // Colour bands: above 99 is green, 80 through 99 yellow, and below 80
                            // red. A value of 90 is yellow; 99.5 is above 99 and therefore green.
                            // NaN fails all three comparisons and gets no colour, while Infinity
                            // counts as above 99.
                            if (perncnt > 99)
                            {
                                cell_Percent.Style.Add("background-color", "Green");
                                cell_Percent.Style.Add("font-weight", "bold");
                            }
                            else if (perncnt >= 80 && perncnt <= 99)
                            {
                                cell_Percent.Style.Add("background-color", "Yellow");
                                cell_Percent.Style.Add("font-weight", "bold");
                            }
                            else if (perncnt < 80)
                            {
                                cell_Percent.Style.Add("background-color", "Red");
                                cell_Percent.Style.Add("font-weight", "bold");
                            }

                            rowDets.Cells.Add(cell_Percent);

                            // The row is added only when the block query returned records. An
                            // empty result adds nothing to the HTML table.
                            tableReport.Rows.Add(rowDets);


                        }
                        // intRowNo advances once per block, whether or not the query returned
                        // rows; the HTML rows themselves come only from tableReport.Rows.Add.
                        intRowNo = intRowNo + 1;


                    }

                }
                else
                {
                    // One query per full block of seven. skip grows by 7 after each, so block j
                    // reads from offset 7 × j.
                    for (int j = 0; j < ans; j++)
                    {
                        // The page size is the literal 7 here; rem is used only for the final
                        // partial block.
                        DataTable dtpg = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][1].ToString()) + "' order by slno limit " + skip + ",7");


                        if (dtpg.Rows.Count > 0)
                        {
                            // A separate inner index, j1, is used because j is already the block
                            // index of the enclosing loop.
                            double totalqntywtyn = 0;
                            for (int j1 = 0; j1 < dtpg.Rows.Count; j1++)
                            {
                                totalqntywtyn = totalqntywtyn + (dtpg.Rows[j1]["qnty_disposd_ontheday_rdf"] != System.DBNull.Value ? double.Parse(dtpg.Rows[j1]["qnty_disposd_ontheday_rdf"].ToString()) : 0);
                            }
                            string strdate = "";
                            strdate = clsContant.convertDate2(dtpg.Rows[0]["date_ref_challan"].ToString()) + " -- " + clsContant.convertDate2(dtpg.Rows[dtpg.Rows.Count - 1]["date_ref_challan"].ToString());
                            double targetqnty = 0;
                            double perncnt = 0;
                            DataTable dttrgt = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][1].ToString()) + "'");
                            if (dttrgt.Rows.Count > 0)
                            {
                                if (dttrgt.Rows[0]["trgywklyrdfdisposal"] != System.DBNull.Value)
                                {
                                    targetqnty = double.Parse(dttrgt.Rows[0]["trgywklyrdfdisposal"].ToString().Trim());
                                    // In full blocks the percent is never rounded, so these rows
                                    // can show long decimal fractions, unlike the partial-block
                                    // rows.
                                    perncnt = (totalqntywtyn / targetqnty) * 100;
                                }

                            }
                            HtmlTableRow rowDets = new HtmlTableRow();

                            HtmlTableCell cell_ULBName = new HtmlTableCell();
                            cell_ULBName.InnerText = dtULBdls.Rows[i][0].ToString();
                            rowDets.Cells.Add(cell_ULBName);

                            HtmlTableCell cell_dsNM = new HtmlTableCell();
                            cell_dsNM.InnerText = dtULBdls.Rows[i][1].ToString();
                            rowDets.Cells.Add(cell_dsNM);

                            HtmlTableCell cell_WkNm = new HtmlTableCell();
                            cell_WkNm.InnerText = strdate;
                            rowDets.Cells.Add(cell_WkNm);

                            HtmlTableCell cell_TrgtWkRDF = new HtmlTableCell();
                            cell_TrgtWkRDF.InnerText = targetqnty.ToString();
                            rowDets.Cells.Add(cell_TrgtWkRDF);

                            HtmlTableCell cell_QntyRDFd = new HtmlTableCell();
                            cell_QntyRDFd.InnerText = totalqntywtyn.ToString();
                            rowDets.Cells.Add(cell_QntyRDFd);

                            HtmlTableCell cell_Percent = new HtmlTableCell();
                            cell_Percent.InnerText = perncnt.ToString() + "%";

                            if (perncnt > 99)
                            {
                                cell_Percent.Style.Add("background-color", "Green");
                                cell_Percent.Style.Add("font-weight", "bold");
                            }
                            else if (perncnt >= 80 && perncnt <= 99)
                            {
                                cell_Percent.Style.Add("background-color", "Yellow");
                                cell_Percent.Style.Add("font-weight", "bold");
                            }
                            else if (perncnt < 80)
                            {
                                cell_Percent.Style.Add("background-color", "Red");
                                cell_Percent.Style.Add("font-weight", "bold");
                            }

                            rowDets.Cells.Add(cell_Percent);

                            tableReport.Rows.Add(rowDets);


                        }

                        // skip advances after every full block, including one whose query came
                        // back empty. The leftover query therefore starts just past the last full
                        // block, at offset 14 for a count of 17.
                        skip = skip + 7;

                        intRowNo = intRowNo + 1;

                    }

                    // The final partial block of rem records follows the full ones and reuses the
                    // skip value reached by the loop.
                    if (rem != 0)
                    {
                        DataTable dtpg = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][1].ToString()) + "' order by slno limit " + skip + "," + rem);


                        if (dtpg.Rows.Count > 0)
                        {
                            double totalqntywtyn = 0;
                            for (int j = 0; j < dtpg.Rows.Count; j++)
                            {
                                totalqntywtyn = totalqntywtyn + (dtpg.Rows[j]["qnty_disposd_ontheday_rdf"] != System.DBNull.Value ? double.Parse(dtpg.Rows[j]["qnty_disposd_ontheday_rdf"].ToString()) : 0);
                            }
                            string strdate = "";
                            strdate = clsContant.convertDate2(dtpg.Rows[0]["date_ref_challan"].ToString()) + " -- " + clsContant.convertDate2(dtpg.Rows[dtpg.Rows.Count - 1]["date_ref_challan"].ToString());
                            double targetqnty = 0;
                            double perncnt = 0;
                            DataTable dttrgt = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][1].ToString()) + "'");
                            if (dttrgt.Rows.Count > 0)
                            {
                                if (dttrgt.Rows[0]["trgywklyrdfdisposal"] != System.DBNull.Value)
                                {
                                    targetqnty = double.Parse(dttrgt.Rows[0]["trgywklyrdfdisposal"].ToString().Trim());
                                    perncnt = (totalqntywtyn / targetqnty) * 100;
                                }
                                // Here the rounding is applied to every value, so it runs even
                                // when the percent is 0 or NaN; rounding NaN still gives NaN.
                                perncnt = Math.Round(perncnt, 2);
                            }
                            HtmlTableRow rowDets = new HtmlTableRow();

                            HtmlTableCell cell_ULBName = new HtmlTableCell();
                            cell_ULBName.InnerText = dtULBdls.Rows[i][0].ToString();
                            rowDets.Cells.Add(cell_ULBName);

                            HtmlTableCell cell_dsNM = new HtmlTableCell();
                            cell_dsNM.InnerText = dtULBdls.Rows[i][1].ToString();
                            rowDets.Cells.Add(cell_dsNM);

                            HtmlTableCell cell_WkNm = new HtmlTableCell();
                            cell_WkNm.InnerText = strdate;
                            rowDets.Cells.Add(cell_WkNm);

                            HtmlTableCell cell_TrgtWkRDF = new HtmlTableCell();
                            cell_TrgtWkRDF.InnerText = targetqnty.ToString();
                            rowDets.Cells.Add(cell_TrgtWkRDF);

                            HtmlTableCell cell_QntyRDFd = new HtmlTableCell();
                            cell_QntyRDFd.InnerText = totalqntywtyn.ToString();
                            rowDets.Cells.Add(cell_QntyRDFd);

                            HtmlTableCell cell_Percent = new HtmlTableCell();
                            cell_Percent.InnerText = perncnt.ToString() + "%";

                            if (perncnt > 99)
                            {
                                cell_Percent.Style.Add("background-color", "Green");
                                cell_Percent.Style.Add("font-weight", "bold");
                            }
                            else if (perncnt >= 80 && perncnt <= 99)
                            {
                                cell_Percent.Style.Add("background-color", "Yellow");
                                cell_Percent.Style.Add("font-weight", "bold");
                            }
                            else if (perncnt < 80)
                            {
                                cell_Percent.Style.Add("background-color", "Red");
                                cell_Percent.Style.Add("font-weight", "bold");
                            }

                            rowDets.Cells.Add(cell_Percent);

                            tableReport.Rows.Add(rowDets);


                        }
                        intRowNo = intRowNo + 1;


                    }
                }
             }
        }
        catch (Exception ex)
        {
            // Any exception ends the whole loop. Rows appended before it stay in tableReport, and
            // the failure is only logged, so the page shows a partial table with no message.
            clsLogWriter.writeEx(ex, this);

        }

    }
    /// <summary>
    /// Builds the same blocks-of-seven HTML table as ExportToHtmlTable, limited to the ULB in
    /// ddlULB. That ULB's text is used in every filter and in the first column. With no selected
    /// item, SelectedItem is null, the first query throws, and the error goes to the catch.
    /// </summary>
    public void ExportToHtmlTable2()
    {
        try
        {
            TimeZoneInfo INDIA_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string strTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIA_ZONE).ToString("dd/MM/yyyy HH:mm:ss");
            string strReportTIme = strTime.Trim().Substring(10);
            strTime = strTime.Trim().Substring(0, 10);


            int intRowNo = 1;


            int intColNo = 1;



            intRowNo = intRowNo + 1;
          

          
            HtmlTable tableOB = new HtmlTable();
            HtmlTableRow rowHeading = new HtmlTableRow();
            HtmlTableCell cellHeading_ULBName = new HtmlTableCell();

            cellHeading_ULBName.InnerText = "Name of ULB";
            cellHeading_ULBName.Style.Add("background-color", "Fuchsia");

            HtmlTableCell cellHeading_DumpsiteNM = new HtmlTableCell();
            cellHeading_DumpsiteNM.InnerText = "Name of Dumpsite";
            cellHeading_DumpsiteNM.Style.Add("background-color", "Fuchsia");
            HtmlTableCell cellHeading_Week = new HtmlTableCell();
            cellHeading_Week.InnerText = "Week";
            cellHeading_Week.Style.Add("background-color", "Fuchsia");

            HtmlTableCell cellHeading_TrgtWkRDF = new HtmlTableCell();
            cellHeading_TrgtWkRDF.InnerText = "Target for Weekly RDF Disposal";
            cellHeading_TrgtWkRDF.Style.Add("font-weight", "bold");
            cellHeading_TrgtWkRDF.Style.Add("background-color", "Fuchsia");


            HtmlTableCell cellHeading_QntyRDFd = new HtmlTableCell();
            cellHeading_QntyRDFd.InnerText = "Quantity of RDF Disposed";
            cellHeading_QntyRDFd.Style.Add("font-weight", "bold");
            cellHeading_QntyRDFd.Style.Add("background-color", "Fuchsia");


            HtmlTableCell cellHeading_Percent = new HtmlTableCell();
            cellHeading_Percent.InnerText = " % of RDF Disposed";
            cellHeading_Percent.Style.Add("background-color", "Fuchsia");
            cellHeading_Percent.Style.Add("font-weight", "bold");


            rowHeading.Cells.Add(cellHeading_ULBName);
            rowHeading.Cells.Add(cellHeading_DumpsiteNM);
            rowHeading.Cells.Add(cellHeading_Week);
            rowHeading.Cells.Add(cellHeading_TrgtWkRDF);
            rowHeading.Cells.Add(cellHeading_QntyRDFd);
            rowHeading.Cells.Add(cellHeading_Percent);


            // As in the every-ULB version, the heading row is appended before any query, so
            // repeated calls in one request each add another heading.
            tableReport.Rows.Add(rowHeading);

            intRowNo = intRowNo + 1;
            int intRowSpan = intRowNo;



            // Groups by dumpsite within the chosen ULB. Column 0 is therefore the dumpsite name
            // and column 1 the count, one position earlier than in the every-ULB query.
            DataTable dtULBdls = objDataTransaction.SelectDataTable("select dumpsite_name,count(*) from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString()) + "' group by dumpsite_name");
            if (dtULBdls.Rows.Count < 0)
            {
                return;
            }


            for (int i = 0; i < dtULBdls.Rows.Count; i++)
            {
                if (int.Parse(dtULBdls.Rows[i][1].ToString()) == 0)
                {
                    continue;
                }
                int ans = 0;
                int rem = 0;
                int skip = 0;
                // The same seven-record split applies. A dumpsite with 9 records yields one full
                // block at offset 0 and a leftover block of 2 at offset 7.
                ans = int.Parse(dtULBdls.Rows[i][1].ToString()) / 7;
                rem = int.Parse(dtULBdls.Rows[i][1].ToString()) % 7;
                if (ans == 0)
                {
                    if (rem != 0)
                    {
                        // The ULB filter comes from the dropdown text, not from the grouped row,
                        // which carries only the dumpsite.
                        DataTable dtpg = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "' order by slno limit " + skip + "," + rem);


                        if (dtpg.Rows.Count > 0)
                        {
                            double totalqntywtyn = 0;
                            for (int j = 0; j < dtpg.Rows.Count; j++)
                            {
                                totalqntywtyn = totalqntywtyn + (dtpg.Rows[j]["qnty_disposd_ontheday_rdf"] != System.DBNull.Value ? double.Parse(dtpg.Rows[j]["qnty_disposd_ontheday_rdf"].ToString()) : 0);
                            }
                            string strdate = "";
                            strdate = clsContant.convertDate2(dtpg.Rows[0]["date_ref_challan"].ToString()) + " -- " + clsContant.convertDate2(dtpg.Rows[dtpg.Rows.Count - 1]["date_ref_challan"].ToString());
                            double targetqnty = 0;
                            double perncnt = 0;

                            // The target lookup pairs the dropdown ULB with this dumpsite. When
                            // several master rows match, only the first one returned is used.
                            DataTable dttrgt = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "'");
                            if (dttrgt.Rows.Count > 0)
                            {
                                if (dttrgt.Rows[0]["trgywklyrdfdisposal"] != System.DBNull.Value)
                                {
                                    targetqnty = double.Parse(dttrgt.Rows[0]["trgywklyrdfdisposal"].ToString().Trim());
                                    perncnt = (totalqntywtyn / targetqnty) * 100;
                                }
                                // When all of a dumpsite's records fit in one partial block,
                                // positive percentages are rounded to two places.
                                if (perncnt > 0)
                                {
                                    perncnt = Math.Round(perncnt, 2);
                                }
                            }
                            HtmlTableRow rowDets = new HtmlTableRow();

                            HtmlTableCell cell_ULBName = new HtmlTableCell();
                            // The ULB column repeats the dropdown text on every row, because the
                            // grouped query returns dumpsites only.
                            cell_ULBName.InnerText = ddlULB.SelectedItem.ToString();
                            rowDets.Cells.Add(cell_ULBName);

                            HtmlTableCell cell_dsNM = new HtmlTableCell();
                            cell_dsNM.InnerText = dtULBdls.Rows[i][0].ToString();
                            rowDets.Cells.Add(cell_dsNM);

                            HtmlTableCell cell_WkNm = new HtmlTableCell();
                            cell_WkNm.InnerText = strdate;
                            rowDets.Cells.Add(cell_WkNm);

                            HtmlTableCell cell_TrgtWkRDF = new HtmlTableCell();
                            cell_TrgtWkRDF.InnerText = targetqnty.ToString();
                            rowDets.Cells.Add(cell_TrgtWkRDF);

                            HtmlTableCell cell_QntyRDFd = new HtmlTableCell();
                            cell_QntyRDFd.InnerText =totalqntywtyn.ToString();
                            rowDets.Cells.Add(cell_QntyRDFd);

                            HtmlTableCell cell_Percent = new HtmlTableCell();
                            cell_Percent.InnerText = perncnt.ToString() + "%";

                            if (perncnt > 99)
                            {
                                cell_Percent.Style.Add("background-color", "Green");
                                cell_Percent.Style.Add("font-weight", "bold");
                            }
                            else if (perncnt >= 80 && perncnt <= 99)
                            {
                                cell_Percent.Style.Add("background-color", "Yellow");
                                cell_Percent.Style.Add("font-weight", "bold");
                            }
                            else if (perncnt < 80)
                            {
                                cell_Percent.Style.Add("background-color", "Red");
                                cell_Percent.Style.Add("font-weight", "bold");
                            }

                            rowDets.Cells.Add(cell_Percent);

                            tableReport.Rows.Add(rowDets);


                        }
                        // intRowNo advances here too, whether or not the block produced a row.
                        intRowNo = intRowNo + 1;


                    }

                }
                else
                {
                    for (int j = 0; j < ans; j++)
                    {
                        // Full blocks start at offsets 0, 7, 14 and so on, and their percentages
                        // are left unrounded.
                        DataTable dtpg = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "' order by slno limit " + skip + ",7");


                        if (dtpg.Rows.Count > 0)
                        {
                            double totalqntywtyn = 0;
                            for (int j1 = 0; j1 < dtpg.Rows.Count; j1++)
                            {
                                totalqntywtyn = totalqntywtyn + (dtpg.Rows[j1]["qnty_disposd_ontheday_rdf"] != System.DBNull.Value ? double.Parse(dtpg.Rows[j1]["qnty_disposd_ontheday_rdf"].ToString()) : 0);
                            }
                            string strdate = "";
                            strdate = clsContant.convertDate2(dtpg.Rows[0]["date_ref_challan"].ToString()) + " -- " + clsContant.convertDate2(dtpg.Rows[dtpg.Rows.Count - 1]["date_ref_challan"].ToString());
                            double targetqnty = 0;
                            double perncnt = 0;
                            DataTable dttrgt = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "'");
                            if (dttrgt.Rows.Count > 0)
                            {
                                if (dttrgt.Rows[0]["trgywklyrdfdisposal"] != System.DBNull.Value)
                                {
                                    targetqnty = double.Parse(dttrgt.Rows[0]["trgywklyrdfdisposal"].ToString().Trim());
                                    perncnt = (totalqntywtyn / targetqnty) * 100;
                                }

                            }
                            HtmlTableRow rowDets = new HtmlTableRow();

                            HtmlTableCell cell_ULBName = new HtmlTableCell();
                            cell_ULBName.InnerText = ddlULB.SelectedItem.ToString();
                            rowDets.Cells.Add(cell_ULBName);

                            HtmlTableCell cell_dsNM = new HtmlTableCell();
                            cell_dsNM.InnerText = dtULBdls.Rows[i][0].ToString();
                            rowDets.Cells.Add(cell_dsNM);

                            HtmlTableCell cell_WkNm = new HtmlTableCell();
                            cell_WkNm.InnerText = strdate;
                            rowDets.Cells.Add(cell_WkNm);

                            HtmlTableCell cell_TrgtWkRDF = new HtmlTableCell();
                            cell_TrgtWkRDF.InnerText = targetqnty.ToString();
                            rowDets.Cells.Add(cell_TrgtWkRDF);

                            HtmlTableCell cell_QntyRDFd = new HtmlTableCell();
                            cell_QntyRDFd.InnerText = totalqntywtyn.ToString();
                            rowDets.Cells.Add(cell_QntyRDFd);

                            HtmlTableCell cell_Percent = new HtmlTableCell();
                            cell_Percent.InnerText = perncnt.ToString() + "%";

                            if (perncnt > 99)
                            {
                                cell_Percent.Style.Add("background-color", "Green");
                                cell_Percent.Style.Add("font-weight", "bold");
                            }
                            else if (perncnt >= 80 && perncnt <= 99)
                            {
                                cell_Percent.Style.Add("background-color", "Yellow");
                                cell_Percent.Style.Add("font-weight", "bold");
                            }
                            else if (perncnt < 80)
                            {
                                cell_Percent.Style.Add("background-color", "Red");
                                cell_Percent.Style.Add("font-weight", "bold");
                            }

                            rowDets.Cells.Add(cell_Percent);

                            tableReport.Rows.Add(rowDets);


                        }

                        // skip advances even after an empty result, so the leftover block below
                        // keeps its position after the full blocks.
                        skip = skip + 7;

                        intRowNo = intRowNo + 1;

                    }

                    if (rem != 0)
                    {
                        // The leftover block holds rem records starting at skip. For 9 records
                        // that is 2 records starting at offset 7.
                        DataTable dtpg = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "' order by slno limit " + skip + "," + rem);


                        if (dtpg.Rows.Count > 0)
                        {
                            double totalqntywtyn = 0;
                            for (int j = 0; j < dtpg.Rows.Count; j++)
                            {
                                totalqntywtyn = totalqntywtyn + (dtpg.Rows[j]["qnty_disposd_ontheday_rdf"] != System.DBNull.Value ? double.Parse(dtpg.Rows[j]["qnty_disposd_ontheday_rdf"].ToString()) : 0);
                            }
                            string strdate = "";
                            strdate = clsContant.convertDate2(dtpg.Rows[0]["date_ref_challan"].ToString()) + " -- " + clsContant.convertDate2(dtpg.Rows[dtpg.Rows.Count - 1]["date_ref_challan"].ToString());
                            double targetqnty = 0;
                            double perncnt = 0;
                            DataTable dttrgt = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "'");
                            if (dttrgt.Rows.Count > 0)
                            {
                                if (dttrgt.Rows[0]["trgywklyrdfdisposal"] != System.DBNull.Value)
                                {
                                    targetqnty = double.Parse(dttrgt.Rows[0]["trgywklyrdfdisposal"].ToString().Trim());
                                    // Unlike ExportToHtmlTable, this leftover block is not
                                    // rounded, so its percent keeps full double precision.
                                    perncnt = (totalqntywtyn / targetqnty) * 100;
                                }
                            }
                            HtmlTableRow rowDets = new HtmlTableRow();

                            HtmlTableCell cell_ULBName = new HtmlTableCell();
                            cell_ULBName.InnerText = ddlULB.SelectedItem.ToString();
                            rowDets.Cells.Add(cell_ULBName);

                            HtmlTableCell cell_dsNM = new HtmlTableCell();
                            cell_dsNM.InnerText = dtULBdls.Rows[i][0].ToString();
                            rowDets.Cells.Add(cell_dsNM);

                            HtmlTableCell cell_WkNm = new HtmlTableCell();
                            cell_WkNm.InnerText = strdate;
                            rowDets.Cells.Add(cell_WkNm);

                            HtmlTableCell cell_TrgtWkRDF = new HtmlTableCell();
                            cell_TrgtWkRDF.InnerText = targetqnty.ToString();
                            rowDets.Cells.Add(cell_TrgtWkRDF);

                            HtmlTableCell cell_QntyRDFd = new HtmlTableCell();
                            cell_QntyRDFd.InnerText = totalqntywtyn.ToString();
                            rowDets.Cells.Add(cell_QntyRDFd);

                            HtmlTableCell cell_Percent = new HtmlTableCell();
                            cell_Percent.InnerText = perncnt.ToString() + "%";

                            if (perncnt > 99)
                            {
                                cell_Percent.Style.Add("background-color", "Green");
                                cell_Percent.Style.Add("font-weight", "bold");
                            }
                            else if (perncnt >= 80 && perncnt <= 99)
                            {
                                cell_Percent.Style.Add("background-color", "Yellow");
                                cell_Percent.Style.Add("font-weight", "bold");
                            }
                            else if (perncnt < 80)
                            {
                                cell_Percent.Style.Add("background-color", "Red");
                                cell_Percent.Style.Add("font-weight", "bold");
                            }

                            rowDets.Cells.Add(cell_Percent);

                            // Each dumpsite adds ans rows, plus one more when rem is non-zero,
                            // provided every query returns records.
                            tableReport.Rows.Add(rowDets);


                        }
                        intRowNo = intRowNo + 1;


                    }
                }
            }
        }
        catch (Exception ex)
        {
            // An exception here also leaves whatever rows were already appended and only logs the
            // error.
            clsLogWriter.writeEx(ex, this);

        }

    }
    #endregion

    #region Common Functions

    /// <summary>
    /// Takes characters 6–9, then 3–4, then 0–1 and joins them with slashes, so "dd/MM/yyyy"
    /// becomes "yyyy/MM/dd". The characters at positions 2 and 5 are never checked. An input
    /// shorter than ten characters makes Substring throw; the error is logged and the input is
    /// returned unchanged.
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
    /// Swaps the first two slash-separated fields, pads each to two digits, and keeps only the
    /// first four characters of the third field to drop any time part. For "7/3/YYYY 10:15:00" the
    /// parts are 7, 3 and "YYYY 10:15:00", giving "03/07/YYYY".
    /// </summary>
    protected string LocalDateTime(object strDateTime)
    {

        // ToString is called outside the try. A null argument therefore throws
        // NullReferenceException to the caller; only failures after this line fall back to the
        // unchanged text.
        string strConvertDateTime = strDateTime.ToString();
        try
        {
            string[] strSplitDate = strConvertDateTime.Split('/');
            // Fields that already have two or more characters are left as they are, so "12" stays
            // "12" while "7" becomes "07".
            if (strSplitDate[0].Length == 1)
            {
                strSplitDate[0] = "0" + strSplitDate[0];
            }
            if (strSplitDate[1].Length == 1)
            {
                strSplitDate[1] = "0" + strSplitDate[1];
            }
            strSplitDate[2] = strSplitDate[2].Substring(0, 4);
            strConvertDateTime = strSplitDate[1] + "/" + strSplitDate[0] + "/" + strSplitDate[2];
            return strConvertDateTime;
        }
        catch (Exception)
        {
            // Fewer than three parts, or a third part shorter than four characters, ends up here,
            // and the original text is returned as it was.
            return strConvertDateTime;
        }
    }
    /// <summary>
    /// Uses the same split, padding and trimming as LocalDateTime, but orders the output as third
    /// field, first field, second field with hyphens. "7/3/YYYY 10:15:00" becomes "YYYY-07-03".
    /// Fields are placed by position only; nothing is validated.
    /// </summary>
    protected string DatabaseDateTime(object strDateTime)
    {
        string strConvertDateTime = strDateTime.ToString();
        try
        {
            string[] strSplitDate = strConvertDateTime.Split('/');
            if (strSplitDate[0].Length == 1)
            {
                // Padding both fields to two digits gives the hyphenated result a fixed width, for
                // example "3" becoming "03".
                strSplitDate[0] = "0" + strSplitDate[0];
            }
            if (strSplitDate[1].Length == 1)
            {
                strSplitDate[1] = "0" + strSplitDate[1];
            }
            strSplitDate[2] = strSplitDate[2].Substring(0, 4);
            strConvertDateTime = strSplitDate[2] + "-" + strSplitDate[0] + "-" + strSplitDate[1];
            return strConvertDateTime;
        }
        catch (Exception)
        {
            return strConvertDateTime;
        }
    }

    #endregion

    #region not required methods
    #endregion

    #region unused methods

    /// <summary>
    /// The on-screen counterpart of btnExprotExcel_Click. It shows the every-ULB table when
    /// chkAllULB is visible and checked, and otherwise the table for the ULB selected in ddlULB.
    /// </summary>
    protected void btnShow_Click(object sender, EventArgs e)
    {
        DataTable dtULBNM = null;
        DataTable dtDSNM = null;
        int intCnt = 0;
        string strCondUlb = "";
        string strCondDS = "";

        if (chkAllULB.Visible == true && chkAllULB.Checked == true)
        {
          ExportToHtmlTable();
          
        }
        else
        {
            ExportToHtmlTable2();
            
        }
    }

    /// <summary>
    /// Builds the every-ULB report as an EPPlus worksheet and writes it as the response body. The
    /// layout is fixed: a merged title in row 1, headings in row 2, and one data row per block from
    /// row 3, across six columns. The using block disposes the package after GetAsByteArray has
    /// produced the bytes.
    /// </summary>
    public void ExportToExcel()
    {
        try
        {
            using (OfficeOpenXml.ExcelPackage pck = new OfficeOpenXml.ExcelPackage())
            {
                // The sheet name is the only worksheet in the package, and it is the one the
                // browser opens.
                OfficeOpenXml.ExcelWorksheet ws = pck.Workbook.Worksheets.Add("Legacy Waste-Weekly RDF Disposal");

                TimeZoneInfo INDIA_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                string strTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIA_ZONE).ToString("dd/MM/yyyy HH:mm:ss");
                string strReportTIme = strTime.Trim().Substring(10);
                strTime = strTime.Trim().Substring(0, 10);


                int intRowNo = 1;


                int intColNo = 1;

                // Columns 1 to 3 hold the ULB name, the dumpsite name and the week span, so they
                // get width 40; the three numeric columns get 18.
                ws.Column(intColNo).Width = 40;
                ws.Column(intColNo + 1).Width = 40;
                ws.Column(intColNo + 2).Width = 40;
                ws.Column(intColNo + 3).Width = 18;
                ws.Column(intColNo + 4).Width = 18;
                ws.Column(intColNo + 5).Width = 18;

                
  
                // The title is written to A1 and A1:F1 is then merged. The merged block shows A1's
                // value across all six columns.
                ws.Cells[intRowNo, intColNo].Value = "Scale Up Plan - Legacy Waste - Weekly RDF Disposal Report";
                using (OfficeOpenXml.ExcelRange rng = ws.Cells[intRowNo, intColNo, intRowNo, intColNo + 5])
                {
                    rng.Style.Font.Bold = true;
                    rng.Merge = true;
                    rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                    rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(184, 204, 228));
                    rng.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rng.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rng.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rng.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                    rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                    rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                    rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                }


                intRowNo = intRowNo + 1;
               
             



                // The heading labels match the HTML version except for the leading space in the
                // percent label, which is absent here.
                ws.Cells[intRowNo, intColNo].Value = "Name of ULB";
                ws.Cells[intRowNo, intColNo + 1].Value = "Name of Dumpsite";
                ws.Cells[intRowNo, intColNo + 2].Value = "Week";

                ws.Cells[intRowNo, intColNo + 3].Value = "Target for Weekly RDF Disposal";
                ws.Cells[intRowNo, intColNo + 4].Value = "Quantity of RDF Disposed";
                ws.Cells[intRowNo, intColNo + 5].Value = "% of RDF Disposed";


                // Heading styles cover exactly A2:F2. The data-row styles are applied later in one
                // pass that starts at intRowSpan.
                using (OfficeOpenXml.ExcelRange rngHeading = ws.Cells[intRowNo, intColNo, intRowNo, intColNo + 5])
                {
                    rngHeading.Style.Font.Bold = true;
                    rngHeading.Style.WrapText = true;
                    rngHeading.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    rngHeading.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                    rngHeading.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                    rngHeading.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(133, 255, 174));
                    rngHeading.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rngHeading.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rngHeading.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rngHeading.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rngHeading.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                    rngHeading.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                    rngHeading.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                    rngHeading.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                }


                intRowNo = intRowNo + 1;
                // intRowSpan records the first data row, row 3, so the border pass at the end
                // covers exactly the rows written after it.
                int intRowSpan = intRowNo;



                DataTable dtULBdls = objDataTransaction.SelectDataTable("select ulb_name, dumpsite_name,count(*) from scaleup_plan_legacywst_dtl group by ulb_name,dumpsite_name");
                if (dtULBdls.Rows.Count < 0)
                {
                    return;
                }


                for (int i = 0; i < dtULBdls.Rows.Count; i++)
                {
                    // Same grouped query and column positions as ExportToHtmlTable: name, dumpsite
                    // and count at indexes 0, 1 and 2.
                    if (int.Parse(dtULBdls.Rows[i][2].ToString()) == 0)
                    {
                        continue;
                    }
                    int ans = 0;
                    int rem = 0;
                    int skip = 0;
                    // A count of 20 gives ans 2 and rem 6, that is rows for offsets 0 and 7 and a
                    // final row for offset 14 covering six records.
                    ans = int.Parse(dtULBdls.Rows[i][2].ToString()) / 7;
                    rem = int.Parse(dtULBdls.Rows[i][2].ToString()) % 7;
                    if (ans == 0)
                    {
                        if (rem != 0)
                        {
                            // The partial-only case writes exactly one worksheet row, starting at
                            // offset 0.
                            DataTable dtpg = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][1].ToString()) + "' order by slno limit " + skip + "," + rem);


                            if (dtpg.Rows.Count > 0)
                            {
                                double totalqntywtyn = 0;
                                for (int j = 0; j < dtpg.Rows.Count; j++)
                                {
                                    // DBNull quantities add nothing. A non-numeric value throws,
                                    // and the whole workbook is abandoned before anything is sent.
                                    totalqntywtyn = totalqntywtyn + (dtpg.Rows[j]["qnty_disposd_ontheday_rdf"] != System.DBNull.Value ? double.Parse(dtpg.Rows[j]["qnty_disposd_ontheday_rdf"].ToString()) : 0);
                                }
                                string strdate = "";
                                strdate = clsContant.convertDate2(dtpg.Rows[0]["date_ref_challan"].ToString()) + " -- " + clsContant.convertDate2(dtpg.Rows[dtpg.Rows.Count - 1]["date_ref_challan"].ToString());
                                double targetqnty = 0;
                                double perncnt = 0;

                                // With no master row, or a DBNull target, the row shows a target
                                // of 0, a percent of 0 and a pink fill.
                                DataTable dttrgt = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][1].ToString()) + "'");
                                if (dttrgt.Rows.Count > 0)
                                {
                                    if (dttrgt.Rows[0]["trgywklyrdfdisposal"] != System.DBNull.Value)
                                    {
                                        targetqnty = double.Parse(dttrgt.Rows[0]["trgywklyrdfdisposal"].ToString().Trim());
                                        perncnt = (totalqntywtyn / targetqnty) * 100;
                                    }
                                    if (perncnt > 0)
                                    {
                                        perncnt = Math.Round(perncnt, 2);
                                    }
                                   
                                }

                                // Writing to ws.Cells by row and column places this block at
                                // intRowNo, with column A holding the ULB name from the grouped
                                // row.
                                ws.Cells[intRowNo, intColNo].Value = dtULBdls.Rows[i][0].ToString();
                                ws.Cells[intRowNo, intColNo + 1].Value = dtULBdls.Rows[i][1].ToString();
                                ws.Cells[intRowNo, intColNo + 2].Value = strdate;
                                // The target and the quantity are stored as numbers, so
                                // spreadsheet formulas can use them. The percent is stored as text
                                // with a trailing percent sign.
                                ws.Cells[intRowNo, intColNo + 3].Value = targetqnty;
                                ws.Cells[intRowNo, intColNo + 4].Value = totalqntywtyn;
                                ws.Cells[intRowNo, intColNo + 5].Value = perncnt + "%";


                                // Only the percent cell is filled: light green above 99, yellow
                                // from 80 to 99, pink below 80. A NaN percent matches none of
                                // these and stays unfilled.
                                if (perncnt > 99)
                                {
                                    using (OfficeOpenXml.ExcelRange rng = ws.Cells[intRowNo, intColNo + 5, intRowNo, intColNo + 5])
                                    {

                                        rng.Style.Font.Bold = true;
                                        rng.Style.WrapText = true;
                                        rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                                        rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                                        rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                        rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(102, 255, 102));
                                    }

                                }
                                else if (perncnt >= 80 && perncnt <= 99)
                                {
                                    using (OfficeOpenXml.ExcelRange rng = ws.Cells[intRowNo, intColNo + 5, intRowNo, intColNo + 5])
                                    {
                                        rng.Style.Font.Bold = true;
                                        rng.Style.WrapText = true;
                                        rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                                        rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                                        rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                        rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(255, 255, 51));
                                    }
                                }
                                else if (perncnt < 80)
                                {

                                    using (OfficeOpenXml.ExcelRange rng = ws.Cells[intRowNo, intColNo + 5, intRowNo, intColNo + 5])
                                    {
                                        rng.Style.Font.Bold = true;
                                        rng.Style.WrapText = true;
                                        rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                                        rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                                        rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                        rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(255, 153, 153));
                                    }
                                }
                            }
                            // The row counter advances once for the partial block even when its
                            // query returned nothing. An empty query therefore leaves that
                            // worksheet row blank inside the bordered area.
                            intRowNo = intRowNo + 1;


                        }

                    }
                    else
                    {
                        for (int j = 0; j < ans; j++)
                        {
                            // Each full block reads seven records from offset skip. The offsets
                            // advance 0, 7, 14 as the loop steps.
                            DataTable dtpg = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][1].ToString()) + "' order by slno limit " + skip + ",7");


                            if (dtpg.Rows.Count > 0)
                            {
                                double totalqntywtyn = 0;
                                for (int j1 = 0; j1 < dtpg.Rows.Count; j1++)
                                {
                                    totalqntywtyn = totalqntywtyn + (dtpg.Rows[j1]["qnty_disposd_ontheday_rdf"] != System.DBNull.Value ? double.Parse(dtpg.Rows[j1]["qnty_disposd_ontheday_rdf"].ToString()) : 0);
                                }
                                string strdate = "";
                                strdate = clsContant.convertDate2(dtpg.Rows[0]["date_ref_challan"].ToString()) + " -- " + clsContant.convertDate2(dtpg.Rows[dtpg.Rows.Count - 1]["date_ref_challan"].ToString());
                                double targetqnty = 0;
                                double perncnt = 0;
                                DataTable dttrgt = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][1].ToString()) + "'");
                                if (dttrgt.Rows.Count > 0)
                                {
                                    if (dttrgt.Rows[0]["trgywklyrdfdisposal"] != System.DBNull.Value)
                                    {
                                        targetqnty = double.Parse(dttrgt.Rows[0]["trgywklyrdfdisposal"].ToString().Trim());
                                        // These full-block percentages are written without
                                        // rounding, so the text cell can carry many decimal
                                        // places.
                                        perncnt = (totalqntywtyn / targetqnty) * 100;
                                    }

                                }

                                ws.Cells[intRowNo, intColNo].Value = dtULBdls.Rows[i][0].ToString();
                                ws.Cells[intRowNo, intColNo + 1].Value = dtULBdls.Rows[i][1].ToString();
                                ws.Cells[intRowNo, intColNo + 2].Value = strdate;
                                ws.Cells[intRowNo, intColNo + 3].Value = targetqnty;
                                ws.Cells[intRowNo, intColNo + 4].Value = totalqntywtyn;
                                ws.Cells[intRowNo, intColNo + 5].Value = perncnt + "%";

                                if (perncnt > 99)
                                {
                                    using (OfficeOpenXml.ExcelRange rng = ws.Cells[intRowNo, intColNo + 5, intRowNo, intColNo + 5])
                                    {

                                        rng.Style.Font.Bold = true;
                                        rng.Style.WrapText = true;
                                        rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                                        rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                                        rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                        rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(102, 255, 102));
                                    }

                                }
                                else if (perncnt >= 80 && perncnt <= 99)
                                {
                                    using (OfficeOpenXml.ExcelRange rng = ws.Cells[intRowNo, intColNo + 5, intRowNo, intColNo + 5])
                                    {
                                        rng.Style.Font.Bold = true;
                                        rng.Style.WrapText = true;
                                        rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                                        rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                                        rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                        rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(255, 255, 51));
                                    }
                                }
                                else if (perncnt < 80)
                                {

                                    using (OfficeOpenXml.ExcelRange rng = ws.Cells[intRowNo, intColNo + 5, intRowNo, intColNo + 5])
                                    {
                                        rng.Style.Font.Bold = true;
                                        rng.Style.WrapText = true;
                                        rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                                        rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                                        rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                        rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(255, 153, 153));
                                    }
                                }


                            }

                            // skip and intRowNo both advance after every full block. An empty
                            // block therefore leaves a blank row, and later blocks keep their
                            // offsets.
                            skip = skip + 7;

                            intRowNo = intRowNo + 1;

                        }

                        if (rem != 0)
                        {
                            // The remaining rem records start at the offset reached after the full
                            // blocks, for example 14 when the count is 20.
                            DataTable dtpg = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][1].ToString()) + "' order by slno limit " + skip + "," + rem);


                            if (dtpg.Rows.Count > 0)
                            {
                                double totalqntywtyn = 0;
                                for (int j = 0; j < dtpg.Rows.Count; j++)
                                {
                                    totalqntywtyn = totalqntywtyn + (dtpg.Rows[j]["qnty_disposd_ontheday_rdf"] != System.DBNull.Value ? double.Parse(dtpg.Rows[j]["qnty_disposd_ontheday_rdf"].ToString()) : 0);
                                }
                                string strdate = "";
                                strdate = clsContant.convertDate2(dtpg.Rows[0]["date_ref_challan"].ToString()) + " -- " + clsContant.convertDate2(dtpg.Rows[dtpg.Rows.Count - 1]["date_ref_challan"].ToString());
                                double targetqnty = 0;
                                double perncnt = 0;
                                DataTable dttrgt = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][1].ToString()) + "'");
                                if (dttrgt.Rows.Count > 0)
                                {
                                    if (dttrgt.Rows[0]["trgywklyrdfdisposal"] != System.DBNull.Value)
                                    {
                                        targetqnty = double.Parse(dttrgt.Rows[0]["trgywklyrdfdisposal"].ToString().Trim());
                                        perncnt = (totalqntywtyn / targetqnty) * 100;
                                    }
                                    // The leftover block is always rounded to two places,
                                    // including a percent of 0.
                                    perncnt = Math.Round(perncnt, 2);
                                }
                                ws.Cells[intRowNo, intColNo].Value = dtULBdls.Rows[i][0].ToString();
                                ws.Cells[intRowNo, intColNo + 1].Value = dtULBdls.Rows[i][1].ToString();
                                ws.Cells[intRowNo, intColNo + 2].Value = strdate;
                                ws.Cells[intRowNo, intColNo + 3].Value = targetqnty;
                                ws.Cells[intRowNo, intColNo + 4].Value = totalqntywtyn;
                                ws.Cells[intRowNo, intColNo + 5].Value = perncnt + "%";

                                if (perncnt > 99)
                                {
                                    using (OfficeOpenXml.ExcelRange rng = ws.Cells[intRowNo, intColNo + 5, intRowNo, intColNo + 5])
                                    {

                                        rng.Style.Font.Bold = true;
                                        rng.Style.WrapText = true;
                                        rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                                        rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                                        rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                        rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(102, 255, 102));
                                    }

                                }
                                else if (perncnt >= 80 && perncnt <= 99)
                                {
                                    using (OfficeOpenXml.ExcelRange rng = ws.Cells[intRowNo, intColNo + 5, intRowNo, intColNo + 5])
                                    {
                                        rng.Style.Font.Bold = true;
                                        rng.Style.WrapText = true;
                                        rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                                        rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                                        rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                        rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(255, 255, 51));
                                    }
                                }
                                else if (perncnt < 80)
                                {

                                    using (OfficeOpenXml.ExcelRange rng = ws.Cells[intRowNo, intColNo + 5, intRowNo, intColNo + 5])
                                    {
                                        rng.Style.Font.Bold = true;
                                        rng.Style.WrapText = true;
                                        rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                                        rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                                        rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                        rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(255, 153, 153));
                                    }
                                }


                            }
                            // One more row is consumed for the leftover block, under the same rule
                            // as the full blocks.
                            intRowNo = intRowNo + 1;


                        }
                    }
                }



                // Borders, wrapping and centring apply from intRowSpan to the last row written.
                // With no data rows, intRowNo - 1 is the heading row, so the range runs from row 3
                // back to row 2.
                using (OfficeOpenXml.ExcelRange rng = ws.Cells[intRowSpan, intColNo, intRowNo - 1, intColNo + 5])
                {

                    rng.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rng.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rng.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rng.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                    rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                    rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                    rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
          
                    rng.Style.WrapText = true;
                    rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                }
                // The font is applied over rows 1 to intRowNo, one row past the final data row,
                // after all the other styling.
                OfficeOpenXml.ExcelRange rngg = ws.Cells[1, 1, intRowNo, intColNo + 5];
                OfficeOpenXml.Style.ExcelFont font = rngg.Style.Font;
                font.SetFromFont(new System.Drawing.Font("Times New Roman", 12));

                // Protection is switched off on the sheet, so the exported file opens with every
                // cell editable.
                ws.Protection.IsProtected = false;
                ws.Protection.AllowSelectLockedCells = false;



                // Response.Clear drops the page markup buffered so far, so the body carries only
                // the workbook bytes. The content-disposition header makes the browser save the
                // body as a file.
                Response.Clear();
                if (chkAllULB.Visible == true && chkAllULB.Checked == true)
                {
                    // This method is reached from btnExprotExcel_Click only with the all-ULB box
                    // checked, so the fixed all-ULB file name is the one normally produced.
                    Response.AddHeader("content-disposition", "attachment;  filename=All ULB_Scalup Plan-Legacy Waste-Disposal Report.xlsx");
                }
                else
                {
                    Response.AddHeader("content-disposition", "attachment;  filename=" + ddlULB.SelectedItem.Text + "_Scalup Plan-Legacy Waste-Disposal Report.xlsx");
                }
                // The content type is the standard MIME type for xlsx, which matches the bytes
                // GetAsByteArray returns.
                Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                Response.BinaryWrite(pck.GetAsByteArray());
                // Response.End stops further page processing, so no page HTML is appended after
                // the workbook bytes.
                Response.End();


            }
        }
        catch (Exception ex)
        {
            // A failure before Response.Clear leaves the normal page response in place, and the
            // error is only logged.
            clsLogWriter.writeEx(ex, this);

        }


    }


    /// <summary>
    /// Writes the single-ULB workbook. It has the same layout and block logic as ExportToExcel, but
    /// the ULB comes from ddlULB and the sheet is named "Legacy Waste - Disposal".
    /// </summary>
    public void ExportToExcel2()
    {
        try
        {
            using (OfficeOpenXml.ExcelPackage pck = new OfficeOpenXml.ExcelPackage())
            {
                OfficeOpenXml.ExcelWorksheet ws = pck.Workbook.Worksheets.Add("Legacy Waste - Disposal");

                TimeZoneInfo INDIA_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                string strTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIA_ZONE).ToString("dd/MM/yyyy HH:mm:ss");
                string strReportTIme = strTime.Trim().Substring(10);
                strTime = strTime.Trim().Substring(0, 10);


                int intRowNo = 1;


                int intColNo = 1;

                ws.Column(intColNo).Width = 40;
                ws.Column(intColNo + 1).Width = 40;
                ws.Column(intColNo + 2).Width = 40;
                ws.Column(intColNo + 3).Width = 18;
                ws.Column(intColNo + 4).Width = 18;
                ws.Column(intColNo + 5).Width = 18;



                // The title text is the same as in the every-ULB workbook; the selected ULB
                // appears only in the rows and in the file name.
                ws.Cells[intRowNo, intColNo].Value = "Scale Up Plan - Legacy Waste - Weekly RDF Disposal Report";
                using (OfficeOpenXml.ExcelRange rng = ws.Cells[intRowNo, intColNo, intRowNo, intColNo + 5])
                {
                    rng.Style.Font.Bold = true;
                    rng.Merge = true;
                    rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                    rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(184, 204, 228));
                    rng.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rng.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rng.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rng.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                    rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                    rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                    rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                }


                intRowNo = intRowNo + 1;





                ws.Cells[intRowNo, intColNo].Value = "Name of ULB";
                ws.Cells[intRowNo, intColNo + 1].Value = "Name of Dumpsite";
                ws.Cells[intRowNo, intColNo + 2].Value = "Week";

                ws.Cells[intRowNo, intColNo + 3].Value = "Target for Weekly RDF Disposal";
                ws.Cells[intRowNo, intColNo + 4].Value = "Quantity of RDF Disposed";
                ws.Cells[intRowNo, intColNo + 5].Value = "% of RDF Disposed";


                using (OfficeOpenXml.ExcelRange rngHeading = ws.Cells[intRowNo, intColNo, intRowNo, intColNo + 5])
                {
                    rngHeading.Style.Font.Bold = true;
                    rngHeading.Style.WrapText = true;
                    rngHeading.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    rngHeading.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                    rngHeading.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                    rngHeading.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(133, 255, 174));
                    rngHeading.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rngHeading.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rngHeading.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rngHeading.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rngHeading.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                    rngHeading.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                    rngHeading.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                    rngHeading.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                }


                intRowNo = intRowNo + 1;
                // Data rows start at row 3 here as well, and intRowSpan keeps that start for the
                // final border pass.
                int intRowSpan = intRowNo;



                // Groups by dumpsite within the selected ULB, so column 0 holds the dumpsite and
                // column 1 the count.
                DataTable dtULBdls = objDataTransaction.SelectDataTable("select dumpsite_name,count(*) from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString()) + "' group by dumpsite_name");
                if (dtULBdls.Rows.Count < 0)
                {
                    return;
                }


                for (int i = 0; i < dtULBdls.Rows.Count; i++)
                {
                    if (int.Parse(dtULBdls.Rows[i][1].ToString()) == 0)
                    {
                        continue;
                    }
                    int ans = 0;
                    int rem = 0;
                    int skip = 0;
                    // A dumpsite with 7 records gives ans 1 and rem 0: a single full-block row and
                    // no leftover query.
                    ans = int.Parse(dtULBdls.Rows[i][1].ToString()) / 7;
                    rem = int.Parse(dtULBdls.Rows[i][1].ToString()) % 7;
                    if (ans == 0)
                    {
                        if (rem != 0)
                        {
                            // Both filters use escaped values: the dropdown text for the ULB and
                            // the grouped row's name for the dumpsite.
                            DataTable dtpg = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "' order by slno limit " + skip + "," + rem);


                            if (dtpg.Rows.Count > 0)
                            {
                                double totalqntywtyn = 0;
                                for (int j = 0; j < dtpg.Rows.Count; j++)
                                {
                                    totalqntywtyn = totalqntywtyn + (dtpg.Rows[j]["qnty_disposd_ontheday_rdf"] != System.DBNull.Value ? double.Parse(dtpg.Rows[j]["qnty_disposd_ontheday_rdf"].ToString()) : 0);
                                }
                                string strdate = "";
                                strdate = clsContant.convertDate2(dtpg.Rows[0]["date_ref_challan"].ToString()) + " -- " + clsContant.convertDate2(dtpg.Rows[dtpg.Rows.Count - 1]["date_ref_challan"].ToString());
                                double targetqnty = 0;
                                double perncnt = 0;

                                DataTable dttrgt = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "'");
                                if (dttrgt.Rows.Count > 0)
                                {
                                    if (dttrgt.Rows[0]["trgywklyrdfdisposal"] != System.DBNull.Value)
                                    {
                                        targetqnty = double.Parse(dttrgt.Rows[0]["trgywklyrdfdisposal"].ToString().Trim());
                                        perncnt = (totalqntywtyn / targetqnty) * 100;
                                    }
                                    // In this method only the partial-only case rounds, and only
                                    // positive percentages.
                                    if (perncnt > 0)
                                    {
                                        perncnt = Math.Round(perncnt, 2);
                                    }
                                }
                                // Column A repeats the dropdown text on every row, because the
                                // grouped result carries no ULB column.
                                ws.Cells[intRowNo, intColNo].Value = ddlULB.SelectedItem.ToString();
                                ws.Cells[intRowNo, intColNo + 1].Value = dtULBdls.Rows[i][0].ToString();
                                ws.Cells[intRowNo, intColNo + 2].Value = strdate;
                                ws.Cells[intRowNo, intColNo + 3].Value = targetqnty;
                                ws.Cells[intRowNo, intColNo + 4].Value = totalqntywtyn;
                                ws.Cells[intRowNo, intColNo + 5].Value = perncnt + "%";


                                if (perncnt > 99)
                                {
                                    using (OfficeOpenXml.ExcelRange rng = ws.Cells[intRowNo, intColNo + 5, intRowNo, intColNo + 5])
                                    {

                                        rng.Style.Font.Bold = true;
                                        rng.Style.WrapText = true;
                                        rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                                        rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                                        rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                        rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(102, 255, 102));
                                    }

                                }
                                else if (perncnt >= 80 && perncnt <= 99)
                                {
                                    using (OfficeOpenXml.ExcelRange rng = ws.Cells[intRowNo, intColNo + 5, intRowNo, intColNo + 5])
                                    {
                                        rng.Style.Font.Bold = true;
                                        rng.Style.WrapText = true;
                                        rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                                        rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                                        rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                        rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(255, 255, 51));
                                    }
                                }
                                else if (perncnt < 80)
                                {

                                    using (OfficeOpenXml.ExcelRange rng = ws.Cells[intRowNo, intColNo + 5, intRowNo, intColNo + 5])
                                    {
                                        rng.Style.Font.Bold = true;
                                        rng.Style.WrapText = true;
                                        rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                                        rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                                        rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                        rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(255, 153, 153));
                                    }
                                }
                            }
                            intRowNo = intRowNo + 1;


                        }

                    }
                    else
                    {
                        for (int j = 0; j < ans; j++)
                        {
                            // The full-block queries step through offsets of seven per iteration
                            // for the current dumpsite.
                            DataTable dtpg = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "' order by slno limit " + skip + ",7");


                            if (dtpg.Rows.Count > 0)
                            {
                                double totalqntywtyn = 0;
                                for (int j1 = 0; j1 < dtpg.Rows.Count; j1++)
                                {
                                    totalqntywtyn = totalqntywtyn + (dtpg.Rows[j1]["qnty_disposd_ontheday_rdf"] != System.DBNull.Value ? double.Parse(dtpg.Rows[j1]["qnty_disposd_ontheday_rdf"].ToString()) : 0);
                                }
                                string strdate = "";
                                strdate = clsContant.convertDate2(dtpg.Rows[0]["date_ref_challan"].ToString()) + " -- " + clsContant.convertDate2(dtpg.Rows[dtpg.Rows.Count - 1]["date_ref_challan"].ToString());
                                double targetqnty = 0;
                                double perncnt = 0;
                                DataTable dttrgt = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "'");
                                if (dttrgt.Rows.Count > 0)
                                {
                                    if (dttrgt.Rows[0]["trgywklyrdfdisposal"] != System.DBNull.Value)
                                    {
                                        targetqnty = double.Parse(dttrgt.Rows[0]["trgywklyrdfdisposal"].ToString().Trim());
                                        // Neither the full blocks nor the leftover block below
                                        // round the percent in this method.
                                        perncnt = (totalqntywtyn / targetqnty) * 100;
                                    }

                                }

                                ws.Cells[intRowNo, intColNo].Value = ddlULB.SelectedItem.ToString();
                                ws.Cells[intRowNo, intColNo + 1].Value = dtULBdls.Rows[i][0].ToString();
                                ws.Cells[intRowNo, intColNo + 2].Value = strdate;
                                ws.Cells[intRowNo, intColNo + 3].Value = targetqnty;
                                ws.Cells[intRowNo, intColNo + 4].Value = totalqntywtyn;
                                ws.Cells[intRowNo, intColNo + 5].Value = perncnt + "%";

                                if (perncnt > 99)
                                {
                                    using (OfficeOpenXml.ExcelRange rng = ws.Cells[intRowNo, intColNo + 5, intRowNo, intColNo + 5])
                                    {

                                        rng.Style.Font.Bold = true;
                                        rng.Style.WrapText = true;
                                        rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                                        rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                                        rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                        rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(102, 255, 102));
                                    }

                                }
                                else if (perncnt >= 80 && perncnt <= 99)
                                {
                                    using (OfficeOpenXml.ExcelRange rng = ws.Cells[intRowNo, intColNo + 5, intRowNo, intColNo + 5])
                                    {
                                        rng.Style.Font.Bold = true;
                                        rng.Style.WrapText = true;
                                        rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                                        rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                                        rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                        rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(255, 255, 51));
                                    }
                                }
                                else if (perncnt < 80)
                                {

                                    using (OfficeOpenXml.ExcelRange rng = ws.Cells[intRowNo, intColNo + 5, intRowNo, intColNo + 5])
                                    {
                                        rng.Style.Font.Bold = true;
                                        rng.Style.WrapText = true;
                                        rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                                        rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                                        rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                        rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(255, 153, 153));
                                    }
                                }


                            }

                            skip = skip + 7;

                            intRowNo = intRowNo + 1;

                        }

                        if (rem != 0)
                        {
                            // The leftover block is queried only when rem is non-zero, so counts
                            // that are multiples of seven end after the loop.
                            DataTable dtpg = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "' order by slno limit " + skip + "," + rem);


                            if (dtpg.Rows.Count > 0)
                            {
                                double totalqntywtyn = 0;
                                for (int j = 0; j < dtpg.Rows.Count; j++)
                                {
                                    totalqntywtyn = totalqntywtyn + (dtpg.Rows[j]["qnty_disposd_ontheday_rdf"] != System.DBNull.Value ? double.Parse(dtpg.Rows[j]["qnty_disposd_ontheday_rdf"].ToString()) : 0);
                                }
                                string strdate = "";
                                strdate = clsContant.convertDate2(dtpg.Rows[0]["date_ref_challan"].ToString()) + " -- " + clsContant.convertDate2(dtpg.Rows[dtpg.Rows.Count - 1]["date_ref_challan"].ToString());
                                double targetqnty = 0;
                                double perncnt = 0;
                                DataTable dttrgt = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtULBdls.Rows[i][0].ToString()) + "'");
                                if (dttrgt.Rows.Count > 0)
                                {
                                    if (dttrgt.Rows[0]["trgywklyrdfdisposal"] != System.DBNull.Value)
                                    {
                                        targetqnty = double.Parse(dttrgt.Rows[0]["trgywklyrdfdisposal"].ToString().Trim());
                                        perncnt = (totalqntywtyn / targetqnty) * 100;
                                    }
                                }
                                ws.Cells[intRowNo, intColNo].Value = ddlULB.SelectedItem.ToString();
                                ws.Cells[intRowNo, intColNo + 1].Value = dtULBdls.Rows[i][0].ToString();
                                ws.Cells[intRowNo, intColNo + 2].Value = strdate;
                                ws.Cells[intRowNo, intColNo + 3].Value = targetqnty;
                                ws.Cells[intRowNo, intColNo + 4].Value = totalqntywtyn;
                                ws.Cells[intRowNo, intColNo + 5].Value = perncnt + "%";

                                if (perncnt > 99)
                                {
                                    using (OfficeOpenXml.ExcelRange rng = ws.Cells[intRowNo, intColNo + 5, intRowNo, intColNo + 5])
                                    {

                                        rng.Style.Font.Bold = true;
                                        rng.Style.WrapText = true;
                                        rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                                        rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                                        rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                        rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(102, 255, 102));
                                    }

                                }
                                else if (perncnt >= 80 && perncnt <= 99)
                                {
                                    using (OfficeOpenXml.ExcelRange rng = ws.Cells[intRowNo, intColNo + 5, intRowNo, intColNo + 5])
                                    {
                                        rng.Style.Font.Bold = true;
                                        rng.Style.WrapText = true;
                                        rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                                        rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                                        rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                        rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(255, 255, 51));
                                    }
                                }
                                else if (perncnt < 80)
                                {

                                    using (OfficeOpenXml.ExcelRange rng = ws.Cells[intRowNo, intColNo + 5, intRowNo, intColNo + 5])
                                    {
                                        rng.Style.Font.Bold = true;
                                        rng.Style.WrapText = true;
                                        rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                                        rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                                        rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                        rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(255, 153, 153));
                                    }
                                }


                            }
                            // One row is consumed for the leftover block even when its query
                            // returns no records.
                            intRowNo = intRowNo + 1;


                        }
                    }
                }



              

                // The data-area styling mirrors ExportToExcel and covers rows intRowSpan to
                // intRowNo - 1.
                using (OfficeOpenXml.ExcelRange rng = ws.Cells[intRowSpan, intColNo, intRowNo - 1, intColNo + 5])
                {

                    rng.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rng.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rng.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rng.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                    rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                    rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                    rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);

                    rng.Style.WrapText = true;
                    rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                    rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                }
                // Times New Roman 12 is applied over the same area as in ExportToExcel, from row 1
                // to one row past the data.
                OfficeOpenXml.ExcelRange rngg = ws.Cells[1, 1, intRowNo, intColNo + 5];
                OfficeOpenXml.Style.ExcelFont font = rngg.Style.Font;
                font.SetFromFont(new System.Drawing.Font("Times New Roman", 12));

                ws.Protection.IsProtected = false;
                ws.Protection.AllowSelectLockedCells = false;



                Response.Clear();
                if (chkAllULB.Visible == true && chkAllULB.Checked == true)
                {
                    Response.AddHeader("content-disposition", "attachment;  filename=All ULB_Scalup Plan-Legacy Waste-Weekly RDF Disposal Report.xlsx");
                }
                else
                {
                    // The dropdown text is put into the header value as it is, so the saved file
                    // name begins with the ULB name.
                    Response.AddHeader("content-disposition", "attachment;  filename=" + ddlULB.SelectedItem.Text + "_Scalup Plan-Weekly RDF Disposal Report.xlsx");
                }
                Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                Response.BinaryWrite(pck.GetAsByteArray());
                // The response ends here once the bytes are written, so no page markup is added
                // after the workbook.
                Response.End();


            }
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);

        }




    }
    /// <summary>
    /// Returns a daily quantity as a percentage of estm_qnty_tobe_processed_perday from the master
    /// row for the ULB and dumpsite. For example, 30 against an estimate of 40 gives 75.
    /// </summary>
    private double CalculatePercentage(string strULB, string strDumpsiteNm, double dbldailyprocqnty)
    {
        double dblcalc = 0;
        double dblestqntypd = 0;
        try
        {
            

            DataTable dtquer = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_name='" + MySqlHelper.EscapeString(strULB) + "' and dumpsite_name='" + MySqlHelper.EscapeString(strDumpsiteNm) + "'");
            if (dtquer.Rows.Count > 0)
            {
                // A DBNull estimate becomes an empty string, and double.Parse rejects it. The
                // logged exception then leaves dblcalc at its starting 0, which is also the result
                // when no master row matches.
                dblestqntypd = double.Parse(dtquer.Rows[0]["estm_qnty_tobe_processed_perday"].ToString().Trim());
                // An estimate of 0 makes the double division give Infinity, or NaN for a zero
                // quantity, rather than an exception.
                dblcalc = (dbldailyprocqnty / dblestqntypd) * 100;
            }
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
        }
        return dblcalc;
    }

    /// <summary>
    /// The event handler has an empty body, so attaching it to a control event has no effect.
    /// </summary>
    protected void setCalculation(Object sender, EventArgs e)
    {
    }
    #endregion
}
}
