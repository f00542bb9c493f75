/*
 * Drives the ancillary pages as a logged-in user and checks both the rendered HTML and the rows
 * written. Tender and WorkOrder insert rows directly, using one random id as dumpsite serial, work
 * serial and name suffix. This lets each test find its own rows in a shared database that is not
 * cleared between tests. Rows must exist before Open, because Open selects the dumpsite by that
 * id. Row reads columns back joined by "|", while Table and Export parse the report's HTML table
 * and its xlsx download.
 */
using System.Net;
using System.Text.RegularExpressions;

// Ancillary works after the tender: work orders, physical status with its photos and the photo
// viewer, RA bills and final bills (entry, edit and report each).
public class AncillaryBillsTests
{
    /// <summary>
    /// The pages' alert texts are compared exactly, so their spelling is kept as the pages emit it.
    /// Ulb is the 10001 user's display name, which is also each report row's first cell.
    /// </summary>
    const string Saved = "alert('Record saved Successfully')", Updated = "alert('Record updated successfully')",
        Mandatory = "alert('Fields are mandetory')", Ulb = "Barasat (10001)";
    /// <summary>
    /// These twelve bytes stand for an uploaded photo, and the served file is compared with them
    /// byte for byte, so uploads must be stored unchanged.
    /// </summary>
    static readonly byte[] Photo = { 0xFF, 0xD8, 0xFF, 0xE0, 0x00, 0x10, 0x4A, 0x46, 0x49, 0x46, 0xFF, 0xD9 };

    // A fresh number for a dumpsite of Barasat with one work on it (its dumpsite and work serial).
    static string NewId() => Random.Shared.NextInt64(100_000_000, 999_999_999).ToString("D10");

    // A tender for that dumpsite and work, as the tender entry page writes it.
    static string Tender()
    {
        string id = NewId();
        // The next slno is the largest numeric slno plus one, left-padded to ten digits. For
        // example, '0000000041' becomes 42 and then '0000000042', and an empty table gives IFNULL
        // 0, so '0000000001'. NewId formats nine random digits as D10, so ids start with a zero.
        Db.Exec("INSERT INTO ancillary_tenders (slno, ulb_code, ulb_name, dumpsite_location_slno, dumpsite_location, nameofthe_work_slno, nameofthe_work, tender_id, tender_nit_no, tender_nit_date, tender_amt) " +
            "SELECT LPAD(IFNULL(MAX(CAST(slno AS UNSIGNED)), 0) + 1, 10, '0'), '10001', @u, @id, CONCAT('Site ', @id), @id, CONCAT('Work ', @id), CONCAT('T-', @id), CONCAT('NIT/', @id), '2024-04-10', 145000 FROM ancillary_tenders",
            ("@u", Ulb), ("@id", id));
        return id;
    }

    // A work order for such a tender, as the work order entry page writes it (no NIT details, no timeline).
    static string WorkOrder()
    {
        string id = NewId();
        // The insert writes no NIT number, NIT date, amount or timeline, which is why the report
        // shows those cells empty. tender_id_slno reuses the same id.
        Db.Exec("INSERT INTO ancillary_workorder (slno, ulb_code, ulb_name, dumpsite_location_slno, dumpsite_location, nameofthe_work_slno, nameofthe_work, tender_id_slno, tender_id, workorder_issued, workorder_no, workorder_dt, workorder_amt) " +
            "SELECT LPAD(IFNULL(MAX(CAST(slno AS UNSIGNED)), 0) + 1, 10, '0'), '10001', @u, @id, CONCAT('Site ', @id), @id, CONCAT('Work ', @id), @id, CONCAT('T-', @id), 'Yes', CONCAT('WO-', @id), '2024-04-15', 140000 FROM ancillary_workorder",
            ("@u", Ulb), ("@id", id));
        return id;
    }

