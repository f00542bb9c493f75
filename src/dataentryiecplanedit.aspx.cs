/*
 * Code-behind for a page where a signed-in user reopens a saved IEC plan record, edits it and
 * writes the changes back. Page_Load sends anonymous visitors to the login page and opens the
 * database connection; on first load it fills the ULB list, locks it to the user's own ULB and
 * fills two matching lists of that ULB's plan records. Those two lists, one showing the date and
 * one the material, share each record's slno as item value, and each keeps the other on the same
 * record. Show loads the chosen row into the edit fields, and Save updates it by slno, then
 * reloads the lists and clears the form.
 */
using AjaxControlToolkit;
using OfficeOpenXml;
using OfficeOpenXml.Style;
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

namespace sybevan
{
public partial class dataentryiecplanedit : System.Web.UI.Page
{
    public string strGpId; public string strFileNm;
    public string strCurVaccin = ""; public string strCurCode = "";
    private int intFlag = 0;
    public string strChildId; public string strChldCatg;
    public string strCategory; public string strChildNew;
    /// <summary>
    /// One connection helper per page instance; Page_Load must call createDbConnections on it
    /// before any query runs.
    /// </summary>
    private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
    /// <summary>
    /// Holds the row loaded by btnShow_Click; LockControls declares its own local of the same name
    /// and does not touch this field.
    /// </summary>
    private System.Data.DataTable dtiecplan;
   
