/*
 * Drives the household collection, vehicle deployment, vehicle master and vehicle service pages
 * through logged-in sessions. Each step's alert, the rows written to the database and the report
 * and export output are checked. The household test builds grid rows through the grid footer
 * before saving the plan header, then edits one row through its generated control prefix. Reports
 * are compared on HTML with line breaks stripped and on xlsx rows, and dates entered day-first
 * appear month-first in both. Each vehicle test registers its own vehicle through RegisterVehicle
 * before using it.
 */
using System.Text.RegularExpressions;

// House-to-house collection plan, vehicle deployment plan, vehicle master and vehicle service pages, with their reports.
public class TransportTests
{
    /// <summary>
    /// Puts a space between the prefix and eight GUID hex digits, for example "Sathi 1a2b3c4d".
    /// </summary>
    static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>
    /// Removes each line break together with the whitespace around it, so cells the page writes on
    /// separate lines can be matched as one run of &lt;td&gt; cells. Spaces inside a line stay.
    /// </summary>
    static string Flat(string html) => Regex.Replace(html, @"\s*\n\s*", "");

    static List<List<string>> Export(Browser b)
    {
        // Posts the export button's image coordinates with no event target. Callers read the
        // Content-Disposition header from b.Response afterwards.
        b.PostBack(null, ("btnExprotExcel.x", "5"), ("btnExprotExcel.y", "5"));
        return Xlsx.Rows(b.Body);
    }

    // The name prefix of the household grid's footer row, or of the row that shows the given text.
    static string GridRow(Browser b, string text = null) => text == null
        ? Regex.Match(b.Html, @"name=""(grdVwTRData\$ctl\d+)\$btnAdd""").Groups[1].Value
        : Regex.Match(b.Html, Regex.Escape(text) + @"</td>.*?__doPostBack\(&#39;(grdVwTRData\$ctl\d+)\$lnkEdit", RegexOptions.Singleline).Groups[1].Value;

    static void AddHousehold(Browser b, string name, string road, string date, string given)
    {
        // GridRow without text finds the footer's $btnAdd name, and every field is posted under
        // that same prefix with the Add button as submitter.
        var f = GridRow(b);
        b.Submit(f + "$btnAdd", (f + "$txthouseholdname", name), (f + "$txtholdingno", "H-12"), (f + "$txtroad", road), (f + "$txtnamewgu", "HH"),
            (f + "$txtdateof", date), (f + "$ddlwastegiven", given), (f + "$ddlwastegivensm", "No"));
    }

