// Scale-up plan for legacy waste: dumpsite master (entry and edit), daily details, and the four
// reports (detail, daily progress, progress per dumpsite, weekly RDF disposal).
public class LegacyWasteTests
{
    /// <summary>
    /// Expected page output is the alert script text that each page writes after a save, a
    /// duplicate, an update or a failed check, so assertions can match it inside the returned HTML.
    /// </summary>
    const string Saved = "alert('Record saved Successfully')", Exists = "alert('Record already exist')",
        Updated = "alert('Record updated successfully')", Mandatory = "alert('Fields are mandetory')";
    /// <summary>
    /// These are the ulb_name values of the two test ULBs; pages and exports show this full text,
    /// code included, rather than the bare code.
    /// </summary>
    const string Ulb = "Legacyville (30001)", OtherUlb = "Legacyburg (30002)";

    // Two ULBs of their own, with a login for the first, and no legacy-waste rows yet.
    static Browser Open(string page, string user = "legacyville", string password = "leg1")
    {
        // INSERT IGNORE skips rows that clash with an existing key, so repeated runs keep the
        // first seeded ULBs and login instead of failing.
        Db.Exec("INSERT IGNORE INTO ulb_master VALUES ('30001', @a), ('30002', @b)", ("@a", Ulb), ("@b", OtherUlb));
        Db.Exec("INSERT IGNORE INTO user_master VALUES ('legacyville', 'leg1', @a, 'ULB')", ("@a", Ulb));
        // Clearing both legacy tables for the two test ULBs on every Open gives each test an empty
        // start, whatever earlier tests or runs left behind.
        foreach (var table in new[] { "scaleup_plan_legacywst_master", "scaleup_plan_legacywst_dtl" })
            Db.Exec($"DELETE FROM {table} WHERE ulb_code IN ('30001','30002')");
        var b = Browser.LogIn(user, password);
        b.Get(page);
        return b;
    }

    /// <summary>
    /// CONCAT_WS joins the listed columns with '|' and drops NULL columns without leaving an empty
    /// field, so expected strings list only non-null values; no matching row gives null, which the
    /// refused Site Two saves rely on.
    /// </summary>
    static string Row(string table, string columns, string site) =>
        Db.Scalar($"SELECT CONCAT_WS('|',{columns}) FROM {table} WHERE ulb_code IN ('30001','30002') AND dumpsite_name=@s", ("@s", site))?.ToString();

    // A dumpsite row as the master page writes it.
    static void Site(string code, string site, int total, int daily)
    {
        // MAX without GROUP BY always yields one row, even on an empty table where IFNULL makes it
        // 0, so exactly one row is inserted with slno '0000000001' on an empty table or the next
        // number padded to ten digits; dates and the opening 100, weekly target 50 and area 2 are
        // fixed for every site.
        Db.Exec("INSERT INTO scaleup_plan_legacywst_master (slno, ulb_code, ulb_name, dumpsite_name, dumpsite_area, agncy_nm, estm_qnty_tobe_processed, estm_qnty_tobe_processed_perday, qntyprocdtilldt, trgywklyrdfdisposal, trgdtcompl, trgdtcomplextnd, actdtcompl) " +
            "SELECT LPAD(IFNULL(MAX(CAST(slno AS UNSIGNED)), 0) + 1, 10, '0'), @c, (SELECT ulb_name FROM ulb_master WHERE ulb_code=@c), @s, 2, 'Green Agency', @t, @d, 100, 50, '2024-06-30', '2024-07-31', '2024-03-31' FROM scaleup_plan_legacywst_master",
            ("@c", code), ("@s", site), ("@t", total), ("@d", daily));
    }

