/*
 * Exercises the asset register pages as an admin and as a ULB user: registering printers, editing
 * them in a grid, deleting them behind a password, and reading the report on screen, as CSV and as
 * Excel. Register fills the whole entry form, and the tests find saved rows by the serial the page
 * builds from the building and the Item No. ShowGrid opens a building and floor and returns the
 * row index that the Edit$ and Delete$ postback arguments need. Field finds the prefixed names of
 * controls inside the edited grid row. Random six-digit Item Nos keep runs apart.
 */
using System.Text.RegularExpressions;

// Asset register: register, edit, delete and report pages.
public class AssetRegisterTests
{
    // Registers a printer with the given Item No (the serial becomes <building prefix>/PRINTER/<no>).
    static void Register(Browser b, string building, string floor, int no, params (string, string)[] more)
    {
        b.Get("assetregister.aspx");
        // more appends optional fields, such as the warranty ones, after the required ones.
        b.Submit("btnSave", new[] { ("ddlItemType", "Printer"), ("txtItemName", $"Asset {no}"), ("txtItemDescription", no.ToString()), ("txtItemSerialNo", "x"),
            ("txtitemMake", "HP"), ("ddlBldgInstalled", building), ("ddlFloorInstalled", floor), ("ddlCellInstalled", "IT"), ("txtRoomNo", "101"),
            ("txtAssignedTo", "R Das"), ("txtAssignedToDesig", "Clerk"), ("txtItemPurchasePrice", "15000"), ("txtPurchaseDt", "01/04/2023"),
            ("txtInstallationDt", "05/04/2023") }.Concat(more).ToArray());
        Assert.Contains("alert('Record saved Successfully')", b.Html);
    }

    // Opens the edit or delete grid for a building and floor and returns the grid row index of the asset.
    static int ShowGrid(Browser b, string building, string floor, int no)
    {
        // The building is chosen by postback first, then Show is submitted with the floor.
        b.PostBack("ddlBldgInstalled", ("ddlBldgInstalled", building));
        b.Submit("btnShow", ("ddlFloorInstalled", floor));
        var rows = Regex.Matches(Regex.Match(b.Html, "id=\"grdVwTRData\".*?</table>", RegexOptions.Singleline).Value, "<tr>(.*?)</tr>", RegexOptions.Singleline);
        // Only attribute-free tr rows are counted, and subtracting one skips the header row, so
        // the result is the data-row index; an asset missing from the grid gives -2.
        return rows.Select(r => r.Value).ToList().FindIndex(r => r.Contains($"Asset {no}<")) - 1;
    }

    /// <summary>
    /// Each report row becomes its plain td cells joined by |, so a header row without td gives an
    /// empty string and a whole row can be matched as one string.
    /// </summary>
    static List<string> Report(Browser b) =>
        Regex.Matches(Regex.Match(b.Html, "<table id=\"tableReport\">.*?</table>", RegexOptions.Singleline).Value, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline)
            .Select(r => string.Join("|", Regex.Matches(r.Groups[1].Value, "<td>(.*?)</td>", RegexOptions.Singleline).Select(c => c.Groups[1].Value))).ToList();

    /// <summary>
    /// Controls in the grid's edit row post under prefixed names, so the full name is found by its
    /// $id suffix; First throws if no such field is on the page.
    /// </summary>
    static string Field(Browser b, string id) => b.Fields().Keys.First(k => k.EndsWith("$" + id));