    [Fact]
    public void HouseToHousePlanIsSavedEditedAndReported()
    {
        // The sathi name finds the master row, and the three household names find grid rows and
        // export lines.
        string sathi = Unique("Sathi"), first = Unique("Ram"), second = Unique("Sita"), third = Unique("Gita");
        // Next's upper bound is exclusive, so the ward falls in 1000..99998.
        var ward = new Random().Next(1000, 99999).ToString();
        var b = Browser.LogIn("barasat", "barasat123");
        b.Get("dataentrytr.aspx");
        Assert.Equal("Barasat (10001)", b.Text("lblUser"));
        AddHousehold(b, first, "Station Road", "05/03/2024", "Yes");
        AddHousehold(b, second, "Station Road", "06/03/2024", "No");
        // The added row shows in the grid, with a midnight time after the date, before the plan is
        // saved.
        Assert.Contains($"<td>{second}</td><td>H-12</td><td>Station Road</td><td>HH</td><td>06/03/2024 00:00:00</td><td>No</td><td>No</td>", b.Html);
        // Ward 0 is refused as missing.
        b.Submit("btnSave", ("txtWard", "0"));
        Assert.Contains("alert('Fields are mandetory')", b.Html);
        b.Submit("btnSave", ("txtWard", ward), ("txtFromHouse", "1"), ("txtToHouse", "50"), ("txtTotNoHouseholds", "50"), ("txtMicPlanOrg", "Org"),
            ("txtNirmalSathi", sathi), ("txtNirmalBandhu", "Bandhu B"), ("ddlMonth", "March"), ("ddlYear", "2024"));
        Assert.Contains("alert('Record saved Successfully')", b.Html);
        // The master serial links the detail rows. slid numbers households from 1 in the order
        // they were added, and date_col is stored year-first.
        var slno = (string)Db.Scalar("SELECT slno FROM htoh_plan_master WHERE nirmal_sathi=@s", ("@s", sathi));
        const string details = "SELECT GROUP_CONCAT(CONCAT_WS(' ', slid, hhname, road, date_col, wstcoll) ORDER BY slid SEPARATOR ', ') FROM htoh_plan_detail WHERE slno=@s";
        Assert.Equal($"1 {first} Station Road 2024-03-05 Yes, 2 {second} Station Road 2024-03-06 No", Db.Scalar(details, ("@s", slno)));

        // The edit page lists the saved plan; a row is edited, a household added, the header changed.
        b.Get("dataentrytredit.aspx");
        // The ward list pairs each plan's serial, as its value, with the ward as its text.
        Assert.Contains((slno, ward), b.Options("ddlWard"));
        // Both lists are posted with the serial, because ddlWard's values are serials as well.
        b.Submit("btnShow", ("ddlDate", slno), ("ddlWard", slno));
        Assert.Equal(ward, b.Value("txtWard"));
        Assert.Equal("March", b.Value("ddlMonth"));
        // Finds the prefix of the row whose cell ends with the first household's name, then opens
        // that row for editing.
        var row = GridRow(b, first);
        b.PostBack(row + "$lnkEdit");
        Assert.Equal("05/03/2024", b.Value(row + "$txtdateofedit"));
        Assert.Equal("Yes", b.Value(row + "$ddlwastegivenedit"));
        // The update posts a new road and date in the edit row's fields.
        b.PostBack(row + "$lnkUpdate", (row + "$txtroadedit", "Canal Road"), (row + "$txtdateofedit", "07/03/2024"));
        AddHousehold(b, third, "Lake Road", "08/03/2024", "Yes");
        b.Submit("btnSave", ("txtNirmalBandhu", ""));
        Assert.Contains("alert('Fields are mandetory')", b.Html);
        b.Submit("btnSave", ("txtNirmalBandhu", "Bandhu C"));
        Assert.Contains("alert('Record updated successfully')", b.Html);
        // The boolean upd_dt IS NOT NULL concatenates as 1, so "Bandhu C 1" means the new bandhu
        // was saved and the update time was set.
        Assert.Equal("Bandhu C 1", Db.Scalar("SELECT CONCAT_WS(' ', nirmal_bandhu, upd_dt IS NOT NULL) FROM htoh_plan_master WHERE slno=@s", ("@s", slno)));
        // The edited first row keeps slid 1, the second row is unchanged, and the added household
        // gets slid 3.
        Assert.Equal($"1 {first} Canal Road 2024-03-07 Yes, 2 {second} Station Road 2024-03-06 No, 3 {third} Lake Road 2024-03-08 Yes", Db.Scalar(details, ("@s", slno)));

        b.Get("reporttr.aspx");
        b.Submit("btnShow");
        // Flat is needed because the page spreads a row's cells over several lines.
        Assert.Contains($"<td>Barasat (10001)</td><td>{ward}</td><td>1</td><td>50</td><td>50</td><td>Org</td><td>{sathi}</td><td>Bandhu C</td><td>March</td><td>2024</td>", Flat(b.Html));
        var rows = Export(b);
        // The header text must match exactly, including the two spaces after the semicolon; the
        // file name joins the ULB label and the report title.
        Assert.Equal("attachment;  filename=Barasat (10001)_Household Waste Collection Tracking Register.xlsx", b.Response.Content.Headers.GetValues("Content-Disposition").Single());
        // In the export, a plan row is followed by a heading row and then one row per household.
        // From the plan row, +1 is the heading, +2 the first household and +4 the third.
        var plan = rows.FindIndex(r => r.Contains(sathi));
        Assert.Equal(new[] { "Barasat (10001)", ward, "1", "50", "50", "Org", sathi, "Bandhu C", "March", "2024" }, rows[plan]);
        Assert.Equal("Name of the Household", rows[plan + 1][1]);
        Assert.Equal(new[] { "1", first, "H-12", "Canal Road", "HH", "03/07/2024", "Yes", "No" }, rows[plan + 2].Take(8));
        Assert.Equal(new[] { "3", third, "H-12", "Lake Road", "HH", "03/08/2024", "Yes", "No" }, rows[plan + 4].Take(8));
    }

