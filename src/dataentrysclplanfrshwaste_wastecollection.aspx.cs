/*
 * Records one household waste-collection entry per ULB, month, year and ward in
 * scaleup_plan_htohcollection. Page_Load sends visitors without a session name to login, opens the
 * database connections and, on first load only, fills the ULB list, fixes it to the user's own ULB
 * and zeroes the inputs. btnSave_Click refuses a duplicate ULB, month, year and ward, then under a
 * static lock takes the highest numeric slno plus one, inserts the row with an India Standard Time
 * stamp and reports the outcome through a browser alert. The remaining methods handle logout and
 * navigation or reshape slash-separated date strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MySql.Data.MySqlClient;

namespace sybevan
{
    public partial class dataentrysclplanfrshwaste_wastecollection : System.Web.UI.Page
    {
        // Variable Declaration
        public string strCurVaccin = "";
        public string strCurCode = "";
        int intFlag = 0;

        //variable declaration
        public string strGpId, strFileNm, strChildId, strChldCatg, strCategory, strChildNew;
        /// <summary>
        /// Every query on this page goes through this helper, whose connections are opened in
        /// Page_Load before any query runs.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Static, so one lock object is shared by every request in the same application process;
        /// it serialises reading the highest slno and inserting the next one.
        /// </summary>
        private static readonly object objSlnoLock = new object();

        //End Variable Declaration
        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect with true ends the response, so the Session lookups below are not reached
            // without a name.
            if  (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }

            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();

            // Setup runs only on first load so that postbacks keep the user's selections; LoadULB
            // must come before LockControls because LockControls picks from the items LoadULB
            // adds.
            if (!IsPostBack)
            {
                // Resets a static counter on clsContant to 1.
                clsContant.intTempSlNo = 1;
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
        /// Fills ddlULB from every ulb_master row, ordered by name, with ulb_name as text and
        /// ulb_code as value; if the table is empty the existing items stay as they are. Errors are
        /// logged, not thrown.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dt;
                List<ListItem> li = new List<ListItem>();

                dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        li.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                    }

                    ddlULB.Items.AddRange(li.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// A user whose session name is Administrator may choose any ULB. For anyone else, a
        /// ulb_master row whose ulb_name equals the session name selects that ULB and disables the
        /// list. If no such row exists, the list stays enabled.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;

                if (Session["name"].ToString() == "Administrator") return;

                DataTable dtUID;
                dtUID = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");

                if (dtUID.Rows.Count > 0)
                {
                    // If no item has that text, the current selection is kept, but the list is
                    // still disabled.
                    ListItem li = ddlULB.Items.FindByText(dtUID.Rows[0]["ulb_name"].ToString().Trim());
                    if (li != null)
                    {
                        ddlULB.ClearSelection();
                        li.Selected = true;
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
        /// Puts month and year back on their first entries and every count field at 0; this runs on
        /// first load and after each save attempt that does not throw.
        /// </summary>
        private void SetZero()
        {
            TimeZoneInfo INDIAN_ZONE1 = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string strCurDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE1).ToString("dd/MM/yyyy");

            ddlMonth.SelectedIndex = 0;
            ddlYear.SelectedIndex = 0;
            txtWardNo.Text = "0";
            txtTotHousehold.Text = "0";
            txtDtoDcollwsthcmnth.Text = "0";
            txtDtoDcollwsthccuml.Text = "0";
            txtsegwstcollhcmnth.Text = "0";
            txtsegwstcollhccuml.Text = "0";
        }

        /// <summary>
        /// Clears the forms-authentication ticket and the session keys this page reads before
        /// abandoning the session.
        /// </summary>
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
                clsLogWriter.writeEx(ex, this); // To write into error log file
            }
        }

        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                // false lets the current request finish normally rather than ending it at once.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this); // To write into error log file
            }
        }

        protected void btnReport_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reorders a dd/MM/yyyy string as yyyy/MM/dd, e.g. 05/03/2024 gives 2024/03/05. Input
        /// shorter than ten characters makes Substring throw, which is logged, and the input is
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
        /// Splits on '/', pads the first two parts to two digits, keeps the first four characters
        /// of the third to drop any time part, and swaps the first two parts. Example: "3/7/2024
        /// 10:00:00" gives "07/03/2024". Fewer than three parts or a short year returns the
        /// original string.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string result = strDateTime.ToString();
            try
            {
                string[] strSplitDate = result.Split('/');
                if (strSplitDate[0].Length == 1)
                {
                    strSplitDate[0] = "0" + strSplitDate[0];
                }
                if (strSplitDate[1].Length == 1)
                {
                    strSplitDate[1] = "0" + strSplitDate[1];
                }
                strSplitDate[2] = strSplitDate[2].Substring(0, 4);

                result = strSplitDate[1] + "/" + strSplitDate[0] + "/" + strSplitDate[2];
                return result;
            }
            catch (Exception)
            {
                return result;
            }
        }

        /// <summary>
        /// Same padding as LocalDateTime, but the result is year-first with dashes and keeps the
        /// part order. Example: "3/7/2024 10:00:00" gives "2024-03-07".
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string result = strDateTime.ToString();
            try
            {
                string[] strSplitDate = result.Split('/');
                if (strSplitDate[0].Length == 1)
                {
                    strSplitDate[0] = "0" + strSplitDate[0];
                }
                if (strSplitDate[1].Length == 1)
                {
                    strSplitDate[1] = "0" + strSplitDate[1];
                }
                strSplitDate[2] = strSplitDate[2].Substring(0, 4);

                result = strSplitDate[2] + "-" + strSplitDate[0] + "-" + strSplitDate[1];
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
                string strSql;
                DataTable dtDTO, dtWhere;

                // The duplicate key is the ULB name, month text, year text and ward number, each
                // escaped before it is placed in the query.
                strSql = "select * from scaleup_plan_htohcollection where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' and month='" + MySqlHelper.EscapeString(ddlMonth.SelectedItem.ToString().Trim()) + "' and year='" + MySqlHelper.EscapeString(ddlYear.SelectedItem.ToString().Trim()) + "' and ward_no='" + MySqlHelper.EscapeString(txtWardNo.Text.Trim()) + "'";
                dtDTO = objDataTransaction.SelectDataTable(strSql);
                if (dtDTO.Rows.Count > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record already exist')", true);
                    return;
                }

                dtWhere = new DataTable();

                string strSLNo = "";
                // The lock covers the max lookup, the insert and the alert, so two saves in this
                // process cannot compute the same slno.
                lock (objSlnoLock)
                {
                // Casting to UNSIGNED makes MAX compare numbers rather than the zero-padded text;
                // an empty table yields NULL.
                dtWhere = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM scaleup_plan_htohcollection");
                if (dtWhere != null)
                {
                    // A NULL maximum reads as an empty string, so it is replaced with 0 and the
                    // first record gets slno 1.
                    if (dtWhere.Rows[0]["totrec"].ToString() == "")
                    {
                        dtWhere.Rows[0]["totrec"] = 0;
                    }

                    strSLNo = (int.Parse(dtWhere.Rows[0]["totrec"].ToString()) + 1).ToString();
                    // Left-pads to ten digits: a maximum of 41 gives "42" and then "0000000042". A
                    // number longer than ten digits gives Substring a negative length, which
                    // throws and is caught below.
                    strSLNo = "0000000000".Substring(0, 10 - strSLNo.Length) + strSLNo;
                }

                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // Formatted as MySQL's datetime text, so ins_dt holds local India time rather than
                // UTC.
                string curDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");

                strSql = "Insert into scaleup_plan_htohcollection(slno,ulb_code,ulb_name,month,year,ward_no,ward_hh,collwst_hh_covered_month,collwst_hh_covered_cum,collwstseg_hh_covered_month,collwstseg_hh_covered_cum,ins_dt) values(";
                strSql = strSql + "'" + strSLNo.Trim() + "',";
                strSql = strSql + "'" + MySqlHelper.EscapeString(ddlULB.SelectedValue.ToString().Trim()) + "',";
                // Apostrophes are removed from the ULB name before it is escaped and stored.
                strSql = strSql + "'" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                // Empty text is written as SQL NULL instead of a quoted empty string; the same
                // rule applies to each following field.
                strSql += ddlMonth.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddlMonth.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strSql += ddlYear.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(ddlYear.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strSql += txtWardNo.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtWardNo.Text.Replace("'", "").Trim()) + "',";
                strSql += txtTotHousehold.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtTotHousehold.Text.Replace("'", "").Trim()) + "',";
                strSql += txtDtoDcollwsthcmnth.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtDtoDcollwsthcmnth.Text.Replace("'", "").Trim()) + "',";
                strSql += txtDtoDcollwsthccuml.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtDtoDcollwsthccuml.Text.Replace("'", "").Trim()) + "',";
                strSql += txtsegwstcollhcmnth.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtsegwstcollhcmnth.Text.Replace("'", "").Trim()) + "',";
                strSql += txtsegwstcollhccuml.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtsegwstcollhccuml.Text.Replace("'", "").Trim()) + "',";
                strSql = strSql + "'" + curDate.ToString() + "')";

                // Returns the affected-row count; zero produces the "not saved" alert instead of
                // the success alert.
                int rowaffected = objDataTransaction.executeNonSelectSQL(strSql);

                if (rowaffected > 0)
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
                // Failures in the queries, the slno parse or the insert are logged and shown with
                // the same alert as a zero-row insert.
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }

            // Runs after success or refusal alike, so the form is reset to zeros after a save
            // attempt; an exception returns above and keeps the entered values.
            SetZero();
        }

        protected void setCalculation(object sender, EventArgs e)
        {
        }
    }
}
