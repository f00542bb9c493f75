/*
 * Lets a signed-in user edit the contact number and assigned wards of one program coordinator
 * record in scaleup_plan_frshwste_master_pc. On first load the page fills the ULB list, locks it
 * to the user's ULB, fills the coordinator list for that ULB, builds 150 ward checkboxes and
 * resets the form. Show reads the chosen coordinator by slno, fills the contact box and ticks the
 * stored wards. Save writes them back and then runs the same lock and reset steps again. The
 * coordinator dropdown's selected value (slno) links Show, Save and the selection-change handler,
 * so the edit panel is hidden whenever that selection changes.
 */
#region "USING DIRECTIVES"
using System;
using System.Collections.Generic;
using System.Data;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.Mail;

using OfficeOpenXml;

using System.Drawing.Imaging;
using OfficeOpenXml.Style;
using System.Data.OleDb;
#endregion

namespace sybevan
{
    public partial class dataentrysclplanfrshwaste_master_pcedit : System.Web.UI.Page
    {
        #region Define objects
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
        /// Filled by btnShow_Click from the row whose slno matches the selected coordinator; it
        /// lives only for the current request.
        /// </summary>
        private DataTable dtpc;
        /// <summary>
        /// Created with each page instance; createDbConnections must run in Page_Load before any
        /// query uses it.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        #endregion

        #region "PAGE LOAD"
        protected void Page_Load(object sender, System.EventArgs e)
        {
            //Checking User nmae
            if (Session["name"] == null)
            {
                // Passing true ends the response here, so no query runs for a request without a
                // session name.
                Response.Redirect("~/Account/Login.aspx", true);
            }
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();

            if (!IsPostBack)
            {
                HttpContext objHttpContext = HttpContext.Current;
                clsContant.intTempSlNo = 1;

                LoadULB();
                LockControls();
                LoadWards();
                SetZero();

                #region "Check role"
                switch (Session["role"].ToString())
                {
                    case "Administrator":
                        break;
                    case "CVC":
                        break;
                    case "ULBUPHC":
                        break;
                    case "ULB":
                        break;
                    case "CVCDISTRICT":
                        break;
                }
                #endregion
            }
        }
        #endregion

        #region load ULB
        /// <summary>
        /// Replaces the ULB items with every row of ulb_master, text ulb_name and value ulb_code,
        /// then selects the first; if the table has no rows the existing items are left as they
        /// are.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dtULB = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> lstULB = new List<ListItem>();
                if (dtULB.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtULB.Rows.Count; i++)
                    {
                        lstULB.Add(new ListItem(dtULB.Rows[i]["ulb_name"].ToString(), dtULB.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(lstULB.ToArray());
                    ddlULB.SelectedIndex = 0; //blank select
                }
            }
            catch (Exception exc)
            {
                clsLogWriter.writeEx(exc, this);
            }
        }
        #endregion

        #region lockControls

        /// <summary>
        /// The comparison is against Session["name"], not the role; a user named Administrator
        /// returns at once, keeps the ULB list enabled and gets no coordinator list from here.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;

                if (Session["name"].ToString() == "Administrator")
                {
                    return;
                }
                else
                {
                    // Backslashes are doubled and single quotes doubled so the name stays inside
                    // the SQL string literal.
                    DataTable dtULB = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + Session["name"].ToString().Trim().Replace("\\", "\\\\").Replace("'", "''") + "'");
                    ListItem li;
                    if (dtULB.Rows.Count > 0)
                    {
                        // The ULB is matched by its display text against the session name; if no
                        // item matches, the selection is unchanged but the list is still disabled.
                        li = ddlULB.Items.FindByText(dtULB.Rows[0]["ulb_name"].ToString().Trim());
                        if (li != null)
                        {
                            ddlULB.ClearSelection();
                            li.Selected = true;
                        }
                        ddlULB.Enabled = false;
                    }

                    // Coordinator items show progcoord_name and carry slno as their value, which
                    // Show and Save later use as the record key.
                    DataTable dtprgcoordnm = objDataTransaction.SelectDataTable("select distinct progcoord_name,slno from scaleup_plan_frshwste_master_pc where ulb_name='" + Session["name"].ToString().Trim().Replace("\\", "\\\\").Replace("'", "''") + "' order by progcoord_name");
                    if (dtprgcoordnm.Rows.Count > 0)
                    {
                        List<ListItem> lstprgcoordnm = new List<ListItem>();

                        if (dtprgcoordnm.Rows.Count > 0)
                        {
                            ddlprgcoordnm.Items.Clear();
                            for (int j = 0; j < dtprgcoordnm.Rows.Count; j++)
                            {
                                lstprgcoordnm.Add(new ListItem(dtprgcoordnm.Rows[j]["progcoord_name"].ToString(), dtprgcoordnm.Rows[j]["slno"].ToString()));
                            }
                            ddlprgcoordnm.Items.AddRange(lstprgcoordnm.ToArray());
                            ddlprgcoordnm.SelectedIndex = 0; //blank select
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                clsLogWriter.writeEx(exc, this);
            }
        }
        #endregion
        /// <summary>
        /// Returns the form to its empty state: first coordinator selected, contact cleared, every
        /// ward unticked, edit panel and Save button hidden.
        /// </summary>
        private void SetZero()
        {


            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string CurrentDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy");

            ddlprgcoordnm.SelectedIndex = 0;
            txtprgcoordcontactno.Text = "";

            if (chkwardsassigned.Items.Count > 0)
            {
                for (int j = 1; j <= chkwardsassigned.Items.Count; j++)
                {
                    chkwardsassigned.Items[j - 1].Selected = false;
                }
            }

            divPCData.Visible = false;
            btnSave.Visible = false;

        }