    [Fact]
    public void VehicleDeploymentPlanIsSavedEditedAndReported()
    {
        var random = new Random();
        // The random ward and population together pick out this run's row.
        string ward = random.Next(1000, 99999).ToString(), population = random.Next(10000, 99999).ToString();
        var b = Browser.LogIn("barasat", "barasat123");
        b.Get("dataentryvehicle.aspx");
        b.Submit("btnSave", ("txtWard", "0"));
        Assert.Contains("alert('Fields are mandetory')", b.Html);
        // The dry-waste tricycle field is left out here, and it comes back empty on the edit page.
        b.Submit("btnSave", ("txtDateof", "25/03/2021"), ("txtWard", ward), ("txtPresenthousehold", "1200"), ("txtPresentPopulation", population),
            ("txtwastegengpcd", "450.5"), ("txtdrywastemtmt", "0.9"), ("txtwetwastemtmt", "1.35"), ("txtpedaltricvwetwst", "3"));
        Assert.Contains("alert('Record saved Successfully')", b.Html);
        var slno = (string)Db.Scalar("SELECT slno FROM vehiclecal_plan WHERE ward_no=@w AND present_population=@p", ("@w", ward), ("@p", population));

        b.Get("dataentryvcedit.aspx");
        // The date list shows the entry date day-first, with the serial as its value.
        Assert.Contains((slno, "25/03/2021"), b.Options("ddlDate"));
        b.Submit("btnShow", ("ddlDate", slno), ("ddlWard", slno));
        Assert.Equal("25/03/2021", b.Value("txtDateof"));
        // 450.5 comes back padded to 450.50.
        Assert.Equal("450.50", b.Value("txtwastegengpcd"));
        Assert.Equal("", b.Value("txtpedaltricvdrywst"));
        // "12OO" ends in the letter O, not zeros, so the numeric check rejects it.
        b.Submit("btnSave", ("txtPresenthousehold", "12OO"));
        Assert.Contains("alert('Enter numbers only')", b.Html);
        b.Submit("btnSave", ("txtPresenthousehold", "1250"));
        Assert.Contains("alert('Record updated successfully')", b.Html);
        // entrdt reads back year-first, and the 1 shows that upd_dt was set.
        Assert.Equal("2021-03-25 1250 1", Db.Scalar("SELECT CONCAT_WS(' ', entrdt, present_household, upd_dt IS NOT NULL) FROM vehiclecal_plan WHERE slno=@s", ("@s", slno)));

        b.Get("reportvc.aspx");
        b.Submit("btnShow");
        // The report pads values to two decimals: 0.9 becomes 0.90 and 3 becomes 3.00.
        var cells = new[] { "Barasat (10001)", "03/25/2021", ward, "1250", population, "450.50", "0.00", "0.90", "1.35", "", "3.00" };
        Assert.Contains(string.Concat(cells.Select(c => $"<td>{c}</td>")), Flat(b.Html));
        var rows = Export(b);
        Assert.Equal("attachment;  filename=Barasat (10001)_Details of Vehicles Calculations.xlsx", b.Response.Content.Headers.GetValues("Content-Disposition").Single());
        // The third export row, eleventh column, holds the heading for the wet-waste tricycle
        // count.
        Assert.Equal("Pedal Tri Cycle Van @81 Kg/trip/day for Wet waste", rows[2][10]);
        // The first eleven cells of one export row must equal the HTML cells, decimals included.
        Assert.Contains(rows, r => r.Take(11).SequenceEqual(cells));

        // Another date picked after Show does not take the plan shown: Save still writes the plan shown.
        b.Get("dataentryvehicle.aspx");
        // A second plan in the same ward gives the date list another serial to switch to.
        b.Submit("btnSave", ("txtDateof", "26/03/2021"), ("txtWard", ward), ("txtPresenthousehold", "900"), ("txtPresentPopulation", population));
        var other = (string)Db.Scalar("SELECT slno FROM vehiclecal_plan WHERE ward_no=@w AND present_household=900", ("@w", ward));
        b.Get("dataentryvcedit.aspx");
        b.Submit("btnShow", ("ddlDate", slno), ("ddlWard", slno));
        b.PostBack("ddlDate", ("ddlDate", other));
        b.Submit("btnSave", ("txtPresenthousehold", "1300"));
        // Ordered by serial, only the plan shown before the date change carries 1300, and the
        // other plan keeps 900.
        Assert.Equal("1300 900", Db.Scalar("SELECT GROUP_CONCAT(present_household ORDER BY slno SEPARATOR ' ') FROM vehiclecal_plan WHERE slno IN (@s, @o)", ("@s", slno), ("@o", other)));
    }

