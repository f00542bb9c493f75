using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO.Compression;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using MySql.Data.MySqlClient;

namespace sybevan
{
    public partial class dashboardreport1 : System.Web.UI.Page
    {
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCurVaccin = "";
        public string strCurCode = "";
        /// <summary>
        /// Holds the raw viewoption request value; PopulateReport tests this field rather than its
        /// own parameter, and Page_Load sets both from the same value.
        /// </summary>
        public string viewoption = "";
        public string strCategory;
        public string strChildNew;
        private DataTable dtehplan;
        private int intFlag = 0;
        /// <summary>
        /// A new data-access object is created with each page instance, so every request gets its
        /// own; createDbConnections must run on it before any SelectDataTable call.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing "name" entry is treated as not logged in; the rest of the page also relies
            // on Session["name"] as the ULB filter and on Session["role"] being present.
            if (Session["name"] == null)
            {
                // Passing true ends the response here, so nothing below runs for an anonymous
                // request.
                Response.Redirect("~/Account/Login.aspx", true);
            }
            // Opens the connections that every query in PopulateReport uses, so this has to come
            // before the report is built.
            objDataTransaction.createDbConnections();
            HttpContext context = HttpContext.Current;
            // HttpRequest's indexer looks up viewoption in the query string, form fields, cookies
            // and server variables in turn, so any of these can supply it.
            viewoption = context.Request["viewoption"].ToString();
            if (!IsPostBack)
            {
                // A shared counter on clsContant is reset to 1 on each first load, before the
                // report is built.
                clsContant.intTempSlNo = 1;
                // The grid is built and added only on the initial GET; it is a dynamic control, so
                // a postback does not rebuild it.
                PopulateReport(viewoption);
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
        /// Chooses one of six reports by viewoption ("1" to "6"); any other value adds nothing to
        /// Panel1. Each branch follows the same steps: query, build a custom header row, sum
        /// numeric columns while skipping DBNull, bind, fill the footer, then add the grid to
        /// Panel1 last.
        /// </summary>
        private void PopulateReport(string strviewoption)
        {

            // Any exception inside, such as a failed query or a value double.Parse rejects, is
            // caught and discarded. Panel1.Controls.Add is the last step of each branch, so a
            // failure leaves the panel without a grid.
            try
            {

                    // Option 1: the tendered (target) quantity and the weekly RDF disposal target
                    // for each dumpsite, taken straight from the master table.
                    if (viewoption == "1")
                    {
                        DataTable dtgrd = null;
                        // These two role strings see every ULB. Every other role gets the filtered
                        // query, where the session name is matched against ulb_name.
                        if (Session["role"].ToString() == "Administrator" || Session["role"].ToString() == "BRIVELOR Administrator")
                        {
                            dtgrd = objDataTransaction.SelectDataTable("select ulb_name,dumpsite_name,estm_qnty_tobe_processed,trgywklyrdfdisposal from scaleup_plan_legacywst_master order by ulb_name,dumpsite_name");
                        }
                        else
                        {
                            // EscapeString escapes quote and other special characters in the
                            // session name before it is embedded between the single quotes. This
                            // branch sorts by dumpsite_name only, because all rows share one ULB.
                            dtgrd = objDataTransaction.SelectDataTable("select ulb_name,dumpsite_name,estm_qnty_tobe_processed,trgywklyrdfdisposal from scaleup_plan_legacywst_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString()) + "' order by dumpsite_name");
                            
                        }

                        // With zero rows no grid is created, so Panel1 stays empty for this
                        // option.
                        if (dtgrd.Rows.Count > 0)
                        {
                            GridView gdview = new GridView();
                            // A header row is built by hand so the captions can differ from the
                            // database column names. Its cells must follow the SELECT column
                            // order, since the grid auto-generates one column per DataTable
                            // column.
                            GridViewRow gvrow = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Normal);
                            TableHeaderCell cell = new TableHeaderCell();
                            cell.Text = "ULB";
                            gvrow.Controls.Add(cell);
                            cell = new TableHeaderCell();
                            cell.Text = "Dumpsite Name";
                            gvrow.Controls.Add(cell);
                            cell = new TableHeaderCell();
                            cell.Text = "Tendered quantity (In MT) - Target";
                            gvrow.Controls.Add(cell);

                            cell = new TableHeaderCell();
                            cell.Text = "Target for Weekly RDF Disposal (In MT)";
                            gvrow.Controls.Add(cell);

                            // Running totals for columns 2 and 3. Example: target values 100, NULL
                            // and 50 give totaldose1 = 150, because the NULL row is skipped.
                            double totaldose1 = 0;
                            double totaldose2 = 0;
                            int i11 = 0;

                            for (i11 = 0; i11 < dtgrd.Rows.Count; i11++)
                            {
                                // DBNull values are left out of the sum rather than parsed. A
                                // non-null value is turned to text and parsed back with the
                                // current culture's number format.
                                if (dtgrd.Rows[i11][2] != System.DBNull.Value)
                                {
                                    totaldose1 = totaldose1 + double.Parse(dtgrd.Rows[i11][2].ToString());
                                }
                               
                                if (dtgrd.Rows[i11][3] != System.DBNull.Value)
                                {
                                    totaldose2 = totaldose2 + double.Parse(dtgrd.Rows[i11][3].ToString());
                                }
                                
                            }
                            


                            
                           
                            // AutoGenerateColumns keeps its default, so footer cell indexes 0 to 3
                            // line up with the four selected columns.
                            gdview.DataSource = dtgrd;
                            gdview.DataBind();

                            // Cell 1 (dumpsite) is left blank in the footer. Only the label and
                            // the two numeric totals are written.
                            gdview.FooterRow.Cells[0].Text = "Total";
                            gdview.FooterRow.Cells[2].Text = totaldose1.ToString();
                            gdview.FooterRow.Cells[3].Text = totaldose2.ToString();
                            

                            // The footer and the custom header get fixed background colours given
                            // as HTML hex codes.
                            gdview.FooterRow.BackColor = System.Drawing.ColorTranslator.FromHtml("#ff9999");
                            gvrow.BackColor = System.Drawing.ColorTranslator.FromHtml("#3AC0F2");
                            // HeaderRow.Parent is the table that holds the grid's rows, so
                            // inserting at index 0 puts the custom header above the data rows.
                            // HeaderRow exists only after DataBind, which is why this comes after
                            // binding.
                            gdview.HeaderRow.Parent.Controls.AddAt(0, gvrow);
                            gdview.HeaderRow.Visible = false;
                            // ShowFooter is never set, so the footer row would stay hidden; it is
                            // made visible here so the totals show.
                            gdview.FooterRow.Visible = true;

                            
                            Panel1.Controls.Add(gdview);
                            
                        }
                        

                    }
                    else if (viewoption == "2")
                    {
                       
                        // Option 2: total processed quantity per dumpsite. This is the master
                        // table's qntyprocdtilldt plus the sum of qnty_prcd_ontheday_inert over
                        // that dumpsite's daily detail rows.
                        DataTable dtgrd = null;
                        if (Session["role"].ToString() == "Administrator" || Session["role"].ToString() == "BRIVELOR Administrator")
                        {
                            // The master table gives the list of dumpsites and each one's base
                            // quantity; the detail sums are fetched one dumpsite at a time in the
                            // loop below.
                            dtgrd = objDataTransaction.SelectDataTable("select ulb_name,dumpsite_name,qntyprocdtilldt from scaleup_plan_legacywst_master order by ulb_name,dumpsite_name");
                        }
                        else
                        {
                            dtgrd = objDataTransaction.SelectDataTable("select ulb_name,dumpsite_name,qntyprocdtilldt from scaleup_plan_legacywst_master where ulb_name='"+MySqlHelper.EscapeString(Session["name"].ToString())+"' order by ulb_name,dumpsite_name");
                            
                        }

                        // Here the grid and header are built before the row-count check. With no
                        // master rows they are discarded and nothing is added to Panel1.
                        GridView gdview = new GridView();
                        GridViewRow gvrow = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Normal);
                        TableHeaderCell cell = new TableHeaderCell();
                        cell.Text = "ULB";
                        gvrow.Controls.Add(cell);
                        cell = new TableHeaderCell();
                        cell.Text = "Dumpsite Name";
                        gvrow.Controls.Add(cell);
                        cell = new TableHeaderCell();
                        cell.Text = "Total Quantity processed till date (In MT)";
                        gvrow.Controls.Add(cell);


                        if (dtgrd.Rows.Count > 0)
                        {
                            double totaldose1 = 0;
                            double totaldose = 0;
                            // A new table with three string columns holds the combined figure per
                            // dumpsite. The grid binds to this table, so its columns are ulb,
                            // dumpsite and totqntyprocd in that order.
                            DataTable dtcwcwisereport = new DataTable();
                            dtcwcwisereport.Columns.Add("ulb", typeof(string));
                            dtcwcwisereport.Columns.Add("dumpsite", typeof(string));

                            dtcwcwisereport.Columns.Add("totqntyprocd", typeof(string));
                            int intulb = 0;
                            for (intulb = 0; intulb < dtgrd.Rows.Count; intulb++)
                            {
                                // An aggregate with no GROUP BY returns exactly one row in MySQL
                                // even when nothing matches. In that case the SUM column is NULL,
                                // which is why column 2 is checked for DBNull below.
                                DataTable dt = objDataTransaction.SelectDataTable("select ulb_name,dumpsite_name,sum(qnty_prcd_ontheday_inert) from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(dtgrd.Rows[intulb][0].ToString()) + "' and dumpsite_name='"+ MySqlHelper.EscapeString(dtgrd.Rows[intulb][1].ToString()) + "'");
                                // Because of the single aggregate row, this test holds for every
                                // master row, and a row is always added to dtcwcwisereport.
                                if (dt.Rows.Count > 0)
                                {
                                    totaldose = 0;
                                    if (dtgrd.Rows[intulb][2] != System.DBNull.Value)
                            {
                                        // Starts from the master row's own processed quantity, or
                                        // 0 when it is NULL.
                                        totaldose = double.Parse(dtgrd.Rows[intulb][2].ToString());
                            }
                            else
                            {
                                        totaldose = 0;
                                }
                                    if (dt.Rows[0][2] != System.DBNull.Value)
                                {
                                        // Example: master value 200 and daily entries of 30 and 20
                                        // give totaldose = 200 + 50 = 250.
                                        totaldose = totaldose + double.Parse(dt.Rows[0][2].ToString());
                                }
                                else
                                {
                                        totaldose = totaldose + 0;
                                }
                                    // The combined figure is stored as text in the report table,
                                    // formatted by double.ToString.
                                    dtcwcwisereport.Rows.Add(dtgrd.Rows[intulb][0].ToString(), dtgrd.Rows[intulb][1].ToString(), totaldose.ToString());
                                }
                                // The grand total adds each dumpsite's combined figure. With 250
                                // and 120 the footer shows 370.
                                totaldose1 = totaldose1 + totaldose;
                        }

                            gdview.DataSource = dtcwcwisereport;
                        gdview.DataBind();

                        gdview.FooterRow.Cells[0].Text = "Total";
                            // Only column 2 gets a numeric total; cell 0 gets the "Total" label.
                            gdview.FooterRow.Cells[2].Text = totaldose1.ToString();
                        gdview.FooterRow.BackColor = System.Drawing.ColorTranslator.FromHtml("#ff9999");
                        gvrow.BackColor = System.Drawing.ColorTranslator.FromHtml("#3AC0F2");
                        gdview.HeaderRow.Parent.Controls.AddAt(0, gvrow);
                        gdview.HeaderRow.Visible = false;
                        gdview.FooterRow.Visible = true;

                        

                        Panel1.Controls.Add(gdview);

                    }
                    }
                    else if (viewoption == "3")
                    {
                        // Option 3: disposed quantities per dumpsite over all dates, split into
                        // RDF, inert and good earth, plus their combined total.
                        DataTable dtgrd = null;
                        if (Session["role"].ToString() == "Administrator" || Session["role"].ToString() == "BRIVELOR Administrator")
                        {
                            // Groups the daily detail rows by ULB and dumpsite, giving one row per
                            // pair. The sixth column adds the three per-group sums, and in MySQL
                            // it is NULL if any of them is NULL.
                            dtgrd = objDataTransaction.SelectDataTable("select ulb_name,dumpsite_name,sum(qnty_disposd_ontheday_rdf), sum(qnty_disposd_ontheday_inert), sum(qnty_disposd_ontheday_goodearth), sum(qnty_disposd_ontheday_rdf)+sum(qnty_disposd_ontheday_inert)+sum(qnty_disposd_ontheday_goodearth) from scaleup_plan_legacywst_dtl group by ulb_name,dumpsite_name order by ulb_name,dumpsite_name");
                        }
                        else
                        {
                            dtgrd = objDataTransaction.SelectDataTable("select ulb_name,dumpsite_name,sum(qnty_disposd_ontheday_rdf), sum(qnty_disposd_ontheday_inert), sum(qnty_disposd_ontheday_goodearth), sum(qnty_disposd_ontheday_rdf)+sum(qnty_disposd_ontheday_inert)+sum(qnty_disposd_ontheday_goodearth) from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString()) + "' group by ulb_name,dumpsite_name order by ulb_name,dumpsite_name");
                           
                        }

                        GridView gdview = new GridView();
                        GridViewRow gvrow = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Normal);
                        TableHeaderCell cell = new TableHeaderCell();
                        cell.Text = "ULB";
                        gvrow.Controls.Add(cell);
                        cell = new TableHeaderCell();
                        cell.Text = "Dumpsite Name";
                        gvrow.Controls.Add(cell);
                        cell = new TableHeaderCell();
                        cell.Text = "Quantity of RDF Disposed till date (In MT)";
                        gvrow.Controls.Add(cell);

                        cell = new TableHeaderCell();
                        cell.Text = "Quantity of Inert Disposed till date (In MT)";
                        gvrow.Controls.Add(cell);

                        cell = new TableHeaderCell();
                        cell.Text = "Quantity of Good Earth Disposed till date (In MT)";
                        gvrow.Controls.Add(cell);


                        cell = new TableHeaderCell();
                        cell.Text = "Total Quantity Disposed till date (In MT)";
                        gvrow.Controls.Add(cell);


                        // Four grand totals cover result columns 2 to 5. Each sums the per-group
                        // values of that column, and NULL groups are skipped.
                        if (dtgrd.Rows.Count > 0)
                        {
                            double totaldose1 = 0;
                            double totaldose2 = 0;
                            double totaldose3 = 0;
                            double totaldose5 = 0;
                            int i11 = 0;

                            // Example: two groups with RDF sums 10 and 15 give totaldose1 = 25. A
                            // group whose combined column is NULL adds nothing to totaldose5.
                            for (i11 = 0; i11 < dtgrd.Rows.Count; i11++)
                            {
                                if (dtgrd.Rows[i11][2] != System.DBNull.Value)
                                {
                                    totaldose1 = totaldose1 + double.Parse(dtgrd.Rows[i11][2].ToString());
                                }
                                if (dtgrd.Rows[i11][3] != System.DBNull.Value)
                                {
                                    totaldose2 = totaldose2 + double.Parse(dtgrd.Rows[i11][3].ToString());
                                }
                                if (dtgrd.Rows[i11][4] != System.DBNull.Value)
                                {
                                    totaldose3 = totaldose3 + double.Parse(dtgrd.Rows[i11][4].ToString());
                                }
                                if (dtgrd.Rows[i11][5] != System.DBNull.Value)
                                {
                                    totaldose5 = totaldose5 + double.Parse(dtgrd.Rows[i11][5].ToString());
                                }
                            }



                            // The grouped query result is bound as is, so its six columns match
                            // the six custom header captions in order.
                            gdview.DataSource = dtgrd;
                            gdview.DataBind();

                            gdview.FooterRow.Cells[0].Text = "Total";
                            gdview.FooterRow.Cells[2].Text = totaldose1.ToString();
                            gdview.FooterRow.Cells[3].Text = totaldose2.ToString();
                            gdview.FooterRow.Cells[4].Text = totaldose3.ToString();
                            // The footer's column 5 is the sum of per-group combined totals. It
                            // equals the sum of the other three footer figures only when no group
                            // has a NULL in any of the three sums.
                            gdview.FooterRow.Cells[5].Text = totaldose5.ToString();


                            gdview.FooterRow.BackColor = System.Drawing.ColorTranslator.FromHtml("#ff9999");
                            gvrow.BackColor = System.Drawing.ColorTranslator.FromHtml("#3AC0F2");
                            gdview.HeaderRow.Parent.Controls.AddAt(0, gvrow);
                            gdview.HeaderRow.Visible = false;
                            gdview.FooterRow.Visible = true;



                            Panel1.Controls.Add(gdview);

                        }


                    }
                    else if (viewoption == "4")
                    {

                        // Option 4: today's processed quantities. "Today" is the current UTC time
                        // converted to India Standard Time and formatted yyyy-MM-dd, then compared
                        // as a string literal against date_ref_challan.
                        TimeZoneInfo istTimeZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                        // Convert UTC time to IST time
                        string strcurdt = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, istTimeZone).ToString("yyyy-MM-dd");
                        DataTable dtgrd = null;
                        if (Session["role"].ToString() == "Administrator" || Session["role"].ToString() == "BRIVELOR Administrator")
                        {
                            // Rows are not grouped, so a dumpsite with several detail entries
                            // dated today appears once per entry.
                            dtgrd = objDataTransaction.SelectDataTable("SELECT ulb_name,dumpsite_name,qnty_prcd_ontheday_inert FROM scaleup_plan_legacywst_dtl where date_ref_challan='" + strcurdt+"' order by ulb_name,dumpsite_name");
                        }
                        else
                        { 
                            dtgrd = objDataTransaction.SelectDataTable("SELECT ulb_name,dumpsite_name,qnty_prcd_ontheday_inert FROM scaleup_plan_legacywst_dtl where date_ref_challan='" + strcurdt + "' and ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString()) + "' order by ulb_name,dumpsite_name");
                        
                        }

                        // No detail rows for today means no grid is shown for this option.
                        if (dtgrd.Rows.Count > 0)
                        {
                            GridView gdview = new GridView();
                            GridViewRow gvrow = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Normal);
                           
                            TableHeaderCell cell = new TableHeaderCell();
                            cell.Text = "ULB";
                            gvrow.Controls.Add(cell);
                            cell = new TableHeaderCell();
                            cell.Text = "Dumpsite Name";
                            gvrow.Controls.Add(cell);
                            cell = new TableHeaderCell();
                            cell.Text = "Total Quantity processed on Today (In MT)";
                            gvrow.Controls.Add(cell);

                            double totaldose1 = 0;
                            int i11 = 0;

                            // Sums the single quantity column and skips NULLs. Example: 4.5 and 3
                            // give a footer of 7.5.
                            for (i11 = 0; i11 < dtgrd.Rows.Count; i11++)
                            {
                                if (dtgrd.Rows[i11][2] != System.DBNull.Value)
                                {
                                    totaldose1 = totaldose1 + double.Parse(dtgrd.Rows[i11][2].ToString());
                                }
                                

                            }

                            gdview.DataSource = dtgrd;
                            gdview.DataBind();

                            gdview.FooterRow.Cells[0].Text = "Total";
                            // Only the quantity column is totalled; the ULB and dumpsite footer
                            // cells stay blank apart from the label.
                            gdview.FooterRow.Cells[2].Text = totaldose1.ToString();
                           
                            gdview.FooterRow.BackColor = System.Drawing.ColorTranslator.FromHtml("#ff9999");
                            gvrow.BackColor = System.Drawing.ColorTranslator.FromHtml("#3AC0F2");
                            gdview.HeaderRow.Parent.Controls.AddAt(0, gvrow);
                            gdview.HeaderRow.Visible = false;
                            gdview.FooterRow.Visible = true;

                            Panel1.Controls.Add(gdview);

                        }
                    }
                    else if (viewoption == "5")
                    {

                        // Option 5: today's disposal entries, per entry, with the same IST date
                        // string as option 4.
                        TimeZoneInfo istTimeZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                        // Convert UTC time to IST time
                        string strcurdt = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, istTimeZone).ToString("yyyy-MM-dd");
                        DataTable dtgrd = null;
                        if (Session["role"].ToString() == "Administrator" || Session["role"].ToString() == "BRIVELOR Administrator")
                        {
                            // The sixth column adds the three disposal figures per row in SQL. A
                            // NULL in any of them makes that row's total NULL, and the footer loop
                            // then leaves it out.
                            dtgrd = objDataTransaction.SelectDataTable("SELECT ulb_name,dumpsite_name,qnty_disposd_ontheday_rdf,qnty_disposd_ontheday_inert,qnty_disposd_ontheday_goodearth,qnty_disposd_ontheday_rdf+qnty_disposd_ontheday_inert+qnty_disposd_ontheday_goodearth  FROM scaleup_plan_legacywst_dtl where date_ref_challan='" + strcurdt + "' order by ulb_name,dumpsite_name");
                        }
                        else
                        {
                            dtgrd = objDataTransaction.SelectDataTable("SELECT ulb_name,dumpsite_name,qnty_disposd_ontheday_rdf,qnty_disposd_ontheday_inert,qnty_disposd_ontheday_goodearth,qnty_disposd_ontheday_rdf+qnty_disposd_ontheday_inert+qnty_disposd_ontheday_goodearth  FROM scaleup_plan_legacywst_dtl where date_ref_challan='" + strcurdt + "' and ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString()) + "' order by ulb_name,dumpsite_name");
                            
                        }

                        if (dtgrd.Rows.Count > 0)
                        {
                            GridView gdview = new GridView();
                            GridViewRow gvrow = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Normal);
                           
                            TableHeaderCell cell = new TableHeaderCell();
                            cell.Text = "ULB";
                            gvrow.Controls.Add(cell);
                            cell = new TableHeaderCell();
                            cell.Text = "Dumpsite Name";
                            gvrow.Controls.Add(cell);

                            cell = new TableHeaderCell();
                            cell.Text = "RDF Quantity Disposed on Today (In MT)";
                            gvrow.Controls.Add(cell);

                            cell = new TableHeaderCell();
                            cell.Text = "Inert Quantity Disposed on Today (In MT)";
                            gvrow.Controls.Add(cell);

                            cell = new TableHeaderCell();
                            cell.Text = "Good Earth Quantity Disposed on Today (In MT)";
                            gvrow.Controls.Add(cell);

                            cell = new TableHeaderCell();
                            cell.Text = "Total Quantity Disposed on Today (In MT)";
                            gvrow.Controls.Add(cell);

                            double totaldose1 = 0;
                            double totaldose2 = 0;
                            double totaldose3 = 0;
                            double totaldose4 = 0;
                            int i11 = 0;

                            for (i11 = 0; i11 < dtgrd.Rows.Count; i11++)
                            {
                                if (dtgrd.Rows[i11][2] != System.DBNull.Value)
                                {
                                    totaldose1 = totaldose1 + double.Parse(dtgrd.Rows[i11][2].ToString());
                                }
                                if (dtgrd.Rows[i11][3] != System.DBNull.Value)
                                {
                                    totaldose2 = totaldose2 + double.Parse(dtgrd.Rows[i11][3].ToString());
                                }
                                if (dtgrd.Rows[i11][4] != System.DBNull.Value)
                                {
                                    totaldose3 = totaldose3 + double.Parse(dtgrd.Rows[i11][4].ToString());
                                }
                                if (dtgrd.Rows[i11][5] != System.DBNull.Value)
                                {
                                    // totaldose4 sums only the per-row combined figures, so a row
                                    // with a partial NULL counts in its non-null separate column
                                    // but not in this one.
                                    totaldose4 = totaldose4 + double.Parse(dtgrd.Rows[i11][5].ToString());
                                }

                            }

                            gdview.DataSource = dtgrd;
                            gdview.DataBind();

                            gdview.FooterRow.Cells[0].Text = "Total";
                            gdview.FooterRow.Cells[2].Text = totaldose1.ToString();
                            gdview.FooterRow.Cells[3].Text = totaldose2.ToString();
                            gdview.FooterRow.Cells[4].Text = totaldose3.ToString();
                            gdview.FooterRow.Cells[5].Text = totaldose4.ToString();

                            gdview.FooterRow.BackColor = System.Drawing.ColorTranslator.FromHtml("#ff9999");
                            gvrow.BackColor = System.Drawing.ColorTranslator.FromHtml("#3AC0F2");
                            gdview.HeaderRow.Parent.Controls.AddAt(0, gvrow);
                            gdview.HeaderRow.Visible = false;
                            gdview.FooterRow.Visible = true;

                            Panel1.Controls.Add(gdview);
                        }
                    }
                    else if (viewoption == "6")
                    {
                        // Option 6: like option 2 but limited to dumpsites whose master record has
                        // wk_completed equal to 'Yes'. The footer also shows how many such
                        // dumpsites there are.
                        DataTable dtgrd = null;
                        if (Session["role"].ToString() == "Administrator" || Session["role"].ToString() == "BRIVELOR Administrator")
                        {
                            // The filter compares with the exact text 'Yes'; how strictly it
                            // matches depends on the column's collation.
                            dtgrd = objDataTransaction.SelectDataTable("select ulb_name,dumpsite_name,qntyprocdtilldt from scaleup_plan_legacywst_master where wk_completed='Yes' order by ulb_name,dumpsite_name");
                        }
                        else
                        {
                            dtgrd = objDataTransaction.SelectDataTable("select ulb_name,dumpsite_name,qntyprocdtilldt from scaleup_plan_legacywst_master where wk_completed='Yes' and ulb_name='"+MySqlHelper.EscapeString(Session["name"].ToString())+"' order by ulb_name,dumpsite_name");
                            
                        }

                        GridView gdview = new GridView();
                        GridViewRow gvrow = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Normal);
                        TableHeaderCell cell = new TableHeaderCell();
                        cell.Text = "ULB";
                        gvrow.Controls.Add(cell);
                        cell = new TableHeaderCell();
                        cell.Text = "Dumpsite Name";
                        gvrow.Controls.Add(cell);
                        cell = new TableHeaderCell();
                        cell.Text = "Total Quantity processed till date (In MT)";
                        gvrow.Controls.Add(cell);


                        if (dtgrd.Rows.Count > 0)
                        {
                            double totaldose1 = 0;
                            double totaldose = 0;
                            DataTable dtcwcwisereport = new DataTable();
                            dtcwcwisereport.Columns.Add("ulb", typeof(string));
                            dtcwcwisereport.Columns.Add("dumpsite", typeof(string));

                            dtcwcwisereport.Columns.Add("totqntyprocd", typeof(string));
                            int intulb = 0;
                            for (intulb = 0; intulb < dtgrd.Rows.Count; intulb++)
                            {
                                // Same per-dumpsite aggregate as option 2. It adds that dumpsite's
                                // daily processed quantity to the master figure and always returns
                                // one row.
                                DataTable dt = objDataTransaction.SelectDataTable("select ulb_name,dumpsite_name,sum(qnty_prcd_ontheday_inert) from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(dtgrd.Rows[intulb][0].ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtgrd.Rows[intulb][1].ToString()) + "'");
                                if (dt.Rows.Count > 0)
                                {
                                    totaldose = 0;
                                    if (dtgrd.Rows[intulb][2] != System.DBNull.Value)
                                    {
                                        totaldose = double.Parse(dtgrd.Rows[intulb][2].ToString());
                                    }
                                    else
                                    {
                                        totaldose = 0;
                                    }
                                    if (dt.Rows[0][2] != System.DBNull.Value)
                                    {
                                        totaldose = totaldose + double.Parse(dt.Rows[0][2].ToString());
                                    }
                                    else
                                    {
                                        totaldose = totaldose + 0;
                                    }
                                    dtcwcwisereport.Rows.Add(dtgrd.Rows[intulb][0].ToString(), dtgrd.Rows[intulb][1].ToString(), totaldose.ToString());
                                }
                                totaldose1 = totaldose1 + totaldose;
                            }

                            gdview.DataSource = dtcwcwisereport;
                            gdview.DataBind();

                            gdview.FooterRow.Cells[0].Text = "Total";
                            // The dumpsite column of the footer shows the count of completed
                            // dumpsites. Example: three rows with wk_completed = 'Yes' show 3.
                            gdview.FooterRow.Cells[1].Text = dtgrd.Rows.Count.ToString();
                            gdview.FooterRow.Cells[2].Text = totaldose1.ToString();
                            gdview.FooterRow.BackColor = System.Drawing.ColorTranslator.FromHtml("#ff9999");
                            gvrow.BackColor = System.Drawing.ColorTranslator.FromHtml("#3AC0F2");
                            gdview.HeaderRow.Parent.Controls.AddAt(0, gvrow);
                            gdview.HeaderRow.Visible = false;
                            gdview.FooterRow.Visible = true;



                            // The grid is added only after the header and footer are done, so an
                            // exception above leaves Panel1 without this grid.
                            Panel1.Controls.Add(gdview);

                        }
                    }
            }//try close
            catch (Exception ex)
            { 
            
            }



        }
    }
}
