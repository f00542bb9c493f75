// Scale-up plan for fresh waste: door-to-door collection (entry, edit, report), quantity processed
// and disposed, IEC plan and capacity-building plan (entry and edit).
public class ScaleUpCollectionTests
{
    /// <summary>
    /// Expected alert text that the pages write after a save, a duplicate, an update or a refused
    /// save.
    /// </summary>
    const string Saved = "alert('Record saved Successfully')", Exists = "alert('Record already exist')",
        Updated = "alert('Record updated successfully')", NotSaved = "alert('Record not saved')";
    /// <summary>
    /// One random ward per run, offset by 0 to 4 in each test, keeps the tests apart and makes
    /// clashes with rows left by earlier runs unlikely, since nothing here deletes collection or
    /// IEC rows.
    /// </summary>
    static readonly int Ward = Random.Shared.Next(1000, 1000000);

    /// <summary>
    /// The default login belongs to ULB 10001, which the stored rows are checked against.
    /// </summary>
    static Browser Open(string page, string user = "barasat", string password = "barasat123")
    {
        var b = Browser.LogIn(user, password);
        b.Get(page);
        return b;
    }

    static Browser SaveCollection(int ward)
    {
        var b = Open("dataentrysclplanfrshwaste_wastecollection.aspx");
        // Every saved ward gets the same month, year and counts; only the ward number differs.
        b.Submit("btnSave", ("ddlMonth", "March"), ("ddlYear", "2024"), ("txtWardNo", ward.ToString()), ("txtTotHousehold", "500"),
            ("txtDtoDcollwsthcmnth", "420"), ("txtDtoDcollwsthccuml", "1200"), ("txtsegwstcollhcmnth", "300"), ("txtsegwstcollhccuml", "900"));
        return b;
    }

    [Fact]
    public void CollectionEntrySavesTheWardAndRefusesItTwice()
    {
        var b = SaveCollection(Ward);
        Assert.Contains(Saved, b.Html);
        // After a save the ward box is reset to 0.
        Assert.Equal("0", b.Value("txtWardNo"));
        Assert.Equal("10001|Barasat (10001)|500|420|1200|300|900", Db.Scalar(
            "SELECT CONCAT_WS('|',ulb_code,ulb_name,ward_hh,collwst_hh_covered_month,collwst_hh_covered_cum,collwstseg_hh_covered_month,collwstseg_hh_covered_cum) FROM scaleup_plan_htohcollection WHERE ward_no=@w AND month='March' AND year='2024'", ("@w", Ward)));
        // A second save of the same ward, month and year from a new session is refused.
        Assert.Contains(Exists, SaveCollection(Ward).Html);
    }

    [Fact]
    public void CollectionEditShowsTheWardAndUpdatesIt()
    {
        SaveCollection(Ward + 1);
        var b = Open("dataentrysclplanfrshwaste_wastecollectionedit.aspx");
        // Before a ward is shown, the edit fields are absent.
        Assert.DoesNotContain("txtTotHousehold", b.Html);
        b.Submit("btnShow", ("txtWard", (Ward + 1).ToString()), ("ddlMonth", "March"), ("ddlYear", "2024"));
        // Showing a blank ward hides the fields that the previous Show had loaded.
        b.Submit("btnShow", ("txtWard", ""), ("ddlMonth", "March"), ("ddlYear", "2024"));
        Assert.DoesNotContain("txtTotHousehold", b.Html);

        b.Submit("btnShow", ("txtWard", (Ward + 1).ToString()), ("ddlMonth", "March"), ("ddlYear", "2024"));
        Assert.Equal("500", b.Value("txtTotHousehold"));
        Assert.Equal("900", b.Value("txtsegwstcollhccuml"));
        // Only the two changed fields are posted; the others keep their shown values.
        b.Submit("btnSave", ("txtTotHousehold", "510"), ("txtsegwstcollhccuml", "950"));
        Assert.Contains(Updated, b.Html);
        // upd_dt is set only by an update, so this query finds the edited row and no untouched
        // one.
        Assert.Equal("510|950", Db.Scalar("SELECT CONCAT_WS('|',ward_hh,collwstseg_hh_covered_cum) FROM scaleup_plan_htohcollection WHERE ward_no=@w AND upd_dt IS NOT NULL", ("@w", Ward + 1)));
    }