    // Registers a vehicle of Barasat on the vehicle master page; returns its registration number and serial.
    static (string Reg, string Slno) RegisterVehicle(Browser b)
    {
        // The number must be new each run, because a repeated registration is refused.
        var reg = Unique("WB-01");
        b.Get("Data_Entry_vchl_master.aspx");
        b.Submit("btnSave", ("txtDateof", "20/02/2024"), ("ddlTypeOfVehicle", "Compactor"), ("txtCompanyMake", "Tata"), ("txtRegistrNo", reg), ("txtCapacity", "3 MT"),
            ("txtPurchPrice", "250000"), ("txtPurchaseDate", "01/02/2024"), ("txtRcvrNm", "R. Sen"), ("txtRcvrDt", "05/02/2024"), ("txtCommDt", "10/02/2024"),
            ("txtChasisNo", "CH1"), ("txtEngNo", "EN1"), ("txtNoSrvContract", "4"), ("txtNoSrvDone", "1"), ("txtULBInchrgNm", "S. Paul"),
            ("txtULBInchrgPhNo", "9830000000"), ("ddlFunctional", "Functional"));
        Assert.Contains("alert('Record saved Successfully')", b.Html);
        return (reg, (string)Db.Scalar("SELECT slno FROM vehicle_master WHERE reg_no=@r", ("@r", reg)));
    }

