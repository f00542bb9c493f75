/*
 * Serves an asset registration form. Page_Load sends visitors without a session name to the login
 * page and calls createDbConnections on the shared transaction object. On a fresh (non-postback)
 * load it fills the form defaults through SetZero and sets menu visibility by role. btnSave_Click
 * validates the form and builds an asset code from the building, item type and item number. Under
 * a static lock it then takes the next ten-digit serial, marks earlier rows with that code as not
 * current and inserts the new row into assets_master. Small helpers reorder slash-separated date
 * strings, and the link handlers sign out or return to the start page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MySql.Data.MySqlClient;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.DataVisualization.Charting;
using OfficeOpenXml;

namespace sybevan
{
    public partial class assetregister : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        public string strGpId, strFileNm, strChildId, strChldCatg, strCategory, strChildNew;
        int intFlag = 0;
        /// <summary>
        /// A new instance is created for each page request. Page_Load calls createDbConnections on
        /// it before any event handler runs, and btnSave_Click relies on that order for its
        /// queries.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Static, so one lock object is shared by every request in the application domain.
        /// btnSave_Click holds it from reading the highest slno until the insert finishes.
        /// </summary>
        private static readonly object objSlnoLock = new object();

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing session name means nobody is logged in. Redirect with true ends the
            // response, so the rest of Page_Load does not run for such a request.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            // Runs on every request, postbacks included, because the save handler queries through
            // this object later in the same request.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            // Defaults and menu visibility are set only on a fresh load. On postbacks the controls
            // keep the values the user entered.
            if (!IsPostBack)
            {
                System.Web.HttpContext li = System.Web.HttpContext.Current;
                // Resets the counter held on clsContant to 1 whenever the form is freshly opened.
                clsContant.intTempSlNo = 1;
                SetZero();
                // Only the second role string changes any visibility. The Administrator branch and
                // the four later role branches are empty, so those roles see the controls as the
                // markup declares them.
                if (Session["role"].ToString() == "Administrator")
                {

                }

                else if (Session["role"].ToString() == "ALLAREL Administrator")
                {
                    // For this role, Li2, Li3 and the links under them are shown, and every other
                    // listed menu group and link is hidden.
                    dd92.Visible = false;
                    Li2.Visible = true;
                    A931.Visible = true;
                    A932.Visible = true;
                    A933.Visible = true;
                    A934.Visible = true;
                    A935.Visible = true;
                    A936.Visible = true;
                    A937.Visible = true;

                    Li3.Visible = true;
                    A1001.Visible = true;
                    A1002.Visible = true;

                    Li1.Visible = false;
                    A555.Visible = false; A556.Visible = false; A557.Visible = false;
                    A558.Visible = false; A559.Visible = false; A560.Visible = false;
                    A561.Visible = false; A562.Visible = false; A563.Visible = false;
                    A564.Visible = false; A565.Visible = false; A566.Visible = false;
                    A567.Visible = false; A568.Visible = false; A569.Visible = false;
                    A570.Visible = false; A571.Visible = false; A572.Visible = false;
                    A573.Visible = false; A574.Visible = false; A575.Visible = false;
                    A576.Visible = false; A577.Visible = false; A578.Visible = false;

                    dd1.Visible = false;
                    A1.Visible = false;
                    A17.Visible = false;
                    A14.Visible = false;

                    dd2.Visible = false;
                    A2.Visible = false;
                    A19.Visible = false;
                    A7.Visible = false;

                    dd3.Visible = false;
                    A5.Visible = false;
                    A20.Visible = false;
                    A8.Visible = false;

                    dd4.Visible = false;
                    A3.Visible = false;
                    A21.Visible = false;
                    A10.Visible = false;

                    dd5.Visible = false;
                    A4.Visible = false;
                    A22.Visible = false;
                    A11.Visible = false;

                    dd6.Visible = false;
                    A6.Visible = false;
                    A23.Visible = false;
                    A13.Visible = false;

                    dd7.Visible = false;
                    A9.Visible = false;
                    A24.Visible = false;
                    A15.Visible = false;

                    dd8.Visible = false;
                    A12.Visible = false;
                    A25.Visible = false;
                    A16.Visible = false;

                    dd9.Visible = false;
                    A18.Visible = false;
                    A26.Visible = false;
                    A27.Visible = false;

                    dd10.Visible = false;
                    A28.Visible = false;
                    A29.Visible = false;
                    A30.Visible = false;

                    dd11.Visible = false;
                    AA31.Visible = false;
                    AA32.Visible = false;
                    AB51.Visible = false;
                    AB52.Visible = false;
                    AA33.Visible = false;
                    AA36.Visible = false;
                    AA37.Visible = false;
                    AA38.Visible = false;
                    AA39.Visible = false;
                    AA40.Visible = false;
                    AA41.Visible = false;
                    AA99.Visible = false;
                    AA42.Visible = false;
                    AA43.Visible = false;
                    AB53.Visible = false;

                    dd12.Visible = false;
                    AA45.Visible = false;
                    AA46.Visible = false;
                    AA47.Visible = false;
                    AA48.Visible = false;
                    AA49.Visible = false;

                    A921.Visible = false;
                    A922.Visible = false;
                    A923.Visible = false;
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

        private void SetZero()
        {
            // Today's date is taken in India Standard Time rather than the server's own zone. It
            // is written as dd/MM/yyyy, the layout btnSave_Click refuses when the box still holds
            // that literal placeholder text.
            System.TimeZoneInfo indTimeZone = System.TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            DateTime dtCurrTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, indTimeZone);
            string strCurrDt = dtCurrTime.ToString("dd/MM/yyyy");

            txtInstallationDt.Text = strCurrDt;

            // Clears every entry field and puts each dropdown back on its first item, ready for
            // the next asset.
            ddlItemType.SelectedIndex = 0;
            txtItemName.Text = "";
            txtItemDescription.Text = "";
            txtItemSerialNo.Text = "";
            txtitemMake.Text = "";
            ddlBldgInstalled.SelectedIndex = 0;
            ddlFloorInstalled.SelectedIndex = 0;
            ddlCellInstalled.SelectedIndex = 0;
            txtRoomNo.Text = "";
            txtAssignedTo.Text = "";
            txtAssignedToDesig.Text = "";
            // The purchase price goes back to "0" rather than empty, so a price the user never
            // touches is stored as 0 instead of NULL.
            txtItemPurchasePrice.Text = "0";
            txtPurchaseDt.Text = "";
            ddlUnderWarranty.SelectedIndex = 0;
            txtWarrantyStartDt.Text = "";
            txtWarrantyEndDt.Text = "";
            ddlUnderAMC.SelectedIndex = 0;
            txtAMCStartDt.Text = "";
            txtAMCEndDt.Text = "";
            ddlLstSrvceDoneThrough.SelectedIndex = 0;
            txtLastSrvcDt.Text = "";
            ddlItemFunctional.SelectedIndex = 0;
        }
        ////////////////////////////////Logout/////////////////////////////////////////////
        protected void linkLogout_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Signs out of forms authentication and clears the three session keys before
                // abandoning the session. Page_Load's check on Session["name"] then sends any
                // later request to the login page.
                System.Web.Security.FormsAuthentication.SignOut();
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

        protected void linkPreviousPage_Click(object sender, System.EventArgs e)
        {
            try
            {
                System.Web.HttpContext li = System.Web.HttpContext.Current;
                // Passing false lets the page lifecycle finish instead of ending the response at
                // once; the browser still receives the redirect.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                // Expects day/month/year with a two-digit day and month. For "25/12/2023",
                // characters 6 to 9 give 2023, 3 to 4 give 12 and 0 to 1 give 25, producing
                // "2023/12/25".
                strValue = strValue.Substring(6, 4) + "/" + "" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception ex)
            {
                // A string shorter than ten characters makes Substring throw. The error is logged
                // and the input comes back unchanged, because strValue is only reassigned after
                // all three pieces are read.
                clsLogWriter.writeEx(ex, this);
                return strValue;
            }
        }

        protected string LocalDateTime(object strDateTime)
        {
            // ToString is called before the try, so a null argument is not caught by this method.
            string result = strDateTime.ToString();
            try
            {

                string[] dt;
                dt = result.Split('/');
                if (dt[0].Length == 1)
                {
                    dt[0] = "0" + dt[0];
                }
                if (dt[1].Length == 1)
                {
                    dt[1] = "0" + dt[1];
                }
                // Keeps only the first four characters of the third part, dropping any time that
                // follows the year.
                dt[2] = dt[2].Substring(0, 4);
                // Swaps the first two parts. "3/7/2023 10:15:00 AM" is padded to 03, 07 and 2023,
                // then returned as "07/03/2023".
                result = dt[1] + "/" + dt[0] + "/" + dt[2];

                return result;
            }
            catch (Exception)
            {
                // Fewer than three parts, or a third part shorter than four characters, ends here
                // and the original text is returned.
                return result;
            }
        }

        protected string DatabaseDateTime(object strDateTime)
        {
            // As in LocalDateTime, a null argument throws before the try is entered.
            string result = strDateTime.ToString();
            try
            {
                string[] dt;
                dt = result.Split('/');
                if (dt[0].Length == 1)
                {
                    dt[0] = "0" + dt[0];
                }
                if (dt[1].Length == 1)
                {
                    dt[1] = "0" + dt[1];
                }
                dt[2] = dt[2].Substring(0, 4);
                // Puts the year first and keeps the other two parts in their order, with no swap.
                // "3/7/2023 10:15:00 AM" becomes "2023-03-07".
                result = dt[2] + "-" + dt[0] + "-" + dt[1];

                return result;
            }
            catch (Exception)
            {
                // Input that does not split into at least three usable parts is returned as it
                // came in.
                return result;
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {

                // This lookup uses the serial-number text as the user typed it. The value stored
                // in item_slno is the code built further down, which replaces this text.
                string strSql = "select * from assets_master where item_slno='" + MySqlHelper.EscapeString(txtItemSerialNo.Text.Trim()) + "'";
                DataTable dtExstRec = objDataTransaction.SelectDataTable(strSql);
                if (dtExstRec.Rows.Count > 0)
                {
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Asset already registered')", true);
                    return;
                }
                    

                
                    // The installation date is also refused when it still holds the literal
                    // dd/MM/yyyy placeholder.
                    if (txtItemSerialNo.Text.Trim() == "" || txtItemName.Text.Trim() == "" || txtInstallationDt.Text.Trim() == "" || txtRoomNo.Text.Trim() == "" || txtInstallationDt.Text.Trim() == "dd/MM/yyyy" || txtAssignedTo.Text.Trim()=="")
                    {
                        System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                        return;
                    }

                    // The description box holds the item number. It must be present and parse as
                    // an Int32, so values such as "12a" or anything above 2147483647 are refused.
                    if (txtItemDescription.Text.Trim() == "")
                    {
                        System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Item No can not be left blank')", true);
                        return;
                    }

                string strCheck = txtItemDescription.Text.Trim();
                int val;

                try
                {
                    if (int.TryParse(strCheck, out val))
                    {

                    }
                    else
                    {
                        System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Item No must be number')", true);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Item No must be number')", true);
                    return;
                }
                
                string strBldg = "";
                string strItemType = "";
                string strverifydt = "";

                // The code starts with a prefix chosen by the building's display text. A building
                // whose text matches none of these adds no prefix.
                strBldg = ddlBldgInstalled.SelectedItem.Text.Trim();
                if (strBldg == "ALLAREL")
                {
                    strverifydt = "ALLAREL/";
                }
                else if (strBldg == "TALSAVIK Building")
                {
                    strverifydt = "TALSAVIK/";
                }
                else if (strBldg == "MIDERIX Main Building")
                {
                    strverifydt = "ILGUSMAIN/";
                }
                else if (strBldg == "MIDERIX Canteen")
                {
                    strverifydt = "ILGUSCANTEEN/";
                }
                else if (strBldg == "MIDERIX Hostel")
                {
                    strverifydt = "ILGUSHOSTEL/";
                }
                else if (strBldg == "MIDERIX Campus")
                {
                    strverifydt = "ILGUSCAMPUS/";
                }

                // The item type appends its own segment, and an unlisted type adds nothing. For
                // example, item number 12 with no matching building and "Laptop Computer" yields
                // "COMP/LAPTOP/12".
                strItemType = ddlItemType.SelectedItem.Text.Trim();
                if (strItemType == "A.C. Machine")
                {
                    strverifydt = strverifydt + "AC/";
                }
                else if (strItemType == "Desktop Computer-CPU")
                {
                    strverifydt = strverifydt + "COMP/DESK/C/";
                }
                else if (strItemType == "Desktop Computer-MONITOR")
                {
                    strverifydt = strverifydt + "COMP/DESK/M/";
                }
                else if (strItemType == "Laptop Computer")
                {
                    strverifydt = strverifydt + "COMP/LAPTOP/";
                }
                else if (strItemType == "Printer")
                {
                    strverifydt = strverifydt + "PRINTER/";
                }
                else if (strItemType == "Scanner")
                {
                    strverifydt = strverifydt + "SCANNER/";
                }
                else if (strItemType == "Xerox")
                {
                    strverifydt = strverifydt + "XEROX/";
                }
                else if (strItemType == "Table")
                {
                    strverifydt = strverifydt + "TABLE/";
                }
                else if (strItemType == "Almirah")
                {
                    strverifydt = strverifydt + "ALMIRAH/";
                }
                else if (strItemType == "File Cabinet (4 Drawer)")
                {
                    strverifydt = strverifydt + "CABINET/";
                }
                else if (strItemType == "Network Rack")
                {
                    strverifydt = strverifydt + "NETWORK_RACK/";
                }
                else if (strItemType == "Iron Rack")
                {
                    strverifydt = strverifydt + "IRON RACK/";
                }

                strverifydt = strverifydt + txtItemDescription.Text.Trim();
                // The generated code overwrites the serial-number box. It is therefore the value
                // inserted as item_slno, and the value the later lookup and status update match
                // on.
                txtItemSerialNo.Text = strverifydt;



                DataTable dt = new System.Data.DataTable();
                string strSlNo = "";
                // Reading the highest number and inserting the new row both happen while this lock
                // is held. Two saves running in this application domain therefore read different
                // maxima.
                lock (objSlnoLock)
                {
                // Casting to unsigned makes "0000000009" and "0000000010" compare as numbers, not
                // text. With no rows, MAX gives NULL, whose text is empty.
                dt = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM assets_master");

                if (dt != null)
                {
                    if (dt.Rows[0]["totrec"].ToString() == "")
                    {
                        dt.Rows[0]["totrec"] = 0;
                    }
                    // Adds one to the highest number and left-pads it with zeros to ten
                    // characters. A maximum of 41 gives "42" and then "0000000042".
                    strSlNo = (int.Parse(dt.Rows[0]["totrec"].ToString()) + 1).ToString();
                    // A number longer than ten digits makes Substring throw, and the outer catch
                    // then reports the record as not saved.
                    strSlNo = ("0000000000").Substring(0, "0000000000".Length - (strSlNo.Length)) + strSlNo;
                }

                // ins_dt is stamped with the current India Standard Time in a yyyy-MM-dd HH:mm:ss
                // layout.
                System.TimeZoneInfo indTimeZone = System.TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                DateTime dtCurrTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, indTimeZone);
                string strCurrDt = dtCurrTime.ToString("yyyy-MM-dd HH:mm:ss");



                        string strqry = "";
                        // The 26 values below are appended in the same order as this column list.
                        // Adding a column means adding its value line at the matching position.
                        strqry = "Insert into assets_master(slno,item_type,item_name,item_description,item_slno,item_make,building,floor,cell,room_no,assigned_to_name,assigned_to_desig,item_purchase_price,item_purchase_date,item_install_date,under_warranty,warranty_start_date,warranty_end_date,under_amc,amc_start_date,amc_end_date,last_service_done_through,last_service_done_date,functional_status,current_status,ins_dt) values(";

                        strqry = strqry + "'" + strSlNo.Trim() + "',";
                        // Dropdown texts only have single quotes removed. The text boxes below are
                        // also passed through MySqlHelper.EscapeString.
                        strqry = strqry + "'" + ddlItemType.SelectedItem.ToString().Trim().Replace("'", "") + "',";
                        // A text box that is exactly empty becomes SQL NULL. The test runs before
                        // Trim, so a box holding only spaces is stored as an empty string.
                        strqry = strqry + (txtItemName.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtItemName.Text.Replace("'", "").Trim()) + "',");
                        strqry = strqry + (txtItemDescription.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtItemDescription.Text.Replace("'", "").Trim()) + "',");
                        strqry = strqry + (txtItemSerialNo.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtItemSerialNo.Text.Replace("'", "").Trim()) + "',");
                        strqry = strqry + (txtitemMake.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtitemMake.Text.Replace("'", "").Trim()) + "',");
                        strqry = strqry + "'" + ddlBldgInstalled.SelectedItem.ToString().Trim().Replace("'", "") + "',";
                        strqry = strqry + "'" + ddlFloorInstalled.SelectedItem.ToString().Trim().Replace("'", "") + "',";
                        strqry = strqry + "'" + ddlCellInstalled.SelectedItem.ToString().Trim().Replace("'", "") + "',";
                        strqry = strqry + (txtRoomNo.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtRoomNo.Text.Replace("'", "").Trim()) + "',");
                        strqry = strqry + (txtAssignedTo.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtAssignedTo.Text.Replace("'", "").Trim()) + "',");
                        strqry = strqry + (txtAssignedToDesig.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtAssignedToDesig.Text.Replace("'", "").Trim()) + "',");
                        strqry = strqry + (txtItemPurchasePrice.Text.Equals("") ? "NULL," : "'" + MySqlHelper.EscapeString(txtItemPurchasePrice.Text.Replace("'", "").Trim()) + "',");
                        // An optional date becomes NULL when empty or equal to the lowercase
                        // dd/mm/yyyy placeholder. Otherwise clsContant.convDate_yyymmdd converts
                        // the text before it is quoted.
                        strqry = strqry + (!txtPurchaseDt.Text.Equals("") && !(txtPurchaseDt.Text == "dd/mm/yyyy") ? "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtPurchaseDt.Text).ToString()) + "'," : "NULL" + ",");
                        strqry = strqry + (!txtInstallationDt.Text.Equals("") && !(txtInstallationDt.Text == "dd/mm/yyyy") ? "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtInstallationDt.Text).ToString()) + "'," : "NULL" + ",");
                        strqry = strqry + "'" + ddlUnderWarranty.SelectedItem.ToString().Trim().Replace("'", "") + "',";
                        strqry = strqry + (!txtWarrantyStartDt.Text.Equals("") && !(txtWarrantyStartDt.Text == "dd/mm/yyyy") ? "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtWarrantyStartDt.Text).ToString()) + "'," : "NULL" + ",");
                        strqry = strqry + (!txtWarrantyEndDt.Text.Equals("") && !(txtWarrantyEndDt.Text == "dd/mm/yyyy") ? "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtWarrantyEndDt.Text).ToString()) + "'," : "NULL" + ",");
                        strqry = strqry + "'" + ddlUnderAMC.SelectedItem.ToString().Trim().Replace("'", "") + "',";
                        strqry = strqry + (!txtAMCStartDt.Text.Equals("") && !(txtAMCStartDt.Text == "dd/mm/yyyy") ? "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtAMCStartDt.Text).ToString()) + "'," : "NULL" + ",");
                        strqry = strqry + (!txtAMCEndDt.Text.Equals("") && !(txtAMCEndDt.Text == "dd/mm/yyyy") ? "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtAMCEndDt.Text).ToString()) + "'," : "NULL" + ",");
                        strqry = strqry + "'" + ddlLstSrvceDoneThrough.SelectedItem.ToString().Trim().Replace("'", "") + "',";
                        strqry = strqry + (!txtLastSrvcDt.Text.Equals("") && !(txtLastSrvcDt.Text == "dd/mm/yyyy") ? "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtLastSrvcDt.Text).ToString()) + "'," : "NULL" + ",");
                        strqry = strqry + "'" + ddlItemFunctional.SelectedItem.ToString().Trim().Replace("'", "") + "',";
                        // Every newly inserted row gets current_status 'Y'.
                        strqry = strqry + "'Y',";
                        strqry = strqry + "'" + strCurrDt.ToString() + "')";

                // Rows already carrying the generated code are set to current_status 'N' before
                // the insert. After a successful save, the new row is then the one with that code
                // flagged 'Y'.
                string strSqlVerifyRegNo = "select * from assets_master where item_slno='" + MySqlHelper.EscapeString(txtItemSerialNo.Text.Trim()) + "'";
                DataTable dtVerifyRecord = objDataTransaction.SelectDataTable(strSqlVerifyRegNo);
                if (dtVerifyRecord.Rows.Count > 0)
                {
                    string strUpdateSql = "";
      
                    strUpdateSql = "update assets_master set current_status='N' where item_slno='" + MySqlHelper.EscapeString(txtItemSerialNo.Text.Trim()) + "'";
                    int intExePart1 = objDataTransaction.executeNonSelectSQL(strUpdateSql);
                }

                // The affected-row count picks the message: above zero reports success, otherwise
                // "Record not saved". In both cases the form is reset afterwards.
                int intExe= objDataTransaction.executeNonSelectSQL(strqry);
                    if (intExe > 0)
                    {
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

                // Any exception, including a failed parse of the slno maximum, is logged and
                // reported. The return skips SetZero, so the entered values stay in the form.
                clsLogWriter.writeEx(ex, this);
                System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            
            // Reached only after an insert attempt. The validation returns above leave the form as
            // the user filled it.
            SetZero();
        }



        protected void setCalculation(object sender, EventArgs e)
        {

        }
    }
}
