/*
 * Drives the plan entry, edit and report pages through logged-in browser sessions and checks what
 * the database holds afterwards. Each test posts a form and reads the alert the page returns. It
 * then finds the new row's serial by a unique value it wrote, opens that serial on the matching
 * edit page and saves a change. Report tests compare the HTML table row with the Excel export row
 * for the same record, because the two format numbers differently. A GUID suffix or a random ward
 * keeps each run's rows apart from rows left by earlier runs.
 */
using System.Net;
using System.Text.RegularExpressions;

// Conservancy, drain-cleaning, bulk-waste-generator and capacity-building plans: entry, edit and report.
public class PlanEntryTests
{
    /// <summary>
    /// Appends the first eight hex digits of a new GUID, so later lookups by that column match only
    /// this run's row.
    /// </summary>
    static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// Each call logs in afresh, so no page state carries over from an earlier session.
    /// </summary>
    static Browser Open(string page, string user = "barasat", string password = "barasat123")
    {
        var b = Browser.LogIn(user, password);
        b.Get(page);
        return b;
    }

    // Picks the saved row by its serial in the edit page's date list and shows it.
    static Browser ShowOnEditPage(string page, string slno)
    {
        var b = Open(page);
        b.PostBack("ddlDate", ("ddlDate", slno));
        b.Submit("btnShow");
        // Fails here if Show did not return the edit form with its Save button.
        Assert.Contains("id=\"btnSave\"", b.Html);
        return b;
    }

    static string Slno(string table, string column, string value) =>
        (string)Db.Scalar($"SELECT slno FROM {table} WHERE {column}=@v", ("@v", value));

    // The cells of the report table's row that holds the given text.
    static List<string> ReportRow(string html, string key) =>
        Regex.Matches(Regex.Matches(html, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline).Select(m => m.Value).Single(r => r.Contains(key)), "<td>(.*?)</td>")
            .Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToList();

    static List<string> ExcelRow(Browser b, string key)
    {
        // Posts the .x/.y pair that a browser sends for an image input, with an empty event
        // target.
        b.PostBack("", ("btnExprotExcel.x", "4"), ("btnExprotExcel.y", "4"));
        // Checks the content type before parsing, so an error page fails here instead of inside
        // the xlsx reader.
        Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", b.Response.Content.Headers.ContentType.MediaType);
        // Single throws unless exactly one exported row contains the key.
        return Xlsx.Rows(b.Body).Single(r => r.Contains(key));
    }

    [Fact]
    public void ConservancyPlanIsSavedAndEditedWithItsDateKept()
    {
        string nb = Unique("Ram");
        var b = Open("dataentry.aspx");
        // The dropdowns are posted by their option text, and the edit page reads that same text
        // back.
        b.Submit("btnSave", ("txtDateof", "05/03/2024"), ("txtWard", "5"), ("txtNirmalBandhu", nb), ("txtTripNo", "1"),
            ("txtTimetoStartColl", "06:00"), ("ddlWasteType", "Dry"), ("txtNoHseCovrd", "120"), ("ddlTypeOfVehicle", "Fuel Operated Tipper"), ("ddlSTpntLoc", "No"));
        Assert.Contains("alert('Record saved Successfully')", b.Html);

        // The unique bandhu name finds the serial, and the edit form must echo the entered date
        // day-first.
        var e = ShowOnEditPage("dataentryedit.aspx", Slno("conservancy_plan", "nirmal_bandhu_assigned", nb));
        Assert.Equal(("05/03/2024", "5", "1", "120"), (e.Value("txtDateof"), e.Value("txtWard"), e.Value("txtTripNo"), e.Value("txtNoHseCovrd")));
        Assert.Equal(("Dry", "Fuel Operated Tipper", "No"), (e.Value("ddlWasteType"), e.Value("ddlTypeOfVehicle"), e.Value("ddlSTpntLoc")));
        // Blanking the bandhu name must be refused before any update happens.
        e.Submit("btnSave", ("txtNirmalBandhu", ""));
        Assert.Contains("alert('Fields are mandetory')", e.Html);
        // Restoring the name while changing trip 1 to 2 lets the update through.
        e.Submit("btnSave", ("txtNirmalBandhu", nb), ("txtTripNo", "2"));
        Assert.Contains("alert('Record updated successfully')", e.Html);
        // The entry date must be unchanged and the trip must now be 2. The upd_dt condition also
        // requires the row to be marked as updated.
        Assert.Equal("05/03/2024 2 Dry Fuel Operated Tipper", Db.Scalar("SELECT CONCAT_WS(' ', DATE_FORMAT(entrdt, '%d/%m/%Y'), trip_no, type_of_waste, vehicle_used) FROM conservancy_plan WHERE nirmal_bandhu_assigned=@n AND upd_dt IS NOT NULL", ("@n", nb)));
    }

