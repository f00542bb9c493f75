/*
 * Lets a signed-in user record a drain and road cleaning plan for one ULB, saving it as a row in
 * drainclean_plan. Page_Load sends users without a session name to the login page and opens the
 * database connections. On the first load it fills the ULB list, ties non-administrators to their
 * own ULB and resets the form. Saving checks the required fields and takes the next serial number
 * under a lock held by all pages of this class in the process. It then builds one INSERT from the
 * form and shows an alert with the result.
 */
using System;
using System.Data;
using System.Globalization;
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
    public partial class dataentrydc : System.Web.UI.Page
    {
      public string strCurVaccin = "";
      public string strCurCode = "";
      public string strGpId;
       public string strFileNm;
       public string strChildId;
       public string strChldCatg;
        public string strCategory;
        public string strChildNew ;
        int intFlag = 0;


    /// <summary>
    /// Each page instance gets its own transaction object, and Page_Load calls createDbConnections
    /// on every request before any query runs.
    /// </summary>
    DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
    /// <summary>
    /// Being static, this lock is shared by every request in the application process, so two saves
    /// here cannot read the same MAX(slno) before either inserts.
    /// </summary>
    private static readonly object objSlnoLock = new object();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect(url) ends the response, so the Session["name"].ToString() call
            // below never runs with a null name.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx");
            }

            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;
                // Runs only on the first request, together with the list, lock and reset calls, so
                // postbacks keep the values the user entered.
                clsContant.intTempSlNo = 1;
                LoadULB();
                LockControls();
                SetZero();
              
                 if (Session["role"].ToString() == "Administrator")
                 {
                 
                    
                    
                }
                else if (Session["role"].ToString() == "CVC" || Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB" || Session["role"].ToString() == "CVCDISTRICT")
                {


                }


            }
        }

        /// <summary>
        /// Items show ulb_name and carry ulb_code as their value, ordered by name, and the first
        /// one is selected. If the query returns no rows, the existing items are left as they are,
        /// and errors are only logged.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> filters = new List<ListItem>();
                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        filters.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(filters.ToArray());
                    ddlULB.SelectedIndex = 0;

                }

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);

            }
        }

        /// <summary>
        /// Must run after LoadULB, because it selects an item that LoadULB added.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;

                // This checks the session name, not the role. A user named Administrator keeps the
                // dropdown enabled with the first ULB selected.
                if (Session["name"].ToString() == "Administrator") return;

                // The user's name is matched against ulb_name. The dropdown is locked only when a
                // row matches and a list item has the same text. With no match, the user can still
                // pick any ULB.
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                if (dt.Rows.Count > 0)
                {
                    ListItem items;
                    items = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                    if (items != null)
                    {
                        ddlULB.ClearSelection();
                        items.Selected = true;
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
        /// Resets all entry controls to their default values.
        /// </summary>
        private void SetZero()
        {
            // The Windows time zone id is used so the default entry date follows Indian local
            // time, whatever zone the server runs in.
            TimeZoneInfo cstZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string strCurDt = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, cstZone).ToString("dd/MM/yyyy");

            txtDateof.Text = strCurDt;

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
          
            



        }

        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
            // Signing out removes the forms-authentication ticket. The session is cleared and
            // abandoned so the Page_Load check sends the next request back to login.
            FormsAuthentication.SignOut();

            Session["user_id"] = null;
            Session["name"] = null;
            Session["role"] = null;
            Session.Abandon();
            Response.Redirect("~/Account/Login.aspx");
               
            }
            catch (Exception ex) {
                clsLogWriter.writeEx(ex, this);

            }
        }

        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try {
                HttpContext context = HttpContext.Current;

                // Passing false lets the request finish normally instead of stopping the thread,
                // so the catch is not reached by the redirect itself.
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
        /// Takes the value by position, with day in characters 0–1, month in 3–4 and year in 6–9,
        /// and returns yyyy/MM/dd. Shorter input throws, which is logged, and the input is returned
        /// unchanged.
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
        /// Splits on '/', pads the first two parts to two digits and keeps only the first four
        /// characters of the third, which drops any time part. It returns the parts as
        /// second/first/year, so the first two fields swap places. Any failure returns the original
        /// string.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            String dtFrom = strDateTime.ToString();

            try
            {
                string dtTemp = dtFrom;
                string[] strDt = dtTemp.Split('/');
                if (strDt[0].Length == 1)
                {
                    strDt[0] = "0" + strDt[0];
                }
                if (strDt[1].Length == 1)
                {
                    strDt[1] = "0" + strDt[1];
                }
                strDt[2] = strDt[2].Substring(0, 4);
                dtFrom = strDt[1] + "/" + strDt[0] + "/" + strDt[2];
                return dtFrom;
            }
            catch (Exception)
            {
                return dtFrom;
            }
        }

        /// <summary>
        /// Uses the same padding and trimming as LocalDateTime but outputs year-first-second with
        /// dashes. For example, a first part of 3 becomes 03 in the middle position. Input with
        /// fewer than three parts falls to the catch and is returned unchanged.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            String dtFrom = strDateTime.ToString();

            try
            {
                string dtTemp = dtFrom;
                string[] strDt = dtTemp.Split('/');
                if (strDt[0].Length == 1)
                {
                    strDt[0] = "0" + strDt[0];
                }
                if (strDt[1].Length == 1)
                {
                    strDt[1] = "0" + strDt[1];
                }
                strDt[2] = strDt[2].Substring(0, 4);

                dtFrom = strDt[2] + "-" + strDt[0] + "-" + strDt[1];
                return dtFrom;
            }
            catch (Exception)
            {
                return dtFrom;
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // A ward of 0 counts as missing because SetZero puts 0 in that box.
                if (txtDateof.Text.Trim() == "" || txtWard.Text.Trim() == "" || txtWard.Text.Trim() == "0")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }

                DataTable dt = new DataTable();
                string totalrec = "";


                lock (objSlnoLock)
                {
                // Casting to UNSIGNED makes the comparison numeric, so 0000000010 ranks above
                // 0000000009.
                dt = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM drainclean_plan");
                if (dt != null)
                {
                    // An empty table gives NULL, which reads as an empty string here, so numbering
                    // starts at 1.
                    if (dt.Rows[0]["totrec"].ToString() == "")
                    { dt.Rows[0]["totrec"] = 0; }
                    totalrec = (int.Parse(dt.Rows[0]["totrec"].ToString()) + 1).ToString();
                    // Left-pads to ten characters, so a maximum of 41 becomes 42 and then
                    // 0000000042. A number longer than ten digits makes the Substring length
                    // negative, which throws and is handled by the catch.
                    totalrec = "0000000000".Substring(0, "0000000000".Length - totalrec.Length) + totalrec;


                }


                TimeZoneInfo cstZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // This timestamp is stored in ins_dt. It uses MySQL datetime format, unlike the
                // dd/MM/yyyy display date.
                string strCurDt = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, cstZone).ToString("yyyy-MM-dd HH:mm:ss");

                // The 19 columns listed here must stay in the same order as the 19 values appended
                // below. Each appended piece ends with a comma except the last.
                string strQry1 = "Insert into drainclean_plan(slno,ulb_code,ulb_name,entrdt,ward_no,nirmal_bandhu_assigned,contact_no,drain_length,from_location,to_location,nirmal_bandhu_assigned_rs,contact_no_rs,road_length,from_location_rs,to_location_rs,supervisor_name,supervisor_contact_no,remarks,ins_dt) values(";
                strQry1 += "'" + totalrec.Trim() + "',";
                strQry1 += "'" + MySqlHelper.EscapeString(ddlULB.SelectedValue.ToString().Trim()) + "',";
                // The display text of the selected ULB is stored next to its code.
                strQry1 += "'" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                strQry1 += txtDateof.Text.Equals("") == true ? "NULL," : "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtDateof.Text).ToString()) + "',";
                // The ward is parsed with the invariant culture. Non-numeric text throws, which is
                // logged, an alert is shown and the entered values are kept.
                strQry1 += txtWard.Text.Equals("") == true ? "NULL," : decimal.Parse(txtWard.Text.Replace("'", "").Trim(), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) + ",";
                // A field goes in as NULL only when it is exactly empty. Text of only spaces
                // becomes '' after Trim. Apostrophes are removed before escaping.
                strQry1 += txtNirmalBandhu.Text.Equals("") == true ? "NULL," : "'" + MySqlHelper.EscapeString(txtNirmalBandhu.Text.Replace("'", "").Trim()) + "',";
                strQry1 += txtNirmalBandhuContactNo.Text.Equals("") == true ? "NULL," : "'" + MySqlHelper.EscapeString(txtNirmalBandhuContactNo.Text.Replace("'", "").Trim()) + "',";
                // Under the invariant culture a comma is read as a thousands separator and a dot
                // as the decimal point, so text that is not a number throws.
                strQry1 += txtLngthdraincovrd.Text.Equals("") == true ? "NULL," : decimal.Parse(txtLngthdraincovrd.Text.Replace("'", "").Trim(), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) + ",";

                strQry1 += txtFromLocation.Text.Equals("") == true ? "NULL," : "'" + MySqlHelper.EscapeString(txtFromLocation.Text.Replace("'", "").Trim()) + "',";
                strQry1 += txtToLocation.Text.Equals("") == true ? "NULL," : "'" + MySqlHelper.EscapeString(txtToLocation.Text.Replace("'", "").Trim()) + "',";

                strQry1 += txtNirmalBandhu2.Text.Equals("") == true ? "NULL," : "'" + MySqlHelper.EscapeString(txtNirmalBandhu2.Text.Replace("'", "").Trim()) + "',";
                strQry1 += txtNirmalBandhuCntNo2.Text.Equals("") == true ? "NULL," : "'" + MySqlHelper.EscapeString(txtNirmalBandhuCntNo2.Text.Replace("'", "").Trim()) + "',";
                strQry1 += txtLngthroadcovrd.Text.Equals("") == true ? "NULL," : decimal.Parse(txtLngthroadcovrd.Text.Replace("'", "").Trim(), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) + ",";

                strQry1 += txtFromLocation2.Text.Equals("") == true ? "NULL," : "'" + MySqlHelper.EscapeString(txtFromLocation2.Text.Replace("'", "").Trim()) + "',";
                strQry1 += txtToLocation2.Text.Equals("") == true ? "NULL," : "'" + MySqlHelper.EscapeString(txtToLocation2.Text.Replace("'", "").Trim()) + "',";

                strQry1 += txtSuperVisorNm.Text.Equals("") == true ? "NULL," : "'" + MySqlHelper.EscapeString(txtSuperVisorNm.Text.Replace("'", "").Trim()) + "',";
                strQry1 += txtSuperVisorCnt.Text.Equals("") == true ? "NULL," : "'" + MySqlHelper.EscapeString(txtSuperVisorCnt.Text.Replace("'", "").Trim()) + "',";
                strQry1 += txtRemarks.Text.Equals("") == true ? "NULL," : "'" + MySqlHelper.EscapeString(txtRemarks.Text.Replace("'", "").Trim()) + "',";

                


                strQry1 += "'" + strCurDt.ToString() + "')";

                // executeNonSelectSQL's return value is treated as the number of affected rows.
                // Zero means the insert did not take effect.
                int retQry = objDataTransaction.executeNonSelectSQL(strQry1);
                if (retQry > 0)
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record saved Successfully')", true);
                else
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            // This runs after success and after failure, but not after a caught exception, so the
            // entered values stay on the form when an error occurs.
            SetZero();
        }

        protected void setCalculation(object sender, EventArgs e)
        {

        }
    } 
}