    // A day's row as the details page writes it: processed inert, then disposed inert, good earth and RDF.
    static void Day(string site, string date, int processed, int inert, int goodEarth, int rdf)
    {
        // With no column list, the VALUES follow the table's own column order, so adding or moving
        // a column breaks this helper; every day belongs to ULB 30001 and carries the fixed
        // estimates 1000 and 10, and its challan is 'CH-' plus the date, e.g. CH-2024-03-05.
        Db.Exec("INSERT INTO scaleup_plan_legacywst_dtl SELECT LPAD(IFNULL(MAX(CAST(slno AS UNSIGNED)), 0) + 1, 10, '0'), @c, (SELECT ulb_name FROM ulb_master WHERE ulb_code=@c), @s, CONCAT('CH-', @d), @d, " +
            "1000, 10, @p, 0, 0, 0, 0, 0, @i, @g, @r, 0, 0, 0, NOW(), NULL FROM scaleup_plan_legacywst_dtl",
            ("@c", "30001"), ("@s", site), ("@d", date), ("@p", processed), ("@i", inert), ("@g", goodEarth), ("@r", rdf));
    }

    static List<List<string>> Export(Browser b, string file, params (string, string)[] fields)
    {
        // An image button posts its name with .x and .y coordinates, and those two fields are what
        // make the page treat this postback as an export click.
        b.PostBack("", fields.Concat(new[] { ("btnExprotExcel.x", "1"), ("btnExprotExcel.y", "1") }).ToArray());
        // The header is compared exactly, including the two spaces after the semicolon; a response
        // without a file fails here.
        Assert.Equal("attachment;  filename=" + file, b.Response.Content.Headers.GetValues("content-disposition").Single());
        return Xlsx.Rows(b.Body);
    }

    // Saves a dumpsite on the entry page the browser is on.
    static void SaveSite(Browser b, string site, string total = "1000", params (string, string)[] more)
    {
        // Dates go in as dd/MM/yyyy and are stored as yyyy-MM-dd; the extra fields come after
        // these defaults, and the blank completion-date check expects the later, empty value to be
        // the one the page uses.
        b.Submit("btnSave", new[] { ("txtdumpsite_name", site), ("txtdumpsite_area", "2.5"), ("txtdumpsite_loc", "North end"), ("txtagncy_nm", "Green Agency"),
            ("txttotalestmdqnty", total), ("txtdailyestmdqnty", "10"), ("txtqntyprocdtilldt", "100"), ("txttrgywklyrdfdisposal", "50"),
            ("txttrgdtcompl", "30/06/2025"), ("txtactdtcompl", "31/12/2025"), ("ddlwk_completed", "No") }.Concat(more).ToArray());
    }

    [Fact]
    public void MasterSavesTheDumpsiteAndRefusesADuplicateOrMissingFields()
    {
        // Only the login user's ULB is involved, so the saved row must carry 30001 and the ULB's
        // full name without any ULB being picked.
        var b = Open("dataentrysclplanlegacywaste_master.aspx");
        SaveSite(b, "Site One", "1000", ("ddlwk_started", "Yes"), ("txtaafs_date", "05/03/2024"));
        Assert.Contains(Saved, b.Html);
        // A successful save empties the form, which the next save relies on: it posts its own site
        // name.
        Assert.Equal("", b.Value("txtdumpsite_name"));
        // The area 2.5 comes back as 2.50 and 05/03/2024 as 2024-03-05; the opening quantity 100
        // and weekly target 50 are the defaults that SaveSite posts.
        Assert.Equal("30001|Legacyville (30001)|North end|2.50|Yes|No|2024-03-05|2025-12-31|1000.00|10.00|100.00|50.00", Row("scaleup_plan_legacywst_master",
            "ulb_code,ulb_name,dumpsite_loc,dumpsite_area,wk_started,wk_completed,aafs_date,actdtcompl,estm_qnty_tobe_processed,estm_qnty_tobe_processed_perday,qntyprocdtilldt,trgywklyrdfdisposal", "Site One"));

        // The same site name within the same ULB is refused.
        SaveSite(b, "Site One");
        Assert.Contains(Exists, b.Html);
        // A total estimate of 0 counts as a missing field.
        SaveSite(b, "Site Two", "0");
        Assert.Contains(Mandatory, b.Html);
        SaveSite(b, "Site Two", "1000", ("txtactdtcompl", ""));
        Assert.Contains(Mandatory, b.Html);
        // Neither refused save for Site Two may have written a row.
        Assert.Null(Row("scaleup_plan_legacywst_master", "slno", "Site Two"));

        // The extra block is shown while the work is not completed and disappears once Yes is
        // posted back.
        Assert.Contains("id=\"divadditional\"", b.Html);
        b.PostBack("ddlwk_completed", ("ddlwk_completed", "Yes"));
        Assert.DoesNotContain("id=\"divadditional\"", b.Html);
    }

