/*
 * Serves a data-entry form that saves planned and installed counts into
 * scaleup_plan_frshwste_iec_dtl, keyed by urban local body, ward and IEC material. On first load,
 * Page_Load fills the body dropdown. LockControls then pins the dropdown to the signed-in name
 * when that name matches a body, and SetZero puts the entry fields at their defaults.
 * btnSave_Click rejects a repeated body, ward and material combination, takes the next ten-digit
 * serial under a static lock, and builds an escaped insert string. The date helpers reorder
 * slash-separated date strings, and the save path does not use them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MySql.Data.MySqlClient;
using System.Data;

namespace sybevan
{
    public partial class dataentrysclplanfrshwaste_iecplan : System.Web.UI.Page
    {

        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        public string strCurVaccin = "";
        public string strCurCode = "";
        int intFlag = 0;

        /// <summary>
        /// Created per page instance. Page_Load calls createDbConnections on it before any query
        /// runs, on every request including postbacks.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Static, so every request in the application domain shares this one lock object. It makes
        /// the MAX(slno) read and the insert that uses it run one request at a time within this
        /// process.
        /// </summary>
        private static readonly object objSlnoLock = new object();

        protected void Page_Load(object sender, EventArgs e)
        {
            // A session with no name goes to the login page. Passing true ends the response, so
            // the Session reads below are not reached.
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
                // LoadULB must run before LockControls, because LockControls selects the body by
                // finding its text among the items LoadULB adds.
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


        private void LoadULB()
        {
            try
            {
                DataTable dt = new DataTable();
                dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");

                List<ListItem> list = new List<ListItem>();

                // When the query returns no rows, the existing items are left as they were.
                // Otherwise they are replaced by one item per row, in name order, each showing
                // ulb_name with ulb_code as its value, and the first item is selected.
                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        list.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(list.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ExceptionObj)
            {
                clsLogWriter.writeEx(ExceptionObj, this);
            }

        }
        
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                // The dropdown stays enabled for the name Administrator. For any other name it is
                // locked only if a ulb_master row has that exact name, so an unmatched name also
                // leaves it free.
                if (Session["name"].ToString() == "Administrator")
                {
                    return;
                }

                DataTable dt = new DataTable();

                dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                if (dt.Rows.Count > 0)
                {
                    ListItem getListItemName = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                    if (getListItemName != null)
                    {
                        ddlULB.ClearSelection();
                        getListItemName.Selected = true;
                    }                    
                    // Disabled even when no item text matched, in which case the selection stays
                    // on the first body that LoadULB selected.
                    ddlULB.Enabled = false;
                }
            }
            catch (Exception ExceptionObj)
            {
                clsLogWriter.writeEx(ExceptionObj, this);
            }
        }
        private void SetZero()
        {
            TimeZoneInfo indianZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string OurTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, indianZone).ToString("dd/MM/yyyy");

            // The numeric fields are set to the text 0 rather than left empty, so a save straight
            // after a reset stores '0' instead of NULL for them.
            txtward_no.Text = "0";       
            ddlIECMaterial.SelectedIndex = 0;
            txtiecplanned.Text = "0";
            txtiecinstalled.Text = "0";      
        }
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                System.Web.Security.FormsAuthentication.SignOut();

                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();
                Response.Redirect("~/Account/Login.aspx", true);
            }
            catch (Exception ExceptionObj)
            {
                clsLogWriter.writeEx(ExceptionObj, this);
            } 
        }
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext context = HttpContext.Current;

                // Passing false lets the page finish its lifecycle instead of ending the response
                // at once.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ExceptionObj)
            {
                clsLogWriter.writeEx(ExceptionObj, this);
            }

        }
        protected void btnReport_Click(object sender, EventArgs e)
        {
            
        }

        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                // Reorders dd/MM/yyyy into yyyy/MM/dd, so 07/04/2024 gives 2024/04/07. A string
                // shorter than ten characters throws, and the input is logged and returned
                // unchanged.
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception ExObj)
            {
                clsLogWriter.writeEx(ExObj,this);
                return strValue;
            }
        }
        protected string LocalDateTime(object strDateTime)
        {
            string D = strDateTime.ToString();
            try
            {
                // Splits on '/', zero-pads the first two parts and keeps only the first four
                // characters of the third to drop any time. It then swaps the first two parts, so
                // 5/3/2023 10:00:00 gives 03/05/2023. Input with fewer than three parts throws and
                // is returned as it came, without logging.
                string[] S = D.Split('/');
                if (S[0].Length == 1)
                {
                    S[0] = "0" + S[0];
                }
                if (S[1].Length == 1)
                {
                    S[1] = "0" + S[1];
                }
                S[2] = S[2].Substring(0, 4);
                D = S[1] + "/" + S[0] + "/" + S[2];
                return D;
            }
            catch (Exception ExObj)
            {
                return D;
            }
        }
        protected string DatabaseDateTime(object strDateTime)
        {
            string D = strDateTime.ToString();
            try
            {
                string[] S = D.Split('/');
                if (S[0].Length == 1)
                {
                    S[0] = "0" + S[0];
                }
                if (S[1].Length == 1)
                {
                    S[1] = "0" + S[1];
                }
                S[2] = S[2].Substring(0, 4);
                // Parses the same way as LocalDateTime but outputs third, first, second joined by
                // dashes. So 5/3/2023 10:00:00 gives 2023-05-03, with the first part treated as
                // the month.
                D = S[2] + "-" + S[0] + "-" + S[1];
                return D;
            }
            catch (Exception ExObj)
            {
                return D;
            }
        }


        protected void btnSave_Click(object sender, EventArgs e)
        {
            try{

                // The duplicate check matches on the trimmed body name, ward and material text. On
                // a match the alert is shown and the method returns before SetZero, so the entered
                // values stay on the form.
                string strquery = "select * from scaleup_plan_frshwste_iec_dtl where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' and ward_no='" + MySqlHelper.EscapeString(txtward_no.Text.Trim()) + "' and cmpnm='" + MySqlHelper.EscapeString(ddlIECMaterial.SelectedItem.ToString().Trim()) + "'";
                DataTable dt = objDataTransaction.SelectDataTable(strquery);
                if (dt.Rows.Count > 0)
                {
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(((System.Web.UI.Page)(this)), this.GetType(), "alertMessage", "alert('Record already exist')", true);
                    return;
                }

                DataTable dtCount = new DataTable();
                string strCounter = ""; 

                lock (objSlnoLock)
                {
                // MAX over an empty table gives NULL, which reads as an empty string and is set to
                // 0 below. The first record therefore gets serial 1, padded to 0000000001. Casting
                // to UNSIGNED makes the text serials compare as numbers, so 0000000010 outranks
                // 0000000009.
                dtCount = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM scaleup_plan_frshwste_iec_dtl");
                if (dtCount != null)
                {
                    if (dtCount.Rows[0]["totrec"].ToString() == "")
                        dtCount.Rows[0]["totrec"] = 0; 
                    strCounter = (int.Parse(dtCount.Rows[0]["totrec"].ToString()) + 1).ToString();
                    // Left-pads to ten digits, for example a maximum of 41 gives "0000000042". A
                    // counter longer than ten digits makes Substring throw, and the catch below
                    // logs it and shows an alert without inserting anything.
                    strCounter = "0000000000".Substring(0, "0000000000".Length - strCounter.Length) + strCounter;
                }

                TimeZoneInfo indianZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // The timestamp is taken in India Standard Time and formatted as yyyy-MM-dd
                // HH:mm:ss for the ins_dt column.
                string OurTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, indianZone).ToString("yyyy-MM-dd HH:mm:ss");

                string strInsert = "Insert into scaleup_plan_frshwste_iec_dtl(slno,ulb_code,ulb_name,ward_no,cmpnm,planned,installed,ins_dt) values(";

                strInsert = strInsert + "'" + strCounter.Trim() + "',";
                strInsert = strInsert + "'" + MySqlHelper.EscapeString(ddlULB.SelectedValue.ToString().Trim()) + "',";
                strInsert = strInsert + "'" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim().Replace("'", "")) + "',";

                // Each optional value becomes SQL NULL when its field is empty. Otherwise single
                // quotes are stripped, the text is escaped and then quoted, so planned and
                // installed are also sent as quoted strings.
                strInsert += txtward_no.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtward_no.Text.Replace("'", "").Trim()) + "',";
                strInsert += ddlIECMaterial.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddlIECMaterial.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";                 
                strInsert += txtiecplanned.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtiecplanned.Text.Replace("'", "").Trim()) + "',";
                strInsert += txtiecinstalled.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtiecinstalled.Text.Replace("'", "").Trim()) + "',";
               
                strInsert = strInsert + "'" + OurTime.ToString() + "')";

                // res is the affected row count. A count of 0 shows the not-saved alert, and the
                // form is still reset afterwards.
                int res = objDataTransaction.executeNonSelectSQL(strInsert);
                if (res > 0)
                {
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(((System.Web.UI.Page)(this)), this.GetType(), "alertMessage", "alert('Record saved Successfully')", true);
                }
                else
                {
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(((System.Web.UI.Page)(this)), this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }      
                }
            }
              
            catch (Exception ExceptionObj)
            {
                // Any exception from the duplicate query, the serial query or the insert is logged
                // and reported. The return skips SetZero, so the entered values stay for
                // correction.
                clsLogWriter.writeEx(ExceptionObj, this);
                System.Web.UI.ScriptManager.RegisterClientScriptBlock(((System.Web.UI.Page)(this)), this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }

            // Runs after every save attempt that does not throw, whether it succeeded or was a
            // duplicate, so the form returns to its zero defaults.
            SetZero();
        }
        protected void setCalculation(object sender, EventArgs e)
        {
        }

    }
}
