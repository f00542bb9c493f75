/*
 * Lets a logged-in user pick one enumeration_plan record, load it into an edit panel, change it
 * and write it back. On first load, Page_Load fills the ULB list, then LockControls fills the date
 * and ward lists for the user's ULB, then SetZero resets the form. Both lists carry each record's
 * slno as the item value, so choosing a date or a ward picks the same record. btnShow_Click reads
 * that record into the fields and shows the panel and the Save button. btnSave_Click updates the
 * row by slno, then reloads the lists and hides the panel again, so Show must be pressed before
 * each save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Drawing.Imaging;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using MySql.Data;
using MySql.Data.MySqlClient;

namespace sybevan
{
    public partial class dataentryehedit : System.Web.UI.Page
    {
        public string strCurVaccin = "";        
        public string strCurCode = "";
        private int intFlag = 0;
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        /// <summary>
        /// Holds this page's database helper; Page_Load calls createDbConnections on it before any
        /// query in the handlers runs.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Filled only by btnShow_Click, and used within that same request.
        /// </summary>
        DataTable dtehplan;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect with endResponse true stops the request here, so the Session reads below
            // only run for a logged-in user.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);

            }
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            // Lists and defaults are built on the first GET only; on postbacks the controls keep
            // their posted state, so the user's selection survives clicks.
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;
                clsContant.intTempSlNo = 1;
                LoadULB();
                LockControls();
                SetZero();
                if (Session["role"].ToString() == "Administrator")
                    {
                }
                else if (Session["role"].ToString() == "CVC" || Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB" || (Session["role"].ToString() == "CVCDISTRICT"))
                {
                }
            }
        }

        /// <summary>
        /// Each item shows ulb_name and carries ulb_code as its value. If the query returns no
        /// rows, the list keeps whatever items it already had. Errors are logged and not rethrown,
        /// so the page still renders.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dtULB = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> list = new List<ListItem>();
                if (dtULB.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtULB.Rows.Count; i++)
                    {
                        list.Add(new ListItem(dtULB.Rows[i]["ulb_name"].ToString(), dtULB.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(list.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Ties the form to the ULB whose name equals the login name. It preselects and disables
        /// that ULB, then fills the date and ward lists from that ULB's enumeration_plan rows.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                // For the name "Administrator", the ULB list stays enabled and the date and ward
                // lists are not filled here.
                if (((string)(Session["name"])) == "Administrator")
                    return;

                DataTable dtUser = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");

                if (dtUser.Rows.Count > 0)
                {
                    ListItem item;
                    // Matches by display text, since the stored ulb_name is the item text set in
                    // LoadULB.
                    item = ddlULB.Items.FindByText(dtUser.Rows[0]["ulb_name"].ToString().Trim());

                    if (item != null)
                    {
                        ddlULB.ClearSelection();
                        item.Selected = true;
                    }
                    ddlULB.Enabled = false;
                }

                // Rows are ordered by slno, and each row adds one item to both lists with slno as
                // the value. Index i in ddlDate and index i in ddlWard therefore name the same
                // record, which the two SelectedIndexChanged handlers rely on.
                DataTable dtDate = objDataTransaction.SelectDataTable("select distinct slno,entrdt,ward_no from enumeration_plan where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' order by slno");
                if (dtDate.Rows.Count > 0)
                {
                    List<ListItem> list = new List<ListItem>();
                    List<ListItem> list1 = new List<ListItem>();
                    if (dtDate.Rows.Count > 0)
                    {
                        ddlDate.Items.Clear();
                        ddlWard.Items.Clear();
                        for (int i = 0; i < dtDate.Rows.Count; i++)
                        {
                            list.Add(new ListItem(clsContant.convertDate2(dtDate.Rows[i]["entrdt"].ToString()), dtDate.Rows[i]["slno"].ToString()));
                            list1.Add(new ListItem(dtDate.Rows[i]["ward_no"].ToString(), dtDate.Rows[i]["slno"].ToString()));
                        }
                        ddlDate.Items.AddRange(list.ToArray());
                        ddlWard.Items.AddRange(list1.ToArray());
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
        /// Resets the entry fields to defaults and hides the edit panel and Save button. Any change
        /// of selection therefore needs a new Show before a save.
        /// </summary>
        private void SetZero()
        {
            // "India Standard Time" is a Windows time zone id. The date is taken in that zone, not
            // in server local time, and shown as dd/MM/yyyy.
            var est = System.TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string indiaTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, est).ToString("dd/MM/yyyy");
            txtDateof.Text = indiaTime;
            // A ward of "0" is what btnSave_Click rejects, so a form left at its defaults cannot
            // be saved.
            txtWard.Text = "0";
            txtoccupanthousehold.Text = "";
            txttypeoccupant.Text = "";
            ddlOwnTent.SelectedIndex = 0;
            txtAddLoc.Text = "";
            txtMobNo.Text = "";
            txtNoExistPers.Text = "0";
            txtNirmalBandhu.Text = "";
            ddlhouseholdbins.SelectedIndex = 0;
            
            divehData.Visible = false;
            btnSave.Visible = false;
        }

        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears the forms-auth cookie and the three session keys, then drops the whole
                // session before sending the user to the login page.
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
                // endResponse false lets the current request finish normally instead of ending the
                // response at this call.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        protected void btnReport_Click(System.Object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Expects dd/MM/yyyy. It rejoins characters 6-9, 3-4 and 0-1 as yyyy/MM/dd. A string
        /// shorter than ten characters makes Substring throw; that is logged and the input is
        /// returned unchanged.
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
        /// Splits on '/' and pads the first two parts to two digits. It keeps only the first four
        /// characters of the third part, which drops any time after the year, then swaps the first
        /// two parts. For example "a/b/yyyy hh:mm" becomes "0b/0a/yyyy". With fewer than three
        /// parts, or a third part under four characters, the original string is returned.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string str = strDateTime.ToString();
            try
            {
                string[] strParts = str.Split('/');
                if (strParts[0].Length == 1)
                {
                    strParts[0] = "0" + strParts[0];
                }
                if (strParts[1].Length == 1)
                {
                    strParts[1] = "0" + strParts[1];
                }
                strParts[2] = strParts[2].Substring(0, 4);
                str = strParts[1] + "/" + strParts[0] + "/" + strParts[2];
                return str;
            }
            catch (Exception ex)
            {
                return str;
            }
        }

        /// <summary>
        /// Same splitting and padding as LocalDateTime, but it outputs year-first with '-'
        /// separators. For example "a/b/yyyy hh:mm" becomes "yyyy-0a-0b", keeping the
        /// first-part-then-second order.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string str = strDateTime.ToString();
            try
            {
                string[] strParts = str.Split('/');
                if (strParts[0].Length == 1)
                {
                    strParts[0] = "0" + strParts[0];
                }
                if (strParts[1].Length == 1)
                {
                    strParts[1] = "0" + strParts[1];
                }
                strParts[2] = strParts[2].Substring(0, 4);
                str = strParts[2] + "-" + strParts[0] + "-" + strParts[1];
                return str;
            }
            catch (Exception ex)
            {
                return str;
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Date and ward are the only required fields. Ward "0" is refused because SetZero
                // puts it there as the blank value.
                if ((txtDateof.Text.Trim() == "") || (txtWard.Text.Trim() == "") || (txtWard.Text.Trim() == "0"))
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }
                
                    

                DataTable dtmax = new DataTable();
                var estm = System.TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // The update time is taken in India Standard Time, in the MySQL datetime text
                // form.
                string indiaTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, estm).ToString("yyyy-MM-dd HH:mm:ss");
                // Each text field is written as SQL NULL when exactly empty. Otherwise single
                // quotes are stripped, the value is trimmed and escaped. A field of only spaces is
                // not "" here, so it becomes an empty string rather than NULL. The two dropdowns
                // store their item text, not their value. The row is chosen by ddlDate's value,
                // which is the slno loaded by LockControls.
                string sql = "update enumeration_plan set entrdt=" + ((txtDateof.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtDateof.Text)) + "'") + ""
                    + ",ward_no=" + ((txtWard.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(txtWard.Text.Replace("'", "").Trim()) + "'") + ""
                    + ",name_occupant=" + ((txtoccupanthousehold.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(txtoccupanthousehold.Text.Replace("'", "").Trim()) + "'") + ""
                    + ",type_occupant=" + ((txttypeoccupant.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(txttypeoccupant.Text.Replace("'", "").Trim()) + "'") + ""
                    + ",own_tent=" + ((ddlOwnTent.SelectedItem.ToString().Trim().Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(ddlOwnTent.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "'") + ""
                    + ",add_location=" + ((txtAddLoc.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(txtAddLoc.Text.Replace("'", "").Trim()) + "'") + ""
                    + ",mob_no=" + ((txtMobNo.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(txtMobNo.Text.Replace("'", "").Trim()) + "'") + ""
                    + ",exist_person=" + ((txtNoExistPers.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(txtNoExistPers.Text.Replace("'", "").Trim()) + "'") + ""
                    + ",nirmal_bandhu=" + ((txtNirmalBandhu.Text.Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(txtNirmalBandhu.Text.Replace("'", "").Trim()) + "'") + ""
                    + ",household_bin_provd=" + ((ddlhouseholdbins.SelectedItem.ToString().Trim().Equals("")) ? "NULL" : "'" + MySqlHelper.EscapeString(ddlhouseholdbins.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "'") + ""
                    + ",upd_dt='" + indiaTime + "'" 
                    +" where slno='" + MySqlHelper.EscapeString(ddlDate.SelectedValue.ToString().Trim()) +"'";
                // The alert depends on the affected-row count. Zero means no row with that slno
                // was found or changed.
                int ires = objDataTransaction.executeNonSelectSQL(sql);
                if (ires > 0)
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
                // Returning here skips the reset below, so the user's entries stay on screen after
                // a failed save.
                return;
            }
            // Runs after the update completes, whether or not a row changed. It reloads the lists and
            // hides the edit panel until Show is pressed again.
            LockControls();
            SetZero();
        }
        protected void setCalculation(object sender, EventArgs e)
        {
        }

    
        /// <summary>
        /// Loads the record whose slno is selected in ddlDate. SetZero runs first, so any column
        /// that is NULL keeps its default (today's date, ward "0", empty text). If no row matches,
        /// the form and panel are left as they were.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            dtehplan = objDataTransaction.SelectDataTable("select * from enumeration_plan" + " where slno='" + MySqlHelper.EscapeString(ddlDate.SelectedValue.ToString().Trim()) + "'");
            if (dtehplan.Rows.Count > 0)
            {
                SetZero();
               if (!(dtehplan.Rows[0]["entrdt"] == System.DBNull.Value))
                {
                    txtDateof.Text = clsContant.convertDate2(dtehplan.Rows[0]["entrdt"].ToString());
                }
               if (!(dtehplan.Rows[0]["ward_no"] == System.DBNull.Value))
                {
                    txtWard.Text = dtehplan.Rows[0]["ward_no"].ToString();
                }
               if (!(dtehplan.Rows[0]["name_occupant"] == System.DBNull.Value))
                {
                    txtoccupanthousehold.Text = dtehplan.Rows[0]["name_occupant"].ToString();
                }
               if (!(dtehplan.Rows[0]["type_occupant"] == System.DBNull.Value))
                {
                    txttypeoccupant.Text = dtehplan.Rows[0]["type_occupant"].ToString();
                }
               if (!(dtehplan.Rows[0]["own_tent"] == System.DBNull.Value))
                {
                    // Setting Text on a DropDownList selects the item whose value equals the
                    // stored text. btnSave_Click writes the item text, so this relies on item text
                    // and value matching.
                    ddlOwnTent.Text = dtehplan.Rows[0]["own_tent"].ToString();
                }
               if (!(dtehplan.Rows[0]["add_location"] == System.DBNull.Value))
                {
                    txtAddLoc.Text = dtehplan.Rows[0]["add_location"].ToString();
                }
               if (!(dtehplan.Rows[0]["mob_no"] == System.DBNull.Value))
                {
                    txtMobNo.Text = dtehplan.Rows[0]["mob_no"].ToString();
                }
               if (!(dtehplan.Rows[0]["exist_person"] == System.DBNull.Value))
                {
                    txtNoExistPers.Text = dtehplan.Rows[0]["exist_person"].ToString();
                }
                if (!(dtehplan.Rows[0]["nirmal_bandhu"] == System.DBNull.Value))
                {
                    txtNirmalBandhu.Text = dtehplan.Rows[0]["nirmal_bandhu"].ToString();
                }
               if (!(dtehplan.Rows[0]["household_bin_provd"] == System.DBNull.Value))
                {
                    ddlhouseholdbins.Text = dtehplan.Rows[0]["household_bin_provd"].ToString();
                }
               divehData.Visible = true;
               btnSave.Visible = true;
            }
        }
        /// <summary>
        /// Both lists use slno as their values, so copying the value moves the other list to the
        /// same record. SetZero hides the panel so data loaded for the old record cannot be saved
        /// under the new one.
        /// </summary>
        protected void ddlWard_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetZero();
            ddlDate.SelectedValue = ddlWard.SelectedValue;
        }

        protected void ddlDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetZero();
            ddlWard.SelectedValue = ddlDate.SelectedValue;
        }
    }
}