    [Fact]
    public void MasterEditShowsTheDumpsiteAndUpdatesIt()
    {
        var b = Open("dataentrysclplanlegacywaste_master.aspx");
        SaveSite(b, "Site Edit", "1000", ("ddlwk_started", "Yes"), ("txtaafs_date", "05/03/2024"));
        b.Get("dataentrysclplanlegacywaste_masteredit.aspx");
        // Until Show is pressed, the editable fields are not rendered at all.
        Assert.DoesNotContain("txtagncy_nm", b.Html);
        // The ULB login sees only its own ULB's sites, here the single one just saved.
        Assert.Equal("Site Edit", b.Options("ddlDumpSiteNm").Single().Text);

        b.Submit("btnShow");
        Assert.Equal("Green Agency", b.Value("txtagncy_nm"));
        Assert.Equal("2.50", b.Value("txtdumpsite_area"));
        Assert.Equal("Yes", b.Value("ddlwk_started"));
        Assert.Equal("05/03/2024", b.Value("txtaafs_date"));
        Assert.Equal("31/12/2025", b.Value("txtactdtcompl"));

        // Only the changed fields are posted; the rest keep the values that Show loaded into the
        // form.
        b.Submit("btnSave", ("txtagncy_nm", "Blue Agency"), ("ddlwk_completed", "Yes"), ("txtactdtcompl", "15/11/2025"));
        Assert.Contains(Updated, b.Html);
        // The total estimate stays 1000.00 because the update keeps the fields it was not given.
        Assert.Equal("Blue Agency|Yes|Yes|2024-03-05|2025-11-15|1000.00", Row("scaleup_plan_legacywst_master",
            "agncy_nm,wk_started,wk_completed,aafs_date,actdtcompl,estm_qnty_tobe_processed", "Site Edit"));

        b.Submit("btnShow");
        // Blanking the agency is refused and the stored row keeps the earlier update.
        b.Submit("btnSave", ("txtagncy_nm", ""));
        Assert.Contains(Mandatory, b.Html);
        Assert.Equal("Blue Agency", Row("scaleup_plan_legacywst_master", "agncy_nm", "Site Edit"));

        var admin = Browser.LogIn("admin", "admin123");
        admin.Get("dataentrysclplanlegacywaste_masteredit.aspx");
        // An admin first picks the ULB by postback, and the site list then follows that ULB.
        admin.PostBack("ddlULB", ("ddlULB", "30001"));
        Assert.Equal("Site Edit", admin.Options("ddlDumpSiteNm").Single().Text);

        // With two sites of one name, Show loads the one picked, not the first of that name.
        Site("30001", "Site Edit", 5000, 50);
        b.Get("dataentrysclplanlegacywaste_masteredit.aspx");
        // The dropdown's value is the slno, so posting the second row's slno must load that row
        // even though both rows share the name.
        b.Submit("btnShow", ("ddlDumpSiteNm", Db.Scalar("SELECT slno FROM scaleup_plan_legacywst_master WHERE dumpsite_name='Site Edit' AND estm_qnty_tobe_processed=5000").ToString()));
        Assert.Equal("5000.00", b.Value("txttotalestmdqnty"));
        // The extra row is removed so that a single row of that name remains.
        Db.Exec("DELETE FROM scaleup_plan_legacywst_master WHERE dumpsite_name='Site Edit' AND estm_qnty_tobe_processed=5000");
    }

