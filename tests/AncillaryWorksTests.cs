/*
 * Drives the ancillary-works pages end to end through a logged-in Browser and checks both the
 * alerts the pages raise and the rows they leave in the database. The records form a chain of
 * dumpsite, work detail, AA&FS memo and tender, and each later row carries the slno and name of
 * the earlier ones. The Add helpers insert that chain directly, so each test starts at the page it
 * is about. Names come from Unique, so tests that share one database do not collide and lookups by
 * name find a single row. Report tests read the screen table with ReportRow and the two downloads
 * with Export.
 */
using System.Text.RegularExpressions;

// Ancillary works: dumpsites, work details, AA&FS and tenders (entry, edit and report of each).
public class AncillaryWorksTests
{
    /// <summary>
    /// The ULB name as the Barasat login sees it; Add writes it into every inserted row, and every
    /// expected report row starts with it.
    /// </summary>
    const string Ulb = "Barasat (10001)";

    /// <summary>
    /// Appends a space and the first 8 hex digits of a new GUID, so repeated runs make names that
    /// the duplicate checks and the Single lookups treat as new.
    /// </summary>
    static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// Text inside the first alert('...') call in the page; when the page has no alert the failed
    /// match yields an empty string, so an assert shows the missing message rather than throwing.
    /// </summary>
    static string Alert(Browser b) => Regex.Match(b.Html, @"alert\('([^']*)'\)").Groups[1].Value;

    // The cells of the report table's row that holds the key.
    static List<string> ReportRow(Browser b, string key)
    {
        var table = Regex.Match(b.Html, "<table id=\"tableReport\".*?</table>", RegexOptions.Singleline).Value;
        // Single throws unless exactly one row contains the key, which is why the keys are Unique
        // values; the header row is passed over because it never holds the key.
        var row = Regex.Matches(table, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline).Select(m => m.Groups[1].Value).Single(r => r.Contains(key));
        // Cells are HTML-decoded so entities such as &amp; compare as plain text; any tags inside
        // a cell stay in its text.
        return Regex.Matches(row, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline).Select(m => System.Net.WebUtility.HtmlDecode(m.Groups[1].Value)).ToList();
    }

    // Exports the report page to Excel and to CSV; returns the Excel rows and the CSV text.
    static (List<List<string>> Excel, string Csv) Export(Browser b)
    {
        // The report page is saved before the Excel postback and put back after it, so the CSV
        // link is posted from the report form and not from the Excel reply.
        string page = b.Html;
        // Posting .x and .y coordinates is how an image button reports its click; the reply body
        // is then read as a workbook into rows of cell text.
        b.PostBack("", ("btnExprotExcel.x", "1"), ("btnExprotExcel.y", "1"));
        var rows = Xlsx.Rows(b.Body);
        b.Html = page;
        b.PostBack("Linkdownload");
        return (rows, b.Html);
    }

    // A row of the given table for the ULB, as an earlier page would have saved it; returns its slno.
    static string Add(string table, string columns, string values, params (string, object)[] args)
    {
        // The new slno is one above the highest numeric slno, left-padded with zeros to ten
        // characters: with 0000000041 the highest, the next is 0000000042, and on an empty table
        // IFNULL turns the NULL maximum into 0, giving 0000000001.
        string slno = Db.Scalar($"SELECT LPAD(IFNULL(MAX(CAST(slno AS UNSIGNED)), 0) + 1, 10, '0') FROM {table}").ToString();
        // columns and values are placed straight into the SQL text, so values must be SQL literals
        // or @names bound through args; every row gets ULB code 10001, the Ulb name and the
        // current time as ins_dt.
        Db.Exec($"INSERT INTO {table} (slno, ulb_code, ulb_name, {columns}, ins_dt) VALUES ('{slno}', '10001', '{Ulb}', {values}, NOW())", args);
        // Returned so the caller can link later rows to this one or select it in a dropdown by
        // value.
        return slno;
    }

    /// <summary>
    /// A work under the given dumpsite in category 1 with two types, stored as caret lists with a
    /// trailing caret, the same shape the entry page saves; the amount 150000 and meeting number
    /// SHPC/1 are what the edit and report tests expect back.
    /// </summary>
    static string AddWork(string siteSlno, string site, string work) => Add("ancillary_workdetails",
        "dumpsite_location_slno, dumpsite_location, category_work_id, category_work, work_type_id, work_type, nameofthe_work, vetted_amt, shpc_approval_mmetingno, shpc_approval_mmetingdt, impl_agency",
        "@d, @s, 1, 'Ancillary Work', '2^4^', 'Approach Road^Drainage^', @w, 150000, 'SHPC/1', '2024-04-01', 'MED'", ("@d", siteSlno), ("@s", site), ("@w", work));