    [Fact]
    public void VehicleIsRegisteredOnceAndReportedWithCsv()
    {
        var b = Browser.LogIn("barasat", "barasat123");
        var (reg, slno) = RegisterVehicle(b);
        // The same number is posted again with capacity filled, so the duplicate check is what
        // refuses it.
        b.Submit("btnSave", ("txtRegistrNo", reg), ("txtCapacity", "3 MT"));
        Assert.Contains("alert('Registration No. already exist')", b.Html);
        // A new number with an empty capacity trips the mandatory check instead.
        b.Submit("btnSave", ("txtRegistrNo", Unique("WB-02")), ("txtCapacity", ""));
        Assert.Contains("alert('Fields are mandetory')", b.Html);
        // The price is stored as 250000.00. CONCAT_WS skips NULLs, so the three date columns yield
        // only two dates, meaning one of comming_dt and onroad_opr_dt is empty.
        Assert.Equal("Compactor 250000.00 2024-02-01 2024-02-10 Functional", Db.Scalar("SELECT CONCAT_WS(' ', vch_type, purch_price, purch_dt, comming_dt, onroad_opr_dt, func_nonfunc) FROM vehicle_master WHERE slno=@s", ("@s", slno)));

        b.Get("reportvchmstdtl.aspx");
        b.Submit("btnShow");
        // The report cells show dates month-first, with an empty cell between the engine number
        // and the service contract count.
        var cells = new[] { "Barasat (10001)", "02/20/2024", "Compactor", "Tata", reg, "3 MT", "250000.00", "02/01/2024", "R. Sen", "02/05/2024", "02/10/2024", "CH1", "EN1", "", "4", "1", "S. Paul", "9830000000", "Functional" };
        Assert.Contains(string.Concat(cells.Select(c => $"<td>{c}</td>")), Flat(b.Html));
        var rows = Export(b);
        Assert.Equal("Vehicle Master", rows[0][0]);
        // The export shows the price as 250000 where the HTML shows 250000.00; every other cell
        // must be equal.
        Assert.Contains(rows, r => r.SequenceEqual(cells.Select(c => c == "250000.00" ? "250000" : c)));
        b.Get("reportvchmstdtl.aspx");
        // The download link returns a CSV instead, with quoted fields, day-first dates and the
        // price with two decimals.
        b.PostBack("Linkdownload");
        Assert.Equal("attachment; filename=Vehicle Master.csv", b.Response.Content.Headers.GetValues("Content-Disposition").Single());
        Assert.Contains($"\"Barasat (10001)\",\"20/02/2024\",\"Compactor\",\"Tata\",\"{reg}\",\"3 MT\",\"250000.00\",\"01/02/2024\"", b.Html);
    }

