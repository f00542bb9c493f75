// Enumeration of households, IEC plan, Nirmal Sathi households and the toilet estimate form.
public class HouseholdAndIecTests
{
    /// <summary>
    /// The GUID's "N" form is 32 hex digits without hyphens, and its first eight make a name that
    /// is unlikely to repeat, so each run finds only its own row by that name.
    /// </summary>
    static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>
    /// Defaults to a user tied to ULB 10001, the code that the saved rows and the reports below
    /// carry.
    /// </summary>
    static Browser Open(string page, string user = "barasat", string password = "barasat123")
    {
        var b = Browser.LogIn(user, password);
        b.Get(page);
        return b;
    }

    // The page without line breaks and tabs, so a report row reads as one string of cells.
    static string Flat(Browser b) => System.Text.RegularExpressions.Regex.Replace(b.Html, "[\r\n\t]", "");

    /// <summary>
    /// Posts the image button's x and y coordinates with no event target. The raw bytes are
    /// returned because Html holds only their UTF-8 text.
    /// </summary>
    static byte[] Export(Browser b)
    {
        b.PostBack(null, ("btnExprotExcel.x", "5"), ("btnExprotExcel.y", "5"));
        return b.Body;
    }

    [Fact]
    public void EnumerationIsSavedEditedAndReported()
    {
        var name = Unique("Das");
        var b = Open("dataentryeh.aspx");
        Assert.Equal("Barasat (10001)", b.Text("lblUser"));
        // The date is typed day first. The database check below shows it stored as 2024-03-15, and
        // the report shows it month first as 03/15/2024.
        b.Submit("btnSave", ("txtDateof", "15/03/2024"), ("txtWard", "7"), ("txtoccupanthousehold", name), ("txttypeoccupant", "Household"),
            ("ddlOwnTent", "Tenant"), ("txtAddLoc", "12 Station Road"), ("txtMobNo", "9800000001"), ("txtNoExistPers", "4"),
            ("txtNirmalBandhu", "Ramesh"), ("ddlhouseholdbins", "No"));
        Assert.Contains("alert('Record saved Successfully')", b.Html);
        // This slno is the option value on the edit page's date and ward lists, so choosing it in
        // both loads this row.
        var slno = (string)Db.Scalar("SELECT slno FROM enumeration_plan WHERE name_occupant=@n", ("@n", name));
        Assert.Equal("10001", Db.Scalar("SELECT ulb_code FROM enumeration_plan WHERE slno=@s", ("@s", slno)));

        b.Get("dataentryehedit.aspx");
        Assert.Contains((slno, "15/03/2024"), b.Options("ddlDate"));
        b.Submit("btnShow", ("ddlDate", slno), ("ddlWard", slno));
        Assert.Equal("15/03/2024", b.Value("txtDateof"));
        Assert.Equal(name, b.Value("txtoccupanthousehold"));
        Assert.Equal("Tenant", b.Value("ddlOwnTent"));
        Assert.Equal("No", b.Value("ddlhouseholdbins"));
        // Only the mobile number is given; every other field is posted as the loaded form holds
        // it, so the stored owner/tenant and bins answers stay as saved.
        b.Submit("btnSave", ("txtMobNo", "9800000002"));
        Assert.Contains("alert('Record updated successfully')", b.Html);
        Assert.Equal("2024-03-15 9800000002 Tenant No", Db.Scalar("SELECT CONCAT_WS(' ', entrdt, mob_no, own_tent, household_bin_provd) FROM enumeration_plan WHERE slno=@s", ("@s", slno)));

        b.Get("reporteh.aspx");
        b.Submit("btnShow");
        Assert.Contains($"<td>Barasat (10001)</td><td>03/15/2024</td><td>7</td><td>{name}</td><td>Household</td><td>Tenant</td><td>12 Station Road</td><td>9800000002</td><td>4</td><td>Ramesh</td><td>No</td>", Flat(b));
        // Row indexes follow the row elements written, so rows[0] is the title row and rows[2] the
        // header row checked next.
        var rows = Xlsx.Rows(Export(b));
        Assert.Equal("Details of Enumeration of Households", rows[0][0]);
        Assert.Equal("Owner/Tenant", rows[2][5]);
        Assert.Contains(rows, r => r.SequenceEqual(new[] { "Barasat (10001)", "03/15/2024", "7", name, "Household", "Tenant", "12 Station Road", "9800000002", "4", "Ramesh", "No" }));
    }

