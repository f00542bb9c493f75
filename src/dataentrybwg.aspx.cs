/*
 * Serves a data-entry form that saves one row into the bwg_plan table. Page_Load redirects
 * visitors with no session name to the login page. On first load it fills the ULB dropdown from
 * ulb_master, fixes that dropdown for non-Administrator names, and resets the inputs through
 * SetZero. btnSave_Click checks the mandatory fields, then, under a static lock, reads the highest
 * slno, builds and runs the INSERT, and shows a browser alert. The date helpers reorder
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
using System.Data.Odbc;
using MySql.Data;
using MySql.Data.MySqlClient;
using System.Collections.Generic;

namespace sybevan
{
    public partial class dataentrybwg : System.Web.UI.Page
    {
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect with true ends the response at once, so a request with no session name
            // never reaches the Session["name"].ToString() call below.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            // Opens the connections that every SelectDataTable and executeNonSelectSQL call on
            // this page uses, so it must run before any handler queries.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;

                clsContant.intTempSlNo = 1;
                // LoadULB must run before LockControls, because LockControls looks up its
                // selection among the items LoadULB adds.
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
        /// Fills ddlULB with each ulb_master row, using ulb_name as the text and ulb_code as the
        /// value, sorted by name. When the table has no rows, the existing items are left alone.
        /// Errors are logged and not rethrown.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dtulb = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> items = new List<ListItem>();

                if (dtulb.Rows.Count > 0)
                {

                    ddlULB.Items.Clear();
                    for (int intUpcount = 0; intUpcount < dtulb.Rows.Count; intUpcount++)
                    {
                        items.Add(new ListItem(dtulb.Rows[intUpcount]["ulb_name"].ToString(), dtulb.Rows[intUpcount]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(items.ToArray());

                    // Selects the first name in alphabetical order as the default.
                    ddlULB.SelectedIndex = 0;

                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

        }

        /// <summary>
        /// If the session name is not "Administrator", finds the ulb_master row whose ulb_name
        /// equals the trimmed session name, selects it in ddlULB and disables the dropdown. When no
        /// row matches, the dropdown stays enabled and keeps its current selection.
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
                    DataTable dtstt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                    if (dtstt.Rows.Count > 0)
                    {
                        // Matching is by the item text, so it depends on the trimmed names
                        // matching exactly.
                        ListItem item = ddlULB.Items.FindByText(dtstt.Rows[0]["ulb_name"].ToString().Trim());
                        if (item != null)
                        {
                            ddlULB.ClearSelection();
                            item.Selected = true;
                        }
                        ddlULB.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Resets every input to its default: the current India Standard Time date as dd/MM/yyyy,
        /// numeric fields to "0", text fields to empty, and each dropdown to its first item.
        /// FindSystemTimeZoneById throws if the host has no zone with this id.
        /// </summary>
        private void SetZero()
        {
            TimeZoneInfo tst = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string strUtcTogistTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tst).ToString("dd/MM/yyyy");

            txtDateof.Text = strUtcTogistTime;
            // Ward "0" is treated as blank by btnSave_Click, so the user must enter a ward before
            // a save is accepted.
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

        }
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                FormsAuthentication.SignOut();
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                // Abandon drops the whole session after the known keys are cleared, so the login
                // check in Page_Load sends the next request to the login page.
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
                // With false, the current request finishes its page lifecycle instead of ending at
                // once.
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
        /// Rearranges a "dd/MM/yyyy" string into "yyyy/MM/dd" by position: characters 6–9, then
        /// 3–4, then 0–1. A string shorter than 10 characters throws, is logged, and is returned
        /// unchanged.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                strValue = strValue.Substring(6, 4) + '/' + strValue.Substring(3, 2) + '/' + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                return strValue;
            }
        }

        /// <summary>
        /// Splits on '/', pads the first two parts to two digits, keeps the first 4 characters of
        /// the third part (dropping any time that follows), and swaps the first two parts. For
        /// example, "3/7/yyyy hh:mm" becomes "07/03/yyyy". A value with too few parts returns the
        /// original text. A null argument throws before the try block.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string result = strDateTime.ToString();
            try
            {
                string[] stringDateTime = result.Split(new char[] { '/' });
                if (stringDateTime[0].Length == 1)
                {
                    stringDateTime[0] = "0" + stringDateTime[0];
                }
                if (stringDateTime[1].Length == 1)
                {
                    stringDateTime[1] = "0" + stringDateTime[1];
                }
                stringDateTime[2] = stringDateTime[2].Substring(0, 4);

                result = stringDateTime[1] + '/' + stringDateTime[0] + '/' + stringDateTime[2];
                return result;
            }
            catch (Exception)
            {
                return result;
            }
        }

        /// <summary>
        /// Uses the same padding and trimming as LocalDateTime but writes "year-part0-part1" with
        /// dashes. For example, "3/7/yyyy hh:mm" becomes "yyyy-03-07". Malformed input returns the
        /// original text.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string result = strDateTime.ToString();
            try
            {
                string[] stringDateTime = result.Split(new char[] { '/' });
                if (stringDateTime[0].Length == 1)
                {
                    stringDateTime[0] = "0" + stringDateTime[0];
                }
                if (stringDateTime[1].Length == 1)
                {
                    stringDateTime[1] = "0" + stringDateTime[1];
                }
                stringDateTime[2] = stringDateTime[2].Substring(0, 4);

                result = stringDateTime[2] + '-' + stringDateTime[0] + '-' + stringDateTime[1];
                return result;
            }
            catch (Exception)
            {
                return result;
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Date and ward are the only checked fields. A ward left at the "0" set by SetZero
                // counts as missing.
                if (txtDateof.Text.Trim() == "" || txtWard.Text.Trim() == "" || txtWard.Text.Trim() == "0")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }

                DataTable dtEntryNo=new DataTable();
                string strEntNo = "";
                // objSlnoLock is static, so reading the max slno and inserting the row happen as
                // one step across concurrent requests in this application domain. The lock does
                // not cover other processes.
                lock (objSlnoLock)
                {
                // slno is cast to UNSIGNED so the maximum is numeric rather than a text
                // comparison.
                dtEntryNo = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM bwg_plan");
                if (dtEntryNo != null)
                {
                    // On an empty table MAX returns NULL. It reads back as DBNull with empty text,
                    // so 0 is used and the first slno becomes 1.
                    if (dtEntryNo.Rows[0]["totrec"].ToString() == "")
                    {
                        dtEntryNo.Rows[0]["totrec"] = 0;
                    }
                    strEntNo = (int.Parse(dtEntryNo.Rows[0]["totrec"].ToString()) + 1).ToString();
                    // Left-pads to ten digits. For example, a max of 41 gives "42" and then
                    // "0000000042". A number longer than ten digits makes Substring throw. If
                    // dtEntryNo is null, strEntNo stays empty.
                    strEntNo = "0000000000".Substring(0, "0000000000".Length - strEntNo.Length) + strEntNo;
                }

                string strUlbCode = ddlULB.SelectedValue.ToString().Trim();
                string strUlbName = ddlULB.SelectedItem.ToString().Trim();
                // For non-Administrator names, the ULB code and name come from ulb_master and not
                // from the disabled dropdown. If no row matches, the dropdown's values are kept.
                if (Session["name"].ToString() != "Administrator")
                {
                    DataTable dtstt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                    if (dtstt != null && dtstt.Rows.Count > 0)
                    {
                        strUlbCode = dtstt.Rows[0]["ulb_code"].ToString().Trim();
                        strUlbName = dtstt.Rows[0]["ulb_name"].ToString().Trim();
                    }
                }

                TimeZoneInfo tst = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                string strUtcTogistTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tst).ToString("yyyy-MM-dd HH:mm:ss");

                // The column list and the value list below must stay in the same order and count:
                // 17 columns. Each value is either NULL or single quotes removed and then
                // MySqlHelper-escaped inside quotes.
                string strSql = "Insert into bwg_plan(slno,ulb_code,ulb_name,entrdt,ward_no,category_bwg,name_loc_bwg,num_waste_generator,wet_aproxwastegen,dry_aproxwastegen,contper_name,contper_contactno,modeofprocss,inhousemodeofprocss,procsscapaperday,ulbmnthsrvchrgcoll,ins_dt) values(";
                strSql = strSql + "'" + strEntNo.Trim() + "',";
                strSql = strSql + "'" + MySqlHelper.EscapeString(strUlbCode) + "',";
                strSql = strSql + "'" + MySqlHelper.EscapeString(strUlbName.Replace("'", "")) + "',";
                strSql = strSql + (txtDateof.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtDateof.Text)) + "',");
                strSql = strSql + (txtWard.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtWard.Text.Replace("'", "").Trim()) + "',");
                
                // Dropdown fields store the item text (SelectedItem.ToString()) and not the item
                // value.
                strSql = strSql + (ddlCatebwg.SelectedItem.ToString().Trim().Equals("")  ? "NULL," : "'" + MySqlHelper.EscapeString(ddlCatebwg.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',");
                strSql = strSql + (txtNmLocBWG.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtNmLocBWG.Text.Replace("'", "").Trim()) + "',");
                strSql = strSql + (txtNumWasteGen.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtNumWasteGen.Text.Replace("'", "").Trim()) + "',");
                strSql = strSql + (txtwetwaste.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtwetwaste.Text.Replace("'", "").Trim()) + "',");
                strSql = strSql + (txtdrywaste.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtdrywaste.Text.Replace("'", "").Trim()) + "',");
                strSql = strSql + (txtCntrPerName.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtCntrPerName.Text.Replace("'", "").Trim()) + "',");
                strSql = strSql + (txtCntrPerContNo.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtCntrPerContNo.Text.Replace("'", "").Trim()) + "',");
                
                strSql = strSql + (ddlmodeofprocss.SelectedItem.ToString().Trim().Equals("")  ? "NULL," : "'" + MySqlHelper.EscapeString(ddlmodeofprocss.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',");
                strSql = strSql + (ddlinhousemodeofprocss.SelectedItem.ToString().Trim().Equals("")  ? "NULL," : "'" + MySqlHelper.EscapeString(ddlinhousemodeofprocss.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',");
                strSql = strSql + (txtprocsscapaperday.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtprocsscapaperday.Text.Replace("'", "").Trim()) + "',");
                strSql = strSql + (txtulbmnthsrvchrgcoll.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtulbmnthsrvchrgcoll.Text.Replace("'", "").Trim()) + "',");
                // ins_dt records the save time in India Standard Time, formatted yyyy-MM-dd
                // HH:mm:ss.
                strSql = strSql + "'" + strUtcTogistTime.ToString() + "')";

                int intSave = objDataTransaction.executeNonSelectSQL(strSql);

                // Success is judged only by the affected-row count returned by
                // executeNonSelectSQL.
                if (intSave > 0)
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
                // Returning here skips SetZero, so after an exception the user's entered values
                // stay on the form.
                return;
            }

            // This runs whether or not the insert added a row, so the form is reset to its
            // defaults after every attempt that does not throw.
            SetZero();

        }


        protected void setCalculation(object sender, EventArgs e)
        {
           
        }

        public string strCurVaccin = "";
        /// <summary>
        /// Shared by all instances of this page, which is what lets it serialize slno generation
        /// between requests.
        /// </summary>
        private static readonly object objSlnoLock = new object();
        public string strCurCode = "";
        private int intFlag = 0;
        /// <summary>
        /// Each page instance creates its own instance; Page_Load opens its connections.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
    }
}
