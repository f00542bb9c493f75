/*
 * Data-entry page that records planned and conducted figures for one component of an urban local
 * body in scaleup_plan_frshwste_cb_dtl. Every request first opens the pooled database connections;
 * on the first load the ULB dropdown is filled from ulb_master, then locked to the signed-in
 * user's own ULB when one matches, and the entry fields are reset. Saving refuses a second row for
 * the same ULB name and component. Otherwise, under a lock shared by all instances of the page, it
 * derives the next zero-padded serial number from the table's maximum and inserts the row stamped
 * with Indian local time. The logout and back links leave the page, and helper methods reorder
 * slash-separated date strings.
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
    public partial class dataentrysclplanfrshwaste_cbplan : System.Web.UI.Page
    {
        public string strCurVaccin = "", strCurCode = "";
        int intFlag = 0;
        /// <summary>
        /// One helper per page instance; createDbConnections must run before any query on it, which
        /// Page_Load does on every request.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Static, so all page instances in the process share it; it serialises the read of the
        /// highest serial number and the insert that uses it.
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
            // A response redirect with true ends the request here, so a session with no name never
            // reaches the Session["name"] reads below.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {
                HttpContext ctx = HttpContext.Current;
                clsContant.intTempSlNo = 1;
                // LoadULB must run before LockControls, which can only select a ULB that is
                // already in the dropdown.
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
        private void LoadULB()
        {
            try
            {

                // Each item shows ulb_name and carries ulb_code as its value; btnSave stores both.
                DataTable dtblULBName = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> lstULB = new List<ListItem>();

                // With no rows the dropdown keeps whatever items it already had.
                if (dtblULBName.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();

                    for (intFlag = 0; intFlag < dtblULBName.Rows.Count; intFlag++)
                    {
                        lstULB.Add(new ListItem(dtblULBName.Rows[intFlag]["ulb_name"].ToString(), dtblULBName.Rows[intFlag]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(lstULB.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;

                // The Administrator check is on the user name, not the role, and leaves the
                // dropdown enabled for choosing any ULB.
                if (Session["name"].ToString() == "Administrator")
                {
                    return;
                }


                // The user name is looked up as a ULB name; a match pins the dropdown to that ULB
                // and disables it, and no match leaves it enabled.
                DataTable dtblLockControl = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");

                if (dtblLockControl.Rows.Count > 0)
                {
                    ListItem listItem;

                    listItem = ddlULB.Items.FindByText(dtblLockControl.Rows[0]["ulb_name"].ToString().Trim());
                    if (listItem != null)
                    {
                        ddlULB.ClearSelection();
                        listItem.Selected = true;
                    }
                    ddlULB.Enabled = false;

                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }




        private void SetZero()
        {
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            String dt = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy");
            ddlcbcomponent.SelectedIndex = 0;
            txtcbplanned.Text = "0";
            txtcbconducted.Text = "0";

        }






        protected void linkLogout_Click(object sender, EventArgs e)
        {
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

        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext ctx = HttpContext.Current;
                // Passing false lets the rest of the page lifecycle run after the redirect is
                // queued.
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
        /// Here we are converting the date values from DD/MM/YYYY pattern to YYYY/MM/DD pattern 
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            // Expects the day at characters 0-1, the month at 3-4 and the year at 6-9, so
            // DD/MM/YYYY becomes YYYY/MM/DD.
            try
            {
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception ex)
            {
                // A string shorter than ten characters makes Substring throw; the error is logged
                // and the input is returned unchanged.
                clsLogWriter.writeEx(ex, this);
                return (strValue);
            }
        }

        protected string LocalDateTime(object strDateTime)
        {
            // A null argument throws here, before the try block, so the caller sees the exception.
            String retDateTime = strDateTime.ToString();

            // Treats the input as first/second/year: single-digit parts gain a leading zero,
            // anything after the four year characters (such as a time) is dropped, and the first
            // two parts swap, so "3/7/YYYY 10:00" becomes "07/03/YYYY".
            try
            {
                String[] dt;
                dt = (retDateTime.Split('/'));
                if (dt[0].Length == 1)
                {
                    dt[0] = "0" + dt[0];
                }
                if (dt[1].Length == 1)
                {
                    dt[1] = "0" + dt[1];
                }
                dt[2] = dt[2].Substring(0, 4);
                retDateTime = dt[1] + '/' + dt[0] + '/' + dt[2];

                return retDateTime;
            }
            catch (Exception ex)
            {

                // Fewer than three slash-separated parts, or a year part under four characters,
                // ends up here and returns the original text.
                return retDateTime;

            }
        }


        protected string DatabaseDateTime(object strDateTime)
        {
            String retDateTime = strDateTime.ToString();


            // Same padding and trimming as LocalDateTime, but the output is year-first with dashes
            // and keeps the first part as the middle field, so "3/7/YYYY 10:00" becomes
            // "YYYY-03-07"; bad input returns the original text.
            try
            {
                String[] dt;
                dt = (retDateTime.Split('/'));
                if (dt[0].Length == 1)
                {
                    dt[0] = "0" + dt[0];
                }
                if (dt[1].Length == 1)
                {
                    dt[1] = "0" + dt[1];
                }
                dt[2] = dt[2].Substring(0, 4);
                retDateTime = dt[2] + '-' + dt[0] + '-' + dt[1];

                return retDateTime;
            }
            catch (Exception ex)
            {

                return retDateTime;

            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {

            try
            {

                //Check if record already exists
                string strSql = "select * from scaleup_plan_frshwste_cb_dtl where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "'" + " and cmpnm='" + MySqlHelper.EscapeString(ddlcbcomponent.SelectedItem.ToString().Trim()) + "'";
               DataTable dtblupdate = objDataTransaction.SelectDataTable(strSql);
                // A matching row ends the save with an alert, and the entered values stay on the
                // form.
                if (dtblupdate.Rows.Count > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record already exist')", true);
                    return;
                }


                DataTable dtblmxrecd = new DataTable();
                string maxrecid = "";
                // The maximum read and the insert sit in one lock, so two saves in this process
                // cannot compute the same serial number.
                lock (objSlnoLock)
                {
                dtblmxrecd = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM scaleup_plan_frshwste_cb_dtl");
                if (dtblmxrecd != null)
                {
                    // MAX over an empty table yields DBNull, whose text is empty; treating it as 0
                    // makes the first serial number 1.
                    if (dtblmxrecd.Rows[0]["totrec"].ToString() == "") dtblmxrecd.Rows[0]["totrec"] = 0;

                    maxrecid = (int.Parse(dtblmxrecd.Rows[0]["totrec"].ToString()) + 1).ToString();

                    // Left-pads to ten characters: a maximum of 41 gives "42", padded to
                    // "0000000042". The CAST in the query makes the maximum numeric rather than a
                    // text comparison of the stored strings.
                    maxrecid = "0000000000".Substring(0, ("0000000000".Length - (maxrecid.Length))) + maxrecid; //Left Padding.

                }

           
                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // Formatted for a MySQL DATETIME literal, in Indian local time regardless of the
                // server's time zone.
                String currentDateTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");

                strSql = "Insert into scaleup_plan_frshwste_cb_dtl(slno,ulb_code,ulb_name,cmpnm,planned,installed,ins_dt) values(";
                strSql = strSql + "'" + maxrecid.Trim() + "',";
                strSql = strSql + "'" + MySqlHelper.EscapeString(ddlULB.SelectedValue.ToString().Trim()) + "',";
                strSql = strSql + "'" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim().Replace("'", "")) + "',";

                // An empty component or an empty text box stores SQL NULL instead of an empty
                // string; each value that is stored is trimmed with its single quotes removed
                // before escaping.
                strSql += ddlcbcomponent.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddlcbcomponent.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strSql += txtcbplanned.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtcbplanned.Text.Replace("'", "").Trim()) + "',";
                strSql += txtcbconducted.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtcbconducted.Text.Replace("'", "").Trim()) + "',";



                strSql = strSql + "'" + currentDateTime.ToString() + "')";


    

                int intRowsInserted = objDataTransaction.executeNonSelectSQL(strSql);

                // Any positive count of affected rows counts as success; zero shows the failure
                // alert.
                if (intRowsInserted > 0)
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
                // Any error, including a failed query or a bad serial number, is logged and
                // reported as not saved.
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            // Runs whether the save succeeded or was refused as a duplicate, so the form is
            // cleared; an exception returns above and keeps the entered values.
            SetZero();
        }

        protected void setCalculation(object sender, EventArgs e)
        {

        }
    }
}
