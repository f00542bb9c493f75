/*
 * Builds small .xlsx workbooks in memory, uploads them through the attendance upload page as a
 * logged-in browser, and checks the page's alerts, the stored rows, and what the report page shows
 * and exports. The monthly summary is uploaded before the muster, and the report row read
 * afterwards holds the summary's counts followed by the muster's values. Each run uses a random
 * employee code and a department named after it, so its rows stay apart from data left by other
 * runs.
 */
using System.IO.Compression;
using System.Text.RegularExpressions;

// Attendance: upload of the monthly summary and the muster workbooks, and the attendance report.
public class AttendanceTests
{
    // A one-sheet .xlsx with the given cells, in row order: numbers as numbers, the rest as text.
    static byte[] Workbook(params (string Cell, object Value)[] cells)
    {
        // Both constants are attribute prefixes pasted into each part: ns opens an OOXML namespace
        // declaration and rel opens a relationship element up to its Type, so each part adds only
        // the tail of its URI.
        const string ns = "xmlns=\"http://schemas.openxmlformats.org/", rel = "package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/";
        var ms = new MemoryStream();
        // The archive is disposed before ms.ToArray because the zip's central directory is written
        // on dispose; ToArray still works after the archive has closed the stream.
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create))
        {
            void Add(string name, string xml) { using var w = new StreamWriter(zip.CreateEntry(name).Open()); w.Write(xml); }
            Add("[Content_Types].xml", $"<Types {ns}package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
            Add("_rels/.rels", $"<Relationships {ns}{rel}officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
            Add("xl/workbook.xml", $"<workbook {ns}spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
            Add("xl/_rels/workbook.xml.rels", $"<Relationships {ns}{rel}worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
            // Cells are grouped by the digits of their reference, so "D6" and "N6" share row 6,
            // and groups keep the order of their first cell, so callers list cells row by row.
            // Only int values become numeric cells; strings and every other type become escaped
            // inline strings, so no shared-strings part is needed.
            var rows = cells.GroupBy(c => new string(c.Cell.SkipWhile(char.IsLetter).ToArray()))
                .Select(g => $"<row r=\"{g.Key}\">" + string.Concat(g.Select(c => c.Value is int
                    ? $"<c r=\"{c.Cell}\"><v>{c.Value}</v></c>"
                    : $"<c r=\"{c.Cell}\" t=\"inlineStr\"><is><t>{System.Security.SecurityElement.Escape(c.Value.ToString())}</t></is></c>")) + "</row>");
            Add("xl/worksheets/sheet1.xml", $"<worksheet {ns}spreadsheetml/2006/main\"><sheetData>{string.Concat(rows)}</sheetData></worksheet>");
        }
        return ms.ToArray();
    }

    // The first upload's layout: one employee block with a row per month (present first, the other counts fixed).
    static byte[] Summary(string dept, int code, int present) => Workbook(new (string, object)[] {
            ("B3", "Attendance Summary 2023"), ("B5", "Department:"), ("D5", dept),
            ("B6", "Employee Code :"), ("D6", code), ("J6", "Employee Name :"), ("N6", $"Emp {code}"), ("B7", "Month") }
        .Concat(new[] { "January", "February" }.SelectMany((m, i) => "BDEFGIJLMNOP".Zip(new object[] { m, present, 1, 4, 1, 4, 2, 1, 0, 1, 0, 2 }, (c, v) => ($"{c}{8 + i}", v))))
        .ToArray());

    /// <summary>
    /// Returns one string per data row of the tableReport grid, its td texts joined by "|"; the
    /// first tr is skipped as the header, and a page without that table yields an empty list.
    /// </summary>
    static List<string> Report(Browser b) =>
        Regex.Matches(Regex.Match(b.Html, "<table id=\"tableReport\">.*?</table>", RegexOptions.Singleline).Value, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline).Skip(1)
            .Select(r => string.Join("|", Regex.Matches(r.Groups[1].Value, "<td>(.*?)</td>", RegexOptions.Singleline).Select(c => c.Groups[1].Value))).ToList();

    [Fact]
    public void UploadsFillTheMonthsAndTheReportShowsThem()
    {
        // A six-digit code keeps this run's department, employee and rows apart from earlier runs.
        int code = Random.Shared.Next(100000, 999999);
        string dept = $"Dept {code}";
        var b = Browser.LogIn("admin", "admin123");
        // The same summary goes up twice, first with 20 and then with 22 present days in January
        // (row 8) and February (row 9). The count of two rows at 22 with upd_dt set shows that
        // both months carry the second upload's value.
        foreach (int present in new[] { 20, 22 })
        {
            b.Get("AttendanceUpload.aspx");
            b.Upload("btnReport", new[] { ("FileUploadDocument", "summary.xlsx", Summary(dept, code, present)) });
            Assert.Contains("alert('Data imported successfully')", b.Html);
        }
        Assert.Equal(2L, Db.Scalar("SELECT COUNT(*) FROM attendance_master WHERE department=@d AND present=22 AND upd_dt IS NOT NULL", ("@d", dept)));

        b.Get("AttendanceUpload.aspx");
        // The muster covers January 2023 only. Row 7 holds the code and name, and its Q to V cells
        // feed the report's last three cells: S7's "2:30" shows as 2.30, and U7 and V7 show as 3
        // and 1.
        b.Upload("btnReport2", new[] { ("FileUploadDocument2", "muster.xlsx", Workbook(("B3", "Jan 01 2023 To Jan 31 2023"), ("B5", "Department:"), ("C5", dept),
            ("B6", "Emp. Code"), ("B7", code), ("C7", $"Emp {code}"), ("Q7", 22), ("R7", 0), ("S7", "2:30"), ("U7", 3), ("V7", 1))) });
        Assert.Contains("alert('Data updated successfully')", b.Html);

        b.Get("attendancereport.aspx");
        // Choosing the department posts back and fills the employee list with "All" (value 0) plus
        // this department's single employee.
        b.PostBack("ddlDept", ("ddlDept", dept));
        Assert.Equal(new[] { ("0", "All"), (code.ToString(), $"Emp {code}") }, b.Options("ddlEmpName"));
        // A From month after the To month in the same year is refused.
        b.Submit("btnShow", ("ddlMonthFrom", "2"), ("ddlYearFrom", "2023"), ("ddlMonthTo", "1"), ("ddlYearTo", "2023"));
        Assert.Contains("alert('Invalid Period Range selected')", b.Html);
        b.Submit("btnShow", ("ddlMonthFrom", "1"), ("ddlYearFrom", "2023"), ("ddlMonthTo", "1"), ("ddlYearTo", "2023"));
        Assert.Equal(new[] { $"{dept}|{code}|Emp {code}|2023|January|22.00|1.00|4.00|1.00|4.00|2.00|1.00|0.00|1.00|0.00|2.30|3|1" }, Report(b));
        // The download answers with CSV text ahead of the page's own markup, so the February check
        // covers only the part before "<!DOCTYPE".
        b.PostBack("Linkdownload");
        Assert.StartsWith("Department,Employee Code,Employee Name,Year,Month,", b.Html);
        Assert.Contains($"\"{dept}\",\"{code}\",\"Emp {code}\",\"2023\",\"January\",\"22.00\",", b.Html);
        Assert.DoesNotContain("February", b.Html.Split("<!DOCTYPE")[0]);

        b.Get("attendancereport.aspx");
        b.PostBack("ddlDept", ("ddlDept", dept));
        // The Excel export is an image button. A browser posts its click as name.x and name.y, and
        // Fields leaves image inputs out, so both coordinates are added here with an empty event
        // target.
        b.PostBack("", ("ddlMonthFrom", "1"), ("ddlYearFrom", "2023"), ("ddlMonthTo", "2"), ("ddlYearTo", "2023"), ("btnExprotExcel.x", "5"), ("btnExprotExcel.y", "5"));
        var sheet = Xlsx.Rows(b.Body);
        Assert.Contains(sheet, r => r.Count > 1 && r[0] == "Department:" && r[1] == dept);
        Assert.Contains(sheet, r => r.Count > 5 && r[0] == $"Employee Code : {code}" && r[5] == $"Emp {code}");
        // Year, month, working days, present, total absent, ..., late, leave against late; then the employee's total.
        Assert.Equal(new[] { "2023", "January", "22", "19", "3", "1", "1", "0", "1", "0", "3", "1" }, sheet.Single(r => r.Count > 1 && r[1] == "January"));
        // The last TOTAL row sums both months: 44 = 22 + 22, 38 = 19 + 19, 6 = 3 + 3, and each 1
        // becomes 2. The closing 3 and 1 equal January's alone, since only January received muster
        // values.
        Assert.Equal(new[] { "TOTAL", "", "44", "38", "6", "2", "2", "0", "2", "0", "3", "1" }, sheet.Last(r => r.Count > 0 && r[0] == "TOTAL"));
    }

    /// <summary>
    /// Every case posts an .xlsx body. The .xls and .csv names are refused by name alone, the null
    /// case sends no file part, and a muster title spanning January to February is refused as more
    /// than one month.
    /// </summary>
    [Theory]
    [InlineData("btnReport", "FileUploadDocument", "summary.xls", "Attendance Summary 2023", "File should be .xlsx format")]
    [InlineData("btnReport", null, null, null, "Please upload a .xlsx file")]
    [InlineData("btnReport2", "FileUploadDocument2", "muster.csv", "Jan 01 2023 To Jan 31 2023", "File should be .xlsx format")]
    [InlineData("btnReport2", "FileUploadDocument2", "muster.xlsx", "Jan 01 2023 To Feb 28 2023", "Please upload data for a single month")]
    public void UploadRefusesOtherFiles(string button, string input, string fileName, string title, string message)
    {
        var b = Browser.LogIn("admin", "admin123");
        b.Get("AttendanceUpload.aspx");
        b.Upload(button, input == null ? Array.Empty<(string, string, byte[])>() : new[] { (input, fileName, Workbook(("B3", title))) });
        Assert.Contains($"alert('{message}')", b.Html);
    }
}