    protected void Page_Load(object sender, EventArgs e)
    {
         if (Session["name"] == null)
         {
             // Passing true ends the response here, so the Session["name"] reads below only run
             // for a logged-in user.
             Response.Redirect("~/Account/Login.aspx", true);
         }
         objDataTransaction.createDbConnections();
        lblUser.Text = Session["name"].ToString();
       
        if (!IsPostBack)
        {
            HttpContext ct = HttpContext.Current;
            // The rest runs on the first request only; postbacks keep list contents and selections
            // from view state.
            clsContant.intTempSlNo = 1;
            // LoadULB must run before LockControls, which looks up the user's ULB among the items
            // LoadULB adds.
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
    /// Doubles each backslash and each single quote so the value can sit inside a quoted SQL
    /// string; null is returned as null.
    /// </summary>
    private static string EscapeSql(string value)
    {
        if (value == null) { return value; }
        return value.Replace("\\", "\\\\").Replace("'", "''");
    }
    /// <summary>
    /// Builds the extra WHERE filter that ties a record to the user's ULB; it compares the session
    /// name, not the role, with "Administrator", and returns an empty filter only for that name.
    /// </summary>
    private string UlbCondition()
    {
        if (Session["name"].ToString() == "Administrator") { return ""; }
        return " and ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "'";
    }
    private void LoadULB()
    {
        try
        {
            DataTable dsULB = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
            List<ListItem> oList = new List<ListItem>();         
            // The list is replaced only when the master table has rows, so an empty table leaves
            // the existing items in place.
            if (dsULB.Rows.Count > 0)
            {
                ddlULB.Items.Clear();
                for (int i = 0; i < dsULB.Rows.Count; i++)
                {
                    // Each item shows the ULB name and carries the ULB code as its value.
                    oList.Add(new ListItem(dsULB.Rows[i]["ulb_name"].ToString(), dsULB.Rows[i]["ulb_code"].ToString()));
                }
                ddlULB.Items.AddRange(oList.ToArray());
                ddlULB.SelectedIndex = 0;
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
            // An Administrator keeps the ULB list enabled and returns here, before the plan record
            // lists below are filled.
            if (Session["name"].ToString() == "Administrator")
            {
                return;
            }
            else
            {
                // For any other user, the session name is matched against ulb_name.
                DataTable dtULB = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "'");
                if (dtULB.Rows.Count > 0)
                {
                    ListItem item_1 = ddlULB.Items.FindByText(dtULB.Rows[0]["ulb_name"].ToString().Trim());
                    if (item_1 != null)
                    {
                        ddlULB.ClearSelection();
                        item_1.Selected = true;
                    }
                    // The list is disabled only when a matching master row exists; a name with no
                    // row leaves it enabled with the first ULB selected.
                    ddlULB.Enabled = false;
                }
            }
            // Records are filtered by the session name as ULB; distinct on slno, date and material
            // drops rows repeating all three.
            DataTable dtiecplan = objDataTransaction.SelectDataTable("select distinct slno,entrdt,iecmaterials from iec_plan where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "' order by slno");
            if (dtiecplan.Rows.Count > 0)
            {
                List<ListItem> oList = new List<ListItem>();
                List<ListItem> oList1 = new List<ListItem>();
                if (dtiecplan.Rows.Count > 0)
                {
                    ddlDate.Items.Clear();
                    ddlIECMaterialShow.Items.Clear();
                    for (int i = 0; i < dtiecplan.Rows.Count; i++)
                    {
                        // Both lists get items in the same slno order with slno as value, so index
                        // n of each refers to the same record.
                        oList.Add(new ListItem(clsContant.convertDate2(dtiecplan.Rows[i]["entrdt"].ToString()), dtiecplan.Rows[i]["slno"].ToString()));
                        oList1.Add(new ListItem(dtiecplan.Rows[i]["iecmaterials"].ToString(), dtiecplan.Rows[i]["slno"].ToString()));
                    }
                    ddlDate.Items.AddRange(oList.ToArray());
                    ddlIECMaterialShow.Items.AddRange(oList1.ToArray());
                    ddlDate.SelectedIndex = 0;
                    ddlIECMaterialShow.SelectedIndex = 0;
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
        // Today's date is taken in India Standard Time, not the server's zone, and shown as
        // dd/MM/yyyy.
        System.TimeZoneInfo INDIAN_ZONE = System.TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
        String strCurentDate = System.TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy");  
        txtDateof.Text = strCurentDate;
        ddlIECMaterial.SelectedIndex = 0; txtStrategicLoc.Text = ""; txtReqNoIECMt.Text = "";
        txtSizeIECMt.Text = ""; txttotQntyReq.Text = "0";
        // Hiding the edit panel and Save button means a record must be shown again before it can
        // be saved.
        diviecplanData.Visible = false; btnSave.Visible = false;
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
            // Session keys are cleared and the session abandoned before the redirect so no later
            // request reuses this login.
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
            HttpContext ct = HttpContext.Current;
            // Passing false lets the current request finish instead of aborting the thread.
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
            // Fixed positions assume a dd/MM/yyyy input: characters 6-9 become the year, 3-4 stay
            // in the middle and 0-1 go last, giving yyyy/MM/dd; a string that is too short throws,
            // is logged, and is returned unchanged.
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
        string strConvertedDateTime = strDateTime.ToString();
        try
        {
            // Splits on '/', pads the first two parts to two digits and keeps the first four
            // characters of the third, dropping any time part; "3/7/yyyy hh:mm" becomes
            // "07/03/yyyy". Fewer than three parts or a short third part returns the input as it
            // was.
            string[] strArrDataValue = strConvertedDateTime.Split('/');
            if (strArrDataValue[0].Length == 1) { strArrDataValue[0] = "0" + strArrDataValue[0]; }
            if (strArrDataValue[1].Length == 1) { strArrDataValue[1] = "0" + strArrDataValue[1]; }
            strArrDataValue[2] = strArrDataValue[2].Substring(0, 4);
            strConvertedDateTime = strArrDataValue[1] + "/" + strArrDataValue[0] + "/" + strArrDataValue[2];
            return strConvertedDateTime;
        }
        catch (Exception)
        {
            return strConvertedDateTime;
        }
    }
    protected string DatabaseDateTime(object strDateTime)
    {
        string strConvertedDateTime = strDateTime.ToString();
        try
        {
            // Same split and padding as LocalDateTime, but the output order is third-first-second
            // joined by '-': "3/7/yyyy" becomes "yyyy-03-07". Bad input is returned unchanged.
            string[] strArrDataValue = strConvertedDateTime.Split('/');
            if (strArrDataValue[0].Length == 1) { strArrDataValue[0] = "0" + strArrDataValue[0]; }
            if (strArrDataValue[1].Length == 1) { strArrDataValue[1] = "0" + strArrDataValue[1]; }
            strArrDataValue[2] = strArrDataValue[2].Substring(0, 4);
            strConvertedDateTime = strArrDataValue[2] + "-" + strArrDataValue[0] + "-" + strArrDataValue[1];
            return strConvertedDateTime;
        }
        catch (Exception)
        {
            return strConvertedDateTime;
        }
    }   
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // Every text field must be non-blank, and the required count and total quantity must
            // not be "0"; the material list is not checked here.
            if(txtDateof.Text.Trim()==""||txtStrategicLoc.Text.Trim()==""||txtReqNoIECMt.Text.Trim()==""||txtReqNoIECMt.Text.Trim()=="0"||
                txtSizeIECMt.Text.Trim()==""||txttotQntyReq.Text.Trim()==""||txttotQntyReq.Text.Trim()=="0")
            {
                ScriptManager.RegisterClientScriptBlock((Page)this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                return;
            }

            DataTable dt = new DataTable();
            System.TimeZoneInfo INDIAN_ZONE = System.TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            // The update timestamp uses India Standard Time in yyyy-MM-dd HH:mm:ss form so it
            // matches the date shown on the form.
            String strCDT = System.TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");

            // Each value has its single quotes stripped and is then escaped; the record is picked
            // by the slno selected in ddlDate, limited by UlbCondition so a non-admin can only
            // change rows of their own ULB.
            string strSQL = "update iec_plan set " + "entrdt=" + (txtDateof.Text.Equals("") ? "NULL" : "'" + EscapeSql(clsContant.convDate_yyymmdd(txtDateof.Text)) + "'")
                + ",iecmaterials=" + (ddlIECMaterial.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + EscapeSql(ddlIECMaterial.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "'")
                + ",strtloc=" + (txtStrategicLoc.Text.Equals("") ? "NULL" : "'" + EscapeSql(txtStrategicLoc.Text.Replace("'", "").Trim()) + "'")
                + ",reqnoiecmat=" + (txtReqNoIECMt.Text.Equals("") ? "NULL" : "'" + EscapeSql(txtReqNoIECMt.Text.Replace("'", "").Trim()) + "'")
                + ",sizeiecmat=" + (txtSizeIECMt.Text.Equals("") ? "NULL" : "'" + EscapeSql(txtSizeIECMt.Text.Replace("'", "").Trim()) + "'")
                + ",totqntyreq=" + (txttotQntyReq.Text.Equals("") ? "NULL" : "'" + EscapeSql(txttotQntyReq.Text.Replace("'", "").Trim()) + "'") + ",upd_dt='"+strCDT+"' where slno='"+EscapeSql(ddlDate.SelectedValue.ToString().Trim())+"'" + UlbCondition();

            int intResult = objDataTransaction.executeNonSelectSQL(strSQL);
            // A positive count means at least one row matched the slno and ULB filter; zero means
            // nothing was changed.
            if (intResult > 0)
            {
                ScriptManager.RegisterClientScriptBlock((Page)this, this.GetType(), "alertMessage", "alert('Record updated successfully')", true);
            }
            else
            {
                ScriptManager.RegisterClientScriptBlock((Page)this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
            }
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
            ScriptManager.RegisterClientScriptBlock((Page)this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
            // After an exception the lists and form are left as they were, so the user can retry
            // with the same input.
            return;
        }
        // Reloads the record lists so a changed date or material shows up, then clears and hides
        // the form.
        LockControls();
        SetZero();
    }    
    protected void setCalculation(object sender, EventArgs e)
    {
    }
    
    protected void btnShow_Click(object sender, EventArgs e)
    {
        // Looks up the selected record by slno under the same ULB filter used by Save; if no row
        // matches, the form stays as it is.
        dtiecplan = objDataTransaction.SelectDataTable("select * from iec_plan where slno='" + EscapeSql(ddlDate.SelectedValue.ToString().Trim()) + "'" + UlbCondition());        
        if (dtiecplan.Rows.Count > 0)
        {
            // SetZero first clears the fields and hides the panel, so any NULL column below shows
            // as blank rather than a previous record's value.
            SetZero();
            if (dtiecplan.Rows[0]["entrdt"] != System.DBNull.Value)
            {
                txtDateof.Text = clsContant.convertDate2(dtiecplan.Rows[0]["entrdt"].ToString());
            }
            if (dtiecplan.Rows[0]["iecmaterials"] != System.DBNull.Value)
            {
                // Setting Text on the list selects the item whose value equals the stored
                // material.
                ddlIECMaterial.Text = dtiecplan.Rows[0]["iecmaterials"].ToString();
            }
            if (dtiecplan.Rows[0]["strtloc"] != System.DBNull.Value)
            {
                txtStrategicLoc.Text = dtiecplan.Rows[0]["strtloc"].ToString();
            }
            if (dtiecplan.Rows[0]["reqnoiecmat"] != System.DBNull.Value)
            {
                txtReqNoIECMt.Text = dtiecplan.Rows[0]["reqnoiecmat"].ToString();
            }
            if (dtiecplan.Rows[0]["sizeiecmat"] != System.DBNull.Value)
            {
                txtSizeIECMt.Text = dtiecplan.Rows[0]["sizeiecmat"].ToString();
            }
            if (dtiecplan.Rows[0]["totqntyreq"] != System.DBNull.Value)
            {
                txttotQntyReq.Text = dtiecplan.Rows[0]["totqntyreq"].ToString();
            }
            // The panel and Save are shown only after a row has been loaded, so Save always acts
            // on the record just shown.
            diviecplanData.Visible = true; btnSave.Visible = true;
        }
    }   
    protected void ddlIECMaterialShow_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Changing the record hides the form so the fields of the earlier record cannot be saved
        // under the new slno.
        SetZero();
        // Both lists use slno as item value, so copying the value moves ddlDate to the same
        // record, the one Show and Save act on.
        ddlDate.SelectedValue = ddlIECMaterialShow.SelectedValue;
    }
    protected void ddlDate_SelectedIndexChanged(object sender, EventArgs e)
    {
        SetZero();
        // Mirrors the other handler: the material list follows the chosen date's slno, and the
        // form is hidden until Show is pressed again.
        ddlIECMaterialShow.SelectedValue = ddlDate.SelectedValue;
    }
}
}