    [Fact]
    public void IecPlanIsSavedEditedAndReported()
    {
        var place = Unique("Bus stand");
        var b = Open("dataentryiecplan.aspx");
        // A quantity of 12.5 is accepted, but the edit form later shows it as 13.
        b.Submit("btnSave", ("txtDateof", "05/04/2024"), ("ddlIECMaterial", "Banner"), ("txtStrategicLoc", place), ("txtReqNoIECMt", "5"),
            ("txtSizeIECMt", "6x4"), ("txttotQntyReq", "12.5"));
        Assert.Contains("alert('Record saved Successfully')", b.Html);
        var slno = (string)Db.Scalar("SELECT slno FROM iec_plan WHERE strtloc=@p", ("@p", place));
        // A second save with the same material and location is refused as a repeat, even though
        // its numbers differ.
        b.Submit("btnSave", ("ddlIECMaterial", "Banner"), ("txtStrategicLoc", place), ("txtReqNoIECMt", "1"), ("txtSizeIECMt", "1x1"), ("txttotQntyReq", "1"));
        Assert.Contains("alert('Record already exist')", b.Html);

        b.Get("dataentryiecplanedit.aspx");
        Assert.Contains((slno, "05/04/2024"), b.Options("ddlDate"));
        Assert.Contains((slno, "Banner"), b.Options("ddlIECMaterialShow"));
        b.Submit("btnShow", ("ddlDate", slno), ("ddlIECMaterialShow", slno));
        Assert.Equal("05/04/2024", b.Value("txtDateof"));
        Assert.Equal("Banner", b.Value("ddlIECMaterial"));
        Assert.Equal("13", b.Value("txttotQntyReq"));
        // reqnoiecmat is not given, so the stored row keeps 5.
        b.Submit("btnSave", ("ddlIECMaterial", "Hoarding"), ("txtSizeIECMt", "10x20"), ("txttotQntyReq", "20"));
        Assert.Contains("alert('Record updated successfully')", b.Html);
        Assert.Equal("2024-04-05 Hoarding 5 10x20 20", Db.Scalar("SELECT CONCAT_WS(' ', entrdt, iecmaterials, reqnoiecmat, sizeiecmat, totqntyreq) FROM iec_plan WHERE slno=@s", ("@s", slno)));

        b.Get("report_iec.aspx");
        b.Submit("btnShow");
        Assert.Contains($"<td>Barasat (10001)</td><td>04/05/2024</td><td>Hoarding</td><td>{place}</td><td>5</td><td>10x20</td><td>20</td>", Flat(b));
        var rows = Xlsx.Rows(Export(b));
        Assert.Equal("IEC Plan Template", rows[0][0]);
        Assert.Equal("Total Quanity Required", rows[2][6]);
        Assert.Contains(rows, r => r.SequenceEqual(new[] { "Barasat (10001)", "04/05/2024", "Hoarding", place, "5", "10x20", "20" }));
    }

    /// <summary>
    /// Returns the text of the first alert('...') on the page, or "" when there is none.
    /// </summary>
    static string Alert(Browser b) => System.Text.RegularExpressions.Regex.Match(b.Html, @"alert\('([^']*)'\)").Groups[1].Value;