    /// <summary>
    /// An issued AA&amp;FS memo for the work with estimate 150000 and amount 145000; the memo text
    /// goes into aafs_no, which the duplicate and report checks look up.
    /// </summary>
    static string AddAafs(string siteSlno, string site, string workSlno, string work, string memo) => Add("ancillary_aafs",
        "dumpsite_location_slno, dumpsite_location, nameofthe_work_slno, nameofthe_work, estmt_vetted_amt, aafs_issued, aafs_no, aafs_dt, aafs_amt",
        "@d, @s, @n, @w, 150000, 'Yes', @m, '2024-04-15', 145000", ("@d", siteSlno), ("@s", site), ("@n", workSlno), ("@w", work), ("@m", memo));

    /// <summary>
    /// A tender tied to the site, work and memo by their slnos, with call 1 and three bidders; the
    /// NIT number is built in SQL as NIT/ followed by the tender id, which the edit and report
    /// tests rebuild as "NIT/" + tender.
    /// </summary>
    static string AddTender(string siteSlno, string site, string workSlno, string work, string aafsSlno, string memo, string tender) => Add("ancillary_tenders",
        "dumpsite_location_slno, dumpsite_location, nameofthe_work_slno, nameofthe_work, vetted_amt, aafs_no_slno, aafs_no, aafs_amt, aafs_dt, tender_invtd, tender_amt, tender_call, tender_id, tender_nit_no, tender_nit_date, no_bidders_partcptd, tender_finlzd, l1bidder_nm",
        "@d, @s, @n, @w, 150000, @a, @m, 145000, '2024-04-15', 'Yes', 140000, 1, @t, CONCAT('NIT/', @t), '2024-05-02', 3, 'Yes', 'Roy Builders'",
        ("@d", siteSlno), ("@s", site), ("@n", workSlno), ("@w", work), ("@a", aafsSlno), ("@m", memo), ("@t", tender));

    /// <summary>
    /// A dumpsite with 3 wards, the ward count that the edit and report tests read back.
    /// </summary>
    static string AddDumpsite(string site) => Add("ancillary_dumpsitemaster", "total_ward, dumpsite_location", "3, @s", ("@s", site));

    [Fact]
    public void DumpsiteEntrySavesTheSiteAndRefusesRepeatsAndBlanks()
    {
        string site = Unique("Dumpsite");
        var b = Browser.LogIn("barasat", "barasat123");
        b.Get("ancillarydumpsiteentry.aspx");
        // A ULB user finds its own ULB already selected on the entry page.
        Assert.Equal("10001", b.Value("ddlULB"));

        b.Submit("btnSave", ("txtWard", "5"), ("txtDumpsiteLocation", site));
        Assert.Equal("Record saved Successfully", Alert(b));
        // CONCAT_WS joins the columns with | so a single scalar checks them all at once.
        Assert.Equal("10001|Barasat (10001)|5", Db.Scalar("SELECT CONCAT_WS('|', ulb_code, ulb_name, total_ward) FROM ancillary_dumpsitemaster WHERE dumpsite_location=@s", ("@s", site)));

        // The same location with a different ward count is still refused, so the duplicate check
        // is on the location name.
        b.Submit("btnSave", ("txtWard", "6"), ("txtDumpsiteLocation", site));
        Assert.Equal("Dumpsite already exist", Alert(b));
        // A blank location is caught as a missing field.
        b.Submit("btnSave", ("txtWard", "6"), ("txtDumpsiteLocation", ""));
        Assert.Equal("Fields are mandetory", Alert(b));
        // The new site must appear by its location text in the edit page's dropdown.
        b.Get("ancillarydumpsiteedit.aspx");
        Assert.Contains(b.Options("ddlDumpsiteLocation"), o => o.Text == site);
    }

