/*
 * Lets a signed-in user find one vehicle_service_dtl row, edit it and save it back. The row is
 * picked by ULB, registration number, service number and spare part name. On first load the
 * dropdowns are filled as a chain: LoadULB, then LockControls (selects the user's ULB and lists
 * its registrations), then LoadServiceNo, then LoadSparePartsNm. Each step reads the selection
 * made by the one before it, so the order matters. btnShow_Click copies the matching row into the
 * edit fields and shows the edit panel. btnSave_Click writes the row back by the serial number
 * held in txtSlno. The spare-part and quantity handlers recompute the total price.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Web.UI.HtmlControls;

using System.Drawing.Imaging;
using System.Web.Script.Serialization;
using System.Web.UI.DataVisualization.Charting;

using MySql.Data.MySqlClient;

namespace sybevan
{
    public partial class dataentryvchlsrvdtledit : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        private int intFlag = 0;
        public string strGpId, strFileNm, strChildId, strChldCatg, strCategory, strChildNew;

        /// <summary>
        /// A new instance is created with each page object, so each request gets its own; Page_Load
        /// opens its connections before any query runs.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Holds the rows read by btnShow_Click for the current request only, because the page
        /// object is rebuilt on every postback.
        /// </summary>
        DataTable dtvchSrvdtl;

        protected void Page_Load(object sender, EventArgs e)
        {

            // Redirect with endResponse true stops the request, so the lines below never run
            // without a session name.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }

            // Must come before every SelectDataTable and executeNonSelectSQL call in this page,
            // including those made by postback handlers.
            objDataTransaction.createDbConnections();

            lblUser.Text = Session["name"].ToString();

            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;

                // Resets the static counter on clsContant to 1 on each first (non-postback) load.
                clsContant.intTempSlNo = 1;

                // LockControls reads ddlULB's selection, so the ULB list has to be filled first.
                LoadULB();

                LockControls();

                // Service numbers depend on the selected ULB and registration, and spare part
                // names depend on those plus the service number, so these two calls keep this
                // order.
                LoadServiceNo();
                LoadSparePartsNm();

                LoadSpareParts();

                // Clears the edit fields and hides the edit panel and Save button until
                // btnShow_Click finds a row.
                SetZero();

               
                {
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
        }

        #region "General function"


        /// <summary>
        /// A null value becomes an empty string before escaping. The result is always placed
        /// between single quotes in the concatenated SQL, where MySqlHelper.EscapeString
        /// backslash-escapes quotes; for example O'Neil becomes O\'Neil.
        /// </summary>
        private static string SqlEscape(string strValue)
        {
            return MySqlHelper.EscapeString(strValue ?? "");
        }

        /// <summary>
        /// Shows ulb_name as the text and ulb_code as the value, and selects the first entry. An
        /// empty table leaves the list untouched, and errors are only logged.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> liItems = new List<ListItem>();
                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        liItems.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(liItems.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
                

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }


        /// <summary>
        /// Picks the ULB whose vehicles are listed. It defaults to the session name; for
        /// Administrator it uses the currently selected ULB, which is the first entry right after
        /// LoadULB.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                string strUlbName = Session["name"].ToString().Trim();
                if (Session["name"].ToString() == "Administrator")
                {
                    strUlbName = ddlULB.SelectedItem.ToString().Trim();
                }

                System.Data.DataTable dt;
                // The lookup uses the session name. When that name is a ULB, the dropdown is set
                // to it and disabled so the user stays on their own ULB. When no ULB matches, the
                // dropdown stays enabled.
                dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + SqlEscape(Session["name"].ToString().Trim()) + "'");
                if (dt.Rows.Count > 0)
                {
                    System.Web.UI.WebControls.ListItem item = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                    if (item != null)
                    {
                        ddlULB.ClearSelection();
                        item.Selected = true;
                    }
                    ddlULB.Enabled = false;
                }

                System.Data.DataTable dtReg;
                // Registration numbers come from the service records of strUlbName, not from a
                // vehicle master. A ULB with no service rows leaves ddlRegNo with whatever items
                // it already had.
                dtReg = objDataTransaction.SelectDataTable("select distinct reg_no from vehicle_service_dtl where ulb_name='" + SqlEscape(strUlbName) + "' order by reg_no");
                if (dtReg.Rows.Count > 0)
                {
                    List<ListItem> liItems = new List<ListItem>();
                    if (dtReg.Rows.Count > 0)
                    {
                        ddlRegNo.Items.Clear();

                        for (int i = 0; i < dtReg.Rows.Count; i++)
                        {
                            liItems.Add(new ListItem(dtReg.Rows[i]["reg_no"].ToString(), dtReg.Rows[i]["reg_no"].ToString()));
                        }
                        ddlRegNo.Items.AddRange(liItems.ToArray());
                        ddlRegNo.SelectedIndex = 0;
                    }

                }

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Resets the edit panel to defaults. The price fields become "0" so the multiplication
        /// handlers can parse them. The two date boxes are not touched here and keep their text.
        /// </summary>
        private void SetZero()
        {
            #region Date

            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string strCurDate = TimeZoneInfo.ConvertTimeFromUtc(System.DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy");

            #endregion Date

            txtSlno.Text = "";

            txtSrvPrvNm.Text = "";

            txtSrvPrvContNo.Text = "";

            ddlCategory.SelectedIndex = 0;
            ddlConsSprsNm.SelectedIndex = 0;
            txtUnitNm.Text = "";
            txtUnitPrice.Text = "0";
            txtQnty.Text = "0";
            txtTotalPrice.Text = "0";

            Hidden1.Value = "0";

            // Hiding the Save button means a save can only follow a successful btnShow_Click.
            divConsvData.Visible = false;
            btnSave.Visible = false;
            
        }

        #endregion "General function"

        #region Navigation

        /// <summary>
        /// Clears the three session keys and abandons the session before redirecting. Redirect with
        /// true ends the response immediately.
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
                HttpContext context = HttpContext.Current;

                // Redirect with false lets the rest of the request finish instead of stopping the
                // thread.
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

        #endregion
         

        #region "Date Time Format"



        /// <summary>
        /// Reads a fixed-position dd/MM/yyyy string: characters 6–9 give the year, 3–4 the month,
        /// 0–1 the day, joined as yyyy/MM/dd. Input shorter than ten characters throws inside the
        /// try, the error is logged, and the input comes back unchanged.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            //Convert date value 'DD/MM/YYYY'(Local Format) into 'YYYY/MM/DD' format for insert into database(MySql)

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
        /// Splits on '/', pads the first two parts to two digits and keeps only the first four
        /// characters of the third, dropping any time part. It then swaps the first two parts, so
        /// "a/b/yyyy hh:mm" becomes "bb/aa/yyyy". A null argument throws before the try. Fewer than
        /// three parts or a short third part returns the text as given.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strLocalDateTime = strDateTime.ToString();

            try
            {
                string strFn;

                strFn = strLocalDateTime;
                string[] strDateTimeFn;
                strDateTimeFn = strFn.Split('/');

                if (strDateTimeFn[0].Length == 1)
                    strDateTimeFn[0] = "0" + strDateTimeFn[0];

                if (strDateTimeFn[1].Length == 1)
                    strDateTimeFn[1] = "0" + strDateTimeFn[1];

                //strDateTimeFn[2] = "2012 12:17:08.0000000"
                strDateTimeFn[2] = strDateTimeFn[2].Substring(0, 4);

                strLocalDateTime = strDateTimeFn[1] + "/" + strDateTimeFn[0] + "/" + strDateTimeFn[2];

                return strLocalDateTime;
            }
            catch (Exception ex)
            {
                return strLocalDateTime;
            }


        }

        /// <summary>
        /// Parses the same way as LocalDateTime but keeps the part order and joins with dashes, so
        /// "a/b/yyyy hh:mm" becomes "yyyy-aa-bb". The same failure cases return the original text.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strLocalDateTime = strDateTime.ToString();

            try
            {
                string strFn;

                strFn = strLocalDateTime;
                string[] strDateTimeFn;
                strDateTimeFn = strFn.Split('/');

                if (strDateTimeFn[0].Length == 1)
                    strDateTimeFn[0] = "0" + strDateTimeFn[0];

                if (strDateTimeFn[1].Length == 1)
                    strDateTimeFn[1] = "0" + strDateTimeFn[1];

                //strDateTimeFn[2] = "2012 12:17:08.0000000"
                strDateTimeFn[2] = strDateTimeFn[2].Substring(0, 4);

                strLocalDateTime = strDateTimeFn[2] + "-" + strDateTimeFn[0] + "-" + strDateTimeFn[1];

                return strLocalDateTime;
            }
            catch (Exception ex)
            {
                return strLocalDateTime;
            }


        }
        #endregion "Date Time Format"


        #region Save Data

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {

                // ddlServNo holds the service number used to find the record, and ddlSrv holds the
                // edited one. The duplicate check runs only when the two differ, so saving without
                // changing the number never trips it.
                if (ddlServNo.SelectedItem.Text.ToString().Trim() != ddlSrv.SelectedItem.Text.Trim())
                {
                    // Any existing row with this registration and the new service number blocks
                    // the save. The alert is shown and the form keeps the user's input.
                    string sql = "select * from vehicle_service_dtl where reg_no='" + SqlEscape(ddlRegNo.SelectedItem.Text.Trim()) + "' and servc_no='" + SqlEscape(ddlSrv.SelectedItem.Text.Trim()) + "'";
                    DataTable dtcheck = objDataTransaction.SelectDataTable(sql);
                    if (dtcheck.Rows.Count > 0)
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Service No. for this registration already exist')", true);
                        return;
                    }
                }

                 
                DataTable dt = new DataTable();

                #region Date

                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // Update timestamp in India Standard Time, in the yyyy-MM-dd HH:mm:ss form MySQL
                // accepts for upd_dt.
                string strCurDate = TimeZoneInfo.ConvertTimeFromUtc(System.DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");

                #endregion Date

                #region SAVE

                int strResultULB_Info;


                string strQueryULB_Info;
                // Each empty field is written as SQL NULL, and a date box still showing the
                // "dd/mm/yyyy" placeholder counts as empty. Single quotes are removed before
                // escaping. The row is addressed by slno. Users other than Administrator also need
                // a matching ulb_name, so a row from another ULB gets 0 affected rows and "Record
                // not saved".
                strQueryULB_Info = "update vehicle_service_dtl set servc_no=" + (ddlSrv.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + SqlEscape(ddlSrv.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "'")
                + ",servc_dt=" + ((txtDateof.Text.Equals("") || txtDateof.Text == "dd/mm/yyyy") ? "NULL" : "'" + SqlEscape(clsContant.convDate_yyymmdd(txtDateof.Text)) + "'")
                + ",servc_prvd_name=" + (txtSrvPrvNm.Text.Equals("") ? "NULL" : "'" + SqlEscape(txtSrvPrvNm.Text.Replace("'", "").Trim()) + "'")
                + ",servc_prvd_contc=" + (txtSrvPrvContNo.Text.Equals("") ? "NULL" : "'" + SqlEscape(txtSrvPrvContNo.Text.Replace("'", "").Trim()) + "'")
                + ",expiry_dt=" + ((txtExpiryDt.Text.Equals("") || txtExpiryDt.Text == "dd/mm/yyyy") ? "NULL" : "'" + SqlEscape(clsContant.convDate_yyymmdd(txtExpiryDt.Text)) + "'")
                + ",category=" + (ddlCategory.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + SqlEscape(ddlCategory.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "'")
                + ",consbl_spares_name=" + (ddlConsSprsNm.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + SqlEscape(ddlConsSprsNm.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "'")
                + ",unit=" + (txtUnitNm.Text.Equals("") ? "NULL" : "'" + SqlEscape(txtUnitNm.Text.Replace("'", "").Trim()) + "'")
                + ",unit_price=" + (txtUnitPrice.Text.Equals("") ? "NULL" : "'" + SqlEscape(txtUnitPrice.Text.Replace("'", "").Trim()) + "'")
                + ",qnty=" + (txtQnty.Text.Equals("") ? "NULL" : "'" + SqlEscape(txtQnty.Text.Replace("'", "").Trim()) + "'")
                + ",qnty_price=" + (txtTotalPrice.Text.Equals("") ? "NULL" : "'" + SqlEscape(txtTotalPrice.Text.Replace("'", "").Trim()) + "'")
                + ",upd_dt='" + strCurDate
                + "' where slno='" + SqlEscape(txtSlno.Text.Trim()) + "'"
                + (Session["name"].ToString() == "Administrator" ? "" : " and ulb_name='" + SqlEscape(Session["name"].ToString().Trim()) + "'");
                // Returns the number of affected rows, which decides which alert is shown.
                strResultULB_Info = objDataTransaction.executeNonSelectSQL(strQueryULB_Info);
                if (strResultULB_Info > 0)
                {
                    int strResultULB100;
                    // Runs only after a successful update. Any servc_dt or expiry_dt stored as
                    // MySQL's zero date '0000-00-00' for this slno is turned back into NULL.
                    strResultULB100 = objDataTransaction.executeNonSelectSQL("UPDATE vehicle_service_dtl SET expiry_dt=NULL WHERE expiry_dt='0000-00-00' and slno='" + SqlEscape(txtSlno.Text.Trim()) + "'");

                    int strResultULB800;
                    strResultULB800 = objDataTransaction.executeNonSelectSQL("UPDATE vehicle_service_dtl SET servc_dt=NULL WHERE servc_dt='0000-00-00' and slno='" + SqlEscape(txtSlno.Text.Trim()) + "'");

                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record updated successfully')", true);
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }

                #endregion SAVE



            }
            catch (Exception ex)
            {
                // Returning here skips LockControls and SetZero, so after an error the user's
                // entries stay on screen.
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }

            // Reached after both the success and the "not saved" outcomes. It refreshes the
            // registration list and clears and hides the edit panel.
            LockControls();

            SetZero();

        }

         
        #endregion Save Data


        #region Calculation

        protected void setCalculation(object sender, EventArgs e)
        {
        }


        #endregion Calculation


        protected void btnShow_Click(object sender, EventArgs e)
        {
            // With no spare part names loaded there is nothing to match, so the handler does
            // nothing.
            if (ddlSprPartsNm.SelectedItem == null)
            {
                return;
            }
            // Matches on all four selections. Only the first returned row is shown, and its slno
            // later becomes the key for btnSave_Click.
            dtvchSrvdtl = objDataTransaction.SelectDataTable("select * from vehicle_service_dtl where ulb_name='" + SqlEscape(ddlULB.SelectedItem.ToString().Trim()) + "' and reg_no='" + SqlEscape(ddlRegNo.SelectedItem.ToString()) + "' and servc_no='" + SqlEscape(ddlServNo.SelectedItem.Text.Trim()) + "' and consbl_spares_name='" + SqlEscape(ddlSprPartsNm.SelectedItem.Text.Trim()) + "'");
            if (dtvchSrvdtl.Rows.Count > 0)
            {
                // Resetting first means a column that is NULL in the row shows the default rather
                // than a value left over from an earlier record. The panel is hidden here and
                // shown again at the end.
                SetZero();

                if (dtvchSrvdtl.Rows[0]["slno"] != DBNull.Value)
                    txtSlno.Text = dtvchSrvdtl.Rows[0]["slno"].ToString();



                // Selects the ddlSrv item whose value equals the stored service number.
                if (dtvchSrvdtl.Rows[0]["servc_no"] != DBNull.Value)
                    ddlSrv.Text = dtvchSrvdtl.Rows[0]["servc_no"].ToString();

                

                // Stored dates are changed into display form by clsContant.convertDate2 before
                // they go into the text box.
                if (dtvchSrvdtl.Rows[0]["servc_dt"] != DBNull.Value)
                    txtDateof.Text = clsContant.convertDate2(dtvchSrvdtl.Rows[0]["servc_dt"].ToString());

               
                if (dtvchSrvdtl.Rows[0]["servc_prvd_name"] != DBNull.Value)
                    txtSrvPrvNm.Text = dtvchSrvdtl.Rows[0]["servc_prvd_name"].ToString();

              
                if (dtvchSrvdtl.Rows[0]["servc_prvd_contc"] != DBNull.Value)
                    txtSrvPrvContNo.Text = dtvchSrvdtl.Rows[0]["servc_prvd_contc"].ToString();

              
                if (dtvchSrvdtl.Rows[0]["expiry_dt"] != DBNull.Value)
                    txtExpiryDt.Text = clsContant.convertDate2(dtvchSrvdtl.Rows[0]["expiry_dt"].ToString());

                
                if (dtvchSrvdtl.Rows[0]["category"] != DBNull.Value)
                    ddlCategory.Text = dtvchSrvdtl.Rows[0]["category"].ToString();

                
                // Selects by value; LoadSpareParts sets each item's value to parts_name, matching
                // what is stored in consbl_spares_name.
                if (dtvchSrvdtl.Rows[0]["consbl_spares_name"] != DBNull.Value)
                    ddlConsSprsNm.SelectedValue = dtvchSrvdtl.Rows[0]["consbl_spares_name"].ToString();

                
                if (dtvchSrvdtl.Rows[0]["unit"] != DBNull.Value)
                    txtUnitNm.Text = dtvchSrvdtl.Rows[0]["unit"].ToString();

                
                if (dtvchSrvdtl.Rows[0]["unit_price"] != DBNull.Value)
                    txtUnitPrice.Text = dtvchSrvdtl.Rows[0]["unit_price"].ToString();

                
                if (dtvchSrvdtl.Rows[0]["qnty"] != DBNull.Value)
                    txtQnty.Text = dtvchSrvdtl.Rows[0]["qnty"].ToString();

              
                if (dtvchSrvdtl.Rows[0]["qnty_price"] != DBNull.Value)
                    txtTotalPrice.Text = dtvchSrvdtl.Rows[0]["qnty_price"].ToString();


                divConsvData.Visible = true;
                btnSave.Visible = true;

            }
            else
            {
                SetZero();
                divConsvData.Visible = false;
                btnSave.Visible = false;
            }
        }

        /// <summary>
        /// A different service number has a different set of spare part names, so the list is
        /// rebuilt.
        /// </summary>
        protected void ddlServNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadSparePartsNm();
        }

        /// <summary>
        /// Service numbers are reloaded first because LoadSparePartsNm filters on the newly
        /// selected ddlServNo item.
        /// </summary>
        protected void ddlRegNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadServiceNo();
            LoadSparePartsNm();
        }

        /// <summary>
        /// Distinct service numbers for the selected ULB and registration, with the first one
        /// selected. With no rows the list keeps its old items, and a missing selection throws
        /// inside the try, where it is only logged.
        /// </summary>
        private void LoadServiceNo()
        {
            try
            {
                DataTable dt = objDataTransaction.SelectDataTable("select distinct servc_no from vehicle_service_dtl where ulb_name='" + SqlEscape(ddlULB.SelectedItem.ToString().Trim()) + "' and reg_no='" + SqlEscape(ddlRegNo.SelectedItem.ToString()) + "' order by servc_no");
                List<ListItem> liItems = new List<ListItem>();
                if (dt.Rows.Count > 0)
                {
                    ddlServNo.Items.Clear();

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        liItems.Add(new ListItem(dt.Rows[i]["servc_no"].ToString(), dt.Rows[i]["servc_no"].ToString()));
                    }
                    ddlServNo.Items.AddRange(liItems.ToArray());
                    ddlServNo.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Distinct spare part names recorded under the selected ULB, registration and service
        /// number; these feed the filter in btnShow_Click.
        /// </summary>
        private void LoadSparePartsNm()
        {
            try
            {
                DataTable dt = objDataTransaction.SelectDataTable("select distinct consbl_spares_name from vehicle_service_dtl where ulb_name='" + SqlEscape(ddlULB.SelectedItem.ToString().Trim()) + "' and reg_no='" + SqlEscape(ddlRegNo.SelectedItem.ToString()) + "' and servc_no='" + SqlEscape(ddlServNo.SelectedItem.Text.Trim()) + "' order by consbl_spares_name");
                List<ListItem> liItems = new List<ListItem>();
                if (dt.Rows.Count > 0)
                {
                    ddlSprPartsNm.Items.Clear();

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        liItems.Add(new ListItem(dt.Rows[i]["consbl_spares_name"].ToString(), dt.Rows[i]["consbl_spares_name"].ToString()));
                    }
                    ddlSprPartsNm.Items.AddRange(liItems.ToArray());
                    ddlSprPartsNm.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Fills the edit dropdown from the spare parts master table, using parts_name as both text
        /// and value so LoadData can look the part up by its value.
        /// </summary>
        private void LoadSpareParts()
        {
            try
            {
                DataTable dt = objDataTransaction.SelectDataTable("select * from spareparts_master order by parts_name");
                List<ListItem> liItems = new List<ListItem>();
                if (dt.Rows.Count > 0)
                {
                    ddlConsSprsNm.Items.Clear();

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        liItems.Add(new ListItem(dt.Rows[i]["parts_name"].ToString(), dt.Rows[i]["parts_name"].ToString()));
                    }
                    ddlConsSprsNm.Items.AddRange(liItems.ToArray());
                    ddlConsSprsNm.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        protected void ddlConsSprsNm_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadData();
        }

        /// <summary>
        /// Copies the chosen part's unit and catalogue price into the form and recomputes the
        /// total. For example, price 12.5 and quantity 4 give 50.
        /// </summary>
        private void LoadData()
        {
            try
            {
                DataTable dt = objDataTransaction.SelectDataTable("select * from spareparts_master where parts_name='" + SqlEscape(ddlConsSprsNm.SelectedValue.ToString().Trim()) + "'");
                if (dt.Rows.Count > 0)
                {
                    txtUnitNm.Text = dt.Rows[0]["unit"].ToString().Trim();
                    txtUnitPrice.Text = dt.Rows[0]["price"].ToString().Trim();

                    try
                    {
                        double dblTotalPrice = 0;
                        double dblUnitPrice = 0;
                        double dblQty = 0;

                        // double.Parse follows the server culture. Empty or non-numeric text
                        // throws into the inner catch, which logs it and leaves the total as it
                        // was while keeping the copied unit and price.
                        dblUnitPrice = double.Parse(txtUnitPrice.Text.Trim());
                        dblQty = double.Parse(txtQnty.Text.Trim());
                        dblTotalPrice = dblUnitPrice * dblQty;
                        txtTotalPrice.Text = dblTotalPrice.ToString().Trim();
                    }
                    catch (Exception Ex)
                    {
                        clsLogWriter.writeEx(Ex, this);
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Recomputes the total as unit price times quantity whenever the bound text box changes;
        /// for example 2.5 × 3 gives 7.5. A parse failure is logged and the total keeps its
        /// previous text.
        /// </summary>
        protected void TextBox4_TextChanged(object sender, EventArgs e)
        {
            try
            {
                double dblTotalPrice = 0;
                double dblUnitPrice = 0;
                double dblQty = 0;

                dblUnitPrice = double.Parse(txtUnitPrice.Text.Trim());
                dblQty = double.Parse(txtQnty.Text.Trim());
                dblTotalPrice = dblUnitPrice * dblQty;
                txtTotalPrice.Text = dblTotalPrice.ToString().Trim();
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
    }
}