    [Fact]
    public void DetailSavesTheDaysQuantitiesWithTheSitesEstimates()
    {
        // The page is opened before the sites exist, so it is loaded again once they are inserted.
        var b = Open("dataentrysclplanlegacywaste_detail.aspx");
        Site("30001", "Site A", 1000, 10);
        Site("30001", "Site B", 2000, 20);
        Site("30002", "Site C", 3000, 30);
        b.Get("dataentrysclplanlegacywaste_detail.aspx");
        // The first dumpsite is preselected and its estimates from the master are filled in on
        // load.
        Assert.Equal(("Site A", "1000.00", "10.00"), (b.Options("ddlDumpSites")[0].Text, b.Value("txtestm_qnty"), b.Value("txtestm_qnty_daily")));
        // Picking another dumpsite posts back and refills both estimates from that site's master
        // row.
        b.PostBack("ddlDumpSites", ("ddlDumpSites", b.Options("ddlDumpSites")[1].Value));
        Assert.Equal(("2000.00", "20.00"), (b.Value("txtestm_qnty"), b.Value("txtestm_qnty_daily")));

        b.Submit("btnSave", ("txtref_challan_no", "CH-1"), ("txtdate_ref_challan", "05/03/2024"), ("txtqnty_prcd_ontheday_inert", "40"),
            ("txtqnty_prcd_ontheday_rdf", "6"), ("txtqnty_disposd_ontheday_inert", "12"), ("txtqnty_disposd_ontheday_goodearth", "8"), ("txtqnty_disposd_ontheday_rdf", "5"));
        Assert.Contains(Saved, b.Html);
        // The day row copies the chosen site's estimates, here 2000.00 and 20.00; processed good
        // earth was not posted and is stored as 0.00.
        Assert.Equal("30001|Legacyville (30001)|CH-1|2024-03-05|2000.00|20.00|40.00|0.00|6.00|12.00|8.00|5.00", Row("scaleup_plan_legacywst_dtl",
            "ulb_code,ulb_name,ref_challan_no,date_ref_challan,estm_qnty,estm_qnty_daily,qnty_prcd_ontheday_inert,qnty_prcd_ontheday_goodearth,qnty_prcd_ontheday_rdf,qnty_disposd_ontheday_inert,qnty_disposd_ontheday_goodearth,qnty_disposd_ontheday_rdf", "Site B"));

        // After a save the form is back on the first dumpsite, with that dumpsite's estimates.
        Assert.Equal(("Site A", "1000.00", "10.00"), (b.Options("ddlDumpSites").First(o => o.Value == b.Value("ddlDumpSites")).Text, b.Value("txtestm_qnty"), b.Value("txtestm_qnty_daily")));
        // Only the date is posted, so this save relies on the form's reset state: Site A with its
        // estimates.
        b.Submit("btnSave", ("txtdate_ref_challan", "06/03/2024"));
        Assert.Contains(Saved, b.Html);
        // A second save for the same site and date is refused, and Site A keeps one day row.
        b.Submit("btnSave", ("txtdate_ref_challan", "06/03/2024"));
        Assert.Contains(Exists, b.Html);
        Assert.Equal("2024-03-06|1000.00|10.00", Row("scaleup_plan_legacywst_dtl", "date_ref_challan,estm_qnty,estm_qnty_daily", "Site A"));

        var admin = Browser.LogIn("admin", "admin123");
        admin.Get("dataentrysclplanlegacywaste_detail.aspx");
        admin.PostBack("ddlULB", ("ddlULB", "30001"));
        // Switching the ULB twice must leave the dumpsite list and the estimates of the last ULB
        // chosen, not the first.
        admin.PostBack("ddlULB", ("ddlULB", "30002"));
        Assert.Equal(("Site C", "3000.00", "30.00"), (admin.Options("ddlDumpSites").Single().Text, admin.Value("txtestm_qnty"), admin.Value("txtestm_qnty_daily")));
    }