    [Fact]
    public void DumpsiteEditShowsTheSiteAndSavesTheChanges()
    {
        string site = Unique("Dumpsite"), other = Unique("Dumpsite"), renamed = Unique("Dumpsite");
        // The other site exists first so that renaming to its location below hits the duplicate
        // check.
        AddDumpsite(other);
        string slno = AddDumpsite(site);
        var b = Browser.LogIn("barasat", "barasat123");
        b.Get("ancillarydumpsiteedit.aspx");
        // Before Show the detail fields are not rendered at all.
        Assert.DoesNotContain("txtWard", b.Html);

        // The dropdown value posted is the slno that Add returned.
        b.Submit("btnShow", ("ddlDumpsiteLocation", slno));
        Assert.Equal("3", b.Value("txtWard"));
        Assert.Equal(site, b.Value("txtDumpsiteLocation"));
        // Renaming to another site's location is refused.
        b.Submit("btnSave", ("txtDumpsiteLocation", other));
        Assert.Equal("Dumpsite Location already exist", Alert(b));
        b.Submit("btnSave", ("txtDumpsiteLocation", ""));
        Assert.Equal("Fields are mandetory", Alert(b));
        b.Submit("btnSave", ("txtWard", "7"), ("txtDumpsiteLocation", renamed));
        Assert.Equal("Record updated successfully", Alert(b));
        // Add leaves upd_dt unset, so a set upd_dt together with the new values shows the save
        // went through the update.
        Assert.Equal("7|" + renamed, Db.Scalar("SELECT CONCAT_WS('|', total_ward, dumpsite_location) FROM ancillary_dumpsitemaster WHERE slno=@n AND upd_dt IS NOT NULL", ("@n", slno)));

        // The list shows the new name, so the renamed site is not a duplicate of itself on the next save.
        b.Submit("btnShow", ("ddlDumpsiteLocation", slno));
        b.Submit("btnSave", ("txtWard", "8"));
        Assert.Equal("Record updated successfully", Alert(b));
    }

    [Fact]
    public void DumpsiteReportListsTheSitesOnScreenInExcelAndCsv()
    {
        string site = Unique("Dumpsite");
        AddDumpsite(site);
        var b = Browser.LogIn("barasat", "barasat123");
        b.Get("ancillarydumpsitereport.aspx");
        // A ULB user gets no all-ULB checkbox on the report page.
        Assert.DoesNotContain("chkAllULB", b.Html);
        b.Submit("btnShow");
        // Screen cells are the ULB, the ward count and the location.
        Assert.Equal(new[] { Ulb, "3", site }, ReportRow(b, site));

        var (excel, csv) = Export(b);
        // Row 0 of the sheet is the title and row 1 the headers; data rows follow.
        Assert.Equal("Ancillary Work/Composit Unit - Dumpsite", excel[0][0]);
        Assert.Equal(new[] { "ULB", "Ward No.", "Dumpsite Location" }, excel[1]);
        Assert.Contains(new List<string> { Ulb, "3", site }, excel);
        // The CSV writes the location inside double quotes.
        Assert.Contains($"\"{site}\"", csv);

        // A row for another ULB, with its own slno, must stay out of the admin's export when ULB
        // 10001 is chosen.
        Db.Exec("INSERT INTO ancillary_dumpsitemaster (slno, ulb_code, ulb_name, total_ward, dumpsite_location) VALUES ('K000000001', '10002', 'Kalyani (10002)', 2, 'Kalyani site')");
        var admin = Browser.LogIn("admin", "admin123");
        admin.Get("ancillarydumpsitereport.aspx");
        admin.Submit("btnShow", ("ddlULB", "10001"));
        Assert.DoesNotContain(new List<string> { "Kalyani (10002)", "2", "Kalyani site" }, Export(admin).Excel);

        // With that ULB's rows removed, choosing it gives the no-record alert.
        Db.Exec("DELETE FROM ancillary_dumpsitemaster WHERE ulb_code='10002'");
        admin.Get("ancillarydumpsitereport.aspx");
        admin.Submit("btnShow", ("ddlULB", "10002"));
        Assert.Equal("No Recor exist", Alert(admin));
    }

    // The labels of a CheckBoxList's items.
    static List<string> Boxes(Browser b, string id) =>
        Regex.Matches(b.Html, $"<label for=\"{id}_\\d+\">([^<]*)</label>").Select(m => m.Groups[1].Value).ToList();

