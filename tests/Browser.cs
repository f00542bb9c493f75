/*
 * Drives the site over HTTP as a browser would, reads the workbooks it returns and queries its
 * database. A Browser keeps cookies across requests and stores the last answer's bytes, text and
 * final address. Submit, PostBack and Upload rebuild the form from that stored page and post it
 * back to its address, so a page must be loaded with Get before it is posted. Every request goes
 * through Send, which repeats one known server error. Xlsx turns a downloaded workbook into rows
 * of cell texts, and Db opens a fresh connection for each statement; parallel test runs are
 * switched off because all tests share one site and database.
 */
using System.Net;
using System.Text.RegularExpressions;
using MySqlConnector;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A browser for the tests: keeps cookies and the last page's form, and posts the form back
// with every field a browser would send (inputs, checked boxes, selected options).
public class Browser
{
    /// <summary>
    /// Relative paths such as "AttendanceUpload.aspx" resolve against this base, so a SITE_URL
    /// value needs a trailing slash, or its last path segment is replaced.
    /// </summary>
    public static readonly string Site = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/";
    /// <summary>
    /// The cookie container carries the login's session to every later request of this Browser. The
    /// handler follows redirects, so each answer comes from the final page.
    /// </summary>
    readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Site) };
    public string Html = "";
    public byte[] Body = Array.Empty<byte>();
    public string Url = "";
    public HttpResponseMessage Response;

    /// <summary>
    /// Fails the test unless the login form ends on default.aspx.
    /// </summary>
    public static Browser LogIn(string user, string password)
    {
        var b = new Browser();
        b.Get("Account/Login.aspx");
        b.Submit("cmdLogin", ("txtUserName", user), ("txtUserPass", password));
        Assert.EndsWith("/default.aspx", b.Url);
        return b;
    }

    public string Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, path));

    // Presses a button (or, with eventTarget, a control that posts back through __doPostBack).
    public string Submit(string button, params (string Name, string Value)[] values) => Post(button, null, values);

    /// <summary>
    /// Posts the form with __EVENTTARGET set and no button; null and "" both send an empty target.
    /// </summary>
    public string PostBack(string eventTarget, params (string Name, string Value)[] values) => Post(null, eventTarget, values);

    // Presses a button with files attached, as a multipart form: (file input name, file name, bytes).
    public string Upload(string button, (string Name, string FileName, byte[] Bytes)[] files, params (string Name, string Value)[] values)
    {
        // Form fields go first and files after. An empty files array sends no file part, which is
        // how an upload with no file chosen is posted.
        var content = new MultipartFormDataContent();
        foreach (var (name, value) in FormFor(button, null, values)) content.Add(new StringContent(value), name);
        foreach (var (name, fileName, bytes) in files) content.Add(new ByteArrayContent(bytes), name, fileName);
        return Send(new HttpRequestMessage(HttpMethod.Post, Url) { Content = content });
    }

    string Post(string button, string eventTarget, (string Name, string Value)[] values) =>
        Send(new HttpRequestMessage(HttpMethod.Post, Url) { Content = new FormUrlEncodedContent(FormFor(button, eventTarget, values)) });

    /// <summary>
    /// Starts from the last page's fields and applies values in order: a null value drops the
    /// field, any other value sets it. Only the pressed button is then added, with the value read
    /// from its tag, because Fields leaves out every submit input. If no tag matches with name
    /// before value, the button is posted with an empty value.
    /// </summary>
    Dictionary<string, string> FormFor(string button, string eventTarget, (string Name, string Value)[] values)
    {
        var fields = Fields();
        fields["__EVENTTARGET"] = eventTarget ?? "";
        fields["__EVENTARGUMENT"] = "";
        foreach (var (name, value) in values)
            if (value == null) fields.Remove(name); else fields[name] = value;
        if (button != null) fields[button] = Regex.Match(Html, $"name=\"{Regex.Escape(button)}\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;
        return fields;
    }

    string Send(HttpRequestMessage request)
    {
        // The body is read once into bytes so it can be sent again. Each attempt builds a new
        // request, since a sent HttpRequestMessage cannot be reused, and copying the content type
        // keeps the multipart boundary.
        byte[] content = request.Content?.ReadAsByteArrayAsync().Result;
        // Attempts 0 to 3 may repeat, so at most five requests go out, and the fifth answer is
        // returned whatever it is.
        for (int attempt = 0; ; attempt++)
        {
            var message = new HttpRequestMessage(request.Method, request.RequestUri);
            if (content != null)
            {
                message.Content = new ByteArrayContent(content);
                message.Content.Headers.ContentType = request.Content.Headers.ContentType;
            }
            Response = http.Send(message);
            // After redirects, RequestMessage is the last request, so Url names the page that
            // answered and later posts go there.
            Url = Response.RequestMessage.RequestUri.ToString();
            Body = Response.Content.ReadAsByteArrayAsync().Result;
            // Body keeps the raw bytes for downloads such as workbooks, while Html is always
            // decoded as UTF-8 whatever charset the answer declares.
            Html = System.Text.Encoding.UTF8.GetString(Body);
            // Mono 6.8 now and then raises the thread abort of an earlier request's Response.End
            // again in later requests on the same thread, which then fail with this error
            // (README, known limits); the request goes again, as a user would reload.
            if (attempt < 4 && (int)Response.StatusCode == 500 && Html.Contains("Unable to reset abort")) continue;
            return Html;
        }
    }

    // The form fields of the last page with the values a browser would post.
    public Dictionary<string, string> Fields()
    {
        var fields = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, @"<input\b[^>]*>"))
        {
            string tag = m.Value, name = Attr(tag, "name"), type = Attr(tag, "type") ?? "text";
            // Unnamed inputs, submit, image and file inputs, and disabled ones are left out. A
            // later input with the same name overwrites an earlier one.
            if (name == null || type == "submit" || type == "image" || type == "file" || tag.Contains("disabled=")) continue;
            // Checkboxes and radios count only when their tag holds "checked", and a checked
            // checkbox without a value posts "on".
            if ((type == "checkbox" || type == "radio") && !tag.Contains("checked")) continue;
            fields[name] = WebUtility.HtmlDecode(Attr(tag, "value") ?? (type == "checkbox" ? "on" : ""));
        }
        foreach (Match m in Regex.Matches(Html, @"<select\b([^>]*)>(.*?)</select>", RegexOptions.Singleline))
        {
            string name = m.Groups[1].Value.Contains("disabled=") ? null : Attr(m.Groups[1].Value, "name");
            var options = Regex.Matches(m.Groups[2].Value, @"<option\b[^>]*>");
            // A select posts its first option marked selected, or else its first option; a
            // disabled select, or one with no options, posts nothing.
            var chosen = options.FirstOrDefault(o => o.Value.Contains("selected")) ?? options.FirstOrDefault();
            if (name != null && chosen != null) fields[name] = WebUtility.HtmlDecode(Attr(chosen.Value, "value"));
        }
        foreach (Match m in Regex.Matches(Html, @"<textarea\b([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
            if (Attr(m.Groups[1].Value, "name") is string name) fields[name] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
        return fields;
    }

    // The options of a drop-down list as (value, text) pairs.
    public List<(string Value, string Text)> Options(string id)
    {
        // Finds the select whose tag carries this id. Options without a value attribute are not
        // listed, and an unknown id gives an empty list.
        var select = Regex.Match(Html, $"<select\\b[^>]*id=\"{id}\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
        return Regex.Matches(select, @"<option\b[^>]*value=""([^""]*)""[^>]*>(.*?)</option>", RegexOptions.Singleline)
            .Select(o => (WebUtility.HtmlDecode(o.Groups[1].Value), WebUtility.HtmlDecode(o.Groups[2].Value))).ToList();
    }

    /// <summary>
    /// Looks the name up among the fields the next post would send, so it returns a box's current
    /// text or a list's chosen value, or null when absent.
    /// </summary>
    public string Value(string id) => Fields().TryGetValue(id, out var v) ? v : null;

    /// <summary>
    /// Decoded inner text of the first span with this id, or "" when there is none.
    /// </summary>
    public string Text(string id) => WebUtility.HtmlDecode(Regex.Match(Html, $"<span id=\"{id}\"[^>]*>(.*?)</span>", RegexOptions.Singleline).Groups[1].Value);

    static string Attr(string tag, string attr)
    {
        // Only double-quoted attributes match; null means the attribute is absent, and callers
        // fall back to a default.
        var m = Regex.Match(tag, $"\\b{attr}=\"([^\"]*)\"");
        return m.Success ? m.Groups[1].Value : null;
    }
}

// The cells of an .xlsx file's first sheet, row by row, as the texts they show.
public static class Xlsx
{
    public static List<List<string>> Rows(byte[] bytes)
    {
        using var zip = new System.IO.Compression.ZipArchive(new MemoryStream(bytes));
        System.Xml.Linq.XNamespace ns = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        // The shared-strings part is optional. Each si entry joins all its t elements, so rich
        // text split into runs reads as one string.
        var shared = zip.GetEntry("xl/sharedStrings.xml") is { } sst
            ? System.Xml.Linq.XDocument.Load(sst.Open()).Descendants(ns + "si").Select(si => string.Concat(si.Descendants(ns + "t").Select(t => t.Value))).ToList()
            : new List<string>();
        // Takes the first worksheet entry in archive order.
        var sheet = zip.Entries.First(e => e.FullName.StartsWith("xl/worksheets/sheet"));
        var rows = new List<List<string>>();
        // Each row element adds one list and its r number is ignored, so rows[i] is the i-th row
        // written, not sheet row i + 1.
        foreach (var row in System.Xml.Linq.XDocument.Load(sheet.Open()).Descendants(ns + "row"))
        {
            var cells = new List<string>();
            foreach (var c in row.Elements(ns + "c"))
            {
                string reference = (string)c.Attribute("r"), column = new string(reference.TakeWhile(char.IsLetter).ToArray());
                // Column letters read as base 26 with A = 1, minus one: "A" gives 0, "F" gives 5,
                // "AA" gives 26. Padding with "" then puts each value at its column index, so
                // cells in A1 and C1 give ["x", "", "y"].
                int index = column.Aggregate(0, (n, ch) => n * 26 + ch - 'A' + 1) - 1;
                while (cells.Count < index) cells.Add("");
                // Uses the cell's stored value if present, else its inline text. t="s" marks an
                // index into the shared strings, and numbers come back as their stored text, such
                // as "22".
                string value = (string)c.Element(ns + "v") ?? string.Concat(c.Descendants(ns + "t").Select(t => t.Value));
                cells.Add((string)c.Attribute("t") == "s" ? shared[int.Parse(value)] : value);
            }
            rows.Add(cells);
        }
        return rows;
    }
}

// The site's database, for checking what a page saved and for setting up rows no page writes.
public static class Db
{
    /// <summary>
    /// DB_CONN overrides the built-in connection string.
    /// </summary>
    static readonly string Conn = Environment.GetEnvironmentVariable("DB_CONN") ?? "Server=127.0.0.1;Port=3307;Database=sybevan;User ID=sybevan;Password=sybevan;AllowZeroDateTime=true";

    /// <summary>
    /// Returns the number of affected rows.
    /// </summary>
    public static int Exec(string sql, params (string, object)[] args)
    {
        // Opens a new connection per call and closes it on return, so nothing carries over between
        // statements.
        using var c = new MySqlConnection(Conn);
        c.Open();
        return Command(c, sql, args).ExecuteNonQuery();
    }

    /// <summary>
    /// Returns the first column of the first row, or null when no row comes back. COUNT(*) arrives
    /// as a long, hence 2L and 0L in the tests.
    /// </summary>
    public static object Scalar(string sql, params (string, object)[] args)
    {
        using var c = new MySqlConnection(Conn);
        c.Open();
        return Command(c, sql, args).ExecuteScalar();
    }

    static MySqlCommand Command(MySqlConnection c, string sql, (string Name, object Value)[] args)
    {
        var cmd = new MySqlCommand(sql, c);
        // Each (name, value) pair becomes a parameter whose name includes the "@" used in the SQL.
        foreach (var (name, value) in args) cmd.Parameters.AddWithValue(name, value);
        return cmd;
    }
}
