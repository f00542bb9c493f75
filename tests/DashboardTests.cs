// The legacy-waste dashboards, their drill-down reports, and the chart page.
public class DashboardTests
{
    /// <summary>
    /// Ids of the six dashboard tiles, in the order TileTexts returns their texts and the tests
    /// compare them.
    /// </summary>
    static readonly string[] Tiles = { "LinkButton1", "LinkButton2", "LinkButton3", "LinkButton4", "LinkButton5", "LinkButton6" };

    // One ULB of its own with a completed site and today's figures (India time).
    static void MakeSite()
    {
        // Clearing both tables for this ULB first lets the test run again on the same database.
        // INSERT IGNORE keeps a ULB or login that an earlier run left behind.
        Db.Exec("DELETE FROM scaleup_plan_legacywst_master WHERE ulb_code='20001'");
        Db.Exec("DELETE FROM scaleup_plan_legacywst_dtl WHERE ulb_code='20001'");
        Db.Exec("INSERT IGNORE INTO ulb_master VALUES ('20001', 'Dashtown (20001)')");
        Db.Exec("INSERT IGNORE INTO user_master VALUES ('dashtown', 'dash1', 'Dashtown (20001)', 'ULB')");
        Db.Exec("INSERT INTO scaleup_plan_legacywst_master (slno, ulb_code, ulb_name, dumpsite_name, estm_qnty_tobe_processed, qntyprocdtilldt, trgywklyrdfdisposal, wk_completed) VALUES ('0080000001', '20001', 'Dashtown (20001)', 'Site A', 1000, 1200, 50, 'Yes')");
        // The only daily row: 300 processed, and 100 + 40 + 60 = 200 disposed. Its date is
        // computed the same way on every run, so the today tiles below find it.
        Db.Exec("INSERT INTO scaleup_plan_legacywst_dtl (slno, ulb_code, ulb_name, dumpsite_name, date_ref_challan, qnty_prcd_ontheday_inert, qnty_disposd_ontheday_inert, qnty_disposd_ontheday_goodearth, qnty_disposd_ontheday_rdf) VALUES ('0080000001', '20001', 'Dashtown (20001)', 'Site A', DATE(CONVERT_TZ(UTC_TIMESTAMP(), '+00:00', '+05:30')), 300, 100, 40, 60)");
    }

    /// <summary>
    /// Takes each tile's text up to the next tag. An id that is not on the page gives an empty
    /// string, because a failed Regex match has an empty group value.
    /// </summary>
    static string[] TileTexts(Browser b) => Tiles.Select(id => System.Text.RegularExpressions.Regex.Match(b.Html, $"id=\"{id}\"[^>]*>([^<]*)<").Groups[1].Value).ToArray();

    [Fact]
    public void DashboardShowsTheUlbsTotalsAndLeadsToTheDrillDowns()
    {
        MakeSite();
        var b = Browser.LogIn("dashtown", "dash1");
        b.Get("dashboard.aspx");
        // Traced: estimate 1000.00; processed is 1200 opening + 300 today = 1500; disposed 200;
        // one completed site; today's 300 processed and 200 disposed.
        Assert.Equal(new[] { "1000.00", "1500", "200", "1", "300", "200" }, TileTexts(b));
        // A ULB login gets no link to the ULB dashboard, but it does get the viewoption=6
        // drill-down.
        Assert.DoesNotContain("lnkbtnULBDashboard", b.Html);
        Assert.Contains("dashboardreport1.aspx?viewoption=6", b.Html);

        b.Get("DashBoardULB.aspx");
        // For a ULB login the page renders a disabled control. Show, without choosing a ULB, still
        // gives that login's own totals.
        Assert.Contains("class=\"aspNetDisabled\"", b.Html);
        b.Submit("btnShow");
        Assert.Equal(new[] { "1000.00", "1500", "200", "1", "300", "200" }, TileTexts(b));

        b.Get("dashboardreport1.aspx?viewoption=2");
        // Newlines and tabs are stripped so the three cells sit side by side for the pattern. The
        // row carries the 1500 processed figure.
        Assert.Matches(@"<td>Dashtown \(20001\)</td><td>Site A</td><td>1500</td>", b.Html.Replace("\n", "").Replace("\t", ""));
        b.Get("dashboard2.aspx");
        Assert.Equal("Dashtown (20001)", b.Text("lblUser"));
        // A fresh Browser has no login, so the dashboard sends it to the login page.
        var anonymous = new Browser();
        anonymous.Get("dashboard.aspx");
        Assert.Contains("/Account/Login.aspx", anonymous.Url);
    }