    [Fact]
    public void WorkDetailsEntrySavesTheWorkWithItsCategoryAndTypes()
    {
        string site = Unique("Dumpsite"), work = Unique("Work");
        string siteSlno = AddDumpsite(site);
        var b = Browser.LogIn("barasat", "barasat123");
        b.Get("ancillaryworkdetailsentry.aspx");
        // The page opens on category 1, and these are the labels of its type boxes.
        Assert.Equal(new[] { "Approach Road", "Boundary Wall", "Drainage", "Weighbridge" }, Boxes(b, "chktype"));
        // Changing the category posts back and reloads the type list.
        b.PostBack("ddlCategory", ("ddlCategory", "2"));
        Assert.Equal(new[] { "Biogas Plant", "Compost Plant", "Material Recovery Facility" }, Boxes(b, "chktype"));

        // chktype$0 and chktype$1 tick the first two boxes of category 2's list; the date is typed
        // day first.
        var form = new[] { ("ddlDumpsite", siteSlno), ("chktype$0", "Biogas Plant"), ("chktype$1", "Compost Plant"), ("txtNameofthework", work),
            ("txtVettedAmt", "150000"), ("txtshpcapprvmeetingno", "SHPC/7"), ("txtshpcapprvmeetingdt", "01/04/2024"), ("ddlImplAgency", "MED") };
        b.Submit("btnSave", form);
        Assert.Equal("Record saved Successfully", Alert(b));
        // The ticked items are saved as caret lists of ids and of names, each item followed by a
        // caret, and the day-first date comes back year first.
        Assert.Equal($"{siteSlno}|{site}|2|Composit Unit|7^5^|Biogas Plant^Compost Plant^|150000.00|SHPC/7|2024-04-01|MED",
            Db.Scalar("SELECT CONCAT_WS('|', dumpsite_location_slno, dumpsite_location, category_work_id, category_work, work_type_id, work_type, vetted_amt, shpc_approval_mmetingno, shpc_approval_mmetingdt, impl_agency) FROM ancillary_workdetails WHERE nameofthe_work=@w", ("@w", work)));
        // After a save the form returns to category 1 and its types.
        Assert.Equal("1", b.Value("ddlCategory"));
        Assert.Equal(new[] { "Approach Road", "Boundary Wall", "Drainage", "Weighbridge" }, Boxes(b, "chktype"));

        // Posting the same form again hits the duplicate-name check.
        b.Submit("btnSave", form);
        Assert.Equal("Work already exist", Alert(b));
        // A zero vetted amount counts as missing, like a blank field.
        b.Submit("btnSave", ("txtNameofthework", Unique("Work")), ("txtVettedAmt", "0"));
        Assert.Equal("Fields are mandetory", Alert(b));
        b.Get("ancillaryworkdetailsedit.aspx");
        Assert.Contains(b.Options("ddlDumpsite"), o => o.Text == site);
    }

    [Fact]
    public void WorkDetailsEditShowsTheWorkAndSavesTheChanges()
    {
        string site = Unique("Dumpsite"), work = Unique("Work"), other = Unique("Work");
        string siteSlno = AddDumpsite(site), slno = AddWork(siteSlno, site, work);
        // A second work under the same site gives the dropdown two entries and a name to collide
        // with.
        AddWork(siteSlno, site, other);
        var b = Browser.LogIn("barasat", "barasat123");
        b.Get("ancillaryworkdetailsedit.aspx");
        // Choosing the dumpsite posts back and lists its works sorted by name.
        b.PostBack("ddlDumpsite", ("ddlDumpsite", siteSlno));
        Assert.Equal(new[] { work, other }.OrderBy(w => w), b.Options("ddlNamoftheWork").Select(o => o.Text));
        b.Submit("btnShow", ("ddlNamoftheWork", slno));
        // Show loads the row: the amount with two decimals, the date day first, and the boxes for
        // the stored types ticked at positions 0 and 2 of category 1's list.
        Assert.Equal(("1", work, "150000.00", "SHPC/1", "01/04/2024", "MED", "Approach Road", "Drainage"),
            (b.Value("ddlCategory"), b.Value("txtNameofthework"), b.Value("txtVettedAmt"), b.Value("txtshpcapprvmeetingno"), b.Value("txtshpcapprvmeetingdt"), b.Value("ddlImplAgency"), b.Value("chktype$0"), b.Value("chktype$2")));

        // Taking another work's name under the same site is refused.
        b.Submit("btnSave", ("txtNameofthework", other));
        Assert.Equal("Work already exist", Alert(b));
        // Switching to category 2 reloads the types, and the save stores only the box ticked in
        // that list.
        b.PostBack("ddlCategory", ("ddlCategory", "2"));
        b.Submit("btnSave", ("txtNameofthework", work), ("chktype$1", "Compost Plant"), ("txtVettedAmt", "175000"), ("ddlImplAgency", "KMDA"));
        Assert.Equal("Record updated successfully", Alert(b));
        // The meeting date is not posted here and keeps its stored value.
        Assert.Equal("2|Composit Unit|5^|Compost Plant^|175000.00|2024-04-01|KMDA", Db.Scalar("SELECT CONCAT_WS('|', category_work_id, category_work, work_type_id, work_type, vetted_amt, shpc_approval_mmetingdt, impl_agency) FROM ancillary_workdetails WHERE slno=@n", ("@n", slno)));

        // Once an AA&FS memo refers to the work, even an unchanged save of the work is refused.
        AddAafs(siteSlno, site, slno, work, Unique("AAFS"));
        b.PostBack("ddlDumpsite", ("ddlDumpsite", siteSlno));
        b.Submit("btnShow", ("ddlNamoftheWork", slno));
        b.Submit("btnSave");
        Assert.Equal("Work already exist in AA&FS", Alert(b));
    }

