/*
 * Code-behind for a web form that records one daily household waste-collection entry, made by a
 * named worker under a local body chosen from a dropdown, into the nirmalsathi_households table.
 * Page_Load sends requests without a session name to the login page. On the first request it fills
 * the dropdown, may pin it to the user's own body, and resets the inputs. btnSave_Click rejects a
 * duplicate entry (same body, name and date), checks the required fields and the household
 * arithmetic, and computes the next zero-padded serial under a static lock. It then builds and
 * runs one INSERT and resets the inputs through SetZero. The date helpers only rearrange the
 * slash-separated parts of a string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Web.Security;
using System.Data.OleDb;
using MySql.Data.MySqlClient;

namespace sybevan
{
    public partial class nirmalsathihh : System.Web.UI.Page
    {
        public String strCurVaccin = "";
        public String strCurCode = "";
        private int intFlag = 0;
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;

        /// <summary>
        /// A new helper is created with each page instance, and Page_Load calls createDbConnections
        /// on it before any query in this class runs.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Static, so one lock object is shared by every request for this page in the application
        /// domain. It serialises the read of the maximum serial and the insert that uses it.
        /// </summary>
        private static readonly object objSlnoLock = new object();

        protected void Page_Load(object sender, EventArgs e)
        {
            // With endResponse set to true, Redirect stops the request here, so the
            // Session["name"].ToString() call below is only reached by signed-in users.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            objDataTransaction.createDbConnections();

            lblUser.Text = Session["name"].ToString();

            // Postbacks skip this block, so the dropdown choice and the typed values survive a
            // save round trip through view state.
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;
                clsContant.intTempSlNo = 1;
                
                // LoadULB must run before LockControls, because LockControls searches the loaded
                // dropdown items by text.
                LoadULB();
                LockControls();
                SetZero();
            }

        }
        /// <summary>
        /// Fills ddlULB with ulb_name as the text and ulb_code as the value, sorted by name, and
        /// selects the first entry. If the query returns no rows, the existing items stay
        /// untouched. Errors are logged and not rethrown.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dtblULB = new DataTable();
                dtblULB = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> listItems = new List<ListItem>();
                if (dtblULB.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtblULB.Rows.Count; i++)
                    {
                        listItems.Add(new ListItem(dtblULB.Rows[i]["ulb_name"].ToString(), dtblULB.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(listItems.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception oh)
            {
                clsLogWriter.writeEx(oh, this);
            }
        }
        /// <summary>
        /// The account named "Administrator" can pick any body. Any other user whose session name
        /// matches a ulb_name in ulb_master gets that body selected and the dropdown disabled.
        /// Users who match no row keep a free choice.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                if (Session["name"].ToString() == "Administrator")
                {

                }
                else
                {
                    DataTable dtblLock = new DataTable();
                    dtblLock = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                    if (dtblLock.Rows.Count > 0)
                    {
                        // FindByText compares against the trimmed name from the table, so the
                        // match depends on the dropdown text equalling that trimmed value.
                        ListItem lctext = ddlULB.Items.FindByText(dtblLock.Rows[0]["ulb_name"].ToString().Trim());
                        if (lctext != null)
                        {
                            ddlULB.ClearSelection();
                            lctext.Selected = true;
                        }
                        ddlULB.Enabled = false;
                    }
                }
            }
            catch (Exception fg)
            {
                clsLogWriter.writeEx(fg, this);
            }
        }
        /// <summary>
        /// Called on first load and after each save attempt. It sets the entry date to today in
        /// India Standard Time as dd/MM/yyyy, blanks the text fields and puts "0" in the numeric
        /// ones. The dropdown selection is left as it is.
        /// </summary>
        private void SetZero()
        {
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string strSystemDt = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy");
            txtentrydt.Text = strSystemDt;
            txtNSName.Text = "";
            txtNBtagged.Text = "0";
            txtWardNo.Text = "0";
            txthhasigned.Text = "0";
            txthhgvsegwaste.Text = "0";
            txthhgvmixedwaste.Text = "0";
            txtnowastehh.Text = "0";
            txtresisthh.Text = "0";
            txtresisthhnm.Text = "";
            txtclosedhh.Text = "0";
            txtclosedhhnm.Text = "";
            txtGVPidentifed.Text = "0";
            txtGVPlocation.Text = "";
        }
        

        /// <summary>
        /// Clears the three session keys, then abandons the session, so later requests fail the
        /// Page_Load check and go to the login page.
        /// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                FormsAuthentication.SignOut();
                Session["user_id"] = null; Session["name"] = null;
                Session["role"] = null;

                Session.Abandon();
                Response.Redirect("~/Account/Login.aspx", true);
            }
            catch (Exception aa)
            {
                clsLogWriter.writeEx(aa, this);
            }
        }
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext obHttp = HttpContext.Current;
                // Passing false lets the current page finish its lifecycle instead of ending the
                // response at once.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception aa)
            {
                clsLogWriter.writeEx(aa, this);
            }
        }

        /// <summary>
        /// Despite its name, the result is year/month/day. For example, "25/12/2023" becomes
        /// "2023/12/25". A string shorter than ten characters throws inside Substring, and the
        /// catch then logs it and returns the input unchanged.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception aa)
            {
                clsLogWriter.writeEx(aa, this);
                return strValue;
            }
        }
        /// <summary>
        /// Swaps the first two slash-separated parts, pads each to two digits and keeps only four
        /// characters of the third part, which drops any time after the year. For example,
        /// "5/7/2023 10:00:00" becomes "07/05/2023". Input with fewer than three parts, or a third
        /// part under four characters, throws, and the catch returns the original text.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strDate = strDateTime.ToString();
            try
            {
                string[] strArrDate = strDate.Split('/');
                if (strArrDate[0].Length == 1)
                {
                    strArrDate[0] = "0" + strArrDate[0];
                }
                if (strArrDate[1].Length == 1)
                {
                    strArrDate[1] = "0" + strArrDate[1];
                }
                strArrDate[2] = strArrDate[2].Substring(0, 4);
                strDate = strArrDate[1] + "/" + strArrDate[0] + "/" + strArrDate[2];
                return strDate;
            }
            catch (Exception)
            {
                return strDate;
            }
        }
        /// <summary>
        /// Uses the same padding and trimming as LocalDateTime, but orders the parts as
        /// third-first-second joined by dashes. For example, "5/7/2023 10:00:00" becomes
        /// "2023-05-07". On the same failures it returns the original text.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strDate = strDateTime.ToString();
            try
            {
                string[] strArrDate = strDate.Split('/');
                if (strArrDate[0].Length == 1)
                {
                    strArrDate[0] = "0" + strArrDate[0];
                }
                if (strArrDate[1].Length == 1)
                {
                    strArrDate[1] = "0" + strArrDate[1];
                }
                strArrDate[2] = strArrDate[2].Substring(0, 4);
                strDate = strArrDate[2] + "-" + strArrDate[0] + "-" + strArrDate[1];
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
                 // The duplicate rule is the same body name, the same worker name compared in
                 // upper case on both sides, and the same entry date after conversion by
                 // clsContant.convDate_yyymmdd.
                 string strSQLSelect = "select * from nirmalsathi_households where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.Text.Trim()) + "' and upper(ns_name)='" + MySqlHelper.EscapeString(txtNSName.Text.Trim().ToUpper()) + "' and entry_dt='" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtentrydt.Text.Trim())) +"'";
                 DataTable dtblUpdateChk1 = objDataTransaction.SelectDataTable(strSQLSelect);
                 if (dtblUpdateChk1.Rows.Count > 0)
                 {
                     ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record already exist')", true);
                    return;
                 }

                 if (txtNSName.Text.Trim() =="")
                 {
                     ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Nirmal Sathi Name is mandetory')", true);
                     return;
                 }
                 if (txtentrydt.Text.Trim() == "")
                 {

                     ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Date is mandetory')", true);
                     return;
                 }
                 // int.Parse throws on an empty or non-numeric box. The catch below logs the error
                 // and shows an alert, and the form keeps the entered values.
                 int hhenrolled = int.Parse(txthhasigned.Text.Trim());
                 int hhsegwaste = int.Parse(txthhgvsegwaste.Text.Trim());
                 int hhmixwaste = int.Parse(txthhgvmixedwaste.Text.Trim());
                 int hhnowaste = int.Parse(txtnowastehh.Text.Trim());
                 int hhresist = int.Parse(txtresisthh.Text.Trim());
                 int hhclosed = int.Parse(txtclosedhh.Text.Trim());
                 // The total assigned must equal the sum of the five outcome counts. For example,
                 // 10 assigned with 4 segregated, 3 mixed, 1 no waste, 1 resisting and 1 closed
                 // gives 10 and passes, while 4+3+1+1+0 = 9 is rejected.
                 int hhtotal = hhsegwaste + hhmixwaste + hhnowaste + hhresist + hhclosed;

                 if (hhenrolled != hhtotal)
                 {
                     ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Total Household must be sum of households giving segregate waste, mixed waste, no waste, resist households and closed households')", true);
                     return;
                 }

                DataTable dt = new DataTable();
                string strslno = "";
                // The lock covers both the read of the maximum serial and the insert, so two saves
                // handled by this process cannot compute the same next number.
                lock (objSlnoLock)
                {
                // Casting slno to UNSIGNED makes MAX compare the serials numerically rather than
                // as text.
                dt = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM nirmalsathi_households");

                if (dt != null)
                {
                    // On an empty table, MAX gives one row holding NULL, whose ToString is "".
                    // Setting it to 0 makes the first serial 1.
                    if (dt.Rows[0]["totrec"].ToString() == "")
                    {
                        dt.Rows[0]["totrec"] = 0;
                    }
                    strslno = (int.Parse(dt.Rows[0]["totrec"].ToString()) + 1).ToString();
                    // The serial is left-padded with zeros to ten characters. For example, a
                    // maximum of 41 gives "42" and then "0000000042".
                    strslno = "0000000000".Substring(0, 10 - strslno.Length) + strslno;
                }


                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // ins_dt records the insert moment in India Standard Time in a sortable format,
                // separate from the user-entered entry_dt.
                String strSystemDt = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");
                
                string strSql1 =  "Insert into nirmalsathi_households(slno,ulb_code,ulb_name,ns_name,entry_dt,nb_assigned,ward_no,hh_assigned,hh_gv_segwaste,hh_gv_mixwaste,hh_gv_nowaste,resistant_hh,nm_resistant_hh,closed_hh,nm_closed_hh,gvp,gvp_location,ins_dt) " +
                                "values(";
                strSql1 = strSql1 + "'" + strslno.Trim() + "',";
                strSql1 = strSql1 + "'" + MySqlHelper.EscapeString(ddlULB.SelectedValue.ToString().Trim()) + "',";
                strSql1 = strSql1 + "'" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                strSql1 = strSql1 + ((txtNSName.Text.Equals("")) ? "NULL," : "'" + MySqlHelper.EscapeString(txtNSName.Text.Replace("'", "").Trim()) + "',");
                // Both an empty box and the literal text "dd/mm/yyyy" are stored as NULL. Any
                // other value is converted by clsContant.convDate_yyymmdd.
                strSql1 = strSql1 + ((txtentrydt.Text.Equals("") || (txtentrydt.Text == "dd/mm/yyyy")) ? "NULL," : "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtentrydt.Text)) + "',");
                // Ward and tag values go through int.Parse, so any non-numeric text throws into
                // the catch below, and the record is not saved.
                strSql1 = strSql1 + ((txtNBtagged.Text.Equals("")) ? "NULL," : "" + int.Parse(txtNBtagged.Text.Replace("'", "").Trim()).ToString() + ",");
                strSql1 = strSql1 + ((txtWardNo.Text.Equals("")) ? "NULL," : "" + int.Parse(txtWardNo.Text.Replace("'", "").Trim()).ToString() + ",");
                // These count fields are written unquoted. They already passed int.Parse above
                // with the same Trim, so at this point they hold integer text.
                strSql1 = strSql1 + ((txthhasigned.Text.Equals("")) ? "NULL," : "" + txthhasigned.Text.Replace("'", "").Trim() + ",");
                strSql1 = strSql1 + ((txthhgvsegwaste.Text.Equals("")) ? "NULL," : "" + txthhgvsegwaste.Text.Replace("'", "").Trim() + ",");
                strSql1 = strSql1 + ((txthhgvmixedwaste.Text.Equals("")) ? "NULL," : "" + txthhgvmixedwaste.Text.Replace("'", "").Trim() + ",");
                strSql1 = strSql1 + ((txtnowastehh.Text.Equals("")) ? "NULL," : "" + txtnowastehh.Text.Replace("'", "").Trim() + ",");
                strSql1 = strSql1 + ((txtresisthh.Text.Equals("")) ? "NULL," : "" + txtresisthh.Text.Replace("'", "").Trim() + ",");
                strSql1 = strSql1 + ((txtresisthhnm.Text.Equals("")) ? "NULL," : "'" + MySqlHelper.EscapeString(txtresisthhnm.Text.Replace("'", "").Trim()) + "',");
                strSql1 = strSql1 + ((txtclosedhh.Text.Equals("")) ? "NULL," : "" + txtclosedhh.Text.Replace("'", "").Trim() + ",");
                strSql1 = strSql1 + ((txtclosedhhnm.Text.Equals("")) ? "NULL," : "'" + MySqlHelper.EscapeString(txtclosedhhnm.Text.Replace("'", "").Trim()) + "',");
                strSql1 = strSql1 + ((txtGVPidentifed.Text.Equals("")) ? "NULL," : "" + int.Parse(txtGVPidentifed.Text.Replace("'", "").Trim()).ToString() + ",");
                strSql1 = strSql1 + ((txtGVPlocation.Text.Equals("")) ? "NULL," : "'" + MySqlHelper.EscapeString(txtGVPlocation.Text.Replace("'", "").Trim()) + "',");
                strSql1 = strSql1 + "'" + strSystemDt.ToString() + "')";

                // A result above zero means the row was inserted. Zero falls through to the
                // not-saved alert, but the inputs are still reset afterwards.
                int intResult = objDataTransaction.executeNonSelectSQL(strSql1);
                if (intResult > 0)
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
                return;
            }
            // Runs after an insert attempt, but not after the early returns above or an
            // exception.
            SetZero();
        }
        protected void setCalculation(object sender, EventArgs e)
        {
        }
    }
}
