/*
 * Runs a vehicle data-entry page that checks for a logged-in session name, then saves one row per
 * submit into vehicle_master. On the first load it fills the ULB list, pins it to the user's own
 * ULB for anyone but Administrator, and clears the form with today's India time date. On save it
 * rejects a registration number already present, missing mandatory fields or badly formed numbers.
 * It then computes the next serial number and inserts the row inside one static lock, and
 * afterwards sets zero dates to NULL. String helpers reorder day, month and year parts of dates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.DataVisualization.Charting;
using System.Data;
using System.Web.Security;
using System.Globalization;

namespace sybevan
{
    public partial class dataentryvchlmaster : System.Web.UI.Page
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
        /// One helper per page instance, so each request gets its own; its connections are opened
        /// in Page_Load before any query runs.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Static, so one lock object is shared by every instance of this page in the application
        /// domain.
        /// </summary>
        private static readonly object objSlnoLock = new object();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Every request, postbacks included, needs Session["name"]; without it the user is
            // sent to the login page.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
                return;
            }
            // Runs on postbacks too, so the save handler, which fires after Page_Load, finds the
            // connections already created.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {
                // Set through the class rather than this instance, so the value is shared beyond
                // this page.
                clsContant.intTempSlNo = 1;

                // LoadULB must come before LockControls, which looks up an item already placed in
                // ddlULB by its text.
                LoadULB();
                LockControls();
                SetZero();
            }
        }

        /// <summary>
        /// Fills ddlULB with one item per ulb_master row, ordered by name, with text ulb_name and
        /// value ulb_code. If the table is empty the existing items stay. Any failure is logged and
        /// the list is left as it was.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                System.Data.DataTable dtULB = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<System.Web.UI.WebControls.ListItem> Item = new List<System.Web.UI.WebControls.ListItem>();
                if (dtULB.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtULB.Rows.Count; i++)
                    {
                        Item.Add(new System.Web.UI.WebControls.ListItem(dtULB.Rows[i]["ulb_name"].ToString(), dtULB.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(Item.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Administrator keeps an enabled list. For anyone else, the ulb_master row whose ulb_name
        /// equals the session name is selected and the list is disabled. If no row or no item
        /// matches, the list stays enabled.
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
                // The session name is trimmed, backslashes are doubled and single quotes are
                // doubled before it is placed inside the quoted literal.
                System.Data.DataTable dtULB = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + Session["name"].ToString().Trim().Replace("\\", "\\\\").Replace("'", "''") + "'");
                if (dtULB.Rows.Count > 0)
                {
                    System.Web.UI.WebControls.ListItem ddlULBVal = ddlULB.Items.FindByText(dtULB.Rows[0]["ulb_name"].ToString().Trim());
                    if (ddlULBVal != null)
                    {
                        ddlULB.ClearSelection();
                        ddlULBVal.Selected = true;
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
        /// Resets the form after a load or a save. The entry date becomes today in India time, for
        /// example 20:00 UTC gives the next day's date at +05:30. The two service counts become
        /// "0", and the other text boxes become empty. ddlFunctional is not reset.
        /// </summary>
        private void SetZero()
        {
            TimeZoneInfo indianZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string strNewDt = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, indianZone).ToString("dd/MM/yyyy");
            txtDateof.Text = strNewDt;
            ddlTypeOfVehicle.SelectedIndex = 0;
            txtCompanyMake.Text = "";
            txtRegistrNo.Text = "";
            txtCapacity.Text = "";
            txtPurchPrice.Text = "";
            txtPurchaseDate.Text = "";
            txtRcvrNm.Text = "";
            txtRcvrDt.Text = "";
            txtCommDt.Text = "";
            txtChasisNo.Text = "";
            txtEngNo.Text = "";
            txtOnBrdOperDt.Text = "";
            txtNoSrvContract.Text = "0";
            txtNoSrvDone.Text = "0";
            txtULBInchrgNm.Text = "";
            txtULBInchrgPhNo.Text = "";
        }


        /// <summary>
        /// Following Event Fired when User Clocks on Logout Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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

        /// <summary>
        /// With endResponse false the page keeps running after the redirect is set, instead of
        /// ending the response.
        /// </summary>
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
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
        /// Takes fixed character positions, so "23/06/2011" becomes "2011" + "/" + "06" + "/" +
        /// "23" = "2011/06/23". Input shorter than 10 characters throws, which is logged, and the
        /// input comes back unchanged.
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

        protected string LocalDateTime(object strDateTime)
        {
            // Called outside the try, so a null argument throws to the caller instead of being
            // returned.
            string strNewdt = strDateTime.ToString();
            try
            {
                //23/06/2011 to 06/23/2011
                char[] delimiterChars = { '/' };
                string[] strNewdts;
                strNewdts = strNewdt.Split(delimiterChars);

                if (strNewdts[0].Length == 1)
                {
                    strNewdts[0] = "0" + strNewdts[0];
                }
                if (strNewdts[1].Length == 1)
                {
                    strNewdts[1] = "0" + strNewdts[1];
                }

                // Keeps only the year when a time follows it. For example "6/23/2011 10:00:00 AM"
                // gives "06", "23" and "2011", and the result is "23/06/2011". Fewer than three
                // parts, or a year part under four characters, lands in the catch and returns the
                // original text.
                strNewdts[2] = strNewdts[2].Substring(0, 4);

                strNewdt = strNewdts[1] + "/" + strNewdts[0] + "/" + strNewdts[2];
                return strNewdt;
            }
            catch (Exception)
            {
                return strNewdt;
            }
        }

        /// <summary>
        /// Same splitting and padding as LocalDateTime, but it writes year-first with dashes.
        /// "6/23/2011 10:00:00 AM" becomes "2011-06-23", so the first part is treated as the month.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strNewdt = strDateTime.ToString();
            try
            {
                char[] delimiterChars = { '/' };
                string[] strNewdts;
                strNewdts = strNewdt.Split(delimiterChars);

                if (strNewdts[0].Length == 1)
                {
                    strNewdts[0] = "0" + strNewdts[0];
                }
                if (strNewdts[1].Length == 1)
                {
                    strNewdts[1] = "0" + strNewdts[1];
                }

                strNewdts[2] = strNewdts[2].Substring(0, 4);

                strNewdt = strNewdts[2] + "-" + strNewdts[0] + "-" + strNewdts[1];
                return strNewdt;
            }
            catch (Exception)
            {
                return strNewdt;
            }
        }

        /// <summary>
        /// Null becomes an empty string, then backslashes and single quotes are doubled, so
        /// O'Brien\x becomes O''Brien\\x.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return (value ?? "").Replace("\\", "\\\\").Replace("'", "''");
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Quotes are removed, backslashes are doubled and the text is trimmed, the same
                // steps used for reg_no in the insert, so the duplicate check compares against the
                // stored form.
                string strsql = "select * from vehicle_master where reg_no='" + txtRegistrNo.Text.Replace("'", "").Replace("\\", "\\\\").Trim() + "'";
                DataTable dt = objDataTransaction.SelectDataTable(strsql);

                if (dt.Rows.Count > 0)
                {
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Registration No. already exist')", true);
                    return;
                }

                // Purchase price, the entry date's placeholder and the other optional fields are
                // not required here; only these seven must be non-blank.
                if (txtDateof.Text.Trim() == "" || txtRegistrNo.Text.Trim() == "" || txtCapacity.Text.Trim() == "" || txtPurchaseDate.Text.Trim()=="" || txtRcvrNm.Text.Trim()=="" || txtRcvrDt.Text.Trim()=="" || txtCommDt.Text.Trim()=="")
                {
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }

                decimal decNumber;
                // Invariant culture with only a decimal point and a leading sign allowed, so
                // "-12.5" passes but "1,000" or "1e3" is rejected. A blank field skips the check.
                NumberStyles numberStyle = NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign;
                if ((txtPurchPrice.Text.Trim() != "" && !decimal.TryParse(txtPurchPrice.Text.Trim(), numberStyle, CultureInfo.InvariantCulture, out decNumber))
                    || (txtNoSrvContract.Text.Trim() != "" && !decimal.TryParse(txtNoSrvContract.Text.Trim(), numberStyle, CultureInfo.InvariantCulture, out decNumber))
                    || (txtNoSrvDone.Text.Trim() != "" && !decimal.TryParse(txtNoSrvDone.Text.Trim(), numberStyle, CultureInfo.InvariantCulture, out decNumber)))
                {
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                    return;
                }

                DataTable dtslNo = new System.Data.DataTable();
                string strslno = "";

                // Holding the lock across both the MAX read and the insert keeps two saves in this
                // process from reading the same maximum and producing the same slno.
                lock (objSlnoLock)
                {
                dtslNo = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM vehicle_master");

                if (dtslNo != null)
                {
                    // MAX over an empty table returns NULL, which reads as an empty string, so it
                    // is set to 0 and the first serial becomes 1.
                    if (dtslNo.Rows[0]["totrec"].ToString() == "")
                    {
                        dtslNo.Rows[0]["totrec"] = 0;
                    }
                    strslno = (int.Parse(dtslNo.Rows[0]["totrec"].ToString()) + 1).ToString();
                    // Left-pads to ten digits, so a maximum of 41 gives "42" and then
                    // "0000000042". A number longer than ten digits makes the Substring length
                    // negative, which throws and ends in "Record not saved".
                    strslno = "0000000000".Substring(0, "0000000000".Length - (strslno).Length) + strslno;
                }

                TimeZoneInfo indianZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // ins_dt records the save moment in India time as yyyy-MM-dd HH:mm:ss.
                string strNewDt = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, indianZone).ToString("yyyy-MM-dd HH:mm:ss");

                // There are 22 columns, and the values below are appended in exactly this order,
                // each ending with a comma except the last. Adding or moving a column means
                // changing both lists together.
                string strinsert = "Insert into vehicle_master(slno,ulb_code,ulb_name,entrdt,vch_type,cmp_make,reg_no,capacity,purch_price,purch_dt,rcvr_nm,rcv_dt,comming_dt,chasis_no,engine_no,onroad_opr_dt,noserv_aspercontr,noserv_done,ulbinchrg_nm,ulbinchrg_contactno,func_nonfunc,ins_dt) values(";

                strinsert = strinsert + "'" + strslno.Trim() + "',";
                strinsert = strinsert + "'" + EscapeSqlLiteral(ddlULB.SelectedValue.ToString().Trim()) + "',";
                strinsert = strinsert + "'" + ddlULB.SelectedItem.ToString().Trim().Replace("'", "") + "',";
                // Empty text or the literal placeholder "dd/mm/yyyy" is stored as NULL. Any other
                // text goes through clsContant.convDate_yyymmdd and is escaped.
                strinsert += (txtDateof.Text.Equals("") || txtDateof.Text == "dd/mm/yyyy") ? "NULL," : "'" + EscapeSqlLiteral(clsContant.convDate_yyymmdd(txtDateof.Text)) + "',";
                strinsert += (ddlTypeOfVehicle.SelectedItem.ToString().Trim().Equals("")) ? "NULL," : "'" + ddlTypeOfVehicle.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "',";
                strinsert += (txtCompanyMake.Text.Equals("")) ? "NULL," : "'" + txtCompanyMake.Text.Replace("'", "").Replace("\\", "\\\\").Trim() + "',";
                strinsert += (txtRegistrNo.Text.Equals("")) ? "NULL," : "'" + txtRegistrNo.Text.Replace("'", "").Replace("\\", "\\\\").Trim() + "',";
                strinsert += (txtCapacity.Text.Equals("")) ? "NULL," : "'" + txtCapacity.Text.Replace("'", "").Replace("\\", "\\\\").Trim() + "',";
                // Numeric columns are written without quotes as bare literals, relying on the
                // earlier decimal check.
                strinsert += (txtPurchPrice.Text.Equals("")) ? "NULL," : "" + txtPurchPrice.Text.Replace("'", "").Trim() + ",";
                strinsert += (txtPurchaseDate.Text.Equals("") || txtPurchaseDate.Text == "dd/mm/yyyy") ? "NULL," : "'" + EscapeSqlLiteral(clsContant.convDate_yyymmdd(txtPurchaseDate.Text)) + "',";

                strinsert += (txtRcvrNm.Text.Equals("")) ? "NULL," : "'" + txtRcvrNm.Text.Replace("'", "").Replace("\\", "\\\\").Trim() + "',";

                strinsert += (txtRcvrDt.Text.Equals("") || txtRcvrDt.Text == "dd/mm/yyyy") ? "NULL," : "'" + EscapeSqlLiteral(clsContant.convDate_yyymmdd(txtRcvrDt.Text)) + "',";
                strinsert += (txtCommDt.Text.Equals("") || txtCommDt.Text == "dd/mm/yyyy") ? "NULL," : "'" + EscapeSqlLiteral(clsContant.convDate_yyymmdd(txtCommDt.Text)) + "',";
                strinsert += (txtChasisNo.Text.Equals("")) ? "NULL," : "'" + txtChasisNo.Text.Replace("'", "").Replace("\\", "\\\\").Trim() + "',";
                strinsert += (txtEngNo.Text.Equals("")) ? "NULL," : "'" + txtEngNo.Text.Replace("'", "").Replace("\\", "\\\\").Trim() + "',";
                strinsert += (txtOnBrdOperDt.Text.Equals("") || txtOnBrdOperDt.Text == "dd/mm/yyyy") ? "NULL," : "'" + EscapeSqlLiteral(clsContant.convDate_yyymmdd(txtOnBrdOperDt.Text)) + "',";
                strinsert += (txtNoSrvContract.Text.Equals("")) ? "NULL," : "" + txtNoSrvContract.Text.Replace("'", "").Trim() + ",";
                strinsert += (txtNoSrvDone.Text.Equals("")) ? "NULL," : "" + txtNoSrvDone.Text.Replace("'", "").Trim() + ",";
                strinsert += (txtULBInchrgNm.Text.Equals("")) ? "NULL," : "'" + txtULBInchrgNm.Text.Replace("'", "").Replace("\\", "\\\\").Trim() + "',";
                strinsert += (txtULBInchrgPhNo.Text.Equals("")) ? "NULL," : "'" + txtULBInchrgPhNo.Text.Replace("'", "").Replace("\\", "\\\\").Trim() + "',";
                strinsert += (ddlFunctional.SelectedItem.ToString().Trim().Equals("")) ? "NULL," : "'" + ddlFunctional.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "',";                
                // The last value closes the VALUES list instead of adding a comma.
                strinsert = strinsert + "'" + strNewDt.ToString() + "')";

                var result = objDataTransaction.executeNonSelectSQL(strinsert);

                // The result is the affected-row count, so anything above zero means the row was
                // written.
                if (result > 0)
                {
                    // For the row just inserted, each of these four date columns that holds
                    // '0000-00-00' is set to NULL. entrdt is not touched, and the update counts
                    // are not checked.
                    var PurDateResult = objDataTransaction.executeNonSelectSQL("UPDATE vehicle_master SET onroad_opr_dt=NULL WHERE onroad_opr_dt='0000-00-00' and slno='" + strslno + "'");
                    var rcvdtResult = objDataTransaction.executeNonSelectSQL("UPDATE vehicle_master SET rcv_dt=NULL WHERE rcv_dt='0000-00-00' and slno='" + strslno + "'");
                    var comdtResult = objDataTransaction.executeNonSelectSQL("UPDATE vehicle_master SET comming_dt=NULL WHERE comming_dt='0000-00-00' and slno='" + strslno + "'");
                    var purdtResult = objDataTransaction.executeNonSelectSQL("UPDATE vehicle_master SET purch_dt=NULL WHERE purch_dt='0000-00-00' and slno='" + strslno + "'");
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record saved Successfully')", true);
                }
                else
                {
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }

                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            // Runs after every attempt, including a duplicate, missing field or bad number, but
            // not after an exception, which keeps the entered values.
            SetZero();    
        }

        protected void setCalculation(object sender, EventArgs e)
        {

        }
    }
}
