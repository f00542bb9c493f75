// Scale-up plan for fresh waste: the ULB master (entry, edit), programme coordinators (entry, edit),
// the 15th Finance Commission fund (edit) and the fresh-waste and coordinator reports.
public class ScaleUpFreshWasteTests
{
    /// <summary>
    /// Freshpur's ulb_name, which the pages and export file names show in full.
    /// </summary>
    const string Ulb = "Freshpur (30006)", Saved = "alert('Record saved Successfully')", Exists = "alert('Record already exist')",
        Updated = "alert('Record updated successfully')";
    /// <summary>
    /// One complete plan for the master entry page, posted as is by several tests; dates are
    /// dd/MM/yyyy.
    /// </summary>
    static readonly (string, string)[] Plan = { ("txttotal_wards", "20"), ("txtmcplnrnm", "R. Sen"), ("txtnsrqrd", "5"),
        ("ddlalrdstupwtwstpu", "Yes"), ("ddltchglyused", "Composting"), ("txtcapplant", "2.5"), ("txtsipu_sanc_date", "15/03/2024"),
        ("txtsoipu_compcap", "7"), ("txtsofwpp_agencyengd", "Acme"), ("txtovrallscaleupplan", "Plan A") };

    /// <summary>
    /// Runs once before the class is first used, seeding both test ULBs and the Freshpur login;
    /// INSERT IGNORE leaves rows that already exist.
    /// </summary>
    static ScaleUpFreshWasteTests()
    {
        Db.Exec("INSERT IGNORE INTO ulb_master VALUES ('30006', 'Freshpur (30006)'), ('30007', 'Freshganj (30007)')");
        Db.Exec("INSERT IGNORE INTO user_master VALUES ('freshpur', 'fresh123', 'Freshpur (30006)', 'ULB')");
    }

    // Empties the two test ULBs' master, coordinator and fund rows.
    static void Clear()
    {
        // Each test starts with Clear, so the master, coordinator and fund tables hold no rows for
        // the two test ULBs.
        foreach (var table in new[] { "master", "master_pc", "fund_15fcg_dtl" })
            Db.Exec($"DELETE FROM scaleup_plan_frshwste_{table} WHERE ulb_code IN ('30006', '30007')");
    }

    static Browser Open(string page, bool admin = false)
    {
        // The Freshpur login is tied to ULB 30006; the admin login chooses a ULB on each page.
        var b = admin ? Browser.LogIn("admin", "admin123") : Browser.LogIn("freshpur", "fresh123");
        b.Get(page);
        return b;
    }

    static Browser SaveCoordinator(Browser b, string name, string phone, params (string, string)[] wards)
    {
        // The name and phone are appended after the ward checkboxes; each checkbox's value is its
        // ward number.
        b.Submit("btnSave", wards.Append(("txtprgcoordnm", name)).Append(("txtprgcoordcontactno", phone)).ToArray());
        return b;
    }

    static List<List<string>> Export(Browser b, string file, params (string, string)[] values)
    {
        b.PostBack("", values.Append(("btnExprotExcel.x", "1")).Append(("btnExprotExcel.y", "1")).ToArray());
        // The file name must end with Freshpur's name, so admin exports for other ULBs don't use
        // this helper.
        Assert.EndsWith("filename=" + Ulb + "_Scalup Plan-Fresh Waste-" + file, b.Response.Content.Headers.GetValues("content-disposition").Single());
        return Xlsx.Rows(b.Body);
    }

    [Fact]
    public void MasterEntrySavesThePlanAndRefusesASecondOne()
    {
        Clear();
        var b = Open("dataentrysclplanfrshwaste_master.aspx");
        b.Submit("btnSave", Plan);
        Assert.Contains(Saved, b.Html);
        // After a save the form is reset: the compost capacity shows 0 and the agency is blank.
        Assert.Equal("0", b.Value("txtsoipu_compcap"));
        Assert.Equal("", b.Value("txtsofwpp_agencyengd"));
        Assert.Equal("30006|20|R. Sen|5|Yes|Composting|2.50|2024-03-15|7.00|Acme|Plan A", Db.Scalar("SELECT CONCAT_WS('|',ulb_code,total_wards,microplnr_name," +
            "ns_req,ulb_setup_wet_prcwst,techn_used,capacity_plant,sipu_sanc_date,sipu_cmpst_capacity,agncy_engd,scaleupplan) FROM scaleup_plan_frshwste_master WHERE ulb_name=@u", ("@u", Ulb)));
        // A second plan for the same ULB is refused.
        b.Submit("btnSave", Plan);
        Assert.Contains(Exists, b.Html);
    }

