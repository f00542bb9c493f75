/*
 * Lets a signed-in user narrow down to one physical-progress record in
 * ancillary_status_physicalwork, edit its progress fields, and save them back with up to three
 * photos. Four cascading drop-down lists (ULB, dumpsite location, name of work, work order) do the
 * narrowing, and each loader ends by calling the next one, so a change at one level rebuilds every
 * level below it. The session's "name" value sets the scope: "Administrator" filters by the chosen
 * ULB, while any other name is used as the ULB name itself, and the ULB list is then locked to it.
 * Show fills the form and reveals the save button. A completed save resets and hides the form
 * again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.Mail;
using System.Security.Cryptography;
using MySql.Data.MySqlClient;

namespace sybevan
{
public partial class ancillaryphysicalstatusedit : System.Web.UI.Page
{
    public string strGpId;
    public string strFileNm;
    public string strCurVaccin = "";
    public string strCurCode = "";
    public string strChildId;
    public string strChldCatg;
    public string strCategory;
    public string strChildNew;
    /// <summary>
    /// Rows loaded by btnShow_Click. The page object is rebuilt on every request, so this is empty
    /// again on the postback that saves.
    /// </summary>
    DataTable dtphysicalprogress;

    private int intFlag = 0;

    /// <summary>
    /// Page_Load opens this helper's connections on every request, before any loader or handler
    /// queries through it.
    /// </summary>
    DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

    /// <summary>
    /// Escapes characters that are special inside MySQL string literals. Every value spliced into
    /// the queries below goes through here and is still wrapped in single quotes by the caller.
    /// </summary>
    private static string EscapeSql(string value)
    {
        return MySqlHelper.EscapeString(value);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Redirect with true ends the request, so the Session["name"].ToString() below is never
        // reached without a login.
        if (Session["name"] == null)
        {
            Response.Redirect("~/Account/Login.aspx", true);
        }

        // Runs on postbacks too, because the change and click handlers query through this object
        // after Page_Load.
        objDataTransaction.createDbConnections();
        lblUser.Text = Session["name"].ToString();
        if (!IsPostBack)
        {
            HttpContext context = HttpContext.Current; //Get HttpContext from current

            // Resets a static counter on clsContant to 1; it is not read anywhere in this page.
            clsContant.intTempSlNo = 1;
            // Order matters: LoadULB must fill ddlULB first, because the administrator queries
            // read its selection. LockControls then re-selects a non-administrator's own ULB and
            // rebuilds the chain, and SetZero clears the edit fields last.
            LoadULB();
            LoadDumpsite();
            LoadNameofthework();
            LoadWorkOrder();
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
            else if (Session["role"].ToString() == "CVCDISTRICT") { }
            // The edit panel and save button stay hidden until btnShow_Click finds a record.
            divConsvData.Visible = false;

            btnSave.Visible = false;
        }
    }

    /// <summary>
    /// Fills ddlULB from ulb_master, sorted by name, with ulb_name as the text and ulb_code as the
    /// value, and selects the first entry. An empty table leaves the list as it was. Errors are
    /// logged and swallowed.
    /// </summary>
    private void LoadULB()
    {
        try
        {
            DataTable dt = objDataTransaction.SelectDataTable(@"select * from ulb_master order by ulb_name");
            List<ListItem> items = new List<ListItem>();
            if (dt.Rows.Count > 0)
            {
                ddlULB.Items.Clear();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    items.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                }
                ddlULB.Items.AddRange(items.ToArray());
                ddlULB.SelectedIndex = 0;
            }
        }
        catch (Exception exception)
        {
            clsLogWriter.writeEx(exception, this);
        }
    }

    

    /// <summary>
    /// Lists each distinct dumpsite location for the current ULB, ordered by its serial. The
    /// display text is the location and the value is its serial. With no rows the list stays empty,
    /// and the downstream loaders then clear their own lists. The call at the end runs even after a
    /// logged error.
    /// </summary>
    private void LoadDumpsite()
    {
        try
        {
            ddlDumpsite.Items.Clear();
            DataTable dt;
            // The session's name, not its role, picks the filter. Only the literal name
            // "Administrator" uses the drop-down; any other name is matched directly against
            // ulb_name.
            if (Session["name"].ToString() == "Administrator")
            {
                dt = objDataTransaction.SelectDataTable(@"select distinct dumpsite_location,dumpsite_location_slno from ancillary_status_physicalwork where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + @"' order by dumpsite_location_slno");
            }
            else
            {
                dt = objDataTransaction.SelectDataTable(@"select distinct dumpsite_location,dumpsite_location_slno from ancillary_status_physicalwork where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + @"' order by dumpsite_location_slno");
            }
            if (dt.Rows.Count > 0)
            {
                List<ListItem> items = new List<ListItem>();
                List<ListItem> items1 = new List<ListItem>();
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        items.Add(new ListItem(dt.Rows[i]["dumpsite_location"].ToString(), dt.Rows[i]["dumpsite_location_slno"].ToString()));
                    }
                    ddlDumpsite.Items.AddRange(items.ToArray());
                    ddlDumpsite.SelectedIndex = 0;
                }
            }
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);

        }
        LoadNameofthework();
    }

     /// <summary>
     /// Pins a non-administrator to the ulb_master row whose ulb_name equals their session name. It
     /// selects that item, disables the list, and reloads the dumpsite, work and work-order lists
     /// to match. If no row matches, the list stays enabled with its current selection. For an
     /// administrator the method returns with the list enabled.
     /// </summary>
     private void LockControls()
    {
        try
            {
                // The list is enabled first on every call, so only the matched-ULB path below
                // leaves it disabled.
                ddlULB.Enabled = true;
                if (Session["name"].ToString() == "Administrator")
                {
                    return;
                }

                DataTable userULB = objDataTransaction.SelectDataTable(@"select * from ulb_master where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "'");
                if (userULB.Rows.Count > 0)
                {
                    ListItem pendingulb = ddlULB.Items.FindByText(userULB.Rows[0]["ulb_name"].ToString().Trim());
                    if (pendingulb != null)
                    {
                        ddlULB.ClearSelection();
                        pendingulb.Selected = true;
                    }
                    ddlULB.Enabled = false;
                    LoadDumpsite();
                    LoadNameofthework();
                    LoadWorkOrder();
                   

                }
            }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);
        }
    }

     

    /// <summary>
    /// Rebuilds the dumpsite list for the newly chosen ULB. The dumpsite list is cleared before the
    /// name check, so for a non-administrator the early return leaves it empty and skips the
    /// name-of-work reload at the end.
    /// </summary>
    protected void ddlULB_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            ddlDumpsite.Items.Clear();
            DataTable dt;

            if (Session["name"].ToString() == "Administrator")
            {
                dt = objDataTransaction.SelectDataTable(@"select distinct dumpsite_location,dumpsite_location_slno from ancillary_status_physicalwork where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + @"' order by dumpsite_location_slno");
            }
            else
            {
                return;
            }
            if (dt.Rows.Count > 0)
            {
                List<ListItem> items = new List<ListItem>();
                List<ListItem> items1 = new List<ListItem>();
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        items.Add(new ListItem(dt.Rows[i]["dumpsite_location"].ToString(), dt.Rows[i]["dumpsite_location_slno"].ToString()));
                    }
                    ddlDumpsite.Items.AddRange(items.ToArray());
                    ddlDumpsite.SelectedIndex = 0;
                }
            }
        }
        catch (Exception exception)
        {
            clsLogWriter.writeEx(exception, this);
        }
        // Runs after both success and a logged error, so the name-of-work and work-order lists
        // always follow the dumpsite list.
        LoadNameofthework();
    }

    /// <summary>
    /// Runs only when a dumpsite is available. It matches rows by ULB name and the dumpsite's
    /// display text, lists distinct names of work sorted by name, and stores each name's serial as
    /// the item value. It always finishes with LoadWorkOrder, which empties its own list when this
    /// one is empty.
    /// </summary>
    private void LoadNameofthework()
    {
        try
        {
            ddlNamoftheWork.Items.Clear();
            if (ddlDumpsite.Items.Count > 0)
            {
                DataTable dt;

                if (Session["name"].ToString() == "Administrator")
                {
                    dt = objDataTransaction.SelectDataTable(@"select distinct nameofthe_work,nameofthe_work_slno from ancillary_status_physicalwork where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + @"' and dumpsite_location='" + EscapeSql(ddlDumpsite.SelectedItem.ToString().Trim()) + @"' order by nameofthe_work");
                }
                else
                {
                    dt = objDataTransaction.SelectDataTable(@"select distinct nameofthe_work,nameofthe_work_slno from ancillary_status_physicalwork where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + @"' and dumpsite_location='" + EscapeSql(ddlDumpsite.SelectedItem.ToString().Trim()) + @"' order by nameofthe_work");
                }

                if (dt.Rows.Count > 0)
                {
                    List<ListItem> items = new List<ListItem>();
                    List<ListItem> items1 = new List<ListItem>();
                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            items.Add(new ListItem(dt.Rows[i]["nameofthe_work"].ToString(), dt.Rows[i]["nameofthe_work_slno"].ToString()));
                        }
                        ddlNamoftheWork.Items.AddRange(items.ToArray());
                        ddlNamoftheWork.SelectedIndex = 0;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);

        }
        LoadWorkOrder();
    }

    protected void ddlDumpsite_SelectedIndexChanged(object sender, EventArgs e)
    {
        LoadNameofthework();
    }

    /// <summary>
    /// Lists work orders for the chosen ULB and dumpsite, ordered by serial. Unlike the upper
    /// levels, the name of work is matched by its serial (SelectedValue), not its text. Rows are
    /// not made distinct, so repeated order numbers appear once per row.
    /// </summary>
    private void LoadWorkOrder()
    {
        try
        {
            ddlWorkOrderNo.Items.Clear();
            if (ddlNamoftheWork.Items.Count > 0)
            {
                DataTable dt;

                if (Session["name"].ToString() == "Administrator")
                {
                    dt = objDataTransaction.SelectDataTable(@"select workorder_no,workorder_no_slno from ancillary_status_physicalwork where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + @"' and dumpsite_location='" + EscapeSql(ddlDumpsite.SelectedItem.ToString().Trim()) + @"' and nameofthe_work_slno='" + EscapeSql(ddlNamoftheWork.SelectedValue.ToString().Trim()) + @"' order by workorder_no_slno");
                }
                else
                {
                    dt = objDataTransaction.SelectDataTable(@"select workorder_no,workorder_no_slno from ancillary_status_physicalwork where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + @"' and dumpsite_location='" + EscapeSql(ddlDumpsite.SelectedItem.ToString().Trim()) + @"' and nameofthe_work_slno='" + EscapeSql(ddlNamoftheWork.SelectedValue.ToString().Trim()) + @"' order by workorder_no_slno");
                }

                if (dt.Rows.Count > 0)
                {
                    List<ListItem> items = new List<ListItem>();
                    List<ListItem> items1 = new List<ListItem>();
                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            items.Add(new ListItem(dt.Rows[i]["workorder_no"].ToString(), dt.Rows[i]["workorder_no_slno"].ToString()));
                        }
                        ddlWorkOrderNo.Items.AddRange(items.ToArray());
                        ddlWorkOrderNo.SelectedIndex = 0;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            clsLogWriter.writeEx(ex, this);

        }
    }

    protected void ddlNamoftheWork_SelectedIndexChanged(object sender, EventArgs e)
    {
        LoadWorkOrder();
    }

    /// <summary>
    /// Returns the edit controls to blank. Progress becomes "0", both drop-downs go back to their
    /// first entry, and the three image URLs are emptied so a previous record's photos no longer
    /// show.
    /// </summary>
    private void SetZero()
    {
        TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
        string dataupdtime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy");
        txtSlno.Text = "";
        ddlWorkStarted.SelectedIndex = 0;
        txtCommencementDate.Text = "";
        txtWorkProgressDate.Text = "";
        txtPerWorkProgress.Text = "0";
        ddlWorkCompltd.SelectedIndex = 0;
        txtTntvTimelineWrkCompltdDt.Text ="";
        txtActualDateWrkCompltdDt.Text = "";
        imgPreWrork.ImageUrl = imgDuringWrork.ImageUrl = imgPostWrork.ImageUrl = "";

        FileUploadPreImage.Dispose();
        FileUploadDuringImage.Dispose();
        FileUploadPostImage.Dispose();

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
            // Session keys are cleared and the session abandoned before the redirect, so the login
            // check in Page_Load fails on the next request.
            Response.Redirect("~/Account/Login.aspx", true);
        }
        catch (Exception exception)
        {
            clsLogWriter.writeEx(exception, this);
        }
    }

    protected void linkPreviousPage_Click(object sender, EventArgs e)
    {
        try
        {
            HttpContext context = HttpContext.Current; //Get HttpContext from current

            // Redirect with false lets the current request finish normally instead of ending it at
            // this call.
            Response.Redirect("~/default.aspx", false);
        }
        catch (Exception exception)
        {
            clsLogWriter.writeEx(exception, this);
        }
    }

    /// <summary>
    /// Reads fixed character positions from a dd/MM/yyyy string and rebuilds it year first. For
    /// example, "31/01/1999" takes the year from index 6, the month from index 3 and the day from
    /// index 0, giving "1999/01/31". An input shorter than 10 characters makes Substring throw,
    /// which is logged, and the input is then returned unchanged.
    /// </summary>
    public string ConvertDateValue_MM_DD_YYYY(string strValue)
    {
        try
        {
            strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
            return strValue;
        }
        catch (Exception exception)
        {
            clsLogWriter.writeEx(exception, this);
            return strValue;
        }
    }

    /// <summary>
    /// Splits on '/', pads the first two parts to two digits, keeps the first four characters of
    /// the third part to drop any time suffix, and swaps the first two parts. For example,
    /// "3/7/1999 10:15:00 AM" becomes "07/03/1999". Too few parts or a short third part returns the
    /// original text. A null argument fails before the try block.
    /// </summary>
    protected string LocalDateTime(object strDateTime)
    {
        string returnValue = strDateTime.ToString();

        try
        {

            string[] dateTime = returnValue.Split('/');

            if (dateTime[0].Length == 1)
            {

                dateTime[0] = "0" + dateTime[0];

            }

            if (dateTime[1].Length == 1)
            {

                dateTime[1] = "0" + dateTime[1];

            }

            dateTime[2] = dateTime[2].Substring(0, 4);

            returnValue = dateTime[1] + "/" + dateTime[0] + "/" + dateTime[2];

            return returnValue;

        }

        catch (Exception)
        {

            return returnValue;
        }

    }

    /// <summary>
    /// Uses the same splitting and padding as LocalDateTime but joins year-first with hyphens in
    /// the order year, first part, second part. For example, "3/7/1999 10:15:00 AM" becomes
    /// "1999-03-07". Malformed input comes back unchanged.
    /// </summary>
    protected string DatabaseDateTime(object strDateTime)
    {
        string returnValue = strDateTime.ToString();

        try
        {

            string[] dateTime = returnValue.Split('/');

            if (dateTime[0].Length == 1)
            {

                dateTime[0] = "0" + dateTime[0];

            }

            if (dateTime[1].Length == 1)
            {

                dateTime[1] = "0" + dateTime[1];

            }

            dateTime[2] = dateTime[2].Substring(0, 4);

            returnValue = dateTime[2] + "-" + dateTime[0] + "-" + dateTime[1];

            return returnValue;

        }

        catch (Exception)
        {

            return returnValue;
        }

    }


    /// <summary>
    /// Validates the three photo sizes and the required fields, then updates the record identified
    /// by the hidden serial box in one statement. When that changes a row, each uploaded photo is
    /// written to ~/uploadfile and its file name stored in its own column. A failing photo is
    /// logged without stopping the others or the success message. The form is reset only when no
    /// exception escapes the outer block.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {

        try
        {
            if (FileUploadPreImage.HasFile)
            {

                int fileSize = FileUploadPreImage.PostedFile.ContentLength;
                // 61440 bytes is 60 × 1024, the 60KB limit named in the message. Any one oversized
                // photo aborts the whole save before the database is touched.
                if (fileSize > 61440)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Pre-work Image File size can not be more than 60KB')", true);
                    return;
                }
            }

            if (FileUploadDuringImage.HasFile)
            {

                int fileSize = FileUploadDuringImage.PostedFile.ContentLength;
                if (fileSize > 61440)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('During-work Image File size can not be more than 60KB')", true);
                    return;
                }
            }

            if (FileUploadPostImage.HasFile)
            {

                int fileSize = FileUploadPostImage.PostedFile.ContentLength;
                if (fileSize > 61440)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Post-work Image File size can not be more than 60KB')", true);
                    return;
                }
            }

            // Progress percentage, progress date and commencement date are required. The
            // completion fields may be left blank.
            if (txtPerWorkProgress.Text.Trim() == "" || txtPerWorkProgress.Text.Trim()=="" || txtWorkProgressDate.Text.Trim() == "" || txtCommencementDate.Text.Trim() == "")
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                return;
            }
      
           

            DataTable dt = new DataTable();
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            // This one India Standard Time timestamp is stored as upd_dt and also becomes the
            // file-name suffix of every photo saved in this request.
            string dataupdtime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");

            string qry;
            // Each blank field is written as NULL, and so is a date box still holding the
            // "dd/mm/yyyy" placeholder. Other dates pass through clsContant.convDate_yyymmdd
            // before quoting. For a non-administrator the WHERE clause also requires ulb_name to
            // equal the session name, so a serial belonging to another ULB updates zero rows and
            // gets "Record not saved".
            qry = @"update ancillary_status_physicalwork set work_started=" + (ddlWorkStarted.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + EscapeSql(ddlWorkStarted.SelectedItem.ToString().Trim().Replace("'", "").Trim())+ "'") +
                @",commencement_dt=" + (txtCommencementDate.Text.Equals("") == true || txtCommencementDate.Text=="dd/mm/yyyy" ? "NULL" : "'" + EscapeSql(clsContant.convDate_yyymmdd(txtCommencementDate.Text)) + "'") +
                @",progress_work_date=" + (txtWorkProgressDate.Text.Equals("") == true || txtWorkProgressDate.Text == "dd/mm/yyyy" ? "NULL" : "'" + EscapeSql(clsContant.convDate_yyymmdd(txtWorkProgressDate.Text)) + "'")  +
                @",progress_work=" + (txtPerWorkProgress.Text.Equals("") ? "NULL" : "'" + EscapeSql(txtPerWorkProgress.Text.Replace("'", "").Trim()) + "'") +
                @",work_completed=" + (ddlWorkCompltd.SelectedItem.ToString().Trim().Equals("") ? "NULL" : "'" + EscapeSql(ddlWorkCompltd.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "'") +
                @",tentdt_workcompl=" + (txtTntvTimelineWrkCompltdDt.Text.Equals("") == true || txtTntvTimelineWrkCompltdDt.Text == "dd/mm/yyyy" ? "NULL" : "'" + EscapeSql(clsContant.convDate_yyymmdd(txtTntvTimelineWrkCompltdDt.Text)) + "'") +
                @",actualdt_workcompl=" + (txtActualDateWrkCompltdDt.Text.Equals("") == true || txtActualDateWrkCompltdDt.Text == "dd/mm/yyyy" ? "NULL" : "'" + EscapeSql(clsContant.convDate_yyymmdd(txtActualDateWrkCompltdDt.Text)) + "'") +
                @",upd_dt='" + dataupdtime +
                @"' where slno='" + EscapeSql(txtSlno.Text.ToString().Trim()) + "'" + (Session["name"].ToString() == "Administrator" ? "" : " and ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "'");

            // The number of affected rows. Photos are stored only when it is positive.
            int i = objDataTransaction.executeNonSelectSQL(qry);

            if (i > 0)
            {
                 string strPhysicalProgress, strDuringProgress;
                 strPhysicalProgress = "";
                 strDuringProgress = "";

                if (FileUploadPreImage.HasFile == true)
                {
                    try
                    {

                        string strFileName;
                        // Makes the timestamp file-name friendly by turning spaces, colons and
                        // hyphens into underscores. For example, "1999-03-07 14:05:09" becomes
                        // "1999_03_07_14_05_09".
                        string filePath = dataupdtime.ToString().Replace(" ", "_");
                        filePath = filePath.Replace(":", "_");
                        filePath = filePath.Replace("-", "_");

                        HttpPostedFile myFile = FileUploadPreImage.PostedFile;

                        int nFileLen = myFile.ContentLength;

                        string name = myFile.FileName;

                        // The name is built from the ULB code, the ULB display name, the photo
                        // kind, the serial and the timestamp. It always ends in ".jpeg", whatever
                        // the uploaded file's own name or type, and the identical string is
                        // rebuilt below for the database.
                        myFile.SaveAs(Server.MapPath("~/uploadfile") + "\\" + ddlULB.SelectedValue.ToString() + "_" + ddlULB.SelectedItem.ToString() + "_preimage_work_" + txtSlno.Text.Trim() + "_" + filePath + ".jpeg");


                        strPhysicalProgress = myFile.FileName.ToString().Trim();

                        strFileName = ddlULB.SelectedValue.ToString()+ "_"+ddlULB.SelectedItem.ToString()+"_preimage_work_"+ txtSlno.Text.Trim() + "_" + filePath + ".jpeg";
                        // This follow-up update filters by serial only; the ULB restriction was
                        // already applied by the main update.
                        qry = @"update ancillary_status_physicalwork set prework_photo='" + EscapeSql(strFileName) + "' where slno='" + EscapeSql(txtSlno.Text.Trim()) + "'";

                        int k = objDataTransaction.executeNonSelectSQL(qry);

                    }
                    catch (Exception ex)
                    {

                        clsLogWriter.writeEx(ex, this);

                    }

                }


                // Same steps as the pre-work photo, with the "_duringimage_work_" tag and the
                // during_photo column.
                if (FileUploadDuringImage.HasFile == true)
                {
                    try
                    {

                        string strFileName;
                        string filePath = dataupdtime.ToString().Replace(" ", "_");
                        filePath = filePath.Replace(":", "_");
                        filePath = filePath.Replace("-", "_");

                        HttpPostedFile myFile = FileUploadDuringImage.PostedFile;

                        int nFileLen = myFile.ContentLength;

                        string name = myFile.FileName;

                        myFile.SaveAs(Server.MapPath("~/uploadfile") + "\\" + ddlULB.SelectedValue.ToString() + "_" + ddlULB.SelectedItem.ToString() + "_duringimage_work_" + txtSlno.Text.Trim() + "_" + filePath + ".jpeg");


                        strDuringProgress = myFile.FileName.ToString().Trim();

                        strFileName = ddlULB.SelectedValue.ToString() + "_" + ddlULB.SelectedItem.ToString() + "_duringimage_work_" + txtSlno.Text.Trim() + "_" + filePath + ".jpeg";
                        qry = @"update ancillary_status_physicalwork set during_photo='" + EscapeSql(strFileName) + "' where slno='" + EscapeSql(txtSlno.Text.Trim()) + "'";

                        int k = objDataTransaction.executeNonSelectSQL(qry);

                    }
                    catch (Exception ex)
                    {

                        clsLogWriter.writeEx(ex, this);

                    }

                }

                // Same steps again for the post-work photo, with the "_postimage_work_" tag and
                // the postwork_photo column.
                if (FileUploadPostImage.HasFile == true)
                {
                    try
                    {

                        string strFileName;
                        string filePath = dataupdtime.ToString().Replace(" ", "_");
                        filePath = filePath.Replace(":", "_");
                        filePath = filePath.Replace("-", "_");

                        HttpPostedFile myFile = FileUploadPostImage.PostedFile;

                        int nFileLen = myFile.ContentLength;

                        string name = myFile.FileName;

                        myFile.SaveAs(Server.MapPath("~/uploadfile") + "\\" + ddlULB.SelectedValue.ToString() + "_" + ddlULB.SelectedItem.ToString() + "_postimage_work_" + txtSlno.Text.Trim() + "_" + filePath + ".jpeg");


                        strDuringProgress = myFile.FileName.ToString().Trim();

                        strFileName = ddlULB.SelectedValue.ToString() + "_" + ddlULB.SelectedItem.ToString() + "_postimage_work_" + txtSlno.Text.Trim() + "_" + filePath + ".jpeg";
                        qry = @"update ancillary_status_physicalwork set postwork_photo='" + EscapeSql(strFileName) + "' where slno='" + EscapeSql(txtSlno.Text.Trim()) + "'";

                        int k = objDataTransaction.executeNonSelectSQL(qry);

                    }
                    catch (Exception ex)
                    {

                        clsLogWriter.writeEx(ex, this);

                    }

                }

                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record updated successfully')", true);
            }
            else
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
            }
            
        }
        catch (Exception exception)
        {
            clsLogWriter.writeEx(exception, this);
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
            return;

        }

        // Reached after both "updated" and "not saved". It re-locks a non-administrator's ULB,
        // rebuilds the lists, clears the form and hides the edit panel until the next Show.
        LockControls();
        SetZero();
        divConsvData.Visible = false;
      
        btnSave.Visible = false;
    }

    /// <summary>
    /// Loads the record for the chosen work order and fills the edit form from it. Rows are matched
    /// by the work-order text alone, not by ULB or dumpsite, and only the first returned row is
    /// used. If nothing matches, the form and its visibility are left unchanged.
    /// </summary>
    protected void btnShow_Click(object sender, EventArgs e)
    {
        // The selection is null when the cascade produced no work orders.
        if (ddlWorkOrderNo.SelectedItem == null)
        {
            return;
        }


        dtphysicalprogress=objDataTransaction.SelectDataTable("select * from ancillary_status_physicalwork where workorder_no='" + EscapeSql(ddlWorkOrderNo.SelectedItem.Text.ToString().Trim()) + "'");

         if(dtphysicalprogress.Rows.Count>0)
         {
              // Cleared first, so any column that is NULL in the database shows the default set by
              // SetZero rather than the previous record's value.
              SetZero();
             if (dtphysicalprogress.Rows[0]["slno"] != DBNull.Value){
                 txtSlno.Text = dtphysicalprogress.Rows[0]["slno"].ToString();
             }
            
             if (dtphysicalprogress.Rows[0]["work_started"] != DBNull.Value){
                 // Setting Text on a drop-down selects the item whose value equals the stored
                 // string.
                 ddlWorkStarted.Text = dtphysicalprogress.Rows[0]["work_started"].ToString();
             }
            

             if (dtphysicalprogress.Rows[0]["commencement_dt"] != DBNull.Value){
                 // Stored dates go through clsContant.convertDate2 for display in the date boxes.
                 txtCommencementDate.Text = clsContant.convertDate2(dtphysicalprogress.Rows[0]["commencement_dt"].ToString());
             }

             if (dtphysicalprogress.Rows[0]["progress_work_date"] != DBNull.Value){
                 txtWorkProgressDate.Text = clsContant.convertDate2((dtphysicalprogress.Rows[0]["progress_work_date"].ToString()));
             }

             if (dtphysicalprogress.Rows[0]["progress_work"] != DBNull.Value){
                 txtPerWorkProgress.Text = dtphysicalprogress.Rows[0]["progress_work"].ToString();
             }

             
             if (dtphysicalprogress.Rows[0]["prework_photo"] != DBNull.Value){
                 // The stored file name is relative to ~/uploadfile, the folder btnSave_Click
                 // writes photos into.
                 imgPreWrork.ImageUrl = "~/uploadfile/" + dtphysicalprogress.Rows[0]["prework_photo"].ToString();
             }
            

             if (dtphysicalprogress.Rows[0]["during_photo"] != DBNull.Value){
                 imgDuringWrork.ImageUrl = "~/uploadfile/" + dtphysicalprogress.Rows[0]["during_photo"].ToString();
             }

             if (dtphysicalprogress.Rows[0]["postwork_photo"] != DBNull.Value){
                 imgPostWrork.ImageUrl = "~/uploadfile/" + dtphysicalprogress.Rows[0]["postwork_photo"].ToString();
             }
             if (dtphysicalprogress.Rows[0]["work_completed"] != DBNull.Value){
                 ddlWorkCompltd.Text = dtphysicalprogress.Rows[0]["work_completed"].ToString();
             }
             if (dtphysicalprogress.Rows[0]["tentdt_workcompl"] != DBNull.Value){
                 txtTntvTimelineWrkCompltdDt.Text = clsContant.convertDate2(dtphysicalprogress.Rows[0]["tentdt_workcompl"].ToString());
             }

             if (dtphysicalprogress.Rows[0]["actualdt_workcompl"] != DBNull.Value){
                 txtActualDateWrkCompltdDt.Text = clsContant.convertDate2(dtphysicalprogress.Rows[0]["actualdt_workcompl"].ToString());
             }
             // Shown only here, which is what makes the save button reachable with txtSlno filled
             // in.
             divConsvData.Visible = true;
             btnSave.Visible = true;
         }


    }
}

}
