/*
 * Serves a Web Forms page where a logged-in user records IEC material plans for a ULB into the
 * iec_plan table. Page_Load opens the database connections on every request. On the first load it
 * fills the ULB dropdown, ties it to the user's own ULB when one matches, and resets the inputs.
 * btnSave_Click checks for a duplicate, validates the inputs, then takes the next serial number
 * and inserts under one static lock. It reports the result through a client-side alert. The date
 * helpers reorder slash-separated date strings by splitting them or by fixed positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.OleDb;
using System.Data;
using System.Globalization;



namespace sybevan
{
    public partial class dataentryiecplan : System.Web.UI.Page
    {

        public String strCurVaccin = "";
        public String strCurCode = "";
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        private int intFlag = 0;

        /// <summary>
        /// Each page instance gets its own helper; Page_Load must call createDbConnections before
        /// LoadULB, LockControls or btnSave_Click query through it.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Static, so one lock is shared by every request in this process; it serializes reading
        /// MAX(slno) with the insert that uses the next value.
        /// </summary>
        private static readonly object objSlnoLock = new object();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["name"] == null)
            {
                // Passing true ends the response here, so the Session["name"].ToString() below is
                // not reached with a null name.
                Response.Redirect("~/Account/Login.aspx", true);
            }

            objDataTransaction.createDbConnections();

            lblUser.Text = Session["name"].ToString(); ;

            if (!IsPostBack)
            {
                HttpContext HC = System.Web.HttpContext.Current;


                clsContant.intTempSlNo = 1; //Initialize Temp_Slno to 1

                // Order matters: LockControls looks items up by text, so LoadULB must fill the
                // list first, and SetZero then resets the entry fields.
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
        /// Fills ddlULB with ulb_name as the text and ulb_code as the value, sorted by name. On an
        /// empty table the list is left as it was. Errors are only logged.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dt = new DataTable();
                dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");

                List<ListItem> datasource = new List<ListItem>();
                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {

                        datasource.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));

                    }

                    ddlULB.Items.AddRange(datasource.ToArray());
                    // Selects the first ULB by default; LockControls may then replace this
                    // selection with the user's own ULB.
                    ddlULB.SelectedIndex = 0;

                }
            }
            catch (Exception up)
            {
                clsLogWriter.writeEx(up, this);
            }
        }

        /// <summary>
        /// Compares Session["name"] against Administrator; on a match the dropdown stays enabled.
        /// Otherwise it looks for a ulb_master row whose name equals the session name. If one
        /// exists, it selects that ULB and disables the dropdown. If none exists, the user can pick
        /// any ULB.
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

                DataTable dt1 = new DataTable();
                dt1 = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + Session["name"].ToString().Trim().Replace("\\", "\\\\").Replace("'", "''") + "'");

                if (dt1.Rows.Count > 0)
                {
                    ListItem li = ddlULB.Items.FindByText(dt1.Rows[0]["ulb_name"].ToString().Trim());
                    if (li != null)
                    {
                        // A DropDownList raises an error if more than one item is marked Selected,
                        // so the default selection is cleared first.
                        ddlULB.ClearSelection(); //Clear any previous selection if any
                        li.Selected = true;
                    }

                    // Disabled whenever a matching row exists, even if no list item carried that
                    // text.
                    ddlULB.Enabled = false;

                }





            }
            catch (Exception up)
            {
                clsLogWriter.writeEx(up, this);
            }
        }


        /// <summary>
        /// Sets the date box to today's date in India Standard Time as dd/MM/yyyy, and the total to
        /// "0". Runs on first load and after a save attempt that completes without an exception.
        /// </summary>
        private void SetZero()
        {

            // FindSystemTimeZoneById throws if this zone id is not installed; SetZero has no try,
            // so Page_Load would fail.
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string strInsDt = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy");
            txtDateof.Text = strInsDt;

            ddlIECMaterial.SelectedIndex = 0;
            txtStrategicLoc.Text = "";
            txtReqNoIECMt.Text = "";
            txtSizeIECMt.Text = "";
            txttotQntyReq.Text = "0";
        }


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
            catch (Exception up)
            {
                clsLogWriter.writeEx(up, this);
            }


        }




        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {

                HttpContext context1 = System.Web.HttpContext.Current;
                // Passing false lets the current request finish normally instead of aborting the
                // thread.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception up)
            {
                clsLogWriter.writeEx(up, this);
            }

        }

        protected void btnReport_Click(object sender, System.EventArgs e)
        {

        }


        /// <summary>
        /// Reads fixed positions of a dd/MM/yyyy string: year from index 6, month from 3, day from
        /// 0. It returns them year first, separated by '/'. Input shorter than 10 characters
        /// throws, is logged, and comes back unchanged.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                //DD/MM/YYYY
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;

            }
            catch (Exception up)
            {
                clsLogWriter.writeEx(up, this);
                return strValue;
            }
        }

        /// <summary>
        /// Splits on '/' and pads the first two parts to two digits, so a part like 7 becomes 07.
        /// It keeps only the first four characters of the third part, dropping any time. It returns
        /// the parts as second/first/year. With fewer than three parts or a short third part, the
        /// original string is returned.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {   //String Datatype Input parameter
            // This ToString call sits outside the try, so a null argument throws to the caller.
            String strdate = strDateTime.ToString();

            try
            {
                string[] test = strdate.Split('/');

                //Check Month & Day Format with assuming first time MM/DD/YYYY or mmm/DD/YYYY format 
                if (test[0].Length == 1)
                {
                    test[0] = "0" + test[0];
                }
                if (test[1].Length == 1)
                {
                    test[1] = "0" + test[1];
                }

                //Assuming last portion contain Date Time length 19. So, taken sub-string from it.
                test[2] = test[2].Substring(0, 4);

                strdate = test[1] + "/" + test[0] + "/" + test[2];
                return strdate;
            }
            catch (Exception)
            {
                return strdate;
            }

        }


        /// <summary>
        /// Parses like LocalDateTime but returns year-first-second joined by '-'; from an M/d/yyyy
        /// value this gives yyyy-MM-dd.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            String strdate = strDateTime.ToString();
            try
            {
                string[] test = strdate.Split('/');

                //Check Month & Day Format with assuming first time MM/DD/YYYY or mmm/DD/YYYY format 
                if (test[0].Length == 1)
                {
                    test[0] = "0" + test[0];
                }
                if (test[1].Length == 1)
                {
                    test[1] = "0" + test[1];
                }

                //Assuming last portion contain Date Time length 19. So, taken sub-string from it.
                test[2] = test[2].Substring(0, 4);

                strdate = test[2] + "-" + test[0] + "-" + test[1];

                return strdate;

            }
            catch (Exception)
            {
                return strdate;
            }

        }




        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // A duplicate is the same ULB name, material text and strategic location. Material
                // and location have quotes removed, which matches how the insert below stores
                // them. This check runs before validation and outside the lock.
                string strQuery1 = "select * from iec_plan where ulb_name='" + ddlULB.SelectedItem.ToString().Trim().Replace("\\", "\\\\").Replace("'", "''") + "' and iecmaterials='" + ddlIECMaterial.SelectedItem.Text.ToString().Replace("\\", "\\\\").Replace("'", "") + "' and strtloc='" + (txtStrategicLoc.Text.Trim().Replace("\\", "\\\\").Replace("'", "")) + "'";
                DataTable result1 = objDataTransaction.SelectDataTable(strQuery1);

                //Check whether the same plan record already exists
                if (result1.Rows.Count > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record already exist')", true);
                    return;
                }



                // These are text comparisons, so only a literal "0" counts as zero; values such as
                // "00" pass here.
                if (txtDateof.Text.Trim() == "" || txtStrategicLoc.Text.Trim() == "" || txtReqNoIECMt.Text.Trim() == "" || txtReqNoIECMt.Text.Trim() == "0" || txtSizeIECMt.Text.Trim() == "" || txttotQntyReq.Text.Trim() == "" || txttotQntyReq.Text.Trim() == "0")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }

                decimal decTotQntyReq;
                // NumberStyles.Number with invariant culture accepts a sign, comma group
                // separators and a '.' decimal, so "1,250.5" parses as 1250.5. A failed parse
                // shows the same mandatory-fields alert.
                if (!decimal.TryParse(txttotQntyReq.Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out decTotQntyReq))
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }


                DataTable dt = new DataTable();
                string slno = "";
                lock (objSlnoLock)
                {
                // slno is cast to a number because the stored zero-padded values are text. On an
                // empty table MAX returns NULL, which reads back as an empty string.
                dt = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM iec_plan");
                if (dt != null)
                {
                    if (dt.Rows[0]["totrec"].ToString() == "")
                        dt.Rows[0]["totrec"] = 0;
                    // Example: a maximum of 41 gives "42", then eight leading zeros produce
                    // "0000000042". A number longer than ten digits makes Substring throw, and the
                    // catch reports "Record not saved".
                    slno = (int.Parse(dt.Rows[0]["totrec"].ToString()) + 1).ToString();
                    // 0000000000 is 10 digit 
                    slno = "0000000000".Substring(0, "0000000000".Length - slno.Length) + slno;

                }


                //****************************************************************************

                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // Insert timestamp, also in India Standard Time, formatted for a datetime column.
                string strInsDt = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");

                string strQuery = "Insert into iec_plan(slno,ulb_code,ulb_name,entrdt,iecmaterials,strtloc,reqnoiecmat,sizeiecmat,totqntyreq,active,ins_dt) values(";
                strQuery = strQuery + "'" + slno.Trim() + "',";
                strQuery = strQuery + "'" + ddlULB.SelectedValue.ToString().Trim().Replace("\\", "\\\\").Replace("'", "''") + "',";
                strQuery = strQuery + "'" + ddlULB.SelectedItem.ToString().Trim().Replace("\\", "\\\\").Replace("'","") + "',";
                // Validation already rejected a blank date, location, count and size, so their
                // NULL branches are not taken; only a blank material text can store NULL.
                strQuery = strQuery + (txtDateof.Text.Equals("") ? "NULL," : "'" + (clsContant.convDate_yyymmdd(txtDateof.Text)).Replace("\\", "\\\\").Replace("'", "") + "',");
                strQuery = strQuery + (ddlIECMaterial.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + ddlIECMaterial.SelectedItem.ToString().Trim().Replace("\\", "\\\\").Replace("'", "").Trim() + "',");
                strQuery = strQuery + (txtStrategicLoc.Text.Equals("") ? "NULL," : "'" + (txtStrategicLoc.Text.Replace("\\", "\\\\").Replace("'", "").Trim()) + "',");
                strQuery = strQuery + (txtReqNoIECMt.Text.Equals("") ? "NULL," : "'" + (txtReqNoIECMt.Text.Replace("\\", "\\\\").Replace("'", "").Trim()) + "',");
                strQuery = strQuery + (txtSizeIECMt.Text.Equals("") ? "NULL," : "'" + (txtSizeIECMt.Text.Replace("\\", "\\\\").Replace("'", "").Trim()) + "',");
                // The parsed total goes in unquoted in invariant form, for example 1250.5, so a
                // comma culture cannot change the decimal point.
                strQuery = strQuery + decTotQntyReq.ToString(CultureInfo.InvariantCulture) + ",";
                // New plan records are stored as active with 'T'.
                strQuery = strQuery + "'T',";
                strQuery = strQuery + "'" + strInsDt.ToString() + "')";


                // A returned count above zero is treated as success.
                int result = objDataTransaction.executeNonSelectSQL(strQuery);

                //****************************************************************************


                if (result > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record saved Successfully')", true);
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }

                }
            }
            catch (Exception f)
            {
                // Returning here skips SetZero, so the user's entries stay on screen for another
                // attempt.
                clsLogWriter.writeEx(f, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }


            // Reached after any insert attempt that did not throw, whether or not a row was
            // written. Early returns for duplicates or invalid input skip this reset.
            SetZero();

        }




        protected void setCalculation(object sender, EventArgs e)
        {

        }

    }
}
