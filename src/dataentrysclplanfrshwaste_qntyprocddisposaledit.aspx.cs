/*
 * Edits one stored row of processed and disposed quantities, chosen by the ULB, month and year
 * drop-downs. On first load the page fills the ULB list, pins it to the signed-in user's own entry
 * when the session name matches a ulb_master row, and resets the form. btnShow_Click reads the
 * matching row into the inputs and keeps its key in ViewState. btnSave_Click then runs an UPDATE
 * against that kept key, and Save stays hidden until a Show finds a row. After any save attempt
 * that does not throw, the form is reset and Save is hidden again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using sybevan;
using System.Data; 
using System.Data.SqlClient;
using System.Web.Security;
using System.Globalization;



namespace sybevan
{
    public partial class dataentrysclplanfrshwaste_qntyprocddisposaledit : System.Web.UI.Page
    {
        public string strCurVaccin = "", strCurCode = "";
        private int intFlag = 0;
        /// <summary>
        /// Each request gets its own instance, and Page_Load opens its connections before any event
        /// handler uses it.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
      
        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirecting with true ends the response, so a null name never reaches the ToString
            // call below.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();

            // Runs on the first request only; on postbacks the controls keep their ViewState
            // contents instead of being refilled.
            if (!IsPostBack)
            {
                HttpContext Context = HttpContext.Current;

                // Sets the static counter in clsContant back to 1 on every first load of this
                // page.
                clsContant.intTempSlNo = 1;
                LoadULB();
                LockControls();
                SetZero();

                if (Session["role"].ToString() == "Administrator")
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Fills ddlULB with ulb_name as the text and ulb_code as the value, sorted by name, and
        /// selects the first item. If the query returns no rows, the existing items are left as
        /// they are. Any exception is logged and the list is left unchanged.
        /// </summary>
        private void LoadULB()
        {
            try
            {

                DataTable dtulb = new DataTable();
                dtulb = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");

                List<ListItem> lstTC;
                lstTC = new List<ListItem>();

                if (dtulb.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int j = 0; j < dtulb.Rows.Count; j++)
                    {
                        lstTC.Add(new ListItem(dtulb.Rows[j]["ulb_name"].ToString(), dtulb.Rows[j]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(lstTC.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }



        /// <summary>
        /// Re-enables the list, then pins a non-administrator to a single ULB. The test compares
        /// Session["name"], not the role, with "Administrator". If no ulb_master row has ulb_name
        /// equal to the session name, the list stays enabled. Show and Save both call this first,
        /// so a posted-back selection is overridden again.
        /// </summary>
        private void LockControls()
        {
            try
            {
                String query;
                ddlULB.Enabled = true;
                if (Session["name"].ToString() == "Administrator")
                {
                    return;
                }

                query = "select * from ulb_master where ulb_name='" + Session["name"].ToString().Trim().Replace("'", "''") + "'";
                System.Data.DataTable dtLoadData = new System.Data.DataTable();

                dtLoadData = objDataTransaction.SelectDataTable(query);
                if (dtLoadData.Rows.Count > 0)
                {
                    ListItem liITIname;

                    liITIname = ddlULB.Items.FindByText(dtLoadData.Rows[0]["ulb_name"].ToString().Trim());
                    if (liITIname != null)
                    {
                        ddlULB.ClearSelection();
                        liITIname.Selected = true;
                    }
                    // The list is disabled only when a row was found, even if no list item had
                    // matching text.
                    ddlULB.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Puts the form into its empty state: quantities "0", blank issue, first mode selected,
        /// and the data panel and Save button hidden. Save therefore reappears only after a
        /// successful Show.
        /// </summary>
        private void SetZero()
        {
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string dtCurDT = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy");

            txtqntyprocseddurmonth.Text = "0";
            txtqntyprocsedcumul.Text = "0";
            txtqntydisposeddurmonth.Text = "0";
            txtqntydisposedcumul.Text = "0";
            txtissuesifany.Text = "";
            ddlmode_of_operation.SelectedIndex = 0;
            disclupfrwstData.Visible = false;
            btnSave.Visible = false;
            
        }

      

      
        /// <summary>
        /// Clears the three session keys, abandons the session and ends the response with the
        /// redirect.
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

                clsLogWriter.writeEx(ex, this);

            }
        }




        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext Context = HttpContext.Current;
                // Passing false lets the page finish its lifecycle instead of ending the request
                // at once.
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
        /// Reads fixed positions: characters 6-9, 3-4 and 0-1. So "dd/MM/yyyy" becomes
        /// "yyyy/MM/dd". Input shorter than 10 characters throws in Substring; the exception is
        /// logged and the input is returned unchanged.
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
        /// Splits on '/', left-pads the first two parts to two digits, keeps the first four
        /// characters of the third (dropping any time), and swaps the first two parts. For example,
        /// "3/12/yyyy hh:mm:ss" gives "12/03/yyyy". With fewer than three parts, the original
        /// string is returned. A null argument throws before the try.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {



            string DateInDesiredFormat = strDateTime.ToString();

            try
            {
                string[] parts = DateInDesiredFormat.Split('/');

                if (parts[0].Length == 1)
                {
                    parts[0] = "0" + parts[0];
                }
                if (parts[1].Length == 1)
                {
                    parts[1] = "0" + parts[1];
                }

                parts[2] = parts[2].Substring(0, 4);

                DateInDesiredFormat = parts[1] + "/" + parts[0] + "/" + parts[2];

                return DateInDesiredFormat;

            }

            catch (Exception)
            {
                return DateInDesiredFormat;
            }



        }


        /// <summary>
        /// Uses the same padding as LocalDateTime but writes year-first with dashes and keeps the
        /// part order. For example, "3/12/yyyy hh:mm:ss" gives "yyyy-03-12".
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {


            string DateInDesiredFormat = strDateTime.ToString();

            try
            {
                string[] parts = DateInDesiredFormat.Split('/');

                if (parts[0].Length == 1)
                {
                    parts[0] = "0" + parts[0];
                }
                if (parts[1].Length == 1)
                {
                    parts[1] = "0" + parts[1];
                }

                parts[2] = parts[2].Substring(0, 4);

                DateInDesiredFormat = parts[2] + "-" + parts[0] + "-" + parts[1];


                return DateInDesiredFormat;

            }

            catch (Exception)
            {
                return DateInDesiredFormat;
            }



        }

       
        /// <summary>
        /// Holds the Show result only for the current request; Save works from the ViewState key
        /// instead.
        /// </summary>
        DataTable dtscaleuplanqntyprcddisposed; 

       
        /// <summary>
        /// Accepts the "NULL" marker used for empty inputs, or any text decimal.TryParse takes with
        /// the Float style and invariant culture. That means a '.' decimal point, an optional sign
        /// and exponent, and no thousands separators. These values go into the UPDATE unquoted.
        /// </summary>
        private bool IsNumberOrNull(string strValue)
        {
            decimal decValue;
            return strValue == "NULL" || decimal.TryParse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture, out decValue);
        }





        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                LockControls();

                DataTable dtr = new DataTable();

                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                string dtCurDT = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");
                string query;
                string ddlmodeofopr, qntyprocddurmonth, qntyprocdcumul, disposedurmonth, disposedcumul, issueifany;

                // Text fields become quoted literals with apostrophes removed, or NULL. Numeric
                // fields become the raw trimmed text, or NULL. Emptiness is tested before
                // trimming, so a box holding only spaces gives "", which fails IsNumberOrNull and
                // leads to "Record not saved".
                ddlmodeofopr = ddlmode_of_operation.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + ddlmode_of_operation.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "'";
                qntyprocddurmonth = txtqntyprocseddurmonth.Text.Equals("") ? "NULL" : txtqntyprocseddurmonth.Text.Replace("'", "").Trim();
                qntyprocdcumul = txtqntyprocsedcumul.Text.Equals("") ? "NULL" : txtqntyprocsedcumul.Text.Replace("'", "").Trim();
                disposedurmonth = txtqntydisposeddurmonth.Text.Equals("") ? "NULL" : txtqntydisposeddurmonth.Text.Replace("'", "").Trim();
                disposedcumul = txtqntydisposedcumul.Text.Equals("") ? "NULL" : txtqntydisposedcumul.Text.Replace("'", "").Trim();
                issueifany = txtissuesifany.Text.Equals("") ? "NULL" : "'" + txtissuesifany.Text.Replace("'", "").Trim() + "'";

                // A failed check only shows the alert. Execution then still reaches the reset at
                // the end, so the user's entries are cleared.
                if (!IsNumberOrNull(qntyprocddurmonth) || !IsNumberOrNull(qntyprocdcumul) || !IsNumberOrNull(disposedurmonth) || !IsNumberOrNull(disposedcumul))
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }
                else
                {
                    // The WHERE clause uses the key saved by the last Show, not the current
                    // drop-downs, so changing month or year after Show does not change which row
                    // is updated. upd_dt is India Standard Time in the form yyyy-MM-dd HH:mm:ss.
                    query = "update scaleup_plan_frshwste_qnty_prcd_disposal set mode_of_operation=" + ddlmodeofopr + ",qnty_prcd_month=" + qntyprocddurmonth + ",qnty_prcd_cummul=" + qntyprocdcumul + ",disposal_prcd_month=" + disposedurmonth + ",disposal_prcd_cummul=" + disposedcumul + ",issue=" + issueifany + ",upd_dt='" + dtCurDT + "' where ulb_code='" + Convert.ToString(ViewState["qntyShownUlb"]).Trim() + "' and month='" + Convert.ToString(ViewState["qntyShownMonth"]).Trim() + "' and year='" + Convert.ToString(ViewState["qntyShownYear"]).Trim() + "'";
                    int intOdrtrcrdIns = objDataTransaction.executeNonSelectSQL(query);
                    // Zero affected rows, for example when no Show has stored a key, is reported
                    // as not saved.
                    if (intOdrtrcrdIns > 0)
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record updated successfully')", true);
                    }
                    else
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                    }
                }

           }
            catch (Exception ex)
            {
                // Returns early, so the reset below is skipped and the user's entries stay on
                // screen.
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            LockControls();
            SetZero();

        }

        protected void setCalculation(object sender, EventArgs e)
        {
           
        }

       
        protected void btnShow_Click(object sender, EventArgs e)
        {
            LockControls();
            // The ULB is matched by SelectedValue (the code), but month and year are matched by
            // their displayed item text, so the stored month and year must equal that text. Only
            // the first returned row is used.
            dtscaleuplanqntyprcddisposed = objDataTransaction.SelectDataTable("select * from scaleup_plan_frshwste_qnty_prcd_disposal where ulb_code='" + ddlULB.SelectedValue.ToString().Trim() + "' and month='" + ddlMonth.SelectedItem.ToString().Trim() + "' and year='" + ddlYear.SelectedItem.ToString().Trim() + "'");

            if (dtscaleuplanqntyprcddisposed.Rows.Count > 0)
            {
                // Resetting first means null columns keep the defaults ("0" or blank) instead of
                // values left over from an earlier row.
                SetZero();

                if (!(dtscaleuplanqntyprcddisposed.Rows[0]["mode_of_operation"] == DBNull.Value))
                {
                    // Setting Text selects the item whose value equals the stored text; a value
                    // with no matching item makes the setter throw, and this method has no catch.
                    ddlmode_of_operation.Text = dtscaleuplanqntyprcddisposed.Rows[0]["mode_of_operation"].ToString();
                }

                if (!(dtscaleuplanqntyprcddisposed.Rows[0]["qnty_prcd_month"] == DBNull.Value))
                {
                    txtqntyprocseddurmonth.Text = dtscaleuplanqntyprcddisposed.Rows[0]["qnty_prcd_month"].ToString();
                }

                if (!(dtscaleuplanqntyprcddisposed.Rows[0]["qnty_prcd_cummul"] == DBNull.Value))
                {
                    txtqntyprocsedcumul.Text = dtscaleuplanqntyprcddisposed.Rows[0]["qnty_prcd_cummul"].ToString();
                }

                if (!(dtscaleuplanqntyprcddisposed.Rows[0]["disposal_prcd_month"] == DBNull.Value))
                {
                    txtqntydisposeddurmonth.Text = dtscaleuplanqntyprcddisposed.Rows[0]["disposal_prcd_month"].ToString();
                }

                if (!(dtscaleuplanqntyprcddisposed.Rows[0]["disposal_prcd_cummul"] == DBNull.Value))
                {
                    txtqntydisposedcumul.Text = dtscaleuplanqntyprcddisposed.Rows[0]["disposal_prcd_cummul"].ToString();
                }

                if (!(dtscaleuplanqntyprcddisposed.Rows[0]["issue"] == DBNull.Value))
                {
                    txtissuesifany.Text = dtscaleuplanqntyprcddisposed.Rows[0]["issue"].ToString();
                }

                // Records the key of the row just shown, for btnSave_Click's UPDATE.
                ViewState["qntyShownUlb"] = ddlULB.SelectedValue.ToString().Trim();
                ViewState["qntyShownMonth"] = ddlMonth.SelectedItem.ToString().Trim();
                ViewState["qntyShownYear"] = ddlYear.SelectedItem.ToString().Trim();
                disclupfrwstData.Visible = true;
                btnSave.Visible = true;
            }
            else
            {
                // No row found: the form is cleared and Save stays hidden, so nothing can be saved
                // for this key.
                SetZero();
            }
        }



        

        public string strGpId, strFileNm, strChildId, strChldCatg, strCategory, strChildNew;
      
    }
}
