/*
 * Records ancillary dumpsite entries for a ULB into a MySQL table through a server-side Web Forms
 * page. Page_Load sends requests without a session name to the login page and opens the pooled
 * database connection on every request. On the first request only, it fills the ULB dropdown,
 * locks it to the user's own ULB unless the user is Administrator, and resets the inputs. Saving
 * rejects a location that already exists, then takes the next serial number and inserts the row
 * under a lock shared by all requests in the process. The date helpers reorder slash-separated
 * date strings.
 */
using System;
using System.Web;
using System.Data;
using System.Linq;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using MySql.Data.MySqlClient;


namespace sybevan
{
    public partial class ancillarydumpsiteentry : System.Web.UI.Page
    {
        #region Declaration
        /// <summary>
        /// One helper per page instance; Page_Load calls createDbConnections on every request
        /// before any handler runs a query through it.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Static, so every request in the application domain waits on the same object while
        /// btnSave_Click reads the maximum serial number and inserts.
        /// </summary>
        private static readonly object objSlnoLock = new object();
        public string strGpId;
        private int intFlag = 0;
        public string strFileNm;
        public string strChildId, strChldCatg, strCategory, strChildNew;

        public string strCurVaccin = "";
        public string strCurCode = "";
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect with endResponse true ends the request, so the Session["name"].ToString()
            // call below runs only when a name is set.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            // Postbacks skip this block, so the user's ULB choice and typed values are not reset
            // between the button click and its handler.
            if (!IsPostBack)
            {
                HttpContext ct = HttpContext.Current;

                clsContant.intTempSlNo = 1;
                LoadULB();
                LockControls();
                SetZero();
            }
        }
        private void LoadULB()
        {
            try
            {
                // Item text is ulb_name and value is ulb_code, sorted by name, with the first item
                // selected; an empty table leaves the dropdown as it was.
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> li = new List<ListItem>();
                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        li.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(li.ToArray());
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
                // Administrator keeps the dropdown enabled and may save for any ULB.
                if (Session["name"].ToString() == "Administrator")
                {
                    return;
                }

                // A ULB whose name equals the session name is selected and the dropdown is
                // disabled, so the user can save only for that ULB; with no match the dropdown
                // stays enabled.
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                if (dt.Rows.Count > 0)
                {
                    ListItem li = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                    if (li != null)
                    {
                        ddlULB.ClearSelection();
                        li.Selected = true;
                    }
                    ddlULB.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Resets only the two text boxes; the ULB selection is kept.
        /// </summary>
        private void SetZero()
        {
            txtWard.Text = "0";
            txtDumpsiteLocation.Text = "";
        }

        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears the forms authentication cookie and the session keys before abandoning
                // the session, then ends the request with the redirect.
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
                HttpContext ct = HttpContext.Current;
                // endResponse false lets the rest of the page lifecycle run instead of aborting
                // the thread.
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
                // Takes characters 6 to 9, 3 to 4 and 0 to 1 as year, month and day and joins them
                // with slashes; a string shorter than ten characters throws, is logged and is
                // returned unchanged.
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
            string strDate = strDateTime.ToString();
            try
            {
                // Pads the first two parts to two digits, keeps the first four characters of the
                // third part (dropping any time after it) and swaps the first two parts, so "1/2/"
                // plus a year becomes "02/01/" plus that year.
                String[] strSplit = strDate.Split('/');
                if (strSplit[0].Length == 1)
                { strSplit[0] = "0" + strSplit[0]; }
                if (strSplit[1].Length == 1)
                { strSplit[1] = "0" + strSplit[1]; }
                strSplit[2] = strSplit[2].Substring(0, 4);
                strDate = strSplit[1] + "/" + strSplit[0] + "/" + strSplit[2];
                return strDate;
            }
            catch (Exception)
            {
                // Fewer than three parts, or a third part under four characters, lands here and
                // the input comes back as given.
                return strDate;
            }
        }
        protected string DatabaseDateTime(object strDateTime)
        {
            string strDate = strDateTime.ToString();
            try
            {
                String[] strSplit = strDate.Split('/');
                if (strSplit[0].Length == 1)
                { strSplit[0] = "0" + strSplit[0]; }
                if (strSplit[1].Length == 1)
                { strSplit[1] = "0" + strSplit[1]; }
                strSplit[2] = strSplit[2].Substring(0, 4);
                // Puts the four-character third part first, then the first and second parts,
                // joined by dashes.
                strDate = strSplit[2] + "-" + strSplit[0] + "-" + strSplit[1] + "";
                return strDate;
            }
            catch (Exception)
            {
                return strDate;
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The match is on the exact trimmed location across all ULBs, not only the
                // selected one.
                string dumpsiteExistCheck = "select * from ancillary_dumpsitemaster where dumpsite_location='" + MySqlHelper.EscapeString(txtDumpsiteLocation.Text.Trim()) + "'";
                DataTable dtdumpsitechk = objDataTransaction.SelectDataTable(dumpsiteExistCheck);
                if (dtdumpsitechk.Rows.Count > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Dumpsite already exist')", true);
                    return;
                }
                if (txtDumpsiteLocation.Text.Trim() == "")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }
                DataTable dt = new DataTable();
                string strValue = "";
                lock (objSlnoLock)
                {
                // Casting makes MAX numeric over the zero-padded text; on an empty table it yields
                // NULL.
                dt = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM ancillary_dumpsitemaster");
                if (dt != null)
                {
                    // NULL reads back as an empty string; setting it to 0 makes the first serial
                    // number 1.
                    if (dt.Rows[0]["totrec"].ToString() == "")
                    {
                        dt.Rows[0]["totrec"] = 0;
                    }
                    strValue = (int.Parse(dt.Rows[0]["totrec"].ToString()) + 1).ToString();
                    // Left-pads the next number to ten digits, e.g. a maximum of 41 gives "42" and
                    // then "0000000042". A value longer than ten digits makes Substring throw, and
                    // the catch logs it and shows an alert.
                    strValue = "0000000000".Substring(0, 10 - strValue.Length) + strValue;
                }

                // The insert time is stored in India Standard Time; if this time zone ID is not
                // found the call throws and the catch reports the save as failed.
                TimeZoneInfo indianZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                string strExpDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, indianZone).ToString("yyyy-MM-dd HH:mm:ss");
                // Every text value is passed through MySqlHelper.EscapeString and, except the
                // serial number and ULB code, has single quotes stripped; an empty ward or
                // location is stored as NULL.
                string strQry = "Insert into ancillary_dumpsitemaster(slno,ulb_code,ulb_name,total_ward,dumpsite_location,ins_dt) values(";
                strQry = strQry + "'" + strValue.Trim() + "',";
                strQry = strQry + "'" + MySqlHelper.EscapeString(ddlULB.SelectedValue.ToString().Trim()) + "',";
                // ulb_name comes from the selected item's display text, ulb_code from its value.
                strQry = strQry + "'" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                strQry += txtWard.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtWard.Text.Replace("'", "").Trim()) + "',";
                strQry += txtDumpsiteLocation.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtDumpsiteLocation.Text.Replace("'", "").Trim()) + "',";
                strQry = strQry + "'" + strExpDate.ToString() + "')";
                // The affected row count decides the alert; any positive count counts as saved.
                int strUpdateSql = objDataTransaction.executeNonSelectSQL(strQry);
                if (strUpdateSql > 0)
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
                // Exceptions from anywhere in the try land here, and leaving the lock block by an
                // exception has already released objSlnoLock.
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            // Runs after success, failure, early validation return is excluded, since return skips
            // it. After an exception the form keeps the entered values.
            SetZero();
        }
    }
}
