/*
 * Serves a data-entry form that records one vehicle-planning row per ward for a ULB (an urban body
 * listed in ulb_master). On first load, Page_Load fills the ULB list, then LockControls fixes it
 * to the signed-in user's ULB, and SetZero fills in default field values. btnSave_Click checks the
 * mandatory fields and gives each record the next zero-padded serial number. It then validates the
 * numeric boxes and inserts one row into vehiclecal_plan, all under a lock shared by every
 * request. The date helpers reorder slash-separated date strings for display or storage.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web.UI.DataVisualization.Charting;
using System.Text.RegularExpressions;

namespace sybevan
{
    public partial class dataentryvc : System.Web.UI.Page
    {
        /// <summary>
        /// One helper per page instance; Page_Load calls createDbConnections on it before any query
        /// runs in this request.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Static, so every request in this process waits on the same lock; btnSave_Click holds it
        /// from reading MAX(slno) until the insert finishes.
        /// </summary>
        private static readonly object objSlnoLock = new object();

        public String strGpId;
        public String strFileNm;
        public String strChildId;
        public String strChldCatg;
        public String strCategory;
        public String strChildNew;
        public string strCurVaccin = "";
        public string strCurCode = "";

        private int intFlag=0;
        protected void Page_Load(object sender, EventArgs e)
        {
               
            // Any request without a signed-in name goes back to login; Redirect with true ends the
            // response, so the code below never runs without a session.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            //----USE POOLED CONNECTIONS------
            objDataTransaction.createDbConnections();
            //-------------------------------
            lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;

                // The steps below only run on the first GET; on postbacks the list selection and
                // the typed values come back from view state.
                clsContant.intTempSlNo = 1;
                // LoadULB must come before LockControls, because LockControls looks up the user's
                // ULB among the items LoadULB adds.
                LoadULB();
                

                LockControls();
                SetZero();
                if (Session["role"].ToString() == "Administrator")
                {

                }
                else
                {
                    if (Session["role"].ToString() == "CVC")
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
                    else
                    {
                       
                    }
                }


            }

        }

        private void LoadULB()
        {
            try
            {
                // Each item shows ulb_name and carries ulb_code as its value; btnSave_Click stores
                // both.
                DataTable dtULB = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");

                List<ListItem> items_ulb = new List<ListItem>();
                // If the table has no rows, the existing items are left as they are and nothing is
                // selected here.
                if (dtULB.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();

                    for (int i = 0; i < dtULB.Rows.Count; i++)
                    {
                        items_ulb.Add(new ListItem(dtULB.Rows[i]["ulb_name"].ToString(), dtULB.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(items_ulb.ToArray());
                    ddlULB.SelectedIndex = 0;
                }

            }
            catch (Exception er)
            {
                clsLogWriter.writeEx(er, this);
            }

        }


        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;

                // This compares the user's name, not the role, with "Administrator"; that user
                // keeps the list enabled and can pick any ULB.
                if (Session["name"].ToString() == "Administrator")
                {
                    return;
                }

                // The ULB is found by matching the user's name to ulb_name. Quotes are doubled and
                // backslashes doubled so the name stays inside the string literal.
                DataTable dtULB = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + Session["name"].ToString().Trim().Replace("\\", "\\\\").Replace("'", "''") + "'");

                // If no ULB has this name, the list stays enabled with the first item selected.
                if (dtULB.Rows.Count > 0)
                {
                    ListItem item = ddlULB.Items.FindByText(dtULB.Rows[0]["ulb_name"].ToString().Trim());

                    if (item != null)
                    {
                        ddlULB.ClearSelection();
                        item.Selected = true;
                    }

                    // The list is disabled whenever a matching ULB row exists, even if its name
                    // was not found among the items.
                    ddlULB.Enabled = false;
                }

            }
            catch (Exception er)
            {
                clsLogWriter.writeEx(er, this);
            }
        }

        private void SetZero()
        {
            // The entry date defaults to today in India Standard Time, written as day/month/year.
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string strISTTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy");
            txtDateof.Text = strISTTime;
            // Ward starts at "0", and btnSave_Click rejects "0", so the user has to enter a real
            // ward. The two boxes set to "" below are saved as NULL if left blank.
            txtWard.Text = "0";
            txtPresenthousehold.Text ="0";
            txtPresentPopulation.Text = "0";
            txtwastegengpcd.Text = "0";
            txtwastegen2021tpd.Text = "0";
            txtdrywastemtmt.Text = "0";
            txtwetwastemtmt.Text = "";
            txtpedaltricvdrywst.Text = "";
            txtpedaltricvwetwst.Text = "0";
            txtTotpedaltricvdrywet.Text = "0";
            txtTotPedaltricycle20per.Text = "0";
            txtpedaltricneed2021.Text = "0";
            txtBattOprtdTripper.Text = "0";
            txtFuelOprtdTripperDryWst.Text = "0";
            txtFuelOprtdTripperWetyWst.Text = "0";
            txtTotFuelOperatedTripper.Text = "0";
            txtTotFuelOperatedTripper20stndby.Text = "0";
            txtFuelOprtTripperNeed2021wh4.Text = "0";
            txtFuelOprtTripperNeed2021wh3.Text = "0";
        }

        //------------EVENTS----------------
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                FormsAuthentication.SignOut();
                // The keys are cleared before Abandon so nothing later in this request can still
                // read them.
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();
                Response.Redirect("~/Account/Login.aspx", true);
            }
            catch (Exception er)
            {
                clsLogWriter.writeEx(er, this);
            }
        }
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext context = HttpContext.Current;
                // With false the response is not ended, so the rest of the page lifecycle still
                // runs before the redirect is sent.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception er)
            {
                clsLogWriter.writeEx(er, this);
            }

        }
        //------------EVENTS----------------
        
        protected void btnReport_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Reads fixed positions of a dd/MM/yyyy string and returns it year first, e.g.
        /// "05/03/2015" becomes "2015/03/05". A string too short for the substrings is logged and
        /// returned unchanged.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                //yyyy/MM/dd
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception er)
            {
                clsLogWriter.writeEx(er, this);
                return strValue;
            }
        }

        /// <summary>
        /// Swaps the first two slash-separated parts and pads each to two digits. It keeps only the
        /// first four characters of the third part, which drops any time. For example, "2/5/2015
        /// 10:00:00" becomes "05/02/2015". Fewer than three parts, or a year shorter than four
        /// characters, returns the input text unchanged.
        /// </summary>
        protected String LocalDateTime(Object strDateTime)
        {
            String obj_val = strDateTime.ToString();
            try
            {
                String[] arDateTime = obj_val.Split('/');
                if (arDateTime[0].Length == 1)
                {
                    arDateTime[0] = "0" + arDateTime[0];
                }
                if (arDateTime[1].Length == 1)
                {
                    arDateTime[1] = "0" + arDateTime[1];
                }
                //02/02/2015
                arDateTime[2] = arDateTime[2].Substring(0, 4);
                obj_val = arDateTime[1] + "/" + arDateTime[0] + "/" + arDateTime[2];


                return obj_val;
            }
            catch (Exception er)
            {
                return obj_val;
            }
        }

        /// <summary>
        /// Same parsing as LocalDateTime, but it returns year-first with dashes and keeps the first
        /// two parts in their order, e.g. "2/5/2015" becomes "2015-02-05". On failure it returns
        /// the input text unchanged.
        /// </summary>
        protected String DatabaseDateTime(Object strDateTime)
        {
            String obj_val = strDateTime.ToString();
            try
            {
                String[] arDateTime = obj_val.Split('/');
                if (arDateTime[0].Length == 1)
                {
                    arDateTime[0] = "0" + arDateTime[0];
                }
                if (arDateTime[1].Length == 1)
                {
                    arDateTime[1] = "0" + arDateTime[1];
                }
                //02/02/2015
                arDateTime[2] = arDateTime[2].Substring(0, 4);
                obj_val = arDateTime[2] + "-" + arDateTime[0] + "-" + arDateTime[1];


                return obj_val;
            }
            catch (Exception er)
            {
                return obj_val;
            }


        }


        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {

                // Ward counts as missing when it is blank or still the "0" that SetZero puts in
                // it.
                if (txtDateof.Text.Trim() == "" || txtWard.Text.Trim() == "" || txtWard.Text.Trim() == "0")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }

                #region vehiclecal_plan Insert Commnad
                DataTable myDataTable = new DataTable();
                String sqlInsert_vehiclecal_plan_slno="";

                lock (objSlnoLock)
                {
                // MAX over slno cast to a number gives the highest serial so far. An empty table
                // returns a blank value, which is turned into 0, so the first record gets 1.
                myDataTable = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM vehiclecal_plan");

                if (myDataTable != null)
                {
                
                    if (myDataTable.Rows[0]["totrec"].ToString() == "")
                    {
                        myDataTable.Rows[0]["totrec"] = 0;
                    }
                    // The next serial is the maximum plus one, left-padded with zeros to ten
                    // characters, e.g. 41 gives "0000000042". A value longer than ten digits makes
                    // Substring throw, and the catch reports the record as not saved.
                    sqlInsert_vehiclecal_plan_slno = (int.Parse(myDataTable.Rows[0]["totrec"].ToString()) + 1).ToString();
                    sqlInsert_vehiclecal_plan_slno = "0000000000".Substring(0, "0000000000".Length - sqlInsert_vehiclecal_plan_slno.Length) + sqlInsert_vehiclecal_plan_slno;
                }

                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // ins_dt is the save time in India Standard Time, in a format the database reads
                // directly.
                string strISTTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");

                foreach (TextBox txtNumber in new TextBox[] { txtWard, txtPresenthousehold, txtPresentPopulation, txtwastegengpcd, txtwastegen2021tpd, txtdrywastemtmt, txtwetwastemtmt, txtpedaltricvdrywst, txtpedaltricvwetwst, txtTotpedaltricvdrywet, txtTotPedaltricycle20per, txtpedaltricneed2021, txtBattOprtdTripper, txtFuelOprtdTripperDryWst, txtFuelOprtdTripperWetyWst, txtTotFuelOperatedTripper, txtTotFuelOperatedTripper20stndby, txtFuelOprtTripperNeed2021wh4, txtFuelOprtTripperNeed2021wh3 })
                {
                    // An empty box is allowed here and is stored as NULL below. Otherwise the
                    // value, with quotes stripped and trimmed as it will be inserted, must be an
                    // optional minus sign, digits and an optional decimal part, e.g. "-12.5".
                    // Anything else throws; the catch logs it and shows an alert.
                    if (!txtNumber.Text.Equals("") && !Regex.IsMatch(txtNumber.Text.Replace("'", "").Trim(), @"^-?\d+(\.\d+)?$"))
                    {
                        throw new FormatException("Invalid number in " + txtNumber.ID);
                    }
                }

                // The 24 column names must line up, one for one, with the values appended below:
                // slno, code, name, entry date, the 19 numeric fields in the order of the
                // validation array, and ins_dt.
                String sqlInsert = "Insert into vehiclecal_plan(slno,ulb_code,ulb_name,entrdt,ward_no,present_household,present_population,waste_gen_gpcd,waste_gen_2021,dry_waste,wet_waste,pedaltricycle_drywaste,pedaltricycle_wetwaste,tot_pedaltricycle_maximum,tot_pedaltricycle_inclue20per,pedaltricycle_need2021,battery_oprtd_tripper,fuel_oprtd_tripper_drywaste,fuel_oprtd_tripper_wetwaste,total_fuel_oprtd_tripper,total_fuel_oprtd_tripper_inclue20per,fuel_oprtd_tripper_need2021_4wh,fuel_oprtd_tripper_need2021_3wh,ins_dt) values(";
                sqlInsert = sqlInsert + "'" + sqlInsert_vehiclecal_plan_slno.Trim() + "',";                  
                // ulb_code comes from the list's value and ulb_name from its displayed text, so
                // both match the same ulb_master row loaded by LoadULB.
                sqlInsert = sqlInsert + "'" + ddlULB.SelectedValue.ToString().Trim().Replace("\\", "\\\\").Replace("'", "''") + "',";
                sqlInsert = sqlInsert + "'" + ddlULB.SelectedItem.ToString().Trim().Replace("'", "").Replace("\\", "\\\\") + "',";
                sqlInsert += txtDateof.Text.Equals("") ? "NULL," : "'" + clsContant.convDate_yyymmdd(txtDateof.Text).Replace("'", "").Replace("\\", "\\\\") + "',";
                // Numbers go in without quotes, which the regex check above makes possible; each
                // append ends with a comma, and only the final ins_dt value closes the bracket.
                sqlInsert += txtWard.Text.Equals("") ? "NULL," : txtWard.Text.Replace("'", "").Trim() + ",";
                sqlInsert += txtPresenthousehold.Text.Equals("") ? "NULL," : txtPresenthousehold.Text.Replace("'", "").Trim() + ",";
                sqlInsert += txtPresentPopulation.Text.Equals("") ? "NULL," : txtPresentPopulation.Text.Replace("'", "").Trim() + ",";
                sqlInsert += txtwastegengpcd.Text.Equals("") ? "NULL," : txtwastegengpcd.Text.Replace("'", "").Trim() + ",";
                sqlInsert += txtwastegen2021tpd.Text.Equals("") ? "NULL," : txtwastegen2021tpd.Text.Replace("'", "").Trim() + ",";
                sqlInsert += txtdrywastemtmt.Text.Equals("") ? "NULL," : txtdrywastemtmt.Text.Replace("'", "").Trim() + ",";
                sqlInsert += txtwetwastemtmt.Text.Equals("") ? "NULL," : txtwetwastemtmt.Text.Replace("'", "").Trim() + ",";
                sqlInsert += txtpedaltricvdrywst.Text.Equals("") ? "NULL," : txtpedaltricvdrywst.Text.Replace("'", "").Trim() + ",";
                sqlInsert += txtpedaltricvwetwst.Text.Equals("") ? "NULL," : txtpedaltricvwetwst.Text.Replace("'", "").Trim() + ",";
                sqlInsert += txtTotpedaltricvdrywet.Text.Equals("") ? "NULL," : txtTotpedaltricvdrywet.Text.Replace("'", "").Trim() + ",";
                sqlInsert += txtTotPedaltricycle20per.Text.Equals("") ? "NULL," : txtTotPedaltricycle20per.Text.Replace("'", "").Trim() + ",";
                sqlInsert += txtpedaltricneed2021.Text.Equals("") ? "NULL," : txtpedaltricneed2021.Text.Replace("'", "").Trim() + ",";
                sqlInsert += txtBattOprtdTripper.Text.Equals("") ? "NULL," : txtBattOprtdTripper.Text.Replace("'", "").Trim() + ",";
                sqlInsert += txtFuelOprtdTripperDryWst.Text.Equals("") ? "NULL," : txtFuelOprtdTripperDryWst.Text.Replace("'", "").Trim() + ",";
                sqlInsert += txtFuelOprtdTripperWetyWst.Text.Equals("") ? "NULL," : txtFuelOprtdTripperWetyWst.Text.Replace("'", "").Trim() + ",";
                sqlInsert += txtTotFuelOperatedTripper.Text.Equals("") ? "NULL," : txtTotFuelOperatedTripper.Text.Replace("'", "").Trim() + ",";                                       
                sqlInsert += txtTotFuelOperatedTripper20stndby.Text.Equals("")?"NULL,":txtTotFuelOperatedTripper20stndby.Text.Replace("'","").Trim()+",";              
                sqlInsert += txtFuelOprtTripperNeed2021wh4.Text.Equals("") ? "NULL," : txtFuelOprtTripperNeed2021wh4.Text.Replace("'", "").Trim() + ",";
                sqlInsert += txtFuelOprtTripperNeed2021wh3.Text.Equals("") ? "NULL," : txtFuelOprtTripperNeed2021wh3.Text.Replace("'", "").Trim() + ",";
                
                sqlInsert = sqlInsert + "'" + strISTTime.ToString() + "')";

                #endregion


                // Zero rows affected shows "Record not saved" but still falls through to SetZero;
                // an exception shows the same message and keeps the user's input.
                int intRecAffected = objDataTransaction.executeNonSelectSQL(sqlInsert);
                if (intRecAffected > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record saved Successfully')", true);
                    


                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }
                }
            }
            catch (Exception er)
            {
                clsLogWriter.writeEx(er, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            
            // This runs after every attempt that reaches the insert, so the form is reset to
            // defaults. The early return on the mandatory check and an exception skip it.
            SetZero();
        }



        protected void setCalculation(object sender, EventArgs e)
        {
        }
    }
}