    [Fact]
    public void DetailReportExportsTheDumpsitesAndTheirDays()
    {
        var b = Open("reportscaleupplanlegacywaste.aspx");
        // With no rows to export, the page comes back as HTML instead of a file.
        b.PostBack("", ("btnExprotExcel.x", "1"), ("btnExprotExcel.y", "1"));
        Assert.Contains("id=\"ddlULB\"", b.Html);
        Site("30001", "Site R", 1000, 10);
        Day("Site R", "2024-03-05", 40, 12, 8, 5);
        // The file is named after the login user's ULB.
        var rows = Export(b, Ulb + "_Scalup Plan-Legacy Waste-Detail Report.xlsx");
        Assert.Equal("Scale Up Plan - Legacy Waste - Detail Report", rows[0][0]);
        // The third cell is empty because Site writes no location; the master row fills the top of
        // the sheet and its later columns start at index 37.
        Assert.Equal(new[] { Ulb, "Site R", "", "2.00" }, rows[2].Take(4));
        Assert.Equal(new[] { "Green Agency", "1000.00", "10.00", "100.00", "50.00" }, rows[2].Skip(37).Take(5));
        // The day rows start in their own section under this title, with the data two rows below
        // it.
        Assert.Equal("Disposal of fractions (In MT)", rows[3][0]);
        // The day row shows the fixed 1000 and 10 that Day stores as estimates, then processed 40
        // and the disposed 12, 8 and 5.
        Assert.Equal(new[] { Ulb, "Site R", "05/03/2024", "1000", "10", "40", "12", "8", "5", "CH-2024-03-05" }, rows[5]);
    }

    /// <summary>
    /// The non-greedy, single-line match takes the report table up to its first closing tag;
    /// whitespace between tags is removed so assertions can compare compact markup, and a page
    /// without the table gives an empty string.
    /// </summary>
    static string Table(Browser b) => System.Text.RegularExpressions.Regex.Replace(
        System.Text.RegularExpressions.Regex.Match(b.Html, "<table id=\"tableReport\".*?</table>", System.Text.RegularExpressions.RegexOptions.Singleline).Value, @">\s+<", "><");