    [Fact]
    public void MasterEditShowsEachUlbsRowAndUpdatesIt()
    {
        Clear();
        var entry = Open("dataentrysclplanfrshwaste_master.aspx", admin: true);
        // The admin saves Freshpur's plan by picking its ULB on the entry page.
        entry.Submit("btnSave", Plan.Append(("ddlULB", "30006")).ToArray());
        var b = Open("dataentrysclplanfrshwaste_masteredit.aspx", admin: true);
        b.Submit("btnShow", ("ddlULB", "30006"));
        // Freshganj has no plan yet, so Show hides the fields.
        b.Submit("btnShow", ("ddlULB", "30007"));
        Assert.DoesNotContain("txtcapplant", b.Html);
        // This plan is saved with blank capacity and agency, which Show then reads back as 0 and
        // an empty box.
        entry.Submit("btnSave", ("ddlULB", "30007"), ("txttotal_wards", "12"), ("txtsoipu_compcap", ""), ("txtsofwpp_agencyengd", ""));

        b.Submit("btnShow", ("ddlULB", "30006"));
        Assert.Equal("15/03/2024", b.Value("txtsipu_sanc_date"));
        Assert.Equal("Composting", b.Value("ddltchglyused"));
        Assert.Equal("7.00", b.Value("txtsoipu_compcap"));
        b.Submit("btnShow", ("ddlULB", "30007"));
        Assert.Equal("12", b.Value("txttotal_wards"));
        Assert.Equal("0", b.Value("txtsoipu_compcap"));
        Assert.Equal("", b.Value("txtsofwpp_agencyengd"));

        b.Submit("btnShow", ("ddlULB", "30006"));
        // Only two fields are posted; the date, capacity and agency must keep their stored values.
        b.Submit("btnSave", ("txtcapplant", "3"), ("ddlwtwstprtfull", "Full"));
        Assert.Contains(Updated, b.Html);
        Assert.Equal("3.00|Full|2024-03-15|7.00|Acme", Db.Scalar("SELECT CONCAT_WS('|',capacity_plant,wet_prcwst_part_full,sipu_sanc_date,sipu_cmpst_capacity,agncy_engd) " +
            "FROM scaleup_plan_frshwste_master WHERE ulb_code='30006' AND upd_dt IS NOT NULL"));
    }

    [Fact]
    public void FreshWasteReportExportsThePlanAndTheFundRows()
    {
        Clear();
        Open("dataentrysclplanfrshwaste_master.aspx").Submit("btnSave", Plan);
        Db.Exec("INSERT INTO scaleup_plan_frshwste_fund_15fcg_dtl (slno, ulb_code, ulb_name, fin_year, installment, activity, tied_grant_amt, uc_amt) " +
            "VALUES ('T300060001', '30006', @u, '2024-25', '2nd Installment', 'Processing and disposal', 50, 20.5)", ("@u", Ulb));
        // A ULB login exports its own plan, with the fund rows added below the plan.
        var rows = Export(Open("reportscaleupplanfreshwaste.aspx"), "Report.xlsx");
        Assert.Equal("Scale Up Plan - Fresh Waste", rows[0][0]);
        Assert.Equal(new[] { "ULB", "Total Wards", "Micro Planner" }, rows[1].Take(3));
        Assert.Equal(new[] { Ulb, "20", "R. Sen" }, rows[2].Take(3));
        // The sheet writes the sanction date month first: 03/15/2024, not the dd/MM/yyyy the form
        // shows.
        Assert.Equal(("Setting up of Interim Processing Unit-Sanction Date", "03/15/2024"), (rows[1][49], rows[2][49]));
        Assert.Equal(("Scale Up Plan (Descriptive)", "Plan A"), (rows[1][101], rows[2][101]));
        // The fund block starts with this title row, so the data sits two rows below it, after the
        // header.
        var fund = rows.FindIndex(r => r[0] == "ULB Fund - 15 th Finance Commission");
        Assert.Equal(new[] { Ulb, "2024-25", "2nd Installment", "Processing and disposal", "50.00", "20.50" }, rows[fund + 2].Take(6));

        var admin = Open("reportscaleupplanfreshwaste.aspx", admin: true);
        // Freshganj has no rows after Clear, so the export returns the HTML page.
        admin.PostBack("", ("ddlULB", "30007"), ("btnExprotExcel.x", "1"), ("btnExprotExcel.y", "1"));
        Assert.Equal("text/html", admin.Response.Content.Headers.ContentType.MediaType);
    }