    [Fact]
    public void CollectionReportExportsTheUlbRows()
    {
        SaveCollection(Ward + 2);
        var b = Open("reportscaleupplanhtohcollection.aspx");
        b.PostBack("", ("btnExprotExcel.x", "1"), ("btnExprotExcel.y", "1"));
        // The export is checked by file name only, since other rows of this ULB may exist from
        // earlier runs.
        Assert.Contains("Scalup Plan-House To House Collection-Report.xlsx", b.Response.Content.Headers.GetValues("content-disposition").Single());
        var rows = Xlsx.Rows(b.Body);
        Assert.Equal("Scale Up Plan - House To House Collection", rows[0][0]);
        Assert.Equal(new[] { "ULB", "Month", "Year", "Ward No", "Total Household of the Ward" }, rows[1].Take(5));
        // Any matching row will do, because the ULB's sheet can hold wards from other tests and
        // runs.
        Assert.Contains(rows, r => r.SequenceEqual(new[] { "Barasat (10001)", "March", "2024", (Ward + 2).ToString(), "500", "420", "1200", "300", "900" }));

        // With every row of ULB 10002 gone, the admin's export for it has nothing to send.
        Db.Exec("DELETE FROM scaleup_plan_htohcollection WHERE ulb_code='10002'");
        var admin = Open("reportscaleupplanhtohcollection.aspx", "admin", "admin123");
        admin.PostBack("", ("ddlULB", "10002"), ("btnExprotExcel.x", "1"), ("btnExprotExcel.y", "1"));
        Assert.Contains("id=\"chkAllULB\"", admin.Html);
        // With no data the page is returned as HTML, showing the all-ULB checkbox, instead of a
        // file.
        Assert.Equal("text/html", admin.Response.Content.Headers.ContentType.MediaType);
    }

    [Fact]
    public void QuantityEntrySavesTheMonthAndRefusesItTwice()
    {
        // The month row is deleted first, so the first save isn't refused by a row from an earlier
        // run.
        Db.Exec("DELETE FROM scaleup_plan_frshwste_qnty_prcd_disposal WHERE ulb_code='10001' AND month='June' AND year='2025'");
        var b = Open("dataentrysclplanfrshwaste_qntyprocddisposal.aspx");
        (string, string)[] values = { ("ddlMonth", "June"), ("ddlYear", "2025"), ("ddlmode_of_operation", "PPP"), ("txtqntyprocseddurmonth", "12.5"),
            ("txtqntyprocsedcumul", "80"), ("txtqntydisposeddurmonth", "10"), ("txtqntydisposedcumul", "60.25"), ("txtissuesifany", "Rain") };
        b.Submit("btnSave", values);
        Assert.Contains(Saved, b.Html);
        // Decimal fields come back with two places: 12.5 is stored as 12.50 and 80 as 80.00.
        Assert.Equal("PPP|12.50|80.00|10.00|60.25|Rain", Db.Scalar("SELECT CONCAT_WS('|',mode_of_operation,qnty_prcd_month,qnty_prcd_cummul,disposal_prcd_month,disposal_prcd_cummul,issue) FROM scaleup_plan_frshwste_qnty_prcd_disposal WHERE ulb_code='10001' AND month='June' AND year='2025'"));
        b.Submit("btnSave", values);
        Assert.Contains(Exists, b.Html);
    }

    [Fact]
    public void QuantityEditShowsTheMonthAndUpdatesIt()
    {
        Db.Exec("DELETE FROM scaleup_plan_frshwste_qnty_prcd_disposal WHERE ulb_code='10001' AND month='July' AND year='2025'");
        var b = Open("dataentrysclplanfrshwaste_qntyprocddisposal.aspx");
        // Only the month's mode and one quantity are saved, enough for the edit page to find the
        // row.
        b.Submit("btnSave", ("ddlMonth", "July"), ("ddlYear", "2025"), ("ddlmode_of_operation", "Outsourced"), ("txtqntyprocseddurmonth", "7"));
        b.Get("dataentrysclplanfrshwaste_qntyprocddisposaledit.aspx");
        b.Submit("btnShow", ("ddlMonth", "July"), ("ddlYear", "2025"));
        Assert.Equal("Outsourced", b.Value("ddlmode_of_operation"));
        Assert.Equal("7.00", b.Value("txtqntyprocseddurmonth"));
        b.Submit("btnShow", ("ddlMonth", "August"), ("ddlYear", "2025"));
        // A month with no row hides the edit fields.
        Assert.DoesNotContain("txtqntyprocseddurmonth", b.Html);
        b.Submit("btnShow", ("ddlMonth", "July"), ("ddlYear", "2025"));

        // Non-numeric input makes the update fail with the not-saved alert.
        b.Submit("btnSave", ("txtqntyprocsedcumul", "abc"));
        Assert.Contains(NotSaved, b.Html);
        // The month is shown again before the next save, which posts only the changed fields.
        b.Submit("btnShow", ("ddlMonth", "July"), ("ddlYear", "2025"));
        b.Submit("btnSave", ("ddlmode_of_operation", "Departmental"), ("txtqntyprocsedcumul", "44.5"), ("txtissuesifany", "None"));
        Assert.Contains(Updated, b.Html);
        // The processed quantity 7.00 was not posted with the update and keeps its value.
        Assert.Equal("Departmental|7.00|44.50|None", Db.Scalar("SELECT CONCAT_WS('|',mode_of_operation,qnty_prcd_month,qnty_prcd_cummul,issue) FROM scaleup_plan_frshwste_qnty_prcd_disposal WHERE ulb_code='10001' AND month='July' AND year='2025' AND upd_dt IS NOT NULL"));
    }

