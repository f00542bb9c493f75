/*
 * Lets a logged-in user rename a dumpsite and change its ward count in ancillary_dumpsitemaster.
 * On first load the page fills a municipality list and the dumpsite list for one municipality,
 * then locks the municipality list for users whose session name matches a municipality. Show reads
 * the chosen dumpsite row into the text boxes and keeps its slno in ViewState. Save checks that a
 * changed name is not already taken, updates the row by that slno, and then rebuilds the lists and
 * hides the form. The date helpers only rearrange slash-separated date strings.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using MySql.Data.MySqlClient;
using System.Linq;

namespace sybevan
{
    public partial class ancillarydumpsiteedit : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        int intFlag = 0;
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        /// <summary>
        /// Filled by btnShow_Click; a new page object is built for every request, so this table
        /// does not survive to a later postback, which is why the shown slno is kept in ViewState
        /// instead.
        /// </summary>
        System.Data.DataTable dtdumpsite;
        /// <summary>
        /// createDbConnections is called on it in Page_Load before any query runs; the event
        /// handlers run after Page_Load and depend on that.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect with true ends the response, so nothing below runs for a request that has
            // no session name.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();

            // Lists are built only on the first request; on postbacks they are not rebuilt, so the
            // user's selections stay in place.
            if (!IsPostBack)
            {
                System.Web.HttpContext context = System.Web.HttpContext.Current;
                clsContant.intTempSlNo = 1;

                // LoadULB must come first: the Administrator path of LoadDumpsite reads
                // ddlULB.SelectedItem.
                LoadULB();
                LoadDumpsite();

                // Runs after LoadULB because it selects an existing ddlULB item by its text.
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
                // Each item shows ulb_name and carries ulb_code as its value.
                System.Data.DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> EmployeeData = new List<ListItem>();
                // With no rows, the list is left as it was instead of being cleared.
                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        EmployeeData.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(EmployeeData.ToArray());
                    // Picks the alphabetically first municipality, whose dumpsites LoadDumpsite
                    // then loads for an Administrator.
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
                System.Data.DataTable dt;
                // Administrators load dumpsites for the municipality selected in the list; everyone
                // else loads by their session name, which is expected to match a ulb_name in
                // ancillary_dumpsitemaster.
                if (Session["name"].ToString() == "Administrator")
                {
                    // Filters on the selected item's text (ulb_name), not on its value (ulb_code).
                    dt = objDataTransaction.SelectDataTable("select distinct dumpsite_location,slno from ancillary_dumpsitemaster " +
                                                                "where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno");

                }
                else
                {
                    dt = objDataTransaction.SelectDataTable("select distinct dumpsite_location,slno from ancillary_dumpsitemaster " +
                                                                "where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' order by slno");
                }
                // With no rows the dumpsite list is not cleared here, unlike
                // ddlULB_SelectedIndexChanged, which clears it first.
                if (dt.Rows.Count > 0)
                {
                    List<ListItem> DataTrans = new List<ListItem>();
                    List<ListItem> WardName = new List<ListItem>();
                    if (dt.Rows.Count > 0)
                    {
                        ddlDumpsiteLocation.Items.Clear();
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            // The slno value is what btnShow_Click later uses to fetch the single
                            // row.
                            DataTrans.Add(new ListItem(dt.Rows[i]["dumpsite_location"].ToString(), dt.Rows[i]["slno"].ToString()));
                        }
                        ddlDumpsiteLocation.Items.AddRange(DataTrans.ToArray());
                        ddlDumpsiteLocation.SelectedIndex = 0;
                    }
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
                // Enabled by default and disabled only when the session name matches a
                // municipality, so an unmatched non-administrator can still change it.
                ddlULB.Enabled = true;

                if (Session["name"].ToString() == "Administrator")
                {
                    return;
                }

                // Looks up the municipality whose ulb_name equals the session name.
                System.Data.DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");

                if (dt.Rows.Count > 0)
                {
                    // FindByText needs an exact match of the trimmed name; if none is found the
                    // current selection stays but the list is still disabled.
                    ListItem itemMonth = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                    if ((itemMonth != null))
                    {
                        ddlULB.ClearSelection();
                        itemMonth.Selected = true;
                    }
                    ddlULB.Enabled = false;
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
                System.Data.DataTable dt;

                // Only an Administrator reloads dumpsites here; everyone else returns with the
                // list unchanged.
                if (Session["name"].ToString() == "Administrator")
                {
                    dt = objDataTransaction.SelectDataTable("select distinct dumpsite_location,slno from ancillary_dumpsitemaster " +
                                                            "where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno");

                }
                else
                {
                    return;
                }
                // Cleared before the row check so a municipality without dumpsites shows an empty
                // list.
                ddlDumpsiteLocation.Items.Clear();
                if (dt.Rows.Count > 0)
                {
                    List<ListItem> DataTrans = new List<ListItem>();
                    List<ListItem> WardName = new List<ListItem>();
                    if (dt.Rows.Count > 0)
                    {
                        ddlDumpsiteLocation.Items.Clear();
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            DataTrans.Add(new ListItem(dt.Rows[i]["dumpsite_location"].ToString(), dt.Rows[i]["slno"].ToString()));
                        }
                        ddlDumpsiteLocation.Items.AddRange(DataTrans.ToArray());
                        ddlDumpsiteLocation.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Resets the form and hides the edit panel and Save button, so Save can only be used after
        /// Show has filled the form again.
        /// </summary>
        private void SetZero()
        {
            txtWard.Text = "0";
            txtDumpsiteLocation.Text = "";
            divConsvData.Visible = false;
            btnSave.Visible = false;
        }

        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // Removes the forms-authentication ticket, nulls the session keys and abandons the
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
                // Passing false lets the current request finish instead of ending it at once.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {

                // Reads fixed positions: chars 6-9 as year, 3-4 and 0-1 as the middle and first
                // parts, so "dd/mm/yyyy" becomes "yyyy/mm/dd"; input shorter than ten characters
                // throws, is logged, and the original string is returned.
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

            return strValue;
        }

        protected string LocalDateTime(object strDateTime)
        {
            // Fallback result: the input text unchanged when it cannot be split as expected.
            string strDateString = strDateTime.ToString();
            try
            {
                // Splits on '/', pads the first two parts to two digits, cuts the third to its
                // first four characters (dropping any time part) and swaps the first two, so
                // "3/7/yyyy hh:mm" becomes "07/03/yyyy"; fewer than three parts throws and returns
                // the input.
                string[] strArray = strDateTime.ToString().Split('/');

                if (strArray[0].Length == 1)
                {
                    strArray[0] = "0" + strArray[0];
                }
                if (strArray[1].Length == 1)
                {
                    strArray[1] = "0" + strArray[1];
                }
                strArray[2] = strArray[2].Substring(0, 4);
                strDateString = strArray[1] + "/" + strArray[0] + "/" + strArray[2];
                return strDateString;
            }
            catch (Exception)
            {
                return strDateString;
            }

        }

        protected string DatabaseDateTime(object strDateTime)
        {
            string strDateString = strDateTime.ToString();
            try
            {
                // Same padding and trimming as LocalDateTime, but output is year-first-second with
                // dashes, so "3/7/yyyy hh:mm" becomes "yyyy-03-07".
                string[] strArray = strDateTime.ToString().Split('/');

                if (strArray[0].Length == 1)
                {
                    strArray[0] = "0" + strArray[0];
                }
                if (strArray[1].Length == 1)
                {
                    strArray[1] = "0" + strArray[1];
                }
                strArray[2] = strArray[2].Substring(0, 4);
                strDateString = strArray[2] + "-" + strArray[0] + "-" + strArray[1];
                return strDateString;
            }
            catch (Exception)
            {
                return strDateString;
            }

        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                string strSql; DataTable dt;
                // The duplicate check runs only when the name differs from the dumpsite's current
                // name, and it searches every municipality, not just the selected one.
                if (ddlDumpsiteLocation.SelectedItem.Text.ToString().Trim() != txtDumpsiteLocation.Text.Trim())
                {
                    strSql = "select * from ancillary_dumpsitemaster where dumpsite_location='" + MySqlHelper.EscapeString(txtDumpsiteLocation.Text.Trim()) + "'";
                    dt = objDataTransaction.SelectDataTable(strSql);
                    if (dt.Rows.Count > 0)
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Dumpsite Location already exist')", true);
                        return;
                    }

                }
                // Checking for empty field
                if (txtDumpsiteLocation.Text.Trim() == "")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }

                System.Data.DataTable dtable = new System.Data.DataTable();
                // The update time is stored as India Standard Time whatever the server's own zone;
                // if the host does not know that zone id, the call throws and the catch reports
                // the record as not saved.
                System.TimeZoneInfo INDIAN_ZONE = System.TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                string currentTimeInIND = System.TimeZoneInfo.ConvertTimeFromUtc(System.DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");
                // An empty ward box is written as NULL; single quotes are stripped and the rest
                // escaped before being placed in the SQL.
                string ssql = "update ancillary_dumpsitemaster set total_ward="
                             + (txtWard.Text.Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(txtWard.Text.Replace("'", "").Trim()) + "'")
                             + ",dumpsite_location="
                             + (txtDumpsiteLocation.Text.Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(txtDumpsiteLocation.Text.Replace("'", "").Trim()) + "'")
                             + ",upd_dt='" + currentTimeInIND
                             + "' where slno='" + MySqlHelper.EscapeString(Convert.ToString(ViewState["dumpsiteShownSlno"]).Trim()) + "'";

                // Returns the affected row count; zero means no row with that slno was updated.
                int intResult = objDataTransaction.executeNonSelectSQL(ssql);
                if (intResult > 0)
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
                return;
            }
            // Code to reset the controls after saving the records
            LockControls();
            LoadDumpsite();
            SetZero();
            divConsvData.Visible = false;
            btnSave.Visible = false;
        }


        protected void btnShow_Click(object sender, EventArgs e)
        {
            // Uses the dropdown's value (slno) to fetch exactly one dumpsite row.
            dtdumpsite = objDataTransaction.SelectDataTable("select * from ancillary_dumpsitemaster where slno='" + MySqlHelper.EscapeString(ddlDumpsiteLocation.SelectedValue.ToString().Trim()) + "'");
            if (dtdumpsite.Rows.Count > 0)
            {
                // Clears the form first, so a NULL total_ward leaves "0" and a NULL location
                // leaves an empty box.
                SetZero();
                if (!(dtdumpsite.Rows[0]["total_ward"] is DBNull))
                {
                    txtWard.Text = dtdumpsite.Rows[0]["total_ward"].ToString();
                }
                if (!(dtdumpsite.Rows[0]["dumpsite_location"] is DBNull))
                {
                    txtDumpsiteLocation.Text = dtdumpsite.Rows[0]["dumpsite_location"].ToString();
                }
                // Kept in ViewState so Save updates the row that was shown, even if the user
                // changes the dropdown before pressing Save.
                ViewState["dumpsiteShownSlno"] = ddlDumpsiteLocation.SelectedValue.ToString().Trim();
                divConsvData.Visible = true;
                btnSave.Visible = true;
            }
        }

        protected void ddlWard_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        protected void ddlDate_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