        /// <summary>
        /// Builds wards 1 to 150, each with the same number as text and value; clearing first keeps
        /// a repeated call from adding duplicates.
        /// </summary>
        private void LoadWards()
        {
            try
            {
                if (chkwardsassigned.Items.Count > 0)
                {
                    chkwardsassigned.Items.Clear();
                }
                for (int i = 1; i <= 150; i++)
                {
                    chkwardsassigned.Items.Add(i.ToString());
                }
            }
            catch (Exception exc)
            {
                clsLogWriter.writeEx(exc, this);
            }
        }

        #region Logout Button
        /// <summary>
        /// Clears the three session keys before abandoning the session, then redirects to login and
        /// ends the response.
        /// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                FormsAuthentication.SignOut();
                HttpContext.Current.Session["user_id"] = null;
                HttpContext.Current.Session["name"] = null;
                HttpContext.Current.Session["role"] = null;
                Session.Abandon();
                Response.Redirect("~/Account/Login.aspx", true);
            }
            catch (Exception exc)
            {
                clsLogWriter.writeEx(exc, this);
            }
        }
        #endregion

        #region Pervious Page
        #region Pervious Page

        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext objHttpContext = HttpContext.Current;
                // Passing false lets the current request finish instead of ending the response at
                // once.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception exc)
            {
                clsLogWriter.writeEx(exc, this);
            }
        }
        #endregion
        #endregion

        #region Report
        protected void btnReport_Click(object sender, EventArgs e)
        {

        }
        #endregion
        #region "/DD/MM/YYYY to MM/DD/YYYY"
        /// <summary>
        /// Reads fixed positions of a dd/MM/yyyy string, e.g. "25/12/2023" gives "2023" + "/" +
        /// "12" + "/" + "25" = "2023/12/25". A string shorter than ten characters throws; the error
        /// is logged and the input is returned unchanged.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                strValue = (strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2));
                return strValue;
            }
            catch (Exception exc)
            {
                clsLogWriter.writeEx(exc, this);
                return strValue;
            }
        }
        #endregion
        #region "/MM/DD/YYYY to DD/MM/YYYY"
        /// <summary>
        /// Splits on '/', pads the first two parts to two digits and keeps the first four
        /// characters of the third, which drops any time part. The first two fields swap places:
        /// "3/7/2023 10:00:00" gives "07/03/2023". With fewer than three parts or a year under four
        /// characters, the original text is returned without logging.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strLocalTime;
            strLocalTime = strDateTime.ToString();
            try
            {
                string[] theDateParts = strLocalTime.Split('/');
                if (theDateParts[0].Length == 1)
                    theDateParts[0] = "0" + theDateParts[0];
                if (theDateParts[1].Length == 1)
                    theDateParts[1] = "0" + theDateParts[1];
                theDateParts[2] = theDateParts[2].Substring(0, 4);
                strLocalTime = (theDateParts[1] + "/" + theDateParts[0] + "/" + theDateParts[2]);//Month,date and year
                return strLocalTime;
            }
            catch (Exception exp)
            {
                return strLocalTime;
            }
        }
        #endregion

        #region "/DD/MM/YYYY to YYYY/MM/DD"
        //F>T>> DD/MM/YYYY EXPECTED
        protected string DatabaseDateTime(object strDateTime)
        {
            // Orders the parts as year-first-second with dashes: "12/25/2023 00:00:00" gives
            // "2023-12-25" and "3/7/2023" gives "2023-03-07". Any failure returns the original
            // text.
            string strLocalTime;
            strLocalTime = strDateTime.ToString();
            try
            {
                string[] theDateParts = strLocalTime.Split('/');
                if (theDateParts[0].Length == 1)
                    theDateParts[0] = "0" + theDateParts[0];
                if (theDateParts[1].Length == 1)
                    theDateParts[1] = "0" + theDateParts[1];
                theDateParts[2] = theDateParts[2].Substring(0, 4);
                strLocalTime = (theDateParts[2] + "-" + theDateParts[0] + "-" + theDateParts[1]);//year,month and date
                return strLocalTime;
            }
            catch (Exception ex)
            {
                return strLocalTime;
            }
        }
        #endregion

        protected void btnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                DataTable dramount = new DataTable();

                string wardasgn_IDs = "";
                // Collects the values of ticked wards with a trailing comma, then cuts the last
                // character: ticking 3, 7 and 12 gives "3,7,12," and then "3,7,12". No ticks
                // leaves an empty string, which is stored as NULL.
                if (chkwardsassigned.Items.Count > 0)
                {
                    for (int j = 1; j <= chkwardsassigned.Items.Count; j++)
                    {
                        if (chkwardsassigned.Items[j - 1].Selected)
                        {
                            wardasgn_IDs = wardasgn_IDs + chkwardsassigned.Items[j - 1].Value.ToString() + ",";
                        }
                    }
                    if (wardasgn_IDs.Trim().Length > 0)
                    {
                        wardasgn_IDs = wardasgn_IDs.Substring(0, wardasgn_IDs.Trim().Length - 1);
                    }
                }

                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // upd_dt is stamped in India Standard Time in a yyyy-MM-dd HH:mm:ss form.
                string CurrentDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");

                string strQry,strValidate;
                int intaffected;
               
                    // An empty contact box stores NULL; otherwise single quotes are removed and
                    // backslashes doubled. The row is chosen by the slno held in the coordinator
                    // dropdown.
                    strQry = "update scaleup_plan_frshwste_master_pc set progcoord_cntno=" + (txtprgcoordcontactno.Text.Equals("") ? "NULL" : "'" + txtprgcoordcontactno.Text.Replace("'", "").Replace("\\", "\\\\").Trim() + "'") + ",wards_assigned=" + (wardasgn_IDs.Equals("") ? "NULL" : "'" + wardasgn_IDs.Replace("'", "").Trim().Trim() + "'") + ",upd_dt='" + CurrentDate + "' where slno='" + ddlprgcoordnm.SelectedValue.ToString().Trim().Replace("\\", "\\\\").Replace("'", "''") + "'";

                    intaffected = objDataTransaction.executeNonSelectSQL(strQry);//save dataa program_coordinator (master)
                    // Zero affected rows, for example when no record has that slno, shows the
                    // not-saved alert; both alerts share one script key.
                    if (intaffected > 0)
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record updated successfully')", true);
                    }
                    else
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                    }
                
            }
            catch (Exception exc)
            {
                clsLogWriter.writeEx(exc, this);

            }
            // Runs after success or a logged error alike, refilling the coordinator list and
            // hiding the edit panel so the next edit starts from Show again.
            LockControls();
            SetZero();
        }

        

        

        protected void setCalculation(Object sender, EventArgs e)
        {
            
           
        }

        
        /// <summary>
        /// Has no try block, so a failed query is not logged here.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            dtpc = objDataTransaction.SelectDataTable("select * from scaleup_plan_frshwste_master_pc where slno='" + ddlprgcoordnm.SelectedValue.ToString().Trim().Replace("\\", "\\\\").Replace("'", "''") + "'");
            if (dtpc.Rows.Count > 0)
            {
                // SetZero clears old ticks and contact first, then the coordinator selection is
                // restored from the row, because SetZero moves it back to the first item.
                SetZero();
                ddlprgcoordnm.SelectedValue = dtpc.Rows[0]["slno"].ToString();
                #region "Coordinator contact & wards"
                // A NULL contact leaves the box empty as set by SetZero.
                if (dtpc.Rows[0]["progcoord_cntno"] != DBNull.Value)
                {
                    txtprgcoordcontactno.Text = dtpc.Rows[0]["progcoord_cntno"].ToString();
                }

                string strward_ids = "";
                if (dtpc.Rows[0]["wards_assigned"] != DBNull.Value)
                {
                    strward_ids = dtpc.Rows[0]["wards_assigned"].ToString();
                    // Each stored ID is trimmed and matched to a checkbox value; an ID with no
                    // checkbox, such as "151", is ignored.
                    string[] wrdids = strward_ids.Split(',');
                    foreach (string strwrd_id in wrdids)
                    {
                        if (chkwardsassigned.Items.Count > 0)
                        {

                            for (int j = 1; j <= chkwardsassigned.Items.Count; j++)
                            {
                                if (chkwardsassigned.Items[j - 1].Value == strwrd_id.ToString().Trim())
                                {
                                    chkwardsassigned.Items[j - 1].Selected = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                // The panel and Save button appear only when a matching row was found; otherwise
                // the form stays as it was.
                divPCData.Visible = true;
                btnSave.Visible = true;

                #endregion


            }
        }

        /// <summary>
        /// Save writes the panel's contents under whatever slno is now selected, so hiding the
        /// panel here keeps one coordinator's loaded data from being saved to another.
        /// </summary>
        protected void ddlprgcoordnm_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                txtprgcoordcontactno.Text = "";
                divPCData.Visible = false;
                btnSave.Visible = false;
            }
            catch (Exception exc)
            {
                clsLogWriter.writeEx(exc, this);
            }
        }

       






       

    }
}