    [Fact]
    public void WorkDetailsReportListsTheWorksOnScreenInExcelAndCsv()
    {
        string site = Unique("Dumpsite"), work = Unique("Work");
        AddWork(AddDumpsite(site), site, work);
        var b = Browser.LogIn("barasat", "barasat123");
        b.Get("ancillaryworkdetailsreport.aspx");
        b.Submit("btnShow");
        // On screen the types are comma-joined with a trailing comma, the amount keeps two
        // decimals and the date is month first.
        Assert.Equal(new[] { Ulb, site, "Ancillary Work", "Approach Road,Drainage,", work, "150000.00", "SHPC/1", "04/01/2024", "MED" }, ReportRow(b, work));

        var (excel, csv) = Export(b);
        Assert.Equal("Ancillary Work/Composit Unit - Work Details Report", excel[0][0]);
        Assert.Equal("SHPC Approval Meeting Date", excel[1][7]);
        // The Excel row differs: no trailing comma, no decimals and a day-first date.
        Assert.Contains(new List<string> { Ulb, site, "Ancillary Work", "Approach Road,Drainage", work, "150000", "SHPC/1", "01/04/2024", "MED" }, excel);
        Assert.Contains($"\"{work}\"", csv);
        // A work saved without meeting number keeps its later values under their own headers.
        Db.Exec("UPDATE ancillary_workdetails SET shpc_approval_mmetingno=NULL WHERE nameofthe_work=@w", ("@w", work));
        b.Get("ancillaryworkdetailsreport.aspx");
        // With the meeting number null its cell is empty, and Skip(6) shows the date and agency
        // still in columns 7 and 8, under their headers.
        Assert.Equal(new[] { "", "01/04/2024", "MED" }, Export(b).Excel.Single(r => r.Contains(work)).Skip(6));
    }

    [Fact]
    public void AafsEntrySavesTheMemoForTheWork()
    {
        string site = Unique("Dumpsite"), work = Unique("Work"), memo = Unique("AAFS");
        string siteSlno = AddDumpsite(site), workSlno = AddWork(siteSlno, site, work);
        var b = Browser.LogIn("barasat", "barasat123");
        b.Get("ancillaryaafsentry.aspx");
        b.PostBack("ddlDumpsite", ("ddlDumpsite", siteSlno));
        // Choosing the dumpsite selects its only work and shows that work's vetted amount.
        Assert.Equal((workSlno, "150000.00"), (b.Value("ddlNamoftheWork"), b.Value("txtVettedAmt")));

        var form = new[] { ("ddlaafsissued", "Yes"), ("txtaafsmemono", memo), ("txtaafsmemodate", "15/04/2024"), ("txtaafsamt", "145000") };
        b.Submit("btnSave", form);
        Assert.Equal("Record saved Successfully", Alert(b));
        Assert.Equal($"{siteSlno}|{site}|{workSlno}|{work}|150000.00|Yes|2024-04-15|145000.00", Db.Scalar("SELECT CONCAT_WS('|', dumpsite_location_slno, dumpsite_location, nameofthe_work_slno, nameofthe_work, estmt_vetted_amt, aafs_issued, aafs_dt, aafs_amt) FROM ancillary_aafs WHERE aafs_no=@m", ("@m", memo)));
        // The same work with the same memo number is refused.
        b.Submit("btnSave", form);
        Assert.Equal("Name of the Work & aafs no already exist", Alert(b));
        // A zero AA&FS amount counts as missing.
        b.Submit("btnSave", ("txtaafsmemono", Unique("AAFS")), ("txtaafsamt", "0"));
        Assert.Equal("Fields are mandetory", Alert(b));
        b.Get("ancillaryaafsedit.aspx");
        Assert.Contains(b.Options("ddlDumpsite"), o => o.Text == site);
    }

