/*
 * Lets a signed-in user pick one drainclean_plan row by its entry date or ward, load it into a
 * form, and write the edited values back to that row. On the first request the ULB list is filled,
 * the date and ward lists are narrowed to rows whose ulb_name equals the session name, and the
 * form is hidden. Both lists carry the row's slno as their item values, so choosing in one moves
 * the other. Show then loads the row with that slno and reveals the form, and Save updates the row
 * and hides the form again. Every query goes through objDataTransaction, whose connections
 * Page_Load opens before any event handler runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;
using MySql.Data.MySqlClient;
namespace sybevan
{
    public partial class dataentrydcedit : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        public string strGpId, strFileNm, strChildId, strChldCatg, strCategory, strChildNew;
        /// <summary>
        /// Shared by every handler on this page. It is usable only after Page_Load has called
        /// createDbConnections, which in WebForms runs before the button and list events of the
        /// same request.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        int intFlag = 0;
        /// <summary>
        /// Set by btnShow_Click. The page object is created anew for each request, so this table is
        /// not carried over to a later postback such as Save.
        /// </summary>
        DataTable dtdcplan = new DataTable();
        
        protected void Page_Load(object sender,  EventArgs e)
        {
        

            // Redirecting with endResponse true stops the request here, so the Session["name"]
            // read below only runs for a logged-in user.
            if (Session["name"] == null)  // If security variable not set
            {
                Response.Redirect("~/Account/Login.aspx", true); // redirect to login
            }
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;
                clsContant.intTempSlNo = 1;
                // LoadULB must run before LockControls, because LockControls looks up the
                // session's ULB among the items LoadULB adds. SetZero then hides the form until
                // Show is clicked.
                LoadULB();
                LockControls();
                SetZero();  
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
        /// Fills ddlULB from ulb_master sorted by ulb_name, with ulb_name as the display text and
        /// ulb_code as the value. When the table is empty, the list is not cleared and keeps
        /// whatever items it already had. Errors are logged and the page carries on.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> ulbList = new List<ListItem>();
                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        ulbList.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(ulbList.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Scopes the page to the ULB whose ulb_name equals the session name. It selects and
        /// disables that ULB in ddlULB, then rebuilds the date and ward lists from that ULB's plan
        /// rows. It is called on first load and again after each save.
        /// </summary>
        private void LockControls()
        {
            DataTable dt;
            try
            {
                ddlULB.Enabled = true;
                // The session name, not the role, is compared here. For "Administrator" the method
                // returns at once, leaving ddlULB enabled and the date and ward lists unfilled.
                if (Session["name"].ToString()=="Administrator") return;
                
                    dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                    if (dt.Rows.Count > 0)
                    {
                        ListItem li = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                        if (li != null)
                        {
                            ddlULB.ClearSelection();
                            li.Selected = true;
                        }
                        // The ULB list is locked only when a ulb_master row matches the session
                        // name, even if no list item had matching text to select.
                        ddlULB.Enabled = false;
                    }
                DataTable dt1;
                // Rows come back ordered by slno, and each row feeds both lists at the same
                // position. Item i of ddlDate and item i of ddlWard therefore share one slno,
                // which the two SelectedIndexChanged handlers rely on.
                dt1 = objDataTransaction.SelectDataTable("select distinct slno,entrdt,ward_no from drainclean_plan where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' order by slno");

                if (dt1.Rows.Count > 0)
                {
                    List<ListItem> dateList = new List<ListItem>();
                    List<ListItem> wardList = new List<ListItem>();
                    if (dt1.Rows.Count > 0)
                    {
                        ddlDate.Items.Clear();
                        ddlWard.Items.Clear();
                        for (int i = 0; i < dt1.Rows.Count; i++)
                        {
                            // The date text is the stored entrdt passed through
                            // clsContant.convertDate2, but the value is slno. Two plans with the
                            // same date still stay separate items.
                            dateList.Add(new ListItem(clsContant.convertDate2(dt1.Rows[i]["entrdt"].ToString()), dt1.Rows[i]["slno"].ToString()));
                            wardList.Add(new ListItem(dt1.Rows[i]["ward_no"].ToString(), dt1.Rows[i]["slno"].ToString()));
                        }
                        ddlDate.Items.AddRange(dateList.ToArray());
                        ddlWard.Items.AddRange(wardList.ToArray());
                        ddlDate.SelectedIndex = 0;
                        ddlWard.SelectedIndex = 0;
                    }                    
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Puts the form back to its defaults: today's date in India Standard Time as dd/MM/yyyy,
        /// "0" for the ward and both lengths, and blanks elsewhere. It also hides the data panel
        /// and Save button, so a save is only possible after Show has loaded a row.
        /// </summary>
        private void SetZero()
        {
            TimeZoneInfo sriLankaTimeZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string dateStr = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, sriLankaTimeZone).ToString("dd/MM/yyyy");
            txtDateof.Text = dateStr;
            txtWard.Text = "0";
            txtNirmalBandhu.Text = "";
            txtNirmalBandhuContactNo.Text = "";
            txtNirmalBandhu.Text = "";
            txtNirmalBandhuContactNo.Text = "";
            txtLngthdraincovrd.Text = "0";
            txtFromLocation.Text = "";
            txtToLocation.Text = "";
            txtNirmalBandhu2.Text = "";
            txtNirmalBandhuCntNo2.Text = "";
            txtLngthroadcovrd.Text = "0";
            txtFromLocation2.Text = "";
            txtToLocation2.Text = "";
            txtSuperVisorNm.Text = "";
            txtSuperVisorCnt.Text = "";
            txtRemarks.Text = "";
            divdcData.Visible = false;
            btnSave.Visible = false;
        }
        /// <summary>
        /// Signs out of forms authentication, clears the three session keys and abandons the
        /// session before sending the user to the login page.
        /// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                System.Web.Security.FormsAuthentication.SignOut();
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
                var context = HttpContext.Current;
               
                // With endResponse false the current response is not ended, so the rest of the
                // page lifecycle still runs before the browser follows the redirect.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        protected void btnReport_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Works by character position on a dd/MM/yyyy string. It takes the year from index 6 (4
        /// chars), the month from index 3 and the day from index 0, and returns them as yyyy/MM/dd.
        /// An input shorter than 10 characters makes Substring throw, which is logged, and the
        /// input is returned unchanged.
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
        /// Splits on '/' and pads the first two parts to two digits. The third part is cut to four
        /// characters, which drops any time text, and the first two parts are swapped. For example
        /// "3/7/yyyy hh:mm:ss" gives "07/03/yyyy". Fewer than three parts, or a third part under
        /// four characters, throws, and the original text is returned as is.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string Date = strDateTime.ToString();
            try
            {
                string[] DOb = Date.Split('/');
                if (DOb[0].Length == 1)
                { DOb[0] = "0" + DOb[0]; }
                if (DOb[1].Length == 1)
                { DOb[1] = "0" + DOb[1]; }
                DOb[2] = DOb[2].Substring(0, 4);
                Date = DOb[1] + "/" + DOb[0] + "/" + DOb[2];
                return Date;
            }
            catch (Exception)
            {
                return Date;
            }
        }
        /// <summary>
        /// Uses the same splitting and padding as LocalDateTime but joins as third-first-second
        /// with dashes. So "3/7/yyyy hh:mm:ss" becomes "yyyy-03-07". Malformed input falls into the
        /// catch and is returned unchanged.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string Date = strDateTime.ToString();
            try
            {
                string[] dob = Date.Split('/');
                if (dob[0].Length == 1)
                { dob[0] = "0" + dob[0]; }
                if (dob[1].Length == 1)
                { dob[1] = "0" + dob[1]; }
                dob[2] = dob[2].Substring(0, 4);
                Date = dob[2] + "-" + dob[0] + "-" + dob[1];
                return Date;
            }
            catch (Exception)
            {
                return Date;
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The date, a ward other than "0" and the first name field must be filled. Every
                // other field may be left blank.
                if (txtDateof.Text.Trim() == "" || txtWard.Text.Trim() == "" || txtWard.Text.Trim() == "0" || txtNirmalBandhu.Text.Trim() == "")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }                    
                    
                    DataTable dt = new DataTable();
                    TimeZoneInfo sriLankaTimeZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    // This timestamp goes into upd_dt in the same India Standard Time zone that
                    // SetZero uses for the default date.
                    string dateStr = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, sriLankaTimeZone).ToString("yyyy-MM-dd HH:mm:ss");
                    // Each field becomes NULL only when its raw text is exactly empty. Otherwise
                    // single quotes are stripped, the text is trimmed and escaped, and it is
                    // quoted. Text of only spaces is not equal to "" and so is stored as an empty
                    // string, not NULL. The row is chosen by ddlDate's slno, which is the row Show
                    // loaded, since the ward list always points at the same slno.
                    string strQuery = "update drainclean_plan set entrdt=" + ((txtDateof.Text.Equals("")) ? "NULL" : "'" + clsContant.convDate_yyymmdd(txtDateof.Text) + "'")
                        + ",ward_no=" + ((txtWard.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(txtWard.Text.Replace("'", "").Trim()) + "'")
                        + ",nirmal_bandhu_assigned=" + ((txtNirmalBandhu.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(txtNirmalBandhu.Text.Replace("'", "").Trim()) + "'")
                        + ",contact_no=" + ((txtNirmalBandhuContactNo.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(txtNirmalBandhuContactNo.Text.Replace("'", "").Trim()) + "'")
                        + ",drain_length=" + ((txtLngthdraincovrd.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(txtLngthdraincovrd.Text.Replace("'", "").Trim()) + "'")
                        + ",from_location=" + ((txtFromLocation.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(txtFromLocation.Text.Replace("'", "").Trim()) + "'")
                        + ",to_location=" + ((txtToLocation.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(txtToLocation.Text.Replace("'", "").Trim()) + "'")
                        + ",nirmal_bandhu_assigned_rs=" + ((txtNirmalBandhu2.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(txtNirmalBandhu2.Text.Replace("'", "").Trim()) + "'")
                        + ",contact_no_rs=" + ((txtNirmalBandhuCntNo2.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(txtNirmalBandhuCntNo2.Text.Replace("'", "").Trim()) + "'")
                        + ",road_length=" + ((txtLngthroadcovrd.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(txtLngthroadcovrd.Text.Replace("'", "").Trim()) + "'")
                        + ",from_location_rs=" + ((txtFromLocation2.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(txtFromLocation2.Text.Replace("'", "").Trim()) + "'")
                        + ",to_location_rs=" + ((txtToLocation2.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(txtToLocation2.Text.Replace("'", "").Trim()) + "'")
                        + ",supervisor_name=" + ((txtSuperVisorNm.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(txtSuperVisorNm.Text.Replace("'", "").Trim()) + "'")
                        + ",supervisor_contact_no=" + ((txtSuperVisorCnt.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(txtSuperVisorCnt.Text.Replace("'", "").Trim()) + "'")
                        + ",remarks=" + ((txtRemarks.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(txtRemarks.Text.Replace("'", "").Trim()) + "'")
                        + ",upd_dt='" + dateStr
                        + "' where slno='" + MySqlHelper.EscapeString(ddlDate.SelectedValue.ToString().Trim()) + "'";
                    // A count above zero means at least one row with this slno was changed. Zero,
                    // for example when the slno no longer exists, reports "Record not saved".
                    int ret = objDataTransaction.executeNonSelectSQL(strQuery);
                    if (ret > 0)
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record updated successfully')", true);
                    }
                    else
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                    }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                // Returning here skips LockControls and SetZero below. After a failure the form
                // stays visible with the user's input for another try.
                return;
            }
            // Runs after the update has run, whether or not a row changed, so the date and ward
            // lists are rebuilt and the form is hidden again. Another Show is needed before a
            // further edit.
            LockControls();
            SetZero();
        }        
        
        protected void setCalculation(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// Reads the drainclean_plan row whose slno is the selected date item. SetZero runs first,
        /// so any column that is NULL in the database keeps its default, such as today's date or
        /// "0". If no row matches, the form is left as it was and stays hidden.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            dtdcplan = objDataTransaction.SelectDataTable("select * from drainclean_plan where slno='" + MySqlHelper.EscapeString(ddlDate.SelectedValue.ToString().Trim()) + "'");
            if (dtdcplan.Rows.Count > 0)
            {
                SetZero();
                if (dtdcplan.Rows[0]["entrdt"] != DBNull.Value)
                {
                    txtDateof.Text = clsContant.convertDate2(dtdcplan.Rows[0]["entrdt"].ToString());
                }
                if (dtdcplan.Rows[0]["ward_no"] != DBNull.Value)
                {
                    txtWard.Text = dtdcplan.Rows[0]["ward_no"].ToString();
                }
                if (dtdcplan.Rows[0]["nirmal_bandhu_assigned"] != DBNull.Value)
                {
                    txtNirmalBandhu.Text = dtdcplan.Rows[0]["nirmal_bandhu_assigned"].ToString();
                }
                if (dtdcplan.Rows[0]["contact_no"] != DBNull.Value)
                {
                    txtNirmalBandhuContactNo.Text = dtdcplan.Rows[0]["contact_no"].ToString();
                }
                if (dtdcplan.Rows[0]["drain_length"] != DBNull.Value)
                {
                    txtLngthdraincovrd.Text = dtdcplan.Rows[0]["drain_length"].ToString();
                }
                if (dtdcplan.Rows[0]["from_location"] != DBNull.Value)
                {
                    txtFromLocation.Text = dtdcplan.Rows[0]["from_location"].ToString();
                }
                if (dtdcplan.Rows[0]["to_location"] != DBNull.Value)
                {
                    txtToLocation.Text = dtdcplan.Rows[0]["to_location"].ToString();
                }
                if (dtdcplan.Rows[0]["nirmal_bandhu_assigned_rs"] != DBNull.Value)
                {
                    txtNirmalBandhu2.Text = dtdcplan.Rows[0]["nirmal_bandhu_assigned_rs"].ToString();
                }
                if (dtdcplan.Rows[0]["contact_no_rs"] != DBNull.Value)
                {
                    txtNirmalBandhuCntNo2.Text = dtdcplan.Rows[0]["contact_no_rs"].ToString();
                }
                if (dtdcplan.Rows[0]["road_length"] != DBNull.Value)
                {
                    txtLngthroadcovrd.Text = dtdcplan.Rows[0]["road_length"].ToString();
                }
                if (dtdcplan.Rows[0]["from_location_rs"] != DBNull.Value)
                {
                    txtFromLocation2.Text = dtdcplan.Rows[0]["from_location_rs"].ToString();
                }
                if (dtdcplan.Rows[0]["to_location_rs"] != DBNull.Value)
                {
                    txtToLocation2.Text = dtdcplan.Rows[0]["to_location_rs"].ToString();
                }
                if (dtdcplan.Rows[0]["supervisor_name"] != DBNull.Value)
                {
                    txtSuperVisorNm.Text = dtdcplan.Rows[0]["supervisor_name"].ToString();
                }
                if (dtdcplan.Rows[0]["supervisor_contact_no"] != DBNull.Value)
                {
                    txtSuperVisorCnt.Text = dtdcplan.Rows[0]["supervisor_contact_no"].ToString();
                }
                if (dtdcplan.Rows[0]["remarks"] != DBNull.Value)
                {
                    txtRemarks.Text = dtdcplan.Rows[0]["remarks"].ToString();
                }
                // Only a found row reveals the panel and the Save button that SetZero hid.
                divdcData.Visible = true;
                btnSave.Visible = true;
            }
        }
        /// <summary>
        /// Keeps the date list on the same slno as the chosen ward. The value always exists in
        /// ddlDate because both lists are built from the same rows. SetZero hides any loaded form,
        /// so Show must be clicked again before saving.
        /// </summary>
        protected void ddlWard_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetZero();
            ddlDate.SelectedValue = ddlWard.SelectedValue;
        }
        /// <summary>
        /// Mirror of the ward handler: it moves ddlWard to the chosen date's slno and hides the
        /// form until Show is clicked.
        /// </summary>
        protected void ddlDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetZero();
            ddlWard.SelectedValue = ddlDate.SelectedValue;
        }
    }
}
