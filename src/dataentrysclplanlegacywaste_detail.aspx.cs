/*
 * Runs a Web Forms page that records daily legacy-waste processing and disposal figures for a ULB
 * and dumpsite as rows in scaleup_plan_legacywst_dtl. On first load the page fills the ULB list,
 * may pin the ULB to the signed-in user, fills that ULB's dumpsites, resets the inputs and copies
 * the dumpsite's estimated quantities from scaleup_plan_legacywst_master. That order matters
 * because each step reads the selection the previous one set. Changing the ULB or dumpsite repeats
 * the later steps. Saving refuses a second row for the same ULB, dumpsite and challan date. It
 * then assigns the next zero-padded serial number under a process-wide lock and inserts the row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using MySql.Data.MySqlClient;

namespace sybevan
{
    public partial class dataentrysclplanlegacywaste_detail : System.Web.UI.Page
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
        /// One helper per page instance. Page_Load calls createDbConnections on every request
        /// before any query runs through it.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Static, so one lock object is shared by every request this application process serves.
        /// It keeps the read-max-then-insert in btnSave_Click from handing two concurrent saves the
        /// same serial number.
        /// </summary>
        private static readonly object objSlnoLock = new object();


		/// <summary>
		/// Page_Load function 
		/// -- Load the data entry form
		/// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (Session["name"] == null)
            {
                // Redirecting with endResponse true stops the request here, so the Session["name"]
                // reads below never run for an anonymous session.
                Response.Redirect("~/Account/Login.aspx", true);
            }
            objDataTransaction.createDbConnections();       
            lblUser.Text = Session["name"].ToString();
            // The list fills and defaults below run on the first GET only. On postbacks the
            // controls keep their items and entries through view state.
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;
                clsContant.intTempSlNo = 1;

                // The order of these calls is required. LockControls selects among the items
                // LoadULB added, LoadDumpsites queries by the ULB then selected, and LoadData
                // reads both selections.
                LoadULB();
              
                LockControls();
                LoadDumpsites();
                SetZero();
                LoadData();



                if (Session["role"].ToString() == "Administrator")
                {

                }
                else if (Session["role"].ToString() == "BRIVELOR" || Session["role"].ToString() == "BRIVELOR Administrator")
                {


                    // For BRIVELOR roles these menu sections are hidden. The other roles keep the
                    // full menu.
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



        /// <summary>
		/// loadULB function 
		/// -- Display ULB values
		/// </summary>
        private void LoadULB()
        {
            try
            {

                DataTable dtUserDetails
               = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");


                List<ListItem> lst = new List<ListItem>();

                // The list is cleared and refilled only when rows come back, so an empty
                // ulb_master leaves the existing items untouched. Item text is ulb_name and item
                // value is ulb_code; btnSave_Click stores both.
                if (dtUserDetails.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();

                    for (int i = 0; i < dtUserDetails.Rows.Count; i++)
                    {
                        lst.Add(new ListItem(dtUserDetails.Rows[i]["ulb_name"].ToString(), dtUserDetails.Rows[i]["ulb_code"].ToString()));

                    }
                    ddlULB.Items.AddRange(lst.ToArray());
                    ddlULB.SelectedIndex = 0;
                }

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }




        /// <summary>
		/// LockControls function 
		/// -- Lock ULB and Dumpsite controls
		/// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;

                // Users whose name matches one of these values keep the ULB list enabled with its
                // first entry selected, and the dumpsite fill below is skipped.
                if (Session["name"].ToString() == "Administrator" || Session["name"].ToString() == "BRIVELOR Administrator")
                {
                    return;
                }

                // The signed-in user's name is matched against ulb_name. When a ULB row with that
                // name exists, it is selected and the list is locked so the user can only enter
                // data for that ULB.
                DataTable dtblContents = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "'");
                if (dtblContents.Rows.Count > 0)
                {

                    ListItem foundO = ddlULB.Items.FindByText(dtblContents.Rows[0]["ulb_name"].ToString().Trim());
                    if (foundO != null)
                    {
                        ddlULB.ClearSelection();
                        foundO.Selected = true;
                    }
                    ddlULB.Enabled = false;
                }




                // This fill uses the dumpsite name as the item value. Page_Load calls
                // LoadDumpsites right after this, which clears the list and refills it for the
                // selected ULB with slno values.
                DataTable dtUserDetails
               = objDataTransaction.SelectDataTable("select distinct dumpsite_name from scaleup_plan_legacywst_master where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "'");


                List<ListItem> lst = new List<ListItem>();

                if (dtUserDetails.Rows.Count > 0)
                {
                    ddlDumpSites.Items.Clear();

                    for (int i = 0; i < dtUserDetails.Rows.Count; i++)
                    {
                        lst.Add(new ListItem(dtUserDetails.Rows[i]["dumpsite_name"].ToString(), dtUserDetails.Rows[i]["dumpsite_name"].ToString()));

                    }
                    ddlDumpSites.Items.AddRange(lst.ToArray());
                    ddlDumpSites.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }


        /// <summary>
		/// SetZero function 
		/// -- Assign default value to date and textbox controls
		/// </summary>
        private void SetZero()
        {

            // The default challan date is today in India Standard Time, formatted dd/MM/yyyy,
            // whatever the server's own time zone.
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string strDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy");

            ddlDumpSites.SelectedIndex = 0;
            txtref_challan_no.Text = "";
            txtdate_ref_challan.Text = strDate;
            // Both estimates start at zero. LoadData overwrites them only when a master row exists
            // for the selected ULB and dumpsite.
            txtestm_qnty.Text = "0";
            txtestm_qnty_daily.Text = "0";

            txtqnty_prcd_ontheday_inert.Text = "0";
            txtqnty_prcd_ontheday_goodearth.Text = "0";
            txtqnty_prcd_ontheday_rdf.Text = "0";
            txtqnty_prcd_tilldate_inert.Text = "0";
            txtqnty_prcd_tilldate_goodearth.Text = "0";
            txtqnty_prcd_tilldate_rdf.Text = "0";
            txtqnty_disposd_ontheday_inert.Text = "0";
            txtqnty_disposd_ontheday_goodearth.Text = "0";
            txtqnty_disposd_ontheday_rdf.Text = "0";
            txtqnty_disposd_tilldate_inert.Text = "0";
            txtqnty_disposd_tilldate_goodearth.Text = "0";
            txtqnty_disposd_tilldate_rdf.Text = "0";

        }


		/// <summary>
		/// linkLogout_Click function 
		/// -- Abandon the Session
		/// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // Signing out of forms authentication alone would leave the session values. They
                // are cleared and the session abandoned so a reused session ID carries no user,
                // name or role.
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


		/// <summary>
		/// linkPreviousPage_Click function 
		/// -- Go to the previous page
		/// </summary>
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



		/// <summary>
		/// btnReport_Click function 
		/// </summary>
        protected void btnReport_Click(object sender, EventArgs e)
        {

        }

		/// <summary>
		/// ConvertDateValue_MM_DD_YYYY function 
		/// -- Convert date from dd/MM/yyyy to yyyy/MM/dd
		/// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {

                // The method reads fixed positions: characters 6–9 as the year, 3–4 as the month
                // and 0–1 as the day, and joins them year/month/day. Input shorter than ten
                // characters throws inside Substring; the error is logged and the input comes back
                // unchanged.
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
		/// LocalDateTime function 
		/// </summary>
        protected string LocalDateTime(object strDateTime)
        {

            string strDt = strDateTime.ToString();
            try
            {
                // The first two slash-separated fields are padded to two digits, and the third is
                // cut to its first four characters, which drops any trailing time part. The first
                // two fields are then swapped. Fewer than three fields, or a third field under
                // four characters, throws and returns the original text with no padding applied.
                string[] strTempx = strDt.Split('/');

                if (strTempx[0].Length == 1)
                {
                    strTempx[0] = "0" + strTempx[0];

                }
                if (strTempx[1].Length == 1)
                {
                    strTempx[1] = "0" + strTempx[1];

                }

                strTempx[2] = strTempx[2].Substring(0, 4);

                strDt = strTempx[1] + "/" + strTempx[0] + "/" + strTempx[2];



                return strDt;
            }
            catch (Exception)
            {
                return strDt;
            }



        }


		/// <summary>
		/// DatabaseDateTime function 
		/// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {

            string strDt = strDateTime.ToString();
            try
            {
                string[] strTempx = strDt.Split('/');

                if (strTempx[0].Length == 1)
                {
                    strTempx[0] = "0" + strTempx[0];

                }
                if (strTempx[1].Length == 1)
                {
                    strTempx[1] = "0" + strTempx[1];

                }

                strTempx[2] = strTempx[2].Substring(0, 4);

                // Same parsing as LocalDateTime, but the result is ordered as year-field0-field1
                // with dashes. For example, "3/7/2000 0:00:00" becomes "2000-03-07".
                strDt = strTempx[2] + "-" + strTempx[0] + "-" + strTempx[1];



                return strDt;
            }
            catch (Exception)
            {
                return strDt;
            }



        }

        private static string EscapeSql(string strValue)
        {
            // Null becomes an empty string. Any other value passes through
            // MySqlHelper.EscapeString, which escapes quotes and backslashes so it can sit inside
            // a single-quoted SQL literal.
            return strValue == null ? "" : MySqlHelper.EscapeString(strValue);
        }

		protected void btnSave_Click(object sender, EventArgs e)
		{
				try
				{
					// Duplicate test on ULB name, dumpsite name and challan date. The date goes
					// through the same clsContant.convDate_yyymmdd conversion as the insert, so
					// the stored value and the compared value match.
					string strQuery = "select * from scaleup_plan_legacywst_dtl where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim())  +
						"' and dumpsite_name='" + EscapeSql(ddlDumpSites.SelectedItem.ToString().Trim()) +
						"' and date_ref_challan='" + EscapeSql(clsContant.convDate_yyymmdd(txtdate_ref_challan.Text)) + "'";

					DataTable dtCellDtl = objDataTransaction.SelectDataTable(strQuery);

					if (dtCellDtl.Rows.Count > 0)
					{
						// Returning before the reset at the end of the method keeps the user's
						// entries on screen.
						ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record already exist')", true);
						return;
					}

					DataTable dtblContents = new DataTable();
					string slno = "";

					// Everything from reading the current maximum serial to finishing the insert
					// stays inside the lock. Releasing it earlier would let another save read the
					// same maximum.
					lock (objSlnoLock)
					{
					// The cast to UNSIGNED makes MAX compare slno numerically rather than as text.
					dtblContents = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM scaleup_plan_legacywst_dtl");
					if (dtblContents != null)
					{
						// On an empty table MAX returns NULL, which reads as "", so it is treated
						// as 0 and the first serial is 1.
						if (dtblContents.Rows[0]["totrec"].ToString() == "") dtblContents.Rows[0]["totrec"] = 0;
						slno = (int.Parse(dtblContents.Rows[0]["totrec"].ToString()) + 1).ToString();
						// Left-pads to ten characters. For example, a maximum of 41 gives "42",
						// then 8 zeros + "42" = "0000000042". An 11-digit serial would make the
						// Substring length negative and throw, and the catch reports the record as
						// not saved.
						slno = ("0000000000".Substring(0, ("0000000000".Length - slno.Length)) + slno);
					}

					TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
					string strDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");

					string strQueryInsert = "Insert into scaleup_plan_legacywst_dtl(slno,ulb_code,ulb_name,dumpsite_name,ref_challan_no,date_ref_challan,estm_qnty,estm_qnty_daily,qnty_prcd_ontheday_inert,qnty_prcd_ontheday_goodearth,qnty_prcd_ontheday_rdf,qnty_prcd_tilldate_inert,qnty_prcd_tilldate_goodearth,qnty_prcd_tilldate_rdf,qnty_disposd_ontheday_inert,qnty_disposd_ontheday_goodearth,qnty_disposd_ontheday_rdf,qnty_disposd_tilldate_inert,qnty_disposd_tilldate_goodearth,qnty_disposd_tilldate_rdf,ins_dt) values(";
					strQueryInsert += "'" + slno.Trim() + "',";
					// ulb_code comes from the item value set in LoadULB. ulb_name comes from the
					// visible text with apostrophes stripped before escaping.
					strQueryInsert += "'" + EscapeSql(ddlULB.SelectedValue.ToString().Trim()) + "',";
					strQueryInsert += "'" + EscapeSql(ddlULB.SelectedItem.ToString().Trim().Replace("'", "")) + "',";

					// Every optional column follows one rule. Empty text is inserted as SQL NULL;
					// any other text has apostrophes removed, is trimmed and escaped, then is
					// quoted. The dumpsite is stored by its name, not by the slno held as the item
					// value.
					strQueryInsert += ddlDumpSites.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + EscapeSql(ddlDumpSites.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
					strQueryInsert += txtref_challan_no.Text.Equals("") ? "NULL," : "'" + EscapeSql(txtref_challan_no.Text.Replace("'", "").Trim()) + "',";
					strQueryInsert += txtdate_ref_challan.Text.Equals("") ? "NULL," : "'" + EscapeSql(clsContant.convDate_yyymmdd(txtdate_ref_challan.Text)) + "',";
					strQueryInsert += txtestm_qnty.Text.Equals("") ? "NULL," : "'" + EscapeSql(txtestm_qnty.Text.Replace("'", "").Trim()) + "',";
					strQueryInsert += txtestm_qnty_daily.Text.Equals("") ? "NULL," : "'" + EscapeSql(txtestm_qnty_daily.Text.Replace("'", "").Trim()) + "',";

					strQueryInsert += txtqnty_prcd_ontheday_inert.Text.Equals("") ? "NULL," : "'" + EscapeSql(txtqnty_prcd_ontheday_inert.Text.Replace("'", "").Trim()) + "',";
					strQueryInsert += txtqnty_prcd_ontheday_goodearth.Text.Equals("") ? "NULL," : "'" + EscapeSql(txtqnty_prcd_ontheday_goodearth.Text.Replace("'", "").Trim()) + "',";
					strQueryInsert += txtqnty_prcd_ontheday_rdf.Text.Equals("") ? "NULL," : "'" + EscapeSql(txtqnty_prcd_ontheday_rdf.Text.Replace("'", "").Trim()) + "',";


					strQueryInsert += txtqnty_prcd_tilldate_inert.Text.Equals("") ? "NULL," : "'" + EscapeSql(txtqnty_prcd_tilldate_inert.Text.Replace("'", "").Trim()) + "',";
					strQueryInsert += txtqnty_prcd_tilldate_goodearth.Text.Equals("") ? "NULL," : "'" + EscapeSql(txtqnty_prcd_tilldate_goodearth.Text.Replace("'", "").Trim()) + "',";
					strQueryInsert += txtqnty_prcd_tilldate_rdf.Text.Equals("") ? "NULL," : "'" + EscapeSql(txtqnty_prcd_tilldate_rdf.Text.Replace("'", "").Trim()) + "',";

					strQueryInsert += txtqnty_disposd_ontheday_inert.Text.Equals("") ? "NULL," : "'" + EscapeSql(txtqnty_disposd_ontheday_inert.Text.Replace("'", "").Trim()) + "',";
					strQueryInsert += txtqnty_disposd_ontheday_goodearth.Text.Equals("") ? "NULL," : "'" + EscapeSql(txtqnty_disposd_ontheday_goodearth.Text.Replace("'", "").Trim()) + "',";
					strQueryInsert += txtqnty_disposd_ontheday_rdf.Text.Equals("") ? "NULL," : "'" + EscapeSql(txtqnty_disposd_ontheday_rdf.Text.Replace("'", "").Trim()) + "',";

					strQueryInsert += txtqnty_disposd_tilldate_inert.Text.Equals("") ? "NULL," : "'" + EscapeSql(txtqnty_disposd_tilldate_inert.Text.Replace("'", "").Trim()) + "',";
					strQueryInsert += txtqnty_disposd_tilldate_goodearth.Text.Equals("") ? "NULL," : "'" + EscapeSql(txtqnty_disposd_tilldate_goodearth.Text.Replace("'", "").Trim()) + "',";
					strQueryInsert += txtqnty_disposd_tilldate_rdf.Text.Equals("") ? "NULL," : "'" + EscapeSql(txtqnty_disposd_tilldate_rdf.Text.Replace("'", "").Trim()) + "',";

					// ins_dt is the save time in India Standard Time, matching the zone used for
					// the default challan date.
					strQueryInsert += "'" + strDate.ToString() + "')";

					int retInsert = objDataTransaction.executeNonSelectSQL(strQueryInsert);

					// A positive affected-row count counts as saved. Zero rows shows the failure
					// alert but still falls through to the reset below.
					if (retInsert > 0)
					{
						ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record saved Successfully')", true);
					}
					else
					{
						ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
					}
					}
				}
				catch (Exception ex)
				{
					clsLogWriter.writeEx(ex, this);
					ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
					// Returning here skips the reset, so after an exception the user's entries
					// stay in the form.
					return;
				}

				// The form is reset whether the save succeeded, was refused or threw, and the
				// estimates of the dumpsite it goes back to are loaded again. The early return on a
				// duplicate skips this, so the entered values stay on screen for correction.
				SetZero();
				LoadData();
		}


        protected void setCalculation(object sender, EventArgs e)
        {
        }

		private void LoadDumpsites()
		{
			try
			{
				// Unlike LoadULB, this list is cleared unconditionally. A ULB with no master rows
				// therefore leaves the dumpsite list empty, and LoadData's read of its selected
				// item then throws and is logged.
				ddlDumpSites.Items.Clear();

				// Distinct applies to the name and slno pair, so a dumpsite with several master
				// rows appears once per row. Each item carries its own slno as its value.
				DataTable dtUserDetails
					  = objDataTransaction.SelectDataTable(
						  "select distinct dumpsite_name,slno from scaleup_plan_legacywst_master where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "'  order by dumpsite_name");

				List<ListItem> lst = new List<ListItem>();

				if (dtUserDetails.Rows.Count > 0)
				{
					for (int i = 0; i < dtUserDetails.Rows.Count; i++)
					{
						lst.Add(new ListItem(dtUserDetails.Rows[i]["dumpsite_name"].ToString(), dtUserDetails.Rows[i]["slno"].ToString()));
					}
					ddlDumpSites.Items.AddRange(lst.ToArray());
					ddlDumpSites.SelectedIndex = 0;
				}
			}
			catch (Exception ex)
			{
				clsLogWriter.writeEx(ex, this);
			}
		}

		protected void ddlULB_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// Changing the ULB reloads the dumpsite list and the estimated quantities of its
				// first dumpsite.
				LoadDumpsites();
				LoadData();

			}
			catch (Exception ex)
			{
				clsLogWriter.writeEx(ex, this);
			}
		}

		protected void ddlDumpSites_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only the estimate boxes change. The other entries typed so far are kept.
			LoadData();
		}

		private void LoadData()
		{
			try
			{
				// The master row is matched by ULB and dumpsite display text, not by the slno held
				// as the dumpsite item value.
				DataTable dtUserDetails
							= objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_name='" + EscapeSql(ddlDumpSites.SelectedItem.ToString().Trim()) + "'");

				// When no master row matches, the estimate boxes keep their current values: zero
				// right after SetZero, or whatever the previous dumpsite loaded.
				if (dtUserDetails.Rows.Count > 0)
				{
					txtestm_qnty.Text = dtUserDetails.Rows[0]["estm_qnty_tobe_processed"].ToString().Trim();
					txtestm_qnty_daily.Text = dtUserDetails.Rows[0]["estm_qnty_tobe_processed_perday"].ToString().Trim();
				}
			}
			catch (Exception ex)
			{
				clsLogWriter.writeEx(ex, this);
			}

		}
	}
}