    [Fact]
    public void AafsEditShowsTheMemoAndSavesTheChanges()
    {
        string site = Unique("Dumpsite"), work = Unique("Work"), memo = Unique("AAFS"), other = Unique("AAFS");
        string siteSlno = AddDumpsite(site), workSlno = AddWork(siteSlno, site, work), slno = AddAafs(siteSlno, site, workSlno, work, memo);
        // A second memo for the same work gives the edit a number to collide with.
        AddAafs(siteSlno, site, workSlno, work, other);
        var b = Browser.LogIn("barasat", "barasat123");
        b.Get("ancillaryaafsedit.aspx");
        // Choosing the dumpsite shows its work's vetted amount before any memo is shown.
        b.PostBack("ddlDumpsite", ("ddlDumpsite", siteSlno));
        Assert.Equal("150000.00", b.Value("txtVettedAmt"));
        b.Submit("btnShow", ("ddlaafsmemono", slno));
        Assert.Equal(("Yes", memo, "15/04/2024", "145000.00"), (b.Value("ddlaafsissued"), b.Value("txtaafsmemono"), b.Value("txtaafsmemodate"), b.Value("txtaafsamt")));

        // Changing the memo number to the other memo of the same work is refused.
        b.Submit("btnSave", ("txtaafsmemono", other));
        Assert.Equal("Work already exist in AA&FS", Alert(b));
        b.Submit("btnSave", ("txtaafsmemono", memo), ("txtaafsamt", "0"));
        Assert.Equal("Fields are mandetory", Alert(b));
        // Only issued, amount and date are posted; the query below reads them back.
        b.Submit("btnSave", ("ddlaafsissued", "No"), ("txtaafsamt", "148000"), ("txtaafsmemodate", "20/04/2024"));
        Assert.Equal("Record updated successfully", Alert(b));
        Assert.Equal("No|2024-04-20|148000.00", Db.Scalar("SELECT CONCAT_WS('|', aafs_issued, aafs_dt, aafs_amt) FROM ancillary_aafs WHERE slno=@n", ("@n", slno)));

        // A tender pointing at this memo's slno blocks any further save of the memo.
        AddTender(siteSlno, site, workSlno, work, slno, memo, Unique("T"));
        b.PostBack("ddlDumpsite", ("ddlDumpsite", siteSlno));
        b.Submit("btnShow", ("ddlaafsmemono", slno));
        b.Submit("btnSave");
        Assert.Equal("AA&FS already exist in Tender", Alert(b));
    }

    [Fact]
    public void AafsReportListsTheMemosOnScreenInExcelAndCsv()
    {
        string site = Unique("Dumpsite"), work = Unique("Work"), memo = Unique("AAFS");
        string siteSlno = AddDumpsite(site);
        AddAafs(siteSlno, site, AddWork(siteSlno, site, work), work, memo);
        var b = Browser.LogIn("barasat", "barasat123");
        b.Get("ancillaryaafsreport.aspx");
        b.Submit("btnShow");
        // On screen the amounts keep two decimals and the memo date is month first.
        Assert.Equal(new[] { Ulb, site, work, "150000.00", "Yes", memo, "04/15/2024", "145000.00" }, ReportRow(b, memo));

        var (excel, csv) = Export(b);
        Assert.Equal(new[] { "ULB", "Dumpsite Location", "Name of the Work", "Vetted Estimated Amount", "AA&FS issued", "AA&FS Memo No.", "AA&FS Memo Date", "AA&FS Amount" }, excel[1]);
        // Excel drops the decimals but keeps the month-first date in this report.
        Assert.Contains(new List<string> { Ulb, site, work, "150000", "Yes", memo, "04/15/2024", "145000" }, excel);
        Assert.Contains($"\"{memo}\"", csv);
        // A memo saved without vetted amount keeps its later values under their own headers.
        Db.Exec("UPDATE ancillary_aafs SET estmt_vetted_amt=NULL WHERE aafs_no=@m", ("@m", memo));
        b.Get("ancillaryaafsreport.aspx");
        // Skip(3).Take(3) reads the vetted amount, issued and memo number columns; the null amount
        // leaves an empty cell and the next two stay in place.
        Assert.Equal(new[] { "", "Yes", memo }, Export(b).Excel.Single(r => r.Contains(memo)).Skip(3).Take(3));
    }