    [Fact]
    public void RegisterEditAndReportAnAsset()
    {
        int no = Random.Shared.Next(100000, 999999);
        string serial = $"TALSAVIK/PRINTER/{no}";
        var b = Browser.LogIn("admin", "admin123");
        Register(b, "TALSAVIK Building", "Third Floor", no, ("ddlUnderWarranty", "Yes"), ("txtWarrantyStartDt", "01/04/2023"), ("txtWarrantyEndDt", "31/03/2024"),
            ("ddlLstSrvceDoneThrough", "Warranty"), ("txtLastSrvcDt", "10/10/2023"));
        // The day-first purchase date is stored as a date; only the current row, with status Y, is
        // read.
        Assert.Equal("2023-04-01", Db.Scalar("SELECT DATE_FORMAT(item_purchase_date, '%Y-%m-%d') FROM assets_master WHERE item_slno=@s AND current_status='Y'", ("@s", serial)));

        b.Get("assetregisteredit.aspx");
        int row = ShowGrid(b, "TALSAVIK Building", "Third Floor", no);
        // The Edit$n event argument puts grid row n into edit mode.
        b.PostBack("grdVwTRData", ("__EVENTARGUMENT", $"Edit${row}"));
        Assert.Equal("01/04/2023", b.Fields()[Field(b, "txtitem_purchase_dateedit")]);
        Assert.Equal("Printer", b.Fields()[Field(b, "ddlitem_typeedit")]);
        // The Update link's generated control name is read from its HTML-escaped __doPostBack
        // call.
        string update = Regex.Match(b.Html, @"__doPostBack\(&#39;(grdVwTRData\$ctl\d+\$ctl\d+)&#39;,&#39;&#39;\)"">Update").Groups[1].Value;
        b.PostBack(update, (Field(b, "txtroom_noedit"), "R-" + no), (Field(b, "txtitem_install_dateedit"), "06/04/2023"));
        // Update shows the new room in the grid; Save then writes it, as the query below checks.
        Assert.Contains($"<td>R-{no}</td>", b.Html);
        b.Submit("btnSave");
        Assert.Contains("alert('Record saved Successfully')", b.Html);
        Assert.Equal("R-" + no, Db.Scalar("SELECT room_no FROM assets_master WHERE item_slno=@s AND current_status='Y'", ("@s", serial)));

        // The report as a ULB user: the table, the CSV and the Excel register.
        var u = Browser.LogIn("barasat", "barasat123");
        u.Get("assetregisterreport.aspx");
        u.Submit("btnShow");
        // The ULB user's report includes the asset the admin registered; the empty fields between
        // warranty and service come out as empty |-separated cells.
        Assert.Contains($"Printer|Asset {no}|{no}|{serial}|HP|TALSAVIK Building|Third Floor|IT|R-{no}|R Das|Clerk|15000.00|01/04/2023|06/04/2023|Yes|01/04/2023|31/03/2024|No|||Warranty|10/10/2023|Functional", Report(u));
        u.PostBack("Linkdownload");
        Assert.Equal("attachment; filename=ASSET REGISTER.csv", u.Response.Content.Headers.GetValues("Content-Disposition").Single());
        Assert.Contains($"\"Printer\",\"Asset {no}\",\"{no}\",\"{serial}\",", u.Html);
        u.Get("assetregisterreport.aspx");
        u.PostBack("", ("btnExprotExcel.x", "5"), ("btnExprotExcel.y", "5"));
        var sheet = Xlsx.Rows(u.Body);
        // Row 1 of the sheet holds the headers, with the status in column 22.
        Assert.Equal("Functional/Non Functional", sheet[1][22]);
        var asset = sheet.Single(r => r.Count > 3 && r[3] == serial);
        // Excel shows the price without decimals.
        Assert.Equal(new[] { "Printer", $"Asset {no}", "15000", "01/04/2023", "06/04/2023", "Functional" }, new[] { asset[0], asset[1], asset[11], asset[12], asset[13], asset[22] });
    }