    static Browser SaveIec(int ward)
    {
        var b = Open("dataentrysclplanfrshwaste_iecplan.aspx");
        // One row is identified by ward and material together.
        b.Submit("btnSave", ("txtward_no", ward.ToString()), ("ddlIECMaterial", "Banner"), ("txtiecplanned", "10"), ("txtiecinstalled", "4"));
        return b;
    }

    [Fact]
    public void IecEntrySavesTheWardMaterialAndRefusesItTwice()
    {
        Assert.Contains(Saved, SaveIec(Ward + 3).Html);
        Assert.Equal("10001|Banner|10|4", Db.Scalar("SELECT CONCAT_WS('|',ulb_code,cmpnm,planned,installed) FROM scaleup_plan_frshwste_iec_dtl WHERE ward_no=@w", ("@w", Ward + 3)));
        // The same ward and material are refused on a second save.
        Assert.Contains(Exists, SaveIec(Ward + 3).Html);
    }

    [Fact]
    public void IecEditShowsTheWardMaterialAndUpdatesIt()
    {
        SaveIec(Ward + 4);
        var b = Open("dataentrysclplanfrshwaste_iecplanedit.aspx");
        b.Submit("btnShow", ("txtward_no", (Ward + 4).ToString()), ("ddlIECMaterial", "Banner"));
        Assert.Equal("10", b.Value("txtiecplanned"));
        // The same ward with another material has no row, so the fields are hidden.
        b.Submit("btnShow", ("txtward_no", (Ward + 4).ToString()), ("ddlIECMaterial", "Hoarding"));
        Assert.DoesNotContain("txtiecplanned", b.Html);
        b.Submit("btnShow", ("txtward_no", (Ward + 4).ToString()), ("ddlIECMaterial", "Banner"));
        b.Submit("btnSave", ("txtiecinstalled", "6"));
        Assert.Contains(Updated, b.Html);
        // Planned stays 10 because only the installed count was posted.
        Assert.Equal("10|6", Db.Scalar("SELECT CONCAT_WS('|',planned,installed) FROM scaleup_plan_frshwste_iec_dtl WHERE ward_no=@w AND upd_dt IS NOT NULL", ("@w", Ward + 4)));
    }

    static Browser SaveCb(string component)
    {
        var b = Open("dataentrysclplanfrshwaste_cbplan.aspx");
        // The conducted count is stored in the table's installed column.
        b.Submit("btnSave", ("ddlcbcomponent", component), ("txtcbplanned", "4"), ("txtcbconducted", "2"));
        return b;
    }

    [Fact]
    public void CbEntrySavesTheComponentAndRefusesItTwice()
    {
        // The component's row is removed first, since the plan is kept per ULB and component and
        // would otherwise be refused as a duplicate.
        Db.Exec("DELETE FROM scaleup_plan_frshwste_cb_dtl WHERE ulb_code='10001' AND cmpnm='Workshop'");
        Assert.Contains(Saved, SaveCb("Workshop").Html);
        Assert.Equal("Barasat (10001)|4|2", Db.Scalar("SELECT CONCAT_WS('|',ulb_name,planned,installed) FROM scaleup_plan_frshwste_cb_dtl WHERE ulb_code='10001' AND cmpnm='Workshop'"));
        Assert.Contains(Exists, SaveCb("Workshop").Html);
    }

    [Fact]
    public void CbEditShowsTheComponentAndUpdatesIt()
    {
        // Both components used here are cleared so that the unsaved one has no row for Show to
        // find.
        Db.Exec("DELETE FROM scaleup_plan_frshwste_cb_dtl WHERE ulb_code='10001' AND cmpnm IN ('Exposure Visit','Training of Programme Coordinator')");
        SaveCb("Exposure Visit");
        var b = Open("dataentrysclplan_frshwaste_cbuserplanedit.aspx");
        b.Submit("btnShow", ("ddlcbcomponent", "Exposure Visit"));
        Assert.Equal("4", b.Value("txtcbplanned"));
        Assert.Equal("2", b.Value("txtcbconducted"));
        b.Submit("btnShow", ("ddlcbcomponent", "Training of Programme Coordinator"));
        Assert.DoesNotContain("txtcbplanned", b.Html);
        b.Submit("btnShow", ("ddlcbcomponent", "Exposure Visit"));
        // A non-numeric planned count makes the update fail.
        b.Submit("btnSave", ("txtcbplanned", "abc"));
        Assert.Contains(NotSaved, b.Html);
        b.Submit("btnShow", ("ddlcbcomponent", "Exposure Visit"));
        b.Submit("btnSave", ("txtcbplanned", "6"), ("txtcbconducted", "3"));
        Assert.Contains(Updated, b.Html);
        // The conducted count of 3 is checked through the installed column.
        Assert.Equal("6|3", Db.Scalar("SELECT CONCAT_WS('|',planned,installed) FROM scaleup_plan_frshwste_cb_dtl WHERE ulb_code='10001' AND cmpnm='Exposure Visit' AND upd_dt IS NOT NULL"));
    }
}