    // Opens a page as the Barasat user, with the dumpsite of that number chosen when given.
    static Browser Open(string page, string id = null, string user = "barasat", string password = "barasat123")
    {
        // Each call logs in afresh, so every opened page starts with its own session.
        var b = Browser.LogIn(user, password);
        b.Get(page);
        // The dumpsite is chosen by a postback, as a user's change would do, so the page fills in
        // what depends on it before Save or Show.
        if (id != null) b.PostBack("ddlDumpsite", ("ddlDumpsite", id));
        return b;
    }

    static Browser Save(string page, string id, params (string, string)[] values)
    {
        // Only the given values are set on top of what the page filled in after the dumpsite was
        // chosen.
        var b = Open(page, id);
        b.Submit("btnSave", values);
        return b;
    }

    /// <summary>
    /// MySQL's CONCAT_WS skips NULL values, which would shift later fields, so callers wrap
    /// nullable columns in IFNULL. Ordering by slno puts the earliest row for the id first. The
    /// physical status test relies on this giving null when no row matches.
    /// </summary>
    static string Row(string table, string columns, string id) =>
        Db.Scalar($"SELECT CONCAT_WS('|',{columns}) FROM {table} WHERE dumpsite_location_slno=@id ORDER BY slno", ("@id", id))?.ToString();

