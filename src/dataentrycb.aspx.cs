/*
 * A data-entry page that records planning rows for an urban local body into the cb_plan table.
 * Page_Load sends users without a session name to the login page and opens the database
 * connections on every request. On the first load it fills the ULB list, pins that list for
 * non-Administrator users and resets the form. The save handler validates the input and rejects
 * duplicates on ULB, ward and category. It then draws the next zero-padded serial number and
 * inserts the row under a static lock, and clears the form afterwards. LoadULB must run before
 * LockControls, because LockControls searches the items that LoadULB adds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Net.Mail;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using MySql.Data.MySqlClient;
using System.Security.Cryptography;


namespace sybevan
{
    public partial class dataentrycb : System.Web.UI.Page
    {
       public string strCurVaccin = "";
       public string strCurCode = "";
       private  int intFlag=0;
       /// <summary>
       /// Each page instance gets its own helper, and Page_Load calls createDbConnections before
       /// any handler runs a query through it.
       /// </summary>
       private  DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
       /// <summary>
       /// This is static, so one lock object is shared by every request in the application domain.
       /// It serialises the read of MAX(slno) with the insert that uses it.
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
            
            // Redirect with endResponse true stops the request, so the code below runs only when a
            // session name exists.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            } 
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {
                HttpContext _context = System.Web.HttpContext.Current;

                // The field is reached through the type name, so it is static and the reset is
                // seen by every user of the application. It happens only on the first load.
                clsContant.intTempSlNo = 1;
                LoadULB();
                LockControls();
                SetZero();
                if ((Session["role"].ToString() =="Administrator"))
                {
                }
                else if ((Session["role"].ToString() =="CVC") || (Session["role"].ToString() == "ULBUPHC") || (Session["role"].ToString() == "ULB"))  
                {
                }
            }

           
         }
        private void LoadULB()
        {
            try
            {
                // Rows are sorted by ulb_name, so the first item selected below is the
                // alphabetically first ULB. Item text is the name and item value is the code.
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> items = new List<ListItem>();

                // With no rows the old items are kept, because Clear runs only inside this branch.
                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        items.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(items.ToArray());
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

                // The check is on the session name, not the role, so only a user whose name is
                // exactly "Administrator" keeps a free choice of ULB.
                if (Session["name"].ToString() == "Administrator")
                {
                    return;
                }
                // The lookup finds a ULB whose name equals the logged-in user's name. When none
                // matches, the list stays enabled with its first item selected.
                DataTable DT = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                if (DT.Rows.Count > 0)
                {
                    // If the trimmed name is not found among the items, the current selection
                    // stays as it is, but the list is still disabled below.
                    ListItem item = ddlULB.Items.FindByText(DT.Rows[0]["ulb_name"].ToString().Trim());
                    if (item != null)
                    {
                        ddlULB.ClearSelection();
                        item.Selected = true;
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
            // The date is shown in India Standard Time whatever the server's time zone. For
            // example, 20:00 UTC plus 5:30 gives 01:30, so the form shows the following day.
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string currentDateIndia = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy");
            txtDateof.Text = currentDateIndia;
            ddlCategoryStakeholders.SelectedIndex = 0;
            txtTotPart.Text = "0";
            txtNoofMeeting.Text = "0";
            txtRemarks.Text = "";
        }

         

        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                FormsAuthentication.SignOut();

                // The keys are cleared before Abandon, so anything else that runs in this request
                // reads null rather than the old values.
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
                HttpContext _context = System.Web.HttpContext.Current;
                // Passing false avoids aborting the thread, so the page lifecycle finishes before
                // the redirect is sent.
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
        /// The input is read as DD/MM/YYYY, with the day at positions 0–1, the month at 3–4 and the
        /// year at 6–9, and rebuilt as YYYY/MM/DD. If the string is too short, Substring throws
        /// before strValue is reassigned, so the original text is returned.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return  strValue;
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                return strValue;
            }
        }

        /// <summary>
        /// The value is split on '/', the first two parts are padded to two digits, and the third
        /// part is cut to four characters, which drops any time part. The first two parts are then
        /// swapped. For example, "1/5/" followed by a year and a time becomes "05/01/" plus the
        /// year. With fewer than three parts, or a third part under four characters, the exception
        /// returns the input unchanged.
        /// </summary>
        protected string LocalDateTime(Object strDateTime)
        {

            String str = strDateTime.ToString();
            try
            {
                String[] arrStr = str.Split('/');

                if (arrStr[0].Length == 1)
                {
                    arrStr[0] = "0" + arrStr[0];
                }

                if (arrStr[1].Length == 1)
                {
                    arrStr[1] = "0" + arrStr[1];
                }

                arrStr[2] = arrStr[2].Substring(0, 4);
                str = arrStr[1] + "/" + arrStr[0] + "/" + arrStr[2];

                return str;
            }
            catch (Exception ex)
            {
                return str;
            }
        }

        /// <summary>
        /// This parses the same way as LocalDateTime but outputs part3-part1-part2 joined with
        /// hyphens. For example, "1/5/" plus a year becomes the year followed by "-01-05".
        /// </summary>
        protected string DatabaseDateTime(Object strDateTime)
        {

            String str = strDateTime.ToString();
            try
            {
                String[] arrStr = str.Split('/');

                if (arrStr[0].Length == 1)
                {
                    arrStr[0] = "0" + arrStr[0];
                }

                if (arrStr[1].Length == 1)
                {
                    arrStr[1] = "0" + arrStr[1];
                }

                arrStr[2] = arrStr[2].Substring(0, 4);
                str = arrStr[2] + "-" + arrStr[0] + "-" + arrStr[1];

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
                // A ward of "0" counts as missing, while the date is only checked for being
                // non-blank.
                if ((txtDateof.Text.Trim() == "") || (txtWard.Text.Trim() == "") || (txtWard.Text.Trim() == "0") || (txtTotPart.Text.Trim() == "") || (txtNoofMeeting.Text.Trim() == ""))
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }

                int intNumber;
                // intNumber only serves as the out target. The parsed values are discarded, and
                // the raw textbox text is what gets written below.
                if (!int.TryParse(txtWard.Text.Trim(), out intNumber) || !int.TryParse(txtTotPart.Text.Trim(), out intNumber) || !int.TryParse(txtNoofMeeting.Text.Trim(), out intNumber))
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Enter valid numbers')", true);
                    return;
                }

                // A row already stored for the same ULB name, ward and category blocks the insert.
                // Apostrophes are stripped from the ward and category text before comparing.
                string query = "select * from cb_plan where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' and ward_no=" + txtWard.Text.ToString().Replace("'", "") + " and category_stakeholder='" + ddlCategoryStakeholders.SelectedItem.Text.ToString().Trim().Replace("'", "") + "'";
                DataTable dt = objDataTransaction.SelectDataTable(query);
                if (dt.Rows.Count > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record already exist')", true);
                    return;
                }

                DataTable  dt1 = new DataTable();
                string strId = "";
                int i;
                lock (objSlnoLock)
                {
                // slno is stored as zero-padded text, so it is cast to a number to take the
                // numeric maximum. On an empty table MAX returns NULL, which reads as "" and is
                // replaced by 0 below.
                dt1 = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM cb_plan");

                if (dt1 != null)
                {
                    if (dt1.Rows[0]["totrec"].ToString() == "")
                    {
                        dt1.Rows[0]["totrec"] = 0;
                    }
                    strId = (int.Parse(dt1.Rows[0]["totrec"].ToString()) + 1).ToString();
                    // The new number is left-padded to ten characters. For example, a maximum of
                    // 41 gives "42", and eight zeros plus "42" gives "0000000042". A number longer
                    // than ten digits makes Substring throw, which ends in the "not saved" alert.
                    strId = "0000000000".Substring(0, ("0000000000".Length - (strId.Length))) + strId;
                }
                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");

                // This is the insertion timestamp in India Standard Time, in the yyyy-MM-dd
                // HH:mm:ss form used for the ins_dt column.
                string currentTimeIndia = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");

                string query1 = "Insert into cb_plan(slno,ulb_code,ulb_name,entrdt,ward_no,category_stakeholder,tot_participants,no_of_meeting,remarks,active,ins_dt) values(";
                query1 = query1 + "'" + strId.Trim() + "',";
                query1 = query1 + "'" + ddlULB.SelectedValue.ToString().Trim() + "',";
                query1 = query1 + "'" + ddlULB.SelectedItem.ToString().Trim().Replace("'", "") + "',";
                query1 += txtDateof.Text.Equals("")?"NULL,":"'"+clsContant.convDate_yyymmdd(txtDateof.Text) + "',";
                // The validation above guarantees a non-blank date, ward, participant count and
                // meeting count, so among the checked fields only the remarks can be written as
                // NULL. Ward and both counts go in unquoted as numbers.
                query1 += txtWard.Text.Equals("")?"NULL,": txtWard.Text.Replace("'","").Trim()+",";
                query1 += ddlCategoryStakeholders.SelectedItem.ToString().Trim().Equals("")?"NULL,":"'" + ddlCategoryStakeholders.SelectedItem.ToString().Trim().Replace("'", "").Trim()+"',";
                query1 += txtTotPart.Text.Equals("")?"NULL,": txtTotPart.Text.Replace("'","").Trim() + ",";
                query1 += txtNoofMeeting.Text.Equals("") ?"NULL,":txtNoofMeeting.Text.Replace("'","").Trim() + ",";
                query1 += txtRemarks.Text.Equals("") ?"NULL,":"'"+ MySqlHelper.EscapeString(txtRemarks.Text.Replace("'", "").Trim())+"',";
                // New rows are stored with the active flag set to 'T'.
                query1 += "'T',";
                query1 = query1 + "'" + currentTimeIndia.ToString() + "')";

                // The insert stays inside the lock so the next caller's MAX query already sees
                // this serial number.
                i = objDataTransaction.executeNonSelectSQL(query1);
                }

                // i is the affected-row count returned by the insert, and any positive value is
                // reported as saved.
                if (i > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record saved Successfully')", true);
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }
            }
            catch (Exception ex)
            {
                // On an exception the method returns before SetZero, so the entered values stay on
                // the form for correction.
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            // The form is reset after both the saved and the not-saved alert, but not after
            // validation or duplicate rejections, which return earlier.
            SetZero();
        }
        protected void setCalculation(object sender, EventArgs e)
        {
       

        }


    }
}