    [Fact]
    public void UlbDashboardShowsTheChosenUlbAndClearsTheTilesForAnother()
    {
        MakeSite();
        var b = Browser.LogIn("admin", "admin123");
        b.Get("DashBoardULB.aspx");
        // The ULB dashboard panel is absent from the markup until Show is pressed.
        Assert.DoesNotContain("id=\"pnlulbdashboard\"", b.Html);
        b.Submit("btnShow", ("ddlULB", "20001"));
        Assert.Equal(new[] { "1000.00", "1500", "200", "1", "300", "200" }, TileTexts(b));
        b.Submit("btnShow", ("ddlULB", "10002"));
        // For another ULB the first tile is emptied and the counts drop to 0, so nothing carries
        // over from the previous choice.
        Assert.Equal(new[] { "", "0", "0", "0", "0", "0" }, TileTexts(b));
        b.PostBack("lnkbtnCloseDashboard");
        Assert.DoesNotContain("id=\"pnlulbdashboard\"", b.Html);

        b.Get("dashboardreport2.aspx?viewoption=1&ulb=20001");
        // This drill-down takes the ULB from the query string and shows the site's estimate and
        // weekly RDF target as decimals.
        Assert.Matches(@"<td>Dashtown \(20001\)</td><td>Site A</td><td>1000.00</td><td>50.00</td>", b.Html.Replace("\n", "").Replace("\t", ""));
        b.Get("CHART.aspx");
        // The chart lists each ULB with its estimated quantity; with one site here that is
        // 1000.00.
        Assert.Contains("<tr><td>Dashtown (20001)</td><td>1000.00</td></tr>", b.Html);
    }

    [Fact]
    public void DashboardsCountAnOpeningQuantityAndCompletedSiteBeforeAnyDailyRow()
    {
        // Its own ULB code keeps this site out of the 20001 totals used by the other tests.
        Db.Exec("DELETE FROM scaleup_plan_legacywst_master WHERE ulb_code='20002'");
        Db.Exec("DELETE FROM scaleup_plan_legacywst_dtl WHERE ulb_code='20002'");
        Db.Exec("INSERT IGNORE INTO ulb_master VALUES ('20002', 'Newtown (20002)')");
        Db.Exec("INSERT IGNORE INTO user_master VALUES ('newtown', 'new1', 'Newtown (20002)', 'ULB')");
        Db.Exec("INSERT INTO scaleup_plan_legacywst_master (slno, ulb_code, ulb_name, dumpsite_name, estm_qnty_tobe_processed, qntyprocdtilldt, trgywklyrdfdisposal, wk_completed) VALUES ('0080000002', '20002', 'Newtown (20002)', 'Site N', 1000, 300, 50, 'Yes')");
        var b = Browser.LogIn("newtown", "new1");
        b.Get("dashboard.aspx");
        // With no daily row, the processed tile is just the opening 300. The disposed and today
        // tiles are 0, and the completed site still counts.
        Assert.Equal(new[] { "1000.00", "300", "0", "1", "0", "0" }, TileTexts(b));

        var admin = Browser.LogIn("admin", "admin123");
        admin.Get("DashBoardULB.aspx");
        admin.Submit("btnShow", ("ddlULB", "20002"));
        // The admin's ULB dashboard gives the same six figures for this ULB.
        Assert.Equal(new[] { "1000.00", "300", "0", "1", "0", "0" }, TileTexts(admin));

        // A blank opening quantity counts as 0 beside the day's figures.
        Db.Exec("UPDATE scaleup_plan_legacywst_master SET qntyprocdtilldt=NULL WHERE ulb_code='20002'");
        Db.Exec("INSERT INTO scaleup_plan_legacywst_dtl (slno, ulb_code, ulb_name, dumpsite_name, date_ref_challan, qnty_prcd_ontheday_inert, qnty_disposd_ontheday_inert, qnty_disposd_ontheday_goodearth, qnty_disposd_ontheday_rdf) VALUES ('0080000002', '20002', 'Newtown (20002)', 'Site N', DATE(CONVERT_TZ(UTC_TIMESTAMP(), '+00:00', '+05:30')), 12, 1, 2, 3)");
        b.Get("dashboard.aspx");
        // Traced: processed 0 + 12 = 12 and disposed 1 + 2 + 3 = 6. The today tiles match them
        // because this is the only day.
        Assert.Equal(new[] { "1000.00", "12", "6", "1", "12", "6" }, TileTexts(b));
        admin.Submit("btnShow", ("ddlULB", "20002"));
        Assert.Equal(new[] { "1000.00", "12", "6", "1", "12", "6" }, TileTexts(admin));
    }
}