    [Fact]
    public void DailyProgressReportShowsEachDayAgainstItsTarget()
    {
        var b = Open("reportscaleupplanlegacywaste_dtl.aspx");
        Site("30001", "Site D", 1000, 10);
        Day("Site D", "2024-03-05", 40, 12, 8, 5);
        Day("Site D", "2024-03-20", 30, 0, 0, 0);
        // A from-date after the to-date yields an empty table rather than an error.
        b.Submit("btnShow", ("txtfromdate", "10/03/2024"), ("txttodate", "01/03/2024"));
        Assert.Equal("<table id=\"tableReport\"></table>", Table(b));

        // Target: (1000 - (100 opening + 70 processed in all)) / 26 days to 31/03/2024 = 31.92 a day.
        b.Submit("btnShow", ("txtfromdate", "01/03/2024"), ("txttodate", "10/03/2024"));
        // The percentage is 40 / 31.92 = 125.31%, using the rounded target; the unrounded 31.923
        // would give 125.30%.
        Assert.Contains("<tr><td>Legacyville (30001)</td><td>Site D</td><td>05/03/2024</td><td style=\"font-weight:bold;\">31.92</td><td style=\"font-weight:bold;\">40</td>" +
            "<td style=\"background-color:Green;font-weight:bold;\">125.31%</td><td>12</td><td>8</td><td>5</td><td>CH-2024-03-05</td></tr></table>", Table(b));
        var rows = Export(b, Ulb + "_Scalup Plan-Legacy Waste-Daily Progress Report.xlsx");
        Assert.Equal("Scale Up Plan - Legacy Waste - Daily Progress Report", rows[0][0]);
        Assert.Equal(new[] { Ulb, "Site D", "05/03/2024", "31.92", "40", "125.31%", "12", "8", "5", "CH-2024-03-05" }, rows[2]);
        // Only the title, the header and the single day within 01–10/03/2024 are non-empty; the
        // 20/03 day is left out.
        Assert.Equal(3, rows.Count(r => r.Any(c => c != "")));

        // A day with its quantities left blank shows its dumpsite, with empty cells in their places:
        // target (1000 - (100 + 40)) / 11 days = 78.18.
        Db.Exec("UPDATE scaleup_plan_legacywst_dtl SET qnty_prcd_ontheday_inert=NULL, qnty_disposd_ontheday_rdf=NULL WHERE dumpsite_name='Site D' AND date_ref_challan='2024-03-20'");
        b.Get("reportscaleupplanlegacywaste_dtl.aspx");
        b.Submit("btnShow", ("txtfromdate", "15/03/2024"), ("txttodate", "25/03/2024"));
        // A blank processed quantity gives an empty cell and 0% in red, a blank RDF an empty cell,
        // and the zero inert and good-earth values still show as 0.
        Assert.Contains("<td>Site D</td><td>20/03/2024</td><td style=\"font-weight:bold;\">78.18</td><td></td><td style=\"background-color:Red;font-weight:bold;\">0%</td>" +
            "<td>0</td><td>0</td><td></td><td>CH-2024-03-20</td>", Table(b));

        // Without a completion date there are no days to spread the rest over: no target.
        Db.Exec("UPDATE scaleup_plan_legacywst_master SET actdtcompl=NULL WHERE dumpsite_name='Site D'");
        b.Submit("btnShow", ("txtfromdate", "01/03/2024"), ("txttodate", "10/03/2024"));
        // The processed 40 is still shown, but the percentage falls to 0% once the target cell
        // holds the error text.
        Assert.Contains("<td>05/03/2024</td><td style=\"font-weight:bold;\">Data Validation Error</td><td style=\"font-weight:bold;\">40</td><td style=\"background-color:Red;font-weight:bold;\">0%</td>", Table(b));
    }

    [Fact]
    public void ProgressReportSumsEachDumpsitesDays()
    {
        var b = Open("reportscaleupplanlegacywaste_dtlmstr.aspx");
        b.Submit("btnShow");
        // With no sites, the report table has no rows at all, not even a header.
        Assert.Equal("<table id=\"tableReport\"></table>", Table(b));
        Site("30001", "Site P", 1000, 10);
        Day("Site P", "2024-03-05", 40, 12, 8, 5);
        Day("Site P", "2024-03-06", 30, 3, 2, 1);
        b.Submit("btnShow");
        // Processed 170 is the opening 100 plus 40 and 30, and 170 / 1000 = 17%; the last three
        // cells sum the days: 12+3, 8+2 and 5+1.
        Assert.Contains("<tr><td>Legacyville (30001)</td><td>Site P</td><td>Green Agency</td><td>2.00</td><td style=\"font-weight:bold;\">1000.00</td><td style=\"font-weight:bold;\">170</td>" +
            "<td style=\"background-color:Red;font-weight:bold;\">17%</td><td>50</td><td>30/06/2024</td><td>31/07/2024</td><td>31/03/2024</td><td>15</td><td>10</td><td>6</td></tr></table>", Table(b));
        var rows = Export(b, Ulb + "_Scalup Plan-Legacy Waste-Progress Report.xlsx");
        Assert.Equal("Scale Up Plan - Legacy Waste - Progress Report", rows[0][0]);
        // The export drops the decimals that the page shows: 2 and 1000 instead of 2.00 and
        // 1000.00.
        Assert.Equal(new[] { Ulb, "Site P", "Green Agency", "2", "1000", "170", "17%", "50", "30/06/2024", "31/07/2024", "31/03/2024", "15", "10", "6" }, rows[2]);

        // A site without an extended date keeps an empty cell in its place.
        Db.Exec("UPDATE scaleup_plan_legacywst_master SET trgdtcomplextnd=NULL WHERE dumpsite_name='Site P'");
        b.Get("reportscaleupplanlegacywaste_dtlmstr.aspx");
        b.Submit("btnShow");
        // The cell between the target date and the actual date stays empty, so the later columns
        // keep their places.
        Assert.Contains("<td>30/06/2024</td><td></td><td>31/03/2024</td>", Table(b));
    }

