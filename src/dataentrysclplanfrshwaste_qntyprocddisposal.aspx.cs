/*
 * Serves a data-entry form that records quantities processed and disposed for a ULB in a given
 * month and year, with a mode of operation and free-text issues, as rows of
 * scaleup_plan_frshwste_qnty_prcd_disposal. Page_Load requires a logged-in session and opens the
 * database connections. On first load it fills the ULB list from ulb_master, pins that list for
 * non-administrator names and resets the inputs. btnSave_Click rejects a ULB/month/year
 * combination that already exists. Otherwise, under a process-wide lock, it derives the next
 * ten-digit slno, inserts the row and reports the outcome through a browser alert, while errors go
 * to clsLogWriter.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Drawing.Imaging;
using MySql.Data.MySqlClient;

namespace sybevan
{
    public partial class dataentrysclplanfrshwaste_qntyprocddisposal : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing name sends the user to login; passing true ends the response, so the later
            // lines that dereference Session["name"] are not reached.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }

            // Connections are opened on every request, postbacks included, before any handler on
            // this page runs a query.
            objDataTransaction.createDbConnections();
            
            lblUser.Text = Session["name"].ToString();
            
            if(!IsPostBack)
            {
                HttpContext objHttpContext = HttpContext.Current;

                clsContant.intTempSlNo = 1;

                // LoadULB must run before LockControls, because LockControls searches the list
                // items that LoadULB adds; SetZero then resets the other inputs.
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


       

        #region Load Drop Down

        /// <summary>
        /// Shows ULB names as the item text and ulb_code as the item value, sorted by name, and
        /// selects the first entry.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                System.Data.DataTable dtData = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<System.Web.UI.WebControls.ListItem> objList = new System.Collections.Generic.List<System.Web.UI.WebControls.ListItem>();
                // When ulb_master returns no rows the list is neither cleared nor refilled.
                if (dtData.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();

                    for (int iLoop = 0; iLoop < dtData.Rows.Count; iLoop++)
                    {
                        objList.Add(new System.Web.UI.WebControls.ListItem(dtData.Rows[iLoop]["ulb_name"].ToString(), dtData.Rows[iLoop]["ulb_code"].ToString()));
                    }

                    ddlULB.Items.AddRange(objList.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Re-enables the ULB list first, so a user whose name is not found in ulb_master keeps
        /// free choice.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;

                // A session name of Administrator leaves the list enabled, on whatever LoadULB
                // selected.
                if (Session["name"].ToString() == "Administrator")
                {
                    return;
                }

                System.Data.DataTable dtData = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");

                // When a matching row exists but the list has no item with that text, the list is
                // still disabled, on its current selection.
                if (dtData.Rows.Count > 0)
                {
                    System.Web.UI.WebControls.ListItem liSearch = ddlULB.Items.FindByText(dtData.Rows[0]["ulb_name"].ToString().Trim());

                    if (liSearch != null)
                    {
                        ddlULB.ClearSelection();
                        liSearch.Selected = true;
                    }

                    ddlULB.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        #endregion
      public string strCurVaccin = "";
         public string strCurCode = "";
        /// <summary>
        /// Puts the month, year and mode lists back on their first item, sets the four quantity
        /// boxes to "0" and clears the issues box; it runs on first load and after a save attempt.
        /// </summary>
        private void SetZero()
        {
            TimeZoneInfo indianZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string strIndianDateTime = (TimeZoneInfo.ConvertTimeFromUtc(System.DateTime.UtcNow, indianZone)).ToString("dd/MM/yyyy");

            ddlMonth.SelectedIndex = 0;
            ddlYear.SelectedIndex = 0;

            txtqntyprocseddurmonth.Text= "0";
            txtqntyprocsedcumul.Text= "0";
            txtqntydisposeddurmonth.Text = "0";
            txtqntydisposedcumul.Text= "0";
            txtissuesifany.Text= "";
            ddlmode_of_operation.SelectedIndex = 0;
            
        }

        #region Default
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // Ends forms authentication and clears the session keys this page reads before
                // abandoning the session, so a later request fails the check in Page_Load.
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
                // Passing false lets the current request finish instead of ending it at the
                // redirect.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        #endregion
        protected void btnReport_Click(object sender, EventArgs e)
        {
           
        }

        #region CalendarDate
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                // Reads fixed character positions: 6–9 become the first part, 3–4 the middle and
                // 0–1 the last, joined with '/'. An input shorter than ten characters throws; the
                // error is logged and the input is returned unchanged.
                return strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                return strValue;
            }
        }
        //convert Month/Date/Year to Date/Month/Year
        protected string LocalDateTime(object strDateTime)
        {
            // Pads each of the first two '/'-separated parts to two digits (a "3" becomes "03").
            // It cuts the third part to four characters, dropping any trailing time, and then
            // swaps the first two parts.
            string strValue = strDateTime.ToString();
            try
            {
                string[] strArr;
                strArr = strValue.Split('/');
                if (strArr[0].Length == 1)
                    strArr[0] = "0" + strArr[0];
                if (strArr[1].Length == 1)
                    strArr[1] = "0" + strArr[1];
                strArr[2] = strArr[2].Substring(0, 4);


                strValue = strArr[1] + "/" + strArr[0] + "/" + strArr[2];
                return strValue;
            }
            catch (Exception ex)
            {
                // Fewer than three parts, or a third part shorter than four characters, lands here
                // and the original text is returned.
                return strValue;
            }
        }

        //convert Month/Date/Year to yyyy-mm-dd format
        protected string DatabaseDateTime(object strDateTime)
        {
            // Uses the same padding and trimming as LocalDateTime, but orders the parts as
            // third-first-second joined with '-'.
            string strValue = strDateTime.ToString();
            try
            {
                string[] strArr;
                strArr = strValue.Split('/');
                if (strArr[0].Length == 1)
                    strArr[0] = "0" + strArr[0];
                if (strArr[1].Length == 1)
                    strArr[1] = "0" + strArr[1];
                strArr[2] = strArr[2].Substring(0, 4);

                strValue = strArr[2] + "-" + strArr[0] + "-" + strArr[1];
                return strValue;
            }
            catch (Exception ex)
            {
                return strValue;
            }
        }
        #endregion


        private int intFlag = 0;
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Static, so one lock is shared by every request in the application domain; it serializes
        /// the read of MAX(slno) with the following insert.
        /// </summary>
        private static readonly object objSlnoLock = new object();
        protected void btnSave_Click(object sender, EventArgs e)
        {
            System.Data.DataTable dtData;
            string strSQL;
            try
            {
                // Duplicates are detected by the displayed ULB, month and year texts, not by
                // ulb_code.
                strSQL = "select * from scaleup_plan_frshwste_qnty_prcd_disposal where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' and month='" + MySqlHelper.EscapeString(ddlMonth.SelectedItem.ToString().Trim()) + "' and year='" + MySqlHelper.EscapeString(ddlYear.SelectedItem.ToString().Trim()) + "'";

                dtData = objDataTransaction.SelectDataTable(strSQL);
                if (dtData.Rows.Count > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Record already exist')", true);

                    return;
                }

                //****** Primary Key Autogenerate****//
                DataTable dtmax = new DataTable();
                string webid = "";

                lock (objSlnoLock)
                {
                // The cast compares slno numerically rather than as zero-padded text; on an empty
                // table MAX yields NULL, which reads back as an empty string.
                dtmax = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM scaleup_plan_frshwste_qnty_prcd_disposal");


                if (dtmax != null)
                {

                    if (dtmax.Rows[0]["totrec"].ToString() == "")
                    {
                        dtmax.Rows[0]["totrec"] = 0;

                    }
                    // For example, a stored maximum of 86 gives 87, and an empty table gives 0 + 1
                    // = 1.
                    webid = (int.Parse(dtmax.Rows[0]["totrec"].ToString()) + 1).ToString();

                    // A number longer than ten digits makes the Substring length negative; the
                    // exception goes to the catch block and the user sees "Record not saved".
                    webid = "0000000000".Substring(0, "0000000000".Length - webid.Length) + webid; // 0000000087 and 0000000005   0000000000
                }
                //****** Primary Key Autogenerate****//


                TimeZoneInfo indianZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                string strIndianDateTime = (TimeZoneInfo.ConvertTimeFromUtc(System.DateTime.UtcNow, indianZone)).ToString("yyyy-MM-dd HH:mm:ss");


                strSQL = "Insert into scaleup_plan_frshwste_qnty_prcd_disposal(slno,ulb_code,ulb_name,month,year,mode_of_operation,qnty_prcd_month,qnty_prcd_cummul,disposal_prcd_month,disposal_prcd_cummul,issue,ins_dt) values(";
                strSQL += "'" + webid.Trim() + "',";
                strSQL += "'" + MySqlHelper.EscapeString(ddlULB.SelectedValue.ToString().Trim()) + "',";
                strSQL += "'" + ddlULB.SelectedItem.ToString().Trim().Replace("'", "") + "',";
                // A blank selected text is stored as NULL; otherwise single quotes are removed
                // before the text is quoted.
                strSQL += ddlMonth.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + ddlMonth.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "',";
                strSQL += ddlYear.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + ddlYear.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "',";
                strSQL += ddlmode_of_operation.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + ddlmode_of_operation.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "',";

                // Quantities are written as quoted strings, and an empty box becomes NULL,
                // although SetZero fills these boxes with "0".
                strSQL += txtqntyprocseddurmonth.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtqntyprocseddurmonth.Text.Replace("'", "").Trim()) + "',";
                strSQL += txtqntyprocsedcumul.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtqntyprocsedcumul.Text.Replace("'", "").Trim()) + "',";
                strSQL += txtqntydisposeddurmonth.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtqntydisposeddurmonth.Text.Replace("'", "").Trim()) + "',";
                strSQL += txtqntydisposedcumul.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtqntydisposedcumul.Text.Replace("'", "").Trim()) + "',";

                strSQL += txtissuesifany.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtissuesifany.Text.Replace("'", "").Trim()) + "',";


                // ins_dt takes the time formatted above, converted from UTC, so the stored value
                // does not depend on the server clock's zone.
                strSQL += "'" + strIndianDateTime.ToString() + "')";


                int intInd = objDataTransaction.executeNonSelectSQL(strSQL);
                // executeNonSelectSQL returns a count, and only a positive count is reported as a
                // successful save.
                if (intInd > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Record saved Successfully')", true);
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Record not saved')", true);
                }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            // Reached after a save attempt, successful or not; the duplicate and exception paths
            // return earlier, so in those cases the user's entries stay in place for correction.
            SetZero();
        }

        protected void setCalculation(object sender, EventArgs e)
        {
            
        }
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;

      
    }
}
