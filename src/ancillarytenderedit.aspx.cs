/*
 * Lets a logged-in user pick one row of the ancillary_tenders MySQL table through a chain of
 * dropdowns, show its details, edit them and write them back. The chain runs ULB, dumpsite, name
 * of work, tender ID. Each loader clears its dropdown, queries rows that match the selections
 * above it and selects the first item, and the lower loaders then call the next one, so a change
 * at any level refreshes every level below it. A session name of "Administrator" may choose any
 * ULB, while any other session name is itself used as the ulb_name filter and the ULB dropdown is
 * fixed to it. btnShow_Click fills the edit fields and stores the row's slno in ViewState, and
 * btnSave_Click builds one UPDATE keyed on that slno, so Show must run before Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Web.Security;
using System.Security.Cryptography;
using System.Web.Configuration;
using System.Net.Mail;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Globalization;
using MySql.Data.MySqlClient;
namespace sybevan
{
    public partial class ancillarytenderedit : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        private int intFlag = 0;

        /// <summary>
        /// Created with each page instance, so each request gets its own object; Page_Load calls
        /// createDbConnections before any query runs.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        public string strGpId, strFileNm,strChildId,strChldCatg,strCategory,strChildNew;

        /// <summary>
        /// Filled only by btnShow_Click. It is a plain field, so it does not survive a postback,
        /// and the slno needed later is kept in ViewState instead.
        /// </summary>
        private System.Data.DataTable dttender;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The session name drives every query filter on this page, so a request without one is
            // sent to the login page. The redirect ends the response (endResponse true), so the
            // lines after it do not run.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }

            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();

            // Builds the dropdowns only on the first GET. On postbacks they keep their state from
            // ViewState and are refreshed by the change handlers.
            if (!IsPostBack)
            {
                HttpContext currentContext = HttpContext.Current;

                clsContant.intTempSlNo = 1;
                // The order matters: each loader reads the selection of the dropdown loaded before
                // it. LockControls comes after LoadULB so that it can find the user's ULB among
                // the loaded items, and SetZero comes last to reset the edit fields.
                LoadULB();
                LoadDumpsite();
                LoadNameofthework();
                LoadTenderID();
                LockControls();
                SetZero();
                divConsvData.Visible = false;
                btnSave.Visible = false;
            }
        }
        //Function to load GP/Municipality/Corporation from Database
        private void LoadULB()
        {
            try
            {
                System.Data.DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> lstItemCollection = new List<ListItem>();

                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        lstItemCollection.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(lstItemCollection.ToArray());
                    ddlULB.SelectedIndex = 0;
                    LoadDumpsite();
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        //Function to Load Dumpsite
        private void LoadDumpsite()
        {
            try
            {
                ddlDumpsite.Items.Clear();
                System.Data.DataTable dt;
                // An administrator filters by the ULB chosen in the dropdown, and any other user
                // by their own session name. If ddlULB has no items, SelectedItem is null and the
                // resulting exception is caught and logged below.
                if (Session["name"].ToString() == "Administrator")
                {
                    dt = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_tenders where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by dumpsite_location_slno");
                }
                else
                {
                    dt = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_tenders where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' order by dumpsite_location_slno");
                }

                if (dt.Rows.Count > 0)
                {
                    List<ListItem> lstItemCollection = new List<ListItem>();
                    List<ListItem> lstItemAssembly = new List<ListItem>();
                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            lstItemCollection.Add(new ListItem(dt.Rows[i]["dumpsite_location"].ToString(), dt.Rows[i]["dumpsite_location_slno"].ToString()));
                        }
                        ddlDumpsite.Items.AddRange(lstItemCollection.ToArray());
                        ddlDumpsite.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        //function to lockcontril
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                if (Session["name"].ToString() == "Administrator")
                {
                    return;
                }
                System.Data.DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                // If ulb_master has no row with that name, the dropdown stays enabled and nothing
                // is reloaded. If the row exists but no item has that exact text, the selection is
                // left as it was and the dropdown is still disabled.
                if (dt.Rows.Count > 0)
                {
                    ListItem listItem = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                    if (listItem != null)
                    {
                        ddlULB.ClearSelection();
                        listItem.Selected = true;
                    }
                    ddlULB.Enabled = false;
                    LoadDumpsite();
                    LoadNameofthework();
                    LoadTenderID();
                }

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        //Event to handle ULB Selection
        protected void ddlULB_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ddlDumpsite.Items.Clear();
                System.Data.DataTable dt;
                if (Session["name"].ToString() == "Administrator")
                {
                    dt = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_tenders where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by dumpsite_location_slno");
                }
                else
                {
                    // This return is inside the try, so LoadNameofthework at the end of the method
                    // is skipped as well, and the cleared dumpsite list stays empty.
                    return;
                }

                if (dt.Rows.Count > 0)
                {
                    List<ListItem> lstItemCollection = new List<ListItem>();
                    List<ListItem> lstItemAssembly = new List<ListItem>();
                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            lstItemCollection.Add(new ListItem(dt.Rows[i]["dumpsite_location"].ToString(), dt.Rows[i]["dumpsite_location_slno"].ToString()));
                        }
                        ddlDumpsite.Items.AddRange(lstItemCollection.ToArray());
                        ddlDumpsite.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            // Placed after the try/catch, so the lower dropdowns are refreshed even when the
            // dumpsite query threw. With no dumpsites they are emptied.
            LoadNameofthework();
        }

        //Function to Load names of the work
        private void LoadNameofthework()
        {
            try
            {
                ddlNamoftheWork.Items.Clear();
                // When there is no dumpsite, the work list stays cleared, and the LoadTenderID
                // call at the end then clears the tender list too.
                if (ddlDumpsite.Items.Count > 0)
                {
                    System.Data.DataTable dt;
                    if (Session["name"].ToString() == "Administrator")
                    {
                        dt = objDataTransaction.SelectDataTable("select distinct nameofthe_work,nameofthe_work_slno from ancillary_tenders where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' order by nameofthe_work");
                    }
                    else
                    {
                        dt = objDataTransaction.SelectDataTable("select distinct nameofthe_work,nameofthe_work_slno from ancillary_tenders where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' order by nameofthe_work");
                    }

                    if (dt.Rows.Count > 0)
                    {
                        List<ListItem> lstItemCollection = new List<ListItem>();
                        List<ListItem> lstItemAssembly = new List<ListItem>();
                        if (dt.Rows.Count > 0)
                        {

                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                lstItemCollection.Add(new ListItem(dt.Rows[i]["nameofthe_work"].ToString(),dt.Rows[i]["nameofthe_work_slno"].ToString()));
                            }
                            ddlNamoftheWork.Items.AddRange(lstItemCollection.ToArray());
                            ddlNamoftheWork.SelectedIndex = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            // Called outside the try, so the tender list always follows the work list, including
            // after an error.
            LoadTenderID();
        }
        
        //Event to handle Dumpsite Selection
        protected void ddlDumpsite_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadNameofthework();
        }

        //function to LOAD TENDER ID
        private void LoadTenderID()
        {
            try
            {
                ddlTenderID.Items.Clear();
                // When the work list is empty, the tender list stays empty, and btnShow_Click then
                // has no selection to read.
                if (ddlNamoftheWork.Items.Count > 0)
                {
                    System.Data.DataTable dt;
                    if (Session["name"].ToString() == "Administrator")
                    {
                        dt = objDataTransaction.SelectDataTable("select tender_id,slno from ancillary_tenders where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno='" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' order by tender_id");
                    }
                    else
                    {
                        dt = objDataTransaction.SelectDataTable("select tender_id,slno from ancillary_tenders where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno='" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' order by tender_id");
                    }

                    if (dt.Rows.Count > 0)
                    {
                        List<ListItem> lstItemCollection = new List<ListItem>();
                        List<ListItem> lstItemAssembly = new List<ListItem>();
                        if (dt.Rows.Count > 0)
                        {

                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                lstItemCollection.Add(new ListItem(dt.Rows[i]["tender_id"].ToString(),dt.Rows[i]["slno"].ToString()));
                            }
                            ddlTenderID.Items.AddRange(lstItemCollection.ToArray());
                            ddlTenderID.SelectedIndex = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }      
        }

        protected void ddlNamoftheWork_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadTenderID();
        }


        //fountion to set data
        private void SetZero()
        {
            // "India Standard Time" is a Windows time zone ID; FindSystemTimeZoneById throws if
            // the host does not know this ID.
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");

            string DateTimeDisplay = System.TimeZoneInfo.ConvertTimeFromUtc(System.DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy");

            txtTenderNITDate.Text = DateTimeDisplay;

            ddlDumpsite.SelectedIndex = 0;
            ddlNamoftheWork.SelectedIndex = 0;
            ddltenderinvited.SelectedIndex = 0;
            ddlTenderCall.SelectedIndex = 0;
            txtTenderID.Text = "";
            txtTenderNITNo.Text = "";
            txtBiddersPartcptd.Text = "0";
            ddlTenderFinlzd.SelectedIndex = 0;
            txtl1bidderNm.Text = "";
            txtTenderAmt.Text = "0";           
        }

        //Event to perform Logout
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            // The session keys are cleared before Abandon, so any code that reads them later in
            // this same request already sees null.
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

        //Event to navigate to home page
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext currentContext = HttpContext.Current;
                // endResponse is false, so the request runs to completion before the browser
                // follows the redirect.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        //function to convert date to yyyy/mm/dd format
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
        //Function to show datetime in local format
        protected string LocalDateTime(object strDateTime)
        {
            string strReturn = strDateTime.ToString();
            try
            {
                string[] strDate = strReturn.Split('/');
                if (strDate[0].Length == 1)
                {
                    strDate[0] = "0" + strDate[0];
                }
                if (strDate[1].Length == 1)
                {
                    strDate[1] = "0" + strDate[1];
                }
                strDate[2] = strDate[2].Substring(0, 4);
                strReturn = strDate[1] + "/" + strDate[0] + "/" + strDate[2];
                return strReturn;
            }
            catch (Exception)
            {
                return strReturn;
            }
        }

        //Function to show datetime in database format
        protected string DatabaseDateTime(object strDateTime)
        {
            string strReturn = strDateTime.ToString();
            try
            {
                string[] strDate = strReturn.Split('/');
                if (strDate[0].Length == 1)
                {
                    strDate[0] = "0" + strDate[0];
                }
                if (strDate[1].Length == 1)
                {
                    strDate[1] = "0" + strDate[1];
                }
                strDate[2] = strDate[2].Substring(0, 4);
                strReturn = strDate[2] + "-" + strDate[0] + "-" + strDate[1];
                return strReturn;
            }
            catch (Exception)
            {
                return strReturn;
            }
        }

        //Function to format a numeric value for sql
        private string SqlNumber(string strValue)
        {
            decimal decValue;
            if (decimal.TryParse(strValue.Replace("'", "").Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out decValue))
            {
                return decValue.ToString(CultureInfo.InvariantCulture);
            }
            return "NULL";
        }

        //function to save data
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The uniqueness check runs only when the typed tender ID differs from the text of
                // the tender currently selected in ddlTenderID. It searches every ULB, and any
                // existing match stops the save.
                if (ddlTenderID.SelectedItem.Text.ToString().Trim() != txtTenderID.Text.Trim())
                {
                    string strQuery = "select * from ancillary_tenders where tender_id='" + MySqlHelper.EscapeString(txtTenderID.Text.Trim()) + "'";
                    System.Data.DataTable dt = objDataTransaction.SelectDataTable(strQuery);
                    if (dt.Rows.Count > 0)
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Tender ID already exist')", true);
                        return;
                    }
                }


                // Both the tender ID and the amount are required. An amount of exactly "0", which
                // SetZero puts in the box, counts as missing, while a value such as "0.00" passes
                // this check.
                if (txtTenderID.Text.Trim() == "" || txtTenderAmt.Text.Trim() == "" || txtTenderAmt.Text.Trim() == "0")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }


                System.Data.DataTable dtCheck = new System.Data.DataTable();

                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");

                // upd_dt is written as India Standard Time wall-clock time in MySQL datetime
                // format, not as UTC.
                string DateTimeDisplay = System.TimeZoneInfo.ConvertTimeFromUtc(System.DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");


                // Each column becomes NULL when its input is empty. Text values are quoted after
                // stripping apostrophes and escaping, while tender_amt, tender_call and
                // no_bidders_partcptd go through SqlNumber. The NIT date is also NULL when it
                // still holds the "dd/mm/yyyy" hint. The row is chosen by the slno that
                // btnShow_Click stored; without it, Convert.ToString(null) gives an empty string
                // and the WHERE clause matches slno=''.
                string strQueryMax = "update ancillary_tenders set tender_invtd=" + (ddltenderinvited.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(ddltenderinvited.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "'") + ",tender_amt=" + (txtTenderAmt.Text.Equals("") ? "NULL" : SqlNumber(txtTenderAmt.Text)) + ",tender_call=" + (ddlTenderCall.SelectedItem.ToString().Trim().Equals("") ? "NULL" : SqlNumber(ddlTenderCall.SelectedItem.ToString().Trim())) + ",tender_id=" + (txtTenderID.Text.Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(txtTenderID.Text.Replace("'", "").Trim()) + "'") + ",tender_nit_no=" + (txtTenderNITNo.Text.Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(txtTenderNITNo.Text.Replace("'", "").Trim()) + "'") + ",tender_nit_date=" + ((txtTenderNITDate.Text.Equals("") || txtTenderNITDate.Text == "dd/mm/yyyy") ? "NULL" : "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtTenderNITDate.Text)) + "'") + ",no_bidders_partcptd=" + (txtBiddersPartcptd.Text.Equals("") ? "NULL" : SqlNumber(txtBiddersPartcptd.Text)) + ",tender_finlzd=" + (ddlTenderFinlzd.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(ddlTenderFinlzd.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "'") + ",l1bidder_nm=" + (txtl1bidderNm.Text.Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(txtl1bidderNm.Text.Replace("'", "").Trim()) + "'") + ",upd_dt='"+DateTimeDisplay+"' where slno='" + MySqlHelper.EscapeString(Convert.ToString(ViewState["tenderShownSlno"]).Trim()) + "'";
                // A non-administrator can only update rows of their own ULB. If the slno belongs
                // to another ULB, no row matches and the "not saved" alert is shown.
                if (Session["name"].ToString() != "Administrator")
                {
                    strQueryMax += " and ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'";
                }

                int intUpdate = objDataTransaction.executeNonSelectSQL(strQueryMax);
                // Success is judged only by the returned row count, which must be greater than
                // zero.
                if (intUpdate > 0)
                { ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record updated successfully')", true); }
                else
                { ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true); }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            // Runs after both the success and the zero-row result. It restores the ULB lock and
            // dependent lists for non-administrators, clears the fields and hides the edit panel
            // until Show is clicked again.
            LockControls();
            SetZero();
            divConsvData.Visible = false;
            btnSave.Visible = false;
        }

        //function to show update data
        protected void btnShow_Click(object sender, EventArgs e)
        {
            string strShowQuery = "select * from ancillary_tenders where slno='" + MySqlHelper.EscapeString(ddlTenderID.SelectedValue.ToString().Trim()) + "'";
            if (Session["name"].ToString() != "Administrator")
            {
                strShowQuery += " and ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'";
            }
            dttender = objDataTransaction.SelectDataTable(strShowQuery);
            if (dttender.Rows.Count > 0)
            {
                // SetZero runs first, so any column that is NULL in the row shows the default
                // value instead of data left over from an earlier tender.
                SetZero();
                if (!(dttender.Rows[0]["tender_invtd"] == System.DBNull.Value))
                {
                    // Setting Text on a list control selects the item whose value equals the
                    // stored text.
                    ddltenderinvited.Text = dttender.Rows[0]["tender_invtd"].ToString();
                }
                if (!(dttender.Rows[0]["tender_amt"] == System.DBNull.Value))
                {
                    txtTenderAmt.Text = dttender.Rows[0]["tender_amt"].ToString();
                }
                if (!(dttender.Rows[0]["tender_call"] == System.DBNull.Value))
                {
                    ddlTenderCall.Text = dttender.Rows[0]["tender_call"].ToString();
                }
                if (!(dttender.Rows[0]["tender_id"] == System.DBNull.Value))
                {
                    txtTenderID.Text = dttender.Rows[0]["tender_id"].ToString();
                }
                if (!(dttender.Rows[0]["tender_nit_no"] == System.DBNull.Value))
                {
                    txtTenderNITNo.Text = dttender.Rows[0]["tender_nit_no"].ToString();
                }
                if (!(dttender.Rows[0]["tender_nit_date"] == System.DBNull.Value))
                {
                    // The stored date is converted for display with clsContant.convertDate2 so
                    // that it can be edited in the same box that btnSave_Click reads.
                    txtTenderNITDate.Text = clsContant.convertDate2(dttender.Rows[0]["tender_nit_date"].ToString());
                }
                if (!(dttender.Rows[0]["no_bidders_partcptd"] == System.DBNull.Value))
                {
                    txtBiddersPartcptd.Text = dttender.Rows[0]["no_bidders_partcptd"].ToString();
                }
                if (!(dttender.Rows[0]["tender_finlzd"] == System.DBNull.Value))
                {
                    ddlTenderFinlzd.Text = dttender.Rows[0]["tender_finlzd"].ToString();
                }
                if (!(dttender.Rows[0]["l1bidder_nm"] == System.DBNull.Value))
                {
                    txtl1bidderNm.Text = dttender.Rows[0]["l1bidder_nm"].ToString();
                }
                // Saves the row key across the postback so btnSave_Click updates this row even if
                // the dropdowns change before Save is clicked.
                ViewState["tenderShownSlno"] = ddlTenderID.SelectedValue.ToString().Trim();
                divConsvData.Visible = true;
                btnSave.Visible = true;
             }
        }
    }
}
