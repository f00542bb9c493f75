/*
 * Shows a dashboard for one entry of ulb_master. On the first request it fills a drop-down with
 * ulb names, and for most users it pins that drop-down to the row whose name matches the session
 * name. When the show button is clicked, the page sums columns of scaleup_plan_legacywst_master
 * and scaleup_plan_legacywst_dtl for the chosen name, writes the results into six link-button
 * tiles and reveals the panel. A session "name" value is required on every request, and logout
 * removes it. The helpers reorder slash-separated date text and double quote characters for SQL
 * literals.
 */
#region Namepsace
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using System.Web.UI.DataVisualization.Charting;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
#endregion
namespace sybevan
{
    public partial class dashboardulb : System.Web.UI.Page
    {

        #region DECLARATION
        
        public string strCurVaccin = "";
        public string strCurCode = "";
      
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;

        DataTable dtGrandtot;
        DataTable dtGrandtot2;
        DataTable dtGrandtot3;
        DataTable dtULBtot;

        #region DATABASECONNECTION
        /// <summary>
        /// One connection helper per page instance; Page_Load calls createDbConnections on it
        /// before any method here runs a query.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        #endregion
        int intFlag = 0;
        #endregion

        #region PAGE_LOAD

        protected void Page_Load(object sender, EventArgs e)
        {

            // A missing name means no login; Redirect with true ends the response, so the ToString
            // call on the session name below is never reached with null.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }

            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();

            // The list is filled and locked only on the first request, so a postback such as the
            // show click keeps the user's selection.
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;
                clsContant.intTempSlNo = 1;
                LoadULB();
                LockControls();
                pnlulbdashboard.Visible = false;

                //ADMINISTRATOR
                if (Session["role"].ToString() == "Administrator")
                {

                }
                //CVC
                if (Session["role"].ToString() == "CVC")
                {
                }
                //ULBUPHC
                if (Session["role"].ToString() == "ULBUPHC")
                {
                }
                //ULB
                if (Session["role"].ToString() == "ULB")
                {

                }

                //CVC DIST 
                if (Session["role"].ToString() == "CVCDISTRICT")
                {

                }
                //BRIVELOR || BRIVELOR ADMINISTRATOR
                if (Session["role"].ToString() == "BRIVELOR" || Session["role"].ToString() == "BRIVELOR Administrator")
                {
                    // Of all the role checks, only these two roles change anything: they hide the
                    // eleven dd controls.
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

            }
        }
        #endregion
        #region LOAD ULB TYPE
        private void LoadULB()
        {
            try
            {
                // Rows are sorted by name; each list item shows ulb_name as text and carries
                // ulb_code as value.
                DataTable dtUlbtye = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> li = new List<ListItem>();
                // With no rows the old items are not cleared and the selection is not reset.
                if (dtUlbtye.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int counter = 0; counter < dtUlbtye.Rows.Count; ++counter)
                    {

                        li.Add(new ListItem(dtUlbtye.Rows[counter]["ulb_name"].ToString(), dtUlbtye.Rows[counter]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(li.ToArray());
                    // The first name is selected by default; LockControls may replace that
                    // selection right after.
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception e)
            {
                clsLogWriter.writeEx(e, this);
            }
        }

        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                // The test is on the session name, not the role, so only users named exactly as
                // one of these two strings keep the list open and unlocked.
                if(Session["name"].ToString() == "Administrator" ||  Session["name"].ToString() == "BRIVELOR Administrator")
                {
                    return;
                }
                // This looks for the ulb_master row whose name equals the logged-in name. If there
                // is no match, the drop-down stays enabled with its first item selected.
                DataTable ds = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "'");
                if (ds.Rows.Count > 0)
                {

                    //PROJECT
                    ListItem itm = ddlULB.Items.FindByText(ds.Rows[0]["ulb_name"].ToString().Trim());
                    // FindByText matches the whole item text; if nothing matches, the current
                    // selection is kept but the list is still disabled below.
                    if (itm != null)
                    {
                        ddlULB.ClearSelection();
                        itm.Selected = true;
                    }

                    ddlULB.Enabled = false;
                }





            }
            catch (Exception e)
            {
                clsLogWriter.writeEx(e, this);
            }
        }

        #endregion
        #region CONTROL EVENTS
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                System.Web.Security.FormsAuthentication.SignOut();
                // Clearing these keys and abandoning the session makes the null check in Page_Load
                // send any later request back to the login page.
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
                
