/*
 * Serves a data-entry page for vehicle service details. On first load it fills the ULB and
 * spare-part lists, pins the ULB to the signed-in name and fills that ULB's vehicle registrations,
 * then resets the form. Choosing a spare part fills its unit and price and recomputes the total,
 * and editing the price or quantity recomputes it as well. Saving rejects a registration and
 * service number pair that already exists, recomputes the total into Hidden1, takes the next
 * serial number and inserts under a static lock, then nulls any zero dates in the new row and
 * clears the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MySql.Data.MySqlClient;
using System.Data;
using System.Drawing.Imaging;
using System.Drawing.Text;

namespace sybevan
{
    public partial class dataentryvchlsrvdtl : System.Web.UI.Page
    {
        public string strCurVaccin = "", strCurCode = "", strGpId, strFileNm, strChildId, strChldCatg, strCategory, strChildNew;
        private int intFlag = 0;
        /// <summary>
        /// A page object is created for each request, so this helper and the connection opened in
        /// Page_Load belong to one request only.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Static, so it is shared by every instance of this page within the application process.
        /// </summary>
        private static readonly object objSlnoLock = new object();
        /// <summary>
        /// Holds the vehicle rows of the pinned ULB for the current request; it stays null for
        /// Administrator or when no ULB matches.
        /// </summary>
        public DataTable dtVchRegNo = null;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["name"] == null)
            {
                // Passing true ends the request here, so the code below runs only when a session
                // name exists.
                Response.Redirect("~/Account/Login.aspx", true);
            }

            // Runs on every request, postbacks included, because the event handlers query through
            // this helper.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;
                // The lists must be filled before LockControls looks up the ULB by text, and
                // SetZero runs last so that index 0 points at the first loaded entry.
                clsContant.intTempSlNo = 1;
                LoadULB();
                LockControls();
                LoadSpareParts();
                SetZero();
                if (Session["role"].ToString() == "Administrator")
                {
                }
                else if (Session["role"].ToString() == "CVC" || Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB" || Session["role"].ToString() == "CVCDISTRICT")
                {
                }
            }
        }

        private void LoadULB()
        {
            try
            {
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> ulbs = new List<ListItem>();
                // The list is cleared only when rows came back; with none, whatever items the
                // markup declares stay, and a null table is caught below.
                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        ulbs.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(ulbs.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        private void LoadSpareParts()
        {
            try
            {
                DataTable dt = objDataTransaction.SelectDataTable("select * from spareparts_master order by parts_name");
                List<ListItem> parts = new List<ListItem>();
                if (dt.Rows.Count > 0)
                {
                    ddlConsSprsNm.Items.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // The value is the part's slno, which LoadData later uses to look the part
                        // up again.
                        parts.Add(new ListItem(dt.Rows[i]["parts_name"].ToString(), dt.Rows[i]["slno"].ToString()));
                    }
                    ddlConsSprsNm.Items.AddRange(parts.ToArray());
                    ddlConsSprsNm.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                // For the Administrator name the ULB list stays enabled and the vehicle list is
                // not filled here.
                if (Session["name"].ToString() == "Administrator")
                {
                    return; //For Administrator no need to lock any controls
                }

                // Matches the session name against ulb_name; with no match the ULB list stays
                // enabled and the vehicle list keeps its markup items.
                DataTable dtULB = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                if (dtULB.Rows.Count > 0)
                {
                    ListItem sel = ddlULB.Items.FindByText(dtULB.Rows[0]["ulb_name"].ToString().Trim());
                    if (sel != null)
                    {
                        ddlULB.ClearSelection();
                        sel.Selected = true;
                    }
                    ddlULB.Enabled = false;

                    //Fill vehicle registration numbers of the ULB
                    dtVchRegNo = objDataTransaction.SelectDataTable("select * from vehicle_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                    List<ListItem> vchlRegNo = new List<ListItem>();
                    if (dtVchRegNo.Rows.Count > 0)
                    {
                        ddlVchRegNo.Items.Clear();
                        for (int i = 0; i < dtVchRegNo.Rows.Count; i++)
                        {
                            // Text is the registration number, which btnSave_Click reads back as
                            // SelectedItem text.
                            vchlRegNo.Add(new ListItem(dtVchRegNo.Rows[i]["reg_no"].ToString(), dtVchRegNo.Rows[i]["slno"].ToString()));
                        }
                        ddlVchRegNo.Items.AddRange(vchlRegNo.ToArray());
                        ddlVchRegNo.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        private void SetZero()
        {
            // IST is UTC+5:30, so at 20:00 UTC this already shows the next calendar day.
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            var indianTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE);
            string strDateToday = indianTime.ToString("dd/MM/yyyy");
            txtDateof.Text = strDateToday;
            txtExpiryDt.Text = strDateToday;
            ddlVchRegNo.SelectedIndex = 0;
            ddlServNo.SelectedIndex = 0;
            txtSrvPrvNm.Text = "";
            txtSrvPrvContNo.Text = "";
            ddlCategory.SelectedIndex = 0;
            ddlConsSprsNm.SelectedIndex = 0;
            txtUnitNm.Text = "";
            txtUnitPrice.Text = "0";
            txtQnty.Text = "0";
            txtTotalPrice.Text = "0";
            // Hidden1 carries the total price that btnSave_Click inserts, so it is reset together
            // with the visible total.
            Hidden1.Value = "0";
        }

        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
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

        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext context = HttpContext.Current;
                // With false the request is not ended, so the rest of the page lifecycle still
                // runs before the redirect is sent.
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
                //dd/mm/yyyy=>yyyy/mm/dd
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue; //returns converted value	
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                return strValue; //returns same value
            }
        }

        protected string LocalDateTime(Object strDateTime)
        {
            string strRetDateTime = strDateTime.ToString();

            try
            {
                //Convert from mm/dd/yyyy to dd/mm/yyyy
                String[] strSplitDate = strRetDateTime.Split('/');
                if (strSplitDate[0].Length == 1)
                {
                    strSplitDate[0] = "0" + strSplitDate[0];
                }
                if (strSplitDate[1].Length == 1)
                {
                    strSplitDate[1] = "0" + strSplitDate[1];
                }
                strSplitDate[2] = strSplitDate[2].Substring(0, 4);
                strRetDateTime = strSplitDate[1] + "/" + strSplitDate[0] + "/" + strSplitDate[2];
                return strRetDateTime; //Returns converted dd/mm/yyyy
            }
            catch (Exception ex)
            {
                // Fewer than three parts, or a third part shorter than four characters, ends up
                // here and the input comes back as it was.
                return strRetDateTime; //Returns same data
            }
        }

        protected string DatabaseDateTime(Object strDateTime)
        {
            string strRetDateTime = strDateTime.ToString();

            try
            {
                //Convert from mm/dd/yyyy to yyyy-mm-dd
                String[] strSplitDate = strRetDateTime.Split('/');
                if (strSplitDate[0].Length == 1)
                {
                    strSplitDate[0] = "0" + strSplitDate[0];
                }
                if (strSplitDate[1].Length == 1)
                {
                    strSplitDate[1] = "0" + strSplitDate[1];
                }
                strSplitDate[2] = strSplitDate[2].Substring(0, 4);
                // Parts "3", "7" and "yyyy hh:mm" become "yyyy-03-07": the year moves to the front
                // and the first two parts keep their order.
                strRetDateTime = strSplitDate[2] + "-" + strSplitDate[0] + "-" + strSplitDate[1];
                return strRetDateTime; //Returns converted yyyy-mm-dd
            }
            catch (Exception ex)
            {
                return strRetDateTime; //Returns same data
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                //check service no
                string strChk;
                DataTable dtChk;
                // Registration and service number together identify a service, so a second record
                // for the same pair is refused before anything is written.
                strChk = "select * from vehicle_service_dtl where reg_no='" + MySqlHelper.EscapeString(ddlVchRegNo.SelectedItem.Text.Trim()) + "' and servc_no='" + MySqlHelper.EscapeString(ddlServNo.SelectedItem.Text.Trim()) + "'";
                dtChk = objDataTransaction.SelectDataTable(strChk);
                if (dtChk.Rows.Count > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Service No. for this registration already exist')", true);
                    return;
                }

                // A value of "0" in the service number list counts as no selection.
                if ((txtDateof.Text.Trim() == "" || ddlServNo.Text.Trim() == "0" || txtDateof.Text.Trim() == ""))
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }

                DataTable dt = new DataTable();
                #region
                try
                {
                    double s1 = 0;
                    double s2 = 0;
                    double pr = 0;
                    s1 = double.Parse(txtUnitPrice.Text.Trim());
                    s2 = double.Parse(txtQnty.Text.Trim());
                    pr = s1 * s2;
                    // Hidden1 is rebuilt on the server from price and quantity, e.g. 12.5 and 4
                    // give "50", so the stored total follows the submitted fields; if either one
                    // fails to parse, Hidden1 keeps its posted value.
                    if (Hidden1.Value.ToString().Trim() != pr.ToString().Trim())
                    {
                        Hidden1.Value = pr.ToString().Trim();
                    }
                }
                catch (Exception ex)
                {
                    clsLogWriter.writeEx(ex, this);
                }
                #endregion //to update total price

                //Create new slno
                string strSlno = "";
                int intOk = 0;
                // Serialises slno assignment and insert so concurrent saves get distinct numbers.
                lock (objSlnoLock)
                {
                dt = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM vehicle_service_dtl");
                if (dt != null)
                {
                    // MAX over an empty table comes back empty and is treated as 0, so the first
                    // record gets serial 1.
                    if (dt.Rows[0]["totrec"].ToString() == "")
                    {
                        dt.Rows[0]["totrec"] = 0;
                    }
                    strSlno = (int.Parse(dt.Rows[0]["totrec"].ToString()) + 1).ToString();
                    // Left-pads to ten digits, so a current maximum of 41 gives "0000000042"; the
                    // CAST above makes the maximum numeric, so the padding does not affect the
                    // ordering.
                    strSlno = "0000000000".Substring(0, "0000000000".Length - strSlno.Length) + strSlno;
                }

                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                var indianTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE);
                String strInsDt = indianTime.ToString("yyyy-MM-dd HH:mm:ss");
                // The values below follow this column order exactly, so a column added here needs
                // its value added at the same position.
                string strQry = "Insert into vehicle_service_dtl(slno,ulb_code,ulb_name,reg_no,servc_no,servc_dt,servc_prvd_name,servc_prvd_contc,expiry_dt,category,consbl_spares_name,unit,unit_price,qnty,qnty_price,ins_dt) values(";
                strQry = strQry + "'" + strSlno.Trim() + "',";
                strQry = strQry + "'" + MySqlHelper.EscapeString(ddlULB.SelectedValue.ToString().Trim()) + "',";
                strQry = strQry + "'" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                strQry = strQry + "'" + MySqlHelper.EscapeString(ddlVchRegNo.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                // Each optional field becomes SQL NULL when empty; the date fields also treat the
                // "dd/mm/yyyy" hint text as empty.
                strQry += (ddlServNo.SelectedItem.ToString().Trim().Equals("")) ? "NULL," : "'" + MySqlHelper.EscapeString(ddlServNo.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strQry += (!txtDateof.Text.Equals("") && txtDateof.Text != ("dd/mm/yyyy")) ? "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtDateof.Text)) + "'," : "NULL,";
                strQry += (txtSrvPrvNm.Text.Equals("")) ? "NULL," : "'" + MySqlHelper.EscapeString(txtSrvPrvNm.Text.Replace("'", "").Trim()) + "',";
                strQry += (txtSrvPrvContNo.Text.Equals("")) ? "NULL," : "'" + MySqlHelper.EscapeString(txtSrvPrvContNo.Text.Replace("'", "").Trim()) + "',";
                strQry += (!txtExpiryDt.Text.Equals("") && txtExpiryDt.Text != ("dd/mm/yyyy")) ? "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtExpiryDt.Text)) + "'," : "NULL,";
                strQry += (ddlCategory.SelectedItem.ToString().Trim().Equals("")) ? "NULL," : "'" + MySqlHelper.EscapeString(ddlCategory.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strQry += (ddlConsSprsNm.SelectedItem.ToString().Trim().Equals("")) ? "NULL," : "'" + MySqlHelper.EscapeString(ddlConsSprsNm.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strQry += (txtUnitNm.Text.Equals("")) ? "NULL," : "'" + MySqlHelper.EscapeString(txtUnitNm.Text.Replace("'", "").Trim()) + "',";
                strQry += (txtUnitPrice.Text.Equals("")) ? "NULL," : "'" + MySqlHelper.EscapeString(txtUnitPrice.Text.Replace("'", "").Trim()) + "',";
                strQry += (txtQnty.Text.Equals("")) ? "NULL," : "'" + MySqlHelper.EscapeString(txtQnty.Text.Replace("'", "").Trim()) + "',";
                strQry += (Hidden1.Value.Equals("")) ? "NULL," : "'" + MySqlHelper.EscapeString(Hidden1.Value.Replace("'", "").Trim()) + "',";
                strQry = strQry + "'" + strInsDt.ToString() + "')";

                // The insert stays inside the lock so the next save cannot read the same maximum
                // before this row exists.
                intOk = objDataTransaction.executeNonSelectSQL(strQry);
                }
                if (intOk > 0)
                {
                    // Zero dates written for the new row become NULL; only the row with this slno
                    // is touched, and both results are ignored.
                    int intOkUpdate = objDataTransaction.executeNonSelectSQL("UPDATE vehicle_service_dtl SET expiry_dt=NULL WHERE expiry_dt='0000-00-00' and slno='" + strSlno + "'");
                    int intOkUpdate1 = objDataTransaction.executeNonSelectSQL("UPDATE vehicle_service_dtl SET servc_dt=NULL WHERE servc_dt='0000-00-00' and slno='" + strSlno + "'");
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record saved Successfully')", true);
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            // This runs after success or rejection, so the form is cleared every time, except
            // after the early returns above or an exception.
            SetZero();
        }

        protected void setCalculation(object sender, EventArgs e)
        {
        }

        protected void ddlConsSprsNm_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadData();
        }
        private void LoadData()
        {
            DataTable dt;
            double s1 = 0;
            double s2 = 0;
            double pr = 0;

            try
            {
                // Looks up by the slno held as the list value, not by the name shown.
                dt = objDataTransaction.SelectDataTable("select * from spareparts_master where slno='" + MySqlHelper.EscapeString(ddlConsSprsNm.SelectedValue.ToString().Trim()) + "'");
                if (dt.Rows.Count > 0)
                {
                    txtUnitNm.Text = dt.Rows[0]["unit"].ToString().Trim();
                    txtUnitPrice.Text = dt.Rows[0]["price"].ToString().Trim();
                    #region calc
                    try
                    {
                        s1 = 0;
                        s2 = 0;
                        pr = 0;
                        s1 = double.Parse(txtUnitPrice.Text.Trim());
                        // Uses whatever quantity is already entered, so with the default "0" the
                        // total shows 0 until a quantity is typed.
                        s2 = double.Parse(txtQnty.Text.Trim());
                        pr = s1 * s2;
                        txtTotalPrice.Text = pr.ToString().Trim();
                    }
                    catch (Exception ex)
                    {
                        clsLogWriter.writeEx(ex, this);
                    }
                    #endregion //to calculate the total price
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        protected void TextBox4_TextChanged(object sender, EventArgs e)
        {
            try
            {
                double s1 = 0;
                double s2 = 0;
                double pr = 0;
                s1 = double.Parse(txtUnitPrice.Text.Trim());
                s2 = double.Parse(txtQnty.Text.Trim());
                pr = s1 * s2;
                // A field that is not a number makes the parse throw, which leaves the previous
                // total in place.
                txtTotalPrice.Text = pr.ToString().Trim();
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
    }
}