    [Fact]
    public void RegisterRefusesBadEntriesAndASerialAlreadyRegistered()
    {
        int no = Random.Shared.Next(100000, 999999);
        var b = Browser.LogIn("admin", "admin123");
        Register(b, "MIDERIX Campus", "First Floor", no);
        b.Submit("btnSave", ("txtItemName", "A"), ("txtItemDescription", "abc"), ("txtItemSerialNo", "x"), ("txtRoomNo", "1"), ("txtAssignedTo", "R"));
        // A non-numeric Item No is refused.
        Assert.Contains("alert('Item No must be number')", b.Html);
        b.Submit("btnSave", ("txtItemName", "A"), ("txtItemDescription", "5"), ("txtItemSerialNo", "x"), ("txtRoomNo", ""), ("txtAssignedTo", "R"));
        // A blank room number is caught as missing.
        Assert.Contains("alert('Fields are mandetory')", b.Html);
        b.Submit("btnSave", ("txtItemName", "A"), ("txtItemDescription", no.ToString()), ("txtItemSerialNo", $"ILGUSCAMPUS/PRINTER/{no}"), ("txtRoomNo", "1"), ("txtAssignedTo", "R"));
        // Posting the serial that the first save produced is refused, and the count shows only one
        // row with it.
        Assert.Contains("alert('Asset already registered')", b.Html);
        Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM assets_master WHERE item_slno=@s", ("@s", $"ILGUSCAMPUS/PRINTER/{no}")));
    }

    [Fact]
    public void EditRefusesTheSerialOfAnotherCurrentAsset()
    {
        // The upper bound is 999998 so that no + 1 is still a six-digit Item No.
        int no = Random.Shared.Next(100000, 999998);
        var b = Browser.LogIn("admin", "admin123");
        Register(b, "MIDERIX Canteen", "Second Floor", no);
        Register(b, "MIDERIX Canteen", "Second Floor", no + 1);
        b.Get("assetregisteredit.aspx");
        int row = ShowGrid(b, "MIDERIX Canteen", "Second Floor", no);
        b.PostBack("grdVwTRData", ("__EVENTARGUMENT", $"Edit${row}"));
        string update = Regex.Match(b.Html, @"__doPostBack\(&#39;(grdVwTRData\$ctl\d+\$ctl\d+)&#39;,&#39;&#39;\)"">Update").Groups[1].Value;
        // The edited serial is the second printer's.
        b.PostBack(update, (Field(b, "txtitem_slnoedit"), $"ILGUSCANTEEN/PRINTER/{no + 1}"));
        b.Submit("btnSave");
        Assert.Contains("alert('Asset already registered with the same serial no')", b.Html);
        // The first printer keeps its own serial.
        Assert.Equal($"ILGUSCANTEEN/PRINTER/{no}", Db.Scalar("SELECT item_slno FROM assets_master WHERE item_name=@n", ("@n", $"Asset {no}")));
    }

    [Fact]
    public void DeleteAsksForThePasswordThenDeletesTheAsset()
    {
        int no = Random.Shared.Next(100000, 999999);
        var b = Browser.LogIn("admin", "admin123");
        Register(b, "MIDERIX Hostel", "Fourth Floor", no);
        b.Get("assetregisterdelete.aspx");
        // Until the password is validated, the building list is not on the page.
        Assert.DoesNotContain("ddlBldgInstalled", b.Html);
        b.Submit("btnValidatePassword", ("txtDeletePassword", "wrong"));
        Assert.Contains("alert('Invalid Password')", b.Html);
        Assert.DoesNotContain("ddlBldgInstalled", b.Html);
        // The expected password is read from assets_deletion_pwd.
        b.Submit("btnValidatePassword", ("txtDeletePassword", (string)Db.Scalar("SELECT passwd FROM assets_deletion_pwd")));
        int row = ShowGrid(b, "MIDERIX Hostel", "Fourth Floor", no);
        b.PostBack("grdVwTRData", ("__EVENTARGUMENT", $"Delete${row}"));
        Assert.Contains("alert('Record deleted Successfully')", b.Html);
        Assert.DoesNotContain($"Asset {no}<", b.Html);
        // COUNT(*) across all statuses is 0, so the row is removed rather than given another
        // status.
        Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM assets_master WHERE item_name=@n", ("@n", $"Asset {no}")));
    }
}
