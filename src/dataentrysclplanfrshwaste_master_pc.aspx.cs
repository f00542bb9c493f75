/*
 * Records a programme coordinator and the wards assigned to them for one ULB. On the first load,
 * the page fills the ULB dropdown from ulb_master and may lock it to the ULB whose name matches
 * the session name. It then builds 150 ward checkboxes and clears the inputs. On save, it rejects
 * a duplicate ULB/coordinator pair and takes the next ten-digit serial inside a process-wide lock.
 * It then joins the ticked wards into a comma list and inserts one row stamped with India Standard
 * Time. LoadULB must run before LockControls, because LockControls searches the dropdown items
 * that LoadULB adds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MySql.Data.MySqlClient;
using System.Web.Configuration;
using System.Net.Mail;
using System.Data.SqlTypes;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Web.Services;
using System.Collections.Generic;

namespace sybevan
{
    public partial class dataentrysclplanfrshwaste_master_pc : System.Web.UI.Page
    {
        public string  strGpId, strFileNm,strChildId,strChldCatg,strCategory,strChildNew;
        public string strCurVaccin = "", strCurCode = "";
        int intFlag = 0;
        /// <summary>
        /// Each page instance gets its own transaction object, and Page_Load opens its connections
        /// on every request before any query runs.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// This is static, so it is shared by every instance of the page in the application domain.
        /// It serialises the read-max-then-insert sequence in btnSave_Click within this process.
        /// </summary>
        private static readonly object objSlnoLock = new object();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirecting with endResponse true stops the request here, so the
            // Session["name"].ToString() call below is never reached with a null session.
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

                // LockControls selects an item that LoadULB has already added, and SetZero clears
                // the checkboxes that LoadWards creates, so these calls must stay in this order.
                LoadULB();
                LockControls();
                LoadWards();
                SetZero();

                if (Session["role"].ToString() == "Administrator")
                {

                }
                else if (Session["role"].ToString() == "CVC" || Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB" || Session["role"].ToString() == "CVCDISTRICT")
                {
                }
            }
        }

        #region "FUNCTION LOAD ULB"

        private void LoadULB()
        {
            try
            {
                DataTable dtblLoad = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> litems = new List<ListItem>();
                // When the query returns no rows, the existing items are left untouched rather
                // than cleared.
                if (dtblLoad.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtblLoad.Rows.Count; i++)
                    {
                        // Each item shows ulb_name and posts back ulb_code, and btnSave_Click
                        // stores both.
                        litems.Add(new ListItem(dtblLoad.Rows[i]["ulb_name"].ToString(), dtblLoad.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(litems.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception err)
            {
                clsLogWriter.writeEx(err, this);
            }
        }
        #endregion

        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;

                // The check is on the session name, not the role. A user named Administrator keeps
                // an enabled dropdown and can choose any ULB.
                if (Session["name"].ToString() == "Administrator")
                {
                    return;
                }
                // Looks up a ULB whose name equals the trimmed session name. A user whose name
                // matches no ULB keeps the enabled dropdown.
                DataTable dtblLoad = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                if (dtblLoad.Rows.Count > 0)
                {
                    // FindByText needs an exact text match. If no item matches, the selection
                    // stays at the first ULB, but the dropdown is still disabled below.
                    ListItem li1 = ddlULB.Items.FindByText(dtblLoad.Rows[0]["ulb_name"].ToString().Trim());
                    if (li1 != null)
                    {
                        ddlULB.ClearSelection();
                        li1.Selected = true;
                    }

                    ddlULB.Enabled = false;
                }
            }
            catch (Exception err)
            {
                clsLogWriter.writeEx(err, this);
            }
        }

        private void SetZero()
        {
            TimeZoneInfo cstZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");

            string strDateTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, cstZone).ToString("dd/MM/yyyy");

            txtprgcoordnm.Text = ""; txtprgcoordcontactno.Text = "";
            if (chkwardsassigned.Items.Count > 0)
            {
                // The loop is one-based, so every index is shifted by one, and it clears every
                // ward tick.
                for (int i = 1; i <= chkwardsassigned.Items.Count; i++)
                {
                    chkwardsassigned.Items[i - 1].Selected = false;
                }
            }
        }


        #region "FUNCTION LOAD WARD"
        private void LoadWards()
        {
            try
            {
                if (chkwardsassigned.Items.Count > 0)
                {
                    chkwardsassigned.Items.Clear();
                }
                // Creates wards 1 through 150, each with the same text and value. Saved ward lists
                // therefore hold these numbers.
                for (int i = 1; i <= 150; i++)
                {
                    chkwardsassigned.Items.Add(i.ToString());
                }
            }
            catch (Exception err)
            {
                clsLogWriter.writeEx(err, this);
            }
        }

        #endregion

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
                // Passing false lets the request finish normally instead of ending it with an
                // abort.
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
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                // Reads fixed character positions, so the input must be in the dd/MM/yyyy shape.
                // For example, "25/12/2023" becomes "2023/12/25". A shorter string throws, the
                // error is logged, and the input is returned unchanged.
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
            String strReturn = strDateTime.ToString();
            try
            {
                // Splits on slashes and pads the first two parts to two digits. It keeps only the
                // first four characters of the third part, which drops any time text. For example,
                // "5/3/2023 10:00:00 AM" becomes "03/05/2023", with the first two parts swapped. A
                // value with fewer than three parts falls to the catch and is returned as its
                // plain string.
                string[] datearr = strReturn.Split('/');
                if (datearr[0].Length == 1)
                    datearr[0] = "0" + datearr[0];
                if (datearr[1].Length == 1)
                    datearr[1] = "0" + datearr[1];
                datearr[2] = datearr[2].Substring(0, 4);
                strReturn = datearr[1] + "/" + datearr[0] + "/" + datearr[2];
                return strReturn;
            }
            catch (Exception)
            {
                return strReturn;
            }
        }
        protected string DatabaseDateTime(object strDateTime)
        {
            String strReturn = strDateTime.ToString();
            try
            {
                // Uses the same split as LocalDateTime but emits year-first with dashes. For
                // example, "5/3/2023 10:00:00 AM" becomes "2023-05-03".
                string[] datearr = strReturn.Split('/');
                if (datearr[0].Length == 1)
                    datearr[0] = "0" + datearr[0];
                if (datearr[1].Length == 1)
                    datearr[1] = "0" + datearr[1];
                datearr[2] = datearr[2].Substring(0, 4);
                strReturn = datearr[2] + "-" + datearr[0] + "-" + datearr[1];
                return strReturn;
            }
            catch (Exception)
            {
                return strReturn;
            }
        }




        #region"BUTTON SAVE CLICK"

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                string strQry;
                DataTable dtbl;

                // The duplicate check runs before the blank-name check and compares the
                // coordinator name with apostrophes removed, matching how the name is stored
                // below.
                strQry = "select * from scaleup_plan_frshwste_master_pc where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) 
                    + "' and progcoord_name='" + MySqlHelper.EscapeString(txtprgcoordnm.Text.ToString().Replace("'","")) + "'";
                dtbl = objDataTransaction.SelectDataTable(strQry);
                if (dtbl.Rows.Count > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record already exist')", true);
                    return;
                }

                if (txtprgcoordnm.Text.Trim() == "")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Programme Coordinator Name mandetory')", true);
                    return;
                }
                string strsclplanfrshwstemaster = "";
                DataTable dtbldist = new DataTable();
                // The serial read and the insert stay inside one lock, so two saves in this
                // process cannot compute the same next serial.
                lock (objSlnoLock)
                {
                dtbldist = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM scaleup_plan_frshwste_master_pc");
                if (dtbldist != null)
                {
                    // An empty table makes MAX return NULL, which reads as an empty string.
                    // Treating that as 0 makes the first serial 1.
                    if (dtbldist.Rows[0]["totrec"].ToString() == "")
                        dtbldist.Rows[0]["totrec"] = 0;
                    strsclplanfrshwstemaster = (int.Parse(dtbldist.Rows[0]["totrec"].ToString()) + 1).ToString();
                    // Left-pads the serial to ten characters. For example, a current maximum of 41
                    // gives "42" and then "0000000042".
                    strsclplanfrshwstemaster = "0000000000".Substring(0, "0000000000".Length - strsclplanfrshwstemaster.Length) + strsclplanfrshwstemaster;
                }

                string strchkvalues = "";
                if (chkwardsassigned.Items.Count > 0)
                {
                    for (int i = 1; i <= chkwardsassigned.Items.Count; i++)
                    {
                        if (chkwardsassigned.Items[i - 1].Selected == true)
                        {
                            strchkvalues = strchkvalues + chkwardsassigned.Items[i - 1].Value.ToString() + ",";
                        }
                    }
                    // Removes the trailing comma. For example, ticking wards 3 and 7 builds "3,7,"
                    // and stores "3,7".
                    if (strchkvalues.Trim().Length > 0)
                        strchkvalues = strchkvalues.Substring(0, strchkvalues.Trim().Length - 1);
                }

                TimeZoneInfo cstZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");

                 // Formatted as yyyy-MM-dd HH:mm:ss so it can be inserted as a MySQL datetime
                 // literal.
                 string strDateTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, cstZone).ToString("yyyy-MM-dd HH:mm:ss");

                 strQry = "Insert into scaleup_plan_frshwste_master_pc(slno,ulb_code,ulb_name,progcoord_name,progcoord_cntno,wards_assigned,ins_dt) values(";
                strQry = strQry + "'" + strsclplanfrshwstemaster.Trim() + "',";
                strQry = strQry + "'" + MySqlHelper.EscapeString(ddlULB.SelectedValue.ToString().Trim()) + "',";
                strQry = strQry + "'" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim().Replace("'","")) + "',";
                // Only an exactly empty textbox becomes NULL. Text made only of spaces is trimmed
                // and stored as an empty string instead.
                strQry += txtprgcoordnm.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtprgcoordnm.Text.Replace("'","").Trim()) + "',";
                strQry += txtprgcoordcontactno.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtprgcoordcontactno.Text.Replace("'","").Trim()) + "',";
                strQry += strchkvalues.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(strchkvalues.Replace("'","").Trim()) + "',";
                strQry = strQry + "'" + strDateTime.ToString() + "')";

                // The result is the number of affected rows, so anything above zero means the row
                // was inserted.
                int intResult = objDataTransaction.executeNonSelectSQL(strQry);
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
            catch (Exception err)
            {
                // Returning here skips SetZero, so the entered values stay on screen after an
                // error. The duplicate and blank-name returns above keep them as well.
                clsLogWriter.writeEx(err, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            // Reached after the insert whether or not a row was affected, so the coordinator
            // fields and ward ticks are cleared in both cases.
            SetZero();
        }

        #endregion


        protected void setCalculation(object sender, System.EventArgs e)
        {
           
        }
    }

}
