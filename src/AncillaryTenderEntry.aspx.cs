/*
 * Records a tender against an approved work. The user chooses a ULB, dumpsite, name of work and
 * AAFS memo number from chained drop-down lists, and the page fills the vetted amount, AAFS date
 * and AAFS amount from the ancillary_aafs table. Each Load method refills one list and then calls
 * the next one down (name of work, then memo number, then amounts), so a change at any level
 * reloads everything below it. A user whose session name is Administrator picks the ULB; anyone
 * else is filtered by their session name, and LockControls pins and disables the ULB list. On save
 * the page rejects duplicate tender IDs and repeated NIT number/call pairs, takes the next
 * zero-padded slno under a static lock, inserts one ancillary_tenders row built as a SQL string,
 * and then resets the form through SetZero.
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
using MySql.Data.MySqlClient;

namespace sybevan
{
    public partial class ancillarytenderentry : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        private int intFlag = 0;
        /// <summary>
        /// Query helper shared by every method of this page instance. Page_Load opens its
        /// connections on each request, before any list is loaded or any save runs.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Static, so all requests in this process share one lock object. btnSave_Click holds it
        /// from reading the highest slno until its insert completes, so two saves in this process
        /// cannot compute the same number.
        /// </summary>
        private static readonly object objSlnoLock = new object();

        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        protected void Page_Load(object sender, EventArgs e)
        {
            // With no logged-in name, Redirect without a second argument ends the response, so the
            // Session["name"].ToString() calls below are not reached.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx");
            }
            // This also runs on postbacks, because the SelectedIndexChanged handlers and the save
            // query through the same helper.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {

                HttpContext Context = HttpContext.Current;

                clsContant.intTempSlNo = 1;

                // Order matters here. The ULB list must be filled first because the Administrator
                // queries read ddlULB.SelectedItem, and each later list filters on the one before
                // it.
                LoadULB();
                LoadDumpsite();
                LoadNameofthework();
                LoadAAFSMemoNo();
                LoadVettedAmount();
                // For non-Administrators this selects the user's own ULB and reruns the chain, so
                // the lists loaded above are refilled for that ULB.
                LockControls();
                // Runs last so the tender fields start empty and the NIT date is set to today.
                SetZero();

                if (Session["role"].ToString() == "Administrator")
                {

                }
                else if (Session["role"].ToString() == "CVC" || Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB" || Session["role"].ToString() == "CVCDISTRICT")
                {
                }
            }
        }

        /// <summary>
        /// Fills the ULB list with ulb_name as text and ulb_code as value, ordered by name, and
        /// selects the first item. An empty result or a query error leaves the list as it was.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                System.Data.DataTable rsSvc = new System.Data.DataTable();

                rsSvc = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");

                List<ListItem> collection = new List<ListItem>();

                if (rsSvc.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();

                    for (int i = 0; i < rsSvc.Rows.Count; i++)
                    {
                        collection.Add(new ListItem(rsSvc.Rows[i]["ulb_name"].ToString(), rsSvc.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(collection.ToArray());
                    ddlULB.SelectedIndex = 0;

                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            finally
            {

            }
        }

        /// <summary>
        /// Fills the dumpsite list with distinct locations for the current ULB, using
        /// dumpsite_location_slno as value and sort order. The ULB is the chosen item for an
        /// Administrator and the session name for anyone else. When no rows come back the list is
        /// not cleared, so earlier items stay.
        /// </summary>
        private void LoadDumpsite()
        {
            try
            {
                System.Data.DataTable rsSvc = new System.Data.DataTable();

                // The Administrator test here and in the other loaders is on the session name,
                // whereas Page_Load tests the session role.
                if (Session["name"].ToString() == "Administrator")
                {
                    rsSvc = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_aafs where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by dumpsite_location_slno");
                }
                else
                {
                    rsSvc = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_aafs where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' order by dumpsite_location_slno");
                }
                if (rsSvc.Rows.Count > 0)
                {
                    List<ListItem> collection = new List<ListItem>();
                    List<ListItem> collection1 = new List<ListItem>();

                    if (rsSvc.Rows.Count > 0)
                    {
                        ddlDumpsite.Items.Clear();

                        for (int i = 0; i < rsSvc.Rows.Count; i++)
                        {
                            collection.Add(new ListItem(rsSvc.Rows[i]["dumpsite_location"].ToString(), rsSvc.Rows[i]["dumpsite_location_slno"].ToString()));
                        }
                        ddlDumpsite.Items.AddRange(collection.ToArray());
                        ddlDumpsite.SelectedIndex = 0;

                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            finally
            {

            }
        }


        /// <summary>
        /// Pins the ULB list to the logged-in user's ULB. Administrators return early with the list
        /// enabled. For others, a ulb_master row whose name equals the session name is selected and
        /// the list is disabled, and then the whole chain is reloaded for it. With no matching row
        /// the list stays enabled and nothing is reloaded.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;

                if (Session["name"].ToString() == "Administrator")
                {
                    return;
                }

                System.Data.DataTable rsSvc = new System.Data.DataTable();

                rsSvc = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                if (rsSvc.Rows.Count > 0)
                {
                    // Matching is by trimmed display text. If that text is not in the list, the
                    // selection is left unchanged, but the list is still disabled.
                    ListItem selectedListItem = ddlULB.Items.FindByText(rsSvc.Rows[0]["ulb_name"].ToString().Trim());
                    if (selectedListItem != null)
                    {
                        ddlULB.ClearSelection();
                        selectedListItem.Selected = true;
                    }
                    ddlULB.Enabled = false;
                    LoadDumpsite();
                    LoadNameofthework();
                    LoadAAFSMemoNo();
                    LoadVettedAmount();
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            finally
            {

            }
        }



        /// <summary>
        /// Only an Administrator's ULB change reloads dumpsites. The list is cleared first, so a
        /// ULB with no dumpsites leaves it empty. For any other user the method returns right after
        /// clearing, and that return also skips the LoadNameofthework call at the end.
        /// </summary>
        protected void ddlULB_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ddlDumpsite.Items.Clear();
                System.Data.DataTable rsSvc = new System.Data.DataTable();

                if (Session["name"].ToString() == "Administrator")
                {
                    rsSvc = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_aafs where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by dumpsite_location_slno");
                }
                else
                {
                    return;
                }
                if (rsSvc.Rows.Count > 0)
                {
                    List<ListItem> collection = new List<ListItem>();
                    List<ListItem> collection1 = new List<ListItem>();

                    if (rsSvc.Rows.Count > 0)
                    {
                        for (int i = 0; i < rsSvc.Rows.Count; i++)
                        {
                            collection.Add(new ListItem(rsSvc.Rows[i]["dumpsite_location"].ToString(), rsSvc.Rows[i]["dumpsite_location_slno"].ToString()));
                        }
                        ddlDumpsite.Items.AddRange(collection.ToArray());
                        ddlDumpsite.SelectedIndex = 0;

                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            finally
            {

            }
            // This call sits outside the try, so the name-of-work list, and through it the memo
            // number and amounts, are refreshed even when the dumpsite query throws.
            LoadNameofthework();
        }

        /// <summary>
        /// Always clears the name-of-work list first and refills it only when a dumpsite exists.
        /// Items carry nameofthe_work_slno as value, which LoadVettedAmount later filters on. The
        /// memo list is reloaded afterwards whatever the outcome, so it does not keep entries for a
        /// previous work.
        /// </summary>
        private void LoadNameofthework()
        {
            try
            {
                ddlNamoftheWork.Items.Clear();
                if (ddlDumpsite.Items.Count > 0)
                {
                    System.Data.DataTable rsSvc = new System.Data.DataTable();

                    if (Session["name"].ToString() == "Administrator")
                    {
                        // The ULB and the dumpsite are both matched by display text, not by their
                        // slno values.
                        rsSvc = objDataTransaction.SelectDataTable("select distinct nameofthe_work,nameofthe_work_slno from ancillary_aafs where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' order by nameofthe_work");
                    }
                    else
                    {
                        rsSvc = objDataTransaction.SelectDataTable("select distinct nameofthe_work,nameofthe_work_slno from ancillary_aafs where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' order by nameofthe_work");
                    }
                    if (rsSvc.Rows.Count > 0)
                    {
                        List<ListItem> collection = new List<ListItem>();
                        List<ListItem> collection1 = new List<ListItem>();

                        if (rsSvc.Rows.Count > 0)
                        {

                            for (int i = 0; i < rsSvc.Rows.Count; i++)
                            {
                                collection.Add(new ListItem(rsSvc.Rows[i]["nameofthe_work"].ToString(), rsSvc.Rows[i]["nameofthe_work_slno"].ToString()));
                            }
                            ddlNamoftheWork.Items.AddRange(collection.ToArray());
                            ddlNamoftheWork.SelectedIndex = 0;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            finally
            {

            }
            LoadAAFSMemoNo();

        }

        protected void ddlDumpsite_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadNameofthework();
        }


        /// <summary>
        /// Lists distinct AAFS numbers that match the ULB, the dumpsite text and the name-of-work
        /// text, with the row slno as value; btnSave_Click stores that value as aafs_no_slno. The
        /// list is cleared first and stays empty when no work is listed. LoadVettedAmount runs
        /// afterwards in every case.
        /// </summary>
        private void LoadAAFSMemoNo()
        {
            try
            {
                ddlaafsmemono.Items.Clear();
                if (ddlNamoftheWork.Items.Count > 0)
                {
                    System.Data.DataTable rsSvc = new System.Data.DataTable();

                    if (Session["name"].ToString() == "Administrator")
                    {
                        rsSvc = objDataTransaction.SelectDataTable("select distinct aafs_no,slno from ancillary_aafs where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.Text.Trim()) + "' and nameofthe_work='" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedItem.ToString().Trim()) + "'");
                    }
                    else
                    {
                        rsSvc = objDataTransaction.SelectDataTable("select distinct aafs_no,slno from ancillary_aafs where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.Text.Trim()) + "' and nameofthe_work='" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedItem.ToString().Trim()) + "'");
                    }
                    if (rsSvc.Rows.Count > 0)
                    {
                        List<ListItem> collection = new List<ListItem>();
                        List<ListItem> collection1 = new List<ListItem>();

                        if (rsSvc.Rows.Count > 0)
                        {

                            for (int i = 0; i < rsSvc.Rows.Count; i++)
                            {
                                collection.Add(new ListItem(rsSvc.Rows[i]["aafs_no"].ToString(), rsSvc.Rows[i]["slno"].ToString()));
                            }
                            ddlaafsmemono.Items.AddRange(collection.ToArray());
                            ddlaafsmemono.SelectedIndex = 0;

                        }

                    }

                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            finally
            {

            }
            LoadVettedAmount();
        }

        /// <summary>
        /// Resets the amount and date fields, then copies them from the first ancillary_aafs row
        /// that matches the ULB, the dumpsite text, the name-of-work slno and the memo number text.
        /// If the dumpsite or memo list is empty, its SelectedItem is null; the exception is logged
        /// and the reset values stay, which are amounts of 0 and an empty date.
        /// </summary>
        private void LoadVettedAmount()
        {
            try
            {
                txtVettedAmt.Text = "0";
                txtaafsmemodate.Text = "";
                txtaafsamt.Text = "0";

                System.Data.DataTable rsSvc = new System.Data.DataTable();

                if (Session["name"].ToString() == "Administrator")
                {
                    // The work is matched by its slno value here, whereas LoadAAFSMemoNo matched
                    // it by text.
                    rsSvc = objDataTransaction.SelectDataTable("select slno,estmt_vetted_amt,aafs_no,aafs_dt,aafs_amt from ancillary_aafs where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.Text.Trim()) + "' and nameofthe_work_slno='" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' and aafs_no='" + MySqlHelper.EscapeString(ddlaafsmemono.SelectedItem.Text.Trim()) + "'");
                }
                else
                {
                    rsSvc = objDataTransaction.SelectDataTable("select slno,estmt_vetted_amt,aafs_no,aafs_dt,aafs_amt from ancillary_aafs where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.Text.Trim()) + "' and nameofthe_work_slno='" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' and aafs_no='" + MySqlHelper.EscapeString(ddlaafsmemono.SelectedItem.Text.Trim()) + "'");
                }
                if (rsSvc.Rows.Count > 0)
                {
                    txtVettedAmt.Text = rsSvc.Rows[0]["estmt_vetted_amt"].ToString();
                    // The stored date is reformatted by clsContant.convertDate2 for display.
                    // btnSave_Click passes this same text to convDate_yyymmdd when saving.
                    txtaafsmemodate.Text = clsContant.convertDate2(rsSvc.Rows[0]["aafs_dt"].ToString());
                    txtaafsamt.Text = rsSvc.Rows[0]["aafs_amt"].ToString();

                }
                else
                {
                    txtVettedAmt.Text = "0";
                    txtaafsmemodate.Text = "";
                    txtaafsamt.Text = "0";
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            finally
            {

            }
        }

        /// <summary>
        /// Picking a work reloads the memo numbers, which in turn refreshes the amounts.
        /// </summary>
        protected void ddlNamoftheWork_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadAAFSMemoNo();
        }

        /// <summary>
        /// Picking a memo number refreshes only the amounts, since no list depends on it.
        /// </summary>
        protected void ddlaafsmemono_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadVettedAmount();
        }
        /// <summary>
        /// Returns the form to its starting state after the first load or a save. LoadNameofthework
        /// then rebuilds the work, memo and amount fields for the current dumpsite, overwriting the
        /// zeros set just before it.
        /// </summary>
        private void SetZero()
        {
            TimeZoneInfo istTimeZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");

            // Converting from UTC makes the date independent of the server's own time zone; it is
            // formatted as day/month/year.
            string istDateTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, istTimeZone).ToString("dd/MM/yyyy");

            txtTenderNITDate.Text = istDateTime;


            ddlDumpsite.SelectedIndex = 0;
            ddlNamoftheWork.SelectedIndex = 0;

            txtVettedAmt.Text = "0";
            ddlaafsmemono.SelectedIndex = 0;
            txtaafsslno.Text = "";
            txtaafsmemodate.Text = "";
            txtaafsamt.Text = "0";
            LoadNameofthework();

            ddltenderinvited.SelectedIndex = 0;
            ddlTenderCall.SelectedIndex = 0;
            txtTenderID.Text = "";
            txtTenderNITNo.Text = "";
            txtBiddersPartcptd.Text = "0";
            ddlTenderFinlzd.SelectedIndex = 0;
            txtl1bidderNm.Text = "";
            txtTenderAmt.Text = "0";
        }


        /// <summary>
        /// Signs out of forms authentication, clears the three session keys and abandons the
        /// session before returning to the login page.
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
            finally
            {

            }
        }

        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext Context = HttpContext.Current;

                // Passing false lets the request finish normally instead of ending it, so no
                // thread abort reaches the catch below.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            finally
            {

            }
        }

        /// <summary>
        /// Rearranges a string by fixed positions: characters 0-1, 3-4 and 6-9 are joined in
        /// reverse order with slashes, so AB/CD/EFGH becomes EFGH/CD/AB. The separators are never
        /// checked. A string shorter than 10 characters throws, is logged, and comes back
        /// unchanged.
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

        protected string LocalDateTime(object strDateTime)
        {
            // Splits on '/', zero-pads the first two parts to two digits, keeps only the first
            // four characters of the third so a trailing time is dropped, and swaps the first two
            // parts, so 3/7/EFGH hh:mm:ss becomes 07/03/EFGH. With fewer than three parts, or a
            // third part under four characters, it returns the input unchanged.
            string strFormatDate = strDateTime.ToString();
            try
            {
                string[] strArrayDate = strFormatDate.Split('/');
                if (strArrayDate[0].Length == 1)
                {
                    strArrayDate[0] = "0" + strArrayDate[0];
                }
                if (strArrayDate[1].Length == 1)
                {
                    strArrayDate[1] = "0" + strArrayDate[1];
                }
                strArrayDate[2] = strArrayDate[2].Substring(0, 4);
                strFormatDate = strArrayDate[1] + "/" + strArrayDate[0] + "/" + strArrayDate[2];
                return strFormatDate;
            }
            catch (Exception ex)
            {
                return strFormatDate;
            }
        }
        //yyyy-mm-dd
        protected string DatabaseDateTime(object strDateTime)
        {
            // Uses the same padding and truncation as LocalDateTime but joins the year first with
            // hyphens and keeps the first part ahead of the second, so 3/7/EFGH becomes
            // EFGH-03-07. Any failure returns the input unchanged.
            string strFormatDate = strDateTime.ToString();
            try
            {
                string[] strArrayDate = strFormatDate.Split('/');
                if (strArrayDate[0].Length == 1)
                {
                    strArrayDate[0] = "0" + strArrayDate[0];
                }
                if (strArrayDate[1].Length == 1)
                {
                    strArrayDate[1] = "0" + strArrayDate[1];
                }
                strArrayDate[2] = strArrayDate[2].Substring(0, 4);
                strFormatDate = strArrayDate[2] + "-" + strArrayDate[0] + "-" + strArrayDate[1];
                return strFormatDate;
            }
            catch (Exception ex)
            {
                return strFormatDate;
            }
        }

        /// <summary>
        /// Validates the entry, takes the next serial number and inserts one tender row. Each
        /// validation failure shows an alert and returns without resetting the form. SetZero runs
        /// only when the insert executed without throwing, whether or not a row was affected.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                string checkuser = "select * from ancillary_tenders where tender_id='" + MySqlHelper.EscapeString(txtTenderID.Text.Trim()) + "'";
                DataTable CheckUser = objDataTransaction.SelectDataTable(checkuser);
                if (CheckUser.Rows.Count > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Tender already exist')", true);
                    return;
                }

                // A NIT number may repeat only under a different tender call.
                string checkuser2 = "select * from ancillary_tenders where tender_nit_no='" + MySqlHelper.EscapeString(txtTenderNITNo.Text.Trim()) + "' and tender_call='" + MySqlHelper.EscapeString(ddlTenderCall.SelectedItem.Text.Trim()) + "'";
                DataTable CheckUser2 = objDataTransaction.SelectDataTable(checkuser2);
                if (CheckUser2.Rows.Count > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Tender Call already exist')", true);
                    return;
                }

                // Only the tender ID and the amount are required. The amount check compares
                // trimmed text, so a value such as 0.00 passes.
                if (txtTenderID.Text.Trim() == "" || txtTenderAmt.Text.Trim() == "" || txtTenderAmt.Text.Trim() == "0")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }
                DataTable rsSlNo = new DataTable();
                string slNoNext = "";

                lock (objSlnoLock)
                {
                // The next slno is the largest existing slno read as a number, plus one. Reading
                // it inside the lock keeps concurrent saves in this process from computing the
                // same value before either inserts.
                rsSlNo = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM ancillary_tenders");

                if (rsSlNo != null)
                {
                    // MAX over an empty table yields NULL, which arrives as an empty string.
                    // Treating it as 0 makes the first serial 1.
                    if (rsSlNo.Rows[0]["totrec"].ToString() == "")
                        rsSlNo.Rows[0]["totrec"] = 0;
                    slNoNext = (int.Parse(rsSlNo.Rows[0]["totrec"].ToString()) + 1).ToString();
                    // Left-pads to ten digits: a maximum of 41 gives 42, then 0000000042. A
                    // ten-digit number gets no padding, and a longer one makes Substring throw,
                    // which ends in the not-saved alert.
                    slNoNext = "0000000000".Substring(0, "0000000000".Length - slNoNext.Length) + slNoNext;
                }




                System.TimeZoneInfo istTimeZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");

                // The insert time is taken in India Standard Time and formatted as yyyy-MM-dd
                // HH:mm:ss for the ins_dt column.
                var istDateTime = TimeZoneInfo.ConvertTimeFromUtc(System.DateTime.UtcNow, istTimeZone).ToString("yyyy-MM-dd HH:mm:ss");




                // The column order here must match the order of the values appended below. List
                // display texts are stored with apostrophes removed, while list values and typed
                // text are escaped; optional fields become SQL NULL when empty.
                string strQry = "Insert into ancillary_tenders(slno,ulb_code,ulb_name,dumpsite_location_slno,dumpsite_location,nameofthe_work_slno,nameofthe_work,vetted_amt,aafs_no_slno,aafs_no,aafs_amt,aafs_dt,tender_invtd,tender_amt,tender_call,tender_id,tender_nit_no,tender_nit_date,no_bidders_partcptd,tender_finlzd,l1bidder_nm,ins_dt) values(";
                strQry += "'" + slNoNext.Trim() + "',";
                strQry += "'" + MySqlHelper.EscapeString(ddlULB.SelectedValue.ToString().Trim()) + "',";
                strQry += "'" + ddlULB.SelectedItem.ToString().Trim().Replace("'", "") + "',";
                strQry += "'" + MySqlHelper.EscapeString(ddlDumpsite.SelectedValue.ToString().Trim()) + "',";
                strQry += "'" + ddlDumpsite.SelectedItem.ToString().Trim().Replace("'", "") + "',";
                strQry += "'" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "',";
                strQry += "'" + ddlNamoftheWork.SelectedItem.ToString().Trim().Replace("'", "") + "',";
                strQry += txtVettedAmt.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtVettedAmt.Text.Replace("'", "").Trim()) + "',";
                strQry += "'" + MySqlHelper.EscapeString(ddlaafsmemono.SelectedValue.ToString().Trim()) + "',";
                strQry += "'" + ddlaafsmemono.SelectedItem.ToString().Trim().Replace("'", "") + "',";
                strQry += txtaafsamt.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtaafsamt.Text.Replace("'", "").Trim()) + "',";

                // The AAFS date is stored as NULL when it is blank or still reads dd/mm/yyyy;
                // otherwise it goes through convDate_yyymmdd before escaping. The NIT date below
                // follows the same rule.
                strQry += ((!(txtaafsmemodate.Text.Equals("")) && !(txtaafsmemodate.Text == "dd/mm/yyyy")) ? ("'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtaafsmemodate.Text)) + "',") : "NULL,");
                strQry += ddltenderinvited.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + ddltenderinvited.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "',";
                strQry += txtTenderAmt.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtTenderAmt.Text.Replace("'", "").Trim()) + "',";
                strQry += ddlTenderCall.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddlTenderCall.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strQry += txtTenderID.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtTenderID.Text.Replace("'", "").Trim()) + "',";
                strQry += txtTenderNITNo.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtTenderNITNo.Text.Replace("'", "").Trim()) + "',";
                strQry += ((!(txtTenderNITDate.Text.Equals("")) && !(txtTenderNITDate.Text == "dd/mm/yyyy")) ? ("'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtTenderNITDate.Text)) + "',") : "NULL,");
                strQry += txtBiddersPartcptd.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtBiddersPartcptd.Text.Replace("'", "").Trim()) + "',";
                strQry += ddlTenderFinlzd.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + ddlTenderFinlzd.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "',";
                strQry += txtl1bidderNm.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtl1bidderNm.Text.Replace("'", "").Trim()) + "',";
                strQry += "'" + istDateTime.ToString() + "')";

                // A positive affected-row count counts as success. A count of zero shows the
                // not-saved alert but still reaches the form reset.
                int iRetVal = objDataTransaction.executeNonSelectSQL(strQry);
                if (iRetVal > 0)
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
                // Any failure, including a parse or Substring error while building the serial, is
                // logged and reported. Returning here skips SetZero, so the user's input stays on
                // the form.
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            finally
            {


            }
            // Reached after any insert that executed; clears the tender fields and reloads the
            // chained lists for the next entry.
            SetZero();
        }
    }
}