    /// <summary>
    /// Each case breaks one field of an otherwise filled form. A ward or trip of 0 counts as
    /// missing, and letters in a number field raise the numeric alert.
    /// </summary>
    [Theory]
    [InlineData("dataentry.aspx", "txtWard", "0", "Fields are mandetory")]
    [InlineData("dataentry.aspx", "txtTripNo", "0", "Fields are mandetory")]
    [InlineData("dataentry.aspx", "txtWard", "abc", "Enter valid numbers")]
    [InlineData("dataentrydc.aspx", "txtWard", "0", "Fields are mandetory")]
    [InlineData("dataentrybwg.aspx", "txtWard", "0", "Fields are mandetory")]
    [InlineData("dataentrycb.aspx", "txtWard", "0", "Fields are mandetory")]
    [InlineData("dataentrycb.aspx", "txtTotPart", "abc", "Enter valid numbers")]
    public void EntryPagesRefuseMissingOrBadFields(string page, string field, string value, string message)
    {
        var b = Open(page);
        // The case's field comes last, after the defaults it is meant to override.
        b.Submit("btnSave", ("txtWard", "7"), ("txtNirmalBandhu", "Ram"), ("txtTripNo", "1"), ("txtTimetoStartColl", "06:00"), ("txtTotPart", "3"), (field, value));
        Assert.Contains($"alert('{message}')", b.Html);
    }

    [Fact]
    public void DrainCleaningPlanIsSavedAndEdited()
    {
        string nb = Unique("Bandhu");
        var b = Open("dataentrydc.aspx");
        b.Submit("btnSave", ("txtDateof", "05/03/2024"), ("txtWard", "2"), ("txtNirmalBandhu", nb), ("txtLngthdraincovrd", "1.5"),
            ("txtFromLocation", "Station Road"), ("txtToLocation", "Market"), ("txtLngthroadcovrd", "2"));
        Assert.Contains("alert('Record saved Successfully')", b.Html);

        var e = ShowOnEditPage("dataentrydcedit.aspx", Slno("drainclean_plan", "nirmal_bandhu_assigned", nb));
        // The drain length comes back with two decimals, so 1.5 is shown as 1.50.
        Assert.Equal(("05/03/2024", "2", "1.50", "Station Road"), (e.Value("txtDateof"), e.Value("txtWard"), e.Value("txtLngthdraincovrd"), e.Value("txtFromLocation")));
        e.Submit("btnSave", ("txtNirmalBandhu", ""));
        Assert.Contains("alert('Fields are mandetory')", e.Html);
        e.Submit("btnSave", ("txtNirmalBandhu", nb), ("txtRemarks", "edited"));
        Assert.Contains("alert('Record updated successfully')", e.Html);
        // The road length 2 is stored as 2.00, and the remarks edit leaves the date as entered.
        Assert.Equal("05/03/2024 1.50 2.00 edited", Db.Scalar("SELECT CONCAT_WS(' ', DATE_FORMAT(entrdt, '%d/%m/%Y'), drain_length, road_length, remarks) FROM drainclean_plan WHERE nirmal_bandhu_assigned=@n", ("@n", nb)));
    }

