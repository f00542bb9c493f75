/*
 * Code-behind for a dashboard page that shows waste-processing totals taken from two
 * scaleup_plan_legacywst tables. Page_Load sends users with no session name to the login page,
 * opens the database connections and, on the first request only, fills the figures and hides menus
 * by role. PopulateDashBoard runs grand-total queries and today's-entry queries through the shared
 * objDataTransaction, and writes the results into LinkButton1 to LinkButton6. The session role
 * decides whether the figures cover all records or only rows whose ulb_name equals the session
 * name. The last three methods turn slash-separated date strings into other layouts.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MySql.Data.MySqlClient;

namespace sybevan
{
    public partial class dashboard : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";

        private int intFlag = 0;

        /// <summary>
        /// One instance per page object; createDbConnections must run in Page_Load before
        /// PopulateDashBoard issues any SelectDataTable call.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        /// <summary>
        /// Result tables kept as fields so that the query step and the label-filling step below can
        /// share them.
        /// </summary>
        DataTable dtGrandtot;
        DataTable dtGrandtot2;
        DataTable dtGrandtot3;
        DataTable dtULBtot;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["name"] == null)
                Response.Redirect("~/Account/Login.aspx");

            // Runs on every request, postbacks included, so the event handlers also find the
            // connections ready.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();            
            if (!IsPostBack)
            {
                HttpContext context  = HttpContext.Current;
                // Reset only on the first load, not on postbacks.
                clsContant.intTempSlNo = 1;

                PopulateDashBoard();

                // Roles with empty branches keep every menu as the markup declares it.
                if (Session["role"].ToString() == "Administrator")
                {
                }
                else if (Session["role"].ToString() == "BRIVELOR" || Session["role"].ToString() == "BRIVELOR Administrator")
                {
                    // Only dd1 to dd11 are hidden for the BRIVELOR roles; dd12 and the other menus
                    // stay visible.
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
                else if (Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB")
                {
                }
                else if (Session["role"].ToString() == "CVCDISTRICT")
                {
                }


            }
        }

        /// <summary>
        /// Fills LinkButton1 to LinkButton6 from grand totals and from today's rows; intLevel
        /// records whether the queries are global (1) or limited to one ulb_name (2).
        /// </summary>
        private void PopulateDashBoard()
        {
            int intLevel = 0;
            try
            {
                if (Session["role"].ToString() == "Administrator" || Session["role"].ToString() == "BRIVELOR Administrator")
                {
                    lnkbtnULBDashboard.Visible = true;
                    intLevel = 1;
                    // Level 1 covers both administrator roles and sums over every row, so result
                    // columns start at index 0.
                    dtGrandtot = objDataTransaction.SelectDataTable("select sum(estm_qnty_tobe_processed),sum(estm_qnty_tobe_processed_perday),sum(trgywklyrdfdisposal),sum(qntyprocdtilldt) from scaleup_plan_legacywst_master");
                    dtGrandtot2 = objDataTransaction.SelectDataTable("select sum(qnty_prcd_ontheday_inert),sum(qnty_disposd_ontheday_inert),sum(qnty_disposd_ontheday_goodearth), sum(qnty_disposd_ontheday_rdf) from scaleup_plan_legacywst_dtl");                    
                    dtGrandtot3 = objDataTransaction.SelectDataTable("select count(*) from scaleup_plan_legacywst_master where wk_completed='Yes'");
                }
                else
                {
                    lnkbtnULBDashboard.Visible = false; 
                    intLevel = 2;
                    // Level 2 selects ulb_name as an extra first column, so every sum sits one
                    // index later than at level 1, which the reads below account for.
                    dtGrandtot = objDataTransaction.SelectDataTable("select ulb_name,sum(estm_qnty_tobe_processed),sum(estm_qnty_tobe_processed_perday),sum(trgywklyrdfdisposal),sum(qntyprocdtilldt) from scaleup_plan_legacywst_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString()) + "'");
                    dtGrandtot2 = objDataTransaction.SelectDataTable("select ulb_name, sum(qnty_prcd_ontheday_inert),sum(qnty_disposd_ontheday_inert),sum(qnty_disposd_ontheday_goodearth), sum(qnty_disposd_ontheday_rdf) from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString()) + "'");
                    dtGrandtot3 = objDataTransaction.SelectDataTable("select count(*) from scaleup_plan_legacywst_master where wk_completed='Yes' and ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString()) + "'");
                }                
                double Totestmdone = 0;
                double Trgexpdone = 0;
                double Totqtydone = 0;

                // An aggregate without GROUP BY returns one row, so these checks pass even when no
                // record matches. A NULL sum then counts as 0.
                if (dtGrandtot.Rows.Count > 0)
                {
                    if (dtGrandtot2.Rows.Count > 0)
                    {
                        if (intLevel == 1)
                        {
                            // Estimated quantity to be processed, shown as returned; a NULL sum
                            // shows as an empty string.
                            LinkButton1.Text = dtGrandtot.Rows[0][0].ToString();
                            // Processed so far = master qntyprocdtilldt + detail
                            // qnty_prcd_ontheday_inert; e.g. 120 and 30 give 150.
                            LinkButton2.Text = ((dtGrandtot.Rows[0][3] != DBNull.Value ? double.Parse(dtGrandtot.Rows[0][3].ToString()) : 0) + (dtGrandtot2.Rows[0][0] != DBNull.Value ? double.Parse(dtGrandtot2.Rows[0][0].ToString()) : 0)).ToString();
                            // Disposed total = inert + good earth + RDF disposal sums; e.g. 10, 5
                            // and 2 give 17.
                            LinkButton3.Text = ((dtGrandtot2.Rows[0][1] != DBNull.Value ? double.Parse(dtGrandtot2.Rows[0][1].ToString()) : 0) + (dtGrandtot2.Rows[0][2] != DBNull.Value ? double.Parse(dtGrandtot2.Rows[0][2].ToString()) : 0) + (dtGrandtot2.Rows[0][3] != DBNull.Value ? double.Parse(dtGrandtot2.Rows[0][3].ToString()) : 0)).ToString();
                        }
                        else if (intLevel == 2)
                        {
                            LinkButton1.Text = dtGrandtot.Rows[0][1].ToString();
                            LinkButton2.Text = ((dtGrandtot.Rows[0][4] != DBNull.Value ? double.Parse(dtGrandtot.Rows[0][4].ToString()) : 0) + (dtGrandtot2.Rows[0][1] != DBNull.Value ? double.Parse(dtGrandtot2.Rows[0][1].ToString()) : 0)).ToString();
                            LinkButton3.Text = ((dtGrandtot2.Rows[0][2] != DBNull.Value ? double.Parse(dtGrandtot2.Rows[0][2].ToString()) : 0) + (dtGrandtot2.Rows[0][3] != DBNull.Value ? double.Parse(dtGrandtot2.Rows[0][3].ToString()) : 0) + (dtGrandtot2.Rows[0][4] != DBNull.Value ? double.Parse(dtGrandtot2.Rows[0][4].ToString()) : 0)).ToString();
                        }
                    }
                }

                if (dtGrandtot3.Rows.Count > 0)
                {
                    // Number of master rows with wk_completed equal to 'Yes'; COUNT never returns
                    // NULL, so this is 0 when none match.
                    LinkButton4.Text = dtGrandtot3.Rows[0][0].ToString();
                }

                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // Today's date in India Standard Time, formatted as yyyy-MM-dd so that it can be
                // compared as text with date_ref_challan.
                string Itime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd");





                if (Session["role"].ToString() == "Administrator" || Session["role"].ToString() == "BRIVELOR Administrator")
                {
                    dtULBtot = objDataTransaction.SelectDataTable("SELECT * FROM scaleup_plan_legacywst_dtl where date_ref_challan='" + Itime + "'");
                }
                else
                {
                    dtULBtot = objDataTransaction.SelectDataTable("SELECT * FROM scaleup_plan_legacywst_dtl where date_ref_challan='" + Itime + "' and ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString()) + "'");
                }
                double TotValqtydone = 0;
                double TotValsqftdone = 0;
                // With no rows for today, LinkButton5 and LinkButton6 keep the text they already
                // have.
                if (dtULBtot.Rows.Count > 0)
                {
                    for (int i = 0; i < dtULBtot.Rows.Count; ++i)
                    {
                        if (dtULBtot.Rows[i]["qnty_prcd_ontheday_inert"] != DBNull.Value)
                        {
                            // Processed-today total uses only the inert processing column, and
                            // NULL cells are skipped.
                            TotValqtydone = TotValqtydone + double.Parse(dtULBtot.Rows[i]["qnty_prcd_ontheday_inert"].ToString());
                        }
                        if (dtULBtot.Rows[i]["qnty_disposd_ontheday_inert"] != DBNull.Value)
                        {
                            // Disposed-today total adds the inert, good earth and RDF columns of
                            // each row.
                            TotValsqftdone = TotValsqftdone + double.Parse(dtULBtot.Rows[i]["qnty_disposd_ontheday_inert"].ToString());
                        }
                        if (dtULBtot.Rows[i]["qnty_disposd_ontheday_goodearth"] != DBNull.Value)
                        {
                            TotValsqftdone = TotValsqftdone + double.Parse(dtULBtot.Rows[i]["qnty_disposd_ontheday_goodearth"].ToString());
                        }
                        if (dtULBtot.Rows[i]["qnty_disposd_ontheday_rdf"] != DBNull.Value)
                        {
                            TotValsqftdone = TotValsqftdone + double.Parse(dtULBtot.Rows[i]["qnty_disposd_ontheday_rdf"].ToString());
                        }

                        // Set on every pass, so after the loop the labels hold the totals over all
                        // of today's rows.
                        LinkButton5.Text = TotValqtydone.ToString();
                        LinkButton6.Text = TotValsqftdone.ToString();
                    }
                }


            }
            catch (Exception ex)
            { }

        }
      


        /// <summary>
        /// Clears the three session keys, ends the session and forms sign-in, then returns to the
        /// login page.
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
                Response.Redirect("~/Account/Login.aspx");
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
                // Passing false lets the current response finish instead of ending it at this
                // point.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }


        //Function to convert the  DD/MM/YYYY Date Value to YYYY/MM/DD
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                // Takes fixed positions, so the input must be ten characters with two-digit day
                // and month: "ab/cd/efgh" becomes "efgh/cd/ab". Shorter input throws, and the
                // input is then returned unchanged.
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
        /// Swaps the first two slash-separated parts and pads each to two digits: "3/7/" plus a
        /// year and time gives "07/03/" plus the four-digit year.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strReturn = strDateTime.ToString();
            try
            {
                string[] objDate;
                objDate = strReturn.Split('/');

                if (objDate[0].Length == 1)
                    objDate[0] = "0" + objDate[0];

                if (objDate[1].Length == 1)
                    objDate[1] = "0" + objDate[1];

                // Keeps only the first four characters of the third part, which drops any time
                // that follows the year.
                objDate[2] = objDate[2].Substring(0, 4);  //Year

                strReturn = objDate[1] + '/' + objDate[0] + '/' + objDate[2];

                return strReturn;
            }
            catch (Exception ex)
            {
                // Input with fewer than three parts, or a third part shorter than four characters,
                // is returned exactly as it came in.
                return strReturn;
            }
        }

        /// <summary>
        /// Reorders slash-separated parts into year-first-second with dashes, keeping the first two
        /// parts in their input order: "3/7/" plus a year gives the year, then "-03-07".
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strReturn = strDateTime.ToString();
            try
            {
                string[] objDate;
                objDate = strReturn.Split('/');

                if (objDate[0].Length == 1)
                    objDate[0] = "0" + objDate[0];

                if (objDate[1].Length == 1)
                    objDate[1] = "0" + objDate[1];

                objDate[2] = objDate[2].Substring(0, 4); //Year
                // Padding each part to two digits above keeps the result in a fixed year-xx-xx
                // layout.
                strReturn = objDate[2] + '-' + objDate[0] + '-' + objDate[1];

                return strReturn;
            }
            catch (Exception ex)
            {
                return strReturn;
            }
        }

    }
}
