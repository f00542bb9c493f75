/*
 * Lets a logged-in user look up and edit one household waste collection record in
 * scaleup_plan_htohcollection. Each record is keyed by urban local body, month, year and ward
 * number. On the first request, Page_Load fills the body dropdown, locks it to the user's own body
 * when one matches, and resets the inputs. btnShow_Click loads the matching row into the text
 * boxes and stores its key in ViewState. btnSave_Click then writes the boxes back under that
 * stored key, so a successful Show must come before any Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Globalization;

namespace sybevan
{
    public partial class dataentrysclplanfrshwaste_wastecollectionedit : System.Web.UI.Page
    {
        public String strGpId, strFileNm, strChildId, strChldCatg, strCategory, strChildNew;
        public string strCurVaccin = "", strCurCode = "";
        private int intFlag = 0;
        /// <summary>
        /// One instance per page request; Page_Load calls createDbConnections on it before any
        /// handler runs a query.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Holds only the current request's Show result; it is not kept across postbacks, so saving
        /// relies on the ViewState keys instead.
        /// </summary>
        DataTable dtscaleuplanhtohcollecwst;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect with true ends the response, so the session name is never read while null.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            // LoadULB must run before LockControls, because LockControls searches the dropdown
            // items that LoadULB adds.
            if (!IsPostBack)
            {
                HttpContext httpContext = HttpContext.Current;
                clsContant.intTempSlNo = 1;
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
        /// Fills the dropdown with ulb_name as text and ulb_code as value, sorted by name, and
        /// selects the first item. An empty table leaves the existing items untouched, and errors
        /// are logged rather than thrown.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dtMstrUrban = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> List = new List<ListItem>();

                if (dtMstrUrban.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtMstrUrban.Rows.Count; i++)
                    {
                        List.Add(new ListItem(dtMstrUrban.Rows[i]["ulb_name"].ToString(), dtMstrUrban.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(List.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Re-enables the dropdown, then returns early when the session name (not the role) is
        /// "Administrator". Otherwise it looks up a body whose name equals the session name. If one
        /// is found, it selects that body and disables the dropdown so only that body can be shown.
        /// If none is found, the dropdown stays enabled.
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

                // Doubling single quotes keeps the name inside the SQL string literal, for example
                // a'b becomes a''b.
                DataTable dtMstrUrban = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + Session["name"].ToString().Trim().Replace("'", "''") + "'");

                if (dtMstrUrban.Rows.Count > 0)
                {
                    // If the name is not among the dropdown items, the current selection is kept,
                    // but the dropdown is still disabled below.
                    ListItem item = ddlULB.Items.FindByText(dtMstrUrban.Rows[0]["ulb_name"].ToString().Trim());
                    if (item != null)
                    {
                        ddlULB.ClearSelection();
                        item.Selected = true;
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
        /// Resets the five count boxes to "0" and hides the data panel and Save button. Save
        /// therefore becomes available only after a Show finds a row.
        /// </summary>
        private void SetZero()
        {
            TimeZoneInfo timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string strCurrYr = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, timeZoneInfo).ToString("dd/MM/yyyy");

            txtTotHousehold.Text = "0";
            txtDtoDcollwsthcmnth.Text = "0";
            txtDtoDcollwsthccuml.Text = "0";
            txtsegwstcollhcmnth.Text = "0";
            txtsegwstcollhccuml.Text = "0";
            disclupfrwstData.Visible = false;
            btnSave.Visible = false;
        }
        /// <summary>
        /// Strips single quotes and surrounding spaces, parses with invariant culture, and returns
        /// the invariant text or the literal NULL. For example, " 1,250.5 " gives "1250.5" and
        /// "abc" gives "NULL". A NULL ward makes "ward_no=NULL" match no rows in SQL.
        /// </summary>
        private static string SqlNumber(string strValue)
        {
            decimal decValue;
            if (decimal.TryParse(strValue.Replace("'", "").Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out decValue))
            {
                return decValue.ToString(CultureInfo.InvariantCulture);
            }
            return "NULL";
        }
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // Signs out of forms authentication, clears the three session keys and abandons
                // the session before returning to login.
                System.Web.Security.FormsAuthentication.SignOut();
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;

                Session.Abandon();
                Response.Redirect("~/Account/Login.aspx", true);
            }
            catch (Exception ex) { clsLogWriter.writeEx(ex, this); }
        }
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext httpContext = HttpContext.Current;
                // Passing false lets the request finish normally instead of ending it at this
                // call.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex) { clsLogWriter.writeEx(ex, this); }
        }
        protected void btnReport_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Reads fixed positions of a dd/MM/yyyy string, so "05/09/2015" becomes "2015/09/05".
        /// Shorter input throws inside Substring, which is logged, and the input is returned
        /// unchanged.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                //convert to yyyy/MM/dd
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
        /// Splits on '/', pads the first two parts to two digits, and keeps the first four
        /// characters of the third so any time part is dropped. It then swaps the first two parts,
        /// so "5/9/2015 10:00" gives "09/05/2015". Fewer than three parts, or a year shorter than
        /// four characters, falls into the catch and returns the input as text.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string new_date_value = strDateTime.ToString();

            try
            {
                string date_val = strDateTime.ToString();
                string[] saperator = date_val.Split('/');

                if (saperator[0].Length == 1)
                {
                    saperator[0] = "0" + saperator[0];//05/09/2015
                }
                if (saperator[1].Length == 1)
                {
                    saperator[1] = "0" + saperator[1];//05/09/2015
                }

                saperator[2] = saperator[2].Substring(0, 4);
                new_date_value = saperator[1] + "/" + saperator[0] + "/" + saperator[2];
                return new_date_value;
            }
            catch (System.Exception ex)
            {
                return new_date_value;
            }
        }

        /// <summary>
        /// Pads the parts the same way as LocalDateTime but puts the year first and keeps the other
        /// two in order. For example, "5/9/2015 10:00" gives "2015-05-09".
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string new_date_value = strDateTime.ToString();

            try
            {
                string date_val = strDateTime.ToString();
                string[] saperator = date_val.Split('/');

                if (saperator[0].Length == 1)
                {
                    saperator[0] = "0" + saperator[0];//05/09/2015
                }
                if (saperator[1].Length == 1)
                {
                    saperator[1] = "0" + saperator[1];//05/09/2015
                }

                saperator[2] = saperator[2].Substring(0, 4);
                new_date_value = saperator[2] + "-" + saperator[0] + "-" + saperator[1];
                return new_date_value;
            }
            catch (System.Exception ex)
            {
                return new_date_value;
            }
        }
        /// <summary>
        /// Builds an UPDATE where each empty box becomes NULL and every other box passes through
        /// SqlNumber, and stamps upd_dt with the current India time. The WHERE clause uses the keys
        /// saved by the last successful Show, not the current selectors, so changing the dropdowns
        /// after Show does not move the update to another row. Without a prior Show, the keys are
        /// empty and the ward is NULL, so no row matches.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dtbl = new DataTable();

                TimeZoneInfo timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                string strCurrYr = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, timeZoneInfo).ToString("yyyy-MM-dd HH:mm:ss");

                String strQurey = ("update scaleup_plan_htohcollection set ward_hh=" + (txtTotHousehold.Text.Equals("") ? "NULL" : SqlNumber(txtTotHousehold.Text))
                                        + ",collwst_hh_covered_month=" + (txtDtoDcollwsthcmnth.Text.Equals("") ? "NULL" : SqlNumber(txtDtoDcollwsthcmnth.Text)) + ",collwst_hh_covered_cum=" + (txtDtoDcollwsthccuml.Text.Equals("") ? "NULL" : SqlNumber(txtDtoDcollwsthccuml.Text))
                                        + ",collwstseg_hh_covered_month=" + (txtsegwstcollhcmnth.Text.Equals("") ? "NULL" : SqlNumber(txtsegwstcollhcmnth.Text))
                                        + ",collwstseg_hh_covered_cum=" + (txtsegwstcollhccuml.Text.Equals("") ? "NULL" : SqlNumber(txtsegwstcollhccuml.Text))
                                        + ",upd_dt='" + strCurrYr + "'"
                                        + " where ulb_code='" + Convert.ToString(ViewState["collShownUlb"]).Trim().Replace("'", "''") + "' and month='"
                                        + Convert.ToString(ViewState["collShownMonth"]).Trim().Replace("'", "''") + "' and year='"
                                        + Convert.ToString(ViewState["collShownYear"]).Trim().Replace("'", "''") + "' and ward_no="
                                        + SqlNumber(Convert.ToString(ViewState["collShownWard"])));
                int intNorm = objDataTransaction.executeNonSelectSQL(strQurey);
                // A positive result is reported as success; anything else shows "Record not
                // saved".
                if (intNorm > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record updated successfully')", true);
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
                // Returning here skips the reset, so the user's entries stay in the boxes after an
                // exception.
                return;
            }
            // Runs after both the success and the zero-result messages, hiding the panel again so
            // the next edit needs a fresh Show.
            LockControls();
            SetZero();
        }
        protected void setCalculation(object sender, EventArgs e)
        { }
        /// <summary>
        /// Queries by the dropdown's body code value, the month and year item text, and the ward
        /// passed through SqlNumber. Only the first returned row is used.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            dtscaleuplanhtohcollecwst = objDataTransaction.SelectDataTable("select * from scaleup_plan_htohcollection where ulb_code='" + ddlULB.SelectedValue.ToString().Trim().Replace("'", "''") + "' and month='"
                + ddlMonth.SelectedItem.ToString().Trim().Replace("'", "''") + "' and year='" + ddlYear.SelectedItem.ToString().Trim().Replace("'", "''") + "' and ward_no=" + SqlNumber(txtWard.Text));
            if (dtscaleuplanhtohcollecwst.Rows.Count > 0)
            {
                // Resetting first means any NULL column shows "0" instead of a value left over
                // from a previous record.
                SetZero();
                if (dtscaleuplanhtohcollecwst.Rows[0]["ward_hh"] != DBNull.Value)
                {
                    txtTotHousehold.Text = dtscaleuplanhtohcollecwst.Rows[0]["ward_hh"].ToString();
                }
                if (dtscaleuplanhtohcollecwst.Rows[0]["collwst_hh_covered_month"] != DBNull.Value)
                {
                    txtDtoDcollwsthcmnth.Text = dtscaleuplanhtohcollecwst.Rows[0]["collwst_hh_covered_month"].ToString();
                }
                if (dtscaleuplanhtohcollecwst.Rows[0]["collwst_hh_covered_cum"] != DBNull.Value)
                {
                    txtDtoDcollwsthccuml.Text = dtscaleuplanhtohcollecwst.Rows[0]["collwst_hh_covered_cum"].ToString();
                }
                if (dtscaleuplanhtohcollecwst.Rows[0]["collwstseg_hh_covered_month"] != DBNull.Value)
                {
                    txtsegwstcollhcmnth.Text = dtscaleuplanhtohcollecwst.Rows[0]["collwstseg_hh_covered_month"].ToString();
                }
                if (dtscaleuplanhtohcollecwst.Rows[0]["collwstseg_hh_covered_cum"] != DBNull.Value)
                {
                    txtsegwstcollhccuml.Text = dtscaleuplanhtohcollecwst.Rows[0]["collwstseg_hh_covered_cum"].ToString();
                }
                // The body, month and year are stored trimmed, and the ward is stored as typed;
                // btnSave_Click applies SqlNumber to it at save time.
                ViewState["collShownUlb"] = ddlULB.SelectedValue.ToString().Trim();
                ViewState["collShownMonth"] = ddlMonth.SelectedItem.ToString().Trim();
                ViewState["collShownYear"] = ddlYear.SelectedItem.ToString().Trim();
                ViewState["collShownWard"] = txtWard.Text;
                disclupfrwstData.Visible = true;
                btnSave.Visible = true;
            }
            else
            {
                // With no match, the panel and Save button are hidden. Any keys from an earlier
                // Show stay in ViewState but cannot be saved against until Show succeeds again.
                SetZero();
            }
        }
    }
}