    [Fact]
    public void BulkWasteGeneratorIsSavedEditedAndReported()
    {
        string name = Unique("Hotel ");
        var b = Open("dataentrybwg.aspx");
        b.Submit("btnSave", ("txtDateof", "05/03/2024"), ("txtWard", "3"), ("ddlCatebwg", "Hotel"), ("txtNmLocBWG", name), ("txtNumWasteGen", "70"),
            ("txtwetwaste", "50"), ("txtdrywaste", "20"), ("txtCntrPerName", "Das"), ("txtCntrPerContNo", "9830012345"),
            ("ddlmodeofprocss", "In House"), ("ddlinhousemodeofprocss", "Composting"), ("txtprocsscapaperday", "70"), ("txtulbmnthsrvchrgcoll", "500"));
        Assert.Contains("alert('Record saved Successfully')", b.Html);

        var e = ShowOnEditPage("dataentrybwgedit.aspx", Slno("bwg_plan", "name_loc_bwg", name));
        Assert.Equal(("05/03/2024", "Hotel", "In House", "Composting"), (e.Value("txtDateof"), e.Value("ddlCatebwg"), e.Value("ddlmodeofprocss"), e.Value("ddlinhousemodeofprocss")));
        // Renaming the generator makes the report lookup below depend on the update having been
        // saved.
        name += " Road";
        e.Submit("btnSave", ("txtNmLocBWG", name), ("txtprocsscapaperday", "75.5"));
        Assert.Contains("alert('Record updated successfully')", e.Html);

        var r = Open("reportbwg.aspx");
        r.Submit("btnShow");
        // The report shows the entry date month-first and pads decimals to two places: 75.5
        // becomes 75.50 and 500 becomes 500.00.
        Assert.Equal(new[] { "Barasat (10001)", "03/05/2024", "3", "Hotel", name, "70", "50", "20", "Das", "9830012345", "In House", "Composting", "75.50", "500.00" }, ReportRow(r.Html, name));
        // The Excel row has the same cells, but its numbers are unpadded (75.5, 500).
        Assert.Equal(new[] { "Barasat (10001)", "03/05/2024", "3", "Hotel", name, "70", "50", "20", "Das", "9830012345", "In House", "Composting", "75.5", "500" }, ExcelRow(r, name));
    }

    [Fact]
    public void CapacityBuildingPlanIsSavedOnceEditedAndReported()
    {
        // A random ward and GUID-suffixed remarks make this plan new, so the first save succeeds
        // and the identical second one is refused.
        string ward = Random.Shared.Next(1000, int.MaxValue).ToString(), remarks = Unique("Ward meeting ");
        var b = Open("dataentrycb.aspx");
        (string, string)[] plan = { ("txtDateof", "05/03/2024"), ("txtWard", ward), ("ddlCategoryStakeholders", "Self Help Group"), ("txtTotPart", "30"), ("txtNoofMeeting", "1"), ("txtRemarks", remarks) };
        b.Submit("btnSave", plan);
        Assert.Contains("alert('Record saved Successfully')", b.Html);
        b.Submit("btnSave", plan);
        Assert.Contains("alert('Record already exist')", b.Html);

        // The unique remarks identify the saved row.
        var e = ShowOnEditPage("dataentrycbedit.aspx", Slno("cb_plan", "remarks", remarks));
        Assert.Equal(("05/03/2024", ward, "Self Help Group"), (e.Value("txtDateof"), e.Value("txtWard"), e.Value("ddlCategoryStakeholders")));
        e.Submit("btnSave", ("txtNoofMeeting", "2"));
        Assert.Contains("alert('Record updated successfully')", e.Html);

        var r = Open("reportcb.aspx");
        r.Submit("btnShow");
        // The edited meeting count 2 appears in both the HTML report and the export.
        Assert.Equal(new[] { "Barasat (10001)", "03/05/2024", ward, "Self Help Group", "30", "2", remarks }, ReportRow(r.Html, remarks));
        Assert.Equal(new[] { "Barasat (10001)", "03/05/2024", ward, "Self Help Group", "30", "2", remarks }, ExcelRow(r, remarks));
    }

    [Theory]
    [InlineData("reportbwg.aspx", "bwg_plan")]
    [InlineData("reportcb.aspx", "cb_plan")]
    public void ReportsSayWhenAUlbHasNoRows(string page, string table)
    {
        // Clears ULB 10002's rows so that the admin's report for it has nothing to list.
        Db.Exec($"DELETE FROM {table} WHERE ulb_code='10002'");
        var r = Open(page, "admin", "admin123");
        // The administrator picks the ULB from ddlULB.
        r.Submit("btnShow", ("ddlULB", "10002"));
        Assert.Contains("alert('No Recor exist')", r.Html);
    }
}