    [Fact]
    public void VehicleServiceIsEnteredEditedAndReported()
    {
        var b = Browser.LogIn("barasat", "barasat123");
        var (reg, vehicle) = RegisterVehicle(b);
        b.Get("dataentryvchlsrvdtl.aspx");
        // The entry page's registration list uses the vehicle master serial as value and the
        // registration number as text.
        Assert.Contains((vehicle, reg), b.Options("ddlVchRegNo"));
        // Choosing the item posts back and fills in its unit and unit price.
        b.PostBack("ddlConsSprsNm", ("ddlVchRegNo", vehicle), ("ddlConsSprsNm", "0000000003"));
        Assert.Equal("Litre 380.50", b.Value("txtUnitNm") + " " + b.Value("txtUnitPrice"));
        // The quantity postback recomputes the total: 2 × 380.50 = 761, shown without trailing
        // zeros.
        b.PostBack("txtQnty", ("txtQnty", "2"));
        Assert.Equal("761", b.Value("txtTotalPrice"));
        // Service number 0 counts as missing.
        b.Submit("btnSave", ("ddlServNo", "0"));
        Assert.Contains("alert('Fields are mandetory')", b.Html);
        b.Submit("btnSave", ("ddlServNo", "1"), ("txtDateof", "10/03/2024"), ("txtSrvPrvNm", "Auto Care"), ("txtExpiryDt", "10/03/2025"), ("ddlCategory", "Consumables"));
        Assert.Contains("alert('Record saved Successfully')", b.Html);
        // The second item is posted with quantity 4 for service 2. Its stored total of 26000.00
        // means a unit price of 6500.
        b.PostBack("ddlConsSprsNm", ("ddlVchRegNo", vehicle), ("ddlConsSprsNm", "0000000004"), ("txtQnty", "4"));
        b.Submit("btnSave", ("ddlServNo", "2"), ("txtDateof", "12/03/2024"), ("txtExpiryDt", "12/03/2025"), ("ddlCategory", "Spares"));
        Assert.Contains("alert('Record saved Successfully')", b.Html);
        // Service 1 is already recorded for this vehicle, so it is refused.
        b.Submit("btnSave", ("ddlVchRegNo", vehicle), ("ddlServNo", "1"));
        Assert.Contains("alert('Service No. for this registration already exist')", b.Html);
        const string lines = "SELECT GROUP_CONCAT(CONCAT_WS(' ', servc_no, servc_dt, expiry_dt, consbl_spares_name, qnty, qnty_price) ORDER BY servc_no SEPARATOR ', ') FROM vehicle_service_dtl WHERE reg_no=@r";
        // Rows come ordered by service number, with quantities and totals stored with two
        // decimals.
        Assert.Equal("1 2024-03-10 2025-03-10 Engine Oil 2.00 761.00, 2 2024-03-12 2025-03-12 Tyre 4.00 26000.00", Db.Scalar(lines, ("@r", reg)));

        // Picking the vehicle loads its service numbers and the spare parts of the first one.
        b.Get("dataentryvchlsrvdtledit.aspx");
        // The edit page's registration list uses the number itself as value, unlike the entry
        // page's serial.
        b.PostBack("ddlRegNo", ("ddlRegNo", reg));
        Assert.Equal(new[] { ("1", "1"), ("2", "2") }, b.Options("ddlServNo"));
        Assert.Equal(new[] { ("Engine Oil", "Engine Oil") }, b.Options("ddlSprPartsNm"));
        b.Submit("btnShow");
        // Show loads service 1, the first in the list, with its dates day-first.
        Assert.Equal("10/03/2024 10/03/2025 1 Engine Oil 2.00", string.Join(" ", new[] { "txtDateof", "txtExpiryDt", "ddlSrv", "ddlConsSprsNm", "txtQnty" }.Select(b.Value)));
        b.PostBack("txtQnty", ("txtQnty", "3"));
        // 3 × 380.50 = 1141.5.
        Assert.Equal("1141.5", b.Value("txtTotalPrice"));
        // Moving the line to service 2, which already exists, is refused.
        b.Submit("btnSave", ("ddlSrv", "2"));
        Assert.Contains("alert('Service No. for this registration already exist')", b.Html);
        // Moving it to the free number 3 is saved, and the line keeps its dates.
        b.Submit("btnSave", ("ddlSrv", "3"), ("txtSrvPrvNm", "Auto Care Ltd"));
        Assert.Contains("alert('Record updated successfully')", b.Html);
        // After the move, service 2 lists first and the edited line follows as service 3.
        Assert.Equal("2 2024-03-12 2025-03-12 Tyre 4.00 26000.00, 3 2024-03-10 2025-03-10 Engine Oil 3.00 1141.50", Db.Scalar(lines, ("@r", reg)));

        // The Administrator gets the registration numbers of the first ULB in the list, Barasat.
        var admin = Browser.LogIn("admin", "admin123");
        admin.Get("dataentryvchlsrvdtledit.aspx");
        Assert.Contains((reg, reg), admin.Options("ddlRegNo"));

        b.Get("reportvchmstdtl.aspx");
        var rows = Export(b);
        // The export adds the service line with unpadded numbers and month-first dates, with an
        // empty cell between the provider and the expiry date.
        Assert.Contains(rows, r => r.SequenceEqual(new[] { "Barasat (10001)", reg, "3", "03/10/2024", "Auto Care Ltd", "", "03/10/2025", "Consumables", "Engine Oil", "Litre", "380.5", "3", "1141.5" }));
    }

    [Theory]
    [InlineData("reporttr.aspx")]
    [InlineData("reportvc.aspx")]
    [InlineData("reportvchmstdtl.aspx")]
    public void ReportOfAUlbWithoutRecordsSaysSo(string page)
    {
        // Expects ULB 10002 to have none of these records, since nothing is deleted first.
        var b = Browser.LogIn("admin", "admin123");
        b.Get(page);
        b.Submit("btnShow", ("ddlULB", "10002"));
        Assert.Contains("alert('No Recor exist')", b.Html);
    }
}
