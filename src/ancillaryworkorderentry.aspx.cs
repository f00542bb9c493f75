/*
 * Runs an ASP.NET Web Forms page that records a work order against an ancillary tender stored in
 * MySQL. On first load it fills a chain of drop-downs: ULB, dumpsite, name of work and tender ID,
 * followed by the tender details. Each loader clears its list, queries ancillary_tenders filtered
 * by the selections above it, and ends by calling the next loader, so a change at any level
 * rebuilds everything below it. A session named "Administrator" may pick any ULB; any other
 * session is tied to the ULB whose name equals the session name. Saving checks for duplicates and
 * mandatory fields, then, under a static lock, computes the next zero-padded serial and inserts
 * one row into ancillary_workorder.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Data.SqlTypes;


using MySql.Data.MySqlClient;

namespace sybevan
{
    public partial class ancillaryworkorderentry : System.Web.UI.Page
    {
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCurVaccin = "";
        public string strCurCode = "";
        public string strCategory;
        public string strChildNew;
        private int intFlag = 0;

        /// <summary>
        /// Every query on this page goes through this per-request instance, and Page_Load calls
        /// createDbConnections on it before any loader runs.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// This lock is static, so it is shared by every request to this page in the application
        /// domain; btnSave_Click holds it from reading the highest serial through the insert.
        /// </summary>
        private static readonly object objSlnoLock = new object();

        /// <summary>
        /// MySqlHelper.EscapeString escapes quote and backslash characters so that the value can
        /// sit inside a single-quoted SQL literal; null is turned into an empty string first.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return MySqlHelper.EscapeString(value ?? "");
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["name"] == null)
            {
                // Passing true ends the response here, so nothing below runs without a session
                // name, which every role check and non-administrator query reads.
                Response.Redirect("~/Account/Login.aspx", true);
            }

            objDataTransaction.createDbConnections();

            lblUser.Text = Session["name"].ToString();
            // The lists are built only on the first request; on postbacks they come back from view
            // state, and the selection-changed handlers drive any reloads.
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;

                clsContant.intTempSlNo = 1;

                // LoadULB runs first because the administrator queries in the later loaders read
                // ddlULB's selected text. Each later call rebuilds its level and everything below
                // it.
                LoadULB();
                LoadDumpsite();
                LoadNameofthework();
                LoadTenderID();
                LoadTenderDetails();

                // LockControls runs after the loaders so that, for a non-administrator, it can
                // replace the ULB selection and rebuild the chain for that ULB.
                LockControls();

                SetZero();
            }
        }

        private void LoadULB()
        {
            try
            {
                // The item text is ulb_name, which later filters compare against
                // ancillary_tenders, and the value is ulb_code, which only the insert uses. When
                // there are no rows the existing items are kept.
                DataTable dtbl = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> items = new List<ListItem>();
                if (dtbl.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtbl.Rows.Count; i++)
                    {
                        items.Add(new ListItem(dtbl.Rows[i]["ulb_name"].ToString(), dtbl.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(items.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        private void LoadDumpsite()
        {
            try
            {
                ddlDumpsite.Items.Clear();

                DataTable dtbl = new DataTable();
                // Administrators filter by the ULB chosen in the list; every other user is
                // filtered by the session name itself, which is expected to match a ulb_name.
                if (Session["name"].ToString() == "Administrator")
				{
                    dtbl = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_tenders where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "' order by dumpsite_location_slno");
                }
                else
				{
                    dtbl = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_tenders where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "' order by dumpsite_location_slno");
                }
                if (dtbl.Rows.Count > 0)
                {
                    List<ListItem> items = new List<ListItem>();
                    List<ListItem> items1 = new List<ListItem>();
                    if (dtbl.Rows.Count > 0)
                    {
                        for (int i = 0; i < dtbl.Rows.Count; i++)
                        {
                            items.Add(new ListItem(dtbl.Rows[i]["dumpsite_location"].ToString(), dtbl.Rows[i]["dumpsite_location_slno"].ToString()));
                        }
                        ddlDumpsite.Items.AddRange(items.ToArray());
                        ddlDumpsite.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

            // This runs even after a caught exception, so the lower lists are always rebuilt from
            // whatever the dumpsite list now holds; an empty dumpsite list empties every list
            // below it.
            LoadNameofthework();
        }


        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;

                // Administrators return with the ULB list left enabled and the chain already
                // loaded by Page_Load.
                if (Session["name"].ToString() == "Administrator")
				{
                    return;
                }

                DataTable dtbl = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "'");
                if (dtbl.Rows.Count > 0)
                {
                    // The match is by trimmed text. If it is not found, the first ULB stays
                    // selected but the list is still disabled below, and the later queries use the
                    // session name in any case.
                    ListItem lsttype = ddlULB.Items.FindByText(dtbl.Rows[0]["ulb_name"].ToString().Trim());
                    if (lsttype != null)
                    {
                        ddlULB.ClearSelection();
                        lsttype.Selected = true;
                    }
                    ddlULB.Enabled = false;

                    // The chain is reloaded so that the dumpsites, works and tenders reflect the
                    // newly selected ULB instead of the first one.
                    LoadDumpsite();

                    LoadNameofthework();

                    LoadTenderID();

                    LoadTenderDetails();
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
                ddlDumpsite.Items.Clear();

                DataTable dtbl = new DataTable();
                if (Session["name"].ToString() == "Administrator")
                {
                    dtbl = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_tenders where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "' order by dumpsite_location_slno");
                }
                else
				{
                    // Non-administrators return here with the dumpsite list already cleared, and
                    // the LoadNameofthework call after the catch is skipped as well.
                    return;
                }
                if (dtbl.Rows.Count > 0)
                {
                    List<ListItem> items = new List<ListItem>();
                    List<ListItem> items1 = new List<ListItem>();
                    if (dtbl.Rows.Count > 0)
                    {
                        for (int i = 0; i < dtbl.Rows.Count; i++)
                        {
                            items.Add(new ListItem(dtbl.Rows[i]["dumpsite_location"].ToString(), dtbl.Rows[i]["dumpsite_location_slno"].ToString()));
                        }
                        ddlDumpsite.Items.AddRange(items.ToArray());
                        ddlDumpsite.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

            LoadNameofthework();
        }

        private void LoadNameofthework()
        {
            try
            {
                ddlNamoftheWork.Items.Clear();

                // With no dumpsite there is nothing to filter on, so the work list stays empty and
                // the tender list is emptied through the LoadTenderID call at the end.
                if (ddlDumpsite.Items.Count > 0)
                {
                    DataTable dtbl = new DataTable();
                    if (Session["name"].ToString() == "Administrator")
                    {
                        dtbl = objDataTransaction.SelectDataTable("select distinct nameofthe_work,nameofthe_work_slno from ancillary_tenders where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + EscapeSql(ddlDumpsite.SelectedItem.ToString().Trim()) + "' order by nameofthe_work");
                    }
                    else
                    {
                        dtbl = objDataTransaction.SelectDataTable("select distinct nameofthe_work,nameofthe_work_slno from ancillary_tenders where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + EscapeSql(ddlDumpsite.SelectedItem.ToString().Trim()) + "' order by nameofthe_work");
                    }
                    if (dtbl.Rows.Count > 0)
                    {
                        List<ListItem> items = new List<ListItem>();
                        List<ListItem> items1 = new List<ListItem>();
                        if (dtbl.Rows.Count > 0)
                        {
                            for (int i = 0; i < dtbl.Rows.Count; i++)
                            {
                                // The value is nameofthe_work_slno, which LoadTenderID and
                                // LoadTenderDetails filter on, while dumpsites are still matched
                                // by their text.
                                items.Add(new ListItem(dtbl.Rows[i]["nameofthe_work"].ToString(), dtbl.Rows[i]["nameofthe_work_slno"].ToString()));
                            }
                            ddlNamoftheWork.Items.AddRange(items.ToArray());
                            ddlNamoftheWork.SelectedIndex = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

            LoadTenderID();
        }


        protected void ddlDumpsite_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadNameofthework();
        }


        private void LoadTenderID()
        {
            try
            {
                ddlTenderID.Items.Clear();

                if (ddlNamoftheWork.Items.Count > 0)
                {
                    DataTable dtbl = new DataTable();
                    if (Session["name"].ToString() == "Administrator")
                    {
                        // Each tender item shows tender_id as its text and holds the row's slno as
                        // its value, so the details lookup and the insert's tender_id_slno column
                        // use the serial number rather than the displayed ID.
                        dtbl = objDataTransaction.SelectDataTable("select tender_id,slno from ancillary_tenders where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + EscapeSql(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno='" + EscapeSql(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' order by tender_id");
                    }
                    else
                    {
                        dtbl = objDataTransaction.SelectDataTable("select tender_id,slno from ancillary_tenders where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + EscapeSql(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno='" + EscapeSql(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' order by tender_id");
                    }
                    if (dtbl.Rows.Count > 0)
                    {
                        List<ListItem> items = new List<ListItem>();
                        List<ListItem> items1 = new List<ListItem>();
                        if (dtbl.Rows.Count > 0)
                        {
                            for (int i = 0; i < dtbl.Rows.Count; i++)
                            {
                                items.Add(new ListItem(dtbl.Rows[i]["tender_id"].ToString(), dtbl.Rows[i]["slno"].ToString()));
                            }
                            ddlTenderID.Items.AddRange(items.ToArray());
                            ddlTenderID.SelectedIndex = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

            LoadTenderDetails();
        }

        protected void ddlNamoftheWork_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadTenderID();
        }


        private void LoadTenderDetails()
        {
            try
            {
                // The fields are reset before the lookup, so an empty tender list, a missing row
                // or an exception leaves blank NIT fields and an amount of "0" rather than the
                // previous tender's values.
                txtTenderNITNo.Text = "";
                txtTenderNITDate.Text = "";
                txtTenderAmt.Text = "0";

                if (ddlTenderID.Items.Count > 0)
                {
                    DataTable dtbl = new DataTable();
                    // The match on slno, which is the selected tender's value, picks a single
                    // tender row; the ULB, dumpsite and work filters narrow it to the current
                    // chain.
                    if (Session["name"].ToString() == "Administrator")
                        dtbl = objDataTransaction.SelectDataTable("select tender_nit_no,tender_nit_date,tender_amt from ancillary_tenders where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + EscapeSql(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno='" + EscapeSql(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' and slno='" + EscapeSql(ddlTenderID.SelectedValue.ToString()) + "'");
                    else
                        dtbl = objDataTransaction.SelectDataTable("select tender_nit_no,tender_nit_date,tender_amt from ancillary_tenders where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + EscapeSql(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno='" + EscapeSql(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' and slno='" + EscapeSql(ddlTenderID.SelectedValue.ToString()) + "'");
                    if (dtbl.Rows.Count > 0)
                    {
                        txtTenderNITNo.Text = dtbl.Rows[0]["tender_nit_no"].ToString();
                        // The stored NIT date is reformatted through clsContant.convertDate2
                        // before display; the insert later converts it back with
                        // clsContant.convDate_yyymmdd.
                        txtTenderNITDate.Text = clsContant.convertDate2(dtbl.Rows[0]["tender_nit_date"].ToString());
                        txtTenderAmt.Text = dtbl.Rows[0]["tender_amt"].ToString();
                    }
                    else
                    {
                        txtTenderNITNo.Text = "";
                        txtTenderNITDate.Text = "";
                        txtTenderAmt.Text = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }


        protected void ddlTenderID_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadTenderDetails();
        }


        private void SetZero()
        {
            // "India Standard Time" is a Windows time zone id; FindSystemTimeZoneById throws
            // TimeZoneNotFoundException where the id is unknown, and this method has no catch.
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            DateTime indianTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE);
            // In a custom format the '/' is replaced by the current culture's date separator.
            string currdate = indianTime.ToString("dd/MM/yyyy");
            txtworkorderdate.Text = currdate;

            // Selecting index 0 puts the dumpsite back on the first entry when the form is reset
            // after a save.
            ddlDumpsite.SelectedIndex = 0;
            // Reloads the works, tenders and tender details for that first dumpsite.
            LoadNameofthework();

            ddlworkorderissued.SelectedIndex = 0;
            txtworkorderno.Text = "";
            // The amount starts at "0", which btnSave_Click treats the same as a blank amount.
            txtworkorderamt.Text = "0";
            txttimelineworkcmpldate.Text = "";
        }
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // SignOut removes the forms-authentication ticket; the session keys are nulled and
                // the session abandoned so that Page_Load's name check fails on the next request.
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
                HttpContext context = HttpContext.Current;

                // Passing false lets the current request finish normally instead of ending the
                // response at once.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }


        /// <summary>
        /// The fixed offsets expect a two-digit day and month and a four-digit year separated by
        /// single characters. Shorter input throws inside Substring, is logged, and the input comes
        /// back unchanged.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                // Reading from offsets 6, 3 and 0 rearranges a dd/MM/yyyy value into yyyy/MM/dd;
                // for example, positions holding "05", "09" and a four-digit year give year/09/05.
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
        /// Turns a slash-separated month/day/year value, which may have a trailing time, into
        /// zero-padded day/month/year; anything with fewer than three parts falls into the catch
        /// and is returned as given.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strResult = strDateTime.ToString();
            try
            {
                string[] strValues;
                strValues = strResult.Split('/');
                // A one-character part is padded, so "3" becomes "03"; the year part keeps only
                // its first four characters, which drops a time after the year.
                if (strValues[0].Length == 1)
                {
                    strValues[0] = "0" + strValues[0];
                }
                if (strValues[1].Length == 1)
                {
                    strValues[1] = "0" + strValues[1];
                }
                strValues[2] = strValues[2].Substring(0, 4);
                // The first two parts are swapped, so month 3 and day 14 come out as "14/03/"
                // followed by the year.
                strResult = strValues[1] + "/" + strValues[0] + "/" + strValues[2];
                return strResult;
            }
            catch (Exception)
            {
                return strResult;
            }
        }


        /// <summary>
        /// Uses the same split and padding as LocalDateTime, but puts the parts back in
        /// year-month-day order with hyphens, so "3/7/" plus a year with a time becomes the year
        /// followed by "-03-07".
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strResult = strDateTime.ToString();
            try
            {
                string[] strValues;
                strValues = strResult.Split('/');
                if (strValues[0].Length == 1)
                {
                    strValues[0] = "0" + strValues[0];
                }
                if (strValues[1].Length == 1)
                {
                    strValues[1] = "0" + strValues[1];
                }
                strValues[2] = strValues[2].Substring(0, 4);
                strResult = strValues[2] + "-" + strValues[0] + "-" + strValues[1];
                return strResult;
            }
            catch (Exception)
            {
                return strResult;
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Uniqueness is checked on the tender's displayed text rather than on its slno
                // value, so any existing work order with the same tender_id text blocks the save.
                string strQry = "select * from ancillary_workorder where tender_id='" + EscapeSql(ddlTenderID.SelectedItem.Text.Trim()) + "'";

                DataTable dtbl = objDataTransaction.SelectDataTable(strQry);
                if (dtbl.Rows.Count > 0)
                {
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Tender ID already exist')", true);
                    return;
                }

                strQry = "select * from ancillary_workorder where workorder_no='" + EscapeSql(txtworkorderno.Text.Trim()) + "'";

                DataTable dtbl1 = objDataTransaction.SelectDataTable(strQry);
                if (dtbl1.Rows.Count > 0)
                {
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Work Order No. already exist')", true);
                    return;
                }


                // An amount of "0" counts as missing, just as an empty one does. These checks run
                // after the two duplicate lookups.
                if (txtworkorderno.Text.Trim() == "" || txtworkorderamt.Text.Trim() == "" || txtworkorderamt.Text.Trim() == "0" || txtworkorderdate.Text.Trim() == "")
                {
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }

                // get Slno 
                DataTable dtbl2 = new DataTable();
                string strstSlno = "";
                // Reading the highest serial and inserting the new row both happen inside this
                // lock, so two saves in the same application domain cannot compute the same slno.
                lock (objSlnoLock)
                {
                // The cast sorts the text serials as numbers, so a value such as "0000000010"
                // ranks above "0000000009".
                dtbl2 = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM ancillary_workorder");
                if (dtbl2 != null)
                {
                    // MAX over an empty table returns NULL, which prints as an empty string; it is
                    // replaced with 0 so the first serial becomes 1.
                    if (dtbl2.Rows[0]["totrec"].ToString() == "")
                        dtbl2.Rows[0]["totrec"] = 0;

                    strstSlno = (int.Parse(dtbl2.Rows[0]["totrec"].ToString()) + 1).ToString();
                    // Left-pads to ten digits: a highest serial of 41 gives "42", which becomes
                    // "0000000042". More than ten digits would make the Substring length negative,
                    // and the exception is caught below as "Record not saved".
                    strstSlno = "0000000000".Substring(0, "0000000000".Length - strstSlno.Length) + strstSlno;
                }

                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                DateTime indianTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE);
                // This is the MySQL datetime literal form, built in code and inserted without
                // escaping as ins_dt.
                string currdatetime = indianTime.ToString("yyyy-MM-dd HH:mm:ss");


                string strQry1 = "Insert into ancillary_workorder" +
                                "(slno,ulb_code,ulb_name,dumpsite_location_slno,dumpsite_location,nameofthe_work_slno,nameofthe_work,tender_id_slno,tender_id," +
                                "tender_nit_no,tender_nit_date,tender_amt,workorder_issued,workorder_no,workorder_dt,workorder_amt,timeline_workcmpltd,ins_dt) values(";

                strQry1 = strQry1 + "'" + strstSlno.Trim() + "',";
                strQry1 = strQry1 + "'" + EscapeSql(ddlULB.SelectedValue.ToString().Trim()) + "',";
                // Apostrophes are stripped before escaping, so the stored names never contain
                // quotes even where the list text did.
                strQry1 = strQry1 + "'" + EscapeSql(ddlULB.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                strQry1 = strQry1 + "'" + EscapeSql(ddlDumpsite.SelectedValue.ToString().Trim()) + "',";
                strQry1 = strQry1 + "'" + EscapeSql(ddlDumpsite.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                strQry1 = strQry1 + "'" + EscapeSql(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "',";
                strQry1 = strQry1 + "'" + EscapeSql(ddlNamoftheWork.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                strQry1 = strQry1 + "'" + EscapeSql(ddlTenderID.SelectedValue.ToString().Trim()) + "',";
                strQry1 = strQry1 + "'" + EscapeSql(ddlTenderID.SelectedItem.ToString().Trim().Replace("'", "")) + "',";

                // An empty text becomes an unquoted SQL NULL. Each branch appends its own trailing
                // comma, so the order of these lines must match the column list built above.
                strQry1 = strQry1 + (txtTenderNITNo.Text.Equals("") ? "NULL" + "," : "'" + EscapeSql(txtTenderNITNo.Text.Replace("'", "").Trim()) + "'" + ","); ;
                // The "dd/mm/yyyy" placeholder text is stored as NULL, just as an empty box is;
                // any other text is converted through clsContant.convDate_yyymmdd before escaping.
                strQry1 = strQry1 + (txtTenderNITDate.Text.Equals("") || txtTenderNITDate.Text == "dd/mm/yyyy" ? "NULL" + "," : "'" + EscapeSql(clsContant.convDate_yyymmdd(txtTenderNITDate.Text)) + "'" + ","); ;
                strQry1 = strQry1 + (txtTenderAmt.Text.Equals("") ? "NULL" + "," : "'" + EscapeSql(txtTenderAmt.Text.Replace("'", "").Trim()) + "'" + ","); ;
                strQry1 = strQry1 + (ddlworkorderissued.SelectedItem.ToString().Trim().Equals("") ? "NULL" + "," : "'" + EscapeSql((ddlworkorderissued.SelectedItem.ToString().Trim()).Replace("'", "").Trim()) + "'" + ","); ;
                strQry1 = strQry1 + (txtworkorderno.Text.Equals("") ? "NULL" + "," : "'" + EscapeSql(txtworkorderno.Text.Replace("'", "").Trim()) + "'" + ","); ;
                strQry1 = strQry1 + (txtworkorderdate.Text.Equals("") || txtworkorderdate.Text == "dd/mm/yyyy" ? "NULL" + "," : "'" + EscapeSql(clsContant.convDate_yyymmdd(txtworkorderdate.Text)) + "'" + ","); ;
                strQry1 = strQry1 + (txtworkorderamt.Text.Equals("") ? "NULL" + "," : "'" + EscapeSql(txtworkorderamt.Text.Replace("'", "").Trim()) + "'" + ","); ;
                strQry1 = strQry1 + (txttimelineworkcmpldate.Text.Equals("") || txttimelineworkcmpldate.Text == "dd/mm/yyyy" ? "NULL" + "," : "'" + EscapeSql(clsContant.convDate_yyymmdd(txttimelineworkcmpldate.Text)) + "'" + ","); ;

                // The last value closes the parenthesis with no comma, which completes the
                // eighteen values that match the eighteen columns.
                strQry1 = strQry1 + "'" + currdatetime.ToString() + "')";

                int retVal = objDataTransaction.executeNonSelectSQL(strQry1);
                // The affected-row count from executeNonSelectSQL decides the message; zero rows
                // is reported as not saved without raising an exception.
                if (retVal > 0)
                {
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record saved Successfully')", true);
                }
                else
                {
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }
                }
            }
            catch (Exception ex)
            {
                // The failure is logged and the user is alerted; the return skips the SetZero call
                // below, so the entered values stay on the form for a retry.
                clsLogWriter.writeEx(ex, this);
                System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }

            // Runs after success and after a rejected entry alike, so the date resets to today and
            // the entry fields are cleared; an exception returns above and keeps them.
            SetZero();
        }
    }
}
