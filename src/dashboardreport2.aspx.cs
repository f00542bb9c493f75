/*
 * Renders one of six tonnage reports for a single ULB code into Panel1, chosen by the viewoption
 * request value. Page_Load sends users without a session name to the login page, opens the
 * database helper and reads viewoption and ulb from the request. On the first request only, it
 * then calls PopulateReport. Each branch queries the master or detail table and builds a GridView
 * whose columns are generated from the result. It puts a hand-built header row with display labels
 * on top, writes column totals into the footer and adds the grid to Panel1. Options 2 and 6 run
 * one extra query per master row and add the detail sum to the master figure.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Drawing;
using MySql.Data.MySqlClient;
using OfficeOpenXml;

namespace sybevan
{
    public partial class dashboardreport2 : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strCurCode = "";
        public string strChldCatg;
        public string strCategory;
        /// <summary>
        /// Holds the raw viewoption request value. PopulateReport picks its branch by testing this
        /// field, not its own strviewoption parameter; Page_Load gives both the same value.
        /// </summary>
        public string viewoption = "";

        public string strChildNew;
        DataTable dtehplan;

        int intFlag = 0;
        /// <summary>
        /// createDbConnections must run in Page_Load before any SelectDataTable call on this
        /// helper.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["name"] == null)
            {
                // With true, Redirect ends the request here, so the rest of Page_Load never runs
                // for a user without a session name.
                Response.Redirect("~/Account/Login.aspx", true);
            }

            objDataTransaction.createDbConnections();
            HttpContext context = HttpContext.Current;
            // The HttpRequest indexer searches the query string, form, cookies and server
            // variables in turn. A missing key yields null and ToString then throws, outside
            // PopulateReport's try, so every request must carry both viewoption and ulb.
            viewoption = context.Request["viewoption"].ToString();
            string vop;
            vop = viewoption;
            string ulb;
            ulb = context.Request["ulb"].ToString();

            // The grids are created in code only inside this block, so they appear only in the
            // response to the initial request and not after a postback.
            if (!IsPostBack)
            {
                clsContant.intTempSlNo = 1;
                
                
                PopulateReport(viewoption,ulb);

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
                else if (Session["role"].ToString() == "CVCDISTRICT")
                {
                }
            }
        }

        /// <summary>
        /// Adds at most one grid to Panel1. A viewoption outside "1" to "6" matches no branch and
        /// adds nothing, and so does a branch whose query returns no rows. An exception while
        /// querying or binding is caught below, and the method returns without adding further
        /// grids.
        /// </summary>
        private void PopulateReport(string strviewoption, string ulb)
        {
            try
            {
                // EscapeString backslash-escapes quotes and backslashes so the ULB code can sit
                // inside the single-quoted literal of each query string below.
                ulb = MySqlHelper.EscapeString(ulb);

                DataTable dashdt1;


                GridView GridView1;
                GridViewRow headerRow;
                TableHeaderCell headerCell;
                // Option 1 shows the planned figures straight from the master table, one row per
                // dumpsite, sorted by dumpsite name only.
                if (viewoption == "1")
                {
                    dashdt1 = null;
                    dashdt1 = objDataTransaction.SelectDataTable("select ulb_name,dumpsite_name,estm_qnty_tobe_processed,trgywklyrdfdisposal from scaleup_plan_legacywst_master where ulb_code='" + ulb + "' order by dumpsite_name");

                    if (dashdt1.Rows.Count > 0)
                    {
                        // The grid has no markup declaration; it exists only as a child of Panel1
                        // for this response.
                        GridView1 = new GridView();
                        headerRow = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Normal);
                        headerCell = new TableHeaderCell();
                        headerCell.Text = "ULB";
                        headerRow.Controls.Add(headerCell);



                        headerCell = new TableHeaderCell();
                        headerCell.Text = "Dumpsite Name";
                        headerRow.Controls.Add(headerCell);

                        headerCell = new TableHeaderCell();
                        headerCell.Text = "Tendered quantity (In MT) - Target";
                        headerRow.Controls.Add(headerCell);

                        headerCell = new TableHeaderCell();
                        headerCell.Text = "Target for Weekly RDF Disposal (In MT)";
                        headerRow.Controls.Add(headerCell);


                        double sum5t = 0.00;
                        double sum8t = 0.00;
                        double sum11t = 0.00;


                        // DBNull cells are skipped and the others are parsed from their text. For
                        // example, column 2 values 120.5, NULL and 30 give a footer total of
                        // 150.5.
                        for (int tt = 0; tt < dashdt1.Rows.Count; tt++)
                        {
                            if (dashdt1.Rows[tt][2] != DBNull.Value)
                            {
                                sum5t += double.Parse(dashdt1.Rows[tt][2].ToString());
                            }
                            if (dashdt1.Rows[tt][3] != DBNull.Value)
                            {
                                sum11t += double.Parse(dashdt1.Rows[tt][3].ToString());
                            }
                        }


                        // AutoGenerateColumns is left at its default, so the grid gets one column
                        // per query column in SELECT order. The footer cell indexes and the
                        // hand-built header labels both depend on that order.
                        GridView1.DataSource = dashdt1;
                        GridView1.DataBind();
                        // Footer cells line up with the generated columns: cell 0 sits under ULB,
                        // and cells 2 and 3 sit under the two quantity columns.
                        GridView1.FooterRow.Cells[0].Text = "Total";
                        GridView1.FooterRow.Cells[2].Text = sum5t.ToString();
                        GridView1.FooterRow.Cells[3].Text = sum11t.ToString();


                        GridView1.FooterRow.BackColor = System.Drawing.ColorTranslator.FromHtml("#ff9999");
                        headerRow.BackColor = ColorTranslator.FromHtml("#FAD7A0");
                        // The hand-built header is inserted as the first row of the grid's inner
                        // table. The generated header, which shows raw column names, is then
                        // hidden, so only the display labels are rendered.
                        GridView1.HeaderRow.Parent.Controls.AddAt(0, headerRow);
                        GridView1.HeaderRow.Visible = false;
                        // The footer is made visible explicitly because ShowFooter is never set on
                        // this grid.
                        GridView1.FooterRow.Visible = true;

                        Panel1.Controls.Add(GridView1);
                    }

                }
                else if (viewoption == "2")
                {
                    dashdt1 = null;
                    // Option 2 reports processed quantity per dumpsite. Each row combines the
                    // master's stored qntyprocdtilldt with the sum of daily inert entries from the
                    // detail table.
                    dashdt1 = objDataTransaction.SelectDataTable("select ulb_name,dumpsite_name,qntyprocdtilldt from scaleup_plan_legacywst_master where ulb_code='" + ulb + "' order by ulb_name,dumpsite_name");
                    GridView1 = new GridView();
                    headerRow = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Normal);
                    headerCell = new TableHeaderCell();
                    headerCell.Text = "ULB";
                    headerRow.Controls.Add(headerCell);

                    headerCell = new TableHeaderCell();
                    headerCell.Text = "Dumpsite Name";
                    headerRow.Controls.Add(headerCell);

                    headerCell = new TableHeaderCell();
                    headerCell.Text = "Total Quantity processed till date (In MT)";
                    headerRow.Controls.Add(headerCell);
                    // The header row is built before this check but is attached only when the
                    // master query returns rows.
                    if (dashdt1.Rows.Count > 0)
                    {

                        double sum5t = 0.00;
                        double sum8t = 0.00;
                        double sum11t = 0.00;
                        double sum14t = 0.00;
                        double sum16t = 0.00;
                        double sum17 = 0.0;
                        // Rows go into a new three-column string table rather than the master
                        // result, because each row's figure is computed in code.
                        DataTable dtdshboard2 = new DataTable();
                        dtdshboard2.Columns.Add("ulb", typeof(string));
                        dtdshboard2.Columns.Add("dumpsite", typeof(string));
                        dtdshboard2.Columns.Add("totqntyprocd", typeof(string));

                        for (int kk = 0; kk < dashdt1.Rows.Count; kk++)
                        {



                            // One query runs per master row, matched on the ulb_name and
                            // dumpsite_name text rather than on ulb_code. An aggregate with no
                            // GROUP BY returns a single row even when nothing matches, and its sum
                            // is then NULL.
                            DataTable dtdshboard3 = objDataTransaction.SelectDataTable("select ulb_name,dumpsite_name,sum(qnty_prcd_ontheday_inert) from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(dashdt1.Rows[kk][0].ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dashdt1.Rows[kk][1].ToString()) + "'");
                            if (dtdshboard3.Rows.Count > 0)
                            {
                                sum17 = 0.0;
                                if (dashdt1.Rows[kk][2] != DBNull.Value)
                                {
                                    // Example: a master figure of 500 and a detail sum of 75 give
                                    // 575 for this dumpsite. A NULL on either side counts as 0.
                                    sum17 = double.Parse(dashdt1.Rows[kk][2].ToString());
                                }
                                else
                                {
                                    sum17 = 0.0;
                                }

                                if (dtdshboard3.Rows[0][2] != DBNull.Value)
                                {
                                    sum17 += double.Parse(dtdshboard3.Rows[0][2].ToString());
                                }
                                else
                                {
                                    sum17 += 0.0;
                                }


                                DataRowCollection rows = dtdshboard2.Rows;


                                // The string array binds to DataRowCollection.Add(params object[])
                                // through array covariance, filling ulb, dumpsite and totqntyprocd
                                // in that order.
                                string[] row =
                                {
                                    dashdt1.Rows[kk][0].ToString(), dashdt1.Rows[kk][1].ToString(), sum17.ToString()
                                };

                                rows.Add(row);
                            }
                            // The footer's grand total is the running sum of each dumpsite's
                            // combined figure.
                            sum5t += sum17;
                        }

                        // Binding the built table gives the grid three columns, so its footer has
                        // only cells 0 to 2.
                        GridView1.DataSource = dtdshboard2;
                        GridView1.DataBind();
                        GridView1.FooterRow.Cells[0].Text = "Total";
                        GridView1.FooterRow.Cells[2].Text = sum5t.ToString();


                        GridView1.FooterRow.BackColor = System.Drawing.ColorTranslator.FromHtml("#ff9999");
                        headerRow.BackColor = ColorTranslator.FromHtml("#FAD7A0");
                        GridView1.HeaderRow.Parent.Controls.AddAt(0, headerRow);
                        GridView1.HeaderRow.Visible = false;
                        GridView1.FooterRow.Visible = true;

                        Panel1.Controls.Add(GridView1);
                    }

                }

                else if (viewoption == "3")
                {
                    dashdt1 = null;
                    // Option 3 shows lifetime disposal per dumpsite, grouped in SQL. Column 5 adds
                    // the three sums inside the query, and in MySQL that addition is NULL when any
                    // of the three sums is NULL.
                    dashdt1 = objDataTransaction.SelectDataTable("select ulb_name,dumpsite_name,sum(qnty_disposd_ontheday_rdf), sum(qnty_disposd_ontheday_inert), sum(qnty_disposd_ontheday_goodearth), sum(qnty_disposd_ontheday_rdf)+sum(qnty_disposd_ontheday_inert)+sum(qnty_disposd_ontheday_goodearth) from scaleup_plan_legacywst_dtl where ulb_code='" + ulb + "' group by ulb_name,dumpsite_name order by ulb_name,dumpsite_name");
                    GridView1 = new GridView();
                    headerRow = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Normal);
                    headerCell = new TableHeaderCell();
                    headerCell.Text = "ULB";
                    headerRow.Controls.Add(headerCell);

                    headerCell = new TableHeaderCell();
                    headerCell.Text = "Dumpsite Name";
                    headerRow.Controls.Add(headerCell);

                    headerCell = new TableHeaderCell();
                    headerCell.Text = "Quantity of RDF Disposed till date (In MT)";
                    headerRow.Controls.Add(headerCell);

                    

                    headerCell = new TableHeaderCell();
                    headerCell.Text = "Quantity of Inert Disposed till date (In MT)";
                    headerRow.Controls.Add(headerCell);

                    headerCell = new TableHeaderCell();
                    headerCell.Text = "Quantity of Good Earth Disposed till date (In MT)";
                    headerRow.Controls.Add(headerCell);

                    headerCell = new TableHeaderCell();
                    headerCell.Text = "Total Quantity Disposed till date (In MT)";
                    headerRow.Controls.Add(headerCell);
                    if (dashdt1.Rows.Count > 0)
                    {

                        double sum5t = 0.00;
                        double sum8t = 0.00;
                        double sum11t = 0.00;
                        double sum14t = 0.00;
                        double sum16t = 0.00;
                        // Columns 2 to 5 are summed independently, each skipping DBNull. A row can
                        // therefore count toward one footer total but not another, and the total
                        // column's footer need not equal the sum of the other three footers.
                        for (int i = 0; i < dashdt1.Rows.Count; i++)
                        {
                            if (dashdt1.Rows[i][2] != DBNull.Value)
                            {
                                sum5t += double.Parse(dashdt1.Rows[i][2].ToString());

                            }
                            if (dashdt1.Rows[i][3] != DBNull.Value)
                            {
                                sum8t += double.Parse(dashdt1.Rows[i][3].ToString());

                            }
                            if (dashdt1.Rows[i][4] != DBNull.Value)
                            {
                                sum11t += double.Parse(dashdt1.Rows[i][4].ToString());
                            }
                            if (dashdt1.Rows[i][5] != DBNull.Value)
                            {
                                sum14t += double.Parse(dashdt1.Rows[i][5].ToString());
                            }



                        }

                        GridView1.DataSource = dashdt1;
                        GridView1.DataBind();
                        GridView1.FooterRow.Cells[0].Text = "Total";
                        GridView1.FooterRow.Cells[2].Text = sum5t.ToString();
                        GridView1.FooterRow.Cells[3].Text = sum8t.ToString();
                        GridView1.FooterRow.Cells[4].Text = sum11t.ToString();
                        GridView1.FooterRow.Cells[5].Text = sum14t.ToString();


                        GridView1.FooterRow.BackColor = System.Drawing.ColorTranslator.FromHtml("#ff9999");
                        headerRow.BackColor = ColorTranslator.FromHtml("#FAD7A0");
                        GridView1.HeaderRow.Parent.Controls.AddAt(0, headerRow);
                        GridView1.HeaderRow.Visible = false;
                        GridView1.FooterRow.Visible = true;

                        Panel1.Controls.Add(GridView1);
                    }

                }

                else if (viewoption == "4")
                {
                    // Option 4 lists today's processed entries. The ID is the Windows time zone
                    // identifier, and FindSystemTimeZoneById throws if the host does not recognise
                    // it.
                    TimeZoneInfo timezoneASIA = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");

                    // Today is taken in India Standard Time (UTC+5:30), not server local time. At
                    // 19:00 UTC it is already 00:30 of the next day there, so the report switches
                    // days at 18:30 UTC. date_ref_challan is compared as this yyyy-MM-dd text.
                    string strTmLc= TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, timezoneASIA).ToString("yyyy-MM-dd");

                    DataTable dashdt1a = null;
                    // Detail rows are listed individually, not grouped, so a dumpsite with several
                    // entries today appears once per entry.
                    dashdt1a = objDataTransaction.SelectDataTable("SELECT ulb_name,dumpsite_name,qnty_prcd_ontheday_inert FROM scaleup_plan_legacywst_dtl where date_ref_challan='"+ strTmLc + "' and ulb_code='" + ulb + "' order by ulb_name,dumpsite_name");

                    if (dashdt1a.Rows.Count > 0)
                    {
                        GridView1 = new GridView();
                        headerRow = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Normal);
                        headerCell = new TableHeaderCell();
                        headerCell.Text = "ULB";
                        headerRow.Controls.Add(headerCell);

                        headerCell = new TableHeaderCell();
                        headerCell.Text = "Dumpsite Name";
                        headerRow.Controls.Add(headerCell);

                        headerCell = new TableHeaderCell();
                        headerCell.Text = "Total Quantity processed on Today (In MT)";
                        headerRow.Controls.Add(headerCell);


                        // Only one quantity column exists here, so the footer total goes into cell
                        // 2 alone.
                        double sum5t = 0.00;
                        


                        for (int tt = 0; tt < dashdt1a.Rows.Count; tt++)
                        {
                            if (dashdt1a.Rows[tt][2] != DBNull.Value)
                            {
                                sum5t += double.Parse(dashdt1a.Rows[tt][2].ToString());
                            }
                            
                        }


                        GridView1.DataSource = dashdt1a;
                        GridView1.DataBind();
                        GridView1.FooterRow.Cells[0].Text = "Total";
                        GridView1.FooterRow.Cells[2].Text = sum5t.ToString();
                        


                        GridView1.FooterRow.BackColor = System.Drawing.ColorTranslator.FromHtml("#ff9999");
                        headerRow.BackColor = ColorTranslator.FromHtml("#FAD7A0");
                        GridView1.HeaderRow.Parent.Controls.AddAt(0, headerRow);
                        GridView1.HeaderRow.Visible = false;
                        GridView1.FooterRow.Visible = true;

                        Panel1.Controls.Add(GridView1);
                    }

                }

                else if (viewoption == "5")
                {
                    // Option 5 uses the same India Standard Time day as option 4, but reports
                    // disposal rather than processing.
                    TimeZoneInfo timezoneASIA = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");

                    string strTmLc = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, timezoneASIA).ToString("yyyy-MM-dd");

                    DataTable dashdt1a = null;
                    // The last column is a per-row sum computed in the query. If any of its three
                    // parts is NULL, the row total is NULL and is left out of the footer total in
                    // column 5.
                    dashdt1a = objDataTransaction.SelectDataTable("SELECT ulb_name,dumpsite_name,qnty_disposd_ontheday_rdf,qnty_disposd_ontheday_inert,qnty_disposd_ontheday_goodearth,qnty_disposd_ontheday_rdf+qnty_disposd_ontheday_inert+qnty_disposd_ontheday_goodearth  FROM scaleup_plan_legacywst_dtl where date_ref_challan='" + strTmLc + "' and ulb_code='" + ulb + "' order by ulb_name,dumpsite_name");


                    if (dashdt1a.Rows.Count > 0)
                    {
                        GridView1 = new GridView();
                        headerRow = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Normal);
                        headerCell = new TableHeaderCell();
                        headerCell.Text = "ULB";
                        headerRow.Controls.Add(headerCell);

                        headerCell = new TableHeaderCell();
                        headerCell.Text = "Dumpsite Name";
                        headerRow.Controls.Add(headerCell);

                        headerCell = new TableHeaderCell();
                        headerCell.Text = "RDF Quantity Disposed on Today (In MT)";
                        headerRow.Controls.Add(headerCell);



                        headerCell = new TableHeaderCell();
                        headerCell.Text = "Inert Quantity Disposed on Today (In MT)";
                        headerRow.Controls.Add(headerCell);

                        headerCell = new TableHeaderCell();
                        headerCell.Text = "Good Earth Quantity Disposed on Today (In MT)";
                        headerRow.Controls.Add(headerCell);

                        headerCell = new TableHeaderCell();
                        headerCell.Text = "Total Quantity Disposed on Today (In MT)";
                        headerRow.Controls.Add(headerCell);

                        double sum5t = 0.00;
                        double sum8t = 0.00;
                        double sum11t = 0.00;
                        double sum14t = 0.00;
                        // Example: two rows with RDF values 10 and NULL put 10 in footer cell 2,
                        // while the second row can still add to the inert and good earth totals.
                        for (int i = 0; i < dashdt1a.Rows.Count; i++)
                        {
                            if (dashdt1a.Rows[i][2] != DBNull.Value)
                            {
                                sum5t += double.Parse(dashdt1a.Rows[i][2].ToString());

                            }
                            if (dashdt1a.Rows[i][3] != DBNull.Value)
                            {
                                sum8t += double.Parse(dashdt1a.Rows[i][3].ToString());
                            }
                            if (dashdt1a.Rows[i][4] != DBNull.Value)
                            {
                                sum11t += double.Parse(dashdt1a.Rows[i][4].ToString());
                            }
                            if (dashdt1a.Rows[i][5] != DBNull.Value)
                            {
                                sum14t += double.Parse(dashdt1a.Rows[i][5].ToString());
                            }



                        }


                        GridView1.DataSource = dashdt1a;
                        GridView1.DataBind();
                        GridView1.FooterRow.Cells[0].Text = "Total";
                        GridView1.FooterRow.Cells[2].Text = sum5t.ToString();
                        GridView1.FooterRow.Cells[3].Text = sum8t.ToString();
                        GridView1.FooterRow.Cells[4].Text = sum11t.ToString();
                        GridView1.FooterRow.Cells[5].Text = sum14t.ToString();


                        GridView1.FooterRow.BackColor = System.Drawing.ColorTranslator.FromHtml("#ff9999");
                        headerRow.BackColor = ColorTranslator.FromHtml("#FAD7A0");
                        GridView1.HeaderRow.Parent.Controls.AddAt(0, headerRow);
                        GridView1.HeaderRow.Visible = false;
                        GridView1.FooterRow.Visible = true;

                        Panel1.Controls.Add(GridView1);
                    }

                }


                else if (viewoption == "6")
                {
                    // Option 6 repeats option 2's calculation, limited to master rows whose
                    // wk_completed is 'Yes'.
                    dashdt1 = null;
                    dashdt1 = objDataTransaction.SelectDataTable("select ulb_name,dumpsite_name,qntyprocdtilldt from scaleup_plan_legacywst_master where wk_completed='Yes' and ulb_code='"+ulb+ "' order by ulb_name,dumpsite_name");
                    GridView1 = new GridView();
                    headerRow = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Normal);
                    headerCell = new TableHeaderCell();
                    headerCell.Text = "ULB";
                    headerRow.Controls.Add(headerCell);

                    headerCell = new TableHeaderCell();
                    headerCell.Text = "Dumpsite Name";
                    headerRow.Controls.Add(headerCell);

                    headerCell = new TableHeaderCell();
                    headerCell.Text = "Total Quantity processed till date (In MT)";
                    headerRow.Controls.Add(headerCell);
                    if (dashdt1.Rows.Count > 0)
                    {

                        double sum5t = 0.00;
                        double sum8t = 0.00;
                        double sum11t = 0.00;
                        double sum14t = 0.00;
                        double sum16t = 0.00;
                        double sum17 = 0.0;
                        DataTable dtdshboard2 = new DataTable();
                        dtdshboard2.Columns.Add("ulb", typeof(string));
                        dtdshboard2.Columns.Add("dumpsite", typeof(string));
                        dtdshboard2.Columns.Add("totqntyprocd", typeof(string));

                        for (int kk = 0; kk < dashdt1.Rows.Count; kk++)
                        {
                            


                            // As in option 2, detail rows are matched by name text, and the single
                            // aggregate row has a NULL sum when no entries match.
                            DataTable dtdshboard3 = objDataTransaction.SelectDataTable("select ulb_name,dumpsite_name,sum(qnty_prcd_ontheday_inert) from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(dashdt1.Rows[kk][0].ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dashdt1.Rows[kk][1].ToString()) + "'");

                            if (dtdshboard3.Rows.Count > 0)
                            {
                                sum17 = 0.0;
                                if (dashdt1.Rows[kk][2] != DBNull.Value)
                                {
                                    sum17  = double.Parse(dashdt1.Rows[kk][2].ToString());
                                }
                                else
                                {
                                    sum17 = 0.0;
                                }
                                
                                    if (dtdshboard3.Rows[0][2] != DBNull.Value)
                                    {
                                    sum17 += double.Parse(dtdshboard3.Rows[0][2].ToString());
                                        
                                    }
                                else
                                {
                                    sum17 += 0.0;
                                }


                                DataRowCollection rows = dtdshboard2.Rows;


                                string[] row =
                                {
                                    dashdt1.Rows[kk][0].ToString(),dashdt1.Rows[kk][1].ToString(),sum17.ToString()
                                };

                                rows.Add(row);
                            }

                            // Each dumpsite's combined figure feeds the footer total in cell 2.
                            sum5t += sum17;
                        }

                        GridView1.DataSource = dtdshboard2;
                        GridView1.DataBind();

                        GridView1.FooterRow.Cells[0].Text = "Total";
                        // Cell 1 shows the number of master rows returned by the completed filter,
                        // taken from the master result rather than from the built table. For
                        // example, four completed dumpsites show 4.
                        GridView1.FooterRow.Cells[1].Text = dashdt1.Rows.Count.ToString();
                        
                        GridView1.FooterRow.Cells[2].Text = sum5t.ToString();
                       


                        GridView1.FooterRow.BackColor = System.Drawing.ColorTranslator.FromHtml("#ff9999");
                        headerRow.BackColor = ColorTranslator.FromHtml("#FAD7A0");
                        GridView1.HeaderRow.Parent.Controls.AddAt(0, headerRow);
                        GridView1.HeaderRow.Visible = false;
                        GridView1.FooterRow.Visible = true;

                        Panel1.Controls.Add(GridView1);
                    }

                }


            }
            catch (Exception ex)
            {

            }
        }
    }
}
