/*
 * Lets a logged-in user edit existing bwg_plan records, each identified by its slno. On first load
 * Page_Load fills the ULB list, then LockControls pins the user's own ULB and fills the date and
 * ward lists with that ULB's rows, and SetZero clears and hides the edit form. The date and ward
 * lists carry the same slno values, so a choice in one is copied to the other. btnShow_Click loads
 * the selected row into the form and reveals it. btnSave_Click writes the form back with an UPDATE
 * keyed on that slno, then reloads the lists and clears the form.
 */
using System;
using System.Data;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.Services;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AjaxControlToolkit;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;
using System.Net.Mail;
using System.Web.SessionState;
using System.Collections.Generic;

namespace sybevan
{
    public partial class dataentrybwgedit : System.Web.UI.Page
    {
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strCurVaccin = "";
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        public string strCurCode = "";
        /// <summary>
        /// Only btnShow_Click fills this, and it holds the row for the chosen slno. A new page
        /// instance is built on each request, so a later postback sees it empty.
        /// </summary>
        DataTable dtbwgplan;
        private int intFlag = 0;
        /// <summary>
        /// Each request gets its own instance, and Page_Load must call createDbConnections on it
        /// before any query in this class runs.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        protected void Page_Load(object sender, EventArgs e)
         {
            // Passing true to Redirect ends the request here, so the code below never reads a null
            // Session["name"].
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            // Page_Load runs before postback event handlers, so the connections are ready for
            // btnShow_Click and btnSave_Click too.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;
                clsContant.intTempSlNo = 1;                
                // The order matters: LoadULB must fill ddlULB before LockControls searches it by
                // text, and SetZero runs last to hide the edit panel until a record is shown.
                LoadULB();
                LockControls();
                SetZero();
                if (Session["role"].ToString() == "Administrator")
                {

                }
                else
                {
                    if ((Session["role"].ToString() == "CVC") || (Session["role"].ToString() == "ULBUPHC") || (Session["role"].ToString() == "ULB") || (Session["role"].ToString() == "CVCDISTRICT"))
                    {

                    }
                }
            }
        }
        /// <summary>
        /// Fills ddlULB with one item per ulb_master row, ordered by name, with ulb_name as text
        /// and ulb_code as value. If the query returns no rows, the existing items are left as they
        /// are. Exceptions are logged and not rethrown.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dbTableHeaderIndi = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> lstULBNameDummy = new List<ListItem>();
                if (dbTableHeaderIndi.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int a = 0; a < dbTableHeaderIndi.Rows.Count; a++)
                    {
                        lstULBNameDummy.Add(new ListItem(dbTableHeaderIndi.Rows[a]["ulb_name"].ToString(), dbTableHeaderIndi.Rows[a]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(lstULBNameDummy.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// This check uses the session name, not the role. A user named Administrator keeps ddlULB
        /// enabled, and the date and ward lists are not filled.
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
                // The user's session name is matched against ulb_name. When a row is found, that
                // ULB is selected and the list is disabled so the user cannot pick another ULB.
                DataTable dataDtls = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                if (dataDtls.Rows.Count > 0)
                {
                    var item = ddlULB.Items.FindByText(dataDtls.Rows[0]["ulb_name"].ToString().Trim());
                    if (item != null)
                    {
                        ddlULB.ClearSelection();
                        item.Selected = true;
                    }
                    ddlULB.Enabled = false;
                }
                // Every row adds one item to each list, in the same slno order and with slno as
                // the value. For example, rows (slno 5, ward 3) and (slno 7, ward 4) give ddlDate
                // values 5 and 7, and ddlWard items "3"→5 and "4"→7. The lists therefore line up
                // by index and by value. If no rows come back, the old items stay.
                DataTable dtDate = objDataTransaction.SelectDataTable("select distinct slno,entrdt,ward_no from bwg_plan where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' order by slno");
                if (dtDate.Rows.Count > 0)
                {
                    List<ListItem> lstDatea = new List<ListItem>();
                    List<ListItem> lstWarda = new List<ListItem>();
                    if (dtDate.Rows.Count > 0)
                    {
                        ddlDate.Items.Clear();
                        ddlWard.Items.Clear();
                        for (int a = 0; a < dtDate.Rows.Count; a++)
                        {
                            lstDatea.Add(new ListItem(clsContant.convertDate2(dtDate.Rows[a]["entrdt"].ToString()), dtDate.Rows[a]["slno"].ToString()));
                            lstWarda.Add(new ListItem(dtDate.Rows[a]["ward_no"].ToString(), dtDate.Rows[a]["slno"].ToString()));
                        }

                        ddlDate.Items.AddRange(lstDatea.ToArray());
                        ddlWard.Items.AddRange(lstWarda.ToArray());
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
        /// Resets every input to its default and hides both divbwgData and btnSave. Save can only
        /// be reached after btnShow_Click has shown a record.
        /// </summary>
        private void SetZero()
        {
            // The ID is a Windows time zone name. The default date is today's date in India,
            // formatted dd/MM/yyyy.
            TimeZoneInfo indiaTime = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            String curDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, indiaTime).ToString("dd/MM/yyyy");
            txtDateof.Text = curDate;
            txtWard.Text = "0";
            ddlCatebwg.SelectedIndex = 0;
            txtNmLocBWG.Text = "";
            txtNumWasteGen.Text = "0";
            txtwetwaste.Text = "0";
            txtdrywaste.Text = "0";
            txtCntrPerName.Text = "";
            txtCntrPerContNo.Text = "";
            ddlmodeofprocss.SelectedIndex = 0;
            ddlinhousemodeofprocss.SelectedIndex = 0;
            txtprocsscapaperday.Text = "0";
            txtulbmnthsrvchrgcoll.Text = "0";
            divbwgData.Visible = false;
            btnSave.Visible = false;
        }
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // Signs out of forms authentication, clears the three session keys, then abandons
                // the session before sending the user to the login page.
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
                HttpContext context = HttpContext.Current;
                // With false, the request is not ended, and the rest of the page lifecycle still
                // runs before the redirect is sent.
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
        /// Takes characters 0–1, 3–4 and 6–9 of a dd/MM/yyyy-style string and emits them year
        /// first. For example, "25/03/2024" becomes "2024/03/25". A string shorter than 10
        /// characters makes Substring throw, which is logged, and the input is returned unchanged.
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
        /// Splits the value on '/', pads the first two parts to two digits and keeps only the first
        /// four characters of the third part, which drops any time. It then swaps the first two
        /// parts. For example, "3/7/2024 10:00:00" gives "07/03/2024".
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            String myDateTime = strDateTime.ToString();
            try
            {
                string[] datearray = myDateTime.Split('/');
                if (datearray[0].Length == 1)
                {
                    datearray[0] = "0" + datearray[0];
                }
                if (datearray[1].Length == 1)
                {
                    datearray[1] = "0" + datearray[1];
                }
                datearray[2] = datearray[2].Substring(0, 4);
                myDateTime = datearray[1] + "/" + datearray[0] + "/" + datearray[2];
                return myDateTime;
            }
            catch (Exception)
            {
                return myDateTime;
            }
        }

        /// <summary>
        /// Uses the same padding and trimming as LocalDateTime, but outputs third-first-second
        /// joined by dashes. For example, "3/7/2024 10:00:00" gives "2024-03-07". On malformed
        /// input it returns the original string.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            String myDateTime = strDateTime.ToString();
            try
            {
                string[] datearray = myDateTime.Split('/');
                if (datearray[0].Length == 1)
                {
                    datearray[0] = "0" + datearray[0];
                }
                if (datearray[1].Length == 1)
                {
                    datearray[1] = "0" + datearray[1];
                }
                datearray[2] = datearray[2].Substring(0, 4);
                myDateTime = datearray[2] + "-" + datearray[0] + "-" + datearray[1];
                return myDateTime;
            }
            catch (Exception)
            {
                return myDateTime;
            }
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // A ward of "0" is rejected because SetZero puts "0" into txtWard as its default.
                if (txtDateof.Text.Trim() == "" || txtWard.Text.Trim() == "" || txtWard.Text.Trim() == "0")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }
                DataTable dtbwgplantmp = new DataTable();
                TimeZoneInfo indiaTime = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                String curDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, indiaTime).ToString("yyyy-MM-dd HH:mm:ss");

                // Each column becomes NULL only when its text is exactly empty. Otherwise the
                // trimmed, quote-stripped, escaped value is quoted, so a space-only entry is
                // stored as '' rather than NULL. The two dropdown columns store the selected
                // item's text, not its value.
                String strSql = "update bwg_plan set entrdt=" + (txtDateof.Text.Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtDateof.Text)) + "'") + //1
                    ",ward_no=" + (txtWard.Text.Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(txtWard.Text.Replace("'", "").Trim()) + "'") + //2
                    ",category_bwg=" + (ddlCatebwg.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(ddlCatebwg.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "'") + //3
                    ",name_loc_bwg=" + (txtNmLocBWG.Text.Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(txtNmLocBWG.Text.Replace("'", "").Trim()) + "'") + //4
                    ",num_waste_generator=" + (txtNumWasteGen.Text.Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(txtNumWasteGen.Text.Replace("'", "").Trim()) + "'") + //5
                    ",wet_aproxwastegen=" + (txtwetwaste.Text.Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(txtwetwaste.Text.Replace("'", "").Trim()) + "'") + //6
                    ",dry_aproxwastegen=" + (txtdrywaste.Text.Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(txtdrywaste.Text.Replace("'", "").Trim()) + "'") + //7
                    ",contper_name=" + (txtCntrPerName.Text.Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(txtCntrPerName.Text.Replace("'", "").Trim()) + "'") + //8
                    ",contper_contactno=" + (txtCntrPerContNo.Text.Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(txtCntrPerContNo.Text.Replace("'", "").Trim()) + "'") + //9
                    ",modeofprocss=" + (ddlmodeofprocss.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(ddlmodeofprocss.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "'") + //10
                    ",inhousemodeofprocss=" + (ddlinhousemodeofprocss.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(ddlinhousemodeofprocss.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "'") + //11
                    ",procsscapaperday=" + (txtprocsscapaperday.Text.Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(txtprocsscapaperday.Text.Replace("'", "").Trim()) + "'") + //12
                    ",ulbmnthsrvchrgcoll=" + (txtulbmnthsrvchrgcoll.Text.Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(txtulbmnthsrvchrgcoll.Text.Replace("'", "").Trim()) + "'") + //13
                    ",upd_dt='" + curDate + "' where slno='" + MySqlHelper.EscapeString(ddlDate.SelectedValue.ToString().Trim()) + "'";
                int i = objDataTransaction.executeNonSelectSQL(strSql);
                // A positive result is reported as success and anything else as not saved. Both
                // paths fall through to the reload below.
                if (i > 0)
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
                // Returning here keeps the user's input on screen after a failed save instead of
                // clearing it.
                return;
            }
            // Refills the date and ward lists, so edited dates or wards appear and the selection
            // returns to the first item. The form is then cleared and hidden again.
            LockControls();
            SetZero();
        }
        protected void setCalculation(Object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Loads the row whose slno is selected in ddlDate. If nothing matches, the form stays as
        /// it was and hidden.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            dtbwgplan = objDataTransaction.SelectDataTable("select * from bwg_plan where slno='" + MySqlHelper.EscapeString(ddlDate.SelectedValue.ToString().Trim()) + "'");
            if (dtbwgplan.Rows.Count > 0)
            {
                // SetZero runs first, so NULL columns show the defaults instead of values left
                // from a record shown earlier.
                SetZero();
                if (dtbwgplan.Rows[0]["entrdt"] != DBNull.Value)
                {
                    txtDateof.Text = clsContant.convertDate2(dtbwgplan.Rows[0]["entrdt"].ToString());
                }

                if (dtbwgplan.Rows[0]["ward_no"] != DBNull.Value)
                {
                    txtWard.Text = dtbwgplan.Rows[0]["ward_no"].ToString();
                }
                if (dtbwgplan.Rows[0]["category_bwg"] != DBNull.Value)
                {
                    // Setting Text selects the item whose value matches, while save stores the
                    // item's text. Loading a saved value back therefore relies on items whose text
                    // and value are the same.
                    ddlCatebwg.Text = dtbwgplan.Rows[0]["category_bwg"].ToString();
                }

                if (dtbwgplan.Rows[0]["name_loc_bwg"] != DBNull.Value)
                {
                    txtNmLocBWG.Text = dtbwgplan.Rows[0]["name_loc_bwg"].ToString();
                }
                if (dtbwgplan.Rows[0]["num_waste_generator"] != DBNull.Value)
                {
                    txtNumWasteGen.Text = dtbwgplan.Rows[0]["num_waste_generator"].ToString();
                }
                if (dtbwgplan.Rows[0]["wet_aproxwastegen"] != DBNull.Value)
                {
                    txtwetwaste.Text = dtbwgplan.Rows[0]["wet_aproxwastegen"].ToString();
                }
                if (dtbwgplan.Rows[0]["dry_aproxwastegen"] != DBNull.Value)
                {
                    txtdrywaste.Text = dtbwgplan.Rows[0]["dry_aproxwastegen"].ToString();
                }
                if (dtbwgplan.Rows[0]["contper_name"] != DBNull.Value)
                {
                    txtCntrPerName.Text = dtbwgplan.Rows[0]["contper_name"].ToString();
                }
                if (dtbwgplan.Rows[0]["contper_contactno"] != DBNull.Value)
                {
                    txtCntrPerContNo.Text = dtbwgplan.Rows[0]["contper_contactno"].ToString();
                }
                if (dtbwgplan.Rows[0]["modeofprocss"] != DBNull.Value)
                {
                    ddlmodeofprocss.Text = dtbwgplan.Rows[0]["modeofprocss"].ToString();
                }
                if (dtbwgplan.Rows[0]["inhousemodeofprocss"] != DBNull.Value)
                {
                    ddlinhousemodeofprocss.Text = dtbwgplan.Rows[0]["inhousemodeofprocss"].ToString();
                }
                if (dtbwgplan.Rows[0]["procsscapaperday"] != DBNull.Value)
                {
                    txtprocsscapaperday.Text = dtbwgplan.Rows[0]["procsscapaperday"].ToString();
                }
                if (dtbwgplan.Rows[0]["ulbmnthsrvchrgcoll"] != DBNull.Value)
                {
                    txtulbmnthsrvchrgcoll.Text = dtbwgplan.Rows[0]["ulbmnthsrvchrgcoll"].ToString();
                }
       
                // Showing the panel and Save together is the only place the page makes saving
                // possible.
                divbwgData.Visible = true;
                btnSave.Visible = true;
            }
        }
        /// <summary>
        /// Both lists use slno as the value, so copying the value moves ddlDate to the same record.
        /// SetZero first hides any record already shown, so stale fields cannot be saved against
        /// the new slno.
        /// </summary>
        protected void ddlWard_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetZero();
            ddlDate.SelectedValue = ddlWard.SelectedValue;
        }
        /// <summary>
        /// This mirrors ddlWard_SelectedIndexChanged: it clears the shown form, then moves ddlWard
        /// to the item with the same slno.
        /// </summary>
        protected void ddlDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetZero();
            ddlWard.SelectedValue = ddlDate.SelectedValue;
        }
    }
}