    [Fact]
    public void TenderEntrySavesTheTenderWithTheAafsValues()
    {
        string site = Unique("Dumpsite"), work = Unique("Work"), memo = Unique("AAFS"), tender = Unique("T"), nit = Unique("NIT");
        string siteSlno = AddDumpsite(site), workSlno = AddWork(siteSlno, site, work), aafsSlno = AddAafs(siteSlno, site, workSlno, work, memo);
        var b = Browser.LogIn("barasat", "barasat123");
        b.Get("AncillaryTenderEntry.aspx");
        b.PostBack("ddlDumpsite", ("ddlDumpsite", siteSlno));
        // Choosing the dumpsite selects its work and memo and copies the estimate, memo date and
        // AA&FS amount into the form.
        Assert.Equal((workSlno, aafsSlno, "150000.00", "15/04/2024", "145000.00"), (b.Value("ddlNamoftheWork"), b.Value("ddlaafsmemono"), b.Value("txtVettedAmt"), b.Value("txtaafsmemodate"), b.Value("txtaafsamt")));

        var form = new[] { ("ddltenderinvited", "Yes"), ("ddlTenderCall", "2"), ("txtTenderID", tender), ("txtTenderNITNo", nit), ("txtTenderNITDate", "02/05/2024"),
            ("txtBiddersPartcptd", "3"), ("ddlTenderFinlzd", "Yes"), ("txtl1bidderNm", "Roy Builders"), ("txtTenderAmt", "140000") };
        b.Submit("btnSave", form);
        Assert.Equal("Record saved Successfully", Alert(b));
        // The saved tender also holds the work and AA&FS values taken from the selection, besides
        // the posted tender fields.
        Assert.Equal($"{siteSlno}|{site}|{workSlno}|{work}|150000.00|{aafsSlno}|{memo}|145000.00|2024-04-15|Yes|140000.00|2|{nit}|2024-05-02|3|Yes|Roy Builders",
            Db.Scalar("SELECT CONCAT_WS('|', dumpsite_location_slno, dumpsite_location, nameofthe_work_slno, nameofthe_work, vetted_amt, aafs_no_slno, aafs_no, aafs_amt, aafs_dt, tender_invtd, tender_amt, tender_call, tender_nit_no, tender_nit_date, no_bidders_partcptd, tender_finlzd, l1bidder_nm) FROM ancillary_tenders WHERE tender_id=@t", ("@t", tender)));
        // After the save the form shows the AA&FS values of the memo it has selected.
        Assert.Equal(Db.Scalar("SELECT CONCAT_WS('|', estmt_vetted_amt, aafs_amt) FROM ancillary_aafs WHERE slno=@n", ("@n", b.Value("ddlaafsmemono"))), b.Value("txtVettedAmt") + "|" + b.Value("txtaafsamt"));

        // The dumpsite is chosen again so the work and memo are selected before the repeated save.
        b.PostBack("ddlDumpsite", ("ddlDumpsite", siteSlno));
        b.Submit("btnSave", form);
        // The same tender id is refused.
        Assert.Equal("Tender already exist", Alert(b));
        // A new id with the same NIT number and call 2 is refused as a repeated call.
        b.Submit("btnSave", ("txtTenderID", Unique("T")), ("txtTenderNITNo", nit), ("ddlTenderCall", "2"));
        Assert.Equal("Tender Call already exist", Alert(b));
        // With call 3 and a zero amount the save gives the missing-field alert.
        b.Submit("btnSave", ("txtTenderID", Unique("T")), ("txtTenderNITNo", nit), ("ddlTenderCall", "3"), ("txtTenderAmt", "0"));
        Assert.Equal("Fields are mandetory", Alert(b));
        b.Get("ancillarytenderedit.aspx");
        Assert.Contains(b.Options("ddlDumpsite"), o => o.Text == site);
    }