    [Fact]
    public void EnumerationNeedsTheWard()
    {
        var name = Unique("Sen");
        var b = Open("dataentryeh.aspx");
        // A ward of 0 counts as missing. The refused page still holds the typed name, so the next
        // submit, giving only ward 3, saves the row under that name.
        b.Submit("btnSave", ("txtWard", "0"), ("txtoccupanthousehold", name));
        Assert.Equal("Fields are mandetory", Alert(b));
        Assert.Equal(name, b.Value("txtoccupanthousehold"));
        b.Submit("btnSave", ("txtWard", "3"));
        var slno = (string)Db.Scalar("SELECT slno FROM enumeration_plan WHERE name_occupant=@n", ("@n", name));

        b.Get("dataentryehedit.aspx");
        b.Submit("btnShow", ("ddlDate", slno), ("ddlWard", slno));
        // Clearing the ward on the edit page is refused as well, and the stored ward stays 3.
        b.Submit("btnSave", ("txtWard", ""));
        Assert.Equal("Fields are mandetory", Alert(b));
        Assert.Equal(3, Db.Scalar("SELECT ward_no FROM enumeration_plan WHERE slno=@s", ("@s", slno)));
    }

    [Theory]
    [InlineData("", "5")]
    [InlineData("4", "0")]
    public void IecPlanNeedsTheNumbers(string required, string total)
    {
        var place = Unique("Market");
        var b = Open("dataentryiecplan.aspx");
        b.Submit("btnSave", ("ddlIECMaterial", "Poster"), ("txtStrategicLoc", place), ("txtReqNoIECMt", "4"), ("txtSizeIECMt", "A3"), ("txttotQntyReq", "5"));
        var slno = (string)Db.Scalar("SELECT slno FROM iec_plan WHERE strtloc=@p", ("@p", place));
        b.Submit("btnSave", ("txtStrategicLoc", place + " east"), ("txtReqNoIECMt", required), ("txtSizeIECMt", "A3"), ("txttotQntyReq", total));
        Assert.Equal("Fields are mandetory", Alert(b));
        Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM iec_plan WHERE strtloc=@p", ("@p", place + " east")));

        b.Get("dataentryiecplanedit.aspx");
        b.Submit("btnShow", ("ddlDate", slno), ("ddlIECMaterialShow", slno));
        b.Submit("btnSave", ("txtReqNoIECMt", required), ("txttotQntyReq", total));
        Assert.Equal("Fields are mandetory", Alert(b));
        Assert.Equal("4 5", Db.Scalar("SELECT CONCAT_WS(' ', reqnoiecmat, totqntyreq) FROM iec_plan WHERE slno=@s", ("@s", slno)));
    }

    [Fact]
    public void ReportsSayWhenTheUlbHasNoRows()
    {
        // Sets up a ULB with no rows of either kind. INSERT IGNORE lets the run go on if the code
        // already exists, and the finally block removes it even when an assertion fails.
        Db.Exec("INSERT IGNORE INTO ulb_master VALUES ('99404', 'Emptytown (99404)')");
        try
        {
            foreach (var page in new[] { "reporteh.aspx", "report_iec.aspx" })
            {
                var b = Open(page, "admin", "admin123");
                // The admin user chooses the ULB from ddlULB.
                b.Submit("btnShow", ("ddlULB", "99404"));
                Assert.Equal("No Recor exist", Alert(b));
                // With no rows, the export answers with an HTML page rather than a workbook.
                Export(b);
                Assert.Equal("text/html", b.Response.Content.Headers.ContentType.MediaType);
            }
        }
        finally { Db.Exec("DELETE FROM ulb_master WHERE ulb_code='99404'"); }
    }