                // Passing false lets the request finish normally instead of aborting the thread.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        #endregion
        #region FUNCTIONS
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                // Reads fixed character positions: for text shaped AA/BB/CCCC it returns
                // CCCC/BB/AA. Text shorter than ten characters throws, is logged, and the input
                // comes back unchanged.
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                return strValue;
            }
        }
        protected string LocalDateTime(Object strDateTime)
        {
            // A null argument throws here, before the try block can catch it.
            string strReturn = strDateTime.ToString();
            try
            {
                // For "1/2/YYYY hh:mm" the parts become "01", "02" and "YYYY" (only four
                // characters of the third part are kept, which drops the time), and the result
                // swaps the first two parts: "02/01/YYYY".
                string[] strParts = (strReturn).Split(new char[] { '/' });

                if (strParts[0].Length == 1)
                {
                    strParts[0] = "0" + strParts[0];
                }
                if (strParts[1].Length == 1)
                {
                    strParts[1] = "0" + strParts[1];
                }
                strParts[2] = strParts[2].Substring(0, 4);

                strReturn = strParts[1] + "/" + strParts[0] + "/" + strParts[2];

                return strReturn;
            }
            catch (Exception ex)
            {
                // Text with fewer than three parts, or a third part shorter than four characters,
                // is returned exactly as it was given.
                return strReturn;
            }
        }

        protected string DatabaseDateTime(Object strDateTime)
        {
            string strReturn = strDateTime.ToString();
            try
            {
                string[] strParts = (strReturn).Split(new char[] { '/' });

                if (strParts[0].Length == 1)
                {
                    strParts[0] = "0" + strParts[0];
                }
                if (strParts[1].Length == 1)
                {
                    strParts[1] = "0" + strParts[1];
                }

                strParts[2] = strParts[2].Substring(0, 4);

                // Uses the same padding as LocalDateTime but keeps the order third-first-second
                // with dashes, so "1/2/YYYY" becomes "YYYY-01-02".
                strReturn = strParts[2] + "-" + strParts[0] + "-" + strParts[1];

                return strReturn;
            }
            catch (Exception ex)
            {
                return strReturn;
            }
        }

        private static string EscapeSql(string strValue)
        {
            if (strValue == null)
            {
                return strValue;
            }
            // Doubles each backslash and each single quote, so a'b becomes a''b. Null is returned
            // as null.
            return strValue.Replace("\\", "\\\\").Replace("'", "''");
        }

   
        #endregion

        #region dashboardulb Data
        protected void btnShow_Click(object sender, EventArgs e)
        {
            try
            {
                // The tiles are filled before the panel is shown. If PopulateDashBoard stops
                // early, the panel still appears with whatever the tiles hold.
                PopulateDashBoard();
                pnlulbdashboard.Visible = true;
            }
            catch(Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        private void PopulateDashBoard()
        {
            int iType = 0;
            try
            {
                iType = 2;
                // Every tile starts from 0, so nothing of the previously shown body stays.
                LinkButton1.Text = LinkButton2.Text = LinkButton3.Text = LinkButton4.Text = LinkButton5.Text = LinkButton6.Text = "0";

                // SelectedItem.ToString gives the item's text, so every query filters by ulb_name
                // rather than by the ulb_code value.
                dtGrandtot = objDataTransaction.SelectDataTable("select ulb_name,sum(estm_qnty_tobe_processed),sum(estm_qnty_tobe_processed_perday),sum(trgywklyrdfdisposal),sum(qntyprocdtilldt) from scaleup_plan_legacywst_master where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString()) + "'");
                dtGrandtot2 = objDataTransaction.SelectDataTable("select ulb_name, sum(qnty_prcd_ontheday_inert),sum(qnty_disposd_ontheday_inert),sum(qnty_disposd_ontheday_goodearth), sum(qnty_disposd_ontheday_rdf) from scaleup_plan_legacywst_dtl where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString()) + "'");
                // Counts the master rows of the chosen name whose wk_completed is exactly 'Yes';
                // this count goes to LinkButton4.
                dtGrandtot3 = objDataTransaction.SelectDataTable("select count(*) from scaleup_plan_legacywst_master where wk_completed='Yes' and ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString()) + "'");
                double trgywklyrdfdisposalsum = 0, totalrdfrecproductionsofar = 0, totalrdfdisposalsofsofar = 0;
                #region GRANDTOTAL 1
                // When no row matches, its SUMs are NULL and count as 0.
                if (dtGrandtot.Rows.Count > 0)
                {
                    if (dtGrandtot2.Rows.Count > 0)
                    {
                        if (iType == 1)
                        {
                            LinkButton1.Text = dtGrandtot.Rows[0][0].ToString();
                            LinkButton2.Text = (double.Parse(dtGrandtot.Rows[0][3].ToString()) + double.Parse(dtGrandtot2.Rows[0][0].ToString())).ToString();
                            LinkButton3.Text = (double.Parse(dtGrandtot2.Rows[0][1].ToString()) + double.Parse(dtGrandtot2.Rows[0][2].ToString()) +  double.Parse(dtGrandtot2.Rows[0][3].ToString())).ToString();
                        }
                        else if (iType == 2)
                        {
                            // LinkButton1 shows the summed estm_qnty_tobe_processed exactly as the
                            // database returns it.
                            LinkButton1.Text = dtGrandtot.Rows[0][1].ToString();
                            // Adds the master's summed qntyprocdtilldt to the detail's summed
                            // inert processed quantity; for example, 100 and 20 give 120. A NULL
                            // on either side adds 0.
                            LinkButton2.Text = ((dtGrandtot.Rows[0][4] != DBNull.Value ? double.Parse(dtGrandtot.Rows[0][4].ToString()) : 0) + (dtGrandtot2.Rows[0][1] != DBNull.Value ? double.Parse(dtGrandtot2.Rows[0][1].ToString()) : 0)).ToString();
                            // Adds the three summed disposal columns of the detail table (inert,
                            // goodearth, rdf); for example, 5, 3 and NULL give 8.
                            LinkButton3.Text = ((dtGrandtot2.Rows[0][2] != DBNull.Value ? double.Parse(dtGrandtot2.Rows[0][2].ToString()) : 0) + (dtGrandtot2.Rows[0][3] != DBNull.Value ? double.Parse(dtGrandtot2.Rows[0][3].ToString()) : 0) +  (dtGrandtot2.Rows[0][4] != DBNull.Value ? double.Parse(dtGrandtot2.Rows[0][4].ToString()) : 0)).ToString();
                        }
                    }
               }
                #endregion

                #region LINKBUTTON COMPLTD
                if (dtGrandtot3.Rows.Count > 0)
                {
                    LinkButton4.Text = dtGrandtot3.Rows[0][0].ToString();
                }
                #endregion
                #region GRANDTOTAL 2  || TODAY
                // "India Standard Time" is a Windows time-zone id. Today's date is taken in that
                // zone, so near midnight UTC it can differ from the server's own date.
                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                string strAuditTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd");
                // date_ref_challan is compared as text to the yyyy-MM-dd string, so only rows
                // stored in that exact form for today match.
                dtULBtot = objDataTransaction.SelectDataTable("SELECT * FROM scaleup_plan_legacywst_dtl where date_ref_challan='" + strAuditTime + "' and ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString()) + "'");
                double inerttodayTotal = 0;
                double totalRDFTotalperday = 0;
                // Unlike the totals above, these figures come from reading every row of today's
                // details and adding them in code.
                if (dtULBtot.Rows.Count > 0)
                {
                    for (int i = 0; i < dtULBtot.Rows.Count; i++)
                    {
                        if (dtULBtot.Rows[i]["qnty_prcd_ontheday_inert"] != DBNull.Value)
                        {
                            inerttodayTotal = inerttodayTotal + double.Parse(dtULBtot.Rows[i]["qnty_prcd_ontheday_inert"].ToString());
                        }
                        if (dtULBtot.Rows[i]["qnty_disposd_ontheday_inert"] != DBNull.Value)
                        {
                            // Although the variable is named for RDF, it collects all three
                            // disposal columns (inert, goodearth and rdf), matching the meaning of
                            // LinkButton3 but only for today.
                            totalRDFTotalperday = totalRDFTotalperday + double.Parse(dtULBtot.Rows[i]["qnty_disposd_ontheday_inert"].ToString());
                        }
                        if (dtULBtot.Rows[i]["qnty_disposd_ontheday_goodearth"] != DBNull.Value)
                        {
                            totalRDFTotalperday = totalRDFTotalperday + double.Parse(dtULBtot.Rows[i]["qnty_disposd_ontheday_goodearth"].ToString());
                        }
                        if (dtULBtot.Rows[i]["qnty_disposd_ontheday_rdf"] != DBNull.Value)
                        {
                            totalRDFTotalperday = totalRDFTotalperday + double.Parse(dtULBtot.Rows[i]["qnty_disposd_ontheday_rdf"].ToString());
                        }
                        // The labels are written only inside the loop. With no rows for today,
                        // they keep the 0 set above.
                        LinkButton5.Text = inerttodayTotal.ToString();
                        // Because these lines run on every pass, the value left after the last row
                        // is the full total for the day.
                        LinkButton6.Text = totalRDFTotalperday.ToString();
                    }
                }
              #endregion
            }
            catch (Exception ex)
            {

            }
        }

        protected void lnkbtnCloseDashboard_Click(object sender, EventArgs e)
        {
            // Only the panel is hidden; the tile texts stay until the next show click resets them.
            pnlulbdashboard.Visible = false;
        }
        #endregion
    }
}