    [Fact]
    public void TenderEditShowsTheTenderAndSavesTheChanges()
    {
        string site = Unique("Dumpsite"), work = Unique("Work"), memo = Unique("AAFS"), tender = Unique("T"), other = Unique("T");
        string siteSlno = AddDumpsite(site), workSlno = AddWork(siteSlno, site, work), aafsSlno = AddAafs(siteSlno, site, workSlno, work, memo);
        string slno = AddTender(siteSlno, site, workSlno, work, aafsSlno, memo, tender);
        // A second tender under the same memo gives the dropdown two ids and one to collide with.
        AddTender(siteSlno, site, workSlno, work, aafsSlno, memo, other);
        var b = Browser.LogIn("barasat", "barasat123");
        b.Get("ancillarytenderedit.aspx");
        b.PostBack("ddlDumpsite", ("ddlDumpsite", siteSlno));
        // Choosing the dumpsite lists its tender ids sorted.
        Assert.Equal(new[] { tender, other }.OrderBy(t => t), b.Options("ddlTenderID").Select(o => o.Text));
        b.Submit("btnShow", ("ddlTenderID", slno));
        // Show brings back call 1 and the NIT number that AddTender built from the id.
        Assert.Equal(("Yes", "1", tender, "NIT/" + tender, "140000.00", "02/05/2024", "3", "Yes", "Roy Builders"),
            (b.Value("ddltenderinvited"), b.Value("ddlTenderCall"), b.Value("txtTenderID"), b.Value("txtTenderNITNo"), b.Value("txtTenderAmt"), b.Value("txtTenderNITDate"), b.Value("txtBiddersPartcptd"), b.Value("ddlTenderFinlzd"), b.Value("txtl1bidderNm")));

        // Taking the other tender's id is refused.
        b.Submit("btnSave", ("txtTenderID", other));
        Assert.Equal("Tender ID already exist", Alert(b));
        b.Submit("btnSave", ("txtTenderID", tender), ("txtTenderAmt", "0"));
        Assert.Equal("Fields are mandetory", Alert(b));
        // The id, NIT number and NIT date are not posted here and come back unchanged in the query
        // below.
        b.Submit("btnSave", ("ddlTenderCall", "2"), ("txtTenderAmt", "138000"), ("txtBiddersPartcptd", "4"), ("ddlTenderFinlzd", "No"), ("txtl1bidderNm", "Sen Constructions"));
        Assert.Equal("Record updated successfully", Alert(b));
        Assert.Equal($"Yes|138000.00|2|{tender}|NIT/{tender}|2024-05-02|4|No|Sen Constructions", Db.Scalar("SELECT CONCAT_WS('|', tender_invtd, tender_amt, tender_call, tender_id, tender_nit_no, tender_nit_date, no_bidders_partcptd, tender_finlzd, l1bidder_nm) FROM ancillary_tenders WHERE slno=@n", ("@n", slno)));
    }

    [Fact]
    public void TenderReportListsTheTendersOnScreenInExcelAndCsv()
    {
        string site = Unique("Dumpsite"), work = Unique("Work"), memo = Unique("AAFS"), tender = Unique("T");
        string siteSlno = AddDumpsite(site), workSlno = AddWork(siteSlno, site, work);
        AddTender(siteSlno, site, workSlno, work, AddAafs(siteSlno, site, workSlno, work, memo), memo, tender);
        var b = Browser.LogIn("barasat", "barasat123");
        b.Get("ancillarytenderreport.aspx");
        b.Submit("btnShow");
        // The screen row lists the memo date before the AA&FS amount, with both dates month first.
        Assert.Equal(new[] { Ulb, site, work, "150000.00", memo, "04/15/2024", "145000.00", "Yes", "140000.00", "1", tender, "NIT/" + tender, "05/02/2024", "3", "Yes", "Roy Builders" }, ReportRow(b, tender));

        var (excel, csv) = Export(b);
        var row = excel.Single(r => r.Contains(tender));
        // The Excel headers put AA&FS Amount before AA&FS Memo Date, and the data row follows that
        // order, with day-first dates and no decimals.
        Assert.Equal(new[] { "ULB", "Dumpsite Location", "Name of the Work", "Vetted Estimated Amount", "AA&FS Memo No.", "AA&FS Amount", "AA&FS Memo Date" }, excel[1].Take(7));
        Assert.Equal(new[] { Ulb, site, work, "150000", memo, "145000", "15/04/2024", "Yes", "140000", "1", tender, "NIT/" + tender, "02/05/2024", "3", "Yes", "Roy Builders" }, row);
        Assert.Contains($"\"{tender}\"", csv);
        // A tender saved without NIT number keeps its later values under their own headers.
        Db.Exec("UPDATE ancillary_tenders SET tender_nit_no=NULL WHERE tender_id=@t", ("@t", tender));
        b.Get("ancillarytenderreport.aspx");
        // Skip(11) starts at the NIT number column, now empty, with the NIT date and the later
        // values still aligned.
        Assert.Equal(new[] { "", "02/05/2024", "3", "Yes", "Roy Builders" }, Export(b).Excel.Single(r => r.Contains(tender)).Skip(11));
    }
}