    [Fact]
    public void CoordinatorEntrySavesTheWardsAndChecksTheName()
    {
        Clear();
        var b = SaveCoordinator(Open("dataentrysclplanfrshwaste_master_pc.aspx"), "Ram Das", "9000000001", ("chkwardsassigned$0", "1"), ("chkwardsassigned$4", "5"));
        Assert.Contains(Saved, b.Html);
        // The ticked wards are stored as a comma-joined list: wards 1 and 5 become 1,5.
        Assert.Equal("Freshpur (30006)|9000000001|1,5", Db.Scalar("SELECT CONCAT_WS('|',ulb_name,progcoord_cntno,wards_assigned) FROM scaleup_plan_frshwste_master_pc WHERE ulb_code='30006' AND progcoord_name='Ram Das'"));
        // The same coordinator name in one ULB is refused even with a different, blank phone.
        Assert.Contains(Exists, SaveCoordinator(b, "Ram Das", "").Html);
        // A blank name is refused with its own alert before anything is saved.
        Assert.Contains("alert('Programme Coordinator Name mandetory')", SaveCoordinator(b, "", "9000000002").Html);
    }

    [Fact]
    public void CoordinatorEditUpdatesTheCoordinatorShown()
    {
        Clear();
        var entry = SaveCoordinator(Open("dataentrysclplanfrshwaste_master_pc.aspx"), "Ram Das", "9000000001", ("chkwardsassigned$0", "1"), ("chkwardsassigned$4", "5"));
        SaveCoordinator(entry, "Asha Roy", "9000000002", ("chkwardsassigned$2", "3"));
        var b = Open("dataentrysclplanfrshwaste_master_pcedit.aspx");
        // The list is ordered by name, so Asha Roy comes first although Ram Das was saved first.
        Assert.Equal(new[] { "Asha Roy", "Ram Das" }, b.Options("ddlprgcoordnm").Select(o => o.Text));
        // The option's value, not the name, identifies the coordinator for Show.
        var ram = b.Options("ddlprgcoordnm")[1].Value;
        b.Submit("btnShow", ("ddlprgcoordnm", ram));
        Assert.Equal(ram, b.Value("ddlprgcoordnm"));
        Assert.Equal("9000000001", b.Value("txtprgcoordcontactno"));
        // An unticked ward checkbox has no value, so ward 3 reads back as null.
        Assert.Equal(new[] { "1", null, "5" }, new[] { b.Value("chkwardsassigned$0"), b.Value("chkwardsassigned$2"), b.Value("chkwardsassigned$4") });

        // Posting null unticks ward 1 and ticking ward 7 adds it, so the wards become 5,7.
        b.Submit("btnSave", ("txtprgcoordcontactno", "9111111111"), ("chkwardsassigned$0", null), ("chkwardsassigned$6", "7"));
        Assert.Contains(Updated, b.Html);
        // Asha Roy's row must be left unchanged by the update to Ram Das.
        Assert.Equal("Asha Roy|9000000002|3;Ram Das|9111111111|5,7", Db.Scalar("SELECT GROUP_CONCAT(CONCAT_WS('|',progcoord_name,progcoord_cntno,wards_assigned) " +
            "ORDER BY progcoord_name SEPARATOR ';') FROM scaleup_plan_frshwste_master_pc WHERE ulb_code='30006'"));
    }

