/*
 * Lets a logged-in user pick one row of ancillary_status_financial through cascading drop-downs
 * (ULB, dump site, name of work, work order, RA bill number), view its RA bill memo number, date
 * and amount, and write edited values back. Each loader from name of work downward clears its
 * list, refills it with distinct values filtered by the selections above, and then calls the next
 * loader, so a change high in the chain refreshes every list below it. A session whose name is not
 * "Administrator" is tied to the ULB of the same name: its queries filter on that name and the ULB
 * list is disabled. Show reads the chosen row by slno and keeps that slno in ViewState, and Save
 * updates that row, so Show must run before Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Data;
using MySql.Data.MySqlClient;
using System.Security.Principal;

namespace sybevan
{
public partial class ancillaryrabilledit : System.Web.UI.Page
{
    public string strCurVaccin = "";
    public string strCurCode = "";
    int intFlag = 0;
    /// <summary>
    /// Shared by every query and update on the page; Page_Load opens its connections before any
    /// loader or event handler uses it.
    /// </summary>
    DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Redirect with endResponse true ends the request, so the Session["name"] reads below
        // never run for a logged-out visitor.
        if (Session["name"] == null)
        {
            Response.Redirect("~/Account/Login.aspx", true);
        }
        // Runs on postbacks too, because event handlers run after Page_Load and query through the
        // same object.
        objDataTransaction.createDbConnections();
        lblUser.Text = Session["name"].ToString();
        // Lists are filled only on the first request; on postback they keep their items and
        // selections through view state, and only the event handlers change them.
        if (!IsPostBack)
        {
            HttpContext context = HttpContext.Current;
            clsContant.intTempSlNo = 1;
            // Order matters because each loader reads the selected item of the lists above it.
            // LoadNameofthework and LoadWorkOrder call the loaders below them, so the lower lists
            // are refilled more than once here with the same selections.
            LoadULB();
            LoadDumpsite();
            LoadNameofthework();
            LoadWorkOrder();
            LoadRABillNo();
            // For a non-administrator this selects and locks the session's ULB and reloads the
            // lower lists. For an administrator it only leaves the ULB list enabled.
            LockControls();
            SetZero();

            // The edit panel and Save stay hidden until Show finds a row, which is also when the
            // slno that Save needs is stored.
            divConsvData.Visible = false;
            btnSave.Visible = false;
        }

    }
    public string strGpId;
    public string strFileNm;
    public string strChildId;
    public string strChldCatg;
    public string strCategory;
    public string strChildNew;

    /// <summary>
    /// Fills the ULB list from ulb_master, sorted by name, with ulb_name as text and ulb_code as
    /// value. Later queries use the text, not this value.
    /// </summary>
    private void LoadULB()
    {
        try
        {
            DataTable dtLocation;
            string strSql;
            strSql = "select * from ulb_master order by ulb_name";
            dtLocation = objDataTransaction.SelectDataTable(strSql);

            List<ListItem> listULB = new List<ListItem>();
            if (dtLocation.Rows.Count > 0)
            {
                // Cleared only when rows came back, so an empty table leaves any earlier items in
                // place.
                ddlULB.Items.Clear();
                for (int j = 0; j < dtLocation.Rows.Count; j++)
                {
                    listULB.Add(new ListItem(dtLocation.Rows[j]["ulb_name"].ToString(), dtLocation.Rows[j]["ulb_code"].ToString()));
                }
                ddlULB.Items.AddRange(listULB.ToArray());
                // Selecting the first item gives LoadDumpsite a SelectedItem to read on the first
                // request.
                ddlULB.SelectedIndex = 0;
            }
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
        }
    }

    /// <summary>
    /// An administrator's dump sites come from the ULB selected in the list. Any other user's come
    /// from the ULB whose name equals the session name. Items show dumpsite_location and carry
    /// dumpsite_location_slno, but the lower queries match on the text.
    /// </summary>
    private void LoadDumpsite()
    {
        try
        {
            ddlDumpsite.Items.Clear();
            DataTable dtLocation;
            if (Session["name"].ToString() == "Administrator")
            {
                // With an empty ULB list, SelectedItem is null. The exception is then logged and
                // the dump site list stays empty after the Clear above.
                dtLocation = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_status_financial where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by dumpsite_location_slno");

            }
            else
            {
                dtLocation = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_status_financial where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' order by dumpsite_location_slno");
            }
            if (dtLocation.Rows.Count > 0)
            {
                List<ListItem> listDistrict = new List<ListItem>();
                List<ListItem> listULB = new List<ListItem>();
                if (dtLocation.Rows.Count > 0)
                {
                    for (int j = 0; j < dtLocation.Rows.Count; j++)
                    {
                        listDistrict.Add(new ListItem(dtLocation.Rows[j]["dumpsite_location"].ToString(), dtLocation.Rows[j]["dumpsite_location_slno"].ToString()));
                    }
                    ddlDumpsite.Items.AddRange(listDistrict.ToArray());
                    ddlDumpsite.SelectedIndex = 0;
                }
            }

        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
        }
    }

    /// <summary>
    /// An administrator returns at once with the ULB list enabled. Any other user is looked up in
    /// ulb_master by session name. If the user is found, the matching ULB is selected and locked
    /// and the lower lists are reloaded. If not, nothing else changes.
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
            else
            {
                DataTable dtLocation = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                if (dtLocation.Rows.Count > 0)
                {
                    // Matches on exact item text after trimming the stored name, so a difference
                    // in case or inner spacing leaves li_ULB null.
                    ListItem li_ULB = ddlULB.Items.FindByText(dtLocation.Rows[0]["ulb_name"].ToString().Trim());
                    if (li_ULB != null)
                    {
                        ddlULB.ClearSelection();
                        li_ULB.Selected = true;
                    }
                    // The list is disabled even when no item matched, so the user stays on
                    // whatever ULB was selected before.
                    ddlULB.Enabled = false;
                    LoadDumpsite();
                    LoadNameofthework();
                    LoadWorkOrder();
                    LoadRABillNo();
                }
            }
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
        }
    }

    
    /// <summary>
    /// Only administrators can change the ULB. For any other session the handler returns before
    /// reloading anything, which also skips the LoadNameofthework call after the try block.
    /// </summary>
    protected void ddlULB_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            ddlDumpsite.Items.Clear();
            DataTable dtLocation;
            if (Session["name"].ToString() == "Administrator")
            {
                dtLocation = objDataTransaction.SelectDataTable("select distinct dumpsite_location,dumpsite_location_slno from ancillary_status_financial where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by dumpsite_location_slno");
            }
            else
            {
                return;
            }
            if (dtLocation.Rows.Count > 0)
            {
                List<ListItem> listDistrict = new List<ListItem>();
                List<ListItem> listULB = new List<ListItem>();
                if (dtLocation.Rows.Count > 0)
                {
                    for (int j = 0; j < dtLocation.Rows.Count; j++)
                    {
                        listDistrict.Add(new ListItem(dtLocation.Rows[j]["dumpsite_location"].ToString(), dtLocation.Rows[j]["dumpsite_location_slno"].ToString()));
                    }
                    ddlDumpsite.Items.AddRange(listDistrict.ToArray());
                    ddlDumpsite.SelectedIndex = 0;
                }
            }
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
        }
        // Runs after the dump sites are rebuilt or after a failure has been logged, and cascades
        // on through work orders and RA bills.
        LoadNameofthework();
     
    }

    /// <summary>
    /// Ordered by work name text, with nameofthe_work_slno as each item's value. When the dump site
    /// list is empty, this list stays cleared and LoadWorkOrder still runs, so the lists below it
    /// empty out too.
    /// </summary>
    private void LoadNameofthework()
    {
        try
        {
            ddlNamoftheWork.Items.Clear();
            if (ddlDumpsite.Items.Count > 0)
            {
                DataTable dtLocation;
                if (Session["name"].ToString() == "Administrator")
                {
                    dtLocation = objDataTransaction.SelectDataTable("select distinct nameofthe_work,nameofthe_work_slno from ancillary_status_financial where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' order by nameofthe_work");
                }
                else
                {
                    dtLocation = objDataTransaction.SelectDataTable("select distinct nameofthe_work,nameofthe_work_slno from ancillary_status_financial where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' order by nameofthe_work");
                }
                if (dtLocation.Rows.Count > 0)
                {
                    List<ListItem> listDistrict = new List<ListItem>();
                    List<ListItem> listULB = new List<ListItem>();
                    if (dtLocation.Rows.Count > 0)
                    {
                        for (int j = 0; j < dtLocation.Rows.Count; j++)
                        {
                            listDistrict.Add(new ListItem(dtLocation.Rows[j]["nameofthe_work"].ToString(), dtLocation.Rows[j]["nameofthe_work_slno"].ToString()));
                        }
                        ddlNamoftheWork.Items.AddRange(listDistrict.ToArray());
                        ddlNamoftheWork.SelectedIndex = 0;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
        }
        // Called outside the try so the cascade continues even when this query throws.
        LoadWorkOrder();
    }

    protected void ddlDumpsite_SelectedIndexChanged(object sender, EventArgs e)
    {
        LoadNameofthework();
    }


    /// <summary>
    /// Filters by the name-of-work value (its slno) but by ULB and dump site text. Items show
    /// workorder_no and are ordered by workorder_no_slno.
    /// </summary>
    private void LoadWorkOrder()
    {
        try
        {
            ddlWorkOrderNo.Items.Clear();
            if (ddlNamoftheWork.Items.Count > 0)
            {
                DataTable dtLocation;
                if (Session["name"].ToString() == "Administrator")
                {
                    dtLocation = objDataTransaction.SelectDataTable("select distinct workorder_no,workorder_no_slno from ancillary_status_financial where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno='" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' order by workorder_no_slno");
                }
                else
                {
                    dtLocation = objDataTransaction.SelectDataTable("select distinct workorder_no,workorder_no_slno from ancillary_status_financial where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno='" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' order by workorder_no_slno");
                }
                if (dtLocation.Rows.Count > 0)
                {
                    List<ListItem> listDistrict = new List<ListItem>();
                    List<ListItem> listULB = new List<ListItem>();
                    if (dtLocation.Rows.Count > 0)
                    {
                        for (int j = 0; j < dtLocation.Rows.Count; j++)
                        {
                            listDistrict.Add(new ListItem(dtLocation.Rows[j]["workorder_no"].ToString(), dtLocation.Rows[j]["workorder_no_slno"].ToString()));
                        }
                        ddlWorkOrderNo.Items.AddRange(listDistrict.ToArray());
                        ddlWorkOrderNo.SelectedIndex = 0;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
        }
        // Placed after the try so the RA bill list is refreshed, or emptied, whatever happened
        // above.
        LoadRABillNo();
    }

    protected void ddlNamoftheWork_SelectedIndexChanged(object sender, EventArgs e)
    {
        LoadWorkOrder();
    }

    /// <summary>
    /// Filters by work order text. Each item's value is the row's slno, which Show and Save use to
    /// address a single record. Because distinct covers both columns, the same rabill_no can appear
    /// more than once if several rows share it.
    /// </summary>
    private void LoadRABillNo()
    {
        try
        {
            ddlrabillno.Items.Clear();
            if (ddlWorkOrderNo.Items.Count > 0)
            {
                DataTable dtLocation;
                if (Session["name"].ToString() == "Administrator")
                {
                    dtLocation = objDataTransaction.SelectDataTable("select distinct rabill_no,slno from ancillary_status_financial where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno='" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' and workorder_no='" + MySqlHelper.EscapeString(ddlWorkOrderNo.SelectedItem.Text.Trim()) + "' order by rabill_no");
                }
                else
                {
                    dtLocation = objDataTransaction.SelectDataTable("select distinct rabill_no,slno from ancillary_status_financial where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "' and dumpsite_location='" + MySqlHelper.EscapeString(ddlDumpsite.SelectedItem.ToString().Trim()) + "' and nameofthe_work_slno='" + MySqlHelper.EscapeString(ddlNamoftheWork.SelectedValue.ToString().Trim()) + "' and workorder_no='" + MySqlHelper.EscapeString(ddlWorkOrderNo.SelectedItem.Text.Trim()) + "' order by rabill_no");
                }
                if (dtLocation.Rows.Count > 0)
                {
                    List<ListItem> listDistrict = new List<ListItem>();
                    List<ListItem> listULB = new List<ListItem>();
                    if (dtLocation.Rows.Count > 0)
                    {
                        for (int j = 0; j < dtLocation.Rows.Count; j++)
                        {
                            // Text is rabill_no and value is the row key slno.
                            listDistrict.Add(new ListItem(dtLocation.Rows[j]["rabill_no"].ToString(), dtLocation.Rows[j]["slno"].ToString()));
                        }
                        ddlrabillno.Items.AddRange(listDistrict.ToArray());
                        ddlrabillno.SelectedIndex = 0;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
        }
    }

    protected void ddlWorkOrderNo_SelectedIndexChanged(object sender, EventArgs e)
    {
        LoadRABillNo();
    }


    /// <summary>
    /// Resets the edit fields. The amount "0" counts as missing in btnSave_Click, so the user must
    /// enter a nonzero amount before saving.
    /// </summary>
    private void SetZero()
    {
        TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
        DateTime indianTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE);
        String strDate = indianTime.ToString("dd/MM/yyyy");
        txtRABillMemoNo.Text ="" ;
        txtRABillDate.Text ="";
        txtRABillAmt.Text = "0";
    }

    protected void linkLogout_Click(object sender, EventArgs e)
    {
        try
        {
            // Removes the forms authentication ticket. The session keys are cleared and the
            // session abandoned so that Page_Load's Session["name"] check redirects on any later
            // request.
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
            // endResponse false lets the rest of the page lifecycle finish instead of ending the
            // request here.
            Response.Redirect("~/default.aspx", false);
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
        }
    }

    /// <summary>
    /// Rearranges characters by position: characters 6–9, then 3–4, then 0–1, joined by '/'. Input
    /// shaped dd/MM/yyyy therefore comes back as yyyy/MM/dd. Input shorter than ten characters
    /// throws in Substring, which is logged, and the input is returned unchanged.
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
    /// Splits on '/', pads the first two parts to two digits, keeps only the first four characters
    /// of the third (dropping any time text), and swaps the first two parts. For example, "3/7/"
    /// followed by a year and time becomes "07/03/" plus the year. Fewer than three parts, or a
    /// third part shorter than four characters, returns the input as it was.
    /// </summary>
    protected string LocalDateTime(object strDateTime)
    {
        string strRetValue = strDateTime.ToString();
        try
        {
            string[] dateTokens = strRetValue.Split('/');
            if (dateTokens[0].Length == 1)
            {
                dateTokens[0] = "0" + dateTokens[0];
            }
            if (dateTokens[1].Length == 1)
            {
                dateTokens[1] = "0" + dateTokens[1];
            }
            dateTokens[2] = dateTokens[2].Substring(0, 4);
            strRetValue = dateTokens[1] + "/" + dateTokens[0] + "/" + dateTokens[2];
            return strRetValue;
        }
        catch (Exception)
        {
            return strRetValue;
        }
    }

    /// <summary>
    /// Same padding and trimming as LocalDateTime, but the result is year-first with dashes,
    /// keeping the first two parts in order. For example, "3/7/" plus a year gives the year
    /// followed by "-03-07". Malformed input is returned unchanged.
    /// </summary>
    protected string DatabaseDateTime(object strDateTime)
    {
        string strRetValue = strDateTime.ToString();
        try
        {
            string[] dateTokens = strRetValue.Split('/');
            if (dateTokens[0].Length == 1)
            {
                dateTokens[0] = "0" + dateTokens[0];
            }
            if (dateTokens[1].Length == 1)
            {
                dateTokens[1] = "0" + dateTokens[1];
            }
            dateTokens[2] = dateTokens[2].Substring(0, 4);
            strRetValue = dateTokens[2] + "-" + dateTokens[0] + "-" + dateTokens[1];
            return strRetValue;

        }
        catch (Exception)
        {
            return strRetValue;
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // An amount of "0" is rejected together with blank fields, so SetZero's default cannot
            // be saved.
            if ((txtRABillMemoNo.Text.Trim() == "" || txtRABillDate.Text.Trim() == "" || txtRABillAmt.Text.Trim() == "" || txtRABillAmt.Text.Trim() == "0") )
            {
                ScriptManager.RegisterClientScriptBlock((Page)this, GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                return;
            }
             DataTable dtMemberMST = new DataTable();
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            DateTime indianTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE);
            // upd_dt is stamped in India Standard Time, formatted as a MySQL datetime literal.
            String strDate = indianTime.ToString("yyyy-MM-dd HH:mm:ss");
          
              // Single quotes are stripped from the memo number, which is then escaped. The date
              // is converted unless it equals the "dd/mm/yyyy" placeholder. The amount is parsed
              // with the current culture and written with the invariant culture, so the SQL always
              // gets '.' as its decimal separator. A non-numeric amount throws FormatException and
              // ends in the catch block. The target row is the slno saved by the last Show, not
              // the current drop-down selection.
              string strCommand = "update ancillary_status_financial set rabill_ref_no=" + (txtRABillMemoNo.Text.Equals("") ? "NULL" : "'" + MySqlHelper.EscapeString(txtRABillMemoNo.Text.Replace("'", "").Trim()) + "'") + ",rabill_dt=" + (!txtRABillDate.Text.Equals("") && !txtRABillDate.Text.Equals("dd/mm/yyyy") ? "'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtRABillDate.Text)) + "'" : "NULL") + ",rabill_amt=" + (txtRABillAmt.Text.Equals("") ? "NULL" : Convert.ToDecimal(txtRABillAmt.Text.Replace("'", "").Trim()).ToString(System.Globalization.CultureInfo.InvariantCulture))  + ",upd_dt='" + strDate + "' where slno='" + MySqlHelper.EscapeString(Convert.ToString(ViewState["rabillShownSlno"]).Trim()) + "'";

            int iRetVal = objDataTransaction.executeNonSelectSQL(strCommand);
            // A positive count means at least one row was reported as affected by the update.
            if (iRetVal > 0)
            {
                ScriptManager.RegisterClientScriptBlock((Page)this, GetType(), "alertMessage", "alert('Record updated successfully')", true);
            }
            else
            {
                ScriptManager.RegisterClientScriptBlock((Page)this, GetType(), "alertMessage", "alert('Record not saved')", true);
            }
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
            // The early return skips the reset below, so the panel and the typed values stay on
            // screen for another try.
            ScriptManager.RegisterClientScriptBlock((Page)this, GetType(), "alertMessage", "alert('Record not saved')", true);
            return;
        }
        // Reached after both the success and the not-saved alerts. It relocks the ULB for
        // non-administrators, clears the fields and hides the panel, so another Show is needed
        // before the next save.
        LockControls();
        SetZero();
        divConsvData.Visible = false;
        btnSave.Visible = false;

    }

    /// <summary>
    /// Holds the row for this request only; it is not kept across postbacks, which is why Show
    /// stores the slno in ViewState.
    /// </summary>
    DataTable dtrabill;
    /// <summary>
    /// Loads the row whose slno is the selected RA bill's value. When no row matches, the panel and
    /// fields keep their previous state.
    /// </summary>
    protected void btnShow_Click(object sender, EventArgs e)
    {
        dtrabill = objDataTransaction.SelectDataTable("select * from ancillary_status_financial where slno='" + MySqlHelper.EscapeString(ddlrabillno.SelectedValue.ToString().Trim()) + "'");
        if (dtrabill.Rows.Count > 0)
        {
            // Fields are reset first so that a NULL column shows the default instead of a value
            // left over from an earlier Show.
            SetZero();
            if (!(dtrabill.Rows[0]["rabill_ref_no"] == DBNull.Value))
            {
                txtRABillMemoNo.Text = dtrabill.Rows[0]["rabill_ref_no"].ToString();
            }
            if (!(dtrabill.Rows[0]["rabill_dt"] == DBNull.Value))
            {
                // The stored date is reformatted by clsContant.convertDate2 before it is shown in
                // the text box.
                txtRABillDate.Text = clsContant.convertDate2(dtrabill.Rows[0]["rabill_dt"].ToString());
            }
            if (!(dtrabill.Rows[0]["rabill_amt"] == DBNull.Value))
            {
                txtRABillAmt.Text = dtrabill.Rows[0]["rabill_amt"].ToString();
            }
            // Pins the record to edit, so changing the drop-downs after Show does not change which
            // row Save updates.
            ViewState["rabillShownSlno"] = ddlrabillno.SelectedValue.ToString().Trim();
            divConsvData.Visible = true;
            btnSave.Visible = true;
        }
    }
}
}
