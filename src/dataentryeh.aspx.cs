/*
 * Records one row per submission into the enumeration_plan table for a chosen ULB and shows the
 * result as a browser alert. Page_Load turns away requests with no session name and opens the
 * database connections. On first load it fills the ULB list, locks it to the user's own ULB when
 * one matches, and resets the form. A save checks the required fields, takes the next ten-digit
 * serial under a static lock, builds the insert from the form values and, unless it throws, clears
 * the form. The date helpers reorder slash-separated date strings for display or storage.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AjaxControlToolkit;
using System.Data.OleDb;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using MySql.Data.MySqlClient;
using System.Collections.Generic;

namespace sybevan
{
    public partial class dataentryeh : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        int intFlag = 0;
        /// <summary>
        /// Static, so one lock object is shared by every request in the application domain; it
        /// serializes reading the highest serial and inserting the next one within this process.
        /// </summary>
        private static readonly object objSlnoLock = new object();
        /// <summary>
        /// Created per page instance; createDbConnections must run on it before any query in the
        /// request, which Page_Load does on every request, postbacks included.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        
        protected void Page_Load(object sender, EventArgs e)
        {
            // The redirect passes true and ends the response, so the Session["name"].ToString()
            // below is not reached with a null name.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
			
			if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;
                clsContant.intTempSlNo = 1;

                // LoadULB must come before LockControls, which searches the list items it adds;
                // SetZero then puts the form fields into their starting state.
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
        /// Fills ddlULB from ulb_master in ulb_name order, with the name as text and ulb_code as
        /// value, and selects the first entry; exceptions are logged and the list is left as it
        /// was.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dtAllUser = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> listItems = new List<ListItem>();
                // With no rows the list is neither cleared nor changed.
                if (dtAllUser.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtAllUser.Rows.Count; i++)
                    {
                        listItems.Add(new ListItem(dtAllUser.Rows[i]["ulb_name"].ToString(), dtAllUser.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(listItems.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Keeps the ULB list open for the Administrator login. For other users it looks up a
        /// ulb_master row whose name equals the login name, selects the matching list item by text
        /// and disables the list so the user can only save for that ULB.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                if (Session["name"].ToString() == "Administrator") return;
                DataTable dtLogin = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                if (dtLogin.Rows.Count > 0)
                {
                    ListItem item2 = ddlULB.Items.FindByText(dtLogin.Rows[0]["ulb_name"].ToString().Trim());
                    if (item2 != null)
                    {
                        ddlULB.ClearSelection();
                        item2.Selected = true;
                    }
                    // Runs whenever a master row matched, even if FindByText found no item, in
                    // which case the list is disabled with the earlier selection kept.
                    ddlULB.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Resets the form after first load and after a save, with the entry date set to today in
        /// India Standard Time as dd/MM/yyyy.
        /// </summary>
        private void SetZero()
        {
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string strCurDt = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy");
            
            txtDateof.Text = strCurDt;
            // btnSave_Click rejects a ward of "0", so this default forces the user to enter a real
            // ward.
            txtWard.Text = "0";
            txtoccupanthousehold.Text = "";
            txttypeoccupant.Text = "";
            ddlOwnTent.SelectedIndex = 0;
            txtAddLoc.Text = "";
            txtMobNo.Text = "";
            txtNoExistPers.Text = "0";
            txtNirmalBandhu.Text = "";
            ddlhouseholdbins.SelectedIndex = 0;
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
                HttpContext context = HttpContext.Current;
                // Passing false lets the rest of the page lifecycle run instead of ending the
                // response.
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
        /// Reads fixed positions from a dd/MM/yyyy string (day at 0, month at 3, year at 6) and
        /// returns yyyy/MM/dd. A shorter string makes Substring throw, and the input is logged and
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
        /// Splits on '/', pads the first two fields to two digits and swaps them, so "M/d/yyyy
        /// h:mm:ss" becomes "dd/MM/yyyy". Any failure, such as fewer than three fields, silently
        /// returns the original string.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strValue = strDateTime.ToString();
            try
            {
                string[] strArrDtTime = strValue.Split('/');
                if (strArrDtTime[0].Length == 1)
                {
                    strArrDtTime[0] = "0" + strArrDtTime[0];
                }
                if (strArrDtTime[1].Length == 1)
                {
                    strArrDtTime[1] = "0" + strArrDtTime[1];
                }
                // Keeping only four characters of the third field drops any time part after the
                // year.
                strArrDtTime[2] = strArrDtTime[2].Substring(0, 4);
                strValue = strArrDtTime[1] + "/" + strArrDtTime[0] + "/" + strArrDtTime[2];
                return strValue;
            }
            catch (Exception ex)
            {
                return strValue;
            }
        }

        /// <summary>
        /// Uses the same splitting and padding as LocalDateTime but returns year-first with dashes,
        /// so "M/d/yyyy h:mm:ss" becomes "yyyy-MM-dd"; on failure the input comes back unchanged.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strValue = strDateTime.ToString();
            try
            {
                string[] strArrDtTime = strValue.Split('/');
                if (strArrDtTime[0].Length == 1)
                {
                    strArrDtTime[0] = "0" + strArrDtTime[0];
                }
                if (strArrDtTime[1].Length == 1)
                {
                    strArrDtTime[1] = "0" + strArrDtTime[1];
                }
                strArrDtTime[2] = strArrDtTime[2].Substring(0, 4);
                strValue = strArrDtTime[2] + "-" + strArrDtTime[0] + "-" + strArrDtTime[1];
                return strValue;
            }
            catch (Exception ex)
            {
                return strValue;
            }
        }

        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Returning here skips SetZero, so what the user typed stays on the form.
                if (txtDateof.Text.Trim() == "" || txtWard.Text.Trim() == "" || txtWard.Text.Trim() == "0")
                {
                    ScriptManager.RegisterClientScriptBlock((Page)this, GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }

                DataTable dtSl = new DataTable();
                string strSlno = "";
                // The lock covers both the MAX query and the insert, so two saves in this process
                // cannot compute the same serial.
                lock (objSlnoLock)
                {
                dtSl = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM enumeration_plan");
                if (dtSl != null)
                {
                    // On an empty table MAX returns NULL, which reads as "", is replaced by 0, and
                    // yields the first serial "0000000001".
                    if (dtSl.Rows[0]["totrec"].ToString() == "")
                        dtSl.Rows[0]["totrec"] = 0;

                    strSlno = (int.Parse(dtSl.Rows[0]["totrec"].ToString()) + 1).ToString();
                    // Left-pads the serial to ten digits, e.g. 57 becomes "0000000057"; a value
                    // already longer than ten digits makes Substring throw and the save is
                    // abandoned.
                    strSlno = "0000000000".Substring(0, "0000000000".Length - strSlno.Length) + strSlno;
                }
                
                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // The insert time is stored as India Standard Time in MySQL datetime text form.
                string strCurDt = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");

                // The fourteen columns here must stay in the same order as the fourteen values
                // appended below.
                string SqlStr = "Insert into enumeration_plan(slno,ulb_code,ulb_name,entrdt,ward_no,name_occupant,type_occupant,own_tent,add_location,mob_no,exist_person,nirmal_bandhu,household_bin_provd,ins_dt) values(";
                SqlStr = SqlStr + "'" + strSlno.Trim() + "',";
                SqlStr = SqlStr + "'" + MySqlHelper.EscapeString(ddlULB.SelectedValue.ToString().Trim()) + "',";
                // The ULB name is taken from the list's display text with single quotes removed,
                // while ulb_code comes from its value.
                SqlStr = SqlStr + "'" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                SqlStr += txtDateof.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtDateof.Text)) + "',";
                SqlStr += txtWard.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtWard.Text.Replace("'", "").Trim()) + "',";
                // Emptiness is tested before trimming, so a field of only spaces is stored as ''
                // rather than NULL.
                SqlStr += txtoccupanthousehold.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtoccupanthousehold.Text.Replace("'", "").Trim()) + "',";
                SqlStr += txttypeoccupant.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txttypeoccupant.Text.Replace("'", "").Trim()) + "',";
                SqlStr += ddlOwnTent.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddlOwnTent.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                SqlStr += txtAddLoc.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtAddLoc.Text.Replace("'", "").Trim()) + "',";
                SqlStr += txtMobNo.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtMobNo.Text.Replace("'", "").Trim()) + "',";
                SqlStr += txtNoExistPers.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtNoExistPers.Text.Replace("'", "").Trim()) + "',";
                SqlStr += txtNirmalBandhu.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtNirmalBandhu.Text.Replace("'", "").Trim()) + "',";
                SqlStr += ddlhouseholdbins.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddlhouseholdbins.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                SqlStr = SqlStr + "'" + strCurDt.ToString() + "')";

                // Any positive row count counts as saved; zero shows the not-saved alert.
                int intChk = objDataTransaction.executeNonSelectSQL(SqlStr);
                if (intChk > 0)
                {
                    ScriptManager.RegisterClientScriptBlock((Page)this, GetType(), "alertMessage", "alert('Record saved Successfully')", true);
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock((Page)this, GetType(), "alertMessage", "alert('Record not saved')", true);
                }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a missing list selection or a failed insert, is logged
                // and ends the handler before SetZero, keeping the user's input.
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock((Page)this, GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            // Reached after either alert from the insert result, so the form is cleared even when
            // no row was inserted.
            SetZero();
        }

        protected void setCalculation(object sender, EventArgs e)
        {
        }
    }
}