    [Fact]
    public void WeeklyRdfReportTakesTheDaysSevenAtATime()
    {
        var b = Open("reportscaleupplanlegacywaste_dtlrdf.aspx");
        b.Submit("btnShow");
        // With no data, the table ends right after its header row.
        Assert.EndsWith("% of RDF Disposed</td></tr></table>", Table(b));
        Site("30001", "Site W", 1000, 10);
        // Eight days of 10 RDF each make one full week of 70 and a second week holding only the
        // eighth day.
        for (int day = 1; day <= 8; day++) Day("Site W", $"2024-03-{day:00}", 40, 12, 8, 10);
        b.Submit("btnShow");
        // Against the weekly target of 50, 70 gives 140% in green and 10 gives 20% in red; a week
        // shows its first and last dates, the same date when it holds one day.
        Assert.EndsWith("<tr><td>Legacyville (30001)</td><td>Site W</td><td>01/03/2024 -- 07/03/2024</td><td>50</td><td>70</td><td style=\"background-color:Green;font-weight:bold;\">140%</td></tr>" +
            "<tr><td>Legacyville (30001)</td><td>Site W</td><td>08/03/2024 -- 08/03/2024</td><td>50</td><td>10</td><td style=\"background-color:Red;font-weight:bold;\">20%</td></tr></table>", Table(b));
        var rows = Export(b, Ulb + "_Scalup Plan-Weekly RDF Disposal Report.xlsx");
        Assert.Equal("Scale Up Plan - Legacy Waste - Weekly RDF Disposal Report", rows[0][0]);
        // The title row comes first, so the second week is at index 3.
        Assert.Equal(new[] { Ulb, "Site W", "08/03/2024 -- 08/03/2024", "50", "10", "20%" }, rows[3]);

        var admin = Browser.LogIn("admin", "admin123");
        admin.Get("reportscaleupplanlegacywaste_dtlrdf.aspx");
        // Ticking all ULBs changes the file name to the All ULB form with its own suffix and puts
        // every ULB's weeks into one sheet.
        rows = Export(admin, "All ULB_Scalup Plan-Legacy Waste-Disposal Report.xlsx", ("chkAllULB", "on"));
        Assert.Contains(new[] { Ulb, "Site W", "01/03/2024 -- 07/03/2024", "50", "70", "140%" }, rows.Select(r => r.ToArray()));

        // A site without a weekly target, and a day with its RDF left blank, still get their weeks.
        Site("30001", "Site N", 1000, 10);
        Db.Exec("UPDATE scaleup_plan_legacywst_master SET trgywklyrdfdisposal=NULL WHERE dumpsite_name='Site N'");
        for (int day = 1; day <= 7; day++) Day("Site N", $"2024-03-{day:00}", 40, 12, 8, 10);
        Db.Exec("UPDATE scaleup_plan_legacywst_dtl SET qnty_disposd_ontheday_rdf=NULL WHERE dumpsite_name='Site N' AND date_ref_challan='2024-03-01'");
        b.Get("reportscaleupplanlegacywaste_dtlrdf.aspx");
        b.Submit("btnShow");
        // Neither a missing target nor a blank RDF may drop the site's week from the table.
        Assert.Contains("<td>Site N</td><td>01/03/2024 -- 07/03/2024</td>", Table(b));
    }
}
