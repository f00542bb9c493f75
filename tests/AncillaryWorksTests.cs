using System.Text.RegularExpressions;

// Ancillary works: dumpsites, work details, AA&FS and tenders (entry, edit and report of each).
public class AncillaryWorksTests
{
    const string Ulb = "Barasat (10001)";

    static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N")[..8];

    static string Alert(Browser b) => Regex.Match(b.Html, @"alert\('([^']*)'\)").Groups[1].Value;

    // The cells of the report table's row that holds the key.
    static List<string> ReportRow(Browser b, string key)
    {
        var table = Regex.Match(b.Html, "<table id=\"tableReport\".*?</table>", RegexOptions.Singleline).Value;
        var row = Regex.Matches(table, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline).Select(m => m.Groups[1].Value).Single(r => r.Contains(key));
        return Regex.Matches(row, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline).Select(m => System.Net.WebUtility.HtmlDecode(m.Groups[1].Value)).ToList();
    }

    // Shows the report, then exports it to Excel and to CSV; returns the Excel rows and the CSV text.
    static (List<List<string>> Excel, string Csv) Export(Browser b)
    {
        b.PostBack("", ("btnExprotExcel.x", "1"), ("btnExprotExcel.y", "1"));
        var rows = Xlsx.Rows(b.Body);
        b.PostBack("Linkdownload");
        return (rows, b.Html);
    }

    static string OptionValue(Browser b, string id, string text) => b.Options(id).Single(o => o.Text == text).Value;

    // A row of the given table for the ULB, as an earlier page would have saved it; returns its slno.
    static string Add(string table, string columns, string values, params (string, object)[] args)
    {
        string slno = Db.Scalar($"SELECT LPAD(IFNULL(MAX(CAST(slno AS UNSIGNED)), 0) + 1, 10, '0') FROM {table}").ToString();
        Db.Exec($"INSERT INTO {table} (slno, ulb_code, ulb_name, {columns}, ins_dt) VALUES ('{slno}', '10001', '{Ulb}', {values}, NOW())", args);
        return slno;
    }

    static string AddDumpsite(string site) => Add("ancillary_dumpsitemaster", "total_ward, dumpsite_location", "3, @s", ("@s", site));

    [Fact]
    public void DumpsiteEntrySavesTheSiteAndRefusesRepeatsAndBlanks()
    {
        string site = Unique("Dumpsite");
        var b = Browser.LogIn("barasat", "barasat123");
        b.Get("ancillarydumpsiteentry.aspx");
        Assert.Equal("10001", b.Value("ddlULB"));

        b.Submit("btnSave", ("txtWard", "5"), ("txtDumpsiteLocation", site));
        Assert.Equal("Record saved Successfully", Alert(b));
        Assert.Equal("10001|Barasat (10001)|5", Db.Scalar("SELECT CONCAT_WS('|', ulb_code, ulb_name, total_ward) FROM ancillary_dumpsitemaster WHERE dumpsite_location=@s", ("@s", site)));

        b.Submit("btnSave", ("txtWard", "6"), ("txtDumpsiteLocation", site));
        Assert.Equal("Dumpsite already exist", Alert(b));
        b.Submit("btnSave", ("txtWard", "6"), ("txtDumpsiteLocation", ""));
        Assert.Equal("Fields are mandetory", Alert(b));
    }

    [Fact]
    public void DumpsiteEditShowsTheSiteAndSavesTheChanges()
    {
        string site = Unique("Dumpsite"), other = Unique("Dumpsite"), renamed = Unique("Dumpsite");
        AddDumpsite(other);
        string slno = AddDumpsite(site);
        var b = Browser.LogIn("barasat", "barasat123");
        b.Get("ancillarydumpsiteedit.aspx");
        Assert.DoesNotContain("txtWard", b.Html);

        b.Submit("btnShow", ("ddlDumpsiteLocation", slno));
        Assert.Equal("3", b.Value("txtWard"));
        Assert.Equal(site, b.Value("txtDumpsiteLocation"));
        b.Submit("btnSave", ("txtDumpsiteLocation", other));
        Assert.Equal("Dumpsite Location already exist", Alert(b));
        b.Submit("btnSave", ("txtDumpsiteLocation", ""));
        Assert.Equal("Fields are mandetory", Alert(b));
        b.Submit("btnSave", ("txtWard", "7"), ("txtDumpsiteLocation", renamed));
        Assert.Equal("Record updated successfully", Alert(b));
        Assert.Equal("7|" + renamed, Db.Scalar("SELECT CONCAT_WS('|', total_ward, dumpsite_location) FROM ancillary_dumpsitemaster WHERE slno=@n AND upd_dt IS NOT NULL", ("@n", slno)));
    }

    [Fact]
    public void DumpsiteReportListsTheSitesOnScreenInExcelAndCsv()
    {
        string site = Unique("Dumpsite");
        AddDumpsite(site);
        var b = Browser.LogIn("barasat", "barasat123");
        b.Get("ancillarydumpsitereport.aspx");
        Assert.DoesNotContain("chkAllULB", b.Html);
        b.Submit("btnShow");
        Assert.Equal(new[] { Ulb, "3", site }, ReportRow(b, site));

        var (excel, csv) = Export(b);
        Assert.Equal("Ancillary Work/Composit Unit - Dumpsite", excel[0][0]);
        Assert.Equal(new[] { "ULB", "Ward No.", "Dumpsite Location" }, excel[1]);
        Assert.Contains(new List<string> { Ulb, "3", site }, excel);
        Assert.Contains($"\"{site}\"", csv);

        var admin = Browser.LogIn("admin", "admin123");
        admin.Get("ancillarydumpsitereport.aspx");
        admin.Submit("btnShow", ("ddlULB", "10002"));
        Assert.Equal("No Recor exist", Alert(admin));
    }
}