    [Fact]
    public void NirmalSathiHouseholdsAreSavedOneAfterAnother()
    {
        var name = Unique("Rina");
        var b = Open("nirmalsathihh.aspx");
        // The no-waste count starts at 0 and reads 0 again after each save.
        Assert.Equal("0", b.Value("txtnowastehh"));
        // The first entry balances: 10 assigned = 4 segregated + 3 mixed + 1 no waste + 1
        // resistant + 1 closed.
        b.Submit("btnSave", ("txtentrydt", "15/03/2024"), ("txtNSName", name), ("txtNBtagged", "1"), ("txtWardNo", "7"), ("txthhasigned", "10"),
            ("txthhgvsegwaste", "4"), ("txthhgvmixedwaste", "3"), ("txtnowastehh", "1"), ("txtresisthh", "1"), ("txtresisthhnm", "Ghosh"),
            ("txtclosedhh", "1"), ("txtclosedhhnm", "Paul"), ("txtGVPidentifed", "2"), ("txtGVPlocation", "Rail gate"));
        Assert.Equal("Record saved Successfully", Alert(b));
        Assert.Equal("0", b.Value("txtnowastehh"));
        // The second entry gives only 2 assigned and 2 segregated. In the stored text its omitted
        // counts read 0, while the name and location columns vanish because CONCAT_WS skips NULLs,
        // which leaves five zeros after "7 2 2".
        b.Submit("btnSave", ("txtentrydt", "16/03/2024"), ("txtNSName", name), ("txtWardNo", "7"), ("txthhasigned", "2"), ("txthhgvsegwaste", "2"));
        Assert.Equal("Record saved Successfully", Alert(b));
        Assert.Equal("10001 2024-03-15 1 7 10 4 3 1 1 Ghosh 1 Paul 2 Rail gate; 10001 2024-03-16 0 7 2 2 0 0 0 0 0",
            Db.Scalar("SELECT GROUP_CONCAT(CONCAT_WS(' ', ulb_code, entry_dt, nb_assigned, ward_no, hh_assigned, hh_gv_segwaste, hh_gv_mixwaste, hh_gv_nowaste, resistant_hh, nm_resistant_hh, closed_hh, nm_closed_hh, gvp, gvp_location) ORDER BY entry_dt SEPARATOR '; ') FROM nirmalsathi_households WHERE ns_name=@n", ("@n", name)));
    }

    [Theory]
    [InlineData("15/03/2024", "10", "Record already exist")]
    [InlineData("17/03/2024", "11", "Total Household must be sum of households giving segregate waste, mixed waste, no waste, resist households and closed households")]
    public void NirmalSathiHouseholdsRefuseRepeatsAndWrongTotals(string date, string assigned, string message)
    {
        var name = Unique("Mita");
        var b = Open("nirmalsathihh.aspx");
        // The first save balances, with 10 assigned and 10 segregated.
        b.Submit("btnSave", ("txtentrydt", "15/03/2024"), ("txtNSName", name), ("txthhasigned", "10"), ("txthhgvsegwaste", "10"));
        // The repeat case reuses the date with the name upper-cased, so the name match ignores
        // case. The other case uses a new date but posts 11 assigned against 10 segregated. In
        // both cases the typed total stays on the form and only the first row exists.
        b.Submit("btnSave", ("txtentrydt", date), ("txtNSName", name.ToUpper()), ("txthhasigned", assigned), ("txthhgvsegwaste", "10"));
        Assert.Equal(message, Alert(b));
        Assert.Equal(assigned, b.Value("txthhasigned"));
        Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM nirmalsathi_households WHERE ns_name=@n", ("@n", name)));
    }

    [Fact]
    public void ToiletEstimateFormShowsItsFields()
    {
        var b = Open("dataentryconservancy.aspx");
        // The form must offer the toilet category list and the estimate amount field.
        Assert.Contains("ddlToiletCategory", b.Fields().Keys);
        Assert.Contains("txta10_estm_amt", b.Fields().Keys);
        // Saving with only a location and a ward must not end in a server error, and the page must
        // keep the typed location.
        b.Submit("btnSave", ("txtLocation", "Bus terminus"), ("txtward", "4"));
        Assert.Equal(200, (int)b.Response.StatusCode);
        Assert.Equal("Bus terminus", b.Value("txtLocation"));
    }
}