    // The texts of the report table's rows.
    static List<string[]> Table(Browser b) => Regex.Matches(b.Html, @"<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline)
        .Select(r => Regex.Matches(r.Groups[1].Value, @"<td>(.*?)</td>", RegexOptions.Singleline).Select(c => WebUtility.HtmlDecode(c.Groups[1].Value)).ToArray()).ToList();

    // The cells of the exported sheet, row by row, without the empty cells at the end of a row.
    static List<List<string>> Export(Browser b, string file)
    {
        // An image button posts its click point as name.x and name.y, so these two fields with no
        // event target act as a click on the export button.
        b.PostBack("", ("btnExprotExcel.x", "1"), ("btnExprotExcel.y", "1"));
        // The download name is the ULB display name, an underscore, then the report's file name.
        Assert.EndsWith("filename=" + Ulb + "_" + file, b.Response.Content.Headers.GetValues("content-disposition").Single());
        // Under Mono the page sometimes still renders after Response.End: the file is the zip up to its end record.
        var zip = b.Body[..(b.Body.AsSpan().LastIndexOf(new byte[] { 0x50, 0x4B, 5, 6 }) + 22)];
        // For example, ["a","","b","",""] has its last non-empty cell at index 2, so three cells
        // are kept. An all-empty row gives -1 and becomes an empty list.
        return Xlsx.Rows(zip).Select(r => r.Take(r.FindLastIndex(c => c != "") + 1).ToList()).ToList();
    }

    [Fact]
    public void WorkOrderEntryCopiesTheTenderAndTakesOneOrderPerTender()
    {
        string id = Tender();
        var b = Open("ancillaryworkorderentry.aspx", id);
        // The entry page copies the tender's NIT number, shows its date as dd/MM/yyyy and formats
        // its amount with two decimals.
        Assert.Equal(("NIT/" + id, "10/04/2024", "145000.00"), (b.Value("txtTenderNITNo"), b.Value("txtTenderNITDate"), b.Value("txtTenderAmt")));
        // With no date and an amount of 0, the save is refused as mandatory.
        b.Submit("btnSave", ("txtworkorderno", "WO-" + id), ("txtworkorderamt", "0"));
        Assert.Contains(Mandatory, b.Html);
        b.Submit("btnSave", ("txtworkorderno", "WO-" + id), ("txtworkorderdate", "15/04/2024"), ("txtworkorderamt", "140000"), ("txttimelineworkcmpldate", "31/12/2024"));
        Assert.Contains(Saved, b.Html);
        // The saved row carries the tender's fields, and entered dates are stored as yyyy-MM-dd,
        // so 31/12/2024 becomes 2024-12-31.
        Assert.Equal($"T-{id}|NIT/{id}|2024-04-10|145000.00|Yes|WO-{id}|2024-04-15|140000.00|2024-12-31", Row("ancillary_workorder",
            "tender_id,tender_nit_no,tender_nit_date,tender_amt,workorder_issued,workorder_no,workorder_dt,workorder_amt,timeline_workcmpltd", id));

        // A second order for the same tender is refused even with a new order number.
        Assert.Contains("alert('Tender ID already exist')", Save("ancillaryworkorderentry.aspx", id, ("txtworkorderno", "WO2-" + id), ("txtworkorderamt", "1")).Html);
    }

    [Fact]
    public void WorkOrderEditShowsTheOrderAndUpdatesIt()
    {
        // The other order supplies an existing order number to collide with.
        string id = WorkOrder(), other = WorkOrder();
        var b = Open("ancillaryworkorderedit.aspx", id);
        // Until Show runs, the edit fields are not rendered at all.
        Assert.DoesNotContain("txtworkorderamt", b.Html);
        b.Submit("btnShow");
        Assert.Equal(("WO-" + id, "15/04/2024", "140000.00"), (b.Value("txtworkorderno"), b.Value("txtworkorderdate"), b.Value("txtworkorderamt")));
        // An amount of 0 is refused even though the other fields still hold Show's values.
        b.Submit("btnSave", ("txtworkorderamt", "0"));
        Assert.Contains(Mandatory, b.Html);
        // Taking another order's number is refused as a duplicate.
        b.Submit("btnSave", ("txtworkorderno", "WO-" + other), ("txtworkorderamt", "1"));
        Assert.Contains("alert('Work Order No. already exist')", b.Html);
        b.Submit("btnSave", ("txtworkorderno", "WO-" + id), ("txtworkorderamt", "138000.50"), ("txttimelineworkcmpldate", "31/01/2025"));
        Assert.Contains(Updated, b.Html);
        // The date was not posted, so the value Show put in the form is resubmitted and stays
        // 2024-04-15. upd_dt IS NOT NULL yields 1 once the update stamps the row.
        Assert.Equal($"WO-{id}|2024-04-15|138000.50|2025-01-31|1", Row("ancillary_workorder", "workorder_no,workorder_dt,workorder_amt,timeline_workcmpltd,upd_dt IS NOT NULL", id));
    }

    [Fact]
    public void WorkOrderReportListsAndExportsTheOrder()
    {
        string id = WorkOrder();
        var b = Open("ancillaryworkorderreport.aspx");
        b.Submit("btnShow");
        // The three empty cells are the tender NIT fields the order insert leaves out, and the
        // last one is the empty timeline.
        Assert.Contains(new[] { Ulb, "Site " + id, "Work " + id, "T-" + id, "", "", "", "Yes", "WO-" + id, "15/04/2024", "140000.00", "" }, Table(b));
        var rows = Export(b, "Work Order Report.xlsx");
        // The sheet's first row is a title and its second row holds the headers, spelled as the
        // sheet has them.
        Assert.Equal("Work Order", rows[0][0]);
        Assert.Equal(new[] { "ULB", "Dumpsite Location", "Name of the Work", "Tender ID", "Tender NIT No.", "Tender NIT Date", "Tender /amount", "Workorder issued", "Workorder No." }, rows[1].Take(9));
        // The sheet holds the amount as 140000, unlike the page's 140000.00, and Export has
        // trimmed the empty cells at the end of the row.
        Assert.Contains(new List<string> { Ulb, "Site " + id, "Work " + id, "T-" + id, "", "", "", "Yes", "WO-" + id, "15/04/2024", "140000" }, rows);

        // The export's response was the file, not the page, so the page is opened again before the
        // next postback.
        b = Open("ancillaryworkorderreport.aspx");
        b.PostBack("Linkdownload");
        Assert.Contains("filename=WORK ORDER.csv", b.Response.Content.Headers.GetValues("content-disposition").Single());
        // The CSV quotes every field, writes the date month first (04/15/2024, against the page's
        // 15/04/2024) and ends each line with a comma.
        Assert.Contains($"\"{Ulb}\",\"Site {id}\",\"Work {id}\",\"T-{id}\",\"\",\"\",\"\",\"Yes\",\"WO-{id}\",\"04/15/2024\",\"140000.00\",\"\",", b.Html);
    }

    /// <summary>
    /// Each report page is paired with the table it reads from.
    /// </summary>
    [Theory]
    [InlineData("ancillaryworkorderreport.aspx", "ancillary_workorder")]
    [InlineData("ancillaryphysicalstatusreport.aspx", "ancillary_status_physicalwork")]
    [InlineData("ancillaryrabillreport.aspx", "ancillary_status_financial")]
    [InlineData("ancillaryfinalbillreport.aspx", "ancillary_status_financial_finalbill")]
    public void ReportSaysSoWhenTheUlbHasNoRows(string page, string table)
    {
        // Removing ULB 10002's rows leaves the report nothing to list. admin is used because that
        // user gets the ULB choice and the all-ULB check box.
        Db.Exec($"DELETE FROM {table} WHERE ulb_code='10002'");
        var b = Open(page, null, "admin", "admin123");
        Assert.Contains("id=\"chkAllULB\"", b.Html);
        b.Submit("btnShow", ("ddlULB", "10002"));
        // The alert's exact text is expected as the page emits it.
        Assert.Contains("alert('No Recor exist')", b.Html);
    }

    [Fact]
    public void PhysicalStatusEntrySavesThePhotosOncePerWorkOrder()
    {
        string id = WorkOrder();
        var b = Open("ancillaryphysicalstatusentry.aspx", id);
        (string, string)[] values = { ("txtCommencementDate", "01/05/2024"), ("txtWorkProgressDate", "01/06/2024"), ("txtPerWorkProgress", "40"), ("txtTntvTimelineWrkCompltdDt", "30/11/2024") };
        // 61441 is 60 × 1024 + 1, one byte over 60KB, so the pre-work photo is refused.
        b.Upload("btnSave", new[] { ("FileUploadPreImage", "pre.jpg", new byte[61441]) }, values);
        Assert.Contains("alert('Pre-work Image File size can not be more than 60KB')", b.Html);
        // An empty progress date is refused, and the following check confirms that neither refused
        // attempt wrote a row.
        b.Submit("btnSave", ("txtCommencementDate", "01/05/2024"), ("txtWorkProgressDate", ""), ("txtPerWorkProgress", "40"));
        Assert.Contains(Mandatory, b.Html);
        Assert.Null(Row("ancillary_status_physicalwork", "slno", id));

        b.Upload("btnSave", new[] { ("FileUploadPreImage", "pre.jpg", Photo), ("FileUploadPostImage", "post.jpg", Photo) }, values);
        Assert.Contains(Saved, b.Html);
        // IFNULL keeps the empty during_photo in place, so the split fields stay in column order.
        var saved = Row("ancillary_status_physicalwork", "workorder_no,work_started,commencement_dt,progress_work_date,progress_work,IFNULL(during_photo,'-'),work_completed,tentdt_workcompl,prework_photo,postwork_photo", id).Split('|');
        // Work started Yes and work completed No are saved although neither was posted in this
        // test.
        Assert.Equal(new[] { "WO-" + id, "Yes", "2024-05-01", "2024-06-01", "40.00", "-", "No", "2024-11-30" }, saved.Take(8));
        // The stored name is built from the ULB code, its display name, a fixed tag, ten digits,
        // four digits and five two-digit groups. It ends in .jpeg even though the upload was named
        // .jpg.
        Assert.Matches(@"^10001_Barasat \(10001\)_preimage_work_\d{10}_\d{4}(_\d\d){5}\.jpeg$", saved[8]);
        Assert.Contains("_postimage_work_", saved[9]);
        // The name contains spaces and parentheses, so it is escaped before being requested.
        b.Get("uploadfile/" + Uri.EscapeDataString(saved[8]));
        Assert.Equal(Photo, b.Body);

        // A second status for the same work order is refused.
        Assert.Contains("alert('Work Order already exist')", Save("ancillaryphysicalstatusentry.aspx", id, values).Html);
    }

    [Fact]
    public void PhysicalStatusEditShowsTheRecordsPhotosAndReplacesOne()
    {
        string id = WorkOrder(), plain = WorkOrder();
        // This record gets only a pre-work photo, while the plain order gets none.
        Open("ancillaryphysicalstatusentry.aspx", id).Upload("btnSave", new[] { ("FileUploadPreImage", "pre.jpg", Photo) },
            ("txtCommencementDate", "01/05/2024"), ("txtWorkProgressDate", "01/06/2024"), ("txtPerWorkProgress", "40"));
        Save("ancillaryphysicalstatusentry.aspx", plain, ("txtCommencementDate", "01/05/2024"), ("txtWorkProgressDate", "01/06/2024"), ("txtPerWorkProgress", "10"));
        string pre = Db.Scalar("SELECT prework_photo FROM ancillary_status_physicalwork WHERE workorder_no=@o", ("@o", "WO-" + id)).ToString();

        var b = Open("ancillaryphysicalstatusedit.aspx", id);
        b.Submit("btnShow");
        Assert.Equal(("01/05/2024", "01/06/2024", "40.00"), (b.Value("txtCommencementDate"), b.Value("txtWorkProgressDate"), b.Value("txtPerWorkProgress")));
        // The shown image points at the stored name under uploadfile.
        Assert.Contains($"id=\"imgPreWrork\" src=\"uploadfile/{pre}\"", b.Html);
        b.PostBack("ddlDumpsite", ("ddlDumpsite", plain));
        b.Submit("btnShow");
        Assert.Equal("10.00", b.Value("txtPerWorkProgress"));
        // A record with no pre-work photo renders the image with an empty src.
        Assert.Contains("id=\"imgPreWrork\" src=\"\"", b.Html);

        b.Submit("btnSave", ("txtWorkProgressDate", ""));
        Assert.Contains(Mandatory, b.Html);
        // Only the post-work photo is uploaded, and the saved row shows prework_photo still null.
        b.Upload("btnSave", new[] { ("FileUploadPostImage", "post.jpg", Photo) }, ("txtWorkProgressDate", "01/07/2024"), ("txtPerWorkProgress", "55.5"),
            ("ddlWorkCompltd", "Yes"), ("txtActualDateWrkCompltdDt", "15/07/2024"));
        Assert.Contains(Updated, b.Html);
        var saved = Row("ancillary_status_physicalwork", "progress_work_date,progress_work,work_completed,actualdt_workcompl,IFNULL(prework_photo,'-'),postwork_photo", plain).Split('|');
        Assert.Equal(new[] { "2024-07-01", "55.50", "Yes", "2024-07-15", "-" }, saved.Take(5));
        Assert.Matches(@"_postimage_work_\d{10}_[\d_]+\.jpeg$", saved[5]);

        // A ULB without work orders leaves nothing to show, and Show says nothing rather than failing.
        Db.Exec("DELETE FROM ancillary_status_physicalwork WHERE ulb_code='10002'");
        var admin = Open("ancillaryphysicalstatusedit.aspx", null, "admin", "admin123");
        admin.PostBack("ddlULB", ("ddlULB", "10002"));
        admin.Submit("btnShow");
        // A 200 status shows the page rendered instead of failing.
        Assert.Equal(HttpStatusCode.OK, admin.Response.StatusCode);
    }

    [Fact]
    public void PhysicalStatusReportShowsDownloadsAndViewsThePhoto()
    {
        string id = WorkOrder();
        Open("ancillaryphysicalstatusentry.aspx", id).Upload("btnSave", new[] { ("FileUploadPreImage", "pre.jpg", Photo) },
            ("txtCommencementDate", "01/05/2024"), ("txtWorkProgressDate", "01/06/2024"), ("txtPerWorkProgress", "40"), ("txtTntvTimelineWrkCompltdDt", "30/11/2024"));
        var b = Open("ancillaryphysicalstatusreport.aspx");
        b.Submit("btnShow");
        // Ulb contains parentheses, which are escaped so the regex matches them literally and
        // finds this dumpsite's row.
        var row = Regex.Match(b.Html, $"<tr[^>]*><td>{Ulb.Replace("(", "\\(").Replace(")", "\\)")}</td><td>Site {id}</td>.*?</tr>", RegexOptions.Singleline).Value;
        Assert.Contains("<td>WO-" + id + "</td><td>Yes</td><td>01/05/2024</td><td>01/06/2024</td><td>40.00</td>", row);
        // j is the numeric suffix of this row's photo buttons. btnpreq<j> yields the viewer link
        // and btnpre<j> downloads the file.
        string j = Regex.Match(row, @"id=""btnpreq(\d+)""").Groups[1].Value;

        b.PostBack("btnpreq" + j);
        // The viewer URL is taken from the openNewWin script call that the postback writes.
        string viewer = Regex.Match(b.Html, @"openNewWin\('(viewimage\.aspx\?imgfilenm=[^']+)'\)").Groups[1].Value;
        b.PostBack("btnpre" + j);
        Assert.Equal("application/octet-stream", b.Response.Content.Headers.ContentType.MediaType);
        Assert.Equal(Photo, b.Body.Take(Photo.Length)); // Mono may append the page, as for the Excel file
        b.Get(viewer);
        // The src of the viewer's image is fetched to prove it serves the stored bytes.
        b.Get(Regex.Match(b.Html, @"<img id=""imgPhoto"" src=""([^""]+)""").Groups[1].Value);
        Assert.Equal(Photo, b.Body);
        // %2F arrives as "/", so the name is "../Web.config" and the viewer refuses it.
        b.Get("viewimage.aspx?imgfilenm=..%2FWeb.config");
        Assert.Equal("Image not found", b.Text("lblMsg"));

        b = Open("ancillaryphysicalstatusreport.aspx");
        var rows = Export(b, "Physical Progress Report.xlsx");
        Assert.Equal(new[] { "ULB", "Dumpsite", "Name of the Work", "Work Order No.", "Work Started", "Commencement Date" }, rows[1].Take(6));
        // The sheet writes dates month first and the progress as 40.
        Assert.Contains(new List<string> { Ulb, "Site " + id, "Work " + id, "WO-" + id, "Yes", "05/01/2024", "06/01/2024", "40", "No", "11/30/2024" }, rows);
    }

    [Fact]
    public void RaBillEntrySavesEachBillOfAWorkOrderOnce()
    {
        string id = WorkOrder();
        var b = Open("ancillaryrabillentry.aspx", id);
        // An empty memo number is refused.
        b.Submit("btnSave", ("txtRABillMemoNo", ""), ("txtRABillDate", "01/08/2024"), ("txtRABillAmt", "50000"));
        Assert.Contains(Mandatory, b.Html);
        b.Submit("btnSave", ("ddlrabillno", "1"), ("txtRABillMemoNo", "RA/" + id), ("txtRABillDate", "01/08/2024"), ("txtRABillAmt", "50000"));
        Assert.Contains(Saved, b.Html);
        // The bill number comes from the ddlrabillno choice, and the row also carries ULB code
        // 10001.
        Assert.Equal($"10001|WO-{id}|1|RA/{id}|2024-08-01|50000.00", Row("ancillary_status_financial", "ulb_code,workorder_no,rabill_no,rabill_ref_no,rabill_dt,rabill_amt", id));
        // The same work order and bill number are refused even with a different memo.
        b.Submit("btnSave", ("ddlrabillno", "1"), ("txtRABillMemoNo", "RA/x"), ("txtRABillDate", "01/09/2024"), ("txtRABillAmt", "1"));
        Assert.Contains("alert('Workorder and RA Bill already exist')", b.Html);
    }

    [Fact]
    public void RaBillEditShowsTheBillAndUpdatesIt()
    {
        string id = WorkOrder();
        Save("ancillaryrabillentry.aspx", id, ("ddlrabillno", "2"), ("txtRABillMemoNo", "RA/" + id), ("txtRABillDate", "01/08/2024"), ("txtRABillAmt", "50000"));
        var b = Open("ancillaryrabilledit.aspx", id);
        // The edit dropdown lists only the bill numbers this dumpsite has, which here is just 2.
        Assert.Equal("2", b.Options("ddlrabillno").Single().Text);
        b.Submit("btnShow");
        Assert.Equal(("RA/" + id, "01/08/2024", "50000.00"), (b.Value("txtRABillMemoNo"), b.Value("txtRABillDate"), b.Value("txtRABillAmt")));
        b.Submit("btnSave", ("txtRABillAmt", "0"));
        Assert.Contains(Mandatory, b.Html);
        b.Submit("btnSave", ("txtRABillMemoNo", "RA/B" + id), ("txtRABillDate", "02/09/2024"), ("txtRABillAmt", "26000.75"));
        Assert.Contains(Updated, b.Html);
        Assert.Equal($"RA/B{id}|2024-09-02|26000.75|1", Row("ancillary_status_financial", "rabill_ref_no,rabill_dt,rabill_amt,upd_dt IS NOT NULL", id));
    }

    [Fact]
    public void RaBillReportListsBillsWithAndWithoutADate()
    {
        string id = WorkOrder();
        // The date field is posted with the literal hint text. The bill is still saved, and the
        // report shows its date cell empty.
        Save("ancillaryrabillentry.aspx", id, ("ddlrabillno", "1"), ("txtRABillMemoNo", "RA1/" + id), ("txtRABillDate", "dd/mm/yyyy"), ("txtRABillAmt", "25000"));
        Save("ancillaryrabillentry.aspx", id, ("ddlrabillno", "2"), ("txtRABillMemoNo", "RA2/" + id), ("txtRABillDate", "01/09/2024"), ("txtRABillAmt", "30000"));
        var b = Open("ancillaryrabillreport.aspx");
        b.Submit("btnShow");
        string[] start = { Ulb, "Site " + id, "Work " + id, "WO-" + id };
        // xUnit compares the arrays element by element, so the whole row must match.
        Assert.Contains(start.Concat(new[] { "1", "RA1/" + id, "", "25000.00" }).ToArray(), Table(b));
        Assert.Contains(start.Concat(new[] { "2", "RA2/" + id, "01/09/2024", "30000.00" }).ToArray(), Table(b));
        var rows = Export(b, "RA Bill Report.xlsx");
        Assert.Equal(new[] { "ULB", "Dumpsite", "Name of the Work", "Workorder No.", "RA Bill no.", "RA Bill Memo No.", "RA Bill Date", "RA Bill Amount" }, rows[1]);
        Assert.Contains(start.Concat(new[] { "1", "RA1/" + id, "", "25000" }).ToList(), rows);
        // The sheet shows 01/09/2024 as 09/01/2024, month first.
        Assert.Contains(start.Concat(new[] { "2", "RA2/" + id, "09/01/2024", "30000" }).ToList(), rows);
    }

    [Fact]
    public void FinalBillEntryTakesOneBillPerWorkOrderAndMemo()
    {
        string id = WorkOrder(), other = WorkOrder();
        var b = Open("ancillaryfinalbillentry.aspx", id);
        // An empty bill date is refused.
        b.Submit("btnSave", ("txtFinalBillMemoNo", "FB/" + id), ("txtFinalBillDate", ""), ("txtFinalBillAmt", "10000"));
        Assert.Contains(Mandatory, b.Html);
        b.Submit("btnSave", ("txtFinalBillMemoNo", "FB/" + id), ("txtFinalBillDate", "01/12/2024"), ("txtFinalBillAmt", "10000"));
        Assert.Contains(Saved, b.Html);
        Assert.Equal($"WO-{id}|FB/{id}|2024-12-01|10000.00", Row("ancillary_status_financial_finalbill", "workorder_no,finalbill_ref_no,finalbill_dt,finalbill_amt", id));

        // There is one final bill per work order, and a memo number cannot be reused on another
        // work order.
        Assert.Contains("alert('Work Order already exist')", Save("ancillaryfinalbillentry.aspx", id, ("txtFinalBillMemoNo", "FB2/" + id)).Html);
        Assert.Contains("alert('Final Bill already exist')", Save("ancillaryfinalbillentry.aspx", other, ("txtFinalBillMemoNo", "FB/" + id)).Html);
    }

    [Fact]
    public void FinalBillEditShowsTheBillAndUpdatesIt()
    {
        string id = WorkOrder(), other = WorkOrder();
        Save("ancillaryfinalbillentry.aspx", id, ("txtFinalBillMemoNo", "FB/" + id), ("txtFinalBillDate", "01/12/2024"), ("txtFinalBillAmt", "10000"));
        Save("ancillaryfinalbillentry.aspx", other, ("txtFinalBillMemoNo", "FB/" + other), ("txtFinalBillDate", "01/12/2024"), ("txtFinalBillAmt", "20000"));
        var b = Open("ancillaryfinalbilledit.aspx", id);
        // Only this dumpsite's memo is offered, not the other order's.
        Assert.Equal("FB/" + id, b.Options("ddlFinalBillMemoNo").Single().Text);
        b.Submit("btnShow");
        Assert.Equal(("01/12/2024", "10000.00"), (b.Value("txtFinalBillDate"), b.Value("txtFinalBillAmt")));
        // A non-numeric amount is refused as mandatory.
        b.Submit("btnSave", ("txtFinalBillAmt", "abc"));
        Assert.Contains(Mandatory, b.Html);
        b.Submit("btnSave", ("txtFinalBillDate", "02/12/2024"), ("txtFinalBillAmt", "10500.25"));
        Assert.Contains(Updated, b.Html);
        Assert.Equal($"FB/{id}|2024-12-02|10500.25|1", Row("ancillary_status_financial_finalbill", "finalbill_ref_no,finalbill_dt,finalbill_amt,upd_dt IS NOT NULL", id));

        // Another dumpsite picked after Show hides the bill shown, so Save cannot write it into that dumpsite's bill.
        b = Open("ancillaryfinalbilledit.aspx", id);
        b.Submit("btnShow");
        b.PostBack("ddlDumpsite", ("ddlDumpsite", other));
        Assert.DoesNotContain("name=\"btnSave\"", b.Html);
    }

    [Fact]
    public void FinalBillReportListsBillsWithAndWithoutADate()
    {
        string id = WorkOrder(), dated = WorkOrder();
        // As with the RA bill, the hint text as the date still saves the bill with no date.
        Save("ancillaryfinalbillentry.aspx", id, ("txtFinalBillMemoNo", "FB/" + id), ("txtFinalBillDate", "dd/mm/yyyy"), ("txtFinalBillAmt", "10000"));
        Save("ancillaryfinalbillentry.aspx", dated, ("txtFinalBillMemoNo", "FB/" + dated), ("txtFinalBillDate", "01/12/2024"), ("txtFinalBillAmt", "20000"));
        var b = Open("ancillaryfinalbillreport.aspx");
        b.Submit("btnShow");
        Assert.Contains(new[] { Ulb, "Site " + id, "Work " + id, "WO-" + id, "FB/" + id, "", "10000.00" }, Table(b));
        Assert.Contains(new[] { Ulb, "Site " + dated, "Work " + dated, "WO-" + dated, "FB/" + dated, "01/12/2024", "20000.00" }, Table(b));
        var rows = Export(b, "Final Bill Report.xlsx");
        Assert.Equal(new[] { "ULB", "Dumpsite", "Name of the Work", "Workorder No.", "Final Bill Memo No.", "Final Bill Date", "Final Bill Amount" }, rows[1]);
        Assert.Contains(new List<string> { Ulb, "Site " + id, "Work " + id, "WO-" + id, "FB/" + id, "", "10000" }, rows);
        // The sheet shows the 1 December 2024 date as 12/01/2024.
        Assert.Contains(new List<string> { Ulb, "Site " + dated, "Work " + dated, "WO-" + dated, "FB/" + dated, "12/01/2024", "20000" }, rows);
    }
}
