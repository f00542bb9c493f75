/*
 * Records ancillary work entries for a local body and one of its dumpsites, chosen through a Web
 * Forms page. The first request fills the body, dumpsite and category dropdowns and the paired
 * type checkbox lists from database tables. It fixes the body list to the signed-in user's own
 * entry unless the session name is "Administrator", then resets the form. Changing the category
 * reloads the types, and changing the body reloads the dumpsites. Saving checks for a duplicate
 * name and a usable amount, then, under a static lock, takes the next ten-digit serial number and
 * inserts a row built from the form values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.OleDb;
using System.Security.Cryptography;
using System.Web.Security;
using System.Globalization;

namespace sybevan
{
    public partial class ancillaryworkdetailsentry : System.Web.UI.Page
    {
        public String strGpId;
        public String strFileNm;

        public String strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        public string strCurVaccin = "";
        public string strCurCode = "";
        Int32 intFlag = 0;


        /// <summary>
        /// One instance per page object, and so per request. Page_Load opens its connections before
        /// any handler runs, and every query on this page goes through it.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Static, so one lock is shared by every request in this process. btnSave_Click holds it
        /// from reading the highest serial number until the insert finishes, so two concurrent
        /// saves here cannot compute the same slno.
        /// </summary>
        private static readonly object objSlnoLock = new object();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["name"] == null)
            {
                // Passing true ends the response at once, so the Session["name"] dereference below
                // is never reached without a login.
                Response.Redirect("~/Account/Login.aspx", true);
            }
            // Runs on postbacks too, because the click and selection handlers run after Page_Load
            // and query through the same object.
            objDataTransaction.createDbConnections();


            lblUser.Text = Session["name"].ToString();
            // Lists are filled only on the first request; postbacks keep the user's current
            // selections instead of reloading them.
            if (!IsPostBack)
            {

                HttpContext objHttpContext = HttpContext.Current;
                clsContant.intTempSlNo = 1;
                // Order matters. LoadDumpsite reads ddlULB.SelectedItem for Administrator,
                // LockControls searches the items LoadULB added, and SetZero reruns LoadType after
                // resetting the category.
                LoadULB();
                LoadDumpsite();
                LoadCategory();
                LoadType();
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
                // Each item shows the body name and carries ulb_code as its value; btnSave_Click
                // stores both.
                DataTable dtPo = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> items = new List<ListItem>();
                if (dtPo.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtPo.Rows.Count; i++)
                    {
                        items.Add(new ListItem(dtPo.Rows[i]["ulb_name"].ToString(), dtPo.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(items.ToArray());
                    // Selecting the first entry keeps ddlULB.SelectedItem non-null for
                    // LoadDumpsite. An empty table leaves the list untouched.
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the page still renders, possibly with an
                // empty list.
                clsLogWriter.writeEx(ex, this);
            }
        }
        private void LoadCategory()
        {
            try
            {
                // Category id and name are read from the same table LoadType queries for work
                // types, so DISTINCT collapses the category's repeated rows into one item.
                DataTable dtPo = objDataTransaction.SelectDataTable("select distinct category_work_id,category_work from ancillarycomposit_category order by category_work");
                List<ListItem> items = new List<ListItem>();
                if (dtPo.Rows.Count > 0)
                {
                    ddlCategory.Items.Clear();
                    for (int i = 0; i < dtPo.Rows.Count; i++)
                    {
                        items.Add(new ListItem(dtPo.Rows[i]["category_work"].ToString(), dtPo.Rows[i]["category_work_id"].ToString()));
                    }
                    ddlCategory.Items.AddRange(items.ToArray());
                    ddlCategory.SelectedIndex = 0;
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
                // Re-enabled first so that Administrator, who returns early, always gets a free
                // choice.
                ddlULB.Enabled = true;
                if (Session["name"].ToString() == "Administrator")
                    return;
                // The session name is matched against ulb_name. On a match, that body is selected
                // and the list is disabled, so the user can only enter work for it. With no match,
                // the list stays enabled on its first entry.
                DataTable dtblulb = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + EscapeSqlText(Session["name"].ToString().Trim()) + "'");
                if (dtblulb.Rows.Count > 0)
                {
                    ListItem lstulb = ddlULB.Items.FindByText(dtblulb.Rows[0]["ulb_name"].ToString().Trim());
                    if (lstulb != null)
                    {
                        ddlULB.ClearSelection();
                        lstulb.Selected = true;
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
                DataTable dtPo;
                // Administrator gets dumpsites for the chosen body; everyone else gets their own
                // body's dumpsites whatever the dropdown shows.
                if (Session["name"].ToString() == "Administrator")
                {
                    dtPo = objDataTransaction.SelectDataTable("select distinct dumpsite_location,slno from ancillary_dumpsitemaster where ulb_name='" + EscapeSqlText(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno");
                }
                else
                {
                    dtPo = objDataTransaction.SelectDataTable("select distinct dumpsite_location,slno from ancillary_dumpsitemaster where ulb_name='" + EscapeSqlText(Session["name"].ToString().Trim()) + "' order by slno");
                }
                // If the body has no dumpsites, the list stays empty.
                ddlDumpsite.Items.Clear();
                if (dtPo.Rows.Count > 0)
                {
                    List<ListItem> items = new List<ListItem>();
                    List<ListItem> itemssel = new List<ListItem>();
                    if (dtPo.Rows.Count > 0)
                    {
                        ddlDumpsite.Items.Clear();
                        for (int i = 0; i < dtPo.Rows.Count; i++)
                        {
                            // The dumpsite's slno becomes the item value and is saved as
                            // dumpsite_location_slno.
                            items.Add(new ListItem(dtPo.Rows[i]["dumpsite_location"].ToString(), dtPo.Rows[i]["slno"].ToString()));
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
        }
        private void LoadDumpsite()
        {
            try
            {
                DataTable dtPo;
                // Same query as ddlULB_SelectedIndexChanged. Unlike that handler, it leaves the
                // list's existing items in place when no rows come back.
                if (Session["name"].ToString()=="Administrator")
                {
                    dtPo = objDataTransaction.SelectDataTable("select distinct dumpsite_location,slno from ancillary_dumpsitemaster where ulb_name='" + EscapeSqlText(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno");
                }
                else
                {
                    dtPo = objDataTransaction.SelectDataTable("select distinct dumpsite_location,slno from ancillary_dumpsitemaster where ulb_name='" + EscapeSqlText(Session["name"].ToString().Trim ()) + "' order by slno");
                }

                if (dtPo.Rows.Count > 0)
                {
                    List<ListItem> items = new List<ListItem>();
                    List<ListItem> itemssel = new List<ListItem>();
                    if (dtPo.Rows.Count > 0)
                    {
                        ddlDumpsite.Items.Clear();
                        for (int i = 0; i < dtPo.Rows.Count; i++)
                        {
                            items.Add(new ListItem(dtPo.Rows[i]["dumpsite_location"].ToString(), dtPo.Rows[i]["slno"].ToString()));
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
        }
        private void LoadType()
        {
            try
            {
                // Both lists are cleared first, so repeated calls from SetZero and
                // ddlCategory_SelectedIndexChanged do not add duplicates.
                if (chktype.Items.Count > 0)
                {
                    chktype.Items.Clear();
                }
                if (chktypeid.Items.Count > 0)
                {
                    chktypeid.Items.Clear();
                }

                // Types are filtered by the selected category's display text, not by its id.
                DataTable dtPo = objDataTransaction.SelectDataTable("select distinct work_type_id,work_type from ancillarycomposit_category where category_work='" + EscapeSqlText(ddlCategory.SelectedItem.ToString().Trim()) + "' order by work_type");
                List<ListItem> items = new List<ListItem>();
                if (dtPo.Rows.Count > 0)
                {
                    for (int i = 0; i < dtPo.Rows.Count; i++)
                    {
                        // The two lists are filled in step, so index i in chktype and index i in
                        // chktypeid describe the same row. btnSave_Click relies on that pairing to
                        // pick the ids of checked types. Add(string) makes each item's text and
                        // value the same string.
                        chktype.Items.Add(dtPo.Rows[i]["work_type"].ToString());
                        chktypeid.Items.Add(dtPo.Rows[i]["work_type_id"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        protected void ddlCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadType();
        }
        private void SetZero()
        {
            // Today's date in India Standard Time, formatted dd/MM/yyyy, becomes the default
            // meeting date.
            TimeZoneInfo tst = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string strDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tst).ToString("dd/MM/yyyy");
            txtshpcapprvmeetingdt.Text = strDate;

            ddlDumpsite.SelectedIndex = 0;
            ddlCategory.SelectedIndex = 0;
            // Reloads the types so the checkboxes match the first category just selected.
            LoadType();
            if (chktype.Items.Count > 0)
            {
                for (int i = 1; i <= chktype.Items.Count; i++)
                {
                    chktype.Items[i - 1].Selected = false;
                }
            }
            if (chktypeid.Items.Count > 0)
            {
                for (int i = 1; i <= chktypeid.Items.Count; i++)
                {
                    chktypeid.Items[i - 1].Selected = false;
                }
            }
            txtNameofthework.Text = "";
            // "0" counts as missing in btnSave_Click, so the user must enter a real amount before
            // saving.
            txtVettedAmt.Text = "0";
            txtshpcapprvmeetingno.Text = "";
            ddlImplAgency.SelectedIndex = 0;            
        }
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears the forms-authentication ticket and the session values that Page_Load and
                // the other methods read, then ends the session.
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
                HttpContext objHttpContext = HttpContext.Current;

                // Passing false lets the current request finish its lifecycle instead of ending
                // the response immediately.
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
                // Cuts the value at fixed positions: characters 6 to 9 give the year, 3 and 4 the
                // month, 0 and 1 the day. A "dd/MM/yyyy" value becomes "yyyy/MM/dd". Input shorter
                // than ten characters throws, gets logged, and comes back unchanged.
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception err)
            {
                clsLogWriter.writeEx(err, this);
                return strValue;
            }

        }
        protected string LocalDateTime(object strDateTime)
        {
            string strLocalDateTime = strDateTime.ToString();
            try
            {
                // Splits on '/', zero-pads the first two parts, and keeps only the first four
                // characters of the third, which drops any time part. It then swaps the first two
                // parts, so "M/d/yyyy h:mm" becomes "dd/MM/yyyy". Any failure returns the original
                // text.
                string[] strArr = strLocalDateTime.Split('/');
                if (strArr[0].Length == 1)
                {
                    strArr[0] = "0" + strArr[0];
                }
                if (strArr[1].Length == 1)
                {
                    strArr[1] = "0" + strArr[1];
                }
                strArr[2] = strArr[2].Substring(0, 4);
                strLocalDateTime = strArr[1] + '/' + strArr[0] + '/' + strArr[2];
                return strLocalDateTime;
            }
            catch (Exception)
            {
                return strLocalDateTime;
            }
        }
        protected string DatabaseDateTime(object strDateTime)
        {
            string strDataBaseDateTime = strDateTime.ToString();
            try
            {
                string[] strArr = strDataBaseDateTime.Split('/');
                if (strArr[0].Length == 1)
                {
                    strArr[0] = "0" + strArr[0];
                }
                if (strArr[1].Length == 1)
                {
                    strArr[1] = "0" + strArr[1];
                }
                strArr[2] = strArr[2].Substring(0, 4);
                // Same splitting and padding as LocalDateTime, but it reorders to
                // year-first-second: "M/d/yyyy h:mm" becomes "yyyy-MM-dd".
                strDataBaseDateTime = strArr[2] + '-' + strArr[0] + '-' + strArr[1];
                return strDataBaseDateTime;
            }
            catch (Exception)
            {
                return strDataBaseDateTime;
            }
        }
        private static string EscapeSqlText(string strValue)
        {
            if (strValue == null)
                return "";
            // Null becomes an empty string. Backslashes and single quotes are doubled, so a'b\c
            // becomes a''b\\c, ready for a single-quoted SQL literal.
            return strValue.Replace("\\", "\\\\").Replace("'", "''");
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The work name has quotes removed and backslashes doubled, exactly as the insert
                // below stores it. The duplicate check therefore compares against the stored form
                // of the name.
                string strsql = "select * from ancillary_workdetails where nameofthe_work='" + txtNameofthework.Text.Replace("'", "").Replace("\\", "\\\\").Trim() + "'";
                DataTable dt = objDataTransaction.SelectDataTable(strsql);
                if (dt.Rows.Count > 0)
                {
                    // Every alert on this page uses the key "alertMessage", so only one alert
                    // script is registered per response.
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Work already exist')", true);
                    return;

                }
                // A blank amount or the literal "0" is rejected. "0.00" passes this check.
                if (txtNameofthework.Text.Trim() == "" || txtVettedAmt.Text.Trim()==""|| txtVettedAmt.Text.Trim() == "0")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }
                decimal decVettedAmt;
                // NumberStyles.Number with the invariant culture accepts thousands separators and
                // a '.' decimal point, so "1,250.50" parses to 1250.50.
                if (!decimal.TryParse(txtVettedAmt.Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out decVettedAmt))
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Invalid vetted amount')", true);
                    return;
                }
                DataTable dtls = new DataTable();
                String strWorkSlno = "";
                // The lock covers both reading the maximum and the insert. Releasing it between
                // them would let two saves in this process reuse the same number.
                lock (objSlnoLock)
                {
                // The cast makes MAX compare numbers rather than strings, so unpadded values
                // stored in slno still sort correctly.
                dtls = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM ancillary_workdetails");

                if (dtls != null)
                {
                    // An empty table makes MAX return NULL, read here as an empty string. Treating
                    // that as 0 makes the first serial "0000000001".
                    if (dtls.Rows[0]["totrec"].ToString() == "")
                    {
                        dtls.Rows[0]["totrec"] = 0;
                    }
                    strWorkSlno = (Int32.Parse(dtls.Rows[0]["totrec"].ToString()) + 1).ToString();
                    // Left-pads to ten characters. A maximum of 41 gives "42", then eight zeros
                    // plus "42", which is "0000000042". An eleven-digit result makes the Substring
                    // length negative and throws into the catch.
                    strWorkSlno = "0000000000".Substring(0, "0000000000".Length - strWorkSlno.Length) + strWorkSlno;
                }
                string strWorktype = "";
                string strWorktypeid = "";
                if (chktype.Items.Count > 0)
                {
                    // Selected types and their paired ids are joined with a trailing "^". Checking
                    // the first and third of types A, B and C, with ids 1, 2 and 3, gives "A^C^"
                    // and "1^3^". With nothing checked, both columns are written as NULL.
                    for (int i = 1; i <=chktype.Items.Count; i++)
                    {
                        if(chktype.Items[i-1].Selected==true)
                        {
                            strWorktype = strWorktype + chktype.Items[i - 1].Value.ToString() + "^";
                            strWorktypeid = strWorktypeid + chktypeid.Items[i - 1].Value.ToString() + "^";
                        }
                    }
                }
                TimeZoneInfo tst = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // The insert timestamp uses India Standard Time, the same zone as the default
                // meeting date.
                string iscreatedate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tst).ToString("yyyy-MM-dd HH:mm:ss");

                String strsqlInsert;
                // Fifteen columns. The fifteen values appended below must keep exactly this order.
                strsqlInsert = "Insert into ancillary_workdetails(slno,ulb_code,ulb_name,dumpsite_location_slno,dumpsite_location,category_work_id,category_work,work_type_id,work_type,nameofthe_work,vetted_amt,shpc_approval_mmetingno,shpc_approval_mmetingdt,impl_agency,ins_dt) values(";
                strsqlInsert = strsqlInsert + "'" + strWorkSlno.Trim() + "',";
                strsqlInsert = strsqlInsert + "'" + EscapeSqlText(ddlULB.SelectedValue.ToString().Trim()) + "',";
                strsqlInsert = strsqlInsert + "'" + EscapeSqlText(ddlULB.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                strsqlInsert = strsqlInsert + "'" + EscapeSqlText(ddlDumpsite.SelectedValue.ToString().Trim()) + "',";
                strsqlInsert = strsqlInsert + "'" + EscapeSqlText(ddlDumpsite.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                strsqlInsert = strsqlInsert + "'" + EscapeSqlText(ddlCategory.SelectedValue.ToString().Trim()) + "',";
                strsqlInsert = strsqlInsert + "'" + EscapeSqlText(ddlCategory.SelectedItem.ToString().Trim().Replace("'", "")) + "',";

                strsqlInsert += strWorktypeid.Equals("") ? "NULL," : "'" + EscapeSqlText(strWorktypeid.Replace("'", "").Trim()) + "',";
                strsqlInsert += strWorktype.Equals("") ? "NULL," : "'" + EscapeSqlText(strWorktype.Replace("'", "").Trim()) + "',";
                strsqlInsert += txtNameofthework.Text.Equals("") ? "NULL," : "'" + txtNameofthework.Text.Replace("'", "").Replace("\\", "\\\\").Trim() + "',";
                // Written unquoted as a numeric literal. Invariant formatting keeps '.' as the
                // decimal separator whatever the server culture is.
                strsqlInsert += txtVettedAmt.Text.Equals("") ? "NULL," : decVettedAmt.ToString(CultureInfo.InvariantCulture) + ",";
                strsqlInsert += txtshpcapprvmeetingno.Text.Equals("") ? "NULL," : "'" + txtshpcapprvmeetingno.Text.Replace("'", "").Replace("\\", "\\\\").Trim() + "',";
                // An empty date, or the literal placeholder "dd/mm/yyyy", is stored as NULL.
                strsqlInsert += (txtshpcapprvmeetingdt.Text.Equals("") || txtshpcapprvmeetingdt.Text == "dd/mm/yyyy") ? "NULL," : "'" + EscapeSqlText(clsContant.convDate_yyymmdd(txtshpcapprvmeetingdt.Text)) + "',";

                strsqlInsert = strsqlInsert + "'" + EscapeSqlText(ddlImplAgency.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                strsqlInsert = strsqlInsert + "'" + iscreatedate.ToString() + "')";
                // A positive affected-row count is the only sign of success. Zero or less shows
                // the failure alert.
                int retVal = objDataTransaction.executeNonSelectSQL(strsqlInsert);
                if (retVal > 0)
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
                // Any exception from the queries or the serial-number padding ends up here. It is
                // logged and reported as not saved.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            // SetZero runs after every save attempt that does not throw. It does not run on the
            // early returns or after an exception, so then the user's input stays in place.
            SetZero();
        }
        protected void setCalculation(object sender, EventArgs e)
        {

        }
    }
}