    [Fact]
    public void CoordinatorReportListsTheUlbsCoordinators()
    {
        Clear();
        SaveCoordinator(Open("dataentrysclplanfrshwaste_master_pc.aspx"), "Ram Das", "9000000001", ("chkwardsassigned$0", "1"), ("chkwardsassigned$4", "5"));
        var rows = Export(Open("reportscaleupplanfreshwaste_pc.aspx"), "Prgoramme Coordinator-Report.xlsx");
        Assert.Equal("Scale Up Plan - Fresh Waste - Programme Coordinator", rows[0][0]);
        Assert.Equal(new[] { "ULB", "Programme Coordinator Name", "Contact No", "Wards assigned" }, rows[1]);
        // The data row follows the title and header rows.
        Assert.Equal(new[] { Ulb, "Ram Das", "9000000001", "1,5" }, rows[2]);

        var admin = Open("reportscaleupplanfreshwaste_pc.aspx", admin: true);
        // With no rows for Freshganj, the admin export returns the HTML page instead of a file.
        admin.PostBack("", ("ddlULB", "30007"), ("btnExprotExcel.x", "1"), ("btnExprotExcel.y", "1"));
        Assert.Equal("text/html", admin.Response.Content.Headers.ContentType.MediaType);
    }

    [Fact]
    public void FundEditShowsTheFundRowAndUpdatesItsAmounts()
    {
        Clear();
        // The row is written directly with only the tied grant set, so the other amounts start out
        // empty.
        Db.Exec("INSERT INTO scaleup_plan_frshwste_fund_15fcg_dtl (slno, ulb_code, ulb_name, fin_year, installment, activity, tied_grant_amt) " +
            "VALUES ('T300060001', '30006', @u, '2024-25', '2nd Installment', 'Processing and disposal', 50)", ("@u", Ulb));
        var b = Open("dataentrysclplanfrshwaste_fifteenthfincomedit.aspx");
        (string, string)[] row = { ("ddlfin_year", "2024-25"), ("ddlinstallment", "2nd Installment"), ("ddlactivity", "Processing and disposal") };
        b.Submit("btnShow", row);
        // The installment added last takes effect and no row matches it, so the amount fields stay
        // hidden.
        b.Submit("btnShow", row.Append(("ddlinstallment", "1st Installment")).ToArray());
        Assert.DoesNotContain("txtplanned_fin", b.Html);

        b.Submit("btnShow", row);
        Assert.Equal("50.00", b.Value("txtfifteenfincomtiedgrant"));
        // A non-numeric implemented amount makes the whole update fail.
        b.Submit("btnSave", ("txtfifteenfincomucamt", "20.5"), ("txtimplemented_fin", "abc"));
        Assert.Contains("alert('Record not saved')", b.Html);
        // upd_dt is still NULL, so the failed save wrote nothing, not even the valid UC amount.
        Assert.Equal(DBNull.Value, Db.Scalar("SELECT upd_dt FROM scaleup_plan_frshwste_fund_15fcg_dtl WHERE slno='T300060001'"));
        b.Submit("btnShow", row);
        // The row is shown again before saving because the failed save left the form without it.
        b.Submit("btnSave", ("txtfifteenfincomucamt", "20.5"), ("txtplanned_phy", "4"), ("txtimplemented_fin", "12.25"));
        Assert.Contains(Updated, b.Html);
        // The amounts that were not posted come back as 0.00 and 0, next to the posted 20.50, 4
        // and 12.25.
        Assert.Equal("50.00|20.50|4|0.00|0|12.25", Db.Scalar("SELECT CONCAT_WS('|',tied_grant_amt,uc_amt,planned_phy,planned_fin,implemented_phy,implemented_fin) " +
            "FROM scaleup_plan_frshwste_fund_15fcg_dtl WHERE slno='T300060001' AND upd_dt IS NOT NULL"));
    }
}
